/*
 * A terminal death state. Enter plays "die" with bDie true, which stops the unit's movement and
 * rotation. CheckTransitions never leaves the state, and Update hides the GameObject once more
 * than 5 seconds have accumulated.
 */
using UnityEngine;

public class UnitFSMStateDeath : FSMState {
    float m_fTime;
	
	public UnitFSMStateDeath(StateID eID, FSMControl kControl)
        : base(eID, kControl) {
	}
	public override StateID CheckTransitions() {
		
		return m_eID;
	}
	public override void Enter(){
        Unit kUnit = (Unit)m_kControl;
        kUnit.PlayAnim("die", true);
		
		base.Enter();
	}
	public override void Exit(){
		base.Exit();
	}

	public override void Update(float fDelta){
        m_fTime += fDelta;
        // Hide is called on every update once the time has passed 5 seconds, not just once.
        if (m_fTime > 5.0f) {
            Unit kUnit = (Unit)m_kControl;
            kUnit.Hide();
        }
		base.Update(fDelta);

	}
}
