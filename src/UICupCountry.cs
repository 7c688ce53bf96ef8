/*
 * Runs the country-war map screen with NGUI. It places labels over 3D city and robber objects and
 * moves marching troops, harassing squads, the player's cavalry and other players' cavalry along
 * paths from SYSCupCountrySystem. It also shows capture warnings, fire effects, buff and contract
 * notices. Server state reaches this component through MessageHelper events, which Awake registers
 * and OnDestroy removes. Init builds the city and robber clones that the per-frame code reads.
 * Update turns pending teams into soldier models once their departure time passes and moves each
 * model by the share of its travel time that has elapsed, while initFlag, m_hideFlag and
 * m_hideAllFlag gate label placement and map clicks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using sanguoprotocol;
using System;
using System.Linq;

/// <summary>
/// Public fields are scene references set in the Unity inspector; most handlers use them without
/// null checks, so each one must be assigned.
/// </summary>
public class UICupCountry : MonoBehaviour
{

    public GameObject m_kCloseBtn;
    public GameObject m_kMyMarkIcon;
    public UITexture m_kMyIcon;
    public GameObject m_kMyInfoPanel;
    public GameObject m_kAnchor;
    public GameObject m_kPanelDragAnchor;
    public GameObject m_kCityUIOriginal;
    public GameObject m_kRobberUIOriginal;
    public GameObject m_kOtherGoModelNameOriginal;
    public GameObject m_kWarningPanel; 
    public UILabel m_kWarningLabel;
    public GameObject m_kMiniMapArea;
    public GameObject m_kBtnBuff1;
    public GameObject m_kBtnBuff2;
    public GameObject m_kBtnBuff3;
    public GameObject m_kBtnBuff4;
    /// <summary>
    /// Paired by index with m_kQixieBuffOff; refreshQiXieBuff reads slots 0 to 3, so both arrays
    /// need at least four entries.
    /// </summary>
    public GameObject[] m_kQiXieBuffOn;
    public GameObject[] m_kQixieBuffOff;
    public GameObject m_kBuffTipPanel;
    public UILabel m_kBuffTipLabel;
    public Transform m_kBuffTipBg;
    public UICupCountryGetBuff m_kGetBuff;
    public GameObject m_kResourcesPanel;
    public GameObject m_kMiniMapPanel;
    public Transform m_kMiniMapCityAnchor;
    public Transform m_kMiniMapCityBgAnchor;
    public UICupCountryTeamList m_kFightPanel;
    public UICupCountryMemberList m_kMemberPanel;
    public UICupCountryRobberFight m_kRobberFightScript;
    public UICupCountryRobberRewards m_kRobberRewardsScript;
    public GameObject m_kRightAnchor;
    public GameObject m_kLeftAnchor;
    public GameObject m_kPanelRecord;
    public GameObject m_kBtnRecord;
    public GameObject m_kBtnFocusEvent;
    public UICupCountryFocusEvent m_kFocusEvent;
    public GameObject m_kFocusEventCanReceiveFX;
    public Transform m_kFocusEventInMiniMap;
    /// <summary>
    /// Loaded the first time a focus event is synced and reused afterwards; it is hidden when the
    /// focus event times out.
    /// </summary>
    private GameObject m_FocusEventArrow;
    public GameObject m_kQiXieGet;
    public UITexture m_kQiXieGetIcon;
    /// <summary>
    /// City id to city data, taken from the system in Init and iterated to build one label set per
    /// city.
    /// </summary>
    private Dictionary<int, CCCity> cityDic;
    public GameObject m_kBtnTop;
    /// <summary>
    /// City id to cloned city label. Its keys also become thisSeasonCityIDList, which the click hit
    /// test walks.
    /// </summary>
    private Dictionary<int, GameObject> m_CityCloneDic = new Dictionary<int, GameObject>();
    /// <summary>
    /// City id to the robber count label that floats over the 3D robber.
    /// </summary>
    private Dictionary<int, UICupCountryRobberItem> m_RobberUIDic = new Dictionary<int, UICupCountryRobberItem>();
    /// <summary>
    /// City id to the 3D robber object named "robber" plus the id; SetCityPos reads its position
    /// and active state to place and show the label.
    /// </summary>
    private Dictionary<int, GameObject> m_RobberCloneDic = new Dictionary<int, GameObject>();
    /// <summary>
    /// Player id to the floating name of another player's cavalry. A present key also marks that
    /// player as still moving, so a second move from the same player is ignored.
    /// </summary>
    private Dictionary<int, GameObject> m_otherGoModelNameDict = new Dictionary<int, GameObject>();
    /// <summary>
    /// City id to flag renderers whose main texture refreshFlagColor swaps to match the owning
    /// faction.
    /// </summary>
    public Dictionary<int, List<SkinnedMeshRenderer>> m_kFlagDict = new Dictionary<int, List<SkinnedMeshRenderer>>();
    /// <summary>
    /// City id to mini-map sprite, filled by initMiniCityPos. Its local positions are reused for
    /// the focus event marker and the under-attack tip.
    /// </summary>
    private Dictionary<int, UISprite> m_miniMapCityDict = new Dictionary<int, UISprite>();
    /// <summary>
    /// Queue of three-element lists [city id, new faction, previous faction], drained by
    /// _warningInfo.
    /// </summary>
    private List<List<int>> changedInfoPool = new List<List<int>>();
    /// <summary>
    /// Queue of formatted under-attack messages, drained by _warningBeAttacked.
    /// </summary>
    private List<string> beAttackedInfoPool = new List<string>();
    /// <summary>
    /// Mini-map attack tips by city id; OnAttacked adds one only while fewer than four exist.
    /// </summary>
    public Dictionary<int, GameObject> m_kFXBeAttackedInMiniMap = new Dictionary<int, GameObject>();
    /// <summary>
    /// Fire effects on the 3D map by city id, removed when their deadline passes or the city
    /// changes hands.
    /// </summary>
    public Dictionary<int, GameObject> m_kFXBeAttackedInMap = new Dictionary<int, GameObject>();
    /// <summary>
    /// Time.time deadlines for the fire effects in m_kFXBeAttackedInMap.
    /// </summary>
    public Dictionary<int, float> m_kFXBeAttackedHideTime = new Dictionary<int, float>();
    /// <summary>
    /// Time.time deadlines for the mini-map tips; _updateMiniMapFire destroys the tip as soon as
    /// its deadline passes.
    /// </summary>
    public Dictionary<int, float> m_kFXBeAttackedMiniMapHideTime = new Dictionary<int, float>();
    /// <summary>
    /// The player's own team as last shown in the member panel; set in addInMoveTeamDict and
    /// cleared when that team is disbanded.
    /// </summary>
    private CCMoveTeam m_kMoveTeamInfo;
    private List<Vector3> m_vLineStrip = new List<Vector3>();
    public GameObject m_kObjWaitingTime;
    public UILabel m_kLabTime;
    /// <summary>
    /// Fixed pool of 50 model slots. Slot 0 is filled only for the player's own march, robber march
    /// or harassing squad; other teams take the first free slot from 1 up, and a team is not shown
    /// when every slot is full.
    /// </summary>
    private CCTeamModel[] m_teamModels = new CCTeamModel[50];
    /// <summary>
    /// Cached pool length, set in Start.
    /// </summary>
    private int m_teamModelsCount;
    /// <summary>
    /// Teams announced by the server but not yet departed, keyed by team id; _updateAddInTeamModels
    /// moves them into the model pool once their go time passes.
    /// </summary>
    private Dictionary<int, CCMoveTeam> m_moveTeamDict = new Dictionary<int, CCMoveTeam>();
    /// <summary>
    /// One arrow per route keyed "from,tar"; the arrow's id list tracks every own-faction team on
    /// that route.
    /// </summary>
    private Dictionary<string, GameObject> m_arrowDict = new Dictionary<string, GameObject>();
    public GameObject m_kFocusEventTimePanel;
    public UILabel m_kFocusEventTime;
    public GameObject m_kBtnShowResourceTip;
    public GameObject m_kGDPPanel;
    public UILabel[] m_kLbGDP;
    public GameObject m_kHelp;
    public UITexture m_kTexHelp;
    public GameObject m_kHelpPanel;
    public GameObject m_kHelpClose;
    public GameObject m_kBeAttacked;
    public UILabel m_kBeAttackedLabel;
    private int cityCounts;
    /// <summary>
    /// Gate for label placement, the mark icon and map clicks; set by playOpenAniOfShowAllPanel and
    /// when a timed hide ends, cleared by OnHideAllCityPanle and OnDestroy.
    /// </summary>
    private bool initFlag;
    /// <summary>
    /// Time.time at which a timed hide started by OnHideAllCityPanle ends.
    /// </summary>
    private float m_showTime;
    /// <summary>
    /// True while a timed hide is running; Update restores labels and sets initFlag when m_showTime
    /// is reached.
    /// </summary>
    private bool m_hideFlag;
    /// <summary>
    /// True while the focus event countdown is shown; cleared when the server close time passes.
    /// </summary>
    private bool m_updateFocusTimeFlag = false;
    /// <summary>
    /// Set when the player's own faction is wiped out; read through GetDeadFlag.
    /// </summary>
    private bool m_bDeadFlag = false;
    private GuideLines m_kGuideLines;
    private CCGoSelfCityModel m_GoSelfCityModel;
    /// <summary>
    /// Set when the player's own route is accepted; while set, Update steps controlGoSelfCityModel
    /// each frame.
    /// </summary>
    private bool m_goToSelfCityFlag;
    private int m_goMyselfTarCityID;
    /// <summary>
    /// Set while the camera is zoomed below 0.9; Update then skips all label, click and
    /// hide-restore work.
    /// </summary>
    private bool m_hideAllFlag;
    /// <summary>
    /// Last zoom passed to SetUIScaleWhenElevateCamera while the panels were already shown;
    /// SetCityPos turns it into the label scale.
    /// </summary>
    private float m_CPZoomInOutScale;
    public UICupCountryNotice m_kPanelCityFlags;
    public UICupCountryTime m_kPanelSetTime;
    public GameObject m_kBtnZhujun;
    public UICupCountryZhuJun m_kPanelZhujun;
    /// <summary>
    /// Number of soldiers in a normal march; Awake sets it to the length of
    /// m_moveTeamSoldiersOffset, which is 5.
    /// </summary>
    private int m_MoveTeamSoldiersCount;
    /// <summary>
    /// Other players' cavalry moves by player id; OnControlOthersGoToSelfCity stops adding once
    /// more than 40 are tracked.
    /// </summary>
    private Dictionary<int, CCGoSelfCityModel> m_OtherGoSelfCityModelDict = new Dictionary<int, CCGoSelfCityModel>();
    /// <summary>
    /// Sorted city ids from m_CityCloneDic, walked in order by the click hit test.
    /// </summary>
    private List<int> thisSeasonCityIDList = new List<int>();
    public UICupCountryBuffItemMrg m_kPanelBuffMrg;
    public UILabel m_kLabSystemTime;
    /// <summary>
    /// Harassing squads use only the first three entries of m_moveTeamSoldiersOffset, one path per
    /// rider.
    /// </summary>
    private int m_HarassingSoldiersCount = 3;                                               // 骚军部队数量
    /// <summary>
    /// One offset per soldier, passed to getPathList so each soldier follows its own shifted copy
    /// of the route.
    /// </summary>
    private Vector3[] m_moveTeamSoldiersOffset = new Vector3[] { new Vector3(0f, 0f, 0f), new Vector3(6f, 0f, -4f), new Vector3(0f, 0f, -6f), new Vector3(1.2f, 0f, -6f), new Vector3(-2.5f, 0f, -9f) };
    public GameObject m_kObjMain;
    /// <summary>
    /// Harassing squads waiting to be turned into models, keyed by creator id, so a newer squad
    /// from the same creator replaces the pending one.
    /// </summary>
    private Dictionary<int, CCRaoxiInfo> m_kDictMyHarassing = new Dictionary<int, CCRaoxiInfo>();
    /// <summary>
    /// Makes InitHarassingEvent run only once, on the first Update after initFlag is set.
    /// </summary>
    private bool m_bHarassingEventInit = false;
    /// <summary>
    /// Wires the button handlers and the system messages. Each AddListener here has a matching
    /// RemoveListener in OnDestroy, and the two lists must be kept in step.
    /// </summary>
    void Awake()
    {
        // Set here rather than in Start so the soldier count is known before any message can
        // create a team model.
        m_MoveTeamSoldiersCount = m_moveTeamSoldiersOffset.Length;
        // Shifts the side anchors by the dock offset before any layout reads their positions.
        initScreenAnchor();
        // m_kRoot must be found before any world-to-UI conversion in SetCityPos, myMarkIconControl
        // or the name label updates.
        InitRoot();
        // Buff buttons use onPress, so the tip shows while the button is held and hides on
        // release.
        UIEventListener.Get(m_kBtnBuff1).onPress += OnClickBuff1;
        UIEventListener.Get(m_kBtnBuff2).onPress += OnClickBuff2;
        UIEventListener.Get(m_kBtnBuff3).onPress += OnClickBuff3;
        UIEventListener.Get(m_kBtnBuff4).onPress += OnClickBuff4;
        UIEventListener.Get(m_kCloseBtn).onClick += OnCloseCC;
        UIEventListener.Get(m_kBtnTop).onClick += OnClickToplist;
        UIEventListener.Get(m_kBtnRecord).onClick += OnBtnReplay;
        UIEventListener.Get(m_kBtnFocusEvent).onClick += OnFocusEvent;
        UIEventListener.Get(m_kObjWaitingTime).onClick += OnShowTeamPanel;
        UIEventListener.Get(m_kBtnShowResourceTip).onPress += OnPressGDP;
        UIEventListener.Get(m_kHelp).onClick += OnHelp;
        UIEventListener.Get(m_kHelpClose).onClick += OnHelpClose;
        UIEventListener.Get(m_kBtnZhujun).onClick += OnZhujun;

        MessageHelper.AddListener<float>(MessageName.MN_CC_HideAllCityPanel, OnHideAllCityPanle);
        MessageHelper.AddListener<CCCity>(MessageName.MN_CC_UpdateCity, RefreshCityItem);
        // New and initial teams both go through addInMoveTeamDict, so a team already stored is
        // overwritten by id instead of duplicated.
        MessageHelper.AddListener<CCMoveTeam>(MessageName.MN_CC_FightTeamNew, addInMoveTeamDict);
        MessageHelper.AddListener<CCMoveTeam>(MessageName.MN_CC_FightTeamInit, addInMoveTeamDict);
        MessageHelper.AddListener<CCDisbandTeam>(MessageName.MN_CC_DisbandTeam, OnAttacked);                    //攻城
        MessageHelper.AddListener<List<int>>(MessageName.MN_CC_CityFactionChangeWarning, OnWarningInfo);
        MessageHelper.AddListener(MessageName.MN_CC_OnDragCloseCityInfo, OnDragCloseCityInfo);

        MessageHelper.AddListener<int[]>(MessageName.MN_CC_GoToSelfFactionCity, OnControlGoToSelfCity);
        // A second FightTeamInit handler; addInMoveTeamDict may also call OnInitTeammateInfo for
        // the player's own team, so the member panel can be filled twice for one message.
        MessageHelper.AddListener<CCMoveTeam>(MessageName.MN_CC_FightTeamInit, OnInitTeammateInfo);

        MessageHelper.AddListener<int[]>(MessageName.MN_CC_RobberRewards, OnShowRobberRewardsUI);
        MessageHelper.AddListener<int>(MessageName.MN_CC_CREATEQIXIE, OnShowCreateQixieFX);

        MessageHelper.AddListener<List<int>>(MessageName.MN_CC_SYNCFOCUSEVENT, OnSyncFocusEvent);
        MessageHelper.AddListener<CCGoSelfCityModel>(MessageName.MN_CC_OtherPlayerMove, OnControlOthersGoToSelfCity);
        MessageHelper.AddListener<bool>(MessageName.MN_CC_FOCUSEVENTCANRECEIVE, focusEventCanRecieve);

        MessageHelper.AddListener<string>(MessageName.MN_CC_YOURFACTIONDEAD, onMyNationDeadInfo);
        MessageHelper.AddListener<string>(MessageName.MN_CC_OTHERFACTIONDEAD, onOtherNationDeadInfo);

        MessageHelper.AddListener(MessageName.MN_CC_AutoBingli_Change, _updateAutoZhuJun);

        MessageHelper.AddListener<CCRaoxiInfo>(MessageName.MN_CC_GetNewHarassingTeam, AddHarassingTeam);
        MessageHelper.AddListener<List<int>>(MessageName.MN_CC_ShowHarassingEvent, OnShowHarassingEvent);
        MessageHelper.AddListener<bool>(MessageName.MN_CC_CupCountryHideUI, OnHideMainUI);
    }

    /// <summary>
    /// Clears the system's movement lock left from an earlier session, then requests focus event
    /// data and prepares the path finder used by getPathList and goToMyFactionCity.
    /// </summary>
    void Start()
    {
        Singleton<SYSCupCountrySystem>.Instance().m_kCannotMoveOrFight = false;
        // Every pool loop uses this cached length instead of m_teamModels.Length.
        m_teamModelsCount = m_teamModels.Length;
        _LoadGuideLineResource();
        myMarkIconControl(false);
        m_kPanelRecord.gameObject.SetActive(false);
        m_kBeAttacked.SetActive(false);
        Singleton<SYSCupCountrySystem>.Instance().ReqOpenFocusEvent();
        Singleton<SYSCupCountrySystem>.Instance().InitPathFinder();
    }

    /// <summary>
    /// Holds the frame time of the last left-button press; a release only counts as a map click
    /// when this lies between 0.01 and 1 second.
    /// </summary>
    private float m_fMouseInputTick = 0;

    /// <summary>
    /// Removes every listener added in Awake and unhooks the city select callback from each city
    /// clone so the clones no longer call this component.
    /// </summary>
    void OnDestroy()
    {
        MessageHelper.RemoveListener<float>(MessageName.MN_CC_HideAllCityPanel, OnHideAllCityPanle);
        MessageHelper.RemoveListener<CCCity>(MessageName.MN_CC_UpdateCity, RefreshCityItem);
        MessageHelper.RemoveListener<CCMoveTeam>(MessageName.MN_CC_FightTeamNew, addInMoveTeamDict);
        MessageHelper.RemoveListener<CCMoveTeam>(MessageName.MN_CC_FightTeamInit, addInMoveTeamDict);
        MessageHelper.RemoveListener<CCDisbandTeam>(MessageName.MN_CC_DisbandTeam, OnAttacked);                    //攻城
        MessageHelper.RemoveListener<List<int>>(MessageName.MN_CC_CityFactionChangeWarning, OnWarningInfo);
        MessageHelper.RemoveListener(MessageName.MN_CC_OnDragCloseCityInfo, OnDragCloseCityInfo);

        MessageHelper.RemoveListener<int[]>(MessageName.MN_CC_GoToSelfFactionCity, OnControlGoToSelfCity);
        MessageHelper.RemoveListener<CCMoveTeam>(MessageName.MN_CC_FightTeamInit, OnInitTeammateInfo);

        MessageHelper.RemoveListener<int[]>(MessageName.MN_CC_RobberRewards, OnShowRobberRewardsUI);
        MessageHelper.RemoveListener<int>(MessageName.MN_CC_CREATEQIXIE, OnShowCreateQixieFX);

        MessageHelper.RemoveListener<List<int>>(MessageName.MN_CC_SYNCFOCUSEVENT, OnSyncFocusEvent);
        MessageHelper.RemoveListener<CCGoSelfCityModel>(MessageName.MN_CC_OtherPlayerMove, OnControlOthersGoToSelfCity);
        MessageHelper.RemoveListener<bool>(MessageName.MN_CC_FOCUSEVENTCANRECEIVE, focusEventCanRecieve);

        MessageHelper.RemoveListener<string>(MessageName.MN_CC_YOURFACTIONDEAD, onMyNationDeadInfo);
        MessageHelper.RemoveListener<string>(MessageName.MN_CC_OTHERFACTIONDEAD, onOtherNationDeadInfo);

        MessageHelper.RemoveListener(MessageName.MN_CC_AutoBingli_Change, _updateAutoZhuJun);

        MessageHelper.RemoveListener<CCRaoxiInfo>(MessageName.MN_CC_GetNewHarassingTeam, AddHarassingTeam);
        MessageHelper.RemoveListener<List<int>>(MessageName.MN_CC_ShowHarassingEvent, OnShowHarassingEvent);
        MessageHelper.RemoveListener<bool>(MessageName.MN_CC_CupCountryHideUI, OnHideMainUI);

        if (null != m_CityCloneDic)
        {
            foreach (int key in m_CityCloneDic.Keys)
            {
                UICupCountryCityItem script = m_CityCloneDic[key].GetComponent<UICupCountryCityItem>();
                if (script != null)
                {
                    script.m_onCitySelect -= OnCitySelect;
                }
            }
        }
        // Stops Update's gated work if the object lingers for the rest of the frame.
        initFlag = false;
    }

    /// <summary>
    /// Shows the help image in the local panel when it is already cached, otherwise falls back to
    /// the full-screen help UI.
    /// </summary>
    private void OnHelp(GameObject go)
    {
        string path = "Deferred/UI/Activity/CountryWarHelp_Tex";
        string _path = Singleton<UabManager>.Instance().GetCachedUabsPath(path);
        // An empty cached path means the help texture is not cached yet.
        if (_path == string.Empty)
        {
            Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 59);
        }
        else
        {
            m_kHelpPanel.SetActive(true);
            RenderUtility.LoadUITexture(m_kTexHelp, _path);
        }
    }
    
    private void OnHelpClose(GameObject go)
    {
        m_kHelpPanel.SetActive(false);
    }

    /// <summary>
    /// Opens the focus event panel first and then asks the server for the data that fills it.
    /// </summary>
    private void OnFocusEvent(GameObject go)
    {
        m_kFocusEvent.gameObject.SetActive(true);
        Singleton<SYSCupCountrySystem>.Instance().ReqFocusEventInfo();    
    }

    /// <summary>
    /// Shows or hides the marker telling the player a focus event reward can be collected.
    /// </summary>
    private void focusEventCanRecieve(bool showFx)
    {
        m_kFocusEventCanReceiveFX.SetActive(showFx);
    }

    private void onOtherNationDeadInfo(string message)
    {
        showNationDeadPrefab(message, 1);
    }

    /// <summary>
    /// Hides the mark icon and shrinks the info panel; m_bDeadFlag is then readable through
    /// GetDeadFlag.
    /// </summary>
    private void onMyNationDeadInfo(string message)
    {
        m_kMyMarkIcon.SetActive(false);
        showNationDeadPrefab(message);
        hideAllPanel();
        m_bDeadFlag = true;
    }

    /// <summary>
    /// Type 0 is used for the player's own faction and 1 for another faction.
    /// </summary>
    private void showNationDeadPrefab(string message, int type = 0)
    {
        GameObject prefab = ResourceMgr.LoadUIResources("UI/UI_CupCountry_DieOut_Perfab");
        prefab.SetActive(true);
        UICupCountryDieOut script = prefab.GetComponent<UICupCountryDieOut>();
        // When the prefab lacks its script, the instance is destroyed and the message falls back
        // to a plain message box.
        if (script == null)
        {
            GameObject.Destroy(prefab);
            Singleton<UIManager>.Instance().ShowMessageUI(message);
            return;
        }
        script.SetData(StringHelper.SafeStringFormat(message), type);
    }

    /// <summary>
    /// Sends the playback query and opens the record panel; Update keeps the close button hidden
    /// while that panel is active and skips map clicks.
    /// </summary>
    private void OnBtnReplay(GameObject go)
    {
        GameEvent msg = new GameEvent();
        msg.eventtype = 1254;
        Game.Instance().GetNetMsgSender().Send(msg, ProtocolType.CC_QUERY_PLAYBACK);
        m_kPanelRecord.gameObject.SetActive(true);
        m_kCloseBtn.SetActive(false);
    }
    
    private void OnClickToplist(GameObject go)
    {
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_CupCountry_Rank);
    }

    /// <summary>
    /// Places and tints the mini-map icons. The icon loop must run first, because the background
    /// loop copies positions from m_miniMapCityDict.
    /// </summary>
    void initMiniCityPos()
    {
        m_miniMapCityDict.Clear();

        int cityChildCount = m_kMiniMapCityAnchor.childCount;
        for (int i = 0; i < cityChildCount; i++)
        {
            Transform cityChild = m_kMiniMapCityAnchor.GetChild(i);
            string objName = cityChild.name;
            int cityID = 0;
            // The first four characters of the child name are dropped and the rest parsed as the
            // city id; children whose remainder is not a number are skipped.
            if (false == int.TryParse(objName.Substring(4), out cityID)) { continue; }

            UISprite script = cityChild.GetComponent<UISprite>();
            if (script == null)
            {
                Debug.LogError("City" + objName + "没有绑定UITexture");
                continue;
            }
            // The tint comes from the faction's CSV color, four 0 to 255 values turned into 0 to 1
            // floats: [255,128,0,255] gives (1, 0.502, 0, 1).
            int factionID = Singleton<SYSCupCountrySystem>.Instance().findCityFactionIDByCityID(cityID);
            CSVCupCountryFaction.Item factionInfo = CSVCupCountryFaction.Instance().GetItem(factionID);
            if (factionInfo == null)
            {
                Debug.LogError("CSV中不包含势力ID:" + factionID);
                continue;
            }
            int[] colors = factionInfo.nColor;
            Color color = new Color(colors[0] / 255.0f, colors[1] / 255.0f, colors[2] / 255.0f, colors[3] / 255.0f);
            script.color = color;
            Vector3 pos = Singleton<SYSCupCountrySystem>.Instance().findCityBuildingByCityID(cityID);
            // Maps the building's world x and z onto the mini map: a building at (596, y, 442.5)
            // lands at x = 0.5 × 195 − 106 = −8.5 and y = 0.5 × 141 − 46 = 24.5.
            pos.x = (pos.x / 1192.0f) * 195 - 106;
            pos.y = (pos.z / 885.0f) * 141 - 46;
            // Icons use z −2 and their backgrounds z −1, so the two never share a depth.
            pos.z = -2;
            cityChild.localPosition = pos;
            m_miniMapCityDict.Add(cityID, script);
        }
        // Background children drop a six-character prefix before the id is parsed and take the x
        // and y of the matching icon.
        int cityBgChildCount = m_kMiniMapCityBgAnchor.childCount;
        for (int i = 0; i < cityBgChildCount; i++)
        {
            Transform cityChild = m_kMiniMapCityBgAnchor.GetChild(i);
            string objName = cityChild.name;
            int cityID = 0;
            if (false == int.TryParse(objName.Substring(6), out cityID)) { continue; }
            if (!m_miniMapCityDict.ContainsKey(cityID))
            {
                Debug.LogError("小地图City信息不包含城市id:" + cityID);
                continue;
            }
            Vector3 pos = m_miniMapCityDict[cityID].transform.localPosition;
            pos.z = -1;
            cityChild.localPosition = pos;
        }
    }

    /// <summary>
    /// Moves the right anchor outward by the dock offset and the left anchor by the same amount the
    /// other way.
    /// </summary>
    void initScreenAnchor()
    {
        Vector3 rightPos = m_kRightAnchor.transform.localPosition;
        rightPos.x += UIUtility.GetDockOffsetX();
        m_kRightAnchor.transform.localPosition = rightPos;

        Vector3 leftPos = m_kLeftAnchor.transform.localPosition;
        leftPos.x -= UIUtility.GetDockOffsetX();
        m_kLeftAnchor.transform.localPosition = leftPos;
    }
    
    /// <summary>
    /// While held, fills the four resource labels and shows the panel; on release the panel hides.
    /// </summary>
    void OnPressGDP(GameObject go, bool press)
    {
        if (press)
        {
            int[] GDP = Singleton<SYSCupCountrySystem>.Instance().getGDP();
            // Needs exactly three GDP values and four labels; otherwise nothing is shown.
            if (null == GDP || GDP.Length != 3 || m_kLbGDP.Length != 4)
            {
                return;
            }
            m_kLbGDP[0].text = string.Format(ConstString.UI_CupCountryNotice19, GDP[0]);
            m_kLbGDP[1].text = string.Format(ConstString.UI_CupCountryNotice20, GDP[1]);
            m_kLbGDP[2].text = string.Format(ConstString.UI_CupCountryNotice21, GDP[2]);
            // The fourth label shows the troop cap that the system derives from the player's
            // combat power.
            int MaxBingli = Singleton<SYSCupCountrySystem>.Instance().GetMaxBingliByZhanli(Singleton<SYSCupCountrySystem>.Instance().getMyselfInfo().zhanli);
            m_kLbGDP[3].text = string.Format(ConstString.UI_CupCountryNotice22, MaxBingli);
            m_kGDPPanel.SetActive(true);
        }
        else
        {
            m_kGDPPanel.SetActive(false);
        }

    }

    /// <summary>
    /// Shows the buff tip next to the pressed button with its background stretched to fit the text.
    /// </summary>
    void setBuffTips(GameObject btnBuff, string tipsInfo, bool isShow)
    {
        if (!isShow)
        {
            m_kBuffTipPanel.SetActive(false);
            return;
        }
        m_kBuffTipLabel.text = tipsInfo;
        Vector3 bgScale = m_kBuffTipBg.localScale;
        // Background height is the label's relative height times its scale plus 20 padding:
        // relative height 2 at scale 20 gives 60.
        bgScale.y = m_kBuffTipLabel.relativeSize.y * m_kBuffTipLabel.transform.localScale.y;
        bgScale.y += 20;
        m_kBuffTipBg.localScale = bgScale;
        // The tip sits 0.2 right of and 0.1 above the button in world units, at z −5.
        Vector3 posBtu = btnBuff.transform.position;
        posBtu.x += 0.2f;
        posBtu.y += 0.1f;
        posBtu.z = -5f;
        m_kBuffTipPanel.transform.position = posBtu;
        m_kBuffTipPanel.SetActive(isShow);
    }

    /// <summary>
    /// The four buff buttons differ only in the description index they ask for, 0 to 3.
    /// </summary>
    void OnClickBuff1(GameObject go, bool press)
    {
        if (press)
        {
            string tipsInfo = Singleton<SYSCupCountrySystem>.Instance().GetBuffDescription(0);
            setBuffTips(go, tipsInfo, true);
        }
        else
        {
            setBuffTips(go, string.Empty, false);
        }
    }
    
    void OnClickBuff2(GameObject go, bool press)
    {
        if (press)
        {
            string tipsInfo = Singleton<SYSCupCountrySystem>.Instance().GetBuffDescription(1);
            setBuffTips(go, tipsInfo, true);
        }
        else
        {
            setBuffTips(go, string.Empty, false);
        }
    }
    
    void OnClickBuff3(GameObject go, bool press)
    {
        if (press)
        {
            string tipsInfo = Singleton<SYSCupCountrySystem>.Instance().GetBuffDescription(2);
            setBuffTips(go, tipsInfo, true);
        }
        else
        {
            setBuffTips(go, string.Empty, false);
        }
    }
    
    void OnClickBuff4(GameObject go, bool press)
    {
        if (press)
        {
            string tipsInfo = Singleton<SYSCupCountrySystem>.Instance().GetBuffDescription(3);
            setBuffTips(go, tipsInfo, true);
        }
        else
        {
            setBuffTips(go, string.Empty, false);
        }
    }

    /// <summary>
    /// Asks for confirmation; OnCloseSelectOK then leaves the map.
    /// </summary>
    void OnCloseCC(GameObject go)
    {
        Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_CupCountry_LogoutDialog, OnCloseSelectOK, OnCloseSelectCancel);
    }

    /// <summary>
    /// SendMessageUpwards also calls this GameObject's own scripts, so OnTitleReturn below receives
    /// it along with any ancestor that defines it.
    /// </summary>
    void OnCloseSelectOK()
    {
        SendMessageUpwards("OnTitleReturn", SendMessageOptions.DontRequireReceiver);
    }

    void OnCloseSelectCancel()
    {

    }

    /// <summary>
    /// Per-frame driver. Timers, troop movement, fire effects and the clock run every frame; label
    /// placement, new models, movement and clicks need initFlag, and all of that is skipped while
    /// m_hideAllFlag is set.
    /// </summary>
    void Update()
    {
        // Troops keep moving even while labels are hidden; inside the gated block the pool is
        // stepped again after new models are added.
        _updateTeamModels();
        _updateWaitingTime();
        _updateBeAttackedFX();
        _updateAutoZhuJun();
        UpdateSystemTime();

        if (!m_hideAllFlag)
        {
            if (initFlag)
            {
                // Harassing events can show only after Init and the open animation, so the first
                // gated frame triggers them once.
                if (!m_bHarassingEventInit)
                {
                    InitHarassingEvent();
                    m_bHarassingEventInit = true;
                }
                // Labels are placed before new teams are added, so a model created this frame is
                // first drawn by the second _updateTeamModels call below.
                SetCityPos();
                _updateMiniMapArea();
                myMarkIconControl();
                _updateAddInTeamModels();
                UpdateAddHarassingTeam();
                _updateTeamModels();
                // Stays true after arrival; later frames then take controlGoSelfCityModel's null
                // branch, which keeps the system's movement lock released.
                if (m_goToSelfCityFlag)
                {
                    controlGoSelfCityModel();
                }
                _updateOtherGoSelfCityModel(true);
                if (m_updateFocusTimeFlag)
                {
                    DateTime nowTime = Singleton<UT_TimeSystem>.Instance().GetServerDateTime();
                    // Counts down to the server's focus event close time; once it passes, the
                    // timer, mini-map marker and 3D arrow are hidden and the countdown stops.
                    if (nowTime < Singleton<SYSCupCountrySystem>.Instance().m_kFocusEventCloseTime)
                    {
                        string timeString = Singleton<UT_TimeSystem>.Instance().DateDiff(nowTime, Singleton<SYSCupCountrySystem>.Instance().m_kFocusEventCloseTime);
                        m_kFocusEventTime.text = timeString;

                    }
                    else
                    {
                        m_kFocusEventTimePanel.SetActive(false);
                        m_updateFocusTimeFlag = false;
                        m_kFocusEventInMiniMap.gameObject.SetActive(false);
                        if(m_FocusEventArrow != null)
                        {
                            m_FocusEventArrow.SetActive(false);
                        }

                    }
                }
                // Map clicks are ignored while the record panel is open.
                if (!m_kPanelRecord.gameObject.activeSelf)
                {
                    // Records only the press frame's deltaTime and the press position; the release
                    // check below compares against them.
                    if (Input.GetMouseButtonDown(0))
                    {
                        m_fMouseInputTick += Time.deltaTime;
                        m_clickPoint = Input.mousePosition;
                    }
                    if (Input.GetMouseButtonUp(0))
                    {
                        // A click needs under 50 pixels of drift, no non-fullscreen UI open, a
                        // press-frame time between 0.01 and 1 second, and a main camera.
                        if ((Vector3.Distance(m_clickPoint, Input.mousePosition) < 50) && 
                            !Singleton<UIManager>.Instance().AnyNotFullUIIsOpen() && 
                            m_fMouseInputTick < 1f && m_fMouseInputTick > 0.01f &&
                            Camera.main != null)
                        {
                            Ray ray = Camera.main.ScreenPointToRay(m_clickPoint);
                            RaycastHit hitInfo = default(RaycastHit);
                            // A hit on a BoxCollider on the NewUI layer leaves Update for this
                            // frame, so UI clicks never reach the map.
                            if (UICamera.Raycast(Input.mousePosition, ref hitInfo))
                            {
                                BoxCollider tempCollider = hitInfo.collider.gameObject.GetComponent<BoxCollider>();
                                if (null != tempCollider && LayerMask.NameToLayer("NewUI") == hitInfo.collider.gameObject.layer)
                                {
                                    return;
                                }
                            }
                            if (Physics.Raycast(ray, out hitInfo))
                            {
                                // City hits select the city and stop the search; a robber hit
                                // starts the robber attack checks and the loop goes on.
                                foreach (int cityID in thisSeasonCityIDList)
                                {
                                    string curSelectObjName = "city" + cityID;
                                    if (hitInfo.collider.gameObject.name.Equals(curSelectObjName))
                                    {
                                        GameObject selectObj = m_CityCloneDic[cityID];
                                        OnCitySelect(selectObj);
                                        break;
                                    }
                                    string robberSelectObjName = "robber" + cityID;
                                    if (hitInfo.collider.gameObject.name.Equals(robberSelectObjName))
                                    {
                                        attackRoober(cityID);
                                    }
                                }
                            }
                        }
                        // Reset on each release, whether or not the click was accepted.
                        m_fMouseInputTick = 0;
                    }
                }
            }                                    
            // While a timed hide runs, only the mini map follows the camera; labels return and
            // initFlag is set again once m_showTime is reached.
            if (m_hideFlag)
            {
                _updateMiniMapArea();
                myMarkIconControl();
                if (Time.time >= m_showTime)
                {
                    SetCityPos();
                    _updateOtherGoSelfCityModel(true);
                    m_kMyMarkIcon.SetActive(true);
                    myMarkIconControl();
                    m_hideFlag = false;
                    initFlag = true;
                }
            }
        }
        // The close button is visible exactly when the record panel is not.
        m_kCloseBtn.SetActive(!m_kPanelRecord.gameObject.activeSelf);
    }

    /// <summary>
    /// Builds the mini map, player icon, a city label, robber label and 3D robber for each city,
    /// then loads existing teams and harassing squads. Must run before SetCityPos, which indexes
    /// the clone dictionaries by city id.
    /// </summary>
    public void Init()
    {
        initMiniCityPos();
        int avatarID = PlayerData.Instance().GetCharAvatarID();
        string headSprite = SYSInfoSystem.Instance().GetHeadSprite(avatarID);
        RenderUtility.LoadUITexture(m_kMyIcon, "Players/" + headSprite);

        m_kMyMarkIcon.SetActive(false);
        cityDic = Singleton<SYSCupCountrySystem>.Instance().getAllCitys();
        // Without the building list no labels can be placed, so Init stops before creating any
        // clones.
        if (null == Singleton<SYSCupCountrySystem>.Instance().getCityBuildingList())
        {
            Debug.LogError("没有加载到城市建筑列表");
            return;
        }
        cityCounts = Singleton<SYSCupCountrySystem>.Instance().getCityBuildingList().Count;
        int count = cityDic.Count;
        // Clearing first lets Init run again without duplicate-key errors on Add.
        m_CityCloneDic.Clear();
        m_RobberUIDic.Clear();
        m_RobberCloneDic.Clear();

        foreach (var city in cityDic.Values)
        {
            CSVCupCountryCitys.Item cityItem = CSVCupCountryCitys.Instance().GetItem(city.csvID);
            if (cityItem == null)
            {
                Debug.LogError("CSV中无此城市数据:cityID = " + city.csvID);
                continue;
            }
            // Clones start hidden; SetCityPos shows them once they are in view.
            GameObject newObj = NGUITools.AddChild(m_kPanelDragAnchor, m_kCityUIOriginal);
            newObj.SetActive(false);
            UICupCountryCityItem script = newObj.GetComponent<UICupCountryCityItem>();
            // Unhooked again in OnDestroy.
            script.m_onCitySelect += OnCitySelect;
            script.setData(cityItem.id);
            m_CityCloneDic.Add(cityItem.id, newObj);
            // 山贼
            GameObject robberUIObj = NGUITools.AddChild(m_kPanelDragAnchor, m_kRobberUIOriginal);
            robberUIObj.SetActive(false);
            UICupCountryRobberItem robberScript = robberUIObj.GetComponent<UICupCountryRobberItem>();
            robberScript.SetData(city.shanzei);
            m_RobberUIDic.Add(cityItem.id, robberScript);

            // 城池模型上面的山贼模型
            GameObject robberObj = ResourceMgr.LoadResources("Guozhan/GZ_Shanzei_prefab");
            string posString = null;
            if (!CSVCupCountryCitys.Instance().GetShanzeiPos(cityItem.id, ref posString))
            {
                Debug.LogError("请检查" + cityItem.strName + "的山贼位置信息");
                continue;
            }
            // The name must be "robber" plus the city id, because the click hit test matches
            // collider names against that pattern.
            robberObj.name = "robber" + cityItem.id;
            Vector3 robberPos = Singleton<SYSCupCountrySystem>.Instance().getVector3(posString);
            robberObj.transform.localPosition = robberPos;
            robberObj.transform.LookAt(Singleton<SYSCupCountrySystem>.Instance().findCityBuildingByCityID(cityItem.id));
            // The 3D robber shows only when the city has robbers and its faction is not 102.
            if (city.shanzei == 0)
            {
                robberObj.SetActive(false);
            }
            else if (city.faction == 102)
            {
                robberObj.SetActive(false);
            }
            else
            {
                robberObj.SetActive(true);
            }
            m_RobberCloneDic.Add(cityItem.id, robberObj);
        }
        
        // Taken from the clones actually created, so cities missing from the CSV are never
        // hit-tested.
        thisSeasonCityIDList = new List<int>(m_CityCloneDic.Keys);
        thisSeasonCityIDList.Sort();
        m_kCityUIOriginal.SetActive(false);
        m_kRobberUIOriginal.SetActive(false);
        // Has effect only if initFlag is already set, and then places the labels hidden.
        SetCityPos(false);
        myMarkIconControl(false);
        RefreshMisc();

        // Existing teams only enter the pending dictionary; they become models on later frames
        // once their go time has passed.
        foreach (CCMoveTeam _team in Singleton<SYSCupCountrySystem>.Instance().getAllMoveTeam().Values)
        {
            addInMoveTeamDict(_team);
        }
        m_kMyMarkIcon.SetActive(true);
        // Passing true sets every buff icon directly, without the gain animation.
        refreshQiXieBuff(true);
        refreshFlagColor();

        // 初始化骚扰部队
        InitHarassingTeam();
    }

    #region 大地图界面操作
    /// <summary>
    /// Plays the panels' show-all animations and sets initFlag, which turns on Update's label and
    /// click work.
    /// </summary>
    public void playOpenAniOfShowAllPanel()
    {
        m_kMyInfoPanel.animation.Play("guozhan_ShowAll_myInfo");
        m_kCloseBtn.animation.Play("guozhan_ShowAll_quit");
        m_kResourcesPanel.animation.Play("guozhan_ShowAll_res");
        m_kMiniMapPanel.animation.Play("guozhan_ShowAll_MiniMap");
        initFlag = true;
    }

    public void hideAllPanel()
    {
        m_kMyInfoPanel.animation.Play("guozhan_myInfoShrinkAll");
    }
    #endregion

    #region 全亚洲BUFF
    /// <summary>
    /// Waits 2.5 seconds so the buff panel appears after the capture effects, then plays the sound
    /// and shows the gained buff.
    /// </summary>
    IEnumerator showBuffFx(int buffID)
    {
        yield return new WaitForSeconds(2.5f);
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, "CupCountry/effect/BuffGet", false, 1.0f);
        m_kGetBuff.SetData(buffID);
    }

    /// <summary>
    /// Runs once for the stored pre-battle result: plays capture effects and the buff gain for the
    /// player's faction, raises the change warning, then clears the data so it cannot repeat.
    /// </summary>
    public void showPrebattleVictoryEffects()
    {
        CCPrebattleData preData = Singleton<SYSCupCountrySystem>.Instance().m_kPrebattleData;
        if (preData == null)
        {
            return;
        }
        int newFaction = Singleton<SYSCupCountrySystem>.Instance().findCityFactionIDByCityID(preData.m_kCityID);
        int preFaction = preData.m_kPreFaction;
        // Default 3 means no buff animation unless the CSV supplies a lower type.
        int buffType = 3;
        CSVCupCountryCitys.Instance().GetQixieType(preData.m_kCityID, ref buffType);
        if (newFaction == Singleton<SYSCupCountrySystem>.Instance().getMyselfFaction())
        {
            MessageHelper.Broadcast(MessageName.MN_CC_CityFactionChangedShowFX, preData.m_kCityID);
            // Animates only buff types 0 to 2 that lie inside m_kOwnBuff and were not owned before
            // the battle.
            if (buffType < 3 && buffType < preData.m_kOwnBuff.Length && preData.m_kOwnBuff[buffType] == 0)
            {
                StartCoroutine(showBuffFx(buffType));
            }
        }
        // Builds the same [city, new faction, previous faction] list that the server's change
        // warning carries and runs it through OnWarningInfo.
        if (preFaction != newFaction)
        {
            List<int> warning = new List<int>();
            warning.Add(preData.m_kCityID);
            warning.Add(newFaction);
            warning.Add(preFaction);
            OnWarningInfo(warning);
        }
        Singleton<SYSCupCountrySystem>.Instance().m_kPrebattleData = null;

    }

    #endregion

    #region 势力染色
    /// <summary>
    /// With no argument every flag in m_kFlagDict is recolored; with a city id only that city's
    /// flags and its mini-map icon are.
    /// </summary>
    private void refreshFlagColor(int cityID = -1)
    {
        if(cityID == -1)
        {
            //全部刷新
            foreach (KeyValuePair<int, List<SkinnedMeshRenderer>> value in m_kFlagDict)
            {
                int cityfaction = Singleton<SYSCupCountrySystem>.Instance().findCityFactionIDByCityID(value.Key);
                // Faction 0 keeps its current texture.
                if (cityfaction == 0)
                {
                    continue;
                }
                // Every faction id of 100 or more shares one texture: faction 103 loads
                // CupCountryFlag100.
                if (cityfaction >= 100)
                {
                    cityfaction = 100;
                }
                int count = value.Value.Count;
                for (int i = 0; i < count; i++)
                {
                    Texture flagTexture = Resources.Load("Guozhan/flag/CupCountryFlag" + cityfaction) as Texture;
                    if (flagTexture == null)
                    {
                        Debug.LogError("无法加载旗帜贴图: Guozhan/flag/CupCountryFlag" + cityfaction);
                        continue;
                    }
                    value.Value[i].material.SetTexture("_MainTex", flagTexture);
                }
            }

        }
        else
        {
            //指定cityID刷新
            if (m_kFlagDict.ContainsKey(cityID))
            {
                int cityfaction = Singleton<SYSCupCountrySystem>.Instance().findCityFactionIDByCityID(cityID);
                if (cityfaction == 0)
                {
                    return;
                }
                if (cityfaction >= 100)
                {
                    cityfaction = 100;
                }
                List<SkinnedMeshRenderer> faggeRenderer = m_kFlagDict[cityID];
                int count = faggeRenderer.Count;
                for (int i = 0; i < count; i++)
                {
                    Texture flagTexture = Resources.Load("Guozhan/flag/CupCountryFlag" + cityfaction) as Texture;
                    if (flagTexture == null)
                    {
                        Debug.LogError("无法加载旗帜贴图: Guozhan/flag/CupCountryFlag" + cityfaction);
                        continue;
                    }
                    m_kFlagDict[cityID][i].material.SetTexture("_MainTex", flagTexture);
                }   
            }

            // Only the single-city path retints the mini-map icon; the full refresh leaves icon
            // colors as initMiniCityPos set them.
            if (m_miniMapCityDict.ContainsKey(cityID))
            {
                int factionID = Singleton<SYSCupCountrySystem>.Instance().findCityFactionIDByCityID(cityID);
                CSVCupCountryFaction.Item factionInfo = CSVCupCountryFaction.Instance().GetItem(factionID);
                if (factionInfo == null)
                {
                    Debug.LogError("CSV中不包含势力ID:" + factionID);
                    return;
                }
                int[] colors = factionInfo.nColor;
                Color color = new Color(colors[0] / 255.0f, colors[1] / 255.0f, colors[2] / 255.0f, colors[3] / 255.0f);
                m_miniMapCityDict[cityID].color = color;
            }
        }
    }

    #endregion

    #region 打山贼控制
    /// <summary>
    /// Opens the robber fight only for a city owned by the player's faction that the player is
    /// standing in; otherwise one of two messages explains why not.
    /// </summary>
    void attackRoober(int tarRobberID)
    {
        if (Singleton<SYSCupCountrySystem>.Instance().findCityByCityID(tarRobberID).faction != Singleton<SYSCupCountrySystem>.Instance().getMyselfFaction())
        {
            Singleton<UIManager>.Instance().ShowMessageUI(ConstString.UI_CupCountry_OtherFactionRobber);
            return;
        }
        if (tarRobberID != Singleton<SYSCupCountrySystem>.Instance().getMyselfCityID())
        {
            Singleton<UIManager>.Instance().ShowMessageUI(ConstString.UI_CupCountry_pleaseGoToRobberCity);
            return;
        }
        m_kRobberFightScript.gameObject.SetActive(true);
        m_kRobberFightScript.SetData();
    }
    #endregion

    #region 契约控制
    /// <summary>
    /// Screen position of the last left-button press, used for the click ray and drift check in
    /// Update.
    /// </summary>
    Vector3 m_clickPoint = Vector3.zero;
    
    /// <summary>
    /// With the flag set, each of the four buff icons follows the owned value. Without it, only
    /// changes are applied: owned icons turn off when their value is 0, unowned ones turn on when
    /// it becomes exactly 1.
    /// </summary>
    private void refreshQiXieBuff(bool initFlag = false)
    {
        int[] myQixie = Singleton<SYSCupCountrySystem>.Instance().findMyOwnQixieBuff();
        if (initFlag)
        {
            for (int i = 0; i < 4; i++)
            {
                if (myQixie[i] > 0)
                {
                    m_kQiXieBuffOn[i].SetActive(true);
                    m_kQixieBuffOff[i].SetActive(false);
                }
                else
                {
                    m_kQiXieBuffOn[i].SetActive(false);
                    m_kQixieBuffOff[i].SetActive(true);
                }
            }
        }
        else
        {
            int[] newQixie = new int[4];
            for (int i = 0; i < 4; i++)
            {
                if (m_kQiXieBuffOn[i].activeSelf)
                {
                    if (myQixie[i] == 0)
                    {
                        m_kQiXieBuffOn[i].SetActive(false);
                        m_kQixieBuffOff[i].SetActive(true);
                    }
                }
                else
                {
                    if (myQixie[i] == 1)
                    {
                        // Only the first three buffs have a gain animation; the fourth just
                        // switches its icon.
                        if (i < 3)
                        {
                            StartCoroutine(showBuffFx(i));
                        }
                        m_kQiXieBuffOn[i].SetActive(true);
                        m_kQixieBuffOff[i].SetActive(false);
                    }
                }
            }
        }
    }
    #endregion

    #region 山贼移动模型
    /// <summary>
    /// Creates a march from the player's city to its own robbers with pseudo team id −1, which
    /// _updateTeamModels removes on arrival.
    /// </summary>
    public void addDefeatRobberModel(int cityID)
    {
        CCMoveTeam moveTeam = new CCMoveTeam();
        moveTeam.teamId = -1;
        moveTeam.fromCity = cityID;
        moveTeam.tarCity = cityID;
        moveTeam.faction = Singleton<SYSCupCountrySystem>.Instance().getMyselfFaction();
        // Starting at the current server time makes the start offset in addMoveTeamModel zero, so
        // the march begins from the city.
        moveTeam.goTime = (uint)Singleton<SYSCupCountrySystem>.Instance().GetCCServerTime();
        // The march takes MoveRobberCost seconds, the same wait showRobberRewardsUI uses before
        // the rewards panel opens.
        moveTeam.reachTime = (uint)(moveTeam.goTime + Singleton<SYSCupCountrySystem>.Instance().MoveRobberCost);
        addMoveTeamModel(moveTeam, true);
    }
    #endregion

    #region 战斗指针控制
    /// <summary>
    /// Drops one team from the route's shared arrow and destroys the arrow when no team is left on
    /// that route.
    /// </summary>
    private void removeFightArrow(int fromCity, int tarCity, int teamID)
    {
        // Same "from,tar" key that addInMoveTeamDict builds.
        string arrowKey = string.Empty + fromCity + "," + tarCity;
        if (m_arrowDict.ContainsKey(arrowKey))
        {
            // A key whose arrow object is gone is cleaned out and nothing else is done.
            if (m_arrowDict[arrowKey] == null)
            {
                m_arrowDict.Remove(arrowKey);
                return;
            }
            UICupCountryFightArrow script = m_arrowDict[arrowKey].GetComponent<UICupCountryFightArrow>();
            if (script != null)
            {
                if (script.m_kMoveTeamIDList.Contains(teamID))
                {
                    script.m_kMoveTeamIDList.Remove(teamID);
                }
                if (script.m_kMoveTeamIDList.Count <= 0)
                {
                    Destroy(m_arrowDict[arrowKey]);
                    m_arrowDict.Remove(arrowKey);
                }
            }
        }
    }
    #endregion

    #region 出征模型
    /// <summary>
    /// Builds soldier models for one team in a pool slot, computes their paths and timing, and
    /// starts their run animation and marching sound. Any failure clears the slot and returns.
    /// </summary>
    public void addMoveTeamModel(CCMoveTeam _moveTeam, bool isMyTeam = false)
    {
        if (_moveTeam == null)
        {
            return;
        }
        // The route arrow is released when the march begins, so arrows mark only teams still
        // waiting to leave.
        removeFightArrow(_moveTeam.fromCity, _moveTeam.tarCity, _moveTeam.teamId);
        for (int i = 0; i < m_teamModelsCount; i++)
        {
            // The player's own team forces slot 0 and replaces whatever is there; other teams skip
            // slot 0 and take the first empty slot.
            if (isMyTeam)
            {
                i = 0;
            }
            else
            {
                if(i == 0)
                {
                    continue;
                }
            }
            if ((isMyTeam) || (m_teamModels[i] == null))
            {
                destroyTeamSoldiers(m_teamModels[i]);
                m_teamModels[i] = new CCTeamModel();
                m_teamModels[i].m_kTeamID = _moveTeam.teamId;
                m_teamModels[i].m_kTeamFaction = _moveTeam.faction;
                m_teamModels[i].fromCityID = _moveTeam.fromCity;
                m_teamModels[i].tarCityID = _moveTeam.tarCity;
                m_teamModels[i].m_nBuffId = _moveTeam.buffID;

                List<Vector3>[] vectors = null;
                // A march from a city to itself is the robber march: the building position
                // repeated once per soldier plus the robber position form the path input.
                if (m_teamModels[i].fromCityID == m_teamModels[i].tarCityID)
                {
                    List<Vector3> vList = new List<Vector3>();
                    for (int c = 0; c < m_MoveTeamSoldiersCount; c++)
                    {
                        vList.Add(Singleton<SYSCupCountrySystem>.Instance().findCityBuildingByCityID(m_teamModels[i].fromCityID));
                    }
                    string shanzeiPos = null;
                    CSVCupCountryCitys.Instance().GetShanzeiPos(m_teamModels[i].fromCityID, ref shanzeiPos);
                    Vector3 robberPos = Singleton<SYSCupCountrySystem>.Instance().getVector3(shanzeiPos);
                    if (robberPos == Vector3.zero)
                    {
                        vectors = null;
                    }
                    else
                    {
                        vList.Add(robberPos);
                    }
                    // A path needs at least two points; with fewer the slot is cleared.
                    if (vList.Count < 2)
                    {
                        Debug.LogError("攻打山贼路线生成失败，清空缓存池");
                        m_teamModels[i] = null;
                        return;
                    }
                    vectors = Singleton<SYSCupCountrySystem>.Instance().getPathList(vList, m_moveTeamSoldiersOffset);       //攻打山贼路线生成
                }
                else
                {
                    // Ordinary marches ask for one offset path per soldier between the two cities.
                    vectors = Singleton<SYSCupCountrySystem>.Instance().getPathList(_moveTeam.fromCity, _moveTeam.tarCity, m_moveTeamSoldiersOffset);
                }
                
                if (vectors == null || vectors.Length == 0)         //城市到城市
                {
                    Debug.LogError("路线生成失败，清空缓存池");
                    m_teamModels[i] = null;
                    return;
                }
                m_teamModels[i].m_kPathPointList = vectors;
                // Maps the server start time onto local Time.time: at Time.time 100, server time
                // 1000 and go time 990, the model's start is 90, so a 30-second march is already
                // one third done.
                m_teamModels[i].m_kGoTime = Time.time - ((uint)Singleton<SYSCupCountrySystem>.Instance().GetCCServerTime() - _moveTeam.goTime);
                // Travel time in seconds, reach time minus go time.
                m_teamModels[i].m_kNeedTime = _moveTeam.reachTime - _moveTeam.goTime;

                // Segment lengths come from soldier 0's path; four points give three segments.
                // _updateTeamModels applies the same segment index and distance to every soldier's
                // offset path.
                int pathCount = m_teamModels[i].m_kPathPointList[0].Count - 1;
                m_teamModels[i].m_kPathDistances = new float[pathCount];
                m_teamModels[i].m_kPathDistance = 0;
                for (int a = 0; a < pathCount; a++)
                {
                    float dis = Vector3.Distance(m_teamModels[i].m_kPathPointList[0][a], m_teamModels[i].m_kPathPointList[0][a + 1]);
                    m_teamModels[i].m_kPathDistance += dis;
                    m_teamModels[i].m_kPathDistances[a] = dis;
                }

                // One soldier per offset, so getPathList must return at least that many paths.
                m_teamModels[i].m_kTeamModels = new GameObject[m_MoveTeamSoldiersCount];
                Texture2D texture;
                // Own-faction soldiers get one texture and all others another.
                if (m_teamModels[i].m_kTeamFaction == Singleton<SYSCupCountrySystem>.Instance().getMyselfFaction())
                {
                    texture = Resources.Load("soldiers_b_004") as Texture2D;
                }
                else
                {
                    texture = Resources.Load("soldiers_r_004") as Texture2D;
                }
                for (int a = 0; a < m_MoveTeamSoldiersCount; a++)
                {
                    m_teamModels[i].m_kTeamModels[a] = ResourceMgr.LoadResources("qiangbing_1_Prefab");
                    m_teamModels[i].m_kTeamModels[a].transform.localScale = new Vector3(4.0f, 4.0f, 4.0f);
                    if (m_teamModels[i].m_kTeamModels[a] == null)
                    {
                        Debug.LogError("模型加载失败，清空缓存池");
                        m_teamModels[i] = null;
                        return;
                    }
                    // Soldier a starts at the first point of path a.
                    m_teamModels[i].m_kTeamModels[a].transform.position = m_teamModels[i].m_kPathPointList[a][0];
                    m_teamModels[i].m_kTeamModels[a].name = "MoveTeamPrefab_" + i + "_" + a;
                    // A team with a buff has larger soldiers, and soldier index 3 carries the buff
                    // item handed to the buff manager.
                    if(m_teamModels[i].m_nBuffId != 0)
                    {

                        m_teamModels[i].m_kTeamModels[a].transform.localScale = new Vector3(6f,6f,6f);
                        if(a == 3)
                        {
                            BuffItem scirpt = new BuffItem();
                            scirpt.m_kTeam = m_teamModels[i].m_kTeamModels[a];
                            scirpt.m_nMainIndex = i;
                            scirpt.m_nIndex = a;
                            scirpt.m_nBuffId = m_teamModels[i].m_nBuffId;
                            m_kPanelBuffMrg.AddBuff(scirpt);
                        }
                    }
                    SkinnedMeshRenderer[] rendereres = m_teamModels[i].m_kTeamModels[a].GetComponentsInChildren<SkinnedMeshRenderer>();
                    foreach (SkinnedMeshRenderer render in rendereres)
                    {
                        if (texture != null)
                        {
                            render.material.shader = Shader.Find("HR/Texture Fade Black");
                            render.material.mainTexture = texture;
                        }
                    }

                    Animation animation = m_teamModels[i].m_kTeamModels[a].GetComponentInChildren<Animation>();
                    animation.Play("run");
                }

                // The looping march sound is attached to the first soldier and plays with 3D
                // falloff between 300 and 600.
                AudioSource auidoSource = m_teamModels[i].m_kTeamModels[0].AddComponent<AudioSource>();
                auidoSource.clip = ResourceMgr.LoadResource<AudioClip>("CupCountry/effect/StartedToFight");
                auidoSource.loop = true;
                auidoSource.minDistance = 300;
                auidoSource.maxDistance = 600;
                auidoSource.Play();
                // Only one slot is filled per call.
                break;
            }
        }
    }

    /// <summary>
    /// Destroys the soldiers of a slot about to be reused; null slots or models are skipped.
    /// </summary>
    private void destroyTeamSoldiers(CCTeamModel teamModel)
    {
        if (teamModel == null || teamModel.m_kTeamModels == null)
        {
            return;
        }
        foreach (GameObject soldier in teamModel.m_kTeamModels)
        {
            if (soldier != null)
            {
                Destroy(soldier);
            }
        }
    }

    /// <summary>
    /// Forgets a pending team and destroys the first pool slot holding that team id.
    /// </summary>
    public void removeMoveTeamModel(int teamID)
    {
        if (m_moveTeamDict != null)
        {
            if (m_moveTeamDict.ContainsKey(teamID))
            {
                m_moveTeamDict.Remove(teamID);
            }
        }
        for (int a = 0; a < m_teamModelsCount; a++)
        {
            if (m_teamModels[a] != null)
            {
                if (m_teamModels[a].m_kTeamID == teamID)
                {
                    for (int b = 0; b < m_MoveTeamSoldiersCount; b++)
                    {
                        if (b < m_teamModels.Length && b < m_teamModels[a].m_kTeamModels.Length)
                        {
                            Destroy(m_teamModels[a].m_kTeamModels[b]);
                        }
                    }
                    m_teamModels[a] = null;
                    break;
                }
            }
        }
    }
    #endregion

    #region 小地图高亮区域相关
    /// <summary>
    /// Moves the mini-map view box with the camera: camera x 43 gives box x −87.5, and camera z −60
    /// gives box y −15.44.
    /// </summary>
    void _updateMiniMapArea()
    {
        Vector3 cameraPos = Singleton<SYSCupCountrySystem>.Instance().m_kCameraPosition;
        if (null == m_kMiniMapArea)
        {
            return;
        }
        Vector3 areaPos = m_kMiniMapArea.transform.position;
        areaPos.x = (float)(((cameraPos.x - 43.0) * 160.0) / 1073.0 - 87.5f);
        areaPos.y = (float)(((cameraPos.z + 60.0) * 120.0) / 800.0 - 15.44f);
        areaPos.z = -4;
        m_kMiniMapArea.transform.localPosition = areaPos;

    }
    #endregion

    #region 更新出征模型位置
    /// <summary>
    /// Turns pending teams into models once their go time is before server time. Removals are
    /// collected and applied after the loop because the dictionary cannot change while enumerated.
    /// </summary>
    private void _updateAddInTeamModels()
    {
        uint serverTime = (uint)Singleton<SYSCupCountrySystem>.Instance().GetCCServerTime();
        List<int> removeKeyList = new List<int>();
        foreach (var keyValue in m_moveTeamDict)
        {
            if (Singleton<SYSCupCountrySystem>.Instance().findSelfTeam() != null)
            {
                if (keyValue.Value.teamId == Singleton<SYSCupCountrySystem>.Instance().findSelfTeam().teamId)
                {
                    // The player's own team also posts the departure notice and one of three
                    // random voice lines, and takes slot 0.
                    if (keyValue.Value.goTime < serverTime)
                    {
                        string npcID = "npc/icon/npc1";
                        string npcName = ConstString.UI_CupCountry_Postman;
                        string noticeContent = ConstString.UI_CupCountry_MoveTeamGo;
                        SYSInfoSystem.Instance().AddGuideNotice(npcID, npcName, noticeContent, string.Empty);
                        System.Random random = new System.Random();
                        // Next(1, 4) yields 1, 2 or 3.
                        int index = random.Next(1, 4);
                        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, "CupCountry/voice/fight/cc_fight0" + index, false, 1.0f);
                        addMoveTeamModel(keyValue.Value, true);
                        removeKeyList.Add(keyValue.Key);
                    }
                    // Once matched, the player's own team never falls through to the general
                    // branch, even before it departs.
                    continue;
                }
            }

            if (keyValue.Value.goTime < serverTime)
            {
                addMoveTeamModel(keyValue.Value);
                removeKeyList.Add(keyValue.Key);
            }
        }
        for(int i = 0;i < removeKeyList.Count;i++)
        {
            m_moveTeamDict.Remove(removeKeyList[i]);
        }
    }
    
    /// <summary>
    /// Places every soldier by the elapsed fraction of its team's travel time, or handles arrival
    /// once that fraction passes 1.
    /// </summary>
    void _updateTeamModels()
    {
        for (int i = 0; i < m_teamModelsCount; i++)
        {
            if (m_teamModels[i] != null)
            {
                // Example: start 90, travel 30, Time.time 105 gives 0.5, halfway along the path.
                float timePercent = (Time.time - m_teamModels[i].m_kGoTime) / m_teamModels[i].m_kNeedTime;
                if (timePercent > 1.0f)
                {
                    // On arrival the robber march (id −1) and harassing squads (id 0) are removed;
                    // other teams stay at the target.
                    if (m_teamModels[i].m_kTeamID == -1)
                    {
                        removeMoveTeamModel(m_teamModels[i].m_kTeamID);
                    }
                    else if (m_teamModels[i].m_kTeamID == 0)
                    {
                        removeHarassingTeamModel(m_teamModels[i].m_nCreatorId);
                    }
                    else
                    {
                        int modelCount = m_teamModels[i].m_kTeamModels.Length;
                        for (int a = 0; a < modelCount; a++)
                        {
                            if (m_teamModels[i].m_kTeamModels[a] == null)
                            {
                                continue;
                            }
                            // When the model's m_kState is 0, soldiers play idle2 at the target
                            // until the disband message removes them.
                            if (m_teamModels[i].m_kState == 0)
                            {
                                Animation anim = m_teamModels[i].m_kTeamModels[a].GetComponentInChildren<Animation>();
                                anim.Play("idle2");
                            }
                        }
                    }
                }
                else
                {
                    int point = 0;
                    float friction = 0;
                    // Negative fractions clamp to the start, so a team whose go time is still
                    // ahead waits at its first point.
                    if (timePercent < 0)
                    {
                        timePercent = 0;
                    }
                    if (!getNowPointAndDistanceByPercent(timePercent, m_teamModels[i], out point, out friction))
                    {
                        continue;
                    }
                    for (int n = 0; n < m_MoveTeamSoldiersCount; n++)
                    {
                        if (n < m_teamModels[i].m_kTeamModels.Length)
                        {
                            // MoveTowards from the segment's start point toward its end by the
                            // distance already covered within that segment.
                            m_teamModels[i].m_kTeamModels[n].transform.position = Vector3.MoveTowards(m_teamModels[i].m_kPathPointList[n][point], m_teamModels[i].m_kPathPointList[n][point + 1], friction);
                            m_teamModels[i].m_kTeamModels[n].transform.LookAt(m_teamModels[i].m_kPathPointList[n][point + 1]);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Stores or replaces a team by id. For the player's own team it may fill the member panel; for
    /// the player's faction it adds the team to the route's arrow, creating the arrow on first use.
    /// </summary>
    private void addInMoveTeamDict(CCMoveTeam _item)
    {
        if (m_moveTeamDict != null)
        {
            m_moveTeamDict[_item.teamId] = _item;
            // OnInitTeammateInfo runs before m_kMoveTeamInfo is set, so the first announcement of
            // the player's own team takes its first-member branch.
            if ((Singleton<SYSCupCountrySystem>.Instance().findSelfTeam() != null) && (_item.teamId == Singleton<SYSCupCountrySystem>.Instance().findSelfTeam().teamId) && !m_kFightPanel.gameObject.activeSelf)
            {
                OnInitTeammateInfo(_item);
                m_kMoveTeamInfo = _item;
            }
            if (_item.faction == Singleton<SYSCupCountrySystem>.Instance().getMyselfFaction())
            {
                string arrowKey = string.Empty + _item.fromCity + "," + _item.tarCity;
                if (!m_arrowDict.ContainsKey(arrowKey))
                {
                    GameObject arrowPrefab = ResourceMgr.LoadResources("Arrow");

                    UICupCountryFightArrow script = arrowPrefab.GetComponent<UICupCountryFightArrow>();
                    if (!script.m_kMoveTeamIDList.Contains(_item.teamId))
                    {
                        script.m_kMoveTeamIDList.Add(_item.teamId);
                    }
                    if (script != null)
                    {
                        // The arrow spans the building distance less 20 and sits at the midpoint
                        // facing the target: cities at (0,0,0) and (100,0,0) give an arrow at
                        // (50,0,0) facing +x with length 80.
                        float dis = Vector3.Distance(Singleton<SYSCupCountrySystem>.Instance().findCityBuildingByCityID(_item.fromCity), Singleton<SYSCupCountrySystem>.Instance().findCityBuildingByCityID(_item.tarCity));
                        dis -= 20;
                        arrowPrefab.transform.position = Vector3.Lerp(Singleton<SYSCupCountrySystem>.Instance().findCityBuildingByCityID(_item.fromCity), Singleton<SYSCupCountrySystem>.Instance().findCityBuildingByCityID(_item.tarCity), 0.5f);
                        arrowPrefab.transform.rotation = Quaternion.LookRotation(Singleton<SYSCupCountrySystem>.Instance().findCityBuildingByCityID(_item.tarCity) - Singleton<SYSCupCountrySystem>.Instance().findCityBuildingByCityID(_item.fromCity));
                        script.SetData(dis, 20);
                        m_arrowDict.Add(arrowKey, arrowPrefab);
                    }
                   
                }
                else
                {
                    // An existing route arrow only gains the team id if it is missing.
                    UICupCountryFightArrow script = m_arrowDict[arrowKey].GetComponent<UICupCountryFightArrow>();
                    if(script != null && !script.m_kMoveTeamIDList.Contains(_item.teamId))
                    {
                        script.m_kMoveTeamIDList.Add(_item.teamId);

                    }
                }
            }
        }
    }
    #region 通过百分比和goselfcitymodel实例或者teammodel实例获取当前位置和下一步位置
    /// <summary>
    /// Converts a fraction of a multi-leg route into a position and the next point to face. On
    /// first use it stores per-leg lengths, total length and arrival time on the model.
    /// </summary>
    private bool getNowPositionByPercent(float _percent, CCGoSelfCityModel goselfCityModel, out Vector3 nowPosition, out Vector3 lookAtPosition)
    {
        int cityToCityIndex = 0;
        float cityToCityDis = 0;

        nowPosition = Vector3.zero;
        lookAtPosition = Vector3.zero;
        if (null == goselfCityModel)
        {
            return false;
        }
        // Callers run this once with fraction 0 right after the route is set, so arrival time and
        // travel time exist before any per-frame use.
        if (null == goselfCityModel.m_kCityToCityDistance)
        {
            goselfCityModel.m_kCityToCityDistance = new List<float>();
            goselfCityModel.m_kAllDistance = 0;
            int cityToCityCount = goselfCityModel.m_kMovePointList.Count;
            for (int i = 0; i < cityToCityCount; i++)
            {
                float cityToCityDistances = 0;
                int forPointCount = goselfCityModel.m_kMovePointList[i].Count;
                for (int j = 0; j < forPointCount - 1; j++)
                {
                    cityToCityDistances += Vector3.Distance(goselfCityModel.m_kMovePointList[i][j], goselfCityModel.m_kMovePointList[i][j + 1]);
                }
                goselfCityModel.m_kAllDistance += cityToCityDistances;
                goselfCityModel.m_kCityToCityDistance.Add(cityToCityDistances);
            }
            // Travel time is total length divided by 20: a 400-unit route takes 20 seconds.
            goselfCityModel.m_kGoSelfCityArriveUseTime = goselfCityModel.m_kAllDistance / 20.0f;
            goselfCityModel.m_kGoSelfCityArriveTime = goselfCityModel.m_kGoSelfCityGoTime + goselfCityModel.m_kGoSelfCityArriveUseTime;
        }

        // First finds the leg, then the segment within it. With legs of 30 and 50 and fraction
        // 0.5, 40 units pass leg 0 and land 10 units into leg 1.
        int cityCount = goselfCityModel.m_kCityToCityDistance.Count;
        cityToCityDis = goselfCityModel.m_kAllDistance * _percent;
        for (int t = 0; t < cityCount; t++)
        {
            cityToCityDis -= goselfCityModel.m_kCityToCityDistance[t];
            if (cityToCityDis <= 0)
            {
                cityToCityIndex = t;
                cityToCityDis += goselfCityModel.m_kCityToCityDistance[t];
                break;
            }
        }
        List<Vector3> pathList = goselfCityModel.m_kMovePointList[cityToCityIndex];
        int pathCount = pathList.Count;
        float distance = 0;
        int point = 0;
        for (int p = 0; p < pathCount - 1; p++)
        {
            distance = Vector3.Distance(pathList[p], pathList[p + 1]);
            cityToCityDis -= distance;
            if (cityToCityDis <= 0)
            {
                point = p;
                cityToCityDis += distance;
                nowPosition = Vector3.MoveTowards(pathList[point], pathList[point + 1], cityToCityDis);
                lookAtPosition = pathList[point + 1];
                return true;
            }
        }
        // No segment of the chosen leg absorbs the remaining distance; callers treat false as no
        // position this frame.
        return false;
    }

    /// <summary>
    /// Finds the segment index and the distance into it for a pool model. Segments 10 and 20 with
    /// fraction 0.5 give 15 units: 5 after the first segment, so segment 1 at distance 5.
    /// </summary>
    private bool getNowPointAndDistanceByPercent(float _percent, CCTeamModel teamModel, out int point, out float friction)
    {
        point = 0;
        friction = 0;
        if (teamModel == null)
        {
            return false;
        }
        int pathCount = teamModel.m_kPathDistances.Length;
        float pathDistance = teamModel.m_kPathDistance;
        friction = pathDistance * _percent;
        for (int i = 0; i < pathCount; i++)
        {
            friction -= teamModel.m_kPathDistances[i];
            if (friction <= 0)
            {
                point = i;
                friction += teamModel.m_kPathDistances[i];
                return true;
            }
        }
        // Past the end, it reports segment 0 at distance 0 and returns false, so the caller skips
        // moving the soldiers.
        point = 0;
        friction = 0;
        return false;
    }
    #endregion

    #endregion

    #region 出征面板
    /// <summary>
    /// Fills the member panel when the player belongs to the announced team; returns quietly when
    /// the player is not a member.
    /// </summary>
    private void OnInitTeammateInfo(CCMoveTeam moveTeamInfo)                        //初始化队友信息
    {
        CCPlayer mySelft = Singleton<SYSCupCountrySystem>.Instance().findTeammateByPlayerID(moveTeamInfo, Singleton<SYSCupCountrySystem>.Instance().getMyselfPlayerID());
        if (mySelft == null)
        {
            return;
        }
        if (m_kMoveTeamInfo == null)                                                  //第一个队员
        {
            // For the first member, a team that has already departed does not open the panel.
            if ((uint)Singleton<UT_TimeSystem>.Instance().GetServerTime() > moveTeamInfo.goTime)         //当前时间超过出发时间，不打开队伍面板
            {
                return;
            }
            m_kFightPanel.gameObject.SetActive(false);
            m_kMemberPanel.SetData(moveTeamInfo, true);
        }
        else
        {
            m_kFightPanel.gameObject.SetActive(false);
            m_kMemberPanel.SetData(moveTeamInfo);
        }
    }
    #endregion

    #region 专注事件
    /// <summary>
    /// Shows the focus event countdown and, given the three-element sync list, puts its city on the
    /// mini map and a 3D arrow 2 units above the building.
    /// </summary>
    private void OnSyncFocusEvent(List<int> syncFocusInfoList)
    {
        m_kFocusEventTimePanel.SetActive(true);
        m_updateFocusTimeFlag = true;
        // The countdown starts even when the list is malformed; only the markers are skipped.
        if (syncFocusInfoList.Count != 3)
        {
            return;
        }
        int cityID = syncFocusInfoList[2];
        if (m_miniMapCityDict.ContainsKey(cityID))
        {
            Vector3 smallMapPos = m_miniMapCityDict[cityID].transform.localPosition;
            smallMapPos.z = -1;
            m_kFocusEventInMiniMap.localPosition = smallMapPos;
            m_kFocusEventInMiniMap.gameObject.SetActive(true);
            Vector3 bigMapPos = Singleton<SYSCupCountrySystem>.Instance().findCityBuildingByCityID(cityID);
            bigMapPos.y = bigMapPos.y + 2; 
            if (m_FocusEventArrow == null)
            {
                m_FocusEventArrow = ResourceMgr.LoadResources("Guozhan/cupcountry_focusEvent_arrow_prefab");
            }
            m_FocusEventArrow.transform.localPosition = bigMapPos;
        }
    }
    #endregion

    #region 显示契约获得
    /// <summary>
    /// Contract indices waiting for their gain animation, shown oldest first.
    /// </summary>
    private List<int> showQixieList = new List<int>();
    /// <summary>
    /// Prevents a second animation coroutine while one is draining the queue.
    /// </summary>
    private bool isPlayingQixieFx = false;
    private void OnShowCreateQixieFX(int qixieIndex)
    {
        showQixieList.Add(qixieIndex);
        if (!isPlayingQixieFx)
        {
            StartCoroutine(hideQixieGetFX());
        }
    }

    /// <summary>
    /// Shows each queued contract for about two seconds: icon and sound, the adviser notice after
    /// one second, then hides it after another. It waits while the panel is still active.
    /// </summary>
    IEnumerator hideQixieGetFX()
    {
        isPlayingQixieFx = true;
        while (showQixieList.Count > 0)
        {
            if (m_kQiXieGet.activeSelf)
            {
                yield return null;
            }
            else
            {
                m_kQiXieGetIcon.mainTexture = ResourceMgr.LoadTexture(ResourcePaths.TexturePath.CUP_COUNTRY_QIXIELIGHTICON[showQixieList[0]]) as Texture;
                m_kQiXieGet.SetActive(true);
                AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, "CupCountry/effect/Prompt01", false, 1.0f);
                yield return new WaitForSeconds(1.0f);
                showQixieGetMessage(showQixieList[0]);

                yield return new WaitForSeconds(1.0f);
                m_kQiXieGet.SetActive(false);
                showQixieList.RemoveAt(0);
            }
        }
        isPlayingQixieFx = false;
        
    }

    private void showQixieGetMessage(int createdQixieID)
    {
        string npcID = "npc/icon/npc_1";
        string npcName = ConstString.UI_CupCountry_Adviser;
        string noticeContent = ConstString.UI_CupCountry_CreateQixieFinish;
        SYSInfoSystem.Instance().AddGuideNotice(npcID, npcName, noticeContent, string.Empty);
        // Voice clips are numbered from 1, so index 0 plays cc_qixie1.
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_NPC, "CupCountry/voice/createQixie/cc_qixie" + (createdQixieID + 1), false, 1.0f);
    }

    /// <summary>
    /// A null reply shows a message instead; otherwise the robber march starts and the rewards
    /// panel opens after MoveRobberCost seconds, when the march arrives.
    /// </summary>
    private void OnShowRobberRewardsUI(int[] showInfo)
    {
        if (showInfo == null)
        {
            Singleton<UIManager>.Instance().ShowMessageUI(ConstString.UI_CupCountry_RobberFightSlow);
            return;
        }
        addDefeatRobberModel(Singleton<SYSCupCountrySystem>.Instance().getMyselfCityID());
        StartCoroutine(showRobberRewardsUI(showInfo));
    }

    IEnumerator showRobberRewardsUI(int[] showInfo)
    {
        yield return new WaitForSeconds(Singleton<SYSCupCountrySystem>.Instance().MoveRobberCost);
        m_kRobberRewardsScript.gameObject.SetActive(true);
        m_kRobberRewardsScript.SetData(showInfo);
    }
    #endregion

    #region 自己移动，大区域镜头跟踪

    #region 跟随其他玩家
    /// <summary>
    /// Shows another player's cavalry move with a name label. Moves are dropped while more than 40
    /// are tracked or while that player already has one.
    /// </summary>
    private void OnControlOthersGoToSelfCity(CCGoSelfCityModel otherModel)
    {
        if(m_OtherGoSelfCityModelDict.Count >40)
        {
            otherModel = null;
            return;
        }
        if(m_otherGoModelNameDict.ContainsKey(otherModel.m_kPlayerID))
        {
            Debug.Log(otherModel.m_kPlayerID + "移动过快");
            return;
        }
        otherModel.m_kGoSelfCityModel = ResourceMgr.LoadResources("qibing_1_prefab");
        if (otherModel.m_kGoSelfCityModel == null)
        {
            return;
        }
        otherModel.m_kGoSelfCityModel.transform.localScale = new Vector3(4.0f, 4.0f, 4.0f);
        // The rider starts at the first point of the first leg.
        otherModel.m_kGoSelfCityModel.transform.position = otherModel.m_kMovePointList[0][0];
        otherModel.m_kGoSelfCityModel.name = "OtherGoSelfCityPrefab";
        SkinnedMeshRenderer[] rendereres = otherModel.m_kGoSelfCityModel.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer render in rendereres)
        {
            Texture2D texture = Resources.Load("soldiers_b_004") as Texture2D;
            if (texture != null)
            {
                render.material.shader = Shader.Find("HR/Texture Fade Black");
                render.material.mainTexture = texture;
            }
        }
        Animation animation = otherModel.m_kGoSelfCityModel.GetComponentInChildren<Animation>();
        animation.Play("run");
        Vector3 nowPosition = new Vector3();
        Vector3 lookAt = new Vector3();
        // The result is ignored; the call fills the leg lengths and arrival time that
        // _updateOtherGoSelfCityModel reads.
        getNowPositionByPercent(0, otherModel, out nowPosition, out lookAt);

        GameObject nameObj = NGUITools.AddChild(m_kPanelDragAnchor, m_kOtherGoModelNameOriginal);
        // Starts far off-screen until the first update moves it over the rider.
        nameObj.transform.localPosition = new Vector3(-5000, -5000, 0);
        nameObj.transform.localScale = new Vector3(16, 16, 16);
        nameObj.SetActive(true);
        UILabel lab = nameObj.GetComponent<UILabel>();
        lab.text = otherModel.m_kPlayerName;

        m_otherGoModelNameDict[otherModel.m_kPlayerID] = nameObj;
        m_OtherGoSelfCityModelDict[otherModel.m_kPlayerID] = otherModel;
    }

    #region 更新大区移动够进度
    /// <summary>
    /// Moves each tracked rider and its name label, then destroys both once Time.time passes the
    /// arrival time. With show false the labels are hidden.
    /// </summary>
    private void _updateOtherGoSelfCityModel(bool show = true)
    {
        List<int> removeList = new List<int>();
        foreach (CCGoSelfCityModel script in m_OtherGoSelfCityModelDict.Values)
        {
            if (script != null && script.m_kGoSelfCityModel != null)
            {
                // Elapsed time over travel time; m_kGoSelfCityGoTime comes with the received
                // model.
                float percent = (Time.time - script.m_kGoSelfCityGoTime) / script.m_kGoSelfCityArriveUseTime;
                Vector3 nowPosition = Vector3.zero;
                Vector3 lookAt = Vector3.zero;
                if (!getNowPositionByPercent(percent, script, out nowPosition, out lookAt))
                {
                    if (Time.time > script.m_kGoSelfCityArriveTime)
                    {
                        removeList.Add(script.m_kPlayerID);
                    }
                    continue;
                }
                script.m_kGoSelfCityModel.transform.position = nowPosition;
                script.m_kGoSelfCityModel.transform.LookAt(lookAt);
                if (m_otherGoModelNameDict.ContainsKey(script.m_kPlayerID))
                {
                    // The name floats 13 units above the rider before conversion to UI
                    // coordinates.
                    nowPosition.y += 13;
                    Vector3 namePos = m_kRoot.TransformToUIPos(Camera.main, nowPosition);
                    namePos.z = -1; 
                    bool bInsight = isInSight(namePos);
                    if (!show)
                    {
                        bInsight = false;
                    }
                    m_otherGoModelNameDict[script.m_kPlayerID].transform.localPosition = namePos;
                    m_otherGoModelNameDict[script.m_kPlayerID].SetActive(bInsight);
                }
                else
                {
                    removeList.Add(script.m_kPlayerID);            //兼错，模型名字也有在initData里面清除
                }
            }
            // Checked even after a successful move, so a rider is removed on the first frame past
            // its arrival time.
            if (Time.time > script.m_kGoSelfCityArriveTime)
            {
                removeList.Add(script.m_kPlayerID);
            }
        }
        // Removal runs after the loop because the dictionary cannot change while enumerated.
        int removeCount = removeList.Count;
        for (int i = 0; i < removeCount; i++)
        {
            int removeKey = removeList[i];
            Destroy(m_OtherGoSelfCityModelDict[removeKey].m_kGoSelfCityModel);
            m_OtherGoSelfCityModelDict.Remove(removeKey);
            if (m_otherGoModelNameDict.ContainsKey(removeKey))
            {
                Destroy(m_otherGoModelNameDict[removeKey]);
                m_otherGoModelNameDict.Remove(removeKey);
            }
        }
    }

    #endregion

    #endregion

    #region 跟随自己

    /// <summary>
    /// Starts the player's own cavalry move between two cities. The system's movement lock blocks a
    /// second move or a fight until arrival or failure.
    /// </summary>
    private void OnControlGoToSelfCity(int[] cityKey)
    {
        if (Singleton<SYSCupCountrySystem>.Instance().m_kCannotMoveOrFight)
        {
            Singleton<UIManager>.Instance().ShowMessageUI(ConstString.UI_CupCountry_isGoing);
            return;
        }
        System.Random rd = new System.Random();
        // Next(1, 5) picks one of four move voice lines.
        int index = rd.Next(1, 5);
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, "CupCountry/voice/move/cc_move0" + index, false, 1.0f);
        Singleton<SYSCupCountrySystem>.Instance().m_kCannotMoveOrFight = true;
        int fromID = cityKey[0];
        m_goMyselfTarCityID = cityKey[1];
        m_GoSelfCityModel = new CCGoSelfCityModel();
        m_GoSelfCityModel.m_kMovePointList.Clear();
        m_GoSelfCityModel.m_kGoSelfCityArriveUseTime = 0;
        m_GoSelfCityModel.m_kGoSelfCityGoTime = 0;
        m_GoSelfCityModel.m_kGoSelfCityArriveTime = 0;
        // The route is written straight into the model's point list. When it fails, the move is
        // not started and the system flag is cleared again.
        bool _bSuccess = Singleton<SYSCupCountrySystem>.Instance().goToMyFactionCity(fromID, m_goMyselfTarCityID, out m_GoSelfCityModel.m_kMovePointList);
        if (_bSuccess)
        {
            // The march starts after m_cameraMoveTime, giving the camera time to reach the start
            // first.
            m_GoSelfCityModel.m_kGoSelfCityGoTime = Time.time + Singleton<SYSCupCountrySystem>.Instance().m_cameraMoveTime;
            Vector3 nowPosition = new Vector3();
            Vector3 lookAt = new Vector3();
            // Fills arrival time; without this call it would stay 0, and controlGoSelfCityModel
            // would end the move as soon as the go time passed.
            getNowPositionByPercent(0, m_GoSelfCityModel, out nowPosition, out lookAt);
            m_goToSelfCityFlag = true;
        }
        else
        {
            m_GoSelfCityModel = null;
            Singleton<SYSCupCountrySystem>.Instance().m_kCannotMoveOrFight = false;
        }

    }

    /// <summary>
    /// Per-frame state machine for the player's move: create the model and tell the server, wait
    /// for the go time, follow the path with the camera, then clean up on arrival.
    /// </summary>
    private void controlGoSelfCityModel()
    {
        // After arrival or a failed route the model is null, and each frame here keeps the
        // movement lock released.
        if (m_GoSelfCityModel == null)
        {
            Singleton<SYSCupCountrySystem>.Instance().m_kCannotMoveOrFight = false;
            return;
        }
        if (m_GoSelfCityModel.m_kGoSelfCityModel == null)
        {
            // The server request goes out on the first frame after the route is accepted, together
            // with the model.
            Singleton<SYSCupCountrySystem>.Instance().ReqGoSelfCity(m_goMyselfTarCityID);
            m_GoSelfCityModel.m_kGoSelfCityModel = ResourceMgr.LoadResources("qibing_1_prefab");
            if (m_GoSelfCityModel.m_kGoSelfCityModel == null)
            {
                return;
            }
            m_GoSelfCityModel.m_kGoSelfCityModel.transform.localScale = new Vector3(4.0f, 4.0f, 4.0f);
            m_GoSelfCityModel.m_kGoSelfCityModel.transform.position = m_GoSelfCityModel.m_kMovePointList[0][0];
            m_GoSelfCityModel.m_kGoSelfCityModel.name = "GoSelfCityPrefab";
            SkinnedMeshRenderer[] rendereres = m_GoSelfCityModel.m_kGoSelfCityModel.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer render in rendereres)
            {
                Texture2D texture = Resources.Load("soldiers_b_004") as Texture2D;
                if (texture != null)
                {
                    render.material.shader = Shader.Find("HR/Texture Fade Black");
                    render.material.mainTexture = texture;
                }
            }
            Animation animation = m_GoSelfCityModel.m_kGoSelfCityModel.GetComponentInChildren<Animation>();
            animation.Play("run");

            AudioSource auidoSource = m_GoSelfCityModel.m_kGoSelfCityModel.AddComponent<AudioSource>();
            auidoSource.clip = ResourceMgr.LoadResource<AudioClip>("CupCountry/effect/Charmove");
            auidoSource.loop = true;
            auidoSource.minDistance = 300;
            auidoSource.maxDistance = 600;
            auidoSource.Play();
            Singleton<SYSCupCountrySystem>.Instance().cameraLookAtPosition(m_GoSelfCityModel.m_kGoSelfCityModel.transform.position);
            string npcID = "npc/icon/npc1";
            string npcName = ConstString.UI_CupCountry_Postman;
            string noticeContent = ConstString.UI_CupCountry_StartMove;
            SYSInfoSystem.Instance().AddGuideNotice(npcID, npcName, noticeContent, string.Empty);
            return;
        }
        // The rider waits at the first point until the camera's lead time ends.
        if (Time.time < m_GoSelfCityModel.m_kGoSelfCityGoTime)
        {
            return;
        }
        if (Time.time > m_GoSelfCityModel.m_kGoSelfCityArriveTime)
        {
            // A pending main-city request opens its panel once, on arrival.
            if (Singleton<SYSCupCountrySystem>.Instance().m_kZhuChengFlag)
            {
                Singleton<SYSCupCountrySystem>.Instance().m_kZhuChengFlag = false;
                MessageHelper.Broadcast(MessageName.MN_CC_OpenZhuChengPanel, Singleton<SYSCupCountrySystem>.Instance().m_kZhuChengCityID);
            }
            Destroy(m_GoSelfCityModel.m_kGoSelfCityModel);
            m_GoSelfCityModel.m_kGoSelfCityModel = null;
            m_GoSelfCityModel = null;
            m_kMyMarkIcon.SetActive(false);
            Singleton<SYSCupCountrySystem>.Instance().m_kCannotMoveOrFight = false;
            // Called with the fixed vector and true after the rider is removed.
            Singleton<SYSCupCountrySystem>.Instance().cameraLookAtPosition(new Vector3(-1000, 0, 0), true);
        }
        else
        {
            _updateGoSelfCityModels();
        }
    }
    #region 更新自己移动够进度
    /// <summary>
    /// Moves the rider along its route and keeps the camera on it; a false result from the position
    /// lookup leaves it in place for this frame.
    /// </summary>
    private void _updateGoSelfCityModels()
    {
        if (null != m_GoSelfCityModel)
        {
            if (null != m_GoSelfCityModel.m_kGoSelfCityModel)
            {
                float percent = (Time.time - m_GoSelfCityModel.m_kGoSelfCityGoTime) / m_GoSelfCityModel.m_kGoSelfCityArriveUseTime;
                Vector3 nowPosition = Vector3.zero;
                Vector3 lookAt = Vector3.zero;
                if (!getNowPositionByPercent(percent, m_GoSelfCityModel, out nowPosition, out lookAt))
                {
                    return;
                }
                m_GoSelfCityModel.m_kGoSelfCityModel.transform.position = nowPosition;
                m_GoSelfCityModel.m_kGoSelfCityModel.transform.LookAt(lookAt);
                Singleton<SYSCupCountrySystem>.Instance().cameraLookAtPosition(m_GoSelfCityModel.m_kGoSelfCityModel.transform.position, true);
            }
        }
    }
    #endregion

    #endregion
    #endregion

    #region 城市信息小窗口

    /// <summary>
    /// The city whose info window is open; OnCitySelect and OnDragCloseCityInfo keep at most one
    /// selected.
    /// </summary>
    private UICupCountryCityItem m_lastSelectCity;
    /// <summary>
    /// The city marked as holding the player, kept so RefreshMisc can unmark it.
    /// </summary>
    private UICupCountryCityItem m_lastInCity;
    /// <summary>
    /// The UI root found by InitRoot, used for all world-to-UI conversions.
    /// </summary>
    private UIRoot m_kRoot;
    /// <summary>
    /// Dragging the map closes the open city info window.
    /// </summary>
    void OnDragCloseCityInfo()
    {
        if (m_lastSelectCity != null)
        {
            m_lastSelectCity.SelectCity(false);
            m_lastSelectCity = null;
        }
    }

    #endregion

    #region 城战提示信封
    /// <summary>
    /// Handles a [city id, new faction, previous faction] change: recolors the flags, plays the
    /// capture effect for the player's faction, queues the text warning and clears the city's fire
    /// effect.
    /// </summary>
    private void OnWarningInfo(List<int> changedInfo)                        //势力变更提示
    {
        refreshFlagColor(changedInfo[0]);

        int myFaction = Singleton<SYSCupCountrySystem>.Instance().getMyselfFaction();
        if((myFaction == changedInfo[1]) && myFaction != changedInfo[2])
        {
            MessageHelper.Broadcast(MessageName.MN_CC_CityFactionChangedShowFX, changedInfo[0]);
        }
        // _warningInfo removes an entry only after waiting, so the pool stays non-empty while it
        // runs; a count of 1 here means no coroutine is draining it.
        changedInfoPool.Add(changedInfo);
        if (changedInfoPool.Count == 1)
        {
            StartCoroutine(_warningInfo());
        }

        int preCityCsv =changedInfo[0];

        // The city changed hands, so its burning effect and its deadline go now.
        if (m_kFXBeAttackedHideTime.ContainsKey(preCityCsv))
        {
            m_kFXBeAttackedHideTime.Remove(preCityCsv);
        }
        if (m_kFXBeAttackedInMap.ContainsKey(preCityCsv))
        {
            Destroy(m_kFXBeAttackedInMap[preCityCsv]);
            m_kFXBeAttackedInMap.Remove(preCityCsv);
        }
    }

    /// <summary>
    /// Waits 1.5 seconds before each entry, then shows a capture or loss message with voice.
    /// Changes not involving the player's faction are dropped silently. The panel hides 1.5 seconds
    /// after the queue empties.
    /// </summary>
    private IEnumerator _warningInfo()
    {
        while (changedInfoPool.Count > 0)
        {
            yield return new WaitForSeconds(1.5f);
            List<int> changedInfo = changedInfoPool[0];
            if (null == changedInfo)
            {
                changedInfoPool.RemoveAt(0);
                continue;
            }
            int myFaction = Singleton<SYSCupCountrySystem>.Instance().getMyselfFaction();
            string cityName = CSVCupCountryCitys.Instance().GetItem(changedInfo[0]).strName;
            if ((myFaction == changedInfo[1]) && (myFaction != changedInfo[2]))
            {
                m_kWarningPanel.SetActive(true);
                m_kWarningLabel.text = StringHelper.SafeStringFormat(ConstString.UI_CupCountry_FightWin, cityName);
                AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, "CupCountry/voice/warning/cc_warning_occupy", false, 1.0f);
                changedInfoPool.RemoveAt(0);
            }
            else if ((myFaction == changedInfo[2]) && (myFaction != changedInfo[1]))
            {
                m_kWarningPanel.SetActive(true);
                m_kWarningLabel.text = StringHelper.SafeStringFormat(ConstString.UI_CupCountry_FightFailure, cityName);
                AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, "CupCountry/voice/warning/cc_warning_occupied", false, 1.0f);
                changedInfoPool.RemoveAt(0);                
            }
            else
            {
                changedInfoPool.RemoveAt(0);
            }
        }
        yield return new WaitForSeconds(1.5f);
        hideWarningPanel();
    }
    #endregion

    /// <summary>
    /// Removes a disbanded team's arrow, model and panels. When the city was attacked and held
    /// (reason 2, faction unchanged), it shows fire for 180 seconds and, for the player's own city,
    /// a mini-map tip and a queued message.
    /// </summary>
    private void OnAttacked(CCDisbandTeam disbandTeam)
    {
        if (disbandTeam == null || disbandTeam.city == null)                //city模型没有发
        {
            return;
        }
        // Only a team still pending departure has a dictionary entry for its route arrow; the
        // model is removed either way.
        if (m_moveTeamDict.ContainsKey(disbandTeam.teamId))
        {
            if ((m_kMoveTeamInfo != null) && (disbandTeam.teamId == m_kMoveTeamInfo.teamId))
            {
                m_kFightPanel.gameObject.SetActive(false);
                m_kObjWaitingTime.SetActive(false);
                m_kMoveTeamInfo = null;
            }
            removeFightArrow(m_moveTeamDict[disbandTeam.teamId].fromCity, m_moveTeamDict[disbandTeam.teamId].tarCity, disbandTeam.teamId);
        }
        removeMoveTeamModel(disbandTeam.teamId);                    //点击攻城后的出兵模型根据此条服务器消息移除
        int cityID = disbandTeam.city.csvID;
        int cityFaction = disbandTeam.city.faction;
        int preCityFaction = disbandTeam.preCityFaction;
        int reason = disbandTeam.reason;
        int myFaction = Singleton<SYSCupCountrySystem>.Instance().getMyselfFaction();
        string cityName;
        if (!CSVCupCountryCitys.Instance().GetName(cityID, out cityName))
        {
            Debug.LogError("无法获取CityID为" + cityID + "的名称");
            return;
        }

        if (reason == 2)
        {
            if (cityFaction == preCityFaction)
            {
                // A city already burning only has its deadline pushed to 180 seconds from now.
                if (m_kFXBeAttackedInMap.ContainsKey(cityID))
                {
                    m_kFXBeAttackedHideTime[cityID] = Time.time + 180;
                }
                else
                {
                    // The fire carries a looping sound with 3D falloff between 300 and 600.
                    GameObject fx = ResourceMgr.LoadResources("Effect/Ghz/FX_CityFire_Big_01");
                    fx.transform.position = Singleton<SYSCupCountrySystem>.Instance().findCityBuildingByCityID(cityID);

                    // audio
                    AudioSource auidoSource = fx.AddComponent<AudioSource>();
                    auidoSource.clip = ResourceMgr.LoadResource<AudioClip>("CupCountry/effect/BeAttacked");
                    auidoSource.loop = true;
                    auidoSource.minDistance = 300;
                    auidoSource.maxDistance = 600;
                    auidoSource.Play();

                    m_kFXBeAttackedInMap[cityID] = fx;
                    m_kFXBeAttackedHideTime[cityID] = Time.time + 180;

                }
                // The mini-map tip and text message are only for cities the player's faction held
                // before and after the attack.
                if ((preCityFaction == myFaction) && (cityFaction == myFaction))
                {
                    if (m_kFXBeAttackedInMiniMap.ContainsKey(cityID))
                    {
                        // A repeated attack only extends the existing tip's 3-second deadline.
                        m_kFXBeAttackedMiniMapHideTime[cityID] = Time.time + 3;
                    }
                    else
                    {
                        // A city beyond the fourth tip gets no mini-map marker but still gets its
                        // text message.
                        if (m_kFXBeAttackedInMiniMap.Count < 4)                                         //小地图最多四个
                        {   
                            GameObject fx = ResourceMgr.LoadResources("Effect/Guozhan/Fx_UI_DynamicTips");
                            fx.transform.parent = m_kMiniMapPanel.transform;
                            if (!m_miniMapCityDict.ContainsKey(cityID))
                            {
                                Debug.LogError("无法找到city" + cityID + "的小地图位置");
                                return;
                            }
                            Vector3 smallMapPos = m_miniMapCityDict[cityID].transform.localPosition;
                            smallMapPos.z = -10;
                            fx.transform.localPosition = smallMapPos;
                            fx.transform.localScale = new Vector3(16, 16, 1);

                            m_kFXBeAttackedInMiniMap[cityID] = fx;
                            m_kFXBeAttackedMiniMapHideTime[cityID] = Time.time + 3;

                            AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, "CupCountry/effect/Prompt02", false, 1.0f);
                        }

                    }
                    // The first queued message starts the coroutine; later ones are appended to
                    // its queue.
                    beAttackedInfoPool.Add(StringHelper.SafeStringFormat(ConstString.UI_CupCountry_BeAttacked, cityName));
                    if (beAttackedInfoPool.Count == 1)
                    {
                        StartCoroutine(_warningBeAttacked());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows each queued message for 3 seconds, then hides the banner when none remain.
    /// </summary>
    private IEnumerator _warningBeAttacked()
    {
        while (beAttackedInfoPool.Count > 0)
        {
            m_kBeAttackedLabel.text = beAttackedInfoPool[0];
            if (!m_kBeAttacked.activeSelf)
            {
                m_kBeAttacked.SetActive(true);
            }
            beAttackedInfoPool.RemoveAt(0);
            yield return new WaitForSeconds(3);
        }
        m_kBeAttacked.SetActive(false);
    }

    private void _updateBeAttackedFX()
    {
        _updateFire();
        _updateMiniMapFire();
    }

    /// <summary>
    /// Destroys fire effects whose deadline has passed. Keys are collected first because the
    /// dictionary cannot change while enumerated.
    /// </summary>
    private void _updateFire()
    {
        List<int> removeList = new List<int>();
        foreach (KeyValuePair<int, float> item in m_kFXBeAttackedHideTime)
        {
            if (Time.time > item.Value)
            {
                removeList.Add(item.Key);
            }
        }
        int removeCount = removeList.Count;
        for (int i = 0; i < removeCount; i++)
        {
            int removeKey = removeList[i];
            m_kFXBeAttackedHideTime.Remove(removeKey);
            if (m_kFXBeAttackedInMap.ContainsKey(removeKey))
            {
                Destroy(m_kFXBeAttackedInMap[removeKey]);
                m_kFXBeAttackedInMap.Remove(removeKey);
            }
        }
    }

    /// <summary>
    /// Same expiry pass for mini-map tips.
    /// </summary>
    private void _updateMiniMapFire()
    {
        List<int> removeList = new List<int>();
        foreach (KeyValuePair<int, float> item in m_kFXBeAttackedMiniMapHideTime)
        {
            if (Time.time > item.Value)
            {
                removeList.Add(item.Key);
            }
        }
        int removeCount = removeList.Count;
        for (int i = 0; i < removeCount; i++)
        {
            int removeKey = removeList[i];
            m_kFXBeAttackedMiniMapHideTime.Remove(removeKey);
            Destroy(m_kFXBeAttackedInMiniMap[removeKey]);
            m_kFXBeAttackedInMiniMap.Remove(removeKey);
        }
    }

    private void hideWarningPanel()
    {
        m_kWarningPanel.SetActive(false);
    }

    #region base mode
    /// <summary>
    /// Zoom below 0.9 hides the labels for 10 seconds and the side panels, and sets m_hideAllFlag.
    /// At 0.9 or more the panels return, or the zoom is stored when they are already shown.
    /// </summary>
    public void SetUIScaleWhenElevateCamera(float zoom)
    {
        if (zoom < 0.9)
        {
            OnHideAllCityPanle(10f);
            m_kMyInfoPanel.SetActive(false);
            m_kMiniMapPanel.SetActive(false);
            m_kResourcesPanel.SetActive(false);
            m_kPanelBuffMrg.gameObject.SetActive(false);
            m_hideAllFlag = true;
        }
        else 
        {
            // The panels' hidden state marks the first call after zooming back in; the 0-second
            // hide makes labels return on the next Update.
            if (!m_kResourcesPanel.activeSelf)
            {

                OnHideAllCityPanle(0f);
                m_kMyInfoPanel.SetActive(true);
                m_kMiniMapPanel.SetActive(true);
                m_kResourcesPanel.SetActive(true);
                m_kPanelBuffMrg.gameObject.SetActive(true);
                m_hideAllFlag = false;
            }
            else
            {
                m_CPZoomInOutScale = zoom;
            }
        }
    }
    #endregion

    #region union mode
    /// <summary>
    /// Hides every city and robber label, rider name and the mark icon until Time.time + hideTime;
    /// Update restores them. Clearing initFlag also stops placement and clicks meanwhile.
    /// </summary>
    void OnHideAllCityPanle(float hideTime)
    {
        m_showTime = Time.time + hideTime;
        if (null == m_CityCloneDic) { return; }
        foreach (GameObject city in m_CityCloneDic.Values)
        {
            city.SetActive(false);
        }
        foreach (UICupCountryRobberItem robber in m_RobberUIDic.Values)
        {
            robber.gameObject.SetActive(false);
        }
        foreach (GameObject otherGoSelfCityName in m_otherGoModelNameDict.Values)
        {
            otherGoSelfCityName.SetActive(false);
        }
        if(null != m_kMyMarkIcon)
        {
            m_kMyMarkIcon.SetActive(false);
        }
        m_hideFlag = true;
        initFlag = false;
    }
    #endregion

    /// <summary>
    /// Marks the city where the player currently is, if it has a label.
    /// </summary>
    void RefreshMisc()
    {

        CCPlayer myInfo = Singleton<SYSCupCountrySystem>.Instance().getMyselfInfo();
        if (null != myInfo)
        {
            if (m_CityCloneDic.ContainsKey(myInfo.city))
            {
                SetSelfInCity(m_CityCloneDic[myInfo.city]);
            }
        }
    }

    void OnCitySelect(GameObject go)
    {
        if (null != m_lastSelectCity)
        {
            m_lastSelectCity.SelectCity(false);
        }
        UICupCountryCityItem city = go.GetComponent<UICupCountryCityItem>();
        city.SelectCity(true);
        m_lastSelectCity = city;
    }

    /// <summary>
    /// Unmarks the previous city before marking the new one, so only one city shows the player.
    /// </summary>
    void SetSelfInCity(GameObject go)
    {
        if (null != m_lastInCity)
        {
            m_lastInCity.SetSelfInCity(false);
        }
        m_lastInCity = go.GetComponent<UICupCountryCityItem>();
        m_lastInCity.SetSelfInCity(true);
    }

    /// <summary>
    /// Walks up the parents until a UIRoot is found and stops at the first one.
    /// </summary>
    void InitRoot()
    {
        GameObject go = gameObject;
        while (null != go)
        {
            m_kRoot = go.GetComponent<UIRoot>();
            if (null != m_kRoot)
            {
                break;
            }
            go = go.transform.parent.gameObject;
        }
    }

    /// <summary>
    /// Places the player's mark icon over the player's army, moving rider or city, and shows it
    /// only when it is inside the visible box. Broadcasts MN_CC_SHOWMYICONFX when it leaves or
    /// enters the view.
    /// </summary>
    void myMarkIconControl(bool show = true)
    {
        if (!initFlag) { return; }

        // A faction with no cities gets no mark.
        int myCitys = Singleton<SYSCupCountrySystem>.Instance().findMyFactionCitys().Count;
        if (myCitys == 0)
        {
            m_kMyMarkIcon.SetActive(false);
            return;
        }
        Vector3 myMarkIconPos;
        // Slot 0 holds whichever model was last added for the player: own march, robber march or
        // harassing squad.
        if (m_teamModels[0] == null)//不存在军队，内外城
        {
            if (m_GoSelfCityModel != null && m_GoSelfCityModel.m_kGoSelfCityModel != null)      //大区
            {
                myMarkIconPos = m_kRoot.TransformToUIPos(Camera.main, m_GoSelfCityModel.m_kGoSelfCityModel.transform.position);
                myMarkIconPos.x -= 40;
                myMarkIconPos.y += 60;//修改标识位置
            }else//内城
            {
                int myselfCity = Singleton<SYSCupCountrySystem>.Instance().getMyselfCityID();
                // With no current city the icon keeps its old position and state.
                if (myselfCity == 0)
                {
                    return;
                }
                Vector3 cityIconPos = Singleton<SYSCupCountrySystem>.Instance().findCityBuildingByCityID(myselfCity);
                myMarkIconPos = m_kRoot.TransformToUIPos(Camera.main, cityIconPos);
                myMarkIconPos.x -= 40;
                myMarkIconPos.y += 65;//修改标识位置
            }
        }
        else                                                                                    //军队模式
        {
            myMarkIconPos = m_kRoot.TransformToUIPos(Camera.main, m_teamModels[0].m_kTeamModels[0].transform.position);
            myMarkIconPos.x -= 40;
            myMarkIconPos.y += 60;                                                              //修改军队标识位置
        }
        myMarkIconPos.z = 20;
        m_kMyMarkIcon.transform.localPosition = myMarkIconPos;

        // Visible box in UI units: x between −870 and 560, y between −470 and 310.
        bool bInsight = (myMarkIconPos.x < 560) && (myMarkIconPos.x > -870) && (myMarkIconPos.y < 310) && (myMarkIconPos.y > -470);
        if (!show)
        {
            bInsight = false;
        }
        // True is broadcast when a shown icon leaves the view, false when a hidden icon comes back
        // into view.
        if ((m_kMyMarkIcon.activeSelf) && (!bInsight))
        {
            MessageHelper.Broadcast(MessageName.MN_CC_SHOWMYICONFX, true);
        }else if((!m_kMyMarkIcon.activeSelf))
        {
            if (bInsight)
            {
                MessageHelper.Broadcast(MessageName.MN_CC_SHOWMYICONFX, false);
            }
        }
        m_kMyMarkIcon.SetActive(bInsight);
    }

    /// <summary>
    /// Smaller visible box used for city labels, robber labels and rider names: x between −520 and
    /// 360, y between −320 and 200.
    /// </summary>
    bool isInSight(Vector3 position)
    {
        return position.x < 360 && position.x > -520 && position.y < 200 && position.y > -320;
    }

    /// <summary>
    /// Each frame places every city and robber label over its 3D object, scales it by zoom and
    /// fades it in or out by visibility. Does nothing before initFlag is set.
    /// </summary>
    public void SetCityPos(bool show = true)
    {
        if (!initFlag) { return; }
        if (null == m_CityCloneDic || null == m_RobberUIDic || null == Singleton<SYSCupCountrySystem>.Instance().getCityBuildingList())
        {
            return;
        }
        List<int> cityClone = new List<int>(m_CityCloneDic.Keys);
        for (int i = 0; i < cityClone.Count; i++)
        {
            // This walks the city clone key list and looks each id up in the building list just
            // below.
            int cityID = cityClone[i];
            Vector3 cityPos = Singleton<SYSCupCountrySystem>.Instance().getCityBuildingList()[cityID];           //city模型
            Vector3 cityUIPos = m_kRoot.TransformToUIPos(Camera.main, cityPos);  // 转换城市到UI的坐标

            Vector3 robberPos = m_RobberCloneDic[cityID].transform.position;
            Vector3 robberUIPos = m_kRoot.TransformToUIPos(Camera.main, robberPos);
            // The city label moves 1 unit forward and the robber label goes 100 units behind it.
            cityUIPos.z -= 1;
            robberUIPos.z = cityUIPos.z + 100;
            m_CityCloneDic[cityID].transform.localPosition = cityUIPos; // 设置城市的坐标
            m_RobberUIDic[cityID].transform.localPosition = robberUIPos; // 设置山贼的坐标

            bool bInsight = isInSight(cityUIPos);
            bool robberBInsight = isInSight(robberUIPos);
            // A robber label shows only when its 3D robber is active.
            if (!m_RobberCloneDic[cityID].activeSelf)
            {
                robberBInsight = false;
            }
            if (!show)
            {
                bInsight = false;
                robberBInsight = false;
            }
            // 根据UI比例设置城市比例
            float scale = m_CPZoomInOutScale * 5 - 4.0f;                                        //城市名字适应最大比例为5，最小比例4
            // Scale is zoom × 5 − 4: zoom 1 gives 1 and zoom 0.95 gives 0.75; the robber label
            // gets the same scale.
            m_CityCloneDic[cityID].transform.localScale = new Vector3(scale, scale, 1);
            // 强盗
            m_RobberUIDic[cityID].transform.localScale = new Vector3(scale, scale, 1);
            // The fade to 0 over 0.3 seconds restarts each frame, and the label turns off on the
            // first frame its alpha is below 0.3.
            if (!bInsight)
            {
                TweenAlpha ta_1 = TweenAlpha.Begin(m_CityCloneDic[cityID], 0.3f, 0);
                if (ta_1.alpha < 0.3f)
                {
                    m_CityCloneDic[cityID].SetActive(false);
                }
            }
            else if (bInsight)
            {
                m_CityCloneDic[cityID].SetActive(true);
                TweenAlpha ta_1 = m_CityCloneDic[cityID].GetComponent<TweenAlpha>();
                TweenAlpha.Begin(m_CityCloneDic[cityID], 0.2f, 1);
            }

            if (!robberBInsight)
            {
                TweenAlpha ta_1 = TweenAlpha.Begin(m_RobberUIDic[cityID].gameObject, 0.3f, 0);
                if (ta_1.alpha < 0.3f)
                {
                    m_RobberUIDic[cityID].gameObject.SetActive(false);
                }
            }
            else if (robberBInsight)
            {
                m_RobberUIDic[cityID].gameObject.SetActive(true);
                TweenAlpha ta_1 = m_RobberUIDic[cityID].gameObject.GetComponent<TweenAlpha>();
                TweenAlpha.Begin(m_RobberUIDic[cityID].gameObject, 0.2f, 1);

            }
        }
    }

    /// <summary>
    /// Refreshes one city's label, robber state and the buff icons after a server update.
    /// </summary>
    void RefreshCityItem(CCCity _changedCity)
    {
        RefreshMisc();
        int city_key = _changedCity.csvID;
        if (null == m_CityCloneDic) { return; }
        if (m_CityCloneDic.ContainsKey(city_key))
        {
            UICupCountryCityItem item = m_CityCloneDic[city_key].GetComponent<UICupCountryCityItem>();
            if (null != item)
            {
                item.RefreshUI(_changedCity);
            }
        }

        if (m_RobberCloneDic.ContainsKey(city_key))
        {
            // No robbers hides both the label and the 3D robber.
            if (_changedCity.shanzei == 0)
            {
                m_RobberUIDic[city_key].gameObject.SetActive(false);
                m_RobberCloneDic[city_key].SetActive(false); 

            }
            else
            {
                // An inactive 3D robber means robbers just appeared; only the player's faction
                // gets the notice and a random voice line from 1 to 4.
                if (!m_RobberCloneDic[city_key].activeSelf)
                {
                    if (_changedCity.faction == Singleton<SYSCupCountrySystem>.Instance().getMyselfFaction())
                    {
                        string cityName;
                        if (!CSVCupCountryCitys.Instance().GetName(_changedCity.csvID, out cityName))
                        {
                            cityName = string.Empty;
                            Debug.LogError("cityID:" + _changedCity.csvID + "无城市名");
                        }
                        string npcID = "npc/icon/npc1";
                        string npcName = ConstString.UI_CupCountry_Postman;
                        string noticeContent = StringHelper.SafeStringFormat(ConstString.UI_CupCountry_NewRobber, cityName);
                        SYSInfoSystem.Instance().AddGuideNotice(npcID, npcName, noticeContent, string.Empty);
                        System.Random rd = new System.Random();
                        int index = rd.Next(1, 5);
                        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, "CupCountry/voice/robber/cc_newRobber" + index, false, 1.0f);
                    }
                    m_RobberUIDic[city_key].gameObject.SetActive(true);
                    m_RobberCloneDic[city_key].SetActive(true);
                }
                m_RobberUIDic[city_key].SetData(_changedCity.shanzei);
            }
            // For faction 102 only the label is hidden; the 3D robber keeps its state.
            if (_changedCity.faction == 102)
            {
                m_RobberUIDic[city_key].gameObject.SetActive(false);
            }
        }
        // Buffs can change with a city's owner, so their icons are rechecked after each city
        // update.
        refreshQiXieBuff();
    }

    /// <summary>
    /// Reached through SendMessageUpwards after the close is confirmed; tells the server, then
    /// loads the previous city scene.
    /// </summary>
    void OnTitleReturn()
    {
        Singleton<SYSCupCountrySystem>.Instance().ReqCloseUI();
        Game.Instance().LoadLastCityScene();
    }

    #region 指示线
    /// <summary>
    /// Loads the dotted guide line object once at start; without it _UpdateGuideLine only stores
    /// the path.
    /// </summary>
    void _LoadGuideLineResource()
    {
        GameObject guideLines = ResourceMgr.LoadResource<GameObject>("Model/Ghz/guide_line", true);
        if (guideLines != null)
        {
            guideLines.transform.position = Vector3.zero;
            m_kGuideLines = guideLines.GetComponent<GuideLines>();
        }
    }
    /// <summary>
    /// Draws the route between two cities as evenly spaced dots, replacing any earlier dots.
    /// </summary>
    void _UpdateGuideLine(int[] key)
    {
        CCMoveTeamPath kMoveTeamPath = Singleton<SYSCupCountrySystem>.Instance().getMoveTeamPathByKey(key);
        if (kMoveTeamPath == null || kMoveTeamPath.pathList == null)
        {
            Debug.LogError("不存在 城市" + key[0] + " -> 城市" + key[1] + "的路径信息。");
            return;
        }
        m_vLineStrip = kMoveTeamPath.pathList;
        if (m_kGuideLines == null)
        {
            return;
        }
        // Release ALL Line
        m_kGuideLines.ReleaseAll();
        for (int index = 0; index < m_vLineStrip.Count - 1; ++index)
        {
            Vector3 vStart = m_vLineStrip[index];
            Vector3 vEnd = m_vLineStrip[index + 1];
            Vector3 vDirection = vEnd - vStart;
            float fDistance = (vEnd - vStart).magnitude;
            // Dots per segment scale with its length: with DOT_COUNT over DOT_RADIUS equal to 2, a
            // 10-unit segment gets 20 dots 0.5 apart.
            int nDotCount = (int)(fDistance * m_kGuideLines.DOT_COUNT / m_kGuideLines.DOT_RADIUS);
            vDirection /= nDotCount;
            for (int id = 0; id < nDotCount; ++id)
            {
                int nDotID = m_kGuideLines.AllocDot();
                m_kGuideLines.UpdateDotPosition(nDotID, vStart + (float)(id) * vDirection, true);
            }
        }
    }
    #endregion

    #region 行军到达时间显示
    /// <summary>
    /// Shows a countdown until the player's team departs and hides it once it has left or there is
    /// no team.
    /// </summary>
    public void _updateWaitingTime()
    {
        if (Singleton<SYSCupCountrySystem>.Instance().findSelfTeam() != null)                           //正在出动
        {
            m_kObjWaitingTime.SetActive(true);
            uint serverTime = (uint)Singleton<SYSCupCountrySystem>.Instance().GetCCServerTime();
            // Casting to long makes the subtraction signed, so a past departure gives a negative
            // value instead of wrapping.
            long needTime = Singleton<SYSCupCountrySystem>.Instance().findSelfTeam().goTime - (long)Singleton<SYSCupCountrySystem>.Instance().GetCCServerTime();
            if (needTime > 0)
            {
                DateTime endTime = UT_TimeSystem.CTimeToDate(Singleton<SYSCupCountrySystem>.Instance().findSelfTeam().goTime);
                string timeString = Singleton<UT_TimeSystem>.Instance().DateDiff(Singleton<UT_TimeSystem>.Instance().GetServerDateTime(), endTime);
                m_kLabTime.text = timeString;
            }
            else
            {
                m_kObjWaitingTime.SetActive(false);
                m_kLabTime.text = string.Empty;
            }
        }
        else
        {
            m_kObjWaitingTime.SetActive(false);
            m_kLabTime.text = string.Empty;
        }
    }

    /// <summary>
    /// Reopens the member panel for the player's team from the countdown widget.
    /// </summary>
    private void OnShowTeamPanel(GameObject kGo)
    {
        CCMoveTeam selfTeam = Singleton<SYSCupCountrySystem>.Instance().findSelfTeam();
        if (selfTeam == null)
        {
            return;
        }
        m_kMemberPanel.SetData(selfTeam, true);
    }
    #endregion

    #region 挑战面板屏蔽大区操作
    public void ShowTeamList(int nCityId)
    {
        m_kFightPanel.SetData(nCityId);
    }
    #endregion

    #region 死亡
    public bool GetDeadFlag()
    {
        return m_bDeadFlag;
    }
    #endregion

    #region 查看战旗
    public void OnShowCityFlagDetail(int nCityID)
    {
        m_kPanelCityFlags.SetData(nCityID);
    }
    #endregion

    #region 查看城主设置时间面板
    public void OnShowSetFlagTime(int nCityID)
    {
        m_kPanelSetTime.SetData(nCityID);
    }

    #endregion

    #region 转军
    /// <summary>
    /// With automatic reinforcement running, asks whether to cancel it; otherwise opens the
    /// reinforcement panel, which needs troops above 0.
    /// </summary>
    public void OnZhujun(GameObject kGo)
    {
        if(Singleton<SYSCupCountrySystem>.Instance().GetAutoBingliCount() > 0)
        {
            GameObject confirm = Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_GuildFlag_Text07);
            // Moves the dialog 1 unit forward in z.
            confirm.gameObject.transform.localPosition += new Vector3(0, 0, -1);

            confirm.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnReqAutoZhuJunCancel;
            confirm.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += CloseAskUI;
        }
        else
        {
            CCPlayer myInfo = Singleton<SYSCupCountrySystem>.Instance().getMyselfInfo();
            if (null == myInfo || myInfo.bingli == 0)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_GuildFlag_Text33);
                return;
            }
            m_kPanelZhujun.SetData();
        }
    }

    private void OnReqAutoZhuJunCancel()
    {
        Singleton<SYSCupCountrySystem>.Instance().OnReqAutoZhuJunCancel();
    }

    private void CloseAskUI()
    {
        Singleton<SYSCupCountrySystem>.Instance().OnCloseAskUI();
    }

    /// <summary>
    /// Runs every frame and on the change message: shows the count as a badge for 1 to 9, a plain
    /// badge from 10 up, and clears it at 0.
    /// </summary>
    private void _updateAutoZhuJun()
    {
        int count = Singleton<SYSCupCountrySystem>.Instance().GetAutoBingliCount();
        if (count > 0)
        {
            if (count < 10)
            {
                UIPromptManager.BindPrompt(m_kBtnZhujun, count);
            }
            else
            {
                UIPromptManager.BindPrompt(m_kBtnZhujun, true);
            }
            // The badge sprite named UI_Prompt in Jiaobiao_Atlas has its sprite set to "2".
            UISprite[] kSprites = m_kBtnZhujun.GetComponentsInChildren<UISprite>();
            for (int nSprite = 0; nSprite < kSprites.Length; ++nSprite)
            {
                if (kSprites[nSprite].gameObject.name == "UI_Prompt" && kSprites[nSprite].atlas.name == "Jiaobiao_Atlas")
                {
                    kSprites[nSprite].spriteName = "2";
                    break;
                }
            }
        }
        else
        {
            UIPromptManager.BindPrompt(m_kBtnZhujun, false);
        }
    }
    #endregion

    #region 游戏时间显示
    /// <summary>
    /// Shows server time as month/day hh:mm:ss, with only the time parts padded.
    /// </summary>
    private void UpdateSystemTime()
    {
        DateTime dTime = UT_TimeSystem.CTimeToDate(Singleton<UT_TimeSystem>.Instance().GetServerTime());
        string strTime = dTime.Month + "/" + dTime.Day + " " + FormatTime(dTime.Hour) + ":" + FormatTime(dTime.Minute) + ":" + FormatTime(dTime.Second);
            
        m_kLabSystemTime.text = strTime;
    }

    /// <summary>
    /// Pads single digits: 3 becomes "03", 12 stays "12".
    /// </summary>
    private string FormatTime(int nNum)
    {
        string strNum = string.Empty;
        if (nNum < 10)
        {
            strNum = "0" + nNum;
        }
        else
        {
            strNum = nNum.ToString();
        }
        return strNum;
    }

    #endregion
    #region 骚扰部队
    /// <summary>
    /// Turns every pending harassing squad into a model without a time check; the player's own
    /// squads take slot 0 with a voice line.
    /// </summary>
    private void UpdateAddHarassingTeam()
    {
        uint serverTime = (uint)Singleton<SYSCupCountrySystem>.Instance().GetCCServerTime();
        List<int> removeKeyList = new List<int>();
        foreach (var keyValue in m_kDictMyHarassing)
        {
            if (keyValue.Value.creatorID == PlayerData.Instance().GetPlayerID())
            {
                System.Random random = new System.Random();
                int index = random.Next(1, 4);
                AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, "CupCountry/voice/fight/cc_fight0" + index, false, 1.0f);
                addHarassingTeamModel(keyValue.Value, true);
                removeKeyList.Add(keyValue.Key);
                continue;
            }
            addHarassingTeamModel(keyValue.Value, false);
            removeKeyList.Add(keyValue.Key);
        }
        for (int i = 0; i < removeKeyList.Count; i++)
        {
            m_kDictMyHarassing.Remove(removeKeyList[i]);
        }
    }

    /// <summary>
    /// Forgets a pending squad and destroys the first pool slot created by that creator.
    /// </summary>
    public void removeHarassingTeamModel(int creatorID)
    {
        if (m_kDictMyHarassing != null)
        {
            if (m_kDictMyHarassing.ContainsKey(creatorID))
            {
                m_kDictMyHarassing.Remove(creatorID);
            }
        }
        for (int i = 0; i < m_teamModelsCount; i++)
        {
            if (m_teamModels[i] != null)
            {
                if (m_teamModels[i].m_nCreatorId == creatorID)
                {
                    for (int b = 0; b < m_MoveTeamSoldiersCount; b++)
                    {

                        if (b < m_teamModels.Length && b < m_teamModels[i].m_kTeamModels.Length)
                        {
                            Destroy(m_teamModels[i].m_kTeamModels[b]);
                        }
                    }
                    m_teamModels[i] = null;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Keyed by creator, so a new squad replaces a pending one from the same creator.
    /// </summary>
    private void AddHarassingTeam(CCRaoxiInfo team)
    {
        if (m_kDictMyHarassing != null)
        {
            m_kDictMyHarassing[team.creatorID] = team;
        }
    }

    /// <summary>
    /// Loads squads already known to the system; they become models on the next gated Update.
    /// </summary>
    private void InitHarassingTeam()
    {
        List<CCRaoxiInfo> kAllHarassing = Singleton<SYSCupCountrySystem>.Instance().GetAllHarassingList();
        for (int i = 0; i < kAllHarassing.Count; i++)
        {
            m_kDictMyHarassing[kAllHarassing[i].creatorID] = kAllHarassing[i];
        }
    }


    /// <summary>
    /// Builds a three-rider squad in a pool slot with the same slot, path and timing rules as
    /// addMoveTeamModel, and posts a notice for the player's own squad.
    /// </summary>
    public void addHarassingTeamModel(CCRaoxiInfo _team, bool isMyTeam = false)
    {
        if (_team == null)
        {
            return;
        }
        for (int i = 0; i < m_teamModelsCount; i++)
        {
            if (isMyTeam)
            {
                i = 0;
            }
            else if (i == 0)
            {
                continue;
            }
            if ((isMyTeam) || (m_teamModels[i] == null))
            {
                destroyTeamSoldiers(m_teamModels[i]);
                m_teamModels[i] = new CCTeamModel();
                // Team id 0 tells _updateTeamModels to remove this model by creator id on arrival.
                m_teamModels[i].m_kTeamID = 0;
                // Since the faction is the player's own, the texture check below selects the
                // own-faction texture.
                m_teamModels[i].m_kTeamFaction = Singleton<SYSCupCountrySystem>.Instance().getMyselfFaction();                              // 骚扰部队是自己的阵营
                m_teamModels[i].fromCityID = _team.fromCity;
                m_teamModels[i].tarCityID = _team.tarCity;
                m_teamModels[i].m_nBuffId = 0;
                m_teamModels[i].m_nCreatorId = _team.creatorID;
                List<Vector3>[] vectors = null;
                vectors = Singleton<SYSCupCountrySystem>.Instance().getPathList(_team.fromCity, _team.tarCity, m_moveTeamSoldiersOffset);

                if (vectors == null || vectors.Length == 0)         //城市到城市
                {
                    Debug.LogError("路线生成失败，清空缓存池");
                    m_teamModels[i] = null;
                    return;
                }
                m_teamModels[i].m_kPathPointList = vectors;
                // Same start mapping as marches: Time.time minus the seconds already passed on the
                // server.
                m_teamModels[i].m_kGoTime = Time.time - ((uint)Singleton<SYSCupCountrySystem>.Instance().GetCCServerTime() - _team.goTime);
                m_teamModels[i].m_kNeedTime = _team.reachTime - _team.goTime;

                int pathCount = m_teamModels[i].m_kPathPointList[0].Count - 1;
                m_teamModels[i].m_kPathDistances = new float[pathCount];
                m_teamModels[i].m_kPathDistance = 0;
                for (int a = 0; a < pathCount; a++)
                {
                    float dis = Vector3.Distance(m_teamModels[i].m_kPathPointList[0][a], m_teamModels[i].m_kPathPointList[0][a + 1]);
                    m_teamModels[i].m_kPathDistance += dis;
                    m_teamModels[i].m_kPathDistances[a] = dis;
                }

                // Only three riders, so _updateTeamModels moves just these three of the five
                // offset paths.
                m_teamModels[i].m_kTeamModels = new GameObject[m_HarassingSoldiersCount];
                Texture2D texture;
                if (m_teamModels[i].m_kTeamFaction == Singleton<SYSCupCountrySystem>.Instance().getMyselfFaction())
                {
                    texture = Resources.Load("soldiers_b_004") as Texture2D;
                }
                else
                {
                    texture = Resources.Load("soldiers_r_004") as Texture2D;
                }
                for (int a = 0; a < m_HarassingSoldiersCount; a++)
                {
                    m_teamModels[i].m_kTeamModels[a] = ResourceMgr.LoadResources("qibing_1_prefab");
                    m_teamModels[i].m_kTeamModels[a].transform.localScale = new Vector3(4.0f, 4.0f, 4.0f);
                    if (m_teamModels[i].m_kTeamModels[a] == null)
                    {
                        Debug.LogError("模型加载失败，清空缓存池");
                        m_teamModels[i] = null;
                        return;
                    }
                    // Rider a starts at the first point of offset path a.
                    m_teamModels[i].m_kTeamModels[a].transform.position = m_teamModels[i].m_kPathPointList[a][0];
                    m_teamModels[i].m_kTeamModels[a].name = "HarassingTeamPrefab_" + i + "_" + a;

                    SkinnedMeshRenderer[] rendereres = m_teamModels[i].m_kTeamModels[a].GetComponentsInChildren<SkinnedMeshRenderer>();
                    foreach (SkinnedMeshRenderer render in rendereres)
                    {
                        if (texture != null)
                        {
                            render.material.shader = Shader.Find("HR/Texture Fade Black");
                            render.material.mainTexture = texture;
                        }
                    }

                    Animation animation = m_teamModels[i].m_kTeamModels[a].GetComponentInChildren<Animation>();
                    animation.Play("run");
                }


                if(isMyTeam)
                {
                    string noticeContent = ConstString.UI_CupCountry_Harassing03;
                    string npcID = "npc/icon/npc1006";
                    string npcName = ConstString.UI_CupCountry_Object04;
                    string readClip = "CupCountry/voice/notice/Dead_Red_0" + UnityEngine.Random.Range(1, 3);
                    SYSInfoSystem.Instance().AddGuideNotice(npcID, npcName, noticeContent, string.Empty);
                }

                break;
            }
        }
    }
    #endregion

    #region 骚扰事件
    /// <summary>
    /// Opens the event panel when the system already holds harassing events.
    /// </summary>
    private void InitHarassingEvent()
    {
        List<int> kList = Singleton<SYSCupCountrySystem>.Instance().GetHarassingEvent();
        if(kList != null && kList.Count > 0)
        {
            OnShowHarassingEvent(kList);
        }

    }

    /// <summary>
    /// Opens the full-screen event UI and hands it the event list.
    /// </summary>
    private void OnShowHarassingEvent(List<int> kList)
    {
        GameObject kGo = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_CupCountry_Event);
        UICupCountryEvent kEvent = kGo.GetComponent<UICupCountryEvent>();
        kEvent.SetData(kList);
    }
    #endregion

    #region 主UI显隐藏
    /// <summary>
    /// Shows or hides the main UI root.
    /// </summary>
    private void OnHideMainUI(bool flag)
    {
        m_kObjMain.SetActive(flag);
    }
    #endregion
}
