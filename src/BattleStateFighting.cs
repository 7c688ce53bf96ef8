/*
 * Plays back server-sent battle results as one state of a state machine. Each update adds time,
 * scaled by UIBattlefield.Speed during guild or global fights, and once more than 0.2 has built up
 * it walks the actions of the current result's first frame: warrior moves, damage, skills, traps,
 * deaths and PK duels. A skill cast, or a death that setFrameData counts as a break, stops the
 * walk, and the next update resumes from the saved action index. Only a fully played frame
 * advances LogicDllInterface to the next round and pulls a new result. Finishing waits for both
 * the DLL's finished flag and a WAR_WIN action, then a 1.5 delay; it then writes a verify.txt dump
 * and lets CheckTransitions leave the state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class BattleStateFighting : FSMState
{
    /// <summary>
    /// Return value of setFrameData. FPS_FINISHED means the frame's actions are done, or there was
    /// nothing to play, so the round may advance. FPS_EVENT_BREAK means playback stopped after a
    /// skill cast or a hero death, and m_nCurActionIndex holds where to resume.
    /// </summary>
    public enum FRAME_PROCESS_STATE
    {
        FPS_FINISHED,                           // 完成
        FPS_EVENT_BREAK,                        // 事件中断
    }
 
    /// <summary>
    /// The accumulated time that must be exceeded before setFrameData runs. It is also the duration
    /// handed to CommanderGoto, so a WAR_MOVE_TO walk spans one playback step.
    /// </summary>
    private const float FIXED_FRAME_TIME = 0.2f;
    /// <summary>
    /// Set only by Pause and Resume. While it is true, Update returns before accumulating time, so
    /// both frame playback and the finishing countdown freeze.
    /// </summary>
    private bool m_bPaused = false;  //战斗暂停

    /// <summary>
    /// The round number read back from LogicDllInterface after each advance and broadcast with
    /// MN_BattleFrameChanged. It is not incremented locally.
    /// </summary>
    private int m_nCurFrameIndex = 0;
    /// <summary>
    /// Where the next setFrameData call starts in the frame's action list. It is nonzero only
    /// between a break and its resume, and it returns to 0 when a frame completes or has no action
    /// list.
    /// </summary>
    private int m_nCurActionIndex = 0;
    /// <summary>
    /// Cleared only after a finished frame. After a break it stays above FIXED_FRAME_TIME, so the
    /// very next update resumes the same frame without waiting again.
    /// </summary>
    private float m_fFrameTimeAccumulate = 0.0f;

    /// <summary>
    /// Terminal flag. Once it is set, checkFinished returns at once and CheckTransitions moves to
    /// the end-conversation state.
    /// </summary>
    private bool m_bBattleFinished = false;
    /// <summary>
    /// Set when the DLL reports the battle over. From then on checkFinished stops polling the DLL
    /// and only runs the countdown.
    /// </summary>
    private bool m_bDeferredFinishing = false;
    /// <summary>
    /// Latched by the first WAR_WIN action in setWin. The deferred countdown does not start until
    /// it is true, even if the DLL already reports the battle finished.
    /// </summary>
    private bool m_bOneWinned = false;
    /// <summary>
    /// True between WAR_PK_START and WAR_PK_END. OnPKFinished ignores the PK-finish message while
    /// it is false.
    /// </summary>
    private bool m_bPKStart = false;

    /// <summary>
    /// Accumulated from UnityEngine.Time.deltaTime rather than the speed-scaled delta, so the 1.5
    /// delay before the final result does not follow UIBattlefield.Speed.
    /// </summary>
    private float m_fDefferredTick = 0f;

    //考滤技能优先，当释放技能的时候，先不调用GoNextRound，要释放完技能才继续；所以记录下技能的施放者；
    private int m_nRedSkillCaster = -1;

    public BattleStateFighting(StateID eID, FSMControl kControl)
        : base(eID, kControl)
    {
    }

    /// <summary>
    /// Polled by the state machine. It returns this state's own ID to stay put, and the only way
    /// out is m_bBattleFinished, which checkFinished sets at the end of the deferred countdown.
    /// </summary>
    public override StateID CheckTransitions()
    {
        if (m_bBattleFinished)
        {
            return StateID.BT_SID_BATTLE_END_CONVERSATION; //战斗结论阶段
        }

        return m_eID;
    }

    /// <summary>
    /// The delta is passed unchanged to updateBattleRound, which applies any speed scaling. A
    /// paused state does no playback and no finish check.
    /// </summary>
    public override void Update(float fDelta)
    {
        if (m_bPaused)
        {
            return; // 全局暂停
        }

        updateBattleRound(fDelta);
    }

    /// <summary>
    /// Registers three message handlers and starts the opening UI effect and the normal effect
    /// mode. The generic argument types here must match those used in OnDestroy for each message
    /// name.
    /// </summary>
    public override void Enter()
    {
        // MN_RequestSkillCast carries a caster ID. OnMSGRequestCastSkill keeps only the first one
        // until the next round advance consumes it.
        MessageHelper.AddListener<bool>(MessageName.MN_BattlePause, OnMsgBattlePause);
        MessageHelper.AddListener<int>(MessageName.MN_RequestSkillCast, OnMSGRequestCastSkill);
        MessageHelper.AddListener(MessageName.MN_BattlePKFinish, OnPKFinished);
        Game.Instance().GetBattlefield().ShowUIEffectKaizhan();
        GetBattlefield().BattleEffectCtlr.ActivateNormal();
    }

    public override void Exit()
    {
        // 战斗结束上传战报
        Singleton<SYSBattleSystem>.Instance().SendRealBattleInfo();
    }

    /// <summary>
    /// Mirrors the three AddListener calls in Enter, with the same message names, handlers and
    /// generic arguments.
    /// </summary>
    void OnDestroy()
    {
        MessageHelper.RemoveListener<bool>(MessageName.MN_BattlePause, OnMsgBattlePause);
        MessageHelper.RemoveListener<int>(MessageName.MN_RequestSkillCast, OnMSGRequestCastSkill);
        MessageHelper.RemoveListener(MessageName.MN_BattlePKFinish, OnPKFinished);
    }

    /// <summary>
    /// Every battlefield access in this class goes through the Game singleton, so each call
    /// re-reads the current battlefield.
    /// </summary>
    private Battlefield GetBattlefield()
    {
        return Game.Instance().GetBattlefield();
    }

    /// <summary>
    /// Pausing sets four things: this state's flag, the skill-target updater, all warriors, and the
    /// battlefield's public m_bFightingIsPausing flag. Resume undoes the same four.
    /// </summary>
    public void Pause()
    {
        m_bPaused = true;
        GetBattlefield().m_kSkillTargetsUpdater.Pause();
        GetBattlefield().GetWarriors().Pause();
        GetBattlefield().m_bFightingIsPausing = true;
    }

    public void Resume()
    {
        m_bPaused = false;
        GetBattlefield().m_kSkillTargetsUpdater.Resume();
        GetBattlefield().GetWarriors().Resume();
        GetBattlefield().m_bFightingIsPausing = false;
    }
    
    // 根据进度更新战斗回合
    private void updateBattleRound(float fDelta)
    {
        // During guild or global fights, time is scaled by UIBattlefield.Speed. For example, Speed
        // 2 with a delta of 0.05 adds 0.1 per update, so the strict 0.2 threshold is passed on
        // about the third update. Otherwise the raw delta is used.
        if (Singleton<SYSGuildAndGlobleInterface>.Instance().m_bFighting)
        {
            m_fFrameTimeAccumulate += UIBattlefield.Speed * fDelta;
        }
        else
        {
            m_fFrameTimeAccumulate += fDelta;
        }

        // The comparison is strictly greater than. A break returns without resetting the
        // accumulator, so the frame resumes on the next update.
        if (m_fFrameTimeAccumulate > FIXED_FRAME_TIME)
        {
            // The round advances only when every action of the frame has been played. A break
            // leaves the DLL on the same round.
            if (setFrameData() == FRAME_PROCESS_STATE.FPS_FINISHED)
            {
                m_fFrameTimeAccumulate = 0.0f;
                // The pending red skill caster is handed to the round advance, or -1 when there is
                // none. It is cleared only after this call, so a request that arrives while a
                // frame is still breaking goes into the next advance.
                LogicDllInterface.GoNextRound(m_nRedSkillCaster);         // 订阅切换回合！
                Singleton<SYSBattleSystem>.Instance().RecieveBattleResult();

                // The index is taken from the DLL after the advance instead of being counted here,
                // so it stays in step with the logic even when OnPKFinished forces extra advances.
                m_nCurFrameIndex = LogicDllInterface.GetCurResolvedRound();
                MessageHelper.Broadcast(MessageName.MN_BattleFrameChanged, m_nCurFrameIndex);

                // Skill targets are refreshed after the round change and the broadcast, so they
                // see the new round.
                _checkSkillTargets();
                // The caster request is consumed exactly once. OnMSGRequestCastSkill accepts a new
                // request only while this is -1.
                m_nRedSkillCaster = -1;
            }
        }        

        // Runs on every unpaused update, whether or not a frame was processed this time.
        checkFinished();
    }

    /// <summary>
    /// Finishing has two phases. The first phase polls the DLL until it reports the end, then sets
    /// m_bDeferredFinishing. The second phase waits for a WAR_WIN action and then 1.5 of
    /// Time.deltaTime before recording the result and setting m_bBattleFinished.
    /// </summary>
    private void checkFinished()
    {
        if (m_bBattleFinished)
        {
            return;
        }
        
        // Once deferred finishing has started, this branch always returns, so the DLL's finished
        // flag is never polled again.
        if (m_bDeferredFinishing)
        {
            // If the DLL reports the end but no WAR_WIN action has been played yet, the countdown
            // does not start. Playback keeps running until setWin sets the latch.
            if (!m_bOneWinned)
            {
                return;
            }

            // The countdown adds Time.deltaTime, not the fDelta that was passed in, so it runs the
            // same at any playback speed.
            m_fDefferredTick += UnityEngine.Time.deltaTime;
            if (m_fDefferredTick >= 1.5f)
            {
                m_bBattleFinished = true;
                // The battle system is updated before the result is set. Red wins only when
                // GetRedSideWin returns exactly 1; any other value records a blue win.
                Singleton<SYSBattleSystem>.Instance().UpdateBattleState();
                if( LogicDllInterface.GetRedSideWin() == 1 ) {
                    Game.Instance().GetBattlefield().SetBattleResult(EBattleResult.BR_RedSideWin);
                } else {
                    Game.Instance().GetBattlefield().SetBattleResult(EBattleResult.BR_BlueSideWin);
                }
                // The StreamWriter(string) constructor overwrites verify.txt in persistentDataPath
                // on each finished battle. The using block flushes and closes the file even if
                // building the content throws.
                using (StreamWriter write = new StreamWriter(Path.Combine(Application.persistentDataPath, "verify.txt")))
                {
                    // The locals below are reused as ref outputs for every GetVerifyData call;
                    // their values are only starting values.
                    int time = LogicDllInterface.GetVerifyFrameCount();
                    int camp = -1;
                    int templeteLevel = 0;
                    float culture = 0;
                    float currentRage = 0;
                    float totalRage = 0;
                    float force = 0;
                    float intelligence = 0;
                    float morale = 0;
                    string content = string.Empty;
                    // The header line (the battle data id, then the red-win value) is written only
                    // when m_kBattleData exists. Otherwise the dump starts directly with the
                    // sampled frames.
                    if(Singleton<SYSBattleSystem>.Instance().m_kBattleData != null)
                        content = Singleton<SYSBattleSystem>.Instance().m_kBattleData.id + "\n"  + LogicDllInterface.GetRedSideWin() + "\n";
                    string realContent = string.Empty;
                    float redMorale = 0;
                    float blueMorale = 0;
                    // Only every fifth verify frame is sampled. With 12 frames, the samples are
                    // frames 0, 5 and 10.
                    for (int i = 0; i < time; i+=5)
                    {
                        // For each sampled frame, the loop below reads every entry and resets the
                        // per-side morale and the entry text.
                        int count = LogicDllInterface.GetVerifyFrameDataCount(i);
                        redMorale = 0;
                        blueMorale = 0;
                        realContent = string.Empty;
                        for (int j = 0; j < count; j++)
                        {
                            LogicDllInterface.GetVerifyData(i, j, ref camp, ref templeteLevel, ref culture, ref currentRage, ref totalRage, ref force, ref intelligence, ref morale);
                            // Each side's morale comes from its first entry with a nonzero morale,
                            // since 0 doubles as "not yet set". A side whose entries all have zero
                            // morale prints 0.
                            if (redMorale == 0 && LogicDllInterface.GetSide(camp) == ESide.SIDE_Red)
                                redMorale = morale;
                            else if (blueMorale == 0 && LogicDllInterface.GetSide(camp) == ESide.SIDE_Blue)
                                blueMorale = morale;
                            // Each entry takes two lines. The first holds the camp, template
                            // level, and the culture and rage values truncated to int. The second
                            // starts with a space and holds force and intelligence in "G" format.
                            realContent += string.Format("{0} {1} {2} {3} {4}\n {5} {6}\n", camp, templeteLevel, (int)culture, (int)currentRage, (int)totalRage, force.ToString("G"), intelligence.ToString("G"));
                        }
                        // Each sample block starts with a line holding the frame index, red morale
                        // and blue morale, followed by that frame's entry lines.
                        content += string.Format("{0} {1} {2}\n{3}\n", i, redMorale.ToString("G"), blueMorale.ToString("G"), realContent);
                    }
                    write.Write(content);
                }
            }
            // While in the deferred phase, every call ends here, whether or not the countdown has
            // finished.
            return;
        }

        // Only the value 1 starts deferred finishing; any other value keeps the battle playing.
        if (LogicDllInterface.GetBattleFinished() == 1)
        {
            m_bDeferredFinishing = true;
        }
    }
    
    //战斗中设置各种动作
    private FRAME_PROCESS_STATE setFrameData()
    {
        // A missing result, a missing frame list or an empty frame list all count as finished. The
        // round still advances, so the DLL keeps stepping even when there is nothing to show.
        if (null == Singleton<SYSBattleSystem>.Instance().m_kBattleResult)
        {
            return FRAME_PROCESS_STATE.FPS_FINISHED;
        }

        // Only the first frame of each result is ever read. A later frame in the list is never
        // played.
        int nCurSubFrameIndex = 0;

        if (null == Singleton<SYSBattleSystem>.Instance().m_kBattleResult.frames)
        {
            Debug.LogError("frames = null");
            return FRAME_PROCESS_STATE.FPS_FINISHED;
        }

        if (Singleton<SYSBattleSystem>.Instance().m_kBattleResult.frames.Count == 0)
        {
            Debug.LogError(" frame count = 0");
            return FRAME_PROCESS_STATE.FPS_FINISHED;
        }

        List<sanguoprotocol.SCBattleResult.Action> kActions = 
            Singleton<SYSBattleSystem>.Instance().m_kBattleResult.frames[nCurSubFrameIndex].actions;
        
        // Attributes are applied before the null-actions check, so force, intelligence and morale
        // update even on frames without actions. They are also reapplied each time a broken frame
        // resumes.
        setWarriorsAttributes(Singleton<SYSBattleSystem>.Instance().m_kBattleResult.frames[nCurSubFrameIndex]);

        // A frame with no action list resets the resume index and finishes, which lets the round
        // advance.
        if (null == kActions)
        {
            m_nCurActionIndex = 0;
            return FRAME_PROCESS_STATE.FPS_FINISHED;
        }

        // Per-warrior self state is cleared only when a frame starts, not when it resumes after a
        // break. This keeps the state set by actions played before the break.
        if (m_nCurActionIndex == 0)
        {
            Game.Instance().GetBattlefield().GetWarriors().ClearSelfState(ESide.SIDE_Red);
            Game.Instance().GetBattlefield().GetWarriors().ClearSelfState(ESide.SIDE_Blue);
        }

        int nActionCount = kActions.Count;

        // The loop dispatches each action on actionType. Null actions, WAR_TEMPLE and any type not
        // listed are skipped without effect.
        for (int nIndex = m_nCurActionIndex; nIndex < nActionCount; ++nIndex)
        {
            if (null == kActions[nIndex])
            {
                continue;
            }

            if ((sanguoprotocol.SCBattleResult.Action.Type)kActions[nIndex].actionType ==
                sanguoprotocol.SCBattleResult.Action.Type.WAR_TEMPLE)
            {
                continue;
            }
            else if ((sanguoprotocol.SCBattleResult.Action.Type)kActions[nIndex].actionType ==
                sanguoprotocol.SCBattleResult.Action.Type.WAR_EQUIP)
            {
                setEquipment(kActions[nIndex]);
            }
            else if ((sanguoprotocol.SCBattleResult.Action.Type)kActions[nIndex].actionType ==
                sanguoprotocol.SCBattleResult.Action.Type.WAR_EQUIP_TRIGGER)
            {
                setEquipmentTrigger(kActions[nIndex]);
            }
            else if ((sanguoprotocol.SCBattleResult.Action.Type)kActions[nIndex].actionType ==
                sanguoprotocol.SCBattleResult.Action.Type.WAR_EQUIP_EFFECT)
            {
                setEquipmentEffect(kActions[nIndex]);
            }
            else if ((sanguoprotocol.SCBattleResult.Action.Type)kActions[nIndex].actionType ==
                sanguoprotocol.SCBattleResult.Action.Type.WAR_MOVE)
            {
                // A WAR_MOVE action sets the group move action and then calls Idle on the same
                // warrior. The warrior is looked up separately for each call.
                GetBattlefield().GetWarriors().GetWarriorByGlobalID(kActions[nIndex].warriorID).SetAction(Warrior.eGroupAction.GA_MOVE);
                GetBattlefield().GetWarriors().GetWarriorByGlobalID(kActions[nIndex].warriorID).Idle();
            }
            else if ((sanguoprotocol.SCBattleResult.Action.Type)kActions[nIndex].actionType ==
                     sanguoprotocol.SCBattleResult.Action.Type.WAR_MOVE_TO)
            {

                // Server posx and posy map to the ground plane as x and z with y at 0, and the
                // commander walks there over one playback step.
                Vector3 pos = new Vector3(kActions[nIndex].posx, 0, kActions[nIndex].posy);
                GetBattlefield().GetWarriors().GetWarriorByGlobalID(kActions[nIndex].warriorID).CommanderGoto(pos, FIXED_FRAME_TIME);
                GetBattlefield().GetWarriors().GetWarriorByGlobalID(kActions[nIndex].warriorID).SetAction(Warrior.eGroupAction.GA_MOVE);
                     }
			else if ((sanguoprotocol.SCBattleResult.Action.Type)kActions[nIndex].actionType == 
					sanguoprotocol.SCBattleResult.Action.Type.WAR_ATTACK)
			{
				setAttack(kActions[nIndex]);
			}
			else if ((sanguoprotocol.SCBattleResult.Action.Type) kActions[nIndex].actionType == 
					sanguoprotocol.SCBattleResult.Action.Type.WAR_SKILL)
			{
				// After a skill cast, the frame stops and resumes at the next action. For example,
				// with actions [move, skill, attack], the first call plays move and skill, saves
				// index 2 and breaks; the next update plays attack and finishes. This happens even
				// if setSkillCast returned early.
				setSkillCast(kActions[nIndex]);
                m_nCurActionIndex = nIndex + 1;
				return FRAME_PROCESS_STATE.FPS_EVENT_BREAK;
			}
            else if ((sanguoprotocol.SCBattleResult.Action.Type)kActions[nIndex].actionType ==
                    sanguoprotocol.SCBattleResult.Action.Type.WAR_DEATH)
            {
                // A death breaks playback only when setDead returns true, which means a
                // non-creature warrior was found and its death effect started. A creature death or
                // a missing warrior lets the loop continue.
                if(setDead(kActions[nIndex]))
                {
                    m_nCurActionIndex = nIndex + 1;
                    return FRAME_PROCESS_STATE.FPS_EVENT_BREAK;
                }
            }
            else if ((sanguoprotocol.SCBattleResult.Action.Type)kActions[nIndex].actionType ==
                    sanguoprotocol.SCBattleResult.Action.Type.WAR_CURE)
            {
                setCure(kActions[nIndex]);
            }
            else if ((sanguoprotocol.SCBattleResult.Action.Type)kActions[nIndex].actionType ==
                    sanguoprotocol.SCBattleResult.Action.Type.WAR_WIN)
            {
                setWin(kActions[nIndex]);
            }
            else if ((sanguoprotocol.SCBattleResult.Action.Type)kActions[nIndex].actionType ==
                    sanguoprotocol.SCBattleResult.Action.Type.WAR_PK_START)
            {
                setPKStart(kActions[nIndex]);
            }
            else if ((sanguoprotocol.SCBattleResult.Action.Type)kActions[nIndex].actionType ==
                    sanguoprotocol.SCBattleResult.Action.Type.WAR_PK_END)
            {
                setPKEnd(kActions[nIndex]);
            }
            else if ((sanguoprotocol.SCBattleResult.Action.Type)kActions[nIndex].actionType ==
                    sanguoprotocol.SCBattleResult.Action.Type.PASSIVE_PLAY)
            {
                setPassive(kActions[nIndex]);
            }
            else if ((sanguoprotocol.SCBattleResult.Action.Type)kActions[nIndex].actionType ==
                    sanguoprotocol.SCBattleResult.Action.Type.WAR_JIANGHUN)
            {
                // Adds this action's value to the per-warrior jianghun statistic held by
                // SYSBattleSystem.
                Singleton<SYSBattleSystem>.Instance().AddJianghunAccStat(kActions[nIndex].warriorID, kActions[nIndex].actionValue);
            }
        }
        // Reached only when every action ran without a break, so the next frame starts from its
        // first action.
        m_nCurActionIndex = 0;
        return FRAME_PROCESS_STATE.FPS_FINISHED;
    }

    /// <summary>
    /// The action value, cast to EDamageType, selects the attacker's group action and how each
    /// target is handled. Every branch negates the target's detailValue before passing it to
    /// HpChangeDecrese. If the attacker is not found, nothing is applied, not even damage to the
    /// targets.
    /// </summary>
    private void setAttack(sanguoprotocol.SCBattleResult.Action kAction)
    {
        EDamageType eDamageType = (EDamageType)kAction.actionValue;
        Warrior kAttacker = GetBattlefield().GetWarriors().GetWarriorByGlobalID(kAction.warriorID);
        if (null == kAttacker)
        {
            return;
        }
        // Charge attacks push each victim along the direction from the attacker's commander to the
        // victim's commander. For example, an attacker at (0,0,0) and a victim at (3,0,4) give a
        // direction of (0.6,0,0.8).
        if (eDamageType == EDamageType.DT_Tuji ||
            eDamageType == EDamageType.DT_Chongfeng)
        {
            kAttacker.SetAction(Warrior.eGroupAction.GA_TUJI);
            Vector3 vSrcPos = kAttacker.GetCommander().GetPos();

            for (int nIndex = 0; nIndex < kAction.targetWarriors.Count; ++nIndex)
            {
                Warrior kVictim =
                    GetBattlefield().GetWarriors().GetWarriorByGlobalID(kAction.targetWarriors[nIndex].targetID);
                if (null == kVictim)
                {
                    Debug.LogError("cant find victim");
                    continue;
                }

                kVictim.HpChangeDecrese(-kAction.targetWarriors[nIndex].detailValue, eDamageType, true);

                Vector3 vTargetPos = kVictim.GetCommander().GetPos() - vSrcPos;
                kVictim.SetSufferTuji(vTargetPos.normalized);
            }

            // The attack effect is played once, after every victim has been handled, with the
            // damage type of the action.
            GetBattlefield().GetWarriors().GetWarriorByGlobalID(kAction.warriorID).PlayAttackEffect(eDamageType);
        }
        else if (eDamageType == EDamageType.DT_Yingji)
        {
            // The Yingji branch damages each victim and marks it as suffering Yingji; no direction
            // is computed.
            kAttacker.SetAction(Warrior.eGroupAction.GA_YINGJI);
            for (int nIndex = 0; nIndex < kAction.targetWarriors.Count; ++nIndex)
            {
                Warrior kVictim =
                    GetBattlefield().GetWarriors().GetWarriorByGlobalID(kAction.targetWarriors[nIndex].targetID);
                if (null == kVictim)
                {
                    continue;
                }

                kVictim.HpChangeDecrese(-kAction.targetWarriors[nIndex].detailValue, eDamageType, true);

                kVictim.SetSufferYingji();
            }

            GetBattlefield().GetWarriors().GetWarriorByGlobalID(kAction.warriorID).PlayAttackEffect(EDamageType.DT_Yingji);
        }
        else if (eDamageType == EDamageType.DT_Qiangjian ||
                    eDamageType == EDamageType.DT_Zhanpo)
        {
            // Qiangjian and Zhanpo share one group action and only apply damage to the targets.
            kAttacker.SetAction(Warrior.eGroupAction.GA_QIANGJIAN);
            for (int nIndex = 0; nIndex < kAction.targetWarriors.Count; ++nIndex)
            {
                Warrior kVictim =
                    GetBattlefield().GetWarriors().GetWarriorByGlobalID(kAction.targetWarriors[nIndex].targetID);
                if (null == kVictim)
                {
                    continue;
                }

                kVictim.HpChangeDecrese(-kAction.targetWarriors[nIndex].detailValue, eDamageType, true);
            }

            GetBattlefield().GetWarriors().GetWarriorByGlobalID(kAction.warriorID).PlayAttackEffect(eDamageType);
        }
        else if (eDamageType == EDamageType.DT_Guanchuansheji ||
            eDamageType == EDamageType.DT_Jianluan)
        {
            // Guanchuansheji and Jianluan share the GA_GUANSHE action and only apply damage to the
            // targets.
            kAttacker.SetAction(Warrior.eGroupAction.GA_GUANSHE);

            for (int nIndex = 0; nIndex < kAction.targetWarriors.Count; ++nIndex)
            {
                Warrior kVictim =
                    GetBattlefield().GetWarriors().GetWarriorByGlobalID(kAction.targetWarriors[nIndex].targetID);

                if (null == kVictim)
                {
                    continue;
                }

                kVictim.HpChangeDecrese(-kAction.targetWarriors[nIndex].detailValue, eDamageType, true);
            }

            GetBattlefield().GetWarriors().GetWarriorByGlobalID(kAction.warriorID).PlayAttackEffect(eDamageType);
        }
        else if (eDamageType == EDamageType.DT_Sheji)
        {
            // A null target list aborts before any animation is chosen. Otherwise the ranged
            // action follows the attacker's mili type (tower, turret, or archer for everything
            // else).
            if (null == kAction.targetWarriors)
            {
                Debug.LogError("SHE_JI error !!");
                return;
            }
            
            //弓兵攻击
            if (kAttacker.GetData().m_eMiliType == EMiliType.MT_GongBing)
                kAttacker.SetAction(Warrior.eGroupAction.GA_GONGBING_SHEJI);
            else if (kAttacker.GetData().m_eMiliType == EMiliType.MT_Tower)
                kAttacker.SetAction(Warrior.eGroupAction.GA_TOWER_SHEJI);
            else if (kAttacker.GetData().m_eMiliType == EMiliType.MT_Turret)
                kAttacker.SetAction(Warrior.eGroupAction.GA_TURRET_SHEJI);
            else
                kAttacker.SetAction(Warrior.eGroupAction.GA_GONGBING_SHEJI);


            // Each victim that is found overwrites the long-distance target, so the attacker ends
            // up aiming at the last victim in the list.
            for (int nIndex = 0; nIndex < kAction.targetWarriors.Count; ++nIndex)
            {
                Warrior kVictim =
                    GetBattlefield().GetWarriors().GetWarriorByGlobalID(kAction.targetWarriors[nIndex].targetID);
                if (null == kVictim)
                {
                    continue;
                }
                kVictim.HpChangeDecrese(-kAction.targetWarriors[nIndex].detailValue, eDamageType, false);
                
                Vector3 vecTargetPos = kVictim.GetCommander().GetPos();
                kAttacker.SetLongDistanceAttackTarget(vecTargetPos);
            }
           
        }
        else if (eDamageType == EDamageType.DT_Hand2Hand)
        {
            // A null target list aborts before the attacker's action changes.
            if (null == kAction.targetWarriors)
            {
                Debug.LogError("HADND_2_HAND error !!");
                return;
            }

            kAttacker.SetAction(Warrior.eGroupAction.GA_HAND2HAND_ATTACK);
            // By default the melee target is the first listed target, even if that warrior cannot
            // be found.
            int targetGid = kAction.targetWarriors[0].targetID;
            bool bTargetCreature = false;
            List<int> targetGidList = new List<int>();
            for (int nIndex = 0; nIndex < kAction.targetWarriors.Count; ++nIndex)
            {
                targetGidList.Add(kAction.targetWarriors[nIndex].targetID);
                var target = GetBattlefield().GetWarriors().GetWarriorByGlobalID(kAction.targetWarriors[nIndex].targetID);
                if (target != null)
                {
                    target.HpChangeDecrese(-kAction.targetWarriors[nIndex].detailValue, eDamageType, false);
                    // Any victim that is a creature replaces the default, so the last creature in
                    // the list becomes the target and the attacker is flagged as targeting a
                    // tower.
                    if (target.IsCreature())
                    {
                        targetGid = target.GetGlobalIndex();
                        bTargetCreature = true;
                    }
                }
            }
            kAttacker.SetTargetTower(bTargetCreature);
            kAttacker.GetAttackTargetMgr().SetTargetWarrior(targetGid);
        }
        else if ((eDamageType > EDamageType.DT_Cure) && (eDamageType < EDamageType.DT_CreateChariot) ||
                 (eDamageType > EDamageType.DT_CreateHorse) && (eDamageType < EDamageType.DT_Real) ||
                 (eDamageType == EDamageType.DT_Reflect))
        {
            if (null == kAction.targetWarriors)
            {
                return;
            }

            // Holds the passive skill ID found in any target's nParam1. The last positive value in
            // the list wins, and 0 means no passive effect is shown.
            int nPassiveID = 0;
            for (int nIndex = 0; nIndex < kAction.targetWarriors.Count; ++nIndex)
            {
                // Here the third argument depends on each target's nSkillIndex being 1, not on a
                // fixed value as in the other branches.
                GetBattlefield().GetWarriors().GetWarriorByGlobalID(kAction.targetWarriors[nIndex].targetID).HpChangeDecrese(-kAction.targetWarriors[nIndex].detailValue, eDamageType, kAction.targetWarriors[nIndex].nSkillIndex == 1);
                if (kAction.targetWarriors[nIndex].nParam1 > 0)
                {
                    nPassiveID = kAction.targetWarriors[nIndex].nParam1;
                }
            }

            // The passive effect is attached to the attacker, not the targets. It is shown only
            // when the passive exists in CSVPassiveSkill and its effect string is longer than 5
            // characters, and the path is prefixed with "Battlefield/".
            if (nPassiveID > 0)
            {
                CSVPassiveSkill.Item passiveItem = CSVPassiveSkill.Instance().GetItem(nPassiveID);
                if (passiveItem != null && passiveItem.strFx.Length > 5)
                {
                    Game.Instance().GetBattlefield().GetFxPool().AddWarriorFx(kAction.warriorID, "Battlefield/" + passiveItem.strFx, false, true, 0);
                    Game.Instance().GetBattlefield().GetFxPool().ShowFx();
                }
            }
        }
        else if (eDamageType == EDamageType.DT_Real)
        {
            // Real damage applies each target's value with the DT_Real type and no extra effect or
            // animation on the attacker.
            if (null == kAction.targetWarriors)
            {
                return;
            }

            for (int nIndex = 0; nIndex < kAction.targetWarriors.Count; ++nIndex)
            {
                var target = GetBattlefield().GetWarriors().GetWarriorByGlobalID(kAction.targetWarriors[nIndex].targetID);
                target.HpChangeDecrese(-kAction.targetWarriors[nIndex].detailValue, EDamageType.DT_Real, false);
            }
        }
    }

    /// <summary>
    /// Looks up a passive skill by the action value and sets one flag on the first target's data,
    /// depending on the passive's nType.
    /// </summary>
    private void setPassive(sanguoprotocol.SCBattleResult.Action kAction)
    {
        Warrior attacker = GetBattlefield().GetWarriors().GetWarriorByGlobalID(kAction.warriorID);
        if (null == attacker)
        {
            return;
        }
        // If the attacker or the passive is not found, nothing happens.
        CSVPassiveSkill.Item passiveItem = CSVPassiveSkill.Instance().GetItem(kAction.actionValue);
        if (passiveItem == null)
        {
            return;
        }

        var targetInfo = kAction.targetWarriors[0];
        var targetWarrior = GetBattlefield().GetWarriors().GetWarriorByGlobalID(targetInfo.targetID);
        // Only two nType values are handled; any other passive type changes nothing here.
        if (passiveItem.nType == 17)
        {
            targetWarrior.GetData().m_bCritDamage = true;
        }
        else if (passiveItem.nType == 16)
        {
            targetWarrior.GetData().m_bChidun = true;
        }
    }
    
    /// <summary>
    /// The effects of a skill cast run in a fixed order: equipment effects, then the cast display
    /// with the caster's name, position and card texture, then stored stat offsets, skill effects,
    /// buffs and finally audio. A missing caster or a null target list skips all of them.
    /// </summary>
    private void setSkillCast(sanguoprotocol.SCBattleResult.Action kAction)
    {
        Warrior kCaster = GetBattlefield().GetWarriors().GetWarriorByGlobalID(kAction.warriorID);
        if (null == kCaster)
        {
            return;
        }

        if (null == kAction.targetWarriors)
        {
            Debug.LogError("skill id = " + kAction.actionValue);
            return;
        }

        // Must run before the stat offsets are stored and the effects are queued.
        _checkEffectSkill(kAction.actionValue, kAction.targetWarriors);
        GetBattlefield().BattleEffectCtlr.ActivateSkillCast(kAction.actionValue, kAction.warriorID,
            kCaster.GetName(),
            kCaster.GetCommander().GetPos(), kCaster.GetCardTexture(), kAction.targetWarriors);
        _saveWeakenStrenthenValue2Warrior(kAction.actionValue, kAction.warriorID, kAction.targetWarriors);
        prepareSkillFx(kAction);
        prepareSkillBuff(kAction);
        Game.Instance().GetBattlefield().GetAudioLogic().PlaySkill(kAction.warriorID);
    }

    /// <summary>
    /// For each target whose skill entry exists, a positive nParam1 is a 1-based index into the
    /// skill's nArrEquipEffectID, and the matching entry is registered with AddSkillEquip.
    /// </summary>
    private void _checkEffectSkill(int nSkillID, List<sanguoprotocol.SCBattleResult.Action.TargetDetail> lTargetDetail)
    {
        if (lTargetDetail == null)
        {
            return;
        }

        for(int nIndex = 0; nIndex < lTargetDetail.Count; nIndex ++)
        {
            var skillInfo = lTargetDetail[nIndex];
            var skillItem = Singleton<SYSBattleSystem>.Instance().GetSkill(nSkillID, skillInfo.nSkillIndex);
            if (skillItem == null)
            {
                continue;
            }

            // The accepted range is 1 up to the array length. With 3 entries, nParam1 values 1 to
            // 3 map to indexes 0 to 2, and 0 or 4 are ignored.
            if (skillInfo.nParam1 > 0 &&
                skillInfo.nParam1 < skillItem.nArrEquipEffectID.Length + 1)
            {
                // The target's detailValue is truncated to int and passed as the first argument to
                // AddSkillEquip.
                Singleton<SYSBattleSystem>.Instance().AddSkillEquip((int)skillInfo.detailValue, skillItem.nArrEquipEffectID[skillInfo.nParam1 - 1]);
            }
        }        
    }

    /// <summary>
    /// For strengthen or weaken skills, works out how much each target's force and intelligence
    /// changed and stores it on the warrior's data for display.
    /// </summary>
    private void _saveWeakenStrenthenValue2Warrior(int nSkillID, int nCasterGID, List<sanguoprotocol.SCBattleResult.Action.TargetDetail> lTargetDetail)
    {
        if (lTargetDetail == null)
        {
            return;
        }
        
        foreach (var target in lTargetDetail)
        {
            // The skill entry depends on both the skill ID and each target's nSkillIndex, so
            // targets of the same cast can resolve to different entries.
            var skillItem = Singleton<SYSBattleSystem>.Instance().GetSkill(nSkillID, target.nSkillIndex);
            if (skillItem == null)
            {
                continue;
            }

            var skillType = skillItem.nType;
            ESkillTypeBit bit = ESkillTypeBit.STB_None;
            // The strengthen bit is checked first, so a type with both bits counts as strengthen.
            // Types with neither bit are skipped.
            if (SanguoDef.HasBit(skillType, ESkillTypeBit.STB_Strenthen))
            {
                bit = ESkillTypeBit.STB_Strenthen;
            }
            else if (SanguoDef.HasBit(skillType, ESkillTypeBit.STB_Weaken))
            {
                bit = ESkillTypeBit.STB_Weaken;
            }

            if (bit == ESkillTypeBit.STB_None)
            {
                continue;
            }

            int nGID = target.targetID;
            int nSide = (int)LogicDllInterface.GetSide(nGID);
            int nValue = nGID >= 10000 ? nGID - 10000 : nGID;

            Warrior pWarrior = Game.Instance().GetBattlefield().GetWarriors().GetWarriorByGlobalID(nGID);
            if (pWarrior == null)
            {
                continue;
            }

            //武将强化削弱
            float fCountForceEffect = skillItem.fForceEffect;
            // The effect values are treated as multipliers on the attribute; a value of 0 means
            // the attribute is not affected and is skipped, which also avoids dividing by zero.
            float fCountIntelligenceEffect = skillItem.fIntelligenceEffect;

            // The DLL returns the force after the buff. The value before it is force divided by
            // the multiplier, and the change is the difference. For example, force 120 with
            // multiplier 1.2 gives 100 before and a change of 20.
            if (Mathf.Approximately(fCountForceEffect, 0f) == false)
            {
                float force = LogicDllInterface.GetForce(nGID);
                float beforeForce = force / fCountForceEffect;

                float fOffset = force - beforeForce;
                if (Mathf.Approximately(fOffset, 0f) == false)
                {
                    // Each new offset overwrites the previous one, and the dirty counter is
                    // increased each time.
                    pWarrior.GetData().m_fForceChange = fOffset;
                    pWarrior.GetData().m_nForceChangeDirtyFlag++;
                }
            }
            // Intelligence follows the same steps as force. For example, intelligence 80 with
            // multiplier 0.8 gives 100 before and a change of -20.
            if (Mathf.Approximately(fCountIntelligenceEffect, 0f) == false)
            {
                float intelligence = LogicDllInterface.GetIntelligence(nGID);
                float beforeIntelligence = intelligence / fCountIntelligenceEffect;

                float fOffset = intelligence - beforeIntelligence;
                if (Mathf.Approximately(fOffset, 0f) == false)
                {
                    pWarrior.GetData().m_fIntelligenceChange = fOffset;
                    pWarrior.GetData().m_nIntelligenceChangeDirtyFlag++;
                }
            }
        }
    }

    /// <summary>
    /// Queues one skill buff display per target. The value is the target's detailValue rounded to
    /// an int, optionally reduced by the target's WuXia passive, and never below 0.
    /// </summary>
    private void prepareSkillBuff(sanguoprotocol.SCBattleResult.Action kAction)
    {
        // Requires the skill's CSV entry and at least one target, and logs an error if either is
        // missing.
        SYSBattleSystem.CSVSkillItem csvSkill = Singleton<SYSBattleSystem>.Instance().GetCSVSkill(kAction.actionValue);
        if (csvSkill == null)
        {
            Debug.LogError("cant find skill, id=" + kAction.actionValue);
            return;
        }

        if (null == kAction.targetWarriors)
        {
            Debug.LogError("skill must has a target: " + kAction.actionValue);
            return;
        }

        if (kAction.targetWarriors.Count < 1)
        {
            Debug.LogError("skill must has a target: " + kAction.actionValue);
            return;
        }

        for (int nTargetWarriorsIndex = 0; nTargetWarriorsIndex < kAction.targetWarriors.Count; ++nTargetWarriorsIndex)
        {
            var targetInfo = kAction.targetWarriors[nTargetWarriorsIndex];
            if (targetInfo == null)
            {
                continue;
            }

            // Mathf.RoundToInt rounds halves to the even number, so 2.5 becomes 2 and 3.5 becomes
            // 4.
            int nSkillValue = Mathf.RoundToInt(targetInfo.detailValue);

            var item = Singleton<SYSBattleSystem>.Instance().GetSkill(kAction.actionValue, targetInfo.nSkillIndex);
            if (item == null)
            {
                continue;
            }

            var targetWarrior = GetBattlefield().GetWarriors().GetWarriorByGlobalID(targetInfo.targetID);
            if (targetWarrior == null)
            {
                continue;
            }

            // The WuXia passive is looked up by the target's side and CSV ID, not by its global
            // ID.
            var warriorPassiveItem = Singleton<SYSBattleSystem>.Instance().GetCardPassiveItemByCSVID(targetWarrior.GetSide(), targetWarrior.GetCSVID(), EPassiveSkill.ES_WuXia);
            if (warriorPassiveItem != null && item.nDisplayType == 2)
            {
                // Reduces only entries whose display type is 2. For example, a value of 50 with
                // fResistDebuff 0.3 becomes RoundToInt(35), which is 35.
                nSkillValue = Mathf.RoundToInt(nSkillValue * (1 - warriorPassiveItem.fResistDebuff));
            }
            // A resist value above 1 would make the result negative, so it is clamped to 0.
            if (nSkillValue < 0) nSkillValue = 0;

            // The display type is cast straight to SKILLTEXT, and the skill ID and index are
            // passed so the buff manager can find the matching entry.
            GetBattlefield().GetSkillBuffFxManager().AddWarriorSkillBuff(targetInfo.targetID, nSkillValue,
                (SKILLTEXT)item.nDisplayType, kAction.actionValue, targetInfo.nSkillIndex);
        }
    }

    /// <summary>
    /// Copies each side's morale and each warrior's force and intelligence from a frame onto the
    /// scene warriors.
    /// </summary>
    private void setWarriorsAttributes(sanguoprotocol.SCBattleResult.Frame kFrame)
    {
        // The HP lists are only used as a presence check; their values are not read here.
        if (null == kFrame.redhp || null == kFrame.bluehp)
        {
            return;
        }

        BattleWarriors kBattleWarriors = GetBattlefield().GetWarriors();
        // The frame's force and intelligence lists match the side's global-ID list by position.
        // The loop stops at the shorter of the ID list and the force list. For example, 5 IDs and
        // 4 force values update only the first 4 warriors.
        List<int> lGids = Singleton<SYSBattleSystem>.Instance().GetSideGids(ESide.SIDE_Red);
        for (int index = 0; index < lGids.Count && index < kFrame.redForce.Count; index++)
        {
            Warrior pWarrior = kBattleWarriors.GetWarriorByGlobalID(lGids[index]);
            if (pWarrior != null)
            {
                // Side morale is set again for every warrior found, with the same value each time.
                // If no warrior of a side is found, that side's morale is not set.
                GetBattlefield().GetWarriors().SetMorale(ESide.SIDE_Red, kFrame.redSideMorale);
                pWarrior.SetForce(kFrame.redForce[index]);
                pWarrior.SetIntel(kFrame.redIntel[index]);
            }
        }

        lGids = Singleton<SYSBattleSystem>.Instance().GetSideGids(ESide.SIDE_Blue);
        for (int index = 0; index < lGids.Count && index < kFrame.blueForce.Count; index++)
        {
            Warrior pWarrior = kBattleWarriors.GetWarriorByGlobalID(lGids[index]);
            if (pWarrior != null)
            {
                GetBattlefield().GetWarriors().SetMorale(ESide.SIDE_Blue, kFrame.blueSideMorale);
                pWarrior.SetForce(kFrame.blueForce[index]);
                pWarrior.SetIntel(kFrame.blueIntel[index]);
            }
        }
    }

    /// <summary>
    /// Registers each target with the skill effect pool, together with the skill ID, the target's
    /// skill index and the caster. An empty or null target list does nothing.
    /// </summary>
    private void prepareSkillFx(sanguoprotocol.SCBattleResult.Action kAction)
    {
        if (null == kAction.targetWarriors)
        {
            return;
        }

        if (kAction.targetWarriors.Count < 1)
        {
            return;
        }

        for (int nTargetWarriorsIndex = 0; nTargetWarriorsIndex < kAction.targetWarriors.Count; ++nTargetWarriorsIndex)
        {
            var target = kAction.targetWarriors[nTargetWarriorsIndex];
            GetBattlefield().GetSkillFxPoll().AddSkillTarget(kAction.actionValue, target.nSkillIndex, target.targetID, kAction.warriorID);
        }
    }

    /// <summary>
    /// Kills the warrior in the scene and decides whether playback should pause for a death
    /// presentation.
    /// </summary>
    private bool setDead(sanguoprotocol.SCBattleResult.Action kAction)
    {
        Warrior pWarrior = GetBattlefield().GetWarriors().GetWarriorByGlobalID(kAction.warriorID);
        if(pWarrior == null)
        {
            return false;
        }

        // An HP decrease far beyond any warrior's HP is applied before SetAllDeath, so the HP
        // display falls to its minimum along with the death state.
        pWarrior.HpChangeDecrese(-100000000, EDamageType.DT_Hand2Hand, true);
        pWarrior.SetAllDeath();

        // A creature gets its destroy effect and returns false, so setFrameData keeps playing. A
        // hero gets the death presentation and returns true, which breaks the frame.
        if( pWarrior.IsCreature() ) 
        {
            pWarrior.PlayDestroyEffect();
            return false;
        }
        else
            GetBattlefield().BattleEffectCtlr.ActivateDeath(kAction.actionValue, kAction.warriorID,
                pWarrior.GetName(), pWarrior.GetCommander().GetPos(), pWarrior.GetCardTexture());

        return true;
    }

    /// <summary>
    /// Heals each target that is found by its detailValue, passing whether its nSkillIndex is 1. If
    /// the healer itself is not found, no target is healed.
    /// </summary>
    private void setCure(sanguoprotocol.SCBattleResult.Action kAction)
    {
        Warrior attacker = GetBattlefield().GetWarriors().GetWarriorByGlobalID(kAction.warriorID);
        if (null == attacker)
        {
            return;
        }

        if (null == kAction || null == kAction.targetWarriors)
        {
            return;
        }

        for (int nIndex = 0; nIndex < kAction.targetWarriors.Count; ++nIndex)
        {
            var target = kAction.targetWarriors[nIndex];

            Warrior kTarget = GetBattlefield().GetWarriors().GetWarriorByGlobalID(target.targetID);
            if (null == kTarget)
            {
                continue;
            }
            kTarget.HpChangeIncrease(target.detailValue, target.nSkillIndex == 1);
        }
    }

    /// <summary>
    /// Plays the win action on the warrior if it exists, and always latches m_bOneWinned, which is
    /// what lets checkFinished start its countdown.
    /// </summary>
    private void setWin(sanguoprotocol.SCBattleResult.Action kAction)
    {
        Warrior pWarrior = GetBattlefield().GetWarriors().GetWarriorByGlobalID(kAction.warriorID);
        if (pWarrior != null)
        {
            pWarrior.SetAction(Warrior.eGroupAction.GA_WIN);
        }
        if (m_bOneWinned == false)
        {
            m_bOneWinned = true;            
        }
    }

    /// <summary>
    /// Starts the PK duel display with the action value and marks the duel active, but only if the
    /// warrior exists.
    /// </summary>
    private void setPKStart(sanguoprotocol.SCBattleResult.Action kAction)
    {
        Warrior pWarrior = GetBattlefield().GetWarriors().GetWarriorByGlobalID(kAction.warriorID);
        if (pWarrior == null)
        {
            return;
        }

        GetBattlefield().BattleEffectCtlr.ActivatePK(kAction.warriorID, kAction.actionValue);
        m_bPKStart = true;
    }

    private void setPKEnd(sanguoprotocol.SCBattleResult.Action kAction)
    {
        Warrior pWarrior = GetBattlefield().GetWarriors().GetWarriorByGlobalID(kAction.warriorID);
        if (pWarrior == null)
        {
            return;
        }

        // The action value is cast to PkResult to choose the end-of-duel display. Clearing the
        // flag makes later PK-finish messages do nothing.
        GetBattlefield().BattleEffectCtlr.DeactivatePK(kAction.warriorID, (PkResult)kAction.actionValue);
        m_bPKStart = false;
    }

    /// <summary>
    /// Handles equipment placement. For an action value of 0, the equipment is triggered at posx
    /// and posy and a trap prompt may be added. For -1, the equipment's entry is ended. Any other
    /// value does nothing.
    /// </summary>
    private void setEquipment(sanguoprotocol.SCBattleResult.Action kAction)
    {
        int equipGID = kAction.warriorID;
        Vector3 pos = new Vector3(kAction.posx,1,kAction.posy);
        // This branch reads targetWarriors[0], so these actions must carry at least one target.
        if(kAction.actionValue == 0)
        {
            int warriorGID = (int)kAction.targetWarriors[0].detailValue;
            GetBattlefield().GetEquipmentManager().TriggerEquip(equipGID, kAction.posx, kAction.posy);
            string iconName = string.Empty;
            int warriorCSVID = 1;
            // The icon stays empty if the equipment's effect CSV entry is missing. The prompt is
            // still added in that case when showTrapPrompt is set and the target warrior exists.
            EquipInfo info = Singleton<SYSBattleSystem>.Instance().GetEquipInfo(equipGID);
            if(info != null)
            {
                CSVEquipmentEffect.Item item = CSVEquipmentEffect.Instance().GetItem(info.csvid);
                if(item != null)
                {
                    iconName = item.strIcon;
                }
                if(info.showTrapPrompt)
                {
                    Warrior warrior = GetBattlefield().GetWarriors().GetWarriorByGlobalID(kAction.targetWarriors[0].targetID);
                    if(warrior != null)
                    {
                        warriorCSVID = warrior.GetCSVID();
                        // The prompt receives the warrior's CSV ID, the icon, whether the warrior
                        // is on the blue side according to the DLL, and whether it is a creature.
                        GetBattlefield().GetEquipmentTriggerInfo().AddInfo(warriorCSVID, iconName, LogicDllInterface.GetSide(warrior.GetGlobalIndex()) == ESide.SIDE_Blue, warrior.IsCreature());
                    }
                }
            }
        }
        else if(kAction.actionValue == -1)
        {
            GetBattlefield().GetEquipmentManager().EnterOver(equipGID);
        }
    }

    //陷阱触发
    private void setEquipmentTrigger(sanguoprotocol.SCBattleResult.Action kAction)
    {
        // Runs trap trigger reactions on every target and then reports all the triggered IDs to
        // the equipment manager in one call. Without EquipInfo for the equipment, nothing happens.
        int equipGID = kAction.warriorID;
        EquipInfo info = Singleton<SYSBattleSystem>.Instance().GetEquipInfo(equipGID);
        int effectID = kAction.actionValue;
        // Trap effects are centered at posx and posy with a height of 0.5; _RunEquipTrigger
        // measures knockback from this point.
        Vector3 pos = new Vector3(kAction.posx, 0.5f, kAction.posy);
        List<int> gidList = new List<int>();
        if(info == null)
        {
            return;
        }
        for (int i = 0, count = kAction.targetWarriors.Count; i < count; i++)
        {
            gidList.Add(kAction.targetWarriors[i].targetID);
            // The action value is cast to ETrapEffect. The trigger step plays reactions and
            // applies buffs; HP changes come through separate WAR_EQUIP_EFFECT actions.
            _RunEquipTrigger(equipGID, (ETrapEffect)effectID, pos, kAction.targetWarriors[i]);

            // The extra floating-text effect plays above each target only when the equipment's
            // info has showTrapZi set.
            if(info.showTrapZi)
            {
                Game.Instance().GetBattlefield().GetUIHPMgr().PlayFx(kAction.targetWarriors[i].targetID, "Effect/Battle/fx_xianjing_zi");
            }
        }

        // Called after every per-target reaction, with the IDs in the same order as the action's
        // targets.
        GetBattlefield().GetEquipmentManager().TriggerWarrior(equipGID, gidList);
    }

    //陷阱效果
    private void setEquipmentEffect(sanguoprotocol.SCBattleResult.Action kAction)
    {
        // Unlike the trigger path, this does not check EquipInfo; each target goes straight to
        // _RunEquipEffect with the same 0.5-height position.
        int equipGID = kAction.warriorID;
        int effectID = kAction.actionValue;
        Vector3 pos = new Vector3(kAction.posx, 0.5f, kAction.posy);
        List<int> gidList = new List<int>();
        for (int i = 0, count = kAction.targetWarriors.Count; i < count; i++)
        {
            _RunEquipEffect(equipGID, (ETrapEffect)effectID, pos, kAction.targetWarriors[i]);
        }
    }

    //buff
    private void _RunEquipBuff(sanguoprotocol.SCBattleResult.Action.TargetDetail detail)
    {
        // A trap buff reinterprets nSkillIndex as the affected attribute and detailValue as its
        // multiplier, then uses the same before-and-after difference as skill buffs.
        Warrior warrior = GetBattlefield().GetWarriors().GetWarriorByGlobalID(detail.targetID);
        if (null == warrior)
        {
            return;
        }

        // For attribute kinds other than Wu and Zhi, the starting value stays 0 and the second
        // switch matches nothing, so no change is stored.
        float fInitValue = 0;
        float fParamValue = detail.detailValue;
        EWarriorAttrImpact eAttrKind = (EWarriorAttrImpact)detail.nSkillIndex;
        switch (eAttrKind)
        {
            case EWarriorAttrImpact.EWAI_Wu:
                fInitValue = LogicDllInterface.GetForce(detail.targetID);
                break;
            case EWarriorAttrImpact.EWAI_Zhi:
                fInitValue = LogicDllInterface.GetIntelligence(detail.targetID);
                break;
        }

        // For example, a force of 90 with a multiplier of 0.9 gives 100 before and an offset of
        // -10, which is stored as the force change.
        float beforeValue = fInitValue / fParamValue;
        float offsetValue = fInitValue - beforeValue;
        if (!Mathf.Approximately(offsetValue, 0f))
        {
            switch (eAttrKind)
            {
                case EWarriorAttrImpact.EWAI_Wu:
                    warrior.GetData().m_fForceChange = offsetValue;
                    warrior.GetData().m_nForceChangeDirtyFlag ++;
                    break;
                case EWarriorAttrImpact.EWAI_Zhi:
                    warrior.GetData().m_fIntelligenceChange = offsetValue;
                    warrior.GetData().m_nIntelligenceChangeDirtyFlag ++;
                    break;
            }
        }
    }

    //damage
    private void _RunEquipDamage(Vector3 pos, sanguoprotocol.SCBattleResult.Action.TargetDetail detail)
    {
        Warrior warrior = GetBattlefield().GetWarriors().GetWarriorByGlobalID(detail.targetID);
        if (null == warrior)
        {
            return;
        }
    }

    //ability
    private void _RunEquipAbility(sanguoprotocol.SCBattleResult.Action.TargetDetail detail)
    {
        Warrior warrior = GetBattlefield().GetWarriors().GetWarriorByGlobalID(detail.targetID);
        if (null == warrior)
        {
            return;
        }
    }

    //battle
    private void _RunEquipBattle(sanguoprotocol.SCBattleResult.Action.TargetDetail detail)
    {
        int warriorGID = detail.targetID;
    }

    //create
    private void _RunEquipCreate(int equipID, Vector3 pos, sanguoprotocol.SCBattleResult.Action.TargetDetail detail)
    {
        // Spawns the warrior created by a trap. HP, mili type and side come from the DLL for the
        // target's global ID, and the model comes from the golem table.
        int warriorGID = detail.targetID;
        float fHp = LogicDllInterface.GetHP(warriorGID);
        EMiliType militia = LogicDllInterface.GetMilitype(warriorGID);
        ESide side = LogicDllInterface.GetSide(warriorGID);
        // A missing EquipInfo, effect entry or golem entry logs an error, and no warrior is added.
        EquipInfo info = Singleton<SYSBattleSystem>.Instance().GetEquipInfo(equipID);
        if (info == null)
        {
            Debug.LogError("EquipInfo error:" + equipID);
            return;
        }
        CSVEquipmentEffect.Item item = CSVEquipmentEffect.Instance().GetItem(info.csvid);
        if(item == null)
        {
            Debug.LogError("Effect error:" + info.csvid);
            return;
        }
        int golemID = 0;
        // Effect slots 1 to 4 are checked in order, and the first slot typed TE_Trap_Create
        // supplies the golem ID, truncated to int. If no slot matches, ID 0 is looked up.
        if(item.nEffectType1 == (int)ETrapEffect.TE_Trap_Create)
        {
            golemID = (int)item.fEffect1;
        }
        else if (item.nEffectType2 == (int)ETrapEffect.TE_Trap_Create)
        {
            golemID = (int)item.fEffect2;
        }
        else if (item.nEffectType3 == (int)ETrapEffect.TE_Trap_Create)
        {
            golemID = (int)item.fEffect3;
        }
        else if (item.nEffectType4 == (int)ETrapEffect.TE_Trap_Create)
        {
            golemID = (int)item.fEffect4;
        }

        CSVEquipmentGolem.Item golem = CSVEquipmentGolem.Instance().GetItem(golemID);

        if (golem == null)
        {
            Debug.LogError("Gelom error:" + info.csvid);
            return;
        }
        
        // The unit spawns at the trap position (posx, 0.5, posy), not at any position of the
        // target.
        WarriorDesc warriorDesc = new WarriorDesc(militia, golem.strModel, string.Empty, fHp, pos, 0, golemID, 0, 0f, 0, 0, false, 0, true);

        // The warrior and its HP bar are registered under the target's global ID, so later actions
        // can find it through GetWarriorByGlobalID.
        Game.Instance().GetBattlefield().GetWarriors().AddWarrior(detail.targetID, side, warriorDesc);
        Game.Instance().GetBattlefield().GetUIHPMgr().AddWarrior(detail.targetID);

        // Appending the ID to the side's list makes setWarriorsAttributes update the new unit on
        // later frames, matched to the next position in that side's force and intelligence lists.
        Singleton<SYSBattleSystem>.Instance().GetSideGids(side).Add(detail.targetID);
    }

    private void _RunEquipTrigger(int equipID, ETrapEffect type, Vector3 pos, sanguoprotocol.SCBattleResult.Action.TargetDetail detail)
    {
        Warrior warrior = GetBattlefield().GetWarriors().GetWarriorByGlobalID(detail.targetID);
        if (null == warrior)
        {
            return;
        }
        // The knockback direction runs from the trap position to the warrior's commander, and only
        // a warrior that is found reacts.
        Vector3 targetPos = warrior.GetCommander().GetPos() - pos;
        // Damage and Battle traps play the hit reaction and Buff applies stat offsets. Create does
        // nothing here, because spawning happens in _RunEquipEffect.
        switch (type)
        {
            case ETrapEffect.TE_Trap_Damage:
                warrior.SetSufferTrap(targetPos.normalized);
                break;
            case ETrapEffect.TE_Trap_Buff:
                _RunEquipBuff(detail);
                break;
            case ETrapEffect.TE_Trap_Ability:
                _RunEquipAbility(detail);
                break;
            case ETrapEffect.TE_Trap_Battle:
                warrior.SetSufferTrap(targetPos.normalized);
                _RunEquipBattle(detail);
                break;
            case ETrapEffect.TE_Trap_Create:

                break;
        }
    }

    private void _RunEquipEffect(int equipID, ETrapEffect type, Vector3 pos, sanguoprotocol.SCBattleResult.Action.TargetDetail detail)
    {
        // The warrior may be null here. Damage and Cure check for null, and Create doesn't use it
        // because the unit is only now being added.
        Warrior warrior = GetBattlefield().GetWarriors().GetWarriorByGlobalID(detail.targetID);
        switch (type)
        {
            // Trap damage is applied as DT_Real, from the negated detailValue.
            case ETrapEffect.TE_Trap_Damage:                
                if (warrior != null)
                {
                    warrior.HpChangeDecrese(-detail.detailValue, EDamageType.DT_Real, true);
                }
                break;
            case ETrapEffect.TE_Trap_Buff:
                
                break;
            case ETrapEffect.TE_Trap_Ability:
                break;
            case ETrapEffect.TE_Trap_Battle:
                
                break;
            // Spawns the unit through _RunEquipCreate.
            case ETrapEffect.TE_Trap_Create:
                _RunEquipCreate(equipID, pos, detail);
                break;
            // Trap healing adds detailValue with the flag set to true.
            case ETrapEffect.TE_Trap_Cure:
                if (warrior != null)
                {
                    warrior.HpChangeIncrease(detail.detailValue, true);
                }
                break;
        }
    }

    #region Message
    /// <summary>
    /// When a PK duel finishes, forces an immediate round advance and plays the new frame at once,
    /// without waiting for the normal timer.
    /// </summary>
    private void OnPKFinished()
    {
        // The message is ignored unless a WAR_PK_START was played and no WAR_PK_END has followed.
        if (!m_bPKStart)
        {
            return;
        }
        // The accumulator and any pending skill caster are saved so that the forced step below
        // does not disturb the regular timing or consume a player's request.
        float tmpAccumulate = m_fFrameTimeAccumulate;
        int tmpRedSkillCaster = m_nRedSkillCaster;
        // The forced advance passes -1, so no red skill caster is sent with it.
        LogicDllInterface.GoNextRound(-1);         // 订阅切换回合！
        Singleton<SYSBattleSystem>.Instance().RecieveBattleResult();
        // Any positive playback speed makes this step pass the FIXED_FRAME_TIME threshold, so
        // updateBattleRound plays the frame right away. If that frame finishes, updateBattleRound
        // advances the round a second time on its own.
        const float tmpTimeStep = 100;         //走个小步的步长
        updateBattleRound(tmpTimeStep);
        // Restoring these values undoes the reset that a finished frame would have caused, so the
        // normal update continues its own timer and the saved caster request survives.
        m_nRedSkillCaster = tmpRedSkillCaster;
        m_fFrameTimeAccumulate = tmpAccumulate;
    }

    private void OnMsgCameraFinished()
    {
        Resume();
    }

    /// <summary>
    /// Maps the pause message's flag onto Pause or Resume. Repeated messages with the same value
    /// simply set the same state again.
    /// </summary>
    private void OnMsgBattlePause(bool bPaused)
    {
        if (bPaused)
        {
            Pause();
        }
        else
        {
            Resume();
        }
    }
    #endregion

    /// <summary>
    /// Records which red warrior asked to cast a skill. The first request wins until
    /// updateBattleRound passes it to GoNextRound and resets it to -1, and later requests in the
    /// meantime are dropped.
    /// </summary>
    private void OnMSGRequestCastSkill(int nCasterID)
    {
        if (-1 == m_nRedSkillCaster)
        {
            m_nRedSkillCaster = nCasterID;
        }
    }


    /// <summary>
    /// Runs one update of the battlefield's skill-target updater after each finished round.
    /// </summary>
    private void _checkSkillTargets()
    {
        GetBattlefield().m_kSkillTargetsUpdater.Update(); 
    }
}
