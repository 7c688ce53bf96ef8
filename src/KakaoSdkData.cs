/*
 * Sets the Kakao endpoints and Version string. Besides the common set, it assigns a Kakao friend
 * endpoint.
 */
using System;

public class KakaoSdkData : SdkDataBase
{
	public KakaoSdkData(SdkSource channelType, SdkSource sdkType) : base(channelType, sdkType)
	{
		ServerListUrl = "http://krkk.gamehost.example/info.php";
		// FriendUrl_KK is assigned only in this data class.
		FriendUrl_KK = "http://krkkp.gamehost.example/kk_friend.php";
		BattleRecordUrl = "http://krkkp.gamehost.example/battlerecord.php";
		CupTeamUrl = "http://krkkp.gamehost.example/cupteam.php";
		ChannelInfoUrl = "http://krkk.gamehost.example/channelurlinfo.php";

		QinjiaUrl = "http://krkkp.gamehost.example/qinjia.php";
		Version = "4.0.0";
		GetCharList = "http://krkkp.gamehost.example/view_server_chars/get_char_list.php";
		TopTeamUrl = "https://krkfz.gamehost.example/topteam";
		GBattleRecordUrl = "https://krp.gamehost.example/gbattlerecord.php";
	}
}
