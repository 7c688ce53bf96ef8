/// <summary>
/// CMT_System is 0; CMT_Count is 6, usable as a channel array length.
/// </summary>
public enum EChatMsgType
{
	CMT_System,
	CMT_World,
	CMT_Group,
	CMT_Team,
	CMT_Country,
	CMT_Friend,
	CMT_Count
}
