/*
 * Drives the fighting phase. Each time more than 0.15 seconds of frame time has built up, it
 * applies the action batch fetched on the previous tick to the battlefield and then fetches the
 * next batch from CupCountryBattleResult. Applying a batch does several things: it resets warrior
 * actions, routes attacker and defender actions to warriors by index, builds fury (energy attack)
 * effects with their damage entries, and adds or replaces defender warriors on revive events. The
 * state moves to the finish id once the battlefield reports the battle over, or once a batch
 * carrying a win side has been applied.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战争大擂台(国战)战斗中状态
/// </summary>
public class CupCountryStateFighting : FSMState
{
	/// <summary>
	/// Seconds since the last batch, reset to 0 after each one. For example, with 0.1 s frames the
	/// sum reaches 0.2 on the second frame, a batch is applied and fetched, and the sum restarts at
	/// 0, discarding the overshoot.
	/// </summary>
	private float							m_fFrameTimeAccumulate;

	/// <summary>
	/// Created once in the constructor with empty lists, so the first tick applies nothing and each
	/// fetched batch is only applied on the following tick.
	/// </summary>
	private CupCountryBattleResult			m_battleResult;
	
	/// <summary>
	/// Raised by setFrameData after it applies a batch whose m_winSide is not BR_None, and read by
	/// CheckTransitions.
	/// </summary>
	private bool							m_battleFinished;

    private bool m_focused;
    private float m_focusTimeAccumulate;

    public enum FRAME_PROCESS_STATE
    {
        FPS_FINISHED,
        FPS_EVENT_BREAK,
    };

    private int m_furyType = 1;

	public CupCountryStateFighting( StateID eID, FSMControl kControl )
		: base( eID, kControl )
	{
		m_battleResult = new CupCountryBattleResult();
	}

	public override void Update( float fDelta )
	{
		// 更新回合
		_UpdateRound( fDelta );
        // 更新镜头聚焦
        _UpdateFocus(fDelta);
	}

    private void _UpdateFocus(float dTime)
    {
    }
	
	public override void Enter()
	{
        // A start-of-fight broadcast comes first, then a guide notice. The integer overload of
        // Random.Range excludes its upper bound, so the voice clip name ends in 1 or 2.
        MessageHelper.Broadcast<int>(MessageName.MN_CC_StartInit, 0);

        string icon = "npc/icon/npc1006";
        string talkMsg = ConstString.UI_CupCountry_Object04;
        string notice = ConstString.UI_CupCountry_Notice14;
        string voice = "CupCountry/voice/notice/EnemyEnter0" + UnityEngine.Random.Range(1, 3) + "";
        SYSInfoSystem.Instance().AddGuideNotice(icon, talkMsg, notice, voice);
    }

    public override StateID CheckTransitions()
	{
        // When the battlefield itself reports the end, the remaining rounds are polled through
        // CalAllRounds so m_winSide holds the final outcome before leaving.
        if (Singleton<CupCountryInstance>.Instance().BattleField.IsBattleFinished())
        {
			m_battleResult.CalAllRounds();
            return StateID.CC_BT_SID_FINISH;
        }

        if ( m_battleFinished )
            return StateID.CC_BT_SID_FINISH;

        // Returning this state's own id keeps the machine in the fighting state.
        return m_eID;
	}
	
	private void _UpdateRound( float fDelta )
	{
        m_fFrameTimeAccumulate += fDelta;

        if ( m_fFrameTimeAccumulate > 0.15f )
        {
            // setFrameData applies the batch fetched on the previous tick, and only after that is
            // the next batch pulled, so batches are shown in order, one per tick.
            if (setFrameData() == FRAME_PROCESS_STATE.FPS_FINISHED)
            {
				m_fFrameTimeAccumulate = 0.0f;

                m_battleResult.ReceiveResult();
            }
        }
	}

    private FRAME_PROCESS_STATE setFrameData()
    {
        if (m_battleResult == null)
        {
            return FRAME_PROCESS_STATE.FPS_FINISHED;
        }

        CupCountryBattlefield kBattlefield = Singleton<CupCountryInstance>.Instance().BattleField;
        // Warrior actions from the previous batch are cleared before the new batch is applied.
        kBattlefield.ResetWarriorActions(false);

        // 处理进攻方数据
        List<CupCountryAction> attackActions = m_battleResult.m_attackActions;
        // Within one batch, every red energy attack whose param2 is 1 shares furyAction (type 1),
        // and every other red energy attack shares furyAction2 (type 2). Each such action hands
        // its object to AddFuryAction again.
        FuryAction furyAction = null;
        FuryAction furyAction2 = null;
        for (int i = 0; i < attackActions.Count; i++)
        {
            CupCountryAction action = attackActions[i];
            if (action != null)
            {
                if (action.m_actionState == CCTroopStateType.CC_ACT_ENERGY_ATTACK)
                {
                    if (action.m_detailParam2 == 1)
                    {
                        if (furyAction == null)
                        {
                            furyAction = new FuryAction();
                        }
                        kBattlefield.AddFuryAction(furyAction);
                        furyAction._furyType = 1;
                        furyAction._miliSide = ESide.SIDE_Red;
                    }
                    else
                    {
                        if (furyAction2 == null)
                        {
                            furyAction2 = new FuryAction();
                        }
                        kBattlefield.AddFuryAction(furyAction2);
                        furyAction2._furyType = 2;
                        furyAction2._miliSide = ESide.SIDE_Red;
                    }
                }
                // Index 100 marks a fury damage entry rather than a warrior. param1 and param2 go
                // to the type-1 fury if this batch has one, otherwise to the type-2 fury, and an
                // entry arriving before any energy attack only logs an error. An energy attack
                // with any other index also falls through to the warrior branch below.
                if (action.m_warriorIndex == 100)
                {
                    if (furyAction != null)
                    {
                        furyAction._damages.Add(action.m_detailParam1, action.m_detailParam2);
                    }
                    else if (furyAction2 != null)
                    {
                        furyAction2._damages.Add(action.m_detailParam1, action.m_detailParam2);
                    }
                    else
                    {
                        Debug.LogError("Fury Damage error Side_red");
                    }
                }
                else
                {
                    // Any other action goes to the red warrior at its index, passing that index
                    // and the first four detail params. An unknown index is logged and skipped.
                    CupCountryBattleWarrior w = kBattlefield.GetWarriorByIndex(ESide.SIDE_Red, action.m_warriorIndex);
                    if (w == null)
                    {
                        Debug.LogError("Attacker index: " + action.m_warriorIndex);
                    }
                    else
                    {
                        w.SetCurrentAction((CCTroopStateType)action.m_actionState,
                            action.m_warriorIndex,
                            action.m_detailParam1,
                            action.m_detailParam2,
                            action.m_detailParam3,
                            action.m_detailParam4) ;
                    }
                }
            }
        }

        // 处理防御方数据
        List<CupCountryAction> defendActions = m_battleResult.m_defendActions;
        // Blue starts with no type-1 fury. furyAction3 (type 3) is created up front so that revive
        // events anywhere in the batch can record new warrior indices and the spawn point on it.
        furyAction = null;
        Vector3 bornPos = Vector3.zero;
        FuryAction furyAction3 = new FuryAction();
        for (int j = 0; j < defendActions.Count; j++)
        {
            CupCountryAction action = defendActions[j];
            if (action != null)
            {
                if (action.m_actionState == CCTroopStateType.CC_ACT_ENERGY_ATTACK)
                {
                    if (action.m_detailParam2 == 1)
                    {
                        if (furyAction == null)
                        {
                            furyAction = new FuryAction();
                        }
                        furyAction._furyType = 1;
                        furyAction._miliSide = ESide.SIDE_Blue;
                        kBattlefield.AddFuryAction(furyAction);
                    }
                    else if (action.m_detailParam2 == 6)
                    {
                        // The type-3 fury takes bornPos as it stands at this event. A revive later
                        // in the batch overwrites _bornPos on the same object.
                        furyAction3._furyType = 3;
                        furyAction3._bornPos = bornPos;
                        kBattlefield.AddFuryAction(furyAction3);
                    }
                    else
                    {
                        Debug.LogError("Side_Blue Toushi Fury State Error");
                    }
                }
                // Blue damage entries (index 100) only go to a type-1 fury. With none in this
                // batch they are logged and dropped.
                if (action.m_warriorIndex == 100)
                {
                    if (furyAction != null)
                    {
                        furyAction._damages.Add(action.m_detailParam1, action.m_detailParam2);
                    }
                    else
                    {
                        Debug.LogError("Fury Damage error Side_blue");
                    }
                }
                else if (action.m_detailParam7 == 1)
                {
                    // param7 equal to 1 marks a revive event. It is only honoured for CC_ACT_BORN;
                    // other states are logged as errors.
                    if (action.m_actionState == CCTroopStateType.CC_ACT_BORN)
                    {
                        // 特殊数据, 复活
                        CupCountryBattleWarrior defender = kBattlefield.GetWarriorByIndex(ESide.SIDE_Blue, action.m_warriorIndex);
                        // The spawn point is (param3, 17.9, param4), and y drops to 0 when z is
                        // beyond ±110 or strictly between -24 and 24. For example, z = 50 keeps y
                        // at 17.9, while z = 10 or z = 120 gives y = 0.
                        bornPos = new Vector3(action.m_detailParam3, 17.9f, action.m_detailParam4);
                        if (bornPos.z > 110f || bornPos.z < -110f ||
                            (bornPos.z > -24f && bornPos.z < 24f))
                        {
                            bornPos.y = 0;
                        }
                        // If there is no blue warrior at that index yet, one is added from param5,
                        // param1, param2 and military type param6. Otherwise the existing warrior
                        // at that index is replaced with the same data.
                        if (defender == null)
                        {
                            CupCountryBattleWarrior war = kBattlefield.AddWarrior(ESide.SIDE_Blue, action.m_detailParam5,
                                                                       action.m_detailParam1, action.m_detailParam2, (CCMiliType)action.m_detailParam6, bornPos);
                            furyAction3._newIndex.Add(war.GetIndex());
                        }
                        else
                        {
                            CupCountryBattleWarrior battleWarrior = kBattlefield.ReplaceWarrior(ESide.SIDE_Blue, action.m_detailParam5,
                                                                       action.m_detailParam1, action.m_detailParam2,
                                                                       (CCMiliType)action.m_detailParam6, bornPos, action.m_warriorIndex);
                            furyAction3._newIndex.Add(battleWarrior.GetIndex());
                        }
                        if (furyAction3 != null)
                        {
                            furyAction3._bornPos = bornPos;
                        }
                        Debug.LogWarning("BornPos " + bornPos + " type:" + (CCMiliType)action.m_detailParam6);
                    }
                    else
                    {
                        Debug.LogError("Born Msg Error");
                    }
                }
                else
                {
                    CupCountryBattleWarrior w = kBattlefield.GetWarriorByIndex(ESide.SIDE_Blue, action.m_warriorIndex);
                    if (w == null)
                    {
                        Debug.LogError("Can't find defender");
                    }
                    else
                    {
                        w.SetCurrentAction((CCTroopStateType)action.m_actionState,
                            action.m_warriorIndex,
                            action.m_detailParam1,
                            action.m_detailParam2,
                            action.m_detailParam3,
                            action.m_detailParam4) ;
                    }
                }
            }
        }
        // m_winSide was set by the same ReceiveResult that produced the batch just applied, so the
        // finish flag is raised only after that final batch has been shown.
        if (m_battleResult.m_winSide != EBattleResult.BR_None)
        {
            // 战斗已经有结果了, 且所有的动作已经处理完成
            m_battleFinished = true;
            // Editor only: logs the three values that CC_GetBattleResult writes back.
            if (Application.isEditor)
            {
                int losew = 0;
                int losedw = 0;
                int tmp = 0;
                LogicDllInterface.CC_GetBattleResult(ref losew, ref losedw, ref tmp);
                Debug.Log("Battle result:" + losew + " " + losedw + " " + tmp);
            }
        }

        return FRAME_PROCESS_STATE.FPS_FINISHED;
    }
}
