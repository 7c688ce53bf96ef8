/*
 * Drives a unit group's attack. On Enter it chooses archer fire at range, a blue spear group's
 * stone throw from the wall, or melee, and signals the group's effect machine. Melee pairs each
 * living, idle unit with an enemy unit and sends both running to a meeting point on the ground or
 * the wall. Each Update then moves units until they arrive, switches them to the attack clip, and
 * retargets those whose enemy died. The group's own m_state decides when the machine leaves this
 * state.
 */
using System;
using UnityEngine;

public class ImposterFSMStateAttack : ImposterFSMState
{
	/// <summary>
	/// Distance covered per second while approaching the target.
	/// </summary>
	private const float APPROACH_SPEED = 5.0f;
	
	private bool m_handFight = false;
	/// <summary>
	/// Countdown that makes bounds recalculation run on every fourth hand-fight update.
	/// </summary>
	int m_calBounds = 4;
	
	public ImposterFSMStateAttack (ImposterGroupStateID stateID, ImposterUnitGroup kControl) : base(stateID, kControl)
	{
		
	}
	
	public override ImposterGroupStateID CheckTransitions ()
	{
		// The transition follows the group's m_state field, which is set outside this state.
		return m_kControl.m_state;
	}
	
	/// <summary>
	/// Archers fire at range only when they have not yet made contact. That means either standing
	/// above height 15.9 and aiming below it, or, when not both above it, being more than 25 units
	/// from the target. When both group and target are above 15.9, the archers fight hand to hand.
	/// </summary>
	bool _IsGongbingLongDistAttack()
	{
		if(m_kControl.m_miliType == CCMiliType.CC_DllMT_GongBing)
		{
			if(m_kControl.m_contactEnemy)
				return false;
			
			if(m_kControl.m_location.y > 15.9f && m_kControl.m_target.y < 15.9f)
			{
				return true;
			}
			else if(m_kControl.m_location.y > 15.9f && m_kControl.m_target.y > 15.9f)
			{//Wall attack
				return false;
			}
			else	/*Far away on battle field*/
			{
				float dist = (m_kControl.m_location - m_kControl.m_target).magnitude;
				if(dist > 25.0f)
					return true;
			}
		}
		
		return false;
	}

    bool _IsQiangbingThrowStone()
    {
        if(m_kControl.m_side == ESide.SIDE_Blue && m_kControl.m_miliType == CCMiliType.CC_DllMT_QiangBing)
        {
            if(m_kControl.m_location.y > 15.9f && m_kControl.m_target.y < 15.9f)
            { //attack from wall
                return true;
            }
        }

        return false;
    }
	
	/// <summary>
	/// Spread factor per military type; the factors of the two groups are multiplied. For example,
	/// spear against cavalry gives 0.6 * 1.1 = 0.66.
	/// </summary>
	float _LooseScale(CCMiliType miliType)
	{
		switch(miliType)
		{
		case CCMiliType.CC_DllMT_QiangBing:
			return 0.6f;
		case CCMiliType.CC_DllMT_QiBing:
			return 1.1f;
		case CCMiliType.CC_DllMT_GongBing:
			return 1.0f;
		default:
			return 1.0f;
		}
	}
	
	void _StartFightOnGround()
	{
		// The meeting area is centred halfway between the group and its target in x and z, and it
		// widens with the number of units still alive.
		float zfix = (m_kControl.m_location.z + m_kControl.m_target.z)/2.0f;
		float xfix = (m_kControl.m_location.x + m_kControl.m_target.x)/2.0f;
		float xLoose = 10.0f;
		float zLoose = 15.0f;
		
		int liveSum = m_kControl.m_aliveCount + m_kControl.m_enemy.m_aliveCount;
		
		float looseScale = _LooseScale(m_kControl.m_miliType);
		looseScale *= _LooseScale(m_kControl.m_enemy.m_miliType);
		// For example, 120 units alive on both sides with spear against spear gives 0.36. xLoose
		// becomes 10 * 120 * 0.36 / 100 = 4.32, which is raised to 5, and zLoose becomes 6.48.
		xLoose *= (float)liveSum*looseScale/100.0f;
		zLoose *= (float)liveSum*looseScale/100.0f;
		
		xLoose = Mathf.Max(5.0f, xLoose);
		zLoose = Mathf.Max(5.0f, zLoose);
		
		int srcLen = m_kControl.m_units.Length;
		int dstLen = m_kControl.m_enemy.m_units.Length;	
		int dst = 0;
		
		// Both groups are flagged as in contact, which also stops the archer ranged check from
		// passing for either group.
		m_kControl.m_contactEnemy = true;
		m_kControl.m_enemy.m_contactEnemy = true; //Blend Enemy group
		
		for(int i = 0; i < srcLen; i++)
		{
			ImposterUnit unit = m_kControl.m_units[i];
			if(unit.m_isDead || unit.m_oneShot)
				continue;
			
			if(unit.m_isFighting)
				continue;
			
			unit.m_vel.y = 0.0f;
			
			// Once dst passes the last enemy, it restarts at a random index. The int Random.Range
			// excludes its maximum, so the last index is never drawn here; with a single enemy
			// unit it returns 0.
			if(dst > dstLen - 1)
			{
				dst = UnityEngine.Random.Range(0, dstLen-1);
			}
			
			int tmp = Mathf.Min(dst, dstLen-1);
			// Scans forward past dead or one-shot enemies. If the scan reaches the last index
			// while it is still unusable, it falls back to the starting index, which may itself be
			// dead.
			for(; m_kControl.m_enemy.m_units[tmp].m_isDead || m_kControl.m_enemy.m_units[tmp].m_oneShot; tmp ++)
			{
				if(tmp == dstLen-1)
				{//find search
					tmp = dst;
					break;
				}
			}
			
			dst = tmp;
			
			unit.m_enemyUnit = m_kControl.m_enemy.m_units[dst];
			// Pairing is written both ways. An enemy picked by several units keeps only the last
			// of them as its m_enemyUnit.
			m_kControl.m_enemy.m_units[dst].m_enemyUnit = unit;
			
			//Loose Postion
			Vector3 targetSpawn = new Vector3(UnityEngine.Random.Range(xfix - xLoose, xfix + xLoose), 0.0f, UnityEngine.Random.Range(zfix - zLoose, zfix +zLoose));
			targetSpawn.y = 0;

			// If the enemy is already running somewhere, aim for its destination: its current
			// position plus the remaining distance along its velocity, or just its position if it
			// has arrived. This makes the two units meet.
			if(unit.m_enemyUnit.m_isFighting)
			{
				if(unit.m_enemyUnit.m_arriveAtTarget)
				{
					targetSpawn = unit.m_enemyUnit.m_transform.position;
				}
				else
				{
					targetSpawn = unit.m_enemyUnit.m_transform.position + unit.m_enemyUnit.m_targetDist*unit.m_enemyUnit.m_vel;
				}
			}
			
			Vector3 dir = targetSpawn - unit.m_transform.position;
			dir.y = 0;
			// The attacker stops 3 units short of the point. An idle enemy sent below gets the
			// full distance, so the pair ends up about 3 units apart.
			unit.m_targetDist = dir.magnitude - 3.0f;
			unit.m_arriveAtTarget = false;
			unit.m_transform.rotation = Quaternion.LookRotation(dir.normalized);
			unit.m_vel = dir.normalized;
			unit.m_vel.y = 0.0f;
			unit.m_animName = "run";
			unit.m_animTime = 0;
			unit.m_animLength = m_kControl.m_animInfo["run"];
			unit.m_isFighting = true;
			

			if(!unit.m_enemyUnit.m_isFighting)
			{
				dir = targetSpawn - unit.m_enemyUnit.m_transform.position;
				dir.y = 0;
				unit.m_enemyUnit.m_targetDist = dir.magnitude;
				unit.m_enemyUnit.m_arriveAtTarget = false;
				unit.m_enemyUnit.m_transform.rotation = Quaternion.LookRotation(dir.normalized);
				unit.m_enemyUnit.m_vel = dir.normalized;
				unit.m_enemyUnit.m_vel.y = 0.0f;
				unit.m_enemyUnit.m_animName = "run";
				unit.m_enemyUnit.m_animTime = 0;
				unit.m_enemyUnit.m_animLength = m_kControl.m_animInfo["run"];
				unit.m_enemyUnit.m_isFighting = true;
			}

			
			dst ++;
		}
	}
	
	void _StartFightOnWall()
	{
		int srcLen = m_kControl.m_units.Length;
		
		float zfix = (m_kControl.m_location.z + m_kControl.m_target.z)/2.0f;
		// The wall fight uses a fixed x lane of -10.25 ± 6 and a height of 17.9, which is above
		// the 15.9 threshold. The z spread is ±20 around the midpoint.
		float xfix = -10.25f;
		int dstLen = m_kControl.m_enemy.m_units.Length;	
		int dst = 0;
		
		m_kControl.m_contactEnemy = true;
		m_kControl.m_enemy.m_contactEnemy = true; //Blend Enemy group
		
		for(int j = 0; j < srcLen; j ++)
		{
			ImposterUnit unit = m_kControl.m_units[j];
			if(unit.m_isDead || unit.m_oneShot)
				continue;
			
			if(unit.m_isFighting)
				continue;
			
			unit.m_vel.y = 0.0f;
			
			if(dst > dstLen - 1)
			{
				// Here dst is at least dstLen, so the draw can land past the last enemy. The Min
				// on the next step clamps such values back to the last index.
				dst = UnityEngine.Random.Range(0, dst);
			}
			

			int tmp = Mathf.Min(dst, dstLen-1);
			for(; m_kControl.m_enemy.m_units[tmp].m_isDead || m_kControl.m_enemy.m_units[tmp].m_oneShot; tmp ++)
			{
				if(tmp == dstLen-1)
				{//findsearch end
					tmp = dst;
					break;
				}
			}
			
			dst = tmp;
			
			unit.m_enemyUnit = m_kControl.m_enemy.m_units[dst];
			m_kControl.m_enemy.m_units[dst].m_enemyUnit = unit;
			
			Vector3 targetSpawn = new Vector3(UnityEngine.Random.Range(xfix - 6.0f, xfix + 6.0f), 17.9f, UnityEngine.Random.Range(zfix - 20.0f, zfix + 20.0f));
			if(unit.m_enemyUnit.m_isFighting)
			{
				if(unit.m_enemyUnit.m_arriveAtTarget)
				{
					targetSpawn = unit.m_enemyUnit.m_transform.position;
				}
				else
				{
					targetSpawn = unit.m_enemyUnit.m_transform.position + unit.m_enemyUnit.m_targetDist*unit.m_enemyUnit.m_vel;
				}
			}
			
			//To avoid pop out of range		
			targetSpawn.x = Mathf.Clamp(targetSpawn.x, -18.0f, -2.5f);
		
			// Adding Vector3.one shifts only this unit's heading by one unit in x and z, since y
			// is zeroed next. The enemy still aims at the unshifted point.
			Vector3 dir = targetSpawn + Vector3.one - m_kControl.m_units[j].m_transform.position;
			dir.y = 0;
			m_kControl.m_units[j].m_targetDist = dir.magnitude - 3.0f;
			m_kControl.m_units[j].m_arriveAtTarget = false;
			m_kControl.m_units[j].m_transform.rotation = Quaternion.LookRotation(dir.normalized);
			m_kControl.m_units[j].m_vel = dir.normalized;
			m_kControl.m_units[j].m_vel.y = 0.0f;
			m_kControl.m_units[j].m_animName = "run";
			m_kControl.m_units[j].m_animTime = 0;
			m_kControl.m_units[j].m_animLength = m_kControl.m_animInfo["run"];
			m_kControl.m_units[j].m_isFighting = true;

			if(!unit.m_enemyUnit.m_isFighting)
			{

				dir = targetSpawn - unit.m_enemyUnit.m_transform.position;
				dir.y = 0;
				unit.m_enemyUnit.m_targetDist = dir.magnitude;
				unit.m_enemyUnit.m_arriveAtTarget = false;
				unit.m_enemyUnit.m_transform.rotation = Quaternion.LookRotation(dir.normalized);
				unit.m_enemyUnit.m_vel = dir.normalized;
				unit.m_enemyUnit.m_vel.y = 0.0f;
				unit.m_enemyUnit.m_animName = "run";
				unit.m_enemyUnit.m_animTime = 0;
				unit.m_enemyUnit.m_animLength = m_kControl.m_animInfo["run"];
				unit.m_enemyUnit.m_isFighting = true;
			}
			dst ++;
		}
	}
	
	void _StartHandFight()
	{
		bool bFightOnWall = false;
		// The group counts as on the wall when its location is above height 15.9.
		if(m_kControl.m_location.y > 15.9f)
		{
			bFightOnWall = true;
		}
		
		if(bFightOnWall)
		{
			_StartFightOnWall();
		}
		else
		{
			_StartFightOnGround();
		}
		
		// Setting m_handFight makes Update switch to the movement loop. The effect machine is then
		// moved to the hand-attack state.
		m_handFight = true;
		if(m_kControl.m_stateMachine != null)
		{
			m_kControl.m_stateMachine.OnTriggerState(EffectStateID.ES_Hand_Attack);
		}
	}
	
	bool _TimeToCalBound()
	{
		// Returns true only when the counter was 4 before the decrement. The sequence 4→3 returns
		// true, 3→2 and 2→1 return false, and 1→0 returns false and resets to 4. So it returns
		// true on the first call and on every fourth call after that.
		if(m_calBounds-- == 4)
			return true;
		if(m_calBounds <= 0)
			m_calBounds = 4;
		
		return false;
	}
	
	void _UpdateHandFight(float dTime)
	{
		foreach(ImposterUnit unit in m_kControl.m_units)
		{
			if(unit.m_isDead || unit.m_oneShot)
				continue;
			
			if(!unit.m_arriveAtTarget)
			{
				if(unit.m_targetDist > 0.0f)
				{
					// The step is dTime * 5, at least 0.1, otherwise capped at the remaining
					// distance. For example, dTime 0.016 gives 0.08, which is raised to 0.1.
					// Because the floor is checked first, a remaining distance under 0.1 goes
					// negative, and the next frame treats that as arrival.
					float dis = dTime*APPROACH_SPEED;
					
					if(dis < 0.1f)
						dis = 0.1f;
					else if(dis > unit.m_targetDist)
						dis = unit.m_targetDist;
					
					Vector3 vel = unit.m_vel;
					vel.y = 0.0f;
					unit.m_transform.position += vel * dis;
					unit.m_targetDist -= dis;
				}
				else
				{
					// On arrival the unit switches to the attack clip from its start.
					unit.m_arriveAtTarget = true;
					unit.m_animName = "attack1";
					unit.m_animTime = 0;
					unit.m_animLength = m_kControl.m_animInfo["attack1"];
					unit.m_oneShot = false;
				}
			}
			else
			{
				if(unit.m_enemyUnit != null && unit.m_enemyUnit.m_isDead)
				{
					// Picks a random starting enemy and scans forward for a living one. If the
					// scan reaches the last index, it stops there even when that unit is dead. The
					// unit then heads straight for the new enemy's current position, stopping 3
					// units short.
					int tmp = UnityEngine.Random.Range(0, m_kControl.m_enemy.m_units.Length);
					for(; m_kControl.m_enemy.m_units[tmp].m_isDead || m_kControl.m_enemy.m_units[tmp].m_oneShot; tmp ++)
					{
						if(tmp == m_kControl.m_enemy.m_units.Length - 1)
							break;
					}
					unit.m_enemyUnit = m_kControl.m_enemy.m_units[tmp];
					unit.m_arriveAtTarget = false;
					Vector3 dir = unit.m_enemyUnit.m_transform.position - unit.m_transform.position;
					unit.m_targetDist = dir.magnitude - 3.0f;
					unit.m_transform.rotation = Quaternion.LookRotation(dir.normalized);
					unit.m_vel = dir.normalized;
					unit.m_vel.y = 0.0f;
					unit.m_animName = "run";
					unit.m_animTime = 0;
					unit.m_animLength = m_kControl.m_animInfo["run"];
					unit.m_isFighting = true;
				}
			}
		}
		
		if(_TimeToCalBound())
		{
			m_kControl.CalBounds();
		}
		
	}
	
	

	public override void Enter ()
	{
		m_handFight = false;
		// Checks run in a fixed order: archer fire at range, then stone throw, then melee.
		if(_IsGongbingLongDistAttack())
		{
			m_kControl.PlayAnimation("attack2");

			for(int i = 0; i < m_kControl.m_units.Length; i++)
			{
				// While firing at range, every unit faces the group's rotation.
				m_kControl.m_units[i].m_transform.rotation = m_kControl.m_rot;
			}

			if(m_kControl.m_stateMachine != null)
			{
				m_kControl.m_stateMachine.OnTriggerState(EffectStateID.ES_Long_Dist_Attack);
			}
			return;
		}

        if(_IsQiangbingThrowStone())
        {
            m_kControl.PlayAnimation("attack2");
            if(m_kControl.m_stateMachine != null)
            {
                //Handle throw stone attack
                m_kControl.m_stateMachine.OnTriggerState(EffectStateID.ES_Long_Dist_Attack);
                // A new named GameObject, placed 5 units along x from the group at ground level,
                // serves as the anchor the current effect attaches to.
                var go = new GameObject();
                go.name = "Joint_Qiangbing"; //hard coding 
                Vector3 dstPos = m_kControl.m_location;
                dstPos.y = 0.0f;
                dstPos.x += 5.0f;
                go.transform.position = dstPos;
                m_kControl.m_stateMachine.AttachTo(go.transform);
            }
            return;
        }
		
		_StartHandFight();
	}
	
	public override void Exit ()
	{
		// Clears contact and marks every unit as arrived with zero distance, so no unit keeps
		// moving after leaving this state.
		m_kControl.m_contactEnemy = false;

		for(int i = 0; i < m_kControl.m_units.Length; i++)
		{
			m_kControl.m_units[i].m_isFighting = false;
			m_kControl.m_units[i].m_arriveAtTarget = true;
			m_kControl.m_units[i].m_targetDist = 0;
        }
	}
	
	public override void Update (float dTime)
	{
		if(m_handFight)
		{
			_UpdateHandFight(dTime);
		}
		else
		{
			// While not in melee, the ranged checks are repeated every frame. As soon as neither
			// passes, for example after contact or once within 25 units, melee starts.
			if(!_IsGongbingLongDistAttack() && !_IsQiangbingThrowStone())
			{
				_StartHandFight();
			}
		}
	}
}
