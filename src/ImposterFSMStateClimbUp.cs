/*
 * Runs a timed wall climb for an imposter unit group. Enter takes the round count from m_param1
 * and calls _BeginClimb, which sends the units toward m_target for 1.5 seconds. _UpdateClimb then
 * climbs toward m_vecParam1, lifting up to three idle units every half second and dropping
 * obstacle props, until m_climbRound * 0.15 seconds have passed in all. m_climbState steps through
 * None, Move, ClimbUp and back to None through _EndClimb.
 */
using UnityEngine;

//爬墙状态
public class ImposterFSMStateClimbUp : ImposterFSMState 
{
	private const int CLIMB_OBJ_COUNT = 3;			//出现的障碍物的数量
	private const float LADDER_Z_WIDTH = 2.5f;		//梯子加城墙的宽度

	private const float LADDER_X_WIDTH = 2.5f;

	/// <summary>
	/// Each round lasts 0.15 seconds, so these 10 rounds equal the 1.5 second move phase that comes
	/// before the climb.
	/// </summary>
	private const int CLIMB_MOVE_ROUND = 10;		//移动多少次开始爬城墙

	public enum eClimbState
	{
		Climb_Move = 0,
		Climb_ClimbUp = 1,
		Climb_Arrive = 2,
		Climb_None=3,
	}
	
	private eClimbState m_climbState = eClimbState.Climb_None;

	private GameObject[] m_climbObj;

	private Vector3 m_climbVel;

	private Vector2 m_climbXRange;			//x的范围
	
	private Vector2 m_climbZRange;			//z的范围

	private int m_climbRound;				//可以爬行的次数

	private float m_climbDie;				//障碍物掉落时间

	private float m_climbTime;				//总时间

	private float m_climbStep;				//爬墙时间

	private Vector3 m_climbStart;			//开始坐标

	private Vector3 m_climbEnd;				//结束坐标

	private int m_climbCount;				//出现障碍物的次数

	public ImposterFSMStateClimbUp(ImposterGroupStateID stateID, ImposterUnitGroup kControl)
		: base(stateID,kControl)
	{
		// Only red QiangBing groups get the obstacle props; for any other group m_climbObj stays
		// null.
		if (m_kControl.m_miliType == CCMiliType.CC_DllMT_QiangBing 
		    && m_kControl.m_side == ESide.SIDE_Red)
		{
			m_climbObj = new GameObject[CLIMB_OBJ_COUNT];
			for (int i = 0; i < CLIMB_OBJ_COUNT; ++i)
			{
				m_climbObj[i] = ResourceMgr.LoadResources("Guozhan/qiangbing_climb_prefab");
				m_climbObj[i].SetActive(false);
			}
		}

	}
	
	public override ImposterGroupStateID CheckTransitions()
	{
		return m_kControl.m_state;
	}

	private int m_calBoundCount = CLIMB_MOVE_ROUND;
	/// <summary>
	/// The post-decrement compares the old count with 10. It returns true on calls 1, 11, 21 and so
	/// on, and the count carries over between climbs.
	/// </summary>
	private bool _TimeToCalBound()
	{
		if (m_calBoundCount-- == CLIMB_MOVE_ROUND)
		{
			return true;
		}
		if (m_calBoundCount <= 0)
		{
			m_calBoundCount = CLIMB_MOVE_ROUND;
		}
		return false;
	}
	
	public override void Enter()
	{
		m_climbState = eClimbState.Climb_None;
		m_climbRound = m_kControl.m_param1;
		m_climbDie = 0f;
		m_climbTime = 0f;
		m_climbVel = Vector3.zero;
		m_climbXRange = Vector2.zero;
		m_climbZRange = Vector2.zero;
		m_climbStart = Vector3.zero;
		m_climbEnd = Vector3.zero;
		m_climbCount = 0;

		_BeginClimb();

		if (m_kControl.m_stateMachine != null)
		{
			m_kControl.m_stateMachine.OnTriggerState(EffectStateID.ES_ClimbUp);
		}
	}
	
	public override void Exit()
	{
		// A climb that ran its full m_climbRound * 0.15 seconds has already ended in _UpdateClimb.
		// An earlier exit ends it here but leaves unit positions as they are.
		if (m_climbTime < m_climbRound * 0.15f)
		{
			_EndClimb(false);
		}
	}	
	
	public override void Update(float fDelta)
	{
		_UpdateClimb(fDelta);

		if (_TimeToCalBound())
		{
			m_kControl.CalBounds();
		}
	}

	private void _ClimbMove(Vector3 dstPoint)
	{
		//调整单位方向
		for (int i = 0; i < m_kControl.m_units.Length; ++i)
		{
			// Each unit aims at its own random point within 8 units of the destination, at height
			// 0. Dividing by 1.5 makes it arrive exactly as the 1.5 second move phase ends.
			Vector3 dstP = dstPoint + Random.insideUnitSphere * 8.0f;
			dstP.y = 0.0f;
			dstP = dstP - m_kControl.m_units[i].m_transform.position;
			m_kControl.m_units[i].m_vel = dstP / 1.5f;
			m_kControl.m_units[i].m_transform.rotation = 
				MathUtils.LookDir(m_kControl.m_units[i].m_vel,true);
		}		
		
		m_kControl.m_vel = (dstPoint - m_kControl.m_location) / 1.5f;
		m_kControl.m_vel.y = 0.0f;

		//播放动画
		m_kControl.PlayAnimation("run");

		m_climbState = eClimbState.Climb_Move;
	}

	private void _StartClimbUp()
	{
		m_climbEnd = m_kControl.m_vecParam1;

		// The divisor is the time left after the 1.5 second move phase, so with 100 rounds it is
		// 0.15 * 90 = 13.5 seconds.
		m_climbVel = (m_climbEnd - m_climbStart) / (0.15f * (m_climbRound -  CLIMB_MOVE_ROUND));

		m_kControl.m_rot = MathUtils.LookDir(m_climbVel, true);
		//刷新方向
		for (int i = 0; i < m_kControl.m_units.Length; ++i)
		{
			m_kControl.m_units[i].m_transform.rotation = m_kControl.m_rot;
		}

		m_climbState = eClimbState.Climb_ClimbUp;

		m_kControl.m_vel = Vector3.zero;
	}

	//特使开始攀爬
	 public void _BeginClimb()
	{
		if (m_climbState != eClimbState.Climb_None)
		{
			Debug.LogError("Climb State is Invalid");
			return;
		}
		if (m_climbRound <= 0)
		{
			m_climbVel = Vector3.zero;
			Debug.LogError("Climb Round is Invalid");
			return;
		}
		Vector3 commandPosition = m_kControl.m_target;
		m_climbStart = commandPosition;

		// Example: a target at x 10, z 20 gives a z range of 17.3 to 19.8 and an x range of 10.5
		// to 13. Climbing units are placed inside these ranges.
		m_climbZRange = new Vector2(commandPosition.z - 0.2f - LADDER_Z_WIDTH , commandPosition.z-0.2f) ;
		m_climbXRange = new Vector2(commandPosition.x - LADDER_X_WIDTH + 3.0f, commandPosition.x +3.0f);

		_ClimbMove(commandPosition);
	}

	private void _EndClimb(bool resetPos = true)
	{
		m_kControl.m_location.y = 17.9f;
			
		m_climbState = eClimbState.Climb_None;
		//恢复障碍物
		for (int i = 0; i < CLIMB_OBJ_COUNT; ++i)
		{
			m_climbObj[i].SetActive(false);
		}
		//恢复位置
		for (int j = 0; j < m_kControl.m_units.Length; ++j)
		{
			//过滤不需要的
			if (m_kControl.m_units[j].m_isDead || m_kControl.m_units[j].m_oneShot)
			{
				continue;
			}
			Transform t = m_kControl.m_units[j].m_transform;
			Vector3 p = t.position;
			if (resetPos)
			{
				// With resetPos, units past x = 0.5 are pulled back to x = 0; 0.5 is also the cap
				// for climbers that reach the top.
				if (p.x > 0.5f)
				{
					p.x = 0f;
				}
				p.y = 17.9f;
				t.position = p;
			}
			m_kControl.m_units[j].m_isMoving = false;
		}
	}
	
	//每次更新时候
	public void _UpdateClimb(float dTime)
	{
		if (m_climbState == eClimbState.Climb_None)
		{
			return;
		}
		
		m_climbTime += dTime;

		//进城的时候
		if (m_climbState == eClimbState.Climb_Move)
		{
			//获取到攻击点了
			if (m_climbTime >= 1.5f)
			{
				_StartClimbUp();
			}
			else
			{
				//更新位置
				for (int i = 0; i < m_kControl.m_units.Length; ++i)
				{
					m_kControl.m_units[i].m_transform.position += dTime * m_kControl.m_units[i].m_vel;
				}
				
				m_kControl.m_location += dTime * m_kControl.m_vel;

				m_kControl.m_bounds.center += dTime * m_kControl.m_vel;
			}
		}
		//开始攀爬
		else if (m_climbState == eClimbState.Climb_ClimbUp)
		{
			//应该都升到上面的时候
			if (m_climbTime > m_climbRound * 0.15f)
			{
				_EndClimb();
			}
			else
			{
				//障碍物出现
				m_climbDie += dTime;

				//出现障碍物
				if (m_climbDie > 0.5f)
				{
					// The same three props are reused on every drop. Every 0.5 seconds they move
					// to the group location and get a new random yaw.
					for (int i = 0; i < CLIMB_OBJ_COUNT; ++i)
					{

						m_climbObj[i].SetActive(true);			
						Vector3 tmp = m_kControl.m_location;
						m_climbObj[i].transform.position = tmp;
						m_climbObj[i].transform.rotation = Quaternion.Euler(0f,Random.Range(0,360),0f);
						//播放动画
						m_climbObj[i].animation.Play("drop");
					}
					m_climbDie = 0f;
				}
				//刷新假士兵上墙
				m_climbStep += dTime;

				//控制假士兵上墙
				if (m_climbStep > 0.5f)
				{
					ImposterUnit[] kArray = m_kControl.m_units;
					int count = kArray.Length;
					int real = 0;
					for (int i = 0; i < count; ++i)
					{
						// Dead units and units already climbing are skipped, so a unit that is
						// climbing is not placed again.
						if (kArray[i].m_isDead || kArray[i].m_isMoving)
						{
							continue;
						}
						
						Transform t = kArray[i].m_transform;
						Vector3 p = t.position;

						p.x = Mathf.Clamp(p.x, m_climbXRange.x, m_climbXRange.y);
						// Spreads units across the z range by slot. For the range 17.3 to 19.8,
						// slots 0, 1 and 2 give 19.8, about 18.97 and about 18.13, three lanes
						// 2.5/3 apart.
						p.z = m_climbZRange.x * real / 3f + m_climbZRange.y * (3f - real) / 3f;
						t.position = p;
						t.rotation = m_kControl.m_rot;

						float aniTime;
						kArray[i].m_animName = "climbup";
						kArray[i].m_animTime = 0f;
						aniTime = m_kControl.m_animInfo["climbup"];
						kArray[i].m_animLength = aniTime;
						kArray[i].m_animSpeed = 1f;
						kArray[i].m_isMoving = true;
						++m_climbCount;

						//每次最多三个假士兵上墙头
						++real;
						if(real > 2)
						{
							break;
						}
					}
					m_climbStep = 0f;
				}
				
				Vector3 dMove = m_climbVel * dTime;	
				//一开始爬的时候
				if (m_kControl.m_location.y < 17.9f)
				{
					// The group location rises only until it reaches 17.9; each unit is checked on
					// its own below.
					m_kControl.m_location += dMove;
				}
				//更新每个单位
				int n = 0;
				for (int i = 0; i < m_kControl.m_units.Length; ++i)
				{
					if (!m_kControl.m_units[i].m_isMoving)
					{
						continue;
					}
					Transform t = m_kControl.m_units[i].m_transform; 
					Vector3 p = t.position;
					//到顶了就攻击, 没到顶继续爬
					if (p.y > 17.9f)
					{
						// A unit above the wall top is snapped to 17.9, given the attack animation
						// and held between x -21 and 0.5. These animation settings are rewritten
						// every frame while it stays there.
						p.y = 17.9f;
						m_kControl.m_units[i].m_animName = "attack1";
						m_kControl.m_units[i].m_animLength = m_kControl.m_animInfo["attack1"];
						m_kControl.m_units[i].m_animSpeed = 1.0f;
						p.x = Mathf.Clamp(p.x, -21f, 0.5f);
					}
					else
					{
						p += dMove;
						if (p.x > m_climbXRange.y)
						{
							p.x = m_climbXRange.y;
						}
					}
					
					n = i / CLIMB_OBJ_COUNT;
					if (n > m_climbCount / CLIMB_OBJ_COUNT)
					{
						n = 0;
					}
					
					t.position = p;
				}		
			}
		}
	}
}
