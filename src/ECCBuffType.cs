/// <summary>
/// Kinds of nation-war city buffs.
/// </summary>
public enum ECCBuffType
{
    Speed = 1,
    Atk = 2,
}
