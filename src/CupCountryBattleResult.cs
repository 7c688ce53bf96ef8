/*
 * Pulls battle progress out of the native logic library and turns it into one action list per
 * side. ReceiveResult polls one round, then drains every queued battle event, drops events whose
 * state or side is out of range, and sorts the rest into an attacker (red) list and a defender
 * (blue) list that replace the previous ones. CalAllRounds instead keeps polling until the library
 * reports a final outcome, without reading any events. m_winSide stays BR_None while the battle is
 * still in progress.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗结果
/// </summary>
public class CupCountryBattleResult
{
	public EBattleResult				m_winSide;
    public List<CupCountryAction>       m_attackActions;
	public List<CupCountryAction>       m_defendActions;

	public CupCountryBattleResult()
	{
		m_attackActions = new List<CupCountryAction>();
		m_defendActions = new List<CupCountryAction>();
        m_winSide = EBattleResult.BR_None;
	}
	
	public void CalAllRounds()
	{
		int nCount = 0;
        int result;
        // CC_PollRound returns BR_Invalid while rounds remain, so the loop runs until it yields a
        // real outcome. For example, three invalid polls followed by a win leave nCount at 3.
        while ((result=LogicDllInterface.CC_PollRound()) == (int) EBattleResult.BR_Invalid ) 
		{
			nCount++;
		}

        m_winSide = (EBattleResult)result;
		Debug.Log( "Battle Rounds Left: " + nCount );
    }
	
	public void ReceiveResult()
	{
        CupCountryAction entiyRound;

        int result = LogicDllInterface.CC_PollRound();
        // BR_Invalid here means the round is still running, so it is mapped to BR_None, which the
        // fighting state reads as not finished.
        if ((EBattleResult)result == EBattleResult.BR_Invalid )
        {
            m_winSide = EBattleResult.BR_None;
        }
        else
        {
            m_winSide = (EBattleResult)result;
        }

        // The lists are rebuilt on every call, so a batch holds only the events popped in this
        // call.
        m_attackActions = new List<CupCountryAction>();
        m_defendActions = new List<CupCountryAction>();

        int iActionState = -1;
        int iSide = -1;
        int iIndex = -1;
        int iParm0 = -1;
        int iParm1 = -1;
        int iParm2 = -1;
        int iParm3 = -1;
        int iParm4 = -1;
        int iParm5 = -1;
        int iParm6 = -1;
        int iParm7 = -1;

        while (LogicDllInterface.CC_PopBattleEvent(ref iActionState, ref iSide, ref iIndex, ref iParm0, ref iParm1, ref iParm2, ref iParm3, ref iParm4, ref iParm5, ref iParm6, ref iParm7))
        {
			if( iActionState < 0 || iActionState >= (int) CCTroopStateType.CC_ACT_MAX )
			{
				Debug.LogError( "Invalid state type, ignore this battle event!" );
				continue;
			}
			
			if( iSide < 0 || iSide >= (int) ESide.SIDE_MAX )
			{
				Debug.LogError( "Invalid side type, ignore this battle event!" );
				continue;
			}

            entiyRound = new CupCountryAction();
            entiyRound.m_actionState = (CCTroopStateType)iActionState;
            entiyRound.m_warriorIndex = iIndex;
            entiyRound.m_detailParam1 = iParm0;
            entiyRound.m_detailParam2 = iParm1;
            entiyRound.m_detailParam3 = iParm2;
            entiyRound.m_detailParam4 = iParm3;
            entiyRound.m_detailParam5 = iParm4;
            entiyRound.m_detailParam6 = iParm5;
            entiyRound.m_detailParam7 = iParm6;
            entiyRound.m_detailParam8 = iParm7;

            if (iSide == (int)ESide.SIDE_Red)
            {
                m_attackActions.Add(entiyRound);
                // A red event whose raw state is 4 gets an extra CC_ACT_CLIMB_UP action queued
                // right after it, for the next warrior index and with all detail params left at 0.
                if (iActionState == 4)
                {
                    CupCountryAction climbUp = new CupCountryAction();
                    climbUp.m_actionState = CCTroopStateType.CC_ACT_CLIMB_UP;
                    climbUp.m_warriorIndex = iIndex+1;
                    m_attackActions.Add(climbUp);
                }
            }
            else if (iSide == (int)ESide.SIDE_Blue)
            {
                m_defendActions.Add(entiyRound);
            }
        }
    }
};
