/*
 * Builds game events and sends them to the server through one GameEvent message that this
 * singleton reuses for every send. Each SendGameEvent overload first resets the message with
 * ClearEvent, then appends its arguments to the int or string list in argument order, then hands
 * the message to the network sender with the event type passed separately. Receivers read the
 * parameters by position: SendGameEvent(t, 5, 9) sends intparam [5, 9] and an empty strparam.
 */
using UnityEngine;
using ProtoBuf;
using sanguoprotocol;

partial class SYSEventSystem : Singleton<SYSEventSystem>
{
    /// <summary>
    /// Shared by every overload. Its lists are created lazily by ClearEvent, so the Add helpers may
    /// only run after ClearEvent has run.
    /// </summary>
    sanguoprotocol.GameEvent m_kGameEvent = new sanguoprotocol.GameEvent();

    public SYSEventSystem()
    {
    }

    public void SendGameEvent(int eType)
    {
        ClearEvent();
        Game.Instance().GetNetMsgSender().Send(m_kGameEvent, eType);
    }

    public void SendGameEvent(int eType, int iParam1)
    {
        ClearEvent();
        AddInt(iParam1);
        Game.Instance().GetNetMsgSender().Send(m_kGameEvent, eType);
    }

    public void SendGameEvent(int eType, int iParam1, int iParam2)
    {
        ClearEvent();
        AddInt(iParam1);
        AddInt(iParam2);
        Game.Instance().GetNetMsgSender().Send(m_kGameEvent, eType);
    }

    public void SendGameEvent(int eType, string sParam1)
    {
        ClearEvent();
        AddString(sParam1);
        Game.Instance().GetNetMsgSender().Send(m_kGameEvent, eType);
    }

    public void SendGameEvent(int eType, int iParam1, int iParam2, int iParam3)
    {
        ClearEvent();
        AddInt(iParam1);
        AddInt(iParam2);
        AddInt(iParam3);
        Game.Instance().GetNetMsgSender().Send(m_kGameEvent, eType);
    }

    private void ClearEvent()
    {
        if (m_kGameEvent.intparam == null)
        {
            m_kGameEvent.intparam = new System.Collections.Generic.List<int>();
        }
        else
        {
            m_kGameEvent.intparam.Clear();
        }
        if (m_kGameEvent.int64param == null)
        {
            m_kGameEvent.int64param = new System.Collections.Generic.List<long>();

        }
        else
        {
            m_kGameEvent.int64param.Clear();
        }
        if (m_kGameEvent.strparam == null)
            m_kGameEvent.strparam = new System.Collections.Generic.List<string>();
        else
            m_kGameEvent.strparam.Clear();
        // eventtype is zeroed here because the type is given to Send as its own argument instead.
        m_kGameEvent.eventtype = 0;
    }

    private void AddInt(int iParam)
    {
        m_kGameEvent.intparam.Add(iParam);
    }

    private void AddInt64( long iParam )
    {
        m_kGameEvent.int64param.Add(iParam);
    }


    private void AddString(string strParam)
    {
        m_kGameEvent.strparam.Add(strParam);
    }
}
