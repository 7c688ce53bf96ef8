/*
 * Account-binding panel for the US release. It shows Facebook and Google Play icons in a logged-in
 * or logged-out look, lets the player bind an account that is not yet bound, and offers up to six
 * extra SDK buttons. Login state is first queried when the component is constructed, and Awake
 * uses it to load the icons. Update then polls every frame and reloads an icon only when its state
 * changes. Start picks the channel from the SDK type, wires all buttons and shows each extra
 * button only when the SDK reports the matching action.
 */
using UnityEngine;
public class UISDKPanelUSA : MonoBehaviour
{
    public GameObject m_kBtnUSAFacebook;
    public GameObject m_kBtnUSAGoogle;
    public UITexture m_kTexUSAFacebook;
    public UITexture m_kTexUSAGoogle;

    public GameObject m_kBtnSDK01;
    public GameObject m_kBtnSDK02;
    public GameObject m_kBtnSDK03;
    public GameObject m_kBtnSDK04;
    public GameObject m_kBtnSDK05;
    public GameObject m_kBtnSDK06;

    /// <summary>
    /// Read during construction, before Awake, so Awake can choose the first icons; Update keeps
    /// the values current afterwards.
    /// </summary>
    private bool m_bFacebookValid = Singleton<SdkInterface>.Instance().CallSdkMethodReturnBool(SdkExtensionMethod.SNSIsFacebookLogined);
    private bool m_bGoogleValid = Singleton<SdkInterface>.Instance().CallSdkMethodReturnBool(SdkExtensionMethod.SNSIsGooglePlusLogined);

    /// <summary>
    /// True for the App Store channel and for any SDK type other than the two handled in Start.
    /// When true, it hides the Google button and freezes the Google icon.
    /// </summary>
    bool m_bIOSChannelType = true;
    void Awake()
    {
        string sFacebook = string.Empty;
        if (m_bFacebookValid)
        {
            sFacebook = "UI/Config/facebook_tex";
        }
        else
        {
            sFacebook = "UI/Config/facebook_off_tex";
        }
        RenderUtility.LoadUITexture(m_kTexUSAFacebook, sFacebook, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        string sGoogle = string.Empty;
        if (m_bGoogleValid)
        {
            sGoogle = "UI/Config/googleplay_tex";
        }
        else
        {
            sGoogle = "UI/Config/googleplay_off_tex";
        }
        RenderUtility.LoadUITexture(m_kTexUSAGoogle, sGoogle, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
    }
    void Start()
    {
        switch (Singleton<SdkInterface>.Instance().Data.SdkType)
        {
            case SdkSource.HRG_US_Appstore: { m_bIOSChannelType = true; break; }
            case SdkSource.HRG_US_Googleplay: { m_bIOSChannelType = false; break; }
        }
        UIEventListener.Get(m_kBtnUSAFacebook).onClick += OnUSAFacebook;
        UIEventListener.Get(m_kBtnUSAGoogle).onClick += OnUSAGoogle;

        UIEventListener.Get(m_kBtnSDK01).onClick += OnSDK01;
        UIEventListener.Get(m_kBtnSDK02).onClick += OnSDK02;
        UIEventListener.Get(m_kBtnSDK03).onClick += OnSDK03;
        UIEventListener.Get(m_kBtnSDK04).onClick += OnSDK04;
        UIEventListener.Get(m_kBtnSDK05).onClick += OnSDK05;
        UIEventListener.Get(m_kBtnSDK06).onClick += OnSDK06;

        // Each extra button is visible only when the SDK reports that the matching action is
        // available.
        m_kBtnSDK01.SetActive(Singleton<SdkInterface>.Instance().HasDoSomething1());
        m_kBtnSDK02.SetActive(Singleton<SdkInterface>.Instance().HasDoSomething2());
        m_kBtnSDK03.SetActive(Singleton<SdkInterface>.Instance().HasDoSomething3());
        m_kBtnSDK04.SetActive(Singleton<SdkInterface>.Instance().HasDoSomething4());
        m_kBtnSDK05.SetActive(Singleton<SdkInterface>.Instance().HasDoSomething5());
        m_kBtnSDK06.SetActive(Singleton<SdkInterface>.Instance().HasDoSomething6());
        // The Google button appears only on the non-iOS channel and when Game.IsCAHsdktype returns
        // true.
        m_kBtnUSAGoogle.SetActive(!m_bIOSChannelType && Game.Instance().IsCAHsdktype());
    }
    void OnUSAFacebook(GameObject kGo)
    {
        // A click starts binding only when the account is not logged in; for a bound account it
        // does nothing.
        if (!m_bFacebookValid)
        {
            Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.SNSBindFacebook);
        }
    }

    void OnUSAGoogle(GameObject kGo)
    {
        if (!m_bGoogleValid)
        {
            Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.SNSBindGooleplus);
        }
    }
    void Update()
    {
        // Compares against the stored state and swaps the icon only on a change, so textures are
        // not reloaded every frame.
        bool bFacebookValid = Singleton<SdkInterface>.Instance().CallSdkMethodReturnBool(SdkExtensionMethod.SNSIsFacebookLogined);
        if (m_bFacebookValid != bFacebookValid)
        {
            string sFacebook = string.Empty;
            if (bFacebookValid)
            {
                sFacebook = "UI/Config/facebook_tex";
            }
            else
            {
                sFacebook = "UI/Config/facebook_off_tex";
            }
            RenderUtility.LoadUITexture(m_kTexUSAFacebook, sFacebook, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            m_bFacebookValid = bFacebookValid;
        }

        bool bGoogleValid = Singleton<SdkInterface>.Instance().CallSdkMethodReturnBool(SdkExtensionMethod.SNSIsGooglePlusLogined);
        // On the iOS channel Google changes are not applied, and the stored Google state is left
        // as it was.
        if (m_bGoogleValid != bGoogleValid && !m_bIOSChannelType)
        {
            string sGoogleplay = string.Empty;
            if (bGoogleValid)
            {
                sGoogleplay = "UI/Config/googleplay_tex";
            }
            else
            {
                sGoogleplay = "UI/Config/googleplay_off_tex";
            }
            RenderUtility.LoadUITexture(m_kTexUSAGoogle, sGoogleplay, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            m_bGoogleValid = bGoogleValid;
        }
    }
    /// <summary>
    /// Each of the six SDK handlers forwards straight to the matching SdkInterface action.
    /// </summary>
    void OnSDK01(GameObject kGo)
    {
        Singleton<SdkInterface>.Instance().DoSomething1();

    }
    void OnSDK02(GameObject kGo)
    {
        Singleton<SdkInterface>.Instance().DoSomething2();

    }
    void OnSDK03(GameObject kGo)
    {
        Singleton<SdkInterface>.Instance().DoSomething3();
    }
    void OnSDK04(GameObject kGo)
    {
        Singleton<SdkInterface>.Instance().DoSomething4();

    }
    void OnSDK05(GameObject kGo)
    {
        Singleton<SdkInterface>.Instance().DoSomething5();

    }
    void OnSDK06(GameObject kGo)
    {
        Singleton<SdkInterface>.Instance().DoSomething6();
    }
}
