/*
 * Defines the boss unit. The constructor registers the boss's six FSM states and makes idle the
 * default. The per-frame move steps the boss toward its target position.
 */
using UnityEngine;

public class BOSS : Unit
{
	public BOSS(GameObject kGo, Warrior kGroup, int nIndex, EMiliType miliType) : base(kGo, kGroup, nIndex, miliType)
	{
		BOSSFSMStateIdle kState = new BOSSFSMStateIdle(StateID.UNIT_SID_IDLE, this);
		m_kMachine.AddState(kState);
		m_kMachine.SetDefaultState(kState);
		m_kMachine.AddState(new BOSSFSMStateMove(StateID.UNIT_SID_MOVE, this));
		m_kMachine.AddState(new BOSSFSMStateAttack(StateID.UNIT_SID_ATTACK, this));
		m_kMachine.AddState(new BOSSFSMStateAttackLongDistance(StateID.UNIT_SID_ATTACK_LONGDISTANCE, this));
		m_kMachine.AddState(new BOSSFSMStateDeath(StateID.UNIT_SID_DEATH, this));
		m_kMachine.AddState(new BOSSFSMStateWin(StateID.UNIT_SID_WIN, this));
	}

	public override void UpdateMove(float fDelta)
	{
		Vector3 kDest = GetTargetPos() - GetPos();
		// Step length is speed times frame time, capped by the remaining distance so the boss
		// never overshoots. For example, 0.3 units left at speed 5 with fDelta 0.02 gives min(0.3,
		// 0.1) = 0.1.
		Vector3 kVel = Mathf.Min(kDest.magnitude, GetVel().magnitude * fDelta) * kDest.normalized;
		m_kTransform.Translate(kVel, Space.World);
	}
}
