/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	// FILE: CupCountry.cs   CMD: 1206 (a siege engine built), 1210 (resources bought), 1226 (the player's sync)
	/// <summary>
	/// A player of the nation war: its faction and city, its power, troops and merit, its resources
	/// and its siege engines.
	/// </summary>
	[TypeIndex(tyindex=196)]
	[ProtoContract]
	public class CCPlayer{
		[ProtoMember(1, IsRequired = false, Name = "playerID", DataFormat = DataFormat.TwosComplement)] 
		public int playerID;

		[ProtoMember(2, IsRequired = false, Name = "strName", DataFormat = DataFormat.Default)] 
		public string strName;

		[ProtoMember(3, IsRequired = false, Name = "faction", DataFormat = DataFormat.TwosComplement)] 
		public int faction;

		[ProtoMember(4, IsRequired = false, Name = "city", DataFormat = DataFormat.TwosComplement)] 
		public int city;

		[ProtoMember(5, IsRequired = false, Name = "zhanli", DataFormat = DataFormat.TwosComplement)] 
		public int zhanli;

		[ProtoMember(6, IsRequired = false, Name = "bingli", DataFormat = DataFormat.TwosComplement)] 
		public int bingli;

		[ProtoMember(7, IsRequired = false, Name = "zhangong", DataFormat = DataFormat.TwosComplement)] 
		public int zhangong;

		/// <summary>
		/// Iron, wood and stone, in that order.
		/// </summary>
		[ProtoMember(8, IsRequired = false, Name = "resource", DataFormat = DataFormat.TwosComplement)] 
		public List<int> resource = new List<int>();

		/// <summary>
		/// The siege engines the player has built, by kind.
		/// </summary>
		[ProtoMember(9, IsRequired = false, Name = "qixies", DataFormat = DataFormat.TwosComplement)] 
		public List<int> qixies = new List<int>();

		/// <summary>
		/// The kind of siege engine taken along (0 to 2), or none.
		/// </summary>
		[ProtoMember(10, IsRequired = false, Name = "equipQixie", DataFormat = DataFormat.TwosComplement)] 
		public int equipQixie;
	}


	// FILE: CupCountry.cs   CMD: 1230 (the nation war's city sync)
	/// <summary>
	/// A city of the nation war: who holds it, its wall, the players in it and their power, and its
	/// bandits.
	/// </summary>
	[TypeIndex(tyindex=197)]
	[ProtoContract]
	public class CCCity{
		[ProtoMember(1, IsRequired = false, Name = "csvID", DataFormat = DataFormat.TwosComplement)] 
		public int csvID;

		[ProtoMember(2, IsRequired = false, Name = "faction", DataFormat = DataFormat.TwosComplement)] 
		public int faction;

		/// <summary>
		/// The wall's strength left.
		/// </summary>
		[ProtoMember(3, IsRequired = false, Name = "chengfang", DataFormat = DataFormat.TwosComplement)] 
		public int chengfang;

		[ProtoMember(4, IsRequired = false, Name = "playerCnt", DataFormat = DataFormat.TwosComplement)] 
		public int playerCnt;

		[ProtoMember(5, IsRequired = false, Name = "totalZhanli", DataFormat = DataFormat.TwosComplement)] 
		public int totalZhanli;

		/// <summary>
		/// Bandits in the city (0: none).
		/// </summary>
		[ProtoMember(6, IsRequired = false, Name = "shanzei", DataFormat = DataFormat.TwosComplement)] 
		public int shanzei;
	}


	// FILE: CupCountry.cs   CMD: 1194 (a team made), 1198 (a team joined), 1302 (a buff bought)
	/// <summary>
	/// A team marching from one city to another: who leads it, when it leaves and arrives, its buff
	/// and its members.
	/// </summary>
	[TypeIndex(tyindex=198)]
	[ProtoContract]
	public class CCMoveTeam{
		[ProtoMember(1, IsRequired = false, Name = "teamId", DataFormat = DataFormat.TwosComplement)] 
		public int teamId;

		[ProtoMember(2, IsRequired = false, Name = "creatorID", DataFormat = DataFormat.TwosComplement)] 
		public int creatorID;

		[ProtoMember(3, IsRequired = false, Name = "creatorName", DataFormat = DataFormat.Default)] 
		public string creatorName;

		[ProtoMember(4, IsRequired = false, Name = "faction", DataFormat = DataFormat.TwosComplement)] 
		public int faction;

		[ProtoMember(5, IsRequired = false, Name = "fromCity", DataFormat = DataFormat.TwosComplement)] 
		public int fromCity;

		[ProtoMember(6, IsRequired = false, Name = "tarCity", DataFormat = DataFormat.TwosComplement)] 
		public int tarCity;

		[ProtoMember(7, IsRequired = false, Name = "goTime", DataFormat = DataFormat.TwosComplement)] 
		public uint goTime;

		[ProtoMember(8, IsRequired = false, Name = "reachTime", DataFormat = DataFormat.TwosComplement)] 
		public uint reachTime;

		[ProtoMember(9, IsRequired = false, Name = "buffID", DataFormat = DataFormat.TwosComplement)] 
		public int buffID;

		[ProtoMember(10, IsRequired = false, Name = "players", DataFormat = DataFormat.Default)] 
		public List<CCPlayer> players = new List<CCPlayer>();
	}


	// FILE: CupCountry.cs   CMD: 1202 (the nation war's team disbanded)
	/// <summary>
	/// A marching team has ended (reason: why), with the city it went for.
	/// </summary>
	[TypeIndex(tyindex=199)]
	[ProtoContract]
	public class CCDisbandTeam{
		[ProtoMember(1, IsRequired = false, Name = "teamId", DataFormat = DataFormat.TwosComplement)] 
		public int teamId;

		[ProtoMember(2, IsRequired = false, Name = "reason", DataFormat = DataFormat.TwosComplement)] 
		public int reason;

		/// <summary>
		/// The target city as it stands after the team is gone.
		/// </summary>
		[ProtoMember(3, IsRequired = false, Name = "city", DataFormat = DataFormat.Default)] 
		public CCCity city;

		[ProtoMember(4, IsRequired = false, Name = "preCityFaction", DataFormat = DataFormat.TwosComplement)] 
		public int preCityFaction;
	}


	// FILE: CupCountry.cs   CMD: 1290 (the nation war's final reward)
	/// <summary>
	/// The player's result of the season: merit, place, rank title and cities taken.
	/// </summary>
	[TypeIndex(tyindex=200)]
	[ProtoContract]
	public class CCFinalRewardInfo{
		[ProtoMember(1, IsRequired = false, Name = "selfZhangong", DataFormat = DataFormat.TwosComplement)] 
		public int selfZhangong;

		[ProtoMember(2, IsRequired = false, Name = "selfTopRank", DataFormat = DataFormat.TwosComplement)] 
		public int selfTopRank;

		[ProtoMember(3, IsRequired = false, Name = "selfJunjie", DataFormat = DataFormat.TwosComplement)] 
		public int selfJunjie;

		[ProtoMember(4, IsRequired = false, Name = "selfCityCnt", DataFormat = DataFormat.TwosComplement)] 
		public int selfCityCnt;
	}


	// FILE: CupCountry.cs   CMD: 1318 (automatic purchases cancelled)
	/// <summary>
	/// Automatic troop purchases: how many were ordered and how many are done.
	/// </summary>
	[TypeIndex(tyindex=201)]
	[ProtoContract]
	public class CCAutoBuyBingli{
		[ProtoMember(1, IsRequired = false, Name = "autoBuyBingliInitCount", DataFormat = DataFormat.TwosComplement)] 
		public int autoBuyBingliInitCount;

		[ProtoMember(2, IsRequired = false, Name = "autoBuyBingliFinishCount", DataFormat = DataFormat.TwosComplement)] 
		public int autoBuyBingliFinishCount;
	}


	// FILE: CupCountry.cs   CMD: 1330 (a raid sent)
	/// <summary>
	/// A harassing raid on the way from one city to another.
	/// </summary>
	[TypeIndex(tyindex=202)]
	[ProtoContract]
	public class CCRaoxiInfo{
		[ProtoMember(1, IsRequired = false, Name = "creatorID", DataFormat = DataFormat.TwosComplement)] 
		public int creatorID;

		[ProtoMember(2, IsRequired = false, Name = "fromCity", DataFormat = DataFormat.TwosComplement)] 
		public int fromCity;

		[ProtoMember(3, IsRequired = false, Name = "tarCity", DataFormat = DataFormat.TwosComplement)] 
		public int tarCity;

		[ProtoMember(4, IsRequired = false, Name = "goTime", DataFormat = DataFormat.TwosComplement)] 
		public uint goTime;

		[ProtoMember(5, IsRequired = false, Name = "reachTime", DataFormat = DataFormat.TwosComplement)] 
		public uint reachTime;
	}


	// FILE: CupCountry.cs   CMD: 1186 (the nation war's info), 1170 (the teams in a city)
	/// <summary>
	/// The player's nation-war group: its cities, the player, the marching teams and raids, the
	/// season's winner and rewards.
	/// </summary>
	[TypeIndex(tyindex=203)]
	[ProtoContract]
	public class CCGroupInfo{
		[ProtoMember(1, IsRequired = false, Name = "winFaction", DataFormat = DataFormat.TwosComplement)] 
		public int winFaction;

		[ProtoMember(2, IsRequired = false, Name = "citys", DataFormat = DataFormat.Default)] 
		public List<CCCity> citys = new List<CCCity>();

		[ProtoMember(3, IsRequired = false, Name = "selfInfo", DataFormat = DataFormat.Default)] 
		public CCPlayer selfInfo;

		[ProtoMember(4, IsRequired = false, Name = "teams", DataFormat = DataFormat.Default)] 
		public List<CCMoveTeam> teams = new List<CCMoveTeam>();

		[ProtoMember(5, IsRequired = false, Name = "raoxiList", DataFormat = DataFormat.Default)] 
		public List<CCRaoxiInfo> raoxiList = new List<CCRaoxiInfo>();

		[ProtoMember(6, IsRequired = false, Name = "rewardInfo", DataFormat = DataFormat.Default)] 
		public CCFinalRewardInfo rewardInfo;

		[ProtoMember(7, IsRequired = false, Name = "autoBuyBingli", DataFormat = DataFormat.Default)] 
		public CCAutoBuyBingli autoBuyBingli;
	}


	/// <summary>
	/// A change on the nation-war map as the situation report keeps it; the client reads no field
	/// of its own.
	/// </summary>
	[TypeIndex(tyindex=204)]
	[ProtoContract]
	public class CCPlaybackItem{
	}


	// FILE: CupCountry.cs   CMD: 1254 (the nation war's playback)
	/// <summary>
	/// The situation report.
	/// </summary>
	[TypeIndex(tyindex=205)]
	[ProtoContract]
	public class CCPlayback{
		[ProtoMember(1, IsRequired = false, Name = "playback", DataFormat = DataFormat.Default)] 
		public List<CCPlaybackItem> playback = new List<CCPlaybackItem>();
	}


	// FILE: CupCountry.cs   CMD: 1298 (a flag set)
	/// <summary>
	/// A guild's flag set on a city.
	/// </summary>
	[TypeIndex(tyindex=206)]
	[ProtoContract]
	public class CCGuildFlag{
		[ProtoMember(1, IsRequired = false, Name = "guildId", DataFormat = DataFormat.TwosComplement)] 
		public int guildId;

		[ProtoMember(2, IsRequired = false, Name = "cityId", DataFormat = DataFormat.TwosComplement)] 
		public int cityId;

		[ProtoMember(3, IsRequired = false, Name = "guildName", DataFormat = DataFormat.Default)] 
		public string guildName;

		[ProtoMember(4, IsRequired = false, Name = "serverId", DataFormat = DataFormat.TwosComplement)] 
		public int serverId;

		[ProtoMember(5, IsRequired = false, Name = "creatorName", DataFormat = DataFormat.Default)] 
		public string creatorName;

		/// <summary>
		/// When the flag is ready, as shown.
		/// </summary>
		[ProtoMember(6, IsRequired = false, Name = "readyTime", DataFormat = DataFormat.Default)] 
		public string readyTime;
	}


	// FILE: CupCountry.cs   CMD: 1306 (the flag list), 1310 (a city's flags)
	/// <summary>
	/// The guild flags.
	/// </summary>
	[TypeIndex(tyindex=207)]
	[ProtoContract]
	public class CCGuildFlags{
		[ProtoMember(1, IsRequired = false, Name = "guildFlag", DataFormat = DataFormat.Default)] 
		public List<CCGuildFlag> guildFlag = new List<CCGuildFlag>();
	}


	/// <summary>
	/// One nation-war battle of the player: its side and kind, the damage done to players and to the
	/// wall, the merit won, and when.
	/// </summary>
	[TypeIndex(tyindex=208)]
	[ProtoContract]
	public class CCSelfBRecord{
		[ProtoMember(1, IsRequired = false, Name = "side", DataFormat = DataFormat.TwosComplement)] 
		public int side;

		[ProtoMember(2, IsRequired = false, Name = "battleType", DataFormat = DataFormat.TwosComplement)] 
		public int battleType;

		[ProtoMember(3, IsRequired = false, Name = "playerDmgs", DataFormat = DataFormat.TwosComplement)] 
		public int playerDmgs;

		[ProtoMember(4, IsRequired = false, Name = "chengfangDmgs", DataFormat = DataFormat.TwosComplement)] 
		public int chengfangDmgs;

		[ProtoMember(5, IsRequired = false, Name = "zhangong", DataFormat = DataFormat.TwosComplement)] 
		public int zhangong;

		[ProtoMember(6, IsRequired = false, Name = "time", DataFormat = DataFormat.TwosComplement)] 
		public long time;
	}


	// FILE: CupCountry.cs   CMD: 1322 (the player's battle records)
	/// <summary>
	/// The player's nation-war battles.
	/// </summary>
	[TypeIndex(tyindex=209)]
	[ProtoContract]
	public class CCSelfBRecordList{
		[ProtoMember(1, IsRequired = false, Name = "battleList", DataFormat = DataFormat.Default)] 
		public List<CCSelfBRecord> battleList = new List<CCSelfBRecord>();
	}


	/// <summary>
	/// A troop in a nation-war battle: its player, soldier kind, troops left and at most, power and
	/// start place.
	/// </summary>
	[TypeIndex(tyindex=210)]
	[ProtoContract]
	public class CCBattleCreature{
		[ProtoMember(1, IsRequired = false, Name = "playerId", DataFormat = DataFormat.TwosComplement)] 
		public int playerId;

		[ProtoMember(2, IsRequired = false, Name = "playerName", DataFormat = DataFormat.Default)] 
		public string playerName;

		[ProtoMember(3, IsRequired = false, Name = "miliType", DataFormat = DataFormat.TwosComplement)] 
		public int miliType;

		[ProtoMember(4, IsRequired = false, Name = "bingli", DataFormat = DataFormat.TwosComplement)] 
		public int bingli;

		[ProtoMember(5, IsRequired = false, Name = "maxBingli", DataFormat = DataFormat.TwosComplement)] 
		public int maxBingli;

		[ProtoMember(6, IsRequired = false, Name = "zhanli", DataFormat = DataFormat.TwosComplement)] 
		public int zhanli;

		[ProtoMember(7, IsRequired = false, Name = "posX", DataFormat = DataFormat.TwosComplement)] 
		public int posX;

		[ProtoMember(8, IsRequired = false, Name = "posY", DataFormat = DataFormat.TwosComplement)] 
		public int posY;
	}


	// FILE: CupCountry.cs   CMD: 1262 (a new battle)
	/// <summary>
	/// A nation-war battle to play: the two sides' troops, the city and its wall.
	/// </summary>
	[TypeIndex(tyindex=211)]
	[ProtoContract]
	public class CCBattleData{
		[ProtoMember(1, IsRequired = false, Name = "fromFaction", DataFormat = DataFormat.TwosComplement)] 
		public int fromFaction;

		[ProtoMember(2, IsRequired = false, Name = "tarFaction", DataFormat = DataFormat.TwosComplement)] 
		public int tarFaction;

		/// <summary>
		/// The city fought for (0: a field battle).
		/// </summary>
		[ProtoMember(3, IsRequired = false, Name = "tarCityId", DataFormat = DataFormat.TwosComplement)] 
		public int tarCityId;

		/// <summary>
		/// The wall's strength.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name = "chengfang", DataFormat = DataFormat.TwosComplement)] 
		public int chengfang;

		[ProtoMember(5, IsRequired = false, Name = "fromCreatures", DataFormat = DataFormat.Default)] 
		public List<CCBattleCreature> fromCreatures = new List<CCBattleCreature>();

		[ProtoMember(6, IsRequired = false, Name = "tarCreatures", DataFormat = DataFormat.Default)] 
		public List<CCBattleCreature> tarCreatures = new List<CCBattleCreature>();

		/// <summary>
		/// Of the defenders, how many came to help.
		/// </summary>
		[ProtoMember(7, IsRequired = false, Name = "tarYuanjunCnt", DataFormat = DataFormat.TwosComplement)] 
		public int tarYuanjunCnt;

		/// <summary>
		/// The siege engines' strength: ladder, catapult, ram.
		/// </summary>
		[ProtoMember(8, IsRequired = false, Name = "qixieEnhance", DataFormat = DataFormat.TwosComplement)] 
		public List<int> qixieEnhance = new List<int>();

		/// <summary>
		/// Whether merit counts double.
		/// </summary>
		[ProtoMember(9, IsRequired = false, Name = "zhangongdouble", DataFormat = DataFormat.Default)] 
		public bool zhangongdouble;
	}
}
#pragma warning restore 108
#pragma warning restore 649
