/*
 * Runs a guild-war battle scene in Unity. On start it loads camera clips, cloud effects, a
 * guide-line pool and the battle UI, then plays a side-specific opening camera animation, and only
 * after that sets m_bInit so the per-frame work can begin. Each frame it polls the
 * SYSGuildAndGlobleInterface singleton for warrior, building and view state: pooled warrior models
 * move between active, detaching and free lists, cities are recoloured, fire, arrow and focus
 * effects update, and the guide line is redrawn. View switches requested through that singleton's
 * m_eCurrentView run as coroutines that animate Camera.main, and OnDrag and OnClick handle panning
 * and city picking in the normal view.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using sanguoprotocol;

public class GuildBattleLevel : MonoBehaviour 
{
    /// <summary>
    /// 战车应用的MatPair
    /// </summary>
    [System.Serializable]
    public class MatPair
    {
        /// <summary>
        /// 应替换的资源
        /// </summary>
        public Material m_originalMat;

        /// <summary>
        /// 红方替换值
        /// </summary>
        public Material m_redMat;

        /// <summary>
        /// 蓝方替换值
        /// </summary>
        public Material m_blueMat;
    }

    /// <summary>
    /// A red/blue material pair. _ChangeMaterial matches a renderer's material to either member by
    /// name and swaps in the member for the requested side.
    /// </summary>
    [System.Serializable]
    public class GuildChangableMat
    {
        public Material m_redMat;
        public Material m_blueMat;
    }

     #region Public Info
    const float NORMAL_VIEW_FOV = 57.7f;

    const float GLOBAL_VIEW_FOV = 53.3f;

    const float DETAIL_VIEW_FOV = 60.0f;

    const int GUILD_COUNT = 12;


    /// <summary>
    /// Sizes every per-city array below. City ids elsewhere run from 1 to this count, and array
    /// indices are the id minus one.
    /// </summary>
    public static int m_siCityCount = GUILD_COUNT;     //12支军团
    public enum eGuildMatType
    {
        Guild_Mat_Red = 0,
        Guild_Mat_Blue,
    }
    /// <summary>
    /// The view this component has finished switching to. _UpdateViewState compares it with the
    /// singleton's requested view to decide whether a transition coroutine must start.
    /// </summary>
    public EViewType m_eCurrentView;

    /// <summary>
    /// Set only at the end of _InitCoroutine. Until then, Update does nothing after the city
    /// recolouring step.
    /// </summary>
    public bool m_bInit;

    #endregion

    #region  Private Info
    // EnemyMet Fx
    GameObject m_kOBJMeetEnemyFX;

    // Show Camera In Normal Mode
    Vector3 m_vPrevPos;
    Quaternion m_vPrevRot;
    float m_fPrevFov;
    /// <summary>
    /// Shared timer for the camera transition loops. Each phase resets it to 0 and adds
    /// Time.deltaTime every frame until it reaches that phase's duration.
    /// </summary>
    float m_fTime;

    [SerializeField]
    public Transform m_tNormalView;
    
    [SerializeField]
    public Transform m_tSeparator;

    [SerializeField]
    public Transform m_tBlueViewBegin;

    [SerializeField]
    public Transform m_tBlueViewEnd;

    [SerializeField]
    public Transform m_tRedViewBegin;

    [SerializeField]
    public Transform m_tRedViewEnd;

    /// <summary>
    /// Chosen in _ChangeToGlobalView from the camera's z against the separator. It picks which of
    /// the two global-view clips _ChooseAnimation returns.
    /// </summary>
    bool m_bInBlueSide;

    /// <summary>
    /// Stays null unless _AddMotionBlur succeeds. The transition coroutines switch it on only while
    /// the camera is sliding, and OnDestroy removes it.
    /// </summary>
    MotionBlur m_motionBlur;

    Transform m_tFxRoot;

    GameObject m_kStartFx;

    GameObject m_kGlobalViewFx;

    GameObject m_kSoldierDustFx;

    /// <summary>
    /// Dot pool for the path preview. _UpdateGuideLine releases and refills it every frame from
    /// m_vLineStrip.
    /// </summary>
    GuideLines m_kGuideLines;

    /// <summary>
    /// Marker shown at the player's own city. It is positioned at that city's arrow object, and
    /// _ShowStayArrorws toggles it.
    /// </summary>
    public GameObject m_kStayFX;
    #endregion

    #region Controll Panel
    public Transform m_kPathPoints;

    /// <summary>
    /// Static handle to the live instance, set in Awake and cleared in OnDestroy.
    /// </summary>
    public static GuildBattleLevel m_kLevelGo;
    UIGuildWar cpUI;
    UIGuildWarPlayerNameManage cpPlayerName;
    /// <summary>
    /// Accumulates frame time so that _ShowStayArrorws does its work at most once every 0.5 s.
    /// </summary>
    float _fShowStayArrorwsTime = 0f;
    /// <summary>
    /// Guards against starting _ChangeToGlobalView again while one is still running. The coroutine
    /// clears it at its end.
    /// </summary>
    bool bStartGlobal = false;
    /// <summary>
    /// Shared by the normal and detail transitions, so only one of the two can run at a time. Each
    /// coroutine clears it when it finishes.
    /// </summary>
    bool bStartNormal = false;

    // 变色材质 (Guild:red/blue)
    public GuildChangableMat[] m_tChangableMat;

    bool _startMovingCamera = true;
    bool isMoving = false;
    Vector3 _startPosInScreen = Vector3.zero;
    Vector3 currentPosInScreen = Vector3.zero;
    float scrollVelocity = 0f;
    float timeTouchPhaseEnded = 0f;
    float timeTouchPhaseBegin = 0f;
    Vector2 lastDeltaPos;

    GameObject m_kFxMyFlag;
    #endregion

    #region Critical Manage Data

    /// <summary>
    /// Pool of warrior models that are hidden and ready for reuse. _RefreshGuildBattleWarrior takes
    /// from index 0 before it loads a new prefab.
    /// </summary>
    public List<GuildBattleWarrior> m_kFreeModels = new List<GuildBattleWarrior>();

    /// <summary>
    /// Models removed from m_kWarriorList that are still finishing. Update moves them to
    /// m_kFreeModels once their state leaves EWS_Out, or once they are dead and 2 s past
    /// m_fDetaching.
    /// </summary>
    public List<GuildBattleWarrior> m_kDetachingModels = new List<GuildBattleWarrior>();

    /// <summary>
    /// Active models keyed by warrior id. An id is added only when no entry exists, so each id maps
    /// to exactly one model.
    /// </summary>
    public Dictionary<int, GuildBattleWarrior> m_kWarriorList = new Dictionary<int, GuildBattleWarrior>();

    /// <summary>
    /// True when the local player's side is blue. Opening clips, cloud effects, global clips and
    /// the camera clamp range all depend on it.
    /// </summary>
    public bool m_bBlueSide = true;
    public int m_iBounceCount = 2; //回弹次数
    public float m_fBounceDuration = 0.2f;
    public float m_fBounceDist = 5f; //回弹距离
    public float m_fCamStartDuration = 0.1f;
    public float m_fCamStartDist = 5f;

    /// <summary>
    /// When true, camera transitions first push forward along the camera's facing and bounce along
    /// the target's forward axis. When false, they slide straight to the target.
    /// </summary>
    bool m_bMoveForward = true;

    /// <summary>
    /// Chooses SmoothDamp (true) or clamped or unclamped Lerp (false) in the transition loops.
    /// </summary>
    bool m_bSmoothDampDetail = true;
    #endregion

    #region Path Guide

    /// <summary>
    /// World points of the previewed path. Consecutive points form the segments that
    /// _UpdateGuideLine dots, and clearing the list removes the preview.
    /// </summary>
    List<Vector3> m_vLineStrip = new List<Vector3>();

    /// <summary>
    /// Per-city arrow objects indexed by city id minus one. _ShowStayArrorws also uses their
    /// positions to place m_kStayFX.
    /// </summary>
    public GameObject[] m_kArrorws = new GameObject[m_siCityCount];

    public GameObject[] m_kStayFXPos = new GameObject[m_siCityCount];

    public GameObject[] m_tGuilds = new GameObject[GUILD_COUNT];

    public Transform[] m_kPos = new Transform[m_siCityCount];
    #endregion

    #region  Operate
    Vector3 CameraTmpPos = new Vector3(0, 0, 0);
    
    public float m_fFate = 0.00045f;

    public float m_fMaxLength = 200.0f;
 
    Vector2 scrollPosition = Vector2.zero;
    public float inertiaDuration = 0.5f;
    public float fLengthDelta = 5.0f;

    Vector3 m_kScaleWarrior = new Vector3(2.8f, 2.8f, 2.8f);
    #endregion

    /// <summary>
    /// 选中的城VFX
    /// </summary>
    public GameObject[] m_kSelectPos = new GameObject[m_siCityCount];

    /// <summary>
    /// 变色城VFX
    /// </summary>
    public GameObject[] m_kChangePos = new GameObject[m_siCityCount];

    public GameObject[] m_kFirePos = new GameObject[m_siCityCount];


    #region focus fx
    /// <summary>
    /// One pooled focus-effect slot. A city value of 0 marks the slot as free, and timeBegin
    /// records when it was started so stale slots can be recycled or expired.
    /// </summary>
    class FocusFx
    {
        public int city;
        public float timeBegin;
        public GameObject m_kFxBody;

        public void Start(int id)
        {
            city = id;
            timeBegin = Time.time;
            m_kFxBody.SetActive(true);
        }

        public void Stop()
        {
            city = 0;
            timeBegin = 0;
            m_kFxBody.SetActive(false);
        }
    }

    /// <summary>
    /// Filled once by InitFocus with SYSGuildAndGlobleInterface.ms_nFocusCount slots.
    /// _SelectFocusCity indexes slot 0 unconditionally, so the list must not be empty.
    /// </summary>
    List<FocusFx> m_kFocusFxList = new List<FocusFx>();

    #endregion
    
    /// <summary>
    /// Starts at 1 so that the first call, made from Awake, already exceeds the 0.5 s threshold and
    /// runs at once.
    /// </summary>
    float _fUpdateChangeCityTime = 1f;
    /// <summary>
    /// Last known red ownership per city. The first six cities start red and the last six blue, and
    /// _UpdateChangeCity compares new ownership against this to detect a capture.
    /// </summary>
    bool[] m_kbRed = new bool[] { true, true, true, true, true, true, false, false, false, false, false, false };
    /// <summary>
    /// Marks cities whose material has been applied once. The first application sets the colour
    /// without the capture effect.
    /// </summary>
    bool[] _bInitCity = new bool[GUILD_COUNT];
    /// <summary>
    /// Last fire sound index played. It lets _UpdateCityFire restart the looping sound only when
    /// the loudest fire level changes.
    /// </summary>
    int m_iFireStateLast = -1;
    /// <summary>
    /// When 0 or above, this overrides the computed fire level for every city. The default -1
    /// leaves the building data in control.
    /// </summary>
    public int m_iFireState = -1;

    /// <summary>
    /// Runs before Start. It creates the focus pool and does an immediate city colour pass, then
    /// registers the instance and switches the audio from scene music to the guild-war track.
    /// </summary>
    void Awake()
    {
        InitFocus();
        // May return early inside if the stage flag is not 2. In that case no city colour is set
        // until a later Update pass finds the flag at 2.
        _UpdateChangeCity();

        m_kLevelGo = this;
        Singleton<SYSGuildAndGlobleInterface>.Instance().SetInBattleFlag(true);
        AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_SCENE_BGM);
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_GuildWar, "UIAudio/GuildWar04", false);
    }

    void Start()
    {
        // Unhandled NGUI events fall through to this object, which is how OnDrag and OnClick
        // receive drags and clicks on the scene.
        UICamera.fallThrough = gameObject;
        StartCoroutine(_InitCoroutine());
    }

    /// <summary>
    /// Mirrors Awake: stops the looping fire sound, removes the motion blur added to the shared
    /// main camera, clears the battle flag and drops the static handle.
    /// </summary>
    void OnDestroy()
    {
        AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_GuildWar_Fire);
        if (null != m_motionBlur)
        {
            Destroy(m_motionBlur);
            m_motionBlur = null;
        }
        Singleton<SYSGuildAndGlobleInterface>.Instance().SetInBattleFlag(false);
        m_kLevelGo = null;
    }

    /// <summary>
    /// Startup sequence. The side must be known before _LoadAnimation and _LoadFXResources pick
    /// side-specific assets, and those assets must exist before _PlayOpeningAnim plays the clip and
    /// enables m_kStartFx. The move flag stays set for the whole opening.
    /// </summary>
    IEnumerator _InitCoroutine()
    {
        Singleton<SYSGuildAndGlobleInterface>.Instance().ClearNotice();

        // The stay marker is loaded hidden and lowered 5 units. Later placements set its world
        // position, so this offset changes only its initial spot.
        m_kStayFX = ResourceMgr.LoadUIResources("Effect/Ghz/Fx_zhucheng_001");
        m_kStayFX.SetActive(false);
        m_kStayFX.transform.localPosition += new Vector3(0f, -5f, 0f);

        Singleton<SYSGuildAndGlobleInterface>.Instance().SetMoveFlag(true);

        // Every other side-dependent choice in the scene reads this value, so it has to be set
        // before the loaders below run.
        m_bBlueSide = (EGuildType.EGT_BLUE == Singleton<SYSGuildAndGlobleInterface>.Instance().GetMySide());

        for (int i = 0; i < m_siCityCount; ++i)
        {
            if (m_kArrorws[i])
                m_kArrorws[i].SetActive(false);
        }

        GameObject objUI = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Guild_War_Battle) as GameObject;
        cpUI = objUI.GetComponent<UIGuildWar>();
        cpUI.SetNamePos(false);
        GameObject objPlayerName = ResourceMgr.LoadUIResources("UI/UI_GuildWar_PlayerName_Bar_Prefab");
        cpPlayerName = objPlayerName.GetComponent<UIGuildWarPlayerNameManage>();

        cpPlayerName.ShowAll(false);

        // Load order matters: _PlayOpeningAnim looks up a clip added by _LoadAnimation and
        // activates the effect loaded by _LoadFXResources.
        _LoadAnimation();
        _LoadFXResources();
        _LoadGuideLineResource();

        // The coroutine waits the full clip length. UI, name bars and per-frame updates stay off
        // until the camera finishes its opening move.
        float duration = _PlayOpeningAnim();
        yield return new WaitForSeconds(duration);
        
        cpUI.ShowNormalView(true);
        cpUI.SetNamePos(true);

        cpPlayerName.UpdatePos();
        cpPlayerName.ShowAll(true);

        m_eCurrentView = EViewType.EVT_Normal;

        Singleton<SYSGuildAndGlobleInterface>.Instance().SetMoveFlag(false);

        Game.Instance().GetShadowPool().m_eMtlType = ShadowPool.ShadowMaterial.SM_TEXTURE;

        Singleton<SYSGuildAndGlobleInterface>.Instance().m_eCurrentView = EViewType.EVT_Normal;

        // From here on Update runs its full per-frame pass.
        m_bInit = true;

        yield return null;
    }

    #region Init  Camera&Resources
    /// <summary>
    /// Replaces any Animation on the main camera with a fresh one holding three clips: the opening
    /// clip and the two global-view clips for this side. Blue loads the "start_blue" and "view2"
    /// variants. The keys match the names _ChooseAnimation and _PlayOpeningAnim look up.
    /// </summary>
    void _LoadAnimation()
    {
        // Uses the legacy Component.animation shortcut. A missing component returns null, so only
        // an existing one is destroyed.
        Animation kAnim = Camera.main.animation;
        if (kAnim != null)
            Destroy(kAnim);
        kAnim = Camera.main.gameObject.AddComponent<Animation>();
        kAnim.playAutomatically = false;

        string kAnimNameOpenRed;
        string kAnimNameGlobalShowRed;
        string kAnimNameGlobalShowBlue;
        

        kAnimNameOpenRed = "Cam_guild_battle_start_red";
        kAnimNameGlobalShowRed = "Cam_to_global_view_red";
        kAnimNameGlobalShowBlue = "Cam_to_global_view_blue";

        if (m_bBlueSide)
        {
            kAnimNameOpenRed = "Cam_guild_battle_start_blue";
            kAnimNameGlobalShowRed = "Cam_to_global_view2_red";
            kAnimNameGlobalShowBlue = "Cam_to_global_view2_blue";
        }

        AnimationClip kAnimClip;
        kAnimClip = ResourceMgr.LoadResource<AnimationClip>("Animation/Ghz/" + kAnimNameOpenRed, false);
        kAnim.AddClip(kAnimClip, kAnimNameOpenRed);

        kAnimClip = ResourceMgr.LoadResource<AnimationClip>("Animation/Ghz/" + kAnimNameGlobalShowRed, false);
        kAnim.AddClip(kAnimClip, kAnimNameGlobalShowRed);

        kAnimClip = ResourceMgr.LoadResource<AnimationClip>("Animation/Ghz/" + kAnimNameGlobalShowBlue, false);
        kAnim.AddClip(kAnimClip, kAnimNameGlobalShowBlue);

    }

    /// <summary>
    /// Loads the opening and global cloud effects, hidden, under the scene's mid-quality root, and
    /// loads the dust effect that is later cloned per warrior. Blue uses a different opening cloud,
    /// and both sides share the global cloud.
    /// </summary>
    void _LoadFXResources()
    {
        string startFx = "fx_cloud_01";
        string globalFx = "fx_cloud_02";
        if (m_bBlueSide)
        {
            startFx = "fx_cloud_03";
        }

        // The search falls back to null when the "SceneQuality" object or its component is
        // missing. In that case m_tFxRoot keeps whatever it held, and the clouds may end up at the
        // scene root.
        GameObject sceneQualityRoot = null;
        sceneQualityRoot = GameObject.Find("SceneQuality");
        if(null != sceneQualityRoot)
        {
            SceneQuality sceneQualityServer = null;
            sceneQualityServer = sceneQualityRoot.GetComponent<SceneQuality>();
            if(null != sceneQualityServer)
            {
                sceneQualityRoot = sceneQualityServer._midQualityRoot;
            }
            else
            {
                sceneQualityRoot = null;
            }
        }

        if (m_tFxRoot == null && sceneQualityRoot != null)
            m_tFxRoot = sceneQualityRoot.transform;
        
        m_kStartFx = ResourceMgr.LoadResource<GameObject>("Effect/Ghz/" + startFx);
        m_kStartFx.transform.parent = m_tFxRoot;
        m_kStartFx.SetActive(false);

        m_kGlobalViewFx = ResourceMgr.LoadResource<GameObject>("Effect/Ghz/" + globalFx);
        m_kGlobalViewFx.transform.parent = m_tFxRoot;
        m_kGlobalViewFx.SetActive(false);

        // Kept as a template: _RefreshGuildBattleWarrior instantiates one copy per newly created
        // warrior model.
        m_kSoldierDustFx = ResourceMgr.LoadResource<GameObject>("Effect/Ghz/Fx_RunSmoke_001", false);
    }

    /// <summary>
    /// Loads the guide_line prefab at the origin and keeps its GuideLines component. If the load
    /// fails, m_kGuideLines stays null and _UpdateGuideLine does nothing.
    /// </summary>
    void _LoadGuideLineResource()
    {
        GameObject kGo = ResourceMgr.LoadResource<GameObject>("Model/Ghz/guide_line");
        if (kGo != null)
        {
            kGo.transform.position = Vector3.zero;
            m_kGuideLines = kGo.GetComponent<GuideLines>();
        }
    }
    #endregion

    /// <summary>
    /// Rebuilds the dotted path every frame. All dots are released, then each segment of
    /// m_vLineStrip is sampled with evenly spaced dots, starting at the segment's start point and
    /// stopping short of its end.
    /// </summary>
    void _UpdateGuideLine()
    {
        if (m_kGuideLines == null)
        {
            return;
        }

        m_kGuideLines.ReleaseAll();

        for (int i = 0; i < m_vLineStrip.Count - 1; ++i)
        {
            Vector3 start = m_vLineStrip[i];
            Vector3 end = m_vLineStrip[i + 1];

            Vector3 offset = end - start;
            float fDist = (end - start).magnitude;
            // Dots per segment scale with length. With DOT_COUNT 2 and DOT_RADIUS 4, a 20-unit
            // segment gets (int)(20*2/4) = 10 dots, 2 units apart. Short segments that round down
            // to 0 get none.
            int iCount = (int)(fDist * m_kGuideLines.DOT_COUNT / m_kGuideLines.DOT_RADIUS);

            // With iCount 0 the divided offset is never used, because the inner loop below does
            // not run.
            offset /= iCount;

            for (int j = 0; j < iCount; ++j)
            {
                int iIndex = m_kGuideLines.AllocDot();
                m_kGuideLines.UpdateDotPosition(iIndex, start + j * offset);
            }
        }
    }

    /// <summary>
    /// Starts the side-specific opening clip from time 0 and shows the opening clouds. It returns
    /// the clip length so the caller can wait for it.
    /// </summary>
    float _PlayOpeningAnim()
    {
        string animName = "Cam_guild_battle_start_red";
        if (m_bBlueSide)
        {
            animName = "Cam_guild_battle_start_blue";
        }

        AnimationState state = Camera.main.animation[animName];
        state.time = 0.0f;
        Camera.main.animation.Play(animName);
        m_kStartFx.SetActive(true);

        return state.length;
    }

    /// <summary>
    /// Throttled to every 0.5 s. When the stage flag is not 1, only the player's own city is
    /// considered and the stay marker appears there. When the flag is 1, arrows mark cities on the
    /// player's half that still have room, and the marker sits at the player's own city.
    /// </summary>
    void _ShowStayArrorws()
    {
        _fShowStayArrorwsTime += Time.deltaTime;
        if (_fShowStayArrorwsTime > 0.5f)
        {
            _fShowStayArrorwsTime = 0f;
        }
        else
        {
            return;
        }
        // The stage flag is read as a raw number. Everything inside this branch runs for any value
        // other than 1, and the inner test further narrows it to 2.
        if (1 != (uint)Singleton<SYSGuildAndGlobleInterface>.Instance().GetStageFlag(EBattleSytem.EVT_None))
        {
            bool bShow = false;
            //stay mode
            for (int i = 0; i < m_siCityCount; ++i)
            {
                // Only the player's own city, and only when the flag is 2, can keep bShow true.
                // Every other city's arrow is switched off.
                if (2 == (uint)Singleton<SYSGuildAndGlobleInterface>.Instance().GetStageFlag(EBattleSytem.EVT_None)
                    && Singleton<SYSGuildAndGlobleInterface>.Instance().GetMyCityID() == (i + 1))
                {
                    bShow = true;
                    // No flag effect exists yet, so the stay marker replaces the arrow at the
                    // player's city.
                    if (null == m_kFxMyFlag && null != m_kStayFX && !m_kStayFX.activeSelf)
                    {
                        m_kArrorws[i].SetActive(false);
                        m_kStayFX.SetActive(true);                      
                        m_kStayFX.transform.position = m_kArrorws[i].transform.position;
                    }
                    // A flag effect exists but is detached or its warrior is hidden. The player's
                    // model is not on the map, so the marker shows at the city instead.
                    if (null != m_kStayFX && !m_kStayFX.activeSelf && null != m_kFxMyFlag)
                    {
                        if( m_kFxMyFlag.transform.parent == null || !m_kFxMyFlag.transform.parent.gameObject.activeSelf )
                        {
                            m_kArrorws[i].SetActive(false);
                            m_kStayFX.SetActive(true);
                            m_kStayFX.transform.position = m_kArrorws[i].transform.position;
                        }
                    }
                    // The flag effect is riding an active warrior, so the marker and the arrow are
                    // both hidden while the player is on the move.
                    if (null != m_kFxMyFlag && null != m_kFxMyFlag.transform.parent && m_kFxMyFlag.transform.parent.gameObject.activeSelf)
                    {
                        m_kArrorws[i].SetActive(false);
                        m_kStayFX.SetActive(false);
                    }
                }
                else if (m_kArrorws[i] && m_kArrorws[i].gameObject.activeSelf)
                {
                    m_kArrorws[i].SetActive(false);
                }
            }
            // Hides the marker whenever the player's city was not matched above, for example when
            // the flag is not 2.
            if (false == bShow)
            {
                m_kStayFX.SetActive(false);
            }
            return;
        }


        // Ids here are 1-based. Each city's arrow depends on the player counts for the guild type
        // returned here and on the member cap in the CSVGuildWarBuildings row.
        EGuildType eSelect = Singleton<SYSGuildAndGlobleInterface>.Instance().GetGuildType();

        for (int i = 1; i <= m_siCityCount; ++i)
        {
            T_SYSBuildingData kData = Singleton<SYSGuildAndGlobleInterface>.Instance().GetBuildingData(i);
            CSVGuildWarBuildings.Item item = CSVGuildWarBuildings.Instance().GetItem(i);
            if (null == m_kArrorws[i - 1])
            {
                continue;
            }
            int iPlayerCount = 0;
            if (null != kData)
            {
                iPlayerCount = (eSelect == EGuildType.EGT_RED) ? kData.m_iGuildPlayerCountRed : kData.m_iGuildPlayerCountBlue;
            }
            // Cities 7 to 12 count as the blue half and 1 to 6 as the red half. An arrow can show
            // only on the half matching the selected guild type.
            bool bPath = (i > 6) ? (eSelect == EGuildType.EGT_BLUE) : (eSelect == EGuildType.EGT_RED);

            // Example: a red player, city 3, cap 5, 4 red players present, and a different own
            // city. 5 > 4 and the city is on the red half, so the arrow turns on.
            if (null != item && item.nMemCount > iPlayerCount && true == bPath && Singleton<SYSGuildAndGlobleInterface>.Instance().GetMyCityID() != i)
            {
                if (!m_kArrorws[i - 1].gameObject.activeSelf)
                {
                    m_kArrorws[i - 1].SetActive(true);
                }
            }
            else if (m_kArrorws[i - 1].gameObject.activeSelf || !m_kStayFX.activeSelf)
            {
                // The branch is entered when the arrow is visible or the marker is hidden. The
                // arrow is switched off and, for the player's own city, the marker is moved onto
                // it.
                m_kArrorws[i - 1].SetActive(false);

                if (Singleton<SYSGuildAndGlobleInterface>.Instance().GetMyCityID() == i)
                {
                    m_kStayFX.SetActive(true);
                    m_kStayFX.transform.position = m_kArrorws[i - 1].transform.position;
                }
            }
        }
    }

    /// <summary>
    /// Adds a motion blur component to the main camera and leaves it disabled. If the shader is
    /// missing or unsupported, the component is destroyed and m_motionBlur stays null, so the
    /// transitions skip the blur.
    /// </summary>
    void _AddMotionBlur()
    {
        m_motionBlur = Camera.main.gameObject.AddComponent<MotionBlur>();
        if (m_motionBlur)
        {
            m_motionBlur.shader = Shader.Find("Hidden/MotionBlur");
            if (m_motionBlur.shader == null || !m_motionBlur.shader.isSupported)
            {
                Destroy(m_motionBlur);
                m_motionBlur = null;
                Debug.LogError("Load Motion Blur Shader Error Or Motion blur shader unsupported, during GuildBattleLevel Init");
            }
            else
            {
                m_motionBlur.enabled = false;
            }
        }
        else
        {
            Debug.LogError("Add Motion Blur Component Failed, during GuildBattleLevel Init!");
        }
    }

    #region Per Frame Update

    /// <summary>
    /// Per-frame driver. City recolouring runs even before init. After init the order is: recycle
    /// detaching models, sync warriors from server data, update models and guide state, handle view
    /// changes, redraw the guide line, then update fire, arrows and focus effects.
    /// </summary>
    void Update()
    {
        _UpdateChangeCity();

        if (!m_bInit)
        {
            return;
        }

        // Copies the models that are done detaching into the free pool. The RemoveAll below uses
        // the same test, so each model moves exactly once. Time.time is constant within a frame,
        // so both checks agree.
        foreach (GuildBattleWarrior kGw in m_kDetachingModels)
        {
            if (kGw.m_iState != (int)EWarriorState.EWS_Out || 
                (kGw.m_bDead && Time.time - kGw.m_fDetaching > 2.0f) )
            {
                m_kFreeModels.Add(kGw);
            }
        }

        // Resets and hides each recycled model as it leaves the list. This keeps the reset inside
        // the predicate, so it applies only to removed entries.
        m_kDetachingModels.RemoveAll((GuildBattleWarrior gw) =>
        {
            bool bEquals = (gw.m_iState != (int)EWarriorState.EWS_Out || (gw.m_bDead && Time.time - gw.m_fDetaching > 2.0f));
            if (bEquals == true)
            {
                gw.m_fDetaching = 0.0f;
                gw.m_bDead = false;
                gw.Show(false);
            }
            return bEquals;
        });

        //Update Warrior Info
        foreach (KeyValuePair<int, T_BattleWarriorData> iter in Singleton<SYSGuildAndGlobleInterface>.Instance().GetWarriorDataList())
        {
            // Handles each server warrior record: it either retires the model for a warrior that
            // has settled in its own building or makes sure a model exists for it.
            T_BattleWarriorData rWarriorData = iter.Value;
            _RefreshGuildBattleWarrior(rWarriorData);
        }

        //Update Model Info
        _UpdateWarrior();
        // Runs after _UpdateWarrior, so any view transition started this frame sees the updated
        // models.
        _UpdateViewState();

        _UpdateNormalViewCamera();

        _UpdateGuideLine();

        //update fire
        _UpdateCityFire();

        _ShowStayArrorws();

        _updateFocusFx();
    }

    /// <summary>
    /// Starts at most one transition per target view when the requested view differs from the
    /// current one. The flags block a repeat start on later frames until the coroutine ends and
    /// updates m_eCurrentView.
    /// </summary>
    void _UpdateViewState()
    {
        // The requested view lives in the singleton. The UI changes it there, and this component
        // follows asynchronously.
        if (this.m_eCurrentView != Singleton<SYSGuildAndGlobleInterface>.Instance().m_eCurrentView)
        {
            //说明Gui上发出了状态修改的请求
            if (Singleton<SYSGuildAndGlobleInterface>.Instance().m_eCurrentView == EViewType.EVT_Global && !bStartGlobal)
            {
                bStartGlobal = true;
                StartCoroutine(_ChangeToGlobalView());
            }

            //氏族表格显示，从Global返回NormalView
            if (Singleton<SYSGuildAndGlobleInterface>.Instance().m_eCurrentView == EViewType.EVT_Normal && !bStartNormal)
            {
                bStartNormal = true;
                StartCoroutine(_ChangeToNomarlView());
            }

            //氏族详细信息显示，从区域视图进入氏族视图
            if (Singleton<SYSGuildAndGlobleInterface>.Instance().m_eCurrentView == EViewType.EVT_Detail && !bStartNormal)
            {
                bStartNormal = true;
                StartCoroutine(_ChangeToDetailView());
            }
        }
    }

    /// <summary>
    /// Saves the camera pose only when leaving the normal view. A Global-to-Detail switch therefore
    /// keeps the normal pose from before, and returning to normal restores that pose.
    /// </summary>
    void _RecordCamera()
    {
        if (m_eCurrentView == EViewType.EVT_Normal)
        {
            m_fTime = 0;
            m_vPrevPos = Camera.main.transform.position;
            m_vPrevRot = Camera.main.transform.rotation;
            m_fPrevFov = Camera.main.fieldOfView;
        }
    }

    /// <summary>
    /// Hides the current view's UI, records the pose, picks the clip variant from the camera's side
    /// of the separator, and plays it with the global clouds. After waiting the clip length it
    /// shows the global UI and marks the view as global.
    /// </summary>
    IEnumerator _ChangeToGlobalView()
    {
        _RecordCamera();

        cpUI.SetNamePos(false);
        cpPlayerName.ShowAll(false);
        if (m_eCurrentView == EViewType.EVT_Normal)
        {
            cpUI.ShowNormalView(false);
        }
        else if (m_eCurrentView == EViewType.EVT_Detail)
        {
            cpUI.ShowDetailView(false);
        }

        // Used when no separator transform is assigned. A camera z below the split counts as the
        // blue half.
        float separateCoord = 190;
        if (m_tSeparator != null)
            separateCoord = m_tSeparator.position.z;
        if (Camera.main.transform.position.z < separateCoord)
            m_bInBlueSide = true;
        else
            m_bInBlueSide = false;

        // Always plays forward from time 0. _ChangeToNomarlView later plays the same clip
        // backward, which relies on m_bInBlueSide still holding the value set here.
        float duration = _PlayAnimation(EViewType.EVT_Global, false);

        _PlayFX(EViewType.EVT_Global);
        yield return new WaitForSeconds(duration);
        // Fog distance is doubled for the overview. Leaving it for the normal or detail view halves
        // it, so these changes must stay paired.
        RenderSettings.fogEndDistance *= 2;

        // Clearing bStartGlobal after m_eCurrentView is updated means _UpdateViewState sees
        // matching views and does not restart the coroutine.
        cpUI.ShowGlobalView(true);
        m_eCurrentView = EViewType.EVT_Global;
        bStartGlobal = false;

        cpUI.SetNamePos(true, false);
        cpPlayerName.ShowAll(true);
        cpPlayerName.UpdatePos();

        yield return null;
    }

    /// <summary>
    /// Maps a view to a clip name that _LoadAnimation loaded for this side. The blue side uses the
    /// "view2" global clips. The detail view has no clip and returns an empty string.
    /// </summary>
    string _ChooseAnimation(EViewType viewType)
    {
        if (viewType == EViewType.EVT_Global)
        {
            if (m_bBlueSide)
            {
                if (m_bInBlueSide)
                    return "Cam_to_global_view2_blue";
                return "Cam_to_global_view2_red";
            }

            if (m_bInBlueSide)
                return "Cam_to_global_view_blue";
            return "Cam_to_global_view_red";
        }
        else if (viewType == EViewType.EVT_Normal)
        {
            if (m_bBlueSide)
            {
                return "Cam_guild_battle_start_blue";
            }
            return "Cam_guild_battle_start_red";
        }
        return string.Empty;
    }

    /// <summary>
    /// Plays the chosen clip forward, or backward from its end when revert is true, and returns the
    /// clip length for the caller's wait. The name must be a clip that was loaded; an empty string
    /// is not one.
    /// </summary>
    float _PlayAnimation(EViewType viewType, bool revert = false)
    {
        string name = _ChooseAnimation(viewType);

        AnimationState state = Camera.main.animation[name];
        // Reverse playback starts at the last frame with speed -1, so the camera retraces the clip
        // and ends at the clip's first frame.
        if (revert)
        {
            state.time = state.length;
            state.speed = -1.0f;
        }
        else
        {
            state.time = 0.0f;
            state.speed = 1.0f;
        }
        Camera.main.animation.Play(name);

        return state.length;
    }

    /// <summary>
    /// Sets the two cloud effects for a view: global shows only the global clouds, detail shows
    /// none, and normal and any other value show only the opening clouds.
    /// </summary>
    void _PlayFX(EViewType viewType)
    {
        if (viewType == EViewType.EVT_Global)
        {
            m_kStartFx.SetActive(false);
            m_kGlobalViewFx.SetActive(true);
        }
        else if (viewType == EViewType.EVT_Normal)
        {
            m_kStartFx.SetActive(true);
            m_kGlobalViewFx.SetActive(false);
        }
        else if (viewType == EViewType.EVT_Detail)
        {
            m_kStartFx.SetActive(false);
            m_kGlobalViewFx.SetActive(false);
        }
        else
        {
            m_kStartFx.SetActive(true);
            m_kGlobalViewFx.SetActive(false);
        }
    }
    //通过intde Material替换切换城池颜色
    public void SetGuildMaterial(int iIndex, eGuildMatType matType)
    {
        // Indices are 0-based here, so callers pass the city id minus one.
        if (iIndex < 0 || iIndex >= GUILD_COUNT)
        {
            Debug.LogError("SetGuildMaterial Failed in GuildBattleLevel, Guild id out of range!");
            return;
        }

        GameObject goGuild = m_tGuilds[iIndex];
        if (goGuild == null)
        {
            Debug.LogError("SetGuildMaterial Failed in GuildBattleLevel, Guild Root Not Found!");
            return;
        }

        // Includes inactive children? No: GetComponentsInChildren without arguments returns active
        // renderers only, so hidden parts of the city keep their colour.
        Renderer[] renderers = goGuild.GetComponentsInChildren<Renderer>();

        for (int i = 0; i < renderers.Length; ++i)
        {
            _SetGuildMaterial(renderers[i], matType);
        }
    }

    /// <summary>
    /// Builds a full replacement array because Renderer.materials returns a copy. Changing elements
    /// of that copy would not affect the renderer until the array is assigned back.
    /// </summary>
    void _SetGuildMaterial(Renderer renderer, eGuildMatType matType)
    {
        if (renderer == null || renderer.materials == null)
        {
            return;
        }

        // Each read of renderer.materials instantiates materials, and their names gain "
        // (Instance)". That suffix is why _IsSameMaterial compares names with and without it.
        Material[] newMaterials = new Material[renderer.materials.Length];

        for (int i = 0; i < renderer.materials.Length; ++i)
        {
           newMaterials[i] = _ChangeMaterial(renderer.materials[i], matType);

        }

        renderer.materials = newMaterials;
    }

    /// <summary>
    /// Returns the side's member of the first pair whose red or blue material matches mat by name.
    /// If nothing matches, the material passes through unchanged, so non-team materials stay as
    /// they are.
    /// </summary>
    Material _ChangeMaterial(Material mat, eGuildMatType matType)
    {
        Material originalMat = mat;
        // m_tChangableMat must be assigned, because its Length is read without a null check. Null
        // entries are skipped by the inner condition.
        for (int i = 0; i < m_tChangableMat.Length; ++i)
        {
            if(m_tChangableMat[i] != null)
            if (_IsSameMaterial(mat, m_tChangableMat[i].m_redMat) || _IsSameMaterial(mat, m_tChangableMat[i].m_blueMat))
                {
                if (matType == eGuildMatType.Guild_Mat_Red)
                {
                    return m_tChangableMat[i].m_redMat;
                }
                else
                {
                    return m_tChangableMat[i].m_blueMat;
                }
            }
        }

        return originalMat;
    }

    /// <summary>
    /// Compares by name rather than reference, because renderer materials are instanced copies.
    /// "Wall" matches "Wall" and "Wall (Instance)" in either order. A null on either side never
    /// matches.
    /// </summary>
    bool _IsSameMaterial(Material thisMat, Material otherMat)
    {
        if(thisMat == null || otherMat == null)
        {
            return false;
        }
            
        if (thisMat.name.Equals(otherMat.name))
            return true;
        if (thisMat.name.Equals(otherMat.name + " (Instance)"))
            return true;
        if (otherMat.name.Equals(thisMat.name + " (Instance)"))
            return true;
        return false;
    }

    /// <summary>
    /// Returns to the normal view. From global it plays the global clip backward and halves the
    /// fog. From detail it slides the camera, snaps it to the recorded normal pose, and runs
    /// m_iBounceCount bounce cycles before restoring that pose and the normal UI.
    /// </summary>
    IEnumerator _ChangeToNomarlView()
    {
        // Set for the whole transition and cleared just before the coroutine ends, mirroring the
        // opening in _InitCoroutine.
        Singleton<SYSGuildAndGlobleInterface>.Instance().SetMoveFlag(true);
        _RecordCamera();
        if (m_eCurrentView == EViewType.EVT_Global)
        {
            cpUI.ShowGlobalView(false);
        }
        else if (m_eCurrentView == EViewType.EVT_Detail)
        {
            cpUI.ShowDetailView(false);
        }

        cpUI.ShowActionButton(false, 0, null);
        _SelectCity(-1, false);
        cpUI.SetNamePos(false);
        cpPlayerName.ShowAll(false);

        // m_bInBlueSide still holds the value from the last global transition, so the same clip
        // variant is replayed in reverse.
        if (m_eCurrentView == EViewType.EVT_Global)
        {
            float duration = _PlayAnimation(EViewType.EVT_Global, true);
            _PlayFX(EViewType.EVT_None);
            yield return new WaitForSeconds(duration);
            // This runs only on the path that leaves the global view, so the doubling is undone
            // exactly once.
            RenderSettings.fogEndDistance *= 0.5f;
        }
        else
        {
            _PlayFX(EViewType.EVT_None);
            // One velocity is shared by all SmoothDamp phases below, so momentum carries from the
            // slide into the first bounce and between bounce legs.
            Vector3 velocity = Vector3.zero;
            Vector3 dir;
            Vector3 dst;

            if (m_motionBlur)
                m_motionBlur.enabled = true;

            m_fTime = 0;
            Vector3 current = Camera.main.transform.position;
            float stepTime = m_fCamStartDuration;
            // Forward mode pushes m_fCamStartDist along the current facing before snapping back.
            // Otherwise the camera heads straight for the recorded normal position.
            if (m_bMoveForward)
            {
                dir = Camera.main.transform.forward;
                dst = Camera.main.transform.position + dir * m_fCamStartDist;
            }
            else
            {
                dir = (m_vPrevPos - Camera.main.transform.position).normalized;
                dst = m_vPrevPos;
            }
            // Do-while runs at least one frame even when the duration is 0. The loop ends once the
            // accumulated time reaches m_fCamStartDuration.
            do
            {
                m_fTime += Time.deltaTime;

                if (m_bSmoothDampDetail) 
                {
                    Camera.main.transform.position = Vector3.SmoothDamp(Camera.main.transform.position, dst, ref velocity, m_fCamStartDuration);
                }
                else 
                {
                    Camera.main.transform.position = Vector3.Lerp(current, dst, Mathf.Clamp(m_fTime / stepTime, 0, 1));
                }
                yield return null;
            } while (m_fTime < m_fCamStartDuration);

            if (m_motionBlur)
                m_motionBlur.enabled = false;
            // Snaps to the recorded normal pose, so the bounces start exactly from it whatever the
            // slide reached.
            Camera.main.transform.position = m_vPrevPos;
            Camera.main.transform.rotation = m_vPrevRot;
            Camera.main.fieldOfView = m_fPrevFov;
            // In forward mode the bounce direction comes from m_tNormalView.forward, which must be
            // assigned. Otherwise the slide direction is reused.
            if (m_bMoveForward)
                dir = m_tNormalView.forward;
            for (int i = 0; i < m_iBounceCount; ++i)
            {
                // Each bounce recoils backwards by a shrinking distance. With m_fBounceDist 5 and
                // two bounces, the targets are 5 and then 2.5 units behind the pose along dir.
                Vector3 dstForward = -1.0f / (i + 1) * dir * m_fBounceDist + m_vPrevPos;
                m_fTime = 0;
                current = Camera.main.transform.position;
                stepTime = m_fBounceDuration;
                do
                {
                    m_fTime += Time.deltaTime;

                    if (m_bSmoothDampDetail) 
                    {
                        Camera.main.transform.position = Vector3.SmoothDamp(Camera.main.transform.position, dstForward, ref velocity, m_fBounceDuration);
                    }
                    else 
                    {
                        Camera.main.transform.position = Vector3.Lerp(current, dstForward, Mathf.Clamp(m_fTime / stepTime, 0, 1));
                    }
                    yield return null;
                } while (m_fTime < stepTime);

                // Second leg of each bounce, returning toward the recorded pose over the same step
                // time.
                m_fTime = 0;
                current = Camera.main.transform.position;
                do
                {
                    m_fTime += Time.deltaTime;

                    if (m_bSmoothDampDetail) 
                    {
                        Camera.main.transform.position = Vector3.SmoothDamp(Camera.main.transform.position, m_vPrevPos, ref velocity, m_fBounceDuration);
                    }
                    else 
                    {
                        Camera.main.transform.position = Vector3.Lerp(current, dstForward, Mathf.Clamp(m_fTime / stepTime, 0, 1));
                    }
                    yield return null;
                } while (m_fTime < stepTime);
            }

            // Final snap so the camera ends exactly on the recorded pose and FOV whatever the
            // smoothing left.
            Camera.main.transform.position = m_vPrevPos;
            Camera.main.transform.rotation = m_vPrevRot;
            Camera.main.fieldOfView = m_fPrevFov;
        }

        cpUI.ShowNormalView(true);
        cpUI.SetNamePos(true);
        cpPlayerName.UpdatePos();
        cpPlayerName.ShowAll(true);
        m_eCurrentView = EViewType.EVT_Normal;
        bStartNormal = false;

        // Clearing the move flag here, after the UI is restored, ends the transition window that
        // began at the top.
        Singleton<SYSGuildAndGlobleInterface>.Instance().SetMoveFlag(false);

        yield return null;
    }

    /// <summary>
    /// Hides the selection effect, records the pose if leaving normal, then moves the camera to the
    /// selected city's view transform with the same slide-and-bounce pattern. It sets the detail
    /// FOV and shows the detail UI. When the transform is missing, only the UI changes.
    /// </summary>
    IEnumerator _ChangeToDetailView()
    {
        
        if (m_kSelectFx1 != null)
        {
            m_kSelectFx1.SetActive(false);
        }
       
        _RecordCamera();
        // From global, the fog is halved here immediately, while the global UI is hidden; no
        // reverse clip is played.
        if (m_eCurrentView == EViewType.EVT_Global)
        {
            cpUI.ShowGlobalView(false);
            RenderSettings.fogEndDistance *= 0.5f;
        }
        else if (m_eCurrentView == EViewType.EVT_Normal)
        {
            cpUI.ShowNormalView(false);
        }

        cpUI.SetNamePos(false);
        cpPlayerName.ShowAll(false);

        // The singleton's m_iCityID must be 1 to 12 here, because it indexes m_kPos after
        // subtracting one.
        Transform Pos = m_kPos[Singleton<SYSGuildAndGlobleInterface>.Instance().m_iCityID - 1];

        if (Pos != null)
        {
            Vector3 velocity = Vector3.zero;
            Vector3 dir;
            Vector3 dst;

            // Same choice as in the normal transition: forward mode pushes along the current
            // facing, otherwise the camera slides straight to the city's viewpoint.
            if (m_bMoveForward)
            {
                dir = Camera.main.transform.forward;
                dst = Camera.main.transform.position + dir * m_fCamStartDist;
            }
            else
            {
                dir = (Pos.position - Camera.main.transform.position).normalized;
                dst = Pos.position;
            }

            m_fTime = 0;
            if (m_motionBlur)
                m_motionBlur.enabled = true;

            Vector3 current = Camera.main.transform.position;
            float stepTime = m_fCamStartDuration;
            do
            {
                m_fTime += Time.deltaTime;
                if (m_bSmoothDampDetail) 
                {
                    Camera.main.transform.position = Vector3.SmoothDamp(Camera.main.transform.position, dst, ref velocity, stepTime);
                }
                else 
                {
                    Camera.main.transform.position = Vector3.Lerp(current, dst, m_fTime / stepTime);
                }
                yield return null;
            } while (m_fTime < stepTime);

            if (m_motionBlur)
                m_motionBlur.enabled = false;

            // Snaps to the city viewpoint's position and rotation before bouncing, whatever the
            // slide reached.
            Camera.main.transform.position = Pos.position;
            Camera.main.transform.rotation = Pos.rotation;
            // The detail view uses its own fixed FOV. Returning to normal restores the FOV
            // recorded by _RecordCamera.
            Camera.main.fieldOfView = DETAIL_VIEW_FOV;
            if(m_bMoveForward)
                dir = Pos.forward;
            // Bounce targets are Pos.position minus dir times m_fBounceDist/(i+1), so successive
            // recoils shrink, each followed by a return to Pos.position.
            for (int i = 0; i < m_iBounceCount; ++i)
            {
                Vector3 dstForward = -1.0f / (i + 1) * dir * m_fBounceDist + Pos.position;

                m_fTime = 0;
                current = Camera.main.transform.position;
                stepTime = m_fBounceDuration;
                dst = dstForward;
                do
                {
                    m_fTime += Time.deltaTime;
                    if (m_bSmoothDampDetail) 
                    {
                        Camera.main.transform.position = Vector3.SmoothDamp(Camera.main.transform.position, dst, ref velocity, stepTime);
                    }
                    else
                    {
                        Camera.main.transform.position = Vector3.Lerp(current, dst, m_fTime / stepTime);
                    }
                    yield return null;
                } while (m_fTime < stepTime);

                m_fTime = 0;
                dst = Pos.position;
                do
                {
                    m_fTime += Time.deltaTime;

                    if (m_bSmoothDampDetail) 
                    {
                        Camera.main.transform.position = Vector3.SmoothDamp(Camera.main.transform.position, dst, ref velocity, stepTime);
                    }
                    else 
                    {
                        Camera.main.transform.position = Vector3.Lerp(current, dst, m_fTime / stepTime);
                    }
                    yield return null;
                } while (m_fTime < stepTime);
            }

            Camera.main.transform.position = Pos.position;
            _PlayFX(EViewType.EVT_Detail);
        }

        // The name bars stay hidden in the detail view; they were hidden above and are hidden
        // again here.
        cpUI.ShowDetailView(true);
        cpPlayerName.ShowAll(false);
        m_eCurrentView = EViewType.EVT_Detail;
        bStartNormal = false;

        yield return null;
    }

    /// <summary>
    /// Clamps a camera z to the player's half of the map and, as a side effect, toggles the clouds.
    /// The opening clouds show within 10 units of the far end and are hidden elsewhere.
    /// </summary>
    float _ClampViewCamera(float value)
    {
        float fBegin = 0;
        float fEnd = 0;

        //BlueSide 区域
        if (m_bBlueSide)
        {
            if (m_tBlueViewBegin != null)
                fBegin = m_tBlueViewBegin.position.z;
            else
                fBegin = 4.0f;
            if (m_tBlueViewEnd)
                fEnd = m_tBlueViewEnd.position.z;
            else
                fEnd = 181.0187f;

            // Blue range runs from begin up to end. With the fallback values 4 to 181.0187, z 175
            // exceeds 171.0187, so the opening clouds show.
            float fClamp = Mathf.Clamp(value, fBegin, fEnd);
            if (fClamp > fEnd - 10)
                _PlayFX(EViewType.EVT_Normal);
            else
                _PlayFX(EViewType.EVT_None);
            return fClamp;
        }

        //RedSide 区域
        if (m_tRedViewBegin != null)
            fBegin = m_tRedViewBegin.position.z;
        else
            fBegin = 350.0276f;
        if (m_tRedViewEnd)
            fEnd = m_tRedViewEnd.position.z;
        else
            fEnd = 157.50700001f;

        // The red range runs downward, so end is the lower bound. With the fallbacks 157.507 to
        // 350.0276, z 160 is below 167.507 and shows the clouds.
        float fClamp2 = Mathf.Clamp(value, fEnd, fBegin);
        if (fClamp2 < fEnd + 10)
            _PlayFX(EViewType.EVT_Normal);
        else
            _PlayFX(EViewType.EVT_None);

        return fClamp2;
    }
    /// <summary>
    /// Pans the camera along z in the normal view only, and not while the info or rank panel is
    /// open. It then refreshes name positions and clears any city selection and action button.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        // Both the requested and the finished view must be normal. This blocks dragging during a
        // transition, when the two differ.
        if (Singleton<SYSGuildAndGlobleInterface>.Instance().m_eCurrentView != EViewType.EVT_Normal)
            return;

        if (this.m_eCurrentView != EViewType.EVT_Normal || cpUI.IsInfoViewShow() || cpUI.IsRankViewShow())
        {
            return;
        }

        // The sign flips for blue, so the same drag moves the camera the opposite way along z on
        // that side.
        int adj = 1;

        if (Singleton<SYSGuildAndGlobleInterface>.Instance().GetMySide() == EGuildType.EGT_BLUE)
        {
            adj = -1;
        }

        Vector3 pos = Camera.main.transform.position;

        // A quarter unit per drag pixel. A 40-pixel vertical drag moves 10 units, added for red
        // and subtracted for blue, before clamping.
        float zcoord = pos.z + adj * delta.y * 0.25f;

        zcoord = _ClampViewCamera(zcoord);

        pos.z = zcoord;

        Camera.main.transform.position = pos;

        cpUI.SetNamePos(true);
        cpPlayerName.UpdatePos();

        // Panning dismisses the current selection, because its effect and action button are tied
        // to the old view.
        cpUI.ShowActionButton(false, 0, null);
        _SelectCity(-1, false);
    }

    void _UpdateNormalViewCamera()
    {
    }
    #endregion



    #region Warrior Sturcture

    /// <summary>
    /// Builds a collision-style box from all child renderers, shrunk to 60% of its size around its
    /// centre. A model with no renderers gets a 1x1x1 box at the origin.
    /// </summary>
    Bounds _CalBounds(GameObject kGo)
    {
        Renderer[] renderers = kGo.GetComponentsInChildren<Renderer>();
        int count = renderers.Length;
        // The union starts from a zero-size box at the world origin, and Encapsulate keeps that
        // point in the union.
        Bounds bounds = new Bounds();

        if (count == 0)
        {
            bounds.size = new Vector3(1, 1, 1);
        }
        else
        {
            for (int i = 0; i < count; ++i)
            {
                bounds.Encapsulate(renderers[i].bounds);
            }
            bounds.size *= 0.6f;
        }

        return bounds;
    }

    /// <summary>
    /// Syncs one server warrior record with a model. When source and destination building match,
    /// the building's owner is the warrior's guild and the record's state is 0, the warrior has
    /// arrived, so its model is retired. Otherwise the id gets a pooled or new model, tinted by
    /// group and level tier and registered with a name bar.
    /// </summary>
    bool _RefreshGuildBattleWarrior(T_BattleWarriorData rWarriorData)
    {
        GuildBattleWarrior cpWarrior = null;

        // A record is treated as arrived only when from and to buildings are the same. Moving
        // warriors skip straight to the lookup below.
        if (rWarriorData.m_iFromBuilding == rWarriorData.m_iToBuilding)
        {
            T_SYSBuildingData destbuilingdata = Singleton<SYSGuildAndGlobleInterface>.Instance().GetBuildingData(rWarriorData.m_iToBuilding);
            if (destbuilingdata == null)
            {
                return false;
            }
            // The building must belong to the warrior's own guild and the record must be in state
            // 0. Any other combination falls through and keeps or creates a model.
            if (destbuilingdata.m_iOwnerID == rWarriorData.m_iGuildID && rWarriorData.m_iState == 0)
            {
                if (m_kWarriorList.TryGetValue((int)rWarriorData.m_iID, out cpWarrior))
                {
                    // For the local player, the model is hidden at once and the flag effect is
                    // detached and hidden, which lets _ShowStayArrorws switch to the city marker.
                    if (rWarriorData.m_iID == PlayerData.Instance().GetPlayerID())
                    {
                        cpWarrior.Show(false);
                        if (null != m_kFxMyFlag)
                        {
                            m_kFxMyFlag.transform.parent = null;
                            m_kFxMyFlag.SetActive(false);
                        }
                    }
                    // Moves the model from the active map to the detaching list with a timestamp.
                    // Update later recycles it into the free pool.
                    m_kWarriorList.Remove((int)rWarriorData.m_iID);
                    cpWarrior.m_fDetaching = Time.time;
                    m_kDetachingModels.Add(cpWarrior);
                    rWarriorData.m_fEndTime = 0;
                    cpWarrior.m_iState = 0;
                    cpWarrior.m_iFromCity = 0;                    
                }
                // Returns true even if no model existed, so an arrived warrior without a model is
                // not an error.
                return true;
            }
        }


        // Only ids without a model get set up. An existing model keeps its appearance and is not
        // re-tinted here.
        if (!m_kWarriorList.TryGetValue((int)rWarriorData.m_iID, out cpWarrior))
        {
            // Reuses the oldest free model first. It was reset and hidden when it left the
            // detaching list.
            if (m_kFreeModels.Count > 0)
            {
                cpWarrior = m_kFreeModels[0];
                m_kFreeModels.RemoveAt(0);
            }
            else
            {
                // Builds a new model from the qibing_1_prefab cavalry prefab. It expects a child
                // at index 0 with an Animation and a FakeShadow on the root.
                cpWarrior = new GuildBattleWarrior();

                GameObject cpGo = ResourceMgr.LoadResources("qibing_1_prefab");

                if (null == cpGo)
                {
                    Debug.LogError("Load prefab failed:qibing_1_prefab");
                    return false;
                }

                cpWarrior.m_GameObject = cpGo;
                // Assumes the prefab root has at least one child; GetChild(0) throws otherwise.
                cpWarrior.m_Animation = cpGo.transform.GetChild(0).animation ;
                cpWarrior.m_GameObject.transform.localScale = m_kScaleWarrior;
                FakeShadow tFakeShadow = cpGo.GetComponent<FakeShadow>();
                tFakeShadow.SetMiliType(EMiliType.MT_QiBing);
                tFakeShadow.m_eShadowType = ShadowPool.SHADOWTYPE.ST_ATTACH_FEET;
                

                cpWarrior.m_tFakeShadow = tFakeShadow;
                cpWarrior.m_transform = cpGo.transform;
                // Measured at the fixed warrior scale set just above, so the bounds match the
                // on-screen size.
                cpWarrior.m_bounds = _CalBounds(cpGo);

                // Each new model gets its own hidden copy of the dust effect, parented under it so
                // it follows the model.
                GameObject cpFxGo = Instantiate(m_kSoldierDustFx) as GameObject;
                if (null != cpFxGo)
                {
                    cpFxGo.transform.parent = cpWarrior.m_GameObject.transform;
                    cpFxGo.SetActive(false);
                    cpWarrior.m_kFx = cpFxGo;
                }

                // The fade controller is turned off on new models when the component is present.
                FadeBlackCtrl tFadeBlackCtrl = cpGo.GetComponent<FadeBlackCtrl>();
                if (null != tFadeBlackCtrl)
                {
                    tFadeBlackCtrl.enabled = false;
                }

            }

            // The local player's model carries the flag effect. It is loaded once, then
            // re-parented onto whichever model the player's id currently uses.
            if (rWarriorData.m_iID == PlayerData.Instance().GetPlayerID())
            {
                if (null == m_kFxMyFlag)
                {
                    m_kFxMyFlag = ResourceMgr.LoadResources("Effect/Ghz/Fx_MyRound_001");
                    if (null != m_kFxMyFlag)
                    {
                        m_kFxMyFlag.transform.localScale = new Vector3(0.33f, 0.33f, 0.33f);
                    }
                }

                if (null != m_kFxMyFlag)
                {
                    // Re-parents only when the effect is not already on this model, so a repeat
                    // call leaves it alone.
                    if (null == m_kFxMyFlag.transform.parent || m_kFxMyFlag.transform.parent.gameObject != cpWarrior.m_GameObject)
                    {
                        m_kFxMyFlag.transform.parent = cpWarrior.m_GameObject.transform;
                        m_kFxMyFlag.transform.localScale = new Vector3(0.33f, 0.33f, 0.33f);
                        m_kFxMyFlag.transform.localPosition = new Vector3(0, 0, 0);
                        m_kFxMyFlag.SetActive(true);
                    }
                }
            }

            // Server level maps to four tiers through (level-1)/9 with integer division. Levels
            // 1–27 give tier 1, 28–36 tier 2, 37–45 tier 3, and 46 or more tier 4. Level 0 gives
            // (0-1)/9 = 0, so also tier 1.
            int level = 0;
            int tmp = (rWarriorData.m_iLevel - 1) / 9;
            if (tmp < 3)
            {
                level = 1;
            }
            else if (tmp == 3)
            {
                level = 2;
            }
            else if (tmp == 4)
            {
                level = 3;
            }
            else if (tmp > 4)
            {
                level = 4;
            }

            // The texture is swapped only when group or tier changed, so reused pool models keep
            // their last tint until a record needs a different one.
            if (cpWarrior.m_eGroup != rWarriorData.m_eGroup || cpWarrior.m_iLevel != level)
            {
                cpWarrior.m_eGroup = rWarriorData.m_eGroup;
                cpWarrior.m_iLevel = level;

                // Texture name built from side and tier: a blue tier-3 warrior loads
                // "soldiers_b_003" and a red tier-1 warrior "soldiers_r_001".
                string format = "soldiers_{0}_00{1}";
                string group = "r";
                if (rWarriorData.m_eGroup == EGuildType.EGT_BLUE)
                {
                    group = "b";
                }
                cpWarrior.m_GameObject.SetActive(true);
                string strMat = string.Format(format, group, level.ToString() );

                SkinnedMeshRenderer[] kSkinMeshRenderer = cpWarrior.m_GameObject.GetComponentsInChildren<SkinnedMeshRenderer>();

                foreach (SkinnedMeshRenderer rSkinMeshRenderer in kSkinMeshRenderer)
                {

                    // Loaded once per skinned renderer. A missing texture leaves that renderer
                    // unchanged. Setting .material gives each renderer its own material instance.
                    Texture2D cpTexture = (Texture2D)UnityEngine.Resources.Load(strMat);
                    if (null != cpTexture)
                    {
                        rSkinMeshRenderer.material.mainTexture = cpTexture;
                    }
                }
                // The model is activated only for the texture swap and ends hidden. Display is
                // left to the model's own Update.
                cpWarrior.m_GameObject.SetActive(false); //hide

            }
            cpWarrior.m_iID = (int)rWarriorData.m_iID;
            // Add throws on a duplicate key, so this relies on the TryGetValue miss above for the
            // same id.
            m_kWarriorList.Add(cpWarrior.m_iID, cpWarrior);
            cpPlayerName.AddName(rWarriorData.m_iID, (int)rWarriorData.m_eGroup, rWarriorData.m_strName);
        }
        if (cpWarrior == null)
        {
            Debug.LogError("Guild Battle Get Warrior Error:" + rWarriorData.m_iID);
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Ticks every active model and notes whether the local player's model is in state 0. That flag
    /// drives the guide preview: NoBegin becomes Guiding when it is set, and Guiding clears the
    /// path and becomes Over once it is not.
    /// </summary>
    void _UpdateWarrior()
    {
        bool bCurrent = false;
        foreach (KeyValuePair<int, GuildBattleWarrior> kWarrior in m_kWarriorList)
        {
            GuildBattleWarrior cpWarrior = kWarrior.Value;
            if(null == cpWarrior || cpWarrior.m_iID <= 0)
            {
                continue;
            }
            cpWarrior.Update();

            // The player id is compared as a long so the int model id and the player id can be
            // matched.
            if (cpWarrior.m_iID == (long)PlayerData.Instance().GetPlayerID() && cpWarrior.m_iState == 0)
            {
                bCurrent = true;
            }
        }

        // The guide state changes only while a path is being previewed. With an empty line strip,
        // the preview state is left as it is.
        if (m_vLineStrip.Count > 0)
        {

            // The preview switches to guiding when the player's model is in state 0, and from then
            // on OnClick keeps the existing path.
            if (EGuideState.NoBegin == Singleton<SYSGuildAndGlobleInterface>.Instance().GetPreviewPath())
            {
                if (bCurrent)
                {
                    Singleton<SYSGuildAndGlobleInterface>.Instance().SetPreviewPath(EGuideState.Guiding);
                }
            }

            if (Singleton<SYSGuildAndGlobleInterface>.Instance().GetPreviewPath() == EGuideState.Guiding && bCurrent == false)
            {
                m_vLineStrip.Clear();
                Singleton<SYSGuildAndGlobleInterface>.Instance().SetPreviewPath(EGuideState.Over);
            }
        }
    }
    #endregion

    /// <summary>
    /// City picking in the normal view on left-button release while no inertia scroll is active. A
    /// hit shows the action button and, unless a path is being guided, rebuilds the preview path. A
    /// miss clears the selection and drops an unstarted preview.
    /// </summary>
    void OnClick()
    {
        if (Singleton<SYSGuildAndGlobleInterface>.Instance().m_eCurrentView != EViewType.EVT_Normal)
            return;

        // Blocks clicks during a transition, while a panel is open, for anything other than a
        // left-button release, and while scrollVelocity is non-zero.
        if (this.m_eCurrentView != EViewType.EVT_Normal
            || cpUI.IsInfoViewShow()
            || cpUI.IsRankViewShow()
            || !Input.GetMouseButtonUp(0)
            || scrollVelocity != 0)
        {
            return;
        }

        Vector3 kPick = new Vector3(0, 0, 0);
        GameObject kCity = null;
        // Raycasts under the mouse. kPick is returned but only the hit object is used here.
        bool bPick = _GetPickCity(out kPick, out kCity);
        if (bPick)
        {
            // City colliders are expected to be named with exactly two underscores. The third part
            // is the city id, so a name like "a_b_5" selects city 5. Any other shape is ignored.
            string[] ss = kCity.name.Split('_');
            if (ss.Length != 3)
            {
                return;
            }
            // int.Parse throws if the third part is not a number.
            int id = int.Parse(ss[2]);

            // The empty list goes to the UI call and is read back afterwards as the route, so its
            // content after the call is whatever ShowActionButton put there.
            List<uint> ids = new List<uint>();
            cpUI.ShowActionButton(true, id, ids);

            // While a path is being guided, the on-screen route is kept and only the selection
            // effect changes.
            if (Singleton<SYSGuildAndGlobleInterface>.Instance().GetPreviewPath() != EGuideState.Guiding)
            {
                for (int i = 0; i < ids.Count; ++i)
                {
                    // Ids are shifted up by one before being used as city ids for GetPath. For
                    // example, [0,2,5] becomes [1,3,6].
                    ids[i] = ids[i] + 1;
                }
                m_vLineStrip.Clear();
                // 0 means no previous stop. Each later id adds the path from the previous stop, so
                // [1,3,6] appends the points of paths 1→3 and 3→6 in order.
                uint current = 0;
                foreach (var idd in ids)
                {
                    if (0 != current)
                    {
                        PathData rPath = Singleton<SYSGuildAndGlobleInterface>.Instance().GetPath((int)current, (int)idd);
                        m_vLineStrip.AddRange(rPath.m_kPosList);
                    }
                    current = idd;
                }
            }
            _SelectCity(id, true);
        }
        else
        {
            cpUI.ShowActionButton(false, 0, null);
            // An unstarted preview is cleared and marked Over on a miss. Guiding and Over states
            // are left untouched.
            if (EGuideState.NoBegin == Singleton<SYSGuildAndGlobleInterface>.Instance().GetPreviewPath())
            {
                m_vLineStrip.Clear();
                Singleton<SYSGuildAndGlobleInterface>.Instance().SetPreviewPath(EGuideState.Over);
            }
            _SelectCity(-1, false);
        }
    }

    /// <summary>
    /// Casts a ray up to 2000 units from the main camera through the mouse position, limited to the
    /// layers in the mask. On a hit it returns the point and the collider's GameObject. With no
    /// main camera it returns false with zeroed outputs.
    /// </summary>
    bool _GetPickCity(out Vector3 kPick, out GameObject kCity)
    {
        if (null == Camera.main)
        {
            kPick = Vector3.zero;
            kCity = null;
            return false;
        }

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        int mask = 0x10000;
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 2000, mask))
        {
            kPick = hit.point;
            kCity = hit.collider.gameObject;
            return true;
        }

        kPick = Vector3.zero;
        kCity = null;
        return false;
    }
    // 城池被选中的FX
    GameObject m_kSelectFx1;
    GameObject m_kSelectFx2;
    /// <summary>
    /// Shows one of two selection effects above the given city, 4 units up: the own-team variant if
    /// the building belongs to the player's team, the other one otherwise. Both are always hidden
    /// first, so passing -1 or false just clears the selection.
    /// </summary>
    void _SelectCity(int iID, bool bShow)
    {

        // The effects are loaded the first time this is called and reused afterwards, so only one
        // city can show a selection at a time.
        if (null == m_kSelectFx1)
        {
            m_kSelectFx1 = ResourceMgr.LoadResources("Effect/Ghz/Fx_xuanzhong_01");
        }
        if (null == m_kSelectFx2)
        {
            m_kSelectFx2 = ResourceMgr.LoadResources("Effect/Ghz/Fx_xuanzhong_02");
        }
        m_kSelectFx1.SetActive(false);
        m_kSelectFx2.SetActive(false);

        // Ids are 1-based. Anything outside 1 to 12, such as the -1 used by callers to clear,
        // returns after both effects have been hidden.
        int iIndex = iID - 1;
        if (iIndex < 0 || iIndex >= m_siCityCount)
        {
            return;
        }

        GameObject kFx = null;

        // A missing building record counts as not owned, so the other effect is used.
        T_SYSBuildingData kBuildingData = Singleton<SYSGuildAndGlobleInterface>.Instance().GetBuildingData(iID);
        if (null != kBuildingData && kBuildingData.m_iOwnerID == Singleton<SYSGuildAndGlobleInterface>.Instance().GetMyTeamID())
        {
            kFx = m_kSelectFx2;
        }
        else
        {
            kFx = m_kSelectFx1;
        }

        if (kFx != null)
        {
            // Parenting under the city's anchor makes the effect follow it. The anchor in
            // m_kSelectPos for that city must be assigned.
            kFx.transform.parent = m_kSelectPos[iIndex].transform;
            kFx.transform.localPosition = new Vector3(0f, 4f, 0f);
            kFx.SetActive(bShow);
        }
    }

    
    
    
    // 突袭 fx
    void InitFocus()
    {
        // Creates one hidden focus effect per slot allowed by the singleton's ms_nFocusCount.
        // Slots are reused by _SelectFocusCity and never added later.
        for (int i = 0; i < SYSGuildAndGlobleInterface.ms_nFocusCount; ++i)
        {
            FocusFx fx = new FocusFx();
            fx.city = 0;
            fx.timeBegin = 0;
            fx.m_kFxBody = ResourceMgr.LoadResources("Effect/Ghz/Fx_jijie_01");
            fx.m_kFxBody.SetActive(false);
            m_kFocusFxList.Add(fx);
        }
    }

    /// <summary>
    /// Takes the focus cities queued in the singleton, starts an effect for each, plays the focus
    /// sound once per batch, and empties the queue so they are not handled twice. Then it stops any
    /// slot running longer than 15 s.
    /// </summary>
    void _updateFocusFx()
    {
        
        // Reads and clears the singleton's list in place, so cities queued between frames are
        // handled together on the next pass.
        if (Singleton<SYSGuildAndGlobleInterface>.Instance().GetFocusCity().Count > 0)
        {
            
            foreach (uint city in Singleton<SYSGuildAndGlobleInterface>.Instance().GetFocusCity())
            {
                
                _SelectFocusCity((int)city);
            }
            
            AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, "GuildWar/Focus", false);
            Singleton<SYSGuildAndGlobleInterface>.Instance().GetFocusCity().Clear();
        }

        // Expiry is per slot: a slot started at t=10 stops on the first pass after t=25.
        foreach (FocusFx kFx in m_kFocusFxList)
        {
            if (kFx.city != 0)
            {
                if (Time.time - kFx.timeBegin > 15)
                {
                    kFx.Stop();
                }
            }
        }
    }

    /// <summary>
    /// Picks a slot for a 1-based city id and starts it above that city's anchor. The slot is the
    /// first free one from index 1 on, otherwise the one started earliest. Slot 0 is only the
    /// starting candidate. When every slot is busy, the oldest effect moves to the new city.
    /// </summary>
    void _SelectFocusCity(int city)
    {
        if (city < 1 || city > m_siCityCount)
            return;

        FocusFx fx = m_kFocusFxList[0];

        
        // The scan breaks at the first free slot. Before that, each busy slot replaces the
        // candidate if it began earlier than the current candidate.
        for (int i = 1; i < m_kFocusFxList.Count; ++i)
        {
            FocusFx kFx = m_kFocusFxList[i];
            if (kFx.city == 0)
            {
                fx = kFx;
                break;
            }

            if (kFx.timeBegin < fx.timeBegin)
                fx = kFx;
        }
        
        fx.m_kFxBody.transform.parent = m_kSelectPos[city - 1].transform;
        fx.m_kFxBody.transform.localPosition = new Vector3(0f, 4f, 0f);
        fx.Start(city);
    }

    /// <summary>
    /// Every 0.5 s, and only while the stage flag is 2, it reads each city's owner. Red means the
    /// owner equals the building's red id. The first reading only sets the material; a later change
    /// of side also plays the capture effect.
    /// </summary>
    void _UpdateChangeCity()
    {
        // Shares the 0.5 s throttle pattern with the arrow and fire updates, but keeps its own
        // timer.
        _fUpdateChangeCityTime += Time.deltaTime;
        if (_fUpdateChangeCityTime > 0.5f)
        {
            _fUpdateChangeCityTime = 0f;
        }
        else
        {
            return;
        }
        // Any stage flag other than 2 skips the pass, but the timer has already reset, so the next
        // check comes 0.5 s later.
        if(2!=(uint)Singleton<SYSGuildAndGlobleInterface>.Instance().GetStageFlag(EBattleSytem.EVT_None))
        {
            return;
        }
        
        for (int i = 1; i <= m_siCityCount; ++i)
        {
            int idx = i - 1;
            T_SYSBuildingData kData = Singleton<SYSGuildAndGlobleInterface>.Instance().GetBuildingData(i);
            if (kData != null)
            {
                // A city whose record is missing keeps its previous colour and entry in m_kbRed.
                bool bRed = (kData.m_iOwnerID == kData.m_iIDRed);
                bool bRed_orignal = m_kbRed[idx];
                m_kbRed[idx] = bRed;
                eGuildMatType matType = eGuildMatType.Guild_Mat_Red;
                if (!bRed)
                {
                    matType = eGuildMatType.Guild_Mat_Blue;
                }
                // The first reading applies the colour silently. This avoids a capture effect for
                // every city that simply starts on the side opposite the m_kbRed seed.
                if (!_bInitCity[idx])
                {
                    SetGuildMaterial(idx, matType); 
                    _bInitCity[idx] = true;
                }
                else
                if (bRed_orignal != bRed)
                {
                    // Plays the capture effect for the new owner before recolouring. bBlue is the
                    // inverse of red ownership.
                    _ChangeCity(idx, !bRed, true);

                    SetGuildMaterial(idx, matType); 
                }
                
            }
        }

    

    }


    /// <summary>
    /// One red and one blue capture effect shared by all cities, so a new capture moves them away
    /// from the previous city.
    /// </summary>
    GameObject m_kChangeFx;
    GameObject m_kChangeBlueFx;

    /// <summary>
    /// Moves both capture effects under the city's anchor and shows only the one for the new owner
    /// when bShow is set. Index is 0-based. The effects are loaded the first time and reused.
    /// </summary>
    void _ChangeCity(int Index, bool bBlue, bool bShow)
    {
        if (Index < 0 || Index >= m_siCityCount)
        {
            return;
        }

        // Both effects are loaded together, keyed on the red one. The null check below tests only
        // the red effect.
        if (null == m_kChangeFx)
        {
            string ressourcePath = "Effect/Ghz/Fx_zhanling_Red";
            m_kChangeFx = ResourceMgr.LoadResources(ressourcePath);
            ressourcePath = "Effect/Ghz/Fx_zhanling_Blue";
            m_kChangeBlueFx = ResourceMgr.LoadResources(ressourcePath);
        }

        if (null != m_kChangeFx)
        {
            AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, "GuildWar/GuildWar_change", false);
            m_kChangeFx.SetActive(false);
            m_kChangeFx.transform.parent = m_kChangePos[Index].transform;
            m_kChangeFx.transform.localPosition = Vector3.zero;
            // Each effect is turned off before being re-parented and turned back on, which
            // restarts its playback at the new city.
            m_kChangeFx.SetActive(bShow && !bBlue);

            m_kChangeBlueFx.SetActive(false);
            m_kChangeBlueFx.transform.parent = m_kChangePos[Index].transform;
            m_kChangeBlueFx.transform.localPosition = Vector3.zero;
            m_kChangeBlueFx.SetActive(bShow && bBlue);
        }
    }


    float _fUpdateCityFireTime = 0f;
    /// <summary>
    /// Every 0.5 s, sets each city's fire to none, small, mid or big, and creates the matching
    /// prefab the first time a level is used. It then loops a sound for the highest fire level
    /// shown anywhere, or stops the sound when no city burns.
    /// </summary>
    void _UpdateCityFire()
    {
        _fUpdateCityFireTime += Time.deltaTime;
        if (_fUpdateCityFireTime > 0.5f)
        {
            _fUpdateCityFireTime = 0f;
        }
        else
        {
            return;
        }
        // Flags for whether any city shows small, mid or big fire, in that order. They are filled
        // from the objects' active states after the per-city pass.
        bool[] bFire = new bool[3]{false, false, false };
        for (int i = 1; i <= m_siCityCount; ++i)
        {
            int toIndex = i-1;
            if (null == m_kFirePos[toIndex])
            {
                continue;
            }
            int iFireState = 0; //0 no 1 small 2 mid 3 big
            T_SYSBuildingData kBuildingData = Singleton<SYSGuildAndGlobleInterface>.Instance().GetBuildingData(i);
            if (null != kBuildingData )
            {
                if (kBuildingData.m_iState == 2)
                {
                    // Remaining share after time elapsed. For example, 1.0 left, 3 s since
                    // m_fConquereTime and speed 0.05 gives 0.85, which is above 0.8 and so small
                    // fire. 0.6 gives mid, and 0.5 or less gives big. Only building state 2
                    // produces fire.
                    float fPercent = kBuildingData.m_fConquereLeftPercent - (Time.time - kBuildingData.m_fConquereTime) * kBuildingData.m_fConquerePercentSpeed;
                    if (fPercent > 0.8f)
                    {
                        iFireState = 1;
                    }
                    else if (fPercent > 0.5f)
                    {
                        iFireState = 2;
                    }
                    else
                    {
                        iFireState = 3;
                    }
                }
            }

            // A non-negative override sets every city to the same fire level, regardless of
            // building data.
            if (m_iFireState >= 0)
            {
                iFireState = m_iFireState;
            }

            // The city's fire root is active for any level above 0. The Small, Mid and Big
            // children then choose which fire is visible.
            if (0 == iFireState)
            {
                m_kFirePos[toIndex].SetActive(false);
            }
            else
            {
                m_kFirePos[toIndex].SetActive(true);
            }
            
            if (1 == iFireState)
            {
                // A missing child skips the rest of this city's handling, so the other levels keep
                // their previous state.
                Transform tSmallTrans = m_kFirePos[toIndex].transform.Find("Small");
                if (null == tSmallTrans)
                {
                    continue;
                }
                // The fire prefab is created only once per level child. Later passes just toggle
                // the existing child.
                if (tSmallTrans.childCount <= 0)
                {
                    string strPrefabName = "Effect/Ghz/FX_CityFire_Small_02";
                    // Cities 1, 6, 7 and 12 use the _01 variant of each fire prefab, and all
                    // others use _02.
                    if (1 == i || 6 == i || 7 == i || 12 == i)
                    {
                        strPrefabName = "Effect/Ghz/FX_CityFire_Small_01";
                    }
                    GameObject goEffect = ResourceMgr.LoadResources(strPrefabName);
                    goEffect.transform.parent = tSmallTrans.gameObject.transform;
                    goEffect.transform.localPosition = Vector3.zero;
                    goEffect.SetActive(true);
                }
                
                tSmallTrans.gameObject.SetActive(true);
                Transform tMidTrans = m_kFirePos[toIndex].transform.Find("Mid");
                if (tMidTrans != null)
                {
                    tMidTrans.gameObject.SetActive(false);
                }
                Transform tBigTrans = m_kFirePos[toIndex].transform.Find("Big");
                if (tBigTrans != null)
                {
                    tBigTrans.gameObject.SetActive(false);
                }
            }
            else if (2 == iFireState)
            {
                Transform tTrans = m_kFirePos[toIndex].transform.Find("Mid");
                if (null == tTrans)
                {
                    continue;
                }
                if (tTrans.childCount <= 0)
                {
                    string strPrefabName = "Effect/Ghz/FX_CityFire_Mid_02";
                    if (1 == i || 6 == i || 7 == i || 12 == i)
                    {
                        strPrefabName = "Effect/Ghz/FX_CityFire_Mid_01";
                    }
                    GameObject goEffect = ResourceMgr.LoadResources(strPrefabName);
                    goEffect.transform.parent = tTrans.gameObject.transform;
                    goEffect.transform.localPosition = Vector3.zero;
                    goEffect.SetActive(true);
                }

                tTrans.gameObject.SetActive(true);
                Transform tSmallTrans = m_kFirePos[toIndex].transform.Find("Small");
                if (tSmallTrans != null)
                {
                    tSmallTrans.gameObject.SetActive(false);
                }
                Transform tBigTrans = m_kFirePos[toIndex].transform.Find("Big");
                if (tBigTrans != null)
                {
                    tBigTrans.gameObject.SetActive(false);
                }
            }
            else if (3 == iFireState)
            {
                Transform tTrans = m_kFirePos[toIndex].transform.Find("Big");
                if (null == tTrans)
                {
                    continue;
                }
                if (tTrans.childCount <= 0)
                {
                    string strPrefabName = "Effect/Ghz/FX_CityFire_Big_02";
                    if (1 == i || 6 == i || 7 == i || 12 == i)
                    {
                        strPrefabName = "Effect/Ghz/FX_CityFire_Big_01";
                    }
                    GameObject goEffect = ResourceMgr.LoadResources(strPrefabName);
                    goEffect.transform.parent = tTrans.gameObject.transform;
                    goEffect.transform.localPosition = Vector3.zero;
                    goEffect.SetActive(true);
                }

                tTrans.gameObject.SetActive(true);
                Transform tSmallTrans = m_kFirePos[toIndex].transform.Find("Small");
                if (tSmallTrans != null)
                {
                    tSmallTrans.gameObject.SetActive(false);
                }
                Transform tMidTrans = m_kFirePos[toIndex].transform.Find("Mid");
                if (tMidTrans != null)
                {
                    tMidTrans.gameObject.SetActive(false);
                }
            }
        }

        // Reads back what is visible rather than the computed levels, so a city whose level child
        // was missing still counts by its old state.
        for (int i = 0; i < m_siCityCount; ++i )
        {
            GameObject goCityFire = m_kFirePos[i];
            if( goCityFire == null || goCityFire.activeSelf == false )
                continue;

            Transform tSmallTrans = m_kFirePos[i].transform.Find("Small");
            if( tSmallTrans != null && tSmallTrans.gameObject.activeSelf )
            {
                bFire[0] = true;
            }
            Transform tMidTrans = m_kFirePos[i].transform.Find("Mid");
            if (tMidTrans != null && tMidTrans.gameObject.activeSelf)
            {
                bFire[1] = true;
            }
            Transform tBigTrans = m_kFirePos[i].transform.Find("Big");
            if (tBigTrans != null && tBigTrans.gameObject.activeSelf)
            {
                bFire[2] = true;
            }

        }

        // The last set flag wins, so big beats mid beats small. With small and big both burning,
        // the index is 2 and the big sound loops.
        int iFireSound = -1;
        for( int i = 0 ; i < 3 ; i++ )
        {
            if (bFire[i])
            {
                iFireSound = i;
            }
        }
        string strFireSound = string.Empty;
        switch (iFireSound)
        {
            case 0:
                strFireSound = "GuildWar/GuildWar_fire_small";
                break;
            case 1:
                strFireSound = "GuildWar/GuildWar_fire_mid";
                break;
            case 2:
                strFireSound = "GuildWar/GuildWar_fire_big";
                break;
        }
        if (iFireSound >= 0)
        {
            // The looping sound restarts only when the top level changes, so steady fire does not
            // restart it every 0.5 s.
            if (m_iFireStateLast != iFireSound)
            {
                
                AudioPlayer.Instance().Play(AUDIO_TYPE.AT_GuildWar_Fire, strFireSound, true);
            }
        }
        else
        {
            AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_GuildWar_Fire);
        }
        // Set to -1 when no city burns, so the next fire of any level starts its sound again.
        m_iFireStateLast = iFireSound;
    }

    /// <summary>
    /// Forwards a warrior's name-bar visibility and position to the name manager. The whole name
    /// layer is hidden while the UI_BUZHEN screen is open.
    /// </summary>
    public void SetWarrorNameInfo(uint iID, bool bShow, Vector3 vPos)
    {

        if (null != cpPlayerName)
        {
            cpPlayerName.gameObject.SetActive(!Singleton<UIManager>.Instance().IsUIOpened(FULLSCREENUI.UI_BUZHEN));
            cpPlayerName.SetNameInfo(iID, bShow, vPos);
           
        }
    }


    /// <summary>
    /// Entry point for watching a recorded battle. The download, parsing and delayed playback run
    /// as a coroutine on this component.
    /// </summary>
    public void DisplayBattle(string battleid)
    {
        StartCoroutine(GetBattleData(battleid));
    }

    /// <summary>
    /// Posts the battle id to the battle record URL and decodes the reply bytes as a BattleData.
    /// After a fixed 7 s wait it hands the data to SYSBattleSystem and sets m_bFighting. A failed
    /// download or decode instead clears m_bFighting and the defeat name.
    /// </summary>
    IEnumerator GetBattleData(string battleid)
    {
        float elapsedTime = Time.time;

        // The form carries the method name and the battle id. Both parameter names come from
        // CSVUtility lookups.
        WWWForm form = new WWWForm();
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Method), CSVUtility.GetPhpMethodName(EUrlMethodType.EUMT_GETBRECORD));
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Battleid), battleid);

        WWW www = new WWW(Singleton<SdkInterface>.Instance().Data.BattleRecordUrl, form);
        // Yielding the WWW object suspends the coroutine until the request finishes.
        yield return www;

        // If the request is still not done, this polls at the end of each frame and gives up once
        // more than 1 s has passed since the coroutine began.
        while (!www.isDone)
        {
            if (Time.time - elapsedTime > 1.0f)
            {
                //Reset Guild Battle State
                Singleton<SYSGuildAndGlobleInterface>.Instance().m_bFighting = false;
                Singleton<SYSGuildAndGlobleInterface>.Instance().m_sDefeatEnemy = string.Empty;

                yield break;
            }
            yield return new WaitForEndOfFrame();
        }

        // The response body is deserialized with the shared NetReciever serializer. A result that
        // is not a BattleData comes back null through the as-cast.
        MemoryStream kSteam = new MemoryStream(www.bytes);
        BattleData battledata = NetReciever.m_kSerializer.Deserialize(kSteam, null, typeof(BattleData)) as BattleData;
        if (battledata == null)
        {
            //Reset Guild Battle State
            Singleton<SYSGuildAndGlobleInterface>.Instance().m_bFighting = false;
            Singleton<SYSGuildAndGlobleInterface>.Instance().m_sDefeatEnemy = string.Empty;
            yield break;
        }

        // Playback starts 7 s after the record has been decoded.
        yield return new WaitForSeconds(7.0f);

        // m_bFighting is set only after WatchRecord has been called.
        Singleton<SYSBattleSystem>.Instance().WatchRecord(battledata);

        Singleton<SYSGuildAndGlobleInterface>.Instance().m_bFighting = true;
    }
}
