/// <summary>
/// The player's state in the cross-server team battle, as SYSGuildTeamBattleSystem.GetTeamInfoState
/// gives it (the same numbers as ERoomState; 0 is no team).
/// </summary>
public enum TeamBattleState
{
    TBS_Preparing = 1,      // 组队中
    TBS_Queuing = 2,        // 匹配中
    TBS_Gaming = 3,         // 战斗中
    TBS_Finished = 4,       // 已结束
}
