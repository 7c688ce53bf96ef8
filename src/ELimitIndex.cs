/// <summary>
/// LI_Troop to LI_LoginReward run 1 to 30, with LI_Begin sharing 1; LI_Count and LI_Max are 31, and
/// LI_Count_Max is 40. LI_Harmonious to LI_TopTeam sit at 1000 to 1013, with 1008 unused. They lie
/// between LI_WildIndex_Begin 1000 and LI_WildIndex_End 1014, which is one past the last.
/// </summary>
internal enum ELimitIndex
{
	LI_Begin = 1,
	LI_Troop = 1,
	LI_Tech,
	LI_Manor,
	LI_Card,
	LI_PVP,
	LI_CardUpgrade,
	LI_CardDecompose,
	LI_CardLottery,
	LI_BossBattle,
	LI_Attendant,
	LI_Welfare,
	LI_Hero,
	LI_Advance,
	LI_Friend,
	LI_Mail,
	LI_Arena,
	LI_Stone,
	LI_Smriti,
	LI_Chat,
	LI_AdvStar,
	LI_Weapon,
	LI_Guild,
	LI_Dispatch,
	LI_KakaoRank,
	LI_Robot,
	LI_WeaponUpgrade,
	LI_Equipment,
	LI_Training,
	LI_JueXing,
	LI_LoginReward,
	LI_Count,
	LI_Count_Max = 40,
	LI_WildIndex_Begin = 1000,
	LI_Harmonious = 1000,
	LI_CDKey,
	LI_Invit,
	LI_Goods,
	LI_ChangeName,
	LI_PauseBattle,
	LI_Toplist,
	LI_CupCountry,
	LI_GiftPackage = 1009,
	LI_PlayerReturn,
	LI_ResourceDetail,
	LI_ChatRecord,
	LI_TopTeam,
	LI_WildIndex_End,
	LI_Max = LI_Count
}
