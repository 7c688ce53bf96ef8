/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	/// <summary>
	/// One activity the server runs: its row in CSVActivity, its kind (an EActivityType), whether
	/// it must be shown, and when it opens and closes next (close time 0: closed).
	/// </summary>
	[TypeIndex(tyindex=140)]
	[ProtoContract]
	public class ActivityInfoData{
		[ProtoMember(1, IsRequired = false, Name = "iID", DataFormat = DataFormat.TwosComplement)] 
		public int iID;

		[ProtoMember(2, IsRequired = false, Name = "iType", DataFormat = DataFormat.TwosComplement)] 
		public int iType;

		[ProtoMember(3, IsRequired = false, Name = "bNeccessary", DataFormat = DataFormat.Default)] 
		public bool bNeccessary;

		[ProtoMember(4, IsRequired = false, Name = "inextopentime", DataFormat = DataFormat.TwosComplement)] 
		public long inextopentime;

		[ProtoMember(5, IsRequired = false, Name = "inextclosetime", DataFormat = DataFormat.TwosComplement)] 
		public long inextclosetime;
	}


	// FILE: Activity.cs   the activities, kept as DTI_ActivityInfoData
	[TypeIndex(tyindex=141)]
	[ProtoContract]
	public class ActivityInfo{
		[ProtoMember(1, IsRequired = false, Name = "kActivityInfo", DataFormat = DataFormat.Default)] 
		public List<ActivityInfoData> kActivityInfo = new List<ActivityInfoData>();
	}


	/// <summary>
	/// The player's progress in one activity; what each parameter means depends on the activity.
	/// </summary>
	[TypeIndex(tyindex=142)]
	[ProtoContract]
	public class ActivityPlayerData{
		[ProtoMember(1, IsRequired = false, Name = "iID", DataFormat = DataFormat.TwosComplement)] 
		public int iID;

		[ProtoMember(2, IsRequired = false, Name = "iParam", DataFormat = DataFormat.TwosComplement)] 
		public List<int> iParam = new List<int>();
	}


	// FILE: Activity.cs   kept as DTI_ActivityAsset
	[TypeIndex(tyindex=143)]
	[ProtoContract]
	public class ActivityAsset{
		[ProtoMember(1, IsRequired = false, Name = "kActivityAsset", DataFormat = DataFormat.Default)] 
		public List<ActivityPlayerData> kActivityAsset = new List<ActivityPlayerData>();
	}


	/// <summary>
	/// The player's progress in one accumulated-recharge activity: the amount so far, which steps
	/// were rewarded (bit n for step n), and how many times the last step was rewarded.
	/// </summary>
	[TypeIndex(tyindex=144)]
	[ProtoContract]
	public class AccumulationActivityPlayerData{
		[ProtoMember(1, IsRequired = false, Name = "iActivityId", DataFormat = DataFormat.TwosComplement)] 
		public int iActivityId;

		[ProtoMember(2, IsRequired = false, Name = "iAccumulationAmount", DataFormat = DataFormat.TwosComplement)] 
		public int iAccumulationAmount;

		[ProtoMember(3, IsRequired = false, Name = "byteStepRewardedFlag", DataFormat = DataFormat.Default)] 
		public byte[] byteStepRewardedFlag;

		[ProtoMember(4, IsRequired = false, Name = "iRewardedTimes", DataFormat = DataFormat.TwosComplement)] 
		public int iRewardedTimes;
	}


	// FILE: Activity.cs   kept as DTI_AccumulationActivityAsset
	[TypeIndex(tyindex=145)]
	[ProtoContract]
	public class AccumulationActivityAsset{
		[ProtoMember(1, IsRequired = false, Name = "kAccumulationActivityAsset", DataFormat = DataFormat.Default)] 
		public List<AccumulationActivityPlayerData> kAccumulationActivityAsset = new List<AccumulationActivityPlayerData>();
	}


	/// <summary>
	/// The player's luna card of one activity: whether it is paid, until when it can be bought,
	/// and until when a paid card keeps giving.
	/// </summary>
	[TypeIndex(tyindex=146)]
	[ProtoContract]
	public class SCLunaCardData{
		[ProtoMember(1, IsRequired = false, Name = "iActivityID", DataFormat = DataFormat.TwosComplement)] 
		public int iActivityID;

		[ProtoMember(2, IsRequired = false, Name = "bPaid", DataFormat = DataFormat.Default)] 
		public bool bPaid;

		[ProtoMember(3, IsRequired = false, Name = "iBuyEndTime", DataFormat = DataFormat.TwosComplement)] 
		public uint iBuyEndTime;

		[ProtoMember(4, IsRequired = false, Name = "iCDEndTime", DataFormat = DataFormat.TwosComplement)] 
		public uint iCDEndTime;
	}


	// FILE: Activity.cs   CMD: 63 (SC_LUNACARD_ASSET)
	[TypeIndex(tyindex=147)]
	[ProtoContract]
	public class SCLunaCardAsset{
		[ProtoMember(1, IsRequired = false, Name = "kLunaCardDatas", DataFormat = DataFormat.Default)] 
		public List<SCLunaCardData> kLunaCardDatas = new List<SCLunaCardData>();
	}


	// FILE: Activity.cs   CMD: 61 (SC_RECHARGE_BACK_ASSET)
	/// <summary>
	/// The recharge-back activities: the first-recharge one and whether the player recharged yet,
	/// and the normal one with a bit per goods already recharged (bit n of the first byte).
	/// </summary>
	[TypeIndex(tyindex=148)]
	[ProtoContract]
	public class SCRechargeBackAsset{
		[ProtoMember(1, IsRequired = false, Name = "iFirstActivityID", DataFormat = DataFormat.TwosComplement)] 
		public int iFirstActivityID;

		[ProtoMember(2, IsRequired = false, Name = "bRecharged", DataFormat = DataFormat.Default)] 
		public bool bRecharged;

		[ProtoMember(3, IsRequired = false, Name = "iAcitivityID", DataFormat = DataFormat.TwosComplement)] 
		public int iAcitivityID;

		[ProtoMember(4, IsRequired = false, Name = "bitFlag", DataFormat = DataFormat.Default)] 
		public byte[] bitFlag;
	}


	/// <summary>
	/// How often the player joined one equipment activity.
	/// </summary>
	[TypeIndex(tyindex=149)]
	[ProtoContract]
	public class EquipmentActivityData{
		[ProtoMember(1, IsRequired = false, Name = "ActivityID", DataFormat = DataFormat.TwosComplement)] 
		public int ActivityID;

		[ProtoMember(2, IsRequired = false, Name = "Count", DataFormat = DataFormat.TwosComplement)] 
		public int Count;
	}


	// FILE: Activity.cs   CMD: 87 (SC_Equipment_Activity_Asset)
	[TypeIndex(tyindex=150)]
	[ProtoContract]
	public class EquipmentActivityAsset{
		[ProtoMember(1, IsRequired = false, Name = "Data", DataFormat = DataFormat.Default)] 
		public List<EquipmentActivityData> Data = new List<EquipmentActivityData>();
	}
}
#pragma warning restore 108
#pragma warning restore 649
