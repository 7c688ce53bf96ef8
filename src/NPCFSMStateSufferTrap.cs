/*
 * A knockback reaction to a trap. Enter plays "die" and rotates the stored trap direction by up to
 * 120 degrees either way around the up axis. It then pushes the NPC that way at 5 units per second
 * for 1.05 to 1.1 seconds and records the expected end point as the kick-back target. Update
 * counts elapsed time, and CheckTransitions returns to follow once that time has passed, unless
 * the unit has died.
 */
using UnityEngine;

public class NPCFSMStateSufferTrap : FSMState {
    float m_fTick;
    float m_fKickTimeTotal;
    float m_fKickVel;

	public NPCFSMStateSufferTrap(StateID eID, FSMControl kControl)
        : base(eID, kControl) {
	}
	
	public override StateID CheckTransitions(){
        NPC kNPC = (NPC)m_kControl;
        if (kNPC.GetDeath()) return StateID.UNIT_SID_DEATH;

        if (m_fTick > m_fKickTimeTotal) {
            return StateID.UNIT_SID_FOLLOW;
        }

		return m_eID;
	}
	
	public override void Enter(){
        NPC kNPC = (NPC)m_kControl;
        // bDie is left false, so the unit keeps moving during the push. For non-creature groups
        // PlayAnim also applies a random yaw because the name contains "die".
        kNPC.PlayAnim("die");

        m_fTick = 0;
        m_fKickTimeTotal = 1.0f + Random.Range(0.05f, 0.1f);
		m_fKickVel = 5.0f;

        Quaternion qt = Quaternion.AngleAxis(Random.Range(-120f, 120f), Vector3.up);
        // Example: direction (0, 0, 1), no rotation and a 1.07 s push put the target 5.35 units
        // ahead.
        kNPC.SetKickBackTarget(kNPC.GetPos() + (qt * kNPC.GetSufferTrapDir()) * m_fKickVel * m_fKickTimeTotal);
        Vector3 vcVel = qt * kNPC.GetSufferTrapDir() * m_fKickVel;
        kNPC.SetVel(vcVel.z, vcVel.x);

		base.Enter();
	}
	
	public override void Update(float fDelta){
		base.Update(fDelta);
		
		m_fTick += fDelta;
	}
}
