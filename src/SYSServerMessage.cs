/// <summary>
/// Lazily created singleton that turns server prompt events into UI notices. Init wraps
/// OnReceiveServerMsg in a delegate and registers it for EVENTTYPE_PROMPT. The handler reads the
/// current event from PlayerData and checks its type again. It then uses intparam[0] as a
/// CSVServerPrompt id and shows that row's description, ignoring unknown ids.
/// </summary>
class SYSServerMessage
{
    MessageDispatcher.GameEventFunc m_FuncServerMsg;
    static private SYSServerMessage ms_kInstance;

    public SYSServerMessage()
    {

    }

    static public SYSServerMessage Instance()
    {
        if (null == ms_kInstance)
        {
            ms_kInstance = new SYSServerMessage();
        }

        return ms_kInstance;
    }

    public void Init()
    {
        m_FuncServerMsg = new MessageDispatcher.GameEventFunc(OnReceiveServerMsg);
        MessageDispatcher.Instance().RegeditEventFunc(sanguoprotocol.EventType.EVENTTYPE_PROMPT, m_FuncServerMsg);
    }

    void OnReceiveServerMsg()
    {
        sanguoprotocol.GameEvent kEvent = PlayerData.Instance().GetGameEvent();

        if (kEvent.eventtype != sanguoprotocol.EventType.EVENTTYPE_PROMPT)
        {
            return;
        }

        int iId = (int)kEvent.intparam[0];

        CSVServerPrompt.Item kItem = CSVServerPrompt.Instance().GetItem(iId);
        if (null == kItem)
        {
            return;
        }

        SYSInfoSystem.Instance().AddUIMessageNotice(kItem.strDesc);
    }
}
