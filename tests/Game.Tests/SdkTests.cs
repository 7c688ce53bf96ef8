/*
 * Tests how the game talks to the platform SDK through the Android bridge: sign-in and logout,
 * purchases, per-channel data and addresses, the agreement panel, account inheritance and the
 * network alert. WatchCall wraps AndroidJavaObject.Device to capture the arguments of one bridge
 * method while an action runs, then puts the old handler back. Panels are built by hand as
 * inactive objects whose fields are filled before they are switched on. Settings and counts that
 * outlive a test are saved and restored, or compared as before and after.
 */
using System;
using sanguoprotocol;
using UnityEngine;
using Xunit;

/// <summary>
/// Platform SDKs, agreements and account inheritance: the game calls the platform SDK
/// stand-in through the Android bridge (AndroidJavaObject.Device, set by GameRun) and hears its
/// answers through SdkCallback. It signs in with the local test account; a purchase answers unpaid.
/// </summary>
[Collection("Game")]
public class SdkTests
{
    GameRun m_kRun;

    public SdkTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    static SdkInterface Sdk
    {
        get { return Singleton<SdkInterface>.Instance(); }
    }

    /// <summary>
    /// Runs kAction with the device's bridge watched: the arguments of the last call of strMethod.
    /// </summary>
    static object[] WatchCall(string strMethod, Action kAction)
    {
        // The current handler is kept so watched calls still reach the device and so it can be
        // restored even if kAction throws.
        Func<string, string, object[], object> kDevice = AndroidJavaObject.Device;
        object[] kArgs = null;
        // Passes every call through; only the arguments of the newest call to strMethod are kept,
        // and kArgs stays null when it is never called.
        AndroidJavaObject.Device = delegate(string strClass, string strCalled, object[] kCallArgs)
        {
            if (strCalled == strMethod)
            {
                kArgs = kCallArgs;
            }
            return kDevice(strClass, strCalled, kCallArgs);
        };
        try
        {
            kAction();
        }
        finally
        {
            AndroidJavaObject.Device = kDevice;
        }
        return kArgs;
    }

    [Fact]
    public void SignInGivesTheTestAccountAndLogoutGoesBackToTheStartForANewLogin()
    {
        m_kRun.Login();
        SdkDataBase kData = Sdk.Data;
        Assert.True(Sdk.IsLogined());
        Assert.Equal(PlatformSdk.TestUid, kData.SdkUId);
        Assert.Equal(PlatformSdk.TestName, kData.SdkUname);
        Assert.Equal("127.0.0.1", kData.SdkIpv4);
        // The first login message the server received carries the session the sign-in produced.
        Assert.Equal(PlatformSdk.TestSession, m_kRun.Received<NCSLogin>(ProtocolType.N_CS_LOGIN)[0].strSesionID);
        Assert.Contains("SdkEnterGame", PlatformSdk.Calls);

        // Logout reports true while signed in; the same call below reports false once signed out.
        Assert.True(Sdk.Logout());
        // Waits for the start scene with its loading finished before checking that the account and
        // connection are gone.
        Assert.True(m_kRun.RunUntil(delegate() { return Game.Instance().GetCurScene() == ELevel.LVL_Start && !Game.Instance().IsLoadingScene(); }), "logout did not go back to the start");
        Assert.False(Sdk.IsLogined());
        Assert.Equal(string.Empty, kData.SdkUId);
        Assert.False(Game.Instance().GetConnector().IsConnected());
        // Signed out, the SDK is asked for nothing that needs an account.
        int nCalls = PlatformSdk.Calls.Count;
        Assert.False(Sdk.OrderGoods("A100", 0.99, "gold_1", 1, "Gold", "10001"));
        Assert.False(Sdk.ShowPlayerCenterView());
        Assert.False(Sdk.Logout());
        // An unchanged call count shows the three false answers came before anything reached the
        // SDK.
        Assert.Equal(nCalls, PlatformSdk.Calls.Count);

        // A new sign-in and login enter the city again.
        int nLogins = m_kRun.ReceivedCount(ProtocolType.N_CS_LOGIN);
        m_kRun.Login();
        Assert.Equal(nLogins + 1, m_kRun.ReceivedCount(ProtocolType.N_CS_LOGIN));
        Assert.True(Sdk.IsLogined());
    }

    [Fact]
    public void PurchaseSendsTheChannelsOrderAndStaysUnpaid()
    {
        m_kRun.Login();
        object[] kArgs = WatchCall("SdkOrderGoods", delegate()
        {
            Assert.True(Sdk.OrderGoods("A100", 0.99, "gold_1", 1, "Gold", "10001"));
        });
        // This channel tags the order with its number.
        Assert.Equal("A100|" + (int)SdkSource.SelteNor_Japan_GooglePlay, kArgs[0]);
        // The product id goes in the third argument.
        Assert.Equal("gold_1", kArgs[2]);
        // The game marks itself as inside the SDK's view while the purchase is open.
        Assert.True(Sdk.InSdkView);

        // The SDK's answer: unpaid, so no order is posted on.
        Assert.Equal(1, PlatformSdk.PendingReplies);
        // One frame delivers the queued answer.
        m_kRun.Frames(1);
        Assert.Equal(0, PlatformSdk.PendingReplies);
        // An unpaid answer leaves the player signed in.
        Assert.True(Sdk.IsLogined());
    }

    [Fact]
    public void ChannelDataPicksTheLanguageAndTheAddresses()
    {
        Assert.Equal(RegionLanguage.Korean, new KoreaSdkData(SdkSource.SelteNor_Korea_GooglePlay, SdkSource.SelteNor_Korea_GooglePlay).Language);
        Assert.Equal(RegionLanguage.TraditionalChinese, new HmtSdkData(SdkSource.SelteNor_HMT, SdkSource.SelteNor_HMT).Language);
        Assert.Equal(RegionLanguage.English, new EnglishSdkData(SdkSource.SelteNor_English_GooglePlay, SdkSource.SelteNor_English_GooglePlay).Language);
        // A channel the list doesn't name shows Simplified Chinese.
        Assert.Equal(RegionLanguage.SimpleChinese, new CnAndroidSdkData(SdkSource.Raw, SdkSource.Raw).Language);

        JapanSdkData kJapan = new JapanSdkData(SdkSource.SelteNor_Japan_GooglePlay, SdkSource.SelteNor_Japan_GooglePlay);
        Assert.Equal(RegionLanguage.Japanese, kJapan.Language);
        // The Japanese data carries its own version, starts signed out and has an https team
        // address before any root is set.
        Assert.Equal("3.2.0", kJapan.Version);
        Assert.False(kJapan.IsSdkLogined);
        Assert.StartsWith("https://", kJapan.TopTeamUrl);

        // The server list names the resource root; the other addresses hang from it.
        kJapan.ResetUrlInfo("http://127.0.0.1:1/res/", string.Empty);
        Assert.Equal("http://127.0.0.1:1/res/V.txt", kJapan.MajorVersionUrl);
        Assert.Equal("http://127.0.0.1:1/res/ann.txt", kJapan.AnnouncementUrl);
        // The package address adds the platform name to the root; the OBB address adds the channel
        // name and the SDK version.
        Assert.Equal("http://127.0.0.1:1/res/_UABs/" + Platform.PLATFORM_NAME + "/", kJapan.AssetBundlesUrl);
        Assert.Equal("http://127.0.0.1:1/res/_OBB/ObbSelteNor_Japan_GooglePlay" + Sdk.Version + ".txt", kJapan.ObbUrl);

        // The local network set-up counts as signed in from the start.
        Assert.True(new RawSdkData(SdkSource.Raw, SdkSource.Raw).IsSdkLogined);
    }

    [Fact]
    public void JapaneseAgreementIsAcceptedForThisVersion()
    {
        // The accepted version lives in PlayerPrefs and outlasts the test, so it is saved here and
        // put back in finally.
        ConfigSystem kConfig = Singleton<ConfigSystem>.Instance();
        string strOld = kConfig.GetString(ConfigSystem.ConfigType.Account_Version);
        try
        {
            // An empty version stands for an agreement not yet accepted.
            kConfig.SetString(ConfigSystem.ConfigType.Account_Version, string.Empty);
            // The agreement panel as its prefab holds it.
            GameObject kGo = new GameObject("UI_AGREEMENT");
            // Kept inactive while the fields are filled, so the component's Awake runs only once
            // they are set.
            kGo.SetActive(false);
            UIAgreement kAgreement = kGo.AddComponent<UIAgreement>();
            kAgreement.m_kClose = new GameObject("Close");
            kAgreement.m_kKoreaPanel = new GameObject("Korea");
            kAgreement.m_kJapanPanel = new GameObject("Japan");
            kAgreement.m_kBtnLeft = new GameObject("Left").AddComponent<UICheckbox>();
            kAgreement.m_kBtnRight = new GameObject("Right").AddComponent<UICheckbox>();
            kAgreement.m_kBtnViewLeft = new GameObject("ViewLeft");
            kAgreement.m_kBtnViewRight = new GameObject("ViewRight");
            kAgreement.m_kLabLeftContent = new GameObject("LeftText").AddComponent<UILabel>();
            kAgreement.m_kLabRightContent = new GameObject("RightText").AddComponent<UILabel>();
            kAgreement.m_kJapanBtnOk = new GameObject("Ok");
            kAgreement.m_kJapanBtnCancel = new GameObject("Cancel");
            kAgreement.m_kJapanLab = new GameObject("JapanText").AddComponent<UILabel>();
            kGo.SetActive(true);
            kAgreement.OnSelectAgreementType(EAgreementType.EAT_Japan);
            m_kRun.Frames(1);
            Assert.True(kAgreement.m_kJapanPanel.activeSelf);
            Assert.False(kAgreement.m_kKoreaPanel.activeSelf);

            // Both Korean boxes ticked close the Korean agreement only; this is the Japanese one.
            kAgreement.m_kBtnLeft.isChecked = true;
            kAgreement.m_kBtnRight.isChecked = true;
            m_kRun.Frames(1);
            // Unity's == reports a destroyed object as null, so this shows the panel is still
            // alive.
            Assert.True(kAgreement != null);

            UIEventListener.Get(kAgreement.m_kJapanBtnOk).onClick(kAgreement.m_kJapanBtnOk);
            m_kRun.Frames(1);
            // Accepting writes the current SDK version as the accepted one.
            Assert.Equal(Sdk.Version, kConfig.GetString(ConfigSystem.ConfigType.Account_Version));
            // Destroy takes effect at the end of the frame, so the panel is gone after the frame
            // above.
            Assert.True(kAgreement == null);
        }
        finally
        {
            kConfig.SetString(ConfigSystem.ConfigType.Account_Version, strOld);
        }
    }

    [Fact]
    public void InheritanceSendsTheCodeAndPasswordOnlyWhenFilledIn()
    {
        m_kRun.Login();
        // The signed-in account's name is the inheritance code before '@'.
        UIInheritSet kSet = NewInheritSet();
        m_kRun.Frames(1);
        Assert.Equal("localcode", kSet.m_kLabID.text);
        // The panel writes the code back, so an edit does not survive a frame.
        kSet.m_kLabID.text = "changed";
        m_kRun.Frames(1);
        Assert.Equal("localcode", kSet.m_kLabID.text);

        kSet.m_kLabPassword.text = "secret";
        kSet.m_kLabPasswordConfirm.text = "secret";
        // The set call gets the password, its confirmation and the code, in that order.
        object[] kArgs = WatchCall("SdkInheritSet", delegate() { UIEventListener.Get(kSet.m_kOK).onClick(kSet.m_kOK); });
        Assert.Equal(new object[] { "secret", "secret", "localcode" }, kArgs);
        UnityEngine.Object.Destroy(kSet.gameObject);

        // Input: the code and password given on another device, with this device's id.
        UIInheritInput kInput = NewInheritInput();
        m_kRun.Frames(1);
        // The static flag is set while an input panel is open.
        Assert.True(UIInheritInput.m_bShow);
        kInput.m_kLabID.text = "T6CODE";
        // With no password filled in, nothing is sent (null arguments), yet the panel's flag is
        // cleared.
        Assert.Null(WatchCall("SdkInheritInput", delegate() { UIEventListener.Get(kInput.m_kOK).onClick(kInput.m_kOK); }));
        Assert.False(UIInheritInput.m_bShow);

        kInput = NewInheritInput();
        m_kRun.Frames(1);
        kInput.m_kLabID.text = "T6CODE";
        kInput.m_kLabInput.text = "secret";
        kArgs = WatchCall("SdkInheritInput", delegate() { UIEventListener.Get(kInput.m_kOK).onClick(kInput.m_kOK); });
        // The code and password typed in, then this device's unique id.
        Assert.Equal(new object[] { "T6CODE", "secret", SystemInfo.deviceUniqueIdentifier }, kArgs);
        m_kRun.Frames(1);
        // The panel destroyed itself after sending.
        Assert.True(kInput == null);
    }

    /// <summary>
    /// Built inactive and switched on last, so the panel starts with every field it uses already
    /// set.
    /// </summary>
    static UIInheritSet NewInheritSet()
    {
        GameObject kGo = new GameObject("UI_Inherit_Set");
        kGo.SetActive(false);
        UIInheritSet kSet = kGo.AddComponent<UIInheritSet>();
        kSet.m_kOK = new GameObject("Ok");
        kSet.m_kCopy = new GameObject("Copy");
        kSet.m_kClose = new GameObject("Close");
        kSet.m_kLabID = new GameObject("Id").AddComponent<UILabel>();
        kSet.m_kLabPassword = new GameObject("Password").AddComponent<UILabel>();
        kSet.m_kLabPasswordConfirm = new GameObject("Confirm").AddComponent<UILabel>();
        kGo.SetActive(true);
        return kSet;
    }

    /// <summary>
    /// Same order as NewInheritSet: fields first, activation last.
    /// </summary>
    static UIInheritInput NewInheritInput()
    {
        GameObject kGo = new GameObject("UI_Inherit_Input");
        kGo.SetActive(false);
        UIInheritInput kInput = kGo.AddComponent<UIInheritInput>();
        kInput.m_kOK = new GameObject("Ok");
        kInput.m_kClose = new GameObject("Close");
        kInput.m_kLabID = new GameObject("Id").AddComponent<UILabel>();
        kInput.m_kLabInput = new GameObject("Input").AddComponent<UILabel>();
        kGo.SetActive(true);
        return kInput;
    }

    [Fact]
    public void NetworkAlertAnswersThroughTheCallback()
    {
        int nAnswer = -1;
        // The alert asks the bridge for a two-button dialog; the answer comes back later through
        // SdkCallback.
        object[] kArgs = WatchCall("ShowAlertDialogOkCancel", delegate()
        {
            Platform.ShowAlertBoxAndExit(delegate(int nResult) { nAnswer = nResult; });
        });
        Assert.Equal(new object[] { string.Empty, "Network failure!", string.Empty, "Exit" }, kArgs);

        // The device answers with the button pressed.
        Game.Instance().GetComponent<SdkCallback>().OnAlertDialogReturn("1");
        Assert.Equal(1, nAnswer);
    }
}
