/// <summary>
/// Two enums, player action kinds and player states, each numbered from 0 in declared order.
/// </summary>
public enum player_act_type
{
    ACT_BUILDING_VIEW,
    ACT_BUILDING_DEPLOY,
    ACT_BUILDING_MOVE_TO,
    ACT_KICKOFF,
    ACT_CONTINUE_MOVE,
    ACT_GO_BACK
}

internal enum player_state
{
    STATE_IDLE,
    STATE_FIGHTING,
    STATE_RESTING,
    STATE_CONQUERING,
    STATE_DEAD,
    STATE_KICK_TO_HOME
}
