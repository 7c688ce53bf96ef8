/// <summary>
/// Kinds of arena battle record entries (nType).
/// </summary>
public enum BroadCastEvent
{
    BR_WIN = 1,
    BR_LOSE = 2,
    BR_UPGRADE = 3,
    BR_UPPERCOM = 4,
}
