/*
 * These tests drive one shared game run against a simulated server: they push server messages, run
 * frames until the client shows the result, and then check the client's state and the requests it
 * sent back. Event builds the game events the server pushes. PushStage and OpenArena each push a
 * message and wait until its effect is visible, so anything after them sees settled state. Because
 * the run and its singletons outlive each test, several tests close their screens and set the
 * season back to not open before they end.
 */
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit never runs tests of one collection in parallel, so these tests and the others in "Game"
/// take turns on the same run.
/// </summary>
[Collection("Game")]
public class CompetitorTests
{
    /// <summary>
    /// Given by xUnit through the constructor; the login, singletons and server counts it holds
    /// carry over from earlier tests.
    /// </summary>
    GameRun m_kRun;

    public CompetitorTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    /// <summary>
    /// The numbers keep their order in intparam; for example, Event(type, 1, 0, 0, 4) gives a list
    /// of four numbers whose fourth is 4.
    /// </summary>
    GameEvent Event(int nType, params int[] arrParams)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.eventtype = nType;
        kEvent.intparam = new List<int>(arrParams);
        return kEvent;
    }

    /// <summary>
    /// The server's news of the season's stage (the stage in the fourth number).
    /// </summary>
    void PushStage(ECompetitorStage eStage)
    {
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GE_Competitor_State, 1, 0, 0, (int)eStage));
        // The assertion fails if the run stops before the client reports the pushed stage, so
        // callers can rely on the stage being applied.
        Assert.True(m_kRun.RunUntil(delegate() { return Singleton<SYSCompetitor>.Instance().GetWorldCupStage() == eStage; }));
    }

    UIArena OpenArena()
    {
        PanelAssets.GiveWaitOverlay();
        PanelAssets.Give<UIPortraitById>("UI/UIPortrait_Prefab");
        PanelAssets.Give<UITitle>("UI/UI_TITLE_Prefab");
        ArenaAesst kArena = new ArenaAesst();
        kArena.iArenaLevel = 1;
        kArena.iBattleCount = 5;
        // The flag is read before the push, so the wait detects that this asset was handled
        // whatever value the flag had before.
        int nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ArenaAesst);
        m_kRun.Server.Push((int)ProtocolType.SC_ARENA_ASSET, kArena);
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ArenaAesst) != nDirty; }));
        // The delegate fills the panel's atlas field with five UIAtlas children before the panel
        // is returned.
        UIArena kPanel = PanelAssets.Open<UIArena>(delegate(UIArena k) { k.m_kArrBgAtlas = PanelAssets.Children<UIAtlas>(k, 5); });
        // Three frames let the new panel run its start-up and fill its labels.
        m_kRun.Frames(3);
        return kPanel;
    }

    static void Click(GameObject kButton)
    {
        // Calls the listener's click handler directly with the button as sender, so no input
        // system is needed.
        UIEventListener.Get(kButton).onClick(kButton);
    }

    [Fact]
    public void TheArenasTeamButtonAsksForTheSeasonsTeamsWhileTeamsAreBuilt()
    {
        m_kRun.Login();
        PushStage(ECompetitorStage.ECOMP_STAGE_BUILD_TEAM);
        // Counted before the arena opens, so the check after the click isolates exactly one query
        // from the button.
        int nQueries = m_kRun.ReceivedCount(ProtocolType.CS_COMPETITOR_TEAM_QUERY);
        UIArena kArena = OpenArena();
        Assert.Equal("Teams are being built.", kArena.m_kLabSuperPVPState.text);

        Click(kArena.m_kBtnSuperPVP);
        SYSCompetitor kCompetitor = Singleton<SYSCompetitor>.Instance();
        Assert.True(m_kRun.RunUntil(delegate() { return Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_WorldCup_Team); }));
        Assert.Equal(nQueries + 1, m_kRun.ReceivedCount(ProtocolType.CS_COMPETITOR_TEAM_QUERY));

        // the player's team, and everyone by rank: team members and free players told apart
        Assert.Equal("Cao Cao", kCompetitor.GetMyCompetitorTeam().members[0].playerName);
        List<WorldCupMember> kMembers = kCompetitor.GetCompetitorMember();
        // Members come by rank; the ids below follow the same order, so 20002 is Sun Quan, 10001
        // Cao Cao and 20003 Tester.
        Assert.Equal(new string[] { "Sun Quan", "Cao Cao", "Tester" }, new string[] { kMembers[0].name, kMembers[1].name, kMembers[2].name });
        Assert.Equal("[f64848]free[-]", kMembers[0].state);
        Assert.Equal("[73ff72]in a team[-]", kMembers[2].state);
        Assert.Equal(new List<int> { 20002, 10001, 20003 }, kCompetitor.GetCompetitorMemberId());

        // The screen is closed, the arena is destroyed and the stage is set back to not open, so
        // later tests start from a closed season.
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_WorldCup_Team, false);
        Object.Destroy(kArena.gameObject);
        PushStage(ECompetitorStage.ECOMP_STAGE_NOT_OPEN);
    }

    [Fact]
    public void EachStageOfTheSeasonAnswersTheTeamButtonItsOwnWay()
    {
        m_kRun.Login();
        GivenAssets kNotices = new GivenAssets();
        kNotices.GiveMessageBoxes();
        UIArena kArena = OpenArena();
        // Counted after the arena opens; the final check shows that no click and no short stage
        // event below sent a team query.
        int nQueries = m_kRun.ReceivedCount(ProtocolType.CS_COMPETITOR_TEAM_QUERY);

        // the city's camera (the scene is an engine asset), which the contest's screen turns off
        GameObject kCamera = new GameObject("Main Camera");
        kCamera.AddComponent<Camera>();
        // The tag is what makes this camera the main one; the check after closing the contest
        // screen shows it is turned back on.
        kCamera.tag = "MainCamera";

        // the contest open: its screen; then the waits and the closed season: their notices
        PushStage(ECompetitorStage.ECOMP_STAGE_OPENED);
        Assert.True(Singleton<SYSCompetitor>.Instance().IsWorldCupFight());
        Click(kArena.m_kBtnSuperPVP);
        Assert.True(Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_Competitor));
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Competitor, false);
        Assert.True(kCamera.GetComponent<Camera>().enabled);
        Object.Destroy(kCamera);

        // In every stage after this, a click shows a notice instead of a screen, and each notice
        // is looked for among the message boxes.
        PushStage(ECompetitorStage.ECOMP_STAGE_WAIT_BUILD_TEAM);
        Assert.False(Singleton<SYSCompetitor>.Instance().IsWorldCupFight());
        Click(kArena.m_kBtnSuperPVP);
        Assert.True(PanelAssets.Messages().Contains(ConstString.UI_WorldCup_Notice23));
        PushStage(ECompetitorStage.ECOMP_STAGE_WAIT_CUPTEAM);
        Click(kArena.m_kBtnSuperPVP);
        Assert.True(PanelAssets.Messages().Contains(ConstString.UI_WorldCup_Notice06));
        PushStage(ECompetitorStage.ECOMP_STAGE_NOT_OPEN);
        Click(kArena.m_kBtnSuperPVP);
        Assert.True(PanelAssets.Messages().Contains(ConstString.UI_WorldCup_Notice07));
        // With the season closed, the arena's label text is Notice03.
        Assert.Equal(ConstString.UI_WorldCup_Notice03, Singleton<SYSCompetitor>.Instance().GetSuperPVPString());

        // a stage news without its stage changes nothing
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GE_Competitor_State, 1, 0, 0));
        // A fixed number of frames, not a wait, because nothing is expected to change; the stage
        // stays not open.
        m_kRun.Frames(20);
        Assert.Equal(ECompetitorStage.ECOMP_STAGE_NOT_OPEN, Singleton<SYSCompetitor>.Instance().GetWorldCupStage());
        Assert.Equal(nQueries, m_kRun.ReceivedCount(ProtocolType.CS_COMPETITOR_TEAM_QUERY));

        // Drops the message boxes given at the start of the test.
        kNotices.Dispose();
        Object.Destroy(kArena.gameObject);
        m_kRun.Frames(2);
    }

    [Fact]
    public void ATeamNameIsCheckedBeforeItIsAskedForAndARefusalIsTold()
    {
        m_kRun.Login();
        PanelAssets.GiveWaitOverlay();
        SYSCompetitor kCompetitor = Singleton<SYSCompetitor>.Instance();
        GivenAssets kNotices = new GivenAssets();
        kNotices.GiveMessageBoxes();

        // no spaces, quotes or slashes; one to eight letters in this channel's Japanese
        Assert.Equal(RegionLanguage.Japanese, Singleton<SdkInterface>.Instance().Data.Language);
        Assert.Equal(ConstString.UI_WorldCup_Notice14, kCompetitor.OnCheckTeamName("Tiger Tm"));
        Assert.Equal(ConstString.UI_WorldCup_Notice14, kCompetitor.OnCheckTeamName("Tiger/Tm"));
        Assert.Equal("A team name has 1 to 8 letters.", kCompetitor.OnCheckTeamName("TigerGuard"));
        Assert.Equal(string.Empty, kCompetitor.OnCheckTeamName("Tigers"));

        // a new team: its answer refreshes the open team screen (not a new one)
        bool bRefreshed = false;
        MessageHandler kRefresh = delegate() { bRefreshed = true; };
        // The listener is added before the request so the refresh cannot be missed, and it is
        // removed afterwards so later tests are not affected.
        MessageHelper.AddListener(MessageName.MN_WorldCup_TeamInfo, kRefresh);
        kCompetitor.OnReqCompetitorCreateTeam("Tigers");
        Assert.True(m_kRun.RunUntil(delegate() { return bRefreshed; }));
        MessageHelper.RemoveListener(MessageName.MN_WorldCup_TeamInfo, kRefresh);
        // The newest create request carries the name as its first string.
        Assert.Equal("Tigers", m_kRun.Received<GameEvent>(ProtocolType.CS_COMPETITOR_TEAM_CREATE)[m_kRun.ReceivedCount(ProtocolType.CS_COMPETITOR_TEAM_CREATE) - 1].strparam[0]);
        Assert.False(Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_WorldCup_Team));
        Assert.Equal("Tester", kCompetitor.GetMyCompetitorTeam().members[0].playerName);

        // joining a team the server refuses
        kCompetitor.OnReqCompetitorJoinTeam(3);
        Assert.True(m_kRun.RunUntil(delegate() { return PanelAssets.Messages().Contains(ConstString.UI_WorldCup_Notice16); }));
        // The join request carries only the team id, so its numbers are exactly { 3 }.
        Assert.Equal(new List<int> { 3 }, m_kRun.Received<GameEvent>(ProtocolType.CS_COMPETITOR_TEAM_JOIN)[m_kRun.ReceivedCount(ProtocolType.CS_COMPETITOR_TEAM_JOIN) - 1].intparam);
        kNotices.Dispose();
    }

    [Fact]
    public void RecordsAreTakenOnceInOrderAndTheNewestThirtyKept()
    {
        m_kRun.Login();
        SYSCompetitor kCompetitor = Singleton<SYSCompetitor>.Instance();
        // The list is cleared and the index zeroed so the first request starts from 0.
        kCompetitor.m_kBattleRecordList.Clear();
        kCompetitor.m_iMaxBattleIndex = 0;

        // asked from the newest one kept (none yet): records 5 and 6
        kCompetitor.ReqBattleInfo();
        Assert.True(m_kRun.RunUntil(delegate() { return kCompetitor.m_kBattleRecordList.Count == 2; }));
        Assert.Equal(new List<int> { 0 }, m_kRun.Received<GameEvent>(ProtocolType.CS_COMPETITOR_REQ_BATTLE_INFO)[m_kRun.ReceivedCount(ProtocolType.CS_COMPETITOR_REQ_BATTLE_INFO) - 1].intparam);
        // asked again from record 6: the same two are not taken twice
        int nDirty = kCompetitor.m_iCompetitorDirtyFlag;
        kCompetitor.ReqBattleInfo();
        Assert.True(m_kRun.RunUntil(delegate() { return kCompetitor.m_iCompetitorDirtyFlag != nDirty; }));
        Assert.Equal(new List<int> { 6 }, m_kRun.Received<GameEvent>(ProtocolType.CS_COMPETITOR_REQ_BATTLE_INFO)[m_kRun.ReceivedCount(ProtocolType.CS_COMPETITOR_REQ_BATTLE_INFO) - 1].intparam);
        Assert.Equal(2, kCompetitor.m_kBattleRecordList.Count);

        // 40 more: the newest 30 stay
        CompetitorInfo kMore = new CompetitorInfo();
        // Forty records, ids 7 to 46; with the two kept, that is 42, and keeping the newest 30
        // leaves ids 17 to 46, so the first is 17.
        for (uint i = 7; i < 47; i++)
        {
            CompetitorData kRecord = new CompetitorData();
            kRecord.id = i;
            kMore.kCompetitorInfo.Add(kRecord);
        }
        m_kRun.Server.Push((int)ProtocolType.SC_COMPETITOR_BATTLE_INFO, kMore);
        Assert.True(m_kRun.RunUntil(delegate() { return kCompetitor.m_iMaxBattleIndex == 46; }));
        Assert.Equal(30, kCompetitor.m_kBattleRecordList.Count);
        Assert.Equal(17u, kCompetitor.m_kBattleRecordList[0].id);

        // the season's points come with three numbers, or not at all
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GE_Competitor_Aesset, 120, 3, 1));
        Assert.True(m_kRun.RunUntil(delegate() { return kCompetitor.m_iCompetitotPoint == 120; }));
        // A single number lacks the other two, so the points stay 120 after twenty frames.
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GE_Competitor_Aesset, 80));
        m_kRun.Frames(20);
        Assert.Equal(120, kCompetitor.m_iCompetitotPoint);
    }
}
