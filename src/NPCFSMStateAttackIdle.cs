/*
 * Pause during melee for an NPC. On entry it plays idle2 and resets a timer; after more than 3
 * seconds of updates it marks the pause finished. Death and the suffer flags are handled first.
 * Commander move or idle then leads to follow, ranged and win are copied, and under a melee
 * commander the unit returns to approach only once the pause has ended.
 */
using UnityEngine;

public class NPCFSMStateAttackIdle : FSMState
{
	/// <summary>
	/// Set once the 3 s pause has elapsed; cleared on each Enter.
	/// </summary>
	private bool m_bIdleEnd;
    private float m_fTimeTick;

	public NPCFSMStateAttackIdle(StateID eID, FSMControl kControl) : base(eID, kControl)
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
			// Before the pause ends, the unit stays here even while the commander is in melee.
			if (m_bIdleEnd)
			{
				return StateID.UNIT_SID_ATTACK_APPROACH;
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
	
	public override void Enter()
	{
		m_bIdleEnd = false;
		m_fTimeTick = 0.0f;
		NPC kUnit = (NPC)m_kControl;
		kUnit.PlayAnim("idle2", false);
		base.Enter();
	}
	
	public override void Update(float fDelta)
	{
		// The timer stops counting once the pause has ended.
		if(m_bIdleEnd)
			return;
		m_fTimeTick += fDelta;
		if(m_fTimeTick > 3.0f)		
			m_bIdleEnd = true;
	}
}
