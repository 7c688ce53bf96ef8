using UnityEngine;

/// <summary>
/// Scrolling broadcast banner: takes the next text (from m_kPopMessage when a screen supplies its
/// own messages, otherwise from the broadcast system) and moves it across the banner from right to
/// left at m_fSpeed units a second, then takes the next.
/// </summary>
public class UIBroadcastEx : MonoBehaviour
{
    public delegate string PopMessage();

    public UILabel m_kLabText;
    public float m_fWidth = 600f;
    public float m_fSpeed = 100f;

    /// <summary>
    /// The screen's own message source; it returns an empty string when it has none.
    /// </summary>
    public PopMessage m_kPopMessage;

    private bool m_bScrolling = false;
    private float m_fTextWidth = 0f;

    void Update()
    {
        if (m_kLabText == null)
        {
            return;
        }
        if (!m_bScrolling)
        {
            string strText = NextText();
            if (string.IsNullOrEmpty(strText))
            {
                return;
            }
            m_kLabText.text = strText;
            m_fTextWidth = m_kLabText.relativeSize.x * m_kLabText.transform.localScale.x;
            Vector3 kStart = m_kLabText.transform.localPosition;
            kStart.x = m_fWidth * 0.5f;
            m_kLabText.transform.localPosition = kStart;
            m_bScrolling = true;
        }

        Vector3 kPos = m_kLabText.transform.localPosition;
        kPos.x -= m_fSpeed * Time.deltaTime;
        m_kLabText.transform.localPosition = kPos;
        if (kPos.x < -m_fWidth * 0.5f - m_fTextWidth)
        {
            m_bScrolling = false;
            m_kLabText.text = string.Empty;
        }
    }

    private string NextText()
    {
        if (m_kPopMessage != null)
        {
            return m_kPopMessage();
        }
        string strText = string.Empty;
        if (Singleton<SYSBroadcastSystem>.Instance().PopOneBroadcastText(ref strText))
        {
            Singleton<SYSBroadcastSystem>.Instance().FinishOneText();
        }
        return strText;
    }
}
