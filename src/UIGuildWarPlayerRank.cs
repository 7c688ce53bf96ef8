/*
 * Shows the per-round kill ranking for a matchup between two guilds. SetData records which guild
 * is the red side, requests the list and opens the panel. Update polls the DTI_GuildWarKillRank
 * flag and calls RefreshUI. RefreshUI fills a pool of rows that grows as needed and is reused
 * across refreshes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIGuildWarPlayerRank : MonoBehaviour
{
    public UIGrid m_kGrid;
    public UIGuildWarPlayerRankItem m_kItem;
    public UILabel m_kLabMyRank;
    public GameObject m_kBtClose;
    /// <summary>
    /// Guild id of side A from SetData; rows whose guild_id equals it get the red colour.
    /// </summary>
    uint m_nGuildIdRed;
    List<UIGuildWarPlayerRankItem> m_kListItem = new List<UIGuildWarPlayerRankItem>();
    private int m_nPlayerRankFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildWarKillRank);
    
    public void SetData(uint nGuildIdA, uint nGuildIdB, uint nRound)
    {
        m_nGuildIdRed = nGuildIdA;
        Singleton<SYSGuildAndGlobleInterface>.Instance().OnReqKillList(nGuildIdA, nGuildIdB, nRound);
        gameObject.SetActive(true);
    }

    void Start()
    {
        UIEventListener.Get(m_kBtClose).onClick += OnClose;
    }
    
    void OnClose(GameObject kGo)
    {
        gameObject.SetActive(false);
    }
    
    void Update()
    {
        int msgFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildWarKillRank);
        if (msgFlag != m_nPlayerRankFlag)
        {
            RefreshUI();
            m_nPlayerRankFlag = msgFlag;
        }
    }
	
    /// <summary>
    /// Every row is hidden first, so rows left over from a longer earlier list do not stay visible
    /// when data is missing or shorter. Rows are only ever added, never removed. For example, a
    /// pool of 5 with 3 scores fills rows 0 to 2 and hides rows 3 and 4.
    /// </summary>
    void RefreshUI()
    {
        if (m_kListItem != null)
        {
            for (int i = 0; i < m_kListItem.Count; i++)
            {
                m_kListItem[i].gameObject.SetActive(false);
            }
        }


        m_kLabMyRank.text = string.Empty;
        T_PlayerRanking rankData = Singleton<SYSGuildBattleSystem>.Instance().GetKillRank();
        if (rankData == null || rankData.PlayerScores == null)
        {
            return;
        }

        int count = rankData.PlayerScores.Count;
        if (count > m_kListItem.Count)
        {
            int nTmp = count - m_kListItem.Count;
            for (int i = 0; i < nTmp; i++)
            {
                GameObject kObj = NGUITools.AddChild(m_kGrid.gameObject, m_kItem.gameObject);
                UIGuildWarPlayerRankItem kItem = kObj.GetComponent<UIGuildWarPlayerRankItem>();
                m_kListItem.Add(kItem);
            }
        }
        int count1 = 0;
        for (int i = 0; i < m_kListItem.Count; i++)
        {
            if (i < rankData.PlayerScores.Count)
            {
                m_kListItem[i].SetData(rankData.PlayerScores[i], rankData.PlayerScores[i].guild_id == m_nGuildIdRed);
                // The player's own entry is found by matching rankData.player_id. Its rank field,
                // not its list position, is what gets shown.
                if (rankData.PlayerScores[i].player_id == rankData.player_id)
                {
                    count1 = (int)rankData.PlayerScores[i].rank;
                }
            }
            else
            {
                m_kListItem[i].gameObject.SetActive(false);
            }
        }
        // A rank of 0 means the player was not found, so the label stays empty.
        if (count1 != 0)
        {
            m_kLabMyRank.text = ConstString.ArenaInRank + " " + Convert.ToString(count1);
        }
        else
        {
            m_kLabMyRank.text = string.Empty;
        }
        // Tells the grid to lay out the shown rows again on its next update.
        m_kGrid.repositionNow = true;
    }
}
