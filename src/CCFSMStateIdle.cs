/*
 * Idle state. Entry reports the IDLE action and plays idle2 unless the warrior's data marks it as
 * a wall. Each check leaves for move, attack, die, climb-up or climb-down when the warrior's
 * action matches.
 */
using UnityEngine;

public class CCFSMStateIdle : FSMState 
{
	public CCFSMStateIdle(StateID eID, FSMControl kControl) : base(eID, kControl)
	{
	}

	public override StateID CheckTransitions() 
	{
		CupCountryBattleWarrior warrior = (CupCountryBattleWarrior)(m_kControl);
		if (warrior.GetCurrentAction() == CCTroopStateType.CC_ACT_MOVE)
		{
			return StateID.CC_SID_MOVE;
		}
		if (warrior.GetCurrentAction() == CCTroopStateType.CC_ACT_ATTACK)
		{
			return StateID.CC_SID_ATTACK;
		}
		if (warrior.GetCurrentAction() == CCTroopStateType.CC_ACT_DEAD)
		{
			return StateID.CC_SID_DIE;
		}
		if(warrior.GetCurrentAction() == CCTroopStateType.CC_ACT_CLIMB_UP)
		{
			return StateID.CC_SID_CLIMBUP;
		}
		if(warrior.GetCurrentAction() == CCTroopStateType.CC_ACT_CLIMB_DOWN)
		{
			return StateID.CC_SID_CLIMBDOWN;	
		}
		
		// BORN has no branch and keeps the machine idle.
		return m_eID;
	}

	public override void Update(float fDelta) 
	{
	}

	public override void Enter()
	{
		CupCountryBattleWarrior warrior = (CupCountryBattleWarrior)m_kControl;
		
		// Wall units get no idle animation, but they still report IDLE below.
		if(warrior.GetWarriorData().m_eMiliType != CCMiliType.CC_DllMT_Wall)
		{
			warrior.PlayAnimation("idle2");
		}
		
		warrior.OnEnterState(CCTroopStateType.CC_ACT_IDLE);
	}

	public override void Exit()
	{
	}
}
