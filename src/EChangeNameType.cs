/// <summary>
/// ECNT_PlayerName is 1 and ECNT_GuildName is 2, so 0 names no member.
/// </summary>
public enum EChangeNameType
{
	ECNT_PlayerName = 1,
	ECNT_GuildName
}
