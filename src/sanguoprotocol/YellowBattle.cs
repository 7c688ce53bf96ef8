/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	/// <summary>
	/// A player's line in the boss battle ranking.
	/// </summary>
	[TypeIndex(tyindex=191)]
	[ProtoContract]
	public class SCYellowBattlePlayerRecord{
		[ProtoMember(1, IsRequired = false, Name = "nRank", DataFormat = DataFormat.TwosComplement)] 
		public int nRank;

		[ProtoMember(2, IsRequired = false, Name = "sName", DataFormat = DataFormat.Default)] 
		public string sName;

		[ProtoMember(3, IsRequired = false, Name = "nKilledWarriors", DataFormat = DataFormat.TwosComplement)] 
		public int nKilledWarriors;
	}


	// FILE: YellowBattle.cs   CMD: 54 (SC_YELLOWBATTLE_ACTIVITYINFO)
	/// <summary>
	/// The boss battle: the power its bosses have left, the ranking, and the data version.
	/// </summary>
	[TypeIndex(tyindex=192)]
	[ProtoContract]
	public class SCYellowBattleActivityInfo{
		[ProtoMember(1, IsRequired = false, Name = "nVersion", DataFormat = DataFormat.TwosComplement)] 
		public int nVersion;

		[ProtoMember(2, IsRequired = false, Name = "nZhanli", DataFormat = DataFormat.TwosComplement)] 
		public int nZhanli;

		[ProtoMember(3, IsRequired = false, Name = "playerRecord", DataFormat = DataFormat.Default)] 
		public List<SCYellowBattlePlayerRecord> playerRecord = new List<SCYellowBattlePlayerRecord>();
	}


	// FILE: YellowBattle.cs   CMD: 55 (SC_YELLOWBATTLE_PLAYERINFO)
	/// <summary>
	/// The player in the boss battle: fatigue, kills, and the rest time left (0: not resting).
	/// </summary>
	[TypeIndex(tyindex=193)]
	[ProtoContract]
	public class SCYellowBattlePlayerInfo{
		[ProtoMember(1, IsRequired = false, Name = "nFatigue", DataFormat = DataFormat.TwosComplement)] 
		public int nFatigue;

		[ProtoMember(2, IsRequired = false, Name = "nKilledWarriors", DataFormat = DataFormat.TwosComplement)] 
		public int nKilledWarriors;

		[ProtoMember(3, IsRequired = false, Name = "nLeftTime", DataFormat = DataFormat.TwosComplement)] 
		public int nLeftTime;
	}


	/// <summary>
	/// A notice of the boss battle: who brought the bosses' power down to which step.
	/// </summary>
	[TypeIndex(tyindex=194)]
	[ProtoContract]
	public class SCYellowBattleNotice{
		[ProtoMember(1, IsRequired = false, Name = "nZhanli", DataFormat = DataFormat.TwosComplement)] 
		public int nZhanli;

		[ProtoMember(2, IsRequired = false, Name = "sName", DataFormat = DataFormat.Default)] 
		public string sName;
	}


	// FILE: YellowBattle.cs   CMD: 56 (SC_YELLOWBATTLE_NOTICE)
	[TypeIndex(tyindex=195)]
	[ProtoContract]
	public class SCYellowBattleNotices{
		[ProtoMember(1, IsRequired = false, Name = "nVersion", DataFormat = DataFormat.TwosComplement)] 
		public int nVersion;

		[ProtoMember(2, IsRequired = false, Name = "kNotice", DataFormat = DataFormat.Default)] 
		public List<SCYellowBattleNotice> kNotice = new List<SCYellowBattleNotice>();
	}
}
#pragma warning restore 108
#pragma warning restore 649
