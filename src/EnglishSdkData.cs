/// <summary>
/// Sets only the server list, character list and Version; every other endpoint stays at the base
/// value.
/// </summary>
public class EnglishSdkData : SdkDataBase
{
	public EnglishSdkData(SdkSource channelType, SdkSource sdkType) : base(channelType, sdkType)
	{
		ServerListUrl = "http://en01.gamehost.example/info.php";
		GetCharList = "http://en01.gamehost.example/view_server_chars/get_char_list.php";
		Version = "3.9.0";
	}
}
