/*
 * Melee attack state for NPC soldiers. Enter draws a random attack duration of 2 to 5 seconds and
 * picks a clip, and Update counts time. CheckTransitions forces escape once that time runs out,
 * then handles death and the suffer flags, clearing each flag as it is consumed. After that the
 * unit mirrors its commander's state. Under a commander in melee it may randomly escape or pause,
 * and it re-approaches when its distance drifts from the attack distance.
 */
using UnityEngine;

public class NPCFSMStateAttack : UnitFSMStateAttack
{
	/// <summary>
	/// Seconds spent in this attack since Enter.
	/// </summary>
	float m_fAttackTimeTick;
	/// <summary>
	/// Random limit drawn on Enter; once exceeded, the unit escapes.
	/// </summary>
	float m_fMaxAttackTime;
	/// <summary>
	/// realtimeSinceStartup when the random roll last fired, used as a 3 s cooldown.
	/// </summary>
	float m_fLastEscapeTime;

    public NPCFSMStateAttack(StateID eID, FSMControl kControl) : base(eID, kControl)
	{
	}

    public override StateID CheckTransitions()
	{
		if (m_fAttackTimeTick > m_fMaxAttackTime)
		{
			return StateID.UNIT_SID_ESCAPE;
		}
		
		Unit kUnit = (Unit)m_kControl;
		if (kUnit.GetDeath())
		{
			return StateID.UNIT_SID_DEATH;
		}
		
		if (kUnit.GetSufferTuji())
		{
			// Each suffer flag is cleared as it is read, so its reaction state is entered once per
			// hit.
			kUnit.SetSufferTuji(false);
			return StateID.UNIT_SID_SUFFER_TUJI;
		}
		
		if (kUnit.GetSufferTrap())
		{
			kUnit.SetSufferTrap(false);
			return StateID.UNIT_SID_SUFFER_TRAP;
		}		
		
		if (kUnit.GetSufferYingji())
		{
			kUnit.SetSufferYingji(false);
			return StateID.UNIT_SID_SUFFER_YINGJI;
		}
		
		// Commander move or idle sends the unit to follow, and commander ranged and win are
		// copied.
		StateID eCommanderStateID = kUnit.GetWarrior().GetCommander().GetCurrentStateID();
		if (eCommanderStateID == StateID.UNIT_SID_MOVE || eCommanderStateID == StateID.UNIT_SID_IDLE)
		{
			return StateID.UNIT_SID_FOLLOW;
		}
		else if (eCommanderStateID == StateID.UNIT_SID_ATTACK_LONGDISTANCE)
		{
			return StateID.UNIT_SID_ATTACK_LONGDISTANCE;
		}
		else if (eCommanderStateID == StateID.UNIT_SID_WIN)
		{
			return StateID.UNIT_SID_WIN;
		}
		else 
		{
			// About a 10% chance per check, at most once every 3 s. When it fires, 70% of rolls
			// escape and the rest go to attack idle.
			if (Random.value < 0.1f && Time.realtimeSinceStartup - m_fLastEscapeTime > 3f)
			{
				m_fLastEscapeTime = Time.realtimeSinceStartup;
				if (Random.value < 0.7f)
				{
					return StateID.UNIT_SID_ESCAPE;
				}
				return StateID.UNIT_SID_ATTACK_IDLE;
			}

			float fDist = 0;
			if (kUnit.GetDistToAttackTarget(out fDist))
			{
				float fMinAttackDist = SanguoDef.ms_fMinAttackDist;
				if (kUnit.GetTargetTower())
				{
					fMinAttackDist = SanguoDef.ms_fMinAttackTowerDist;
				}
				// Off the attack distance (the tower or unit value) by more than 0.01, the unit
				// goes back to approach to restore its spacing.
				if (Mathf.Abs(fDist - fMinAttackDist) > 0.01f)
				{
					return StateID.UNIT_SID_ATTACK_APPROACH;
				}
			}
			else
			{
				// No attack target, so the unit goes idle.
				return StateID.UNIT_SID_IDLE;
			}
		}
		return m_eID;
	}
	
	public override void Enter()
	{
		m_fAttackTimeTick = 0;
		// Float range, so the duration is any value from 2 to 5 seconds.
		m_fMaxAttackTime = Random.Range(2, 5.0f);
		
		Unit kUnit = (Unit)m_kControl;
		EMiliType miliType = kUnit.GetWarrior().GetData().m_eMiliType;
		// Archer model types always use attack1; other types pick attack1 or attack2 with even
		// odds.
		if (CSVUtility.GetModelType(miliType) == EMiliType.MT_GongBing || Random.value > 0.5f)
		{
			kUnit.PlayAnim("attack1", false);
		}
		else
		{
			kUnit.PlayAnim("attack2", false);
		}
	}
	
	public override void Update(float fDelta)
	{
		m_fAttackTimeTick += fDelta;
		base.Update(fDelta);
	}
}
