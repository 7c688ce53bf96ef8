/*
 * Shows one area button in the server list. The label names either a range of ten server numbers
 * or free text, it turns from orange to yellow with a background when selected, and a click asks
 * UIServerList to show that area.
 */
using UnityEngine;

public class UIServerAreaItem : MonoBehaviour
{
	public UILabel m_kLabName;
	public UIServerList m_kServerList;

	public GameObject m_kSelectBg;

	private int m_nId = -1;


	public void SetData( string strPlatName, int nAreaId, int nMaxIndex )
	{
		m_nId = nAreaId;

		// Area n covers servers (n-1)*10+1 to n*10, capped at nMaxIndex. For area 3 with 25
		// servers, the label shows 21 to 25.
		int nBeginId = (m_nId - 1) * 10 + 1;
		int nEndId = m_nId * 10;
		if( nEndId > nMaxIndex )
		{
			nEndId = nMaxIndex;
		}            

		m_kLabName.text = string.Format( ConstString.UI_Login_AreaName, strPlatName, nBeginId.ToString(), nEndId.ToString() );

		m_kLabName.color = new Color( 236 / 255.0f, 142 / 255.0f, 23 / 255.0f );

		gameObject.SetActive( true );


	}

	public void SetData( string info, int id )
	{
		m_nId = id;
		m_kLabName.text = info;

		m_kLabName.color = new Color( 236 / 255.0f, 142 / 255.0f, 23 / 255.0f );

		gameObject.SetActive( true );
	}

	public void OnClick()
	{

		m_kServerList.RefreshServerUI( m_nId );

	}

    public bool hasAccountInServerItem()
    {
        // Returns true only for an id of 0.
        return m_nId == 0;
    }

	public void SetSelected( bool bFlag )
	{
		m_kSelectBg.SetActive( bFlag );
		if(bFlag)
		{
			m_kLabName.color = new Color( 1, 238 / 255.0f, 2 / 255.0f );
		}
		else
		{
			m_kLabName.color = new Color( 236 / 255.0f, 142 / 255.0f, 23 / 255.0f );			
		}
	}

	
}
