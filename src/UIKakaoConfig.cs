/*
 * Runs the Kakao account settings panel. When the Kakao channel is active, Awake wires the buttons
 * to their handlers, and Start reads the friend system's user info to fill the member number and
 * the present button. Update then keeps that button in step with the user info every frame.
 * Present clicks flip the message setting through the SDK and request fresh user info, which
 * Update later shows. Logout and unregister each pass a confirmation step and then clear the
 * stored account version string.
 */
using UnityEngine;

public class UIKakaoConfig : MonoBehaviour {

    public GameObject m_kProtocol = null;
    public CP_ButtonControl m_kPresent = null;
    public GameObject m_kLogout = null;
    public GameObject m_kUnRegister = null;
    public GameObject m_kPersonInfo = null;
    public UILabel m_kVipNumber = null;
    public GameObject m_kPanelPrompt = null;
    public GameObject m_kConfirm = null;
    public GameObject m_kCancel = null;
    public UILabel m_kLinkService = null;
    public GameObject m_kForum = null;

    /// <summary>
    /// Held reference to the friend system's user info, read again by Update every frame, so flag
    /// changes from the SDK show on the button without further calls.
    /// </summary>
    private UserInfo_KK m_kUserInfo;
    // Use this for initialization
    void Awake()
    {
        // Outside the Kakao channel no handler is attached, so the buttons stay inert.
        if (!CSVUtility.IsKakao())
        {
            return;
        }
        UIEventListener.Get(m_kProtocol).onClick += OnBtnProtocol;
        UIEventListener.Get(m_kPresent.gameObject).onClick += OnBtnPresent;
        UIEventListener.Get(m_kLogout).onClick += OnBtnLogout;
        UIEventListener.Get(m_kUnRegister).onClick += OnBtnUnRegister;
        UIEventListener.Get(m_kPersonInfo).onClick += OnBtnPersonInfo;
        UIEventListener.Get(m_kConfirm).onClick += OnBtnConfirm;
        UIEventListener.Get(m_kCancel).onClick += OnBtnCancel;
        UIEventListener.Get(m_kForum).onClick += OnBtnForum;
    }

    void Start()
    {
        m_kUserInfo = Singleton<SYSFriendSystemKK>.Instance().m_friendsAsset_KK.userInfo;
        if (m_kUserInfo == null)
        {
            Debug.LogError("m_kUserInfo is null");
            return;
        }

        m_kPanelPrompt.SetActive(false);
        m_kVipNumber.text = ConstString.UI_KAKAOCONFIG_NUMBER + "  " + m_kUserInfo.kkuid;
        // The button looks enabled only when sending is allowed and messages are not blocked; e.g.
        // can_be_sent true with message_blocked true gives a disabled look.
        m_kPresent.isEnabled = m_kUserInfo.can_be_sent && !m_kUserInfo.message_blocked;
        // The collider stays on after the state change, so clicks still reach OnBtnPresent while
        // the button looks disabled.
        m_kPresent.GetComponent<Collider>().enabled = true;
    }

    void OnBtnProtocol(GameObject go)
    {
        Singleton<SdkInterface>.Instance().DoSomething1();
        
    }

    void OnBtnPresent(GameObject go)
    {
        if (m_kUserInfo.message_blocked)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_KAKAOCONFIG_BLOCK);
            return;
        }

        // Sends the opposite of the current state: allowed gives { false, false }, otherwise {
        // true, true }; the following GetUserInfo call fetches the result that Update then shows.
        if (m_kUserInfo.can_be_sent)
        {
            Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlKakaoUpdateUserInfo, new object[] { false, false });
        }
        else
        {
            Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlKakaoUpdateUserInfo, new object[] { true, true });
        }

        Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlKakaoGetUserInfo);
    }

    void Update()
    {
        // Blocked messages force a disabled look; otherwise the look follows can_be_sent, and the
        // button is only touched when it differs from the model.
        if (!m_kUserInfo.message_blocked)
        {
            if (m_kPresent.isEnabled != m_kUserInfo.can_be_sent)
            {
                m_kPresent.isEnabled = m_kUserInfo.can_be_sent;
                m_kPresent.GetComponent<Collider>().enabled = true;
            }
        }
        else
        {
            if (m_kPresent.isEnabled)
            {
                m_kPresent.isEnabled = false;
                m_kPresent.GetComponent<Collider>().enabled = true;
            }
        }
    }

    void OnBtnUnRegister(GameObject go)
    {
        m_kPanelPrompt.SetActive(true);
    }

    void OnBtnPersonInfo(GameObject go)
    {
        Singleton<SdkInterface>.Instance().DoSomething2();
    }

    void OnBtnLogout(GameObject go)
    {
        Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_KAKAOCONFIG_PREQUIT, OnSelectQuit, null);
    }

    void OnSelectQuit()
    {
        Debug.Log("Logout");
        Singleton<SdkInterface>.Instance().Logout();
        // Same empty-string write as OnBtnConfirm, so logout and unregister leave the stored
        // account version in the same state.
        Singleton<ConfigSystem>.Instance().SetString(ConfigSystem.ConfigType.Account_Version, string.Empty);
    }

    void OnBtnConfirm(GameObject go)
    {
        Debug.Log("UnRegister");
        // The prompt panel is left open here; only OnBtnCancel hides it.
        Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlKakaoUnRegister);
        Singleton<ConfigSystem>.Instance().SetString(ConfigSystem.ConfigType.Account_Version, string.Empty);
    }

    void OnBtnCancel(GameObject go)
    {
        m_kPanelPrompt.SetActive(false);
    }

    void OnBtnLinkClick(GameObject go)
    {
        if (m_kLinkService.text != string.Empty)
        {
            Application.OpenURL(m_kLinkService.text);
        }
    }

    void OnBtnForum(GameObject go)
    {
        Singleton<SdkInterface>.Instance().DoSomething3();
    }
}
