/*
 * On entry, plays idle2 and notifies the effect state machine if one exists. Update and Exit do
 * nothing, and m_state picks the next state.
 */
using UnityEngine;

public class ImposterFSMStateIdle : ImposterFSMState 
{
	public ImposterFSMStateIdle(ImposterGroupStateID stateID, ImposterUnitGroup kControl)
		: base(stateID, kControl)
	{
	}
	
	public override ImposterGroupStateID CheckTransitions()
	{
		return m_kControl.m_state;
	}
	
	public override void Update(float fDelta)
	{
	}

	public override void Enter()
	{
		//播放动画
		m_kControl.PlayAnimation("idle2");

		if (m_kControl.m_stateMachine != null)
		{
			m_kControl.m_stateMachine.OnTriggerState(EffectStateID.ES_Idle);
		}
	}
	
	public override void Exit()
	{
	}
}
