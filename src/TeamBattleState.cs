/// <summary>
/// State of the player's team in the guild team battle, as SYSGuildTeamBattleSystem.GetTeamInfoState
/// gives it: the ERoomState numbers that UIMain and UITeamBattle read (0 is no team).
/// </summary>
public enum TeamBattleState
{
    TBS_Preparing = 1,
    TBS_Queuing = 2,
    TBS_Gaming = 3,
    TBS_Finished = 4,
}
