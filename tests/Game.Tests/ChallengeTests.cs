using System.Collections.Generic;
using System.Reflection;
using sanguoprotocol;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class ChallengeTests
{
    /// <summary>
    /// The single GameRun of the "Game" collection, passed in by xUnit; its login, singletons and
    /// server history carry over from earlier tests.
    /// </summary>
    GameRun m_kRun;

    public ChallengeTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    /// <summary>
    /// The panels the challenge screens open, as their prefabs would hold them.
    /// </summary>
    static void ChallengePrefabs()
    {
        PanelAssets.GiveWaitOverlay();
        // the level info's link to its parent panel stays empty, as the prefab leaves it
        PanelAssets.Give<UILevelInfo>("UI/UI_LevelInfo_Prefab", delegate(UILevelInfo kInfo) { kInfo.m_kParant = null; });
        PanelAssets.Give<UIItemIcon>("UI/UI_ItemIcon_Prefab");
        PanelAssets.Give<UIRepeatResult>("UI/UI_RepeatResult_Prefab");
        PanelAssets.Give<UIResIcon>("UI/UIResIcon_Prefab");
        PanelAssets.Give<UIPortraitById>("UI/UIPortrait_Prefab");
    }

    /// <summary>
    /// Builds one index/value pair as the challenge asset's lists hold them; here the index is the
    /// series.
    /// </summary>
    static ChallengeIndexValue Value(int nIndex, int nValue)
    {
        ChallengeIndexValue kValue = new ChallengeIndexValue();
        kValue.iIndex = nIndex;
        kValue.iValue = nValue;
        return kValue;
    }

    /// <summary>
    /// The server's challenge data: series 1 at stage nStage (its best nBest), with nShards shards,
    /// and nCount challenges left today.
    /// </summary>
    void PushChallenges(int nCount, int nStage, int nBest, int nShards)
    {
        ChallengeDataAsset kData = new ChallengeDataAsset();
        kData.iChallengeCount = nCount;
        kData.ChallengeLevels.Add(Value(1, nStage));
        kData.ChallengeMaxLevelRecords.Add(Value(1, nBest));
        kData.ChallengeItems.Add(Value(1, nShards));
        // The flag is read before the push so the wait below ends only once this asset has been
        // applied; any change counts, whatever the new value.
        int nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Challenge);
        m_kRun.Server.Push((int)ProtocolType.SC_CHALLENGE_ASSET, kData);
        // RunUntil gives up after its default 20 seconds and returns false, failing the test.
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Challenge) != nDirty; }));
    }

    static void Click(GameObject kButton)
    {
        UIEventListener.Get(kButton).onClick(kButton);
    }

    /// <summary>
    /// The stage button of series 1 on the challenge screen, set as the screen sets it.
    /// </summary>
    UIChallengeLevelItem SeriesButton()
    {
        UIChallengeLevelItem kItem = PanelAssets.Open<UIChallengeLevelItem>();
        // Two frames let the newly opened panel go through its engine start before it is set.
        m_kRun.Frames(2);
        // The labels are filled from the challenge system's current data, so this call is repeated
        // after each later push.
        kItem.SetLevelItem(1, "Bravery", 0);
        return kItem;
    }

    [Fact]
    public void ASweepOfTheStageReachedShowsItsRewardsAndTakesAChallenge()
    {
        m_kRun.Login();
        ChallengePrefabs();
        // Three challenges left, series 1 at stage 2, best stage 5, four shards.
        PushChallenges(3, 2, 5, 4);
        // Both values are taken before the sweep, so the request at index nRequests and the next
        // change of the flag belong to this test.
        int nRequests = m_kRun.ReceivedCount(ProtocolType.CS_Challenge_RepeatLevel);
        int nRepeats = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ChallengeRepeat);

        UIChallengeLevelItem kItem = SeriesButton();
        Assert.Equal("Stage 2", kItem.m_labLevelCount.text);
        Assert.Equal("x 6", kItem.m_labNeedOrder.text);

        // the stage's level info: its name, strength, cost and the series' best stage
        Click(kItem.gameObject);
        UILevelInfo kInfo = (UILevelInfo)Object.FindObjectOfType(typeof(UILevelInfo));
        Assert.NotNull(kInfo);
        Assert.Equal("Heaven Valour - Stage 2", kInfo.m_kLabLevelName.text);
        Assert.EndsWith("360", kInfo.m_kLabEnemyZhanli.text);
        Assert.Equal("x 6", kInfo.m_kLabNeedOrderRepeat.text);
        Assert.Equal("Best: [FFFFFF]Stage 5", kInfo.m_kLabRepeatCondition.text);
        m_kRun.Frames(2);

        Click(kInfo.m_kBtnRepeat);
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ChallengeRepeat) != nRepeats; }));
        // The sweep request carries only the series number.
        Assert.Equal(new int[] { 1 }, m_kRun.Received<GameEvent>(ProtocolType.CS_Challenge_RepeatLevel)[nRequests].intparam.ToArray());
        Assert.True(m_kRun.RunUntil(delegate() { return Singleton<SYSChallengeSystem>.Instance().GetChallengeCount() == 2; }));
        // The shard count rises from the pushed 4 by the 2 shown on the result screen, giving 6;
        // the challenge count drops from 3 to 2.
        Assert.Equal(6, Singleton<SYSChallengeSystem>.Instance().GetChallengeItems(1));

        // the result screen: the stage's reward, its shard, the card won
        UIRepeatResult kResult = (UIRepeatResult)Object.FindObjectOfType(typeof(UIRepeatResult));
        Assert.NotNull(kResult);
        UIRepeatResultGetItem[] kLines = kResult.GetComponentsInChildren<UIRepeatResultGetItem>();
        List<string> kTexts = new List<string>();
        foreach (UIRepeatResultGetItem kLine in kLines)
        {
            // Only the active lines are read, as the result screen can hold lines it does not use.
            if (kLine.gameObject.activeSelf)
            {
                kTexts.Add(kLine.m_kLabCount.text + "|" + kLine.m_kLabName.text);
            }
        }
        Assert.Equal(3, kTexts.Count);
        Assert.StartsWith("x 300|", kTexts[0]);
        Assert.StartsWith("x 2|", kTexts[1]);
        Assert.EndsWith("|Guan Yu", kTexts[2]);

        Click(kResult.m_kBtnClose);

        // stage 3 and the boss stage 5: each the series' own level (not campaign level 0, "1-1
        // Yellow Turbans"), its enemies in the level info
        int[] arrStages = { 3, 5 };
        string[] arrTitles = { "Heaven Valour - Stage 3", "Heaven Valour - Stage 5[EE5F00](Boss)[-]" };
        string[] arrPowers = { "540", "6680" };
        for (int i = 0; i < arrStages.Length; i++)
        {
            // The count and shards stay as after the sweep; only the stage moves on.
            PushChallenges(2, arrStages[i], 5, 6);
            kItem.SetLevelItem(1, "Bravery", 0);
            // SetLevelItem resolves m_nCurLevelID; its section name "Bravery 3" or "Bravery 5"
            // shows the series' own level was picked.
            Assert.Equal("Bravery " + arrStages[i], CSVLevel.Instance().GetItem(kItem.m_nCurLevelID).strSectionName);
            Click(kItem.gameObject);
            kInfo = (UILevelInfo)Object.FindObjectOfType(typeof(UILevelInfo));
            Assert.Equal(arrTitles[i], kInfo.m_kLabLevelName.text);
            Assert.EndsWith(arrPowers[i], kInfo.m_kLabEnemyZhanli.text);
            m_kRun.Frames(2);
            Click(kInfo.m_kBtnClose);
        }
        // With stage 5 reached, the button shows "Boss" rather than "Stage 5".
        Assert.Equal("Boss", kItem.m_labLevelCount.text);
        // Object.Destroy takes effect at the end of a frame, so frames are run before checking
        // that no level info or result screen is left for the next test.
        Object.Destroy(kItem.gameObject);
        m_kRun.Frames(2);
        Assert.Null(Object.FindObjectOfType(typeof(UILevelInfo)));
        Assert.Null(Object.FindObjectOfType(typeof(UIRepeatResult)));
    }

    [Fact]
    public void AStageIsRefusedWhenClearedOrOutOfChallengesAndASweepWaitsForTheBestStage()
    {
        m_kRun.Login();
        ChallengePrefabs();
        GivenAssets kNotices = new GivenAssets();
        kNotices.GiveMessageBoxes();
        int nRequests = m_kRun.ReceivedCount(ProtocolType.CS_Challenge_RepeatLevel);

        // the series cleared (stage 16): finished, no level info
        PushChallenges(3, 16, 15, 4);
        UIChallengeLevelItem kItem = SeriesButton();
        Assert.Equal("Cleared", kItem.m_labLevelCount.text);
        Click(kItem.gameObject);
        Assert.True(PanelAssets.Messages().Contains(ConstString.UI_Challenge_YouFinished));
        Assert.Null(Object.FindObjectOfType(typeof(UILevelInfo)));

        // no challenge left today
        PushChallenges(0, 2, 5, 4);
        kItem.SetLevelItem(1, "Bravery", 0);
        Click(kItem.gameObject);
        Assert.True(PanelAssets.Messages().Contains(ConstString.ChallengeCountOut));
        Assert.Null(Object.FindObjectOfType(typeof(UILevelInfo)));

        // stage 2 with only stage 1 beaten: the level info opens, its sweep is refused
        PushChallenges(3, 2, 1, 4);
        Click(kItem.gameObject);
        UILevelInfo kInfo = (UILevelInfo)Object.FindObjectOfType(typeof(UILevelInfo));
        Assert.Equal("Best: [FFFFFF]Stage 1", kInfo.m_kLabRepeatCondition.text);
        m_kRun.Frames(2);
        Click(kInfo.m_kBtnRepeat);
        Assert.True(PanelAssets.Messages().Contains(ConstString.UI_Challenge_CannotRepeat));
        // Five frames give a request time to reach the server before the unchanged count is
        // checked.
        m_kRun.Frames(5);
        Assert.Equal(nRequests, m_kRun.ReceivedCount(ProtocolType.CS_Challenge_RepeatLevel));

        Click(kInfo.m_kBtnClose);
        Object.Destroy(kItem.gameObject);
        // The message boxes are released before the last frames so the run is left as the next
        // test expects it.
        kNotices.Dispose();
        m_kRun.Frames(2);
        Assert.Null(Object.FindObjectOfType(typeof(UILevelInfo)));
    }

    [Fact]
    public void ChallengeDataGivesTheStageFromItsLowBitsAndOrdersCardsByTheirShards()
    {
        m_kRun.Login();
        SYSChallengeSystem kChallenges = Singleton<SYSChallengeSystem>.Instance();
        ChallengeDataAsset kData = new ChallengeDataAsset();
        kData.iChallengeCount = 3;
        // series 1 at stage 5 (the bits above the fifth are not the stage), series 2 unplayed
        kData.ChallengeLevels.Add(Value(1, 0x25));
        kData.ChallengeItems.Add(Value(1, 3));
        kData.ChallengeItems.Add(Value(2, 8));
        int nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Challenge);
        m_kRun.Server.Push((int)ProtocolType.SC_CHALLENGE_ASSET, kData);
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Challenge) != nDirty; }));

        Assert.Equal(5, kChallenges.GetChallengeLevel(1));
        // A series with no entry reports stage 1, and so does the index MAX_LEVEL_COUNT.
        Assert.Equal(1, kChallenges.GetChallengeLevel(2));
        Assert.Equal(1, kChallenges.GetChallengeLevel(SYSChallengeSystem.MAX_LEVEL_COUNT));
        // With no best-stage record pushed, the best index is 0.
        Assert.Equal(0, kChallenges.GetChallengeMaxLevelIndex(1));
        Assert.Equal("Cleared", kChallenges.GetMaxLevelIndexName(15));
        Assert.Equal("Stage 7", kChallenges.GetMaxLevelIndexName(7));

        // the cards of the challenges, most shards first
        List<KeyValuePair<int, Dictionary<int, int>>> kCards = kChallenges.GetSortedListCardId2Dict();
        Assert.Equal(2, kCards.Count);
        Assert.Equal(2, kCards[0].Key);
        Assert.Equal(8, kCards[0].Value[2]);
        Assert.Equal(1, kCards[1].Key);
    }

    [Fact]
    public void TheChallengeActivitysAllNationsModeOpensNationsOneToFourAndTheScreenMarksAllFourTabs()
    {
        // the tables hold no challenge activity (type 16): a row of one
        CSVActivity.Item kRow = new CSVActivity.Item();
        // The row is built by hand, as the loaded tables hold no activity of this type.
        kRow.nType = 16;
        // a single nation's mode is its nation plus one
        kRow.nParam1 = 2;
        SYSActivityChallenge kOneNation = new SYSActivityChallenge();
        kOneNation.InitEx(kRow);
        Assert.Equal(new List<int> { (int)UIChallenge.ECountryType.ECT_Wei }, kOneNation.GetActivityState());

        // A first parameter of 1 opens all four nations, in the order Wei, Shu, Wu, Qun.
        kRow.nParam1 = 1;
        SYSActivityChallenge kAllNations = new SYSActivityChallenge();
        kAllNations.InitEx(kRow);
        Assert.Equal(new List<int> { (int)UIChallenge.ECountryType.ECT_Wei, (int)UIChallenge.ECountryType.ECT_Shu,
            (int)UIChallenge.ECountryType.ECT_WU, (int)UIChallenge.ECountryType.ECT_QUN }, kAllNations.GetActivityState());

        // the challenge screen's nation tabs (not woken: only their markers), marked for that activity
        GameObject kObject = new GameObject("UIChallenge");
        // Made inactive before the component is added, so the engine does not call the screen's
        // Awake on it.
        kObject.SetActive(false);
        UIChallenge kScreen = kObject.AddComponent<UIChallenge>();
        kScreen.m_kBtnIcon = new GameObject[4];
        for (int i = 0; i < kScreen.m_kBtnIcon.Length; i++)
        {
            kScreen.m_kBtnIcon[i] = new GameObject("BtnIcon" + i);
            kScreen.m_kBtnIcon[i].transform.parent = kObject.transform;
            // The markers start hidden, so the assertion sees only what ShowActivityIcon turns on.
            kScreen.m_kBtnIcon[i].SetActive(false);
        }
        // The screen's activity is a private field, set through reflection; if the field is
        // renamed, GetField returns null and this line throws.
        typeof(UIChallenge).GetField("kActChallenge", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(kScreen, kAllNations);
        kScreen.ShowActivityIcon();
        Assert.All(kScreen.m_kBtnIcon, delegate(GameObject kIcon) { Assert.True(kIcon.activeSelf, kIcon.name + " is not marked"); });
        Object.Destroy(kObject);
    }
}
