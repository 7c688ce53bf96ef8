/*
 * Shows a plain activity panel. SetData loads the activity's background and sets the join button
 * label. It shows the button only when the table row names a nonzero UI index, which OnJoin then
 * opens. Update waits until the background texture is loaded and then calls MakePixelPerfect once,
 * guarded by m_bTexLoaded, which SetData clears.
 */
using UnityEngine;
using System.IO;

public class UIActivityPanel3 : MonoBehaviour 
{
	public UITexture	m_kTexBg;
	public GameObject	m_kBtnJoin;
	public UILabel		m_kLabBtnContent;
	public SpringPanel 	m_kSpring;

	int 				m_nActivityId;
	CSVActivity.Item	m_kActivityItem;

	bool m_bTexLoaded = false;

	void Start ()
	{
		UIEventListener.Get(m_kBtnJoin).onClick       	= OnJoin;
	}
	
	void Update()
	{
		if (this.gameObject.activeSelf == false)
			return;
		if (!m_bTexLoaded && m_kTexBg.mainTexture != null && m_kTexBg.m_bLoaded == true)
		{
			UnityEngine.Debug.LogWarning("MakePixelPerfect");
			m_kTexBg.MakePixelPerfect ();	
			m_bTexLoaded = true;
		}
	}
	
	public void SetData( int nActivityID  )
	{
		m_nActivityId	=	nActivityID;
		m_kActivityItem	=	CSVActivity.Instance().GetItem(m_nActivityId);
		
		if(m_kActivityItem == null)
		{
			return ;
		}

		m_bTexLoaded = false;
		// Clearing the texture keeps Update from sizing the old texture before the new one has
		// loaded.
		m_kTexBg.mainTexture = null;

		RenderUtility.LoadUITexture(m_kTexBg, Path.Combine("UI/Activity",m_kActivityItem.strGBBasePic));
		
		string btnContent=ConstString.UI_HUODONG_Join;
		if(m_kActivityItem.strBtnText!=string.Empty)
		{
			btnContent = m_kActivityItem.strBtnText;
		}
		m_kLabBtnContent.text=btnContent;

		if( m_kActivityItem.nUIIndex != 0 )
		{
			m_kBtnJoin.SetActive( true );
			string btnContent1=ConstString.UI_HUODONG_Join;
			if(m_kActivityItem.strBtnText!=string.Empty)
			{
				btnContent1 = m_kActivityItem.strBtnText;
			}
			m_kLabBtnContent.text=btnContent1;
		}
		else
		{
			m_kBtnJoin.SetActive( false );
		}
		
		gameObject.SetActive( true );
		// Springs the content back to y=0 each time new data is shown.
		m_kSpring.target.y		=	0f;
		m_kSpring.enabled		=	true;
		

	}
	
	void OnJoin( GameObject kGo )
	{
		UIManager.Instance().ShowUI((FULLSCREENUI)m_kActivityItem.nUIIndex, -1, -1 );
	}
}
