/*
 * A generic run state that plays "run" on entry. It moves to death first, otherwise to idle once
 * the unit's speed falls below 0.01. Whatever sets the velocity therefore decides when moving
 * ends. Two protected helpers report whether the group's action is a hand-to-hand attack or archer
 * shooting, for use by derived states.
 */
using UnityEngine;

public class UnitFSMStateMove : FSMState {

    public UnitFSMStateMove(StateID eID, FSMControl kControl)
        : base(eID, kControl) {
    }
 
    public override void Enter() {
        Unit kUnit = (Unit)m_kControl;
        kUnit.PlayAnim("run");
		
		base.Enter();
	}
	
	public override void Exit() {
		base.Exit();
	}

    public override StateID CheckTransitions() {
        Unit kUnit = (Unit)m_kControl;
        if (kUnit.GetDeath()) return StateID.UNIT_SID_DEATH;

        // 速度近似零
        if (kUnit.GetVel().magnitude < 0.01f) {
            return StateID.UNIT_SID_IDLE;
        }
		
        return m_eID;
	}
	
	protected bool IsHand2HandAttacking(){
        Unit kUnit = (Unit)m_kControl;
        if (kUnit.GetWarrior().GetAction() == Warrior.eGroupAction.GA_HAND2HAND_ATTACK){
			return true;
		}
		return false;
	}
	
	protected bool IsLongDistanceSheji(){
        Unit kUnit = (Unit)m_kControl;
        if(kUnit.GetWarrior().GetAction() == Warrior.eGroupAction.GA_GONGBING_SHEJI){
			return true;
		}
		return false;
	}
}
