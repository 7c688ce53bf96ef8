/// <summary>
/// Sets eight endpoints and a Version string, all over the secure scheme. TopTeamUrl shares its
/// host with the Kakao set, as does GBattleRecordUrl.
/// </summary>
public class KoreaSdkData : SdkDataBase
{
	public KoreaSdkData(SdkSource channelType, SdkSource sdkType) : base(channelType, sdkType)
	{
		ServerListUrl = "https://kr.gamehost.example/info.php";

		BattleRecordUrl = "https://krp.gamehost.example/battlerecord.php";
		CupTeamUrl = "https://krp.gamehost.example/cupteam.php";
		ChannelInfoUrl = "https://kr.gamehost.example/channelurlinfo.php";
		QinjiaUrl = "https://krp.gamehost.example/qinjia.php";
		Version = "2.9.1";
		GetCharList = "https://krp.gamehost.example/view_server_chars/get_char_list.php";
		TopTeamUrl = "https://krkfz.gamehost.example/topteam";
		GBattleRecordUrl = "https://krp.gamehost.example/gbattlerecord.php";
	}
}
