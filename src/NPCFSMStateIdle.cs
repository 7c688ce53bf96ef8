/*
 * An NPC idle state that replaces only the transitions of UnitFSMStateIdle and inherits its
 * "idle1" entry. Death is checked first, but pending hit flags are not checked here. Under a
 * commander that idles, moves or chases, the NPC follows only when it is away from its target. A
 * commander attack maps straight to attack, not approach, and long-range maps to long-range.
 */
using UnityEngine;

public class NPCFSMStateIdle : UnitFSMStateIdle {

    public NPCFSMStateIdle(StateID eID, FSMControl kControl)
        : base(eID, kControl) {
    }
	
	public override StateID CheckTransitions(){
        NPC kNPC = (NPC)m_kControl;
        if (kNPC.GetDeath()) return StateID.UNIT_SID_DEATH;

        StateID eCommanderStateID = (kNPC.GetWarrior().GetCommander()).GetCurrentStateID();
        if ((eCommanderStateID == StateID.UNIT_SID_IDLE) ||
            (eCommanderStateID == StateID.UNIT_SID_MOVE) ||
            (eCommanderStateID == StateID.UNIT_SID_CHASE)) {
            // ArriveTarget counts any distance under 0.2 units as arrived, so a smaller drift does
            // not start a follow.
            if (!kNPC.ArriveTarget())
                return StateID.UNIT_SID_FOLLOW;
        } else if (eCommanderStateID == StateID.UNIT_SID_ATTACK) {
            return StateID.UNIT_SID_ATTACK;
        } else if(eCommanderStateID == StateID.UNIT_SID_ATTACK_LONGDISTANCE) {
	        return StateID.UNIT_SID_ATTACK_LONGDISTANCE;
	    }
        return m_eID;
	}
}
