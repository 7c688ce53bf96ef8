using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// Settings and quality: the settings packages (INI) come with the essential resource list
/// (TestScenarios/settings.json, root /t6/settings/); the device's own settings are PlayerPrefs
/// through ConfigSystem; the quality level decides what the scenes show.
/// </summary>
[Collection("Game")]
public class SettingsTests
{
    GameRun m_kRun;

    public SettingsTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    static UT_IniConfigSystem Ini
    {
        get { return Singleton<UT_IniConfigSystem>.Instance(); }
    }

    [Fact]
    public void StartReadsTheSettingsPackageForTheSystems()
    {
        using (ResourceRoot kRoot = new ResourceRoot(m_kRun, "/t6/settings/"))
        using (StartStep kStart = new StartStep(m_kRun))
        {
            Assert.True(kRoot.Update(UabInfoListType.Essential).IsDone);
            // What the start does once the essential list is through.
            kStart.Call("LoadIniConfigs");
            string strSpeed = null;
            Assert.True(m_kRun.RunUntil(delegate() { return Ini.Get("T6Settings", "Speed", out strSpeed); }), "the settings were not read");
        }

        // The first of a repeated key counts; each section keeps its own.
        Assert.Equal(3, Ini.GetIntValue("T6Settings", "Speed", 1));
        Assert.Equal(5, Ini.GetIntValue("T6Other", "Speed", 1));
        // The scripts read them through the manager.
        Assert.Equal(3, Singleton<ScriptMgr>.Instance().getIntConfigValue("T6Settings", "Speed", 1));

        string strValue;
        // A value ends at a blank; a line with blanks around '=' is no setting; the text is read
        // as ASCII.
        Assert.True(Ini.Get("T6Settings", "Name", out strValue));
        Assert.Equal("Zhao", strValue);
        Assert.False(Ini.Get("T6Settings", "Spaced", out strValue));
        Assert.Equal(string.Empty, strValue);
        Assert.True(Ini.Get("T6Settings", "Title", out strValue));
        Assert.Equal("K?ln", strValue);
        // A setting before any section belongs to none.
        Assert.False(Ini.Get(string.Empty, "Orphan", out strValue));
        Assert.Equal(7, Ini.GetIntValue("T6Settings", "Missing", 7));
    }

    [Fact]
    public void QualityLevelSetsKeywordsFrameRateAndPlayersAndIsSaved()
    {
        m_kRun.Login();
        QualityManager kQuality = Singleton<QualityManager>.Instance();
        QualityLevel eBefore = kQuality.GetQualityLevel();
        try
        {
            kQuality.SetQualityLevel(QualityLevel.High);
            Assert.True(Shader.IsKeywordEnabled("HIGH_QUALITY"));
            Assert.True(Shader.IsKeywordEnabled("MID_QUALITY"));
            Assert.Equal(48, Application.targetFrameRate);
            Assert.Equal(30, kQuality.MaxActivePlayer);
            Assert.Equal((int)QualityLevel.High, Singleton<ConfigSystem>.Instance().GetInt(ConfigSystem.ConfigType.Effect_Quality));
            // Only the high level lowers its frame rate while a full-screen panel is up.
            kQuality.AdjustTargetFrameRate(true);
            Assert.Equal(30, Application.targetFrameRate);
            kQuality.AdjustTargetFrameRate(false);
            Assert.Equal(48, Application.targetFrameRate);
            kQuality.IncreaseQualityLevel();
            Assert.Equal(QualityLevel.High, kQuality.GetQualityLevel());

            kQuality.DecreaseQualityLevel();
            kQuality.DecreaseQualityLevel();
            kQuality.DecreaseQualityLevel();
            Assert.Equal(QualityLevel.Low, kQuality.GetQualityLevel());
            Assert.True(Shader.IsKeywordEnabled("LOW_QUALITY"));
            Assert.False(Shader.IsKeywordEnabled("HIGH_QUALITY"));
            Assert.Equal(30, Application.targetFrameRate);
            Assert.Equal(15, kQuality.MaxActivePlayer);
            kQuality.AdjustTargetFrameRate(false);
            Assert.Equal(30, Application.targetFrameRate);
            Assert.Equal((int)QualityLevel.Low, Singleton<ConfigSystem>.Instance().GetInt(ConfigSystem.ConfigType.Effect_Quality));
        }
        finally
        {
            kQuality.SetQualityLevel(eBefore);
        }
    }

    [Fact]
    public void SceneAndEffectsShowTheRootsOfTheQualityLevel()
    {
        m_kRun.Login();
        QualityManager kQuality = Singleton<QualityManager>.Instance();
        QualityLevel eBefore = kQuality.GetQualityLevel();
        // The city the player entered got the fog of the level in force.
        Assert.Equal(eBefore == QualityLevel.High, RenderSettings.fog);
        try
        {
            kQuality.SetQualityLevel(QualityLevel.Medium);
            GameObject[] kScene = NewScene();
            m_kRun.Frames(1);
            Assert.True(kScene[1].activeSelf);
            Assert.True(kScene[2].activeSelf);
            Assert.False(kScene[3].activeSelf);
            Assert.False(kScene[4].activeSelf);

            kQuality.SetQualityLevel(QualityLevel.High);
            GameObject[] kHighScene = NewScene();
            m_kRun.Frames(1);
            Assert.True(kHighScene[3].activeSelf);
            Assert.True(kHighScene[4].activeSelf);
            Object.Destroy(kScene[0]);
            Object.Destroy(kHighScene[0]);
        }
        finally
        {
            kQuality.SetQualityLevel(eBefore);
        }
    }

    /// <summary>
    /// A scene's quality object with its low, mid and high roots, and an effect with its
    /// high-quality root, as the scene's objects have them.
    /// </summary>
    static GameObject[] NewScene()
    {
        GameObject kRoot = new GameObject("T6Scene");
        kRoot.SetActive(false);
        GameObject kLow = new GameObject("Low");
        GameObject kMid = new GameObject("Mid");
        GameObject kHigh = new GameObject("High");
        GameObject kFx = new GameObject("FxHigh");
        kLow.SetActive(false);
        kFx.SetActive(false);
        SceneQuality kSceneQuality = kRoot.AddComponent<SceneQuality>();
        kSceneQuality._lowQualityRoot = kLow;
        kSceneQuality._midQualityRoot = kMid;
        kSceneQuality._highQualityRoot = kHigh;
        FxQuality kFxQuality = kRoot.AddComponent<FxQuality>();
        kFxQuality.HighQualityRoot = kFx;
        kRoot.SetActive(true);
        return new GameObject[] { kRoot, kLow, kMid, kHigh, kFx };
    }

    [Fact]
    public void ConfigKeepsEachSettingInItsTypeAndOneAvatarPerAccountAndServer()
    {
        m_kRun.Login();
        ConfigSystem kConfig = Singleton<ConfigSystem>.Instance();
        string strOldInfo = kConfig.GetCharInfo(ConfigSystem.ConfigType.CharacterInfo);
        int nOldGuide = kConfig.GetInt(ConfigSystem.ConfigType.AdvStar_Guide, 0);
        bool bOldSound = kConfig.GetBool(ConfigSystem.ConfigType.Effect_SoundSwitch, true);
        try
        {
            kConfig.SetInt(ConfigSystem.ConfigType.AdvStar_Guide, 5);
            // A value of the wrong type is neither written nor read.
            kConfig.SetFloat(ConfigSystem.ConfigType.AdvStar_Guide, 2.5f);
            Assert.Equal(5, kConfig.GetInt(ConfigSystem.ConfigType.AdvStar_Guide));
            Assert.Equal(string.Empty, kConfig.GetString(ConfigSystem.ConfigType.AdvStar_Guide));
            Assert.Equal(0, kConfig.GetInt(ConfigSystem.ConfigType.Account_Version, 9));
            // Switches are kept as 1 and 0.
            kConfig.SetBool(ConfigSystem.ConfigType.Effect_SoundSwitch, false);
            Assert.Equal(0, PlayerPrefs.GetInt("SoundSwitch", 7));
            Assert.False(kConfig.GetBool(ConfigSystem.ConfigType.Effect_SoundSwitch, true));

            // Another account's avatar is kept beside this one's; this one's is written once.
            Dictionary<string, string> kOther = new Dictionary<string, string>();
            kOther["0|someone|2"] = "4";
            kConfig.SetCharInfo(ConfigSystem.ConfigType.CharacterInfo, kOther);
            kConfig.UpdateLocalCharInfo();
            string strKey = (int)Singleton<SdkInterface>.Instance().Data.SdkType + "|" + PlatformSdk.TestUid + "|"
                + kConfig.GetInt(ConfigSystem.ConfigType.Account_GameServerID);
            Dictionary<string, string> kInfo = JsonMapper.ToObject<Dictionary<string, string>>(kConfig.GetCharInfo(ConfigSystem.ConfigType.CharacterInfo));
            Assert.Equal("4", kInfo["0|someone|2"]);
            Assert.Equal(PlayerData.Instance().GetCharAvatarID().ToString(), kInfo[strKey]);
        }
        finally
        {
            kConfig.SetInt(ConfigSystem.ConfigType.AdvStar_Guide, nOldGuide);
            kConfig.SetBool(ConfigSystem.ConfigType.Effect_SoundSwitch, bOldSound);
            PlayerPrefs.SetString("CharacterInfo", strOldInfo);
        }
    }
}
