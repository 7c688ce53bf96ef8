/*
 * Moves an imposter unit group toward m_target each frame without letting the group location
 * overshoot. Red QiangBing groups move rigidly with the location. Other groups release units in
 * 2.5-wide rings around the commander every 0.5 seconds, through _StartMove and then _SmoothMove.
 * Released units move in _FollowCommander, and 5 seconds after all units are moving, in
 * _ChaseCommander. Each unit's m_vel holds its horizontal heading, and m_vel.y holds a random
 * speed factor.
 */
using UnityEngine;

public class ImposterFSMStateMove : ImposterFSMState 
{
	private int m_movingRow = 1;
	private int m_movingCount = 0;

	private float m_velMin = 1.0f;
	private float m_velMax = 1.0f;

	private const float DIST_THRESHOLD = 2.5f;
	private const float MOVING_THRESHOLD = 0.5f;
	private const float FOLLOW_THRESHOLD = 5f;
	private const float DITHER_THERSHOLD = 2.0f;
	private const int QUAT_COUNT = 10;

	private float m_movingTime = 0f;
	private float m_followTime = 0f;
	private float m_ditherTime = 0f;

	private float m_angleVariant = 0.0f;

	private bool m_movingAsAWhole = false;
	private bool m_dithering = false;

	private bool m_formBroken = false;

	private float[] m_randomQuat;

	private int m_calBound = 20;
	
	public ImposterFSMStateMove(ImposterGroupStateID stateID, ImposterUnitGroup kControl)
		: base(stateID, kControl)
	{
		if (m_kControl.m_miliType == CCMiliType.CC_DllMT_QiangBing
		    && m_kControl.m_side == ESide.SIDE_Red)
		{
			m_movingAsAWhole = true;
		}
		else
		{
			m_movingAsAWhole = false;
		}
	}

	public override ImposterGroupStateID CheckTransitions()
	{
		return m_kControl.m_state;
	}
	
	public override void Update(float fDelta)
	{
		m_movingTime += fDelta;
		//如果不作为一个总体再走, 平滑移动
		if (!m_movingAsAWhole && !m_formBroken &&  m_movingTime > MOVING_THRESHOLD)
		{
			_SmoothMove();
			m_movingTime = 0f;
		}
		//跟随总排状态
		if (m_movingCount >= m_kControl.m_aliveCount)
		{
			// m_followTime counts only once every living unit is moving; after 5 seconds of that,
			// chase replaces follow.
			m_followTime += fDelta;
		}
		//最大移动距离
		Vector3 moveDist = m_kControl.m_target - m_kControl.m_location;
		// The step is speed * fDelta but never more than the remaining distance, and it is zero at
		// the target. The distance passed to follow and chase is floored at 0.05, so units still
		// creep after the group stops.
		Vector3 dOffset = Mathf.Min(moveDist.magnitude, m_kControl.m_vel.magnitude * fDelta) * moveDist.normalized;
		m_kControl.m_location += dOffset;
		//最小的移动距离
		float dist = Mathf.Max(dOffset.magnitude, 0.05f);
		//作为一个整体移动
		if (m_movingAsAWhole)
		{
			for (int i = 0; i < m_kControl.m_units.Length; ++i)
			{
				ImposterUnit km = m_kControl.m_units[i];

				km.m_transform.rotation = m_kControl.m_rot;
					
				//移动单位
				km.m_transform.position += dOffset;					
			}
				
			m_kControl.m_bounds.center += dOffset;
		}
		else if (m_followTime < FOLLOW_THRESHOLD)
		{
			_FollowCommander(dist);
		}
		else
		{
			_ChaseCommander(dist);
		}

		if (m_dithering && !m_movingAsAWhole) 
		{
			m_ditherTime += fDelta;
			if(m_ditherTime > DITHER_THERSHOLD)
			{
				_Dither();
				m_ditherTime = 0f;
			}
		}

		if (_TimeToCalcBound())
		{
			m_kControl.CalBounds();
		}
	}

	private void _SetAngleVariant()
	{
		// Sets the angle variant, speed factor range and dithering by side and unit type. Only
		// blue QiBing and blue QiangBing dither. Sides other than blue and red keep the earlier
		// values.
		if (m_kControl.m_side == ESide.SIDE_Blue)
		{
			if (m_kControl.m_miliType == CCMiliType.CC_DllMT_QiBing)
			{
				m_angleVariant = 0.0f;
				m_velMin = 0.8f;
				m_velMax = 1.1f;

				m_dithering = true;
			}
			else if (m_kControl.m_miliType == CCMiliType.CC_DllMT_QiangBing)
			{
				m_angleVariant = 5.0f;
				m_velMin = 0.6f;
				m_velMax = 1.0f;

				m_dithering = true;
			}
			else
			{
				m_angleVariant = 5.0f;
				m_velMin = 0.8f;
				m_velMax = 1.0f;

				m_dithering = false;
			}
		}
		else if (m_kControl.m_side == ESide.SIDE_Red)
		{
			if (m_kControl.m_miliType == CCMiliType.CC_DllMT_QiBing)
			{
				m_angleVariant = 0.0f;
				m_velMin = 0.8f;
				m_velMax = 1.1f;

				m_dithering = false;
			}
			else if (m_kControl.m_miliType == CCMiliType.CC_DllMT_QiangBing)
			{
				m_angleVariant = 0.0f;
				m_velMin = 0.8f;
				m_velMax = 1.0f;

				m_dithering = false;
			}
			else
			{
				m_angleVariant = 0.0f;
				m_velMin = 0.8f;
				m_velMax = 1.0f;

				m_dithering = false;
			}
		}
	}

	private void _Dither()
	{
		for (int i = 0; i < m_kControl.m_units.Length; ++i)
		{
			ImposterUnit km = m_kControl.m_units[i];
			//单位方向
			float tmp = km.m_vel.y;
			
			// Units flagged m_arriveAtTarget turn 0 to 20 degrees one way and the others 0 to 20
			// the other way. The flag is then flipped, so each unit sways back and forth every 2
			// seconds.
			km.m_transform.Rotate(new Vector3(0f, 1f, 0f),
				km.m_arriveAtTarget ? Random.Range(0f, 20.0f) : Random.Range(-20.0f, 0.0f),
				Space.Self);
			
			km.m_vel = km.m_transform.forward.normalized;
			km.m_vel.y = tmp;
			
			km.m_arriveAtTarget = !km.m_arriveAtTarget;
		}
	}
	
	public override void Enter()
	{
		m_movingRow = 1;
		m_movingCount = 0;
		m_movingTime = 0f;
		m_followTime = 0f;
		
		_SetAngleVariant();
		
		m_randomQuat = new float[QUAT_COUNT];
		for (int i = 0; i < QUAT_COUNT; ++i)
		{
			// The values run from a to 1.9a: with a = 5 they are 5, 5.5, up to 9.5, and with a = 0
			// every entry is 0.
			m_randomQuat[i] = m_angleVariant + i * m_angleVariant / (QUAT_COUNT);
		}
		_StartMove();

		if (m_kControl.m_stateMachine != null)
		{
			m_kControl.m_stateMachine.OnTriggerState(EffectStateID.ES_Move);
		}
	}
	
	public override void Exit()
	{
		for (int i = 0; i < m_kControl.m_units.Length; ++i)
		{
			m_kControl.m_units[i].m_isMoving = false;
			if (!m_kControl.m_units[i].m_isFighting)
			{
				m_kControl.m_units[i].m_arriveAtTarget = false;
				m_kControl.m_units[i].m_vel = Vector3.zero;
			}
		}

		// Nothing in this class resets these two flags. On later entries every unit starts at once
		// in _StartMove, _SmoothMove is skipped and the group never moves rigidly.
		m_formBroken = true;
		m_movingAsAWhole = false;
	}

	//单位都开始动 所有属性重置
	private void _StartMove()
	{
		if (m_movingCount >= m_kControl.m_aliveCount)
		{
			return;
		}
		
		float aniTime = m_kControl.m_animInfo["run"];

		float speed = 1.0f;

		if (m_kControl.m_miliType == CCMiliType.CC_DllMT_QiBing)
		{
			speed = 1.2f;
		}
		
		for (int i = 0; i < m_kControl.m_units.Length; ++i)
		{
			ImposterUnit km = m_kControl.m_units[i];
			
			if (km.m_oneShot || km.m_isDead)
			{
				continue;
			}
			//设置动画重置
			km.m_animName = "run";
			km.m_animSpeed = speed;
			km.m_animLength = aniTime;
			//随机重置一部分
			bool resetAll = Random.Range(0, 3) == 0;
			km.m_animTime = resetAll ? 0f : aniTime/2;
			km.m_arriveAtTarget = resetAll;
			
			if (!m_movingAsAWhole)
			{
				//旋转 
				km.m_angleVariant = m_randomQuat[Random.Range(0, QUAT_COUNT)];
				
				km.m_vel.y = Random.Range(m_velMin, m_velMax);
			}
			else
			{
				km.m_transform.rotation = m_kControl.m_rot;
				km.m_vel = m_kControl.m_vel;
			}
			
			// Only first-ring units, within 2.5 of the commander, start now, unless the group
			// moves rigidly or the formation is broken. Setting m_movingRow to 2 makes _SmoothMove
			// release the 2.5 to 5 ring next.
			if (km.m_distFromCommander < DIST_THRESHOLD
			    || m_movingAsAWhole
			    || m_formBroken)
			{
				km.m_isMoving = true;
				++m_movingCount;
			}
		}
		
		m_movingRow = 2;
	}

	private void _SmoothMove()
	{
		if (m_movingCount >= m_kControl.m_aliveCount)
		{
			return;
		}
		
		float aniTime = m_kControl.m_animInfo["run"];
		for (int i = 0; i < m_kControl.m_units.Length; ++i)
		{
			ImposterUnit km = m_kControl.m_units[i];
			
			if (km.m_oneShot || km.m_isDead)
			{
				continue;
			}

			// Ring n covers distances 2.5*(n-1) to 2.5*n, so ring 3 is 5 to 7.5. From row 10 on,
			// past 22.5, every remaining unit is released at once.
			bool resetAll = m_movingRow > 9;

			if ((km.m_distFromCommander <= DIST_THRESHOLD * m_movingRow
			    && km.m_distFromCommander >= DIST_THRESHOLD * (m_movingRow - 1))
			    || resetAll)
			{
				if (!km.m_isMoving)
				{
					km.m_animName = "run";
					km.m_animSpeed = 1f;
					km.m_animLength = aniTime;
					km.m_animTime = Random.Range(0, 3) != 0 ? aniTime/2 : 0f;
					km.m_isMoving = true;

					++m_movingCount;
				}
			}
		}
		
		++m_movingRow;
	}

	private bool _TimeToCalcBound()
	{
		bool calc = false;

		if (m_calBound-- == 20)
		{
			calc = true;
		}
		
		if (m_calBound <= 0)
		{
			m_calBound = 20;
		}

		return calc;
	}

	void _FollowCommander(float moveDist)
	{
		//在最顶端不变向量
		bool keepVel = m_kControl.m_location.y > 15.9f;
		for (int i = 0; i < m_kControl.m_units.Length; i++)
		{
			ImposterUnit km = m_kControl.m_units[i];
				
			//需要移走的单位/////////
			if (km.m_oneShot || km.m_isDead)
			{
				continue;
			}
				
			//移动的单位/////////
			//刷新移动那部分的单位的位置
			if (km.m_isMoving)
			{
				//单位方向
				Vector3 moveVel = km.m_vel;
				moveVel.y = 0f;
					
				float scale;
				if (!keepVel)
				{
					//接近0.5f处时减速
					scale = (km.m_transform.position.x - 0.5f) / 40;
					// Off the wall, scale = (x - 0.5) / 40 slows units heading toward -x once x is
					// below 40.5. At x = 20.5 the step is halved, and below x = 0.5 the scale is
					// negative, which reverses the step.
					if (scale < 1 && m_kControl.m_vel.x < 0)
					{
						moveVel *= scale;
					}
				}
				else
				{
					moveVel.x = 0f;
				}
					
				km.m_transform.position += moveDist * moveVel * km.m_vel.y;
					
				if (keepVel)
				{
					//限制位置 不能超出范围
					Vector3 cPoint = km.m_transform.position;
					cPoint.x = Mathf.Clamp(cPoint.x, -15f, -5.5f);
					cPoint.z = Mathf.Clamp(cPoint.z, -110f, 110f);
					km.m_transform.position = cPoint;
				}					
			}
		}
	}
	
	//追逐英雄
	private void _ChaseCommander(float moveDist)
	{
		//在顶端不变向量
		bool keepVel = m_kControl.m_location.y > 15.9f;
		// Unlike _FollowCommander, this moves every living unit whether or not m_isMoving is set;
		// the heading, slowdown and wall clamp are the same.
		for (int i = 0; i < m_kControl.m_units.Length; i++)
		{
			ImposterUnit km = m_kControl.m_units[i];
				
			//需要移走的单位/////////
			if (km.m_oneShot || km.m_isDead)
			{
				continue;
			}
				
			//移动的单位/////////
			//刷新移动那部分的单位的位置
			Vector3 moveVel = km.m_vel;
			moveVel.y = 0f;
				
			float scale;
			if (!keepVel)
			{
				//计算减速
				scale = (km.m_transform.position.x - 0.5f) / 40;
				if (scale < 1 && m_kControl.m_vel.x < 0)
				{
					moveVel *= scale;
				}
			}
			else
			{
				moveVel.x = 0f;
			}
				
			km.m_transform.position += moveDist * moveVel * km.m_vel.y;	
				
			//限制位置 不能超出范围
			Vector3 cPoint = km.m_transform.position;									
			if (keepVel)
			{
				cPoint.x = Mathf.Clamp(cPoint.x, -15f, -5.5f);
				cPoint.z = Mathf.Clamp(cPoint.z, -110f, 110f);
				km.m_transform.position = cPoint;
			}
		}
	}
}
