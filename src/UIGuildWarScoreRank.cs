/*
 * Shows the overall guild war rankings in two tabs, guilds and individual players, using one
 * shared pool of row items. Start requests both rankings. Update waits for both dirty flags to
 * change, then InitUI sizes the pool and shows the guild tab. The tab buttons slide a SpringPanel
 * and call ShowRank with the button's index, which refills the rows and the own-rank label.
 */
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;

public class UIGuildWarScoreRank : MonoBehaviour
{
    public UIGuildWarScoreRankItem m_kItem;
    public UIGrid m_kGrid;
    public GameObject m_kBtnClose;
    public List<GameObject> m_kBtnTitleList;
    public SpringPanel m_kSpring;
    private bool m_bInited;
    public GameObject m_kTitleGuild;
    public GameObject m_kTitleMember;
    public UILabel m_kLabMyRank;

    /// <summary>
    /// Hold the last rankings read from SYSGuildBattleSystem; ShowRank reads from them when
    /// switching tabs.
    /// </summary>
    private SCGuildWarGlobalGuildRanking m_kGuildRank = new SCGuildWarGlobalGuildRanking();
    private SCGuildWarGlobalPlayerRanking m_kPlayerRank = new SCGuildWarGlobalPlayerRanking();
    
    private List<UIGuildWarScoreRankItem> m_kItemList = new List<UIGuildWarScoreRankItem>();
    
    private int m_nGuildRankFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildAllGuildRank);
    private int m_nPlayerRankFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildPlayerRank);
    
    void Start()
    {
        m_kItem.gameObject.SetActive(false);
        Singleton<SYSGuildBattleSystem>.Instance().OnReqAllGuildList();
        Singleton<SYSGuildBattleSystem>.Instance().OnReqPlayerList();
        UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        for (int i = 0; i < m_kBtnTitleList.Count; i++)
        {
            UIEventListener.Get(m_kBtnTitleList[i]).onClick += OnChangeTitle;
        }
    }
    
    void Update()
    {
        int nGuildRank = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildAllGuildRank);
        int nPlayerRank = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildPlayerRank);
        // InitUI runs only when both flags differ from their cached values in the same check. If
        // only one has changed, neither cache is updated and the panel keeps waiting for the
        // other.
        if (m_nGuildRankFlag != nGuildRank && m_nPlayerRankFlag != nPlayerRank)
        {
            InitUI();
            m_nGuildRankFlag = nGuildRank;
            m_nPlayerRankFlag = nPlayerRank;
        }
    }
    
    /// <summary>
    /// Reads both rankings, counting a missing ranking or score list as zero entries. It creates as
    /// many rows as the longer of the two, so either tab fits. For example, 12 guilds and 30
    /// players create 30 rows.
    /// </summary>
    void InitUI()
    {
        int nCount1;
        SCGuildWarGlobalGuildRanking guildRanking = Singleton<SYSGuildBattleSystem>.Instance().GetGuildRanking();
        if (null == guildRanking || null == guildRanking.GuildScores)
        {
            nCount1 = 0;
        }
        else
        {
            nCount1 = guildRanking.GuildScores.Count;
        }
        
        int nCount2;
        SCGuildWarGlobalPlayerRanking playerRanking = Singleton<SYSGuildBattleSystem>.Instance().GetPlayerRanking();
        if (null == playerRanking || null == playerRanking.PlayerScores)
        {
            nCount2 = 0;
        }
        else
        {
            nCount2 = playerRanking.PlayerScores.Count;
        }

        m_kGuildRank = guildRanking;
        m_kPlayerRank = playerRanking;
        
        int nMaxCount = nCount1 <= nCount2 ? nCount2 : nCount1;
        
        m_kItem.gameObject.SetActive(false);
        // New rows are appended to the list without removing earlier ones.
        for (int i = 0; i < nMaxCount; i++)
        {
            GameObject kObj = NGUITools.AddChild(m_kGrid.gameObject, m_kItem.gameObject);
            UIGuildWarScoreRankItem kItem = kObj.GetComponent<UIGuildWarScoreRankItem>();
            m_kItemList.Add(kItem);
        }
        
        ShowRank(0);
    }
    
    /// <summary>
    /// nType 0 fills guild rows and nType 1 fills player rows; any other value fills none. Every
    /// row is hidden first and only rows with data are shown again, so the shorter tab leaves the
    /// extra rows hidden.
    /// </summary>
    void ShowRank(int nType)
    {
        for (int i = 0; i < m_kItemList.Count; i++)
        {
            m_kItemList[i].gameObject.SetActive(false);
        }
        m_kLabMyRank.text = string.Empty;
        
        if (nType == 0)//军团排名
        {
            m_kTitleGuild.SetActive(true);
            m_kTitleMember.SetActive(false);
            int nId = 0;
            SCGuildBaseInfo data = Singleton<SYSGuild>.Instance().OnGetGuildBaseInfo();
            if (null != data && null != data.guild_info)
            {
                nId = (int)data.guild_info.id;
            }
            if (m_kGuildRank.GuildScores != null)
            {
                for (int i = 0; i < m_kGuildRank.GuildScores.Count; i++)
                {
                    m_kItemList[i].SetGuildData(m_kGuildRank.GuildScores[i]);
                    // The own-rank text uses the list position i + 1, not the entry's rank field.
                    // A guild id of 0 never matches.
                    if (nId == m_kGuildRank.GuildScores[i].guild_id && nId != 0)
                    {
                        m_kLabMyRank.text = "[ffa17c]" + ConstString.ArenaNowRanking + "[-] " + (i + 1);
                    }
                }
            }
        }
        else if (nType == 1) //个人消灭排名
        {
            m_kTitleGuild.SetActive(false);
            m_kTitleMember.SetActive(true);
            uint nId = PlayerData.Instance().GetPlayerID();
            if (m_kPlayerRank.PlayerScores != null)
            {
                for (int i = 0; i < m_kPlayerRank.PlayerScores.Count; i++)
                {
                    m_kItemList[i].SetMemberData(m_kPlayerRank.PlayerScores[i]);
                    // The player is found by comparing player_id with the id from PlayerData.
                    if (m_kPlayerRank.PlayerScores[i].player_id == nId)
                    {
                        m_kLabMyRank.text = ConstString.ArenaNowRanking + " " + (i + 1);
                    }
                }
            }
        }
        // If nothing matched on the chosen tab, the empty label is replaced by the out-of-rank
        // text.
        if (m_kLabMyRank.text == string.Empty)
        {
            m_kLabMyRank.text = ConstString.OutOfRank;
        }
        m_kGrid.repositionNow = true;
    }

    void OnClose(GameObject kGo)
    {
        gameObject.SetActive(false);
    }

    void OnChangeTitle(GameObject kGo)
    {
        for (int i = 0; i < m_kBtnTitleList.Count; i++)
        {
            if (kGo == m_kBtnTitleList[i])
            {
                // Button i sets the spring target to x = -200 * i (button 1 goes to -200), enables
                // the spring, and then shows ranking type i.
                m_kSpring.target.x = - (i * 200);
                m_kSpring.enabled = true;
                ShowRank(i);
            }
        }
    }
}
