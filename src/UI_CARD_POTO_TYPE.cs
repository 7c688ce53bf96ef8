/// <summary>
/// What the card photo screen is opened for: a card won in the card shop.
/// </summary>
public enum UI_CARD_POTO_TYPE
{
    UI_CP_Card = 1,
}
