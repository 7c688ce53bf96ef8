/*
 * Runs the login screen. Awake shakes the UI camera, plays the logo sound and schedules the
 * announcement. Start shows region-specific SDK buttons for the current RegionLanguage and wires
 * the click handlers. Each frame, Update takes one of two paths, chosen once by m_nPipeline,
 * polling the SDK and Game singletons to toggle buttons, fetch character info once, and log
 * download progress. Once Game reports initialization, it caches server names and states from
 * SYSServerSystem for SetSelectItem and OnLogin, and shows the server button. Login itself goes to
 * SYSLogin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UILoginReciever : MonoBehaviour 
{

    public UITexture m_kTexBg;
    public GameObject m_kBtnLogin;
    public GameObject m_kBtnLogout;
    public GameObject m_kBtnSelectServer;
    public GameObject m_kBtns;
    public UILabel m_kVersionNum;
    public UIServerList m_kServerSelect;
    public GameObject m_kServerpanel;
    public GameObject m_kFxList;
    public GameObject m_kSDKBtnKakaoLogin;
    public GameObject m_kLineLogin;

    public GameObject m_kBtnSDK01;
    public UITexture m_kTexBtn01;
    public UILabel m_kLabBtn01;

    public GameObject m_kBtnSDK02;
    public UITexture m_kTexBtn02;
    public UILabel m_kLabBtn02;

    public GameObject m_kBtnSDK03;
    public UITexture m_kTexBtn03;
    public UILabel m_kLabBtn03;

	public UILabel m_kLabelSelectPlat;
	public UILabel m_kLabelSelectPartion;
	public UILabel m_kLabelSelectState;

    public GameObject m_kBtnAnn;
    public UILabel m_kLabText;
    /// <summary>
    /// Set once Initialized has run after Game finishes initializing; OnLogin ignores clicks until
    /// then.
    /// </summary>
    private bool m_bInitialed = false;
    private bool m_bShowFxFlag = false;

    /// <summary>
    /// Character info merged from every DownLoadCharInfo response and handed to the server list.
    /// </summary>
    private Dictionary<string, string> m_charInfo = new Dictionary<string, string>();
    /// <summary>
    /// Server id to display name, replaced wholesale by SetDefaultServer and read by SetSelectItem.
    /// </summary>
    private Dictionary<string, string> m_kServerList = new Dictionary<string, string>();
    /// <summary>
    /// Server id to state code, replaced by SetDefaultServer; OnLogin separately treats state 3 as
    /// maintenance.
    /// </summary>
    private Dictionary<string, int> m_kServerState = new Dictionary<string, int>();
    /// <summary>
    /// Both SDK capability flags are read by field initializers, so they are fixed when the
    /// component is constructed, before Awake, and are never refreshed.
    /// </summary>
    private bool m_bSDKHasPlayerCenterView = Singleton<SdkInterface>.Instance().HasPlayerCenterView();
    private bool m_bSDKHasLogoutInPlayerCenterView = Singleton<SdkInterface>.Instance().HasLogoutInPlayerCenterView();
	/// <summary>
	/// Highest load-file count already reported by CheckDownLoadInfo, so each multiple of 10 is
	/// logged once.
	/// </summary>
	private int m_nLoadFileCount = 0;
    private bool m_bShowAgree = false;

    #region Kakao
    private bool m_bKakaoTryRecovery = false;
    #endregion


    /// <summary>
    /// One-shot latch set on the first frame an SDK user id exists, so the character-info download
    /// is attempted once per component.
    /// </summary>
    private bool m_bLogin = false;
    /// <summary>
    /// Chooses the Update path: 0 for the default flow, 1 (set in Start) for the IsKakao or
    /// SelteNor_LINE_GooglePlay channels, which run UpdateKakao instead.
    /// </summary>
    private int m_nPipeline = 0;
    /// <summary>
    /// Whichever channel-specific login button InitSDKUI enabled; stays null when neither channel
    /// applies, and the update code then leaves it alone.
    /// </summary>
    private GameObject m_kBtnRunningLogin = null;
    void Awake()
    {
        GameObject objCamera = GameObject.Find("UI_CAMERA_Prefab");
        // Without the UI camera the method returns before the shake, the logo sound and the
        // delayed announcement, so none of them happen.
        if (objCamera == null)
            return;
        ShakeCamera kShake = objCamera.AddComponent<ShakeCamera>();
        kShake.shakeCamera();
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_OPEN_UI, "CupCountry/effect/Logo");
        // Invoke looks the method up by name, so renaming ShowAnn would stop this two-second
        // delayed announcement without a compile error.
        Invoke("ShowAnn", 2.0f);
    }

    /// <summary>
    /// The extra login text label is shown only for TraditionalChinese; every other language hides
    /// it.
    /// </summary>
    private void InitPublish()
    {
        if (Singleton<SdkInterface>.Instance().Data.Language == RegionLanguage.TraditionalChinese)
        {
            m_kLabText.text = ConstString.UI_Login_Text;
            m_kLabText.gameObject.SetActive(true);
        }
        else
        {
            m_kLabText.gameObject.SetActive(false);
        }
    }

    public void ShowLoginBtn()
    {
        m_kBtns.SetActive(true); 
    }

    /// <summary>
    /// Shared by the delayed call from Awake and the announcement button; it re-applies InitPublish
    /// each time.
    /// </summary>
    private void ShowAnn()
    {
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Ann);
        InitPublish();
    }
    void Start()
    {
        m_kFxList.SetActive(false);

        if (m_kTexBg != null)
        {
            m_kTexBg.MakePixelPerfect();
        }


        // Channels that need their own SDK login button switch Update to the UpdateKakao path.
        if (CSVUtility.IsKakao() || Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.SelteNor_LINE_GooglePlay)
        {
            m_nPipeline = 1;
        }

        // InitSDKUI runs before the handlers below are wired and decides which SDK buttons are
        // visible and where they sit.
        InitSDKUI();

        UIEventListener.Get(m_kBtnLogin).onClick += OnLogin;
		UIEventListener.Get(m_kBtnLogout).onClick += OnLogout;
		UIEventListener.Get(m_kBtnSelectServer).onClick += OnShowServerList;
        // Assignment rather than += replaces any handler already on the announcement button.
        UIEventListener.Get(m_kBtnAnn).onClick = OnShowAnn;

		string strVersion = Singleton<SdkInterface>.Instance().Version;
		string strCachedVersion = Singleton<ConfigSystem>.Instance().GetString(ConfigSystem.ConfigType.Account_Version);

        m_kVersionNum.text = ConstString.UI_Login_Version + strVersion;

        // Auto-opens the button 01 action (the Korean agreement) when the SDK status code is
        // nonzero, the language is Korean, and the cached version differs from the current one or
        // was never stored; OnLogin stores the version, so this stops after a login on the same
        // version.
        if (Singleton<SdkInterface>.Instance().Data.StatusCode != 0)
            if (Singleton<SdkInterface>.Instance().Data.Language == RegionLanguage.Korean)
                if (strVersion != strCachedVersion || strCachedVersion == string.Empty)
                    OnBtnSDK01(gameObject);
    }

    //可伸缩处理2
    private void _AdjustBackgroundImage(GameObject bg)
    {
        // Compares the screen to a 960x640 reference. When width is the tighter fit, scale comes
        // from the UI camera's orthographic size; otherwise the image is sized from the height.
        // Example 1280x720: ratios 1.33 and 1.125, so the else branch gives 1280*640/720 = 1137
        // with integer division, and height 1137*640/960 = 758.
        float widthScale = Screen.width / 960f;
        float heightScale = Screen.height / 640f;

        if (widthScale < heightScale)
        {
            GameObject obj = GameObject.Find("UI_CAMERA_Prefab");
            UISingleCamera kCam = obj.GetComponent("UISingleCamera") as UISingleCamera;
            bg.transform.localScale = new Vector3(960 * kCam.m_kCam.orthographicSize, 640 * kCam.m_kCam.orthographicSize, 1f);
        }
        else
        {
            int p_fitWide = (Screen.width * 640 / Screen.height);
            int p_fitHigh = p_fitWide * 640 / 960;
            bg.transform.localScale = new Vector3(p_fitWide, p_fitHigh, 1);
        }
    }
    void InitSDKUI()
    {
        // All three SDK buttons start hidden and only the language cases below turn some on;
        // button 03 receives no click handler here.
        m_kBtnSDK01.SetActive(false);
        m_kBtnSDK02.SetActive(false);
        m_kBtnSDK03.SetActive(false);

        UIEventListener.Get(m_kBtnSDK01).onClick += OnBtnSDK01;
        UIEventListener.Get(m_kBtnSDK02).onClick += OnBtnSDK02;

        switch (Singleton<SdkInterface>.Instance().Data.Language)
        {
            case RegionLanguage.SimpleChinese:
                {
                    RenderUtility.LoadUITexture(m_kTexBtn01, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                    m_kLabBtn01.gameObject.SetActive(true);
                    // Button 01 appears only when the SDK offers a player center and the server
                    // panel is not currently active.
                    m_kBtnSDK01.SetActive(m_bSDKHasPlayerCenterView && !m_kServerpanel.gameObject.activeSelf);

                    m_bShowFxFlag = true;
                }
                break;
            case RegionLanguage.Korean:
                {
                    RenderUtility.LoadUITexture(m_kTexBtn01, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                    m_kLabBtn01.gameObject.SetActive(true);
                    m_kBtnSDK01.SetActive(true);

                    RenderUtility.LoadUITexture(m_kTexBtn02, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                    m_kLabBtn02.gameObject.SetActive(true);
                    m_kBtnSDK02.SetActive(true);

                    m_bShowFxFlag = true;

                }
                break;
            case RegionLanguage.Japanese:
                {
                    RenderUtility.LoadUITexture(m_kTexBtn01, "UI/Login/Agreement_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                    m_kTexBtn01.MakePixelPerfect();
                    m_kLabBtn01.gameObject.SetActive(false);
                    m_kBtnSDK01.SetActive(true);

                    RenderUtility.LoadUITexture(m_kTexBtn02, "UI/Login/Inherit_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                    m_kTexBtn02.MakePixelPerfect();
                    m_kLabBtn02.gameObject.SetActive(false);
                    m_kBtnSDK02.SetActive(true);

                    m_bShowFxFlag = true;

                }
                break;
            case RegionLanguage.TraditionalChinese:
                {
                    RenderUtility.LoadUITexture(m_kTexBtn01, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                    m_kLabBtn01.gameObject.SetActive(true);
                    m_kBtnSDK01.SetActive(true);

                    m_bShowFxFlag = true;

                }
                break;
            case RegionLanguage.English:
                {
                    m_bShowFxFlag = true;

                }
                break;
            case RegionLanguage.Thailand:
                {
                    RenderUtility.LoadUITexture(m_kTexBtn01, "UI/Login/Agreement_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                    m_kTexBtn01.MakePixelPerfect();
                    m_kLabBtn01.gameObject.SetActive(false);
                    m_kBtnSDK01.SetActive(true);

                    m_bShowFxFlag = true;
                }
                break;
            default:
                break;
        }
        if (CSVUtility.IsKakao())
        {
            m_kSDKBtnKakaoLogin.SetActive(true);
            m_kBtnRunningLogin = m_kSDKBtnKakaoLogin;
        }
        else
        {
            m_kSDKBtnKakaoLogin.SetActive(false);
        }
        // Checked after the IsKakao branch, so if both apply the LINE button becomes
        // m_kBtnRunningLogin and is the one that gets the handler.
        if (Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.SelteNor_LINE_GooglePlay)
        {
            m_kLineLogin.SetActive(true);
            m_kBtnRunningLogin = m_kLineLogin;
        }
        else
        {
            m_kLineLogin.SetActive(false);
        }
        if (m_kBtnRunningLogin != null)
        {
            UIEventListener.Get(m_kBtnRunningLogin).onClick += OnBtnLogin;
        }
        // Must run last: InitSDKBtnPos counts buttons by activeSelf, which the switch above has
        // just set.
        InitSDKBtnPos();
    }

    private void InitSDKBtnPos()
    {
        // With one active button, button 01 is centred at x 0; with two, buttons 01 and 02 sit at
        // x -110 and 140; with none or three, positions stay as authored.
        int nActiveBtnCount = 0;
        if (m_kBtnSDK01.activeSelf) nActiveBtnCount++;
        if (m_kBtnSDK02.activeSelf) nActiveBtnCount++;
        if (m_kBtnSDK03.activeSelf) nActiveBtnCount++;

        if (nActiveBtnCount == 1)
        {
            m_kBtnSDK01.transform.localPosition = new Vector3(0, -272, -2);
        }
        else if (nActiveBtnCount == 2)
        {
            m_kBtnSDK01.transform.localPosition = new Vector3(-110, -272, -2);
            m_kBtnSDK02.transform.localPosition = new Vector3(140, -272, -2);
        }      
    }

    /// <summary>
    /// Stops the login music and releases the CountrySandbox background track when the screen is
    /// destroyed.
    /// </summary>
    void OnDestroy()
    {
        AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_Login);
        AudioPlayer.Instance().Release("CupCountry/bgm/CountrySandbox");
    }

    void UpdateKakao()
    {
        // Until Game is initialized, each frame checks whether another ten files have loaded.
        if (!Game.Instance().IsInitialized)
        {
            CheckDownLoadInfo();
        }
        //sdk login 
        if (_IsLogin() && !m_bLogin)
        {
            // Starts the character-info request only when a CharInfo URL exists; the latch below
            // is set either way, so the request is tried at most once.
            if (!string.IsNullOrEmpty(Singleton<SdkInterface>.Instance().Data.CharInfo))
            {
                StartCoroutine(DownLoadCharInfo());
            }
            m_bLogin = true;
        }
        // The recovery question is asked at most once per component, on the first frame the SDK
        // reports status code 1.
        if (CSVUtility.IsKakao() && !m_bKakaoTryRecovery)
        {
            if (Singleton<SdkInterface>.Instance().Data.StatusCode == 1)
            {
                m_bKakaoTryRecovery = true;
                Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_KAKAO_RECOVERY, OnSelectReqOk, OnSelectReqCancel);
            }
        }
        // Keeps the channel login button the inverse of SDK login state; the Unity object test
        // also covers a null or destroyed button.
        if (Singleton<SdkInterface>.Instance().IsLogined() && m_kBtnRunningLogin && m_kBtnRunningLogin.activeSelf)
        {
            m_kBtnRunningLogin.SetActive(false);
        }
        else if (!Singleton<SdkInterface>.Instance().IsLogined() && m_kBtnRunningLogin && !m_kBtnRunningLogin.activeSelf)
        {
            m_kBtnRunningLogin.SetActive(true);
        }
        // The game login button shows only when Initialized has run and the SDK is logged in; any
        // other combination hides it.
        if (m_bInitialed && Singleton<SdkInterface>.Instance().IsLogined())
        {
            if(!m_kBtnLogin.activeSelf)
                m_kBtnLogin.SetActive(true);
        }
        else if (!m_bInitialed || !Singleton<SdkInterface>.Instance().IsLogined())
        {
            if(m_kBtnLogin.activeSelf)
                m_kBtnLogin.SetActive(false);
        }

        //game initial
        if (Game.Instance().IsInitialized && !m_bInitialed)
        {
            // The flag is set before Initialized runs, so this branch fires once; the button check
            // above then reveals the login button on the following frame.
            m_bInitialed = true;
            Initialized();
        }
    }
    /// <summary>
    /// Confirming the recovery prompt asks the SDK to restore the user info; cancelling unregisters
    /// instead.
    /// </summary>
    private void OnSelectReqOk()
    {
        Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlKakaoRecoveryUserInfo);
    }
    private void OnSelectReqCancel()
    {
        Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlKakaoUnRegister);
    }
    void Update()
    {
        if (m_nPipeline == 1)
        {
            UpdateKakao();
        }

        else
        {
            // The logout button is visible only while logged in and only if the SDK reports that
            // it supports logout.
            if (!Singleton<SdkInterface>.Instance().IsLogined())
            {
                m_kBtnLogout.SetActive(false);
            }
            else
            {
                m_kBtnLogout.SetActive(Singleton<SdkInterface>.Instance().HasLogout());
            }
            //sdk login 
            if (_IsLogin() && !m_bLogin)
            {
                if (!string.IsNullOrEmpty(Singleton<SdkInterface>.Instance().Data.CharInfo))
                {
                    StartCoroutine(DownLoadCharInfo());
                }
                m_bLogin = true;
            }

            //game initial
            if (!Game.Instance().IsInitialized)
            {
                CheckDownLoadInfo();
            }
            else
            {
                // Initialized sets m_bInitialed itself, so this runs once.
                if (!m_bInitialed)
                {
                    Initialized();
                }
                // IsAutoLogin works as a one-shot request: on the first frame it is set while the
                // SDK is logged in, Login is called and the flag is cleared.
                if (Singleton<SYSLogin>.Instance().IsAutoLogin && Singleton<SdkInterface>.Instance().IsLogined())
                {
                    Singleton<SYSLogin>.Instance().Login();
                    Singleton<SYSLogin>.Instance().IsAutoLogin = false;
                }
            }
        }
    }

	/// <summary>
	/// SetDefaultServer fills the cached server maps and labels before the server button is shown;
	/// then the loading-time client log is sent.
	/// </summary>
	void Initialized()
	{
        m_bInitialed = true;
		SetDefaultServer();
		ShowBtnServer(true);
        StartCoroutine(SendLogToPHP(EClientLogType.ECLT_LoadingTime));
	}

	public void ShowBtnServer(bool flag)
	{
		m_kBtnSelectServer.SetActive(flag);
		
	}

	void OnLogin(GameObject go)
	{
		// Clicks that arrive before server data has been loaded are ignored.
		if (!m_bInitialed)
			return;

		Dictionary<string, int> serverStatesDic = SYSServerSystem.Instance().GetServerState();
		ConnectInfo connect = SYSServerSystem.Instance().GetSelectConnectInfo();
		// State code 3 for the selected server blocks login with the maintenance notice; servers
		// missing from the state map pass through.
		if (serverStatesDic.ContainsKey(connect.m_iGameServerID.ToString()) && serverStatesDic[connect.m_iGameServerID.ToString()] == 3)
		{
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.NetMantainance);
			return;
		}

        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForEvent(2, 0, 15f);
		string strVersion = Singleton<SdkInterface>.Instance().Version;
		// Storing the current version here stops Start from auto-opening the Korean agreement on
		// later launches of the same version.
		Singleton<ConfigSystem>.Instance().SetString(ConfigSystem.ConfigType.Account_Version, strVersion);
		// Also sets the auto-login request, which the default Update path consumes once the SDK is
		// logged in.
		Singleton<SYSLogin>.Instance().IsAutoLogin = true;
		Singleton<SYSLogin>.Instance().Login();
    }

    void OnLogout(GameObject go)
    {
        if (Singleton<SdkInterface>.Instance().IsLogined())
        {
            Singleton<SdkInterface>.Instance().Logout();
        }
    }

    /// <summary>
    /// Every connection whose name matches calls SetSelectConnectInfo, so with duplicate names the
    /// last index wins; no match leaves the selection unchanged.
    /// </summary>
    void OnSelectionChange(string selectedItemName)
    {
		Debug.Log("OnSelect"+selectedItemName);

		List<ConnectInfo> conList = SYSServerSystem.Instance().GetNewConnectList();
		for (int i = 0; i < conList.Count; i++)
		{
			ConnectInfo connect = conList[i];
			if (selectedItemName == connect.m_strConnectName)
			{
				SYSServerSystem.Instance().SetSelectConnectInfo(i);
			}
		}
	}

    /// <summary>
    /// On the SelteNor_Kakao_GooglePlay channel the login button follows bActive only after
    /// IsSdkLogined is true; on any other channel it always follows bActive.
    /// </summary>
    public void OnChooseServerClick(bool bActive)
    {
        if (Singleton<SdkInterface>.Instance().Data.ChannelType != SdkSource.SelteNor_Kakao_GooglePlay || Singleton<SdkInterface>.Instance().Data.IsSdkLogined)
            m_kBtnLogin.SetActive(bActive);
    }

    bool _IsLogin()
    {
        // True only for a non-null, non-empty SDK user id.
        string strUId = Singleton<SdkInterface>.Instance().Data.SdkUId;
        if (strUId == null || strUId.Length < 1)
            return false;
        else
            return true;
    }

    void OnShowServerList(GameObject kGo)
    {
		// Hides the server button while the list is open; the list's SetData fills it.
		ShowBtnServer(false);
		m_kServerSelect.SetData();
    }

	void CheckDownLoadInfo()
	{
		int nFileCount = Game.Instance().LoadFileCount;
		// Reports once per multiple of 10: a count of 20 with 10 already reported logs "2" and
		// records 20. A count of 0 is skipped because 0 is not above 0, and a jump from 19 to 21
		// reports nothing for 20.
		if (nFileCount % 10 == 0 && m_nLoadFileCount < nFileCount)
		{
            Debug.LogWarning("m_nLoadFileCount" + m_nLoadFileCount);
			m_nLoadFileCount = nFileCount;
			SYSInfoSystem.Instance().AddClientLog(EClientLogType.ECLT_DownLoad, (nFileCount/10).ToString());
			StartCoroutine(SendLogToPHP(EClientLogType.ECLT_DownLoad));
		}

	}

    IEnumerator DownLoadCharInfo()
    {
        int nSDKType = (int)Singleton<SdkInterface>.Instance().Data.SdkType;
        string strSDKUid = Singleton<SdkInterface>.Instance().Data.SdkUId;
        string strSDKCharInfo = Singleton<SdkInterface>.Instance().Data.CharInfo;
        // The CharInfo base is concatenated as-is, so it must already end with the parameter that
        // takes the SDK type; the account id follows as a second query parameter.
        string url = strSDKCharInfo + nSDKType.ToString() + "&account=" + strSDKUid;

        WWW www = new WWW(url);
        yield return www;
        string content = www.text;
        // An empty response ends the coroutine without touching the server list.
        if (content == string.Empty)
            yield break;
        Dictionary<string, string> tmpCharInfo = new Dictionary<string, string>();
        tmpCharInfo = LitJson.JsonMapper.ToObject<Dictionary<string, string>>(content);

        if (tmpCharInfo != null)
        {
            foreach (KeyValuePair<string, string> kPair in tmpCharInfo)
            {
                // Merges rather than replaces: keys in this response overwrite older values, while
                // other keys remain.
                m_charInfo[kPair.Key] = kPair.Value;
            }
        }
        m_kServerSelect.InitCharInfo(m_charInfo);
    }

    IEnumerator SendLogToPHP(EClientLogType eType)
    {
        string url = SYSInfoSystem.Instance().GetClientLogURL(eType);
        if (url != null && url != string.Empty)
        {
            // Spaces in the log URL become '*' before the request; the response is awaited but not
            // read.
            url = url.Replace(' ', '*');
            WWW www = new WWW(url);
            yield return www;
        }
    }

    /// <summary>
    /// Clears the Account_MacID config entry to an empty string.
    /// </summary>
    void genRandomDeviceID()
    {
        Singleton<ConfigSystem>.Instance().SetString(ConfigSystem.ConfigType.Account_MacID, string.Empty);
    }

    string getDeviceID()
    {
        // Calls genRandomDeviceID when the Account_DeviceID entry is empty, then returns that
        // entry re-read from config.
        if (Singleton<ConfigSystem>.Instance().GetString(ConfigSystem.ConfigType.Account_DeviceID).Length < 1)
            genRandomDeviceID();
        return Singleton<ConfigSystem>.Instance().GetString(ConfigSystem.ConfigType.Account_DeviceID);
    }

    void OnResetUserID(GameObject kGo)
    {
        genRandomDeviceID();
    }

    /// <summary>
    /// Action of SDK button 01 per language; the GameObject argument is not read, which lets Start
    /// call it directly with this object.
    /// </summary>
    private void OnBtnSDK01(GameObject kGo)
    {
        switch (Singleton<SdkInterface>.Instance().Data.Language)
        {
            case RegionLanguage.SimpleChinese:
                {
                    if (m_bSDKHasPlayerCenterView)
                    {
                        Singleton<SdkInterface>.Instance().ShowPlayerCenterView();
                    }
                }
                break;
            case RegionLanguage.Korean:
                {
                    GameObject kObj = ResourceMgr.LoadUIResources("UI/UI_AGREEMENT_Prefab");
                    // If the agreement prefab fails to load, nothing is shown.
                    if (kObj == null) return;
                    UIAgreement obj = kObj.GetComponent<UIAgreement>();
                    obj.OnSelectAgreementType(EAgreementType.EAT_Korea);
                }
                break;
            case RegionLanguage.Japanese:
                {
                    GameObject kObj = ResourceMgr.LoadUIResources("UI/UI_AGREEMENT_Prefab");
                    if (kObj == null) return;
                    UIAgreement obj = kObj.GetComponent<UIAgreement>();
                    obj.OnSelectAgreementType(EAgreementType.EAT_Japan);
                }
                break;
            case RegionLanguage.TraditionalChinese:
                {
                    Singleton<SdkInterface>.Instance().DoSomething3();
                }
                break;
            case RegionLanguage.Thailand:
                {
                    Singleton<SdkInterface>.Instance().DoSomething5();
                }
                break;
            case RegionLanguage.English:
                break;
            default:
                break;

        }
    }


    /// <summary>
    /// Action of SDK button 02 per language; Thailand, English and unlisted languages do nothing.
    /// </summary>
    private void OnBtnSDK02(GameObject kGo)
    {
        switch (Singleton<SdkInterface>.Instance().Data.Language)
        {
            case RegionLanguage.Korean:
                {
                    Singleton<SdkInterface>.Instance().DoSomething3();
                }
                break;
            case RegionLanguage.Japanese:
                {                    
                    ResourceMgr.LoadUIResources("UI/UI_Inherit_Input_Prefab");
                }
                break;
            case RegionLanguage.TraditionalChinese:
                {
                    // Opens an external web page in the system browser.
                    Application.OpenURL("https://www.facebook.com/examplefanpage?fref=ts");
                }
                break;
            case RegionLanguage.Thailand:
                break;
            case RegionLanguage.English:
                break;
            default:
                break;

        }
    }

    /// <summary>
    /// Handler for whichever channel login button InitSDKUI stored in m_kBtnRunningLogin.
    /// </summary>
    private void OnBtnLogin(GameObject go)
    {
        Singleton<SdkInterface>.Instance().ShowLoginView();
    }

    public void SetSelectItem(string strServerID)
    {
        // The platform label comes from the channel table row for the SDK type, or stays empty
        // when no row exists.
        CSVChannelName.Item channelData = CSVChannelName.Instance().GetItem((int)Singleton<SdkInterface>.Instance().Data.SdkType);
        string strSelectedLab = string.Empty;
        if (channelData != null)
            strSelectedLab = channelData.sName;

        // Unknown server ids leave all three labels unchanged.
        if (m_kServerList.ContainsKey(strServerID))
        {
            m_kLabelSelectPlat.text = strSelectedLab;
            m_kLabelSelectPartion.text = m_kServerList[strServerID];
            int nServerState = _GetServerState(strServerID);
            m_kLabelSelectState.text = UTF8String.GetNetState(nServerState);
        }
    }

    /// <summary>
    /// Refreshes both cached server maps, then chooses by priority: the entry server id, then
    /// DefaultServerId, then every listed server in turn.
    /// </summary>
    private void SetDefaultServer()
    {
        m_kServerState = SYSServerSystem.Instance().GetServerState();
        m_kServerList = SYSServerSystem.Instance().GetServerName();
        string strDefaultServerID = SYSServerSystem.Instance().GetEntryServerID().ToString();

        // The entry server only updates the labels; the connection selection is left as it is.
        if (m_kServerList.ContainsKey(strDefaultServerID))
        {
            SetSelectItem(strDefaultServerID);
        }
        else
        {
            string strRecentServerID = SYSServerSystem.Instance().DefaultServerId;
            if (m_kServerList.ContainsKey(strRecentServerID))
            {
                SYSServerSystem.Instance().SetSelectConnectInfo(strRecentServerID);
                SetSelectItem(strRecentServerID);
            }
            else
            {
                // The fallback selects each server in turn, so the last one enumerated stays
                // selected; an empty list selects nothing.
                foreach (KeyValuePair<string, string> kPair in m_kServerList)
                {
                    SYSServerSystem.Instance().SetSelectConnectInfo(kPair.Key);
                    SetSelectItem(kPair.Key);
                }
            }
        }
    }

    //Server State
    private int _GetServerState(string strServerId)
    {
        // A null map yields 0.
        if (m_kServerState == null)
            return 0;

        int nState = -1;
        // TryGetValue writes 0 to nState when the id is absent, so missing ids also return 0
        // rather than -1.
        m_kServerState.TryGetValue(strServerId, out nState);
        return nState;
    }

    /// <summary>
    /// Announcement button handler; reopens the announcement the same way as the delayed call from
    /// Awake.
    /// </summary>
    void OnShowAnn(GameObject kGo)
    {
        ShowAnn();
    }
}
