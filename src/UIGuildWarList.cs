/*
 * Shows the guild war pairing list and switches between it, the rank panel, the reward panel and
 * the battle situation panel. Start requests the pair list. Update then polls two PlayerData dirty
 * flags. When the guild list flag moves, InitUI rebuilds one row per pair and then either requests
 * the player's own battle situation or shows the list. When the situation flag moves, the
 * situation data goes to m_kPanelStart and the other panels are hidden; ShowMainList switches
 * back. Rows call ShowDetail and WatchGame on this component, so expanding a row shifts the rows
 * below it and watching a row sends the same situation request.
 */
using UnityEngine;
using sanguoprotocol;
using System.Collections.Generic;
using System.IO;

public class UIGuildWarList : MonoBehaviour
{
    public UIGrid m_kGrid;
    public UIGuildWarListItem m_kItem;
	
    public GameObject m_kBtnReward;
    public GameObject m_kBtnScore;
    public GameObject m_kBtnBattle;
	
    public GameObject m_kAnchor;
    public UIGuildWarScoreRank m_kPanelRank;
    public UIGuildWarStart m_kPanelStart;
    public UITexture m_kTexRound;
    public UILabel m_kLabTime;
    public GameObject m_kRewardPanel;

    public GameObject m_kBtnCloseReward;
	
    public GameObject m_kPanelMainList;
    public GameObject m_kBtnClose;
        
    public UITexture m_kTexReward;
    
    public GameObject m_kBtnHelp;

    /// <summary>
    /// Set from m_bLoaded only after a reported successful load, so Awake repeats the load while no
    /// load has been confirmed.
    /// </summary>
    private bool bIsTexLoad = false;
	
    private List<UIGuildWarListItem> m_kItemList = new List<UIGuildWarListItem>();
	
    private SCGuildWarPairInfo m_GuildWarPairInfo;
    private int m_nRoundNum;
    private int m_nMyGuildId;
    private int m_nMyServerId;
    private bool m_bPlayerJoinFlag;
    
    /// <summary>
    /// Both flags are captured when the component is created, so Update reacts only to changes
    /// after that point, not to data already present.
    /// </summary>
    private int m_nSGuildListFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildInfoList);
    private int m_nSituationFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildWarSituation);
    
    /// <summary>
    /// Distance in local units that ShowDetail moves each row below an expanded or collapsed row.
    /// </summary>
    private const float m_fItemOffset = 160;
    
    void Awake()
    {
        if ( !bIsTexLoad )
        {
            bool bFlag = RenderUtility.LoadUITexture(m_kTexReward,
                                            Path.Combine("UI/Activity", "Bg_GuildWarReward_tex"),
                                            RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED,
                                            "UI/Activity/DescAllT_Tex");
            m_kTexReward.MakePixelPerfect();
            // Only on a reported successful load is the widget refreshed and the loaded state
            // recorded; otherwise bIsTexLoad stays false.
            if ( bFlag )
            {
                m_kTexReward.MarkAsChanged();
                bIsTexLoad = m_kTexReward.m_bLoaded;
            }
        }
    }
    
    void Start()
    {
        // The battle button stays hidden until InitUI finds the player's guild in one of the
        // pairs.
        m_kBtnBattle.SetActive(false);
        UIEventListener.Get(m_kBtnScore).onClick += OnShowRank;
        UIEventListener.Get(m_kBtnBattle).onClick += OnMyBattle;
        UIEventListener.Get(m_kBtnReward).onClick += OnShowReward;
        // The open and close buttons share OnShowReward, which tells them apart by the sender.
        UIEventListener.Get(m_kBtnCloseReward).onClick += OnShowReward;
        UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        UIEventListener.Get(m_kBtnHelp).onClick += OnHelp;

        // The reply is not returned here. It arrives as a change of the DTI_GuildInfoList dirty
        // flag, which Update turns into an InitUI call.
        Singleton<SYSGuildBattleSystem>.Instance().OnReqGuildWarList();
    }

    /// <summary>
    /// Shifts every active row after nIndex by m_fItemOffset. A true flag subtracts 160 from y to
    /// make room for an opened detail, and false adds it back. For example, expanding row 1 of four
    /// moves rows 2 and 3 down by 160 while rows 0 and 1 stay put. Hidden rows are skipped. Rows
    /// move relative to where they are now, so each expand must be paired with one collapse.
    /// </summary>
    public void ShowDetail(int nIndex, bool flag)
    {
        float fOffset = flag ? m_fItemOffset : -m_fItemOffset;
        for (int i = 0; i < m_kItemList.Count; i++)
        {
            if (i > nIndex && m_kItemList[i].gameObject.activeSelf)
            {
                m_kItemList[i].transform.localPosition -= new Vector3(0, fOffset, 0);
            }
        }
    }
    
    void OnMyBattle(GameObject kGo)
    {
        // Zero means InitUI did not find the player's guild in a pair, so there is no own battle
        // to request.
        if (m_nMyGuildId == 0 || m_nMyServerId == 0)
        {
            return;
        }
        
        WatchGame(m_nMyServerId, m_nMyGuildId);
    }
    
    void OnShowReward(GameObject kGo)
    {
        if (kGo == m_kBtnReward)
        {
            m_kRewardPanel.SetActive(true);
        }
        else
        {
            m_kRewardPanel.SetActive(false);
        }
    }
    
    /// <summary>
    /// Rebuilds the row list from the pair info held by SYSGuildBattleSystem, then sets the round
    /// label and the round texture.
    /// </summary>
    void InitUI()
    {
        SCGuildWarPairInfo guildWarInfo = Singleton<SYSGuildBattleSystem>.Instance().GetGuildWarPariInfo();
        if (null != guildWarInfo)
        {
            m_GuildWarPairInfo = guildWarInfo;
            m_nMyGuildId = (int)m_GuildWarPairInfo.guild_id;
            // The template row stays hidden; only its clones are shown.
            m_kItem.gameObject.SetActive(false);
            
            if (m_GuildWarPairInfo.pairs == null || m_GuildWarPairInfo.pairs.Count < 1)
            {
                // With no pair groups the method returns here, before the round label and texture
                // are set.
                return;
            }
            m_nRoundNum = (int)m_GuildWarPairInfo.season_info.round_idx;
            int count = 0;
            // Only the first pair group is turned into rows.
            if (m_GuildWarPairInfo.pairs[0].pairs != null)
            {
                count = m_GuildWarPairInfo.pairs[0].pairs.Count;
            }
            // Earlier rows are destroyed before new ones are made, so repeated calls do not stack
            // rows.
            for (int i = 0; i < m_kItemList.Count; i++)
            {
                if (m_kItemList[i] != null)
                {
                    Destroy(m_kItemList[i].gameObject);
                }
            }
            m_kItemList.Clear();
            for (int i = 0; i < count; i++)
            {
                GameObject kObj = NGUITools.AddChild(m_kGrid.gameObject, m_kItem.gameObject);
                UIGuildWarListItem kItem = kObj.GetComponent<UIGuildWarListItem>();
                m_kItemList.Add(kItem);
                
                kItem.SetData(m_GuildWarPairInfo.pairs[0].pairs[i], i, m_nMyGuildId);
                // The player's guild id is checked against both sides. A match on side A or B
                // records that side's server id, which WatchGame needs together with the guild id.
                if (m_nMyGuildId == (long)m_GuildWarPairInfo.pairs[0].pairs[i].guild_info_a.guild_id)
                {
                    m_bPlayerJoinFlag = true;
                    m_nMyServerId = (int)m_GuildWarPairInfo.pairs[0].pairs[i].guild_info_a.server_id;
                    m_kBtnBattle.SetActive(true);
                }
                else if (m_nMyGuildId == (long)m_GuildWarPairInfo.pairs[0].pairs[i].guild_info_b.guild_id)
                {
                    m_bPlayerJoinFlag = true;
                    m_nMyServerId = (int)m_GuildWarPairInfo.pairs[0].pairs[i].guild_info_b.server_id;
                    m_kBtnBattle.SetActive(true);
                }
            }
            
            // When the player's guild is in a pair, the view goes straight to that battle's
            // situation instead of the list.
            if (m_nMyGuildId != 0 && m_nMyServerId != 0)
            {
                WatchGame(m_nMyServerId, m_nMyGuildId);
            }
            else
            {
                ShowMainList();
            }
        }
        string strTime = string.Empty;
        Singleton<SYSGuildBattleSystem>.Instance().GetTextInfo(EGWTextType.EGWTT_Round, UT_TimeSystem.CTimeToDate(Singleton<UT_TimeSystem>.Instance().GetServerTime()), m_nRoundNum, out strTime);
        
        m_kLabTime.text = strTime;
        // A round below 1 means the war has not started: the label is replaced with the
        // not-started text and no round texture is loaded.
        if (m_nRoundNum < 1)
        {
            m_kLabTime.text = ConstString.UI_GuildWar_WatchNotStart;
            return;
        }
        string strTexName = Singleton<SYSGuildBattleSystem>.Instance().GetRoundTex(m_nRoundNum);
        RenderUtility.LoadUITexture(m_kTexRound, "UI/GuildWar/" + strTexName, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
    }
    
    void Update()
    {
        // Data changes are detected by polling dirty flags each frame and comparing them with the
        // cached values.
        int nGuildListFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildInfoList);
        if (m_nSGuildListFlag != nGuildListFlag)
        {
            InitUI();
            m_nSGuildListFlag = nGuildListFlag;
        }
        
        int nDataFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildWarSituation);
        if (m_nSituationFlag != nDataFlag)
        {
            SCGuildWarPairInfo guildWarInfo = Singleton<SYSGuildBattleSystem>.Instance().GetGuildWarSituation();
            if (null == guildWarInfo)
            {
                // Returning before storing the flag means the situation is read again next frame
                // until data is available.
                return;
            }
            
            // Situation data takes over the view: the list, rank and reward panels are hidden
            // while m_kPanelStart shows the battle.
            m_kPanelMainList.SetActive(false);
            m_kPanelRank.gameObject.SetActive(false);
            m_kRewardPanel.gameObject.SetActive(false);
            m_kPanelStart.SetData(guildWarInfo);
            
            m_nSituationFlag = nDataFlag;
        }
    }
    
    void OnClose(GameObject kGo)
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Guild_War_Compition);
    }
    
    void OnShowRank(GameObject kGo)
    {
        m_kPanelRank.gameObject.SetActive(true);
    }
    
    public void WatchGame(int nServerId, int nGuildId)
    {
        Singleton<SYSGuildBattleSystem>.Instance().OnReqGuildWarSituation(nServerId, nGuildId);
    }
	
    /// <summary>
    /// Switches from the situation panel back to the list and collapses any expanded rows.
    /// Collapsing also moves the rows below them back up and turns their icons back.
    /// </summary>
    public void ShowMainList()
    {
        m_kPanelStart.gameObject.SetActive(false);
        m_kPanelMainList.SetActive(true);
        if (m_kItemList == null || m_kItemList.Count < 1)
        {
            return;
        }
        for (int i = 0; i < m_kItemList.Count; i++)
        {
            if(m_kItemList[i].GetHideInfo())
            {
                m_kItemList[i].HideInfo();
            }
        }
    }
	
    void OnHelp(GameObject kGo)
    {
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 53, -1);
    }
}
