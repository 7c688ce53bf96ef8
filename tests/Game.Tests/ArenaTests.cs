using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test in the "Game" collection receives the same GameRun, so login state, singletons and
/// received requests carry over from one test to the next.
/// </summary>
[Collection("Game")]
public class ArenaTests
{
    GameRun m_kRun;

    public ArenaTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    /// <summary>
    /// Supplies the wait overlay and the portrait and title prefabs under the paths given, and must
    /// run before the arena panel opens.
    /// </summary>
    static void ArenaPrefabs()
    {
        PanelAssets.GiveWaitOverlay();
        PanelAssets.Give<UIPortraitById>("UI/UIPortrait_Prefab");
        PanelAssets.Give<UITitle>("UI/UI_TITLE_Prefab");
    }

    /// <summary>
    /// Pushes an arena asset for season 1 and returns only once the client has handled it. The
    /// dirty flag for DTI_ArenaAesst is read before the push and then waited on until it differs,
    /// which works whatever value the flag already had.
    /// </summary>
    void PushArena(int nLevel, int nPoints, int nBattles)
    {
        ArenaAesst kArena = new ArenaAesst();
        kArena.iArenaLevel = nLevel;
        kArena.iArenaPoint = nPoints;
        kArena.iBattleCount = nBattles;
        kArena.iCurSeasonID = 1;
        int nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ArenaAesst);
        m_kRun.Server.Push((int)ProtocolType.SC_ARENA_ASSET, kArena);
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ArenaAesst) != nDirty; }));
    }

    /// <summary>
    /// Calls the button's onClick delegate directly, so the panel's handler runs at once within the
    /// same frame.
    /// </summary>
    static void Click(GameObject kButton)
    {
        UIEventListener.Get(kButton).onClick(kButton);
    }

    [Fact]
    public void AnOpponentIsFoundFromTheCompetitorButtonAndShown()
    {
        m_kRun.Login();
        ArenaPrefabs();
        PushArena(1, 40, 5);
        int nRequests = m_kRun.ReceivedCount(ProtocolType.CS_ARENA_FIND_TARGET);

        // The callback sets the panel's background atlas array to five UIAtlas children before
        // frames run.
        UIArena kArena = PanelAssets.Open<UIArena>(delegate(UIArena kPanel) { kPanel.m_kArrBgAtlas = PanelAssets.Children<UIAtlas>(kPanel, 5); });
        m_kRun.Frames(3);
        Assert.EndsWith(":5", kArena.m_kLabBaseLeftBattleCount.text);
        // With 40 points pushed and a shown cap of 100, the label reads "40/100" and the slider
        // reads 0.4, checked to three decimals.
        Assert.Equal("40/100", kArena.m_kLabPoint.text);
        Assert.Equal(0.4f, kArena.m_kBaseProgressBattlePoint.sliderValue, 3);

        Click(kArena.m_kBtnCompetitor);
        Assert.True(m_kRun.RunUntil(delegate() { return kArena.m_kLabFindName.text == "Cao Cao"; }));
        // The competitor button's request carries the single int 0.
        Assert.Equal(new int[] { 0 }, m_kRun.Received<GameEvent>(ProtocolType.CS_ARENA_FIND_TARGET)[nRequests].intparam.ToArray());
        Assert.EndsWith("Guan Yu", kArena.m_kLabWuJiang[0].text);
        Assert.Equal("Huang Zhong", kArena.m_kLabWuJiang[1].text);
        Assert.False(kArena.m_kLabWuJiang[2].gameObject.activeSelf);
        Assert.EndsWith("Bronze I", kArena.m_kLabBattleLevel.text);

        // The two frames let the destroyed panel go before the next test opens one.
        Object.Destroy(kArena.gameObject);
        m_kRun.Frames(2);
    }

    /// <summary>
    /// Opens the panel the same way as the first test and lets three frames fill its labels.
    /// </summary>
    UIArena OpenArena()
    {
        UIArena kArena = PanelAssets.Open<UIArena>(delegate(UIArena kPanel) { kPanel.m_kArrBgAtlas = PanelAssets.Children<UIAtlas>(kPanel, 5); });
        m_kRun.Frames(3);
        return kArena;
    }

    [Fact]
    public void AnotherOpponentIsAskedForAfterItsWaitAndOnlyWithBattlesLeft()
    {
        m_kRun.Login();
        ArenaPrefabs();
        PushArena(1, 40, 5);
        // Provides the message boxes the notices need; it is disposed at the end of the test.
        GivenAssets kNotices = new GivenAssets();
        kNotices.GiveMessageBoxes();
        int nFinds = m_kRun.ReceivedCount(ProtocolType.CS_ARENA_FIND_TARGET);
        int nBattles = m_kRun.ReceivedCount(ProtocolType.CS_ARENA_DO_BATTLE);
        UIArena kArena = OpenArena();

        // the change button asks for another opponent, not for the fight
        Click(kArena.m_kBtnChangeTarget);
        Assert.True(m_kRun.RunUntil(delegate() { return kArena.m_kLabFindName.text == "Cao Cao"; }));
        Assert.Equal(nFinds + 1, m_kRun.ReceivedCount(ProtocolType.CS_ARENA_FIND_TARGET));
        // pressed again at once: nothing (six seconds between asks)
        Click(kArena.m_kBtnChangeTarget);
        m_kRun.Frames(10);
        Assert.Equal(nFinds + 1, m_kRun.ReceivedCount(ProtocolType.CS_ARENA_FIND_TARGET));

        // no battle left: the change and the competitor buttons tell so and ask nothing
        PushArena(1, 40, 0);
        // Waits past the six-second gap between asks: at a fixedDeltaTime of 0.02 this is 325
        // frames, because the cast truncates.
        m_kRun.Frames((int)(6.5f / Time.fixedDeltaTime));
        Click(kArena.m_kBtnChangeTarget);
        Click(kArena.m_kBtnStrongCompetitor);
        // Both buttons are pressed with no battles left, so the count-not-enough notice must
        // appear.
        Assert.True(PanelAssets.Messages().Contains(ConstString.UI_Arena_CountNotEnough));
        m_kRun.Frames(10);
        Assert.Equal(nFinds + 1, m_kRun.ReceivedCount(ProtocolType.CS_ARENA_FIND_TARGET));
        // The battle request count is unchanged as well, so the strong-competitor button sent
        // nothing.
        Assert.Equal(nBattles, m_kRun.ReceivedCount(ProtocolType.CS_ARENA_DO_BATTLE));

        kNotices.Dispose();
        Object.Destroy(kArena.gameObject);
        m_kRun.Frames(2);
    }

    [Fact]
    public void TheArenaFightIsPlayedFromTheFormationsRequestAndReported()
    {
        m_kRun.Login();
        Battles.PrepareScene();
        int nReports = m_kRun.ReceivedCount(ProtocolType.CS_REAL_BATTLE_INFO);
        // the formation screen's fight button for an arena battle (UIBuzhenMain.Fight)
        Singleton<SYSEventSystem>.Instance().SendGameEvent(CommandID.ARENA_BATTLE_COMBAT_START, 0);
        Battles.WaitForBattlefield(m_kRun);
        UIBattleResult kResult = Battles.WaitForResult(m_kRun);

        Assert.Equal((int)EBattleType.EBT_Arena_PVP, Singleton<SYSBattleSystem>.Instance().GetBattleType());
        // The blue side's first warrior is the arena opponent's, with csvid 2.
        Assert.Equal(2, Singleton<SYSBattleSystem>.Instance().GetBattleWarrior(ESide.SIDE_Blue)[0].csvid);
        Assert.True(kResult.m_kPanelWin.activeSelf);
        Assert.True(m_kRun.RunUntil(delegate() { return m_kRun.ReceivedCount(ProtocolType.CS_REAL_BATTLE_INFO) > nReports; }));
        GameEvent kReport = m_kRun.Received<GameEvent>(ProtocolType.CS_REAL_BATTLE_INFO)[nReports];
        Assert.Equal((int)EBattleType.EBT_Arena_PVP, kReport.eventtype);
        Assert.Equal("arena-battle", kReport.strparam[0]);
        // As in the level report, intparam[1] is the win flag, so 1 means the red side won.
        Assert.Equal(1, kReport.intparam[1]);
        Battles.CloseResult(m_kRun);
    }

    /// <summary>
    /// Builds a game event of the given type whose int parameters are copied into a new list.
    /// </summary>
    GameEvent Event(int nType, params int[] arrParams)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.eventtype = nType;
        kEvent.intparam = new List<int>(arrParams);
        return kEvent;
    }

    [Fact]
    public void ALevelUpNeedsTheLevelBelowAndABuyIsRefusedWithItsReason()
    {
        m_kRun.Login();
        SYSArenaSystem kArena = Singleton<SYSArenaSystem>.Instance();
        GivenAssets kNotices = new GivenAssets();
        kNotices.GiveMessageBoxes();

        // Bronze II from Bronze I: the level-up show, same kind of grade (no outline)
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GEVENT_ARENLEVELUP, 2));
        Assert.True(m_kRun.RunUntil(delegate() { return kArena.m_iShowLevelUp == 2; }));
        Assert.True(kArena.m_bShowFX);
        Assert.False(kArena.m_bShowOutLineFX);
        // Silver I from Bronze II: a new kind of grade
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GEVENT_ARENLEVELUP, 3));
        Assert.True(m_kRun.RunUntil(delegate() { return kArena.m_iShowLevelUp == 3; }));
        Assert.True(kArena.m_bShowOutLineFX);
        // Silver II from Silver I, and the top grade from the one below it
        kArena.m_bShowOutLineFX = false;
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GEVENT_ARENLEVELUP, 4));
        Assert.True(m_kRun.RunUntil(delegate() { return kArena.m_iShowLevelUp == 4; }));
        Assert.False(kArena.m_bShowOutLineFX);
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GEVENT_ARENLEVELUP, 8));
        Assert.True(m_kRun.RunUntil(delegate() { return kArena.m_iShowLevelUp == 8; }));
        Assert.True(kArena.m_bShowOutLineFX);
        // the first level, and one the table lacks, show nothing
        kArena.m_iShowLevelUp = 0;
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GEVENT_ARENLEVELUP, 1));
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GEVENT_ARENLEVELUP, 9));
        m_kRun.Frames(20);
        Assert.Equal(0, kArena.m_iShowLevelUp);
        // Clears the flags left on the shared singleton so later tests start without them.
        kArena.m_bShowFX = false;
        kArena.m_bShowOutLineFX = false;

        // buying battles at the daily limit (the server's answer), or refused otherwise
        Singleton<SYSEventSystem>.Instance().SendGameEvent(GameEventID.ACTIVITY_ARENA_BATTLECOUNT, 0);
        Assert.True(m_kRun.RunUntil(delegate() { return PanelAssets.Messages().Contains(ConstString.ArenaCantBuyMaxChance); }));
        // A chance answer carrying 0 is the refusal, which gives the can't-buy notice.
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GEVENT_ARENGETCHANCE, 0));
        Assert.True(m_kRun.RunUntil(delegate() { return PanelAssets.Messages().Contains(ConstString.ArenaCantBuyChance); }));
        kNotices.Dispose();
    }

    [Fact]
    public void BattleRecordsKeepTheRealOnesAndArenaBroadcastsGoToTheArena()
    {
        m_kRun.Login();
        SYSArenaSystem kArena = Singleton<SYSArenaSystem>.Instance();
        ArenaBattleRecordInfo kRecords = new ArenaBattleRecordInfo();
        ArenaBattleRecord kWon = new ArenaBattleRecord();
        kWon.iID = 7;
        kWon.strName = "Cao Cao";
        kWon.iPoint = 15;
        kWon.iCardSoul = 30;
        kRecords.kBattleInfo.Add(kWon);
        // The second record is left at its defaults, and only the filled one is kept, which gives
        // the count of 1.
        kRecords.kBattleInfo.Add(new ArenaBattleRecord());
        m_kRun.Server.Push((int)ProtocolType.SC_ARENA_BATTLE_RECORD, kRecords);
        Assert.True(m_kRun.RunUntil(delegate() { return kArena.m_iArenaInfoList.Count == 1; }));
        Assert.Equal("Cao Cao", kArena.m_iArenaInfoList[0].m_strTargetName);
        Assert.Equal(15, kArena.m_iArenaInfoList[0].m_iPoint);

        // the arena's broadcasts are the arena screen's, not the common ones
        int nCommon = Singleton<SYSBroadcastSystem>.Instance().GetBroadcastListCount();
        GameEvent kStreak = Event((int)EGameEvent.GE_Broadcast, (int)EBroadcastText.BROADCAST_ARENA_BATTLE_STREAKWIN, 5);
        kStreak.strparam = new List<string>();
        kStreak.strparam.Add("Liu Bei");
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kStreak);
        GameEvent kLevelUp = Event((int)EGameEvent.GE_Broadcast, (int)EBroadcastText.BROADCAST_ARENA_BATTLE_LEVELUP, 3);
        // Both events share the one name list.
        kLevelUp.strparam = kStreak.strparam;
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kLevelUp);
        // a grade the table lacks says nothing
        kLevelUp.intparam[1] = 9;
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kLevelUp);
        // Two notices are waited for, then ten more frames let a third one arrive if it were going
        // to.
        Assert.True(m_kRun.RunUntil(delegate() { return kArena.m_iArenaNoticeList.Count >= 2; }));
        m_kRun.Frames(10);
        string strText = null;
        // Texts pop in the order they were pushed, and the third pop returns false because grade 9
        // added nothing.
        Assert.True(kArena.PopOneBroadcastText(ref strText));
        Assert.Equal("Liu Bei won 5 arena battles in a row!", strText);
        Assert.True(kArena.PopOneBroadcastText(ref strText));
        Assert.Equal("Liu Bei rose to Silver I!", strText);
        Assert.False(kArena.PopOneBroadcastText(ref strText));
        Assert.Equal(nCommon, Singleton<SYSBroadcastSystem>.Instance().GetBroadcastListCount());
    }
}
