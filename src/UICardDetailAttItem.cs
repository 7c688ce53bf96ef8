/*
 * Puts a title and three integers, shown as text, into one attribute row, then activates the row
 * so a hidden template becomes visible.
 */
using Object = UnityEngine.Object;
using UnityEngine;
/// <summary>
/// 属性项item
/// </summary>
public class UICardDetailAttItem : MonoBehaviour {
    public UILabel m_kLabTitle;
    public UILabel m_kLabAttr1;
    public UILabel m_kLabAttr2;
    public UILabel m_kLabAttr3;

    public void SetData(string strName,int nAttr1,int nAttr2,int nAttr3)
    {
        m_kLabTitle.text = strName;
        m_kLabAttr1.text = nAttr1.ToString();
        m_kLabAttr2.text = nAttr2.ToString();
        m_kLabAttr3.text = nAttr3.ToString();

        gameObject.SetActive(true);
    }
}
