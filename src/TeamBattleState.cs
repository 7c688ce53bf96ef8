/// <summary>
/// State of the player's team in the guild team battle.
/// </summary>
public enum TeamBattleState
{
    TBS_Preparing = 0,
    TBS_Queuing = 1,
    TBS_Gaming = 2,
    TBS_Finished = 3,
}
