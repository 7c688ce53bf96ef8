/*
 * ItemInfo carries the border, icon, name and count of one item. UIItemIcon.SetData draws it: it
 * loads and sizes both textures, sets the labels, orders the two layers in depth, then activates
 * the object.
 */
using UnityEngine;

public class ItemInfo
{
	public string m_strBorder = string.Empty;
	public string m_strIcon = string.Empty;
	public string m_strName = string.Empty;
	public int m_nCount;
}

public class UIItemIcon : MonoBehaviour
{
	public UITexture m_kTexBorder;
	public UITexture m_kTexIcon;
	public UILabel   m_kLabName;
	public UILabel   m_kLabCount;
	
	/// <summary>
	/// Both size parameters default to 108 and set the x and y scale of their texture.
	/// </summary>
	public void SetData(ItemInfo kData, float fBroderParam = 108.0f, float fIconParam = 108.0f, bool bReversal = false)
	{
		RenderUtility.LoadUITexture(m_kTexBorder,kData.m_strBorder, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
		m_kTexBorder.transform.localScale = new Vector3(fBroderParam, fBroderParam, 1.0f);
		RenderUtility.LoadUITexture(m_kTexIcon, kData.m_strIcon, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
		m_kTexIcon.transform.localScale = new Vector3(fIconParam, fIconParam, 1.0f);
		m_kLabName.text = kData.m_strName;
		// The count label shows for any non-zero count, e.g. 3 as "x 3", and is hidden at zero.
		if (kData.m_nCount != 0)
		{
			m_kLabCount.text = "x " + kData.m_nCount;
			m_kLabCount.gameObject.SetActive(true);
		}
		else
		{
			m_kLabCount.gameObject.SetActive(false);
		}
		
		// The reversal flag swaps which texture sits at z -1 and which at 0.
		if (bReversal)
		{
			m_kTexBorder.transform.localPosition = new Vector3(0, 0, -1.0f);
			m_kTexIcon.transform.localPosition = new Vector3(0, 0, 0.0f);
		}
		else
		{
			m_kTexBorder.transform.localPosition = new Vector3(0, 0, 0.0f);
			m_kTexIcon.transform.localPosition = new Vector3(0, 0, -1.0f);
		}
		
		// Activated last, so the item appears only once it is fully set.
		gameObject.SetActive(true);
	}
}
