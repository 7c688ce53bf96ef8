/// <summary>
/// Kinds of casual fights.
/// </summary>
public enum ECasualFightType
{
    WuXieTianXia = 1,
}
