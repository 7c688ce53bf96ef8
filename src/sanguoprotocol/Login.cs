/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	// FILE: Login.cs   CMD: 1000 (N_CS_LOGIN)
	/// <summary>
	/// The login request SYSLogin sends right after connecting: the account (uid 0 lets the server
	/// find it by the platform account strAID), the platform, the device, the chosen game server and
	/// the client version.
	/// </summary>
	[TypeIndex(tyindex=4)]
	[ProtoContract]
	public class NCSLogin{
		[ProtoMember(1, IsRequired = false, Name = "uid", DataFormat = DataFormat.TwosComplement)] 
		public int uid;

		[ProtoMember(2, IsRequired = false, Name = "aid", DataFormat = DataFormat.TwosComplement)] 
		public int aid;

		[ProtoMember(3, IsRequired = false, Name = "strMac", DataFormat = DataFormat.Default)] 
		public string strMac;

		[ProtoMember(4, IsRequired = false, Name = "reqid", DataFormat = DataFormat.TwosComplement)] 
		public int reqid;

		[ProtoMember(5, IsRequired = false, Name = "serverid", DataFormat = DataFormat.TwosComplement)] 
		public int serverid;

		[ProtoMember(6, IsRequired = false, Name = "vesionid", DataFormat = DataFormat.TwosComplement)] 
		public int vesionid;

		[ProtoMember(7, IsRequired = false, Name = "strAID", DataFormat = DataFormat.Default)] 
		public string strAID;

		[ProtoMember(8, IsRequired = false, Name = "strSesionID", DataFormat = DataFormat.Default)] 
		public string strSesionID;
	}


	// FILE: Login.cs   CMD: 3 (CS_LOGOUT)
	[TypeIndex(tyindex=5)]
	[ProtoContract]
	public class CSLogout{
		[ProtoMember(1, IsRequired = false, Name = "prototype", DataFormat = DataFormat.TwosComplement)] 
		public int prototype;

		/// <summary>
		/// Filler that keeps the body from being too short for the server.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = "sizetooshort", DataFormat = DataFormat.TwosComplement)] 
		public int sizetooshort;
	}


	// FILE: Login.cs   CMD: 29 (CS_CREATE_CHAR)
	[TypeIndex(tyindex=6)]
	[ProtoContract]
	public class CSCreateChar{
		[ProtoMember(1, IsRequired = false, Name = "prototype", DataFormat = DataFormat.TwosComplement)] 
		public int prototype;

		/// <summary>
		/// The chosen character figure.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = "avatar", DataFormat = DataFormat.TwosComplement)] 
		public int avatar;

		[ProtoMember(3, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)] 
		public string name;
	}


	// FILE: Login.cs   CMD: 30 (SC_CREATE_CHAR_RESULT)
	[TypeIndex(tyindex=7)]
	[ProtoContract]
	public class SCCreateCharResult{
		/// <summary>
		/// 0 when the character was created; any other value means the name is taken.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name = "result", DataFormat = DataFormat.TwosComplement)] 
		public int result;
	}


	// FILE: Login.cs   CMD: 102 (CS_CHAR_ACTIVE)
	/// <summary>
	/// Sent once a character is created: the platform account behind it.
	/// </summary>
	[TypeIndex(tyindex=8)]
	[ProtoContract]
	public class CSCharActive{
		[ProtoMember(1, IsRequired = false, Name = "strSdkUid", DataFormat = DataFormat.Default)] 
		public string strSdkUid;

		[ProtoMember(2, IsRequired = false, Name = "iPlayerId", DataFormat = DataFormat.TwosComplement)] 
		public uint iPlayerId;

		[ProtoMember(3, IsRequired = false, Name = "strSdkIpv4", DataFormat = DataFormat.Default)] 
		public string strSdkIpv4;

		[ProtoMember(4, IsRequired = false, Name = "strSdkUname", DataFormat = DataFormat.Default)] 
		public string strSdkUname;

		[ProtoMember(5, IsRequired = false, Name = "strIsNew", DataFormat = DataFormat.Default)] 
		public string strIsNew;
	}


	// FILE: Login.cs   CMD: 301 (CS_FINISH_GUIDE)
	[TypeIndex(tyindex=9)]
	[ProtoContract]
	public class CSFinishGuide{
		[ProtoMember(1, IsRequired = false, Name = "prototype", DataFormat = DataFormat.TwosComplement)] 
		public int prototype;

		[ProtoMember(2, IsRequired = false, Name = "eGuideType", DataFormat = DataFormat.TwosComplement)] 
		public int eGuideType;
	}


	// FILE: Login.cs   CMD: 19 (CS_TASK_FINISHED)
	[TypeIndex(tyindex=10)]
	[ProtoContract]
	public class CSTaskFinished{
		[ProtoMember(1, IsRequired = false, Name = "prototype", DataFormat = DataFormat.TwosComplement)] 
		public int prototype;

		/// <summary>
		/// The story task just finished.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = "storyid", DataFormat = DataFormat.TwosComplement)] 
		public int storyid;
	}


	// FILE: Login.cs   CMD: 4 (CS_MOVE)
	/// <summary>
	/// The player's walk in the city: where it is, where it goes, and on which map.
	/// </summary>
	[TypeIndex(tyindex=11)]
	[ProtoContract]
	public class CSMove{
		[ProtoMember(1, IsRequired = false, Name = "prototype", DataFormat = DataFormat.TwosComplement)] 
		public int prototype;

		[ProtoMember(2, IsRequired = false, Name = "posx", DataFormat = DataFormat.FixedSize)] 
		public float posx;

		[ProtoMember(3, IsRequired = false, Name = "posz", DataFormat = DataFormat.FixedSize)] 
		public float posz;

		[ProtoMember(4, IsRequired = false, Name = "destposx", DataFormat = DataFormat.FixedSize)] 
		public float destposx;

		[ProtoMember(5, IsRequired = false, Name = "destposz", DataFormat = DataFormat.FixedSize)] 
		public float destposz;

		[ProtoMember(6, IsRequired = false, Name = "mapid", DataFormat = DataFormat.TwosComplement)] 
		public int mapid;
	}
}
#pragma warning restore 108
#pragma warning restore 649
