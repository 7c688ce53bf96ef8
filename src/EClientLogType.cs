/// <summary>
/// Nine client log kinds run 0 to 8, and ECLT_Count is 9.
/// </summary>
public enum EClientLogType
{
	ECLT_NetwordState,
	ECLT_DownLoadActivity,
	ECLT_HasDownActivitySuccessed,
	ECLT_BrokenReason,
	ECLT_ClickBtnCount,
	ECLT_ErrorLog,
	ECLT_LoadingTime,
	ECLT_DownLoad,
	ECLT_BattleVerify,
	ECLT_Count
}
