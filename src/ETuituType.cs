/// <summary>
/// Campaign level kinds: normal and elite.
/// </summary>
public enum ETuituType
{
    ETT_NORMAL = 0,
    ETT_ELITE = 1,
}
