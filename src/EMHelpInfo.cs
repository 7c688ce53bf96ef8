/// <summary>
/// Help pages (the help screen's page id).
/// </summary>
public enum EMHelpInfo
{
    EMHI_ResPlunder = (int)UIHelp.HelpItem.HI_Fengdi,
}
