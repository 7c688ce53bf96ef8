/// <summary>
/// Help pages (the help screen's page id).
/// </summary>
public enum EHelpLabel
{
    EHL_Smiriti = (int)UIHelp.HelpItem.HI_CardSmriti,
}
