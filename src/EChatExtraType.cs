/// <summary>
/// Extra kinds of chat messages, passed where SYSChat.SendMsg takes its target.
/// </summary>
public class EChatExtraType
{
    public const int CET_BATTLECMD = 1;
}
