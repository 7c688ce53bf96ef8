/// <summary>
/// Adventure event sizes (the adventure table's nSize).
/// </summary>
public enum AdventureSize
{
    ADVENTURE_SMALL_SIZE = 1,
    ADVENTURE_MEDIUM_SIZE = 2,
    ADVENTURE_BIG_SIZE = 3,
}
