/*
 * Idle state for the boss. Each check picks death, move, ranged, melee or win in that order, and
 * otherwise stays idle. Each update also refreshes the group's formation positions after the base
 * idle update.
 */
using UnityEngine;

public class BOSSFSMStateIdle : UnitFSMStateIdle
{
    public BOSSFSMStateIdle(StateID eID, FSMControl kControl) : base(eID, kControl)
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
		// Ranged is tested before melee, so when both hold the boss shoots.
		if (kUnit.IsShotting())
		{
			return StateID.UNIT_SID_ATTACK_LONGDISTANCE;
		}
		if (kUnit.IsHand2HandAttacking())
		{
			return StateID.UNIT_SID_ATTACK;
		}
		if (IsWin())
		{
			return StateID.UNIT_SID_WIN;
		}
		return StateID.UNIT_SID_IDLE;
	}

    public override void Update(float fDelta)
    {
        base.Update(fDelta);
        BOSS kUnit = (BOSS)m_kControl;
        kUnit.GetWarrior().UpdateFormationPosition();
    }	
	
	private bool IsWin()
	{
		Unit kUnit = (Unit)m_kControl;
		return kUnit.GetWarrior().GetAction() == Warrior.eGroupAction.GA_WIN;
	}
}
