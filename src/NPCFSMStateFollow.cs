/*
 * An NPC state that runs toward the unit's stored target position with a speed re-randomized every
 * frame. Death and the hit flags are checked first, as in the other NPC states, and then the
 * commander's state decides the exit. The NPC goes idle only once the commander idles and it has
 * arrived. A commander attack, long-range attack or win takes the NPC straight to the matching
 * state.
 */
using UnityEngine;

public class NPCFSMStateFollow : FSMState {
	
	public NPCFSMStateFollow(StateID eID, FSMControl kControl):base(eID, kControl){
	}
	
	public override StateID CheckTransitions(){
        NPC kNPC = (NPC)m_kControl;

        if (kNPC.GetDeath()) return StateID.UNIT_SID_DEATH;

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
        if (eCommanderStateID == StateID.UNIT_SID_IDLE) {
            if (kNPC.ArriveTarget())
                return StateID.UNIT_SID_IDLE;

        } else if (eCommanderStateID == StateID.UNIT_SID_ATTACK) {
            return StateID.UNIT_SID_ATTACK_APPROACH;

        } else if (eCommanderStateID == StateID.UNIT_SID_ATTACK_LONGDISTANCE) {
            return StateID.UNIT_SID_ATTACK_LONGDISTANCE;
        } else if (eCommanderStateID == StateID.UNIT_SID_WIN) {
            return StateID.UNIT_SID_WIN;
        }
        // Other commander states defer to the base FSMState transition check.
        return base.CheckTransitions();
	}
	
	public override void Enter(){
	    NPC kNPC = (NPC)m_kControl;
        kNPC.PlayAnim("run");
		
		base.Enter();
	}
	
	public override void Update(float fDelta){
		base.Update(fDelta);

	    // fFuncShape_K lies between 1.6 and 2.3.
	    float fFuncShape_K = 1 + 0.5f + Random.Range(0.1f, 0.8f);
	    NPC kNPC = (NPC)m_kControl;
	    Vector3 vcCommanderVel = (kNPC.GetWarrior().GetCommander()).GetVel();
	    Vector3 vcDelta = kNPC.GetTargetPos() - kNPC.GetPos();

		// Example: commander speed 2, distance 8 and K 2 give max(max(1, 2), 4) = 4. The random
		// factor then makes the speed 2 to 10. Far targets scale the speed with distance, and the
		// floor is 1 times 0.5.
		float fMoveSpeed = Mathf.Max(Mathf.Max(1.0f, vcCommanderVel.magnitude), vcDelta.magnitude / fFuncShape_K) * Random.Range(0.5f, 2.5f);
		Vector3 vcHori = vcDelta.normalized * fMoveSpeed;
	    // SetVel takes the z (vertical) component first and the x (horizontal) component second.
	    kNPC.SetVel(vcHori.z, vcHori.x);
	}

	
}
