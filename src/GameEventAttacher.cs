/// <summary>
/// Registers the handler at construction and unregisters it when disposed, or when the garbage
/// collector finalizes this object if it was never disposed.
/// </summary>
public class GameEventAttacher : System.IDisposable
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

    public void Dispose()
    {
        if (m_EventFunc != null)
        {
            MessageDispatcher.Instance().UnRegeditEventFunc(m_iEventType, m_EventFunc);
            m_EventFunc = null;
            m_iEventType = 0;
        }
        System.GC.SuppressFinalize(this);
    }

    ~GameEventAttacher()
    {
        MessageDispatcher.Instance().UnRegeditEventFunc(m_iEventType, m_EventFunc);
        this.m_EventFunc = null;
        this.m_iEventType = 0;      
    }
};
