using UnityEngine;

/// <summary>
/// A button that can be switched off: isEnabled turns its collider on or off and greys its widgets
/// (or shows them in their own colours again). m_kLabel is the button's caption; SetBgActive shows
/// or hides m_kBg, the background that marks the chosen tab.
/// </summary>
public class CP_ButtonControl : MonoBehaviour
{
    public UILabel m_kLabel;
    public GameObject m_kBg;
    public Color m_kDisabledColor = Color.gray;

    private bool m_bEnabled = true;
    private UIWidget[] m_kWidgets;
    private Color[] m_kColors;

    public bool isEnabled
    {
        get { return m_bEnabled; }
        set
        {
            if (m_kWidgets == null)
            {
                TakeColors();
            }
            m_bEnabled = value;

            Collider kCollider = GetComponent<Collider>();
            if (kCollider != null)
            {
                kCollider.enabled = value;
            }

            for (int i = 0; i < m_kWidgets.Length; ++i)
            {
                if (m_kWidgets[i] != null)
                {
                    m_kWidgets[i].color = value ? m_kColors[i] : m_kDisabledColor;
                }
            }
        }
    }

    void Awake()
    {
        if (m_kLabel == null)
        {
            m_kLabel = GetComponentInChildren<UILabel>();
        }
        if (m_kWidgets == null)
        {
            TakeColors();
        }
    }

    /// <summary>
    /// Remembers the widgets' own colours so enabling restores them.
    /// </summary>
    private void TakeColors()
    {
        m_kWidgets = GetComponentsInChildren<UIWidget>();
        m_kColors = new Color[m_kWidgets.Length];
        for (int i = 0; i < m_kWidgets.Length; ++i)
        {
            m_kColors[i] = m_kWidgets[i].color;
        }
    }

    public void SetBgActive(bool bActive)
    {
        if (m_kBg != null)
        {
            m_kBg.SetActive(bActive);
        }
    }
}
