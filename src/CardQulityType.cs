/// <summary>
/// Magic weapon qualities, numbered as card qualities (ECardQuality).
/// </summary>
public enum CardQulityType
{
    WHITE = 1,
    BLACK = 2,
    BRONZE = 3,
    GOLDEN = 4,
    DIAMOND = 5,
}
