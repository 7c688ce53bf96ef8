using UnityEngine;

/// <summary>
/// A choice button with two marks: SetSelect shows or hides m_kSelect (the chosen mark), SetDark
/// dims the button's widgets (or gives them their own colours back).
/// </summary>
public class CP_ButtonSelect : MonoBehaviour
{
    public GameObject m_kSelect;
    public Color m_kDarkColor = Color.gray;

    private UIWidget[] m_kWidgets;
    private Color[] m_kColors;

    void Awake()
    {
        TakeColors();
    }

    private void TakeColors()
    {
        m_kWidgets = GetComponentsInChildren<UIWidget>(true);
        m_kColors = new Color[m_kWidgets.Length];
        for (int i = 0; i < m_kWidgets.Length; ++i)
        {
            m_kColors[i] = m_kWidgets[i].color;
        }
    }

    public void SetSelect(bool bSelect)
    {
        if (m_kSelect != null)
        {
            m_kSelect.SetActive(bSelect);
        }
    }

    public void SetDark(bool bDark)
    {
        if (m_kWidgets == null)
        {
            TakeColors();
        }
        for (int i = 0; i < m_kWidgets.Length; ++i)
        {
            if (m_kWidgets[i] != null)
            {
                m_kWidgets[i].color = bDark ? m_kDarkColor : m_kColors[i];
            }
        }
    }
}
