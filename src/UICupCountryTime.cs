/*
 * Lets the player pick an hour and a minute for a city and submit them. The first SetData builds
 * 24 hour labels and 60 minute labels by cloning the two templates into the left and right grids.
 * Each frame, Update turns the spring panels' target y positions into m_nHour and m_nMin.
 * OnConfirm sends the city ID with an "HH:MM" string through OnReqSetGuildFlag, posts a notice and
 * hides the panel.
 */
using UnityEngine;

public class UICupCountryTime : MonoBehaviour
{
	public UILabel m_kLabTimeItemL;
	public UILabel m_kLabTimeItemR;
	public UIGrid m_kGridL;
	public UIGrid m_kGridR;

	public SpringPanel m_kSpringL;
	public SpringPanel m_kSpringR;
	
	public GameObject m_kBtnOk;
	public GameObject m_kBtnClose;

	public UILabel m_kLabDesc;

	private int m_nHour = 0;
	private int m_nMin = 0;

	private bool bInitFlag = false;
	
	private int m_nCityID = 0;

	void Start()
	{
		UIEventListener.Get(m_kBtnOk).onClick += OnConfirm;
		UIEventListener.Get(m_kBtnClose).onClick += OnClose;
	}

	void Update()
	{
		float fy = m_kSpringL.target.y;
		float fym = m_kSpringR.target.y;

		// The integer cast truncates, so a target y of 130 with a cell height of 40 gives hour 3.
		// Values outside 0 to 23 or 0 to 59 are not clamped here.
		m_nHour = (int)(fy/m_kGridL.cellHeight);
		
		m_nMin = (int)(fym/m_kGridR.cellHeight);
	}
	
	/// <summary>
	/// The templates are hidden so that only the clones show. Each clone gets its own index through
	/// UICupCountryTimeLabel so it can highlight itself when the spring lands on it.
	/// </summary>
	private void Init()
	{
		int nHour = 24;
		int nMinu = 60;
		
		m_kLabTimeItemL.gameObject.SetActive(false);
		m_kLabTimeItemR.gameObject.SetActive(false);
		
		for(int i = 0; i < nHour; i++)
		{
			GameObject kLabTimeGo 		= NGUITools.AddChild(m_kGridL.gameObject, m_kLabTimeItemL.gameObject);
			if(kLabTimeGo == null)
			{
				return;
			}
			
			UILabel kLabTime			= kLabTimeGo.GetComponent<UILabel>();
			if(kLabTime == null)
			{
				return;
			}
			
			kLabTime.transform.localScale	= new Vector3(30 , 30, 1);
			
			UICupCountryTimeLabel kTime		= kLabTimeGo.GetComponent<UICupCountryTimeLabel>();
			if(kTime == null)
			{
				return;
			}
			kTime.SetData(i);
			
			string strTime				= FormatTime(i);
			kLabTime.text 				= strTime;
			
			kLabTime.gameObject.SetActive(true);
		}
		
		for(int i = 0; i < nMinu; i++)
		{
			GameObject kLabTimeGo 		= NGUITools.AddChild(m_kGridR.gameObject, m_kLabTimeItemR.gameObject);
			if(kLabTimeGo == null)
			{
				return;
			}
			
			UILabel kLabTime			= kLabTimeGo.GetComponent<UILabel>();
			if(kLabTime == null)
			{
				return;
			}
			
			kLabTime.transform.localScale	= new Vector3(30 , 30, 1);
			
			UICupCountryTimeLabel kTime		= kLabTimeGo.GetComponent<UICupCountryTimeLabel>();
			if(kTime == null)
			{
				return;
			}
			kTime.SetData(i);
			
			string strTime				= FormatTime(i);
			kLabTime.text 				= strTime;
			
			kLabTime.gameObject.SetActive(true);
		}
		
		// This line is reached only if every clone and component lookup in both loops succeeded.
		// Otherwise bInitFlag stays false and the next SetData runs Init again.
		bInitFlag = true;
	}

	public void SetData(int nCityID)
	{
		if(!bInitFlag)
		{
			Init();
		}

		// This reset is overwritten on the next Update, which reads the spring targets again.
		m_nHour = 0;
		m_nMin = 0;
		
		m_nCityID = nCityID;
		
		CSVCupCountryCitys.Item kCityItem = CSVCupCountryCitys.Instance().GetItem(m_nCityID);
		if(kCityItem != null)
		{
			m_kLabDesc.text = string.Format(ConstString.UI_GuildFlag_Text04, kCityItem.strName);
		}
		
		base.gameObject.SetActive(true);
	}
	
	void OnConfirm(GameObject kGo)
	{
		// For example, hour 9 and minute 5 are sent as "09:05".
		Singleton<SYSCupCountrySystem>.Instance().OnReqSetGuildFlag(m_nCityID, FormatTime(m_nHour) + ":" + FormatTime(m_nMin));
		
		SYSInfoSystem.Instance().AddUIMessageNotice(
			string.Format(ConstString.UI_GuildFlag_Text05, 
				Singleton<SYSCupCountrySystem>.Instance().GetCityName(m_nCityID)));
		
		OnClose(null);
	}

	string FormatTime(int nTime)
	{
		string strTime = string.Empty;
		if( nTime < 10 )
		{
			// Adding the int 0 to a string concatenates, so 7 becomes "07". Values of 10 and above
			// are used as they are.
			strTime = 0 + nTime.ToString();
		}
		else
		{
			strTime = nTime.ToString();
		}
		
		return strTime;
	}
	
	void OnClose(GameObject kGo)
	{
		base.gameObject.SetActive(false);
	}
}
