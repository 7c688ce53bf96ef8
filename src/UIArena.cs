/*
 * Runs the arena screen. It reads arena asset, battle-info and rank data from PlayerData and
 * redraws the base, battle-info, opponent-search, rank and reward panels from it. Button clicks
 * become game events or open other screens. Each frame, Update compares the dirty flags of the
 * asset and battle-info data with the last values it saw, and it reruns only the matching refresh
 * methods when a flag changes, so server replies reach the panels without callbacks. Start must
 * finish first, because it registers the handlers and creates the portrait and number-font
 * children that later refreshes write into. Opponent search starts a server-time countdown that
 * Update advances until the formation screen opens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;
using System;
using PB = sanguoprotocol;

/// <summary>
/// Unity calls Start once, Update every frame and OnDestroy on teardown; the NGUI click listeners
/// registered in Start call the private handlers below.
/// </summary>
public class UIArena : MonoBehaviour {
    /// <summary>
    /// Number of opponent hero slots; it sizes the label, portrait and slot arrays and caps how
    /// many card IDs RefreshTargetPanel reads.
    /// </summary>
    private const int ms_nMaxWJCount = 5;
    /// <summary>
    /// Number of rank rows built on the first rank view. It is also the highest rank that counts as
    /// ranked, and the reward row used as the "next" reward for an unranked player.
    /// </summary>
    private const int ms_nMaxItemCount = 100;
    /// <summary>
    /// Broadcast scroll speed in local units per second, multiplied by the label's x scale in
    /// OnUpdateArenaBroadcastText.
    /// </summary>
    private const float Speed = 3.0f;
	/// <summary>
	/// Sizes m_kNowReward and m_kNextReward; ShowReward addresses slots 0 to 2 of each.
	/// </summary>
	const int m_nRewardNum	= 3;
	const int m_nRewardCount	= 5;

	/// <summary>
	/// Paths passed to AudioPlayer.PlayExternal: CheckAdvState loops one of the first two, and
	/// SendFX plays the third once.
	/// </summary>
	const string m_kMainAudio = "Audio/Arena/ArenaMain";
	const string m_kAdvAudio = "Audio/Arena/ArenaAdv";
	const string m_kLevelUp = "Audio/Arena/LevelUp";

	// bottom part
	public GameObject m_kPanelRoot;
	public GameObject m_kPanelBase;
    public GameObject m_kPanelFindTarget;
    public GameObject m_kPanelBattleInfo;
    public GameObject m_kPanelRank;
    public GameObject m_kPanelReward; 
	public GameObject m_kFXPanelLevelUp;
	public UITexture m_kTexPanelLevelUp1;
	public UITexture m_kTexPanelLevelUp2;
	public UISprite m_kSprFXNum1;
	public UISprite m_kSprFXNum2;
	public GameObject m_kFXInfoOutLine;

    public GameObject m_kBtnBattleInfo;
    public GameObject m_kBtnSuperPVP;
    public GameObject m_kBtnAddLeftBattleCount;
    public UILabel m_kLabBaseLeftBattleCount;
    public UITexture m_kTexBaseBroder;
    public UISlider m_kBaseProgressBattlePoint;
    public UILabel m_kLabPoint;
    public UITexture m_kTexBaseIcon;
    public UISprite m_kTexBaseNum;
	
    public UISprite m_kSprFindBG;
		// 这个俩背景layer 一样，所以共用一个图
    public UISprite m_kSprInfoBG;
    public UISprite m_kSprInfoLeftBG;
    public UISprite m_kSprInfoRightBG;
    public UITexture m_kTexInfoIcon;
    public UISprite m_kTexInfoNum;
    /// <summary>
    /// Icon paths last loaded into the base, info and (below) competition textures. Each refresh
    /// compares against them, so the texture and its level-number sprite are reloaded only when the
    /// level row's icon path changes.
    /// </summary>
    private string m_strBaseTexIcon;
    private string m_strBaseTexGB;
    private string m_strInfoTexIcon;
    public UILabel[] m_kLabWuJiang = new UILabel[ms_nMaxWJCount];
    /// <summary>
    /// Created in Start and parented under m_kWujiangItems with the same index; RefreshTargetPanel
    /// fills them slot by slot.
    /// </summary>
    private UIPortraitById[] m_kHeadItems = new UIPortraitById[ms_nMaxWJCount];
    public GameObject[] m_kWujiangItems = new GameObject[ms_nMaxWJCount];
    public GameObject m_kBtnHelp;

    // normal mode 
    public UILabel m_kLabInfoLeftBattleCount;
    public GameObject m_kBtnInfoAddLeftBattleCount;
    public UISlider m_kProgressInfoBattlePoint;
    public GameObject m_kBtnChangeTarget;
    public GameObject m_kBtnGetReward;
    public UILabel m_kLabInfoBattleRecord;

    // advanced mode
    public GameObject m_kBtnRank;
    public UILabel m_kLabInfoPointTitle;
    public UITexture m_kTexInfoAdvBG;
    public UILabel m_kLabInfoPoint;
    public UIArenaBattleCount m_kBaseBattleCount;
    public UIArenaBattleCount m_kInfoBattleCount;
    /// <summary>
    /// Rank row components, cloned from m_kBtnItem on the first OnUpdateTotalRank call and reused
    /// afterwards.
    /// </summary>
    private UIArenaRankItem[] m_kBaseItems = new UIArenaRankItem[ms_nMaxItemCount];
    public UILabel m_kText;
    // rank panel
    public UITexture m_kTexAdvBG;
    public UILabel m_kLabRankMy;
    public GameObject m_kGirdBase;
    public GameObject m_kBtnRankClose;
    public GameObject m_kBtnItem;
    public UIPanel m_kClipPanel;

    public UILabel m_kLabZhanliLevel;
    public UILabel m_kLabBattleLevel;
    public UILabel m_kLabTimeCount;
    public UILabel m_kLabFindName;

	// 找对手界面
	public GameObject	m_kTexFindIcon;
	public GameObject	m_kTexFindTip;
	public GameObject	m_kOBJFindInfo;

	public UILabel		m_kLabBaseStartTime;
	public UILabel		m_kLabInfoStartTime;
	public UILabel		m_kLabInfoEndTime;
	public UILabel		m_kLabInfoGrade;

	// 竞技按钮区
	public GameObject m_kBtnCompetitor;
	public GameObject m_kBtnStrongCompetitor;
	public UICheckbox	  m_kBtnThisSeason;
	public UICheckbox	  m_kBtnLastSeason;
	public GameObject	m_kThisFront;
	public GameObject	m_kLastFront;
	
	// 奖励界面按钮
	public GameObject	m_kBtnSeasonReward;
	public GameObject	m_kBtnCompetitionReward;
	public GameObject	m_kBtnKingReward;

	// 奖励界面相关
	public GameObject	m_kPanelSeason;
	public GameObject	m_kPanelCompetition;
	public GameObject	m_kPanelKing;
	public GameObject	m_kBtnRewardClose;
	public UILabel		m_kLabRewardTime;
	public UILabel		m_kLabNowRankingKing;
	public UILabel		m_kLabNextRankingKing;
	public GameObject	m_kCurrentRewardText;
	public GameObject	m_kNextRewardText;
	public GameObject	m_kNotInRank;
	public UILabel		m_kLabNowRewardWin;
	public UILabel		m_kLabNowRewardFail;
	public UILabel		m_kLabNextRewardWin;
	public UILabel		m_kLabNextRewardFail;
	public UITexture	m_kTexNowRanking;
	public UISprite		m_kSpriteNowRankingNum;
	public UITexture	m_kTexNextRanking;
	public UISprite		m_kSpriteNextRankingNum;
	public UILabel		m_kLabNowRankingCompetition;
	public UILabel		m_kLabNextRankingCompetition;
	/// <summary>
	/// Cached icon paths for the competition reward tab, compared the same way as m_strBaseTexIcon.
	/// </summary>
	private string		m_strCompetitionCurTexIcon;
	private string		m_strCompetitionNextTexIcon;
	public GameObject	m_kCurrentGrade;
	public GameObject	m_kNextGrade;

	/// <summary>
	/// Reward rows for the current and next king reward. Each gets one number font in Start, and
	/// ShowReward turns on row 0 plus one row per daily-reward entry.
	/// </summary>
	public UnityEngine.GameObject[] m_kNowRewardArr;
	public UnityEngine.GameObject[] m_kNextRewardArr;
	/// <summary>
	/// Indexed in reverse of the level type by SetBGWithBatttleLevel (type 1 uses index 4, type 5
	/// uses index 0), so it needs at least five atlases.
	/// </summary>
	public UIAtlas[] m_kArrBgAtlas;
	public UITexture	m_kTexSeasonReward;
	public UIResIcon[] m_kNowReward = new UIResIcon[m_nRewardNum];
	public UIResIcon[] m_kNextReward = new UIResIcon[m_nRewardNum];
	/// <summary>
	/// Number fonts, one per row, kept in the same index order as m_kNowRewardArr (L) and
	/// m_kNextRewardArr (R).
	/// </summary>
	private List<UINumFont> m_kListNumFontL = new List<UINumFont>();
	private List<UINumFont> m_kListNumFontR = new List<UINumFont>();
	
	public UILabel		m_kLabPrimaryTime;
	public UILabel		m_kLabSuperPVPState;
	public GameObject	m_kFxWorldCupFight;

	/// <summary>
	/// The button cloned in Start only on the channel that CSVUtility's check selects; it stays
	/// null otherwise, and OnUpdateTotalRank repeats the same check before touching it.
	/// </summary>
	private GameObject m_kBtnKakaoFlaunt = null;
	private UIKakaoFlaunt m_kKakaoFlaunt = null;
	private string[] sIcon = new string[]
	{
		"Card_Tex","Smriti_Tex","Stone_Tex","Challenge_Tex",
		"Luck_Tex","Technology_Tex","Friend_Tex","Arena_Tex",
		"GoldCoin_Tex","Diamond_Tex","CardSoul_Tex","Orders_Tex",
		"SilverCoin_Tex"
	};
    // logic data
    private List<int> m_kListEnemy = new List<int>();
    /// <summary>
    /// Time.time value before which another opponent search click is ignored.
    /// </summary>
    private float m_fFindTargetTime = 0;
    /// <summary>
    /// Last dirty flags seen for battle info and arena asset data; Update reruns refreshes only
    /// when PlayerData reports a different value.
    /// </summary>
    private int m_kDataDirtyFlag = 0;
	private int m_kAssetDataDirtyFlag = 0;
    /// <summary>
    /// Server time when the current opponent data arrived; zero means no search countdown is
    /// running.
    /// </summary>
    private ulong m_iRefreshTime = 0;
    /// <summary>
    /// Last elapsed second handled by OnUpdateFindTarget, so the search UI changes at most once per
    /// second; -1 lets the first tick through.
    /// </summary>
    private int m_iCountTime = -1;
    /// <summary>
    /// True once the 100 rank rows exist and the template has been destroyed.
    /// </summary>
    private bool m_bItem = false;
	/// <summary>
	/// Set only in Start from the advanced-mode test and read by CheckAdvState to choose the
	/// looping track.
	/// </summary>
	private bool bIsAdvance = false;
	/// <summary>
	/// Becomes true once the season texture reports loaded; from then on OnShowSeasonReward never
	/// reloads it, even if strTexName changes.
	/// </summary>
	private bool bIsTexLoad = false;
	private string	strTexName;

	/// <summary>
	/// Reward tab currently shown; OnChangePanel sets it, and OnRefreshRewardPanel switches on it.
	/// </summary>
	private EArenaPanel m_eArena = EArenaPanel.EAP_Season;

	/// <summary>
	/// Values for the three reward tabs: season, competition and king.
	/// </summary>
	private enum EArenaPanel
	{
		EAP_Season = 1,
		EAP_Com = 2,
		EAP_King = 3,
	}

	/// <summary>
	/// Setup order matters. The extra button is built first, the mode music starts, handlers are
	/// attached, and the panels are refreshed before the portraits and number fonts exist.
	/// RefreshTargetPanel is not called here, so the opponent panel appears only after the
	/// battle-info flag changes.
	/// </summary>
	void Start() {
		if (CSVUtility.IsKakao()) 
		{
			// The last-season checkbox is cloned as a sibling, and its UICheckbox is removed so
			// clicks reach only OnKakaoFlaunt. Label children are given the button text and lose
			// their localization component, so the text is not overwritten.
			m_kBtnKakaoFlaunt = NGUITools.AddChild(m_kBtnLastSeason.transform.parent.gameObject, m_kBtnLastSeason.gameObject);
			UnityEngine.Object.Destroy(m_kBtnKakaoFlaunt.GetComponent<UICheckbox>());
			for (int i = 0; i < m_kBtnKakaoFlaunt.transform.childCount; ++i)
			{
				Transform trans = m_kBtnKakaoFlaunt.transform.GetChild(i);
				if (trans.GetComponent<UILabel>() != null)
				{
					trans.GetComponent<UILabel>().text = ConstString.UI_KAKAOFLAUNT_BUTTON;
					UnityEngine.Object.Destroy(trans.GetComponent<LabelLocalizeMgr>());
				}

				// Children whose name contains "back" are destroyed; all other children are forced
				// active so the clone looks like a plain, unselected button.
				if (trans.name.ToLower().Contains("back"))
				{
					UnityEngine.Object.Destroy(trans.gameObject);
				}
				else
				{
					trans.gameObject.SetActive(true);
				}
			}
			Vector3 tmpPos = m_kBtnLastSeason.transform.localPosition;
			// Same height as the original but at x 300. It stays hidden until OnUpdateTotalRank
			// finds the player's rank in the label.
			tmpPos.x = 300;
			m_kBtnKakaoFlaunt.transform.localPosition = tmpPos;
			m_kBtnKakaoFlaunt.SetActive(false);
			UIEventListener.Get(m_kBtnKakaoFlaunt).onClick += OnKakaoFlaunt;
		}
		// Without asset data or a matching level row, Start returns here, so no click handler,
		// portrait or number font is ever created for this screen.
		PB.ArenaAesst arenalevel = PlayerData.Instance().GetDataObject<PB.ArenaAesst>(DataTypeIndex.DTI_ArenaAesst);
		if (null == arenalevel)
		{
			return;
		}
		CSVArenaLevel.Item tmpitem = CSVArenaLevel.Instance().GetItem(arenalevel.iArenaLevel);
		if (null == tmpitem)
		{
			return;
		}
		// Advanced mode needs a positive threshold that has been reached. With nAdvNeedPoint 1000,
		// 1200 points is advanced and 999 is not; a level with nAdvNeedPoint 0 is never advanced.
		if (tmpitem.nAdvNeedPoint > 0 && tmpitem.nAdvNeedPoint <= arenalevel.iArenaPoint)
		{
			// 高级模式
			bIsAdvance = true;
			CheckAdvState();
		}
		else
		{
			// 普通模式
			bIsAdvance = false;
			CheckAdvState();
		}
        // The shared title bar is parented under this screen's root and placed at a fixed local
        // position.
        GameObject title = UIManager.GetTitleUI();
        UIManager.AddChild(m_kPanelRoot, title);
        title.transform.localPosition = new Vector3(0, 285.2761f, -5f);

        UIEventListener.Get(m_kBtnBattleInfo).onClick += OnBtnBattleInfo;
        UIEventListener.Get(m_kBtnSuperPVP).onClick += OnBtnSuperPVP;
        UIEventListener.Get(m_kBtnAddLeftBattleCount).onClick += OnBtnAddBattleCount;
        UIEventListener.Get(m_kBtnInfoAddLeftBattleCount).onClick += OnBtnAddBattleCount;

        UIEventListener.Get(m_kBtnChangeTarget).onClick += OnBtnFindTarget;
        UIEventListener.Get(m_kBtnGetReward).onClick += OnShowRewardPanel;
        
        UIEventListener.Get(m_kBtnRank).onClick += OnRankClick;
        UIEventListener.Get(m_kBtnRankClose).onClick += OnRankCloseClick;
        UIEventListener.Get(m_kBtnHelp).onClick += OnHelp;
        UIEventListener.Get(m_kBtnRewardClose).onClick += OnRewardCloseClick;

		// 竞技按钮事件
		UIEventListener.Get(m_kBtnCompetitor).onClick += OnCompetitorNormal;
		
		UIEventListener.Get(m_kBtnStrongCompetitor).onClick += OnCompetitorStrong;
		
		// 奖励界面事件
		UIEventListener.Get(m_kBtnSeasonReward).onClick += OnChangePanel;
		UIEventListener.Get(m_kBtnCompetitionReward).onClick += OnChangePanel;
		UIEventListener.Get(m_kBtnKingReward).onClick += OnChangePanel;

        // SYSArenaSystem asks for the battle-info panel to open first; the flag is cleared once
        // the refreshes below have run.
        if (Singleton<SYSArenaSystem>.Instance().m_bShowUIArenaInfo)
        {
            m_kPanelBase.SetActive(false);
            m_kPanelBattleInfo.SetActive(true);
        }
        else
        {
            m_kPanelBase.SetActive(true);
            m_kPanelBattleInfo.SetActive(false);
        }
        m_kPanelFindTarget.SetActive(false);

        // logic data
		m_kAssetDataDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ArenaAesst);
		// The flags are recorded before refreshing, so the first Update does not repeat the
		// refreshes Start already ran.
		m_kDataDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ArenaBattleInfo);
        RefreshBorderBattleLevel();
        RefreshBasePanel();
        RefreshInfoPanel();
        RefreshLevelUP();
        Singleton<SYSArenaSystem>.Instance().m_bShowUIArenaInfo = false;

        // Portraits are created after the refreshes; RefreshTargetPanel writes into m_kHeadItems,
        // which is why it may only run from Update once Start has finished.
        for (int i = 0; i < ms_nMaxWJCount; ++i)
        {
            m_kHeadItems[i] = UICardFactory.GetUIPortraitById();
            UIManager.AddChild(m_kWujiangItems[i], m_kHeadItems[i].gameObject);
        }

		// 奖励
		for(int i =0; i<m_kNowRewardArr.Length; i++)
		{
			// The loop counts m_kNowRewardArr but also indexes m_kNextRewardArr, so both arrays
			// must be the same length; each row gets a font scaled 1.5 and shifted left of its
			// icon.
			GameObject tmpFontObj = ResourceMgr.LoadResources("UI/UI_NumFont_Prefab");
			tmpFontObj.transform.parent = m_kNowRewardArr[i].transform;
			tmpFontObj.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
			tmpFontObj.transform.localPosition = new Vector3(-125, 0, -5);
			m_kListNumFontL.Add(tmpFontObj.GetComponent<UINumFont>());

			GameObject tmpRFontObj = ResourceMgr.LoadResources("UI/UI_NumFont_Prefab");
			tmpRFontObj.transform.parent = m_kNextRewardArr[i].transform;
			tmpRFontObj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			tmpRFontObj.gameObject.transform.localPosition = new Vector3(-125, 0, -5);
			m_kListNumFontR.Add(tmpRFontObj.GetComponent<UINumFont>());
		}
		for (int i = 0; i < m_kListNumFontL.Count; ++i)
		{
			m_kListNumFontL[i].Init(0, 20);
		}
		for (int i = 0; i < m_kListNumFontR.Count; ++i)
		{
			m_kListNumFontR[i].Init(0, 20);
		}
    }

    /// <summary>
    /// Back handling. While the search panel is shown it does nothing, to stay clear of battle
    /// entry. From battle info it returns to the base panel; otherwise it closes the arena screen
    /// and restarts the city music.
    /// </summary>
    void OnTitleReturn()
    {
       // Avoid conflict with Battle return
        if (m_kPanelFindTarget.activeSelf)
            return;

        if (m_kPanelBattleInfo.activeSelf)
        {
            m_kPanelBattleInfo.SetActive(false);
            m_kPanelFindTarget.SetActive(false);
            m_kPanelBase.SetActive(true);
        }
        else
        {
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_ARENA);
			AudioPlayer.Instance().Play(AUDIO_TYPE.AT_SCENE_BGM, "cityBG/city01", true);
        }
    }

    /// <summary>
    /// The scene music is stopped every frame while the screen exists; OnDestroy resumes it.
    /// </summary>
    void Update() {
		AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_SCENE_BGM);
		// refresh checker
        int iDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ArenaAesst);
        // A new asset flag means the level, points or battle count may have changed, so the
        // background, base and info panels are redrawn together.
        if (m_kAssetDataDirtyFlag != iDirtyFlag)
        {
            RefreshBorderBattleLevel();
            RefreshBasePanel();
            RefreshInfoPanel();
            m_kAssetDataDirtyFlag = iDirtyFlag;
        }
        iDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ArenaBattleInfo);
        // A new battle-info flag means fresh opponent data. RefreshTargetPanel opens the search
        // panel and starts the countdown.
        if (m_kDataDirtyFlag != iDirtyFlag)
        {
            RefreshTargetPanel();
            m_kDataDirtyFlag = iDirtyFlag;
        }

        // These run every frame: the countdown, broadcast scrolling, the one-shot level-up check
        // and the reward timer.
        OnUpdateFindTarget();
        //判断字符串是否已经超出指定区域
        OnUpdateArenaBroadcastText();
        RefreshLevelUP();
		OnUpdateRewardTime();
    }

    /// <summary>
    /// Normal-mode visibility is set first, so the early returns below leave the progress bar shown
    /// and the point label hidden.
    /// </summary>
    void RefreshBasePanel()
    {
        m_kTexAdvBG.gameObject.SetActive(false);
        m_kBaseProgressBattlePoint.gameObject.SetActive(true);
        m_kLabPoint.gameObject.SetActive(false);

        PB.ArenaAesst arenalevel = PlayerData.Instance().GetDataObject<PB.ArenaAesst>(DataTypeIndex.DTI_ArenaAesst);
        if (null == arenalevel)
            return;

		m_kLabBaseLeftBattleCount.text = ConstString.ArenaBattleCountLab +":" + arenalevel.iBattleCount.ToString();
        m_kBaseProgressBattlePoint.sliderValue = 0f;
        CSVArenaLevel.Item tmpitem = CSVArenaLevel.Instance().GetItem(arenalevel.iArenaLevel);
        if (null == tmpitem)
            return;
        
        // Advanced branch: the slider is hidden and the advanced background and battle-count
        // widget show the data instead.
        if (tmpitem.nAdvNeedPoint > 0 && tmpitem.nAdvNeedPoint <= arenalevel.iArenaPoint)
        {
            // 高级模式
            m_kTexAdvBG.gameObject.SetActive(true);
            m_kBaseProgressBattlePoint.gameObject.SetActive(false);        
            m_kBaseBattleCount.SetData(arenalevel);
            m_kBaseProgressBattlePoint.sliderValue = 1f; 
        }
        else
        {
            m_kBaseBattleCount.gameObject.SetActive(false);
            // 普通模式            
            float fPercentage = 1f;
            // Normal mode: 600 of 1000 points gives slider 0.6 and the label "600/1000". With no
            // threshold (nAdvNeedPoint ≤ 0) the bar is full and only the point total is shown,
            // padded with spaces.
            if (tmpitem.nAdvNeedPoint > 0)
            {
                fPercentage = (float)arenalevel.iArenaPoint / (float)tmpitem.nAdvNeedPoint;
            }
            m_kBaseProgressBattlePoint.sliderValue = fPercentage; 
            m_kLabPoint.gameObject.SetActive(true);
            if (tmpitem.nAdvNeedPoint > 0)
            {
                m_kLabPoint.text = string.Empty + arenalevel.iArenaPoint + "/" + tmpitem.nAdvNeedPoint;
            }
            else
            {
                m_kLabPoint.text = "    " +  arenalevel.iArenaPoint ;
            }
        }

        // tex
        if (null != m_kTexBaseIcon && m_strBaseTexIcon != tmpitem.strIcon)
        {
            // The level number sprite is updated only inside this block, so it follows changes of
            // the icon path rather than every level change.
            RenderUtility.LoadUITexture(m_kTexBaseIcon, tmpitem.strIcon);
            m_kTexBaseIcon.MakePixelPerfect();
            m_strBaseTexIcon = tmpitem.strIcon;
            SetArenaLevelNum(m_kTexBaseNum, arenalevel.iArenaLevel);
        }

        // border
        RenderUtility.LoadUITexture(m_kTexBaseBroder, "UI/Arena/bg_ArenaBase0" + tmpitem.nType + "_Tex");

		// The border texture above uses the level type in its path, for example type 3 loads
		// "UI/Arena/bg_ArenaBase03_Tex". The three calls below re-read the asset data themselves.
		int checkLev = arenalevel.iArenaLevel;
		
			OnShowSeasonTime();
			OnShowArenaLevel();
			OnShowInfoButton(checkLev);

		// competitor
		foreach (var item in CSVCompetitorInfo.Instance().m_kItems)
        {
			CSVCompetitorInfo.Item CompetitorItem = item.Value;

			// The label is set for each competitor row whose start/end window strictly contains
			// the current server time. If several rows match, the last one enumerated wins; if
			// none match, the label keeps its old text.
			DateTime dt = UT_TimeSystem.CTimeToDate(Singleton<UT_TimeSystem>.Instance().GetServerTime());
			
			if(dt > Singleton<UT_TimeSystem>.Instance().GetTimeFromString(CompetitorItem.strStartTime)
				 && dt < Singleton<UT_TimeSystem>.Instance().GetTimeFromString(CompetitorItem.strEndTime))
			{
				m_kLabPrimaryTime.text = string.Format(ConstString.UI_WorldCup_Notice26, CompetitorItem.strPrimaryTime, CompetitorItem.strAdvancedTime);
			}
		}
		// The super-PVP state label is updated only when a row exists for the current competitor
		// season.
		CSVCompetitorInfo.Item cItem = CSVCompetitorInfo.Instance().GetItem(Singleton<SYSCompetitor>.Instance().m_iSeasonID);
		if(null != cItem)
			m_kLabSuperPVPState.text = Singleton<SYSCompetitor>.Instance().GetSuperPVPString();

		// The fight effect tracks SYSCompetitor's current state on every base refresh.
		m_kFxWorldCupFight.SetActive(Singleton<SYSCompetitor>.Instance().IsWorldCupFight());
    }

    /// <summary>
    /// Mirrors RefreshBasePanel's mode logic for the info panel, then rebuilds the battle log text
    /// and tints the side backgrounds by level type.
    /// </summary>
    void RefreshInfoPanel()
    {
        m_kTexInfoAdvBG.gameObject.SetActive(false);
        m_kLabInfoPointTitle.gameObject.SetActive(true);
        m_kProgressInfoBattlePoint.gameObject.SetActive(true);
        m_kLabInfoPoint.gameObject.SetActive(false);

        PB.ArenaAesst arenalevel = PlayerData.Instance().GetDataObject<PB.ArenaAesst>(DataTypeIndex.DTI_ArenaAesst);
        if (null == arenalevel)
            return;

        m_kLabInfoLeftBattleCount.text = ConstString.ArenaBattleCountLab +":" + arenalevel.iBattleCount.ToString();
        m_kProgressInfoBattlePoint.sliderValue = 0f;
        CSVArenaLevel.Item tmpitem = CSVArenaLevel.Instance().GetItem(arenalevel.iArenaLevel);
        if (null == tmpitem)
            return;

        if (tmpitem.nAdvNeedPoint > 0 && tmpitem.nAdvNeedPoint <= arenalevel.iArenaPoint)
        {
            m_kProgressInfoBattlePoint.sliderValue = 1f;
            // 高级模式
            m_kTexInfoAdvBG.gameObject.SetActive(true);
            m_kLabInfoPointTitle.gameObject.SetActive(false);
			m_kProgressInfoBattlePoint.gameObject.SetActive(false);
			
            m_kInfoBattleCount.SetData(arenalevel);
        }
        else
        {
			m_kInfoBattleCount.gameObject.SetActive(false);
            // 普通模式
            float fPercentage = 1f;
            // The same ratio as the base panel: 250 of 500 points gives 0.5 and "250/500".
            if (tmpitem.nAdvNeedPoint > 0)
            {
                fPercentage = (float)arenalevel.iArenaPoint / (float)tmpitem.nAdvNeedPoint;
            }
            m_kProgressInfoBattlePoint.sliderValue = fPercentage;
            m_kLabInfoPoint.gameObject.SetActive(true);
            if (tmpitem.nAdvNeedPoint > 0)
            {
                m_kLabInfoPoint.text = string.Empty + arenalevel.iArenaPoint + "/" + tmpitem.nAdvNeedPoint;
            }
            else
            {
                m_kLabInfoPoint.text = "    " + arenalevel.iArenaPoint;
            }
        }

        // tex
        if (m_strInfoTexIcon != tmpitem.strIcon)
        {
            RenderUtility.LoadUITexture(m_kTexInfoIcon, tmpitem.strIcon);
			m_kTexInfoIcon.MakePixelPerfect();
            m_strInfoTexIcon = tmpitem.strIcon;
            SetArenaLevelNum(m_kTexInfoNum, arenalevel.iArenaLevel);                    
        }

        // record
        m_kLabInfoBattleRecord.text = string.Empty;
        // One line per entry in m_iArenaInfoList, in list order. Null entries and IDs without a
        // text row are skipped and add no line.
        if (Singleton<SYSArenaSystem>.Instance().m_iArenaInfoList.Count > 0)
        {
             string str = string.Empty;
             for (int i = 0; i < Singleton<SYSArenaSystem>.Instance().m_iArenaInfoList.Count; ++i)
             {
                 ArenaBattleRecordData record = Singleton<SYSArenaSystem>.Instance().m_iArenaInfoList[i];
                 if (null == record)
                     continue;
                 CSVArenaTextInfo.Item recordItem = CSVArenaTextInfo.Instance().GetItem(record.m_iID);
                 if(null == recordItem)
                     continue;
                 // Entries of type 6 or less format with the player's own name; higher types use
                 // the opponent name and may list rewards.
                 string tmp = string.Empty;
				 // 数据兼容
                 if (recordItem.nType <= 6)
                 {
                     // 普通播报
                     tmp = string.Format(recordItem.strText,PlayerData.Instance().GetPlayerName());
                 }
                 else
                 {
                     if (record.m_strTargetName == string.Empty || record.m_strTargetName == " ")
                     {
                         // 如果以前播报记录的目标名称没有那现在取一个
                         int nIndex = ((int)PlayerData.Instance().GetPlayerID() + record.m_iCardSoul) % 4;
                         switch (nIndex)
                         {
                             case 0:
                                 record.m_strTargetName = "Killer" + record.m_iPoint;
                                 break;
                             case 1:
                                 record.m_strTargetName = "Girl" + record.m_iPoint;
                                 break;
                             case 2:
                                 record.m_strTargetName = "MM" + record.m_iPoint;
                                 break;
                             case 3:
                                 record.m_strTargetName = "GG" + record.m_iPoint;
                                 break;
                             default:
                                 break;
                         }
                     }
                     // Win and lose entries append the colored points suffix to the template only
                     // when points are positive, with {1} filled by the points. GetRecord is asked
                     // to drop its leading comma only when no points were shown, so points 15 with
                     // card soul 3 reads "...+15,<soul 3>".
                     if (recordItem.nType == (int)BroadCastEvent.BR_WIN)
                     {
                         string strForPoint = string.Empty;
                         
                         if (record.m_iPoint > 0)
                         {
                             strForPoint = recordItem.strText + ConstString.ArenaPointWithColor + "+{1}";
                             tmp = string.Format(strForPoint,record.m_strTargetName,record.m_iPoint);
                         }
                         else
                         {
                             tmp = string.Format(recordItem.strText,record.m_strTargetName);
                         }
                         tmp += GetRecord(
                                                 record.m_iCardSoul, 
                                                 record.m_iStone1, 
                                                 record.m_iStone2, 
                                                 record.m_iStone3,
                                                 record.m_iStone4,
                                                 record.m_iTicket,
                                                 record.m_iSmritiTicket, record.m_iPoint <= 0);
                     }
                     else if (recordItem.nType == (int)BroadCastEvent.BR_LOSE)
                     {
                         string strForPoint = string.Empty;

                         if (record.m_iPoint > 0)
                         {
                             strForPoint = recordItem.strText + ConstString.ArenaPointWithColor + "+{1}";
                             tmp = string.Format(strForPoint,record.m_strTargetName,record.m_iPoint);
                         }
                         else
                         {
                             tmp = string.Format(recordItem.strText,record.m_strTargetName);
                         }
                         tmp += GetRecord( 
                                                 record.m_iCardSoul, 
                                                 record.m_iStone1, 
                                                 record.m_iStone2, 
                                                 record.m_iStone3,
                                                 record.m_iStone4,
                                                 record.m_iTicket,
                                                 record.m_iSmritiTicket,record.m_iPoint <= 0);
                    }
                    else if (recordItem.nType == (int)BroadCastEvent.BR_UPGRADE)
                    {
                        // Upgrade entries put the rank index into {1}, and their reward list
                        // always starts with a comma.
                        tmp = string.Format(recordItem.strText, record.m_strTargetName, record.m_iRankIndex);
                        tmp += GetRecord(
                                                record.m_iCardSoul, 
                                                record.m_iStone1, 
                                                record.m_iStone2, 
                                                record.m_iStone3,
                                                record.m_iStone4,
                                                record.m_iTicket,
                                                record.m_iSmritiTicket,false);
                    }
                    else if (recordItem.nType == (int)BroadCastEvent.BR_UPPERCOM)
                    {
                        // Upper-competition entries show only the name and rank index, without
                        // rewards.
                        tmp = string.Format(recordItem.strText, record.m_strTargetName, record.m_iRankIndex);
                    }
                 }
                 // Every built entry ends with a newline; the whole log replaces the label text at
                 // once.
                 tmp += "\n";
                str += tmp;
             }

            m_kLabInfoBattleRecord.text = str;
        }

        // bg
        if (null != m_kSprInfoLeftBG)
        {
            // Left and right tints for level types 1 to 5; any other type keeps the colors already
            // set.
            switch (tmpitem.nType)
            {
                case 1:
                    m_kSprInfoLeftBG.color = new Color(44.0f/255.0f, 91.0f/255.0f, 57.0f/255.0f);
                    m_kSprInfoRightBG.color = new Color(00.0f/255.0f, 25.0f/255.0f, 17.0f/255.0f);
                    break;
                case 2:
                    m_kSprInfoLeftBG.color = new Color(00.0f/255.0f, 150.0f/255.0f, 144.0f/255.0f);
                    m_kSprInfoRightBG.color = new Color(03.0f/255.0f, 42.0f/255.0f, 40.0f/255.0f);
                    break;
                case 3:
                    m_kSprInfoLeftBG.color = new Color(188.0f/255.0f, 92.0f/255.0f, 01.0f/255.0f);
                    m_kSprInfoRightBG.color = new Color(49.0f/255.0f, 19.0f/255.0f, 01.0f/255.0f);
                    break;
                case 4:
                    m_kSprInfoLeftBG.color = new Color(196.0f/255.0f, 44.0f/255.0f, 00.0f/255.0f);
                    m_kSprInfoRightBG.color = new Color(57.0f/255.0f, 13.0f/255.0f, 01.0f/255.0f);
                    break;
                case 5:
                    m_kSprInfoLeftBG.color = new Color(179.0f/255.0f, 00.0f/255.0f, 153.0f/255.0f);
                    m_kSprInfoRightBG.color = new Color(42.0f/255.0f, 09.0f/255.0f, 37.0f/255.0f);
                    break;
            }
        }
    }

    /// <summary>
    /// Runs when battle-info data changes. It opens the battle-info and search panels, resets the
    /// search visuals to the searching state and hides all slots before refilling them from the new
    /// data.
    /// </summary>
    void RefreshTargetPanel()
    {
		m_kPanelBattleInfo.SetActive(true);
        m_kPanelFindTarget.SetActive(true);

        m_kTexFindIcon.gameObject.SetActive(true);
        m_kTexFindTip.gameObject.SetActive(true);
        m_kOBJFindInfo.gameObject.SetActive(false);
        m_kPanelBase.SetActive(false);

        // reset target data
        for (int j = 0; j < ms_nMaxWJCount; j++)
        {
            // Slot and label arrays are indexed together; a null slot object also skips its label.
            if (m_kWujiangItems[j] != null)
            {
                m_kWujiangItems[j].gameObject.SetActive(false);
                m_kLabWuJiang[j].gameObject.SetActive(false);
            }
        }

        PB.ArenaBattleInfo arenainfo = PlayerData.Instance().GetDataObject<PB.ArenaBattleInfo>(DataTypeIndex.DTI_ArenaBattleInfo);
        // With no data or no card list, the panels stay open with every slot hidden, and
        // m_iRefreshTime is not reset.
        if (null == arenainfo || arenainfo.iCardID == null)
        {
            return;
        }

        // reset target card data
        m_kListEnemy.Clear();
        // m_kListEnemy is rebuilt in slot order; card IDs of zero or less mark empty slots and add
        // nothing.
        for (int i = 0; i < arenainfo.iCardID.Count && i < ms_nMaxWJCount; i++)
        {
            if (m_kWujiangItems[i] == null)
                continue;

            if (arenainfo.iCardID[i] > 0)
            {
                m_kWujiangItems[i].gameObject.SetActive(true);
                // Full troop data, when present for this slot, gives the portrait the card's
                // advance level; otherwise only the ID is shown. Either way the card ID goes into
                // m_kListEnemy for the formation screen.
                if(arenainfo.kTroopInfo != null && arenainfo.kTroopInfo.Count > i)
                {
                    // 卡牌进阶等级生效
                    CardData cd = SYSCardSystem.ParseOneCardFromProto(arenainfo.kTroopInfo[i]);
                    m_kHeadItems[i].SetCard(cd);
                    m_kListEnemy.Add(arenainfo.kTroopInfo[i].cardID);
                }
                else
                {
                    m_kHeadItems[i].SetId(arenainfo.iCardID[i]);
                    m_kListEnemy.Add(arenainfo.iCardID[i]);
                }
                m_kHeadItems[i].gameObject.SetActive(true);
                string str = string.Empty;
                // An advance prefix is added only for card IDs below WarriorDef.ms_nMaxCardID with
                // advance level 1 to 3; level 2 uses ms_strAdvLevel[1].
                if( arenainfo.iCardID[i] < WarriorDef.ms_nMaxCardID
                && arenainfo.iCardAdvLevel.Count > i 
                && arenainfo.iCardAdvLevel[i] > 0
                && arenainfo.iCardAdvLevel[i] < 4)
                {
                    // only id init and have adv
                    str = UTF8String.ms_strAdvLevel[arenainfo.iCardAdvLevel[i] -1];
                    str += ConstString.CardNameDot;

                }
                m_kLabWuJiang[i].text = str + CSVUtility.GetWarriorName(arenainfo.iCardID[i]);
                m_kLabWuJiang[i].gameObject.SetActive(true);
            }
            else
            {
                m_kWujiangItems[i].gameObject.SetActive(false);
            }
        }
        
        // find batlle info
		m_kLabZhanliLevel.text = ConstString.UI_Arena_Adv_BattalLevel_Title + SYSInfoSystem.Instance().GetZhanliTitle(arenainfo.iZhanli);
        // If the opponent's level row is missing, the method returns before m_iRefreshTime is set,
        // so the countdown never starts.
        CSVArenaLevel.Item tmpitem = CSVArenaLevel.Instance().GetItem(arenainfo.iArenaLevel);
        if (null == tmpitem)
            return;
        m_kLabBattleLevel.text = ConstString.UI_Arena_Adv_Level + tmpitem.strName;
   
        // 播放耗时特效
        m_iRefreshTime = Singleton<UT_TimeSystem>.Instance().GetServerTime();

        // An empty or single-space name is replaced by SYSNameSystem's random name with an
        // argument from 1 to 5, since the upper bound of Random.Range for ints is exclusive.
        if (arenainfo.strName != string.Empty && arenainfo.strName != " ")
        {	
            m_kLabFindName.text = arenainfo.strName;
        }
        else
        {
             m_kLabFindName.text = SYSNameSystem.Instance().GetRandomName(UnityEngine.Random.Range(1,6));                                      
        }
    }

    /// <summary>
    /// Sends the battle-log event and switches the base panel to the info panel. It refuses when
    /// asset or level data is missing, so the info panel never opens empty.
    /// </summary>
    void OnBtnBattleInfo(GameObject go)
    {
        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)GameEventID.ACTIVITY_ARENA_BATTLELOG, 0);
        PB.ArenaAesst arenalevel = PlayerData.Instance().GetDataObject<PB.ArenaAesst>(DataTypeIndex.DTI_ArenaAesst);
        if (null == arenalevel)
            return;
        CSVArenaLevel.Item tmpitem = CSVArenaLevel.Instance().GetItem(arenalevel.iArenaLevel);
        if (null == tmpitem)
            return;

        m_kPanelBase.SetActive(false);
        m_kPanelBattleInfo.SetActive(true);

        // refresh
        RefreshInfoPanel();

        // The outline effect is a one-shot: SYSArenaSystem's flag is cleared as the effect plays,
        // so later visits show no effect until it is set again.
        if (Singleton<SYSArenaSystem>.Instance().m_bShowOutLineFX)
        {
            Singleton<SYSArenaSystem>.Instance().m_bShowOutLineFX = false;
            m_kFXInfoOutLine.SetActive(true);
            ResourceMgr.ReplayAnimation(m_kFXInfoOutLine);
        }
        else
        {
            m_kFXInfoOutLine.SetActive(false);
        }
    }

	/// <summary>
	/// Maps the world-cup stage to an action. Open and team/cup stages open screens or request
	/// data, and waiting stages show a notice; unknown stages fall to the same notice as "not
	/// open".
	/// </summary>
	void OnBtnSuperPVP(GameObject go)
	{
		ECompetitorStage state = Singleton<SYSCompetitor>.Instance().GetWorldCupStage();
		
		switch(state)
		{
		case ECompetitorStage.ECOMP_STAGE_OPENED:	// 预赛开始
			Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Competitor);
			break;
		case ECompetitorStage.ECOMP_STAGE_WAIT_BUILD_TEAM:	// 等待组队
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_WorldCup_Notice23);
			break;
		case ECompetitorStage.ECOMP_STAGE_BUILD_TEAM:	// 组队中
			Singleton<SYSCompetitor>.Instance().OnReqCompetitorTeamInfo();
			break;
		case ECompetitorStage.ECOMP_STAGE_WAIT_CUPTEAM:	// 等待挑战赛
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_WorldCup_Notice06);
			break;
		case ECompetitorStage.ECOMP_STAGE_CUPTEAM:	// 挑战赛
			Singleton<UIManager>.Instance().ShowCupTeam();
			break;
		case ECompetitorStage.ECOMP_STAGE_WAIT_REGISTER:	// 预赛未开始
		case ECompetitorStage.ECOMP_STAGE_NOT_OPEN:	// 未开启
		default:
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_WorldCup_Notice07);
			break;
		}
	}

    /// <summary>
    /// Only asks for confirmation; the request itself is made in OnReqAddBattleCountOk. Both
    /// handlers are attached to the confirm box returned by this call.
    /// </summary>
    void OnBtnAddBattleCount(GameObject go)
    {
        //弹出协议确认窗口，确认以后再加次数
        GameObject bConfirmAskUI = Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_Arena_PayInfo);
        bConfirmAskUI.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnReqAddBattleCountOk;
        bConfirmAskUI.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
    }

	/// <summary>
	/// The price comes from the "Arena" ini section key "ArenaCountPrice", with 150 when the key is
	/// absent. The money check runs locally, and the event below carries the actual request.
	/// </summary>
	private void OnReqAddBattleCountOk()
	{
		string ArenaCountPrice;
		int ArenaCountPriceInt;
		if (!Singleton<UT_IniConfigSystem>.Instance().Get("Arena", "ArenaCountPrice", out ArenaCountPrice))
			ArenaCountPriceInt = 150;
		else
			ArenaCountPriceInt = int.Parse(ArenaCountPrice);
		if (SYSInfoSystem.Instance().GetMoney() < ArenaCountPriceInt)
		{
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.MoneyNotEnough);
			return;
		}
		
		//发送请求
		Singleton<SYSEventSystem>.Instance().SendGameEvent((int)GameEventID.ACTIVITY_ARENA_BATTLECOUNT, 0);
	}

	private void OnCloseAskUI()
	{
		Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
	}

    /// <summary>
    /// The 6-second throttle is set before the data and count checks, so a rejected click also
    /// blocks clicks for the next 6 seconds.
    /// </summary>
    void OnBtnFindTarget(GameObject go)
    {
        if (m_fFindTargetTime > Time.time)
        {
            return;
        }
        m_fFindTargetTime = Time.time + 6f;
        PB.ArenaAesst arenalevel = PlayerData.Instance().GetDataObject<PB.ArenaAesst>(DataTypeIndex.DTI_ArenaAesst);
        if (null == arenalevel)
            return;

        int iLeftBattleCount = arenalevel.iBattleCount;

        if (iLeftBattleCount < 1)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Arena_CountNotEnough);
            return;
        }

        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)GameEventID.ACTIVITY_ARENA_EXCHANGE, 0);
		// Input is held while the screen waits for the battle-info reply that RefreshTargetPanel
		// reacts to.
		Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)GameEventID.ACTIVITY_GETARENABATTLEINFO, 0.1f, 2f);
    }

	/// <summary>
	/// The battle-log event is sent first, then the reward panel opens on the season tab, because
	/// the season button is passed straight to OnChangePanel.
	/// </summary>
	void OnShowRewardPanel(GameObject go)
	{
		// 发关闭武将头像的事件
        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)GameEventID.ACTIVITY_ARENA_BATTLELOG, 0);
		
		m_kPanelReward.SetActive(true);
		OnChangePanel(m_kBtnSeasonReward);
	}

    /// <summary>
    /// The popup prefab is loaded on first use and kept until OnDestroy. It is filled with the rank
    /// label text, and the SDK channel type chooses between the two fixed third arguments.
    /// </summary>
    void OnKakaoFlaunt(GameObject go)
    {
        if (m_kKakaoFlaunt == null)
        {
            GameObject obj = ResourceMgr.LoadUIResources("UI/UI_KAKAOFlaunt_Prefab") as GameObject;
            m_kKakaoFlaunt = obj.GetComponent<UIKakaoFlaunt>();
        }

		if (Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.SelteNor_Kakao_Kakao)
		{
			m_kKakaoFlaunt.Fill("rank", m_kLabRankMy.text, "2938");
		}
		else
		{
			m_kKakaoFlaunt.Fill("rank", m_kLabRankMy.text, "2209");
		}
        m_kKakaoFlaunt.gameObject.SetActive(true);
    }

	/// <summary>
	/// Opens the rank panel on the current season list (type 1) after sending the battle-log event.
	/// </summary>
	void OnRankClick(GameObject go)
	{
		m_kPanelRank.SetActive(true);

		// 发关闭武将头像的事件
        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)GameEventID.ACTIVITY_ARENA_BATTLELOG, 0);
		
		OnUpdateTotalRank(1);
	}

   
	void OnRankCloseClick(GameObject go)
	{
		m_kPanelRank.SetActive(false);
	}

    /// <summary>
    /// Both the search and info backgrounds follow the player's own level type; missing data leaves
    /// them unchanged.
    /// </summary>
    void RefreshBorderBattleLevel()
    {
        PB.ArenaAesst arenalevel = PlayerData.Instance().GetDataObject<PB.ArenaAesst>(DataTypeIndex.DTI_ArenaAesst);
        if (null == arenalevel)
            return;
        CSVArenaLevel.Item tmpitem = CSVArenaLevel.Instance().GetItem(arenalevel.iArenaLevel);
        if (null == tmpitem)
            return;
		
        SetBGWithBatttleLevel(m_kSprFindBG, tmpitem.nType);
        SetBGWithBatttleLevel(m_kSprInfoBG, tmpitem.nType);
    }

    /// <summary>
    /// Type n uses atlas index 5 - n and sprite "kuang_" + (6 - n); type 2 gives atlas 3 and
    /// "kuang_4". Types outside 1 to 5 leave the sprite unchanged.
    /// </summary>
    void SetBGWithBatttleLevel(UISprite rObj, int iType)
    {
        if (null == rObj)
            return;

        switch (iType)
        {              
            case 1:
                {
					rObj.atlas = m_kArrBgAtlas[4];
					rObj.spriteName = "kuang_5";					
                    break;
                }
            case 2:
                {
					rObj.atlas = m_kArrBgAtlas[3];
					rObj.spriteName = "kuang_4";
                    break;
                }
            case 3:
                {
					rObj.atlas = m_kArrBgAtlas[2];
					rObj.spriteName = "kuang_3";
                    break;
                }
            case 4:
                {
					rObj.atlas = m_kArrBgAtlas[1];
					rObj.spriteName = "kuang_2";
                    break;
                }
            case 5:
                {
					rObj.atlas = m_kArrBgAtlas[0];
					rObj.spriteName = "kuang_1";
                    break;
                }
        }
    }

    /// <summary>
    /// Runs only while the search panel is active and a refresh time is set. iTick is whole server
    /// seconds since the opponent data arrived, and the early return limits work to one change per
    /// second.
    /// </summary>
    void OnUpdateFindTarget()
    {
        if (!m_kPanelFindTarget.activeSelf)
            return;

        if (m_iRefreshTime <= 0)
            return;

        int iTick = (int)(Singleton<UT_TimeSystem>.Instance().GetServerTime() - m_iRefreshTime);
        if (iTick == m_iCountTime)
            return;
		
        m_iCountTime = iTick;

        // Seconds 0 to 3 show the searching visuals. From second 4 the countdown shows 8 - iTick:
        // tick 4 shows 4, tick 7 shows 1, and tick 8 or later (after a skipped frame) opens the
        // formation screen.
        if (iTick <= 3)
        {
            m_kTexFindIcon.gameObject.SetActive(true);
            m_kTexFindTip.gameObject.SetActive(true);
            m_kOBJFindInfo.gameObject.SetActive(false);
        }
        else
        {
            m_kTexFindIcon.gameObject.SetActive(false);
            m_kTexFindTip.gameObject.SetActive(false);
            m_kOBJFindInfo.gameObject.SetActive(true);

            string str = string.Format(ConstString.ArenaCountDown, 8 - iTick);
            m_kLabTimeCount.text = str;
            if (8 - iTick <= 0)
            {
                m_kPanelFindTarget.SetActive(false);
                m_kTexFindIcon.gameObject.SetActive(true);
                m_kTexFindTip.gameObject.SetActive(true);
                m_kOBJFindInfo.gameObject.SetActive(false);
				// The help screen is closed and the search visuals are reset for the next search
				// before the formation screen opens.
				Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_HELP, false);
                
                PB.ArenaBattleInfo arenainfo = PlayerData.Instance().GetDataObject<PB.ArenaBattleInfo>(DataTypeIndex.DTI_ArenaBattleInfo);
                if (null == arenainfo)
                    return;
				
				StopSound();
				GameObject prefab = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_BUZHEN);
				UIBuzhenMain buzhen = prefab.GetComponent<UIBuzhenMain>();
				// The formation screen takes its battle type from the server's iType, the enemy
				// card list and the displayed name. Clearing m_iRefreshTime stops the countdown.
				buzhen.m_eBattleType = (EBattleType)arenainfo.iType;
                buzhen.SetEnemyHead(m_kListEnemy, m_kLabFindName.text);
                buzhen.SetExitConfirm(true);
                m_iRefreshTime = 0;
            }
        }
    }

	/// <summary>
	/// Type 1 fills the current season rank and type 2 the last season rank. On the first call 100
	/// rows are cloned from the template and the template is destroyed; every call hides all rows
	/// before filling them.
	/// </summary>
	void OnUpdateTotalRank(int iType)
	{
		// reset data
		if (false == m_bItem)
		{
			// m_bItem guards this block, because the template no longer exists after the first
			// pass.
			for (int i = 0; i < ms_nMaxItemCount; ++i)
			{
				GameObject go = NGUITools.AddChild(m_kGirdBase.gameObject, m_kBtnItem);
				m_kBaseItems[i] = go.GetComponent<UIArenaRankItem>();
			}
			GameObject.Destroy(m_kBtnItem);
			m_bItem = true;
		}
		for (int i = 0; i < ms_nMaxItemCount; ++i)
		{
			if (null != m_kBaseItems[i])
				m_kBaseItems[i].gameObject.SetActive(false);
		}

        switch(iType)
        {
            case 1 :
            {
                // refresh
                PB.ArenaTotalRank arenalevel = PlayerData.Instance().GetDataObject<PB.ArenaTotalRank>(DataTypeIndex.DTI_ArenaTotalRank);
                // Missing rank data returns before the extra button and grid are updated, so
                // earlier state stays.
                if (null == arenalevel)
                    return;

                if (null == arenalevel.kTotalRank)
                    return;

                int iRankCount = arenalevel.kTotalRank.Count;
                for (int i = 0; i < iRankCount; ++i)
                {
                    if (null != m_kBaseItems[i])
                    {
                        PB.ArenaTotalRankData tmp = arenalevel.kTotalRank[i];
                        string zhanli = string.Empty;
                        int iZhanliLevel = SYSInfoSystem.Instance().GetZhanliLevel(tmp.iZhanli);
                        CSVZhanliLevel.Item itemZhanli = CSVZhanliLevel.Instance().GetItem(iZhanliLevel);
                        if (null != itemZhanli)
                        {
                            zhanli = itemZhanli.strTitle;
                        }
                        string name = string.Empty;
                        // iTotalValue packs level and points as level * 10000000 + points;
                        // 30001250 gives level 3 and 1250 points. Points are appended only for
                        // levels without an advance threshold. The row's rank is its list position
                        // plus one, and the player's own row is flagged by ID.
                        int iType2 = (int)tmp.iTotalValue/10000000;
                        int nPoint = (int)tmp.iTotalValue%10000000;
                        CSVArenaLevel.Item itemLevel = CSVArenaLevel.Instance().GetItem(iType2);
                        if (null != itemLevel)
                        {
                            name = itemLevel.strName;
                        }
						//为v2.0.4添加积分显示
						if (null != itemLevel && itemLevel.nAdvNeedPoint <= 0)
							name = name + "(" + nPoint + ")";
                        m_kBaseItems[i].SetData(tmp.playerID == (long)PlayerData.Instance().GetPlayerID(), i + 1, tmp.strName, zhanli, name);
                        m_kBaseItems[i].gameObject.SetActive(true);
                    }
                }

                // Only ranks 1 to 100 count as ranked; the number is wrapped in NGUI color markup.
                if (arenalevel.iMyRank > 0 && arenalevel.iMyRank <= ms_nMaxItemCount)
                {
                    m_kLabRankMy.text = ConstString.ArenaInRank + "[FFCC33] " + arenalevel.iMyRank + "[-]";
                }
                else
                {
                    m_kLabRankMy.text = ConstString.ArenaNotInRank;
                }
            }
            break;
            case 2 :
            {
                PB.ArenaTotalRank arenalevel = PlayerData.Instance().GetDataObject<PB.ArenaTotalRank>(DataTypeIndex.DTI_ArenaLastTotalRank);
                if (null == arenalevel)
                    return;

                if (null == arenalevel.kTotalRank)
                    return;

                int iRankCount = arenalevel.kTotalRank.Count;
                for (int i = 0; i < iRankCount; ++i)
                {
                    if (null != m_kBaseItems[i])
                    {
                        PB.ArenaTotalRankData tmp = arenalevel.kTotalRank[i];
                        string zhanli = string.Empty;
                        int iZhanli = SYSInfoSystem.Instance().GetZhanliLevel(tmp.iZhanli);
                        CSVZhanliLevel.Item itemZhanli = CSVZhanliLevel.Instance().GetItem(iZhanli);
                        if (null != itemZhanli)
                        {
                            zhanli = itemZhanli.strTitle;
                        }
                        string name = string.Empty;
                        int iType2 = (int)tmp.iTotalValue/10000000;
                        CSVArenaLastLevel.Item itemLevel = CSVArenaLastLevel.Instance().GetItem(iType2);
                        if (null != itemLevel)
                        {
                            name = itemLevel.strName;
                        }
                        m_kBaseItems[i].SetData(tmp.playerID == (long)PlayerData.Instance().GetPlayerID(), i + 1, tmp.strName, zhanli, name);
                        m_kBaseItems[i].gameObject.SetActive(true);
                    }
                }

                // refresh
                m_kLabRankMy.text = string.Empty;
            }
            // Last season uses its own level table, shows no points and clears the own-rank label,
            // which hides the extra button below.
            break;
		}

		// The extra button is shown only when the label holds a rank; empty or "not in rank" text
		// hides it.
		if (CSVUtility.IsKakao())
		{
			if (m_kLabRankMy.text != string.Empty && m_kLabRankMy.text != ConstString.ArenaNotInRank)
			{
				m_kBtnKakaoFlaunt.SetActive(true);
			}
			else
			{
				m_kBtnKakaoFlaunt.SetActive(false);
			}
		}
        // refresh grid
        UIGrid kGrid = m_kGirdBase.GetComponent<UIGrid>();
		// Reposition is needed after rows change activation, so the visible rows close up in the
		// grid.
		if (null != kGrid)
        	kGrid.Reposition();
		
	}

    /// <summary>
    /// Called from Start and every Update, but it acts only when SYSArenaSystem has the level-up
    /// flag set and no scene is loading. It needs rows for both the new level and the one before
    /// it; if either is missing, the flag stays set and the check repeats each frame.
    /// </summary>
    void RefreshLevelUP()
    {
        if (!Singleton<SYSArenaSystem>.Instance().m_bShowFX)
            return;

		if (Game.Instance().IsLoadingScene())
			return;

        CSVArenaLevel.Item tmpitem = CSVArenaLevel.Instance().GetItem(Singleton<SYSArenaSystem>.Instance().m_iShowLevelUp);
        if (null == tmpitem)
            return;

        // The "before" side of the effect is always the level just below m_iShowLevelUp.
        int iLastLevel = Singleton<SYSArenaSystem>.Instance().m_iShowLevelUp - 1;

        CSVArenaLevel.Item lastitem = CSVArenaLevel.Instance().GetItem(iLastLevel);
        if (null == lastitem)
            return;

        m_kPanelBase.SetActive(false);
        m_kPanelBattleInfo.SetActive(false);
						
        RenderUtility.LoadUITexture(m_kTexPanelLevelUp1, lastitem.strIcon);
        RenderUtility.LoadUITexture(m_kTexPanelLevelUp2, tmpitem.strIcon);

        SetArenaLevelNum(m_kSprFXNum1, iLastLevel);
        SetArenaLevelNum(m_kSprFXNum2, Singleton<SYSArenaSystem>.Instance().m_iShowLevelUp);
        StartCoroutine(SendFX());
    }


	/// <summary>
	/// The effect plays the sound and restarts four animations, waits 2.5 seconds, then hides
	/// itself and shows the base panel, whichever panel was open before.
	/// </summary>
	IEnumerator SendFX()
	{
		m_kFXPanelLevelUp.SetActive(true);
		AudioPlayer.Instance().PlayExternal(AUDIO_TYPE.AT_ArenaLevelUp, m_kLevelUp, false);
		ResourceMgr.ReplayAnimation(m_kTexPanelLevelUp1.gameObject);
		ResourceMgr.ReplayAnimation(m_kTexPanelLevelUp2.gameObject);
		ResourceMgr.ReplayAnimation(m_kSprFXNum1.gameObject);
		ResourceMgr.ReplayAnimation(m_kSprFXNum2.gameObject);
		// The flag is cleared at once, before the wait, so the next Update does not start a second
		// coroutine.
		Singleton<SYSArenaSystem>.Instance().m_bShowFX = false;
		yield return new WaitForSeconds(2.5f);
		m_kFXPanelLevelUp.SetActive(false);
		m_kPanelBase.SetActive(true);
	}


    /// <summary>
    /// The sprite prefix is chosen by level type (1, 2, anything else), followed by the sub-type;
    /// type 2 with sub-type 3 gives "yin_3". A missing level row leaves the sprite unchanged.
    /// </summary>
    void SetArenaLevelNum(UISprite obj, int iAraneLevel)
    {
        CSVArenaLevel.Item tmpitem = CSVArenaLevel.Instance().GetItem(iAraneLevel);
        if (null == tmpitem)
            return;
        
        string str = string.Empty;
        switch (tmpitem.nType)
        {
            case 1:
            {
                str = "tong_";
                break;
            }
            case 2:
            {
                str = "yin_";
                break;
            }
            default:
            {
                str = "jing_";
                break;
            }
        }
        obj.spriteName = str + tmpitem.nSubType;
    }

    /// <summary>
    /// Once the label has scrolled fully past the left edge, the next queued text is placed at the
    /// right clip edge. If the queue is empty, the label is hidden but stays off-screen, so later
    /// frames keep polling the queue. Otherwise it moves left; at 60 fps with scale 1 that is 3 /
    /// 60 = 0.05 units per frame.
    /// </summary>
    public void OnUpdateArenaBroadcastText()
    {
        if (isTextOutOfRange())
        {
            string strOutPut = string.Empty;
            if(Singleton<SYSArenaSystem>.Instance().PopOneBroadcastText(ref strOutPut))
			{
                m_kText.text = strOutPut;
                // The clip range's z is its width, so half of it is the right edge of a panel
                // centered on zero.
                Vector3 tmpPos = new Vector3(m_kClipPanel.clipRange.z / 2, 0, 0);
                m_kText.transform.localPosition = tmpPos;
				m_kText.gameObject.SetActive(true);
			}
            else
			{
				m_kText.gameObject.SetActive(false);
			}
        }
        else
        {
            Vector3 Curpos = m_kText.transform.localPosition;
            //控制出场速度
            Vector3 tmpPos = new Vector3(Curpos.x - Speed * Time.deltaTime * m_kText.transform.localScale.x, 0, 0);
            m_kText.transform.localPosition = tmpPos;
        }
    }

    /// <summary>
    /// True when the label's right end has passed the left clip edge. With a scaled width of 200
    /// and a clip width of 400, this happens once x drops below -400.
    /// </summary>
    bool isTextOutOfRange()
    {
        //获取滚动条左下角坐标
        //解决放大缩小时的bug
        Vector3 pos = m_kText.transform.localPosition;
        float x = pos.x;

        //获取label的宽度
        float width = m_kText.relativeSize.x * m_kText.transform.localScale.x;
        float range = m_kClipPanel.clipRange.z/2;
        // -x > width + range means x < -(width + range), which puts the whole label left of the
        // visible area.
        if (- x > (width+ range))
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// Opens the help screen on the arena entry without closing this screen.
	/// </summary>
	void OnHelp(GameObject go)
	{
		Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, (int)HELP_ID.ARENA_HELP);
	}

	// 奖励界面相关
	void OnShowSeasonReward()
	{
		// 初始化一下按钮
		InitRewardBtn();
		
		// The first row whose season number matches the current season gives the texture name.
		// With no match, strTexName keeps its earlier value, which is null before any match.
		foreach (KeyValuePair<int, CSVArenaSeasonRewardClient.Item> item in CSVArenaSeasonRewardClient.Instance().m_kItems)
        {
            CSVArenaSeasonRewardClient.Item kItem = item.Value;
            if(null == kItem)
                continue;
						
			// 根据系统时间判断显示第几版
			if (kItem.nSeasonNum == Singleton<SYSArenaSystem>.Instance().GetSeasonNum())
			{                              
				strTexName = kItem.strSeasonTex;
				break;
			}
		}
        
        // Load
        if (!bIsTexLoad)
        {
				// The load is attempted until the texture reports loaded. bIsTexLoad changes only
				// when the load call returns true.
				bool bSystem = RenderUtility.LoadUITexture(m_kTexSeasonReward, System.IO.Path.Combine("UI/Activity",strTexName), 
					RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, 
					"UI/Activity/DescAllT_Tex");
				m_kTexSeasonReward.MakePixelPerfect();
				if (bSystem)
				{
					m_kTexSeasonReward.MarkAsChanged();
					bIsTexLoad = m_kTexSeasonReward.m_bLoaded;
				}
		}
	}

	/// <summary>
	/// Fills the competition tab: current level icon, number and reward texts, then the same for
	/// the next level (id + 1) when the current level has an advance threshold.
	/// </summary>
	void OnShowCompetitionReward()
	{
		// 初始化一下按钮
		InitRewardBtn();
		
		PB.ArenaAesst arenalevel = PlayerData.Instance().GetDataObject<PB.ArenaAesst>(DataTypeIndex.DTI_ArenaAesst);
        if (null == arenalevel)
            return;
        CSVArenaLevel.Item tmpitem = CSVArenaLevel.Instance().GetItem(arenalevel.iArenaLevel);
        if (null == tmpitem)
            return;
		
		// Set Tex
		if (m_strCompetitionCurTexIcon != tmpitem.strIcon)
        {
            RenderUtility.LoadUITexture(m_kTexNowRanking, tmpitem.strIcon);
			m_kTexNowRanking.MakePixelPerfect();
            m_strCompetitionCurTexIcon = tmpitem.strIcon;
            SetArenaLevelNum(m_kSpriteNowRankingNum, arenalevel.iArenaLevel);
        }
		// Reward rows are matched on both the level id and the current season number; the first
		// match fills the texts, and without a match the labels keep their previous text.
		foreach (KeyValuePair<int, CSVArenaSeasonRewardClient.Item> item in CSVArenaSeasonRewardClient.Instance().m_kItems)
        {
            CSVArenaSeasonRewardClient.Item kItem = item.Value;
            if(null == kItem)
                continue;
						
			// 根据当前代数显示当前竞技场奖励
			if (kItem.nArenaCount == tmpitem.id && kItem.nSeasonNum == Singleton<SYSArenaSystem>.Instance().GetSeasonNum())
			{
				m_kLabNowRewardWin.text = kItem.strWinnerDetails;
				m_kLabNowRewardFail.text = kItem.strLoserDetails;
				m_kLabNowRankingCompetition.text = ConstString.ArenaCurrentRanking + tmpitem.strName;
				break;
			}
		}
		
		// A level without a threshold has no next level to show, so the next-grade object is
		// destroyed instead.
		if (tmpitem.nAdvNeedPoint > 0)
		{
			CSVArenaLevel.Item nextItem = CSVArenaLevel.Instance().GetItem(arenalevel.iArenaLevel + 1);
			if (null == nextItem)
				return;
			
			// Set Tex
			if (m_strCompetitionNextTexIcon != nextItem.strIcon)
			{
				RenderUtility.LoadUITexture(m_kTexNextRanking, nextItem.strIcon);
				m_kTexNextRanking.MakePixelPerfect();
				m_strCompetitionNextTexIcon = nextItem.strIcon;
				// The next sprite is looked up with the next level id, as the current sprite uses
				// the level id itself.
				SetArenaLevelNum(m_kSpriteNextRankingNum, arenalevel.iArenaLevel + 1);
			}
			// The same match as above, one level higher, with the label naming the next level.
			foreach (KeyValuePair<int, CSVArenaSeasonRewardClient.Item> item in CSVArenaSeasonRewardClient.Instance().m_kItems)
			{
				CSVArenaSeasonRewardClient.Item kItem = item.Value;
				if(null == kItem)
					continue;
				
				// 根据当前代数显示当前竞技场奖励
				if (kItem.nArenaCount == tmpitem.id + 1 && kItem.nSeasonNum == Singleton<SYSArenaSystem>.Instance().GetSeasonNum())
				{
					m_kLabNextRewardWin.text = kItem.strWinnerDetails;
					m_kLabNextRewardFail.text = kItem.strLoserDetails;
					m_kLabNextRankingCompetition.text = ConstString.ArenaNextRanking + nextItem.strName;
					break;
				}
			}
		}
		else
		{
			UnityEngine.Object.Destroy(m_kNextGrade.gameObject);
		}
	}

	/// <summary>
	/// Fills the king tab from the current rank data. Unranked players see only the reward for rank
	/// 100. Ranked players see their own rank's reward and, except at rank 1, the reward for the
	/// rank just above their tier.
	/// </summary>
	void OnShowKingReward()
	{
		InitRewardBtn();
		
		// 发关闭武将头像的事件
        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)GameEventID.ACTIVITY_ARENA_BATTLELOG, 0);
		
		PB.ArenaTotalRank arenalevel = PlayerData.Instance().GetDataObject<PB.ArenaTotalRank>(DataTypeIndex.DTI_ArenaTotalRank);
        if (null == arenalevel)
            return;
		
		// This default "next" text names rank 100; the ranked path below replaces it when it finds
		// a next tier.
		m_kLabNextRankingKing.text = ConstString.ArenaNextReward + string.Format(ConstString.ArenaRanking, ms_nMaxItemCount);
		// Ranks below 1 or above 100 count as not ranked, matching the limit of the rank list.
		if(arenalevel.iMyRank < 1 || arenalevel.iMyRank > ms_nMaxItemCount)
		{
			m_kCurrentRewardText.SetActive(false);
			m_kNextRewardText.SetActive(true);
			m_kNotInRank.SetActive(true);
			
			// 下一级的图片数值
			CSVArenaLevelReward.Item nextreward = CSVArenaLevelReward.Instance().GetItem(ms_nMaxItemCount);
			if (null == nextreward)
				return;

			ShowReward(nextreward, 1);
		}
		else
		{
			m_kCurrentRewardText.SetActive(true);
			m_kNextRewardText.SetActive(true);
			m_kNotInRank.SetActive(false);
			
			
			m_kLabNowRankingKing.text = ConstString.ArenaNowRanking + string.Format(ConstString.ArenaRanking, arenalevel.iMyRank);
			// 当前级的图片数值
			CSVArenaLevelReward.Item nowreward = CSVArenaLevelReward.Instance().GetItem(arenalevel.iMyRank);
			if (null == nowreward)
				return;

			ShowReward(nowreward, 0);

			if (arenalevel.iMyRank == 1)
			{
				m_kNextRewardText.SetActive(false);
			}
			else
			{
				// The first row found (in dictionary order) with the same reward level marks the
				// tier, and id - 1 is the rank just above it. If ranks 4 to 10 share a tier and
				// row 4 is found first, the next reward is row 3. If no row matches, temp stays 0.
				int temp = 0;
				// 下一等级
				foreach (KeyValuePair<int, CSVArenaLevelReward.Item> item in CSVArenaLevelReward.Instance().m_kItems)
				{
					CSVArenaLevelReward.Item tItem = item.Value;
					if (tItem.nRewardLevel == nowreward.nRewardLevel)
					{
						temp = tItem.id - 1;
						break;
					}
				}
				// A missing row leaves only the current reward visible, with the next labels
				// unchanged.
				CSVArenaLevelReward.Item nextreward = CSVArenaLevelReward.Instance().GetItem(temp);
				if (null == nextreward)
					return;
				
				m_kLabNextRankingKing.text = ConstString.ArenaNextReward + string.Format(ConstString.ArenaRanking, nextreward.id);
				ShowReward(nextreward, 1);
			}
		}
	}

	void ShowReward(CSVArenaLevelReward.Item rReward, int iType)
	{
		// Type 0 writes the current side and any other value the next side. Slot 0 always starts
		// with a fixed icon whose number is nStoneTotalNum, and slots 1 and 2 are hidden until
		// daily-reward entries fill them.
		if (0 == iType)
		{
			// 当前级
			m_kNowReward[0].SetFakeIcon("Common/ResouceIcon/Border/icon_yellowbg_Tex", "Common/ResouceIcon/Small/icon_small_xuanwu_Tex", string.Empty, string.Empty, 0, ERewardType.RT_None);
			m_kNowReward[0].SetTip(0);
			_setNumber(m_kListNumFontL[0], rReward.nStoneTotalNum);

			m_kNowRewardArr[0].SetActive(true);
			m_kNowRewardArr[1].SetActive(false);
			m_kNowRewardArr[2].SetActive(false);
		}
		else
		{
			// 下一级
			m_kNextReward[0].SetFakeIcon("Common/ResouceIcon/Border/icon_yellowbg_Tex", "Common/ResouceIcon/Small/icon_small_xuanwu_Tex", string.Empty, string.Empty, 0, ERewardType.RT_None);
			m_kNextReward[0].SetTip(0);
			_setNumber(m_kListNumFontR[0], rReward.nStoneTotalNum);

			m_kNextRewardArr[0].SetActive(true);
			m_kNextRewardArr[1].SetActive(false);
			m_kNextRewardArr[2].SetActive(false);
		}
		// strDailyReward holds '|' separated "id count" pairs. "501 1|602 20|603 5" sets slot 0's
		// resource to 501 (its number stays nStoneTotalNum), slot 1 to 602 with 20 and slot 2 to
		// 603 with 5. An empty entry is skipped but keeps its index.
		string strReward = rReward.strDailyReward;
		string[] strArr = strReward.Split('|');
		for (int i = 0; i < strArr.Length; ++i)
		{
			string[] arr = strArr[i].Split(' ');
			if (null == arr[0] || string.Empty == arr[0])
				continue;
			int nID = int.Parse(arr[0]);
			
			if(iType == 0)
			{
				m_kNowReward[i].SetRes(nID, 0, 0, 0);
				m_kNowReward[i].gameObject.SetActive(true);
				m_kNowRewardArr[i].SetActive(true);
			}
			else
			{
				m_kNextReward[i].SetRes(nID, 0, 0, 0);
				m_kNextReward[i].gameObject.SetActive(true);
				m_kNextRewardArr[i].SetActive(true);
			}

			// Counts are written only for slots 1 and 2; slot 0 keeps the stone total set above.
			if (0 == iType)
			{
				switch(i)
				{
					case 1:
						_setNumber(m_kListNumFontL[1], int.Parse(arr[1]));
						break;
					case 2:
						_setNumber(m_kListNumFontL[2], int.Parse(arr[1]));
						break;
				}
			}
			else
			{
				switch(i)
				{
					case 1:
						_setNumber(m_kListNumFontR[1], int.Parse(arr[1]));
						break;
					case 2:
						_setNumber(m_kListNumFontR[2], int.Parse(arr[1]));
						break;
				}
			}
		}
	}

	/// <summary>
	/// UINumFont takes its value as text, so the int is converted with ToString first.
	/// </summary>
	void _setNumber(UINumFont kNumFont, int iValue)
	{
		string strValue = iValue.ToString();
		kNumFont.SetData(strValue);
	}

	void OnUpdateRewardTime()
	{
		PB.ArenaAesst arenalevel = PlayerData.Instance().GetDataObject<PB.ArenaAesst>(DataTypeIndex.DTI_ArenaAesst);
		if (null == arenalevel)
			return;

		// Remaining seconds until the gift time. A positive value below the bound shows a
		// formatted countdown; zero, a passed time or a value at or past the bound shows the
		// reward-sending text.
		long ltime = (long)(arenalevel.uiLastGetGiftTime - Singleton<UT_TimeSystem>.Instance().GetServerTime());
		if (ltime > 0 && ltime < 30758400L)
		{
			m_kLabRewardTime.text = UT_TimeSystem.GetFormatTime(arenalevel.uiLastGetGiftTime - Singleton<UT_TimeSystem>.Instance().GetServerTime());
		}
		else
		{
			m_kLabRewardTime.text = ConstString.UI_Arena_SendReward;
		}
	}

	void InitRewardBtn()
	{
	}

    void OnRewardCloseClick(GameObject go)
    {
        m_kPanelReward.SetActive(false);
    }

	/// <summary>
	/// The first season row matching the current season fills the base range label and the info
	/// start and end labels; with no match they stay unchanged.
	/// </summary>
	void OnShowSeasonTime()
	{
		foreach (KeyValuePair<int, CSVArenaSeasonRewardClient.Item> item in CSVArenaSeasonRewardClient.Instance().m_kItems)
        {
            CSVArenaSeasonRewardClient.Item kItem = item.Value;
            if(null == kItem)
                continue;
            // 根据当前代数显示当前的开始时间
            if (kItem.nSeasonNum == Singleton<SYSArenaSystem>.Instance().GetSeasonNum())
            {
				m_kLabBaseStartTime.text = string.Format(ConstString.UI_CardOperation_Notice7,kItem.strStartTime,kItem.strEndTime);
				m_kLabInfoStartTime.text = kItem.strStartTime;
				m_kLabInfoEndTime.text = kItem.strEndTime;
				break;
            }
        }
	}
	
	/// <summary>
	/// The info grade label shows the player's current level name and is left unchanged when data
	/// is missing.
	/// </summary>
	void OnShowArenaLevel()
	{
		PB.ArenaAesst arenalevel = PlayerData.Instance().GetDataObject<PB.ArenaAesst>(DataTypeIndex.DTI_ArenaAesst);
        if (null == arenalevel)
            return;
        CSVArenaLevel.Item tmpitem = CSVArenaLevel.Instance().GetItem(arenalevel.iArenaLevel);
        if (null == tmpitem)
            return;			
		m_kLabInfoGrade.text = tmpitem.strName;
	}
	
	/// <summary>
	/// All three buttons are hidden first, so missing data leaves none shown. Levels with an
	/// advance threshold show the change-target button, and levels without one show both competitor
	/// buttons.
	/// </summary>
	void OnShowInfoButton(int iLevel)
	{
		m_kBtnCompetitor.SetActive(false);
		m_kBtnStrongCompetitor.SetActive(false);
		m_kBtnChangeTarget.SetActive(false);
		
		PB.ArenaAesst arenalevel = PlayerData.Instance().GetDataObject<PB.ArenaAesst>(DataTypeIndex.DTI_ArenaAesst);
        if (null == arenalevel)
            return;
        CSVArenaLevel.Item tmpitem = CSVArenaLevel.Instance().GetItem(arenalevel.iArenaLevel);
        if (null == tmpitem)
            return;
		if (tmpitem.nAdvNeedPoint > 0)
		{			
			m_kBtnChangeTarget.SetActive(true);
		}
		else
		{
			m_kBtnCompetitor.SetActive(true);
			m_kBtnStrongCompetitor.SetActive(true);
		}
	}
	
	/// <summary>
	/// Switches the rank list to last season, then marks that tab; InitSeasonBtn clears both tabs
	/// first, so only one is ever highlighted.
	/// </summary>
	void OnSelectLastSeason()
	{
		InitSeasonBtn();
		
		OnUpdateTotalRank(2);
		m_kLastFront.SetActive(true);
		
		m_kBtnLastSeason.GetComponentInChildren<UILabel>().color = UnityEngine.Color.yellow;
	}

	/// <summary>
	/// The same as OnSelectLastSeason for the current season list.
	/// </summary>
	void OnSelectNowSeason()
	{
		InitSeasonBtn();
		
		OnUpdateTotalRank(1);
		m_kThisFront.SetActive(true);
		
		m_kBtnThisSeason.GetComponentInChildren<UILabel>().color = UnityEngine.Color.yellow;
	}

	/// <summary>
	/// Resets both season tabs to unselected: front markers off and labels white.
	/// </summary>
	private void InitSeasonBtn()
	{
		m_kThisFront.SetActive(false);
		m_kLastFront.SetActive(false);
		
		m_kBtnThisSeason.GetComponentInChildren<UILabel>().color = UnityEngine.Color.white;
		m_kBtnLastSeason.GetComponentInChildren<UILabel>().color = UnityEngine.Color.white;
	}

    void OnShowTargetInfo(GameObject go)
    {
       
    }

    /// <summary>
    /// Resumes the scene music that Update stopped each frame, stops both arena music channels and
    /// destroys the popup and the cloned button this screen created.
    /// </summary>
    void OnDestroy()
    {
		AudioPlayer.Instance().Resume(AUDIO_TYPE.AT_SCENE_BGM);
		AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_ArenaMain);
		AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_ArenaAdv);
		if (m_kKakaoFlaunt != null)
		{
			UnityEngine.Object.Destroy(m_kKakaoFlaunt.gameObject);
			m_kKakaoFlaunt = null;
		}
		if (m_kBtnKakaoFlaunt != null)
		{
			UnityEngine.Object.Destroy(m_kBtnKakaoFlaunt.gameObject);
			m_kBtnKakaoFlaunt = null;
		}
    }

	/// <summary>
	/// Stops one arena channel and loops a track on the other, choosing by bIsAdvance, so only one
	/// arena track plays at a time.
	/// </summary>
	void CheckAdvState()
	{
		if (!bIsAdvance)
		{
			AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_ArenaMain);
			AudioPlayer.Instance().PlayExternal(AUDIO_TYPE.AT_ArenaAdv, m_kMainAudio, true);
		}
		else
		{
			AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_ArenaAdv);
			AudioPlayer.Instance().PlayExternal(AUDIO_TYPE.AT_ArenaMain, m_kAdvAudio, true);
		}
	}
	
	/// <summary>
	/// Needs at least one battle left. It then sends the command event with argument 0 and waits
	/// for the battle-info reply, as the strong variant does with 1.
	/// </summary>
	private void OnCompetitorNormal(GameObject go)
	{
		PB.ArenaAesst arenalevel = PlayerData.Instance().GetDataObject<PB.ArenaAesst>(DataTypeIndex.DTI_ArenaAesst);
        if (null == arenalevel)
            return;

        int iLeftBattleCount = arenalevel.iBattleCount;

        if (iLeftBattleCount < 1)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Arena_CountNotEnough);
            return;
        }
        
		// Argument 0 marks the normal opponent request; OnCompetitorStrong sends 1 through the
		// same event.
		Singleton<SYSEventSystem>.Instance().SendGameEvent((int)GameEventID.ACTIVITY_ARENA_COMMAND, 0);
		Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)GameEventID.ACTIVITY_GETARENABATTLEINFO, 0.1f, 2f);
	}
	
	private void OnCompetitorStrong(GameObject go)
	{
		PB.ArenaAesst arenalevel = PlayerData.Instance().GetDataObject<PB.ArenaAesst>(DataTypeIndex.DTI_ArenaAesst);
        if (null == arenalevel)
            return;

        int iLeftBattleCount = arenalevel.iBattleCount;

        if (iLeftBattleCount < 1)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Arena_CountNotEnough);
            return;
        }
        
		// The same request with argument 1, for the strong opponent.
		Singleton<SYSEventSystem>.Instance().SendGameEvent((int)GameEventID.ACTIVITY_ARENA_COMMAND, 1);
		Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)GameEventID.ACTIVITY_GETARENABATTLEINFO, 0.1f, 2f);
	}

	/// <summary>
	/// Called just before the formation screen opens, so neither arena track keeps playing behind
	/// it.
	/// </summary>
	void StopSound()
	{
		AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_ArenaMain);
		AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_ArenaAdv);	
	}

	// stone
    int GetStoneIndex(int nStone1, int nStone2, int nStone3, int nStone4)
    {  
		// Returns the position (0 to 3) of the first positive stone count, or -1 if none is
		// positive; (0, 0, 5, 2) gives 2.
		int iIndex = -1;
		if (nStone1>0)
		{
			iIndex = 0;
		}
		else if (nStone2 > 0)
		{
			iIndex = 1;
		}
		else if (nStone3 > 0)
		{
			iIndex = 2;
		}
		else if (nStone4 > 0)
		{
			iIndex = 3;
		}
		return iIndex;
	}

	// count
	int GetStoneCount(int nStone1, int nStone2, int nStone3, int nStone4)
    {  
		// The same scan as GetStoneIndex, but it returns the count itself; (0, 0, 5, 2) gives 5,
		// and all zeros give -1.
		int iCount= -1;
		if (nStone1>0)
		{
			iCount = nStone1;
		}
		else if (nStone2 > 0)
		{
			iCount = nStone2;
		}
		else if (nStone3 > 0)
		{
			iCount = nStone3;
		}
		else if (nStone4 > 0)
		{
			iCount = nStone4;
		}
		return iCount;

	}

    /// <summary>
    /// Builds the reward list in a fixed order, each part formatted with its name and count. A
    /// comma comes before every part except the first when bFirstRes is true. Card soul 3 and
    /// ticket 1 with bFirstRes false give ",&lt;soul 3&gt;,&lt;ticket 1&gt;"; all zeros give an
    /// empty string.
    /// </summary>
    string GetRecord(int nCardSoul, int nStoneCount1, int nStoneCount2, int nStoneCount3, int nStoneCount4, int nTicket, int nSmritiTicket, bool bFirstRes = false)
    {
        string str = string.Empty;
        string strD = ",";
        if (bFirstRes)
            strD = string.Empty;
        if (nCardSoul > 0)
        {
            str += strD + string.Format(ConstString.UI_Arena_RecordNotice02, ConstString.CardSoul, nCardSoul);
            strD = ",";
        }
        if (nStoneCount1 > 0)
        {
            str += strD + string.Format(ConstString.UI_Arena_RecordNotice02, ConstString.RT_DragonStone, nStoneCount1);
            strD = ",";
         }
        if(nStoneCount2 > 0)
        {
            str += strD + string.Format(ConstString.UI_Arena_RecordNotice02, ConstString.RT_TigerStone, nStoneCount2);
            strD = ",";
        }
           
        if(nStoneCount3 > 0)
        {
            str += strD + string.Format(ConstString.UI_Arena_RecordNotice02, ConstString.RT_Rosefinch, nStoneCount3);
            strD = ",";
        }
           
        if(nStoneCount4 > 0)
        {
            str += strD + string.Format(ConstString.UI_Arena_RecordNotice02, ConstString.RT_Redtortoise, nStoneCount4);
            strD = ",";
        }
         
        if(nTicket > 0)
        {
            str += strD + string.Format(ConstString.UI_Arena_RecordNotice02, ConstString.RT_LotTicket, nTicket);
            strD = ",";
        }         
        if (nSmritiTicket > 0)
        {
            str += strD + string.Format(ConstString.UI_Arena_RecordNotice02, ConstString.RT_SmritiReel, nSmritiTicket);
            strD = ",";
        }
        return str;
    }


	// 切换面板
	void OnChangePanel(GameObject kGo)
	{
		// Any object other than the season and competition buttons selects the king tab, so the
		// king button needs no test of its own.
		if(kGo == m_kBtnSeasonReward)
		{
			m_eArena = EArenaPanel.EAP_Season;
		}
		else if(kGo == m_kBtnCompetitionReward)
		{
			m_eArena = EArenaPanel.EAP_Com;
		}
		else
		{
			m_eArena = EArenaPanel.EAP_King;
		}

		this.OnRefreshRewardPanel();
	}

	/// <summary>
	/// Every label is reset to white and every button texture to Button03 before the selected tab
	/// is highlighted with yellow and Button02. Only that tab's panel is activated, and its fill
	/// method reruns on every switch.
	/// </summary>
	private void OnRefreshRewardPanel()
	{
		// btn
		m_kBtnSeasonReward.GetComponentInChildren<UILabel>().color = Color.white;
		m_kBtnCompetitionReward.GetComponentInChildren<UILabel>().color = Color.white;
		m_kBtnKingReward.GetComponentInChildren<UILabel>().color = Color.white;

		UITexture kSeasonBtn = m_kBtnSeasonReward.GetComponentInChildren<UITexture>();
		UITexture kComBtn = m_kBtnCompetitionReward.GetComponentInChildren<UITexture>();
		UITexture kKingBtn = m_kBtnKingReward.GetComponentInChildren<UITexture>();

		switch(m_eArena)
		{
			case EArenaPanel.EAP_Season:
				m_kBtnSeasonReward.GetComponentInChildren<UILabel>().color = Color.yellow;
				
				RenderUtility.LoadUITexture(kSeasonBtn, "Common/Button/Button02_Tex");
				RenderUtility.LoadUITexture(kComBtn, "Common/Button/Button03_Tex");
				RenderUtility.LoadUITexture(kKingBtn, "Common/Button/Button03_Tex");

				m_kPanelSeason.SetActive(true);
				m_kPanelCompetition.SetActive(false);
				m_kPanelKing.SetActive(false);
				OnShowSeasonReward();
				break;
			case EArenaPanel.EAP_Com:
				m_kBtnCompetitionReward.GetComponentInChildren<UILabel>().color = Color.yellow;

				RenderUtility.LoadUITexture(kSeasonBtn, "Common/Button/Button03_Tex");
				RenderUtility.LoadUITexture(kComBtn, "Common/Button/Button02_Tex");
				RenderUtility.LoadUITexture(kKingBtn, "Common/Button/Button03_Tex");

				m_kPanelSeason.SetActive(false);
				m_kPanelCompetition.SetActive(true);
				m_kPanelKing.SetActive(false);
				OnShowCompetitionReward();
				break;
			case EArenaPanel.EAP_King:
				m_kBtnKingReward.GetComponentInChildren<UILabel>().color = Color.yellow;

				RenderUtility.LoadUITexture(kSeasonBtn, "Common/Button/Button03_Tex");
				RenderUtility.LoadUITexture(kComBtn, "Common/Button/Button03_Tex");
				RenderUtility.LoadUITexture(kKingBtn, "Common/Button/Button02_Tex");

				m_kPanelSeason.SetActive(false);
				m_kPanelCompetition.SetActive(false);
				m_kPanelKing.SetActive(true);
				OnShowKingReward();
				break;
		}
    }
}
