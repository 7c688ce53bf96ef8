/*
 * Two-tab agreement panel: choosing the left or right tab shows that side's text label and front
 * highlight and hides the other side's. Start first hides all four, hooks the close and tab
 * buttons, then applies m_nType through OnSelect. A type set before Start therefore decides which
 * tab opens.
 */
using UnityEngine;

public class UIInGameAgreement : MonoBehaviour 
{	
	public GameObject m_kAgreementLeft;
	public GameObject m_kAgreementRight;
	public GameObject m_kBtnClose;
	
	public UILabel m_kLabLeft;
	public UILabel m_kLabRight;
	
	public GameObject m_kFrontLeft;
	public GameObject m_kFrontRight;
	
	public int m_nType;
	
	// Use this for initialization
	void Start () 
	{
		OnInitUI();
		UIEventListener.Get(m_kBtnClose).onClick += new UIEventListener.VoidDelegate(OnExit);
		UIEventListener.Get(m_kAgreementLeft).onClick += new UIEventListener.VoidDelegate(OnSelectLeft);
		UIEventListener.Get(m_kAgreementRight).onClick += new UIEventListener.VoidDelegate(OnSelectRight);
		OnSelect();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnExit(GameObject go)
	{
		// Closing destroys the whole panel object.
		Destroy(gameObject);
	}
	
	void OnInitUI()
	{
		m_kLabLeft.gameObject.SetActive(false);
		m_kLabRight.gameObject.SetActive(false);
		m_kFrontLeft.SetActive(false);
		m_kFrontRight.SetActive(false);
	}
	
	void OnSelectLeft(GameObject kgo)
	{
		m_kLabLeft.gameObject.SetActive(true);
		m_kLabRight.gameObject.SetActive(false);
		m_kFrontLeft.SetActive(true);
		m_kFrontRight.SetActive(false);
	}
	
	void OnSelectRight(GameObject kgo)
	{
		m_kLabLeft.gameObject.SetActive(false);
		m_kLabRight.gameObject.SetActive(true);
		m_kFrontLeft.SetActive(false);
		m_kFrontRight.SetActive(true);
	}
	
	public void OnSelectType(int nType)
	{
		// Only 0 and 1 are accepted; any other value leaves m_nType unchanged. The display is not
		// refreshed here; OnSelect applies it.
		switch (nType)
		{
			case 0:
				m_nType = 0;
				break;
			case 1:
				m_nType = 1;
				break;
		}
	}
	
	public void OnSelect()
	{
		// Any m_nType other than 0 or 1 changes nothing, so right after OnInitUI everything stays
		// hidden.
		switch (m_nType)
		{
			case 0:
				m_kLabLeft.gameObject.SetActive(true);
				m_kLabRight.gameObject.SetActive(false);
				m_kFrontLeft.SetActive(true);
				m_kFrontRight.SetActive(false);
				break;
			case 1:
				m_kLabLeft.gameObject.SetActive(false);
				m_kLabRight.gameObject.SetActive(true);
				m_kFrontLeft.SetActive(false);
				m_kFrontRight.SetActive(true);
				break;
		}
	}
}
