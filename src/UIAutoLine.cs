/*
 * Places a divider line below a label inside a content block and reports where the next block
 * should start. Call RepositionLine after the label's text changes, then call GetNextAnchor to
 * position the following content.
 */
using UnityEngine;

/// <summary>
/// 调整内容Label，并使分割线sprite的位置跟随label自动变化；找到NextAnchor(用于下一条内容开始拍摄点)
/// 层级关系：content                    <----  ThisTransform
///              |--- label              <----  m_kText
///              |--- line               <----  m_kLine
///              |--- next content       
///              
/// </summary>
public class UIAutoLine : MonoBehaviour
{
    public UILabel m_kText;
    public GameObject m_kLine;
    public float m_fInetrval = 5f;      //line到label的间距
  
    /// <summary>
    /// 重新布局Line
    /// </summary>
	public void RepositionLine()
    {
        float LabelYAnchor = 0;
        float LabelYScale = 0;
        Vector3 LabelAnchorPos = m_kText.gameObject.transform.localPosition;
        LabelYAnchor = LabelAnchorPos.y;
        LabelYScale = m_kText.gameObject.transform.localScale.y;
        // Label height in local units; with scale y 20 and relativeSize.y 2 it is 40, so a label
        // at y -10 puts the line at -10 - 40 - 5 = -55.
        float relativesize = LabelYScale * m_kText.relativeSize.y;
        m_kLine.transform.localPosition = new Vector3(0, LabelYAnchor - relativesize - m_fInetrval, 0);  
    }

    /// <summary>
    /// 得到下一个content开始点
    /// </summary>
    /// <returns></returns>
    public float GetNextAnchor()
    {
        Vector3 Anchor = this.gameObject.transform.localPosition;
        Vector3 rela = m_kLine.transform.localPosition;
        // Gives the line's y in this object's parent space, assuming this object is unscaled; e.g.
        // content at -200 with the line at -55 gives -255.
        return Anchor.y + rela.y;
    }
}
