/// <summary>
/// Requests of the team PvP season, sent as game events of these ProtocolType numbers.
/// </summary>
public enum ClientEventType
{
    CET_CompetitorFindTarget = (int)ProtocolType.CS_COMPETITOR_FIND_TARGET,
    CET_CompetitorBattle = (int)ProtocolType.CS_COMPETITOR_DO_BATTLE_TARGET,
    CET_CompetitorRankRes = (int)ProtocolType.CS_COMPETITOR_REQ_RANK_INFO,
    CET_CompetitorBattleRes = (int)ProtocolType.CS_COMPETITOR_REQ_BATTLE_INFO,
    CET_CompetitorCancel = (int)ProtocolType.CS_COMPETITOR_CANCEL_FIND_TARGET,
}
