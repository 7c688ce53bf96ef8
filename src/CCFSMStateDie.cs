/*
 * Death state. Entry may raise a guide notice about the death, plays the die animation and reports
 * DEAD. Update counts time until the body is hidden. The only way out is a BORN action, which
 * sends the machine back to the birth state.
 */
using UnityEngine;

public class CCFSMStateDie : FSMState 
{
	public CCFSMStateDie(StateID eID, FSMControl kControl) : base(eID, kControl)
	{
	}

	public override StateID CheckTransitions() 
	{
		CupCountryBattleWarrior warrior = (CupCountryBattleWarrior)(m_kControl);
		if (warrior.GetCurrentAction() == CCTroopStateType.CC_ACT_BORN)
		{
			return StateID.CC_SID_BORN;
		}
		return m_eID;
	}

	private float m_accumulateTime = 0f;
	
	private bool m_hide = false;

	/// <summary>
	/// After 5 seconds of accumulated time the body is hidden, and Hide is called again every later
	/// frame. m_hide is reset on Enter, so each death starts the 5 seconds again.
	/// </summary>
	public override void Update(float fDelta) 
	{
		if (!m_hide && m_accumulateTime < 5f)
		{
			m_accumulateTime += fDelta;
		}
		else
		{
			m_hide = true;
            CupCountryBattleWarrior warrior = (CupCountryBattleWarrior)m_kControl;
			warrior.Hide(m_hide, false);
		}
	}

	public override void Enter()
	{
		m_accumulateTime = 0f;
		m_hide = false;
		
		CupCountryBattleWarrior warrior = (CupCountryBattleWarrior)m_kControl;
		// The first branch covers the warrior at index S_INDEX on the player's side. Every other
		// warrior whose type is at or below Chongche in enum order goes to the ally or enemy
		// check.
		if(warrior.GetIndex() == CupCountryConfig.S_INDEX && warrior.GetWarriorData().m_eSide == CupCountryConfig.S_SIDE )
		{
			string strtex = "npc/icon/npc1006";
			string strNpc = ConstString.UI_CupCountry_Object04;
			string strInfo = ConstString.UI_CupCountry_Notice05;
			string strEffect = "CupCountry/voice/notice/Dead_Red_0"+UnityEngine.Random.Range(1,3);
			SYSInfoSystem.Instance().AddGuideNotice(strtex,strNpc,strInfo,strEffect);
		}
		else if(warrior.GetWarriorMiliType() <=  CCMiliType.CC_DLLMT_Chongche)
		{
			// Each branch is rate-limited by its own shared timestamp. With the last ally notice
			// at 10.0 s, a death at 13.5 s stays silent, while one at 14.1 s plays and moves the
			// stamp to 14.1.
			if(warrior.GetWarriorData().m_eSide == CupCountryConfig.S_SIDE && Time.time > (CupCountryConfig.S_ALLY_DIE_TIME+4.0f))
			{
				CupCountryConfig.S_ALLY_DIE_TIME = Time.time;
				string strtex = "npc/icon/npc1006";
				string strNpc = ConstString.UI_CupCountry_Object04;
				string strInfo = ConstString.UI_CupCountry_Notice17;
				// Range(1,4) gives 1, 2 or 3.
				string strEffect = "CupCountry/voice/notice/allyDie"+UnityEngine.Random.Range(1,4);
				SYSInfoSystem.Instance().AddGuideNotice(strtex,strNpc,strInfo,strEffect);
			}
			if(warrior.GetWarriorData().m_eSide != CupCountryConfig.S_SIDE && Time.time > (CupCountryConfig.S_ENEMY_DIE_TIME+4.0f))
			{
				CupCountryConfig.S_ENEMY_DIE_TIME = Time.time;
				string strtex = "npc/icon/npc1006";
				string strNpc = ConstString.UI_CupCountry_Object05;
				string strInfo = ConstString.UI_CupCountry_Notice18;
				string strEffect = "CupCountry/voice/notice/killenemy" + UnityEngine.Random.Range(1,4);
				SYSInfoSystem.Instance().AddGuideNotice(strtex,strNpc,strInfo,strEffect);
			}
		}
		warrior.PlayAnimation("die");
		
		warrior.OnEnterState(CCTroopStateType.CC_ACT_DEAD);
	}

	public override void Exit()
	{
		// Only the timer is reset here; m_hide is reset on the next Enter.
		m_accumulateTime = 0f;
	}
}
