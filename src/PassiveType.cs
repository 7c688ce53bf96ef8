/// <summary>
/// Kinds of passive skills (the passive skill table's nType).
/// </summary>
public enum PassiveType
{
    PASSIVE_DEFAULE = 0,
}
