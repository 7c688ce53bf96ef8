/*
 * Move state. Entry plays the run animation and reports MOVE. Update and Exit are empty, so any
 * walking is driven by the warrior. Each check maps dead, idle, attack, climb-up and climb-down
 * actions to their states.
 */
using UnityEngine;

public class CCFSMStateMove : FSMState 
{
	public CCFSMStateMove(StateID eID, FSMControl kControl) : base(eID, kControl) 
	{
	}

	public override StateID CheckTransitions() 
	{
        CupCountryBattleWarrior warrior = (CupCountryBattleWarrior)m_kControl;

        CCTroopStateType eAction = warrior.GetCurrentAction();
		if (eAction == CCTroopStateType.CC_ACT_DEAD)
		{
			return StateID.CC_SID_DIE;
		}
        if (eAction == CCTroopStateType.CC_ACT_IDLE)
		{
			return StateID.CC_SID_IDLE;
		}
		if (eAction == CCTroopStateType.CC_ACT_ATTACK)
		{
			return StateID.CC_SID_ATTACK;
		}
		if(warrior.GetCurrentAction() == CCTroopStateType.CC_ACT_CLIMB_UP)
		{
			return StateID.CC_SID_CLIMBUP;
		}
		if(warrior.GetCurrentAction() == CCTroopStateType.CC_ACT_CLIMB_DOWN)
		{
			return StateID.CC_SID_CLIMBDOWN;	
		}
				
		// BORN and MOVE itself have no branch and keep the machine moving.
		return m_eID;
	}

	public override void Update(float fDelta) 
	{
	}

	public override void Enter()
	{
		CupCountryBattleWarrior warrior = (CupCountryBattleWarrior)m_kControl;

		warrior.PlayAnimation("run");

        warrior.OnEnterState(CCTroopStateType.CC_ACT_MOVE);
	}

	public override void Exit()
	{
	}
}
