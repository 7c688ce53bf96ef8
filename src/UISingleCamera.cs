/*
 * Sizes a UI camera for a 960x640 layout and, while a shake runs, offsets it by FxShakeUiCamera's
 * shake position and rotation. Start disables any UIPanel on the object and sizes the camera once.
 * Outside the editor it then disables this component, so the shake handling in Update runs only in
 * the editor.
 */
using UnityEngine;

public class UISingleCamera : MonoBehaviour 
{
	public Camera m_kCam;
	public UILabel m_kInfo;
	float m_fCurScreenWidth;
	float m_fCurScreenHeight;
	
	// Use this for initialization
	void Start()
	{
		UIPanel kPanel = gameObject.GetComponent<UIPanel>();
		if( kPanel != null )
		{
			kPanel.enabled = false;
		}
		
		UpdateSize();
		
		
		if( Application.isEditor == false )
		{
			enabled = false;		
		}
		
		_cameraShaked = false;
	}
	
	// Update is called once per frame
	void Update() 
	{
		// The pose before shaking is captured on the first shaking frame, and each later frame
		// applies the shake on top of it. When shaking ends, the pose is restored once.
		if(FxShakeUiCamera.IsShaking)
		{
			if(_cameraShaked == false)
			{
				_cameraPositionBeforeShaking = m_kCam.transform.position;
				_cameraRotationBeforeShaking = m_kCam.transform.rotation;
				_cameraShaked = true;
			}
			
			m_kCam.transform.position = FxShakeUiCamera.ShakeLocalPosotion + _cameraPositionBeforeShaking;
			m_kCam.transform.rotation = FxShakeUiCamera.ShakeLocalRotation * _cameraRotationBeforeShaking;
		}
		else
		{
			if(_cameraShaked == true)
			{
				m_kCam.transform.position = _cameraPositionBeforeShaking;
				m_kCam.transform.rotation = _cameraRotationBeforeShaking;
				_cameraShaked = false;
			}
		}
	}
	
	private void UpdateSize()
	{
		float fAspect = (float)(Screen.width ) / (float)(Screen.height )  ;
		float fSizeAspct = (float)(960) / (float)(640) ; 
		
		// The screen-change message fires only when the size differs from the cached one; the
		// cached fields start at 0, so the first call fires it.
		if( Screen.width != m_fCurScreenWidth || Screen.height != m_fCurScreenHeight)
		{
			m_fCurScreenWidth = Screen.width;
			m_fCurScreenHeight = Screen.height;
			MessageDispatcher.Instance().FireScreenChange();
		}
		
		// Screens narrower than 1.5 raise the orthographic size to keep the full width: 4:3 gives
		// 960 / (640 × 1.333) = 1.125, while 1.5 and wider keep 1.
		if( fAspect < fSizeAspct )
		{
			m_kCam.orthographicSize = 960.0f / (640.0f * ((float)Screen.width / (float)Screen.height)) ;
		}
		else
		{
			m_kCam.orthographicSize = 1.0f;
		}
	}
	
	private void UpdateInfo()
	{
		m_kInfo.text = string.Empty;
		m_kInfo.text += "Screen.width: " + Screen.width + "\n";
		m_kInfo.text += "Screen.height: " + Screen.height + "\n";
		m_kInfo.text += "Camera size: " + m_kCam.orthographicSize + "\n";
	}
	
	// For camera shake
	bool _cameraShaked;
	Vector3 _cameraPositionBeforeShaking;
	Quaternion _cameraRotationBeforeShaking;
} 
