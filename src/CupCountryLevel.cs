/*
 * Drives the country-battle sandbox scene. Awake indexes flag renderers by the number in each flag
 * object's name and publishes city building positions to the SYSCupCountrySystem singleton. Start
 * registers message listeners, places the camera and runs a coroutine that picks a UI by season
 * state. In the battle state the camera is steered through m_CameraNormalPos, which drags and
 * message-driven moves (direct or smoothed) write. Update turns that point into the real camera
 * position, pulled back along the forward axis, with a field of view set by the CP_ZoomInOut
 * scale. Update also animates camels along waypoint paths, and OnDestroy removes the listeners
 * Start added and releases audio.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CupCountryLevel : MonoBehaviour
{
    public GameObject m_kMainCamera;
    public Transform m_kFlagTransform;
    public List<GameObject> m_kCityBuildingList;

    private GameObject m_uiShowUIPrefab;
    private UICupCountry m_uiCupCountryScript;
    private CCState nowState;

    /// <summary>
    /// Distance the camera is pulled back from m_CameraNormalPos along its forward axis; recomputed
    /// every frame in Update from the zoom scale.
    /// </summary>
    private float m_zoomValue = 0;
    /// <summary>
    /// Endpoints of a smoothed move started by setCameraPosition; _moveCamera interpolates from
    /// m_fromCameraPos to m_tarCameraPos over m_cameraMoveTime seconds.
    /// </summary>
    private Vector3 m_tarCameraPos;
    private Vector3 m_fromCameraPos;
    /// <summary>
    /// True while a smoothed move runs; Update then calls _moveCamera each frame and OnDrag ignores
    /// input.
    /// </summary>
    private bool m_setCameraFlag = false;
    /// <summary>
    /// Set by setCameraPositionDirect for positions at or above the X minimum and cleared by one
    /// below it; while set, dragging is disabled.
    /// </summary>
    private bool m_setCameraDirectFlag = false;
    /// <summary>
    /// Flag renderers keyed by the number parsed from each flag object's name; one key can hold
    /// several renderers. Handed to UICupCountry when the battle UI loads.
    /// </summary>
    private Dictionary<int, List<SkinnedMeshRenderer>> m_flagDict = new Dictionary<int, List<SkinnedMeshRenderer>>();
    /// <summary>
    /// Unzoomed point the camera works from. While it stays at Vector3.zero, Update skips camera
    /// placement, camels and UI scaling, so it also marks that _InitCoroutine has handed the camera
    /// over.
    /// </summary>
    private Vector3 m_CameraNormalPos = Vector3.zero;
    /// <summary>
    /// Drag limits for m_CameraNormalPos on X and Z; OnDrag pins Y itself. setCameraPositionDirect
    /// also reads an X below the minimum as a release request.
    /// </summary>
    private float m_CameraXPosMaxValue = 1105f;
    private float m_CameraXPosMinValue = 71f;
    private float m_CameraZPosMaxValue = 592f;
    private float m_CameraZPosMinValue = -148f;
    /// <summary>
    /// Pull-back distance at zoom scale 0; at scale 1 the camera sits exactly on m_CameraNormalPos.
    /// </summary>
    public float m_kCameraZoomMaxValue = 2000f;
    /// <summary>
    /// Set once the battle-state intro finishes in _InitCoroutine; OnDrag does nothing until then.
    /// </summary>
    private bool m_isInBattleState = false;
    private Vector3 m_animationStopPos = new Vector3(875.607f, 184.791f, 106.297f);
    /// <summary>
    /// Euler rotation applied when the intro camera animation ends or is skipped.
    /// </summary>
    private Vector3 m_animationStopRotation = new Vector3(37.3462f, 0f, 0f);
    /// <summary>
    /// Latest zoom scale read from CP_ZoomInOut. It starts at 1, so until Update reads a value,
    /// OnDrag uses the slowest drag speed.
    /// </summary>
    private float m_CPZoomInOutScale = 1f;

    /// <summary>
    /// Duration of smoothed camera moves, copied from the system singleton in Start.
    /// </summary>
    private float m_cameraMoveTime;
    private float m_startMoveCameraTime;
    private CP_ZoomInOut m_kCPZoomInOut;

    //骆驼
    public GameObject[] m_kCamels;
    public Transform[] m_kCamelPaths;
    /// <summary>
    /// Per-camel arrays indexed like m_kCamels: waypoint positions of its path, time to walk the
    /// whole path, time its current cycle began, and earliest time its next cycle may begin.
    /// </summary>
    private List<Vector3>[] m_kCamelPoints;
    private float[] m_kCamelPathTime;
    private float[] m_kCamelMoveTime;
    private float[] m_kCamelRandTime;

    /// <summary>
    /// Seconds spent walking each segment between consecutive waypoints.
    /// </summary>
    public float m_kBaseMoveTime = 1f;
    /// <summary>
    /// Seconds a camel plays its idle animation at the last waypoint before it is hidden.
    /// </summary>
    public float m_kCamelIdleTime = 3f;

    private UICupCountryMyInfo m_uiCupCountryMyInfoScript;

    public GameObject m_kTerrain;

    #region init
    /// <summary>
    /// Each flag is a grandchild of m_kFlagTransform named "flag" plus a number, e.g. "flag12"
    /// gives key 12. Objects whose remaining name is not an integer, or that lack a
    /// SkinnedMeshRenderer, are skipped.
    /// </summary>
    void Awake()
    {
        int rootCount = m_kFlagTransform.childCount;

        for (int iRootIndex = 0; iRootIndex < rootCount; ++iRootIndex)
        {
            Transform kRootTransform = m_kFlagTransform.GetChild(iRootIndex);

            int heroCount = kRootTransform.childCount;

            for(int iHeroIndex = 0; iHeroIndex < heroCount; iHeroIndex++)
            {
                GameObject kObject = kRootTransform.GetChild(iHeroIndex).gameObject;

                string strFaction = kObject.name;
                strFaction = strFaction.Replace("flag", string.Empty);

                int heroID = 0;

                if(!int.TryParse(strFaction, out heroID))
                {
                    continue;
                }

                SkinnedMeshRenderer skinMeshRender = kObject.GetComponent<SkinnedMeshRenderer>();

                if(skinMeshRender == null)
                {
                    continue;
                }

                if(m_flagDict.ContainsKey(heroID))
                {
                    m_flagDict[heroID].Add(skinMeshRender);
                }
                else
                {
                    List<SkinnedMeshRenderer> newList = new List<SkinnedMeshRenderer>();

                    newList.Add(skinMeshRender);

                    m_flagDict.Add(heroID, newList);
                }
            }

         }

        Debug.Log("flag get end.");

        // City positions are keyed by the integer left after removing "city" from each building
        // name, e.g. "city7" gives 7. Unparsable names are logged and skipped. Numbers must be
        // unique, since Dictionary.Add throws on a repeat.
        Dictionary<int, Vector3> clonedDict = new Dictionary<int, Vector3>();

        foreach (GameObject cityObj in m_kCityBuildingList)
        {
            string name = cityObj.name;
            name = name.Replace("city", string.Empty);

            int cityNumber = 0;
            if (!int.TryParse(name, out cityNumber))
            {
                Debug.LogError("无法取到city" + name + "的城市ID");
                continue;
            }
            clonedDict.Add(cityNumber, cityObj.transform.position);
        }

        // Assigned as a whole, replacing whatever city table the system held before.
        Singleton<SYSCupCountrySystem>.Instance().m_kCityBuildingList = clonedDict;

        Debug.Log("city position get end.");

    }
	
    /// <summary>
    /// Each listener added here is removed in OnDestroy with the same delegate. A season switch
    /// message reruns InitQueryInfo and therefore the whole UI selection.
    /// </summary>
    void Start()
    {
        //添加监听
		MessageHelper.AddListener(MessageName.MN_CC_SeasonSwitch,InitQueryInfo);
        MessageHelper.AddListener<Vector3>(MessageName.MN_CC_SetCameraPosition, setCameraPosition);
        MessageHelper.AddListener<Vector3>(MessageName.MN_CC_SetCameraPositionDirect, setCameraPositionDirect);
        MessageHelper.AddListener<int>(MessageName.MN_CC_CityFactionChangedShowFX, showCityFactionChangedEffectFX);
        MessageHelper.AddListener<ECupCountryShowNotice>(MessageName.MN_CC_ChangeShowType, OnChangeShowType);

        InitCamels();

        // Starting pose before the intro. m_CameraNormalPos is still zero here, so Update leaves
        // this pose alone until _InitCoroutine sets it.
        m_kMainCamera.transform.position = new Vector3(2463.793f, 1451.106f, -1787.332f);
        Quaternion rotation = Quaternion.Euler(new Vector3(28.2587f, 314.9204f, 357.5923f));
        m_kMainCamera.transform.rotation = rotation;
        m_kMainCamera.camera.fieldOfView = 60;

        m_cameraMoveTime = Singleton<SYSCupCountrySystem>.Instance().m_cameraMoveTime;

        // Touches that no NGUI widget handles fall through to this object, which is how OnDrag
        // receives scene drags.
        UICamera.fallThrough = this.gameObject;
        // Added at runtime; Update reads its GetScale every frame to drive zoom.
        m_kCPZoomInOut = this.gameObject.AddComponent<CP_ZoomInOut>();

       

        InitQueryInfo();

        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_SCENE_BGM, "CupCountry/bgm/CountrySandbox", true, 1.0f, null);
    }

    /// <summary>
    /// Advances any smoothed move, then places the camera once m_CameraNormalPos is set. Example:
    /// scale 0.5 gives a pull-back of 2000×0.5 = 1000 units behind the point and a FOV of
    /// −28×0.5+60 = 46°. Scale 1 gives no pull-back and 32°.
    /// </summary>
    void Update()
    {
        if (m_setCameraFlag)
        {
            this._moveCamera();
            // m_uiCupCountryScript is assigned only in the battle branch of _InitCoroutine, so
            // smoothed moves rely on that branch having run.
            m_uiCupCountryScript.SetCityPos(false);
        }
        if (m_CameraNormalPos == Vector3.zero)
        {
            return;
        }

        //进行相机移动
        //计算出远近的视野

        m_CPZoomInOutScale = m_kCPZoomInOut.GetScale();

        m_zoomValue = m_kCameraZoomMaxValue * (1.0f - m_CPZoomInOutScale);
        m_kMainCamera.transform.position = m_CameraNormalPos - m_kMainCamera.transform.forward * m_zoomValue;
        m_kMainCamera.camera.fieldOfView = (-28.0f) * m_CPZoomInOutScale + 60.0f;

        UpdateCamel();

        if (m_uiCupCountryScript != null)
        {
            m_uiCupCountryScript.SetUIScaleWhenElevateCamera(m_CPZoomInOutScale);
        }

        // Publishes the unzoomed point, not the pulled-back camera position.
        Singleton<SYSCupCountrySystem>.Instance().m_kCameraPosition = m_CameraNormalPos;
    }

    void OnDestroy()
    {
        //移除监听
        MessageHelper.RemoveListener(MessageName.MN_CC_SeasonSwitch, InitQueryInfo);
        MessageHelper.RemoveListener<Vector3>(MessageName.MN_CC_SetCameraPosition, setCameraPosition);
        MessageHelper.RemoveListener<Vector3>(MessageName.MN_CC_SetCameraPositionDirect, setCameraPositionDirect);
        MessageHelper.RemoveListener<int>(MessageName.MN_CC_CityFactionChangedShowFX, showCityFactionChangedEffectFX);
        MessageHelper.RemoveListener<ECupCountryShowNotice>(MessageName.MN_CC_ChangeShowType, OnChangeShowType);

        releaseAllAudio();

        // Cleared so the system no longer reports the scene as initialized after it is gone.
        Singleton<SYSCupCountrySystem>.Instance().m_initOver = false;
    }

    /// <summary>
    /// Frees each clip by path, including the background track Start plays. Nothing is released
    /// when the Game instance reports it is not initialized.
    /// </summary>
    private void releaseAllAudio()
    {
        if (Game.Instance().IsInitialized)
        {
            AudioPlayer.Instance().Release("CupCountry/bgm/CountrySandbox");

            AudioPlayer.Instance().Release("CupCountry/voice/createQixie/cc_qixie1");
            AudioPlayer.Instance().Release("CupCountry/voice/createQixie/cc_qixie2");
            AudioPlayer.Instance().Release("CupCountry/voice/createQixie/cc_qixie3");

            AudioPlayer.Instance().Release("CupCountry/voice/fight/cc_fight01");
            AudioPlayer.Instance().Release("CupCountry/voice/fight/cc_fight02");
            AudioPlayer.Instance().Release("CupCountry/voice/fight/cc_fight03");

            AudioPlayer.Instance().Release("CupCountry/voice/move/cc_move01");
            AudioPlayer.Instance().Release("CupCountry/voice/move/cc_move02");
            AudioPlayer.Instance().Release("CupCountry/voice/move/cc_move03");
            AudioPlayer.Instance().Release("CupCountry/voice/move/cc_move04");

            AudioPlayer.Instance().Release("CupCountry/voice/pay/cc_getBingli01");
            AudioPlayer.Instance().Release("CupCountry/voice/pay/cc_getBingli02");
            AudioPlayer.Instance().Release("CupCountry/voice/pay/cc_getBingli03");

            AudioPlayer.Instance().Release("CupCountry/voice/robber/cc_BeAttackedByRobber");
            AudioPlayer.Instance().Release("CupCountry/voice/robber/cc_newRobber1");
            AudioPlayer.Instance().Release("CupCountry/voice/robber/cc_newRobber2");
            AudioPlayer.Instance().Release("CupCountry/voice/robber/cc_newRobber3");
            AudioPlayer.Instance().Release("CupCountry/voice/robber/cc_newRobber4");

            AudioPlayer.Instance().Release("CupCountry/voice/warning/cc_warning_occupied");
            AudioPlayer.Instance().Release("CupCountry/voice/warning/cc_warning_occupy");

            AudioPlayer.Instance().Release("CupCountry/voice/zhucheng/cc_noNeedZhucheng");
            AudioPlayer.Instance().Release("CupCountry/voice/zhucheng/cc_zhucheng01");
            AudioPlayer.Instance().Release("CupCountry/voice/zhucheng/cc_zhucheng02");
            AudioPlayer.Instance().Release("CupCountry/voice/zhucheng/cc_zhucheng03");

            AudioPlayer.Instance().Release("CupCountry/effect/Prompt02");
            AudioPlayer.Instance().Release("CupCountry/effect/BeAttacked");
        }
    }

	/// <summary>
	/// Runs from Start and again on every season switch message; each run refreshes the system's
	/// dictionaries and then starts a new _InitCoroutine.
	/// </summary>
	private void InitQueryInfo()
    {
        Singleton<SYSCupCountrySystem>.Instance().InitCupCountryDictionary();
        StartCoroutine(_InitCoroutine());
    }
    /// <summary>
    /// Chooses a UI by season state. IDLE shows a not-open message and returns to the last city
    /// scene after 5 s. PRE loads the ready UI. POST, or BATTLE with getWinFaction above zero,
    /// loads the end UI. Plain BATTLE loads the sandbox UI and runs the camera intro. Any other
    /// state shows an error and leaves after 5 s. m_initOver is set after every branch's waits.
    /// </summary>
    private IEnumerator _InitCoroutine()
    {
        // A UI loaded by an earlier run is destroyed by name first, so a season switch replaces
        // the prefab instead of stacking a second one.
        if (m_uiShowUIPrefab != null)
        {
            ResourceMgr.DestroyResource(m_uiShowUIPrefab.name);
        }
        nowState = Singleton<SYSCupCountrySystem>.Instance().getSeasonState();
        int winFaction = Singleton<SYSCupCountrySystem>.Instance().getWinFaction();
        Debug.Log("当前赛季为：" + nowState.ToString());
        if (nowState == CCState.CC_T_STA_IDLE)
        {
            Singleton<UIManager>.Instance().ShowMessageUI(ConstString.UI_CupCountry_NotOpen);
            yield return new WaitForSeconds(5);
            Game.Instance().LoadLastCityScene();
        }
        else if (nowState == CCState.CC_T_STA_PRE)
        {
            m_uiShowUIPrefab = ResourceMgr.LoadUIResources("UI/UI_CupCountry_Ready");
            m_uiShowUIPrefab.SetActive(true);
            UICupCountryReady m_uiCupCountryReadyScript = m_uiShowUIPrefab.GetComponent<UICupCountryReady>();
            m_uiCupCountryReadyScript.Init();
            MessageHelper.Broadcast(MessageName.MN_LevelLoadedPercent, 1.0f);
        }
        else if (nowState == CCState.CC_T_STA_POST || (nowState == CCState.CC_T_STA_BATTLE && winFaction > 0))
        {
            m_uiShowUIPrefab = ResourceMgr.LoadUIResources("UI/UI_CupCountry_End");
            m_uiShowUIPrefab.SetActive(true);
            UICupCountryEnd m_uiCupCountryEndScript = m_uiShowUIPrefab.GetComponent<UICupCountryEnd>();
            m_uiCupCountryEndScript.Init();
            MessageHelper.Broadcast(MessageName.MN_LevelLoadedPercent, 1.0f);
        }
        else if(nowState == CCState.CC_T_STA_BATTLE)
        {
            m_uiShowUIPrefab = ResourceMgr.LoadUIResources("UI/UI_CupCountry_Prefab");
            m_uiShowUIPrefab.SetActive(true);
            m_uiCupCountryScript = m_uiShowUIPrefab.GetComponent<UICupCountry>();
            // 取得戰爭沙盤英雄旗子之節點
            m_uiCupCountryScript.m_kFlagDict = m_flagDict;

            m_uiCupCountryMyInfoScript = m_uiCupCountryScript.m_kMyInfoPanel.GetComponent<UICupCountryMyInfo>();

            m_uiCupCountryScript.Init();
            m_uiCupCountryMyInfoScript.UpdatePlayerData();

            // Fetched before branching; its length sets how long the non-skipped path waits for
            // the intro animation.
            AnimationState aniState = m_kMainCamera.animation["Gz_map_cam"];
            // On re-entry the intro is skipped. The camera jumps to a fixed pose, and
            // m_CameraNormalPos is set before the wait so Update takes control at once.
            if (Singleton<SYSCupCountrySystem>.Instance().m_kReEnter)
            {
                //如果是从别的地方进Boss战，就直接跳过动画继续
                Quaternion temp_rotation = Quaternion.Euler(m_animationStopRotation);
                m_kMainCamera.transform.rotation = temp_rotation;
                m_kMainCamera.transform.position = new Vector3(757.426f, 184.7919f, 164.424f);
                m_CameraNormalPos = m_kMainCamera.transform.position;

                yield return new WaitForSeconds(Singleton<SYSCupCountrySystem>.Instance().m_cameraMoveTime + 0.3f);
                // Cleared only after the wait, so the flag still reads true for that whole period.
                Singleton<SYSCupCountrySystem>.Instance().m_kReEnter = false;
                MessageHelper.Broadcast(MessageName.MN_LevelLoadedPercent, 1.0f);
                Singleton<SYSCupCountrySystem>.Instance().cameraMoveToMyCity();
            }
            else
            {
                MessageHelper.Broadcast(MessageName.MN_LevelLoadedPercent, 1.0f);
                // m_CameraNormalPos is still zero while the animation plays, so Update does not
                // override the animated camera. Afterwards the point is taken from wherever the
                // animation left the camera.
                m_kMainCamera.animation.Play("Gz_map_cam");
                yield return new WaitForSeconds(aniState.length);

                Quaternion temp_rotation = Quaternion.Euler(m_animationStopRotation);
                m_kMainCamera.transform.rotation = temp_rotation;

                m_CameraNormalPos = m_kMainCamera.transform.position;
                                
                // Called after m_CameraNormalPos is set, so any smoothed move it triggers starts
                // from the post-animation point. The following wait is m_cameraMoveTime plus 0.3
                // s.
                Singleton<SYSCupCountrySystem>.Instance().cameraMoveToMyCity();

                yield return new WaitForSeconds(Singleton<SYSCupCountrySystem>.Instance().m_cameraMoveTime + 0.3f);

            }
            // Only from here does OnDrag accept input.
            m_isInBattleState = true;

            m_uiCupCountryScript.playOpenAniOfShowAllPanel();
            m_uiCupCountryScript.showPrebattleVictoryEffects();

            //判断自己阵营是否已经没有城池了
            int myFactionCityCount = Singleton<SYSCupCountrySystem>.Instance().findMyFactionCitys().Count;
            // With no cities left for the player's faction, a die-out panel is shown, naming the
            // killer when one is known. If the loaded prefab lacks a UICupCountryDieOut component,
            // it is destroyed and a plain message is shown instead.
            if (myFactionCityCount == 0)
            {
                GameObject deadObj = ResourceMgr.LoadUIResources("UI/UI_CupCountry_DieOut_Perfab");
                deadObj.SetActive(true);
                string deadInfo = string.Empty;
                if (string.IsNullOrEmpty(Singleton<SYSCupCountrySystem>.Instance().KillerName))
                {
                    deadInfo = ConstString.UI_CupCountry_YourNationDead2;
                }
                else
                {
                    deadInfo = StringHelper.SafeStringFormat(ConstString.UI_CupCountry_YourNationDead, Singleton<SYSCupCountrySystem>.Instance().KillerName);
                }
                UICupCountryDieOut dead = deadObj.GetComponent<UICupCountryDieOut>();
                if (dead == null)
                {
                    GameObject.Destroy(deadObj);

                    Singleton<UIManager>.Instance().ShowMessageUI(deadInfo);
                }
                else
                {
                    dead.SetData(deadInfo, 0);
                }

                // Waits one frame before hiding the main panels.
                yield return null;

                m_uiCupCountryScript.hideAllPanel();
            }
        } 
        else
        {
            Singleton<UIManager>.Instance().ShowMessageUI(ConstString.UI_CupCountry_SeasonError);
            yield return new WaitForSeconds(5);
            Game.Instance().LoadLastCityScene();
        }
        // Reached by every branch, including those that have already called LoadLastCityScene.
        Singleton<SYSCupCountrySystem>.Instance().m_initOver = true;
    }


    #endregion init
    /// <summary>
    /// 拖动场景，移动镜头。
    /// </summary>
    private void OnDrag(Vector2 delta)
    {
        // Ignored with more than one touch, before the battle intro finishes, and while any
        // scripted camera move is active.
        if (Input.touchCount > 1)
        {
            return;
        }

        if (!m_isInBattleState)
        {
            return;
        }

        if (m_setCameraFlag)
        {
            return;
        }
        if (m_setCameraDirectFlag)
        {
            return;
        }

        // Drag speed multiplier: 4 at scale 0, falling to 1 at scale 1. Example: at scale 0.5,
        // speedK is 2.5, so a 10-pixel X drag moves the point 10×0.25×2.5 = 6.25 units toward −X
        // before clamping.
        float speedK = (-3.0f) * m_CPZoomInOutScale + 4.0f;


        m_CameraNormalPos.x -= delta.x * 0.25f * speedK;
        if (m_CameraNormalPos.x > m_CameraXPosMaxValue)
        {
            m_CameraNormalPos.x = m_CameraXPosMaxValue;
        }
        else if(m_CameraNormalPos.x < m_CameraXPosMinValue)
        {
            m_CameraNormalPos.x = m_CameraXPosMinValue;
        }

        m_CameraNormalPos.z -= delta.y * 0.25f * speedK;
        if (m_CameraNormalPos.z > m_CameraZPosMaxValue)
        {
            m_CameraNormalPos.z = m_CameraZPosMaxValue;
        }
        else if (m_CameraNormalPos.z < m_CameraZPosMinValue)
        {
            m_CameraNormalPos.z = m_CameraZPosMinValue;
        }

        // Height is pinned to this value whatever Y a direct or smoothed move left behind.
        m_CameraNormalPos.y = 184.791f;


        if (m_uiCupCountryMyInfoScript != null)
        {
            m_uiCupCountryMyInfoScript.HideMyInfoPanel();
        }

        MessageHelper.Broadcast(MessageName.MN_CC_OnDragCloseCityInfo);
    }

    /// <summary>
    /// A position with X below the drag minimum acts only as a release signal: it clears the direct
    /// flag and leaves the camera where it is. Any other position is applied at once without
    /// clamping and blocks dragging until released.
    /// </summary>
    void setCameraPositionDirect(Vector3 position)
    {
        if (position.x < m_CameraXPosMinValue)
        {
            m_setCameraDirectFlag = false;
            return;
        }

        m_setCameraDirectFlag = true;

        m_CameraNormalPos = position;
    }

    /// <summary>
    /// Starts a smoothed move from the current unzoomed point. A call during a move restarts it
    /// from wherever the camera is at that moment.
    /// </summary>
    void setCameraPosition(Vector3 position)
    {
        m_tarCameraPos = position;
        m_fromCameraPos = m_CameraNormalPos;
        m_startMoveCameraTime = Time.time;
        m_setCameraFlag = true;
        MessageHelper.Broadcast(MessageName.MN_CC_OnDragCloseCityInfo);
    }

    /// <summary>
    /// lerpTime reduces to elapsed time divided by m_cameraMoveTime; e.g. for a 2 s move, 0.5 s in
    /// gives 0.25 of the way. When start and target coincide, distance is 0 and the division yields
    /// NaN, which the string check catches to end the move. Vector3.Lerp clamps to 1, so the final
    /// frame lands on the target.
    /// </summary>
    private void _moveCamera()
    {
        float distance = Vector3.Distance(m_fromCameraPos, m_tarCameraPos);
        float speed = distance / m_cameraMoveTime;
        float lerpTime = (Time.time - m_startMoveCameraTime) * speed / distance;
        if (lerpTime.ToString() == float.NaN.ToString())
        {
            m_setCameraFlag = false;
            return;
        }
        m_CameraNormalPos = Vector3.Lerp(m_fromCameraPos, m_tarCameraPos, lerpTime);
        if (Time.time >= m_cameraMoveTime + m_startMoveCameraTime)
        {
            m_setCameraFlag = false;
        }
    }

    /// <summary>
    /// Collects each path's waypoints from direct children named point1, point2, … in order,
    /// stopping at the first missing number. Path time is segments × m_kBaseMoveTime, e.g. 5 points
    /// at 1 s give 4 s. On a camel/path count mismatch the arrays stay null, which RandomCamel and
    /// MoveCamel treat as nothing to do.
    /// </summary>
    private void InitCamels()
    {
        if (m_kCamels.Length != m_kCamelPaths.Length)
        {
            Debug.LogError("Camel count not equal camel path count. camel:" + m_kCamels.Length + " path:" + m_kCamelPaths.Length);
            return;
        }
        m_kCamelPoints = new List<Vector3>[m_kCamels.Length];
        for (int i = 0; i < m_kCamelPoints.Length; i++)
        {
            m_kCamelPoints[i] = new List<Vector3>();
        }

        string pointPrefix = "point";

        for (int i = 0; i < m_kCamelPaths.Length; i++)
        {
            int index = 1;
            List<Vector3> currentPoints = m_kCamelPoints[i];

            while (true)
            {
                Transform tfPoint = m_kCamelPaths[i].FindChild(pointPrefix + index.ToString());
                if (tfPoint == null)
                {
                    break;
                }
                index++;
                currentPoints.Add(tfPoint.position);
            }
        }

        m_kCamelPathTime = new float[m_kCamels.Length];
        m_kCamelMoveTime = new float[m_kCamels.Length];
        m_kCamelRandTime = new float[m_kCamels.Length];

        for (int i = 0; i < m_kCamels.Length; i++)
        {
            m_kCamelPathTime[i] = (m_kCamelPoints[i].Count - 1) * m_kBaseMoveTime;
        }
    }

    /// <summary>
    /// Restarts a camel's cycle once its scheduled time passes. The next start comes after walking,
    /// idling and a random 3–9 s hidden pause, since integer Random.Range excludes 10. All
    /// schedules start at 0, so every camel starts on the first call.
    /// </summary>
    private void RandomCamel()
    {
        if (m_kCamelRandTime == null)
        {
            return;
        }
        for (int i = 0; i < m_kCamels.Length; i++)
        {
            if (m_kCamelRandTime[i] < Time.time)
            {
                m_kCamelRandTime[i] = Time.time + m_kCamelPathTime[i] + m_kCamelIdleTime + UnityEngine.Random.Range(3, 10);
                m_kCamelMoveTime[i] = Time.time;
            }
        }
    }

    /// <summary>
    /// Each camel's phase comes from the time since its cycle began: walking for m_kCamelPathTime,
    /// idle animation for m_kCamelIdleTime, then hidden. Example: with m_kBaseMoveTime 1 and 2.4 s
    /// elapsed, pathIndex is 2 and the camel is 0.4 of the way from waypoint 2 to waypoint 3,
    /// counting from zero.
    /// </summary>
    private void MoveCamel()
    {
        if (m_kCamelPoints == null || m_kCamelPathTime == null || m_kCamelMoveTime == null)
        {
            return;
        }
        for (int i = 0; i < m_kCamels.Length; i++)
        {
            float currentTime = Time.time - m_kCamelMoveTime[i];
            if (m_kCamels[i] != null)
            {
                if (currentTime < m_kCamelPathTime[i])
                {
                    if (!m_kCamels[i].activeSelf)
                    {
                        m_kCamels[i].SetActive(true);
                    }
                    int pathIndex = (int)(currentTime / m_kBaseMoveTime);
                    float time = (currentTime - m_kBaseMoveTime * pathIndex) / m_kBaseMoveTime;

                    // Guards the pathIndex+1 lookup. A path with fewer than two points never
                    // reaches the walk branch, because its path time is zero or negative.
                    if (m_kCamelPoints[i].Count - 1 > pathIndex)
                    {
                        m_kCamels[i].transform.position = Vector3.Slerp(m_kCamelPoints[i][pathIndex], m_kCamelPoints[i][pathIndex + 1], time);
                        m_kCamels[i].transform.LookAt(m_kCamelPoints[i][pathIndex + 1], Vector3.up);
                    }

                    ResourceMgr.CrossfadeAnimation(m_kCamels[i], "walk", false);
                }

                else if (currentTime < m_kCamelPathTime[i] + m_kCamelIdleTime)
                {
                    if (!m_kCamels[i].activeSelf)
                    {
                        m_kCamels[i].SetActive(true);
                    }
                    ResourceMgr.CrossfadeAnimation(m_kCamels[i], "Take 001", false);
                }

                else
                {
                    if (m_kCamels[i].activeSelf)
                    {
                        m_kCamels[i].SetActive(false);
                    }
                }
            }
        }
    }

    private void UpdateCamel()
    {
        RandomCamel();
        MoveCamel();
    }

    /// <summary>
    /// Spawns the capture effect at the building position the system returns for the city and names
    /// it after the city. It then plays the capture sound once and attaches DestroySelfAfterTime to
    /// the effect.
    /// </summary>
    private void showCityFactionChangedEffectFX(int cityID)
    {
        GameObject nationChange_FX = ResourceMgr.LoadResources("Effect/Ghz/Fx_zhanling_Blue");
        nationChange_FX.transform.position = Singleton<SYSCupCountrySystem>.Instance().findCityBuildingByCityID(cityID);
        nationChange_FX.name = "City" + cityID + " FX";
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, "CupCountry/effect/CityChange", false, 1.0f, null);
        DestroySelfAfterTime DSAT = nationChange_FX.AddComponent<DestroySelfAfterTime>();
    }

    /// <summary>
    /// OnlyMyCity selects the normal terrain shader; every other notice type selects the grey
    /// variant.
    /// </summary>
    void OnChangeShowType(ECupCountryShowNotice eType)
    {
        if (eType == ECupCountryShowNotice.OnlyMyCity)
        {
            m_kTerrain.renderer.material.shader = Shader.Find("T4MShaders/ShaderModel2/Diffuse/T4M 4 Textures");
        }
        else
        {
            m_kTerrain.renderer.material.shader = Shader.Find("T4MShaders/ShaderModel2/Diffuse/T4M 4 Textures Grey");
        }
    }
}
