/// <summary>
/// Registers the handler at construction and unregisters it only when the garbage collector
/// finalizes this object.
/// </summary>
public class GameEventAttacher
{
    public MessageDispatcher.GameEventFunc      m_EventFunc;
    public int                                  m_iEventType;

    public GameEventAttacher(int iEventType, MessageDispatcher.GameEventFunc Func)
    {
        // Non-positive event types are never registered.
        if (iEventType <= 0)
        {
            return;
        }

        MessageDispatcher.Instance().RegeditEventFunc(iEventType, Func);
        m_EventFunc = Func;
        m_iEventType = iEventType;
        
    }

    ~GameEventAttacher()
    {
        MessageDispatcher.Instance().UnRegeditEventFunc(m_iEventType, m_EventFunc);
        this.m_EventFunc = null;
        this.m_iEventType = 0;      
    }
};
