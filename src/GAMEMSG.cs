/// <summary>
/// Message numbers of plain game events (ProtocolType numbers).
/// </summary>
public enum GAMEMSG
{
    GAMEMSG_SENDEVENT = (int)ProtocolType.SC_GAME_EVENT,
}
