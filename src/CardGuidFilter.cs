/*
 * Removes from a card list every guid that was passed to AddGuid, matching guids directly without
 * looking up the card.
 */
using System;
using System.Collections.Generic;

public class CardGuidFilter : ICardFilter
{
    List<int> m_kCardGuidList = new List<int>();

    public void AddGuid(int nGuid)
    {
        // Duplicates are not checked; repeated guids only lengthen the Contains scan.
        m_kCardGuidList.Add(nGuid);
    }

    public void RunFilter(ref List<int> kCardList)
    {
        kCardList.RemoveAll(Remove);
    }

    public bool Remove(int nGuid)
    {
        if (m_kCardGuidList.Contains(nGuid))
        {
            return true;
        }

        return false;
    }
}
