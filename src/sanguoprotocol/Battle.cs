/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	// FILE: Battle.cs   CMD: 7 (CS_BATTLE)
	/// <summary>
	/// Starts a campaign or challenge battle (battleType an EBattleType, battleValue the level).
	/// </summary>
	[TypeIndex(tyindex=68)]
	[ProtoContract]
	public class CSBattle{
		[ProtoMember(1, IsRequired = false, Name = "prototype", DataFormat = DataFormat.TwosComplement)] 
		public int prototype;

		[ProtoMember(2, IsRequired = false, Name = "battleType", DataFormat = DataFormat.TwosComplement)] 
		public int battleType;

		[ProtoMember(3, IsRequired = false, Name = "battleValue", DataFormat = DataFormat.TwosComplement)] 
		public int battleValue;
	}


	/// <summary>
	/// A computed battle as the battlefield plays it back: one frame per step, each with the
	/// warriors' state and the actions of that step. The battle system makes it from the rounds
	/// the battle library resolves.
	/// </summary>
	[TypeIndex(tyindex=69)]
	[ProtoContract]
	public class SCBattleResult{
		[TypeIndex(tyindex=70)]
		[ProtoContract]
		public class Action{
			/// <summary>
			/// What a warrior does in a step.
			/// </summary>
			public enum Type {
				WAR_MOVE = 0,
				WAR_MOVE_TO = 1,
				WAR_ATTACK = 2,
				WAR_SKILL = 3,
				WAR_DEATH = 4,
				WAR_CURE = 5,
				WAR_WIN = 6,
				WAR_PK_START = 7,
				WAR_PK_END = 8,
				PASSIVE_PLAY = 9,
				WAR_JIANGHUN = 10,
				WAR_TEMPLE = 11,
				WAR_EQUIP = 12,
				WAR_EQUIP_TRIGGER = 13,
				WAR_EQUIP_EFFECT = 14,
			}

			/// <summary>
			/// One warrior an action touches: the value it gets (damage, cure, a multiplier), the
			/// skill index or attribute it concerns, and a further parameter.
			/// </summary>
			[TypeIndex(tyindex=71)]
			[ProtoContract]
			public class TargetDetail{
				[ProtoMember(1, IsRequired = false, Name = "targetID", DataFormat = DataFormat.TwosComplement)] 
				public int targetID;

				[ProtoMember(2, IsRequired = false, Name = "detailValue", DataFormat = DataFormat.FixedSize)] 
				public float detailValue;

				[ProtoMember(3, IsRequired = false, Name = "nSkillIndex", DataFormat = DataFormat.TwosComplement)] 
				public int nSkillIndex;

				[ProtoMember(4, IsRequired = false, Name = "nParam1", DataFormat = DataFormat.TwosComplement)] 
				public int nParam1;
			}

			/// <summary>
			/// A Type.
			/// </summary>
			[ProtoMember(1, IsRequired = false, Name = "actionType", DataFormat = DataFormat.TwosComplement)] 
			public int actionType;

			/// <summary>
			/// The warrior (or equipment) acting, by its global id.
			/// </summary>
			[ProtoMember(2, IsRequired = false, Name = "warriorID", DataFormat = DataFormat.TwosComplement)] 
			public int warriorID;

			/// <summary>
			/// The skill, damage type or effect of the action.
			/// </summary>
			[ProtoMember(3, IsRequired = false, Name = "actionValue", DataFormat = DataFormat.TwosComplement)] 
			public int actionValue;

			[ProtoMember(4, IsRequired = false, Name = "posx", DataFormat = DataFormat.FixedSize)] 
			public float posx;

			[ProtoMember(5, IsRequired = false, Name = "posy", DataFormat = DataFormat.FixedSize)] 
			public float posy;

			[ProtoMember(6, IsRequired = false, Name = "targetWarriors", DataFormat = DataFormat.Default)] 
			public List<TargetDetail> targetWarriors = new List<TargetDetail>();
		}

		/// <summary>
		/// One step: the HP, force and intelligence of each side's warriors (in the order of the
		/// side's global ids), the sides' morale, and the actions.
		/// </summary>
		[TypeIndex(tyindex=72)]
		[ProtoContract]
		public class Frame{
			[ProtoMember(1, IsRequired = false, Name = "actions", DataFormat = DataFormat.Default)] 
			public List<Action> actions = new List<Action>();

			[ProtoMember(2, IsRequired = false, Name = "redhp", DataFormat = DataFormat.FixedSize)] 
			public List<float> redhp = new List<float>();

			[ProtoMember(3, IsRequired = false, Name = "bluehp", DataFormat = DataFormat.FixedSize)] 
			public List<float> bluehp = new List<float>();

			[ProtoMember(4, IsRequired = false, Name = "redForce", DataFormat = DataFormat.TwosComplement)] 
			public List<int> redForce = new List<int>();

			[ProtoMember(5, IsRequired = false, Name = "blueForce", DataFormat = DataFormat.TwosComplement)] 
			public List<int> blueForce = new List<int>();

			[ProtoMember(6, IsRequired = false, Name = "redIntel", DataFormat = DataFormat.TwosComplement)] 
			public List<int> redIntel = new List<int>();

			[ProtoMember(7, IsRequired = false, Name = "blueIntel", DataFormat = DataFormat.TwosComplement)] 
			public List<int> blueIntel = new List<int>();

			[ProtoMember(8, IsRequired = false, Name = "redSideMorale", DataFormat = DataFormat.FixedSize)] 
			public float redSideMorale;

			[ProtoMember(9, IsRequired = false, Name = "blueSideMorale", DataFormat = DataFormat.FixedSize)] 
			public float blueSideMorale;
		}

		[ProtoMember(1, IsRequired = false, Name = "frames", DataFormat = DataFormat.Default)] 
		public List<Frame> frames = new List<Frame>();
	}


	/// <summary>
	/// One side of a battle: the player, its warriors and equipment, its level and power (0: the
	/// battle system adds it up from the warriors).
	/// </summary>
	[TypeIndex(tyindex=213)]
	[ProtoContract]
	public class BattleSide{
		[ProtoMember(1, IsRequired = false, Name = "pid", DataFormat = DataFormat.TwosComplement)] 
		public ulong pid;

		[ProtoMember(2, IsRequired = false, Name = "level", DataFormat = DataFormat.TwosComplement)] 
		public int level;

		[ProtoMember(3, IsRequired = false, Name = "zhanli", DataFormat = DataFormat.TwosComplement)] 
		public int zhanli;

		[ProtoMember(4, IsRequired = false, Name = "warriors", DataFormat = DataFormat.Default)] 
		public List<WarriorDesc> warriors = new List<WarriorDesc>();

		[ProtoMember(5, IsRequired = false, Name = "equipments", DataFormat = DataFormat.Default)] 
		public List<EquipDesc> equipments = new List<EquipDesc>();
	}


	// FILE: Battle.cs   CMD: 8 (SC_BATTLE_RESULT), and a battle record downloaded to watch
	/// <summary>
	/// A battle to fight or to watch again: its record key, kind (an EBattleType) and level or
	/// activity, the random seed, the attacking, defending and helping sides, the skill casts
	/// (side's caster pairs: frame, warrior) and whether duels are on.
	/// </summary>
	[TypeIndex(tyindex=214)]
	[ProtoContract]
	public class BattleData{
		[ProtoMember(1, IsRequired = false, Name = "id", DataFormat = DataFormat.Default)] 
		public string id;

		[ProtoMember(2, IsRequired = false, Name = "battleType", DataFormat = DataFormat.TwosComplement)] 
		public int battleType;

		[ProtoMember(3, IsRequired = false, Name = "battleValue", DataFormat = DataFormat.TwosComplement)] 
		public int battleValue;

		[ProtoMember(4, IsRequired = false, Name = "seed", DataFormat = DataFormat.TwosComplement)] 
		public int seed;

		[ProtoMember(5, IsRequired = false, Name = "attack", DataFormat = DataFormat.Default)] 
		public BattleSide attack;

		[ProtoMember(6, IsRequired = false, Name = "defence", DataFormat = DataFormat.Default)] 
		public BattleSide defence;

		[ProtoMember(7, IsRequired = false, Name = "assist", DataFormat = DataFormat.Default)] 
		public BattleSide assist;

		[ProtoMember(8, IsRequired = false, Name = "skillcasts", DataFormat = DataFormat.TwosComplement)] 
		public List<int> skillcasts = new List<int>();

		[ProtoMember(9, IsRequired = false, Name = "pkOpen", DataFormat = DataFormat.Default)] 
		public bool pkOpen;
	}


	// FILE: Battle.cs   CMD: 605 (SC_BATTLE_INFO)
	/// <summary>
	/// The player-versus-player battle just fought: its time, which names it.
	/// </summary>
	[TypeIndex(tyindex=215)]
	[ProtoContract]
	public class SCBattleInfo{
		[ProtoMember(1, IsRequired = false, Name = "time", DataFormat = DataFormat.TwosComplement)] 
		public int time;
	}


	/// <summary>
	/// One warrior of a player-versus-player opponent: its card row.
	/// </summary>
	[TypeIndex(tyindex=73)]
	[ProtoContract]
	public class PvPWarriorInfo{
		[ProtoMember(1, IsRequired = false, Name = "csvcardid", DataFormat = DataFormat.TwosComplement)] 
		public int csvcardid;
	}


	// FILE: Battle.cs   CMD: 609 (the nation war's opponent), and the data kept as DTI_PVP
	/// <summary>
	/// The opponent of a player-versus-player fight: its name, its warriors and its total force,
	/// intelligence and troops.
	/// </summary>
	[TypeIndex(tyindex=74)]
	[ProtoContract]
	public class SCPvPInfo{
		[ProtoMember(1, IsRequired = false, Name = "strName", DataFormat = DataFormat.Default)] 
		public string strName;

		[ProtoMember(2, IsRequired = false, Name = "force", DataFormat = DataFormat.TwosComplement)] 
		public int force;

		[ProtoMember(3, IsRequired = false, Name = "intelligence", DataFormat = DataFormat.TwosComplement)] 
		public int intelligence;

		[ProtoMember(4, IsRequired = false, Name = "troops", DataFormat = DataFormat.TwosComplement)] 
		public int troops;

		[ProtoMember(5, IsRequired = false, Name = "kWarriorInfo", DataFormat = DataFormat.Default)] 
		public List<PvPWarriorInfo> kWarriorInfo = new List<PvPWarriorInfo>();
	}
}
#pragma warning restore 108
#pragma warning restore 649
