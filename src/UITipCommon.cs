/*
 * Shows a generic tip made of a border texture, an icon texture, a name and a description, and
 * closes it through the owning UITip when the panel is clicked.
 */
using UnityEngine;

public class UITipCommon : MonoBehaviour
{
    public UITip m_kTip;  // Tip脚本

    public UITexture m_kTexBroder; // 底
    public UITexture m_kTexIcon;
    public UILabel m_kName;  // 名字
    public UILabel m_kDetail;  // 描述
	
	public void SetData(string strBroder, string strIcon, string strName, string strDes)
	{
        RenderUtility.LoadUITexture(m_kTexBroder, strBroder, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
        RenderUtility.LoadUITexture(m_kTexIcon, strIcon, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
        
		m_kName.text = strName;
		m_kDetail.text = strDes;
       
		gameObject.SetActive(true);
	}

    /// <summary>
    /// NGUI sends this message when this object's collider is clicked.
    /// </summary>
    private void OnClick()
    {
        m_kTip.CloseTip(null);
    }
}
