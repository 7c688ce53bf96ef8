/// <summary>
/// Base state that keeps its id and owning control. CheckTransitions returns the state's own id by
/// default, which means stay, and Update, Enter and Exit do nothing until a subclass overrides
/// them.
/// </summary>
public class FSMState
{
    protected FSMControl m_kControl;
    protected StateID m_eID;

    public FSMState(StateID eID, FSMControl kControl)
    {
        m_eID = eID;
        m_kControl = kControl;
    }

    public StateID GetID()
    {
        return m_eID;
    }

    public virtual StateID CheckTransitions()
    {
        return m_eID;
    }

    public virtual void Update(float fDelta) { }
    public virtual void Enter() { }
    public virtual void Exit() { }
}
