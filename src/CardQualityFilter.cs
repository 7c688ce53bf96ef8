/*
 * Filters card guids by the quality column of each card's CSV row. FT_ELIMINATE drops cards whose
 * quality was added, and FT_KEEP drops all others. The qualities must be added before RunFilter
 * runs.
 */
using System;
using System.Collections.Generic;

public class CardQualityFilter : ICardFilter
{
    public enum FILTER_TYPE
    {
        FT_ELIMINATE,
        FT_KEEP
    }

    FILTER_TYPE m_eFilterType;
    List<int> kCardQualityList = new List<int>();

    public CardQualityFilter(FILTER_TYPE eFilterType)
    {
        m_eFilterType = eFilterType;
    }

    public void AddQuality(int nQuality)
    {
        // Duplicates are accepted; they only repeat entries in the Contains scan.
        kCardQualityList.Add(nQuality);
    }

    public void RunFilter(ref List<int> kCardList)
    {
        kCardList.RemoveAll(Remove);
        
    }

    private bool Remove(int nGuid)
    {
        // The card and CSV row are looked up before the mode is checked, so every guid needs a CSV
        // row whatever the mode.
        Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
        CSVCard.Item csv = CSVCard.Instance().GetItem(card.GetCsvId());
        int nQuality = csv.nQuality;

        if (m_eFilterType == FILTER_TYPE.FT_ELIMINATE)
        {
            if (kCardQualityList.Contains(nQuality))
            {
                return true;
            }
            return false;
        }
        else if (m_eFilterType == FILTER_TYPE.FT_KEEP)
        {
            if (kCardQualityList.Contains(nQuality))
            {
                return false;
            }
            // With no qualities added, keep mode removes every card.
            return true;
        }
        return false;
    }
}
