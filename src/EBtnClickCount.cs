/// <summary>
/// Eleven button counters are indexed 0 to 10. EBCC_Count and EBCC_MAX both equal 11, the number of
/// counters.
/// </summary>
public enum EBtnClickCount
{
	EBCC_ActivityBtnCount,
	EBCC_MailBtnCount,
	EBCC_ChatBtnCount,
	EBCC_ArenaBtnCount,
	EBCC_ResBtnCount,
	EBCC_ChallengeBtnCount,
	EBCC_HeroBtnCount,
	EBCC_UpgradeBtnCount,
	EBCC_FriendBtnCount,
	EBCC_GuildBtnCount,
	EBCC_NavBtnCount,
	EBCC_Count,
	EBCC_MAX = EBCC_Count
}
