/*
 * An NPC state in which the unit runs to a random point within 4 units of where it entered the
 * state. It then waits there until its commander's state gives it somewhere to go. Enter picks the
 * point and plays "run", and Update steers toward it at speed 3 until within 0.1. CheckTransitions
 * looks at death first, then at pending hit flags, clearing the one it consumes, and then at the
 * commander's current state.
 */
using UnityEngine;

public class NPCFSMStateEscape : FSMState {
	private bool m_bEscapeEnd = false;
    private Vector3 m_kEscapeTarget;

	public NPCFSMStateEscape(StateID eID, FSMControl kControl):base(eID, kControl){
	}
	
	public override StateID CheckTransitions(){
        NPC kNPC = (NPC)m_kControl;
        if (kNPC.GetDeath()) return StateID.UNIT_SID_DEATH;

        // Each hit flag is cleared as it is consumed, so the same hit is not handled again. The
        // checks run in the order tuji, yingji, trap, so at most one hit is handled per call.
        if (kNPC.GetSufferTuji()) {
            kNPC.SetSufferTuji(false);
            return StateID.UNIT_SID_SUFFER_TUJI;
        }

        if (kNPC.GetSufferYingji()) {
            kNPC.SetSufferYingji(false);
            return StateID.UNIT_SID_SUFFER_YINGJI;
        }

        if (kNPC.GetSufferTrap()) {
            kNPC.SetSufferTrap(false);
            return StateID.UNIT_SID_SUFFER_TRAP;
        }


        StateID eCommanderStateID = (kNPC.GetWarrior().GetCommander()).GetCurrentStateID();
        if ((eCommanderStateID == StateID.UNIT_SID_MOVE) ||
            (eCommanderStateID == StateID.UNIT_SID_IDLE)) {
            return StateID.UNIT_SID_FOLLOW;
        } else if (eCommanderStateID == StateID.UNIT_SID_ATTACK) {
            // While the commander attacks, the NPC turns to approach only after reaching its
            // escape point; until then it stays in this state.
            if (m_bEscapeEnd) 
                return StateID.UNIT_SID_ATTACK_APPROACH;
        }else if(eCommanderStateID == StateID.UNIT_SID_ATTACK_LONGDISTANCE) {
	        return StateID.UNIT_SID_ATTACK_LONGDISTANCE;
	    } else if (eCommanderStateID == StateID.UNIT_SID_WIN) {
            return StateID.UNIT_SID_WIN;
        }

        return m_eID;
	}
	
	public override void Enter(){
		m_bEscapeEnd = false;
		
		NPC kNPC = (NPC)m_kControl;
		
		// insideUnitCircle scaled by 4 gives an XZ offset of up to 4 units. The target keeps the
		// NPC's current height.
		Vector2 vcRandom = Random.insideUnitCircle;
		vcRandom *= 4;
		
		m_kEscapeTarget = kNPC.GetPos();
		m_kEscapeTarget.x += vcRandom.x;
		m_kEscapeTarget.z += vcRandom.y;
		
		kNPC.PlayAnim("run");
		
		base.Enter();
	}

    public override void Update(float fDelta) {
        if (m_bEscapeEnd) 
            return;

		
        NPC kNPC = (NPC)m_kControl;
		Vector3 vcDelta = m_kEscapeTarget - kNPC.GetPos();
		
		// Reaching within 0.1 units ends the escape; every later Update returns at once.
		if(vcDelta.magnitude < 0.1f){
			m_bEscapeEnd = true;
			return;
		}
		
        kNPC.SetTargetPos(m_kEscapeTarget);
        

		// The direction is recomputed each frame and normalized, so the speed is always 3
		// regardless of the remaining distance.
		Vector3 vcHori = (m_kEscapeTarget - kNPC.GetPos()).normalized * 3;;
		kNPC.SetVel(vcHori);
	}
}
