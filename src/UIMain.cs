/*
 * Drives the main-screen HUD: it lays out the menu buttons along the bottom, left and right edges,
 * slides them in and out with the toolbar expand button, and walks a newly unlocked menu through a
 * click-driven animation from screen centre to its place. Awake computes screen-dependent
 * coordinates and registers every button with its edge and order in m_mapBtn, and Start wires the
 * NGUI handlers and builds the layout. Each frame Update polls dirty flags from PlayerData and the
 * game systems, refreshing labels and prompt badges only when a flag has moved, and runs the
 * unlock sequence, tutorial guides, team-battle timer and server clock. The slot counters
 * nDownCount, nLeftCount and nRightCount are rebuilt by ResetBtnsPosition and read by
 * moveUnlockMenuToBoundary, so a layout rebuild is held back while an unlock is queued. Most menu
 * handlers act only on release (bPress false) and do nothing while a tutorial guide is showing.
 */
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;
using sanguoprotocol;
using UnityEngine;
using System;

public class UIMain : MonoBehaviour
{
    #region Functions
    /// <summary>
    /// Layout spacing in NGUI local units. The intervals are how far already-placed neighbours
    /// shift when a new button is inserted (bottom row by HBtnInterval, side columns by
    /// VBtnInterval); the hide steps separate a side button's hidden start x from its shown x and
    /// also place the expand, head and Go buttons.
    /// </summary>
    private const float VBtnInterval = 90.5f;
    private const float HBtnInterval = 113.6f;
    private const float VHideStep = 150f;
    private const float HHideStep = 150;
    /// <summary>
    /// Hidden start y for every bottom-row button; InitMenuBtns parks them at UsingStartBtnDownY,
    /// which is this value minus m_fOffsetY.
    /// </summary>
    private const float StartBtnDownY = -424.7f;
    private const int HideSpeed = 12;
    private const int CenterToBoundarySpeed = 16;
    /// <summary>
    /// Size of the isNPCOpen table; nav NPC rows 1 to 20 are probed, one per slot.
    /// </summary>
    private const int iMaxNavNPCAmount = 20;
    private const int iMaxNPCFuncAmount = 5;

    public GameObject m_kConfigBtn;
    public GameObject m_kBtnSmriti;
    public GameObject m_kBtnShop;
    public GameObject m_kBtnToolbarExpand;
    public GameObject m_kBtnGo;
    public GameObject m_kBtnTask;
    public GameObject m_kFXGo;
    public GameObject m_kBtnHead;
    public GameObject m_kBtnTroop;
    public GameObject m_kBtnTech;
    public GameObject m_kBtnCard;
    public GameObject m_kBtnChallenge;
    public GameObject m_kBtnManor;
    public GameObject m_kBtnLottery;
    public GameObject m_kBtnAdvStar;
    public GameObject m_kBtnWeapon;
    public GameObject m_kBtnFactory;
    public GameObject m_kBtnKakaoRank;
    public GameObject m_kBtnLine;
    public GameObject m_kBtnTest;
    public GameObject m_kBtnHero;
    public GameObject m_kBtnFriend;
    public GameObject m_kBtnMail;
    public GameObject m_kBtnGuild;
    public GameObject m_kBtnGuildFX;
    public GameObject m_kFindPathState;
    public GameObject m_kBtnArena;
    public GameObject m_kBtnRemotePlayers;
    public GameObject m_kBtnChat;
    public GameObject m_kBtnDispatch;
    public GameObject m_kBtnCardDecompose;
    public GameObject m_kBtnCardAdvance;
    public GameObject m_kBtnCardUpgrade;
    public GameObject m_kBtnAttendant;
    public GameObject m_kBtnStone;
    /// <summary>
    /// Shown in place of m_kBtnChat while the toolbar is collapsed and chat is unlocked (see Expand
    /// and Close).
    /// </summary>
    public UIMainChatPanel m_kPanelChat;
    public GameObject m_kBroadcast;
    public GameObject m_kActivityBtn;
    public GameObject m_kActivityBtn2;
    public GameObject m_kFxActivityBtn2;
    public GameObject m_kNavBtn;
    public GameObject m_kFxNavNPC;
    public GameObject m_kNormalGiftPackage;
    public GameObject m_kBtnReturn;

    public UILabel m_kCardSoulLabel;
    public UILabel m_kOrdersLabel;
    public UILabel m_kMoneyLabel;
    public UILabel m_kZhanliLabel;
    public UILabel m_kPlayerName;
    public UITexture m_kNPCHeadTexture;
    public UISlider m_kProgressLingPai;
    public UITexture m_kTexHead;
    public UITexture m_kTexNavNPC;

    public GameObject m_kUnlockSprite;
    public GameObject m_kUnlockPanel;
    public GameObject m_kButton;
    /// <summary>
    /// Wrapper around the temporary clone of a newly unlocked button inside m_kUnlockPanel. It is
    /// non-null only from moveUnlockMenuToCenter until the final click or ResetCenterBtn, and it is
    /// what MoveTo animates toward the button's destination.
    /// </summary>
    private UIMainButton CenterButton;
    public GameObject m_kNewOpendMenuEffect;
    public GameObject m_kNewOpendMenuVanishEffect;
    public GameObject m_kBtnFacebook;
    public Transform  m_kStoryGuideButton;
    public GameObject m_kBtnTeamTime;
    public GameObject m_kIconFight;
    public GameObject m_kIconWait;
    public UILabel m_kLabTime;
    public UILabel m_kLabSystemTime;
    public UITexture m_kTexFindPath;
    public UILabel m_kGoLabel;

    /// <summary>
    /// Set when checkGuide starts the troop or weapon guide and cleared only in OnEnable; while
    /// true most button handlers return early and no new unlock animation starts.
    /// </summary>
    private bool m_bShowGuiding;
    private string m_strLastHeadTex;
    /// <summary>
    /// Seconds added to server time in UpdateSystemTime so the clock shows the configured zone
    /// rather than the device zone; set once by InitTimeZone.
    /// </summary>
    private int nTimeSpanOffset;

    /// <summary>
    /// Unlock indices whose button takes no slot of its own; their unlock animation flies into a
    /// host button through MoveToMergedBtn instead.
    /// </summary>
    private List<ELimitIndex> m_listBtnsBeMerged = new List<ELimitIndex>();
    /// <summary>
    /// Cached dirty flags: Update compares each with the live value and refreshes only when they
    /// differ. These are seeded with the current value at construction, so nothing refreshes on the
    /// first frame unless the data changes; the ones seeded with -1 further down force a first
    /// refresh.
    /// </summary>
    private int m_iPlayDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_User);
    private int m_iCardDirtyFlag = Singleton<SYSCardSystem>.Instance().GetDirtyFlag();

    /// <summary>
    /// Buttons currently laid out on each edge, in slot order; ResetBtnsPosition rebuilds them from
    /// scratch and Expand, Close and updateBtns drive them.
    /// </summary>
    private List<UIMainButton> m_lDownBtns = new List<UIMainButton>();
    private List<UIMainButton> m_lLeftBtns = new List<UIMainButton>();
    private List<UIMainButton> m_lRightBtns = new List<UIMainButton>();
    /// <summary>
    /// Side buttons in this list stay on screen when the toolbar collapses: Close skips them and
    /// Expand snaps them to the shown x. Awake seeds nine buttons and the Bind*Prompt methods add
    /// or remove buttons as their badges turn on or off.
    /// </summary>
    private List<GameObject> m_lKeepInSightBtns = new List<GameObject>();
    /// <summary>
    /// Collects the mail and friend buttons when Expand slides them in from outside the
    /// keep-in-sight list.
    /// </summary>
    private List<GameObject> m_lAlwaysKeepBtns = new List<GameObject>();

    /// <summary>
    /// Base slot coordinates per edge: x for the bottom row, y for the left and right columns. Slot
    /// n goes to the n-th opened button of that edge in ResetBtnsPosition order.
    /// </summary>
    private float[] m_fBtnDownDirection = new float[] { 335f, 255f, 175f, 95f, 15f, -65f, -145f,-235f,-305f,-385f};
    private float[] m_fBtnLeftDirection = new float[] { 38f, -40f, -274f, -118f, -196f };
    private float[] m_fBtnRightDirection = new float[] { -195f, -115f, -35f, 45f, 125f, 205f };

    /// <summary>
    /// Working copies with screen offsets applied by InitBtnPosition. Their lengths (10, 5, 5) cap
    /// how many slots each edge has, so only the first five values of m_fBtnRightDirection are ever
    /// copied.
    /// </summary>
    private float[] m_fUsingBtnDownDirection = new float[10];
    private float[] m_fUsingBtnLeftDirection = new float[5];
    private float[] m_fUsingBtnRightDirection = new float[5];

    /// <summary>
    /// Half the UI width in NGUI units for a 640-unit-high screen, never below 480; computed in
    /// Awake.
    /// </summary>
    private int SCREEN_LEFT_RIGHT_OFFSET;
    private float VUsingBtnInterval = VBtnInterval;
    private float HUsingBtnInterval = HBtnInterval;

    private float VUsingHideStep = VHideStep;
    private float HUsingHideStep = HHideStep;
    private float UsingStartBtnDownY = StartBtnDownY;
    private float UsingStartBtnRightX;
    private float UsingStartBtnLeftX;
    private int UsingHideSpeed = HideSpeed;
    private int UsingCenterToBoundarySpeed = CenterToBoundarySpeed;

    private const float HEAD_BTN_OFFSET = 27;
    private const float GO_BTN_OFFSET = 25;

    private float m_fOffsetX;
    private float m_fOffsetY;
    float m_fBtnChatMove = 1.3f;

    /// <summary>
    /// Every menu button keyed by its unlock index, with its edge and its order (pos) on that edge;
    /// filled once by InitMenuBtns and read by all layout and unlock code.
    /// </summary>
    private Dictionary<ELimitIndex, _ButtonInfo> m_mapBtn = new Dictionary<ELimitIndex, _ButtonInfo>();
    private bool[] m_bActivityBtnLoad = new bool[4];
    private int m_nTeamInfoFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_TeamInfo);
    private int m_nGuildWarFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildWarState);
    /// <summary>
    /// Last known open state of each nav NPC slot; a false-to-true change in UpdateNPCOpenStatus
    /// triggers the new-NPC effect.
    /// </summary>
    private bool[] isNPCOpen = new bool[iMaxNavNPCAmount];

    /// <summary>
    /// Unlock index at the head of m_lNewOpenMenus whose animation is running; set by
    /// GetNewMenuOpend.
    /// </summary>
    private ELimitIndex curNewOpendMenu;
    /// <summary>
    /// Progress of the unlock animation: DS_Idle waits for the first click that sends the clone
    /// toward its target, DS_First waits for the clone to stop and a second click, DS_Second waits
    /// for the delayed ResetCenterBtn of a merged button.
    /// </summary>
    private DealStep curStep;
    /// <summary>
    /// Points at the most recently awakened instance's setActive; OnDestroy clears it, after which
    /// FireSetMainUIActive does nothing.
    /// </summary>
    private static UIMain.SetMainUIActive setMainUIActive;

    public delegate void SetMainUIActive(bool bActive);

    enum DealStep
    {
        DS_Idle = 0,
        DS_First = 1,
        DS_Second = 2,
        DS_Third = 3,
        DS_Finished = 4,

        DS_Count = 5
    }
    enum NDirection
    {
        ND_Up = 0,
        ND_Down = 1,
        ND_Left = 2,
        ND_Right = 3,

        ND_Count = 4
    }

    /// <summary>
    /// Per-button layout record. Being a struct, InitMenuBtns can reuse one local and each Add
    /// stores a copy; a failed TryGetValue yields a default record with go null, which callers
    /// check.
    /// </summary>
    private struct _ButtonInfo
    {
        public ELimitIndex index;
        public GameObject go;
        public NDirection dir;
        public int pos;
    }

    /// <summary>
    /// Lets other code show or hide the main UI without holding a reference to it; a no-op while no
    /// instance is alive.
    /// </summary>
    public static void FireSetMainUIActive(bool bActive)
    {
        if (setMainUIActive != null)
        {
            setMainUIActive(bActive);
        }
    }

    private void Awake()
    {
        // UI width in NGUI units at a screen height of 640, clamped to at least 960, then halved,
        // all in integer math. For 1920x1080: 1228800 / 1080 = 1137, offset 568; a 1024x768 screen
        // gives 853, clamped to 960, offset 480.
        SCREEN_LEFT_RIGHT_OFFSET = Math.Max(Screen.width * 640 / Screen.height, 960) / 2;
        MessageHelper.AddListener<int>(MessageName.MN_TaskLevelOpen, OnLimitMenuOpend);
        // The story-change listener is only needed until guide 0 is finished; OnDestroy removes it
        // in either case.
        if (!PlayerData.Instance().IsGuideFinish(0))
            MessageHelper.AddListener<int>(MessageName.MN_StoryIDChanged, OnStroyChanged);
        InitBtnsBeMerged();
        // InitBtnPosition needs SCREEN_LEFT_RIGHT_OFFSET from above and must run before
        // InitMenuBtns, which parks every button at the UsingStartBtn* coordinates computed here.
        InitBtnPosition();
        InitMenuBtns();
        setMainUIActive = new UIMain.SetMainUIActive(setActive);

        // Seed the buttons that stay visible when the toolbar collapses; BindExpandPrompt badges
        // the expand button once this list grows past these nine.
        m_lKeepInSightBtns.Add(m_kBtnChat);
        m_lKeepInSightBtns.Add(m_kBtnMail);
        m_lKeepInSightBtns.Add(m_kBtnFriend);
        m_lKeepInSightBtns.Add(m_kBtnGuild);
        m_lKeepInSightBtns.Add(m_kBtnDispatch);
        m_lKeepInSightBtns.Add(m_kBtnArena);
		m_lKeepInSightBtns.Add(m_kBtnChallenge);
        m_lKeepInSightBtns.Add(m_kBtnManor);
        m_lKeepInSightBtns.Add(m_kBtnHero);

        // The team timer starts hidden; SetTeamBattleTime shows it for the join and fight states
        // and OnUpdateRewardTime for ready.
        m_kBtnTeamTime.gameObject.SetActive(false);
        SetTeamBattleTime();
        CheckGuildWarState();

        // Only a LAN connection attaches a click handler to the test button (it runs
        // CheckTeamState); the button starts hidden in both branches.
        if (SYSServerSystem.Instance().BeConnectLan)
        {
            m_kBtnTest.SetActive(false);
            UIEventListener.Get(m_kBtnTest).onClick += OnTest;
        }
        else
		{
			m_kBtnTest.SetActive(false);
        }

        // Start of the 3 second window during which GetNewMenuOpend holds back unlock animations.
        m_fDelayGuide = Time.time;
        // Snapshot which nav NPCs are already open, so UpdateNPCOpenStatus reacts only to ones
        // that open later.
        InitNPCOpenStatus();
        Singleton<SYSChat>.Instance().CreateWelcomeMsg();

        InitTimeZone();
    }

    private void InitNPCOpenStatus()
    {
        for (int i = 0; i < iMaxNavNPCAmount; ++i)
        {
            isNPCOpen[i] = IsNPCOpen(i);
        }
    }
    /// <summary>
    /// Nav NPC rows are 1-based, so slot 0 reads row 1. An NPC whose function id is 0 counts as
    /// open; otherwise getNavNpcStatus in ut_ui.lua decides, and a missing row or a null or empty
    /// Lua result counts as closed.
    /// </summary>
    private bool IsNPCOpen(int index)
    {
        CSVNavNPC.Item navNPC = CSVNavNPC.Instance().GetItem(index + 1);
        if (navNPC == null)
            return false;
        CSVNPC.Item npc = CSVNPC.Instance().GetItem(navNPC.iNPCID);
        int nFuncid = npc.nFunction;

        if (nFuncid == 0)
        {
            return true;
        }

        object[] res1 =
            Singleton<ScriptMgr>.Instance().CallStaticFunc("ut_ui.lua", "getNavNpcStatus",new object[]{nFuncid});
        if (res1 == null || res1.Length < 1)
        {
            return false;
        }

        // The first Lua result must be a bool; any other type makes this cast throw
        // InvalidCastException.
        return (bool)res1[0];
    }

    void OnTest(GameObject kGo)
    {
        CheckTeamState();
    }

    /// <summary>
    /// Target of the static setMainUIActive delegate.
    /// </summary>
    void setActive(bool bActive)
    {
        this.gameObject.SetActive(bActive);
    }

    /// <summary>
    /// Sets the team-battle icons, timer colour and start time from the latest room info. With no
    /// info yet it hides the timer and asks the server; Update calls this again when the team-info
    /// dirty flag moves. Ready clears m_nTeamTime, so OnUpdateRewardTime shows the ready notice;
    /// join and fight keep start_match_time for the elapsed counter, and any other state hides the
    /// timer.
    /// </summary>
    void SetTeamBattleTime()
    {
        SCNotifyGlobalRoomInfo teamInfo = Singleton<SYSGuildTeamBattleSystem>.Instance().GetTeamInfo();
        if (null == teamInfo)
        {
            InitTime();
            Singleton<SYSGuildTeamBattleSystem>.Instance().OnReqTeamBattleWarInfo();
            return;
        }

        m_eTeamState = (ERoomState)Singleton<SYSGuildTeamBattleSystem>.Instance().GetTeamInfoState();
        
        if (m_eTeamState == ERoomState.ERS_TeamReady)
        {
            m_kIconFight.SetActive(false);
            m_kIconWait.SetActive(true);
            m_kLabTime.color = Color.white;
            m_nTeamTime = 0;
        }
        else if (m_eTeamState == ERoomState.ERS_TeamJoin)
        {
            m_kIconFight.SetActive(false);
            m_kIconWait.SetActive(true);
            m_kLabTime.color = Color.white;
            m_kBtnTeamTime.SetActive(true);
            m_nTeamTime = teamInfo.start_match_time;
        }
        else if (m_eTeamState == ERoomState.ERS_TeamFight)
        {
            m_kIconFight.SetActive(true);
            m_kIconWait.SetActive(false);
            m_kLabTime.color = Color.yellow;
            m_kBtnTeamTime.SetActive(true);
            m_nTeamTime = teamInfo.start_match_time;
        }
        else
        {
            InitTime();
        }
    }

    /// <summary>
    /// Re-enabling clears m_bShowGuiding, so a guide interrupted by hiding the HUD can be started
    /// again by checkGuide, and refreshes state that may have changed while hidden.
    /// </summary>
    void OnEnable()
    {
        m_bShowGuiding = false;
        Singleton<SdkInterface>.Instance().ShowOrHideFloatingIcon(true);
        SetTeamBattleTime();
        CheckGuildWarState();
        updateCardFlag();
        CheckActivityReward();
        
    }

    void OnPress(bool bPressed)
    {

    }

    void OnDisable()
    {
        // Hides the SDK floating icon that OnEnable showed.
        Singleton<SdkInterface>.Instance().ShowOrHideFloatingIcon(false);
    }

    /// <summary>
    /// Derives all working coordinates. With offset 568: UsingStartBtnRightX = 568 + 75 + 25 = 668
    /// and the left start is -668; the expand button goes to x 518 at y UsingStartBtnDownY + 150,
    /// the head button to -668 + 150 + 27 = -491, and the Go button to 668 - 150 - 25 = 493.
    /// </summary>
    void InitBtnPosition()
    {
        int i = 0;
        m_fOffsetX = UIUtility.GetDockOffsetX();
        // Bottom slots shift sideways by the dock offset from UIUtility.GetDockOffsetX; with an
        // offset of 40, slot 0 becomes 335 + 40 = 375.
        for (i = 0; i < m_fUsingBtnDownDirection.Length; ++i)
        {
            m_fUsingBtnDownDirection[i] = m_fBtnDownDirection[i] + m_fOffsetX;
        }

        // Left slots move by -m_fOffsetY and right slots by +m_fOffsetY.
        for (i = 0; i < m_fUsingBtnLeftDirection.Length; ++i)
        {
            m_fUsingBtnLeftDirection[i] = m_fBtnLeftDirection[i] - m_fOffsetY;
        }
        for (i = 0; i < m_fUsingBtnRightDirection.Length; ++i)
        {
            m_fUsingBtnRightDirection[i] = m_fBtnRightDirection[i] + m_fOffsetY;
        }

        VUsingBtnInterval = VBtnInterval;
        HUsingBtnInterval = HBtnInterval;

        VUsingHideStep = VHideStep;
        HUsingHideStep = HHideStep;
        UsingStartBtnDownY = StartBtnDownY - m_fOffsetY;
        UsingStartBtnRightX = SCREEN_LEFT_RIGHT_OFFSET + HUsingHideStep / 2f + GO_BTN_OFFSET;
        UsingStartBtnLeftX = -UsingStartBtnRightX;
        UsingHideSpeed = HideSpeed;
        UsingCenterToBoundarySpeed = CenterToBoundarySpeed;

        {
            Vector3 vPos = m_kBtnToolbarExpand.transform.localPosition;
            vPos.x = UsingStartBtnRightX - HUsingHideStep;
            vPos.y = UsingStartBtnDownY + VUsingHideStep;
            m_kBtnToolbarExpand.transform.localPosition = vPos;
        }

        {
            m_kBtnHead.transform.localPosition = new Vector3(UsingStartBtnLeftX + HUsingHideStep + HEAD_BTN_OFFSET,
                m_kBtnHead.transform.localPosition.y, m_kBtnHead.transform.localPosition.z);
        }

        {
            m_kBtnGo.transform.localPosition = new Vector3(UsingStartBtnRightX - HUsingHideStep - GO_BTN_OFFSET,
                m_kBtnGo.transform.localPosition.y, m_kBtnGo.transform.localPosition.z);
        }

        
    }

    void LoadStoryMSG()
    {
    }
    void Start()
    {
        m_kBtnReturn.SetActive(false);
        // Making this object NGUI's generic event handler lets UIListen attach OnGenerickClick to
        // it.
        UICamera.genericEventHandler = gameObject;
        UIListen();
        // Builds the edge lists and always leaves the toolbar expanded; HideBar then collapses it
        // if that was the saved state.
        ResetBtnsPosition();
        LoadStoryMSG();
        m_kPlayerName.text = string.Empty;

        int idAvatar = PlayerData.Instance().GetCharAvatarID();
        string texName = SYSInfoSystem.Instance().GetHeadSprite(idAvatar);
        // Head portrait comes from the avatar's head sprite name under Players/.
        RenderUtility.LoadUITexture(m_kTexHead, "Players/" + texName, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        m_kFindPathState.gameObject.SetActive(false);
        StartCoroutine(HideBar());


        // Shift the chat panel by the same dock offset used for the bottom slots, in the opposite
        // direction.
        m_kPanelChat.gameObject.transform.localPosition -= new Vector3(UIUtility.GetDockOffsetX(), 0, 0);

        SYSBuduiSystem.m_nQueryPlan = Singleton<SYSBuduiSystem>.Instance().GetUsingPlan();


        m_kTexFindPath.MakePixelPerfect();

        // Record the ranking login time only when none has been set yet.
        if (Singleton<SYSRankingSystem>.Instance().GetStartTime() == 0)
        {
            Singleton<SYSRankingSystem>.Instance().SetLoginStartTime(Singleton<UT_TimeSystem>.Instance().GetServerTime());
        }

        InitAdvertisement();
    }
    void InitTime()
    {
        m_nTeamTime = 0;
        m_kBtnTeamTime.SetActive(false);
    }
    /// <summary>
    /// Waits frame by frame until the expand button has an Animation child that is not playing;
    /// with no Animation component it keeps waiting. Then, if the toolbar state saved by OnDestroy
    /// was collapsed and the toolbar is currently expanded, it collapses it once.
    /// </summary>
    IEnumerator HideBar()
    {
        while (true)
        {
            Animation ani = m_kBtnToolbarExpand.GetComponentInChildren<Animation>();
            if (ani == null || ani.isPlaying)
            {
                yield return null;
            }
            else
            {
                break;
            }
        }


        if (!SYSInfoSystem.Instance().m_bToolBarState && m_bButtonExpanded != SYSInfoSystem.Instance().m_bToolBarState)
        {
            ManageBtnExpand();
        }
    }
    void UIListen()
    {
        // Most buttons use onPress, so their handlers receive both press and release and filter on
        // bPress; the expand and team-timer buttons use onClick instead.
        UIEventListener.Get(m_kBtnToolbarExpand).onClick += onExpandBtnClick;    
        UIEventListener.Get(m_kBtnTask).onPress += OnBtnGoClick;
        UIEventListener.Get(m_kBtnTroop).onPress += OnBtnTroopClick;
        UIEventListener.Get(m_kBtnTech).onPress += OnBtnTechClick;
        UIEventListener.Get(m_kBtnCard).onPress += OnCardBtnClick;
        UIEventListener.Get(m_kBtnManor).onPress += OnBtnClickResProduce;
        UIEventListener.Get(m_kBtnChallenge).onPress += OnBtnClickBossChallenge;
        UIEventListener.Get(m_kBtnLottery).onPress += OnBtnLotteryClick;
        UIEventListener.Get(m_kBtnHero).onPress += OnBtnHeroClick;
        UIEventListener.Get(m_kBtnFriend).onPress += OnBtnFriendClick;
        UIEventListener.Get(m_kBtnHead).onPress += OnBtnHeadClick;
        UIEventListener.Get(m_kActivityBtn.gameObject).onPress += OnBtnActivityClick;
        UIEventListener.Get(m_kActivityBtn2.gameObject).onPress += OnBtnActivityClick;
        UIEventListener.Get(m_kNormalGiftPackage).onPress += OnNormalGiftPackage;
        UIEventListener.Get(m_kNavBtn.gameObject).onPress += OnBtnNavClick;
        UIEventListener.Get(m_kBtnMail).onPress += OnBtnMailClick;
        UIEventListener.Get(m_kBtnArena).onPress += OnBtnArenaClick;
        UIEventListener.Get(m_kBtnRemotePlayers).onPress += OnBtnRemotePlayersClick;
        UIEventListener.Get(m_kBtnShop).onPress += OnClickShop;
        

        UIEventListener.Get(UICamera.genericEventHandler).onPress += OnGenerickClick;
        UIEventListener.Get(m_kButton).onPress += OnPanelClick;
        UIEventListener.Get(m_kConfigBtn).onPress += OnConfig;
        UIEventListener.Get(m_kBtnSmriti).onPress += OnSmriti;
        UIEventListener.Get(m_kBtnChat).onPress += OnBtnChat;
        UIEventListener.Get(m_kBtnAdvStar).onPress += OnBtnAdvStar;
        UIEventListener.Get(m_kBtnWeapon).onPress += OnBtnWeapon;
        UIEventListener.Get(m_kBtnGuild).onPress += OnBtnGuild;
        UIEventListener.Get(m_kBtnDispatch).onPress += OnBtnDispatch;
        UIEventListener.Get(m_kBtnFactory).onPress += OnBtnFactory;
        UIEventListener.Get(m_kBtnTeamTime).onClick += OnTeamBattle;

        // Channel-specific buttons are shown only for the matching channel, but their handlers are
        // attached in every case.
        m_kBtnKakaoRank.SetActive(CSVUtility.IsKakao());
        UIEventListener.Get(m_kBtnKakaoRank).onPress += OnBtnKakaoRank;
        m_kBtnLine.SetActive(SdkSource.SelteNor_LINE_GooglePlay == Singleton<SdkInterface>.Instance().Data.ChannelType);
        UIEventListener.Get(m_kBtnLine).onPress += OnBtnLine;

        // Plain assignment, not +=, so this replaces any press handler already on the return
        // button.
        UIEventListener.Get(m_kBtnReturn).onPress = OnShowPlayerReturn;

        RegionLanguage language = Singleton<SdkInterface>.Instance().Data.Language;
        // The social invite button is never shown or wired for Japanese; other languages show it
        // only when the SDK reports support.
        switch (language)
        {
            case RegionLanguage.Japanese:
                break;
            default:
                {
                    bool bHas = Singleton<SdkInterface>.Instance().CallSdkMethodReturnBool(SdkExtensionMethod.HasFacebook);
                    if (bHas)
                    {
                        m_kBtnFacebook.SetActive(true);
                        UIEventListener.Get(m_kBtnFacebook).onPress += OnShowFaceBookUI;
                    }
                    else
                    {
                        m_kBtnFacebook.SetActive(false);
                    }
                }
                break;
        }

    }

    /// <summary>
    /// Opens one of two invite screens depending on the SDK type.
    /// </summary>
    void OnShowFaceBookUI(GameObject go, bool bPress)
    {
        if (bPress || m_bShowGuiding)
            return;

        if (SYSInfoSystem.Instance().IsCAHsdktype())
        {
            Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_USA_facebook);
        }
        else
        {
			Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Invite, -1, -1);
        }
    }

    /// <summary>
    /// No duplicates: a button already present, for example one of the nine seeded in Awake, is not
    /// added again.
    /// </summary>
    void AddKeepInSightBtns(GameObject go)
    {
        if (!m_lKeepInSightBtns.Contains(go))
        {
            m_lKeepInSightBtns.Add(go);
        }
    }

    /// <summary>
    /// A button leaving the keep-in-sight list while the toolbar is collapsed is sent back with the
    /// rest of its edge by ReturnToUnBind.
    /// </summary>
    void RemoveKeepInSightBtns(GameObject go)
    {
        if (m_lKeepInSightBtns.Contains(go))
        {
            m_lKeepInSightBtns.Remove(go);

            ReturnToUnBind(go);
        }
    }

    /// <summary>
    /// Only matters while collapsed: searches the bottom, right, then left lists and calls that
    /// edge's Blink method on the first button that matches.
    /// </summary>
    void ReturnToUnBind(GameObject go)
    {
        if (m_bButtonExpanded)
            return;

        foreach (UIMainButton b in m_lDownBtns)
        {
            if (b.m_kButton == go)
            { b.BlinkDown(); return; }
        }

        foreach (UIMainButton b in m_lRightBtns)
        {
            if (b.m_kButton == go)
            { b.BlinkRight(); return; }
        }

        foreach (UIMainButton b in m_lLeftBtns)
        {
            if (b.m_kButton == go)
            { b.BlinkLeft(); return; }
        }
    }

    /// <summary>
    /// No request-list object leaves the badge untouched; an object with a null list clears the
    /// badge without touching keep-in-sight; a non-empty list badges the friend button and keeps it
    /// in sight, an empty one undoes both.
    /// </summary>
    void BindFriendPrompt()
    {
        FriendReqList reqlist = PlayerData.Instance().GetDataObject<FriendReqList>(DataTypeIndex.DTI_FriendReqList);
        if (reqlist == null)
            return;
        if (reqlist.kFriendReqList == null)
        {
            UIPromptManager.BindPrompt(m_kBtnFriend, false);
            return;
        }
        int count = reqlist.kFriendReqList.Count;
        if (count > 0)
        {
            UIPromptManager.BindPrompt(m_kBtnFriend, true);
            AddKeepInSightBtns(m_kBtnFriend);
        }
        else
        {
            UIPromptManager.BindPrompt(m_kBtnFriend, false);
            RemoveKeepInSightBtns(m_kBtnFriend);
        }
    }

    /// <summary>
    /// No accredit info or no cards shows the ask-style prompt; otherwise any card with a non-zero
    /// event_id badges the button, and if none has one the badge is cleared.
    /// </summary>
    void BindDispatchPrompt()
    {
        SCAccreditCardInfo info = Singleton<SysDispatch>.Instance().GetAccreditCardInfo();
        if(info == null || info.AccreditCards == null || info.AccreditCards.Count == 0)
        {
            UIPromptManager.BindPromptForAsk(m_kBtnDispatch, true);
        }
        else
        {
            for (int i = 0; i < info.AccreditCards.Count; ++i)
            {
                int event_idx = (int)info.AccreditCards[i].event_id;
                if(event_idx != 0)
                {
                    UIPromptManager.BindPrompt(m_kBtnDispatch, true);
                    return;
                }
            }

            UIPromptManager.BindPrompt(m_kBtnDispatch, false);
        }
        
    }

    /// <summary>
    /// Badge and keep in sight while free draws remain or the god lottery value has reached 100; 0
    /// free draws with a value of 99 clears both.
    /// </summary>
    void BindLotteryCardPrompt()
    {
        int coinCount = SYSInfoSystem.Instance().GetFreeLotteryCount();
        int godValue = SYSInfoSystem.Instance().GetGodLotteryValue();
        if (coinCount > 0 || godValue >= 100)
        {
            UIPromptManager.BindPrompt(m_kBtnLottery, true);
            AddKeepInSightBtns(m_kBtnLottery);
        }
        else
        {
            UIPromptManager.BindPrompt(m_kBtnLottery, false);
            RemoveKeepInSightBtns(m_kBtnLottery);
        }
    }

    /// <summary>
    /// Badge the troop button when fewer warriors are deployed than the limit value stored under
    /// LI_Begin, or when the suicong or weapon slot is empty.
    /// </summary>
    void BindTroopPrompt()
    {
        if (SYSBuduiSystem.GetWarriorCountInTroop() < PlayerData.Instance().GetIndexLimitValue((int)ELimitIndex.LI_Begin) ||
            SYSBuduiSystem.IsSuicongEmpty() || SYSBuduiSystem.IsWeaponEmpty())
        {
            UIPromptManager.BindPrompt(m_kBtnTroop, true);
            AddKeepInSightBtns(m_kBtnTroop);
        }
        else
        {
            UIPromptManager.BindPrompt(m_kBtnTroop, false);
            RemoveKeepInSightBtns(m_kBtnTroop);
        }
    }

    void BindManorPrompt()
    {
        bool bShouldBind = Singleton<SysResProduce>.Instance().HasNotice();
        UIPromptManager.BindPrompt(m_kBtnManor, bShouldBind);
    }

    /// <summary>
    /// Last badge state sent for the mail button; BindPrompt runs only on a change, so an initial
    /// state of no unread mail never sends an explicit false.
    /// </summary>
    bool m_bPromptMail = false;
    void BindMailPrompt()
    {
        bool bShouldBind = false;
        foreach (MailData mail in Singleton<SYSMailSystem>.Instance().GetMails().Values)
        {
            if (mail.iReadFlag == 0)
            {
                bShouldBind = true;
                break;
            }
        }

        if (m_bPromptMail != bShouldBind)
        {
            m_bPromptMail = bShouldBind;
            UIPromptManager.BindPrompt(m_kBtnMail, bShouldBind);
        }
    }

    /// <summary>
    /// While collapsed, the expand button is badged once more than nine buttons must stay in sight,
    /// e.g. the nine seeded in Awake plus the troop button; with nine or fewer its previous badge
    /// is left as it was. Expanding always clears it.
    /// </summary>
    void BindExpandPrompt()
    {
        if (!m_bButtonExpanded)
        {
            if (m_lKeepInSightBtns.Count > 9)
            {
                UIPromptManager.BindPrompt(m_kBtnToolbarExpand, true);
            }
        }
        else
        {
            UIPromptManager.BindPrompt(m_kBtnToolbarExpand, false);
        }
    }

    void updateNewWorldMsg(int nId)
    {
    }

    IEnumerator clock()
    {
        yield return new WaitForSeconds(10f);
    }

    /// <summary>
    /// Shows story guide 0 when the story id reaches Task/story_guide from the ini config (default
    /// 21); m_bIsShowStoryGuide stops it from showing twice.
    /// </summary>
    void OnStroyChanged(int nCurId)
    {
        int nConfigId = Singleton<UT_IniConfigSystem>.Instance().GetIntValue("Task", "story_guide", 21);
        if (nCurId == nConfigId && m_bIsShowStoryGuide)
        {
            Game.Instance().GetGuide().Show(0, gameObject);
            m_bIsShowStoryGuide = false;
        }
    }

    void OnSmriti(GameObject go, bool bPress)
    {
        if (bPress || m_bShowGuiding)
            return;

        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_CARD_SMRITI);
    }

    void OnConfig(GameObject go, bool bPress)
    {
        if (bPress || m_bShowGuiding)
            return;

        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_CONFIG);
    }

    /// <summary>
    /// Clears the static guide flag so a new instance is not blocked, detaches listeners, and saves
    /// the expanded state that the next instance's HideBar restores.
    /// </summary>
    void OnDestroy()
    {
        isOnGuideUI = false;
        MessageHelper.RemoveListener<int>(MessageName.MN_TaskLevelOpen, OnLimitMenuOpend);
        MessageHelper.RemoveListener<int>(MessageName.MN_StoryIDChanged, OnStroyChanged);
        UIMain.setMainUIActive = null;
        SYSInfoSystem.Instance().m_bToolBarState = this.m_bButtonExpanded;
    }


    /// <summary>
    /// Last max military-order limit shown; starts at 1, so updateAssetsDisplay refreshes when the
    /// real limit differs.
    /// </summary>
    int m_iMaxJunLinLimitDirtyFlag = 1;

    void Update()
    {
        // On first login, once no scene is loading and at least one ZhengTao activity exists,
        // clear the flag and open a 3 second window in which the activity-button effect may be
        // switched on.
        if (SYSInfoSystem.Instance().m_bFirstLogin)
        {
            if (!Game.Instance().IsLoadingScene() && Singleton<SYSActivitySystem>.Instance().GetActivityCount(EActivityShowType.EAST_ZhengTao) > 0)
            {
                SYSInfoSystem.Instance().m_bFirstLogin = false;
                m_fDieTime = Time.time + 3f;
            }
        }

        if (m_fDieTime > Time.time && !m_kFxActivityBtn2.activeSelf && PlayerData.Instance().GetReservedInt32Value(0) > 0)
        {
            m_kFxActivityBtn2.SetActive(true);
        }

        // Shop and remote-player buttons appear once the task index passes Task/story_shop
        // (default 70). The hide test parses as (shop active and index below nID) or loading or
        // special UI, so loading or the special UI hides them whatever the task. With nID 70: 71
        // shows them, 69 hides them, 70 leaves them as they are.
        int nID = Singleton<UT_IniConfigSystem>.Instance().GetIntValue("Task", "story_shop", 70);
        if (!m_kBtnShop.activeSelf && Singleton<SYSTaskSystem>.Instance().GetCurrentTaskIndex() > nID)
        {
            m_kBtnRemotePlayers.SetActive(true);
            m_kBtnShop.SetActive(true);
        }
        else if (m_kBtnShop.activeSelf && Singleton<SYSTaskSystem>.Instance().GetCurrentTaskIndex() < nID || (Game.Instance().IsLoadingScene() || SYSInfoSystem.Instance().m_bShowSpecialUI))
        {
            m_kBtnRemotePlayers.SetActive(false);
            m_kBtnShop.SetActive(false);
        }

        // A change to user data clears the name label.
        int iDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_User);
        if (iDirtyFlag != m_iPlayDirtyFlag)
        {
            m_kPlayerName.text = string.Empty;
            m_iPlayDirtyFlag = iDirtyFlag;
        }

        int nTeamInfoFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_TeamInfo);
        if (m_nTeamInfoFlag != nTeamInfoFlag)
        {
            m_nTeamInfoFlag = nTeamInfoFlag;
            SetTeamBattleTime();
        }

        int nGuildWarFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildWarState);
        if (m_nGuildWarFlag != nGuildWarFlag)
        {
            m_nGuildWarFlag = nGuildWarFlag;
            CheckGuildWarState();
        }

        int iCardDirtyFlag = Singleton<SYSCardSystem>.Instance().GetDirtyFlag();
        if (iCardDirtyFlag != m_iCardDirtyFlag)
        {
            m_iCardDirtyFlag = iCardDirtyFlag;
            updateCardFlag();
        }

        // Gift badge only while gift packages are unlocked: on when the system wants the main
        // prompt and the player has not yet entered the gift screen.
        if (SYSInfoSystem.Instance().IsOpened((int)ELimitIndex.LI_GiftPackage))
        {
            if (Singleton<SYSGiftPackageSystem>.Instance().ShouldShowMainGiftPrompt() && !SYSInfoSystem.Instance().m_bInteredGift)
            {
                UIPromptManager.BindPrompt(m_kNormalGiftPackage, true);
            }
            else
                UIPromptManager.BindPrompt(m_kNormalGiftPackage, false);
        }
        
        // Per-frame refreshers; most of them return early unless their dirty flag or timer has
        // moved.
        updateAssetsDisplay();
        updateTask();
        updateZhanliInfo();
        updateMailBtn();
        updateFriendBtn();
        updateBtns();
        checkGuide();
        ChangeFindPathState();
        updateEvaluate();
        BindExpandPrompt();
        updateDispatchBtn();
        _UpdateWarFx();
        OnUpdateRewardTime();
        UpdateNPCOpenStatus();
        UpdateSystemTime();
        updateGiftPackage();
        updatePlayerReturn();
    }

    void updateGiftPackage()
    {
        bool bOpened = SYSInfoSystem.Instance().IsOpened((int)ELimitIndex.LI_GiftPackage);
        m_kNormalGiftPackage.SetActive(bOpened);
    }

    /// <summary>
    /// Hides the return button when there is no return info, its type is 0, or server time is past
    /// closeDate. Otherwise the button is shown, badged when no caller id is set or either reward
    /// kind is claimable.
    /// </summary>
    void updatePlayerReturn()
    {
        if (Singleton<SYSPlayerReturn>.Instance().GetReturnInfo() == null
            || Singleton<SYSPlayerReturn>.Instance().GetReturnInfo().returnType == 0
            || Singleton<UT_TimeSystem>.Instance().GetServerTime() > Singleton<SYSPlayerReturn>.Instance().GetReturnInfo().closeDate)
        {
            m_kBtnReturn.SetActive(false);
            return;
        }

        bool bHasReward = false;
        if (Singleton<SYSPlayerReturn>.Instance().GetCallerID() == 0 
            || Singleton<SYSPlayerReturn>.Instance().IsHaveRewardToGet(true)
            || Singleton<SYSPlayerReturn>.Instance().IsHaveRewardToGet(false))
        {
            bHasReward = true;
        }

        UIPromptManager.BindPrompt(m_kBtnReturn, bHasReward);
       
        m_kBtnReturn.SetActive(true);
    }
    
    /// <summary>
    /// Badge and keep in sight the card button when GetAllRichCardGuid returns any entries and
    /// cards are unlocked; otherwise clear both.
    /// </summary>
    void updateCardFlag()
    {
        int iCount = Singleton<SYSCardSystem>.Instance().GetAllRichCardGuid().Count;
        if ((iCount > 0) && SYSInfoSystem.Instance().IsOpened((int)ELimitIndex.LI_Card))
        {
            UIPromptManager.BindPrompt(m_kBtnCard, true);
            AddKeepInSightBtns(m_kBtnCard);
        }
        else
        {
            UIPromptManager.BindPrompt(m_kBtnCard, false);
            RemoveKeepInSightBtns(m_kBtnCard);
        }
    }

    /// <summary>
    /// Opens the evaluate screen on each frame ResetShowEvaluteUI returns true.
    /// </summary>
    void updateEvaluate()
    {
        if (!SYSInfoSystem.Instance().ResetShowEvaluteUI())
        {
            return;
        }
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Evaluate);
    }

    int m_nMailDirtyflag;
    /// <summary>
    /// Rescans mails only when the mail system's dirty counter changes; the cache starts at 0.
    /// </summary>
    void updateMailBtn()
    {
        int iMailDirty = Singleton<SYSMailSystem>.Instance().GetDirty();
        if (m_nMailDirtyflag == iMailDirty)
        {
            return;
        }

        BindMailPrompt();
        m_nMailDirtyflag = iMailDirty;
    }

    int m_nFriendDirtyFlag;
    /// <summary>
    /// Same pattern for friend requests. updateAssetsDisplay checks this same flag, so whichever
    /// runs first after a change refreshes and the other sees it already cached.
    /// </summary>
    void updateFriendBtn()
    {
        int iFrindDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_FriendReqList);
        if (m_nFriendDirtyFlag == iFrindDirty)
        {
            return;
        }
        BindFriendPrompt();
        m_nFriendDirtyFlag = iFrindDirty;
    }

    void updateDispatchBtn()
    {
        // Rebuilt every frame with no dirty check.
        BindDispatchPrompt();
    }

    /// <summary>
    /// Mirrors the broadcast panel's visibility from the broadcast data singleton only when its
    /// active-flag counter changes; the -1 seed forces the first sync.
    /// </summary>
    void LateUpdate()
    {
        if (m_nBroadcastActiveDirtyflag != Singleton<UIBroadcastBackstage.BroadcastDataSingleton>.Instance().GetActiveDirtyflag())
        {
            m_kBroadcast.SetActive(Singleton<UIBroadcastBackstage.BroadcastDataSingleton>.Instance().GetActive());
            m_nBroadcastActiveDirtyflag = Singleton<UIBroadcastBackstage.BroadcastDataSingleton>.Instance().GetActiveDirtyflag();
        }
    }

    
    float NPCUpdateInterval = 0;
    /// <summary>
    /// Throttled: deltaTime accumulates until it reaches 1 second, then one pass runs and the timer
    /// resets. Only nav NPCs on the current scene are probed; a closed-to-open change marks the
    /// slot, shows the nav effect, swaps in the NavNPC2 texture and passes the NPC id to Lua as
    /// NewNavNPCOpen. Slots are never set back to false here, so each NPC fires at most once per
    /// instance.
    /// </summary>
    void UpdateNPCOpenStatus()
    {
        if (NPCUpdateInterval < 1.0f)
        {
            NPCUpdateInterval += Time.deltaTime;
            return;
        }

        int iCurSceneID = (int)Game.Instance().GetCurScene();
        for (int i = 0; i < iMaxNavNPCAmount; ++i)
        {
            CSVNavNPC.Item navNPC = CSVNavNPC.Instance().GetItem(i + 1);
            if (navNPC == null)
                continue;

            if (navNPC.iMapID != iCurSceneID)
                continue;

            if (!isNPCOpen[i] && IsNPCOpen(i))
            {
                isNPCOpen[i] = true;

                m_kFxNavNPC.gameObject.SetActive(true);
                RenderUtility.LoadUITexture(m_kTexNavNPC, "UI/Main/NavNPC2", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, "UI/Activity/MiniAllT_Tex");

                Singleton<ScriptMgr>.Instance().RegisterGlobalValue("NewNavNPCOpen",navNPC.iNPCID);
            }
        }

        NPCUpdateInterval = 0;
    }
    private bool m_bPromptManor = false;
    float _fGuildWarFxState = 3.0f;
    /// <summary>
    /// Starts at 3 so the first call evaluates at once, then every 3 seconds. The guild button
    /// effect shows when the guild-war text lookup for the current server time reports it and this
    /// server has joined the war; SetActive runs only on a change.
    /// </summary>
    void _UpdateWarFx()
    {
        _fGuildWarFxState += Time.deltaTime;
        if (_fGuildWarFxState < 3.0f)
        {
            return;
        }
        _fGuildWarFxState = 0.0f;
        string strTemp = string.Empty;
        DateTime curTime = UT_TimeSystem.CTimeToDate(Singleton<UT_TimeSystem>.Instance().GetServerTime());
        bool bShowFx = Singleton<SYSGuildBattleSystem>.Instance().GetTextInfo(EGWTextType.EGWTT_FX, curTime, 0, out strTemp);
        int curServerId = SYSServerSystem.Instance().GetRealServerID();
        if (false == Singleton<SYSGuildBattleSystem>.Instance().IsJionGuildWar(curServerId))
        {
            bShowFx = false;
        }

        if (m_kBtnGuildFX != null && m_kBtnGuildFX.activeSelf != bShowFx)
            m_kBtnGuildFX.SetActive(bShowFx);
    }

    /// <summary>
    /// Waits for 1.5 seconds of accumulated frame time and for no unlock animation, running guide,
    /// scene load or dialog. The troop guide takes priority over the weapon guide, each needing its
    /// button active and its guide unfinished; ResetBtnsPosition first rebuilds the layout and
    /// expands the toolbar so the guided button is on screen.
    /// </summary>
    void checkGuide()
    {
        m_fGuideDelay += Time.deltaTime;

        if (isOnGuideUI || m_bShowGuiding || m_fGuideDelay < 1.5f || Game.Instance().IsLoadingScene())
        {
            return;
        }
        if (!PlayerData.Instance().IsGuideFinish((int)EGuideType.GT_Troop)
            && m_kBtnTroop.activeSelf && !m_bShowGuiding && !Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_Dialog))
        {
            ResetBtnsPosition();
            Game.Instance().GetGuide().Show((int)EGuideType.GT_Troop);
            m_bShowGuiding = true;
        }
        else if (!PlayerData.Instance().IsGuideFinish((int)EGuideType.GT_Weapon) 
            && m_kBtnWeapon.activeSelf && !m_bShowGuiding 
            && !Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_Dialog))
        {
            ResetBtnsPosition();
            Game.Instance().GetGuide().Show((int)EGuideType.GT_Weapon);
            m_bShowGuiding = true;
        }
    }

    /// <summary>
    /// Seeded with -1 so the first updateAssetsDisplay and LateUpdate refresh everything.
    /// </summary>
    int m_nAssetsDirtyFlag = -1;
    int m_nLimitDirtyFlag = -1;
    int m_nChallengeDirtyFlag = -1;
    int m_nBuduiDirtyFlag = -1;
    int m_nBroadcastActiveDirtyflag = -1;
    int m_nActivityDirtyFlag = -1;

    void updateAssetsDisplay()
    {
        // Labels refresh when base assets change or the max military-order limit changes.
        if (m_nAssetsDirtyFlag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets) 
            || m_iMaxJunLinLimitDirtyFlag != SYSInfoSystem.Instance().m_iMaxJunLinLimit)
        {
            m_kCardSoulLabel.text = StringHelper.NumberSpilt(SYSInfoSystem.Instance().GetCardSoul());
            m_iMaxJunLinLimitDirtyFlag = SYSInfoSystem.Instance().m_iMaxJunLinLimit;
            m_kOrdersLabel.text = "" + SYSInfoSystem.Instance().GetMilitaryOrder() + "/" + SYSInfoSystem.Instance().m_iMaxJunLinLimit;
            m_kMoneyLabel.text = StringHelper.NumberSpilt(SYSInfoSystem.Instance().GetMoney());
            m_kPlayerName.text = string.Empty;
            m_nAssetsDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets);

            // Slider fill: orders at or above the max pin it to 0.89, which is also where the
            // linear range ends (0.327 + 0.563). Fifty of 100 orders gives 0.5 * 0.563 + 0.327 =
            // 0.6085. A max of 0 with 0 current takes the first branch, so that case never
            // divides.
            float fValue = 0.0f;
            int iCurValue = SYSInfoSystem.Instance().GetMilitaryOrder();
            if (iCurValue >= SYSInfoSystem.Instance().m_iMaxJunLinLimit)
            {
                fValue = 0.89f;
            }
            else
            {
                fValue = (float)iCurValue / (float)SYSInfoSystem.Instance().m_iMaxJunLinLimit * 0.563f;
                fValue += 0.327f;
            }
            m_kProgressLingPai.sliderValue = fValue;
        }
        if (SYSInfoSystem.Instance().IsOpened((int)ELimitIndex.LI_CardLottery))
        {
            BindLotteryCardPrompt();
        }
        // These two only re-cache their flags; nothing else is refreshed for troops or challenges.
        if (m_nBuduiDirtyFlag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops))
        {
            m_nBuduiDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops);
        }

        if (m_nChallengeDirtyFlag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Challenge))
        {
            m_nChallengeDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Challenge);
        }

        if (m_nFriendDirtyFlag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_FriendReqList))
        {
            BindFriendPrompt();
            m_nFriendDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_FriendReqList);
        }

        // The layout is rebuilt when unlock limits change, but not while an unlock is queued or
        // animating, because ResetBtnsPosition clears the lists and slot counters
        // moveUnlockMenuToBoundary relies on. The flag stays uncached meanwhile, so the rebuild
        // happens on the first frame after the queue empties.
        if (m_nLimitDirtyFlag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Limit)&& m_lNewOpenMenus.Count == 0)
        {
            ResetBtnsPosition();
            m_nLimitDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Limit);
        }

        BindChatPrompt();
        BindTroopPrompt();
        BindManorPrompt();
    }

    void updateBtns()
    {
        // Iterating copies keeps each loop valid even if a list changes while its buttons update.
        foreach (UIMainButton btn in m_lDownBtns.ToArray())
        {
            btn.Update();
        }
        foreach (UIMainButton btn in m_lLeftBtns.ToArray())
        {
            btn.Update();
        }
        foreach (UIMainButton btn in m_lRightBtns.ToArray())
        {
            btn.Update();
        }

        // The unlock clone is advanced here too, and the glow effect follows it.
        if (CenterButton != null)
        {
            CenterButton.Update();
            SyncEffectToNewMenuBtn();
        }
        // GetNewMenuOpend returns true at most once per queued unlock because it sets isOnGuideUI,
        // so the clone is created a single time.
        if (GetNewMenuOpend())
        {
            moveUnlockMenuToCenter();
        }

        // Each activity button is toggled to match whether its activity type currently has any
        // entries.
        if (m_kActivityBtn.gameObject.activeSelf != (Singleton<SYSActivitySystem>.Instance().GetActivityCount(EActivityShowType.EAST_HuoDong) > 0))
        {
            m_kActivityBtn.gameObject.SetActive(!m_kActivityBtn.gameObject.activeSelf);
        }

        if (m_kActivityBtn2.gameObject.activeSelf != (Singleton<SYSActivitySystem>.Instance().GetActivityCount(EActivityShowType.EAST_ZhengTao) > 0))
        {
            m_kActivityBtn2.gameObject.SetActive(!m_kActivityBtn2.gameObject.activeSelf);
        }
    }

    void updateZhanliInfo()
    {
        m_kZhanliLabel.text = ConstString.Title_MaxZhanli + PlayerData.Instance().GetReservedInt32Value(0);
    }

    /// <summary>
    /// Static: true from the moment an unlock animation starts until it finishes; it blocks
    /// checkGuide and further unlocks and is readable through IsOnGuideUI.
    /// </summary>
    static bool isOnGuideUI = false;
    public static bool IsOnGuideUI()
    {
        return isOnGuideUI;
    }
    float m_fGuideDelay = 0.0f;

    ChatMsg m_ChatMsg;
    
    bool m_bButtonExpanded = false;

    /// <summary>
    /// Logs an error but still returns the default record (go null) when the index is unmapped or
    /// has no object; callers must check go.
    /// </summary>
    _ButtonInfo findUnlockButton(ELimitIndex index)
    {
        _ButtonInfo info;
        if (!m_mapBtn.TryGetValue(index, out info))
        {
            Debug.LogError("Dont have this button :" + (int)index + ".");
        }
        if (info.go == null)
        {
            Debug.LogError("Dont have this button :" + (int)index + ".");
        }
        return info;
    }
    /// <summary>
    /// FIFO queue of unlock indices waiting for their animation; entry 0 is the one in progress and
    /// is removed when it finishes.
    /// </summary>
    List<ELimitIndex> m_lNewOpenMenus = new List<ELimitIndex>();

    /// <summary>
    /// Advances the unlock sequence on release. The first click sends the clone to its host button
    /// (merged) or its edge slot and moves to DS_First. A later click, once the clone has stopped
    /// and its entry is still queued, finishes: merged buttons play the vanish effect and tear down
    /// 1.5 s later via ResetCenterBtn, while others reveal the real button, destroy the clone and
    /// dequeue at once. Clicks in DS_Second do nothing.
    /// </summary>
    void OnPanelClick(GameObject go, bool bPress)
    {
        if (bPress)
        {
            return;
        }

        if (curStep == DealStep.DS_Idle)
        {
            if (m_listBtnsBeMerged.Contains(curNewOpendMenu))
                MoveToMergedBtn(curNewOpendMenu);
            else
                moveUnlockMenuToBoundary(curNewOpendMenu);
        }
        else if (curStep == DealStep.DS_First)
        {
            if (CenterButton.IsIdleState() && m_lNewOpenMenus.Contains(curNewOpendMenu))
            {
                if (m_listBtnsBeMerged.Contains(curNewOpendMenu))
                {
                    Vector3 pos = Vector3.zero;
                    pos = CenterButton.m_kButton.transform.localPosition;
                    pos.z = -10.0f;
                    m_kNewOpendMenuVanishEffect.transform.localPosition = pos;
                    m_kNewOpendMenuVanishEffect.SetActive(true);

                    // Invoke calls by method name, so renaming ResetCenterBtn would stop this
                    // delayed teardown without a compile error.
                    Invoke("ResetCenterBtn", 1.5f);
                    curStep = DealStep.DS_Second;
                }
                else
                {
                    m_kUnlockPanel.SetActive(false);
                    _ButtonInfo info = findUnlockButton(curNewOpendMenu);
                    if (info.go != null)
                    {
                        info.go.SetActive(true);
                    }

                    if (CenterButton != null)
                    {
                        // Destroy the clone and drop the wrapper so updateBtns and
                        // SyncEffectToNewMenuBtn stop driving it.
                        Destroy(CenterButton.m_kButton);
                        CenterButton.m_kButton = null;
                        CenterButton = null;
                    }
                    curStep = DealStep.DS_Idle;

                    
                    // Dequeue the finished entry; the next one starts once GetNewMenuOpend passes
                    // again.
                    m_lNewOpenMenus.RemoveAt(0);
                    isOnGuideUI = false;
                }
            }
        }
    }
    /// <summary>
    /// Runs 1.5 s after a merged button's vanish effect; same teardown as the direct path, guarded
    /// against an empty queue.
    /// </summary>
    void ResetCenterBtn()
    {
        m_kUnlockPanel.SetActive(false);

        if (CenterButton != null)
        {
            Destroy(CenterButton.m_kButton);
            CenterButton.m_kButton = null;
            CenterButton = null;
        }
        curStep = DealStep.DS_Idle;
        isOnGuideUI = false;

        if (m_lNewOpenMenus.Count > 0)
            m_lNewOpenMenus.RemoveAt(0);
    }

    /// <summary>
    /// Queues an index from the MN_TaskLevelOpen message, rejecting indices with neither a button
    /// nor a merge target; duplicates are queued as sent.
    /// </summary>
    void OnLimitMenuOpend(int iIndex)
    {
        if (!m_mapBtn.ContainsKey((ELimitIndex)iIndex) && !m_listBtnsBeMerged.Contains((ELimitIndex)iIndex))
        {
            Debug.LogError("Out of Level Boundary. Index: " + iIndex);
            return;
        }

        m_lNewOpenMenus.Add((ELimitIndex)iIndex);
    }

    /// <summary>
    /// Not a pure check: when no guide or animation is active, the queue is non-empty, no dialog is
    /// open and 3 seconds have passed since Awake, it claims the head entry by setting isOnGuideUI
    /// and curNewOpendMenu.
    /// </summary>
    bool GetNewMenuOpend()
    {
        if (isOnGuideUI || m_bShowGuiding || m_lNewOpenMenus.Count == 0 || Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_Dialog) ||
            Time.time - m_fDelayGuide < 3.0f)
        {
            return false;
        }
        isOnGuideUI = true;

        curNewOpendMenu = m_lNewOpenMenus[0];

        return true;
    }

    /// <summary>
    /// Keeps the unlock glow on the moving clone, offset by its sliced sprite's local position when
    /// it has one.
    /// </summary>
    public void SyncEffectToNewMenuBtn()
    {
        if (CenterButton != null)
        {
            UISlicedSprite ntTexture = CenterButton.m_kButton.GetComponentInChildren<UISlicedSprite>();
            Vector3 vLocalPosiiton = CenterButton.m_kButton.transform.localPosition;
            if (ntTexture != null)
            {
                vLocalPosiiton += ntTexture.transform.localPosition;
            }
            m_kNewOpendMenuEffect.transform.localPosition = vLocalPosiiton;
        }
    }

    /// <summary>
    /// Expands the toolbar, then clones the unlocked button into the unlock panel at its centre (z
    /// -25). The original is activated only for the copy so the clone starts active, then hidden
    /// until the sequence reveals it. The clone gets OnPanelClick, so clicking it advances the
    /// sequence.
    /// </summary>
    void moveUnlockMenuToCenter()
    {
        if (!m_bButtonExpanded)
        {
            ManageBtnExpand();
        }

        GameObject dest;
        _ButtonInfo info = findUnlockButton(curNewOpendMenu);
        if (info.go == null)
        {
            return;
        }
        info.go.SetActive(true);
        dest = NGUITools.AddChild(m_kUnlockPanel, info.go);
        UIEventListener.Get(dest).onPress += OnPanelClick;
        dest.transform.localPosition = new Vector3(0, 0, -25);
        info.go.SetActive(false);
        CenterButton = new UIMainButton(dest);

        m_kNewOpendMenuVanishEffect.SetActive(false);
        m_kUnlockPanel.SetActive(true);
        m_kNewOpendMenuEffect.SetActive(true);

        m_kNewOpendMenuEffect.transform.localPosition = (dest.transform.localPosition);
        ResourceMgr.ReplayAnimation(m_kNewOpendMenuEffect);
    }

    /// <summary>
    /// Sends the clone to the slot the new button will take. Placed buttons on the same edge with a
    /// higher pos shift to make room (bottom row by HUsingBtnInterval via MoveLeft, side columns by
    /// VUsingBtnInterval via MoveUp) and are counted, and the edge counter drops by that count to
    /// give the target slot. Five bottom buttons placed (nDownCount 5) with two of higher pos gives
    /// slot 3, x = 95 + m_fOffsetX. The lowered counter stays until ResetBtnsPosition recounts.
    /// </summary>
    void moveUnlockMenuToBoundary(ELimitIndex index)
    {
        if (!m_bButtonExpanded)
        {
            ManageBtnExpand();
        }

        _ButtonInfo info;
        Vector3 vPos = Vector3.zero;
        info = findUnlockButton(index);
        if (info.go == null)
        {
            return;
        }

        List<UIMainButton> lBtns = null;
        int changecount = 0;
        if (info.dir == NDirection.ND_Down)
        {
            lBtns = m_lDownBtns;
            vPos.y = UsingStartBtnDownY + VUsingHideStep;
        }
        else if (info.dir == NDirection.ND_Left)
        {
            lBtns = m_lLeftBtns;
            vPos.x = UsingStartBtnLeftX + HUsingHideStep;
        }
        else if (info.dir == NDirection.ND_Right)
        {
            lBtns = m_lRightBtns;
            vPos.x = UsingStartBtnRightX - HUsingHideStep;
        }
        else
        {
            Debug.LogError("Error Direction.");
        }

        // Walks every unlock index strictly between LI_Begin and LI_Max and matches it to a placed
        // button on the same edge.
        for (int i = (int)ELimitIndex.LI_Begin + 1; i < (int)ELimitIndex.LI_Max; ++i)
        {
            _ButtonInfo other;
            if (!m_mapBtn.TryGetValue((ELimitIndex)i, out other))
                continue;
            if (info.go == null)
                continue;
            foreach (UIMainButton button in lBtns.ToArray())
            {
                if (button.m_kButton == other.go && other.pos > info.pos)
                {
                    if (other.dir == NDirection.ND_Down)
                    {
                        button.MoveLeft(HUsingBtnInterval);
                        changecount++;
                    }
                    else if (other.dir == NDirection.ND_Left)
                    {
                        button.MoveUp(VUsingBtnInterval);
                        changecount++;
                    }
                    else if (other.dir == NDirection.ND_Right)
                    {
                        button.MoveUp(VUsingBtnInterval);
                        changecount++;
                    }
                    else
                    {
                        Debug.LogError("Error Direction.");
                    }
                }
            }
        }
        if (info.dir == NDirection.ND_Down)
        {
            nDownCount -= changecount;
            // An out-of-range slot falls back to coordinate 0 and logs an error.
            if (nDownCount >= 0 && nDownCount < m_fUsingBtnDownDirection.Length)
            {
                vPos.x = m_fUsingBtnDownDirection[nDownCount];
            }
            else
            {
                vPos.x = 0;
                Debug.LogError(" Out of boundary");
            }
            Debug.Log("nDownCount:" + nDownCount);
        }
        else if (info.dir == NDirection.ND_Left)
        {
            nLeftCount -= changecount;
            if (nLeftCount >= 0 && nLeftCount < m_fUsingBtnLeftDirection.Length)
            {
                vPos.y = m_fUsingBtnLeftDirection[nLeftCount];
            }
            else
            {
                vPos.y = 0;
                Debug.LogError(" Out of boundary");
            }
        }
        else if (info.dir == NDirection.ND_Right)
        {
            nRightCount -= changecount;
            if (nRightCount >= 0 && nRightCount < m_fUsingBtnRightDirection.Length)
            {
                vPos.y = m_fUsingBtnRightDirection[nRightCount];
            }
            else
            {
                vPos.y = 0;
                Debug.LogError(" Out of boundary");
            }
        }
        else
        {
            Debug.LogError("Error Direction.");
        }

        vPos.z = -25;
        // The clone glides at UsingCenterToBoundarySpeed; OnPanelClick waits for IsIdleState
        // before finishing.
        CenterButton.MoveTo(vPos, UsingCenterToBoundarySpeed);
        curStep = DealStep.DS_First;
    }

    /// <summary>
    /// Opened buttons take the next slot on their edge through Reposition; locked ones are hidden
    /// and take none, so later buttons close the gap. Unmapped indices log an error.
    /// </summary>
    void ShowMenuBtns(ELimitIndex index, bool bShow)
    {
        _ButtonInfo info;
        
        if (!m_mapBtn.TryGetValue(index, out info))
        {
            Debug.LogError("Dont have this button :" + (int)index + ".");
            return;
        }

        if (info.go == null)
        {
            return;
        }

        if (SYSInfoSystem.Instance().IsOpened((int)index))
        {
            Reposition(info.go, info.dir, bShow);
        }
        else
        {
            info.go.SetActive(false);
        }
    }
    int nDownCount = 0;
    int nLeftCount = 0;
    int nRightCount = 0;
    /// <summary>
    /// Consumes the next slot for the edge: the bottom row sets x, side columns set y, and the
    /// other axis keeps the hidden start value from InitMenuBtns. Past the end of the slot array
    /// the coordinate becomes 0 with a warning and the counter does not advance. With bShow false
    /// the slot is still consumed but the button is neither moved nor listed.
    /// </summary>
    void Reposition(GameObject dest, NDirection dir, bool bShow)
    {
        UIMainButton btn;
        UIMainButton btn2;
        UIMainButton btn3;
        Vector3 vPos = dest.transform.localPosition;
        if (dir == NDirection.ND_Down)
        {
            if (nDownCount < m_fUsingBtnDownDirection.Length)
            {
                vPos.x = m_fUsingBtnDownDirection[nDownCount++];
            }
            else
            {
                vPos.x = 0;
                Debug.LogWarning("Out of array");
            }
            if (bShow)
            {
                dest.transform.localPosition = vPos;
                btn = new UIMainButton(dest);
                m_lDownBtns.Add(btn);
            }
        }
        else if (dir == NDirection.ND_Left)
        {
            if (nLeftCount < m_fUsingBtnLeftDirection.Length)
            {
                vPos.y = m_fUsingBtnLeftDirection[nLeftCount++];
            }
            else
            {
                vPos.y = 0;
                Debug.LogWarning("Out of array");
            }
            if (bShow)
            {
                dest.transform.localPosition = vPos;
                btn2 = new UIMainButton(dest);
                m_lLeftBtns.Add(btn2);
            }
        }
        else if (dir == NDirection.ND_Right)
        {
            if (nRightCount < m_fUsingBtnRightDirection.Length)
            {
                vPos.y = m_fUsingBtnRightDirection[nRightCount++];
            }
            else
            {
                vPos.y = 0;
                Debug.LogWarning("Out of array");
            }
            if (bShow)
            {
                dest.transform.localPosition = vPos;
                btn3 = new UIMainButton(dest);
                m_lRightBtns.Add(btn3);
            }
        }
        else
        {
            Debug.LogError("error direction");
        }
    }

    /// <summary>
    /// Rebuilds the layout: returns expanded buttons first, clears the lists and counters, lays out
    /// the fixed set below, whose call order decides slot order, then always expands because
    /// m_bButtonExpanded was just cleared. The merged indices and LI_Stone are not in this set, so
    /// they never take a slot.
    /// </summary>
    void ResetBtnsPosition()
    {
        ResetBtnPosition();
        m_bButtonExpanded = false;
        m_lDownBtns.Clear();
        m_lLeftBtns.Clear();
        m_lRightBtns.Clear();
        nDownCount = 0;
        nLeftCount = 0;
        nRightCount = 0;


        {
            // Bottom row: eight candidates for ten slots.
            ShowMenuBtns(ELimitIndex.LI_Begin,true);
            ShowMenuBtns(ELimitIndex.LI_Tech, true);
            ShowMenuBtns(ELimitIndex.LI_CardLottery, true);
            ShowMenuBtns(ELimitIndex.LI_Card, true);
            ShowMenuBtns(ELimitIndex.LI_Smriti, true);
            ShowMenuBtns(ELimitIndex.LI_AdvStar, true);
            ShowMenuBtns(ELimitIndex.LI_Weapon, true);

            ShowMenuBtns(ELimitIndex.LI_Equipment, true);
            
            // Left column: four candidates for five slots.
            ShowMenuBtns(ELimitIndex.LI_Mail, true);
            ShowMenuBtns(ELimitIndex.LI_Friend, true);
            ShowMenuBtns(ELimitIndex.LI_Chat, true);
            ShowMenuBtns(ELimitIndex.LI_Guild, true);

            // Right column: five candidates for exactly five slots.
            ShowMenuBtns(ELimitIndex.LI_Hero, true);
            ShowMenuBtns(ELimitIndex.LI_Manor, true);
            ShowMenuBtns(ELimitIndex.LI_BossBattle, true);
            ShowMenuBtns(ELimitIndex.LI_Arena, true);
            ShowMenuBtns(ELimitIndex.LI_Dispatch, true);
        }

        if (!m_bButtonExpanded)
        {
            ManageBtnExpand();
        }
        Debug.Log("ResetBtnsPosition:" + nDownCount);
    }

    /// <summary>
    /// After half a second, toggles the toolbar through the expand handler unless the language is
    /// Japanese.
    /// </summary>
    IEnumerator FirstInitBtn()
    {
        yield return new WaitForSeconds(0.5f);
        if(Singleton<SdkInterface>.Instance().Data.Language != RegionLanguage.Japanese)
        {
            onExpandBtnClick(m_kBtnToolbarExpand);
        }
    }

    /// <summary>
    /// -199 matches no task index, so updateTask runs fully on the first frame.
    /// </summary>
    private int m_nCurrentTaskID = -199;
    private int m_nNPCID = -1;
    /// <summary>
    /// Registers each button with its edge and order and parks it at its hidden start coordinate:
    /// bottom buttons at UsingStartBtnDownY, side buttons at the left or right start x. pos
    /// restarts at 0 for the left and the right groups but keeps counting after Dispatch, so the
    /// merged buttons and LI_Stone get pos 5 to 9. Adding an index twice would throw from
    /// Dictionary.Add.
    /// </summary>
    private void InitMenuBtns()
    {
        Vector3 vPos = Vector3.zero;
        int pos = 0;
        _ButtonInfo bi;
        bi.index = ELimitIndex.LI_Begin;
        bi.go = m_kBtnTroop;
        bi.dir = NDirection.ND_Down;
        vPos = bi.go.transform.localPosition;
        vPos.y = UsingStartBtnDownY;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_Begin, bi);

        bi.index = ELimitIndex.LI_Tech;
        bi.go = m_kBtnTech;
        bi.dir = NDirection.ND_Down;
        vPos = bi.go.transform.localPosition;
        vPos.y = UsingStartBtnDownY;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_Tech, bi);

        bi.index = ELimitIndex.LI_Smriti;
        bi.go = m_kBtnSmriti;
        bi.dir = NDirection.ND_Down;
        vPos = bi.go.transform.localPosition;
        vPos.y = UsingStartBtnDownY;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_Smriti, bi);

        bi.index = ELimitIndex.LI_CardLottery;
        bi.go = m_kBtnLottery;
        bi.dir = NDirection.ND_Down;
        vPos = bi.go.transform.localPosition;
        vPos.y = UsingStartBtnDownY;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_CardLottery, bi);

        bi.index = ELimitIndex.LI_Card;
        bi.go = m_kBtnCard;
        bi.dir = NDirection.ND_Down;
        vPos = bi.go.transform.localPosition;
        vPos.y = UsingStartBtnDownY;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_Card, bi);

        bi.index = ELimitIndex.LI_AdvStar;
        bi.go = m_kBtnAdvStar;
        bi.dir = NDirection.ND_Down;
        vPos = bi.go.transform.localPosition;
        vPos.y = UsingStartBtnDownY;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_AdvStar, bi);

        bi.index = ELimitIndex.LI_Weapon;
        bi.go = m_kBtnWeapon;
        bi.dir = NDirection.ND_Down;
        vPos = bi.go.transform.localPosition;
        vPos.y = UsingStartBtnDownY;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_Weapon, bi);

        bi.index = ELimitIndex.LI_Equipment;
        bi.go = m_kBtnFactory;
        bi.dir = NDirection.ND_Down;
        vPos = bi.go.transform.localPosition;
        vPos.y = UsingStartBtnDownY;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_Equipment, bi);

        pos = 0;
        bi.index = ELimitIndex.LI_Mail;
        bi.go = m_kBtnMail;
        bi.dir = NDirection.ND_Left;
        vPos = bi.go.transform.localPosition;
        vPos.x = UsingStartBtnLeftX;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_Mail, bi);

        bi.index = ELimitIndex.LI_Friend;
        bi.go = m_kBtnFriend;
        bi.dir = NDirection.ND_Left;
        vPos = bi.go.transform.localPosition;
        vPos.x = UsingStartBtnLeftX;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_Friend, bi);

        bi.index = ELimitIndex.LI_Chat;
        bi.go = m_kBtnChat;
        bi.dir = NDirection.ND_Left;
        vPos = bi.go.transform.localPosition;
        vPos.x = UsingStartBtnLeftX;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_Chat, bi);

        bi.index = ELimitIndex.LI_Guild;
        bi.go = m_kBtnGuild;
        bi.dir = NDirection.ND_Left;
        vPos = bi.go.transform.localPosition;
        vPos.x = UsingStartBtnLeftX;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_Guild, bi);

        pos = 0;
        bi.index = ELimitIndex.LI_Hero;
        bi.go = m_kBtnHero;
        bi.dir = NDirection.ND_Right;
        vPos = bi.go.transform.localPosition;
        vPos.x = UsingStartBtnRightX;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_Hero, bi);

        bi.index = ELimitIndex.LI_Manor;
        bi.go = m_kBtnManor;
        bi.dir = NDirection.ND_Right;
        vPos.x = UsingStartBtnRightX;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_Manor, bi);

        bi.index = ELimitIndex.LI_BossBattle;
        bi.go = m_kBtnChallenge;
        bi.dir = NDirection.ND_Right;
        vPos = bi.go.transform.localPosition;
        vPos.x = UsingStartBtnRightX;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_BossBattle, bi);

        bi.index = ELimitIndex.LI_Arena;
        bi.go = m_kBtnArena;
        bi.dir = NDirection.ND_Right;
        vPos = bi.go.transform.localPosition;
        vPos.x = UsingStartBtnRightX;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_Arena, bi);

        bi.index = ELimitIndex.LI_Dispatch;
        bi.go = m_kBtnDispatch;
        bi.dir = NDirection.ND_Right;
        vPos = bi.go.transform.localPosition;
        vPos.x = UsingStartBtnRightX;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_Dispatch, bi);

        bi.index = ELimitIndex.LI_CardDecompose;
        bi.go = m_kBtnCardDecompose;
        bi.dir = NDirection.ND_Left;
        vPos = bi.go.transform.localPosition;
        vPos.x = UsingStartBtnLeftX;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_CardDecompose, bi);

        bi.index = ELimitIndex.LI_Advance;
        bi.go = m_kBtnCardAdvance;
        bi.dir = NDirection.ND_Left;
        vPos = bi.go.transform.localPosition;
        vPos.x = UsingStartBtnLeftX;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_Advance, bi);

        bi.index = ELimitIndex.LI_Attendant;
        bi.go = m_kBtnAttendant;
        bi.dir = NDirection.ND_Right;
        vPos = bi.go.transform.localPosition;
        vPos.x = UsingStartBtnRightX;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_Attendant, bi);

        bi.index = ELimitIndex.LI_CardUpgrade;
        bi.go = m_kBtnCardUpgrade;
        bi.dir = NDirection.ND_Down;
        vPos = bi.go.transform.localPosition;
        vPos.y = UsingStartBtnDownY;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_CardUpgrade, bi);

        bi.index = ELimitIndex.LI_Stone;
        bi.go = m_kBtnStone;
        bi.dir = NDirection.ND_Down;
        vPos = bi.go.transform.localPosition;
        vPos.y = UsingStartBtnDownY;
        bi.go.transform.localPosition = vPos;
        bi.pos = pos++;
        m_mapBtn.Add(ELimitIndex.LI_Stone, bi);
    }

    private int m_iTaskID = 0;
    /// <summary>
    /// Hides the task button once the task index passes GetTaskEnd; otherwise works only when the
    /// index changes. A missing story row returns before caching the index, so it is retried every
    /// frame.
    /// </summary>
    void updateTask()
    {
        int nCurTaskID = Singleton<SYSTaskSystem>.Instance().GetCurrentTaskIndex();
        if (nCurTaskID > Singleton<SYSTaskSystem>.Instance().GetTaskEnd())
        {
            if (m_kBtnTask.activeSelf)
            {
                m_kBtnTask.SetActive(false);
            }
            return;
        }

        if (nCurTaskID == m_nCurrentTaskID)
        {
            return;
        }

        CSVStory.Item item1 = CSVStory.Instance().GetItem(nCurTaskID);
        if (item1 == null)
        {
            return;
        }
        CSVNPC.Item item = CSVNPC.Instance().GetItem(item1.nNextNPCID);
        if (item != null)
        {
            if (!m_kBtnTask.activeSelf)
            {
                m_kBtnTask.SetActive(true);
            }
            // Replay the Go effect only when the next NPC differs, not on every task change.
            if (m_nNPCID != item1.nNextNPCID)
            {
                m_kFXGo.SetActive(true);
                ResourceMgr.ReplayAnimation(m_kFXGo);
                m_nNPCID = item1.nNextNPCID;
            }
            // NPC type 2 labels the button with the target level's section name, other types with
            // the NPC name; English and Thai put the name on a second line.
            if (item.iType == 2)
            {
                CSVLevel.Item level = CSVLevel.Instance().GetItem(item1.nNextValue);
                if (level != null)
                {
                    if (Singleton<SdkInterface>.Instance().Data.Language == RegionLanguage.English ||
                        Singleton<SdkInterface>.Instance().Data.Language == RegionLanguage.Thailand)
                    {
                        m_kGoLabel.text = ConstString.ToBattle + ConstString.Colon + "\n" + level.strSectionName;
                    }
                    else
                    {
                        m_kGoLabel.text = ConstString.ToBattle + ConstString.Colon + level.strSectionName;
                    }
                }
            }
            else if (Singleton<SdkInterface>.Instance().Data.Language == RegionLanguage.English ||
                        Singleton<SdkInterface>.Instance().Data.Language == RegionLanguage.Thailand)
            {
                m_kGoLabel.text = ConstString.ToFind + ConstString.Colon + "\n" + item.strName;
            }
            else
            {
                m_kGoLabel.text = ConstString.ToFind + ConstString.Colon + item.strName;
            }
        }
        else
        {
            m_kBtnTask.SetActive(false);
        }

        // Reload the NPC head texture only when its name changed.
        if (m_strLastHeadTex != item1.strNPCTexName)
        {
            RenderUtility.LoadUITexture(m_kNPCHeadTexture, "UI/Main/" + item1.strNPCTexName, RenderUtility.MATERIALTYPE.MT_UNLIT_TEXTRUE);
            m_strLastHeadTex = item1.strNPCTexName;
        }

        m_nCurrentTaskID = nCurTaskID;
    }

    #region UIBtnListener

    /// <summary>
    /// Acts on release with no guide check: hides the Go effect, turns on path-finding and
    /// broadcasts the next task NPC with MN_PlayerGoto.
    /// </summary>
    public void OnBtnGoClick(GameObject go, bool bPress)
    {
        if (bPress)
        {
            return;
        }
        m_kFXGo.SetActive(false);
        Singleton<GameGlobalData>.Instance().SetFindPathState(true);
        CSVNPC.Item item;
        Singleton<SYSTaskSystem>.Instance().GetNextNpcByTask(out item);
        MessageHelper.Broadcast(MessageName.MN_PlayerGoto, item);
    }

    public void OnBtnTroopClick(GameObject go, bool bPress)
    {
        if (bPress || m_bShowGuiding)
            return;

        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_BUDUI);
    }

    public void OnBtnLotteryClick(GameObject go, bool bPress)
    {
        if (bPress || m_bShowGuiding)
            return;

        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_CARD_SHOP);
    }

    public void OnBtnTechClick(GameObject go, bool bPress)
    {
        if (bPress || m_bShowGuiding)
            return;

        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_TECH);
    }
    public void OnCardBtnClick(GameObject go, bool bPress)
    {
        if (bPress || m_bShowGuiding)
            return;

        GameObject kGo = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_CARD_BROWSE, 0, -1);
    }

    public void OnBtnClickResProduce(GameObject go, bool bPress)
    {
        if(bPress || m_bShowGuiding)
            return;

        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_RES_PRODUCE);
        SYSInfoSystem.Instance().AddBtnCount(EBtnClickCount.EBCC_ResBtnCount);
    }

    public void OnBtnClickBossChallenge(GameObject go, bool bPress)
    {
        if(bPress || m_bShowGuiding)
            return;
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_BOSS_CHALLENGE);
        SYSInfoSystem.Instance().AddBtnCount(EBtnClickCount.EBCC_ChallengeBtnCount);
    }

    public void OnBtnHeroClick(GameObject go, bool bPress)
    {
        if (bPress || m_bShowGuiding)
            return;
        GameObject kGo = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_TUITU);
        // The type is set and the click counted only when the screen actually opened.
        if (kGo != null)
        {
            kGo.GetComponent<UITuitu>().SetType(1);
            SYSInfoSystem.Instance().AddBtnCount(EBtnClickCount.EBCC_HeroBtnCount);
        }
    }

    public void OnBtnFriendClick(GameObject go, bool bPress)
    {
        if (bPress || m_bShowGuiding)
            return;
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_FRIEND);
        SYSInfoSystem.Instance().AddBtnCount(EBtnClickCount.EBCC_FriendBtnCount);
    }

    public void OnBtnMailClick(GameObject go, bool bPress)
    {
        if (bPress || m_bShowGuiding)
            return;
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_MAIL);
        SYSInfoSystem.Instance().AddBtnCount(EBtnClickCount.EBCC_MailBtnCount);
    }

    public void OnBtnArenaClick(GameObject go, bool bPress)
    {
        if (bPress || m_bShowGuiding)
            return;
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_ARENA);
        SYSInfoSystem.Instance().AddBtnCount(EBtnClickCount.EBCC_ArenaBtnCount);
        MessageHelper.Broadcast(MessageName.MN_PlayerGoStop);
    }

    void OnBtnHeadClick(GameObject go, bool bPress)
    {
        if (bPress || m_bShowGuiding)
            return;

        // Only a missing UICharacterInfo component is handled; the returned object itself is used
        // directly.
        GameObject kGo = Singleton<UIManager>.Instance().ShowCharInfoUI();
        UICharacterInfo UCInfo = kGo.GetComponent<UICharacterInfo>();
        if (UCInfo == null)
        {
            return;
        }
        UCInfo.SetData();
    }
    public void OnClickShop(GameObject go, bool bPress)
    {
        if (bPress || m_bShowGuiding)
            return;
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_SHOP);
    }

    public void OnBtnActivityClick(GameObject go, bool bPress)
    {
        if (bPress || m_bShowGuiding)
            return;
        // Both activity buttons share this handler and are told apart by the sender.
        if (go == m_kActivityBtn)
            Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_ACTIVITY_BASE);
        else
            Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_ACTIVITY_GAME).GetComponent<UIActivityMain>();
    }

    private void OnNormalGiftPackage(GameObject go, bool bPress)
    {
        if (bPress || m_bShowGuiding)
            return;

        Singleton<SYSGiftPackageSystem>.Instance().OnReqGiftList();
    }

    public void OnBtnNavClick(GameObject go, bool bPress)
    {
        if (bPress || m_bShowGuiding)
            return;
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_NAV);
        SYSInfoSystem.Instance().AddBtnCount(EBtnClickCount.EBCC_NavBtnCount);

        // Opening navigation restores the normal NavNPC texture and hides the new-NPC effect set
        // by UpdateNPCOpenStatus.
        RenderUtility.LoadUITexture(m_kTexNavNPC, "UI/Main/NavNPC", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, "UI/Activity/MiniAllT_Tex");
    
        m_kFxNavNPC.gameObject.SetActive(false);
    }

    void OnBtnRemotePlayersClick(GameObject go, bool bPress)
    {
        if (bPress || m_bShowGuiding)
            return;

        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_REMOTE_PLAYER);
    }

    bool m_bIsShowStoryGuide = true;
    private float m_fDelayGuide = 0.0f;
    void onExpandBtnClick(GameObject go)
    {
        if (m_bShowGuiding)
            return;
        ManageBtnExpand();
    }
    #endregion

    #region Expand When Enter Game
    /// <summary>
    /// Moves in world space by m_fBtnChatMove units, not in local NGUI units.
    /// </summary>
    void MoveBtnChattoLeft()
    {
        Vector3 vPos = m_kBtnChat.transform.position;
        vPos.x -= m_fBtnChatMove * 1f;
        m_kBtnChat.transform.position = vPos;
    }
    void MoveBtnChattoRight()
    {
        Vector3 vPos = m_kBtnChat.transform.position;
        vPos.x += m_fBtnChatMove * 1f;
        m_kBtnChat.transform.position = vPos;
    }

    /// <summary>
    /// Toggles the toolbar; the expand button's animation plays forward when collapsing and
    /// backward when expanding.
    /// </summary>
    void ManageBtnExpand()
    {
        if (m_bButtonExpanded)
        {
            ResourceMgr.ReplayAnimatioinForwards(m_kBtnToolbarExpand, 1f);
            Close();
        }
        else
        {
            ResourceMgr.ReplayAnimatioinBackwards(m_kBtnToolbarExpand, 1f, false);
            Expand();
        }
    }

    /// <summary>
    /// Bottom buttons all rise. Left and right buttons in the keep-in-sight list move to the shown
    /// x at UsingHideSpeed, keeping their y, and the rest slide in with MoveRight or MoveLeft.
    /// While expanded the chat button replaces the chat panel when chat is unlocked.
    /// </summary>
    void Expand()
    {
        if (m_bButtonExpanded)
            return;
        {
            foreach (UIMainButton btn in m_lDownBtns.ToArray())
            {
                btn.MoveUp();
            }

            foreach (UIMainButton btn in m_lLeftBtns.ToArray())
            {
                if (m_lKeepInSightBtns.Contains(btn.m_kButton))
                {
                    Vector3 vNowPos = btn.m_kButton.transform.localPosition;
                    if (!Mathf.Approximately(vNowPos.x, (UsingStartBtnLeftX + HUsingHideStep)))
                    {
                        vNowPos.x = UsingStartBtnLeftX + HUsingHideStep;
                    }
                    btn.MoveTo(vNowPos, UsingHideSpeed);
                }
                else
                {
                    btn.MoveRight();

                    // Mail and friend buttons that slid in from hiding are also recorded in
                    // m_lAlwaysKeepBtns.
                    if (btn.m_kButton == m_kBtnMail || btn.m_kButton == m_kBtnFriend)
                    {
                        if (!m_lAlwaysKeepBtns.Contains(btn.m_kButton))
                        {
                            m_lAlwaysKeepBtns.Add(btn.m_kButton);
                        }
                    }
                }
            }

            foreach (UIMainButton btn in m_lRightBtns.ToArray())
            {
                if (m_lKeepInSightBtns.Contains(btn.m_kButton))
                {
                    Vector3 vNowPos = btn.m_kButton.transform.localPosition;
                    if (!Mathf.Approximately(vNowPos.x, (UsingStartBtnRightX - HUsingHideStep)))
                    {
                        vNowPos.x = UsingStartBtnRightX - HUsingHideStep;
                    }
                    btn.MoveTo(vNowPos, UsingHideSpeed);
                }
                else
                {
                    btn.MoveLeft();
                }
            }
        }

        if (SYSInfoSystem.Instance().IsOpened((int)ELimitIndex.LI_Chat))
        {
            m_kPanelChat.gameObject.SetActive(false);
            m_kBtnChat.gameObject.SetActive(true);
        }
        else
        {
            m_kPanelChat.gameObject.SetActive(false);
            m_kBtnChat.gameObject.SetActive(false);
        }

        m_bButtonExpanded = true;
    }

    /// <summary>
    /// Bottom buttons all drop, while side buttons in the keep-in-sight list are left in place and
    /// stay visible. The chat panel replaces the chat button when chat is unlocked.
    /// </summary>
    void Close()
    {
        if (!m_bButtonExpanded)
            return;

        {
            foreach (UIMainButton btn in m_lDownBtns.ToArray())
            {
                btn.MoveDown();
            }

            foreach (UIMainButton btn in m_lLeftBtns.ToArray())
            {
                if (!m_lKeepInSightBtns.Contains(btn.m_kButton))
                {
                    btn.MoveLeft();
                }
            }

            foreach (UIMainButton btn in m_lRightBtns.ToArray())
            {
                if (m_lKeepInSightBtns.Contains(btn.m_kButton))
                {
                    continue;
                }
                else
                {
                    btn.MoveRight();
                }
            }
        }

        if (SYSInfoSystem.Instance().IsOpened((int)ELimitIndex.LI_Chat))
        {
            m_kPanelChat.gameObject.SetActive(true);
            m_kBtnChat.gameObject.SetActive(false);
        }
        else
        {
            m_kPanelChat.gameObject.SetActive(false);
            m_kBtnChat.gameObject.SetActive(false);
        }

        m_bButtonExpanded = false;
    }

    /// <summary>
    /// Only when expanded: calls each placed button's Blink method for its edge, so
    /// ResetBtnsPosition can clear the lists without leaving buttons out.
    /// </summary>
    void ResetBtnPosition()
    {
        if (!m_bButtonExpanded)
            return;

        {
            foreach (UIMainButton btn in m_lDownBtns.ToArray())
            {
                btn.BlinkDown();
            }

            foreach (UIMainButton btn in m_lLeftBtns.ToArray())
            {
                btn.BlinkLeft();
            }

            foreach (UIMainButton btn in m_lRightBtns.ToArray())
            {
                btn.BlinkRight();
            }
        }
    }
    #endregion

    #region EventListener

    /// <summary>
    /// Attached to the generic event handler; has no effect on either press or release.
    /// </summary>
    void OnGenerickClick(GameObject obj, bool bPress)
    {
        if (bPress)
        {
            return;
        }
    }

    #endregion

    /// <summary>
    /// Shows the path-finding indicator while GameGlobalData reports path-finding, calling
    /// SetActive only on a change.
    /// </summary>
    private void ChangeFindPathState()
    {
        bool bFindPath = Singleton<GameGlobalData>.Instance().GetFindPathState();
        if (m_kFindPathState.activeSelf != bFindPath)
        {
            m_kFindPathState.gameObject.SetActive(bFindPath);
        }
    }

    /// <summary>
    /// Counts the click and opens chat on the world channel; a missing screen or UIChat component
    /// is ignored.
    /// </summary>
    void OnBtnChat(GameObject go, bool bPress)
    {
        if (bPress || m_bShowGuiding)
        {
            return;
        }

        SYSInfoSystem.Instance().AddBtnCount(EBtnClickCount.EBCC_ChatBtnCount);
        GameObject kGo = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_CHAT, false);
        if (kGo == null)
        {
            return;
        }

        UIChat chat = kGo.GetComponent<UIChat>();
        if (null == chat)
            return;
        chat.SetDefaultChannel(EChatMsgType.CMT_World, 0);
    }

    void OnBtnAdvStar(GameObject kGo, bool bPress)
    {
        if (bPress || m_bShowGuiding)
        {
            return;
        }

        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_FiveStarView);
    }

    void OnBtnWeapon(GameObject kGo, bool bPress)
    {
        if (bPress || m_bShowGuiding)
        {
            return;
        }

        // The weapon list is copied only to count it; with none owned a notice is shown instead of
        // the screen.
        List<MagicWeapon> kList = new List<MagicWeapon>();
        kList.AddRange(Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponList().Values);
        if (kList.Count > 0)
        {
            Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Weapon);
        }
        else
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Weapon_NoWeapon);
        }
    }

    void OnBtnGuild(GameObject kGo, bool bPress)
    {
        if (bPress || m_bShowGuiding)
        {
            return;
        }

        SYSInfoSystem.Instance().AddBtnCount(EBtnClickCount.EBCC_GuildBtnCount);

        // A non-zero guild id means the player is in a guild and enters the guild scene, unless a
        // full-screen UI is already open; otherwise the guild list opens with SetType(true).
        SCGuildBaseInfo rspGuidlBaseInfo = Singleton<SYSGuild>.Instance().OnGetGuildBaseInfo();
        if (0 != rspGuidlBaseInfo.guild_info.id)
        {
            if (Singleton<UIManager>.Instance().AnyFullSceenUIOpen())
            {
                return;
            }
            Singleton<SYSGuild>.Instance().EnterGuildScene(false);
        }
        else
        {
            GameObject kObj = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Guild_List);
            UIGuildList kScript = kObj.GetComponent<UIGuildList>();
            kScript.SetType(true);
        }
    }

    void OnBtnDispatch(GameObject kGo, bool bPress)
    {
        if (bPress || m_bShowGuiding)
        {
            return;
        }

        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Dispatch);
    }

    void OnBtnFactory(GameObject kGo, bool bPress)
    {
        if (bPress || m_bShowGuiding)
        {
            return;
        }
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_EquipmentUpgrade);
    }

    void OnBtnKakaoRank(GameObject go, bool bPress)
    {
        if (bPress || m_bShowGuiding)
        {
            return;
        }

        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_KakaoRank);
    }

    void OnBtnLine(GameObject go, bool bPress)
    {
        if (bPress || m_bShowGuiding)
        {
            return;
        }

        // Both friend lists are requested before the screen opens.
        Singleton<SYSFriendSystem_Line>.Instance().GetAppFriends();
        Singleton<SYSFriendSystem_Line>.Instance().GetInvitableFriends();

        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Line);
    }

    /// <summary>
    /// Badge the chat button while GetMsgState reports unread messages.
    /// </summary>
    void BindChatPrompt()
    {
        bool bReadAllMsg = Singleton<SYSChat>.Instance().GetMsgState();
        if (!bReadAllMsg)
        {
            UIPromptManager.BindPrompt(m_kBtnChat, true);
        }
        else
        {
            UIPromptManager.BindPrompt(m_kBtnChat, false);
        }
    }

    /// <summary>
    /// These four indices get no slot; OnLimitMenuOpend accepts them and MoveToMergedBtn picks
    /// their host.
    /// </summary>
    void InitBtnsBeMerged()
    {
        m_listBtnsBeMerged.Add(ELimitIndex.LI_CardUpgrade);
        m_listBtnsBeMerged.Add(ELimitIndex.LI_CardDecompose);
        m_listBtnsBeMerged.Add(ELimitIndex.LI_Advance);
        m_listBtnsBeMerged.Add(ELimitIndex.LI_Attendant);
    }

   /// <summary>
   /// Card decompose flies into the card button; upgrade, advance and attendant into the LI_Begin
   /// button, which is m_kBtnTroop. The target keeps the host's x and y with z reduced by
   /// GO_BTN_OFFSET, and the step becomes DS_First as on the slot path.
   /// </summary>
   void MoveToMergedBtn(ELimitIndex index)
    {
        ELimitIndex realBtnIndex = ELimitIndex.LI_Begin;
        switch (index)
        {
            case ELimitIndex.LI_CardDecompose:
                realBtnIndex = ELimitIndex.LI_Card;
                break;
            case ELimitIndex.LI_CardUpgrade:
            case ELimitIndex.LI_Advance:
            case ELimitIndex.LI_Attendant:
                realBtnIndex = ELimitIndex.LI_Begin;
                break;
            default:
                break;
        }

        _ButtonInfo realBtnInfo;
        if (!m_mapBtn.TryGetValue(realBtnIndex, out realBtnInfo))
        {
            Debug.LogError("MoveToMergedBtn::Dont have this button :" + (int)index + ".");
            return;
        }

        Vector3 vPos = Vector3.zero;
        vPos = realBtnInfo.go.transform.localPosition;
        vPos.z -= GO_BTN_OFFSET;

        CenterButton.MoveTo(vPos, UsingCenterToBoundarySpeed);
        curStep = DealStep.DS_First;
    }
    public Vector3 GetGuideStoryBtnPos()
    {
        return m_kStoryGuideButton.transform.localPosition;
    }
    public void GuideBudui()
    {
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_BUDUI);
    }

    private uint m_nTeamTime;
    private ERoomState m_eTeamState;
    

    private float m_fDieTime = 0;

    /// <summary>
    /// Per-frame timer text: no team hides the button; ready shows the ready notice; otherwise,
    /// once a start time is set, it shows server time minus start as elapsed time, or the waiting
    /// notice while start is still ahead. A start of 1000 and server time 1065 gives 65 seconds for
    /// GetFormatTime.
    /// </summary>
    void OnUpdateRewardTime()
    {
        if (m_eTeamState == ERoomState.ERS_TeamNotExsit)
        {
            m_kBtnTeamTime.SetActive(false);
        }
        else
        {
            if (m_eTeamState == ERoomState.ERS_TeamReady)
            {
                if (!m_kBtnTeamTime.activeSelf)
                {
                    m_kBtnTeamTime.SetActive(true);
                }
                m_kLabTime.text = ConstString.UI_TeamBattle_Notice19;
            }
            else
            {
                if (m_nTeamTime <= 0)
                {
                    return;
                }

                if (!m_kBtnTeamTime.activeSelf)
                {
                    m_kBtnTeamTime.SetActive(true);
                }

                // Signed difference, so a start time ahead of server time gives a negative value
                // instead of wrapping the unsigned subtraction.
                long dealTime = (long)Singleton<UT_TimeSystem>.Instance().GetServerTime() - m_nTeamTime;
                if (dealTime > 0)
                {
                    m_kLabTime.text = UT_TimeSystem.GetFormatTime(Singleton<UT_TimeSystem>.Instance().GetServerTime() - m_nTeamTime);
                }
                else
                {
                    m_kLabTime.text = ConstString.UI_TeamBattle_Notice18;
                }
            }
        }
    }

    void OnTeamBattle(GameObject kGo)
    {
        CheckTeamState();
    }

    /// <summary>
    /// Click on the timer: with no info, or in the not-exist or join state, the team battle UI
    /// opens; ready opens the countdown with the match start time; fight asks the server for global
    /// war info.
    /// </summary>
    void CheckTeamState()
    {
        SCNotifyGlobalRoomInfo teamInfo = Singleton<SYSGuildTeamBattleSystem>.Instance().GetTeamInfo();
        if (null == teamInfo)
        {
            Singleton<UIManager>.Instance().ShowTeamBattleUI();
            return;
        }

        int eState = Singleton<SYSGuildTeamBattleSystem>.Instance().GetTeamInfoState();
        switch (eState)
        {
            case (int)ERoomState.ERS_TeamNotExsit:
                Singleton<UIManager>.Instance().ShowTeamBattleUI();
                break;
            case (int)ERoomState.ERS_TeamJoin:
                Singleton<UIManager>.Instance().ShowTeamBattleUI();
                break;
            case (int)ERoomState.ERS_TeamReady:
                GameObject gameObj = Singleton<UIManager>.Instance().ShowWaitingTime();
                if (null == gameObj)
                {
                    return;
                }
                UITeamBattleWaitTime script = gameObj.GetComponent<UITeamBattleWaitTime>();
                if (null == script)
                {
                    return;
                }
                script.SetData(teamInfo.start_match_time);
                script.transform.gameObject.SetActive(true);
                break;
            case (int)ERoomState.ERS_TeamFight:
                GameEvent kr = new GameEvent();
                Game.Instance().GetNetMsgSender().Send(kr, ProtocolType.CS_REQ_GLOBAL_WAR_INFO);
                break;
            default:
                break;
        }

    }

    bool bGuildWarFxFlag = false;
    /// <summary>
    /// Missing stage or season info requests it from the server; the flag is true only when in a
    /// guild war at a stage_idx other than 3.
    /// </summary>
    void CheckGuildWarState()
    {
        SCNotifyGuildWarStage kGuildWar = Singleton<SYSGuildBattleSystem>.Instance().GetGuildWarStage();
        if (null == kGuildWar || null == kGuildWar.season_info)
        {
            bGuildWarFxFlag = false;
            Singleton<SYSGuildBattleSystem>.Instance().OnReqGuildWarState();
            return;
        }
        
        if(0 == kGuildWar.season_info.in_guild_war)
        {
            bGuildWarFxFlag = false;
            return;
        }

        if (3 == kGuildWar.season_info.stage_idx)
        {
            bGuildWarFxFlag = false;
        }
        else
        {
            bGuildWarFxFlag = true;
        }
    }
    /// <summary>
    /// Server time shifted by nTimeSpanOffset, shown as year/month/day hh:mm:ss; only the time
    /// parts are zero-padded, so 9, 3 and 7 show as 09:03:07 while month and day stay unpadded.
    /// </summary>
    void UpdateSystemTime()
    {
        DateTime time = UT_TimeSystem.CTimeToDate(Singleton<UT_TimeSystem>.Instance().GetServerTime() + (ulong)nTimeSpanOffset);
        string strTime = time.Year + "/" + time.Month + "/" + time.Day + " "
            + FormatTime(time.Hour) + ":" + FormatTime(time.Minute) + ":" + FormatTime(time.Second);
        m_kLabSystemTime.text = strTime;
    }

    /// <summary>
    /// Offset in seconds from the device zone to the configured TimeZone/zone, 8 when unset. With
    /// zone 8 on a device at UTC+1: (8 - 1) * 3600 = 25200. Only whole hours of the local offset
    /// count, and a non-numeric config value makes int.Parse throw.
    /// </summary>
    void InitTimeZone()
    {
        string strTime;
        int offsetTimezone = 0;
        if (!Singleton< UT_IniConfigSystem>.Instance().Get("TimeZone", "zone", out strTime))
        {
            offsetTimezone = 8;
        }
        else
        {
            offsetTimezone = int.Parse(strTime);
        }
        int offsetLocalTimezone = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours;
        nTimeSpanOffset = (offsetTimezone - offsetLocalTimezone) * 60 * 60;
    }

    /// <summary>
    /// Pads to two digits: 7 becomes "07", 12 stays "12".
    /// </summary>
    string FormatTime(int nNum)
    {
        string strTime = string.Empty;
        if (nNum < 10)
        {
            strTime = "0" + nNum;
        }
        else
        {
            strTime = nNum.ToString();
        }
        return strTime;
    }

    #endregion
    /// <summary>
    /// Opens the return screen with no press/release or guide check.
    /// </summary>
    private void OnShowPlayerReturn(GameObject go, bool bPress)
    {
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_PLAYER_RETURN);
    }

    private void InitAdvertisement()
    {
    }

    /// <summary>
    /// Badges the first activity button when any activity has a reward; called from OnEnable only.
    /// </summary>
    void CheckActivityReward()
    {
        UIPromptManager.BindPrompt(m_kActivityBtn, Singleton<SYSActivitySystem>.Instance().IsAnyActivityHasReward());
    }
}
