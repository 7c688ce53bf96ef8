/// <summary>
/// Three values run 0 to 2: EBDT_SkillConfig, EBDT_Com and EBDT_Guild.
/// </summary>
public enum EBuDuiType
{
	EBDT_SkillConfig,
	EBDT_Com,
	EBDT_Guild
}
