/*
 * A knockback reaction to a "tuji" hit, built like the trap reaction. Enter plays "hit" and turns
 * the stored tuji direction by up to 35 degrees either way. It pushes the NPC at 20 to 41 units
 * per second for 0.2 to 0.35 seconds, then the state returns to follow unless the unit has died.
 */
using UnityEngine;

public class NPCFSMStateSufferTuji : FSMState {
    float m_fTick;
    float m_fKickTimeTotal;
    float m_fKickVel;

    public NPCFSMStateSufferTuji(StateID eID, FSMControl kControl)
        : base(eID, kControl) {
    }
	
	public override StateID CheckTransitions(){
        NPC kNPC = (NPC)m_kControl;
        if (kNPC.GetDeath()) return StateID.UNIT_SID_DEATH;

        // The comparison is strictly greater, so the push runs until the elapsed time passes the
        // total, not merely reaches it.
        if (m_fTick > m_fKickTimeTotal) {
            
            
            return StateID.UNIT_SID_FOLLOW;
        
        }

		return m_eID;
	}
	
	public override void Enter(){
        NPC kNPC = (NPC)m_kControl;
        kNPC.PlayAnim("hit");

        m_fTick = 0.0f;
        m_fKickTimeTotal = 0.1f + Random.Range(0.1f, 0.25f);
		// Example: speed 25 over 0.3 s puts the kick-back target 7.5 units from the start.
		m_fKickVel = 5.0f + Random.Range(15f, 36f);

        Quaternion qt = Quaternion.AngleAxis(Random.Range(-35f, 35f), Vector3.up);
        kNPC.SetKickBackTarget(kNPC.GetPos() + (qt * kNPC.GetSufferTujiDir()) * m_fKickVel * m_fKickTimeTotal);
        Vector3 vcVel = qt * kNPC.GetSufferTujiDir() * m_fKickVel;
        kNPC.SetVel(vcVel.z, vcVel.x);

		base.Enter();
	}
	public override void Update(float fDelta){
		base.Update(fDelta);
		
		m_fTick += fDelta;
	}
}
