/// <summary>
/// Internal guild tech kinds run 0 to 3, with GUILD_TECH_RESOURCE_PRODUCE first.
/// </summary>
internal enum EGuildTechType
{
	GUILD_TECH_RESOURCE_PRODUCE,
	GUILD_TECH_PLUNDER,
	GUILD_TECH_CARD_DEC,
	GUILD_TECH_JUNLING
}
