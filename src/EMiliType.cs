/// <summary>
/// Thirteen kinds run 0 to 12, and MT_Count and MT_Num are 13. MT_BuBing equals MT_QiangBing, which
/// is 0.
/// </summary>
public enum EMiliType
{
	MT_QiangBing,
	MT_GongBing,
	MT_QiBing,
	MT_Tower,
	MT_Turret,
	MT_Muniu,
	MT_Renche,
	MT_FangQiang,
	MT_GongQiang,
	MT_FangGong,
	MT_GongGong,
	MT_FangQi,
	MT_GongQi,
	MT_Count,
	MT_BuBing = MT_QiangBing,
	MT_Num = MT_Count
}
