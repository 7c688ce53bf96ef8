/*
 * Shows a titled text tip and stretches its two backgrounds vertically when the content is taller
 * than 100 units.
 */
using UnityEngine;

public class UITipText : MonoBehaviour
{
	public UILabel m_kLabTitle;
	public UILabel m_kLabContent;
	
	public GameObject m_kSprBg1;
	public GameObject m_kSprBg2;
	
	private bool m_bBaseScaleSaved = false;
	private float m_fBaseBg1Y;
	private float m_fBaseBg2Y;
	
	public void SetItem(string strTitle, string strContent)
	{
		this.gameObject.SetActive(true);
		
		// The backgrounds' starting Y scales are recorded only once, on the first call, and a
		// missing background is skipped.
		if(!m_bBaseScaleSaved)
		{
			m_bBaseScaleSaved = true;
			if(m_kSprBg1 != null)
				m_fBaseBg1Y = m_kSprBg1.transform.localScale.y;
			if(m_kSprBg2 != null)
				m_fBaseBg2Y = m_kSprBg2.transform.localScale.y;
		}
		
		m_kLabTitle.text = strTitle;
		
		m_kLabContent.text = strContent;
		
		// The height is the label's relative height times its Y scale. A relativeSize.y of 6 at
		// scale 25 gives 150, so each background's Y scale becomes its recorded value plus 50.
		float fH = (m_kLabContent.relativeSize.y) * m_kLabContent.transform.localScale.y;
		
		if(fH > 100.0f)
		{
			if(m_kSprBg1 != null)
			{
				// The growth is added to the original scale, so repeated calls do not keep enlarging the
				// background.
				m_kSprBg1.transform.localScale = new Vector3(m_kSprBg1.transform.localScale.x, (fH - 100.0f) + m_fBaseBg1Y, 1);
			}
			
			if(m_kSprBg2 != null)
			{
				m_kSprBg2.transform.localScale = new Vector3(m_kSprBg2.transform.localScale.x, (fH - 100.0f) + m_fBaseBg2Y, 1);
			}
		}
	}
}
