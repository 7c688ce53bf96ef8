/// <summary>
/// Sets nine Tencent endpoints. CharInfo, ClientLogUrl, TopTeamUrl and GBattleRecordUrl match
/// CnAndroidSdkData, while the server list, battle record, cup team, qinjia and character list
/// addresses use separate hosts.
/// </summary>
public class CnTencentSdkData : SdkDataBase
{
	public CnTencentSdkData(SdkSource channelType, SdkSource sdkType) : base(channelType, sdkType)
	{
		ServerListUrl = "http://qzapp.example/info.php";
		CharInfo = "http://ad.gamehost.example/view_server_chars/check_server_list.php?platform=";
		ClientLogUrl = "http://d1.gamehost.example/php_stat/stat_input.php?stat_type=";
		BattleRecordUrl = "http://tencentp.twsapp.example/battlerecord.php";
		CupTeamUrl = "http://tencentp.twsapp.example/cupteam.php";
		QinjiaUrl = "http://tencentp.twsapp.example/qinjia.php";
		TopTeamUrl = "https://kfzp.gamehost.example/topteam";
		GBattleRecordUrl = "https://adp.gamehost.example/gbattlerecord.php";
		GetCharList = "http://tencentp.twsapp.example/view_server_chars/get_char_list.php";
	}
}
