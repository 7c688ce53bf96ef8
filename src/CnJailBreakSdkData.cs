/// <summary>
/// Sets eleven jailbreak-channel endpoints and is the only data class here that assigns
/// CrashReportLogUrl. The log and top-team addresses match the China Android set, while the other
/// nine point to this channel's own hosts.
/// </summary>
public class CnJailBreakSdkData : SdkDataBase
{
	public CnJailBreakSdkData(SdkSource channelType, SdkSource sdkType) : base(channelType, sdkType)
	{
		ServerListUrl = "http://jb.gamehost.example/info.php";
		CharInfo = "http://jb.gamehost.example/view_server_chars/check_server_list.php?platform=";
		ClientLogUrl = "http://d1.gamehost.example/php_stat/stat_input.php?stat_type=";
		CrashReportLogUrl = "http://d1.gamehost.example/php_stat/stat_input_post.php";
		BattleRecordUrl = "http://jbp.gamehost.example/battlerecord.php";
		CupTeamUrl = "http://jbp.gamehost.example/cupteam.php";
		ChannelInfoUrl = "http://jb.gamehost.example/channelurlinfo.php";
		QinjiaUrl = "http://jbp.gamehost.example/qinjia.php";
		TopTeamUrl = "https://kfzp.gamehost.example/topteam";
		GBattleRecordUrl = "https://adp.gamehost.example/gbattlerecord.php";
		GetCharList = "http://jbp.gamehost.example/view_server_chars/get_char_list.php";
	}
}
