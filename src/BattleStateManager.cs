using UnityEngine;

/// <summary>
/// 战斗状态机: the stages of a battle on the battlefield, from the opening show to the exit.
/// </summary>
public class BattleStateManager : FSMControl
{
    /// <summary>
    /// The opening show is the default state; each state names the next one by its StateID.
    /// </summary>
    public BattleStateManager()
    {
        BattleStateShowAround kShowAround = new BattleStateShowAround(StateID.BT_SID_SHOW_AROUND, this);
        m_kMachine.AddState(kShowAround);
        m_kMachine.SetDefaultState(kShowAround);
        m_kMachine.AddState(new BattleStateStartConversation(StateID.BT_SID_BATTLE_START_CONVERSATION, this));
        m_kMachine.AddState(new BattleStateEncourage(StateID.BT_SID_ENCOURAGE, this));
        m_kMachine.AddState(new BattleStateFighting(StateID.BT_SID_FIGHTING, this));
        m_kMachine.AddState(new BattleStateEndConversation(StateID.BT_SID_BATTLE_END_CONVERSATION, this));
        m_kMachine.AddState(new BattleStateResult(StateID.BT_SID_RESULT, this));
        m_kMachine.AddState(new BattleStateLottery(StateID.BT_SID_LOTTERY, this));
        m_kMachine.AddState(new BattleStateActivity(StateID.BT_SID_ACTIVITY, this));
        m_kMachine.AddState(new BattleStateExit(StateID.BT_SID_EXIT, this));
    }

    public void Update(float fDelta)
    {
        m_kMachine.UpdateMachine(fDelta);
    }
}

/// <summary>
/// 开场展示: the camera's opening show over the field, until it completes (or at most a few
/// seconds).
/// </summary>
public class BattleStateShowAround : FSMState
{
    private const float MAX_SHOW_TIME = 4.0f;
    private float m_fTick = 0f;
    private bool m_bGoToNextState = false;

    public BattleStateShowAround(StateID eID, FSMControl kControl)
        : base(eID, kControl)
    {
    }

    public override StateID CheckTransitions()
    {
        if (m_bGoToNextState)
        {
            return StateID.BT_SID_BATTLE_START_CONVERSATION;
        }
        return m_eID;
    }

    public override void Update(float fDelta)
    {
        m_fTick += fDelta;
        if (m_fTick > MAX_SHOW_TIME)
        {
            m_bGoToNextState = true;
        }
    }

    public override void Enter()
    {
        m_fTick = 0f;
        m_bGoToNextState = false;
        EventCenter.Battlefield.OpeningShowCompletedEvent += OnOpeningShowCompleted;
        Battlefield kBattlefield = Game.Instance().GetBattlefield();
        if (kBattlefield.BattleEffectCtlr != null)
        {
            kBattlefield.BattleEffectCtlr.ActivateOpeningShow();
        }
    }

    public override void Exit()
    {
        EventCenter.Battlefield.OpeningShowCompletedEvent -= OnOpeningShowCompleted;
    }

    private void OnOpeningShowCompleted()
    {
        m_bGoToNextState = true;
    }
}

/// <summary>
/// 开始对话: the task system may show its before-battle dialogue now; the battle waits while it
/// is open.
/// </summary>
public class BattleStateStartConversation : FSMState
{
    /// <summary>
    /// Time given to the task system to open its dialogue before the battle goes on.
    /// </summary>
    private const float MIN_WAIT_TIME = 0.5f;
    private float m_fTick = 0f;

    public BattleStateStartConversation(StateID eID, FSMControl kControl)
        : base(eID, kControl)
    {
    }

    public override StateID CheckTransitions()
    {
        if (m_fTick > MIN_WAIT_TIME && Singleton<SYSTaskSystem>.Instance().GetDialogShow() == false)
        {
            return StateID.BT_SID_ENCOURAGE;
        }
        return m_eID;
    }

    public override void Update(float fDelta)
    {
        m_fTick += fDelta;
    }

    public override void Enter()
    {
        m_fTick = 0f;
        Singleton<SYSBattleSystem>.Instance().SetCurBattleDialogState(SYSBattleSystem.BATTLE_CONVERSATION.BC_BATTLE_BEGIN_CONVERSATION);
    }

    public override void Exit()
    {
        Singleton<SYSBattleSystem>.Instance().SetCurBattleDialogState(SYSBattleSystem.BATTLE_CONVERSATION.BC_NONE);
    }
}

/// <summary>
/// 结果: the result screen is up until the player closes it; then the card draw of a won campaign
/// level, the activity's stage, or the exit.
/// </summary>
public class BattleStateResult : FSMState
{
    private bool m_bClosed = false;

    public BattleStateResult(StateID eID, FSMControl kControl)
        : base(eID, kControl)
    {
    }

    public override StateID CheckTransitions()
    {
        if (!m_bClosed)
        {
            return m_eID;
        }
        SYSBattleSystem kBattle = Singleton<SYSBattleSystem>.Instance();
        if (kBattle.m_bWin && !kBattle.GetModeRunning(EDllRunMode.RM_REPLAY) && kBattle.GetCurLevelID() > 0)
        {
            CSVLevel.Item kLevel = CSVLevel.Instance().GetItem(kBattle.GetCurLevelID());
            if (kLevel != null && kLevel.nCardLotteryType > 0)
            {
                return StateID.BT_SID_LOTTERY;
            }
        }
        if (kBattle.GetActivityID() > 0)
        {
            return StateID.BT_SID_ACTIVITY;
        }
        return StateID.BT_SID_EXIT;
    }

    public override void Enter()
    {
        m_bClosed = false;
        MessageHelper.AddListener(MessageName.MN_BattleResultUIClose, OnResultUIClose);
    }

    public override void Exit()
    {
        MessageHelper.RemoveListener(MessageName.MN_BattleResultUIClose, OnResultUIClose);
    }

    private void OnResultUIClose()
    {
        m_bClosed = true;
    }
}

/// <summary>
/// 抽卡: the card draw after a won campaign level, until it is closed.
/// </summary>
public class BattleStateLottery : FSMState
{
    private bool m_bClosed = false;

    public BattleStateLottery(StateID eID, FSMControl kControl)
        : base(eID, kControl)
    {
    }

    public override StateID CheckTransitions()
    {
        if (m_bClosed)
        {
            return StateID.BT_SID_EXIT;
        }
        return m_eID;
    }

    public override void Enter()
    {
        m_bClosed = false;
        MessageHelper.AddListener(MessageName.MN_BattleLotteryUIClose, OnLotteryUIClose);
        Game.Instance().GetBattlefield().ShowBattleLotteryUI();
    }

    public override void Exit()
    {
        MessageHelper.RemoveListener(MessageName.MN_BattleLotteryUIClose, OnLotteryUIClose);
    }

    private void OnLotteryUIClose()
    {
        m_bClosed = true;
    }
}
