/// <summary>
/// Help pages (the help screen's page id).
/// </summary>
public enum EHelpUIId
{
    HUI_CardJueXingChange = (int)UIHelp.HelpItem.HI_JueXingSmriti,
}
