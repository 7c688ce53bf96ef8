/*
 * Runs a finite-state machine over ImposterFSMState objects. States are registered with AddState,
 * and one is marked as the default with SetDefaultState. Each UpdateMachine call enters the
 * default on the first run, then asks the current state which state it wants. If that ID names a
 * registered state, it exits the current one and enters the new one. Finally it updates whichever
 * state is current.
 */
using System.Collections.Generic;
using UnityEngine;

public class ImposterFSMMachine
{
	private List<ImposterFSMState>			m_lsStates;
	private ImposterFSMState					m_kCurrentState;
	private ImposterFSMState					m_kDefaultState;
	private ImposterFSMState					m_kGoalState;
	private ImposterGroupStateID				m_eGoalID;
	
	public ImposterFSMMachine ()
	{
		m_lsStates = new List<ImposterFSMState>();
	}
	
	public virtual void UpdateMachine(float fDelta)
	{
		if(m_lsStates.Count == 0)
		{
			return;
		}
		
		// Once any state is added, a default must be set before the first update, because it is
		// entered straight away.
		if(m_kCurrentState == null)
		{
			m_kCurrentState = m_kDefaultState;
			m_kCurrentState.Enter();
		}
		
		if(m_kCurrentState == null)
		{
			return;
		}
		
		ImposterGroupStateID tmp = m_kCurrentState.GetID();
		m_eGoalID = m_kCurrentState.CheckTransitions();
		if(m_eGoalID != tmp)
		{
			// A goal ID with no registered state leaves the current state in place.
			m_kGoalState = GetState(m_eGoalID);
			if(m_kGoalState != null)
			{
				m_kCurrentState.Exit();
				m_kCurrentState = m_kGoalState;
				m_kCurrentState.Enter();
			}
		}
		
		m_kCurrentState.Update(fDelta);
	}
	
	public virtual void AddState(ImposterFSMState kState)
	{
		m_lsStates.Add(kState);
	}
	
	public virtual void SetDefaultState(ImposterFSMState kState)
	{
		m_kDefaultState = kState;
	}
	
	/// <summary>
	/// Linear search; if two states share an ID, the first one added wins.
	/// </summary>
	public virtual ImposterFSMState GetState(ImposterGroupStateID eID)
	{
		foreach(ImposterFSMState kState in m_lsStates)
		{
			if(kState.GetID() == eID)
			{
				return kState;
			}
		}
		
		return null;
	}
	
	public ImposterFSMState GetCurrentState()
	{
		return m_kCurrentState;
	}
	
	/// <summary>
	/// Requires at least one UpdateMachine call first, since the current state is null until then.
	/// </summary>
	public ImposterGroupStateID GetCurrentStateID()
	{
		return m_kCurrentState.GetID();
	}

}
