/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	/// <summary>
	/// A friend (or a player asking to be one): who, how strong, whether online, the gifts it
	/// sent today, its rank and whether it can be called back.
	/// </summary>
	[TypeIndex(tyindex=92)]
	[ProtoContract]
	public class FriendData{
		[ProtoMember(1, IsRequired = false, Name = "iPlayerID", DataFormat = DataFormat.TwosComplement)] 
		public int iPlayerID;

		[ProtoMember(2, IsRequired = false, Name = "strName", DataFormat = DataFormat.Default)] 
		public string strName;

		/// <summary>
		/// The portrait card.
		/// </summary>
		[ProtoMember(3, IsRequired = false, Name = "iCardID", DataFormat = DataFormat.TwosComplement)] 
		public int iCardID;

		[ProtoMember(4, IsRequired = false, Name = "iCharType", DataFormat = DataFormat.TwosComplement)] 
		public int iCharType;

		[ProtoMember(5, IsRequired = false, Name = "iZhanli", DataFormat = DataFormat.TwosComplement)] 
		public int iZhanli;

		/// <summary>
		/// The skill the friend lends in battle.
		/// </summary>
		[ProtoMember(6, IsRequired = false, Name = "iSkill", DataFormat = DataFormat.TwosComplement)] 
		public int iSkill;

		/// <summary>
		/// 1 while online, 0 when not.
		/// </summary>
		[ProtoMember(7, IsRequired = false, Name = "bOnLine", DataFormat = DataFormat.TwosComplement)] 
		public int bOnLine;

		[ProtoMember(8, IsRequired = false, Name = "iLastOnlineTime", DataFormat = DataFormat.TwosComplement)] 
		public int iLastOnlineTime;

		[ProtoMember(9, IsRequired = false, Name = "iReciveGiftCount", DataFormat = DataFormat.TwosComplement)] 
		public int iReciveGiftCount;

		/// <summary>
		/// A RankType (negative when unranked) and the place in it.
		/// </summary>
		[ProtoMember(10, IsRequired = false, Name = "iRankType", DataFormat = DataFormat.TwosComplement)] 
		public int iRankType;

		[ProtoMember(11, IsRequired = false, Name = "iRankNum", DataFormat = DataFormat.TwosComplement)] 
		public int iRankNum;

		[ProtoMember(12, IsRequired = false, Name = "nCanCallReturn", DataFormat = DataFormat.Default)] 
		public bool nCanCallReturn;
	}


	// FILE: Friend.cs   CMD: 457 (SC_FRIEND_ASSET)
	/// <summary>
	/// The friend list with the player's own friend values and today's gift counts.
	/// </summary>
	[TypeIndex(tyindex=93)]
	[ProtoContract]
	public class FriendAesst{
		[ProtoMember(1, IsRequired = false, Name = "kFriendAesst", DataFormat = DataFormat.Default)] 
		public List<FriendData> kFriendAesst = new List<FriendData>();

		[ProtoMember(2, IsRequired = false, Name = "iFriendLimit", DataFormat = DataFormat.TwosComplement)] 
		public int iFriendLimit;

		[ProtoMember(3, IsRequired = false, Name = "iFriendValue", DataFormat = DataFormat.TwosComplement)] 
		public int iFriendValue;

		[ProtoMember(4, IsRequired = false, Name = "iFriendValue_KK", DataFormat = DataFormat.TwosComplement)] 
		public int iFriendValue_KK;

		[ProtoMember(5, IsRequired = false, Name = "iSendGiftCount", DataFormat = DataFormat.TwosComplement)] 
		public int iSendGiftCount;

		[ProtoMember(6, IsRequired = false, Name = "iReciveGiftCount", DataFormat = DataFormat.TwosComplement)] 
		public int iReciveGiftCount;
	}


	// FILE: Friend.cs   CMD: 458 (SC_FRIEND_REQ_LIST), 461 (SC_STRANGER_SKILL)
	/// <summary>
	/// Players asking to be friends, or the strangers whose skill can be borrowed.
	/// </summary>
	[TypeIndex(tyindex=94)]
	[ProtoContract]
	public class FriendReqList{
		[ProtoMember(1, IsRequired = false, Name = "kFriendReqList", DataFormat = DataFormat.Default)] 
		public List<FriendData> kFriendReqList = new List<FriendData>();
	}


	// FILE: Friend.cs   CMD: 467 (SC_INVITE_ASSET_INFO)
	/// <summary>
	/// For each invite tier (CSVInviteConfig rows from 1), the number of invited friends that
	/// reached it.
	/// </summary>
	[TypeIndex(tyindex=95)]
	[ProtoContract]
	public class InviteAesst{
		[ProtoMember(1, IsRequired = false, Name = "iInviteState", DataFormat = DataFormat.TwosComplement)] 
		public List<int> iInviteState = new List<int>();
	}
}
#pragma warning restore 108
#pragma warning restore 649
