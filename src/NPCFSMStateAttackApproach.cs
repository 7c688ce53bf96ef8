/*
 * State in which an NPC walks into melee range. It extends the follow state and plays the run clip
 * on entry. Each update aims the unit at a point exactly the attack distance short of its enemy
 * and sets speed 5. Transitions handle death and the suffer flags first, then follow the
 * commander. Under a commander in melee, the unit switches to attack once within 0.01 of the
 * attack distance, or goes idle when no target exists.
 */
using UnityEngine;

public class NPCFSMStateAttackApproach : NPCFSMStateFollow
{
	bool m_bTargetTower = false;
 	
	public NPCFSMStateAttackApproach(StateID eID, FSMControl kControl) : base(eID, kControl)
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
		if (eCommanderStateID == StateID.UNIT_SID_MOVE || eCommanderStateID == StateID.UNIT_SID_IDLE)
		{
			return StateID.UNIT_SID_FOLLOW;
		}
		else if (eCommanderStateID == StateID.UNIT_SID_ATTACK)
		{
			float fDist = 0;
			if (kUnit.GetDistToAttackTarget(out fDist))
			{
				float fMinAttackDist;
				if (kUnit.GetTargetTower())
				{
					fMinAttackDist = SanguoDef.ms_fMinAttackTowerDist;
				}
				else fMinAttackDist = SanguoDef.ms_fMinAttackDist;
				// This band is the exact complement of the attack state's re-approach test, so the
				// two states hand over at the same distance.
				if (Mathf.Abs(fDist - fMinAttackDist) < 0.01f)
				{
					return StateID.UNIT_SID_ATTACK;
				}
			}
			else
			{
				return StateID.UNIT_SID_IDLE;
			}
		}
		else if (eCommanderStateID == StateID.UNIT_SID_ATTACK_LONGDISTANCE)
		{
			return StateID.UNIT_SID_ATTACK_LONGDISTANCE;
		}
		else if (eCommanderStateID == StateID.UNIT_SID_WIN)
		{
			return StateID.UNIT_SID_WIN;
		}
		return m_eID;
	}

    public override void Update(float fDelta)
    {
        NPC kUnit = (NPC)m_kControl;

        Vector3 kPosEnemy;
        // Without an enemy position, the target and velocity stay unchanged this frame.
        if (!kUnit.GetEnemyPos(out kPosEnemy))
        {
            return;
        }

        Vector3 kVel1 = kPosEnemy - kUnit.GetPos();
        float fMinAttackDist = SanguoDef.ms_fMinAttackDist;
        if (kUnit.GetTargetTower())
        {
            fMinAttackDist = SanguoDef.ms_fMinAttackTowerDist;
        }
        // The enemy position pulled back along the line by the attack distance. For example, an
        // enemy 6 units ahead with distance 1.5 gives a target 4.5 units ahead.
        kUnit.SetTargetPos(kUnit.GetPos() + kVel1 - kVel1.normalized * fMinAttackDist);
        // Only the speed of 5 matters to NPC.UpdateMove, which steers toward the target point and
        // caps each step by the distance to it.
        Vector3 kVel = (kPosEnemy - kUnit.GetPos()).normalized * 5.0f;

        kUnit.SetVel(kVel);
    }
	
	public override void Enter()
	{
		NPC kUnit = (NPC)m_kControl;
		kUnit.PlayAnim("run", false);
	}
}
