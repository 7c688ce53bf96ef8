/*
 * Lists the player's past bets in a fixed set of item widgets, filled in Awake and filled again
 * whenever the personal bet data version changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPersonalBet : MonoBehaviour
{
    public GameObject m_kPrompt;
    public GameObject m_kClose;
    public UIBetItem[] m_kItems;
    private int m_nVersion = -1;

    void Awake()
    {
        m_nVersion = GetDataVersion();
        foreach (var kItem in m_kItems)
        {
            kItem.gameObject.SetActive(false);
        }
        Refresh();
    }

    void Update()
    {
        if (m_nVersion != GetDataVersion())
        {
            m_nVersion = GetDataVersion();
            Refresh();
        }
    }

    void Refresh()
    {
        List<SYSTeamBattleSystem.OwnBet> records = Singleton<SYSTeamBattleSystem>.Instance().GetOwnHistoryBets();
        // With no history the prompt is shown and the item widgets keep their current state.
        if (records == null || records.Count == 0)
        {
            m_kPrompt.SetActive(true);
            return;
        }

        m_kPrompt.SetActive(false);

        int i = 0;
        // Fills items up to the shorter of the history and the widget count and hides the rest, so
        // 2 bets with 5 items show 2.
        for (; i < records.Count && i < m_kItems.Length; i++)
        {
            m_kItems[i].Fill(records[i]);
            m_kItems[i].gameObject.SetActive(true);
        }

        for (; i < m_kItems.Length; i++)
        {
            m_kItems[i].gameObject.SetActive(false);
        }
    }

    int GetDataVersion()
    {
        return Singleton<SYSTeamBattleSystem>.Instance().GetDataVersion(SYSTeamBattleSystem.DataVersion.MyBet);
    }
}
