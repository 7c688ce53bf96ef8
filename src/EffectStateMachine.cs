/*
 * Holds the visual effect states of one warrior, keyed by EffectStateID and built according to its
 * military type. One of the two Init overloads must run first, because it creates the dictionary
 * and wires the states to whichever warrior kind was passed. OnTriggerState then moves between
 * states, finishing the old one before starting the new one. Update, AttachTo and TriggerStart act
 * only on the current state. Start, Finish, PauseAll and Fini act on every registered state.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectStateMachine
{   
	/// <summary>
	/// Only one of these two warrior references is set, depending on which Init overload ran.
	/// Bullet hit events and unit group lookups read whichever one is non-null.
	/// </summary>
	CupCountryBattleWarrior m_warrior;
	CupCountryFuryWarrior m_furyWarrior;
	CCWarriorData m_warriorData;
	/// <summary>
	/// Holds at most one EffectState per ID. Dictionary.Add throws on a duplicate key, so each
	/// _Init_ helper registers each ID only once.
	/// </summary>
	Dictionary<EffectStateID, EffectState> m_effectStates;
	/// <summary>
	/// Starts at the enum's default value until the first OnTriggerState. Until then, calls on the
	/// current state reach it only if that ID is registered.
	/// </summary>
	EffectStateID m_curState;
	EffectParam m_effectParam;
	
    public EffectStateMachine()
    {

    }

	/// <summary>
	/// Overload for a fury warrior. It replaces the dictionary, so states from an earlier Init are
	/// dropped without Fini being called on them.
	/// </summary>
	public void Init(CCWarriorData warriorData, CupCountryFuryWarrior warrior = null, EffectParam param = null)
	{
		m_furyWarrior = warrior;
		m_warriorData = warriorData;
		m_effectStates = new Dictionary<EffectStateID, EffectState>();
		m_effectParam = param;
		
		// Military types not listed here get an empty map, which turns every later call into a
		// no-op.
		switch(warriorData.m_eMiliType)
		{
		case CCMiliType.CC_DllMT_GongBing:
			_Init_For_Gongbing();
			break;
		case CCMiliType.CC_DLLMT_Toushi:
			_Init_For_Toushiche();
			break;
		case CCMiliType.CC_DllMT_Wall:
			_Init_For_Wall();
			break;
        case CCMiliType.CC_DllMT_QiangBing:
            _Init_For_Qiangbing();
		    break;
		default:
			break;
		}
		
		// States are initialized only after every state for this type has been registered.
		foreach(EffectState state in m_effectStates.Values)
		{
			state.Init();
		}
	}

    /// <summary>
    /// Overload for a battle warrior. It builds the same states as the fury overload, but hit
    /// events and the unit group come from m_warrior.
    /// </summary>
    public void Init(CCWarriorData warriorData, CupCountryBattleWarrior warrior = null, EffectParam param = null)
    {
        m_warrior = warrior;
        m_warriorData = warriorData;
        m_effectStates = new Dictionary<EffectStateID, EffectState>();
        m_effectParam = param;
        
        switch(warriorData.m_eMiliType)
        {
        case CCMiliType.CC_DllMT_GongBing:
            _Init_For_Gongbing();
            break;
        case CCMiliType.CC_DLLMT_Toushi:
            _Init_For_Toushiche();
            break;
        case CCMiliType.CC_DllMT_Wall:
            _Init_For_Wall();
            break;
        case CCMiliType.CC_DllMT_QiangBing:
            _Init_For_Qiangbing();
            break;
        default:
            break;
        }
        
        foreach(EffectState state in m_effectStates.Values)
        {
            state.Init();
        }
    }
	
	public void AttachTo(Transform trm)
	{
		if(m_effectStates.ContainsKey(m_curState))
		{
			m_effectStates[m_curState].AttachTo(trm);
		}
	}

	public void PauseAll()
	{
		foreach(var state in m_effectStates.Values)
		{
			state.Pause();
		}
	}
	
	public void Start()
	{
		foreach(EffectState state in m_effectStates.Values)
		{
			state.Start();
		}
	}

    public void TriggerStart()
    {
        if(m_effectStates.ContainsKey(m_curState))
        {
            m_effectStates[m_curState].TriggerStart();
        }
    }

	public void Update(float dTime)
	{
		if(m_effectStates.ContainsKey(m_curState))
		{
			m_effectStates[m_curState].Update(dTime);
		}
	}
	
	public void OnTriggerState(EffectStateID state)
	{
        // Triggering the current state again is ignored, except for ES_Broken_Lv1. That state is
        // finished and restarted on every trigger, so the wall-broken effect replays.
        if(state != m_curState || state == EffectStateID.ES_Broken_Lv1) // special case 
		{
			// The old state is finished before m_curState changes, so two states never run at
			// once.
			OnExitState(m_curState);
			OnEnterState(state);
		}
	}
	
	public void Fini()
	{
		foreach(EffectState state in m_effectStates.Values)
		{
			state.Fini();
		}
	}

	public void Finish()
	{
		foreach(EffectState state in m_effectStates.Values)
		{
			state.Finish();
		}
	}

	public void SetSrcDst(Transform src, Vector3 dst, Bounds dstBound)
	{
		EffectState curState = null;
		if(m_effectStates.TryGetValue(m_curState, out curState))
		{
			curState.SetSrcDst(src, dst, dstBound);
		}
		
		// The long-distance state always receives the endpoints, even when it is not current, so
		// the projectile already has a target when it is triggered later. When that state is
		// current, it receives the call twice.
		if(m_effectStates.TryGetValue(EffectStateID.ES_Long_Dist_Attack, out curState))
		{
			curState.SetSrcDst(src, dst, dstBound);
		}
	}
	
	private void OnEnterState(EffectStateID stateID)
	{
		// The current ID changes even when no state is registered for it. In that case Update,
		// AttachTo and TriggerStart do nothing until the next transition.
		m_curState = stateID;
		
		EffectState curState = null;
		if(m_effectStates.TryGetValue(stateID, out curState))
		{
			curState.Start();
		}
	}
	
	private void OnExitState(EffectStateID stateID)
	{
		EffectState curState = null;
		if(m_effectStates.TryGetValue(stateID, out curState))
		{
			curState.Finish();
		}	
	}
	
	private void _Init_For_Wall()
	{
		EffectState effectState = new EffectState();
		effectState.m_effects = new List<EffectBase>();
		ModelEffect broken = new ModelEffect("Effect/Guozhan/Fx_Wall_broken", 5.0f);
		effectState.m_effects.Add(broken);
		m_effectStates.Add(EffectStateID.ES_Broken_Lv1, effectState);
	}
	
	private void _Init_For_Toushiche()
	{
		EffectState effectState = new EffectState();
		effectState.m_effects = new List<EffectBase>();

		BulletEffect bullet = new BulletEffect("Effect/Guozhan/Fx_TouShi_Trail_01", 1.25f, true);
		if(m_effectParam != null)
		{
			bullet.m_yScale = m_effectParam._curveScale;
			bullet.m_cameraFollow = m_effectParam._bulletFollowCamera;
		}
		// The bullet's arrival event is forwarded to whichever warrior kind this machine was built
		// for.
		if(m_warrior != null)
			bullet.m_kArriveEvent += m_warrior.OnBulletHit;
		if(m_furyWarrior != null)
			bullet.m_kArriveEvent += m_furyWarrior.OnBulletHit;
		effectState.m_effects.Add(bullet);
		
		// Both hit prefabs are kept inactive and handed to the bullet as its wall and ground
		// decals.
		GameObject goPrefab = ResourceMgr.LoadResources("Effect/Guozhan/Fx_TouShi_Hit_002_01");
		goPrefab.SetActive(false);
		GameObject goPrefab2 = ResourceMgr.LoadResources("Effect/Guozhan/Fx_TouShi_Hit_001");
		goPrefab2.SetActive(false);
		bullet.m_wallDecal = goPrefab;
		bullet.m_groundDecal = goPrefab2;
		
		m_effectStates.Add(EffectStateID.ES_Long_Dist_Attack, effectState);
		
		
		EffectState movement = new EffectState();
		movement.m_effects = new List<EffectBase>();
		ModelEffect movementTrail = new ModelEffect("Effect/Guozhan/Fx_QX_MoveTrail_001", 10000.0f);
		movement.m_effects.Add(movementTrail);
		m_effectStates.Add(EffectStateID.ES_Move, movement);
	}
	
	private void _Init_For_Gongbing()
	{
		ImposterUnitGroup unitGroup = null;
		if(m_warrior != null)
			unitGroup = m_warrior.GetUnitGroup();
		else if(m_furyWarrior != null)
			unitGroup = m_furyWarrior.GetUnitGroup();
		// Archers without a unit group get no states at all.
		if(unitGroup == null) return;
		
		EffectState archer = new EffectState();
		archer.m_effects = new List<EffectBase>();

		CupCountryBattlefield battlefield = CupCountryInstance.Instance().BattleField;
		// The arrow effect takes its curve, duration and randomness from the battlefield singleton
		// and draws its arrows from the unit group.
		ArcherEffect arrowEffect = new ArcherEffect(battlefield.m_archerCurve, battlefield.m_archerDuration, battlefield.m_archerRandom, unitGroup);
		if(m_warriorData.m_eSide == ESide.SIDE_Red)
		{
			arrowEffect.m_eClr = BattlefieldArrowPool.eArrowColor.AC_All;
		}
		else if(m_warriorData.m_eSide == ESide.SIDE_Blue)
		{
			arrowEffect.m_eClr = BattlefieldArrowPool.eArrowColor.AC_All;
		}
		
		archer.m_effects.Add(arrowEffect);
		
		m_effectStates.Add(EffectStateID.ES_Long_Dist_Attack, archer);
	}
	
	private void _Init_For_Qiangbing()
	{
		if(m_warriorData.m_eSide == ESide.SIDE_Blue)
		{
			if(m_warriorData.m_eMiliType == CCMiliType.CC_DllMT_QiangBing)
			{
				// Only blue spear units spawned above height 15.9, where the code treats a unit as
				// standing on the wall, get the looping long-distance effect. Every other spear
				// unit gets no states.
				if(m_warriorData.m_kSpawnPoint.y > 15.9f) 
				{//Attack from wall
					EffectState fire = new EffectState();
					fire.m_effects = new List<EffectBase>();
					ModelEffect lazing = new ModelEffect("Effect/Guozhan/Fx_Gz_TouShi_001", 1.5f, true);
					fire.m_effects.Add(lazing);
					
					m_effectStates.Add(EffectStateID.ES_Long_Dist_Attack, fire);
				}
			}
		}
	}
}
