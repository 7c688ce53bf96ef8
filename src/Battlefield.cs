/*
 * Drives one battle scene: Awake registers it with Game as the current battlefield and listens for
 * the exit message, and Start builds the warriors, adds the effect pools and equipment manager as
 * components, loads the HUD and health bars, then makes the weather, effect controller and stage
 * machine. Each frame it advances the warriors unless the fight is paused, then the stage machine
 * and the effect controller. The stage states reach it through Game to show the result and lottery
 * screens, and the exit message sends the game back to the last city. OnDestroy releases what it
 * made and unregisters it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战场: the battle scene's root for one battle set up by SYSBattleSystem. It builds the warriors
/// and the effect pools, loads the battle HUD, health bars and effect controller, and runs the
/// battle's stages (opening show, dialogue, encouragement, fighting, closing dialogue, result,
/// lottery or activity, exit) as a state machine; on exit it returns to the last city.
/// </summary>
public class Battlefield : MonoBehaviour
{
    private const string UI_BATTLEFIELD_RES = "UI/UI_BATTLEFIELD_Prefab";
    private const string UI_HP_BAR_RES = "UI/UI_HP_BAR_Prefab";
    private const string UI_BATTLE_RESULT_RES = "UI/UI_BATTLE_RESULT_Prefab";
    private const string UI_BATTLE_LOTTERY_RES = "UI/UI_BATTLEFIELD_LOTTERY_Prefab";
    private const string FX_KAIZHAN_RES = "Battlefield/UiFxKaizhan_Prefab";

    /// <summary>
    /// Null when the HUD prefab failed to load or lacks the component; the getters below check for
    /// that.
    /// </summary>
    public UIBattlefield m_kUIBattlefield = null;
    public SkillTargetsUpdater m_kSkillTargetsUpdater = null;
    /// <summary>
    /// Set from outside; it stops only the warriors' updates, while the stage machine and effect
    /// controller keep running.
    /// </summary>
    public bool m_bFightingIsPausing = false;

    public BattleEffectController BattleEffectCtlr { get; private set; }
    public WeatherManager WeatherMgr { get; private set; }

    private BattleWarriors m_kWarriors = null;
    private BattleStateManager m_kStateMgr = null;
    private UIHPBarMgr m_kUIHPMgr = null;
    private FXPool m_kFxPool = null;
    private SkillFXPool m_kSkillFxPool = null;
    private SkillBuffFxManager m_kSkillBuffFxManager = null;
    private PassiveSkillFxPool m_kPassiveSkillFxPool = null;
    private EquipmentManager m_kEquipmentManager = null;
    private BattleAudioLogic m_kAudioLogic = null;
    /// <summary>
    /// Every screen loaded through LoadUI, kept so OnDestroy can destroy them together.
    /// </summary>
    private List<GameObject> m_kUIObjects = new List<GameObject>();
    private EBattleResult m_eBattleResult = EBattleResult.BR_None;
    /// <summary>
    /// Update does nothing until Start has built the parts, since the fields it uses are null
    /// before then.
    /// </summary>
    private bool m_bInitialized = false;
    /// <summary>
    /// Makes OnExitBattlefield run once, so a second exit message does not load the city again.
    /// </summary>
    private bool m_bExiting = false;

    void Awake()
    {
        // Registered in Awake, ahead of this object's Start; OnDestroy undoes it.
        Game.Instance().SetBattlefield(this);
        MessageHelper.AddListener(MessageName.MN_ExitBattlefield, OnExitBattlefield);
    }

    void Start()
    {
        // The warriors come first: the HUD and the health bars list them when they start.
        m_kWarriors = new BattleWarriors();
        m_kWarriors.Init();
        m_kSkillTargetsUpdater = new SkillTargetsUpdater();

        // The pools and the equipment manager are components of this object, so they go away with
        // it.
        m_kFxPool = gameObject.AddComponent<FXPool>();
        m_kSkillFxPool = gameObject.AddComponent<SkillFXPool>();
        m_kSkillBuffFxManager = gameObject.AddComponent<SkillBuffFxManager>();
        m_kPassiveSkillFxPool = gameObject.AddComponent<PassiveSkillFxPool>();
        m_kEquipmentManager = gameObject.AddComponent<EquipmentManager>();
        m_kAudioLogic = new BattleAudioLogic();

        GameObject kUI = LoadUI(UI_BATTLEFIELD_RES);
        if (kUI != null)
        {
            m_kUIBattlefield = kUI.GetComponent<UIBattlefield>();
        }
        kUI = LoadUI(UI_HP_BAR_RES);
        if (kUI != null)
        {
            m_kUIHPMgr = kUI.GetComponent<UIHPBarMgr>();
        }

        WeatherMgr = new WeatherManager();
        // The effect controller exists before the stage machine is built; the opening-show state's
        // Enter reads it from this battlefield and skips the show when it is null.
        BattleEffectCtlr = new BattleEffectController();
        m_kStateMgr = new BattleStateManager();
        m_eBattleResult = EBattleResult.BR_None;
        m_bInitialized = true;

        // Reports loading as complete, 1.0, once every part is built.
        MessageHelper.Broadcast<float>(MessageName.MN_LevelLoadedPercent, 1.0f);
    }

    void Update()
    {
        if (!m_bInitialized)
        {
            return;
        }
        float fDelta = Time.deltaTime;
        if (!m_bFightingIsPausing)
        {
            m_kWarriors.Update(fDelta);
        }
        m_kStateMgr.Update(fDelta);
        if (BattleEffectCtlr != null)
        {
            BattleEffectCtlr.Update();
        }
    }

    void OnDestroy()
    {
        MessageHelper.RemoveListener(MessageName.MN_ExitBattlefield, OnExitBattlefield);
        if (BattleEffectCtlr != null)
        {
            BattleEffectCtlr.RelaseResource();
            BattleEffectCtlr = null;
        }
        if (WeatherMgr != null)
        {
            WeatherMgr.Release();
            WeatherMgr = null;
        }
        if (m_kWarriors != null)
        {
            m_kWarriors.Release();
        }
        foreach (GameObject kGo in m_kUIObjects)
        {
            if (kGo != null)
            {
                Destroy(kGo);
            }
        }
        m_kUIObjects.Clear();
        // Cleared only while Game still points here, so a battlefield that registered itself later
        // is not unset.
        if (Game.Instance() != null && Game.Instance().GetBattlefield() == this)
        {
            Game.Instance().SetBattlefield(null);
        }
    }

    private GameObject LoadUI(string strRes)
    {
        GameObject kGo = ResourceMgr.LoadUIResources(strRes);
        // A failed load is not tracked and comes back to the caller as null.
        if (kGo != null)
        {
            m_kUIObjects.Add(kGo);
        }
        return kGo;
    }

    // The battle is over and every screen after it is closed: back to the city it started from.
    private void OnExitBattlefield()
    {
        if (m_bExiting)
        {
            return;
        }
        m_bExiting = true;
        // Ends any battle dialogue state before the city scene loads.
        Singleton<SYSBattleSystem>.Instance().SetCurBattleDialogState(SYSBattleSystem.BATTLE_CONVERSATION.BC_NONE);
        Game.Instance().LoadLastCityScene();
    }

    public BattleWarriors GetWarriors()
    {
        return m_kWarriors;
    }

    public UIHPBarMgr GetUIHPMgr()
    {
        return m_kUIHPMgr;
    }

    public FXPool GetFxPool()
    {
        return m_kFxPool;
    }

    public SkillFXPool GetSkillFxPoll()
    {
        return m_kSkillFxPool;
    }

    public SkillBuffFxManager GetSkillBuffFxManager()
    {
        return m_kSkillBuffFxManager;
    }

    public EquipmentManager GetEquipmentManager()
    {
        return m_kEquipmentManager;
    }

    public UIEquipmentTriggerInfo GetEquipmentTriggerInfo()
    {
        return m_kUIBattlefield != null ? m_kUIBattlefield.m_kEquipTriggerInfo : null;
    }

    public BattleAudioLogic GetAudioLogic()
    {
        return m_kAudioLogic;
    }

    public string GetWarrirorsBuffStateDebug()
    {
        return m_kSkillBuffFxManager != null ? m_kSkillBuffFxManager.GetWarrirorsBuffStateDebug() : string.Empty;
    }

    public void SetBattleResult(EBattleResult eResult)
    {
        m_eBattleResult = eResult;
    }

    public BATTLE_RESULT GetBattleResult()
    {
        // A red side win is reported as BR_WIN and a blue side win as BR_LOSE; BR_None or any
        // other result gives BR_NONE.
        switch (m_eBattleResult)
        {
            case EBattleResult.BR_RedSideWin:
                return BATTLE_RESULT.BR_WIN;
            case EBattleResult.BR_BlueSideWin:
                return BATTLE_RESULT.BR_LOSE;
            default:
                return BATTLE_RESULT.BR_NONE;
        }
    }

    /// <summary>
    /// The "battle begins" banner, shown as the fight starts.
    /// </summary>
    public void ShowUIEffectKaizhan()
    {
        GameObject kFx = ResourceMgr.LoadResources(FX_KAIZHAN_RES);
        if (kFx != null)
        {
            kFx.SetActive(true);
            // Removed three seconds later by its own timer; it is not in m_kUIObjects.
            Destroy(kFx, 3.0f);
        }
    }

    /// <summary>
    /// The result screen: win or loss with its stars, the troop and warrior scores.
    /// </summary>
    public void ShowBattleResultUI(bool bWin, int nStars, int nTroopScore, int nMiliScore)
    {
        if (m_kUIBattlefield != null)
        {
            // The skill buttons, warrior buttons and morale bar of the HUD are hidden before the
            // result screen opens over it.
            m_kUIBattlefield.ShowSkillCastBtnRoot(false);
            m_kUIBattlefield.ShowWarriorsBtnRoot(false);
            m_kUIBattlefield.ShowMoraleBar(false);
        }
        // Each call loads a new instance, tracked like the other screens for OnDestroy.
        GameObject kUI = LoadUI(UI_BATTLE_RESULT_RES);
        if (kUI == null)
        {
            return;
        }
        kUI.SetActive(true);
        UIBattleResult kResult = kUI.GetComponent<UIBattleResult>();
        if (kResult != null)
        {
            kResult.ShowResult(bWin, nStars, nTroopScore, nMiliScore);
        }
    }

    /// <summary>
    /// The card draw a won campaign level gives.
    /// </summary>
    public void ShowBattleLotteryUI()
    {
        // Called when the lottery state is entered; that state then waits for
        // MN_BattleLotteryUIClose before moving to the exit.
        GameObject kUI = LoadUI(UI_BATTLE_LOTTERY_RES);
        if (kUI != null)
        {
            kUI.SetActive(true);
        }
    }
}

/// <summary>
/// How a battle ended, as the task system asks it.
/// </summary>
public enum BATTLE_RESULT
{
    BR_WIN,
    BR_LOSE,
    BR_NONE,
}
