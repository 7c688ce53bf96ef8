/// <summary>
/// Sets five endpoints and a Version string; CharInfo, ClientLogUrl and QinjiaUrl keep whatever the
/// base class assigns.
/// </summary>
public class DsmSdkData : SdkDataBase
{
	public DsmSdkData(SdkSource channelType, SdkSource sdkType) : base(channelType, sdkType)
	{
		ServerListUrl = "http://dsm.gamehost.example/info.php";
		BattleRecordUrl = "http://dsmp.gamehost.example/battlerecord.php";
		CupTeamUrl = "http://dsmp.gamehost.example/cupteam.php";
		ChannelInfoUrl = "http://dsm.gamehost.example/channelurlinfo.php";
		GetCharList = "http://dsm.gamehost.example/view_server_chars/get_char_list.php";

		Version = "3.2.2";
	}
}
