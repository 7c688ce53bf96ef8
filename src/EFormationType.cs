/// <summary>
/// The troop formations (plans) a player keeps.
/// </summary>
public enum EFormationType
{
    FT_MAX = 3,
}
