/*
 * Attack state of a warrior's state machine. Each check reads the warrior's current action and
 * maps it to the matching state; any other action keeps the machine in attack. On entry it may
 * raise a one-time guide notice for siege units, then plays the attack animation, reports the
 * state to the warrior and starts fighting. Update and Exit are empty, so any per-frame fighting
 * is done by the warrior.
 */
using UnityEngine;

public class CCFSMStateAttack : FSMState 
{
	public CCFSMStateAttack(StateID eID, FSMControl kControl) : base(eID, kControl) 
	{
	}

	public override StateID CheckTransitions() 
	{
		CupCountryBattleWarrior warrior = (CupCountryBattleWarrior)m_kControl;
		// The action is read once, so every branch compares the same value; actions without a
		// branch, such as ATTACK or BORN, keep this state.
		CCTroopStateType eAction = warrior.GetCurrentAction();
		if (eAction == CCTroopStateType.CC_ACT_DEAD)
		{
			return StateID.CC_SID_DIE;
		}
		if (eAction == CCTroopStateType.CC_ACT_MOVE)
		{
			return StateID.CC_SID_MOVE;
		}
		if(eAction == CCTroopStateType.CC_ACT_CLIMB_UP)
		{
			return StateID.CC_SID_CLIMBUP;
		}
		if(eAction == CCTroopStateType.CC_ACT_CLIMB_DOWN)
		{
			return StateID.CC_SID_CLIMBDOWN;	
		}
		if (eAction == CCTroopStateType.CC_ACT_IDLE)
		{
			return StateID.CC_SID_IDLE;
		}
		
		return m_eID;
	}

	public override void Update(float fDelta) 
	{
	}
	
	public override void Enter()
	{
		CupCountryBattleWarrior warrior = (CupCountryBattleWarrior)m_kControl;
		
		// On the red side only the warrior whose index is S_INDEX+1 can raise a notice; on the
		// blue side any warrior of the right type can. Each flag is cleared when it is used, so
		// each notice plays once until the flag is set again. The else-if lets one entry raise at
		// most one notice.
		if(CupCountryConfig.S_SIDE == ESide.SIDE_Red)
		{
			if(warrior.GetIndex() == (CupCountryConfig.S_INDEX+1))
			{
				if(CupCountryConfig.S_GONGINFO == true && warrior.GetWarriorMiliType() == CCMiliType.CC_DLLMT_Toushi)
				{
					CupCountryConfig.S_GONGINFO = false;
					
					string strtex = "npc/icon/npc1006";
					string strNpc = ConstString.UI_CupCountry_Object01;
					string strInfo =  ConstString.UI_CupCountry_Notice02;
					// Random.Range with integer bounds excludes the upper bound, so the clip
					// suffix is 01 or 02.
					string strEffect = "CupCountry/voice/notice/ThrowerReady_Red_0" + UnityEngine.Random.Range(1,3);
					SYSInfoSystem.Instance().AddGuideNotice(strtex,strNpc,strInfo,strEffect);
				}
				else if(CupCountryConfig.S_QIINFO == true && warrior.GetWarriorMiliType() == CCMiliType.CC_DLLMT_Chongche)
				{
					CupCountryConfig.S_QIINFO  = false;
					string strtex = "npc/icon/npc1006";
					string strNpc = ConstString.UI_CupCountry_Object02;
					string strInfo = ConstString.UI_CupCountry_Notice03;
					string strEffect = "CupCountry/voice/notice/ChongcheReady_Red";
					SYSInfoSystem.Instance().AddGuideNotice(strtex,strNpc,strInfo,strEffect);
				}
			}
		}
		else if(CupCountryConfig.S_SIDE == ESide.SIDE_Blue)
		{
			if(CupCountryConfig.S_GONGINFO == true && warrior.GetWarriorMiliType() == CCMiliType.CC_DLLMT_Toushi)
			{
				CupCountryConfig.S_GONGINFO = false;
				string strtex = "npc/icon/npc1006";
				string strNpc = ConstString.UI_CupCountry_Object01;
				string strInfo = ConstString.UI_CupCountry_Notice08;
				string strEffect = "CupCountry/voice/notice/ThrowerReady_Blue_0" + UnityEngine.Random.Range(1,3);
				SYSInfoSystem.Instance().AddGuideNotice(strtex,strNpc,strInfo,strEffect);
			}
			else if(CupCountryConfig.S_QIINFO == true && warrior.GetWarriorMiliType() == CCMiliType.CC_DLLMT_Chongche)
			{
				CupCountryConfig.S_QIINFO = false;
				string strtex = "npc/icon/npc1006";
				string strNpc = ConstString.UI_CupCountry_Object02;
				string strInfo = ConstString.UI_CupCountry_Notice09;
				string strEffect = "CupCountry/voice/notice/ChongcheReady_Blue";
				SYSInfoSystem.Instance().AddGuideNotice(strtex,strNpc,strInfo,strEffect);
			}
		}
		
		warrior.PlayAnimation("attack1");
		
		warrior.OnEnterState(CCTroopStateType.CC_ACT_ATTACK);
		warrior.BeginFight();
	}

	public override void Exit()
	{
	}
	
}
