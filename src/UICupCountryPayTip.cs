/*
 * The tip destroys itself after m_fShowTime seconds counted in Update, or at once when the close
 * button is clicked; SetData restarts the count.
 */
using UnityEngine;

/// <summary>
/// Tip after buying in the nation war: the three resources the purchase gave.
/// </summary>
public class UICupCountryPayTip : MonoBehaviour
{
    public UILabel[] m_kLabRes = new UILabel[3];
    public GameObject m_kBtnClose;
    public float m_fShowTime = 3f;

    private float m_fTime = 0f;

    void Start()
    {
        if (m_kBtnClose != null)
        {
            UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        }
    }

    void Update()
    {
        m_fTime += Time.deltaTime;
        // An m_fShowTime of 0 or less turns off the automatic close.
        if (m_fShowTime > 0f && m_fTime >= m_fShowTime)
        {
            Destroy(gameObject);
        }
    }

    public void SetData(int nRes0, int nRes1, int nRes2)
    {
        int[] arrRes = new int[] { nRes0, nRes1, nRes2 };
        // The loop stops at the shorter of the label and value arrays; with two labels, the third
        // value is not shown.
        for (int i = 0; i < m_kLabRes.Length && i < arrRes.Length; ++i)
        {
            if (m_kLabRes[i] != null)
            {
                // A gain of 50, for example, shows as "+50".
                m_kLabRes[i].text = "+" + arrRes[i];
            }
        }
        m_fTime = 0f;
    }

    private void OnClose(GameObject kGo)
    {
        Destroy(gameObject);
    }
}
