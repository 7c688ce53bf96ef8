/*
 * Climb-up state. Entry may raise a one-time ladder notice, then plays climbup, starts the climb
 * and reports CLIMB_UP. Each check leaves only for die, move or attack; idle, climb-down and born
 * actions keep the machine climbing.
 */
using UnityEngine;

public class CCFSMStateClimbUp : FSMState 
{
	public CCFSMStateClimbUp(StateID eID, FSMControl kControl) : base(eID, kControl) 
	{
	}

	public override StateID CheckTransitions() 
	{
		CupCountryBattleWarrior warrior = (CupCountryBattleWarrior)(m_kControl);
		if (warrior.GetCurrentAction() == CCTroopStateType.CC_ACT_DEAD)
		{
			return StateID.CC_SID_DIE;
		}
		if (warrior.GetCurrentAction() == CCTroopStateType.CC_ACT_MOVE)
		{
			return StateID.CC_SID_MOVE;
		}
		if (warrior.GetCurrentAction() == CCTroopStateType.CC_ACT_ATTACK)
		{
			return StateID.CC_SID_ATTACK;
		}
		
		return m_eID;
	}

	public override void Update(float fDelta) 
	{
	}
	
	public override void Enter()
	{
		CupCountryBattleWarrior warrior = (CupCountryBattleWarrior)m_kControl;
		
		if((CupCountryConfig.S_SIDE == ESide.SIDE_Red) && (warrior.GetWarriorMiliType() == CCMiliType.CC_DLLMT_Yunti))
		{
			// On the red side the flag is cleared only when the warrior with index S_INDEX+1
			// enters, so a ladder unit with another index leaves it set for a later one. On the
			// blue side the first ladder unit to enter uses the flag.
			if(CupCountryConfig.S_QIANGINFO == true)
			{
				if(warrior.GetIndex() == (CupCountryConfig.S_INDEX+1))
				{
					CupCountryConfig.S_QIANGINFO = false;
					string strtex = "npc/icon/npc1006";
					string strNpc = ConstString.UI_CupCountry_Object03;
					string strInfo = ConstString.UI_CupCountry_Notice01;
					// Integer Random.Range excludes 3, so the voice suffix is 01 or 02.
					string strEffect = "CupCountry/voice/notice/LadderReady_Red_0" + UnityEngine.Random.Range(1,3);
					SYSInfoSystem.Instance().AddGuideNotice(strtex,strNpc,strInfo,strEffect);
				}
			}
		}
		else if((CupCountryConfig.S_SIDE == ESide.SIDE_Blue) && (warrior.GetWarriorMiliType() == CCMiliType.CC_DLLMT_Yunti) && (CupCountryConfig.S_QIANGINFO == true ))
		{
			CupCountryConfig.S_QIANGINFO = false;
			string strtex = "npc/icon/npc1006";
			string strNpc = ConstString.UI_CupCountry_Object03;
			string strInfo = ConstString.UI_CupCountry_Notice07;
			string strEffect = "CupCountry/voice/notice/LadderReady_Blue_0" + UnityEngine.Random.Range(1,3);
			SYSInfoSystem.Instance().AddGuideNotice(strtex,strNpc,strInfo,strEffect);
		}
		
		warrior.PlayAnimation("climbup");
		
		warrior.BeginClimb();	// 开始爬墙
		
		warrior.OnEnterState(CCTroopStateType.CC_ACT_CLIMB_UP);
	}

	public override void Exit()
	{
	}
}
