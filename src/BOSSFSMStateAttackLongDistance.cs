/*
 * Ranged attack state for the boss. Entering plays the non-looping attack2 clip. Each check goes,
 * in priority order, to death, to move when off target, to melee when the group action is
 * hand-to-hand, or to win, and otherwise stays.
 */
using UnityEngine;

public class BOSSFSMStateAttackLongDistance : FSMState
{
	public BOSSFSMStateAttackLongDistance(StateID eID, FSMControl kControl) : base(eID, kControl)
	{
	}

	public override StateID CheckTransitions()
	{
		BOSS kUnit = (BOSS)m_kControl;
		if (kUnit.GetDeath())
		{
			return StateID.UNIT_SID_DEATH;
		}
		if (IsFarFromTarget())
		{
			return StateID.UNIT_SID_MOVE;
		}
		// The switch from ranged to melee follows the Warrior's group action, not the distance to
		// the enemy.
		if (IsHand2HandAttacking())
		{
			return StateID.UNIT_SID_ATTACK;
		}
		if (IsWin())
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
	
	public bool IsFarFromTarget()
	{
		Unit kUnit = (Unit)m_kControl;
		if (kUnit.ArriveTarget())
		{
			return false;
		}
		return true;
	}
	
	protected bool IsHand2HandAttacking()
	{
		Unit kUnit = (Unit)m_kControl;
		return kUnit.GetWarrior().GetAction() == Warrior.eGroupAction.GA_HAND2HAND_ATTACK;
	}
	
	private bool IsWin()
	{
		Unit kUnit = (Unit)m_kControl;
		return kUnit.GetWarrior().GetAction() == Warrior.eGroupAction.GA_WIN;
	}
}
