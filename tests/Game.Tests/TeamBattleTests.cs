using System;
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Xunit;

/// <summary>
/// Team battle: the activity (SYSActivityTeamBattle, activity 1701) that opens the team screen
/// or the queue by the team's state; the team's room (SYSGuildTeamBattleSystem: create, queue,
/// invitations, kicks, leaving); and the cup teams of the team season (SYSTeamBattleSystem), read
/// from the cup web endpoint.
/// </summary>
[Collection("Game")]
public class TeamBattleTests
{
    const int ActivityId = 1701;
    const uint Me = 10001;

    GameRun m_kRun;

    public TeamBattleTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    static SYSGuildTeamBattleSystem Team()
    {
        return Singleton<SYSGuildTeamBattleSystem>.Instance();
    }

    int Dirty(DataTypeIndex eIndex)
    {
        return PlayerData.Instance().GetDataDirtyFlag(eIndex);
    }

    /// <summary>
    /// Pushes a message and waits for the dirty flag it raises.
    /// </summary>
    void Push(ProtocolType eType, object kMessage, DataTypeIndex eRaised)
    {
        int nDirty = Dirty(eRaised);
        m_kRun.Server.Push((int)eType, kMessage);
        Assert.True(m_kRun.RunUntil(() => Dirty(eRaised) != nDirty), "no " + eRaised + " after " + eType);
    }

    static GameEvent Result(params int[] kParams)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.intparam.AddRange(kParams);
        return kEvent;
    }

    static SCNotifyGlobalRoomInfo Room(uint nRoom, params uint[] kMembers)
    {
        SCNotifyGlobalRoomInfo kRoom = new SCNotifyGlobalRoomInfo();
        kRoom.room_id = nRoom;
        kRoom.master_id = kMembers.Length > 0 ? kMembers[0] : 0;
        kRoom.player_list = new GlobalWarRoomMemberList();
        foreach (uint nMember in kMembers)
        {
            GlobalWarRoomMemberInfo kInfo = new GlobalWarRoomMemberInfo();
            kInfo.player_id = nMember;
            kInfo.name = "P" + nMember;
            kRoom.player_list.member_list.Add(kInfo);
        }
        return kRoom;
    }

    /// <summary>
    /// The player leaves any room, as the server confirms it.
    /// </summary>
    void NoTeam()
    {
        Push(ProtocolType.SC_GLOBAL_QUIT_ROOM, Result(0), DataTypeIndex.DTI_GuildTeamBattle_LeaveTeam);
        Assert.Null(Team().GetTeamInfo());
    }

    void PushActivities(params int[] kIds)
    {
        ActivityInfo kInfo = new ActivityInfo();
        foreach (int nId in kIds)
        {
            ActivityInfoData kData = new ActivityInfoData();
            kData.iID = nId;
            kData.inextclosetime = 4000000000L;
            kInfo.kActivityInfo.Add(kData);
        }
        int nDirty = Singleton<SYSActivitySystem>.Instance().GetDirtyFlag();
        m_kRun.Server.Push((int)ProtocolType.SC_ACTIVITY_INFO, kInfo);
        Assert.True(m_kRun.RunUntil(() => Singleton<SYSActivitySystem>.Instance().GetDirtyFlag() != nDirty));
    }

    /// <summary>
    /// The activity's button: the join request, and the server's activity event back.
    /// </summary>
    void JoinActivity()
    {
        int nSent = m_kRun.ReceivedCount(ProtocolType.CS_ACTIVITY_EVENT);
        Singleton<SYSActivitySystem>.Instance().JoinActivity(ActivityId);
        Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_ACTIVITY_EVENT) > nSent));
        List<GameEvent> kSent = m_kRun.Received<GameEvent>(ProtocolType.CS_ACTIVITY_EVENT);
        Assert.Equal(new List<int> { ActivityId }, kSent[kSent.Count - 1].intparam);
        GameEvent kEvent = new GameEvent();
        kEvent.eventtype = (int)EGameEvent.GE_Activity;
        kEvent.intparam.Add(ActivityId);
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kEvent);
    }

    [Fact]
    public void TeamBattleActivityOpensTheTeamScreenAndTheTeamQueuesForAMatch()
    {
        m_kRun.Login();
        UIManager kUI = Singleton<UIManager>.Instance();
        NoTeam();
        PushActivities(ActivityId);
        try
        {
            // No team yet: the activity opens the team screen, which asks for the player's room.
            JoinActivity();
            Assert.True(m_kRun.RunUntil(() => kUI.GetTeamBattleFlag()));
            int nAsked = m_kRun.ReceivedCount(ProtocolType.CS_REQ_GLOBAL_WAR_ROOM_INFO);
            Team().OnReqTeamBattleWarInfo();
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_REQ_GLOBAL_WAR_ROOM_INFO) > nAsked));
            Push(ProtocolType.SC_NOTIFY_GLOBAL_ROOM_INFO, Room(0), DataTypeIndex.DTI_GuildTeamBattle_TeamInfo);
            Assert.Equal((int)ERoomState.ERS_NoTeam, Team().GetTeamInfoState());

            // Create: the player leads a room that is preparing.
            int nInfo = Dirty(DataTypeIndex.DTI_GuildTeamBattle_TeamInfo);
            Team().OnReqCreateTeam();
            Assert.True(m_kRun.RunUntil(() => Team().GetTeamInfo().room_id == 5));
            Assert.Equal((int)TeamBattleState.TBS_Preparing, Team().GetTeamInfoState());
            Assert.Equal(Me, Team().GetTeamInfo().master_id);

            // Apply: the room queues from the server's start time.
            Team().OnReqApply();
            Assert.True(m_kRun.RunUntil(() => Team().GetTeamInfo().start_match_time != 0));
            Assert.Equal((int)TeamBattleState.TBS_Queuing, Team().GetTeamInfoState());
            kUI.CloseTeamBattleUI();

            // Back through the activity while queuing: the waiting screen.
            JoinActivity();
            Assert.True(m_kRun.RunUntil(() => kUI.GetTeamBattleWaitingFlag()));
            Assert.False(kUI.GetTeamBattleFlag());
            kUI.CloseTeamBattleWaitingUI();

            // A match is found (the war's first stage): the team is fighting, and the activity
            // asks for the war instead.
            SCGlobalWarNotifyStage kStage = new SCGlobalWarNotifyStage();
            kStage.stage_idx = (uint)EStageType.EST_Bidding;
            kStage.stage_end_time = 1700000500;
            Push(ProtocolType.SC_NOTIFY_GLOBAL_WAR_STAGE, kStage, DataTypeIndex.DTI_GuildTeamBattle_Start);
            Assert.Equal((int)TeamBattleState.TBS_Gaming, Team().GetTeamInfoState());
            int nWar = m_kRun.ReceivedCount(ProtocolType.CS_REQ_GLOBAL_WAR_INFO);
            JoinActivity();
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_REQ_GLOBAL_WAR_INFO) > nWar));

            // Leaving the room ends the team.
            int nLeft = Dirty(DataTypeIndex.DTI_GuildTeamBattle_LeaveTeam);
            Team().OnReqLeaveTeam();
            Assert.True(m_kRun.RunUntil(() => Dirty(DataTypeIndex.DTI_GuildTeamBattle_LeaveTeam) != nLeft));
            Assert.Null(Team().GetTeamInfo());
            Assert.Equal((int)TeamBattleState.TBS_Finished, Team().GetTeamInfoState());
        }
        finally
        {
            kUI.CloseTeamBattleUI();
            kUI.CloseTeamBattleWaitingUI();
            NoTeam();
            PushActivities();
        }
    }

    [Fact]
    public void RefusedRequestsKeepTheTeamAndKicksPutOnlyTheKickedOut()
    {
        m_kRun.Login();
        NoTeam();
        try
        {
            Push(ProtocolType.SC_NOTIFY_GLOBAL_ROOM_INFO, Room(5, Me, 20002), DataTypeIndex.DTI_GuildTeamBattle_TeamInfo);
            Assert.Equal((int)TeamBattleState.TBS_Preparing, Team().GetTeamInfoState());

            // A refused join or leave is told, and the room stays.
            Push(ProtocolType.SC_GLOBAL_ADD_TO_ROOM, Result(3), DataTypeIndex.DTI_GuildTeamBattle_OpreationError);
            Push(ProtocolType.SC_GLOBAL_QUIT_ROOM, Result(2), DataTypeIndex.DTI_GuildTeamBattle_OpreationError);
            Assert.Equal(5u, Team().GetTeamInfo().room_id);

            // The leader's kick of another member leaves the player in the room; its own kick
            // puts the player out.
            int nLeft = Dirty(DataTypeIndex.DTI_GuildTeamBattle_LeaveTeam);
            int nError = Dirty(DataTypeIndex.DTI_GuildTeamBattle_OpreationError);
            m_kRun.Server.Push((int)ProtocolType.SC_GLOBAL_KICKOFF_FROM_ROOM, Result(0, 20002));
            m_kRun.Frames(10);
            Assert.NotNull(Team().GetTeamInfo());
            Assert.Equal(nLeft, Dirty(DataTypeIndex.DTI_GuildTeamBattle_LeaveTeam));
            Assert.Equal(nError, Dirty(DataTypeIndex.DTI_GuildTeamBattle_OpreationError));
            Push(ProtocolType.SC_GLOBAL_KICKOFF_FROM_ROOM, Result(0, (int)Me), DataTypeIndex.DTI_GuildTeamBattle_LeaveTeam);
            Assert.Null(Team().GetTeamInfo());

            // A room pushed without the player in it is a room the player was put out of.
            Push(ProtocolType.SC_NOTIFY_GLOBAL_ROOM_INFO, Room(5, Me, 20002), DataTypeIndex.DTI_GuildTeamBattle_TeamInfo);
            Push(ProtocolType.SC_NOTIFY_GLOBAL_ROOM_INFO, Room(5, 20002), DataTypeIndex.DTI_GuildTeamBattle_LeaveTeam);
            Assert.Null(Team().GetTeamInfo());

            // Leaving the queue: a team of several goes back to preparing, a team of one is over.
            Push(ProtocolType.SC_NOTIFY_GLOBAL_ROOM_INFO, Room(5, Me, 20002), DataTypeIndex.DTI_GuildTeamBattle_TeamInfo);
            Push(ProtocolType.SC_GLOBAL_CANCEL_MATCHING, Result(0), DataTypeIndex.DTI_GuildTeamBattleCancelTeam);
            Push(ProtocolType.SC_NOTIFY_GLOBAL_ROOM_INFO, Room(5, Me), DataTypeIndex.DTI_GuildTeamBattle_TeamInfo);
            Push(ProtocolType.SC_GLOBAL_CANCEL_MATCHING, Result(0), DataTypeIndex.DTI_GuildTeamBattleCancelTeamSingle);

            // A war that ends leaves the team finished until the next room push.
            Team().ClearTeamState();
            Assert.Equal((int)TeamBattleState.TBS_Finished, Team().GetTeamInfoState());
            Push(ProtocolType.SC_NOTIFY_GLOBAL_ROOM_INFO, Room(5, Me), DataTypeIndex.DTI_GuildTeamBattle_TeamInfo);
            Assert.Equal((int)TeamBattleState.TBS_Preparing, Team().GetTeamInfoState());
        }
        finally
        {
            NoTeam();
        }
    }

    [Fact]
    public void TheTeamScreenShowsTheRoomsMembersAgainstItsSize()
    {
        m_kRun.Login();
        NoTeam();
        // The team screen as the team battle's screen holds it (that screen itself stays asleep).
        UITeamBattleTeamInfo kInfo = PanelAssets.Open<UITeamBattleTeamInfo>(kPanel => kPanel.m_kBasePanel.gameObject.SetActive(false));
        try
        {
            Push(ProtocolType.SC_NOTIFY_GLOBAL_ROOM_INFO, Room(5, Me, 20002), DataTypeIndex.DTI_GuildTeamBattle_TeamInfo);
            UITeamBattleTeamInfoItem[] arrRows = null;
            Assert.True(m_kRun.RunUntil(() => (arrRows = kInfo.m_kGrid.GetComponentsInChildren<UITeamBattleTeamInfoItem>()).Length == 2));
            // Two of the five places a room has (CSVGlobalWar row 1); the player's own row in yellow.
            Assert.Equal(string.Format(ConstString.UI_TeamBattle_MemberCount, 2, 5), kInfo.m_kLabTeamCount.text);
            Assert.Contains(arrRows, kRow => kRow.m_kLabName.text == "[fedc6f]P10001");
            Assert.Contains(arrRows, kRow => kRow.m_kLabName.text == "[FFFFFF]P20002");
        }
        finally
        {
            UnityEngine.Object.DestroyImmediate(kInfo.gameObject);
            NoTeam();
        }
    }

    [Fact]
    public void AnInvitationIsAskedAndAcceptingJoinsTheInvitersRoom()
    {
        const string ConfirmBox = "UI/UI_MessageBox_Confirm_Prefab";
        m_kRun.Login();
        NoTeam();
        PanelAssets.Give<UIMessageBoxConfirm>(ConfirmBox);
        try
        {
            GameEvent kInvite = new GameEvent();
            kInvite.intparam.Add(7);
            kInvite.strparam.Add("Leader");
            m_kRun.Server.Push((int)ProtocolType.SC_GLOBAL_INVITE_TO_ROOM, kInvite);
            UIMessageBoxConfirm kAsk = null;
            Assert.True(m_kRun.RunUntil(() => (kAsk = UnityEngine.Object.FindObjectOfType<UIMessageBoxConfirm>()) != null));
            Assert.Equal("Leader invites you into team 7. Join it?", kAsk.m_message.text);

            int nAnswers = m_kRun.ReceivedCount(ProtocolType.CS_REQ_GLOBAL_ANSWER_TO_ENTER_ROOM);
            m_kRun.Frames(1);
            UIEventListener.Get(kAsk.m_confirmBtn).onClick(kAsk.m_confirmBtn);
            Assert.True(m_kRun.RunUntil(() => Team().GetTeamInfo() != null && Team().GetTeamInfo().room_id == 7));
            List<GameEvent> kAnswers = m_kRun.Received<GameEvent>(ProtocolType.CS_REQ_GLOBAL_ANSWER_TO_ENTER_ROOM);
            Assert.Equal(nAnswers + 1, kAnswers.Count);
            Assert.Equal(new List<int> { 7, 1 }, kAnswers[kAnswers.Count - 1].intparam);
            Assert.Equal((int)TeamBattleState.TBS_Preparing, Team().GetTeamInfoState());

            // The leader's own invitation result: a refusal is told, a success is not.
            int nError = Dirty(DataTypeIndex.DTI_GuildTeamBattle_OpreationError);
            m_kRun.Server.Push((int)ProtocolType.SC_GLOBAL_INVITE_TO_ROOM, Result(0));
            Push(ProtocolType.SC_GLOBAL_INVITE_TO_ROOM, Result(4), DataTypeIndex.DTI_GuildTeamBattle_OpreationError);
            Assert.Equal(nError + 1, Dirty(DataTypeIndex.DTI_GuildTeamBattle_OpreationError));
            Assert.Null(UnityEngine.Object.FindObjectOfType<UIMessageBoxConfirm>());
        }
        finally
        {
            PanelAssets.Drop(ConfirmBox);
            NoTeam();
        }
    }

    // ---- the cup teams (web) ----

    const string CupPath = "/cupteam.php";

    /// <summary>
    /// Answers the cup endpoint with strText while fetching through kFetch, and waits for the
    /// data kind's version to move.
    /// </summary>
    void Fetch(string strText, SYSTeamBattleSystem.DataVersion eKind, Action kFetch)
    {
        SYSTeamBattleSystem kCup = SYSTeamBattleSystem.Instance();
        ScenarioWebAnswer kAnswer = new ScenarioWebAnswer();
        kAnswer.m_strText = strText;
        m_kRun.Scenario.m_kHttp[CupPath] = kAnswer;
        int nVersion = kCup.GetDataVersion(eKind);
        kFetch();
        Assert.True(m_kRun.RunUntil(() => kCup.GetDataVersion(eKind) != nVersion), "no " + eKind + " from the cup endpoint");
    }

    const string TeamsJson = "{\"seasonID\":3,\"roundID\":1,\"stageID\":2,\"winners\":[3,1],\"teams\":["
        + "[1,\"\",10001,5000,1,\"Tester\",20002,4000,2,\"Other%20One\"],"
        + "[1,\"Blue\",30003,3000,3,\"Third\"],"
        + "[99,\"\",40004,1000,4,\"Lost\"]]}";

    [Fact]
    public void CupTeamsAreReadFromTheCupEndpointWithTheirRoundsAndChallenges()
    {
        m_kRun.Login();
        SYSTeamBattleSystem kCup = SYSTeamBattleSystem.Instance();
        ScenarioWebAnswer kBefore;
        m_kRun.Scenario.m_kHttp.TryGetValue(CupPath, out kBefore);
        try
        {
            Assert.True(m_kRun.RunUntil(() => kCup.GetGroupID() == 1));
            Fetch(TeamsJson, SYSTeamBattleSystem.DataVersion.Team, kCup.UpdateTeamInfo);
            Assert.Equal(3, kCup.GetSeasonid());
            Assert.Equal(1, kCup.GetRound());
            Assert.True(kCup.CanFight());
            Assert.False(kCup.CanGuess());

            // Teams are named after their server (a team's own name when it has one); a team of an
            // unknown server is no team.
            Assert.Equal("Test Server-T1", kCup.GetTeamName(0));
            Assert.Equal("Test Server-Blue", kCup.GetTeamName(1));
            Assert.False(kCup.TeamValid(2));
            Assert.Equal(0, kCup.GetTeamByPID((int)Me));
            Assert.Equal("Other One", kCup.GetMemberInfo(20002).name);
            Assert.Equal(9000, kCup.GetTeamZhanli(0));
            Assert.True(kCup.GetTeamAlive(0, 1));
            Assert.False(kCup.GetTeamAlive(1, 1));

            // The rounds: a round with no result yet keeps the teams of the round before.
            Fetch("{\"mask\":[3,0],\"list\":[[0,1],[0,1,5]]}", SYSTeamBattleSystem.DataVersion.Winner, kCup.UpdateWinnerInfo);
            Assert.True(kCup.GetTeamAlive(1, 1));
            Assert.Equal(new KeyValuePair<int, int>(0, 1), kCup.GetRoundTeamPair(1, 1));
            Assert.Equal(new KeyValuePair<int, int>(-1, -1), kCup.GetRoundTeamPair(1, 5));
            Assert.True(kCup.HaveJoin());
            Assert.Equal(2, kCup.GetTeamAndMemberRelation(1, (int)Me));

            // The challenges of the round: attacks made, and the team's goals (3 a member, one
            // less for each loss).
            Fetch("[[10001,2,1,1,0,30003]]", SYSTeamBattleSystem.DataVersion.Challenge, () => kCup.UpdateChallengeInfo(1));
            Assert.True(kCup.HaveFight(1, 30003));
            Assert.False(kCup.HaveFight(1, 20002));
            Assert.Equal(5, kCup.GetTeamGoal(0, 1));

            // An answer that is no team list forgets the season, and nothing more is fetched.
            ScenarioWebAnswer kBad = new ScenarioWebAnswer();
            kBad.m_strText = "not json";
            m_kRun.Scenario.m_kHttp[CupPath] = kBad;
            kCup.UpdateTeamInfo();
            Assert.True(m_kRun.RunUntil(() => kCup.GetSeasonid() == -1));
            int nWinner = kCup.GetDataVersion(SYSTeamBattleSystem.DataVersion.Winner);
            kCup.UpdateWinnerInfo();
            m_kRun.Frames(30);
            Assert.Equal(nWinner, kCup.GetDataVersion(SYSTeamBattleSystem.DataVersion.Winner));
        }
        finally
        {
            if (kBefore != null)
            {
                m_kRun.Scenario.m_kHttp[CupPath] = kBefore;
            }
            else
            {
                m_kRun.Scenario.m_kHttp.Remove(CupPath);
            }
        }
    }
}
