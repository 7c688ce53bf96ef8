/*
 * Drives a two-panel social screen. One panel shows promotion text built from the player's time
 * zone, server, name and invite ID, and can share it through the SDK. The other panel shows a
 * daily Facebook friend-invite activity with two configured rewards. InitUI fills the labels,
 * wires the buttons and subscribes RefreshUI to the invite message, then sets bInit, which gates
 * the per-frame SDK poll in Update. RefreshUI derives one of three states from the activity player
 * data, and OnDoInvite picks its action from that state: invite through the SDK, or send a claim
 * request.
 */
using sanguoprotocol;
using UnityEngine;


public class UIUSAFacebook : MonoBehaviour
{
    public GameObject m_kBtnTuiGuang;
    public GameObject m_kBtnInvite;
    public GameObject m_kBtnMainURL;
    public GameObject m_kBtnBaseClose;

    public GameObject m_kPanelTuiGuang;
    public UILabel    m_kLabTuiGuangDesc;
    public UILabel    m_kLabTuiGuangTitle;
    public GameObject m_kBtnTuiGuangReward;
    public GameObject m_kBtnTuiGuangShare;
    public GameObject m_kBtnTuiGuangClose;

    public GameObject m_kPanelInvite;
    public GameObject m_kBtnInviteClose;
    public System.Collections.Generic.List<UITexture> m_kListTexReward;
    public System.Collections.Generic.List<UILabel>   m_kListLabCount;
    public System.Collections.Generic.List<UILabel>   m_kListLabName;
    public UILabel    m_kLabCount;
    public UILabel    m_kLabGet;
    public GameObject m_kBtnDoInvite;
    public UITexture  m_kTexInvite;

    private CSVActivity.Item m_kActivityItem = null;
    private ActivityPlayerData m_kPlayerData = null;
    private int m_nActivityID = 0;
    /// <summary>
    /// Set only at the very end of InitUI; until then Update does not poll the SDK.
    /// </summary>
    private bool bInit = false;

    /// <summary>
    /// Stages of today's invite: nothing counted yet, at least one invite counted today but not
    /// claimed, and reward claimed today. RefreshUI is the only code that assigns them.
    /// </summary>
    enum EInviteState
    {
        EIS_None = 0 ,
        EIS_HasInvited = 1,
        EIS_HasReward = 2,
    }
    private EInviteState m_eState = EInviteState.EIS_None;

    void Start()
    {
        InitUI();
    }

    void Update()
    {
        // While the state is still EIS_None, every frame in which the SDK reports a friend invite
        // sends a query (type 0), so the query repeats each frame until RefreshUI moves the state
        // on.
        if (bInit && m_eState == EInviteState.EIS_None)
        {
            if (true == Singleton<SdkInterface>.Instance().CallSdkMethodReturnBool(SdkExtensionMethod.SNSIsFacebookFriendInitved))
            {
                SendRewardReq(0);
            }
        }
    }

    #region InviteNum

    /// <summary>
    /// Returns today's invite count. iParam[0] holds the count and iParam[1] a timestamp, and the
    /// count reads as 0 unless that timestamp is on the current day, so yesterday's invites do not
    /// count. Also refreshes the cached m_kPlayerData.
    /// </summary>
    int GetInvitePlayerCount()
    {
        m_kPlayerData = Singleton<SYSActivitySystem>.Instance().GetPlayerDataById(m_nActivityID);

        if (null == m_kPlayerData)
            return 0;

        if (false == Singleton<UT_TimeSystem>.Instance().IsSameDay((ulong)m_kPlayerData.iParam[1]))
            return 0;
        return m_kPlayerData.iParam[0];
    }

    /// <summary>
    /// True only when the timestamp in iParam[2] is on the current day, so a claim from an earlier
    /// day reads as not rewarded. Returns false when the activity has no player data.
    /// </summary>
    bool IsRewarded()
    {
        m_kPlayerData = Singleton<SYSActivitySystem>.Instance().GetPlayerDataById(m_nActivityID);

        if (null == m_kPlayerData)
            return false;
        return Singleton<UT_TimeSystem>.Instance().IsSameDay((ulong)m_kPlayerData.iParam[2]);
    }

    void RefreshUI()
    {
        m_kPlayerData = Singleton<SYSActivitySystem>.Instance().GetPlayerDataById(m_nActivityID);
        // States are tested in order: no invite today gives EIS_None, invited but unclaimed gives
        // EIS_HasInvited, and anything else gives EIS_HasReward. The two numbers passed to
        // UI_USA_Notice04 step from 0,0 to 0,1 to 1,1 along the same path.
        if (GetInvitePlayerCount() < 1)
        {
            m_eState = EInviteState.EIS_None;
            m_kLabCount.text = string.Format(ConstString.UI_USA_Notice04, 0, 0);
        }
        else if (false == IsRewarded())
        {
            m_eState = EInviteState.EIS_HasInvited;
            m_kLabCount.text = string.Format(ConstString.UI_USA_Notice04, 0, 1);
        }
        else
        {
            m_eState = EInviteState.EIS_HasReward;
            m_kLabCount.text = string.Format(ConstString.UI_USA_Notice04, 1, 1);
        }

        // Only the claimed state swaps the button texture; the other two states keep the same
        // texture and differ only in label text.
        switch (m_eState)
        {
            case EInviteState.EIS_None:
                m_kLabGet.text = ConstString.UI_USA_Notice05;
                RenderUtility.LoadUITexture(m_kTexInvite, "Common/Button/Button02_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            break;
            case EInviteState.EIS_HasInvited:
                m_kLabGet.text = ConstString.UI_USA_Notice06;
                RenderUtility.LoadUITexture(m_kTexInvite, "Common/Button/Button02_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            break;
            case EInviteState.EIS_HasReward:
                m_kLabGet.text = ConstString.UI_USA_Notice07;
                RenderUtility.LoadUITexture(m_kTexInvite, "Common/Button/Button04_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            break;
        }
    }
    #endregion

    void InitUI()
    {
        // The configured time zone integer is cast to ETimeZone to look up the display name used
        // in the promotion text.
        int nTimeZone = Singleton<ConfigSystem>.Instance().GetInt(ConfigSystem.ConfigType.TimeZone);
        string sTimeZoneName = SYSInfoSystem.Instance().GetTimeZoneName((ETimeZone)nTimeZone);

        string sServerName = SYSServerSystem.Instance().GetServerNameByID(PlayerData.Instance().GetServerID());
        
        string sPlayerName = PlayerData.Instance().GetPlayerName();
        
        string sInviteID = SYSInfoSystem.Instance().GetInviteIDOnly();

        m_kLabTuiGuangDesc.text = string.Format(ConstString.UI_USA_Notice01, sTimeZoneName, sServerName, sPlayerName, sInviteID);

        #region InviteNum
        m_nActivityID = Singleton<SYSActivitySystem>.Instance().GetActivityIDByType(EActivityType.EAT_FacebookInviteFriend);
        m_kActivityItem = CSVActivity.Instance().GetItem(m_nActivityID);
        // A missing activity row only shows a notice; the reward slots stay unfilled, but
        // RefreshUI and the button wiring below still run.
        if (null == m_kActivityItem)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_USA_Notice09);
        }
        else
        {
            // Slot 0 takes its reward type from nParam1 and its amount from nParam2; slot 1 takes
            // them from nParam3 and nParam4.
            int nReward1 = m_kActivityItem.nParam1;
            int nReward2 = m_kActivityItem.nParam3;

            int nCount1  = m_kActivityItem.nParam2;
            int nCount2  = m_kActivityItem.nParam4;

            // Both reward slots are indexed directly below. If any list has fewer than two
            // entries, InitUI ends here and skips RefreshUI, every button handler and the message
            // listener, so bInit stays false.
            if (m_kListTexReward.Count < 2 || m_kListLabCount.Count < 2 || m_kListLabName.Count < 2)
            {
                return;
            }

            RenderUtility.LoadUITexture(m_kListTexReward[0] , SYSInfoSystem.Instance().GetResourceTextureName((ERewardType)nReward1, 0), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            RenderUtility.LoadUITexture(m_kListTexReward[1] , SYSInfoSystem.Instance().GetResourceTextureName((ERewardType)nReward2, 0), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);

            m_kListLabCount[0].text = nCount1.ToString();
            m_kListLabCount[1].text = nCount2.ToString();

            m_kListLabName[0].text = SYSInfoSystem.Instance().GetResourceName((ERewardType)nReward1);
            m_kListLabName[1].text = SYSInfoSystem.Instance().GetResourceName((ERewardType)nReward2);
        }

        RefreshUI();
        #endregion

        // The three top buttons share OnBaseBtn and the three close buttons share OnClose; each
        // handler tells its buttons apart by comparing the clicked GameObject.
        UIEventListener.Get(m_kBtnTuiGuang).onClick += new UIEventListener.VoidDelegate(OnBaseBtn);
        UIEventListener.Get(m_kBtnInvite).onClick += new UIEventListener.VoidDelegate(OnBaseBtn);
        UIEventListener.Get(m_kBtnMainURL).onClick += new UIEventListener.VoidDelegate(OnBaseBtn);
        UIEventListener.Get(m_kBtnBaseClose).onClick += new UIEventListener.VoidDelegate(OnClose);

        UIEventListener.Get(m_kBtnTuiGuangClose).onClick += new UIEventListener.VoidDelegate(OnClose);
        UIEventListener.Get(m_kBtnTuiGuangReward).onClick += new UIEventListener.VoidDelegate(ShowInviteReward);
        UIEventListener.Get(m_kBtnTuiGuangShare).onClick += new UIEventListener.VoidDelegate(OnDoShare);
        
        UIEventListener.Get(m_kBtnInviteClose).onClick += new UIEventListener.VoidDelegate(OnClose);
        UIEventListener.Get(m_kBtnDoInvite).onClick += new UIEventListener.VoidDelegate(OnDoInvite);

        // Each MN_CAH_FacebookInivte broadcast reruns RefreshUI, so the count, label, texture and
        // state follow the latest activity data.
        MessageHelper.AddListener(MessageName.MN_CAH_FacebookInivte, new MessageHandler(RefreshUI));

        bInit = true;
    }

    void OnDestroy()
    {
        // A new delegate to the same method on the same instance compares equal, so this removes
        // the handler added in InitUI.
        MessageHelper.RemoveListener(MessageName.MN_CAH_FacebookInivte, new MessageHandler(RefreshUI));
    }

    void OnBaseBtn(GameObject kGo)
    {
        if (kGo == m_kBtnTuiGuang)
        {
            // The two sub-panels are mutually exclusive: opening one hides the other.
            m_kPanelTuiGuang.SetActive(true);
            m_kPanelInvite.SetActive(false);
        }
        else if (kGo == m_kBtnInvite)
        {
            m_kPanelTuiGuang.SetActive(false);
            m_kPanelInvite.SetActive(true);
        }
        else if (kGo == m_kBtnMainURL)
        {
            Application.OpenURL(GetURL(1));
        }
    }

    void OnClose(GameObject kGo)
    {
        if (kGo == m_kBtnBaseClose)
        {
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_USA_facebook);
        }
        else if (kGo == m_kBtnTuiGuangClose)
        {
            m_kPanelTuiGuang.SetActive(false);
        }
        else if (kGo == m_kBtnInviteClose)
        {
            m_kPanelInvite.SetActive(false);
        }
    }

    void ShowInviteReward(GameObject kGo)
    {
        // The activity window is placed at this screen's local position shifted by -2 on z. It
        // opens on the EAT_FriendInvite activity, a different activity type from the one this
        // screen tracks.
        GameObject kObj = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_ACTIVITY_BASE, -1, -1);
        if (null == kObj)
            return;
        kObj.transform.localPosition = gameObject.transform.localPosition + new Vector3(0f, 0f, -2f);

        UIActivity kUIActivity = kObj.GetComponent<UIActivity>();
        if (null == kUIActivity)
            return;

        int nActivityID = Singleton<SYSActivitySystem>.Instance().GetActivityIDByType(EActivityType.EAT_FriendInvite);
        kUIActivity.SetDefaultActivity(nActivityID);
    }

    void OnDoShare(GameObject kGo)
    {
        // The share sends the current title, the description text built in InitUI, and config URLs
        // 1 and 2. The promotion panel closes right after the SDK call.
        string sName = m_kLabTuiGuangTitle.text;
        string sDesc = m_kLabTuiGuangDesc.text;
        Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.FacebookShareLink, sName, sDesc, GetURL(1), GetURL(2));
        m_kPanelTuiGuang.SetActive(false);
    }

    void OnDoInvite(GameObject kGo)
    {
        // EIS_None opens the SDK invite dialog with config URLs 2 and 3. EIS_HasInvited sends a
        // claim request (type 1). EIS_HasReward does nothing.
        switch (m_eState)
        {
            case EInviteState.EIS_None:
                Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.FacebookAppInviteFriends, GetURL(2), GetURL(3));
                break;
            case EInviteState.EIS_HasInvited:
                SendRewardReq(1);
            break;
            case EInviteState.EIS_HasReward:
            break;
        }
    }

    void SendRewardReq(int nMsgType)
    {
        // Packs the request as intparam [activity ID, request type] and sends it as
        // CS_ACTIVITY_EVENT.
        GameEvent kNetMsg = new GameEvent();
        kNetMsg.intparam = new System.Collections.Generic.List<int>();
        kNetMsg.intparam.Add(m_nActivityID);  // ID
        kNetMsg.intparam.Add(nMsgType);  // 0 查询，1 请求领取
        Game.Instance().GetNetMsgSender().Send(kNetMsg, ProtocolType.CS_ACTIVITY_EVENT);
    }

    /// <summary>
    /// Reads key "URL0" plus the index from section CAHFacebook, so index 1 reads URL01. A missing
    /// key falls back to one fixed address, whatever the index.
    /// </summary>
    string GetURL(int nIndex)
    {
        string sValue;
        if (! Singleton<UT_IniConfigSystem>.Instance().Get("CAHFacebook", "URL0" + nIndex, out sValue))
        {
            sValue ="http://cdn.example/game/us/pic.jpg";
        }
        return sValue;
    }
}
