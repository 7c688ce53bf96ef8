/*
 * A base idle state: it plays "idle1" on entry and leaves only on death. NPCFSMStateIdle derives
 * from it and replaces the transitions.
 */
using UnityEngine;

public class UnitFSMStateIdle : FSMState {

	public UnitFSMStateIdle(StateID eID, FSMControl kControl):base(eID, kControl){
	}

	public override void Enter(){
        Unit kUnit = (Unit)m_kControl;
        kUnit.PlayAnim("idle1");
		
		base.Enter();
	}
	public override void Exit(){
		base.Exit();
	}
	
	public override StateID CheckTransitions()
	{
        Unit kUnit = (Unit)m_kControl;
        if (kUnit.GetDeath()) return StateID.UNIT_SID_DEATH;
		return m_eID;
	}
	
	/// <summary>
	/// This is the negation of ArriveTarget, so it is true at 0.2 units or more from the stored
	/// target.
	/// </summary>
	public bool IsFarFromTarget()
	{
        Unit kUnit = (Unit)m_kControl;
        if (kUnit.ArriveTarget())
            return false;
		return true;
	}		
}
