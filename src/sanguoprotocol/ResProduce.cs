/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	/// <summary>
	/// A card sent out on a resource task.
	/// </summary>
	[TypeIndex(tyindex=75)]
	[ProtoContract]
	public class ResCard{
		[ProtoMember(1, IsRequired = false, Name = "iGuid", DataFormat = DataFormat.TwosComplement)] 
		public int iGuid;
	}


	/// <summary>
	/// A resource task offered or under way (iStartTime 0 until it is started).
	/// </summary>
	[TypeIndex(tyindex=76)]
	[ProtoContract]
	public class ResTask{
		[ProtoMember(1, IsRequired = false, Name = "iCsvTaskId", DataFormat = DataFormat.TwosComplement)] 
		public int iCsvTaskId;

		[ProtoMember(2, IsRequired = false, Name = "iStartTime", DataFormat = DataFormat.TwosComplement)] 
		public long iStartTime;

		[ProtoMember(3, IsRequired = false, Name = "arrResCard", DataFormat = DataFormat.Default)] 
		public List<ResCard> arrResCard = new List<ResCard>();
	}


	// FILE: ResProduce.cs   the data kept as DTI_Res
	/// <summary>
	/// Resource production: the units (their level, whether open, when last harvested and what
	/// was left then), the tasks, and the plunder record.
	/// </summary>
	[TypeIndex(tyindex=77)]
	[ProtoContract]
	public class SCResourceProduceAsset{
		[TypeIndex(tyindex=78)]
		[ProtoContract]
		public class ResUnit{
			[ProtoMember(1, IsRequired = false, Name = "iLevel", DataFormat = DataFormat.TwosComplement)] 
			public int iLevel;

			[ProtoMember(2, IsRequired = false, Name = "bValid", DataFormat = DataFormat.TwosComplement)] 
			public int bValid;

			[ProtoMember(3, IsRequired = false, Name = "harvesttime", DataFormat = DataFormat.TwosComplement)] 
			public long harvesttime;

			[ProtoMember(4, IsRequired = false, Name = "leftRes", DataFormat = DataFormat.TwosComplement)] 
			public int leftRes;
		}

		[ProtoMember(1, IsRequired = false, Name = "arrUnit", DataFormat = DataFormat.Default)] 
		public List<ResUnit> arrUnit = new List<ResUnit>();

		[ProtoMember(2, IsRequired = false, Name = "arrTask", DataFormat = DataFormat.Default)] 
		public List<ResTask> arrTask = new List<ResTask>();

		[ProtoMember(3, IsRequired = false, Name = "iRefreshCount", DataFormat = DataFormat.TwosComplement)] 
		public int iRefreshCount;

		[ProtoMember(4, IsRequired = false, Name = "successcount", DataFormat = DataFormat.TwosComplement)] 
		public int successcount;

		[ProtoMember(5, IsRequired = false, Name = "lastlosttime", DataFormat = DataFormat.TwosComplement)] 
		public long lastlosttime;

		[ProtoMember(6, IsRequired = false, Name = "lastplundertime", DataFormat = DataFormat.TwosComplement)] 
		public long lastplundertime;
	}


	/// <summary>
	/// A plunder by or of another player (iType 1 or 2): who, when, what was lost, and the
	/// warriors (card ids) the other side fought with.
	/// </summary>
	[TypeIndex(tyindex=79)]
	[ProtoContract]
	public class EnemyItem{
		[ProtoMember(1, IsRequired = false, Name = "iType", DataFormat = DataFormat.TwosComplement)] 
		public int iType;

		[ProtoMember(2, IsRequired = false, Name = "RecordID", DataFormat = DataFormat.TwosComplement)] 
		public int RecordID;

		[ProtoMember(3, IsRequired = false, Name = "iEnemyPID", DataFormat = DataFormat.TwosComplement)] 
		public int iEnemyPID;

		[ProtoMember(4, IsRequired = false, Name = "strName", DataFormat = DataFormat.Default)] 
		public string strName;

		[ProtoMember(5, IsRequired = false, Name = "serverID", DataFormat = DataFormat.TwosComplement)] 
		public int serverID;

		[ProtoMember(6, IsRequired = false, Name = "iMaxZhanli", DataFormat = DataFormat.TwosComplement)] 
		public int iMaxZhanli;

		[ProtoMember(7, IsRequired = false, Name = "LastTime", DataFormat = DataFormat.TwosComplement)] 
		public long LastTime;

		[ProtoMember(8, IsRequired = false, Name = "LostRes", DataFormat = DataFormat.TwosComplement)] 
		public int LostRes;

		[ProtoMember(9, IsRequired = false, Name = "WarriorID", DataFormat = DataFormat.TwosComplement)] 
		public List<int> WarriorID = new List<int>();
	}


	// FILE: ResProduce.cs   the data kept as DTI_Enemy
	[TypeIndex(tyindex=80)]
	[ProtoContract]
	public class EnemyAsset{
		[ProtoMember(1, IsRequired = false, Name = "arrEnemyItem", DataFormat = DataFormat.Default)] 
		public List<EnemyItem> arrEnemyItem = new List<EnemyItem>();

		/// <summary>
		/// Defence rewards taken today.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = "defenceRewardCount", DataFormat = DataFormat.TwosComplement)] 
		public int defenceRewardCount;
	}


	// FILE: ResProduce.cs   CMD: 500 (CS_RES_PRODUCE_OPEN_UNIT)
	[TypeIndex(tyindex=81)]
	[ProtoContract]
	public class CSOpenResUnit{
		[ProtoMember(1, IsRequired = false, Name = "prototype", DataFormat = DataFormat.TwosComplement)] 
		public int prototype;

		[ProtoMember(2, IsRequired = false, Name = "unitindex", DataFormat = DataFormat.TwosComplement)] 
		public int unitindex;

		[ProtoMember(3, IsRequired = false, Name = "ipaytype", DataFormat = DataFormat.TwosComplement)] 
		public int ipaytype;
	}


	// FILE: ResProduce.cs   CMD: 502 (CS_RES_PRODUCE_GET_RES)
	[TypeIndex(tyindex=82)]
	[ProtoContract]
	public class CSHarvestResUnit{
		[ProtoMember(1, IsRequired = false, Name = "prototype", DataFormat = DataFormat.TwosComplement)] 
		public int prototype;

		[ProtoMember(2, IsRequired = false, Name = "unitindex", DataFormat = DataFormat.TwosComplement)] 
		public int unitindex;
	}


	// FILE: ResProduce.cs   CMD: 570 (CS_PVP_FIND_RES_TARGET), 506 (CS_RES_GET_ENEMY_REWARD)
	/// <summary>
	/// Looks for a player to plunder (pvptype 1) or fights back a recorded one (pvptype 2,
	/// targetid its player or record).
	/// </summary>
	[TypeIndex(tyindex=83)]
	[ProtoContract]
	public class CSPvPFindTarget{
		[ProtoMember(1, IsRequired = false, Name = "prototype", DataFormat = DataFormat.TwosComplement)] 
		public int prototype;

		[ProtoMember(2, IsRequired = false, Name = "pvptype", DataFormat = DataFormat.TwosComplement)] 
		public int pvptype;

		[ProtoMember(3, IsRequired = false, Name = "targetid", DataFormat = DataFormat.TwosComplement)] 
		public int targetid;
	}


	// FILE: ResProduce.cs   CMD: 507 (CS_RES_PRODUCE_START_TASK)
	[TypeIndex(tyindex=84)]
	[ProtoContract]
	public class CSStartResTask{
		[ProtoMember(1, IsRequired = false, Name = "iTaskId", DataFormat = DataFormat.TwosComplement)] 
		public int iTaskId;

		[ProtoMember(2, IsRequired = false, Name = "arrCardGuid", DataFormat = DataFormat.TwosComplement)] 
		public List<int> arrCardGuid = new List<int>();
	}


	// FILE: ResProduce.cs   CMD: 508 (CS_RES_PRODUCE_FINISH_TASK)
	[TypeIndex(tyindex=85)]
	[ProtoContract]
	public class CSFinishResTask{
		[ProtoMember(1, IsRequired = false, Name = "iTaskId", DataFormat = DataFormat.TwosComplement)] 
		public int iTaskId;
	}


	// FILE: ResProduce.cs   CMD: 509 (CS_RES_PRODUCE_REFRESH_TASK)
	/// <summary>
	/// Asks for a new set of resource tasks; the request carries nothing else.
	/// </summary>
	[TypeIndex(tyindex=86)]
	[ProtoContract]
	public class CSRefreshResTask{
	}
}
#pragma warning restore 108
#pragma warning restore 649
