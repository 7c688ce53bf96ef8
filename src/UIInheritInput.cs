/*
 * Dialog that collects an inheritance ID and input and passes them, with the device identifier, to
 * the SDK. The static m_bShow flag is true from Start until the dialog is closed.
 */
using UnityEngine;

public class UIInheritInput : MonoBehaviour 
{
	public GameObject m_kOK = null;
	public GameObject m_kClose = null;
	
	public UILabel m_kLabID;
	public UILabel m_kLabInput;
	public static bool m_bShow = false;
	
	// Use this for initialization
	void Start () 
	{
		m_kLabID.text = string.Empty;
		m_kLabInput.text = string.Empty;
		
		UIEventListener.Get(m_kOK).onClick += OnOK;
		UIEventListener.Get(m_kClose).onClick += OnClose;
		
		m_bShow = true;
	}
	
	private void OnOK(GameObject kGo)
	{
		m_bShow = false;
		// If either field is empty, the dialog closes without calling the SDK.
		if(m_kLabID.text == string.Empty)
		{
			Destroy(gameObject);
			return;
		}
		if(m_kLabInput.text == string.Empty)
		{
			Destroy(gameObject);
			return;
		}
		
		Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.SdkInheritInput, new object[] {m_kLabID.text, m_kLabInput.text, SystemInfo.deviceUniqueIdentifier});
		Destroy(gameObject);
	}
	
	private void OnClose(GameObject kGo)
	{
		Destroy(gameObject);
		// Destroy takes effect at the end of the frame, so the flag reset after it still runs.
		m_bShow = false;
	}
}
