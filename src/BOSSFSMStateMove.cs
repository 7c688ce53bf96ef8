/*
 * Move state for the boss. It drops to idle once speed falls below 0.01, and otherwise may switch
 * to melee, ranged or win. Every update keeps the group formation in step with the boss.
 */
using UnityEngine;

public class BOSSFSMStateMove : UnitFSMStateMove
{
    public BOSSFSMStateMove(StateID eID, FSMControl kControl) : base(eID, kControl)
	{
	}

    public override StateID CheckTransitions()
	{
		Unit kUnit = (Unit)m_kControl;
		if (kUnit.GetDeath())
		{
			return StateID.UNIT_SID_DEATH;
		}
		// The near-zero speed test comes before the attack checks, so a stopped boss always goes
		// idle first.
		if (kUnit.GetVel().magnitude < 0.01f)
		{
			return StateID.UNIT_SID_IDLE;
		}
		if (IsHand2HandAttacking())
		{
			return StateID.UNIT_SID_ATTACK;
		}
		if (IsLongDistanceSheji())
		{
			return StateID.UNIT_SID_ATTACK_LONGDISTANCE;
		}
		if (IsWin())
		{
			return StateID.UNIT_SID_WIN;
		}
		return m_eID;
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
