using UnityEngine;

/// <summary>
/// Keeper of the broadcast banner, kept for the whole game: each frame (OutUpdate, driven by the
/// broadcast system) it marks the banner active while broadcast texts wait, and inactive
/// m_fHideDelay seconds after the last is shown; screens follow the mark through
/// BroadcastDataSingleton.
/// </summary>
public class UIBroadcastBackstage : MonoBehaviour
{
    /// <summary>
    /// Whether the broadcast banner should be shown, with a counter that changes on each switch.
    /// </summary>
    public class BroadcastDataSingleton : Singleton<BroadcastDataSingleton>
    {
        private bool m_bActive = false;
        private int m_nActiveDirtyflag = 0;

        public bool GetActive()
        {
            return m_bActive;
        }

        public int GetActiveDirtyflag()
        {
            return m_nActiveDirtyflag;
        }

        public void SetActive(bool bActive)
        {
            if (m_bActive != bActive)
            {
                m_bActive = bActive;
                ++m_nActiveDirtyflag;
            }
        }
    }

    public float m_fHideDelay = 5f;

    private float m_fIdleTime = 0f;

    public void OutUpdate()
    {
        if (Singleton<SYSBroadcastSystem>.Instance().GetBroadcastListCount() > 0)
        {
            m_fIdleTime = 0f;
            Singleton<BroadcastDataSingleton>.Instance().SetActive(true);
            return;
        }

        m_fIdleTime += Time.deltaTime;
        if (m_fIdleTime >= m_fHideDelay)
        {
            Singleton<BroadcastDataSingleton>.Instance().SetActive(false);
        }
    }
}
