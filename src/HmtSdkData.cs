/// <summary>
/// Sets eight endpoints and a Version string. TopTeamUrl uses the secure scheme, and the other
/// endpoints use plain HTTP on this region's own hosts.
/// </summary>
public class HmtSdkData : SdkDataBase
{
	public HmtSdkData(SdkSource channelType, SdkSource sdkType) : base(channelType, sdkType)
	{
		ServerListUrl = "http://hmt.gamehost.example/info.php";
		BattleRecordUrl = "http://hmtp.gamehost.example/battlerecord.php";
		CupTeamUrl = "http://hmtp.gamehost.example/cupteam.php";
		ChannelInfoUrl = "http://hmt.gamehost.example/channelurlinfo.php";
		QinjiaUrl = "http://hmtp.gamehost.example/qinjia.php";
		Version = "3.9.0";
		GetCharList = "http://hmtp.gamehost.example/view_server_chars/get_char_list.php";
		TopTeamUrl = "https://hmtkfz.gamehost.example/topteam";
		GBattleRecordUrl = "http://hmtp.gamehost.example/gbattlerecord.php";
	}
}
