/*
 * Raises the label as the item nears the panel's position: the distance from its slot is divided
 * by 200 and capped at 1, moving the label's y from 20 down to 8.
 */
using UnityEngine;

public class UITitleItem : MonoBehaviour
{
    public UIDraggablePanel m_kPanel;
    public UILabel m_kLabTitle;
    public int nIndex;
    float offset = 200.0f;

    void Update()
    {
        float fPanleX, fSelfX;
        Vector3 kPanelPos = m_kPanel.transform.localPosition;
        fPanleX = kPanelPos.x;
        fSelfX = gameObject.transform.position.x;
        float dp = Mathf.Abs(fSelfX - nIndex * offset - fPanleX) / offset;
        if (dp > 1) dp = 1;
        m_kLabTitle.transform.localPosition = new Vector3(0, (1 - dp) * 12 + 8, -5);
    }
}
