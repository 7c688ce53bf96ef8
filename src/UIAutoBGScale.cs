/*
 * Stretches a background sprite vertically so it reaches from its own position down past the
 * bottom of an anchor label, plus a border.
 */
using UnityEngine;

/// <summary>
///  调整背景
/// </summary>
public class UIAutoBgScale : MonoBehaviour
{
    public UISprite m_kBackground;
    public UILabel m_kAnchorText;
    public float m_fBorderWidth = 6f;

    /// <summary>
    /// 刷新高度
    /// </summary>
	public void Rescale()
    {
        if (m_kBackground == null)
        {
            return;
        }
        if (m_kAnchorText == null)
        {
            return;
        }
        
        Vector3 AnchorPos = m_kAnchorText.gameObject.transform.localPosition;
        float AnchorY = AnchorPos.y;
        float AnchorTextYScale = m_kAnchorText.gameObject.transform.localScale.y;
        Vector3 _LocalPos = m_kBackground.gameObject.transform.localPosition;
        Vector3 _LocalScale = m_kBackground.gameObject.transform.localScale;
        // Height is the background's y minus the label's y, plus the label's rendered height
        // (scale y times relativeSize.y), plus the border; e.g. 0 - (-100) + 20 * 3 + 6 = 166.
        // Either missing reference above makes Rescale do nothing.
        m_kBackground.gameObject.transform.localScale = new Vector3(_LocalScale.x, _LocalPos.y - AnchorY + AnchorTextYScale * m_kAnchorText.relativeSize.y + m_fBorderWidth, 1f);        
    }
}
