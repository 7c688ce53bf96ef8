/*
 * Configures SDK data for the given channel and SDK sources, passing null as the base's third
 * argument, then sets fixed server endpoint strings and the version string.
 */
using System;

public class AmericaSdkData:SdkDataBase
{
	public AmericaSdkData(SdkSource channelType, SdkSource sdkType)
		: base (channelType, sdkType, null)
	{
		ServerListUrl			= "http://us.sample-game.example/info.php";
		BattleRecordUrl 		= "http://usp.sample-game.example/battlerecord.php";
		CupTeamUrl				= "http://usp.sample-game.example/cupteam.php";
		QinjiaUrl				= "http://usp.sample-game.example/qinjia.php";
		GetCharList				= "http://usp.sample-game.example/view_server_chars/get_char_list.php";
		Version					= "3.0.0";
	}
}
