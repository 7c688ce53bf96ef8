/*
 * Password-setting dialog for inheritance. Start derives a fixed code from the SDK user name,
 * shows it in the ID label and hooks the OK, copy and close buttons, with the copy button hidden.
 * Update keeps the ID label pinned to that code. OK with an empty password just closes; otherwise
 * the password, confirmation and code go to the SDK and the dialog stays open.
 */
using System;
using UnityEngine;

public class UIInheritSet : MonoBehaviour 
{
	public GameObject m_kOK = null;
	public GameObject m_kCopy = null;
	public GameObject m_kClose;
	
	public UILabel m_kLabID;
	public UILabel m_kLabPassword;
	public UILabel m_kLabPasswordConfirm;
	private string m_strCode = string.Empty;
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(m_kOK).onClick += OnOK;
		UIEventListener.Get(m_kCopy).onClick += OnCopy;
		UIEventListener.Get(m_kClose).onClick += OnClose;
		
		m_kCopy.gameObject.SetActive(false);
		// The code is the user name up to the first '@': "abc@x" gives "abc". With no '@', IndexOf
		// returns -1 and the whole name is used.
		int nIndex = Singleton<SdkInterface>.Instance().Data.SdkUname.IndexOf('@');
		if(nIndex < 0)
		{
			nIndex = Singleton<SdkInterface>.Instance().Data.SdkUname.Length;
		}
		m_strCode = Singleton<SdkInterface>.Instance().Data.SdkUname.Substring(0, nIndex);
		m_kLabID.text = m_strCode;
		m_kLabPassword.text = string.Empty;
		m_kLabPasswordConfirm.text = string.Empty;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Restores the code every frame if anything has changed the label's text.
		if(m_kLabID.text != m_strCode)
		{
			m_kLabID.text = m_strCode;
		}
	}
	
	private void OnOK(GameObject kGo)
	{
		if(m_kLabPassword.text == string.Empty)
		{
			m_kLabPassword.text = string.Empty;
			m_kLabPasswordConfirm.text = string.Empty;
			Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Inherit_Set);
			return;
		}
		
		string strPass = m_kLabPassword.text;
		string strPassConfirm = m_kLabPasswordConfirm.text;
		// The dialog is not closed on this path.
		Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.SdkInheritSet, new object[] {strPass, strPassConfirm, m_strCode});
	}
	
	private void OnCopy(GameObject kGo)
	{
	}
	
	private void OnClose(GameObject kGo)
	{
		Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Inherit_Set);
	}
}
