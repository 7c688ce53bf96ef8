/*
 * Puts up a screen-blocking baffle prefab while a reply is awaited, passing the UIBaffle component
 * the message, event or game-event type to wait for, along with open and close delays. Each show
 * calls SetShowFlag(true), which records the current frame. CanShow then refuses new baffles while
 * that flag is set and fewer than 150 frames have passed.
 */
using UnityEngine;

public class SYSMsgWaitSystem : Singleton<SYSMsgWaitSystem>
{
    const string m_strBafflePrefab = "UI/UI_BAFFLE_Prefab";

    public bool m_bShow;

    int m_iFrameCount;

    public SYSMsgWaitSystem()
    {
    }

    public void DisableScreenWaitForMsg(int iMsgType, float fOpenDelay = 0.1f, float fCloseDelay = 5f)
    {
        if (!CanShow())
        {
            return;
        }

        GameObject obj = ResourceMgr.LoadUIResources(m_strBafflePrefab);
        obj.GetComponent<UIBaffle>().DestroyByMsg(iMsgType, fOpenDelay, fCloseDelay);
        SetShowFlag(true);
    }

    public void DisableScreenWaitForEvent(int iEventType, float fOpenDelay, float fCloseDelay)
    {
        if (!CanShow())
        {
            return;
        }

        GameObject obj = ResourceMgr.LoadUIResources(m_strBafflePrefab);
        obj.GetComponent<UIBaffle>().DestroyByEvent(iEventType, fOpenDelay, fCloseDelay);
        SetShowFlag(true);
    }

    public void DisableScreenWaitForGameEvent(int iEventType, float fOpenDelay = 0.1f, float fCloseDelay = 5f, int nValueIndex = 0, int nValue = 0)
    {
        if (!CanShow())
        {
            return;
        }

        GameObject obj = ResourceMgr.LoadUIResources(m_strBafflePrefab);
        obj.GetComponent<UIBaffle>().DestroyByGameEvent(iEventType, fOpenDelay, fCloseDelay, nValueIndex, nValue);
        SetShowFlag(true);
    }

    public void SetShowFlag(bool bFlag)
    {
        m_bShow = bFlag;
        // The frame is recorded on every call, including when the flag is cleared.
        m_iFrameCount = Time.frameCount;
    }

    public bool CanShow()
    {
        // Example: a baffle shown at frame 1000 blocks requests at frame 1100 but allows one at
        // 1150, and SetShowFlag(false) allows the next one at once.
        if (m_bShow && Time.frameCount - m_iFrameCount < 150)
        {
            return false;
        }

        return true;
    }
}
