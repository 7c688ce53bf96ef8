/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	/// <summary>
	/// A team PvP battle of the player, numbered in the order fought.
	/// </summary>
	[TypeIndex(tyindex=186)]
	[ProtoContract]
	public class CompetitorData{
		[ProtoMember(1, IsRequired = false, Name = "id", DataFormat = DataFormat.TwosComplement)] 
		public uint id;
	}


	// FILE: Competitor.cs   CMD: 653 (SC_COMPETITOR_BATTLE_INFO)
	[TypeIndex(tyindex=187)]
	[ProtoContract]
	public class CompetitorInfo{
		[ProtoMember(1, IsRequired = false, Name = "kCompetitorInfo", DataFormat = DataFormat.Default)] 
		public List<CompetitorData> kCompetitorInfo = new List<CompetitorData>();
	}


	/// <summary>
	/// A player taking part in the team PvP season: who, and its rank.
	/// </summary>
	[TypeIndex(tyindex=188)]
	[ProtoContract]
	public class CompetitorMember{
		[ProtoMember(1, IsRequired = false, Name = "playerID", DataFormat = DataFormat.TwosComplement)] 
		public int playerID;

		[ProtoMember(2, IsRequired = false, Name = "playerName", DataFormat = DataFormat.Default)] 
		public string playerName;

		[ProtoMember(3, IsRequired = false, Name = "memberRank", DataFormat = DataFormat.TwosComplement)] 
		public int memberRank;
	}


	/// <summary>
	/// A team of the team PvP season.
	/// </summary>
	[TypeIndex(tyindex=189)]
	[ProtoContract]
	public class CompetitorTeam{
		[ProtoMember(1, IsRequired = false, Name = "members", DataFormat = DataFormat.Default)] 
		public List<CompetitorMember> members = new List<CompetitorMember>();
	}


	// FILE: Competitor.cs   CMD: 658 (SC_COMPETITOR_TEAM_QUERY), the answer to query, create, join and leave
	/// <summary>
	/// The teams and the players in no team; fromQuery when it answers the player's query (the
	/// team screen opens) rather than a change.
	/// </summary>
	[TypeIndex(tyindex=190)]
	[ProtoContract]
	public class CompetitorTeamInfo{
		[ProtoMember(1, IsRequired = false, Name = "teamList", DataFormat = DataFormat.Default)] 
		public List<CompetitorTeam> teamList = new List<CompetitorTeam>();

		[ProtoMember(2, IsRequired = false, Name = "freeMembers", DataFormat = DataFormat.Default)] 
		public List<CompetitorMember> freeMembers = new List<CompetitorMember>();

		[ProtoMember(3, IsRequired = false, Name = "fromQuery", DataFormat = DataFormat.Default)] 
		public bool fromQuery;
	}
}
#pragma warning restore 108
#pragma warning restore 649
