/*
 * Removes guids from a card list in place according to each card's advanced level, which is read
 * through the card system. In AFT_KEEP mode, only cards whose level is in the added set survive.
 * In AFT_REMOVE mode, cards whose level is in the set are dropped. Add the levels with AddAdvLevel
 * before calling RunFilter.
 */
using System;
using System.Collections.Generic;


public class CardAdvLevelFilter : ICardFilter
{
    public enum ADV_FILTER_TYPE
    {
        AFT_KEEP,
        AFT_REMOVE
    }

    ADV_FILTER_TYPE m_eFilterType;

    List<int> m_kAdvLevelList = new List<int>();

    public CardAdvLevelFilter(ADV_FILTER_TYPE eFilterType)
    {
        m_eFilterType = eFilterType;
    }

    public void AddAdvLevel(int nAdvLevel)
    {
        // Duplicate levels are skipped, so the set stays unique; a duplicate would not change the
        // result anyway.
        if (!m_kAdvLevelList.Contains(nAdvLevel))
        {
            m_kAdvLevelList.Add(nAdvLevel);
        }
    }

    public void RunFilter(ref List<int> kCardList)
    {
        kCardList.RemoveAll(Remove);
    }

    private bool Remove(int nGuid)
    {
        // With an empty level set, keep mode removes every card and remove mode removes none.
        if (m_eFilterType == ADV_FILTER_TYPE.AFT_KEEP)
        {
            Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
            if (m_kAdvLevelList.Contains(card.GetAdvancedLevel()))
            {
                return false;
            }
            return true;
        }
        else if (m_eFilterType == ADV_FILTER_TYPE.AFT_REMOVE)
        {
            Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
            if (!m_kAdvLevelList.Contains(card.GetAdvancedLevel()))
            {
                return false;
            }
            return true;
        }
        // Any other mode value leaves every card in place.
        return false;
    }
}
