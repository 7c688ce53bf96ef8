/*
 * Ranged attack state for NPC soldiers. Entering plays attack2. Checks handle death and the suffer
 * flags, clearing each as it is consumed, before mirroring the commander's state.
 */
using UnityEngine;

public class NPCFSMStateAttackLongDistance : FSMState
{
	public NPCFSMStateAttackLongDistance(StateID eID, FSMControl kControl) : base(eID, kControl)
	{
	}

	public override StateID CheckTransitions()
	{
		NPC kUnit = (NPC)m_kControl;
		if (kUnit.GetDeath())
		{
			return StateID.UNIT_SID_DEATH;
		}
		
		if (kUnit.GetSufferTuji())
		{
			kUnit.SetSufferTuji(false);
			return StateID.UNIT_SID_SUFFER_TUJI;
		}
		
		if (kUnit.GetSufferYingji())
		{
			kUnit.SetSufferYingji(false);
			return StateID.UNIT_SID_SUFFER_YINGJI;
		}
		
		if (kUnit.GetSufferTrap())
		{
			kUnit.SetSufferTrap(false);
			return StateID.UNIT_SID_SUFFER_TRAP;
		}
		
		StateID eCommanderStateID = kUnit.GetWarrior().GetCommander().GetCurrentStateID();
		if (eCommanderStateID == StateID.UNIT_SID_IDLE
		 || eCommanderStateID == StateID.UNIT_SID_MOVE
		 || eCommanderStateID == StateID.UNIT_SID_CHASE)
		{
			// With the commander idle, moving or chasing, the unit leaves to follow only when it
			// is off its target; at the target it stays in this state.
			if (!kUnit.ArriveTarget())
			{
				return StateID.UNIT_SID_FOLLOW;
			}
		}
		else if (eCommanderStateID == StateID.UNIT_SID_ATTACK)
		{
			// Commander melee and win are copied directly.
			return StateID.UNIT_SID_ATTACK;
		}
		else if (eCommanderStateID == StateID.UNIT_SID_WIN)
		{
			return StateID.UNIT_SID_WIN;
		}
		return m_eID;
	}
	
	public override void Enter()
	{
		Unit kUnit = (Unit)m_kControl;
		kUnit.PlayAnim("attack2", false);
	}
}
