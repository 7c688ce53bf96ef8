/*
 * Tests how the game client handles campaign levels, using the shared GameRun harness: server
 * updates of levels and repeat counts, the repeat-battle panel's checks and results, the map's
 * level info and chapter reward boxes, reward statuses, level broadcasts and enemy strength. Most
 * tests log in, push server events built by Event, and wait with RunUntil for the client's state
 * to change. Others open panels through PanelAssets and press their buttons through Click. Tests
 * that change level 0 or the repeat count push back zero stars and ten repeats, because that is
 * the state other tests start from.
 */
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Xunit;

/// <summary>
/// In xUnit, tests in one collection never run in parallel. These tests need that, because they all
/// drive the same singletons such as PlayerData.Instance().
/// </summary>
[Collection("Game")]
public class LevelTests
{
    /// <summary>
    /// The harness shared by every test: Server.Push feeds server messages, Frames and RunUntil
    /// step the client, and Received/ReceivedCount record what the client sent.
    /// </summary>
    GameRun m_kRun;

    public LevelTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    /// <summary>
    /// The params become intparam in their given order, so Event(GE_Level, 0, 1, 5, 0) carries [0,
    /// 1, 5, 0].
    /// </summary>
    GameEvent Event(int nType, params int[] arrParams)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.eventtype = nType;
        kEvent.intparam = new List<int>(arrParams);
        return kEvent;
    }

    /// <summary>
    /// The server's update of a level the player fought: index, open, stars, elite stars.
    /// </summary>
    void PushLevel(int nIndex, int nOpen, int nStars, int nHellStars)
    {
        // The flag is read before the push so that the wait below ends on a change to the flag,
        // not on any particular value of it.
        int nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Level);
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GE_Level, nIndex, nOpen, nStars, nHellStars));
        // If RunUntil returns false because the flag never changed, the Assert fails the test at
        // this point.
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Level) != nDirty; }));
    }

    void PushRepeatCount(int nLeft)
    {
        // The repeat event carries the repeats left, then a 0; the wait ends once the player data
        // holds that count.
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GE_RepeatBattle, nLeft, 0));
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().m_iRepeatBattleCount == nLeft; }));
    }

    /// <summary>
    /// The campaign map as its prefab holds it: its level item, star labels and reward box.
    /// </summary>
    static UITuitu OpenMap()
    {
        // Before the map panel runs, the setup delegate adds the item component, the two labels,
        // and the reward box's m_kCount/m_kIcon children that the map reads.
        return PanelAssets.Open<UITuitu>(delegate(UITuitu k)
        {
            PanelAssets.Fill(k.m_kItemLevel.AddComponent<UITuituItem>());
            k.m_kLabelNeedStarNum.AddComponent<UILabel>();
            k.m_kLabelPrompt.AddComponent<UILabel>();
            PanelAssets.Child<UILabel>(k.m_kItemReward, "m_kCount");
            PanelAssets.Child<UITexture>(k.m_kItemReward, "m_kIcon");
        });
    }

    static void Click(GameObject kButton)
    {
        // Calls the NGUI listener's onClick directly, without any input. If no handler is hooked,
        // the call throws NullReferenceException.
        UIEventListener.Get(kButton).onClick(kButton);
    }

    [Fact]
    public void FiveTimesRepeatOfAFiveStarLevelBringsItsFiveResults()
    {
        m_kRun.Login();
        PanelAssets.Give<UIMagicWeapon>("UI/UIWeaponIconPrefab");
        // Five stars on level 0 is what enables the five-times button checked below.
        PushLevel(0, 1, 5, 0);
        // Requests sent earlier stay in the harness's record, so index nRequests below picks out
        // this test's request.
        int nRequests = m_kRun.ReceivedCount(ProtocolType.CS_REQ_REPEAT_BATTLE);

        UITuituRepeatBattle kPanel = PanelAssets.Open<UITuituRepeatBattle>();
        m_kRun.Frames(2);
        kPanel.ShowLevelInfo(0, 0);
        // the level's enemy strength (30+20+40, twice), its cost, the repeats left, its stars
        Assert.EndsWith("180", kPanel.m_kLevelZhanli.text);
        Assert.Equal("5", kPanel.m_kNeedJunlin.text);
        Assert.EndsWith("10", kPanel.m_kLeftBattleCount.text);
        Assert.True(kPanel.m_kSprGlodStar[4].gameObject.activeSelf);
        Assert.True(kPanel.m_btnRepeatBattle.activeSelf);

        // The click both hides the panel and sends the repeat request; the fake server answers
        // with the result list awaited below.
        Click(kPanel.m_btnRepeatBattle);
        Assert.False(kPanel.gameObject.activeSelf);
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataObject<RepeatBattleResultList>(DataTypeIndex.DTI_BattleResultAsset) != null; }));
        // The request's first int is the level index passed to ShowLevelInfo, here 0.
        Assert.Equal(0, m_kRun.Received<GameEvent>(ProtocolType.CS_REQ_REPEAT_BATTLE)[nRequests].intparam[0]);
        // Ten repeats were left before, and five-times uses five: 10 - 5 = 5.
        Assert.Equal(5, PlayerData.Instance().m_iRepeatBattleCount);

        // the result screen's lines: one a battle, each with the card it won
        RepeatBattleResultList kResults = PlayerData.Instance().GetDataObject<RepeatBattleResultList>(DataTypeIndex.DTI_BattleResultAsset);
        List<RepeatResultData> kLines = Singleton<SYSRepeat>.Instance().GetRepeatResultData(kResults.kResult);
        Assert.Equal(5, kLines.Count);
        Assert.Equal(3, kLines[3].m_kListCard[0].GetCsvId());
        Assert.Empty(kLines[3].m_kListWeapon);

        Object.Destroy(kPanel.gameObject);
        PushRepeatCount(10);
        PushLevel(0, 1, 0, 0);
    }

    [Fact]
    public void RepeatIsRefusedBelowFiveStarsFiveRepeatsOrTheOrdersItCosts()
    {
        m_kRun.Login();
        PanelAssets.Give<UIMagicWeapon>("UI/UIWeaponIconPrefab");
        int nRequests = m_kRun.ReceivedCount(ProtocolType.CS_REQ_REPEAT_BATTLE);
        // Gives the message box prefabs so that each refusal shows a notice, which
        // PanelAssets.Messages() collects; they are disposed at the end.
        GivenAssets kNotices = new GivenAssets();
        kNotices.GiveMessageBoxes();
        UITuituRepeatBattle kPanel = PanelAssets.Open<UITuituRepeatBattle>();
        m_kRun.Frames(2);

        // four stars: no five-times button
        PushLevel(0, 1, 4, 0);
        kPanel.ShowLevelInfo(0, 0);
        // With four stars, star sprites 0 to 3 show and sprite 4 stays hidden.
        Assert.True(kPanel.m_kSprGlodStar[3].gameObject.activeSelf);
        Assert.False(kPanel.m_kSprGlodStar[4].gameObject.activeSelf);
        Assert.False(kPanel.m_btnRepeatBattle.activeSelf);

        // five stars, four repeats left
        PushLevel(0, 1, 5, 0);
        PushRepeatCount(4);
        kPanel.ShowLevelInfo(0, 0);
        Click(kPanel.m_btnRepeatBattle);
        // Four repeats are short of the five needed, and the notice is formatted with that 5. The
        // panel stays open after a refusal.
        Assert.True(PanelAssets.Messages().Contains(string.Format(ConstString.RepeatBattleCountNotEnough, 5)));
        Assert.True(kPanel.gameObject.activeSelf);

        // ten repeats, but five times 20 orders is more than the 50 the player has
        PushRepeatCount(10);
        kPanel.ShowLevelInfo(3003, 0);
        Click(kPanel.m_btnRepeatBattle);
        Assert.True(PanelAssets.Messages().Contains(ConstString.MilitaryOrdersNotEnough));
        Assert.True(kPanel.gameObject.activeSelf);

        kNotices.Dispose();
        // The frames give any queued send time to arrive, so the count check proves that none of
        // the three refusals sent a request.
        m_kRun.Frames(5);
        Assert.Equal(nRequests, m_kRun.ReceivedCount(ProtocolType.CS_REQ_REPEAT_BATTLE));
        Object.Destroy(kPanel.gameObject);
        PushLevel(0, 1, 0, 0);
    }

    [Fact]
    public void TheMapsLevelInfoRefusesARepeatBelowTheStarsItNeedsWithItsNotice()
    {
        m_kRun.Login();
        // the level info as its prefab holds it: no parent panel, the five stars of its condition
        PanelAssets.Give<UILevelInfo>("UI/UI_LevelInfo_Prefab", delegate(UILevelInfo kInfo)
        {
            // The setup delegate clears m_kParant and collects the five star sprites, star0 to
            // star4, that the level info uses for its star condition.
            kInfo.m_kParant = null;
            for (int i = 0; i < 5; i++)
            {
                kInfo.m_kListStar.Add(PanelAssets.Child<UISprite>(kInfo.m_kObjStar, "star" + i));
            }
        });
        int nRequests = m_kRun.ReceivedCount(ProtocolType.CS_REQ_REPEAT_BATTLE);
        GivenAssets kNotices = new GivenAssets();
        kNotices.GiveMessageBoxes();
        UITuitu kMap = OpenMap();
        try
        {
            // the first level, won with four of the five stars a repeat needs, picked on the map
            PushLevel(0, 1, 4, 0);
            m_kRun.Frames(2);
            // This is the message the map item sends when the first level is picked; it opens the
            // UILevelInfo found next.
            MessageHelper.Broadcast<int>(MessageName.MN_UITuituItemSelected, 0);
            UILevelInfo kInfo = (UILevelInfo)Object.FindObjectOfType(typeof(UILevelInfo));
            m_kRun.Frames(2);
            Click(kInfo.m_kBtnRepeat);
            // Four stars are below the five a repeat needs, so the notice is formatted with 5.
            Assert.Contains(string.Format(ConstString.UI_LevelInfo_Notice03, 5), PanelAssets.Messages());
            m_kRun.Frames(5);
            Assert.Equal(nRequests, m_kRun.ReceivedCount(ProtocolType.CS_REQ_REPEAT_BATTLE));
        }
        finally
        {
            // Closes any level info still open, so that no UILevelInfo is left behind for a later
            // test's FindObjectOfType.
            UILevelInfo kInfo = (UILevelInfo)Object.FindObjectOfType(typeof(UILevelInfo));
            if (kInfo != null)
            {
                Click(kInfo.m_kBtnClose);
            }
            kNotices.Dispose();
            Object.Destroy(kMap.gameObject);
            PushLevel(0, 1, 0, 0);
        }
    }

    [Fact]
    public void MoreRepeatsCostWhatThePlayersNextPurchaseCostsAndAreRefusedWithoutTheMoney()
    {
        m_kRun.Login();
        PanelAssets.Give<UIMagicWeapon>("UI/UIWeaponIconPrefab");
        // The role event id is cast to a ProtocolType so the harness can count the buy requests.
        ProtocolType eBuy = (ProtocolType)SYSEventSystem.ROLE_EVENT_ID.ROLE_EVENT_ID_BUY_REPEAT_COUNT;
        int nBuys = m_kRun.ReceivedCount(eBuy);
        // 40 money is less than the first purchase's 50, while 50 orders are kept as in the other
        // tests.
        SCDataMyAssets kPoor = new SCDataMyAssets();
        kPoor.money = 40;
        kPoor.nMilitaryOrder = 50;
        kPoor.nStone = new List<int> { 0, 0, 0, 0 };
        PlayerStart.Push(m_kRun, ProtocolType.SC_DATA_MYASSETS, kPoor);
        UITuituRepeatBattle kPanel = PanelAssets.Open<UITuituRepeatBattle>();
        using (GivenAssets kNotices = new GivenAssets())
        {
            kNotices.GiveMessageBoxes();
            kNotices.Give<UIMessageBoxConfirm>("UI/UI_MessageBox_Confirm_Prefab");
            m_kRun.Frames(2);
            kPanel.ShowLevelInfo(0, 0);

            // the first purchase of the day: 10 repeats for 50, more than the player's 40
            Click(kPanel.m_btnAddBattleCount);
            UIMessageBoxConfirm kAsk = Object.FindObjectOfType<UIMessageBoxConfirm>();
            Assert.Equal(string.Format(ConstString.RepeatBattleAddCount, 50, 10), kAsk.m_message.text);
            m_kRun.Frames(1);
            // Confirming the purchase checks the money: 50 > 40, so a MoneyNotEnough notice
            // appears and no buy is sent.
            Click(kAsk.m_confirmBtn);
            Assert.True(PanelAssets.Messages().Contains(ConstString.MoneyNotEnough));
            m_kRun.Frames(5);
            Assert.Equal(nBuys, m_kRun.ReceivedCount(eBuy));
            Object.Destroy(kAsk.gameObject);
            // The dialog was destroyed directly rather than closed through its buttons, so
            // UIManager is told it is closed.
            Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
        }
        Object.Destroy(kPanel.gameObject);
        // Puts back the player's login assets.
        PlayerStart.Restore(m_kRun, ProtocolType.SC_DATA_MYASSETS);
    }

    [Fact]
    public void ALevelUpdateKeepsItsStarsAndIgnoresUnknownLevels()
    {
        m_kRun.Login();
        // A fresh login has zero stars on level 0, and level 1 is not open.
        Assert.Equal(0, PlayerData.Instance().GetLevelStar(0, (int)ETuituType.ETT_NORMAL));
        Assert.False(PlayerData.Instance().GetLevelOpened(1));

        // The fourth param fills the elite stars: normal 3, elite 2.
        PushLevel(0, 1, 3, 2);
        Assert.Equal(3, PlayerData.Instance().GetLevelStar(0, (int)ETuituType.ETT_NORMAL));
        Assert.Equal(2, PlayerData.Instance().GetLevelStar(0, (int)ETuituType.ETT_ELITE));
        Assert.True(PlayerData.Instance().GetLevelOpened(0));

        // a level the player's list doesn't hold yet is dropped
        int nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Level);
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GE_Level, 1, 1, 3, 0));
        // No change of the flag ever comes here, so the test waits a fixed 20 frames instead of
        // using RunUntil.
        m_kRun.Frames(20);
        Assert.Equal(nDirty, PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Level));
        Assert.False(PlayerData.Instance().GetLevelOpened(1));
        Assert.Equal(0, PlayerData.Instance().GetLevelStar(1, (int)ETuituType.ETT_NORMAL));

        PushLevel(0, 1, 0, 0);
    }

    [Fact]
    public void TheCampaignMapShowsTheChaptersRewardBoxesAndTheStarsToTheNextOnBothPages()
    {
        m_kRun.Login();
        UITuitu kMap = OpenMap();
        try
        {
            m_kRun.Frames(3);
            // chapter 1's three boxes along the bar, the first at 10 stars
            Assert.Equal(3, kMap.m_kProgressBar.transform.childCount);
            Assert.Equal("10", kMap.m_kLabelNeedStarNum.GetComponent<UILabel>().text);
            Assert.Equal("0/60", kMap.m_kLabelPrompt.GetComponent<UILabel>().text);
            Assert.Equal("x1000", kMap.m_kProgressBar.GetComponentInChildren<UILabel>().text);

            // the elite page (the main screen's elite button): its first level and its own boxes
            kMap.SetType((int)ETuituType.ETT_ELITE);
            m_kRun.Frames(3);
            Assert.Equal("Chapter 1", kMap.m_kChapterID.text);
            Assert.Equal("x2000", kMap.m_kProgressBar.GetComponentInChildren<UILabel>().text);
        }
        finally
        {
            Object.Destroy(kMap.gameObject);
        }
    }

    [Fact]
    public void ChapterRewardStatusFollowsTheServerAndAClaimMarksItReceived()
    {
        m_kRun.Login();
        SYSLevelSystem kLevels = Singleton<SYSLevelSystem>.Instance();
        m_kRun.Frames(2);
        // Reward 1 starts at status 0. Ids the list doesn't hold, such as 7 or -1, give -1.
        Assert.Equal(0, kLevels.GetStatusByID(1));
        Assert.Equal(-1, kLevels.GetStatusByID(7));
        Assert.Equal(-1, kLevels.GetStatusByID(-1));

        // enough stars: the reward can be claimed
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)ProtocolType.SC_LEVEL_STATUS_CHANGE, 1, (int)ELevelStatus.ELS_Reached));
        Assert.True(m_kRun.RunUntil(delegate() { return kLevels.GetStatusByID(1) == (int)ELevelStatus.ELS_Reached; }));
        Assert.True(kLevels.GetDirtyFlag());
        Assert.Equal(1, kLevels.GetLatestChangedID());
        Assert.Equal((int)ELevelStatus.ELS_Reached, kLevels.GetLatestChangedStatus());
        // Resetting the dirty flag also clears the latest changed id back to -1.
        kLevels.ResetDirtyFlag();
        Assert.Equal(-1, kLevels.GetLatestChangedID());

        // a change of a reward the list doesn't hold, or without its status, is dropped
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)ProtocolType.SC_LEVEL_STATUS_CHANGE, 7, (int)ELevelStatus.ELS_Received_Yes));
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)ProtocolType.SC_LEVEL_STATUS_CHANGE, 1));
        m_kRun.Frames(20);
        // Neither dropped event sets the dirty flag again, and reward 1 keeps its Reached status.
        Assert.False(kLevels.GetDirtyFlag());
        Assert.Equal((int)ELevelStatus.ELS_Reached, kLevels.GetStatusByID(1));

        // the chapter's reward box (UITuitu.OnProgressBarDearler): the claim, then its new status
        GameEvent kClaim = new GameEvent();
        kClaim.intparam = new List<int>();
        kClaim.intparam.Add(1);
        // Sends the same claim the reward box sends, with reward id 1; the fake server answers
        // with Received_Yes.
        Game.Instance().GetNetMsgSender().Send(kClaim, ProtocolType.CS_TUITU_REWARD_REQUEST);
        Assert.True(m_kRun.RunUntil(delegate() { return kLevels.GetStatusByID(1) == (int)ELevelStatus.ELS_Received_Yes; }));

        kLevels.ResetDirtyFlag();
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)ProtocolType.SC_LEVEL_STATUS_CHANGE, 1, (int)ELevelStatus.ELS_Received_No));
        Assert.True(m_kRun.RunUntil(delegate() { return kLevels.GetStatusByID(1) == (int)ELevelStatus.ELS_Received_No; }));
        // Leaves the dirty flag cleared for the tests that follow.
        kLevels.ResetDirtyFlag();
    }

    [Fact]
    public void LevelBroadcastsBecomeTextsNamingTheLevel()
    {
        m_kRun.Login();
        SYSBroadcastSystem kBroadcasts = Singleton<SYSBroadcastSystem>.Instance();
        int nCount = kBroadcasts.GetBroadcastListCount();
        string strText = null;

        // a critical reward on map 5: its first level row names the chapter, a normal one
        GameEvent kEvent = Event((int)EGameEvent.GE_Broadcast, (int)EBroadcastCode.EBC_ADVANCE_LEVEL_BAOJI, 5);
        kEvent.strparam = new List<string>();
        kEvent.strparam.Add("Liu Bei");
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kEvent);
        Assert.True(m_kRun.RunUntil(delegate() { return kBroadcasts.GetBroadcastListCount() > nCount; }));
        // The text comes back through the ref argument; FinishOneText then ends that text before
        // the next one.
        kBroadcasts.PopOneBroadcastText(ref strText);
        Assert.Equal("Liu Bei won a critical reward in Chapter 1 (normal)!", strText);
        kBroadcasts.FinishOneText();

        // a level boss beaten: the boss row's level names the section
        kEvent.intparam = new List<int>(new int[] { (int)EBroadcastCode.EBC_LEVEL_BOSS_FIGHT, 3001 });
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kEvent);
        Assert.True(m_kRun.RunUntil(delegate() { return kBroadcasts.GetBroadcastListCount() > nCount; }));
        kBroadcasts.PopOneBroadcastText(ref strText);
        Assert.Equal("Liu Bei defeated the boss of 2-1 Hulao Gate!", strText);
        kBroadcasts.FinishOneText();

        // an unknown boss, or a broadcast without its name, gives no text
        kEvent.intparam = new List<int>(new int[] { (int)EBroadcastCode.EBC_LEVEL_BOSS_FIGHT, 9999 });
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kEvent);
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GE_Broadcast, (int)EBroadcastCode.EBC_ADVANCE_LEVEL_BAOJI, 5));
        m_kRun.Frames(20);
        Assert.Equal(nCount, kBroadcasts.GetBroadcastListCount());
    }

    [Fact]
    public void LevelEnemyStrengthIsTwiceItsWarriorsSums()
    {
        // These checks need no login. Level 0 is 2 × (30 + 20 + 40) = 180, level 3001 is 2 × 2 ×
        // 3250 = 13000, and an unknown level gives 0.
        Assert.Equal(180, Singleton<SYSLevelSystem>.Instance().GetLevelNPCZhanli(0));
        Assert.Equal(2 * 2 * (150 + 100 + 3000), Singleton<SYSLevelSystem>.Instance().GetLevelNPCZhanli(3001));
        Assert.Equal(0, Singleton<SYSLevelSystem>.Instance().GetLevelNPCZhanli(424242));
    }
}
