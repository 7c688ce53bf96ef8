/// <summary>
/// Base for controllers that own a state machine; the FSMMachine is created in the constructor and
/// reached by subclasses through m_kMachine.
/// </summary>
public class FSMControl
{
    protected FSMMachine m_kMachine;

    public FSMControl()
    {
        this.m_kMachine = new FSMMachine();
    }
}
