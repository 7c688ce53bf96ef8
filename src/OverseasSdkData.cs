/// <summary>
/// Sets six endpoints; the server list and channel info addresses match CnAndroidSdkData, and
/// TopTeamUrl and Version keep their base values.
/// </summary>
public class OverseasSdkData : SdkDataBase
{
	public OverseasSdkData(SdkSource channelType, SdkSource sdkType) : base(channelType, sdkType)
	{
		ServerListUrl = "http://ad.gamehost.example/info.php";
		BattleRecordUrl = "http://adp.gamehost.example/battlerecord.php";
		CupTeamUrl = "http://adp.gamehost.example/cupteam.php";
		ChannelInfoUrl = "http://ad.gamehost.example/channelurlinfo.php";

		QinjiaUrl = "http://adp.gamehost.example/qinjia.php";

		GetCharList = "http://adp.gamehost.example/view_server_chars/get_char_list.php";
	}
}
