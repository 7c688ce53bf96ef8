/*
 * Represents a squad of soldiers that moves as one, whose members are placed by formation and
 * drawn through ImposterSystem. The constructor sizes the squad from ImposterFormation, creates a
 * named root under a shared "soldiers" object with one empty GameObject per unit, places the units
 * and builds the state machine. Each Update turns accumulated damage into deaths, runs the state
 * machine, then re-registers the group's current bounds with ImposterSystem, which does the
 * drawing in its own Update. m_animInfo is never filled in this class and must be assigned before
 * animations are played.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImposterUnitGroup {
	public ImposterUnit[] m_units;
	public GameObject m_root;
	public int m_zhanli;
	public string m_name;
	public Bounds m_bounds;
	public int m_aliveCount;
	public CCMiliType m_miliType;
	public ESide m_side;
	public bool m_hidingAll;
	public Dictionary<string,float> m_animInfo;
	
	//FSM
	public ImposterGroupStateID m_state;
	public ImposterFSMMachine m_fsm;
	public Vector3 m_location;
	public Vector3 m_vel;
	public Quaternion m_rot;
	public Vector3 m_target;
	public float m_currentDeath; //the killed soldiers
	public EffectStateMachine m_stateMachine;
	public Vector3 m_vecParam1;
	public int m_param1;
	public bool m_contactEnemy;
	public ImposterUnitGroup m_enemy;
	public bool m_forceLOD0;
	/// <summary>
	/// When the formation count is zero or less, the constructor logs an error and returns without
	/// creating a root, units or state machine.
	/// </summary>
	public ImposterUnitGroup(string name, ESide side, CCMiliType miliType, Vector3 spawnPos, int zhanli) {
		int totalSize = ImposterFormation.FormationCount(miliType, spawnPos, zhanli);
		if(totalSize <= 0) {
			Debug.LogError("ImposterUnitGroup Creation Failed! Size is invalid!");
			return;
		}
		
		m_name = name;
		m_miliType = miliType;
		m_side = side;
		m_location = spawnPos;
		m_zhanli = zhanli;
		GameObject sampleRoot = GameObject.Find("soldiers");
		if (sampleRoot == null) {
			sampleRoot = new GameObject("soldiers");
		}
		m_root = UnityTools.AddChild(sampleRoot);
		m_root.name = m_miliType.ToString() + "_" + m_side;
		
		_AllocUnits(totalSize);
		_SetFormation();
		_InitFSM();
	}
	
	private void _AllocUnits(int count) {
		
		// Re-allocation, as from Reborn, first unregisters the group so its pooled items are
		// returned, then destroys the old unit objects.
		if(m_units != null) {
			ImposterSystem.getInstance().RemoveImposters(this);
			for(int i = 0; i < m_units.Length; i++) {
				Object.Destroy(m_units[i].m_transform.gameObject);
				m_units[i].m_transform = null;
			}
			m_units = null;
		}
		
		m_units = new ImposterUnit[count];
		m_currentDeath = 0.0f;
		m_aliveCount = count;
		// Clearing m_hidingAll lets ImposterSystem show the new units after an earlier
		// RemoveImposters.
		m_hidingAll = false;
		for(int i = 0;i < count; i++) {
			
			GameObject go = new GameObject();
			go.name = i.ToString();
			go.transform.parent = m_root.transform;
			ImposterUnit state = new ImposterUnit();
			state.m_animLength = 0.0f;
			state.m_animName = string.Empty;
			state.m_animSpeed = 1.0f;
			state.m_animTime = 0.0f;
			state.m_transform = go.transform;
			state.m_miliSide = m_side;
			m_units[i] = state;
			
		}
		
	}
	
	/// <summary>
	/// Damage is a fraction of the squad. It accumulates until _UpdateLivingState turns it into
	/// deaths, and it is ignored once the group is in the die state.
	/// </summary>
	public void SetDamage(float ratio) {
		
		if(m_state != ImposterGroupStateID.ISG_State_Die)
			m_currentDeath += ratio;
	}
	
	public void Reborn(Vector3 pos)
	{
		m_location = pos;
		_AllocUnits(ImposterFormation.FormationCount(m_miliType, m_location, m_zhanli));
		_SetFormation();
	}
	
	public void ClimbDowm(Vector3 pos)
	{
		// Types from MT_Shooter upward are not repositioned.
		if(m_miliType >= CCMiliType.MT_Shooter) {
			return;
		}
		m_location = pos;
		// The formation is computed for a fixed origin and always faces +x regardless of side;
		// units that are already dead or dying are simply moved to pos.
		Vector3[] formation = ImposterFormation.FormationVec(m_miliType, new Vector3(40, 0, 40));
		Vector3 localForward = Vector3.right;
		Quaternion rot = MathUtils.LookDir(localForward, true);
		Matrix4x4 matrix = new Matrix4x4();
		matrix.SetTRS(m_location, rot, Vector3.one);
		for(int i = 0; i < m_units.Length; i++) {
			if(m_units[i].m_isDead || m_units[i].m_oneShot) {
				m_units[i].m_transform.position = pos;
				continue;
			}
			Vector3 distVec = formation[i] - formation[0];
			m_units[i].m_distFromCommander = distVec.magnitude;
			m_units[i].m_transform.position = matrix.MultiplyPoint(formation[i]);
			m_units[i].m_transform.rotation = rot;
		}
		
		CalBounds();
	}
	
	public void Update(float dTime) {
		
		_UpdateLivingState(dTime);
		
		m_fsm.UpdateMachine(dTime);
		
		_UpdateAnimation();
		
	}
	
	public void Fini() {
		ImposterSystem.getInstance().RemoveImposters(this);
	}
	
	/// <summary>
	/// Turns each unit to the group rotation and sets its velocity to that forward direction,
	/// keeping the previous vertical velocity.
	/// </summary>
	public void ResetVel() {
		for(int i = 0; i < m_units.Length; i++) {
			float y = m_units[i].m_vel.y;
			m_units[i].m_transform.rotation = m_rot;
			m_units[i].m_vel = m_units[i].m_transform.forward;
			m_units[i].m_vel.y = y;
		}
	}
	
	/// <summary>
	/// The bounds cover only units that are neither dead nor dying, padded by 0.5 on x and z and
	/// raised by 2 for unit height. Nothing changes when no units are alive.
	/// </summary>
	public void CalBounds() {
		if(m_aliveCount <= 0) {
			return;
		}
		bool assigned = false;
		
		m_bounds = new Bounds();
		for(int i = 0; i < m_units.Length; i++) {
			if(m_units[i].m_isDead || m_units[i].m_oneShot)
				continue;
			if(!assigned) {
				m_bounds.min = m_units[i].m_transform.position;
				m_bounds.max = m_units[i].m_transform.position;
				assigned = true;
			} else {
				m_bounds.Encapsulate(m_units[i].m_transform.position);
			}
		}
		
		m_bounds.SetMinMax(m_bounds.min - new Vector3(0.5f, 0, 0.5f), m_bounds.max + new Vector3(0.5f, 2, 0.5f));
	}
	
	private void _SetFormation() {
		
		if(m_miliType >= CCMiliType.MT_Shooter) {
			return;
		}
		
		// Red squads face -x and all others face +x. The TRS matrix rotates the formation offsets
		// and moves them to m_location.
		Vector3 localForward = Vector3.right;
		if(m_side == ESide.SIDE_Red) {
			localForward = -Vector3.right;
		}
		Quaternion rot = MathUtils.LookDir(localForward, true);
		Matrix4x4 matrix = new Matrix4x4();
		matrix.SetTRS(m_location, rot, Vector3.one);
		
		Vector3[] formation = ImposterFormation.FormationVec(m_miliType, m_location);
		if(formation == null)
			return;
		m_bounds = new Bounds();
		for(int i = 0; i < m_units.Length; i++) {
			// The distance from the first formation slot is stored as the distance from the
			// commander.
			Vector3 distVec = formation[i] - formation[0];
			m_units[i].m_distFromCommander = distVec.magnitude;
			m_units[i].m_transform.position = matrix.MultiplyPoint(formation[i]);
			m_units[i].m_transform.rotation = rot;
			if(i == 0) {
				m_bounds.min = m_units[i].m_transform.position;
				m_bounds.max = m_units[i].m_transform.position;
			}
			m_bounds.Encapsulate(m_units[i].m_transform.position);
		}
		
		m_bounds.SetMinMax(m_bounds.min, m_bounds.max + new Vector3(0, 2, 0));
	}
	
	private void _InitFSM() {
		m_fsm = new ImposterFSMMachine();
		
		ImposterFSMStateIdle state1 = new ImposterFSMStateIdle(ImposterGroupStateID.ISG_State_Idle, this);
		ImposterFSMStateMove state2 = new ImposterFSMStateMove(ImposterGroupStateID.ISG_State_Move, this);
		ImposterFSMStateAttack state3 = new ImposterFSMStateAttack(ImposterGroupStateID.ISG_State_Attack, this);
		ImposterFSMStateDie state4 = new ImposterFSMStateDie(ImposterGroupStateID.ISG_State_Die, this);
		
		m_fsm.AddState(state1);
		m_fsm.AddState(state2);
		m_fsm.AddState(state3);
		m_fsm.AddState(state4);
		
		// Only wall squads get the climb-up state.
		if(m_miliType == CCMiliType.MT_Wall) {
			ImposterFSMStateClimbUp state5 = new ImposterFSMStateClimbUp(ImposterGroupStateID.ISG_State_ClimbUp, this);
			m_fsm.AddState(state5);
		}
		
		m_fsm.SetDefaultState(state1);
	}

	public void PlayAnimation(string animation) {
		
		bool oneShot = false;
		// Only "die" is one-shot, and it is applied to every unit; other animations skip units
		// that are dead or dying.
		if(animation == "die") {
			oneShot = true;
		}
		
		m_root.name = m_miliType + "_" + m_side + "_" + animation;
		
		float animSpeed = 1.0f;
		float length = 0.0f;
		if(!m_animInfo.TryGetValue(animation, out length)) {
			Debug.LogError("Can't find animation: " + animation + " for Military:" + m_miliType);
			return;
		}

		for(int i = 0; i < m_units.Length; i++) {
			if(!oneShot && (m_units[i].m_isDead || m_units[i].m_oneShot))
				continue;
			m_units[i].m_animName = animation;
			// Random.Range(0, 3) returns 0, 1 or 2, so about two thirds of units start at half
			// length and the rest at zero, which staggers the squad.
			m_units[i].m_animTime = (UnityEngine.Random.Range(0, 3) != 0) ? length/2 : 0;
			m_units[i].m_animLength = length;
			m_units[i].m_animSpeed = animSpeed;
			m_units[i].m_oneShot = oneShot;
			
			if(oneShot) {
				m_units[i].m_transform.rotation = Quaternion.Euler(0, UnityEngine.Random.Range(0, 360), 0);
			}
			
		}
		
	}
	
	/// <summary>
	/// Kills every unit still alive in one step, with the same per-unit changes as
	/// _UpdateLivingState, then zeroes the alive count and pending damage.
	/// </summary>
	public void DieAll() {
		for(int c = 0; c < m_units.Length; c++) {

			if(m_units[c].m_isDead || m_units[c].m_oneShot)
				continue;

			m_units[c].m_arriveAtTarget = true;
			m_units[c].m_animName = "die";
			m_units[c].m_animTime = 0;
			m_units[c].m_animLength = m_animInfo["die"];
			m_units[c].m_oneShot = true;
			m_units[c].m_transform.rotation = Quaternion.Euler(0, UnityEngine.Random.Range(0, 360), 0);
		}
		
		m_aliveCount = 0;
		m_currentDeath = 0.0f;

		m_location.x = 1000;
	}
	
	private void _UpdateLivingState(float dTime) {
		
		if(m_currentDeath <= 0 || m_aliveCount <= 0) {
			return;
		}
		
		// Each unit is worth 1/N of the squad, and units die while the remainder stays above zero.
		// With 10 units and 0.25 pending, the remainder goes 0.15, 0.05, then -0.05, so three
		// units die; with less than 0.1 pending, none die yet.
		float interval = 1.0f / m_units.Length;
		if(m_currentDeath < interval) 
			return;
		
		
		for(int c = 0; c < m_units.Length; c++) {
			
			if(m_units[c].m_isDead || m_units[c].m_oneShot)
				continue;
			
			if(m_currentDeath <= 0 || m_aliveCount <= 0) {
				break;
			}
			
			m_units[c].m_arriveAtTarget = true;
			m_units[c].m_animName = "die";
			m_units[c].m_animTime = 0;
			m_units[c].m_animLength = m_animInfo["die"];
			m_units[c].m_oneShot = true;
			m_units[c].m_transform.rotation = Quaternion.Euler(0, UnityEngine.Random.Range(0, 360), 0);
			m_currentDeath -= interval;
			m_aliveCount--;
		}
		
	}

	/// <summary>
	/// Only registers the current bounds; ImposterSystem applies the detail levels on its next
	/// Update.
	/// </summary>
	private void _UpdateAnimation() {
		ImposterSystem.getInstance().PlayAnimation(m_name, this, m_bounds);
	}
}
