/// <summary>
/// Points every endpoint at one fixed host and supplies a default WAN game server id and port. It
/// also sets IsSdkLogined to true at construction, so any IsSdkLogined check passes from the start.
/// </summary>
public class RawSdkData : SdkDataBase
{
	public RawSdkData(SdkSource channelType, SdkSource sdkType) : base(channelType, sdkType)
	{
		IsSdkLogined = true;

		ClientLogUrl = "http://192.168.1.46/php_stat/stat_input.php?stat_type=";
		ServerListUrl = "http://192.168.1.46/info.php";
		CupTeamUrl = "http://192.168.1.46/cupteam.php";
		QinjiaUrl = "http://192.168.1.46/qinjia.php";
		BattleRecordUrl = "http://192.168.1.46/battlerecord.php";
		WanGameServerDefaultId = 10000301;
		WanGameServerDefaultPort = 9016;

		DispatchUrl = "http://192.168.1.46/dispatch.php";
		GetCharList = "http://192.168.1.46/check_server_list.php";
		TopTeamUrl = "http://192.168.1.46:8085/topteam";
		GBattleRecordUrl = "http://192.168.1.46/gbattlerecord.php";
	}
}
