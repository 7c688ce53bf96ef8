/// <summary>
/// Message numbers the team battle system registers for (ProtocolType numbers).
/// </summary>
public enum MessageCode
{
    MCN_WORLDCUP_CUPTEAM_BEATTACKED = (int)ProtocolType.CS_CUP_TEAM_BE_ATTACKED,
}
