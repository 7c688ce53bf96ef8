/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	// FILE: GameEvent.cs   CMD: 700 (SC_GAME_EVENT), and every request sent through SYSEventSystem.SendGameEvent
	/// <summary>
	/// The general-purpose message: a kind and lists of parameters. The client sends requests in it
	/// (the frame's type says what is asked, eventtype stays 0 unless the request names a subtype);
	/// the server's events arrive as SC_GAME_EVENT, are kept by PlayerData and handed to the
	/// handlers registered for their eventtype.
	/// </summary>
	[TypeIndex(tyindex=1)]
	[ProtoContract]
	public class GameEvent{
		/// <summary>
		/// Game event numbers the server sends in eventtype, by the names the info system uses; the
		/// same numbers as EGameEvent where the event is the same.
		/// </summary>
		public enum EName {
			GE_LIMIT_OPEN = (int)EGameEvent.GE_LimitOpen,
			GE_LIMIT_VALUE = (int)EGameEvent.GE_LimitValue,
			GE_ZhanLi = (int)EGameEvent.GE_ZhanliLevelChange,
			GE_ASSET_ADD_INFO = (int)EGameEvent.GE_AssetAddInfo,
			GE_FIRST_RECHARGE = (int)EGameEvent.GE_FirstRecharge,
			GE_CHANGENAME = (int)EGameEvent.GE_CHANGENAME_STATE,
			GE_GET_VERSION_INFO = (int)EGameEvent.GE_Version_Info,
			/// <summary>
			/// Invite and share state: intparam 1 (invite) or another value (share), done flag, reward index.
			/// </summary>
			GE_SHARE_INVITE = 150,
			/// <summary>
			/// A timed notice; strparam[0] is its text.
			/// </summary>
			GE_SHOW_TIME = 151,
		}

		/// <summary>
		/// Request numbers of the mail screen, sent as the frame type with the mail id (and the
		/// attachment index).
		/// </summary>
		public const int Ok_Mail_ReadMail = 320;
		public const int Ok_Mail_GetAffix = (int)ProtocolType.CS_MAIL_GET_AFFIX;

		[ProtoMember(1, IsRequired = false, Name = "eventtype", DataFormat = DataFormat.TwosComplement)] 
		public int eventtype;

		[ProtoMember(2, IsRequired = false, Name = "intparam", DataFormat = DataFormat.TwosComplement)] 
		public List<int> intparam = new List<int>();

		[ProtoMember(3, IsRequired = false, Name = "strparam", DataFormat = DataFormat.Default)] 
		public List<string> strparam = new List<string>();

		[ProtoMember(4, IsRequired = false, Name = "int64param", DataFormat = DataFormat.TwosComplement)] 
		public List<long> int64param = new List<long>();

		[ProtoMember(5, IsRequired = false, Name = "uintparam", DataFormat = DataFormat.TwosComplement)] 
		public List<uint> uintparam = new List<uint>();
	}




	/// <summary>
	/// Event kinds of GameEvent.eventtype outside the friend events.
	/// </summary>
	[TypeIndex(tyindex=3)]
	public class EventType{
		/// <summary>
		/// A request that names no subtype.
		/// </summary>
		public const int EventType_NULL = 0;
		/// <summary>
		/// A server prompt: intparam[0] is its row in CSVServerPrompt.
		/// </summary>
		public const int EVENTTYPE_PROMPT = (int)EGameEvent.GE_ServerPrompt;
		/// <summary>
		/// Answers to the returning player's caller query (686): the caller can be bound (strparam[0]
		/// is its name), is bound already, or has reached its limit.
		/// </summary>
		public const int EventType_PlayerReturn_SetCaller_None = 160;
		public const int EventType_PlayerReturn_SetCaller_AlreadyBind = 161;
		public const int EventType_PlayerReturn_SetCaller_ReachMaxCount = 162;
	}

	/// <summary>
	/// The friend events the server pushes (a GameEvent's eventtype).
	/// </summary>
	public class GameEventType{
		public const int AddFriend_Push = (int)EGameEvent.GE_FriendReq;
		public const int AddFriend_Ok_Pull = (int)EGameEvent.GE_FriendAdd;
		public const int RemoveFriend_Rsp = (int)EGameEvent.GE_FriendRemove;
		public const int SendFriendGift_Rsp = (int)EGameEvent.GE_FriendSendGift;
		public const int ReciveFriendGift_Push = (int)EGameEvent.GE_FriendReciveGift;
		public const int FriendValueAdd_Push = (int)EGameEvent.GE_FriendAddValue;
	}
}
#pragma warning restore 108
#pragma warning restore 649
