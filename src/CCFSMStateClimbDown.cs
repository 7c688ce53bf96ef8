/*
 * Climb-down state. Entry calls ClimbDown on the warrior and reports CLIMB_DOWN, without playing
 * an animation itself. Each check leaves for die, move, attack or idle when the warrior's action
 * matches, and otherwise stays.
 */
using UnityEngine;

internal class CCFSMStateClimbDown : FSMState 
{
	public CCFSMStateClimbDown(StateID eID, FSMControl kControl) : base(eID, kControl) 
	{
	}

	public override StateID CheckTransitions() 
	{
		CupCountryBattleWarrior warrior = (CupCountryBattleWarrior)(m_kControl);
		if (warrior.GetCurrentAction() == CCTroopStateType.CC_ACT_DEAD)
		{
			return StateID.CC_SID_DIE;
		}
		if (warrior.GetCurrentAction() == CCTroopStateType.CC_ACT_MOVE)
		{
			return StateID.CC_SID_MOVE;
		}
		if (warrior.GetCurrentAction() == CCTroopStateType.CC_ACT_ATTACK)
		{
			return StateID.CC_SID_ATTACK;
		}
		if (warrior.GetCurrentAction() == CCTroopStateType.CC_ACT_IDLE)
		{
			return StateID.CC_SID_IDLE;
		}
		
		// BORN and CLIMB_UP have no branch, so they keep the machine here.
		return m_eID;
	}

	public override void Update(float fDelta) 
	{
	}
	
	public override void Enter()
	{
		CupCountryBattleWarrior warrior = (CupCountryBattleWarrior)m_kControl;
		
		warrior.ClimbDown();
		
		warrior.OnEnterState(CCTroopStateType.CC_ACT_CLIMB_DOWN);
	}

	public override void Exit()
	{
	}
}
