/*
 * A final victory state: it plays "idle1" on entry and never leaves, not even on death, because
 * CheckTransitions always returns its own ID.
 */
using UnityEngine;

public class UnitFSMStateWin : FSMState {

    public UnitFSMStateWin(StateID eID, FSMControl kControl)
        : base(eID, kControl) {
    }

    public override StateID CheckTransitions() {
        return m_eID;
    }

    public override void Enter() {
        Unit kUnit = (Unit)m_kControl;
        kUnit.PlayAnim("idle1");

        base.Enter();
    }
}
