/// <summary>
/// States of a warrior in the guild war (m_iState), numbered with EWarriorState's EWS_Out (3).
/// </summary>
public enum GuildWarriorState
{
    EGWS_ConqueringCity = 1,
    EGWS_Dying = 2,
}
