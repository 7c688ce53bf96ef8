/*
 * Shows a leaderboard with six tabs, each tied to a rank type, along with the player's own rank
 * and the reset time. A tab click or SetData sends a request and shows a waiting text. Results
 * arrive through the rank messages or, for guilds, through the guild-list dirty flag polled in
 * Update, and both routes lead to RefreshRank and RefreshUI. Arena requests are limited by a
 * 12-second server-time cooldown, and between requests the cached arena list is redrawn. Update
 * also opens character info when remote player details change after SetRemoteId.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITopRank : MonoBehaviour
{
    public UIDragPanelMonitor m_kDragMonitor;
    public UITopRankItem m_kItem;
    public UILabel m_kLabNotice01;
    public UILabel m_kLabNotice02;
    public UILabel m_kStaticDesc;
    public GameObject m_kBtnClose;
    public UIGrid m_kGrid;
    public SpringPanel m_kSpring;

    /// <summary>
    /// These lists are indexed by tab, so entry i of the buttons, backgrounds and names must belong
    /// to the same tab.
    /// </summary>
    public List<UILabel> m_kListTitle = new List<UILabel>();
    public List<GameObject> m_kListBtn = new List<GameObject>();
    public List<UITexture> m_kListBtnBg = new List<UITexture>();
    public List<UILabel> m_kListBtnName = new List<UILabel>();

    ERankType m_eType = ERankType.ERT_Zhanli;
    private int m_iResetTime;

    /// <summary>
    /// Row components cloned from m_kItem on the first RefreshUI and reused after that.
    /// </summary>
    List<UITopRankItem> m_kList = new List<UITopRankItem>();
    /// <summary>
    /// Row count, replaced in Start by the ini key Rank/Max_Item.
    /// </summary>
    int Max_Item_Count = 20;
    /// <summary>
    /// The flags are read when the component is created, so Update reacts only to later changes.
    /// </summary>
    private int m_nDetailFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_RemotePlayerDetailedInfo);
    private int m_nSGuildListFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildList);
    /// <summary>
    /// Player whose details open in the character panel; 0 means none.
    /// </summary>
    private uint m_nRemotePlayerId = 0;

    void Start()
    {
        MessageHelper.AddListener<int>(MessageName.MN_Get_RankData, RefreshRank);
        MessageHelper.AddListener<int>(MessageName.MN_Rank_RefreshArenaData, RefreshRank);
        UIEventListener.Get(m_kBtnClose).onClick = OnClose;

        for (int i = 0; i < m_kListBtn.Count; ++i)
        {
            // Every tab shares OnChangeType, which tells the buttons apart by reference.
            UIEventListener.Get(m_kListBtn[i]).onClick = OnChangeType;
        }

        for (int i = 0; i < m_kListBtnName.Count; ++i)
        {
            // Indexes 0 to 5 map to rank types in the same order as OnChangeType; any further
            // labels keep their text.
            switch (i)
            {
                case 0:
                    m_kListBtnName[i].text = Singleton<SYSRankingSystem>.Instance().GetRankName((int)ERankType.ERT_Zhanli);
                    break;
                case 1:
                    m_kListBtnName[i].text = Singleton<SYSRankingSystem>.Instance().GetRankName((int)ERankType.ERT_Consume);
                    break;
                case 2:
                    m_kListBtnName[i].text = Singleton<SYSRankingSystem>.Instance().GetRankName((int)ERankType.ERT_Plunder);
                    break;
                case 3:
                    m_kListBtnName[i].text = Singleton<SYSRankingSystem>.Instance().GetRankName((int)ERankType.ERT_Arena);
                    break;
                case 4:
                    m_kListBtnName[i].text = Singleton<SYSRankingSystem>.Instance().GetRankName((int)ERankType.ERT_Guild);
                    break;
                case 5:
                    m_kListBtnName[i].text = Singleton<SYSRankingSystem>.Instance().GetRankName((int)ERankType.ERT_WorldZhanli);
                    break;
            }
            // Chinese, Japanese and Korean text gets scale 26, and other languages get 22.
            switch (Singleton<SdkInterface>.Instance().Data.Language)
            {
                case RegionLanguage.SimpleChinese:
                case RegionLanguage.TraditionalChinese:
                case RegionLanguage.Japanese:
                case RegionLanguage.Korean:
                    m_kListBtnName[i].transform.localScale = new Vector3(26, 26, 1);
                    break;
                default:
                    m_kListBtnName[i].transform.localScale = new Vector3(22, 22, 1);
                    break;
            }
        }
        // Selecting the first tab sends the first request.
        OnChangeType(m_kListBtn[0]);

        string strMaxItem;
        // A missing key keeps 20, and a value that is not a number makes int.Parse throw. The
        // count matters only on the first RefreshUI, which builds the rows.
        if (Singleton<UT_IniConfigSystem>.Instance().Get("Rank", "Max_Item", out strMaxItem) == false)
        {
            Max_Item_Count = 20;
        }
        else
        {
            Max_Item_Count = int.Parse(strMaxItem);
        }
    }

	void OnDestroy()
	{
		MessageHelper.RemoveListener<int>(MessageName.MN_Get_RankData, RefreshRank);
		MessageHelper.RemoveListener<int>(MessageName.MN_Rank_RefreshArenaData, RefreshRank);
	}

    void Update()
    {
        int dirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_RemotePlayerDetailedInfo);
        // The flag is stored before the checks, so each change is handled once even when no panel
        // opens.
        if (dirty != m_nDetailFlag)
        {
            m_nDetailFlag = dirty;
            if (Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_CHAR_INFO))
            {
                return;
            }

            if (m_nRemotePlayerId == 0)
            {
                return;
            }

            GameObject obj = Singleton<UIManager>.Instance().ShowCharInfoUI();
            UICharacterInfo info = obj.GetComponent<UICharacterInfo>();
            if (info == null)
            {
                return;
            }

            info.SetData(Singleton<SYSRemotePlayerSystem>.Instance().GetRemotePlayerDetailedInfo(m_nRemotePlayerId), true);
        }

        // Guild results come through this flag rather than a message, and any change redraws the
        // guild ranking.
        dirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildList);
        if(m_nSGuildListFlag != dirty)
        {
            RefreshRank((int)ERankType.ERT_Guild);
            m_nSGuildListFlag = dirty;
        }

        sanguoprotocol.ArenaAesst kArenaAesst = PlayerData.Instance().GetDataObject<sanguoprotocol.ArenaAesst>(DataTypeIndex.DTI_ArenaAesst);

        // Without arena asset data the method returns here, so the cooldown below is not cleared.
        if (kArenaAesst == null)
        {
            return;
        }

        // Once 12 seconds of server time have passed, the cooldown is cleared so the next arena
        // request is sent fresh.
        if (m_nLastReqTime != 0 && Singleton<UT_TimeSystem>.Instance().GetServerTime() - m_nLastReqTime >= m_nCDTime)
        {
            m_nLastReqTime = 0;
        }
    }

    void OnChangeType(GameObject kGo)
    {
        int iCurBtn = 0;
        // Buttons are checked against indexes 0 to 5 in order; if none matches, iCurBtn stays 0
        // and m_eType is unchanged.
        if (kGo == m_kListBtn[0])
        {
            m_eType = ERankType.ERT_Zhanli;
            iCurBtn = 0;
        }
        else if (kGo == m_kListBtn[1])
        {
            m_eType = ERankType.ERT_Consume;
            iCurBtn = 1;
        }
        else if (kGo == m_kListBtn[2])
        {
            m_eType = ERankType.ERT_Plunder;
            iCurBtn = 2;
        }
        else if (kGo == m_kListBtn[3])
        {
            m_eType = ERankType.ERT_Arena;
            iCurBtn = 3;
        }
        else if (kGo == m_kListBtn[4])
        {
            m_eType = ERankType.ERT_Guild;
            iCurBtn = 4;
        }
        else if (kGo == m_kListBtn[5])
        {
            m_eType = ERankType.ERT_WorldZhanli;
            iCurBtn = 5;
        }
        
        // The selected tab gets yellow text and the brighter background, and the others are reset
        // to white.
        for(int i = 0; i < m_kListBtn.Count; ++i)
        {
            if (i == iCurBtn)
            {
                m_kListBtnName[i].color = new Color(0xfe / 255.0f, 0xDC / 255.0f, 0x6F / 255.0f);//fedc6f
                RenderUtility.LoadUITexture(m_kListBtnBg[i], "Common/Button/ButtonYellowBg05_Tex");
            }
            else
            {
                m_kListBtnName[i].color = Color.white;
                RenderUtility.LoadUITexture(m_kListBtnBg[i], "Common/Button/ButtonYellowBg04_Tex");
            }
        }
		OnReqRankData((int)m_eType);
    }

    /// <summary>
    /// Requests data for the given type without changing the tab highlight.
    /// </summary>
    public void SetData(ERankType eType = ERankType.ERT_Zhanli)
    {
        m_eType = eType;
		OnReqRankData((int)m_eType);
    }

    private void OnReqRankData(int nType)
    {
        switch (nType)
        {
            case (int)ERankType.ERT_WorldZhanli:
            case (int)ERankType.ERT_Zhanli:
            case (int)ERankType.ERT_Consume:
            case (int)ERankType.ERT_Plunder:
                Singleton<SYSRankingSystem>.Instance().RequestUpdate(nType);
                m_kGrid.gameObject.SetActive(false);
                m_kStaticDesc.gameObject.SetActive(true);
                m_kStaticDesc.text = ConstString.WaitingForMessage;
                break;
            case (int)ERankType.ERT_Arena:
				// 每过12s才刷新一次排行榜
				if(m_nLastReqTime == 0)
				{
					Singleton<SYSEventSystem>.Instance().SendGameEvent((int)GameEventType.RFETCH_ARENA_RANK);
					m_nLastReqTime = Singleton<UT_TimeSystem>.Instance().GetServerTime();
					m_kGrid.gameObject.SetActive(false);
					m_kStaticDesc.gameObject.SetActive(true);
					m_kStaticDesc.text = ConstString.WaitingForMessage;
				}
				else
				{
					// 否则就使用上一次的排行榜数据
					RefreshRank((int)m_eType);
				}
                break;
            case (int)ERankType.ERT_Guild:
                Singleton<SYSGuild>.Instance().ReqAllGuildList();
                m_kGrid.gameObject.SetActive(false);
                m_kStaticDesc.gameObject.SetActive(true);
                m_kStaticDesc.text = ConstString.WaitingForMessage;
                break;
        }
    }

    private void RefreshRank(int nType)
    {
        // Called by the rank messages, the arena cooldown path and the guild flag; the passed type
        // becomes m_eType.
        m_eType = (ERankType)nType;
        m_kGrid.gameObject.SetActive(true);
        m_kStaticDesc.gameObject.SetActive(false);
        RefreshUI();
    }

    private void RefreshUI()
    {
        // The rows are built once, as clones of the hidden template m_kItem placed under the grid.
        if (m_kList == null || m_kList.Count < 1)
        {
            m_kItem.gameObject.SetActive(false);
            for (int j = 0; j < Max_Item_Count; ++j)
            {
                GameObject obj = NGUITools.AddChild(m_kGrid.gameObject, m_kItem.gameObject);
                UITopRankItem component = obj.GetComponent<UITopRankItem>();
                m_kList.Add(component);
            }
            m_kGrid.repositionNow = true;
        }

        //主题显示
        List<string> kListTitle = Singleton<SYSRankingSystem>.Instance().GetRankTitle((int)m_eType);
        // Shows as many column headers as the type has titles and hides the rest.
        for (int i = 0; i < m_kListTitle.Count; ++i)
        {
            if (i < kListTitle.Count)
            {
                m_kListTitle[i].text = kListTitle[i];
                m_kListTitle[i].gameObject.SetActive(true);
            }
            else
            {
                m_kListTitle[i].gameObject.SetActive(false);
            }
        }

        List<SYSRankingSystem.TopListItem> kListItem = Singleton<SYSRankingSystem>.Instance().GetRankItems(m_eType);
        // A null or empty list shows the empty text, and every row is cleared below.
        if (kListItem == null || kListItem.Count == 0)
        {
            kListItem = new List<SYSRankingSystem.TopListItem>();
            m_kStaticDesc.gameObject.SetActive(true);
            m_kStaticDesc.text = ConstString.EmptyRank;
        }
        else
        {
            m_kStaticDesc.gameObject.SetActive(false);
        }

        // With 20 rows and 7 entries, rows 0-6 get data and rows 7-19 are set empty; entries
        // beyond the row count are not shown.
        for (int i = 0; i < m_kList.Count; ++i)
        {
            if (i < kListItem.Count)
            {
                m_kList[i].SetData(kListItem[i], m_eType);
            }
            else
            {
                m_kList[i].SetEmpty();
            }
        }
        m_kGrid.repositionNow = true;

        int iRank = Singleton<SYSRankingSystem>.Instance().GetRankByID((int)m_eType, (int)PlayerData.Instance().GetPlayerID());
        // A rank of 0 or below means the player is not listed.
        if (iRank <= 0)
        {
            m_kLabNotice01.text = ConstString.OutOfRank;
        }
        else
        {
            m_kLabNotice01.text = (ConstString.ArenaInRank + iRank);
        }


        m_iResetTime = Singleton<SYSRankingSystem>.Instance().GetResetTime((int)m_eType);
        // A reset time of 0 shows the UnReset text; any other value is formatted as a date.
        if (m_iResetTime != 0)
        {
            m_kLabNotice02.text = ConstString.UI_RankingResetTime + GetTime(m_iResetTime);
        }
        else
        {
            m_kLabNotice02.text = ConstString.UnReset;
        }

        // Moves the spring target to y 0 and enables it so the list springs back there.
        m_kSpring.target.y = 0;
        m_kSpring.enabled = true;
    }

    string GetTime(int timestamp)
    {
        return UT_TimeSystem.FormatTime((ulong)timestamp, ConstString.UI_Date_Fmt1);
    }

    public void SetRemoteId(int id)
    {
        m_nRemotePlayerId = (uint)id;
    }

    void OnClose(GameObject kGo)
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Ranking);
    }

	/// <summary>
	/// Server time of the last arena request; 0 means no cooldown is active.
	/// </summary>
	ulong m_nLastReqTime = 0;

	/// <summary>
	/// Cooldown in seconds between arena requests, compared against server time in Update.
	/// </summary>
	ulong m_nCDTime = 12u;
}
