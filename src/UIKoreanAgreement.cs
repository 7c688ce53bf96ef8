using UnityEngine;
using System;
using System.Diagnostics;

/// <summary>
/// Terms dialog: closing it quits the app, and ticking both boxes records the SDK version as
/// accepted and removes the dialog.
/// </summary>
public class UIKoreanAgreement : MonoBehaviour 
{
	public GameObject m_kClose;
	public UICheckbox m_kBtnLeft;
	public UICheckbox m_kBtnRight;
	// Use this for initialization
	void Awake () 
	{
		UIEventListener.Get(m_kClose).onClick += OnExit;
		m_kBtnLeft.isChecked = false;
		m_kBtnRight.isChecked = false;
	}
	
	void OnExit ( GameObject kGo )
	{
		Application.Quit();
	}
	void Update ()
	{
		// Both boxes must be ticked to count as acceptance.
		if(m_kBtnLeft.isChecked && m_kBtnRight.isChecked)  
		{       
			string version = Singleton<SdkInterface>.Instance().Version;
			Singleton<ConfigSystem>.Instance().SetString(ConfigSystem.ConfigType.Account_Version, version);
			Destroy(this.gameObject);

		}
	}

	void OnShowLeftView(GameObject kGo)
	{
		Process.Start("IEXPLORE.EXE", "http://www.publisher.example:3890/terms.kun"); 
	}

	void OnShowRightView(GameObject kGo)
	{
		Process.Start("IEXPLORE.EXE", "http://www.publisher.example:3890/privacy.kun"); 
	}

	
}
