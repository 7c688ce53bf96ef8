/// <summary>
/// GUILD_TITLE_COMMON is 0, GUILD_TITLE_VICE_MASTER is 1 and GUILD_TITLE_MASTER is 2.
/// </summary>
internal enum EGuildTitleType
{
	GUILD_TITLE_COMMON,
	GUILD_TITLE_VICE_MASTER,
	GUILD_TITLE_MASTER
}
