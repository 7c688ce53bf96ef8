/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	/// <summary>
	/// A guild as the guild screens and rankings show it (id 0: no guild).
	/// </summary>
	[TypeIndex(tyindex=96)]
	[ProtoContract]
	public class GuildInfo{
		[ProtoMember(1, IsRequired = false, Name = "id", DataFormat = DataFormat.TwosComplement)] 
		public uint id;

		[ProtoMember(2, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)] 
		public string name;

		[ProtoMember(3, IsRequired = false, Name = "level", DataFormat = DataFormat.TwosComplement)] 
		public uint level;

		[ProtoMember(4, IsRequired = false, Name = "ranking", DataFormat = DataFormat.TwosComplement)] 
		public uint ranking;

		[ProtoMember(5, IsRequired = false, Name = "total_fighting", DataFormat = DataFormat.TwosComplement)] 
		public uint total_fighting;

		[ProtoMember(6, IsRequired = false, Name = "mem_count", DataFormat = DataFormat.TwosComplement)] 
		public uint mem_count;

		[ProtoMember(7, IsRequired = false, Name = "win_count", DataFormat = DataFormat.TwosComplement)] 
		public uint win_count;

		/// <summary>
		/// The guild's reward label: reward type then count.
		/// </summary>
		[ProtoMember(8, IsRequired = false, Name = "labels", DataFormat = DataFormat.TwosComplement)] 
		public List<uint> labels = new List<uint>();
	}


	// FILE: Guild.cs   the player's own guild
	[TypeIndex(tyindex=97)]
	[ProtoContract]
	public class SCGuildBaseInfo{
		[ProtoMember(1, IsRequired = false, Name = "guild_info", DataFormat = DataFormat.Default)] 
		public GuildInfo guild_info;
	}


	// FILE: Guild.cs   the guild ranking list
	[TypeIndex(tyindex=98)]
	[ProtoContract]
	public class SCGuildList{
		[ProtoMember(1, IsRequired = false, Name = "guild_infos", DataFormat = DataFormat.Default)] 
		public List<GuildInfo> guild_infos = new List<GuildInfo>();
	}


	/// <summary>
	/// A member of a guild: its title in the guild (a guild title number) and its contribution.
	/// </summary>
	[TypeIndex(tyindex=99)]
	[ProtoContract]
	public class GuildMemberInfo{
		[ProtoMember(1, IsRequired = false, Name = "title", DataFormat = DataFormat.TwosComplement)] 
		public uint title;

		/// <summary>
		/// What the member has given the guild.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = "contribution", DataFormat = DataFormat.TwosComplement)] 
		public uint contribution;
	}


	// FILE: Guild.cs   the player's place in its guild
	[TypeIndex(tyindex=100)]
	[ProtoContract]
	public class SCGuildMemberInfo{
		[ProtoMember(1, IsRequired = false, Name = "member_self", DataFormat = DataFormat.Default)] 
		public GuildMemberInfo member_self;
	}


	/// <summary>
	/// The guild war season: round, stage and when the stage ends, and whether the player's guild
	/// takes part.
	/// </summary>
	[TypeIndex(tyindex=101)]
	[ProtoContract]
	public class GuildWarSeasonInfo{
		[ProtoMember(1, IsRequired = false, Name = "round_idx", DataFormat = DataFormat.TwosComplement)] 
		public uint round_idx;

		[ProtoMember(2, IsRequired = false, Name = "stage_idx", DataFormat = DataFormat.TwosComplement)] 
		public uint stage_idx;

		[ProtoMember(3, IsRequired = false, Name = "stage_end_time", DataFormat = DataFormat.TwosComplement)] 
		public uint stage_end_time;

		[ProtoMember(4, IsRequired = false, Name = "in_guild_war", DataFormat = DataFormat.TwosComplement)] 
		public uint in_guild_war;
	}


	/// <summary>
	/// A guild of the guild war as the pairing shows it.
	/// </summary>
	[TypeIndex(tyindex=102)]
	[ProtoContract]
	public class GuildWarGuildSimpleInfo{
		[ProtoMember(1, IsRequired = false, Name = "guild_id", DataFormat = DataFormat.TwosComplement)] 
		public uint guild_id;

		[ProtoMember(2, IsRequired = false, Name = "guild_name", DataFormat = DataFormat.Default)] 
		public string guild_name;

		[ProtoMember(3, IsRequired = false, Name = "server_id", DataFormat = DataFormat.TwosComplement)] 
		public uint server_id;

		[ProtoMember(4, IsRequired = false, Name = "rank", DataFormat = DataFormat.TwosComplement)] 
		public uint rank;

		[ProtoMember(5, IsRequired = false, Name = "level", DataFormat = DataFormat.TwosComplement)] 
		public uint level;

		[ProtoMember(6, IsRequired = false, Name = "total_fighting", DataFormat = DataFormat.TwosComplement)] 
		public uint total_fighting;

		[ProtoMember(7, IsRequired = false, Name = "mem_count", DataFormat = DataFormat.TwosComplement)] 
		public uint mem_count;
	}


	/// <summary>
	/// Two guilds paired for a round: their scores, the round's result for each (0 until decided)
	/// and each one's earlier results (0 a loss).
	/// </summary>
	[TypeIndex(tyindex=103)]
	[ProtoContract]
	public class GuildWarPairNode{
		[ProtoMember(1, IsRequired = false, Name = "guild_info_a", DataFormat = DataFormat.Default)] 
		public GuildWarGuildSimpleInfo guild_info_a;

		[ProtoMember(2, IsRequired = false, Name = "guild_info_b", DataFormat = DataFormat.Default)] 
		public GuildWarGuildSimpleInfo guild_info_b;

		[ProtoMember(3, IsRequired = false, Name = "battle_score_a", DataFormat = DataFormat.TwosComplement)] 
		public uint battle_score_a;

		[ProtoMember(4, IsRequired = false, Name = "battle_score_b", DataFormat = DataFormat.TwosComplement)] 
		public uint battle_score_b;

		[ProtoMember(5, IsRequired = false, Name = "battle_rlt_a", DataFormat = DataFormat.TwosComplement)] 
		public uint battle_rlt_a;

		[ProtoMember(6, IsRequired = false, Name = "battle_rlt_b", DataFormat = DataFormat.TwosComplement)] 
		public uint battle_rlt_b;

		[ProtoMember(7, IsRequired = false, Name = "rlts_a", DataFormat = DataFormat.TwosComplement)] 
		public List<uint> rlts_a = new List<uint>();

		[ProtoMember(8, IsRequired = false, Name = "rlts_b", DataFormat = DataFormat.TwosComplement)] 
		public List<uint> rlts_b = new List<uint>();
	}


	/// <summary>
	/// The pairs of one round.
	/// </summary>
	[TypeIndex(tyindex=104)]
	[ProtoContract]
	public class GuildWarRoundPairs{
		[ProtoMember(1, IsRequired = false, Name = "pairs", DataFormat = DataFormat.Default)] 
		public List<GuildWarPairNode> pairs = new List<GuildWarPairNode>();
	}


	// FILE: Guild.cs   the guild war pairing
	/// <summary>
	/// The pairing of every round so far (round n at index n - 1), the season and the player's guild.
	/// </summary>
	[TypeIndex(tyindex=105)]
	[ProtoContract]
	public class SCGuildWarPairInfo{
		[ProtoMember(1, IsRequired = false, Name = "guild_id", DataFormat = DataFormat.TwosComplement)] 
		public uint guild_id;

		[ProtoMember(2, IsRequired = false, Name = "season_info", DataFormat = DataFormat.Default)] 
		public GuildWarSeasonInfo season_info;

		[ProtoMember(3, IsRequired = false, Name = "pairs", DataFormat = DataFormat.Default)] 
		public List<GuildWarRoundPairs> pairs = new List<GuildWarRoundPairs>();
	}


	// FILE: Guild.cs   the guild war's stage
	[TypeIndex(tyindex=106)]
	[ProtoContract]
	public class SCNotifyGuildWarStage{
		[ProtoMember(1, IsRequired = false, Name = "season_info", DataFormat = DataFormat.Default)] 
		public GuildWarSeasonInfo season_info;
	}


	/// <summary>
	/// A guild's line in the guild war's score ranking.
	/// </summary>
	[TypeIndex(tyindex=107)]
	[ProtoContract]
	public class GuildWarGuildScore{
		[ProtoMember(1, IsRequired = false, Name = "rank", DataFormat = DataFormat.TwosComplement)] 
		public uint rank;

		[ProtoMember(2, IsRequired = false, Name = "guild_id", DataFormat = DataFormat.TwosComplement)] 
		public uint guild_id;

		[ProtoMember(3, IsRequired = false, Name = "guild_name", DataFormat = DataFormat.Default)] 
		public string guild_name;

		[ProtoMember(4, IsRequired = false, Name = "win_count", DataFormat = DataFormat.TwosComplement)] 
		public uint win_count;

		[ProtoMember(5, IsRequired = false, Name = "self_score", DataFormat = DataFormat.TwosComplement)] 
		public uint self_score;

		[ProtoMember(6, IsRequired = false, Name = "opponent_score", DataFormat = DataFormat.TwosComplement)] 
		public uint opponent_score;
	}


	// FILE: Guild.cs   CMD: 727 (SC_GUILD_WAR_GLOBAL_GUILD_RANKING)
	[TypeIndex(tyindex=108)]
	[ProtoContract]
	public class SCGuildWarGlobalGuildRanking{
		[ProtoMember(1, IsRequired = false, Name = "GuildScores", DataFormat = DataFormat.Default)] 
		public List<GuildWarGuildScore> GuildScores = new List<GuildWarGuildScore>();
	}


	/// <summary>
	/// A player's line in the guild war's ranking.
	/// </summary>
	[TypeIndex(tyindex=109)]
	[ProtoContract]
	public class GuildWarPlayerScore{
		[ProtoMember(1, IsRequired = false, Name = "rank", DataFormat = DataFormat.TwosComplement)] 
		public uint rank;

		[ProtoMember(2, IsRequired = false, Name = "player_id", DataFormat = DataFormat.TwosComplement)] 
		public uint player_id;

		[ProtoMember(3, IsRequired = false, Name = "player_name", DataFormat = DataFormat.Default)] 
		public string player_name;

		[ProtoMember(4, IsRequired = false, Name = "server_id", DataFormat = DataFormat.TwosComplement)] 
		public uint server_id;

		[ProtoMember(5, IsRequired = false, Name = "guild_name", DataFormat = DataFormat.Default)] 
		public string guild_name;

		[ProtoMember(6, IsRequired = false, Name = "total_win", DataFormat = DataFormat.TwosComplement)] 
		public uint total_win;
	}


	// FILE: Guild.cs   CMD: 729 (SC_GUILD_WAR_GLOBAL_PLAYER_RANKING)
	[TypeIndex(tyindex=110)]
	[ProtoContract]
	public class SCGuildWarGlobalPlayerRanking{
		[ProtoMember(1, IsRequired = false, Name = "PlayerScores", DataFormat = DataFormat.Default)] 
		public List<GuildWarPlayerScore> PlayerScores = new List<GuildWarPlayerScore>();
	}


	/// <summary>
	/// A guild's line in the boss battle's guild ranking: its place, the kills of its members and
	/// how many took part.
	/// </summary>
	[TypeIndex(tyindex=111)]
	[ProtoContract]
	public class GuildHuangjinRankingNode{
		[ProtoMember(1, IsRequired = false, Name = "ranking", DataFormat = DataFormat.TwosComplement)] 
		public uint ranking;

		[ProtoMember(2, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)] 
		public string name;

		[ProtoMember(3, IsRequired = false, Name = "huangjin_total_killed", DataFormat = DataFormat.TwosComplement)] 
		public uint huangjin_total_killed;

		[ProtoMember(4, IsRequired = false, Name = "huangjin_member_count", DataFormat = DataFormat.TwosComplement)] 
		public uint huangjin_member_count;
	}


	// FILE: Guild.cs   CMD: 995 (SC_GUILD_HUANGJIN_RANKING)
	[TypeIndex(tyindex=112)]
	[ProtoContract]
	public class SCGuildHuangjinRankingInfo{
		[ProtoMember(1, IsRequired = false, Name = "rankings", DataFormat = DataFormat.Default)] 
		public List<GuildHuangjinRankingNode> rankings = new List<GuildHuangjinRankingNode>();

		[ProtoMember(2, IsRequired = false, Name = "self_guild_info", DataFormat = DataFormat.Default)] 
		public GuildHuangjinRankingNode self_guild_info;
	}
}
#pragma warning restore 108
#pragma warning restore 649
