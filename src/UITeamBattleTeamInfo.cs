/*
 * Shows the members of the player's team room and the actions allowed by the player's role. Each
 * frame, Update polls four dirty flags. A team-info change rebuilds the panel from
 * SYSGuildTeamBattleSystem data, and a leave change shows a notice and closes the panel. A detail
 * change opens the character screen for the member last requested through OnReqDetail, and a
 * friend-list change opens the invite list. SetData records the leader id and the player's role
 * before filling the rows, and each row reads both back through GetMasterID and GetMasterState
 * while filling itself.
 */
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;
/// <summary>
/// One member row. Which buttons it shows depends on the role read from the owning panel.
/// </summary>
public class UITeamBattleTeamInfoItem : MonoBehaviour
{
    public UITeamBattleTeamInfo m_kPanelInfo;
    public GameObject m_kLeaderIcon;
    public UILabel m_kLabName;
    public UILabel m_kLabZhanli;
    public GameObject m_kBtnDeliver;
    public GameObject m_kBtnPick;
    public GameObject m_kBtnCheckInfo;
	
    /// <summary>
    /// A copy of the panel's role, taken in SetData.
    /// </summary>
    EMemberState eState;
    GlobalWarRoomMemberInfo m_kData;
	
    void Start()
    {
        UIEventListener.Get(m_kBtnDeliver).onClick += OnOpreation;
        UIEventListener.Get(m_kBtnPick).onClick += OnOpreation;
        UIEventListener.Get(m_kBtnCheckInfo).onClick += OnOpreation;
    }
	
    public void SetData(GlobalWarRoomMemberInfo data)
    {
        if(null == data)
        {
            return;
        }
        m_kData = data;
        // Only the leader's row shows the crown icon. The leader id is valid here because the
        // panel sets it before filling its rows.
        m_kLeaderIcon.SetActive(m_kPanelInfo.GetMasterID() == data.player_id);
		
        eState = m_kPanelInfo.GetMasterState();
        // A normal member sees only the info button on every row. The leader also gets deliver and
        // pick buttons on other members' rows, but only the info button on their own row. Any
        // other state leaves the buttons as they were.
        switch(eState)
        {
            case EMemberState.EMS_Normal:
                m_kBtnDeliver.SetActive(false);
                m_kBtnPick.SetActive(false);
                m_kBtnCheckInfo.SetActive(true);
                break;
            case EMemberState.EMS_Master:
                if(data.player_id == PlayerData.Instance().GetPlayerID())
                {
                    m_kBtnDeliver.SetActive(false);
                    m_kBtnPick.SetActive(false);
                    m_kBtnCheckInfo.SetActive(true);
                }
                else
                {
                    m_kBtnDeliver.SetActive(true);
                    m_kBtnPick.SetActive(true);
                    m_kBtnCheckInfo.SetActive(true);
                }
                break;
        }
		
        // The player's own row is coloured with the NGUI colour tag [fedc6f], and every other row
        // is white.
        if(data.player_id == PlayerData.Instance().GetPlayerID())
        {
            m_kLabName.text = "[fedc6f]" + data.name;
            m_kLabZhanli.text = "[fedc6f]" + data.fighting;
        }
        else
        {
            m_kLabName.text = "[FFFFFF]" + data.name;
            m_kLabZhanli.text = "[FFFFFF]" + data.fighting;
        }
		
        gameObject.SetActive(true);
    }
	
    /// <summary>
    /// One handler serves three buttons, told apart by the sender. Deliver and pick first open a
    /// confirm box naming the member, and only confirming sends the request. Check-info opens the
    /// local character screen directly for the player's own row. For anyone else it asks the panel
    /// to fetch details, and the panel's Update opens the screen when the reply's flag changes.
    /// </summary>
    void OnOpreation(GameObject kGo)
    {
        if(kGo == m_kBtnDeliver)
        {
            if(null == m_kData)
            {
                return;
            }
            //tip, deliver
            GameObject kAsk = Singleton<UIManager>.Instance().ShowConfirmAskUI(string.Format(ConstString.UI_TeamBattle_Notice11, m_kData.name));
            kAsk.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnDeliverConfirm;
            kAsk.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
        }
        else if(kGo == m_kBtnPick)
        {
            if (null == m_kData)
            {
                return;
            }
            GameObject kAsk = Singleton<UIManager>.Instance().ShowConfirmAskUI(string.Format(ConstString.UI_TeamBattle_Notice10, m_kData.name));
            kAsk.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnPickConfirm;
            kAsk.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
        }
        else if(kGo == m_kBtnCheckInfo)
        {
            if(null == m_kData)
            {
                return;
            }
            int nId = (int)m_kData.player_id;
            if(nId == PlayerData.Instance().GetPlayerID())
            {
                GameObject kInfo = Singleton<UIManager>.Instance().ShowCharInfoUI();
                UICharacterInfo kInfoUI = kInfo.GetComponent<UICharacterInfo>();
                if(null == kInfoUI)
                {
                    return;
                }
                kInfoUI.SetData();
            }
            else
            {
                OnReqPlayerDetailedInfo((uint)nId);
            }
        }
    }
	
    public void OnReqPlayerDetailedInfo(uint nId)
    {
        m_kPanelInfo.OnReqDetail(nId);
    }
	
    /// <summary>
    /// Acts on the member stored by the last SetData on this row.
    /// </summary>
    void OnDeliverConfirm()
    {
        Singleton<SYSGuildTeamBattleSystem>.Instance().OnReqDeliverMaster((int)m_kData.player_id);
    }
	
    void OnPickConfirm()
    {
        Singleton<SYSGuildTeamBattleSystem>.Instance().OnReqPickMember((int)m_kData.player_id);
    }
	
    void OnCloseAskUI()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }
}

public class UITeamBattleTeamInfo : MonoBehaviour {

    public UITeamBattle m_kBasePanel;

    public UILabel m_kLabTitle;
    public GameObject m_kBtnHelp;
    public GameObject m_kBtnReturn;
    public GameObject m_kBtnChat;
    public UILabel	m_kLabTeamCount;
    public GameObject m_kBtnJoin;
    public GameObject m_kBtnInvite;
    public GameObject m_kBtnQuit;
    public UIGrid m_kGrid;
    public UITeamBattleTeamInfoItem m_kItem;

	/// <summary>
	/// The room leader id from the last SetData, read by the rows.
	/// </summary>
	uint m_nTeamLeaderId;
    EMemberState eState;
    /// <summary>
    /// The player whose details were last requested. Zero means none, and Update then ignores
    /// detail-flag changes.
    /// </summary>
    uint m_nPlayerId;

    List<UITeamBattleTeamInfoItem> m_kItemList = new List<UITeamBattleTeamInfoItem>();


	/// <summary>
	/// These initializers record each flag when the panel is created, so Update reacts only to
	/// later changes.
	/// </summary>
	int m_nTeamInfoFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_TeamInfo);
	int m_nLeaveFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_LeaveTeam);
	int m_nDetailFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_RemotePlayerDetailedInfo);
	int m_nFriendFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildTeamBattleInviteFriend);

    void Update()
    {
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_TeamInfo);
        if(nFlag != m_nTeamInfoFlag)
        {
            SCNotifyGlobalRoomInfo kData = Singleton<SYSGuildTeamBattleSystem>.Instance().GetTeamInfo();
            if (null != kData)
            {
                SetData(kData);
            }
            m_nTeamInfoFlag = nFlag;
        }
		
        int nLeaveFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_LeaveTeam);
        if(nLeaveFlag != m_nLeaveFlag)
        {
            m_nLeaveFlag = nLeaveFlag;
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_TeamBattle_Notice04);
            OnReturn(null);
        }
        
        int nDetailFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_RemotePlayerDetailedInfo);
        if(nDetailFlag != m_nDetailFlag)
        {
            m_nDetailFlag = nDetailFlag;
            // The flag is consumed even when nothing is shown, so a reply that arrives while the
            // character screen is open is dropped. Returning here also skips the friend-flag check
            // for this frame; that check still fires on the next frame because its stored flag is
            // unchanged.
            if(Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_CHAR_INFO) || m_nPlayerId == 0)
            {
                return;
            }
            GameObject kInfo = Singleton<UIManager>.Instance().ShowCharInfoUI();
            UICharacterInfo kInfoUI = kInfo.GetComponent<UICharacterInfo>();
            if(null == kInfoUI)
            {
                return;
            }
            kInfoUI.SetData(Singleton<SYSRemotePlayerSystem>.Instance().GetRemotePlayerDetailedInfo(m_nPlayerId), false);
        }
		
        int nFriendFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildTeamBattleInviteFriend);
        if(nFriendFlag != m_nFriendFlag)
        {
            m_nFriendFlag = nFriendFlag;
            ShowFriendList();
        }
    }
    void Start()
    {
        UIEventListener.Get(m_kBtnReturn).onClick += OnReturn;
        UIEventListener.Get(m_kBtnQuit).onClick += OnLeaveTeam;
        UIEventListener.Get(m_kBtnInvite).onClick += OnInvite;
        UIEventListener.Get(m_kBtnJoin).onClick += OnTeamApply;
        UIEventListener.Get(m_kBtnChat).onClick += OnChat;
        UIEventListener.Get(m_kBtnHelp).onClick += OnHelp;
    }

    /// <summary>
    /// Row objects are created on demand and never destroyed. Rows beyond the current member count
    /// are just hidden by HideAllItem.
    /// </summary>
    public void SetData(SCNotifyGlobalRoomInfo data)
    {
        if(null == data)
        {
            return;
        }
        int nCount = data.player_list.member_list.Count;
        CSVGlobalWar.Item item = CSVGlobalWar.Instance().GetItem(1);
        if(null == item)
        {
            return;
        }
        int nMaxCount = item.nPlayerCountPerRoom;
        m_kLabTeamCount.text = string.Format(ConstString.UI_TeamBattle_MemberCount, nCount, nMaxCount);
        // For example, with 2 existing rows and 4 members, 2 more are cloned from the hidden
        // template.
        if (m_kItemList.Count < nCount)
        {
            m_kItem.gameObject.SetActive(false);
            int nAddCount = nCount - m_kItemList.Count;
            for (int i = 0; i < nAddCount; ++i)
            {
                GameObject kItemObj = NGUITools.AddChild(m_kGrid.gameObject, m_kItem.gameObject);
                UITeamBattleTeamInfoItem kItem = kItemObj.GetComponent<UITeamBattleTeamInfoItem>();
                if (null == kItem)
                {
                    return;
                }
                m_kItemList.Add(kItem);
            }
        }

        m_kLabTitle.text = string.Format(ConstString.UI_TeamBattle_Notice12, data.room_id);
        m_nTeamLeaderId = data.master_id;
        uint nPlayerId = PlayerData.Instance().GetPlayerID();
        // The leader gets the apply and invite buttons. Every member gets the quit button.
        eState = (nPlayerId == m_nTeamLeaderId) ? EMemberState.EMS_Master : EMemberState.EMS_Normal;
        if(eState == EMemberState.EMS_Normal)
        {
            m_kBtnJoin.gameObject.SetActive(false);
            m_kBtnInvite.gameObject.SetActive(false);
            m_kBtnQuit.gameObject.SetActive(true);
        }
        else
        {
            m_kBtnJoin.gameObject.SetActive(true);
            m_kBtnInvite.gameObject.SetActive(true);
            m_kBtnQuit.gameObject.SetActive(true);
        }

        HideAllItem();
        // Sorting happens in place, so it also reorders the list inside the received message.
        SortList(data.player_list.member_list);
        for (int i = 0; i < data.player_list.member_list.Count; ++i)
        {
            if(i >= m_kItemList.Count)
            {
                break;
            }
            m_kItemList[i].SetData(data.player_list.member_list[i]);
        }
        m_kGrid.repositionNow = true;

        gameObject.SetActive(true);
    }

    void SortList(List<GlobalWarRoomMemberInfo> kList)
    {
        kList.Sort(CompareZhanliFunc);
    }

    //comparison
    int CompareZhanliFunc(GlobalWarRoomMemberInfo m1, GlobalWarRoomMemberInfo m2)
    {
        // Null handling: null against non-null returns 0, two nulls return -1, and non-null
        // against null returns 1.
        if(null == m1 && null != m2)
        {
            return 0;
        }
        if (null == m1)
        {
            return -1;
        }
        if (null == m2)
        {
            return 1;
        }

        // The title is weighted by ten million so it outranks fighting power. For example, title 2
        // with 500 fighting gives 20000500, which ranks above title 1 with 9000000 fighting, which
        // gives 19000000.
        float v1 = m1.title * 10000000 + m1.fighting;
        float v2 = m2.title * 10000000 + m2.fighting;

        // Subtracting the first key from the second puts larger keys first, giving a descending
        // order.
        return (int)(v2 - v1);
    }

    void HideAllItem()
    {
        for (int i = 0; i < m_kItemList.Count; ++i)
        {
            m_kItemList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Stores the id so Update knows whose details to show once the reply's flag changes, then
    /// sends the request and starts the message-wait call.
    /// </summary>
    public void OnReqDetail(uint nId)
    {
        m_nPlayerId = nId;
        Singleton<SYSRemotePlayerSystem>.Instance().ReqRemotePlayerDetailedInfo(nId);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(58, 0.1f, 3.0f);
    }

    public uint GetMasterID()
    {
        return m_nTeamLeaderId;
    }

    public EMemberState GetMasterState()
    {
        return eState;
    }

    /// <summary>
    /// Closes the team battle UI and the base panel. The leave-flag branch of Update also calls
    /// this, passing null.
    /// </summary>
    void OnReturn(GameObject kGo)
    {
        Singleton<UIManager>.Instance().CloseTeamBattleUI();
        m_kBasePanel.OnClose(null);
    }
    void OnLeaveTeam(GameObject kGo)
    {
        GameObject kAsk = Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_TeamBattle_Notice03);
        kAsk.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnLeaveTeamConfirm;
        kAsk.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
    }

    void OnLeaveTeamConfirm()
    {
        //Send to server
        Singleton<SYSGuildTeamBattleSystem>.Instance().OnReqLeaveTeam();
    }

    void OnCloseAskUI()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }

    /// <summary>
    /// Only requests the friend list. The friend-list flag change then makes Update call
    /// ShowFriendList.
    /// </summary>
    void OnInvite(GameObject kGo)
    {
        Singleton<SYSGuildTeamBattleSystem>.Instance().OnReqFriendList();
    }

    /// <summary>
    /// An empty or missing list only shows a notice. Otherwise the friend list opens under this
    /// panel.
    /// </summary>
    void ShowFriendList()
    {
        SCGlobalWarCanInvitedFriendList kList = Singleton<SYSGuildTeamBattleSystem>.Instance().GetFriendList();
        if(null == kList || null == kList.friend_list || kList.friend_list.Count < 1)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.NoOnlineFriend);
            return;
        }
        GameObject kListObj = Singleton<UIManager>.Instance().ShowFriendList();
        if(null == kListObj)
        {
            return;
        }
        // Setting transform.parent keeps the world transform, which changes the local scale, so
        // the scale is reset to 1 afterwards.
        kListObj.transform.parent = gameObject.transform;
        kListObj.transform.localScale = new Vector3(1, 1, 1);
        UIFriendList kFriendList = kListObj.GetComponent<UIFriendList>();
        if(null == kFriendList)
        {
            return;
        }
        kFriendList.SetData(kList.friend_list);
    }

    /// <summary>
    /// Sends the chosen friend ids as an invite request.
    /// </summary>
    public void InviteFriend(List<int> list)
    {
        Singleton<SYSGuildTeamBattleSystem>.Instance().OnReqInviteMember(list);
    }
    /// <summary>
    /// Opens a confirm box. Only confirming sends the apply request through OnApplyConfirm.
    /// </summary>
    void OnTeamApply(GameObject kGo)
    {
        //tip
        GameObject kAsk = Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_TeamBattle_Notice02);
        kAsk.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnApplyConfirm;
        kAsk.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
    }

    void OnApplyConfirm()
    {
        Singleton<SYSGuildTeamBattleSystem>.Instance().OnReqApply();
    }

    void OnChat(GameObject kGo)
    {
        // Opens chat shifted by -5 on z and selects the team channel when the chat component is
        // present.
        GameObject kChatObj = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_CHAT, false, -1, -1);
        kChatObj.transform.localPosition += new Vector3(0f, 0f, -5);
        UIChat kChat = kChatObj.GetComponent<UIChat>();
        if(null != kChat)
        {
            kChat.SetDefaultChannel(EChatMsgType.CMT_Team, 0);
        }
    }
    void OnHelp(GameObject kGo)
    {
        GameObject kObj = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 58, -1);
        if (null == kObj)
        {
            return;
        }
        kObj.transform.localPosition += new Vector3(0f, 0f, -5f);
    }
}
