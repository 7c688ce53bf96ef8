/*
 * NPC unit. The constructor registers the NPC state set and makes idle the default. The per-frame
 * move steps toward either the target position or a kick-back point, depending on the current
 * state.
 */
using UnityEngine;

public class NPC : Unit
{
	public NPC(GameObject kGo, Warrior kGroup, int nIndex, EMiliType miliType) : base(kGo, kGroup, nIndex, miliType)
	{
		NPCFSMStateIdle kState = new NPCFSMStateIdle(StateID.UNIT_SID_IDLE, this);
		
		m_kMachine.AddState(kState);
		m_kMachine.AddState(new NPCFSMStateFollow(StateID.UNIT_SID_FOLLOW, this));
		m_kMachine.AddState(new NPCFSMStateAttack(StateID.UNIT_SID_ATTACK, this));
		m_kMachine.AddState(new NPCFSMStateAttackApproach(StateID.UNIT_SID_ATTACK_APPROACH, this));
		m_kMachine.AddState(new NPCFSMStateEscape(StateID.UNIT_SID_ESCAPE, this));
		m_kMachine.AddState(new NPCFSMStateAttackIdle(StateID.UNIT_SID_ATTACK_IDLE, this));
		m_kMachine.AddState(new UnitFSMStateDeath(StateID.UNIT_SID_DEATH, this));
		m_kMachine.AddState(new NPCFSMStateAttackLongDistance(StateID.UNIT_SID_ATTACK_LONGDISTANCE, this));
		m_kMachine.AddState(new UnitFSMStateWin(StateID.UNIT_SID_WIN, this));
		m_kMachine.AddState(new NPCFSMStateSufferTuji(StateID.UNIT_SID_SUFFER_TUJI, this));
		m_kMachine.AddState(new NPCFSMStateSufferYingji(StateID.UNIT_SID_SUFFER_YINGJI, this));
		m_kMachine.AddState(new NPCFSMStateSufferTrap(StateID.UNIT_SID_SUFFER_TRAP, this));
		// The default is set after all states are added; it is the same idle instance registered
		// first.
		m_kMachine.SetDefaultState(kState);
	}

	public override void UpdateMove(float fDelta)
	{
		// Dead units do not move.
		if (GetDeath())
		{
			return;
		}

        Vector3 kDest;
        // In the SUFFER_TUJI and SUFFER_TRAP states the unit heads for GetKickBackTArget instead
        // of its normal target.
        if (m_kMachine.GetCurrentStateID() == StateID.UNIT_SID_SUFFER_TUJI
            || m_kMachine.GetCurrentStateID() == StateID.UNIT_SID_SUFFER_TRAP)
		{
			kDest = GetKickBackTArget() - GetPos();
		}
		else
		{
            kDest = GetTargetPos() - GetPos();
		}
		// Same capped step as the boss: the smaller of the remaining distance and speed times
		// fDelta, so the unit stops exactly on the destination.
		Vector3 kVel = Mathf.Min(kDest.magnitude, GetVel().magnitude * fDelta) * kDest.normalized;
		m_kTransform.Translate(kVel, Space.World);
	}
}
