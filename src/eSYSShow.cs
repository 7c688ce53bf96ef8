/// <summary>
/// Help pages (the help screen's page id).
/// </summary>
public enum eSYSShow
{
    SHOW = (int)UIHelp.HelpItem.HI_SkillConfig,
}
