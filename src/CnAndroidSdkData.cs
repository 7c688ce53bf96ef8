/// <summary>
/// Sets the China Android endpoints. The base constructor runs first with the channel and SDK
/// types, then eleven URL properties are overwritten, including the dispatch and channel-info
/// addresses.
/// </summary>
public class CnAndroidSdkData : SdkDataBase
{
	public CnAndroidSdkData(SdkSource channelType, SdkSource sdkType) : base(channelType, sdkType)
	{
		ServerListUrl = "http://ad.gamehost.example/info.php";
		CharInfo = "http://ad.gamehost.example/view_server_chars/check_server_list.php?platform=";
		ClientLogUrl = "http://d1.gamehost.example/php_stat/stat_input.php?stat_type=";
		BattleRecordUrl = "https://adp.gamehost.example/battlerecord.php";
		CupTeamUrl = "https://adp.gamehost.example/cupteam.php";
		ChannelInfoUrl = "http://ad.gamehost.example/channelurlinfo.php";
		DispatchUrl = "http://ad.gamehost.example/dispatch.php";
		QinjiaUrl = "https://adp.gamehost.example/qinjia.php";
		TopTeamUrl = "https://kfzp.gamehost.example/topteam";
		GBattleRecordUrl = "https://adp.gamehost.example/gbattlerecord.php";
		GetCharList = "http://ad.gamehost.example/view_server_chars/get_char_list.php";
	}
}
