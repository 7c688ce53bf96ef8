/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	// FILE: Troops.cs   CMD: 13 (SC_TROOPS), 67 (SC_PLAN_TROOPS)
	/// <summary>
	/// The player's five troops: each led by a commander card with up to four followers, a magic
	/// weapon, a place on the field and a formation. A plan message carries a saved set the same
	/// way, with its plan index.
	/// </summary>
	[TypeIndex(tyindex=25)]
	[ProtoContract]
	public class SCDataTroops{
		[TypeIndex(tyindex=26)]
		[ProtoContract]
		public class OneTroop{
			[ProtoMember(1, IsRequired = false, Name = "commandercardguid", DataFormat = DataFormat.TwosComplement)] 
			public int commandercardguid;

			[ProtoMember(2, IsRequired = false, Name = "xianfengcardguid", DataFormat = DataFormat.TwosComplement)] 
			public int xianfengcardguid;

			[ProtoMember(3, IsRequired = false, Name = "fujiangcardguid", DataFormat = DataFormat.TwosComplement)] 
			public int fujiangcardguid;

			[ProtoMember(4, IsRequired = false, Name = "junshicardguid", DataFormat = DataFormat.TwosComplement)] 
			public int junshicardguid;

			[ProtoMember(5, IsRequired = false, Name = "shinvcardguid", DataFormat = DataFormat.TwosComplement)] 
			public int shinvcardguid;

			[ProtoMember(6, IsRequired = false, Name = "magicweaponguid", DataFormat = DataFormat.TwosComplement)] 
			public int magicweaponguid;

			/// <summary>
			/// Place on the formation grid.
			/// </summary>
			[ProtoMember(7, IsRequired = false, Name = "fx", DataFormat = DataFormat.FixedSize)] 
			public float fx;

			[ProtoMember(8, IsRequired = false, Name = "fy", DataFormat = DataFormat.FixedSize)] 
			public float fy;

			[ProtoMember(9, IsRequired = false, Name = "zhanfa", DataFormat = DataFormat.TwosComplement)] 
			public int zhanfa;

			/// <summary>
			/// Order in which the troop's skill is cast (1 first).
			/// </summary>
			[ProtoMember(10, IsRequired = false, Name = "SkillPriority", DataFormat = DataFormat.TwosComplement)] 
			public int SkillPriority;
		}

		[ProtoMember(1, IsRequired = false, Name = "troops", DataFormat = DataFormat.Default)] 
		public List<OneTroop> troops = new List<OneTroop>();

		[ProtoMember(2, IsRequired = false, Name = "planindex", DataFormat = DataFormat.TwosComplement)] 
		public int planindex;

		[ProtoMember(3, IsRequired = false, Name = "usingplan", DataFormat = DataFormat.TwosComplement)] 
		public int usingplan;

		/// <summary>
		/// The card whose awakening skills the troops use.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name = "jianghunCard", DataFormat = DataFormat.TwosComplement)] 
		public uint jianghunCard;
	}


	// FILE: Troops.cs   CMD: 15 (CS_TROOPS_BUZHEN_INFO)
	/// <summary>
	/// The formation grid places of the five troops, with their formation.
	/// </summary>
	[TypeIndex(tyindex=27)]
	[ProtoContract]
	public class CSTroopsBuzhenInfo{
		[TypeIndex(tyindex=28)]
		[ProtoContract]
		public class vector2{
			[ProtoMember(1, IsRequired = false, Name = "fx", DataFormat = DataFormat.FixedSize)] 
			public float fx;

			[ProtoMember(2, IsRequired = false, Name = "fy", DataFormat = DataFormat.FixedSize)] 
			public float fy;

			[ProtoMember(3, IsRequired = false, Name = "zhanfa", DataFormat = DataFormat.TwosComplement)] 
			public int zhanfa;
		}

		[ProtoMember(1, IsRequired = false, Name = "prototype", DataFormat = DataFormat.TwosComplement)] 
		public int prototype;

		[ProtoMember(2, IsRequired = false, Name = "positions", DataFormat = DataFormat.Default)] 
		public List<vector2> positions = new List<vector2>();
	}


	// FILE: Troops.cs   CMD: 16 (CS_TROOPS_ROLE_CHANGED)
	/// <summary>
	/// Puts a card into one place of a troop (an ETroopRoles).
	/// </summary>
	[TypeIndex(tyindex=29)]
	[ProtoContract]
	public class CSTroopsRoleChanged{
		[ProtoMember(1, IsRequired = false, Name = "prototype", DataFormat = DataFormat.TwosComplement)] 
		public int prototype;

		[ProtoMember(2, IsRequired = false, Name = "troopindex", DataFormat = DataFormat.TwosComplement)] 
		public int troopindex;

		[ProtoMember(3, IsRequired = false, Name = "roletype", DataFormat = DataFormat.TwosComplement)] 
		public int roletype;

		[ProtoMember(4, IsRequired = false, Name = "newroleindex", DataFormat = DataFormat.TwosComplement)] 
		public int newroleindex;
	}


	// FILE: Troops.cs   CMD: 40 (CS_REQ_SET_SKILL_PRIORITY)
	[TypeIndex(tyindex=30)]
	[ProtoContract]
	public class CSTroopsSetSkillPriority{
		[ProtoMember(1, IsRequired = false, Name = "troopindex", DataFormat = DataFormat.TwosComplement)] 
		public int troopindex;

		[ProtoMember(2, IsRequired = false, Name = "Priority", DataFormat = DataFormat.TwosComplement)] 
		public int Priority;
	}


	// FILE: Troops.cs   CMD: 688 (CS_BATTLE_TROOPS_LOAD)
	[TypeIndex(tyindex=36)]
	[ProtoContract]
	public class CSLoadBattleTroop{
		/// <summary>
		/// An EBattleType.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name = "iBattleType", DataFormat = DataFormat.TwosComplement)] 
		public int iBattleType;

		/// <summary>
		/// The groups asked for.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = "iTroopIndex", DataFormat = DataFormat.TwosComplement)] 
		public List<int> iTroopIndex = new List<int>();
	}


	// FILE: Troops.cs   CMD: 689
	[TypeIndex(tyindex=37)]
	[ProtoContract]
	public class SCLoadBattleTroop{
		[ProtoMember(1, IsRequired = false, Name = "iBattleType", DataFormat = DataFormat.TwosComplement)] 
		public int iBattleType;

		[ProtoMember(2, IsRequired = false, Name = "troopData", DataFormat = DataFormat.Default)] 
		public List<TroopData> troopData = new List<TroopData>();
	}


	// FILE: Troops.cs   CMD: 694 (CS_BATTLE_TROOPS_CHANGE_ORDER)
	[TypeIndex(tyindex=38)]
	[ProtoContract]
	public class CSChangeBattleTroopOrder{
		[ProtoMember(1, IsRequired = false, Name = "iBattleType", DataFormat = DataFormat.TwosComplement)] 
		public int iBattleType;

		/// <summary>
		/// The groups in their new order.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = "iOrder", DataFormat = DataFormat.TwosComplement)] 
		public List<int> iOrder = new List<int>();
	}


	// FILE: Troops.cs   CMD: 695
	[TypeIndex(tyindex=39)]
	[ProtoContract]
	public class SCChangeBattleTroopOrder{
		[ProtoMember(1, IsRequired = false, Name = "iBattleType", DataFormat = DataFormat.TwosComplement)] 
		public int iBattleType;

		[ProtoMember(2, IsRequired = false, Name = "troopData", DataFormat = DataFormat.Default)] 
		public List<TroopData> troopData = new List<TroopData>();
	}


	// FILE: Troops.cs   CMD: 690 (CS_BATTLE_TROOPS_COPY)
	[TypeIndex(tyindex=40)]
	[ProtoContract]
	public class CSCopyBattleTroop{
		[ProtoMember(1, IsRequired = false, Name = "dstBattleType", DataFormat = DataFormat.TwosComplement)] 
		public int dstBattleType;

		[ProtoMember(2, IsRequired = false, Name = "srcTroopIndex", DataFormat = DataFormat.TwosComplement)] 
		public int srcTroopIndex;

		[ProtoMember(3, IsRequired = false, Name = "dstTroopIndex", DataFormat = DataFormat.TwosComplement)] 
		public int dstTroopIndex;
	}


	// FILE: Troops.cs   CMD: 691
	[TypeIndex(tyindex=41)]
	[ProtoContract]
	public class SCCopyBattleTroop{
		[ProtoMember(1, IsRequired = false, Name = "troopData", DataFormat = DataFormat.Default)] 
		public TroopData troopData;
	}


	// FILE: Troops.cs   CMD: 692 (CS_BATTLE_TROOPS_SET)
	[TypeIndex(tyindex=44)]
	[ProtoContract]
	public class CSSetBattleTroop{
		[ProtoMember(1, IsRequired = false, Name = "battleType", DataFormat = DataFormat.TwosComplement)] 
		public int battleType;

		[ProtoMember(2, IsRequired = false, Name = "troopIndex", DataFormat = DataFormat.TwosComplement)] 
		public int troopIndex;

		[ProtoMember(3, IsRequired = false, Name = "jianghunIndex", DataFormat = DataFormat.TwosComplement)] 
		public int jianghunIndex;

		[ProtoMember(4, IsRequired = false, Name = "troopEquip", DataFormat = DataFormat.Default)] 
		public List<TroopEquip> troopEquip = new List<TroopEquip>();

		[ProtoMember(5, IsRequired = false, Name = "troopWarrior", DataFormat = DataFormat.Default)] 
		public List<TroopWarrior> troopWarrior = new List<TroopWarrior>();
	}


	// FILE: Troops.cs   CMD: 693
	[TypeIndex(tyindex=45)]
	[ProtoContract]
	public class SCSetBattleTroop{
		[ProtoMember(1, IsRequired = false, Name = "battleType", DataFormat = DataFormat.TwosComplement)] 
		public int battleType;

		[ProtoMember(2, IsRequired = false, Name = "troopData", DataFormat = DataFormat.Default)] 
		public TroopData troopData;
	}


	/// <summary>
	/// One kind of battlefield equipment the player has opened, with the level of each attribute.
	/// </summary>
	[TypeIndex(tyindex=46)]
	[ProtoContract]
	public class EquipmentAssetData{
		[ProtoMember(1, IsRequired = false, Name = "EquipmentTypeID", DataFormat = DataFormat.TwosComplement)] 
		public int EquipmentTypeID;

		[ProtoMember(2, IsRequired = false, Name = "AttributeLevel", DataFormat = DataFormat.TwosComplement)] 
		public List<int> AttributeLevel = new List<int>();
	}


	// FILE: Troops.cs   CMD: 83 (SC_Equipment_Asset)
	[TypeIndex(tyindex=47)]
	[ProtoContract]
	public class EquipmentAsset{
		[ProtoMember(1, IsRequired = false, Name = "AssetData", DataFormat = DataFormat.Default)] 
		public List<EquipmentAssetData> AssetData = new List<EquipmentAssetData>();
	}


	/// <summary>
	/// Where one piece of equipment stands on the player's field.
	/// </summary>
	[TypeIndex(tyindex=48)]
	[ProtoContract]
	public class EquipmentDeployData{
		[ProtoMember(1, IsRequired = false, Name = "EquipmentTypeID", DataFormat = DataFormat.TwosComplement)] 
		public int EquipmentTypeID;

		[ProtoMember(2, IsRequired = false, Name = "fPosx", DataFormat = DataFormat.FixedSize)] 
		public float fPosx;

		[ProtoMember(3, IsRequired = false, Name = "fPosy", DataFormat = DataFormat.FixedSize)] 
		public float fPosy;
	}


	// FILE: Troops.cs   CMD: 84 (SC_Equipment_Deploy_Info), 80 (CS_Save_Equipment_Info)
	[TypeIndex(tyindex=49)]
	[ProtoContract]
	public class EquipmentDeployAsset{
		[ProtoMember(1, IsRequired = false, Name = "DeployData", DataFormat = DataFormat.Default)] 
		public List<EquipmentDeployData> DeployData = new List<EquipmentDeployData>();
	}


	// FILE: Troops.cs   CMD: 12 (SC_SOLDIRES)
	/// <summary>
	/// Soldier tech by troop type (EMiliType order): the soldiers' level and each tech slot's level.
	/// </summary>
	[TypeIndex(tyindex=50)]
	[ProtoContract]
	public class SCDataSoldiresTech{
		[TypeIndex(tyindex=51)]
		[ProtoContract]
		public class OneSoldire{
			[ProtoMember(1, IsRequired = false, Name = "level", DataFormat = DataFormat.TwosComplement)] 
			public int level;

			[ProtoMember(2, IsRequired = false, Name = "itemsLevel", DataFormat = DataFormat.TwosComplement)] 
			public List<int> itemsLevel = new List<int>();
		}

		[ProtoMember(1, IsRequired = false, Name = "soldires", DataFormat = DataFormat.Default)] 
		public List<OneSoldire> soldires = new List<OneSoldire>();
	}


	// FILE: Troops.cs   CMD: 21 (CS_SOLDIRETECH_UPGRADE)
	/// <summary>
	/// Raises a troop type's soldiers (itemindex -1) or one of its tech slots.
	/// </summary>
	[TypeIndex(tyindex=52)]
	[ProtoContract]
	public class CSSoldireTechUpgrade{
		[ProtoMember(1, IsRequired = false, Name = "prototype", DataFormat = DataFormat.TwosComplement)] 
		public int prototype;

		[ProtoMember(2, IsRequired = false, Name = "militype", DataFormat = DataFormat.TwosComplement)] 
		public int militype;

		[ProtoMember(3, IsRequired = false, Name = "itemindex", DataFormat = DataFormat.TwosComplement)] 
		public int itemindex;
	}


	// FILE: Troops.cs   CMD: 52 (CS_TECH_CLEAN)
	/// <summary>
	/// Resets the soldier tech, paid as the TECH_CLEAN_TYPE says.
	/// </summary>
	[TypeIndex(tyindex=54)]
	[ProtoContract]
	public class CSTechClean{
		[ProtoMember(1, IsRequired = false, Name = "nType", DataFormat = DataFormat.TwosComplement)] 
		public int nType;
	}
}
#pragma warning restore 108
#pragma warning restore 649
