/*
 * Holds two level-based card filters. CardLevelFilter keeps or drops cards whose level is in a set
 * built with AddLevel, with the same mode rules as the advanced-level filter. SiShengShiFilter
 * instead compares each card's level with one threshold given to Set. Quality 5 cards are never
 * removed by SiShengShiFilter.
 */
using System;
using System.Collections.Generic;

public class CardLevelFilter : ICardFilter
{
    public enum Level_FILTER_TYPE
    {
        AFT_KEEP,
        AFT_REMOVE
    }

    bool m_bBelow; // true：低于，false：高于
    int m_nLevel = 0;

    Level_FILTER_TYPE m_eFilterType;

    List<int> m_kLevelList = new List<int>();

    public CardLevelFilter(Level_FILTER_TYPE eFilterType)
    {
        m_eFilterType = eFilterType;
    }

    public void Set(bool bBelow, int nLevel)
    {
        m_bBelow = bBelow;
        m_nLevel = nLevel;
    }

    public void AddLevel(int nLevel)
    {
        if (!m_kLevelList.Contains(nLevel))
        {
            m_kLevelList.Add(nLevel);
        }
    }

    public void RunFilter(ref List<int> kCardList)
    {
        kCardList.RemoveAll(Remove);
    }

    private bool Remove(int nGuid)
    {
        // With an empty level set, keep mode removes every card and remove mode removes none.
        if (m_eFilterType == Level_FILTER_TYPE.AFT_KEEP)
        {
            Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
            if (m_kLevelList.Contains(card.GetLevel()))
            {
                return false;
            }
            return true;
        }
        else if (m_eFilterType == Level_FILTER_TYPE.AFT_REMOVE)
        {
            Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
            if (!m_kLevelList.Contains(card.GetLevel()))
            {
                return false;
            }
            return true;
        }
        // Any other mode value leaves every card in place.
        return false;
    }
};

public class SiShengShiFilter : ICardFilter
{
    /// <summary>
    /// The threshold fields start as false and 0, so before Set is called the comparison in Remove
    /// is level &lt; 0 == false, which removes every card with a non-negative level.
    /// </summary>
    bool m_bBelow;
    int m_nLevel = 0;

    public SiShengShiFilter()
    {
    }

    public void Set(bool bBelow, int nLevel)
    {
        m_bBelow = bBelow;
        m_nLevel = nLevel;
    }

    public void RunFilter(ref List<int> kCardList)
    {
        kCardList.RemoveAll(Remove);
    }

    private bool Remove(int nGuid)
    {
        Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
        if (card.Quality() == 5)  // 金卡不算
        {
            return false;
        }

        // Since < binds tighter than ==, this compares the result of (level < m_nLevel) with
        // m_bBelow. Example with m_nLevel 10: if bBelow is true, level 7 gives true == true and is
        // removed, while level 12 is kept. If bBelow is false, level 10 gives false == false and
        // is removed, so the threshold counts as above.
        if (card.GetLevel() < m_nLevel == m_bBelow)
        {
            return true;
        }
        return false;
    }
};
