/// <summary>
/// Each battle base shares its value with its first member (8 and 12), and CLT_Lucky equals CLT_GOD
/// (3). CLT_Score 19 follows CLT_No_FushangCard 18, CLT_Count is 1001 after CLT_Weapon 1000, and
/// CLT_Invalid is -1.
/// </summary>
public enum ECardLotteryType
{
	CLT_None,
	CLT_Normal,
	CLT_RMB,
	CLT_GOD,
	CLT_Wei,
	CLT_Shu,
	CLT_Wu,
	CLT_Qun,
	CLT_Normal_Battle_Base,
	CLT_Normal_Battle1 = 8,
	CLT_Normal_Battle2,
	CLT_Normal_Battle3,
	CLT_Normal_Battle4,
	CLT_Chalge_Battle_Base,
	CLT_Chalge_Battle1 = 12,
	CLT_Chalge_Boss1,
	CLT_Chalge_Battle2,
	CLT_Chalge_Boss2,
	CLT_Chalge_Battle3,
	CLT_Chalge_Boss3,
	CLT_No_FushangCard,
	CLT_Weapon = 1000,
	CLT_Count = 1001,
	CLT_Score = 19,
	CLT_Lucky = CLT_GOD,
	CLT_Invalid = -1
}
