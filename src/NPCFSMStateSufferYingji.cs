/*
 * A "yingji" reaction that plays "idle1" and holds for 2.3 to 2.45 seconds before returning to
 * follow, or to death if the unit dies. Unlike the other suffer states it sets no velocity, so the
 * unit's movement during the hold comes from whatever velocity is already stored on it.
 */
using UnityEngine;

public class NPCFSMStateSufferYingji : FSMState {

    float m_fTick;
    float m_fKickTimeTotal;    

    public NPCFSMStateSufferYingji(StateID eID, FSMControl kControl)
        : base(eID, kControl) {
    }

    public override StateID CheckTransitions() {
        NPC kNPC = (NPC)m_kControl;
        if (kNPC.GetDeath()) return StateID.UNIT_SID_DEATH;

        if (m_fTick > m_fKickTimeTotal) {
            return StateID.UNIT_SID_FOLLOW;
        }

        return m_eID;
    }

    public override void Enter() {
        NPC kNPC = (NPC)m_kControl;
        kNPC.PlayAnim("idle1");

        m_fTick = 0.0f;
        // A 2.2 s base plus 0.1 to 0.25 s of random time.
        m_fKickTimeTotal = 2.2f + Random.Range(0.1f, 0.25f);

        base.Enter();
    }
    public override void Update(float fDelta) {
        base.Update(fDelta);

        m_fTick += fDelta;
    }
}
