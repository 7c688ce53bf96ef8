/// <summary>
/// Sets six endpoints with no Version, TopTeamUrl or GBattleRecordUrl, so those keep their base
/// values.
/// </summary>
public class LineSdkData : SdkDataBase
{
	public LineSdkData(SdkSource channelType, SdkSource sdkType) : base(channelType, sdkType)
	{
		ServerListUrl = "http://line.gamehost.example/info.php";
		BattleRecordUrl = "http://linep.gamehost.example/battlerecord.php";
		CupTeamUrl = "http://linep.gamehost.example/cupteam.php";
		ChannelInfoUrl = "http://line.gamehost.example/channelurlinfo.php";
		QinjiaUrl = "http://linep.gamehost.example/qinjia.php";

		GetCharList = "http://linep.gamehost.example/view_server_chars/get_char_list.php";
	}
}
