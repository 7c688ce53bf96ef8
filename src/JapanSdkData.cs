/// <summary>
/// Sets seven distinct endpoints and a Version string. TopTeamUrl is assigned twice, and the later
/// secure-scheme value is the one that holds after construction. CharInfo and ClientLogUrl are not
/// set.
/// </summary>
public class JapanSdkData : SdkDataBase
{
	public JapanSdkData(SdkSource channelType, SdkSource sdkType) : base(channelType, sdkType)
	{
		ServerListUrl = "http://jp.gamehost.example/info.php";
		ChannelInfoUrl = "http://jp.gamehost.example/channelurlinfo.php";

		BattleRecordUrl = "http://jpp.gamehost.example/battlerecord.php";
		CupTeamUrl = "http://jpp.gamehost.example/cupteam.php";
		QinjiaUrl = "http://jpp.gamehost.example/qinjia.php";
		TopTeamUrl = "http://jpkfz.gamehost.example/topteam";
		GetCharList = "http://jpp.gamehost.example/view_server_chars/get_char_list.php";
		Version = "3.2.0";
		TopTeamUrl = "https://jpkfz.gamehost.example/topteam";
		GBattleRecordUrl = "http://jpp.gamehost.example/gbattlerecord.php";;
	}
}
