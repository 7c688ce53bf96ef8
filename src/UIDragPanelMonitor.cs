using UnityEngine;

/// <summary>
/// Watches a draggable list and shows the arrows that tell there is more of it above, below, to
/// the left or to the right of what its clip shows.
/// </summary>
public class UIDragPanelMonitor : MonoBehaviour
{
    public UIDraggablePanel m_kPanel;
    public GameObject m_kArrowUp;
    public GameObject m_kArrowDown;
    public GameObject m_kArrowLeft;
    public GameObject m_kArrowRight;
    /// <summary>
    /// Content closer than this to an edge does not count as more.
    /// </summary>
    public float m_fMargin = 2f;

    void Start()
    {
        if (m_kPanel == null)
        {
            m_kPanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
        }
    }

    void LateUpdate()
    {
        if (m_kPanel == null || m_kPanel.panel == null || !m_kPanel.panel.isClipped)
        {
            SetArrows(false, false, false, false);
            return;
        }
        Bounds kBounds = m_kPanel.bounds;
        Vector4 kClip = m_kPanel.panel.clipRange;
        float fLeft = kClip.x - kClip.z * 0.5f;
        float fRight = kClip.x + kClip.z * 0.5f;
        float fBottom = kClip.y - kClip.w * 0.5f;
        float fTop = kClip.y + kClip.w * 0.5f;
        SetArrows(kBounds.max.y > fTop + m_fMargin,
                  kBounds.min.y < fBottom - m_fMargin,
                  kBounds.min.x < fLeft - m_fMargin,
                  kBounds.max.x > fRight + m_fMargin);
    }

    /// <summary>
    /// Whether any of the list lies beyond the clip.
    /// </summary>
    public bool HasMore()
    {
        return IsOn(m_kArrowUp) || IsOn(m_kArrowDown) || IsOn(m_kArrowLeft) || IsOn(m_kArrowRight);
    }

    private static bool IsOn(GameObject kGo)
    {
        return kGo != null && kGo.activeSelf;
    }

    private void SetArrows(bool bUp, bool bDown, bool bLeft, bool bRight)
    {
        Set(m_kArrowUp, bUp);
        Set(m_kArrowDown, bDown);
        Set(m_kArrowLeft, bLeft);
        Set(m_kArrowRight, bRight);
    }

    private static void Set(GameObject kGo, bool bActive)
    {
        if (kGo != null && kGo.activeSelf != bActive)
        {
            kGo.SetActive(bActive);
        }
    }
}
