/*
 * When enabled with Set(true), removes every card that fills any of the five slots in any troop of
 * the player's troop data. When disabled, RunFilter leaves the list unchanged.
 */
using System.Collections.Generic;
using sanguoprotocol;

public class CardTroopFilter : ICardFilter
{
    /// <summary>
    /// Defaults to false, so the filter does nothing until Set(true) is called.
    /// </summary>
    bool m_bTroop = false;  // 上阵的武将

    public CardTroopFilter()
    {

    }

    public void Set(bool bTroop)
    {
        m_bTroop = bTroop;
    }

    public void RunFilter(ref List<int> kCardList)
    {
        if (!m_bTroop)
        {
            return;
        }

        kCardList.RemoveAll(Remove);
    }

    private bool Remove(int nGuid)
    {
        // The troop data is fetched again for each guid, and each call scans all troops.
        SCDataTroops kTroops = PlayerData.Instance().GetDataObject<sanguoprotocol.SCDataTroops>(DataTypeIndex.DTI_Troops);
        foreach (var troop in kTroops.troops)
        {
            if (nGuid == troop.commandercardguid)
            {
                return true;
            }
            if (nGuid == troop.fujiangcardguid)
            {
                return true;
            }
            if (nGuid == troop.xianfengcardguid)
            {
                return true;
            }
            if (nGuid == troop.junshicardguid)
            {
                return true;
            }
            if (nGuid == troop.shinvcardguid)
            {
                return true;
            }
        }

        // A card counts as placed if it matches any slot of any troop. If none match, it is kept.
        return false;
    }
}
