/// <summary>
/// Battle types count up from EBT_None 0 in listed order, and EBT_Count is 20, one past
/// EBT_PVN_CASUALFIGHT. Inserting a member shifts every later value.
/// </summary>
public enum EBattleType
{
	EBT_None,
	EBT_PVP,
	EBT_PVE,
	EBT_Activity,
	EBT_Arena_PVP,
	EBT_Arena_PVE,
	EBT_Casual_Fight,
	EBT_Challenge,
	EBT_Competitor,
	EBT_CupTeam,
	EBT_Kakao,
	EBT_Guild,
	EBT_Global,
	EBT_PVP_CASUALFIGHT_AUTO,
	EBT_Cupcountry_PVP,
	EBT_GongFang,
	EBT_RichCard,
	EBT_TuiTu,
	EBT_TopTeam,
	EBT_PVN_CASUALFIGHT,
	EBT_Count
}
