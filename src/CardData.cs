/// <summary>
/// A card as a screen holds it when it comes from another player's record: it stands for the
/// Card made from that record and converts to and from it.
/// </summary>
public class CardData
{
    private Card m_kCard;

    public CardData(Card kCard)
    {
        m_kCard = kCard;
    }

    public static implicit operator CardData(Card kCard)
    {
        return (kCard == null) ? null : new CardData(kCard);
    }

    public static implicit operator Card(CardData kData)
    {
        return (kData == null) ? null : kData.m_kCard;
    }
}
