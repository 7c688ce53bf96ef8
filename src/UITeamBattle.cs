/*
 * Screens and widgets for a team battle feature. UITeamAbstract fills one team card from
 * SYSTeamBattleSystem for a given round and team. UITeamBattle is the main screen: Start hides its
 * panels, wires the buttons and requests war info. Replies arrive through PlayerData dirty flags,
 * which Update polls for the invite list, the team list and the team info, switching panels as
 * each one changes. UITeamBattleFriendItem is one friend row that reports clicks to its
 * UIFriendList, and UITeamBattleInfo has no members.
 */
using UnityEngine;
using sanguoprotocol;

//---------------------UITeamAbstract---------------------
public class UITeamAbstract : MonoBehaviour
{
    /// <summary>
    /// Team id and round are assigned only by FillTeam, and only after the team lookup succeeds.
    /// </summary>
    public int m_nTeamid
    {
        private set;
        get;
    }
    public int m_nRound
    {
        private set;
        get;
    }

    public UILabel m_kTeamName;
    public UILabel m_kServerName;
    public UILabel m_kZhanli;
    public UITexture m_kHead;
    public UILabel m_kPrice;
    public GameObject m_kLose;
    private const string TeamHeadPath = "UI/CupTeam/CupTeam1_Tex";
    /// <summary>
    /// The head texture index is 1-based. FillTeam passes teamid + 1, so team 0 loads CupTeam1_Tex.
    /// </summary>
    private string getHeadPath(int i)
    {
        return "UI/CupTeam/CupTeam" + i + "_Tex";
    }
	/// <summary>
	/// If the team is not found, nothing changes and the card keeps its previous content. Each
	/// widget is null-checked, so a prefab can leave any of them unassigned.
	/// </summary>
	public void FillTeam(int round,int teamid)
	{
        SYSTeamBattleSystem.Team t = Singleton<SYSTeamBattleSystem>.Instance().GetTeamInfo(teamid);
        if (t == null)
            return;

        m_nTeamid = teamid;
        m_nRound = round;

        if(m_kTeamName != null)
        {
            m_kTeamName.text = t.teamname;
        }
        if(m_kServerName != null)
        {
            m_kServerName.text = ConstString.ServerBelong + t.servername;
        }
        if (m_kZhanli != null)
        {
            m_kZhanli.text = ConstString.YellowBattleTotalZhanli + t.zhanli.ToString();
        }

        if(m_kHead != null)
        {
            RenderUtility.LoadUITexture(m_kHead, getHeadPath(teamid +1), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        }
        if(m_kLose != null)
        {
            // The loss marker is shown when the team is not alive in the given round.
            m_kLose.SetActive( Singleton<SYSTeamBattleSystem>.Instance().GetTeamAlive(round, teamid) == false);
        }
        if (m_kPrice != null)
        {
            // The stored price is multiplied by 10000 for display. A price of 3 shows 30000.
            int price = Singleton<SYSTeamBattleSystem>.Instance().GetTeamPrice(round,teamid) * 10000;
            m_kPrice.text = ConstString.Worth + price.ToString();
        }

    }
}
//---------------------UITeamBattle---------------------
public class UITeamBattle : MonoBehaviour
{
    public GameObject m_kPanelBase;
    public UITeamBattleList m_kPanelList;
    public UITeamBattleTeamInfo m_kPanelInfo;

    public GameObject m_kBtnApply;
    public GameObject m_kBtnJoin;
    public GameObject m_kBtnCreate;
    public GameObject m_kBtnClose;
    public GameObject m_kBtnHelp;
    public GameObject m_kBtnList;

    public UIPrompt m_kPrompt;

    public GameObject m_kBg;

    /// <summary>
    /// These flags are taken when the object is created, so Update only reacts to data that changes
    /// afterwards.
    /// </summary>
    private int m_nInviteListFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_MyInviteList);
    private int m_nTeamInfoFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_TeamInfo);
    private int m_nTeamListFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_List);
    void Start()
    {
        HideAllPanel();

        UIEventListener.Get(m_kBtnApply).onClick += OnApply;
        UIEventListener.Get(m_kBtnJoin).onClick += OnShowTeamList;
        UIEventListener.Get(m_kBtnCreate).onClick += OnCreate;
        UIEventListener.Get(m_kBtnList).onClick += OnShowInviteList;
        UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        UIEventListener.Get(m_kBtnHelp).onClick +=OnHelp;

        // The reply to this request is expected to change the team-info flag, which Update then
        // turns into a panel.
        Singleton<SYSGuildTeamBattleSystem>.Instance().OnReqTeamBattleWarInfo();
    }

    void Update()
    {
        int myinviteflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_MyInviteList);

        if(myinviteflag != m_nInviteListFlag)
        {
            SCGlobalGetAllInviteList scmyinvitelist = Singleton<SYSGuildTeamBattleSystem>.Instance().GetMyInviteList();
            // The invite button and prompt appear only when the invite list holds at least one
            // room.
            if(scmyinvitelist!=null && scmyinvitelist.room_list != null && scmyinvitelist.room_list.room_list != null && scmyinvitelist.room_list.room_list.Count >0)
            {
                this.m_kBtnList.SetActive(true);
                m_kPrompt.SetData(true);
            }
            else
            {
                this.m_kBtnList.SetActive(false);
                m_kPrompt.SetData(false);
            }

            m_nInviteListFlag = myinviteflag;
        }
        
        int teamlistInfoFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_List);
        if(m_nTeamListFlag != teamlistInfoFlag)
        {
            // The flag is stored before the null check, so a null list is not retried until the
            // next change. The return also skips the team-info check for this frame. That check
            // still runs next frame because its stored flag is unchanged.
            m_nTeamListFlag = teamlistInfoFlag;
            SCGlobalGetAllPreparingRooms scteamlist = Singleton<SYSGuildTeamBattleSystem>.Instance().GetTeamList();
            if (scteamlist == null)
                return;

            HideAllPanel();
            m_kPanelList.SetData(scteamlist);

        }

        int nTeamInfoFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_TeamInfo);
        if (nTeamInfoFlag != m_nTeamInfoFlag)
        {
            m_nTeamInfoFlag = nTeamInfoFlag;
            
            SCNotifyGlobalRoomInfo scTeamInfo = Singleton<SYSGuildTeamBattleSystem>.Instance().GetTeamInfo();
            if (scTeamInfo == null)
                return;
   
            // State 0 shows the base panel and requests the invite list, which feeds the
            // invite-flag check above. State 1 shows the team info panel. State 2 hands over to
            // the waiting-time UI and then closes this screen. State 3 requests the global war
            // info again, and other values do nothing.
            int nState = Singleton<SYSGuildTeamBattleSystem>.Instance().GetTeamInfoState();

            switch (nState)
            {
                case 0:
                    m_kPanelBase.gameObject.SetActive(true);
                    m_kBg.gameObject.SetActive(true);
					Singleton<SYSGuildTeamBattleSystem>.Instance().OnReqMyInviteList();

					break;
                case 1:
                    HideAllPanel();
                    m_kPanelInfo.SetData(scTeamInfo);
                    m_kBg.gameObject.SetActive(true);
                    break;
                case 2:
                    HideAllPanel();
                    
                    GameObject waitUI = Singleton<UIManager>.Instance().ShowWaitingTime();
                    if (waitUI == null)

                        break;
                    UITeamBattleWaitTime waitTime = waitUI.GetComponent<UITeamBattleWaitTime>();
                    if (waitTime == null)

                        break;
                    // The wait screen is given the match start time from the team info before this
                    // screen destroys itself.
                    waitTime.SetData(scTeamInfo.start_match_time,0);
                    waitTime.gameObject.SetActive(true);

                    OnClose(null);

                    break;
                case 3:
                    
                    GameEvent gameEvent = new GameEvent();
                    Game.Instance().GetNetMsgSender().Send(gameEvent, ProtocolType.CS_REQ_GLOBAL_WAR_INFO);
                     break;
            }
        }
    }

    private void OnApply(GameObject kGo)
    {
        GameObject goBox = Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_TeamBattle_Notice02);
        goBox.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnApplyConfirm;
        goBox.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
    }

    /// <summary>
    /// Runs only after the player confirms the apply prompt.
    /// </summary>
    private void OnApplyConfirm()
    {
        Singleton<SYSGuildTeamBattleSystem>.Instance().OnReqApply();
    }

    private void OnCloseAskUI()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }

    private void OnShowTeamList(GameObject kGo)
    {
        Singleton<SYSGuildTeamBattleSystem>.Instance().OnReqTeamList();
    }

    private void OnCreate(GameObject kGo)
    {
        GameObject goBox = Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_TeamBattle_Notice01);
        goBox.transform.localPosition += new Vector3(0, 0, -1);
        goBox.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnCreateTeamConfirm;
        goBox.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
    }

    private void OnCreateTeamConfirm()
    {
        Singleton<SYSGuildTeamBattleSystem>.Instance().OnReqCreateTeam();
    }

    private void OnShowInviteList(GameObject kGo)
    {
        SCGlobalGetAllInviteList scInviteList = Singleton<SYSGuildTeamBattleSystem>.Instance().GetMyInviteList();
        // Only missing parts trigger the notice. An empty room list is still passed to the list
        // panel.
        if(scInviteList == null || scInviteList.room_list == null|| scInviteList.room_list.room_list == null)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_TeamBattle_Notice17);
            return;
        }

        m_kPanelList.SetData(scInviteList);
    }

    public void OnClose(GameObject kGo)
    {
        // Called by the close button and by Update's state 2 with a null argument. In both cases
        // it tells UIManager and then destroys this object.
        Singleton<UIManager>.Instance().CloseTeamBattleUI();
        
        Destroy(gameObject);

    }

    private void OnHelp(GameObject kGo)
    {
        GameObject go = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 56, -1);
        if (go == null)
        {
            return;
        }
        // The help UI is moved 5 units along negative z after it opens.
        go.transform.localPosition += new Vector3(0, 0, -5);
    }

    /// <summary>
    /// Hides only the three panels. m_kBg is left as it is.
    /// </summary>
    private void HideAllPanel()
    {
        this.m_kPanelBase.gameObject.SetActive(false);
        this.m_kPanelList.gameObject.SetActive(false);
        this.m_kPanelInfo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Public entry point for going back to the base panel from outside this class.
    /// </summary>
    public void OnShowBasePanel()
    {
        HideAllPanel();
        m_kPanelBase.gameObject.SetActive(true);
    }

}
//---------------------UITeamBattleFriendItem---------------------
public class UITeamBattleFriendItem : MonoBehaviour
{
    public UIFriendList m_kPanelFriend;
    public UILabel m_kLabName;
    public UILabel m_kLabZhanli;
    public UISprite m_kSprBg;
    private UIPortraitById m_kHead;

    /// <summary>
    /// Stays -1 until SetData succeeds, and that is the id sent on click.
    /// </summary>
    private int m_nPlayerId = -1;

    /// <summary>
    /// Null data leaves the row untouched. The portrait is created once, placed as a child at a
    /// fixed offset, and kept inactive until its id has been set.
    /// </summary>
    public void SetData(FriendData data)
    {
        if (data == null)
            return;

        m_kLabName.text = data.strName;
        m_kLabZhanli.text = ConstString.UI_Friend_ZhanliLv + data.iZhanli;

        int nCardId = data.iCardID;

        if (m_kHead == null)
        {
            m_kHead = UICardFactory.GetUIPortraitById();
            m_kHead.gameObject.SetActive(false);
            m_kHead.transform.parent = gameObject.transform;
            m_kHead.transform.localScale = new Vector3(1f, 1f, 1f);
            m_kHead.transform.localPosition = new Vector3(-123f, 0f, -2f);
        }

		m_kHead.SetId(nCardId);
		m_kHead.gameObject.SetActive(true);
        
        m_nPlayerId = data.iPlayerID;

        gameObject.SetActive(true);
    }

    public int GetFriendID()
    {
        return m_nPlayerId;
    }

    void OnClick()
    {
        // Reports this row's player id to the friend panel, which handles the selection.
        m_kPanelFriend.SelectFriend(m_nPlayerId);
    }

    public void SetSelect(bool flag)
    {
        // Selection is shown only by switching between two background sprite names.
        m_kSprBg.spriteName = (flag) ? "friend_btm_bg_03" : "friend_btm_bg_04";
    }
}
//---------------------UITeamBattleInfo---------------------
public class UITeamBattleInfo : MonoBehaviour
{
}
