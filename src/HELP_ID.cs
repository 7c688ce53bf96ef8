/// <summary>
/// Help pages (the help screen's page id).
/// </summary>
public enum HELP_ID
{
    ARENA_HELP = (int)UIHelp.HelpItem.HI_Arena,
}
