/// <summary>
/// Sets eight App Store endpoints, all over the secure scheme; ChannelInfoUrl, DispatchUrl and
/// QinjiaUrl stay at whatever the base class assigns.
/// </summary>
public class CnAppStoreSdkData : SdkDataBase
{
	public CnAppStoreSdkData(SdkSource channelType, SdkSource sdkType) : base(channelType, sdkType)
	{
		ServerListUrl = "https://ascn.gamehost.example/info.php";
		CharInfo = "https://ascn.gamehost.example/view_server_chars/check_server_list.php?platform=";
		BattleRecordUrl = "https://ascnp.gamehost.example/battlerecord.php";
		CupTeamUrl = "https://ascnp.gamehost.example/cupteam.php";
		ClientLogUrl = "https://d1.gamehost.example/php_stat/stat_input.php?stat_type=";
		TopTeamUrl = "https://kfzp.gamehost.example/topteam";
		GBattleRecordUrl = "https://adp.gamehost.example/gbattlerecord.php";
		GetCharList = "https://ascnp.gamehost.example/view_server_chars/get_char_list.php";
	}
}
