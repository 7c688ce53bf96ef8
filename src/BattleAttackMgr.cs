/*
 * Drives parts of a battle: picking targets for one warrior's units, and four battle state-machine
 * states (activity, morale boost, closing dialog, exit). AttackTargetMgr is a thin wrapper over
 * its nested Target, which keeps one list of attacker unit indices per unit of an enemy warrior.
 * It lets at most three attackers share one enemy unit, and it drops entries when a MN_SoldireDead
 * message reports a death on either side. Each state is driven by its FSMControl through Enter,
 * Update, CheckTransitions and Exit. The states mostly show or hide battlefield UI, broadcast
 * pause or exit messages, and move on when a flag, timer or dialog check allows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Each instance belongs to one attacking warrior. SetTargetWarrior must be called before
/// GetUnitAttackTarget, because the lookups read an array that SetTargetWarrior creates.
/// </summary>
public class AttackTargetMgr
{
    public AttackTargetMgr(Warrior kWarrior)
    {
        m_kTarget = new Target(kWarrior);
    }
    public void SetTargetWarrior(int nWarrior)
    {
        m_kTarget.SetTargetWarrior(nWarrior);
    }
    /// <summary>
    /// Returns true with the enemy unit's current position, or false with Vector3.zero when no
    /// enemy unit can take another attacker.
    /// </summary>
    public bool GetUnitAttackTarget(int nUnitAttack, out Vector3 kTargetPos)
    {
        return m_kTarget.GetMyTarget(nUnitAttack, out kTargetPos);
    }
    public void Release()
    {
        m_kTarget.Release();
    }

    public class Target
    {
        /// <summary>
        /// Cap on how many attacker units may share one enemy unit in findClosestAttackableTarget.
        /// </summary>
        private const int MAX_NUM_ATTACKING = 3;

        public Target(Warrior kWarrior)
        {
            m_kWarrior = kWarrior;
            // Subscribed until Release, which the battlefield calls when it lets its warriors go.
            MessageHelper.AddListener<int, int>(MessageName.MN_SoldireDead, OnMSGSoldireDead);
        }
        public void Release()
        {
            MessageHelper.RemoveListener<int, int>(MessageName.MN_SoldireDead, OnMSGSoldireDead);
        }
        /// <summary>
        /// Looks up the warrior by global ID and sizes the array to its unit count, one empty
        /// attacker list per enemy unit. Calling it again throws away all earlier assignments.
        /// </summary>
        public void SetTargetWarrior(int nTarget)
        {
            m_nTargetWarriorGID = nTarget;
            int nWarriorCnt = Game.Instance().GetBattlefield().GetWarriors().GetWarriorByGlobalID(m_nTargetWarriorGID).GetUnitCount();
            m_kTarget = new List<int>[nWarriorCnt];
            for (int i = 0; i < nWarriorCnt; i++)
            {
                m_kTarget[i] = new List<int>();
            }
        }
        /// <summary>
        /// An attacker keeps the target it already has. Only when it has none is a new one chosen
        /// and recorded.
        /// </summary>
        public bool GetMyTarget(int nUnitAttacker, out Vector3 kTargetPos)
        {
            if (!findExitTarget(nUnitAttacker, out kTargetPos))
            {
                if (!assignATarget(nUnitAttacker, out kTargetPos))
                {
                    kTargetPos = Vector3.zero;
                    return false;
                }
                return true;
            }
            return true;
        }
        private bool targetIsAlive(int nTargetUnit)
        {
            return true;
        }
        /// <summary>
        /// Reads the position each time it is called, so the result follows the enemy unit as it
        /// moves.
        /// </summary>
        private Vector3 getTargetPos(int nTargetUnit)
        {
            Warrior kWarrior = Game.Instance().GetBattlefield().GetWarriors().GetWarriorByGlobalID(m_nTargetWarriorGID);
            return kWarrior.GetUnitAt(nTargetUnit).GetPos();
        }
        /// <summary>
        /// Scans every enemy unit's attacker list for this attacker and returns the position of the
        /// first enemy unit that lists it.
        /// </summary>
        private bool findExitTarget(int nUnitAttacker, out Vector3 kTarget)
        {
            for (int i = 0; i < m_kTarget.Length; i++)
            {
                if (!targetIsAlive(i))
                    continue;
                foreach (int unitId in m_kTarget[i])
                {
                    if (nUnitAttacker == unitId)
                    {
                        kTarget = getTargetPos(i);
                        return true;
                    }
                }
            }
            kTarget = Vector3.zero;
            return false;
        }
        //输入进攻者，输出目标位置
        private bool assignATarget(int nUnitAttacker, out Vector3 kTarget)
        {
            int nTargetUnit = -1;
            if (!findClosestAttackableTarget(nUnitAttacker, out nTargetUnit))
            {
                kTarget = Vector3.zero;
                return false;
            }
            // Records the assignment so later calls find it through findExitTarget and count it
            // toward the cap.
            m_kTarget[nTargetUnit].Add(nUnitAttacker);
            kTarget = getTargetPos(nTargetUnit);
            return true;
        }
        /// <summary>
        /// Picks the nearest enemy unit with room for another attacker. Example: counts [3,1,0]
        /// with distances [2,5,4] skip slot 0 because it is full, then take slot 1 at 5, then slot
        /// 2 at 4, so the result is 2. Returns false with -1 when every slot is full or the array
        /// is empty.
        /// </summary>
        private bool findClosestAttackableTarget(int nUnitAttacker, out int nTarget)
        {
            float fMinDistance = float.MaxValue;
            int nMinIndex = -1;
            //找到距离最小的对象（留作调用者调用）
            for (int i = 0; i < m_kTarget.Length; i++)
            {
                if (!targetIsAlive(i))
                    continue;

                //对象的目标个数没超过3个
                if (m_kTarget[i].Count < MAX_NUM_ATTACKING)
                {
                    float fDist = getDistToUnit(nUnitAttacker, i);
                    // The strict less-than keeps the lower index when two distances are equal.
                    if (fDist < fMinDistance)
                    {
                        nMinIndex = i;
                        fMinDistance = fDist;
                    }
                }

            }
            if (nMinIndex == -1)
            {
                nTarget = -1;
                return false;
            }
            nTarget = nMinIndex;
            return true;
        }
        private float getDistToUnit(int nUnitAttacker, int nTargetUnit)
        {
            Vector3 kPos = m_kWarrior.GetUnitAt(nUnitAttacker).GetPos();
            Vector3 kTargetPos = getTargetPos(nTargetUnit);
            return (kPos - kTargetPos).magnitude;
        }
        /// <summary>
        /// Frees the slot this attacker held so another attacker can take it. Returning right after
        /// Remove means the list is not walked again once it has changed.
        /// </summary>
        public void SetAttackerDeath(int nAttackUnit)
        {
            for (int i = 0; i < m_kTarget.Length; i++)
            {
                if (!targetIsAlive(i))
                    continue;
                foreach (int unitId in m_kTarget[i])
                {
                    if (nAttackUnit == unitId)
                    {
                        m_kTarget[i].Remove(unitId);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// The first argument is a warrior's global index and the second is a unit index within
        /// that warrior.
        /// </summary>
        void OnMSGSoldireDead(int nWarriorGlobalIndex, int nUnit)
        {
            // Deaths reported before SetTargetWarrior has created the array are ignored.
            if (m_kTarget == null) return;
            if (nWarriorGlobalIndex == m_nTargetWarriorGID)
            {
                for (int i = 0; i < m_kTarget.Length; i++)
                {
                    if (!targetIsAlive(i))
                        continue;
                    if (nUnit == i)
                        m_kTarget[i].Clear();
                }
            }
            else if (nWarriorGlobalIndex == m_kWarrior.GetGlobalIndex())
            {
                // A dead attacker of our own warrior gives up its place in whatever attacker list
                // holds it.
                SetAttackerDeath(nUnit);
            }
        }
        private Warrior m_kWarrior;
        private List<int>[] m_kTarget;
        private int m_nTargetWarriorGID;
    }
    private Target m_kTarget;

}
/// <summary>
/// Waits for the activity linked to the current battle to finish, then moves to the exit state.
/// </summary>
public class BattleStateActivity : FSMState
{
    public BattleStateActivity(StateID eID, FSMControl kControl)
        : base(eID, kControl)
    {
    }

    public override StateID CheckTransitions()
    {
        if (m_bActivityFinish == true)
            return StateID.BT_SID_EXIT;
        return m_eID;
    }

    public override void Update(float fDelta)
    {
    }

    public override void Enter()
    {
        // Subscribes before the lookups so a finish message sent while the UI opens is not missed.
        // Exit removes the subscription.
        MessageHelper.AddListener(MessageName.MN_BattleActivityFinish, OnActivityFinish);

        int activityID = Singleton<SYSBattleSystem>.Instance().GetActivityID();
        
        CSVActivity.Item item = CSVActivity.Instance().GetItem(activityID);
        // A missing activity record ends the state at once, with no UI shown.
        if (item == null)
        {
            m_bActivityFinish = true;
            return;
        }
        if (item.nType == (int)ActivityType.RICHCARD)
        {
            Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_RichCard);
        }
        else if (item.nType == (int)ActivityType.CARD_GOLD)
        {
            // The gold-card screen is given the activity ID before SetResult is called on it.
            GameObject kUI = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_ACTIVITY_GOLD_CARD);
            UIActivityGoldCard kActivity = kUI.GetComponent<UIActivityGoldCard>();
            kActivity.SetActivityID(activityID);
            kActivity.SetResult();
        }
        else if (item.nType == (int)ActivityType.Draw)
        {
            //大转盘领取碎片活动自动通过不需要任何操作
            m_bActivityFinish = true;
        }
		else if (item.nType == (int)ActivityType.EquipmentStrengthen)
        {
			Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Activity_Equipment_Finish);
        }
    }

    public override void Exit()
    {
        int activityID = Singleton<SYSBattleSystem>.Instance().GetActivityID();
        CSVActivity.Item item = CSVActivity.Instance().GetItem(activityID);
        // Only the rich-card activity needs its data cleared when the state ends. The cast assumes
        // the activity system returns that type for this ID.
        if (item != null && item.nType == (int)ActivityType.RICHCARD)
        {
            SYSAcivityRichCard activity1 = (SYSAcivityRichCard)Singleton<SYSActivitySystem>.Instance().GetAcivity(activityID);
            activity1.Clear();
        }
        MessageHelper.RemoveListener(MessageName.MN_BattleActivityFinish, OnActivityFinish);
    }

    public void OnActivityFinish()
    {
        m_bActivityFinish = true;
    }

    private bool m_bActivityFinish = false;
}
/// <summary>
/// 士气鼓舞状态
/// </summary>
public class BattleStateEncourage : FSMState
{
    public BattleStateEncourage(StateID eID, FSMControl kControl)
        : base(eID, kControl)
    {
       
    }

    /// <summary>
    /// Moves on to the fighting state once the morale screen's time is up or there is no morale to
    /// show.
    /// </summary>
    public override StateID CheckTransitions()
    {
        if (m_bGoToNextState == true)
            return StateID.BT_SID_FIGHTING;
        return m_eID;
    }

    public override void Update(float fDelta)
    {
        m_fTick += fDelta;
        // Counts time spent in this state. It moves on after more than 5 seconds, which is about
        // 300 frames at 60 per second.
        if (m_fTick > 5.0f)
            m_bGoToNextState = true;
    }

    public override void Enter()
    {
        // The encourage morale value is cast to int, dropping any fraction, for display.
        Game.Instance().GetBattlefield().m_kUIBattlefield.ShowEncourageRoot(true, (int)Singleton<SYSBattleSystem>.Instance().m_fEncourageMoral);
        Game.Instance().GetBattlefield().m_kUIBattlefield.ShowSkillCastBtnRoot(false);
        Game.Instance().GetBattlefield().m_kUIBattlefield.ShowWarriorsBtnRoot(false);
        float fMaxMoral = LogicDllInterface.GetMorale(0);
        // Our side (red) is set to the morale value the logic library returns for 0, and the
        // morale bar is then shown.
        Game.Instance().GetBattlefield().GetWarriors().SetMorale(ESide.SIDE_Red, fMaxMoral);//提升我方士气
        Game.Instance().GetBattlefield().m_kUIBattlefield.ShowMoraleBar(true);
        
        // With no encourage morale, the morale screen is hidden again and the 5-second wait is
        // skipped.
        if (Singleton<SYSBattleSystem>.Instance().m_fEncourageMoral <= 0)
        {
            Game.Instance().GetBattlefield().m_kUIBattlefield.ShowEncourageRoot(false);
            m_bGoToNextState = true;
        }
		Game.Instance().GetBattlefield().GetAudioLogic().Play();
    }
    public override void Exit()
    {
        // Puts back the skill and warrior buttons that Enter hid, and sets the first-show flag on
        // the battlefield UI.
        Game.Instance().GetBattlefield().m_kUIBattlefield.ShowEncourageRoot(false);
        Game.Instance().GetBattlefield().m_kUIBattlefield.ShowSkillCastBtnRoot(true);
        Game.Instance().GetBattlefield().m_kUIBattlefield.bFlagFirstShowBtn = true;
        Game.Instance().GetBattlefield().m_kUIBattlefield.ShowWarriorsBtnRoot(true);
    }

    private bool m_bGoToNextState = false;
    private float m_fTick = 0.0f;
};
/// <summary>
/// 结束对话状态
/// </summary>
public class BattleStateEndConversation : FSMState
{
    public BattleStateEndConversation(StateID eID, FSMControl kControl)
        : base(eID, kControl)
    {
    }

    /// <summary>
    /// Goes to the result state as soon as the task system reports that no dialog is showing.
    /// </summary>
    public override StateID CheckTransitions()
    {
        //对话框显示的时候，等待
        if (Singleton<SYSTaskSystem>.Instance().GetDialogShow() == false)
            return StateID.BT_SID_RESULT;
        return m_eID;
    }

    public override void Update(float fDelta)
    {

    }

    public override void Enter()
    {
        // The logic library reports a red-side win as 1. Any other value tints the main camera
        // grey, if it has a GrayscaleEffect.
        bool redWin = LogicDllInterface.GetRedSideWin() == 1;
        if (!redWin)
        {
            GrayscaleEffect effect = Camera.main.GetComponent<GrayscaleEffect>();

            if (effect)
            {
                effect.enabled = true;
            }
        }
        Singleton<SYSBattleSystem>.Instance().SetCurBattleDialogState(SYSBattleSystem.BATTLE_CONVERSATION.BC_BATTLE_END_CONVERSATION);
        // Pauses the battle while the closing dialog runs. Exit broadcasts the matching unpause.
        MessageHelper.Broadcast(MessageName.MN_BattlePause, true);
        Game.Instance().GetBattlefield().BattleEffectCtlr.ActivateBackstage();
    }
    public override void Exit()
    {
        // Stars and the win flag are read only now, after the dialog ends, and passed to the
        // battlefield's result screen.
        int nStar1 = 0, nStar2 = 0, nStar3 = 0;
        bool bwin = LogicDllInterface.GetRedSideWin() == 1;
        LogicDllInterface.GetBattleStars(ref nStar1, ref nStar2, ref nStar3);
        Game.Instance().GetBattlefield().ShowBattleResultUI(bwin, nStar1, nStar2, nStar3);
        Singleton<SYSBattleSystem>.Instance().SetCurBattleDialogState(SYSBattleSystem.BATTLE_CONVERSATION.BC_NONE);
        MessageHelper.Broadcast(MessageName.MN_BattlePause, false);
    }
};
/// <summary>
/// 退出状态
/// </summary>
public class BattleStateExit : FSMState
{
    public BattleStateExit(StateID eID, FSMControl kControl)
        : base(eID, kControl)
    {
    }

    /// <summary>
    /// Terminal state: it never asks to move to another state.
    /// </summary>
    public override StateID CheckTransitions()
    {
        return m_eID;
    }

    public override void Update(float fDelta)
    {

    }

    public override void Enter()
    {
        // After a won guild or global fight, the stored defeated-enemy string is cleared before
        // the exit message goes out.
        if (Singleton<SYSGuildAndGlobleInterface>.Instance().m_bFighting && Singleton<SYSBattleSystem>.Instance().m_bWin)
        {
            Singleton<SYSGuildAndGlobleInterface>.Instance().m_sDefeatEnemy = string.Empty;
        }
        MessageHelper.Broadcast(MessageName.MN_ExitBattlefield);
    }
    public override void Exit()
    {

    }
};
