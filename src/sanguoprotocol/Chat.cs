/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	/// <summary>
	/// Something shown with a chat line: a serialized SingleCard (iType 1) or OneMagicWeapon
	/// (iType 2).
	/// </summary>
	[TypeIndex(tyindex=87)]
	[ProtoContract]
	public class ChatItem{
		[ProtoMember(1, IsRequired = false, Name = "iType", DataFormat = DataFormat.TwosComplement)] 
		public int iType;

		[ProtoMember(2, IsRequired = false, Name = "item", DataFormat = DataFormat.Default)] 
		public byte[] item;
	}


	// FILE: Chat.cs   CMD: 464 (CHAT_MSG), both ways
	/// <summary>
	/// A chat line on a channel (iChatType an EChatMsgType): who says it to whom, the text, what
	/// is shown with it, and the sender's rank, merit, server and portrait card.
	/// </summary>
	[TypeIndex(tyindex=88)]
	[ProtoContract]
	public class ChatMsg{
		[ProtoMember(1, IsRequired = false, Name = "iChatType", DataFormat = DataFormat.TwosComplement)] 
		public int iChatType;

		[ProtoMember(2, IsRequired = false, Name = "iChatTime", DataFormat = DataFormat.TwosComplement)] 
		public long iChatTime;

		[ProtoMember(3, IsRequired = false, Name = "iSrcID", DataFormat = DataFormat.TwosComplement)] 
		public int iSrcID;

		[ProtoMember(4, IsRequired = false, Name = "strSrcName", DataFormat = DataFormat.Default)] 
		public string strSrcName;

		[ProtoMember(5, IsRequired = false, Name = "iTargetID", DataFormat = DataFormat.TwosComplement)] 
		public int iTargetID;

		[ProtoMember(6, IsRequired = false, Name = "strTargetName", DataFormat = DataFormat.Default)] 
		public string strTargetName;

		[ProtoMember(7, IsRequired = false, Name = "strContent", DataFormat = DataFormat.Default)] 
		public string strContent;

		[ProtoMember(8, IsRequired = false, Name = "items", DataFormat = DataFormat.Default)] 
		public List<ChatItem> items = new List<ChatItem>();

		[ProtoMember(9, IsRequired = false, Name = "iParams", DataFormat = DataFormat.TwosComplement)] 
		public List<int> iParams = new List<int>();

		[ProtoMember(10, IsRequired = false, Name = "iHeadCardID", DataFormat = DataFormat.TwosComplement)] 
		public int iHeadCardID;

		[ProtoMember(11, IsRequired = false, Name = "iZhanliLevel", DataFormat = DataFormat.TwosComplement)] 
		public int iZhanliLevel;

		[ProtoMember(12, IsRequired = false, Name = "iZhangong", DataFormat = DataFormat.TwosComplement)] 
		public int iZhangong;

		[ProtoMember(13, IsRequired = false, Name = "iServerID", DataFormat = DataFormat.TwosComplement)] 
		public int iServerID;
	}
}
#pragma warning restore 108
#pragma warning restore 649
