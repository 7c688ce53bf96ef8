/*
 * Runs the team member panel for the player's cup-country move team. The first SetData builds one
 * row per team slot from config and wires buttons and message listeners. Each SetData puts the
 * local player in row 0 and the other members, sorted by bingli from high to low, into the rows
 * after it, then shows the team buff, or a buff-select button for the team creator. Teammate
 * updates, kicks and city-buff replies all call SetData again with the current team. Update counts
 * down to the team's departure time and closes the panel when that time is reached.
 */
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;

public class UICupCountryMemberList : MonoBehaviour {

    /// <summary>
    /// Number of buff choices filled into m_kListBuffItem, looked up as buff ids 1 and 2.
    /// </summary>
    private const int Buff_Count = 2;

    public GameObject m_kBtnClose;
    public GameObject m_kBtnSelectBuff;  //队长的buff选择Btn
    public UILabel m_kLabMemberCount;
    public UILabel m_kLabRestTime;

    public UICupCountryMemberListItem m_kItem;
    public UIGrid m_kGrid;

    public GameObject m_kPanelSelectQiXie;
    public GameObject m_kPanelSelectBuff;
    public GameObject m_kObjSelectBuffCancel;

    public UITexture m_kTexBuffBg;
    public UITexture m_kTexBuffIcon;

    private CCMoveTeam m_kTeamInfo;
    private int m_nMaxMemberCount;

    private List<UICupCountryMemberListItem> m_kMemberList = new List<UICupCountryMemberListItem>();

    /// <summary>
    /// SetData writes indexes 0 to 2 of this list, so it needs at least three entries.
    /// </summary>
    public List<UICupCountrySelectQiXie> m_kQiXieList = new List<UICupCountrySelectQiXie>();

    public List<UICupCountrySelectBuff> m_kListBuffItem =new List<UICupCountrySelectBuff>();

    /// <summary>
    /// Target city of the team. RefreshBuff ignores replies for any other city.
    /// </summary>
    private int m_nCityId = 0;

    /// <summary>
    /// Set after the first city-buff request and never cleared, so each instance sends that request
    /// once.
    /// </summary>
    private bool m_bReqBuffFlag = false;

    /// <summary>
    /// Buff bonus from the latest city-buff reply, passed to every row so each shows it beside
    /// bingli.
    /// </summary>
    private int m_nm_nBuffParam = 0;

    
	// Use this for initialization
	void Awake () {
        // Registered in Awake rather than InitUI, so city-buff replies arrive even before the rows
        // exist.
        MessageHelper.AddListener<List<int>>(MessageName.MN_CC_CityBuff, RefreshBuff);
	}
	
    void Start()
    {

    }
	// Update is called once per frame
	void Update () {
        UpdateTime();

	}

    void InitUI()
    {
        CSVCupCountryConf.Item kConf = CSVCupCountryConf.Instance().GetItem(1);
        if (kConf == null)
        {
            return;
        }

        // Row count comes from the team capacity in config entry 1. With no entry no rows are
        // made, and the next SetData tries again.
        m_nMaxMemberCount = kConf.nTeamCap;

        // The template is hidden before cloning, so rows stay hidden until their own SetData
        // activates them.
        m_kItem.gameObject.SetActive(false);
        for (int i=0; i<m_nMaxMemberCount; ++i)
        {
            GameObject go = NGUITools.AddChild(m_kGrid.gameObject, m_kItem.gameObject);
            if (go == null)
            {
                return;
            }

            UICupCountryMemberListItem item = go.GetComponent<UICupCountryMemberListItem>();
            if (item == null)
            {
                return;
            }

            m_kMemberList.Add(item);
        }

        for (int i = 0; i < Buff_Count; i++)
        {
            CSVCupCountryTeamBuff.Item buff = CSVCupCountryTeamBuff.Instance().GetItem(i+1);
            // Stops without filling any buff items unless at least Buff_Count of them are
            // assigned.
            if (buff == null || m_kListBuffItem.Count < Buff_Count)
            {
                break;
            }
            m_kListBuffItem[i].SetData(buff);
        }

        m_kBtnSelectBuff.SetActive(false);
        m_kPanelSelectBuff.SetActive(false);
        UIEventListener oBtnCloseListener = UIEventListener.Get(m_kBtnClose);
        oBtnCloseListener.onClick += OnClose;

        UIEventListener ButSelectBuffListener = UIEventListener.Get(m_kBtnSelectBuff);
        ButSelectBuffListener.onClick += OnSelectBuff;

        UIEventListener ButSelectBuffCancelListener = UIEventListener.Get(m_kObjSelectBuffCancel);
        ButSelectBuffCancelListener.onClick += OnSelectBuffCancel;

        // These listeners are added here, so they exist only after the first SetData has built the
        // rows.
        MessageHelper.AddListener<sanguoprotocol.CCPlayer>(MessageName.MN_CC_FightTeamUpdate, OnUpdateTeammateInfo);
        MessageHelper.AddListener<int, int>(MessageName.MN_CC_KICKMEMBER, OnUpdateKickMemberTeamInfo);
    }

    public void SetData(CCMoveTeam data, bool bShow = true)
    {

        if (data == null)
        {
            return;
        }

        // An empty row list means the UI was never built, so it is built lazily here.
        if (m_kMemberList == null || m_kMemberList.Count < 1)
        {
            InitUI();
        }


        m_kTeamInfo = data;

        // Shows the count against capacity, e.g. 3 players and capacity 5 give "3/5".
        m_kLabMemberCount.text = m_kTeamInfo.players.Count + "/" + m_nMaxMemberCount;


        m_kBtnSelectBuff.SetActive(false);


        List<CCPlayer> memberList = new List<CCPlayer>();

        int index = 0;
        for (index = 0; index < m_kTeamInfo.players.Count; ++index)
        {
            memberList.Add(m_kTeamInfo.players[index]);
        }

        SortList(memberList);

        for (int i = 0; i < memberList.Count; i++)
        {
            if (memberList[i].playerID == PlayerData.Instance().GetPlayerID())
            {
                // The local player always takes row 0 and is removed from the list, so the later
                // loop fills rows 1 and up with the rest.
                m_kMemberList[0].SetData(memberList[i], m_kTeamInfo.creatorID, m_nm_nBuffParam);
                for (int n = 0; n < 3; n++)
                {
                    m_kQiXieList[n].SetData(n, memberList[i]);
                }
                memberList.RemoveAt(i);
                break;
            }
        }


        // Row i takes sorted member i-1. With capacity 5 and 3 players including self, rows 1 and
        // 2 are filled and rows 3 and 4 are hidden. If the local player is not in the team, row 0
        // is left as it was.
        for (int i=1; i<m_kMemberList.Count; ++i)
        {
            if ((i - 1) >= memberList.Count)
            {
                m_kMemberList[i].gameObject.SetActive(false);
                continue;
            }
            m_kMemberList[i].SetData(memberList[i-1], m_kTeamInfo.creatorID,m_nm_nBuffParam);
        }

        m_kGrid.repositionNow = true;

        // buff
        int nBuffId = m_kTeamInfo.buffID;
        CSVCupCountryTeamBuff.Item kBuff = CSVCupCountryTeamBuff.Instance().GetItem(nBuffId);
        if (kBuff == null)
        {
            m_kTexBuffBg.color = new Color(30.0f / 255.0f, 56.0f / 255.0f, 49.0f / 255.0f, 150.0f / 255.0f);
            m_kTexBuffIcon.gameObject.SetActive(false);
            // With no valid buff id, the background uses a fixed muted color and only the team
            // creator gets the select-buff button.
            m_kBtnSelectBuff.SetActive(m_kTeamInfo.creatorID == PlayerData.Instance().GetPlayerID());
        }
        else
        {
            m_kBtnSelectBuff.SetActive(false);
            // The icon path is built from the id, e.g. buff 2 gives "UI/WorldWar/icon_buff02_tex".
            RenderUtility.LoadUITexture(m_kTexBuffIcon, "UI/WorldWar/icon_buff0" + nBuffId + "_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            m_kTexBuffBg.color = new Color(kBuff.fColorR, kBuff.fColorG, kBuff.fColorB, 150.0f / 255.0f);
            m_kTexBuffIcon.gameObject.SetActive(true);
        }

        // Refresh calls on an open panel stop here. The weapon check and buff request below run
        // only when the panel is not already active.
        if (gameObject.activeSelf)
        {
            return;
        }

        gameObject.SetActive(bShow);

        if (gameObject.activeSelf)
        {
            // 豎旗武器
            CCPlayer player = Singleton<SYSCupCountrySystem>.Instance().findTeammateByPlayerID((int)PlayerData.Instance().GetPlayerID());
            if (player == null)
            {
                return;
            }
            // Values 0 to 2 are the weapons the rows show icons for. Anything above 2 opens the
            // weapon selection panel.
            if(player.equipQixie>2)
            { ShowSelectUI(true); }
           
        }


        m_nCityId = m_kTeamInfo.tarCity;

        if (!m_bReqBuffFlag)
        {
            Singleton<SYSCupCountrySystem>.Instance().OnReqCityBuff(m_nCityId);
            m_bReqBuffFlag = true;
        }

    }

    void UpdateTime()
    {
        if (m_kTeamInfo == null)
        {
            return;
        }

        // Seconds left until departure. When none are left the panel closes, which stops Update
        // until it is shown again.
        long nLeftTime = (long)(m_kTeamInfo.goTime - Singleton<UT_TimeSystem>.Instance().GetServerTime());
        if (nLeftTime <= 0)
        {
            OnClose(null);
            return;
        }

        m_kLabRestTime.text = string.Format(ConstString.UI_CupCountryNotice08, UT_TimeSystem.GetFormatTimeByMin(m_kTeamInfo.goTime - Singleton<UT_TimeSystem>.Instance().GetServerTime()));
    }

    void OnUpdateTeammateInfo(CCPlayer playerInfo)
    {
        if (Singleton<SYSCupCountrySystem>.Instance().findSelfTeam() == null)
            return;
        // Refreshes with the current self team and keeps the panel's present visibility.
        SetData(Singleton<SYSCupCountrySystem>.Instance().findSelfTeam(), gameObject.activeSelf);


    }


    void OnUpdateKickMemberTeamInfo(int nTeamID, int nPlayerID)
    {
        // 刷新军团列表
        if (nPlayerID == PlayerData.Instance().GetPlayerID())
        {
            // If the local player was kicked, a notice naming the creator is shown and the panel
            // closes. Otherwise the list is refreshed only when the kick happened in the local
            // player's own team.
            SYSInfoSystem.Instance().AddUIMessageNotice(string.Format(ConstString.UI_CupCountryNotice06, m_kTeamInfo.creatorName));
            OnClose(null);
            return;
        }

        CCMoveTeam kTeam = Singleton<SYSCupCountrySystem>.Instance().findMoveTeamByTeamID(nTeamID);
        if (kTeam == null)
        {
            return;
        }

        CCMoveTeam kSelfTeam = Singleton<SYSCupCountrySystem>.Instance().findSelfTeam();
        if (kSelfTeam == null)
        {
            return;
        }

        if (kSelfTeam.teamId != nTeamID)
        {
            return;
        }

        SetData(kTeam, gameObject.activeSelf);
    }

    public void ShowSelectUI(bool flag)
    {

        m_kPanelSelectQiXie.SetActive(flag);
    }

    /// <summary>
    /// Sorts in place by bingli from high to low.
    /// </summary>
    void SortList(List<CCPlayer> kList)
    {
        kList.Sort(CompareZhanliFunc);
    }

    int CompareZhanliFunc(CCPlayer m1, CCPlayer m2)
    {
        if (m1 == null && m2 != null)
            return 0;
        if (m1 == null)
            return -1;
        if (m2 == null)
            return 1;

        float v1 = m1.bingli;
        float v2 = m2.bingli;

        // Returns second minus first, so larger bingli sorts first: m1 500 and m2 800 give 300,
        // which places m2 before m1.
        return (int)(v2 - v1);
    }

    void OnClose(GameObject kGo)
    {
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        MessageHelper.RemoveListener<sanguoprotocol.CCPlayer>(MessageName.MN_CC_FightTeamUpdate, OnUpdateTeammateInfo);
        MessageHelper.RemoveListener<int, int>(MessageName.MN_CC_KICKMEMBER, OnUpdateKickMemberTeamInfo);

        MessageHelper.RemoveListener<System.Collections.Generic.List<int>>(MessageName.MN_CC_CityBuff, RefreshBuff);
    }

    void OnSelectBuff(GameObject kGo)
    {
        m_kPanelSelectBuff.SetActive(true);
    }
    public void OnShowSelectBuffPanel(bool bFlag)
    {
        m_kPanelSelectBuff.SetActive(bFlag);
    }
    void OnSelectBuffCancel(GameObject kGo)
    {
        OnShowSelectBuffPanel(false);
    }

    void RefreshBuff(List<int> list)
    {
        // The reply must hold at least three values: index 0 is the city id, compared below, and
        // index 2 is the buff bonus.
        if (list.Count < 3)
        {
            return;
        }
        if (list[0] != m_nCityId)
            return ;
        m_nm_nBuffParam = list[2];
        // Re-reads the team by id so the rows are redrawn with the new bonus.
        SetData(Singleton<SYSCupCountrySystem>.Instance().findMoveTeamByTeamID(m_kTeamInfo.teamId),gameObject.activeSelf);
    }
}
