/// <summary>
/// Whether a card is a normal card or a special (treasure) card.
/// </summary>
public enum ECardSpecialType
{
    CST_NORMAL = 0,
    CST_SPECIAL = 1,
}
