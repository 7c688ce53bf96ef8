/*
 * Blocks touch with a temporary overlay that removes itself when a network message, a dispatcher
 * event or a matching game event arrives, or else after a timeout. Each DestroyBy method hides the
 * button, registers one handler with MessageDispatcher and schedules two timers. One timer shows
 * m_kBtn after the open delay; the other closes the overlay after the close delay. Either an
 * arrival or the close timer destroys the object. OnDestroy then unregisters the handlers and
 * clears the show flag of SYSMsgWaitSystem.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// 屏蔽触摸按钮
/// </summary>
public class UIBaffle: MonoBehaviour
{
    /// <summary>
    /// Button kept hidden while waiting and shown only after the open delay.
    /// </summary>
    public GameObject m_kBtn;
    private int m_iMsgType;
    private int m_iEventType;
    private int m_iGameEventType;
    private int m_iValueIndex;
    private int m_iValue;

    public void DestroyByMsg(int iMsgType, float fOpenDelay, float fCloseDelay)
    {
        if (m_kBtn){ m_kBtn.SetActive(false); }
        m_iMsgType = iMsgType;
        MessageDispatcher.Instance().RegeditMsgFunc(m_iMsgType, onMsg);
        startInvoke(fOpenDelay, fCloseDelay);
    }

    public void DestroyByEvent(int iEventType, float fOpenDelay, float fCloseDelay)
    {
        if (m_kBtn){ m_kBtn.SetActive(false); }
        m_iEventType = iEventType;
        MessageDispatcher.Instance().RegeditEventFunc(m_iEventType, onEvent);
        startInvoke(fOpenDelay, fCloseDelay);
    }

    public void DestroyByGameEvent(int iEventType, float fOpenDelay, float fCloseDelay, int nValueIndex, int nValue)
    {
        if (m_kBtn){ m_kBtn.SetActive(false); }
        m_iGameEventType = iEventType;
        m_iValueIndex = nValueIndex;
        m_iValue = nValue;
        MessageDispatcher.Instance().RegeditEventFunc(m_iGameEventType, onGameEvent);
        startInvoke(fOpenDelay, fCloseDelay);
    }

    void onMsg(int iMsgType, MemoryStream stream)
    {
        stopInvoke();
        MessageDispatcher.Instance().UnRegeditMsgFunc(m_iMsgType, onMsg);
        close();
    }

    void onEvent()
    {
        stopInvoke();
        MessageDispatcher.Instance().UnRegeditEventFunc(m_iEventType, onEvent);
        close();
    }

    void onGameEvent()
    {
        sanguoprotocol.GameEvent ge = PlayerData.Instance().GetGameEvent();
        // Events whose parameter list is too short to hold the watched index are ignored, and the
        // overlay keeps waiting.
        if (ge.intparam.Count <= m_iValueIndex)
        {
            return;
        }

        // A target value of 0 accepts any value. For example, index 1 with value 5 closes on
        // parameters [3, 5] but keeps waiting on [3, 7].
        if (ge.intparam[m_iValueIndex] != m_iValue && m_iValue != 0)
        {
            return;
        }
        stopInvoke();
        MessageDispatcher.Instance().UnRegeditEventFunc(m_iGameEventType, onGameEvent);
        close();
    }

    void OnDestroy()
    {
        // Unregisters all three handlers whichever one was registered; fields that were never set
        // still hold their default of 0.
        MessageDispatcher.Instance().UnRegeditEventFunc(m_iEventType, onEvent);
        MessageDispatcher.Instance().UnRegeditMsgFunc(m_iMsgType, onMsg);
        MessageDispatcher.Instance().UnRegeditEventFunc(m_iGameEventType, onGameEvent);
        stopInvoke();
        Singleton<SYSMsgWaitSystem>.Instance().SetShowFlag(false);
    }

    void startInvoke(float fOpenDelay, float fCloseDelay)
    {
        // Invoke looks methods up by name, so renaming activeBtn or close breaks these timers.
        Invoke("activeBtn", fOpenDelay);
        Invoke("close", fCloseDelay);
    }

    void stopInvoke()
    {
        if (gameObject != null && IsInvoking("activeBtn"))
        {
            CancelInvoke("activeBtn");
        }

        if (gameObject != null && IsInvoking("close"))
        {
            CancelInvoke("close");
        }
    }

    void activeBtn()
    {
        m_kBtn.SetActive(true);
    }

    void close()
    {
        UnityEngine.Object.Destroy(gameObject);
        Singleton<SYSMsgWaitSystem>.Instance().SetShowFlag(false);
    }
}
