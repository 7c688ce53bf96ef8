/// <summary>
/// The four stone kinds, numbered as ECardStoneType.
/// </summary>
public enum ECardType
{
    CT_DRAGON = (int)ECardStoneType.CST_Dragon,
    CT_TIGER = (int)ECardStoneType.CST_Tiger,
    CT_ROSEFINCH = (int)ECardStoneType.CST_Rosefinch,
    CT_REDTORTOISE = (int)ECardStoneType.CST_Redtortoise,
}
