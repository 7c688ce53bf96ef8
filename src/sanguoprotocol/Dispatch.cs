/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	/// <summary>
	/// A card out on dispatch and the event it has met (0: none yet).
	/// </summary>
	[TypeIndex(tyindex=172)]
	[ProtoContract]
	public class AccreditCardNode{
		[ProtoMember(1, IsRequired = false, Name = "card_guid", DataFormat = DataFormat.TwosComplement)] 
		public uint card_guid;

		[ProtoMember(2, IsRequired = false, Name = "event_id", DataFormat = DataFormat.TwosComplement)] 
		public uint event_id;
	}


	// FILE: Dispatch.cs   CMD: 941 (SC_ACCREDIT_CARDS_INFO)
	/// <summary>
	/// The cards out on dispatch, and how many finished events wait for their reward.
	/// </summary>
	[TypeIndex(tyindex=173)]
	[ProtoContract]
	public class SCAccreditCardInfo{
		[ProtoMember(1, IsRequired = false, Name = "AccreditCards", DataFormat = DataFormat.Default)] 
		public List<AccreditCardNode> AccreditCards = new List<AccreditCardNode>();

		[ProtoMember(2, IsRequired = false, Name = "event_count", DataFormat = DataFormat.TwosComplement)] 
		public uint event_count;
	}


	/// <summary>
	/// A card to send out, and to which map.
	/// </summary>
	[TypeIndex(tyindex=174)]
	[ProtoContract]
	public class AccreditCardRequestNode{
		[ProtoMember(1, IsRequired = false, Name = "card_guid", DataFormat = DataFormat.TwosComplement)] 
		public uint card_guid;

		[ProtoMember(2, IsRequired = false, Name = "map_id", DataFormat = DataFormat.TwosComplement)] 
		public uint map_id;
	}


	// FILE: Dispatch.cs   CMD: 940 (CS_REQ_ACCREDIT_CARD)
	[TypeIndex(tyindex=175)]
	[ProtoContract]
	public class CSReqAccreditCard{
		[ProtoMember(1, IsRequired = false, Name = "AccreditRequests", DataFormat = DataFormat.Default)] 
		public List<AccreditCardRequestNode> AccreditRequests = new List<AccreditCardRequestNode>();
	}


	// FILE: Dispatch.cs   CMD: 948 (SC_ACCREDIT_EVENT_LIST)
	/// <summary>
	/// The record of the dispatch events; the client keeps it for the record screen and reads no
	/// field of its own.
	/// </summary>
	[TypeIndex(tyindex=176)]
	[ProtoContract]
	public class SCAccreditEventList{
	}


	/// <summary>
	/// A reward of a kind (an ERewardType) and its count.
	/// </summary>
	[TypeIndex(tyindex=177)]
	[ProtoContract]
	public class AccreditEventReward{
		[ProtoMember(1, IsRequired = false, Name = "res_type", DataFormat = DataFormat.TwosComplement)] 
		public uint res_type;

		[ProtoMember(2, IsRequired = false, Name = "count", DataFormat = DataFormat.TwosComplement)] 
		public uint count;
	}


	// FILE: Dispatch.cs   CMD: 939 (SC_COMPLETE_EVENT_BATCH)
	/// <summary>
	/// The events finished at once, and what they gave.
	/// </summary>
	[TypeIndex(tyindex=178)]
	[ProtoContract]
	public class SCAccreditBatchCompleteEvents{
		[ProtoMember(1, IsRequired = false, Name = "batch_event_count", DataFormat = DataFormat.TwosComplement)] 
		public uint batch_event_count;

		[ProtoMember(2, IsRequired = false, Name = "event_rewards", DataFormat = DataFormat.Default)] 
		public List<AccreditEventReward> event_rewards = new List<AccreditEventReward>();
	}


	// FILE: Dispatch.cs   CMD: 943 (CS_REQ_COMPLETE_EVENT_REWARD)
	[TypeIndex(tyindex=179)]
	[ProtoContract]
	public class CSReqGetCompleteEventRewards{
		[ProtoMember(1, IsRequired = false, Name = "event_count", DataFormat = DataFormat.TwosComplement)] 
		public uint event_count;
	}


	// FILE: Dispatch.cs   CMD: 942 (CS_REQ_COMPLETE_EVENT)
	/// <summary>
	/// Goes on with an event a dispatched card met: the card, and the event chosen next.
	/// </summary>
	[TypeIndex(tyindex=180)]
	[ProtoContract]
	public class CSReqCompleteEvent{
		[ProtoMember(1, IsRequired = false, Name = "event_owner", DataFormat = DataFormat.TwosComplement)] 
		public uint event_owner;

		[ProtoMember(2, IsRequired = false, Name = "post_event", DataFormat = DataFormat.TwosComplement)] 
		public uint post_event;
	}


	// FILE: Dispatch.cs   CMD: 945 (SC_NOTIFY_EVENT_SHOW)
	/// <summary>
	/// The answer to a chosen event; the client keeps it for the event screen and reads no field
	/// of its own.
	/// </summary>
	[TypeIndex(tyindex=181)]
	[ProtoContract]
	public class SCNotifyEventShow{
	}


	// FILE: Dispatch.cs   CMD: 402 (SC_ADVENTURE_RESULT)
	/// <summary>
	/// An adventure (its CSVAdventure row) and the outcome of each of its steps (an
	/// SYSAdventureSystem.ESelectState).
	/// </summary>
	[TypeIndex(tyindex=182)]
	[ProtoContract]
	public class SCAdventureResult{
		[ProtoMember(1, IsRequired = false, Name = "nAdventureID", DataFormat = DataFormat.TwosComplement)] 
		public int nAdventureID;

		[ProtoMember(2, IsRequired = false, Name = "nAdventureResultList", DataFormat = DataFormat.TwosComplement)] 
		public List<int> nAdventureResultList = new List<int>();
	}
}
#pragma warning restore 108
#pragma warning restore 649
