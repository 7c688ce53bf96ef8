/// <summary>
/// Ranking kinds, numbered as ERankType.
/// </summary>
public enum RankType
{
    RankType_Zhanli = (int)ERankType.ERT_Zhanli,
}
