/*
 * Birth state. Entry plays the idle2 animation, calls Born on the warrior and reports the BORN
 * action. Each check then maps the warrior's current action to the die, idle, attack, move or born
 * state.
 */
using UnityEngine;

public class CCFSMStateBorn : FSMState 
{
	public CCFSMStateBorn(StateID eID, FSMControl kControl) : base(eID, kControl) 
	{
	}

	public override StateID CheckTransitions() 
	{
		CupCountryBattleWarrior warrior = (CupCountryBattleWarrior)(m_kControl);
		if (warrior.GetCurrentAction() == CCTroopStateType.CC_ACT_DEAD)
		{
			return StateID.CC_SID_DIE;
		}
		if (warrior.GetCurrentAction() == CCTroopStateType.CC_ACT_IDLE)
		{
			return StateID.CC_SID_IDLE;
		}
		if (warrior.GetCurrentAction() == CCTroopStateType.CC_ACT_ATTACK)
		{
			return StateID.CC_SID_ATTACK;
		}
		if (warrior.GetCurrentAction() == CCTroopStateType.CC_ACT_MOVE)
		{
			return StateID.CC_SID_MOVE;
		}
		if (warrior.GetCurrentAction() == CCTroopStateType.CC_ACT_BORN)
		{
			return StateID.CC_SID_BORN;
		}
		
        // Climb actions have no branch here, so they reach this log and the machine stays in the
        // birth state.
        Debug.LogError("Invalid State ");
		return m_eID;
	}

	public override void Update(float fDelta) 
	{
	}

	public override void Enter()
	{
		CupCountryBattleWarrior warrior = (CupCountryBattleWarrior)m_kControl;
				
		warrior.PlayAnimation("idle2");
		warrior.Born();
		
		warrior.OnEnterState(CCTroopStateType.CC_ACT_BORN);
	}

	public override void Exit()
	{
	}
}
