/*
 * Colours its label with a fixed highlight colour while the spring panel's target y exactly equals
 * this label's index times the grid cell height, and white otherwise. SetData supplies the index.
 */
using UnityEngine;

public class UICupCountryTimeLabel : MonoBehaviour
{
	public SpringPanel m_kSpring;
	
	public UILabel m_kLabel;
	
	public UIGrid m_kGrid;
	
	private int m_nIndex;
	
	public void SetData(int nIndex)
	{
		m_nIndex = nIndex;
	}
	
	void Update()
	{
		if(m_kSpring != null)
		{
			if(m_kSpring.target.y == m_nIndex*m_kGrid.cellHeight)
			{
				m_kLabel.color = new Color(0.99607843f, 0.8627451f, 0.43529412f);
			}
			else
			{
				m_kLabel.color = Color.white;
			}
		}
	}
}
