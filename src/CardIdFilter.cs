/*
 * Filters card guids by their CSV id, which is looked up through the card system. FT_ELIMINATE
 * drops cards whose id was added, and FT_KEEP drops all others. RunFilter picks the predicate once
 * per run instead of checking the mode for each card.
 */
using System;
using System.Collections.Generic;

public class CardIdFilter : ICardFilter
{
    public enum ID_FILTER_TYPE
    {
        FT_ELIMINATE,
        FT_KEEP
    }

    ID_FILTER_TYPE m_eFilterType;
    List<int> m_kCardIdList = new List<int>();

    public CardIdFilter(ID_FILTER_TYPE eFilterType)
    {
        m_eFilterType = eFilterType;
    }

    public void AddId(int nId)
    {
        m_kCardIdList.Add(nId);
    }

    public void RunFilter(ref List<int> kCardList)
    {
        if (m_eFilterType == ID_FILTER_TYPE.FT_ELIMINATE)
        {
            // Every mode other than FT_ELIMINATE falls to the keep branch below.
            kCardList.RemoveAll(RemoveInclude);
        }
        else
        {
            kCardList.RemoveAll(RemoveExclude);
        }
    }

    private bool RemoveInclude(int nGuid)
    {
        Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
        if (m_kCardIdList.Contains(card.GetCsvId()))
        {
            return true;
        }
        return false;
    }

    private bool RemoveExclude(int nGuid)
    {
        Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
        // If no ids were added, this is true for every card, so keep mode empties the list.
        if (!m_kCardIdList.Contains(card.GetCsvId()))
        {
            return true;
        }
        return false;
    }
}
