/*
 * Shows a single-label tip whose background is sized to the text: 250 wide, and as tall as the
 * label's scaled height plus 15, so a scaled height of 60 gives 75.
 */
using UnityEngine;

public class UITipTextSimple : MonoBehaviour 
{
    public UILabel m_kLabContent;
    public UISprite m_kSprBg;
    // Use this for initialization
    void Start()
    {

    }
    public void SetData(string strContent)
    {
        m_kLabContent.text = strContent;
        float size = (m_kLabContent.relativeSize.y) * m_kLabContent.transform.localScale.y + 15;
        m_kSprBg.transform.localScale = new Vector3(250, size, 1);
        this.gameObject.SetActive(true);
    }
}
