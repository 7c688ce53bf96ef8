/*
 * Filters card guids by each card's military type, which is read through the card system. MFT_KEEP
 * keeps only cards whose type was added. MFT_REMOVE drops cards whose type was added. The types
 * are stored as ints, so callers pass the enum's integer value to AddMilitype.
 */
using System;
using System.Collections.Generic;


public class CardMilitypeFilter : ICardFilter
{
    public enum MILI_FILTER_TYPE
    {
        MFT_KEEP,
        MFT_REMOVE
    }

    MILI_FILTER_TYPE m_eFilterType;

    List<int> m_kMilitypeList = new List<int>();

    public CardMilitypeFilter(MILI_FILTER_TYPE eFilterType)
    {
        m_eFilterType = eFilterType;
    }

    public void AddMilitype(int nMilitype)
    {
        // Duplicate types are ignored to keep the set unique.
        if (!m_kMilitypeList.Contains(nMilitype))
        {
            m_kMilitypeList.Add(nMilitype);
        }
    }

    public void RunFilter(ref List<int> kCardList)
    {
        kCardList.RemoveAll(Remove);
    }

    private bool Remove(int nGuid)
    {
        if (m_eFilterType == MILI_FILTER_TYPE.MFT_KEEP)
        {
            Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
            // The type is cast to int so it can match the ints stored by AddMilitype.
            if (m_kMilitypeList.Contains((int)card.Militype()))
            {
                return false;
            }
            return true;
        }
        else if (m_eFilterType == MILI_FILTER_TYPE.MFT_REMOVE)
        {
            Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
            if (!m_kMilitypeList.Contains((int)card.Militype()))
            {
                return false;
            }
            return true;
        }
        // Any other mode value leaves every card in place.
        return false;
    }
}
