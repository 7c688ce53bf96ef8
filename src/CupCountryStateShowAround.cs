/*
 * Opening pause before the fight. Update adds up frame time and, after more than 2 seconds, flags
 * the move to the fighting state. CheckTransitions also takes that move at once if the battlefield
 * already reports the battle finished. Leaving this state switches the camera to its normal mode.
 */
using UnityEngine;

/// <summary>
/// 战争大擂台(国战)展示场景过场
/// </summary>
public class CupCountryStateShowAround : FSMState
{
    private float m_accumulateTime = 0.0f;
    private bool m_bGoToNextState = false;

    public CupCountryStateShowAround(StateID eID, FSMControl kControl)
        : base( eID, kControl )
	{

	}

	public override StateID CheckTransitions()
	{
        if (m_bGoToNextState || Singleton<CupCountryInstance>.Instance().BattleField.IsBattleFinished())
			return StateID.CC_BT_SID_FIGHTING;

		return m_eID;
	}
	
	public override void Update( float fDelta )
	{
        m_accumulateTime += fDelta;

        if (m_accumulateTime > 2.0f )
            m_bGoToNextState = true;
	}
	
	public override void Enter()
	{
    }

	public override void Exit()
	{
        Singleton<CupCountryInstance>.Instance().BattleField.m_cameraCtrl.ActivateNormal();
	}

    private void OnBattlefieldOpeningShowCompleted()
    {
        m_bGoToNextState = true;
    }
};
