/// <summary>
/// One arena battle of the player's record (SYSArenaSystem): its id, the rank and points after
/// it, the opponent, and what it won (card soul, tickets, the four stones, smriti tickets).
/// </summary>
public class ArenaBattleRecordData
{
    public int m_iID = 0;
    public int m_iRankIndex = 0;
    public int m_iPoint = 0;
    public int m_iTargetPID = 0;
    public string m_strTargetName = string.Empty;
    public int m_iCardSoul = 0;
    public int m_iTicket = 0;
    public int m_iStone1 = 0;
    public int m_iStone2 = 0;
    public int m_iStone3 = 0;
    public int m_iStone4 = 0;
    public int m_iSmritiTicket = 0;
}
