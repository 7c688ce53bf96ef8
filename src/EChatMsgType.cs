/// <summary>
/// Chat message types run 0 to 5, with CMT_Count at 6. CMT_Guild and every Chat_ alias reuse one of
/// those values, for example Chat_Whisper is 5.
/// </summary>
public enum EChatMsgType
{
	CMT_System,
	CMT_World,
	CMT_Group,
	CMT_Team,
	CMT_Country,
	CMT_Friend,
	CMT_Count,
	CMT_Guild = CMT_Group,
	Chat_System = CMT_System,
	Chat_World = CMT_World,
	Chat_Guild = CMT_Group,
	Chat_Team = CMT_Team,
	Chat_CupCountry = CMT_Country,
	Chat_Whisper = CMT_Friend
}
