/*
 * Removes every card whose gender, read from the card's CSV row, equals the value given to
 * SetGender.
 */
using System.Collections.Generic;

public class CardGenderFilter : ICardFilter
{
    /// <summary>
    /// This stays 0 until SetGender is called, so by default cards with gender 0 are removed.
    /// </summary>
    int m_nGender;

    public CardGenderFilter()
    {
    }

    public void SetGender(int nGender)
    {
        m_nGender = nGender;
    }

    public void RunFilter(ref List<int> kCardList)
    {
        kCardList.RemoveAll(Remove);
    }

    private bool Remove(int nGuid)
    {
        Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
        CSVCard.Item csv = CSVCard.Instance().GetItem(card.GetCsvId());
        int gender = csv.nGender;
        if (gender == m_nGender)
        {
            return true;
        }

        return false;
    }
}
