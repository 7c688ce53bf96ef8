/// <summary>
/// Guild data shared by the guild screens: the titles a member can hold in a guild war.
/// </summary>
public class CGuildData
{
	public enum EGuildTitle
	{
		EGT_FreeMember = 0,
		EGT_ViceMaster = 1,
		EGT_Master = 2
	}
}
