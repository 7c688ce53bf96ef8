/// <summary>
/// Broadcast codes sit in blocks of a thousand, and each block counts up from its first value, for
/// example EB_Arena_Streak_Win 7001 to EB_Toplist_Champion 7005. EB_ROBOT_HAMMER_BEAT stands alone
/// at 7101.
/// </summary>
public enum EBroadcastType
{
	EB_Tech = 1001,
	EB_GetGoldCard = 2001,
	EB_CardAdvanced,
	EB_Challenge = 3001,
	EB_Level = 4001,
	EB_ZhanLi = 5001,
	EB_ResProduct_Open = 6001,
	EB_ResProduct_LevelUp,
	EB_ResProduct_Plunder_Win,
	EB_Arena_Streak_Win = 7001,
	EB_Arena_Total_Win,
	EB_Arena_Level_Up,
	EB_Arena_Total_Level_Up,
	EB_Toplist_Champion,
	EB_ROBOT_HAMMER_BEAT = 7101
}
