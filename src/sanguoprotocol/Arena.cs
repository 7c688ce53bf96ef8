/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	// FILE: Arena.cs   CMD: 550 (SC_ARENA_ASSET)
	/// <summary>
	/// The player's arena: level and points, battles left, the advance battles fought and won
	/// (bit n for battle n), the season, and when the next gift can be taken.
	/// </summary>
	[TypeIndex(tyindex=156)]
	[ProtoContract]
	public class ArenaAesst{
		[ProtoMember(1, IsRequired = false, Name = "iArenaLevel", DataFormat = DataFormat.TwosComplement)] 
		public int iArenaLevel;

		[ProtoMember(2, IsRequired = false, Name = "iArenaPoint", DataFormat = DataFormat.TwosComplement)] 
		public int iArenaPoint;

		[ProtoMember(3, IsRequired = false, Name = "iBattleCount", DataFormat = DataFormat.TwosComplement)] 
		public int iBattleCount;

		[ProtoMember(4, IsRequired = false, Name = "iAdvancedBattleCount", DataFormat = DataFormat.TwosComplement)] 
		public int iAdvancedBattleCount;

		[ProtoMember(5, IsRequired = false, Name = "iAdvancedBattleWinCount", DataFormat = DataFormat.TwosComplement)] 
		public int iAdvancedBattleWinCount;

		[ProtoMember(6, IsRequired = false, Name = "iCurSeasonID", DataFormat = DataFormat.TwosComplement)] 
		public int iCurSeasonID;

		[ProtoMember(7, IsRequired = false, Name = "uiLastGetGiftTime", DataFormat = DataFormat.TwosComplement)] 
		public uint uiLastGetGiftTime;
	}


	// FILE: Arena.cs   CMD: 552 (SC_ARENA_BATTLE_INFO)
	/// <summary>
	/// The opponent found for an arena battle (iType an EBattleType; for a fight against a level,
	/// iParam is the level): its name, strength, level and warriors.
	/// </summary>
	[TypeIndex(tyindex=157)]
	[ProtoContract]
	public class ArenaBattleInfo{
		[ProtoMember(1, IsRequired = false, Name = "iType", DataFormat = DataFormat.TwosComplement)] 
		public int iType;

		[ProtoMember(2, IsRequired = false, Name = "iParam", DataFormat = DataFormat.TwosComplement)] 
		public int iParam;

		[ProtoMember(3, IsRequired = false, Name = "strName", DataFormat = DataFormat.Default)] 
		public string strName;

		[ProtoMember(4, IsRequired = false, Name = "iZhanli", DataFormat = DataFormat.TwosComplement)] 
		public int iZhanli;

		[ProtoMember(5, IsRequired = false, Name = "iArenaLevel", DataFormat = DataFormat.TwosComplement)] 
		public int iArenaLevel;

		[ProtoMember(6, IsRequired = false, Name = "iCardID", DataFormat = DataFormat.TwosComplement)] 
		public List<int> iCardID = new List<int>();

		[ProtoMember(7, IsRequired = false, Name = "iCardAdvLevel", DataFormat = DataFormat.TwosComplement)] 
		public List<int> iCardAdvLevel = new List<int>();

		[ProtoMember(8, IsRequired = false, Name = "kTroopInfo", DataFormat = DataFormat.Default)] 
		public List<OneCard> kTroopInfo = new List<OneCard>();
	}


	/// <summary>
	/// One arena battle of the player: its text row, the opponent, the rank and points won, and
	/// the rewards.
	/// </summary>
	[TypeIndex(tyindex=158)]
	[ProtoContract]
	public class ArenaBattleRecord{
		[ProtoMember(1, IsRequired = false, Name = "iID", DataFormat = DataFormat.TwosComplement)] 
		public int iID;

		[ProtoMember(2, IsRequired = false, Name = "iTargetPID", DataFormat = DataFormat.TwosComplement)] 
		public int iTargetPID;

		[ProtoMember(3, IsRequired = false, Name = "strName", DataFormat = DataFormat.Default)] 
		public string strName;

		[ProtoMember(4, IsRequired = false, Name = "iRankIndex", DataFormat = DataFormat.TwosComplement)] 
		public int iRankIndex;

		[ProtoMember(5, IsRequired = false, Name = "iPoint", DataFormat = DataFormat.TwosComplement)] 
		public int iPoint;

		[ProtoMember(6, IsRequired = false, Name = "iCardSoul", DataFormat = DataFormat.TwosComplement)] 
		public int iCardSoul;

		[ProtoMember(7, IsRequired = false, Name = "iTicket", DataFormat = DataFormat.TwosComplement)] 
		public int iTicket;

		[ProtoMember(8, IsRequired = false, Name = "iStone1", DataFormat = DataFormat.TwosComplement)] 
		public int iStone1;

		[ProtoMember(9, IsRequired = false, Name = "iStone2", DataFormat = DataFormat.TwosComplement)] 
		public int iStone2;

		[ProtoMember(10, IsRequired = false, Name = "iStone3", DataFormat = DataFormat.TwosComplement)] 
		public int iStone3;

		[ProtoMember(11, IsRequired = false, Name = "iStone4", DataFormat = DataFormat.TwosComplement)] 
		public int iStone4;

		[ProtoMember(12, IsRequired = false, Name = "iSmritiTicket", DataFormat = DataFormat.TwosComplement)] 
		public int iSmritiTicket;
	}


	// FILE: Arena.cs   CMD: 561 (SC_ARENA_BATTLE_RECORD)
	[TypeIndex(tyindex=159)]
	[ProtoContract]
	public class ArenaBattleRecordInfo{
		[ProtoMember(1, IsRequired = false, Name = "kBattleInfo", DataFormat = DataFormat.Default)] 
		public List<ArenaBattleRecord> kBattleInfo = new List<ArenaBattleRecord>();
	}


	/// <summary>
	/// A player's line in the arena ranking; iTotalValue holds the arena level times 10000000
	/// plus the points.
	/// </summary>
	[TypeIndex(tyindex=160)]
	[ProtoContract]
	public class ArenaTotalRankData{
		[ProtoMember(1, IsRequired = false, Name = "playerID", DataFormat = DataFormat.TwosComplement)] 
		public int playerID;

		[ProtoMember(2, IsRequired = false, Name = "strName", DataFormat = DataFormat.Default)] 
		public string strName;

		[ProtoMember(3, IsRequired = false, Name = "avatarID", DataFormat = DataFormat.TwosComplement)] 
		public int avatarID;

		[ProtoMember(4, IsRequired = false, Name = "guildName", DataFormat = DataFormat.Default)] 
		public string guildName;

		[ProtoMember(5, IsRequired = false, Name = "iZhanli", DataFormat = DataFormat.TwosComplement)] 
		public int iZhanli;

		[ProtoMember(6, IsRequired = false, Name = "iTotalValue", DataFormat = DataFormat.TwosComplement)] 
		public int iTotalValue;
	}


	// FILE: Arena.cs   CMD: 557 (SC_ARENA_TOTAL_RANK), 560 (SC_ARENA_LAST_TOTAL_RANK)
	/// <summary>
	/// The arena ranking in order, and the player's own place (0 when unranked).
	/// </summary>
	[TypeIndex(tyindex=161)]
	[ProtoContract]
	public class ArenaTotalRank{
		[ProtoMember(1, IsRequired = false, Name = "kTotalRank", DataFormat = DataFormat.Default)] 
		public List<ArenaTotalRankData> kTotalRank = new List<ArenaTotalRankData>();

		[ProtoMember(2, IsRequired = false, Name = "iMyRank", DataFormat = DataFormat.TwosComplement)] 
		public int iMyRank;
	}


	/// <summary>
	/// A line of a ranking.
	/// </summary>
	[TypeIndex(tyindex=162)]
	[ProtoContract]
	public class SCTopItem{
		[ProtoMember(1, IsRequired = false, Name = "rank", DataFormat = DataFormat.TwosComplement)] 
		public int rank;

		[ProtoMember(2, IsRequired = false, Name = "playerID", DataFormat = DataFormat.TwosComplement)] 
		public int playerID;

		[ProtoMember(3, IsRequired = false, Name = "playername", DataFormat = DataFormat.Default)] 
		public string playername;

		[ProtoMember(4, IsRequired = false, Name = "avatarID", DataFormat = DataFormat.TwosComplement)] 
		public int avatarID;

		[ProtoMember(5, IsRequired = false, Name = "maxZhanli", DataFormat = DataFormat.TwosComplement)] 
		public int maxZhanli;

		[ProtoMember(6, IsRequired = false, Name = "guildName", DataFormat = DataFormat.Default)] 
		public string guildName;

		[ProtoMember(7, IsRequired = false, Name = "serverID", DataFormat = DataFormat.TwosComplement)] 
		public int serverID;

		[ProtoMember(8, IsRequired = false, Name = "param1", DataFormat = DataFormat.TwosComplement)] 
		public int param1;

		[ProtoMember(9, IsRequired = false, Name = "score", DataFormat = DataFormat.TwosComplement)] 
		public int score;
	}


	// FILE: Arena.cs   CMD: 871 (the ranking asked with CS_TOPLIST_QUERY), 1274 (the nation war's)
	/// <summary>
	/// One ranking (its CSVTop row): its lines, whether it changed since last asked, and when it
	/// was made and will be reset.
	/// </summary>
	[TypeIndex(tyindex=163)]
	[ProtoContract]
	public class SCTopList{
		[ProtoMember(1, IsRequired = false, Name = "topCsvID", DataFormat = DataFormat.TwosComplement)] 
		public int topCsvID;

		[ProtoMember(2, IsRequired = false, Name = "changed", DataFormat = DataFormat.Default)] 
		public bool changed;

		[ProtoMember(3, IsRequired = false, Name = "updateDate", DataFormat = DataFormat.TwosComplement)] 
		public int updateDate;

		[ProtoMember(4, IsRequired = false, Name = "nextResetDate", DataFormat = DataFormat.TwosComplement)] 
		public int nextResetDate;

		[ProtoMember(5, IsRequired = false, Name = "topItems", DataFormat = DataFormat.Default)] 
		public List<SCTopItem> topItems = new List<SCTopItem>();
	}
}
#pragma warning restore 108
#pragma warning restore 649
