/*
 * Drives a settings panel with graphics quality, a sound on/off switch, a voice-message switch,
 * SDK-provided action buttons, and Google login and achievement buttons. Start wires every button
 * through UIEventListener and shows or hides each button from what the SDK and system report. It
 * then calls _RefreshUI so sprites and labels match the stored settings. Each click handler first
 * writes the new value to QualityManager or ConfigSystem and then calls _RefreshUI, so the display
 * is always read back from the stored config. Update polls the Google service each frame to pick
 * which achievement background is shown.
 */
using UnityEngine;

public class UIConfig : MonoBehaviour
{
    const string SPOT_ENABLE = "ChooseButton01_Atlas";

    const string SPOT_DISABLE = "ChooseButton02_Atlas";

    const string BTN_ENABLE = "SwitchButton01_Atlas";

    const string BTN_DISABLE = "SwitchButton02_Atlas";

    #region UI颗粒
    /* Button */
    public GameObject m_kExitBtn;

    /* 画面品质 */
    public GameObject m_kGameEffectLow;

    public GameObject m_kGameEffectNormal;

    public GameObject m_kGameEffectHigh;

    /* 配色表 */
    public UISprite m_kEffectLowSprite;
    public UISprite m_kEffectNormalSprite;
    public UISprite m_kEffectHighSprite;

    /* 音乐设置 */
    public GameObject m_kGameMusic;

    public UISprite m_kGameMusicSprite;

    public UILabel _musicConfig;


    public GameObject m_kAudioChat;
    public GameObject m_kAudioChatToggle;
    public UISprite m_kAudioChatSprite;
    public UILabel _audioChat;

    public GameObject m_kOld;
    public GameObject m_kSDKSetting;

    public GameObject m_kBtnDoSomething1;
    public GameObject m_kBtnDoSomething2;
    public GameObject m_kBtnDoSomething3;
    public GameObject m_kBtnDoSomething4;
    public GameObject m_kBtnDoSomething5;
    public GameObject m_kBtnDoSomething6;
    public GameObject m_kBtnGoogleLogin;
    public GameObject m_kBtnGoogleAchievement;

    public UITexture m_kBtnAchievementBgEnable;
    public UITexture m_kBtnAchievementBgDisable;

    public GameObject m_kAnimationPanel;
    public GameObject m_kPanelBase;
    public GameObject m_kPanelUSA;
    #endregion

    /// <summary>
    /// Volume restored when sound is switched back on. It starts at 1, so re-enabling sound before
    /// any switch-off in this session plays at full volume.
    /// </summary>
    private float _lastVolume = 1f;

    void Start()
    {
        m_kBtnGoogleLogin.SetActive(false);
        m_kBtnGoogleAchievement.SetActive(false);

        UIEventListener.Get(m_kExitBtn).onClick += OnExit;
        UIEventListener.Get(m_kGameEffectLow).onClick += OnQualityChange;
        UIEventListener.Get(m_kGameEffectNormal).onClick += OnQualityChange;
        UIEventListener.Get(m_kGameEffectHigh).onClick += OnQualityChange;
        UIEventListener.Get(m_kGameMusic).onClick += OnGameMusic;
        // The voice-message toggle gets its click handler only when its container object exists.
        if (m_kAudioChat != null)
            UIEventListener.Get(m_kAudioChatToggle).onClick += OnAudioChatToggle;

        UIEventListener.Get(m_kBtnDoSomething1).onClick += OnDoSomething1;
        UIEventListener.Get(m_kBtnDoSomething2).onClick += OnDoSomething2;
        UIEventListener.Get(m_kBtnDoSomething3).onClick += OnDoSomething3;
        UIEventListener.Get(m_kBtnDoSomething4).onClick += OnDoSomething4;
        UIEventListener.Get(m_kBtnDoSomething5).onClick += OnDoSomething5;
        UIEventListener.Get(m_kBtnDoSomething6).onClick += OnDoSomething6;

        // Each SDK action button is visible only when the SDK reports support for that action. The
        // sixth also needs IsOpened(1003) to be true.
        m_kBtnDoSomething1.SetActive(Singleton<SdkInterface>.Instance().HasDoSomething1());
        m_kBtnDoSomething2.SetActive(Singleton<SdkInterface>.Instance().HasDoSomething2());
        m_kBtnDoSomething3.SetActive(Singleton<SdkInterface>.Instance().HasDoSomething3());
        m_kBtnDoSomething4.SetActive(Singleton<SdkInterface>.Instance().HasDoSomething4());
        m_kBtnDoSomething5.SetActive(Singleton<SdkInterface>.Instance().HasDoSomething5());
        m_kBtnDoSomething6.SetActive(Singleton<SdkInterface>.Instance().HasDoSomething6() && SYSInfoSystem.Instance().IsOpened(1003));

        if (m_kBtnGoogleLogin != null)
        {
            UIEventListener.Get(m_kBtnGoogleLogin).onClick += OnGoogleLogin;
            // Login needs both the Google service and CheckGoolge, so the four channel types
            // excluded there never see it. The achievement button below needs only the Google
            // service.
            m_kBtnGoogleLogin.SetActive(Singleton<SdkInterface>.Instance().CallSdkMethodReturnBool(SdkExtensionMethod.HasGoogleService) && CheckGoolge());
        }

        if (m_kBtnGoogleAchievement != null)
        {
            UIEventListener.Get(m_kBtnGoogleAchievement).onClick += OnOpenAchievement;
            m_kBtnGoogleAchievement.SetActive(Singleton<SdkInterface>.Instance().CallSdkMethodReturnBool(SdkExtensionMethod.HasGoogleService));
        }

        // Runs after the handlers are wired, so the sprites, labels and AudioListener volume
        // reflect the stored settings as soon as the panel opens.
        _RefreshUI();

        // On Kakao builds the default settings block is hidden. The Kakao config prefab is loaded
        // and attached under m_kSDKSetting instead.
        if (CSVUtility.IsKakao())
        {
            m_kOld.gameObject.SetActive(false);
            GameObject goKakao = ResourceMgr.LoadUIResources("UI/UI_KAKAOCONFIG_Prefab");
            UIManager.AddChild(m_kSDKSetting, goKakao);
        }
        else
        {
            m_kOld.gameObject.SetActive(true);
        }

        // Exactly one of the two panels ends up active, chosen by the SDK type.
        if (SYSInfoSystem.Instance().IsCAHsdktype())
        {
            m_kPanelUSA.gameObject.SetActive(true);
            m_kPanelBase.gameObject.SetActive(false);
        }
        else
        {
            m_kPanelUSA.gameObject.SetActive(false);
            m_kPanelBase.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Runs every frame. When the SDK has no Google service, neither background is touched, so both
    /// keep whatever state the scene gave them.
    /// </summary>
    void Update()
    {
        if (Singleton<SdkInterface>.Instance().CallSdkMethodReturnBool(SdkExtensionMethod.HasGoogleService))
        {
            // For channels where CheckGoolge is false, the enabled background is shown no matter
            // whether the service is available.
            if (CheckGoolge())
            {
                if (Singleton<SdkInterface>.Instance().CallSdkMethodReturnBool(SdkExtensionMethod.IsGoogleServiceAvailable))
                {
                    m_kBtnAchievementBgEnable.gameObject.SetActive(true);
                    m_kBtnAchievementBgDisable.gameObject.SetActive(false);
                }
                else
                {
                    m_kBtnAchievementBgEnable.gameObject.SetActive(false);
                    m_kBtnAchievementBgDisable.gameObject.SetActive(true);
                }
            }
            else
            {
                m_kBtnAchievementBgEnable.gameObject.SetActive(true);
                m_kBtnAchievementBgDisable.gameObject.SetActive(false);
            }
        }
    }

    void OnReturn()
    {
        OnExit(null);
    }

    void OnExit(GameObject kGo)
    {
        // CloseUI is delayed 0.3 seconds so the panel's reversed animation, started on the next
        // line, can be seen before the UI closes.
        Invoke("CloseUI", 0.3f);
        ResourceMgr.ReplayAnimatioinBackwards(m_kAnimationPanel, 1.5f);
    }

    void CloseUI()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_CONFIG);
    }

    /// <summary>
    /// Maps the clicked button to a level by reference. A GameObject that matches none of the three
    /// changes nothing but still refreshes the display.
    /// </summary>
    void OnQualityChange(GameObject kGo)
    {
        if (kGo == m_kGameEffectLow)
        {
            Singleton<QualityManager>.Instance().SetQualityLevel(QualityLevel.Low);
        }
        else if (kGo == m_kGameEffectNormal)
        {
            Singleton<QualityManager>.Instance().SetQualityLevel(QualityLevel.Medium);
        }
        else if (kGo == m_kGameEffectHigh)
        {
            Singleton<QualityManager>.Instance().SetQualityLevel(QualityLevel.High);
        }

        _RefreshUI();
    }

    /// <summary>
    /// Flips the stored switch between 1 and 2 and leaves any other stored value as it is.
    /// _RefreshAudioChat then shows such a value as off, because only 1 counts as on.
    /// </summary>
    void OnAudioChatToggle(GameObject go)
    {
        int con = Singleton<ConfigSystem>.Instance().GetInt(ConfigSystem.ConfigType.AudioMessageSwitch);

        if (con == 1)
        {
            Singleton<ConfigSystem>.Instance().SetInt(ConfigSystem.ConfigType.AudioMessageSwitch, 2);
        }
        else if (con == 2)
        {
            Singleton<ConfigSystem>.Instance().SetInt(ConfigSystem.ConfigType.AudioMessageSwitch, 1);
        }

        _RefreshUI();
    }

    void OnGameMusic(GameObject kGo)
    {
        // Inverts the stored sound switch, which reads as true when it has never been set.
        bool bSoundSwitch = !Singleton<ConfigSystem>.Instance().GetBool(ConfigSystem.ConfigType.Effect_SoundSwitch, true);
        Singleton<ConfigSystem>.Instance().SetBool(ConfigSystem.ConfigType.Effect_SoundSwitch, bSoundSwitch);

        // When sound has just been turned off, the current volume is saved before _RefreshMusic
        // sets it to 0. For example, a volume of 0.6 is kept here and restored by the next
        // switch-on.
        if (!bSoundSwitch)
        {
            _lastVolume = AudioListener.volume;
        }

        _RefreshUI();
    }

    /// <summary>
    /// In Japanese the first action opens the help screen instead of calling the SDK.
    /// </summary>
    void OnDoSomething1(GameObject go)
    {
        if (Singleton<SdkInterface>.Instance().Data.Language == RegionLanguage.Japanese)
        {
            //日本免责&SNS
            OnShopLaw();
        }
        else
        {
            Singleton<SdkInterface>.Instance().DoSomething1();
        }
    }

    void OnDoSomething2(GameObject go)
    {
        Singleton<SdkInterface>.Instance().DoSomething2();
    }

    void OnDoSomething3(GameObject go)
    {
        Singleton<SdkInterface>.Instance().DoSomething3();
    }

    void OnDoSomething4(GameObject go)
    {
        // In Japanese the fourth action opens the inherit settings screen and then closes this
        // panel through OnExit.
        if (Singleton<SdkInterface>.Instance().Data.Language == RegionLanguage.Japanese)
        {
            //显示托管设置UI
            Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Inherit_Set, -1, -1);
            this.OnExit(null);
        }
        else
        {
            Singleton<SdkInterface>.Instance().DoSomething4();
        }
    }

    void OnDoSomething5(GameObject go)
    {
        Singleton<SdkInterface>.Instance().DoSomething5();
    }

    void OnDoSomething6(GameObject go)
    {
        Singleton<SdkInterface>.Instance().DoSomething6();
    }

    /// <summary>
    /// 加载GooglPlus登录
    /// </summary>
    /// <param name="go"></param>
    void OnGoogleLogin(GameObject go)
    {
        Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.GooglePlusLogin);
    }

    /// <summary>
    /// 开启成就
    /// </summary>
    /// <param name="go"></param>
    void OnOpenAchievement(GameObject go)
    {
        // Achievements open only while the Google service reports itself available; otherwise the
        // click does nothing.
        if (Singleton<SdkInterface>.Instance().CallSdkMethodReturnBool(SdkExtensionMethod.IsGoogleServiceAvailable))
        {
            Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.DisplayAchievement);
        }
    }

    void _RefreshUI()
    {
        // Only the sprite matching the current level gets the enabled spot, so exactly one of the
        // three is lit for Low, Medium or High.
        QualityLevel kLevel = Singleton<QualityManager>.Instance().GetQualityLevel();
        m_kEffectLowSprite.spriteName = (kLevel == QualityLevel.Low) ? SPOT_ENABLE : SPOT_DISABLE;
        m_kEffectNormalSprite.spriteName = (kLevel == QualityLevel.Medium) ? SPOT_ENABLE : SPOT_DISABLE;
        m_kEffectHighSprite.spriteName = (kLevel == QualityLevel.High) ? SPOT_ENABLE : SPOT_DISABLE;

        _RefreshAudioChat();
        _RefreshMusic();
    }
    void _RefreshMusic()
    {
        bool bMusic = Singleton<ConfigSystem>.Instance().GetBool(ConfigSystem.ConfigType.Effect_SoundSwitch, true);
        m_kGameMusicSprite.spriteName = (!bMusic) ? BTN_DISABLE : BTN_ENABLE;
        _musicConfig.text = (!bMusic) ? ConstString.Close : ConstString.Open;
        // The volume is actually applied here: 0 when sound is off, otherwise the saved
        // _lastVolume.
        AudioListener.volume = (!bMusic) ? 0 : _lastVolume;
    }
    void _RefreshAudioChat()
    {
        var con = Singleton<ConfigSystem>.Instance().GetInt(ConfigSystem.ConfigType.AudioMessageSwitch);
        m_kAudioChatSprite.spriteName = con == 1 ? BTN_ENABLE : BTN_DISABLE;
        _audioChat.text = con == 1 ? ConstString.Open : ConstString.Close;
    }

    void OnShopLaw()
    {
        GameObject kGo = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 100);
        // Moves the help screen by -2.5 on z, the sum of the two offsets, relative to where ShowUI
        // placed it.
        if (kGo != null) kGo.transform.localPosition += new Vector3(0, 0, -9.5f + 7f);
    }

    /// <summary>
    /// Returns false only for the four listed Thailand and English channel types, and true for
    /// every other channel.
    /// </summary>
    bool CheckGoolge()
    {
        if (Singleton<SdkInterface>.Instance().Data.ChannelType != SdkSource.SelteNor_Thailand_GooglePlay
            && Singleton<SdkInterface>.Instance().Data.ChannelType != SdkSource.SelteNor_Thailand_ThirdParty
            && Singleton<SdkInterface>.Instance().Data.ChannelType != SdkSource.SelteNor_English_ThirdParty
            && Singleton<SdkInterface>.Instance().Data.ChannelType != SdkSource.SelteNor_English_GooglePlay)
            return true;
        else
            return false;
    }
}
