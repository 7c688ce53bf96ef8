/*
 * Battle-ending state. Update counts time since Enter. After 2 seconds, or once the battlefield
 * reports the end, it lets the warriors act again on every frame. At 5 seconds, or after 2 seconds
 * once the battle is finished, it loads and fills the finish UI, broadcasts the finish message and
 * notifies the battlefield.
 */
using UnityEngine;

public class CupCountryStateExit : FSMState
{
	private float m_accumTime = 0f;
	
	private GameObject m_uiCupCountryBattleFinishUI = null;
	
	public CupCountryStateExit(StateID eID, FSMControl kControl)
		: base(eID, kControl)
	{

	}

	public override void Enter()
	{
		m_accumTime = 0f;
	}

	public override void Update(float fDelta)
	{
		m_accumTime += fDelta;
		
		if (m_accumTime > 2f || Singleton<CupCountryInstance>.Instance().BattleField.IsBattleFinished())
		{
			//让部队继续行动
			CupCountryBattlefield battleField = Singleton<CupCountryInstance>.Instance().BattleField;

			battleField.ResetWarriorActions(false);
		}
		
		if (m_accumTime > 5f || (Singleton<CupCountryInstance>.Instance().BattleField.IsBattleFinished()
              && m_accumTime > 2f))
		{
			// Enter resets only the timer, so once this reference is set a later entry will not
			// show the UI again.
			if (m_uiCupCountryBattleFinishUI == null)
			{
			    m_uiCupCountryBattleFinishUI = ResourceMgr.LoadUIResources("UI/UI_CupCountry_BattleFinish_Prefab");
			    m_uiCupCountryBattleFinishUI.SetActive(true);
				UICupCountryBattleFinish battleFinish = m_uiCupCountryBattleFinishUI.GetComponent<UICupCountryBattleFinish>();
				
				battleFinish.setDate();
			
			    MessageHelper.Broadcast(MessageName.MN_CC_BattleFinish, false);
				
				Singleton<CupCountryInstance>.Instance().BattleField.OnBattleFinish();
            }
		}
	}	
}
