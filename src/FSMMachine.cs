using System.Collections.Generic;

/// <summary>
/// Generic state machine of an FSMControl (units, battle and siege flows); the first update enters
/// the default state, and each later update follows the transition the current state asks for.
/// </summary>
public class FSMMachine
{
    private List<FSMState> m_lsStates;
    private FSMState m_kCurrentState;
    private FSMState m_kDefaultState;
    private FSMState m_kGoalState;
    private StateID m_eGoalID;

    public FSMMachine()
    {
        m_lsStates = new List<FSMState>();
    }

    public virtual void UpdateMachine(float fDelta)
    {
        if (m_lsStates.Count == 0)
        {
            return;
        }

        if (m_kCurrentState == null)
        {
            m_kCurrentState = m_kDefaultState;
            if (m_kCurrentState == null)
            {
                return;
            }
            m_kCurrentState.Enter();
        }

        StateID eCurID = m_kCurrentState.GetID();
        m_eGoalID = m_kCurrentState.CheckTransitions();
        if (m_eGoalID != eCurID)
        {
            // An ID with no registered state is ignored and the current state continues.
            m_kGoalState = GetState(m_eGoalID);
            if (m_kGoalState != null)
            {
                m_kCurrentState.Exit();
                m_kCurrentState = m_kGoalState;
                m_kCurrentState.Enter();
            }
        }

        m_kCurrentState.Update(fDelta);
    }

    public virtual void AddState(FSMState kState)
    {
        m_lsStates.Add(kState);
    }

    public virtual void SetDefaultState(FSMState kState)
    {
        m_kDefaultState = kState;
    }

    public virtual FSMState GetState(StateID eID)
    {
        foreach (FSMState kState in m_lsStates)
        {
            if (kState.GetID() == eID)
            {
                return kState;
            }
        }

        return null;
    }

    public FSMState GetCurrentState()
    {
        return m_kCurrentState;
    }

    public StateID GetCurrentStateID()
    {
        // Before the first update no state is entered yet: UNIT_SID_NULL marks no state.
        if (m_kCurrentState == null)
        {
            return StateID.UNIT_SID_NULL;
        }
        return m_kCurrentState.GetID();
    }
}
