/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	// FILE: Assets.cs   CMD: 22 (SC_DATA_MYASSETS)
	/// <summary>
	/// The player's currencies and stock of every kind.
	/// </summary>
	[TypeIndex(tyindex=56)]
	[ProtoContract]
	public class SCDataMyAssets{
		[ProtoMember(1, IsRequired = false, Name = "money", DataFormat = DataFormat.TwosComplement)] 
		public int money;

		[ProtoMember(2, IsRequired = false, Name = "cardsoul", DataFormat = DataFormat.TwosComplement)] 
		public int cardsoul;

		[ProtoMember(3, IsRequired = false, Name = "nTechPower", DataFormat = DataFormat.TwosComplement)] 
		public int nTechPower;

		[ProtoMember(4, IsRequired = false, Name = "nMilitaryOrder", DataFormat = DataFormat.TwosComplement)] 
		public int nMilitaryOrder;

		/// <summary>
		/// Free card draws left.
		/// </summary>
		[ProtoMember(5, IsRequired = false, Name = "lotcardcount", DataFormat = DataFormat.TwosComplement)] 
		public int lotcardcount;

		[ProtoMember(6, IsRequired = false, Name = "godvalue", DataFormat = DataFormat.TwosComplement)] 
		public int godvalue;

		/// <summary>
		/// Not 0 once today's free diamonds were taken.
		/// </summary>
		[ProtoMember(7, IsRequired = false, Name = "bDailyDiamond", DataFormat = DataFormat.TwosComplement)] 
		public int bDailyDiamond;

		[ProtoMember(8, IsRequired = false, Name = "nSmritiReel", DataFormat = DataFormat.TwosComplement)] 
		public int nSmritiReel;

		[ProtoMember(9, IsRequired = false, Name = "nLotStoneCount", DataFormat = DataFormat.TwosComplement)] 
		public int nLotStoneCount;

		[ProtoMember(10, IsRequired = false, Name = "nLotStoneTicket", DataFormat = DataFormat.TwosComplement)] 
		public int nLotStoneTicket;

		[ProtoMember(11, IsRequired = false, Name = "nLotLuckPoint", DataFormat = DataFormat.TwosComplement)] 
		public int nLotLuckPoint;

		[ProtoMember(12, IsRequired = false, Name = "nGoldCoin", DataFormat = DataFormat.TwosComplement)] 
		public int nGoldCoin;

		[ProtoMember(13, IsRequired = false, Name = "nSilverCoin", DataFormat = DataFormat.TwosComplement)] 
		public int nSilverCoin;

		[ProtoMember(14, IsRequired = false, Name = "nJade", DataFormat = DataFormat.TwosComplement)] 
		public int nJade;

		[ProtoMember(15, IsRequired = false, Name = "nBlood", DataFormat = DataFormat.TwosComplement)] 
		public int nBlood;

		[ProtoMember(16, IsRequired = false, Name = "nGoldKey", DataFormat = DataFormat.TwosComplement)] 
		public int nGoldKey;

		[ProtoMember(17, IsRequired = false, Name = "nSilverKey", DataFormat = DataFormat.TwosComplement)] 
		public int nSilverKey;

		[ProtoMember(18, IsRequired = false, Name = "nHammer", DataFormat = DataFormat.TwosComplement)] 
		public int nHammer;

		[ProtoMember(19, IsRequired = false, Name = "nGear", DataFormat = DataFormat.TwosComplement)] 
		public int nGear;

		[ProtoMember(20, IsRequired = false, Name = "nCardTotalTransferdBlood", DataFormat = DataFormat.TwosComplement)] 
		public int nCardTotalTransferdBlood;

		[ProtoMember(21, IsRequired = false, Name = "nTodayHammerBeatCount", DataFormat = DataFormat.TwosComplement)] 
		public int nTodayHammerBeatCount;

		[ProtoMember(22, IsRequired = false, Name = "nZhangong", DataFormat = DataFormat.TwosComplement)] 
		public int nZhangong;

		[ProtoMember(23, IsRequired = false, Name = "nYupai", DataFormat = DataFormat.TwosComplement)] 
		public int nYupai;

		[ProtoMember(24, IsRequired = false, Name = "nBaodiquan", DataFormat = DataFormat.TwosComplement)] 
		public int nBaodiquan;

		/// <summary>
		/// Stones of each kind, by ECardStoneType.
		/// </summary>
		[ProtoMember(25, IsRequired = false, Name = "nStone", DataFormat = DataFormat.TwosComplement)] 
		public List<int> nStone = new List<int>();
	}


	// FILE: Assets.cs   CMD: 33 (SC_LIMIT_ASSET)
	/// <summary>
	/// Which limited features are open: bit n (1 to 30) for feature n.
	/// </summary>
	[TypeIndex(tyindex=57)]
	[ProtoContract]
	public class LimitAsset{
		[ProtoMember(1, IsRequired = false, Name = "bitFlag", DataFormat = DataFormat.TwosComplement)] 
		public int bitFlag;
	}


	// FILE: Assets.cs   CMD: 89 (SC_Equipment_Resource)
	/// <summary>
	/// The materials of the battlefield equipment workshop.
	/// </summary>
	[TypeIndex(tyindex=58)]
	[ProtoContract]
	public class EquipmentResourceAsset{
		[ProtoMember(1, IsRequired = false, Name = "Ticket", DataFormat = DataFormat.TwosComplement)] 
		public int Ticket;

		[ProtoMember(2, IsRequired = false, Name = "Stone", DataFormat = DataFormat.TwosComplement)] 
		public int Stone;

		[ProtoMember(3, IsRequired = false, Name = "StoneMid", DataFormat = DataFormat.TwosComplement)] 
		public int StoneMid;

		[ProtoMember(4, IsRequired = false, Name = "StoneSuper", DataFormat = DataFormat.TwosComplement)] 
		public int StoneSuper;

		[ProtoMember(5, IsRequired = false, Name = "Wood", DataFormat = DataFormat.TwosComplement)] 
		public int Wood;

		[ProtoMember(6, IsRequired = false, Name = "WoodMid", DataFormat = DataFormat.TwosComplement)] 
		public int WoodMid;

		[ProtoMember(7, IsRequired = false, Name = "WoodSuper", DataFormat = DataFormat.TwosComplement)] 
		public int WoodSuper;
	}


	// FILE: Assets.cs   CMD: 18 (SC_DATALEVELS)
	/// <summary>
	/// The campaign levels by index: opened or not, and the stars won in normal and hell mode.
	/// </summary>
	[TypeIndex(tyindex=59)]
	[ProtoContract]
	public class SCDataLevels{
		[ProtoMember(1, IsRequired = false, Name = "normalopen", DataFormat = DataFormat.TwosComplement)] 
		public List<int> normalopen = new List<int>();

		[ProtoMember(2, IsRequired = false, Name = "normalstars", DataFormat = DataFormat.TwosComplement)] 
		public List<int> normalstars = new List<int>();

		[ProtoMember(3, IsRequired = false, Name = "hellstars", DataFormat = DataFormat.TwosComplement)] 
		public List<int> hellstars = new List<int>();
	}


	// FILE: Assets.cs   CMD: 20 (SC_DATA_MYTASKS)
	[TypeIndex(tyindex=60)]
	[ProtoContract]
	public class SCDataMyTasks{
		/// <summary>
		/// The last story task finished.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name = "finishedtaskid", DataFormat = DataFormat.TwosComplement)] 
		public int finishedtaskid;
	}


	// FILE: Assets.cs   CMD: 42 (SC_TUITU_REWARD_ASSET)
	/// <summary>
	/// State of each campaign reward (an ELevelStatus), by reward id.
	/// </summary>
	[TypeIndex(tyindex=61)]
	[ProtoContract]
	public class SCTuituRewardAsset{
		[ProtoMember(1, IsRequired = false, Name = "status", DataFormat = DataFormat.TwosComplement)] 
		public List<int> status = new List<int>();
	}


	/// <summary>
	/// A value kept for one challenge level index.
	/// </summary>
	[TypeIndex(tyindex=62)]
	[ProtoContract]
	public class ChallengeIndexValue{
		[ProtoMember(1, IsRequired = false, Name = "iIndex", DataFormat = DataFormat.TwosComplement)] 
		public int iIndex;

		[ProtoMember(2, IsRequired = false, Name = "iValue", DataFormat = DataFormat.TwosComplement)] 
		public int iValue;
	}


	// FILE: Assets.cs   CMD: 36 (SC_CHALLENGE_ASSET)
	/// <summary>
	/// The challenges: per level index its level (low five bits of the value), its items, and its
	/// best level, with today's challenge count.
	/// </summary>
	[TypeIndex(tyindex=63)]
	[ProtoContract]
	public class ChallengeDataAsset{
		[ProtoMember(1, IsRequired = false, Name = "ChallengeLevels", DataFormat = DataFormat.Default)] 
		public List<ChallengeIndexValue> ChallengeLevels = new List<ChallengeIndexValue>();

		[ProtoMember(2, IsRequired = false, Name = "ChallengeItems", DataFormat = DataFormat.Default)] 
		public List<ChallengeIndexValue> ChallengeItems = new List<ChallengeIndexValue>();

		[ProtoMember(3, IsRequired = false, Name = "ChallengeMaxLevelRecords", DataFormat = DataFormat.Default)] 
		public List<ChallengeIndexValue> ChallengeMaxLevelRecords = new List<ChallengeIndexValue>();

		[ProtoMember(4, IsRequired = false, Name = "iChallengeCount", DataFormat = DataFormat.TwosComplement)] 
		public int iChallengeCount;
	}


	/// <summary>
	/// One round of a repeated challenge: the level, the card won, and the item if one dropped.
	/// </summary>
	[TypeIndex(tyindex=64)]
	[ProtoContract]
	public class RepeatChallengeResult{
		[ProtoMember(1, IsRequired = false, Name = "iLevelId", DataFormat = DataFormat.TwosComplement)] 
		public int iLevelId;

		[ProtoMember(2, IsRequired = false, Name = "iCardID", DataFormat = DataFormat.TwosComplement)] 
		public int iCardID;

		[ProtoMember(3, IsRequired = false, Name = "bGetItem", DataFormat = DataFormat.Default)] 
		public bool bGetItem;

		[ProtoMember(4, IsRequired = false, Name = "iIndex", DataFormat = DataFormat.TwosComplement)] 
		public int iIndex;
	}


	// FILE: Assets.cs   CMD: 71 (CS_Challenge_RepeatLevel, the answer comes under the request's number)
	[TypeIndex(tyindex=65)]
	[ProtoContract]
	public class RepeatChallengeResultList{
		[ProtoMember(1, IsRequired = false, Name = "kResult", DataFormat = DataFormat.Default)] 
		public List<RepeatChallengeResult> kResult = new List<RepeatChallengeResult>();
	}


	/// <summary>
	/// One round of a repeated campaign battle: the card and the weapons won.
	/// </summary>
	[TypeIndex(tyindex=66)]
	[ProtoContract]
	public class RepeatBattleResult{
		[ProtoMember(1, IsRequired = false, Name = "index", DataFormat = DataFormat.TwosComplement)] 
		public int index;

		[ProtoMember(2, IsRequired = false, Name = "iCardID", DataFormat = DataFormat.TwosComplement)] 
		public int iCardID;

		[ProtoMember(3, IsRequired = false, Name = "Weapon", DataFormat = DataFormat.Default)] 
		public List<OneMagicWeapon> Weapon = new List<OneMagicWeapon>();
	}


	// FILE: Assets.cs   CMD: 105 (SC_RLT_REPEAT_BATTLE)
	[TypeIndex(tyindex=67)]
	[ProtoContract]
	public class RepeatBattleResultList{
		[ProtoMember(1, IsRequired = false, Name = "kResult", DataFormat = DataFormat.Default)] 
		public List<RepeatBattleResult> kResult = new List<RepeatBattleResult>();
	}
}
#pragma warning restore 108
#pragma warning restore 649
