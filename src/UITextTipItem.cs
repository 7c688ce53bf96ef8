/*
 * Fills a tip row and moves a line below the content by the content label's height.
 */
using UnityEngine;

public class UITextTipItem : MonoBehaviour {
    public UILabel m_kLabName;
    public UILabel m_kLabZhanli;
    public UILabel m_kLabContent;
    public GameObject m_kLine;

    private float fOffset = 0;
    private float fDefaultOffset = 75;

    public void SetData(string strName, string strContent, string strLevel, int nZhanli = 0)
    {
        m_kLabName.text = strLevel != string.Empty ? strName + " " + strLevel : strName;
        m_kLabZhanli.text = nZhanli <= 0 ? string.Empty : "[ffe07a]" + ConstString.FightingCapacity + "[-]" + nZhanli;
        m_kLabContent.text = strContent;

        // With relativeSize.y of 3 and a y scale of 20, the line moves to 75 - 40 = 35.
        fOffset = fDefaultOffset - (m_kLabContent.relativeSize.y - 1 ) * m_kLabContent.transform.localScale.y;
        m_kLine.transform.localPosition = new Vector3(0, fOffset, -5);
    }

    public Vector3 GetOffset()
    {
        // Mirrors that height and adds 25, so the same label gives 140.
        return new Vector3(0, fDefaultOffset + (m_kLabContent.relativeSize.y - 1) * m_kLabContent.transform.localScale.y +  25 , 0);
    }
}
