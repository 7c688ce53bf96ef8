/// <summary>
/// Advance levels of a card: 0 to 3.
/// </summary>
public enum CardAdvanceLevel
{
    ADVANCE_TOTALCOUNT = 4,
}
