/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	// FILE: Player.cs   CMD: 9 (SC_USER)
	/// <summary>
	/// The player's own record, sent when the player enters the game: who it is, its figure, its
	/// server, the card it shows, its limits by index (EIndexLimitType) and its repeat battles.
	/// </summary>
	[TypeIndex(tyindex=167)]
	[ProtoContract]
	public class SCDataUser{
		[ProtoMember(1, IsRequired = false, Name = "playerid", DataFormat = DataFormat.TwosComplement)] 
		public uint playerid;

		[ProtoMember(2, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)] 
		public string name;

		[ProtoMember(3, IsRequired = false, Name = "avatarid", DataFormat = DataFormat.TwosComplement)] 
		public int avatarid;

		[ProtoMember(4, IsRequired = false, Name = "serverid", DataFormat = DataFormat.TwosComplement)] 
		public int serverid;

		[ProtoMember(5, IsRequired = false, Name = "showcardid", DataFormat = DataFormat.TwosComplement)] 
		public int showcardid;

		[ProtoMember(6, IsRequired = false, Name = "indexlimit", DataFormat = DataFormat.TwosComplement)] 
		public List<int> indexlimit = new List<int>();

		[ProtoMember(7, IsRequired = false, Name = "repeatbattlecount", DataFormat = DataFormat.TwosComplement)] 
		public int repeatbattlecount;

		[ProtoMember(8, IsRequired = false, Name = "repeatbattlebuynum", DataFormat = DataFormat.TwosComplement)] 
		public int repeatbattlebuynum;
	}


	// FILE: Player.cs   CMD: 34 (SC_RESERVED_ASSET)
	/// <summary>
	/// The player's further values by index (index 0: the power rank).
	/// </summary>
	[TypeIndex(tyindex=168)]
	[ProtoContract]
	public class ReservedAsset{
		[ProtoMember(1, IsRequired = false, Name = "reservedint32", DataFormat = DataFormat.TwosComplement)] 
		public List<int> reservedint32 = new List<int>();
	}


	// FILE: Player.cs   CMD: 300 (SC_DATA_GUIDE)
	/// <summary>
	/// The guides the player has finished.
	/// </summary>
	[TypeIndex(tyindex=169)]
	[ProtoContract]
	public class SCDataGuide{
		[ProtoMember(1, IsRequired = false, Name = "finishedguide", DataFormat = DataFormat.TwosComplement)] 
		public List<int> finishedguide = new List<int>();
	}


	// FILE: Player.cs   CMD: 666 (SC_TRANING_CARD_INFO)
	/// <summary>
	/// The training of every trained card.
	/// </summary>
	[TypeIndex(tyindex=170)]
	[ProtoContract]
	public class TrainingCardInfo{
		[ProtoMember(1, IsRequired = false, Name = "kTrainingCardData", DataFormat = DataFormat.Default)] 
		public List<TrainingCardData> kTrainingCardData = new List<TrainingCardData>();
	}


	// FILE: Player.cs   CMD: 665 (SC_TRANING_BOOK_INFO)
	/// <summary>
	/// The training books the player owns, counted by book.
	/// </summary>
	[TypeIndex(tyindex=171)]
	[ProtoContract]
	public class SCTrainingBookInfo{
		[ProtoMember(1, IsRequired = false, Name = "iBookCount", DataFormat = DataFormat.TwosComplement)] 
		public List<int> iBookCount = new List<int>();
	}
}
#pragma warning restore 108
#pragma warning restore 649
