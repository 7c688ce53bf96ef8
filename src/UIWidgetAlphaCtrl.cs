using UnityEngine;

/// <summary>
/// Holds one alpha for every widget below it (animated or set by the panel) and writes it to them
/// each LateUpdate while it differs from what they have.
/// </summary>
public class UIWidgetAlphaCtrl : MonoBehaviour
{
    public float m_fAlpha = 1f;

    private float m_fApplied = -1f;

    void LateUpdate()
    {
        if (m_fApplied == m_fAlpha)
        {
            return;
        }
        m_fApplied = m_fAlpha;

        foreach (UIWidget kWidget in GetComponentsInChildren<UIWidget>())
        {
            kWidget.alpha = m_fAlpha;
        }
    }

    void OnEnable()
    {
        // Widgets added while this was off take the alpha on the next LateUpdate.
        m_fApplied = -1f;
    }
}
