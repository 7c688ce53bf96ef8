/*
 * Runs the battle scene. Start registers the component with CupCountryInstance and starts a
 * coroutine that prepares everything in order. That coroutine resets the shared config and the
 * LogicDllInterface state, feeds that state from the CSV config, and sizes the imposter pools from
 * the battle data. It then loads the arrow pool, waits for the warriors to initialize, and applies
 * camera and scenery settings that depend on the side. Update does nothing until that coroutine
 * sets _isInitialized. After that, queued fury actions play one at a time on a timer, and while
 * one is active the state manager is skipped, except during the later part of a reinforcement
 * action; warriors, imposters and the camera update every frame, and OnDestroy releases the
 * singletons and clears the instance's reference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LogicBattleSystem;


public class CupCountryBattlefield : MonoBehaviour
{
    /// <summary>
    /// Stays false until _Initialize has run to its end; Update returns early while it is false, so
    /// nothing is ticked against half-built state.
    /// </summary>
    private bool _isInitialized;
    // FSM state manager.
    private CupCountryStateManager m_stateMgr;

    public bool m_bFightingIsPausing { get; set; }

    // all warriors (friend and enemy).
    private CupCountryWarriors m_kWarriors;
    // image system.
    private ImposterSystem m_imposterSystem;

    // fury system.
    private CupCountryFuryWarriors m_furyWarriors;
    // arrow system.
    private BattlefieldArrowPool m_arrowPool;

    // current fury action.
    private CupCountryFuryActions m_furyActions;
    /// <summary>
    /// The fury action now playing, or null. CheckNextFuryAction takes it from m_furyActions and
    /// _UpdateCurrentFuryState clears it when its timer runs out, so actions play one at a time.
    /// </summary>
    private FuryAction m_currentFuryAction;
    /// <summary>
    /// Seconds since the current fury action began, summed from frame deltas and reset to 0 when
    /// the action ends.
    /// </summary>
    private float m_furyTickedTime;
    /// <summary>
    /// Set 2 seconds into a fury action of a type other than 1 or 2, and cleared at 8 seconds;
    /// while it is set, _UpdateFuryState returns false so the state manager keeps running.
    /// </summary>
    private bool m_allyProcessing;

    // camera controller.
    public CameraManager m_cameraCtrl;

    // side depending
    public AnimationCurve m_groundCurve;                // ground anim curve
    public AnimationCurve m_groundToWallCurve;          // world to wall anim curve
    public AnimationCurve m_wallToGroundCurve;          // wall to world anim curve
    public AnimationCurve m_archerCurve;                // archer anim curve
    public float m_archerDuration;                      // archer skill duration
    public float m_archerRandom;                        // archer start time random

    /// <summary>
    /// Scenery toggled by _SetSideDependentConfig. The red trees show on the plain map and for the
    /// red side on the city wall; the blue trees show only for the blue side on the city wall.
    /// Either may be left unassigned.
    /// </summary>
    public GameObject m_redTrees;
    public GameObject m_blueTrees;

    /// <summary>
    /// Added in _Initialize, so it is null before then; each use in this class checks for null
    /// first.
    /// </summary>
    private AudioSource m_audio;

    /// <summary>
    /// Reset in _Initialize, set only through FinishBattle and reported by IsBattleFinished.
    /// </summary>
    bool m_bruteForceFinishBattle = false;
    public bool IsBattleFinished()
    {
        return m_bruteForceFinishBattle;
    }
    public void FinishBattle()
    {
        m_bruteForceFinishBattle = true;
    }
    private void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        // Registers with CupCountryInstance before the coroutine starts, so the battlefield is
        // reachable while loading is still in progress, while Update stays idle until the
        // coroutine ends.
        _isInitialized = false;
        Singleton<CupCountryInstance>.Instance().BattleField = this;
        StartCoroutine(_Initialize());
    }

    /// <summary>
    /// Returns false both when no warrior has this ID and when the warrior is alive.
    /// </summary>
    public bool IsWarriorDead(int playerID)
    {
        CupCountryBattleWarrior warrior = m_kWarriors.FindWarrior(playerID);
        return warrior != null && warrior.IsDead();
    }

    public List<Vector3> GetWarriorPositions(ESide side)
    {
        return m_kWarriors.GetWarriorPositions(side);
    }

    public void GetChengfang(out int maxChengfang)
    {
        m_kWarriors.GetChengfang(out maxChengfang);
    }

    /// <summary>
    /// Returns null until _Initialize has created m_kWarriors, so callers during loading get no
    /// warrior.
    /// </summary>
    public CupCountryBattleWarrior GetWarriorByIndex(ESide side, int index)
    {
        if(m_kWarriors == null)
        {
            return null;
        }

        return m_kWarriors.GetWarriorByIndex(side, index);
    }

    /// <summary>
    /// The warrior goes into the blue side's list whatever side is passed; side only feeds the
    /// zhanli lookup and the description. MN_CC_WARRIOR_CHANGED is broadcast after the add.
    /// </summary>
    public CupCountryBattleWarrior AddWarrior(ESide side, int playerID, int bingli, int maxBingli, CCMiliType miliType, Vector3 spawnPos)
    {
        int zhanli = Singleton<SYSCupCountrySystem>.Instance().GetCreatureZhanli((int)side, playerID);
        CupCountryWarriorList l = m_kWarriors.GetMilitary(ESide.SIDE_Blue);
        CCWarriorDesc desc = new CCWarriorDesc(playerID, miliType, side, bingli, maxBingli, zhanli, spawnPos);
        CupCountryBattleWarrior res = l.AddWarrior(desc);
        MessageHelper.Broadcast(MessageName.MN_CC_WARRIOR_CHANGED);
        return res;
    }

    /// <summary>
    /// Works like AddWarrior, except that the blue list replaces the warrior at prevIndex with the
    /// new description.
    /// </summary>
    public CupCountryBattleWarrior ReplaceWarrior(ESide side, int playerID, int bingli, int maxBingli, CCMiliType miliType, Vector3 spawnPos, int prevIndex)
    {
        int zhanli = Singleton<SYSCupCountrySystem>.Instance().GetCreatureZhanli((int)side, playerID);
        CupCountryWarriorList l = m_kWarriors.GetMilitary(ESide.SIDE_Blue);
        CCWarriorDesc desc = new CCWarriorDesc(playerID, miliType, side, bingli, maxBingli, zhanli, spawnPos);
        CupCountryBattleWarrior res = l.ReplaceWarrior(desc, prevIndex);
        MessageHelper.Broadcast(MessageName.MN_CC_WARRIOR_CHANGED);
        return res;
    }

    public CupCountryWarriors GetWarriors()
    {
        return m_kWarriors;
    }
    public BattlefieldArrowPool GetArrowPool()
    {
        return m_arrowPool;
    }

    /// <summary>
    /// Returns true when fury handling owns this frame, so Update skips the state manager. With no
    /// action playing, it pops the next one, enters it and returns true on that frame. With an
    /// action playing, it advances the timer and the fury warriors and returns true, except while
    /// m_allyProcessing is set.
    /// </summary>
    private bool _UpdateFuryState(float dTime)
    {
        if (m_currentFuryAction == null)
        {
            if (CheckNextFuryAction())
            {
                _EnterFuryState();
                return true;
            }

            return false;
        }
        _UpdateCurrentFuryState(dTime);
        if (m_furyWarriors != null)
        {
            m_furyWarriors.Update(dTime);
        }
        if (m_allyProcessing)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Runs the timed steps of the current action. Type 1: after 3 s the fury warriors are finished
    /// and arrow-rain damage lands once, and after 5 s the action ends. Type 2: after 5 s damage
    /// lands once, and after 7 s the action ends. Other types: after 2 s the state manager resumes,
    /// and after 8 s the door closes and the action ends.
    /// </summary>
    private void _UpdateCurrentFuryState(float dTime)
    {
        m_furyTickedTime += dTime;
        if (m_currentFuryAction._furyType == 1)
        {
            if (m_furyTickedTime > 5)
            {
                m_furyTickedTime = 0;
                m_currentFuryAction = null;
                m_cameraCtrl.ActivateNormal(false);
            }
            else if (m_furyTickedTime > 3)
            {
                // m_furyWarriors is nulled here, so this block runs only on the first frame past 3
                // s, even though the branch is checked every frame until 5 s.
                if (m_furyWarriors != null)
                {
                    m_furyWarriors.Fini();
                    m_furyWarriors = null;

                    // effect
                    GameObject effect = ResourceMgr.LoadResources("Effect/Guozhan/Fx_ArrowRain_Prefab");

                    // Picks where the effect and camera go: the first living blue warrior at
                    // height 2 or below that also wins a coin flip, because Random.Range(0, 2)
                    // with ints returns 0 or 1.
                    List<CupCountryBattleWarrior> warriors = m_kWarriors.GetMilitary(ESide.SIDE_Blue).GetWarriors();
                    int i = 0;
                    bool found = false;
                    for (i = 0; i < warriors.Count; ++i)
                    {
                        if (!warriors[i].IsDead())
                        {
                            Vector3 pos = warriors[i].GetWarriorPosition();
                            if (pos.y > 2.0f)
                            {
                                continue;
                            }
                            if (UnityEngine.Random.Range(0, 2) == 0)
                            {
                                continue;
                            }
                            effect.transform.position = pos;
                            m_cameraCtrl.ActivateFocusOnTarget2(pos, pos.y + 35f);
                            found = true;
                            break;
                        }
                    }

                    // When no warrior was chosen, the effect falls back to a fixed point: (20, 0,
                    // 0) on the city wall, or (580, 0, 160) on the plain, which lies inside the
                    // plain camera bounds.
                    if (!found)
                    {
                        Vector3 pos = new Vector3(20, 0, 0);
                        if (!CupCountryConfig.S_IS_CITYWALL)
                        {
                            pos = new Vector3(580, 0, 160);
                        }

                        effect.transform.position = pos;
                        m_cameraCtrl.ActivateFocusOnTarget2(pos, pos.y + 35f);
                    }

                    // Damage goes to the side opposite _miliSide. Each key is a warrior index on
                    // that side and each value is the damage passed to SetDamage; indices with no
                    // warrior are skipped.
                    foreach (KeyValuePair<int, int> pair in m_currentFuryAction._damages)
                    {
                        ESide side = m_currentFuryAction._miliSide;
                        if (side == ESide.SIDE_Red)
                        {
                            side = ESide.SIDE_Blue;
                        }
                        else
                        {
                            side = ESide.SIDE_Red;
                        }

                        CupCountryBattleWarrior warrior = GetWarriorByIndex(side, pair.Key);
                        if (warrior != null)
                        {
                            warrior.SetDamage(pair.Value);
                        }
                    }

                    // i equals the count only when the loop ran to the end without a break. In
                    // that case the effect is destroyed when the arrow-rain action ends, after
                    // the fallback position above has shown it.
                    if (i == warriors.Count)
                    {
                        // The delay runs from now to the 5 s mark; for example, at 3.02 s the
                        // effect is destroyed 1.98 s later.
                        GameObject.Destroy(effect, 5 - m_furyTickedTime);
                    }
                }
            }
        }
        else if (m_currentFuryAction._furyType == 2)
        {
            // Ends the type 2 action. The normal camera is restored only when fury warriors still
            // exist, and those warriors are released here.
            if (m_furyTickedTime > 7)
            {
                if (m_furyWarriors != null)
                {
                    m_furyWarriors.Fini();
                    m_furyWarriors = null;
                    m_cameraCtrl.ActivateNormal(false);
                }
                m_furyTickedTime = 0;
                m_currentFuryAction = null;
            }
            else if (m_furyTickedTime > 5)
            {
                // _damages is cleared after it is applied, so the damage lands once and later
                // frames before 7 s skip this block.
                if (m_currentFuryAction._damages.Count > 0)
                {
                    ESide side = m_currentFuryAction._miliSide;
                    if (side == ESide.SIDE_Red) 
                    {
                        side = ESide.SIDE_Blue;
                    }
                    else
                    {
                        side = ESide.SIDE_Red;
                    }

                    foreach (KeyValuePair<int, int> pair in m_currentFuryAction._damages)
                    {
                        CupCountryBattleWarrior warrior = GetWarriorByIndex(side, pair.Key);
                        if (warrior != null)
                        {
                            warrior.SetDamage(pair.Value);
                        }
                    }
                    m_currentFuryAction._damages.Clear();

                    GameObject effect = ResourceMgr.LoadResources("Effect/Guozhan/Fx_Toushi_Broken_prefab");
                }
            }
        }
        else 
        {
            // At 8 s the action ends. The LOD0 forcing from _EnterFuryState is undone for the same
            // indices, and CloseDoor shuts the door near _bornPos and restores the normal camera.
            if (m_furyTickedTime > 8)
            {
                if (m_audio != null)
                {
                    m_audio.Stop();
                }

                for (int i = 0; i < m_currentFuryAction._newIndex.Count; i++)
                {
                    CupCountryBattleWarrior warrior = GetWarriorByIndex(ESide.SIDE_Blue, m_currentFuryAction._newIndex[i]);
                    if (warrior != null)
                    {
                        warrior.SetForceLOD0(false);
                    }
                }

                CloseDoor(m_currentFuryAction._bornPos);
                m_furyTickedTime = 0;
                m_currentFuryAction = null;
                m_allyProcessing = false;
            }
            else if (m_furyTickedTime > 2)
            {
                // From 2 s on, the state manager runs again while the new warriors enter.
                m_allyProcessing = true;
            }
        }
    }

    public void AddFuryAction(FuryAction action)
    {
        m_furyActions.AddAction(action);
    }

    /// <summary>
    /// When the queue is empty, the current action is left unchanged and false is returned.
    /// </summary>
    public bool CheckNextFuryAction()
    {
        FuryAction action = m_furyActions.Pop();
        if (action == null)
        {
            return false;
        }
        m_currentFuryAction = action;
        return true;
    }

    /// <summary>
    /// Starts the visuals and sound for an action just taken from the queue. Type 3 brings in
    /// reinforcements: a guide notice if the local side is red, a broadcast and forced LOD0 for
    /// each new blue warrior index, sound, camera focus, and the door nearest _bornPos opening. Any
    /// other type builds fury warriors once and broadcasts the fury state with the acting side.
    /// </summary>
    private void _EnterFuryState()
    {
        if (m_currentFuryAction == null)
        {
            Debug.LogError("Fury Type Error");
            return;
        }

        if (m_currentFuryAction._furyType == 3)
        {
            if (CupCountryConfig.S_SIDE == ESide.SIDE_Red)
            {
                string icon = "npc/icon/npc1006";
                string name = ConstString.UI_CupCountry_Object06;
                string _description = ConstString.UI_CupCountry_Notice06;
                // Random.Range(1, 3) with ints yields 1 or 2, so the voice path ends in 01 or 02.
                string sendId = "CupCountry/voice/notice/ReinforcementsEnter0" + UnityEngine.Random.Range(1, 3).ToString();
                SYSInfoSystem.Instance().AddGuideNotice(icon, name, _description, sendId);
            }
            for (int i = 0; i < m_currentFuryAction._newIndex.Count; i++)
            {
                MessageHelper.Broadcast<int, int, int>(MessageName.MN_CC_FuryState, 3, 1, m_currentFuryAction._newIndex[i]);

                CupCountryBattleWarrior warrior = GetWarriorByIndex(ESide.SIDE_Blue, m_currentFuryAction._newIndex[i]);
                if (warrior != null)
                {
                    warrior.SetForceLOD0(true);
                }
            }

            if (m_audio != null)
            {
                m_audio.clip = Resources.Load("Cupcountry/effect/Reinforcements") as AudioClip;
                m_audio.loop = false;
                m_audio.Play();
            }

            // The camera targets 15 units above the spawn point, lower than the 35 used for the
            // arrow rain.
            m_cameraCtrl.ActivateFocusOnTarget2(m_currentFuryAction._bornPos, m_currentFuryAction._bornPos.y + 15);
            OpenDoor(m_currentFuryAction._bornPos);
            return;
        }

        // If fury warriors already exist, this is skipped, so no new set, broadcast or sound
        // starts for this action.
        if (m_furyWarriors == null)
        {
            m_furyWarriors = new CupCountryFuryWarriors();
            int damage = 0;
            foreach (KeyValuePair<int, int> pair in m_currentFuryAction._damages)
            {
                damage += pair.Value;
            }
            // The fury warriors get a quarter of the summed damage by integer division; for
            // example, damages of 100 and 303 sum to 403 and pass 100.
            m_furyWarriors.Initialize(m_currentFuryAction._furyType, damage / 4);

            MessageHelper.Broadcast<int, int, int>(MessageName.MN_CC_FuryState, m_currentFuryAction._furyType, (int)m_currentFuryAction._miliSide, -1);

            if (m_audio != null)
            {
                if (m_currentFuryAction._furyType == 1)
                {
                    m_audio.clip = Resources.Load("Cupcountry/effect/ArrowSkill") as AudioClip;
                }
                else if (m_currentFuryAction._furyType == 2)
                {
                    m_audio.clip = Resources.Load("Cupcountry/effect/StoneSkill") as AudioClip;
                }
                m_audio.loop = false;
                m_audio.Play();
            }
        }
    }

    /// <summary>
    /// Waits 2 seconds, then returns the camera to normal.
    /// </summary>
    private IEnumerator _ActiveNormalCamera()
    {
        yield return new WaitForSeconds(2);
        m_cameraCtrl.ActivateNormal(false);
        yield break;
    }

    /// <summary>
    /// Order matters here. S_SIDE must be set before _SetSideDependentConfig reads it, and
    /// _InitImposterPool must run before it too, because the blue city-wall branch sets the shadow
    /// angle on m_imposterSystem.
    /// </summary>
    private System.Collections.IEnumerator _Initialize()
    {
        m_bFightingIsPausing = false;
        m_bruteForceFinishBattle = false;
        m_furyActions = new CupCountryFuryActions();

        CupCountryConfig.S_SIDE = (ESide)Singleton<SYSCupCountrySystem>.Instance().GetMyselfSide();
        CupCountryConfig.S_QIANGINFO = false;
        CupCountryConfig.S_QIINFO = false;
        CupCountryConfig.S_GONGINFO = false;
        // Both die times start at the moment loading begins.
        CupCountryConfig.S_ALLY_DIE_TIME = Time.time;
        CupCountryConfig.S_ENEMY_DIE_TIME = Time.time;

        LogicDllInterface.CC_Reset();
        _InitCSV();
        int gongCount = _InitImposterPool();

        // The arrow count equals the capped gong pool size returned by _InitImposterPool, and both
        // statics are set before the arrow pool prefab is loaded.
        BattlefieldArrowPool.ARROW_COUNT = gongCount;
        BattlefieldArrowPool.ARROW_RES = "t_arrow_01";
        GameObject arrowPoolObj = ResourceMgr.LoadResource<GameObject>("ArrowPoolPrefab", true);
        m_arrowPool = arrowPoolObj.GetComponent<BattlefieldArrowPool>();

        m_kWarriors = new CupCountryWarriors();

        // wait till all warriors initialized.
        while (!m_kWarriors.IsInitialized)
            yield return null;

        // Runs only after the warriors finish initializing, because the loop above yields one
        // frame at a time until then.
        _SetSideDependentConfig();

        m_audio = gameObject.AddComponent<AudioSource>();

        MessageHelper.Broadcast<float>(MessageName.MN_LevelLoadedPercent, 0.8f);

        // FSM State Manager

        m_stateMgr = new CupCountryStateManager();

        // From here Update begins ticking; the camera controller, audio source and state manager
        // all exist by now.
        _isInitialized = true;

        Debug.Log("80% loaded");
        MessageHelper.Broadcast<float>(MessageName.MN_LevelLoadedPercent, 1.0f);
        Debug.Log("100% loaded");
        Game.Instance().SetCupCountryBattlefield(this);

        GameObject prefab = ResourceMgr.LoadUIResources("UI/UI_CupCountry_HP_BAR_Prefab");
        UICupCountryHPMgr m_kUIPHBarMgr = prefab.GetComponent<UICupCountryHPMgr>();
    }

    /// <summary>
    /// Creates a new camera controller, replacing any assigned one. It then sets the camera's
    /// movement bounds, start pose and visible trees from S_IS_CITYWALL and S_SIDE. On the city
    /// wall the minimum X depends on the side, -54 for red and -10 for blue, while the maximum X
    /// and the Z bounds are shared.
    /// </summary>
    private void _SetSideDependentConfig()
    {
        m_cameraCtrl = new CameraManager();
        GameObject camOrigin = null;
        if (CupCountryConfig.S_IS_CITYWALL)
        {
            m_cameraCtrl.MOVING_X_MAX_IN_WORLD = CupCountryConfig.S_MOVING_X_MAX_CITY;
            if (CupCountryConfig.S_SIDE == ESide.SIDE_Red)
            {
                m_cameraCtrl.MOVING_X_MIN_IN_WORLD = CupCountryConfig.S_MOVING_X_MIN_CITY_RED;
                camOrigin = GameObject.Find("Cameras/camera_gcz");

                if (m_redTrees != null)
                {
                    m_redTrees.SetActive(true);
                }

                if (m_blueTrees != null)
                {
                    m_blueTrees.SetActive(false);
                }
            }
            else if (CupCountryConfig.S_SIDE == ESide.SIDE_Blue)
            {
                m_cameraCtrl.MOVING_X_MIN_IN_WORLD = CupCountryConfig.S_MOVING_X_MIN_CITY_BLUE;
                camOrigin = GameObject.Find("Cameras/camera_gcz_blue");
                m_imposterSystem.SetShadowAngle(60f);

                if (m_redTrees != null)
                {
                    m_redTrees.SetActive(false);
                }

                if (m_blueTrees != null)
                {
                    m_blueTrees.SetActive(true);
                }
            }
            m_cameraCtrl.MOVING_Z_MAX_IN_WORLD = CupCountryConfig.S_MOVING_Z_MAX_CITY;
            m_cameraCtrl.MOVING_Z_MIN_IN_WORLD = CupCountryConfig.S_MOVING_Z_MIN_CITY;
        }
        else
        {
            camOrigin = GameObject.Find("Cameras/camera_pyz");
            m_cameraCtrl.MOVING_X_MAX_IN_WORLD = CupCountryConfig.S_MOVING_X_MAX_PLAIN;
            m_cameraCtrl.MOVING_X_MIN_IN_WORLD = CupCountryConfig.S_MOVING_X_MIN_PLAIN;
            m_cameraCtrl.MOVING_Z_MAX_IN_WORLD = CupCountryConfig.S_MOVING_Z_MAX_PLAIN;
            m_cameraCtrl.MOVING_Z_MIN_IN_WORLD = CupCountryConfig.S_MOVING_Z_MIN_PLAIN;

            if (m_redTrees != null)
            {
                m_redTrees.SetActive(true);
            }

            if (m_blueTrees != null)
            {
                m_blueTrees.SetActive(false);
            }
        }
        // camOrigin stays null if the named object is missing, or on the city wall when S_SIDE is
        // neither red nor blue. In that case the main camera keeps its pose and an error is
        // logged.
        if (camOrigin == null)
        {
            Debug.LogError("Can't find Cameras/camera_gcz or Cameras/camera_pyz");
        }
        else
        {
            Camera.main.transform.position = camOrigin.transform.position;
            Camera.main.transform.rotation = camOrigin.transform.rotation;
        }
    }

    /// <summary>
    /// Releases the imposter and material singletons, drops the Game reference and lets the
    /// warriors finish. It clears the CupCountryInstance reference and releases that singleton
    /// last.
    /// </summary>
    void OnDestroy()
    {
        ImposterSystem.getInstance().ReleaseResource();
        ImposterSystem.ReleaseInstance();
        Game.Instance().SetCupCountryBattlefield(null);

        MaterialCache.ReleaseInstance();

        if (m_audio != null)
        {
            m_audio.clip = null;
        }
        m_audio = null;

        if (m_kWarriors != null)
        {
            m_kWarriors.OnFinish();
        }
        m_arrowPool = null;
        m_stateMgr = null;
        m_kWarriors = null;
        m_furyWarriors = null;
        m_arrowPool = null;
        m_furyActions = null;

        // hack for fatal kill.
        Singleton<CupCountryInstance>.Instance().BattleField = null;
        Singleton<CupCountryInstance>.Release();
    }

    /// <summary>
    /// Pushes config item 1 into LogicDllInterface. With no battle data nothing is set, and wall
    /// info is set only when the target city ID is positive. The wall and bound arrays are read
    /// from index 1 to 4, the others from 0 to 2.
    /// </summary>
    private void _InitCSV()
    {
        CSVCupCountryConf.Item conf = CSVCupCountryConf.Instance().GetItem(1);

        if (Singleton<SYSCupCountrySystem>.Instance().m_battleData == null)
        {
            return;
        }

        if (Singleton<SYSCupCountrySystem>.Instance().m_battleData.tarCityId > 0)
        {
            LogicDllInterface.CC_SetWallInfo(conf.arrWallInfo[1], conf.arrWallInfo[2], conf.arrWallInfo[3], conf.arrWallInfo[4]);
        }

        LogicDllInterface.CC_SetBound(conf.arrBound[1], conf.arrBound[2], conf.arrBound[3], conf.arrBound[4]);

        LogicDllInterface.CC_AddEnergyStep(conf.arrEngCost[0], conf.arrEngCost[1], conf.arrEngCost[2]);

        LogicDllInterface.CC_SetEnergyRate(conf.arrDmgRate[0], conf.arrDmgRate[1], conf.arrDmgRate[2]);

        LogicDllInterface.CC_SetQixieDmgRate(conf.arrQixieDmg[0], conf.arrQixieDmg[1], conf.arrQixieDmg[2]);

        LogicDllInterface.CC_SetDmg2ZhangongRate(conf.nDmg2Zg);
    }

    /// <summary>
    /// Sizes one imposter pool per unit type from the formation counts of each side's first 10
    /// creatures. Each pool gets headroom and is capped at 3000, and the gong size is returned for
    /// the arrow pool.
    /// </summary>
    private int _InitImposterPool()
    {
        // image system.
        if (m_imposterSystem == null)
        {
            m_imposterSystem = ImposterSystem.getInstance();
        }
        List<sanguoprotocol.CCBattleCreature> fc = Singleton<SYSCupCountrySystem>.Instance().m_battleData.fromCreatures;
        List<sanguoprotocol.CCBattleCreature> tc = Singleton<SYSCupCountrySystem>.Instance().m_battleData.tarCreatures;
        //temp size
        int qiangCount = 0;
        int gongCount = 0;
        int qiCount = 0;
        // Only the first 10 creatures per side count; creatures of any other type add nothing.
        for (int i = 0; i < Mathf.Min(10, fc.Count); i++)
        {
            if (fc[i].miliType == (int)CCMiliType.CC_DllMT_GongBing)
            {
                gongCount += ImposterFormation.FormationCount(CCMiliType.CC_DllMT_GongBing, new Vector3(30, 0, 30), fc[i].zhanli);
            }
            else if (fc[i].miliType == (int)CCMiliType.CC_DllMT_QiangBing)
            {
                qiangCount += ImposterFormation.FormationCount(CCMiliType.CC_DllMT_QiangBing, new Vector3(30, 0, 30), fc[i].zhanli);
            }
            else if (fc[i].miliType == (int)CCMiliType.CC_DllMT_QiBing)
            {
                qiCount += ImposterFormation.FormationCount(CCMiliType.CC_DllMT_QiBing, new Vector3(30, 0, 30), fc[i].zhanli);
            }
        }

        for (int i = 0; i < Mathf.Min(10, tc.Count); i++)
        {
            if (tc[i].miliType == (int)CCMiliType.CC_DllMT_GongBing)
            {
                gongCount += ImposterFormation.FormationCount(CCMiliType.CC_DllMT_GongBing, new Vector3(30, 0, 30), tc[i].zhanli);
            }
            else if (tc[i].miliType == (int)CCMiliType.CC_DllMT_QiangBing)
            {
                qiangCount += ImposterFormation.FormationCount(CCMiliType.CC_DllMT_QiangBing,new Vector3(30, 0, 30), tc[i].zhanli);
            }
            else if (tc[i].miliType == (int)CCMiliType.CC_DllMT_QiBing)
            {
                qiCount += ImposterFormation.FormationCount(CCMiliType.CC_DllMT_QiBing, new Vector3(30, 0, 30), tc[i].zhanli);
            }
        }


        // Fixed headroom is added to the qi and gong pools only.
        qiCount += 200;
        gongCount += 400;

        // For example, a gong count of 1000 becomes 1400 after headroom and stays under the cap,
        // while a raw 2700 would become 3100 and be capped to 3000.
        gongCount = Mathf.Min(3000, gongCount);
        qiCount = Mathf.Min(3000, qiCount);
        qiangCount = Mathf.Min(3000, qiangCount);

        Debug.Log("gongbing Pool Size " + gongCount);
        Debug.Log("qibing Pool Size " + qiCount);
        Debug.Log("qiangbing Pool Size " + qiangCount);

        m_imposterSystem.m_imposterPool = new List<ImposterPoolItem>();

        ImposterPoolItem qiang = new ImposterPoolItem();

        // Only the LOD2 size takes the computed count; the LOD0 and LOD1 sizes are fixed.
        qiang.m_lodDistance = 30f;
        qiang.m_name = "qiangbing";
        qiang.m_lod0PoolSize = 5;
        qiang.m_lod1PoolSize = 5;
        qiang.m_lod2PoolSize = qiangCount;
        qiang.m_lod0Prefab = ResourceMgr.LoadResource<GameObject>("Guozhan/qiangbing_lod0", false);
        qiang.m_animStates = new Dictionary<string, float>();
        qiang.m_animStates.Add("idle2", 8.067f);
        qiang.m_animStates.Add("attack1", 1.033f);
        qiang.m_animStates.Add("run", 0.667f);
        qiang.m_animStates.Add("die", 2.967f);
        qiang.m_animStates.Add("climbup", 1.067f);
        qiang.m_animStates.Add("attack2", 2.167f);

        ImposterPoolItem qi = new ImposterPoolItem();

        qi.m_lodDistance = 20f;
        qi.m_name = "qibing";
        qi.m_lod0PoolSize = 20;
        qi.m_lod1PoolSize = 5;
        qi.m_lod2PoolSize = qiCount;
        qi.m_lod0Prefab = ResourceMgr.LoadResource<GameObject>("Guozhan/qibing_lod0", false);
        qi.m_animStates = new Dictionary<string, float>();
        qi.m_animStates.Add("idle2", 3.967f);
        qi.m_animStates.Add("attack1", 1.333f);
        qi.m_animStates.Add("run", 1f);
        qi.m_animStates.Add("die", 3.333f);
        qi.m_animStates.Add("climbup", 1.067f);
        qi.m_animStates.Add("attack2", 2.167f);

        ImposterPoolItem gong = new ImposterPoolItem();
        gong.m_lodDistance = 30f;
        gong.m_name = "gongbing";
        gong.m_lod0PoolSize = 5;
        gong.m_lod1PoolSize = 5;
        gong.m_lod2PoolSize = gongCount;
        gong.m_lod0Prefab = ResourceMgr.LoadResource<GameObject>("Guozhan/gongbing_lod0", false);
        gong.m_animStates = new Dictionary<string, float>();
        // Gong gets no climbup state, unlike qiang and qi.
        gong.m_animStates.Add("idle2", 5f);
        gong.m_animStates.Add("attack1", 0.933f);
        gong.m_animStates.Add("run", 0.667f);
        gong.m_animStates.Add("die", 3.333f);
        gong.m_animStates.Add("attack2", 1.2f);

        m_imposterSystem.m_imposterPool.Add(qiang);
        m_imposterSystem.m_imposterPool.Add(qi);
        m_imposterSystem.m_imposterPool.Add(gong);

        // Init gets half the total pool size, capped at 1000; for example, 1400 + 500 + 600 =
        // 2500, which halves to 1250 and is capped to 1000.
        m_imposterSystem.Init(Mathf.Min(1000, (gongCount + qiCount + qiangCount) / 2));

        return gongCount;
    }

    // Update is called once per frame
    void Update()
    {
        if (!_isInitialized)
        {
            return;
        }

        float dTime = Time.deltaTime;

        // The state manager runs only when fury handling does not claim the frame; the warriors,
        // imposters and camera update regardless.
        if (!_UpdateFuryState(dTime))
        {
            if (m_stateMgr != null)
            {
                m_stateMgr.Update(dTime);
            }
        }

        if (m_kWarriors != null)
        {
            m_kWarriors.UpdateFSM(dTime);
        }

        if (m_imposterSystem != null)
        {
            m_imposterSystem.Update(dTime);
        }
        if (m_cameraCtrl != null)
        {
            m_cameraCtrl.Update();
        }
    }

    public void ResetWarriorActions(bool setAll = false)
    {
        if (m_kWarriors != null)
        {
            m_kWarriors.ResetActions(setAll);
        }
    }

    /// <summary>
    /// Chooses a door by z: above 24 the right door, below -24 the left door, otherwise the center
    /// door, the same values as S_WALL_Z_CENTER_MIN and MAX. A missing door is ignored. With
    /// autoShut, the closing coroutine is started through Game.Instance() rather than this
    /// component.
    /// </summary>
    public void OpenDoor(Vector3 pos, bool autoShut=false)
    {
        GameObject door = null;
        if (pos.z > 24)
        {
            door = GameObject.Find("doors/right_door");
        }
        else if (pos.z < -24)
        {
            door = GameObject.Find("doors/left_door");
        }
        else
        {
            door = GameObject.Find("doors/center_door");
        }

        Animation[] anims = null;
        if (door != null)
        {
            anims = door.GetComponentsInChildren<Animation>();
            if (anims != null)
            {
                for (int i = 0; i < anims.Length; i++)
                {
                    anims[i].Play("open");
                }
            }
        }

        if (autoShut)
        {
            Game.Instance().StartCoroutine(CloseDoor(anims));
        }
    }

    /// <summary>
    /// Waits 8 seconds, then plays close only on animations that are no longer playing, so an open
    /// animation still running is not cut short.
    /// </summary>
    IEnumerator CloseDoor(Animation[] anims)
    {
        yield return new WaitForSeconds(8.0f);
        
        if (anims != null )
        {
            for (int i = 0; i < anims.Length; i++)
            {
                if (!anims[i].isPlaying)
                {
                    anims[i].Play("close");
                }
            }
        }
    }

    /// <summary>
    /// Uses z thresholds of 10 and -10 to pick the door, then returns the camera to normal even
    /// when no door is found.
    /// </summary>
    void CloseDoor(Vector3 pos)
    {
        GameObject door = null;
        if (pos.z > 10)
        {
            door = GameObject.Find("doors/right_door");
        }
        else if (pos.z < -10)
        {
            door = GameObject.Find("doors/left_door");
        }
        else
        {
            door = GameObject.Find("doors/center_door");
        }

        Animation[] anims = null;
        if (door != null)
        {
            anims = door.GetComponentsInChildren<Animation>();
            if (anims != null)
            {
                for (int i = 0; i < anims.Length; i++)
                {
                    anims[i].Play("close");
                }
            }
        }

        m_cameraCtrl.ActivateNormal(false);
    }

    /// <summary>
    /// Switches the audio source to the settlement clip; warrior audio is stopped only when the
    /// audio source exists.
    /// </summary>
    public void OnBattleFinish()
    {
        if (m_audio != null)
        {
            m_audio.clip = Resources.Load("Cupcountry/effect/Settlement") as AudioClip;
            m_audio.loop = false;
            m_audio.Play();
            m_kWarriors.StopAudio();
        }
    }
}
