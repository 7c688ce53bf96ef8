/*
 * Melee attack state for the boss. Each check leaves for death, move or win, in that priority
 * order, and otherwise stays in attack.
 */
using UnityEngine;

public class BOSSFSMStateAttack : UnitFSMStateAttack
{
    public BOSSFSMStateAttack(StateID eID, FSMControl kControl) : base(eID, kControl)
	{
	}

    public override StateID CheckTransitions()
	{
		Unit kUnit = (Unit)m_kControl;
		if (kUnit.GetDeath())
		{
			return StateID.UNIT_SID_DEATH;
		}
		// Being off the target point is tested before the win check, so a boss in a winning group
		// still moves first.
		if (IsFarFromTarget())
		{
			return StateID.UNIT_SID_MOVE;
		}
		if (IsWin())
		{
			return StateID.UNIT_SID_WIN;
		}
		
		return m_eID;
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
	
	private bool IsWin()
	{
		Unit kUnit = (Unit)m_kControl;
		return kUnit.GetWarrior().GetAction() == Warrior.eGroupAction.GA_WIN;
	}
}
