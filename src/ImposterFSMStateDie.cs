/*
 * On entry, notifies the group's effect state machine if it has one, then kills all units through
 * DieAll; m_state picks the next state.
 */
using UnityEngine;

public class ImposterFSMStateDie : ImposterFSMState 
{
	public ImposterFSMStateDie(ImposterGroupStateID stateID, ImposterUnitGroup kControl)
		: base(stateID, kControl)
	{
	}
	
	public override ImposterGroupStateID CheckTransitions()
	{
		return m_kControl.m_state;
	}
	
	public override void Enter()
	{
		if (m_kControl.m_stateMachine != null)
		{
			m_kControl.m_stateMachine.OnTriggerState(EffectStateID.ES_Die);
		}

		m_kControl.DieAll();
	}
}
