/*
 * Base state for the imposter machine: it carries its ID and the controlled unit group, and by
 * default never requests a change and does nothing on enter, update or exit.
 */
using UnityEngine;

public class ImposterFSMState
{
	protected ImposterUnitGroup m_kControl;
	protected ImposterGroupStateID 	m_eID;
	
	public ImposterFSMState (ImposterGroupStateID eID, ImposterUnitGroup kControl)
	{
		m_eID = eID;
		m_kControl = kControl;
	}
	
	public ImposterGroupStateID GetID()
	{
		return m_eID;
	}
	
	public virtual ImposterGroupStateID CheckTransitions()
	{
		return m_eID;
	}

	public virtual void Update(float fDelta)
	{

	}
	
	public virtual void Enter()
	{

	}
	
	public virtual void Exit()
	{

	}
}
