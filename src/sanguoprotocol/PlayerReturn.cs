/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	/// <summary>
	/// A task of a returning player (its CSVPlayerReturnQuest row): progress and whether its reward
	/// was taken.
	/// </summary>
	[TypeIndex(tyindex=184)]
	[ProtoContract]
	public class PlayerReturnItem{
		[ProtoMember(1, IsRequired = false, Name = "csvID", DataFormat = DataFormat.TwosComplement)] 
		public int csvID;

		[ProtoMember(2, IsRequired = false, Name = "count", DataFormat = DataFormat.TwosComplement)] 
		public int count;

		[ProtoMember(3, IsRequired = false, Name = "rewarded", DataFormat = DataFormat.Default)] 
		public bool rewarded;
	}


	// FILE: PlayerReturn.cs   CMD: 680
	/// <summary>
	/// The returning player's state: its kind, the days logged in since the return, the money
	/// spent, until when it lasts, its tasks, and the friend who called it back.
	/// </summary>
	[TypeIndex(tyindex=185)]
	[ProtoContract]
	public class PlayerReturnMsg{
		[ProtoMember(1, IsRequired = false, Name = "returnType", DataFormat = DataFormat.TwosComplement)] 
		public int returnType;

		[ProtoMember(2, IsRequired = false, Name = "loginDays", DataFormat = DataFormat.TwosComplement)] 
		public int loginDays;

		[ProtoMember(3, IsRequired = false, Name = "costMoney", DataFormat = DataFormat.TwosComplement)] 
		public int costMoney;

		[ProtoMember(4, IsRequired = false, Name = "closeDate", DataFormat = DataFormat.TwosComplement)] 
		public uint closeDate;

		[ProtoMember(5, IsRequired = false, Name = "returnItems", DataFormat = DataFormat.Default)] 
		public List<PlayerReturnItem> returnItems = new List<PlayerReturnItem>();

		[ProtoMember(6, IsRequired = false, Name = "callerPlayerID", DataFormat = DataFormat.TwosComplement)] 
		public int callerPlayerID;

		[ProtoMember(7, IsRequired = false, Name = "callerName", DataFormat = DataFormat.Default)] 
		public string callerName;

		/// <summary>
		/// The card the caller shows.
		/// </summary>
		[ProtoMember(8, IsRequired = false, Name = "callerShowCard", DataFormat = DataFormat.TwosComplement)] 
		public int callerShowCard;
	}
}
#pragma warning restore 108
#pragma warning restore 649
