/*
 * Drives the team cup screen, with a scrolling row of round titles, a list of up to eight match
 * pairs for the chosen round, a sliding button bar and pop-up panels for bets, team detail,
 * rewards and team notes. Awake clones the title and match templates once, and Start wires the
 * buttons and scrolls to the server's current round. From then on the round is chosen by scroll
 * position: each frame updateTitle finds the title nearest the centre and calls SetCurRound, which
 * refills the match list. Update also polls the team data version and calls Refresh when it
 * changes, which resets m_nCurRound so the list is rebuilt on the next frame.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class UITeamMain : MonoBehaviour
{
    private const string RewardPath = "DescCup_Tex";

    public GameObject m_kAnchor;

    public GameObject m_kPanelGuess;
    public GameObject m_kGuessClose;

    public GameObject m_kPanelMyGuess;
    public GameObject m_kMyGuessClose;

    public GameObject m_kPanelTeamDetail;
    public GameObject m_kTeamClose;

    public GameObject m_kPanelReward;

    public GameObject m_kFightItem;
    public GameObject m_kGridFightPair;

    public GameObject m_kTitleItem;
    public GameObject m_kGridTitle;
    public SpringPanel m_kSpTitle;
    public SpringPanel m_kSpTeam;

    public Transform m_kTranButton;
    public GameObject m_kBtnHide;
    public GameObject m_kBtnShow;
    public GameObject m_kBtnBuzhen;
    public GameObject m_kBtnTeam;
    public GameObject m_kBtnReward;
    public GameObject m_kBtnMyGuess;
    public GameObject m_kBtnFight;
    public GameObject m_kBtnHelp;

    public GameObject m_kBtnRewardClose;

    public UITexture m_kTextureReward;

    public Vector3 LableSmallSize;
    public Color LableSmallColor;
    public Vector3 LableNormalSize;
    public Color LableNormalColor;
    const int MaxRound = 4;
    
    /// <summary>
    /// Local positions of m_kTranButton when the button bar is fully out and fully tucked away.
    /// updateButtons blends between them over movetime seconds.
    /// </summary>
    private Vector3 buttonShowPos = new Vector3(357.0f, -38.0f, -1.0f);
    private Vector3 buttonHidePos = new Vector3(524.0f, -38.0f, -1.0f);

    public float m_fTitleNormalYPos = 0.0f;
    public float m_fTitleSmallYPos = 0.0f;

    /// <summary>
    /// One title item per round, indexed by round number. Awake fills it, and updateTitle and
    /// SetCurRound read it.
    /// </summary>
    private UITeamRoundItem[] m_kTeamRound = new UITeamRoundItem[MaxRound];

    const float movetime = 0.2f;
    private UIPVPGuess m_kPVPGuess;

    private bool m_bMoving = false;
    private bool m_bShow = false;

    private float m_fMovedTime = 0.0f;

    /// <summary>
    /// The round whose matches are listed now. The value -1 means none, so the next centred title
    /// always triggers SetCurRound.
    /// </summary>
    private int m_nCurRound = -1;
    private UIPersonalBet m_kMyGuess;

    public GameObject m_kPanelNotice;
    public GameObject m_kNoticeConfirm;
    public GameObject m_kNoticeCancel;
    public UILabel m_kNoticeText;

    private UIGrid m_kTitleGrid = null;
    private UIGrid m_kFightGrid = null;

    private int m_nTeamID = -1;

    /// <summary>
    /// Row index of the match nearest the list centre, as computed by updateGroups. SetCurRound
    /// sets it to -1 so the new groups receive SetCenter again.
    /// </summary>
    private int m_nFightCenter = -1;
    private int m_nMaxMatchs = 8;
    private List<UITeamFightGroup> m_kMatchs = new List<UITeamFightGroup>();

    UITeamDetail m_kTeamDetail = null;

    /// <summary>
    /// Last seen team data version. Update compares it with the system's version to detect new
    /// data.
    /// </summary>
    int m_nVersion = -1;
    
    void Awake()
    {
        m_nVersion = SYSTeamBattleSystem.Instance().GetDataVersion(SYSTeamBattleSystem.DataVersion.Team);

        m_nTeamID = SYSTeamBattleSystem.Instance().GetTeamByPID((int)PlayerData.Instance().GetPlayerID());

        m_kTitleGrid = m_kGridTitle.GetComponent<UIGrid>();
        m_kFightGrid = m_kGridFightPair.GetComponent<UIGrid>();

        m_kPVPGuess = m_kPanelGuess.GetComponent<UIPVPGuess>();
        m_kMyGuess = m_kPanelMyGuess.GetComponent<UIPersonalBet>();

        m_kTeamDetail = m_kPanelTeamDetail.GetComponent<UITeamDetail>();

        // The template is switched on only while it is cloned, so the clones are created active,
        // and it is switched off again afterwards.
        m_kTitleItem.SetActive(true);
        for (int i = 0; i < (int)MaxRound; i++)
        {
            UITeamRoundItem uiitem = NGUITools.AddChild(m_kGridTitle, m_kTitleItem).GetComponent<UITeamRoundItem>();
            if (uiitem != null)
            {
                uiitem.gameObject.SetActive(true);
                uiitem.SetRound(i);
                UIEventListener.Get(uiitem.gameObject).onClick += OnTitleClick;
                m_kTeamRound[i] = uiitem;
            }
        }
        m_kTitleItem.SetActive(false);

        m_kFightItem.SetActive(true);
        // Match groups are built once, up to m_nMaxMatchs, and reused for every round. They start
        // hidden and empty, and SetCurRound shows and fills only as many as the round has pairs.
        for (int i = 0; i < m_nMaxMatchs; ++i)
        {
            UITeamFightGroup ui_fight_group = NGUITools.AddChild(m_kGridFightPair, m_kFightItem).GetComponentInChildren<UITeamFightGroup>();
            if (ui_fight_group != null)
            {
                ui_fight_group.gameObject.SetActive(false);
                ui_fight_group.SetIndex(i);
                ui_fight_group.Fill(-1, -1, 0);
                UIEventListener.Get(ui_fight_group.m_kGuess).onPress += OnGuessPress;
                UIEventListener.Get(ui_fight_group.m_kWarSituation).onPress += OnMatchPress;
                m_kMatchs.Add(ui_fight_group);
            }
        }
        m_kFightItem.SetActive(false);

        m_kPanelNotice.SetActive(false);
        UIEventListener.Get(m_kNoticeConfirm).onClick += OnFinishNotice;
        UIEventListener.Get(m_kNoticeCancel).onClick += OnFinishNotice;
    }
	void Start () 
    {
        Singleton<UIManager>.Instance().AddTitleToPanel(m_kAnchor, 0, false);

        initTitle();
        initlisten();
        initButtons();
	}

    /// <summary>
    /// Re-reads the player's team and sets m_nCurRound to -1. Because of that reset, the next
    /// updateTitle calls SetCurRound even if the same title is still centred, so the match list is
    /// refilled with the new data.
    /// </summary>
    void Refresh()
    {
        m_nTeamID = SYSTeamBattleSystem.Instance().GetTeamByPID((int)PlayerData.Instance().GetPlayerID());
        m_nCurRound = -1;
        initButtons();
    }

    void initlisten()
    {
        UIEventListener.Get(m_kBtnHide).onPress += OnHidePress;
        UIEventListener.Get(m_kBtnShow).onPress += OnShowPress;
        UIEventListener.Get(m_kBtnBuzhen).onPress += OnBuzhenPress;
        UIEventListener.Get(m_kBtnTeam).onPress += OnTeamPress;
        UIEventListener.Get(m_kTeamClose).onPress += OnTeamClosePress;
     
        UIEventListener.Get(m_kTeamDetail.m_kBtnLeaveMsg).onPress += OnLeaveMessagePress;

        UIEventListener.Get(m_kBtnReward).onPress += OnRewardPress;
        UIEventListener.Get(m_kBtnRewardClose).onPress += OnRewardClosePress;

        UIEventListener.Get(m_kBtnMyGuess).onPress += OnMyGuessPress;
        UIEventListener.Get(m_kMyGuessClose).onPress += OnMyGuessClosePress;

        UIEventListener.Get(m_kGuessClose).onPress += OnGuessClosePress;

        UIEventListener.Get(m_kBtnFight).onPress += OnFightPress;
        UIEventListener.Get(m_kBtnHelp).onPress += OnHelpPress;
    }

    /// <summary>
    /// Closes one panel per call, checking them in a fixed order: the guess panel first, then the
    /// player's bets, then team detail.
    /// </summary>
    void OnReturn()
    {
        if(m_kPanelGuess.activeSelf)
        {
            m_kPanelGuess.SetActive(false);
        }
        else if(m_kPanelMyGuess.activeSelf)
        {
            m_kPanelMyGuess.SetActive(false);
        }
        else if (m_kPanelTeamDetail.activeSelf)
        {
            m_kPanelTeamDetail.SetActive(false);
        }
    }

    void OnTitleReturn()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_CupTeam);
    }

	void Update () 
    {
        if(m_nVersion != SYSTeamBattleSystem.Instance().GetDataVersion(SYSTeamBattleSystem.DataVersion.Team))
        {
            Refresh();
            m_nVersion = SYSTeamBattleSystem.Instance().GetDataVersion(SYSTeamBattleSystem.DataVersion.Team);
        }

        // The reward texture may finish loading after the panel opens, so its size is refreshed
        // every frame while it is visible.
        if (m_kTextureReward.gameObject.activeInHierarchy)
        {
            m_kTextureReward.MakePixelPerfect();
        }

        updateButtons();
        updateTitle();
        updateGroups();
	}

    /// <summary>
    /// Resets the bar to the shown state with no slide running. The formation, team and fight
    /// buttons are clickable only if the player has joined and formation changes are allowed. After
    /// that, the fight button is switched off again unless both teams of the player's pairing in
    /// the current round have valid info.
    /// </summary>
    void initButtons()
    {
        m_bMoving = false;
        m_bShow = true;

        if (SYSTeamBattleSystem.Instance().HaveJoin() && SYSTeamBattleSystem.Instance().CanBuzhen())
        {
            m_kBtnBuzhen.GetComponent<Collider>().enabled = true;
            m_kBtnTeam.GetComponent<Collider>().enabled = true;
            m_kBtnFight.GetComponent<Collider>().enabled = true;

            m_kBtnBuzhen.GetComponentInChildren<UISprite>().spriteName = "ButtoneConfig03";
            m_kBtnTeam.GetComponentInChildren<UISprite>().spriteName = "ButtoneConfig03";
            m_kBtnFight.GetComponentInChildren<UISprite>().spriteName = "ButtoneConfig01";
        }
        else
        {
            m_kBtnBuzhen.GetComponent<Collider>().enabled = false;
            m_kBtnTeam.GetComponent<Collider>().enabled = false;
            m_kBtnFight.GetComponent<Collider>().enabled = false;

            m_kBtnBuzhen.GetComponentInChildren<UISprite>().spriteName = "ButtoneConfig00";
            m_kBtnTeam.GetComponentInChildren<UISprite>().spriteName = "ButtoneConfig00";
            m_kBtnFight.GetComponentInChildren<UISprite>().spriteName = "ButtoneConfig00";
        }
        
        int pid = (int)PlayerData.Instance().GetPlayerID();
        int tid = (int)SYSTeamBattleSystem.Instance().GetTeamByPID(pid);
        KeyValuePair<int, int> theirTeam = SYSTeamBattleSystem.Instance().GetRoundTeamPair(SYSTeamBattleSystem.Instance().GetRound(), tid);
        SYSTeamBattleSystem.Team myTeam = SYSTeamBattleSystem.Instance().GetTeamInfo(theirTeam.Key);
        SYSTeamBattleSystem.Team yourTeam = SYSTeamBattleSystem.Instance().GetTeamInfo(theirTeam.Value);
        if (myTeam == null || myTeam.teamid == -1 || yourTeam == null || yourTeam.teamid == -1)
        {
            m_kBtnFight.GetComponent<Collider>().enabled = false;
            m_kBtnFight.GetComponentInChildren<UISprite>().spriteName = "ButtoneConfig00";
        }
    }

    /// <summary>
    /// Slides the button bar linearly over movetime. For example, 0.1 s into a show, the factor is
    /// 0.5 and x = 524 + 0.5 × (357 − 524) = 440.5. Once the time passes movetime, the factor is
    /// clamped to 1, the slide stops and the opposite toggle button reappears.
    /// </summary>
    void updateButtons()
    {
        if (!m_bMoving)
        {
            return;
        }

        float powerFactor = 0.0f;

        m_fMovedTime += Time.deltaTime;

        if (m_fMovedTime > movetime)
        {
            powerFactor = 1.0f;
        }
        else
        {
            powerFactor = m_fMovedTime / movetime;
        }

        Vector3 targetPos;

        if (m_bShow)
        {
            targetPos = Vector3.Lerp(buttonHidePos, buttonShowPos, powerFactor);
        }
        else
        {
            targetPos = Vector3.Lerp(buttonShowPos, buttonHidePos, powerFactor);
        }

        m_kTranButton.localPosition = targetPos;

        // When the factor is clamped it is exactly 1, so this ends the slide on the first frame
        // past movetime.
        if (Mathf.Approximately(1f, powerFactor))
        {
            m_bMoving = false;
            m_fMovedTime = 0.0f;

            if (m_bShow)
            {
                m_kBtnHide.SetActive(true);
            }
            else
            {
                m_kBtnShow.SetActive(true);
            }
        }
    }

    void initTitle()
    {
        TitleGoto(SYSTeamBattleSystem.Instance().GetRound());
    }

    /// <summary>
    /// Scales and tints each visible title by its horizontal distance from the centre of the scroll
    /// view. With cellWidth 200 and x = 50, the factor is 1 − 50/200 = 0.75, and scale and y move
    /// three quarters of the way from small to normal. A title within half a cell of the centre is
    /// taken as the selected round.
    /// </summary>
    void updateTitle()
    {
        int index = -1;

        for (int i = 0; i < MaxRound; i++)
        {
            UITeamRoundItem item = m_kTeamRound[i];

            if (!item.gameObject.activeSelf)
            {
                continue;
            }

            Vector3 relative = Utility.CalcRelationPostion(m_kGridTitle.transform.parent, item.transform);
            float factor = 0.0f;
            float cellWidth = m_kGridTitle.GetComponent<UIGrid>().cellWidth;

            // Titles more than one cell away stay at their small size, so the factor never goes
            // negative.
            if (Mathf.Abs(relative.x) > cellWidth)
            {
                factor = 0.0f;
            }
            else
            {
                factor = 1.0f - Mathf.Abs(relative.x) / cellWidth;
            }
            
            Vector3 newScale = Vector3.Lerp(LableSmallSize, LableNormalSize, factor);
            float newYPos = m_fTitleSmallYPos + factor * (m_fTitleNormalYPos - m_fTitleSmallYPos);

            item.m_kTexBig.transform.localScale = newScale;
            item.m_kTexBig.transform.localPosition = new Vector3(item.m_kTexBig.transform.localPosition.x, newYPos, item.m_kTexBig.transform.localPosition.z);

            if (Mathf.Abs(relative.x) < m_kTitleGrid.cellWidth * 0.5f)
            {
                index = i;
                item.m_kTexBig.color = LableNormalColor;
            }
            else
            {
                item.m_kTexBig.color = LableSmallColor;
            }
        }

        if (index != m_nCurRound && index >= 0 && index < 5)
        {
            SetCurRound(index);
        }
    }

    /// <summary>
    /// Works out which match row sits at the centre of the vertical list from the list's y offset.
    /// For example, y = 250 with cellHeight 100 gives floor(2.5) + 1 = 3. The check is skipped
    /// while the grid is still repositioning, and only visible groups are told when the centre
    /// changes.
    /// </summary>
    void updateGroups()
    {
        if (!m_kGridFightPair.GetComponent<UIGrid>().repositionNow)
        {
            int centerFightID = Mathf.FloorToInt(m_kGridFightPair.transform.parent.transform.localPosition.y / m_kGridFightPair.GetComponent<UIGrid>().cellHeight) + 1;

            if (m_nFightCenter != centerFightID)
            {
                m_nFightCenter = centerFightID;

                foreach (UITeamFightGroup ui_fight_group in m_kMatchs)
                {
                    if (ui_fight_group.transform.parent.gameObject.activeSelf)
                    {
                        ui_fight_group.SetCenter(m_nFightCenter);
                    }
                }
            }
        }
    }

    /// <summary>
    /// A click does not change the round directly. TitleGoto scrolls the titles, and updateTitle
    /// switches the round once the clicked title reaches the centre.
    /// </summary>
    void OnTitleClick(GameObject go)
    {
        int index = -1;
        
        for(int i = 0; i < MaxRound; i++)
        {
            UITeamRoundItem item = m_kTeamRound[i];

            if (item.gameObject == go)
            {
                index = i;
                break;
            }
        }

        if (m_nCurRound == index || index == -1)
        {
            return;
        }

        TitleGoto(index);
    }

    /// <summary>
    /// Springs the title row so that title index is centred. For example, index 2 with cellWidth
    /// 200 gives a target x of −400.
    /// </summary>
    void TitleGoto(int index)
    {
        float distance = index * m_kTitleGrid.cellWidth;
        m_kSpTitle.target.x = -distance;
        m_kSpTitle.enabled = true;
    }

    /// <summary>
    /// Shows the titles for rounds 0 through the server's current round and hides the later ones.
    /// This indexing expects GetRound() to be below MaxRound. It then hides all match groups, fills
    /// the first min(pair count, group count) with this round's pairs, and scrolls the match list
    /// back to the top.
    /// </summary>
    void SetCurRound(int index)
    {
        if (m_nCurRound == index)
        {
            return;
        }

        m_nFightCenter = -1;

        m_nCurRound = index;

        int i = 0;
        for (; i < SYSTeamBattleSystem.Instance().GetRound() + 1; i++)
        {
            UITeamRoundItem item = m_kTeamRound[i];
            if (item != null)
            {
                item.gameObject.SetActive(true);
            }
        }
        for (; i < (int)MaxRound; i++)
        {
            UITeamRoundItem item = m_kTeamRound[i];
            if (item != null)
            {
                item.gameObject.SetActive(false);
                // Hidden titles are moved back to the origin so they do not leave stale positions
                // behind when the grid is rebuilt.
                item.transform.localPosition = Vector3.zero;
            }
        }

        m_kGridTitle.GetComponent<UIGrid>().repositionNow = true;

        foreach(UITeamFightGroup i_group in m_kMatchs)
        {
            i_group.transform.parent.gameObject.SetActive(false);
        }

        if(null != SYSTeamBattleSystem.Instance().GetRoundTeamPairs(m_nCurRound))
        {
            for(i = 0; i < SYSTeamBattleSystem.Instance().GetRoundTeamPairs(m_nCurRound).Count && i < m_kMatchs.Count; ++i)
            {
                m_kMatchs[i].Fill(SYSTeamBattleSystem.Instance().GetRoundTeamPairs(m_nCurRound)[i].Key, SYSTeamBattleSystem.Instance().GetRoundTeamPairs(m_nCurRound)[i].Value, m_nCurRound);
                m_kMatchs[i].transform.parent.gameObject.SetActive(true);
            }
        }

        m_kSpTeam.target.y = 0;
        m_kSpTeam.enabled = true;
        m_kGridFightPair.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Acts on release only. It opens the battle record for the pressed group's two teams and
    /// round, and asks the system to update that round's challenge info.
    /// </summary>
    void OnMatchPress(GameObject go, bool bPress)
    {
        if (bPress)
        {
            return;
        }

        foreach(UITeamFightGroup i_group in m_kMatchs)
        {
            if (i_group.m_kWarSituation == go)
            {

                UIWarSituation war_situatoin = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_WarSituation).GetComponent<UIWarSituation>();
                war_situatoin.Fill(i_group.m_kTeam1.m_nTeamid, i_group.m_kTeam2.m_nTeamid, i_group.m_nRound);
                SYSTeamBattleSystem.Instance().UpdateChallengeInfo(i_group.m_nRound);
                return;
            }
        }
    }

    /// <summary>
    /// Fills the bet panel with the pressed pair and asks for its bet info. The panel opens after
    /// the loop even if no group matched.
    /// </summary>
    void OnGuessPress(GameObject go, bool bPress)
    {
        if (bPress)
        {
            return;
        }

        foreach(UITeamFightGroup i_group in m_kMatchs)
        {
            if (i_group.m_kGuess == go)
            {
                m_kPVPGuess.Fill(m_nCurRound, i_group.m_kTeam1.m_nTeamid, i_group.m_kTeam2.m_nTeamid);
                SYSTeamBattleSystem.Instance().UpdateTeamBetInfo(m_nCurRound, i_group.m_kTeam1.m_nTeamid, i_group.m_kTeam2.m_nTeamid);

                break;
            }
        }
        
        m_kPanelGuess.SetActive(true);
    }

    void OnGuessClosePress(GameObject go, bool bPress)
    {
        if (bPress)
        {
            return;
        }

        m_kPanelGuess.SetActive(false);
    }

    /// <summary>
    /// Shows details for the player's own team, m_nTeamID as cached at Awake or Refresh, in the
    /// round currently listed.
    /// </summary>
    void OnTeamPress(GameObject go, bool bPress)
    {
        if (bPress)
        {
            return;
        }

        m_kPanelTeamDetail.SetActive(true);
        m_kTeamDetail.Fill(m_nCurRound, m_nTeamID);
        SYSTeamBattleSystem.Instance().UpdateNotesInfo(m_nTeamID);
    }

    void OnTeamClosePress(GameObject go, bool bPress)
    {
        if (bPress)
        {
            return;
        }

        m_kPanelTeamDetail.SetActive(false);
    }

    void OnLeaveMessagePress(GameObject go, bool bPress)
    {
        if (bPress)
        {
            return;
        }

        m_kPanelNotice.SetActive(true);
    }

    /// <summary>
    /// On confirm, an empty note or a player who is not a team member leaves the panel open and
    /// sends nothing. Text rejected by the content check shows the returned error and also keeps
    /// the panel open. Accepted text is added locally, the input is cleared, and the note is sent
    /// to the server before the panel closes.
    /// </summary>
    void OnFinishNotice(GameObject kGo)
    {
        if( kGo == m_kNoticeConfirm)
        {
            string noticeTran = m_kNoticeText.text;

            SYSTeamBattleSystem.Member member = SYSTeamBattleSystem.Instance().GetMemberInfo((int)PlayerData.Instance().GetPlayerID());

            if ( noticeTran.Length == 0 || member == null)
                return;

            string sError = SYSGuild.Instance().OnCheckContent(noticeTran, 4);
            if (sError != string.Empty)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(sError);
                return;
            }

            m_kTeamDetail.AddWords(noticeTran);
            m_kNoticeText.text = string.Empty;

            sanguoprotocol.GameEvent data = new sanguoprotocol.GameEvent();
            data.eventtype = 161;
            data.strparam = new List<string>();
            data.strparam.Add(noticeTran);

            Game.Instance().GetNetMsgSender().Send(data, ProtocolType.CS_CUP_TEAM_ADD_NOTE);

            m_kPanelNotice.SetActive(false);

        }
        else if( kGo == m_kNoticeCancel)
        {
            m_kPanelNotice.SetActive(false);
        }
    }

    /// <summary>
    /// Presses are ignored during a slide. The pressed toggle stays hidden until updateButtons
    /// finishes and shows its opposite.
    /// </summary>
    void OnHidePress(GameObject go, bool bPress)
    {
        if (bPress || m_bMoving)
        {
            return;
        }

        m_kBtnHide.SetActive(false);

        m_bMoving = true;
        m_bShow = false;
    }

    void OnShowPress(GameObject go, bool bPress)
    {
        if (bPress || m_bMoving)
        {
            return;
        }

        m_kBtnShow.SetActive(false);

        m_bMoving = true;
        m_bShow = true;
    }

    /// <summary>
    /// This handler and the two reward handlers below do not check bPress, so they act on both
    /// press and release.
    /// </summary>
    void OnBuzhenPress(GameObject go, bool bPress)
    {
        Singleton<UIManager>.Instance().ShowBuzhenSkillConfig(EBattleType.EBT_CupTeam);
    }

    void OnRewardPress(GameObject go, bool bPress)
    {
        m_kPanelReward.SetActive(true);
        // The reward image is loaded only once. Later opens reuse the texture already loaded.
        if (!m_kTextureReward.m_bLoaded)
        {
            RenderUtility.LoadUITexture(m_kTextureReward, Path.Combine("UI/Activity", RewardPath), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
            m_kTextureReward.pivot = UIWidget.Pivot.Top;
        }
    }

    void OnRewardClosePress(GameObject go, bool bPress)
    {
        m_kPanelReward.SetActive(false);
    }

    void OnMyGuessPress(GameObject go, bool bPress)
    {
        if (bPress)
        {
            return;
        }

        m_kPanelMyGuess.SetActive(true);
        SYSTeamBattleSystem.Instance().UpdateBetsInfo();
    }

    void OnMyGuessClosePress(GameObject go, bool bPress)
    {
        if (bPress)
        {
            return;
        }

        m_kPanelMyGuess.SetActive(false);
    }

    /// <summary>
    /// Uses the server's current round rather than the round being browsed, and finds the player's
    /// pairing in that round.
    /// </summary>
    void OnFightPress(GameObject go, bool bPress)
    {
        if (bPress)
        {
            return;
        }

        KeyValuePair<int, int> theirTeam = SYSTeamBattleSystem.Instance().GetRoundTeamPair(SYSTeamBattleSystem.Instance().GetRound(), m_nTeamID);

        UIWarSituation war_situatoin = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_WarSituation).GetComponent<UIWarSituation>();
        war_situatoin.Fill(theirTeam.Key, theirTeam.Value, SYSTeamBattleSystem.Instance().GetRound());

        SYSTeamBattleSystem.Instance().UpdateChallengeInfo(SYSTeamBattleSystem.Instance().GetRound());
    }

    void OnHelpPress(GameObject go, bool bPress)
    {
        if (bPress)
        {
            return;
        }

        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 45);
    }
}
