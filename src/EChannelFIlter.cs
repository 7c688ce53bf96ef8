/// <summary>
/// Six filters are numbered 1 to 6, from ECF_System to ECF_Friend.
/// </summary>
public enum EChannelFIlter
{
	ECF_System = 1,
	ECF_World,
	ECF_Guild,
	ECF_Team,
	ECF_CupCountry,
	ECF_Friend
}
