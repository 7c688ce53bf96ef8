/*
 * Keeps a two-tab friend and invite screen in step with the SYSFriendSystem_Line singleton by
 * polling its dirty counters on every frame. Start and Update run the same four refreshes, and
 * each one compares a cached counter with the system's current value, doing work only when they
 * differ. The two Info refreshes rewrite the count labels, while RefreshFriend and RefreshInvite
 * rebuild the whole item list of their drag panel. A tab click switches which panel is visible,
 * and the close button closes UI_Line through UIManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILineFriend : MonoBehaviour {

	public UT_UIDragPanel m_kUIDragInvite;
	public UT_UIDragPanel m_kUIDragFriend;
	public CP_ButtonControl	m_kBtnInvite;
	public CP_ButtonControl m_kBtnFriend;
	public GameObject m_kPanelInvite;
	public GameObject m_kPanelFriend;
    public UILabel m_kInviteCount;
    public UILabel m_kFriendCount;
    public UILabel m_kReceiveCount;
    public GameObject m_kClose;

    /// <summary>
    /// Cached counters start at -1, so the first refresh rebuilds unless the system also reports
    /// -1.
    /// </summary>
    private int m_nFriendDirty = -1;
    private int m_nInviteDirty = -1;

    /// <summary>
    /// The list counters are kept apart from the info counters, so count labels can change without
    /// rebuilding a list, and the reverse.
    /// </summary>
    private int m_nFriendInitDirty = -1;
    private int m_nInviteInitDirty = -1;
	// Use this for initialization
	void Start () {
        RefreshFriendInfo();
        RefreshInviteInfo();
        RefreshFriend();
        RefreshInvite();
        // The Friend tab is the one shown on open.
        m_kPanelInvite.SetActive(false);
        m_kPanelFriend.SetActive(true);
        // Both tab buttons share OnTabClick, which tells them apart by the sender object.
        UIEventListener.Get(m_kBtnInvite.gameObject).onClick += OnTabClick;
        UIEventListener.Get(m_kBtnFriend.gameObject).onClick += OnTabClick;
        UIEventListener.Get(m_kClose).onClick += OnClose;
	}
	
	// Update is called once per frame
	void Update () {
		RefreshFriendInfo();
		RefreshInviteInfo();
		RefreshFriend();
        RefreshInvite();
	}

    void RefreshFriendInfo()
    {
        // The test is inequality, not greater-than, so any change to the counter triggers a
        // refresh, including a reset to a lower value.
        if (m_nFriendDirty != Singleton<SYSFriendSystem_Line>.Instance().GetFriendInfoDirty())
        {
            m_nFriendDirty = Singleton<SYSFriendSystem_Line>.Instance().GetFriendInfoDirty();
            var _friend = Singleton<SYSFriendSystem_Line>.Instance().GetFriend();
            m_kFriendCount.text = ConstString.FriendCountWithoutParam
                + ConstString.Colon + _friend.friends.Count.ToString();
            // DayReceiveCount is formatted with two arguments: the number received today and the
            // daily total.
            m_kReceiveCount.text = string.Format(ConstString.DayReceiveCount, _friend.day_received_num, _friend.day_total_receive_num.ToString());
        }        
    }

    void RefreshInviteInfo()
    {
        if (m_nInviteDirty != Singleton<SYSFriendSystem_Line>.Instance().GetInviteInfoDirty())
        {
            m_nInviteDirty = Singleton<SYSFriendSystem_Line>.Instance().GetInviteInfoDirty();
            var invite = Singleton<SYSFriendSystem_Line>.Instance().GetInvite();
            m_kInviteCount.text = ConstString.InviteFriendCountWithoutParam
                + ConstString.Colon + invite.friends.Count.ToString();
        }
    }

    void RefreshFriend()
    {
        if (m_nFriendInitDirty == Singleton<SYSFriendSystem_Line>.Instance().GetFriendInitDirty())
            return;

        m_nFriendInitDirty = Singleton<SYSFriendSystem_Line>.Instance().GetFriendInitDirty();

        var _friend = Singleton<SYSFriendSystem_Line>.Instance().GetFriend();
        // Items are boxed into a List<object> because that is the type SetData is given here.
        List<object> kList = new List<object>();
        foreach (var item in _friend.friends.Values)
        {
            // Friend rows reuse UIKakaoRankingItem.UIData. The fields that have no source get
            // fixed values (nzhanli 0, sameserver true, reqcd 0), and the send and receive
            // cooldowns go into sendcd and times.
            var firendData = new UIKakaoRankingItem.UIData();
            firendData.account = item.line_id;
            firendData.name = item.line_name;
            firendData.headurl = item.line_profile_url;
            firendData.nzhanli = 0;
            firendData.sameserver = true;
            firendData.reqcd = 0;
            firendData.sendcd = item.send_cooldown;
            firendData.times = item.receive_cooldown;
            kList.Add(firendData);
        }
        // The whole list is replaced on each counter change, in the order that Values yields the
        // entries.
        m_kUIDragFriend.SetData(kList);
    }
    void RefreshInvite()
    {
        if (m_nInviteInitDirty == Singleton<SYSFriendSystem_Line>.Instance().GetInviteInitDirty())
            return;

        m_nInviteInitDirty = Singleton<SYSFriendSystem_Line>.Instance().GetInviteInitDirty();

        var invite = Singleton<SYSFriendSystem_Line>.Instance().GetInvite();
        List<object> kList = new List<object>();

        foreach (var item in invite.friends.Values)
        {
            // Invite rows use UIKakaoFriendFiller.UIData, with invite_cooldown as their cooldown.
            var inviteData = new UIKakaoFriendFiller.UIData();
            inviteData.account = item.line_id;
            inviteData.name = item.line_name;
            inviteData.headUrl = item.line_profile_url;
            inviteData.cdTime = item.invite_cooldown;
            kList.Add(inviteData);
        }
        m_kUIDragInvite.SetData(kList);
    }

    void OnClose(GameObject go)
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Line);
    }
	//返回
    void OnReturn()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Line);
    }

    void OnTabClick(GameObject go)
    {
        // Each button and panel is active only when it is the sender, so a click on either tab
        // leaves exactly one tab selected.
        bool bis1 = go == m_kBtnInvite.gameObject;
        m_kBtnInvite.SetBgActive(bis1);
        m_kPanelInvite.SetActive(bis1);
        bool bis2 = go == m_kBtnFriend.gameObject;
        m_kBtnFriend.SetBgActive(bis2);
        m_kPanelFriend.SetActive(bis2);
    }
}
