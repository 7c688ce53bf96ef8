using System.Collections.Generic;
using sanguoprotocol;
using Xunit;

/// <summary>
/// The boss battle event (SYSActivityYellowBattle, activity 401 of CSVActivity, bosses in
/// CSVYellowBattleNPCOpen): while its screen is open the client polls the server through
/// CS_ACTIVITY_EVENT ([activity, message kind, parameter]); the server answers with the event's
/// data (54, 55, 56, the guild ranking) and with activity events (game event 15).
/// </summary>
[Collection("Game")]
public class YellowBattleTests
{
    const int ActivityId = 401;

    GameRun m_kRun;

    public YellowBattleTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    static SYSActivityYellowBattle Battle()
    {
        return (SYSActivityYellowBattle)Singleton<SYSActivitySystem>.Instance().GetAcivity(ActivityId);
    }

    /// <summary>
    /// The server's list of open activities names the event (the list as it was is given back by
    /// Close).
    /// </summary>
    void Open()
    {
        ActivityInfo kInfo = new ActivityInfo();
        ActivityInfoData kData = new ActivityInfoData();
        kData.iID = ActivityId;
        kData.iType = (int)EActivityType.EAT_YellowBattleActive;
        kData.inextclosetime = 4000000000L;
        kInfo.kActivityInfo.Add(kData);
        PushActivities(kInfo);
        Assert.True(Singleton<SYSActivitySystem>.Instance().IsActivtiyOpen(ActivityId));
    }

    void Close()
    {
        Battle().SetUIOpen(false);
        Battle().SetInYellowBattle(false);
        Battle().ClearBattleInfo();
        PushActivities(new ActivityInfo());
    }

    void PushActivities(ActivityInfo kInfo)
    {
        int nDirty = Singleton<SYSActivitySystem>.Instance().GetDirtyFlag();
        m_kRun.Server.Push((int)ProtocolType.SC_ACTIVITY_INFO, kInfo);
        Assert.True(m_kRun.RunUntil(() => Singleton<SYSActivitySystem>.Instance().GetDirtyFlag() != nDirty));
    }

    /// <summary>
    /// Pushes one of the event's messages and waits until the event has taken it in.
    /// </summary>
    void PushData(ProtocolType eType, object kMessage)
    {
        int nDirty = Battle().GetDrityFlag();
        m_kRun.Server.Push((int)eType, kMessage);
        Assert.True(m_kRun.RunUntil(() => Battle().GetDrityFlag() != nDirty));
    }

    static SCYellowBattleActivityInfo State(int nVersion, int nZhanli)
    {
        SCYellowBattleActivityInfo kInfo = new SCYellowBattleActivityInfo();
        kInfo.nVersion = nVersion;
        kInfo.nZhanli = nZhanli;
        kInfo.playerRecord.Add(Record(1, "Tester", 12));
        kInfo.playerRecord.Add(Record(2, "Other", 5));
        kInfo.playerRecord.Add(Record(2, "Twice", 1));
        return kInfo;
    }

    static SCYellowBattlePlayerRecord Record(int nRank, string strName, int nKilled)
    {
        SCYellowBattlePlayerRecord kRecord = new SCYellowBattlePlayerRecord();
        kRecord.nRank = nRank;
        kRecord.sName = strName;
        kRecord.nKilledWarriors = nKilled;
        return kRecord;
    }

    static SCYellowBattlePlayerInfo Player(int nFatigue, int nLeftTime)
    {
        SCYellowBattlePlayerInfo kInfo = new SCYellowBattlePlayerInfo();
        kInfo.nFatigue = nFatigue;
        kInfo.nKilledWarriors = 12;
        kInfo.nLeftTime = nLeftTime;
        return kInfo;
    }

    /// <summary>
    /// An activity event of the event's kind, as the server answers a request.
    /// </summary>
    void Answer(params int[] kParams)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.eventtype = (int)EGameEvent.GE_Activity;
        kEvent.intparam.Add(ActivityId);
        kEvent.intparam.AddRange(kParams);
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kEvent);
    }

    /// <summary>
    /// The event's requests sent since nFrom (a count of CS_ACTIVITY_EVENT), as their int lists.
    /// </summary>
    List<List<int>> RequestsSince(int nFrom)
    {
        List<GameEvent> kAll = m_kRun.Received<GameEvent>(ProtocolType.CS_ACTIVITY_EVENT);
        List<List<int>> kList = new List<List<int>>();
        for (int i = nFrom; i < kAll.Count; i++)
        {
            kList.Add(kAll[i].intparam);
        }
        return kList;
    }

    /// <summary>
    /// Whether the event has sent this request ([activity, kind, parameter]) since nFrom.
    /// </summary>
    bool Sent(int nFrom, EActivityYellowBattleMsgType eKind, int nParam)
    {
        return RequestsSince(nFrom).Exists(p => p.Count == 3 && p[0] == ActivityId && p[1] == (int)eKind && p[2] == nParam);
    }

    [Fact]
    public void OpenBattleScreenPollsTheEventAndJoinsABoss()
    {
        m_kRun.Login();
        Open();
        try
        {
            // The activity list's button, then what the event's screen does when it starts.
            Singleton<SYSActivitySystem>.Instance().JoinActivity(ActivityId);
            Assert.Equal(ActivityId, Singleton<SYSActivitySystem>.Instance().GetCurrentActivityID());
            Battle().SetUIOpen(true);
            Battle().SetInYellowBattle(true);

            PushData(ProtocolType.SC_YELLOWBATTLE_ACTIVITYINFO, State(3, 1000));
            Assert.Equal(1000, Battle().GetActivityZhanli());
            Assert.Equal("Tester", Battle().GetRankPlayers()[1].m_sName);
            Assert.Equal("Other", Battle().GetRankPlayers()[2].m_sName);

            // With power left the screen polls the player, the event (from its version), the
            // notices and the guild ranking (the polls of the event's old version may come first:
            // the wait is for the ones asserted).
            int nFrom = m_kRun.ReceivedCount(ProtocolType.CS_ACTIVITY_EVENT);
            int nGuild = m_kRun.ReceivedCount(ProtocolType.CS_REQ_GUILD_HUANGJIN_RANKING);
            Assert.True(m_kRun.RunUntil(() => Sent(nFrom, EActivityYellowBattleMsgType.YBMT_Playerinfo, 0)
                && Sent(nFrom, EActivityYellowBattleMsgType.YBMT_Baseinfo, 3)
                && RequestsSince(nFrom).Exists(p => p[0] == ActivityId && p[1] == (int)EActivityYellowBattleMsgType.YBMT_Notice)
                && m_kRun.ReceivedCount(ProtocolType.CS_REQ_GUILD_HUANGJIN_RANKING) > nGuild, 60f));
            List<List<int>> kPolls = RequestsSince(nFrom);
            Assert.True(Sent(nFrom, EActivityYellowBattleMsgType.YBMT_Playerinfo, 0));
            Assert.True(Sent(nFrom, EActivityYellowBattleMsgType.YBMT_Baseinfo, 3));
            Assert.Contains(kPolls, p => p[0] == ActivityId && p[1] == (int)EActivityYellowBattleMsgType.YBMT_Notice);

            PushData(ProtocolType.SC_YELLOWBATTLE_PLAYERINFO, Player(40, 0));
            Assert.Equal(40, Battle().GetPlayerInfo().m_nFatigue);
            Assert.Equal(12, Battle().GetPlayerInfo().m_nKillWarriors);

            // Clicking the second boss asks for its level; the server's answer starts the match.
            nFrom = m_kRun.ReceivedCount(ProtocolType.CS_ACTIVITY_EVENT);
            Battle().SendJoinReq(2);
            Assert.True(m_kRun.RunUntil(() => Sent(nFrom, EActivityYellowBattleMsgType.YBMT_Level, 2)));
            Answer((int)EActivityYellowBattleMsgType.YBMT_Level, 7, 2);
            Assert.True(m_kRun.RunUntil(() => Battle().GetBattleLevel() == 7));
            Assert.Equal(2, Battle().GetZhanliLevel());

            nFrom = m_kRun.ReceivedCount(ProtocolType.CS_ACTIVITY_EVENT);
            Battle().SendFightReq();
            Assert.True(m_kRun.RunUntil(() => Sent(nFrom, EActivityYellowBattleMsgType.YBMT_Fight, 7)));
        }
        finally
        {
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Activity_YellowBattle);
            Close();
        }
    }

    [Fact]
    public void ScreenShowsItsThreeHelpersAndGoesOnOnceAllBossesAreOpen()
    {
        m_kRun.Login();
        Open();
        UIYellowBattle kScreen = null;
        try
        {
            Singleton<SYSActivitySystem>.Instance().JoinActivity(ActivityId);
            kScreen = PanelAssets.Open<UIYellowBattle>(delegate(UIYellowBattle k)
            {
                k.m_kSpriteNPC = PanelAssets.Children<UITexture>(k, 3);
                k.m_arrRankFiller = PanelAssets.Children<CP_LabelFiller>(k, 10);
            });

            // Below Zhao Yun's 200 all four bosses are open; the screen still tells the fatigue
            // gained at its next refresh.
            PushData(ProtocolType.SC_YELLOWBATTLE_ACTIVITYINFO, State(10, 100));
            Answer((int)EActivityYellowBattleMsgType.YBMT_Fatigue, 15);
            PushData(ProtocolType.SC_YELLOWBATTLE_PLAYERINFO, Player(40, 0));
            Assert.True(m_kRun.RunUntil(() => kScreen.m_kPanelMessageBox.activeSelf));
            Assert.All(kScreen.m_kSpriteNPC, s => Assert.True(s.gameObject.activeSelf));

            // A rest is counted down, and goes on being counted once the screen, covered by
            // another one, is shown again.
            PushData(ProtocolType.SC_YELLOWBATTLE_PLAYERINFO, Player(40, 30));
            Assert.True(m_kRun.RunUntil(() => kScreen.m_kLabelSecond.text == "29"));
            kScreen.gameObject.SetActive(false);
            m_kRun.Frames(2);
            kScreen.gameObject.SetActive(true);
            Assert.True(m_kRun.RunUntil(() => kScreen.m_kLabelSecond.text == "28", 5f));
            PushData(ProtocolType.SC_YELLOWBATTLE_PLAYERINFO, Player(40, 0));
            Assert.False(Battle().IsResting());
        }
        finally
        {
            if (kScreen != null)
            {
                UnityEngine.Object.DestroyImmediate(kScreen.gameObject);
            }
            Close();
        }
    }

    [Fact]
    public void BossesOpenAsTheRebelsPowerFallsAndNoticesNeedTheirText()
    {
        m_kRun.Login();
        Open();
        try
        {
            PushData(ProtocolType.SC_YELLOWBATTLE_ACTIVITYINFO, State(4, 1000));
            Assert.False(Battle().IsNpcOpen(EActivityYellowBattleNPC.EYBN_LV_BU));

            // Lu Bu comes out below 800 and is told once; Guan Yu waits for 600.
            PushData(ProtocolType.SC_YELLOWBATTLE_ACTIVITYINFO, State(5, 700));
            Assert.True(Battle().IsNpcOpen(EActivityYellowBattleNPC.EYBN_LV_BU));
            Assert.True(Battle().IsNpcPrompt(EActivityYellowBattleNPC.EYBN_LV_BU));
            Assert.False(Battle().IsNpcOpen((EActivityYellowBattleNPC)2));
            Battle().SetNpcPromptOver();
            PushData(ProtocolType.SC_YELLOWBATTLE_ACTIVITYINFO, State(6, 650));
            Assert.False(Battle().IsNpcPrompt(EActivityYellowBattleNPC.EYBN_LV_BU));
            Assert.False(Battle().IsNpcOpen(EActivityYellowBattleNPC.EYBN_None));

            // A reply with no ranking is not taken in.
            SCYellowBattleActivityInfo kEmpty = new SCYellowBattleActivityInfo();
            kEmpty.nVersion = 9;
            kEmpty.nZhanli = 10;
            int nDirty = Battle().GetDrityFlag();
            m_kRun.Server.Push((int)ProtocolType.SC_YELLOWBATTLE_ACTIVITYINFO, kEmpty);
            m_kRun.Frames(20);
            Assert.Equal(nDirty, Battle().GetDrityFlag());
            Assert.Equal(650, Battle().GetActivityZhanli());

            // Notices are told with the table's text for their power; one with no text is left out.
            SCYellowBattleNotices kNotices = new SCYellowBattleNotices();
            kNotices.nVersion = 2;
            kNotices.kNotice.Add(Notice(800, "Tester"));
            kNotices.kNotice.Add(Notice(123, "Nobody"));
            kNotices.kNotice.Add(Notice(400, "Other"));
            PushData(ProtocolType.SC_YELLOWBATTLE_NOTICE, kNotices);
            Assert.Equal("Tester brought the rebels down to 800.", Battle().GetNoticeFront());
            Battle().RemoveNoticeFront();
            Assert.Equal("Other brought the rebels down to 400.", Battle().GetNoticeFront());
            Battle().RemoveNoticeFront();
            Assert.Equal(string.Empty, Battle().GetNoticeFront());
        }
        finally
        {
            Close();
        }
    }

    static SCYellowBattleNotice Notice(int nZhanli, string strName)
    {
        SCYellowBattleNotice kNotice = new SCYellowBattleNotice();
        kNotice.nZhanli = nZhanli;
        kNotice.sName = strName;
        return kNotice;
    }

    [Fact]
    public void RestShortOrdersAndPurchasesAreTold()
    {
        m_kRun.Login();
        Open();
        using (GivenAssets kNotices = new GivenAssets())
        {
            kNotices.GiveMessageBoxes();
            try
            {
                PushData(ProtocolType.SC_YELLOWBATTLE_ACTIVITYINFO, State(7, 900));

                // Resting: no boss can be joined.
                PushData(ProtocolType.SC_YELLOWBATTLE_PLAYERINFO, Player(100, 30));
                Assert.True(Battle().IsResting());
                Assert.True(Battle().GetShowRest());
                int nFrom = m_kRun.ReceivedCount(ProtocolType.CS_ACTIVITY_EVENT);
                Battle().SendJoinReq(1);
                Assert.True(m_kRun.RunUntil(() => PanelAssets.Messages().Contains("You are resting and cannot fight yet.")));

                // Rested: a boss outside the three areas is not asked for.
                PushData(ProtocolType.SC_YELLOWBATTLE_PLAYERINFO, Player(0, 0));
                Assert.False(Battle().IsResting());
                Battle().SendJoinReq(4);
                m_kRun.Frames(10);
                Assert.Empty(RequestsSince(nFrom).FindAll(p => p[1] == (int)EActivityYellowBattleMsgType.YBMT_Level));

                // Too few military orders: the level stays as it was.
                Answer((int)EActivityYellowBattleMsgType.YBMT_Level, -1, 0);
                Assert.True(m_kRun.RunUntil(() => PanelAssets.Messages().Contains(ConstString.MilitaryOrdersNotEnough)));
                Assert.Equal(0, Battle().GetBattleLevel());

                // Buying strength: the server's result is told.
                Battle().SendBuyReq();
                Assert.True(m_kRun.RunUntil(() => Sent(nFrom, EActivityYellowBattleMsgType.YBMT_Buy, 0)));
                Answer((int)EActivityYellowBattleMsgType.YBMT_Buy, 2);
                Assert.True(m_kRun.RunUntil(() => PanelAssets.Messages().Contains(ConstString.BuyFail)));
                Answer((int)EActivityYellowBattleMsgType.YBMT_Buy, 0);
                Assert.True(m_kRun.RunUntil(() => PanelAssets.Messages().Contains(ConstString.BuySuccess)));

                // Fatigue gained in a fight is kept for the screen; a zero is not.
                Answer((int)EActivityYellowBattleMsgType.YBMT_Fatigue, 15);
                Assert.True(m_kRun.RunUntil(() => Battle().GetGainFatigue() == 15));
                Answer((int)EActivityYellowBattleMsgType.YBMT_Fatigue, 0);
                m_kRun.Frames(10);
                Assert.Equal(15, Battle().GetGainFatigue());
                Battle().ResettGainFatigue();
            }
            finally
            {
                Close();
            }
        }
    }

    [Fact]
    public void BeatenRebelsEndTheEventWithTheGuildRanking()
    {
        m_kRun.Login();
        Open();
        try
        {
            int nGuild = m_kRun.ReceivedCount(ProtocolType.CS_REQ_GUILD_HUANGJIN_RANKING);
            PushData(ProtocolType.SC_YELLOWBATTLE_ACTIVITYINFO, State(8, 0));
            Assert.Equal(0, Battle().GetActivityZhanli());
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_REQ_GUILD_HUANGJIN_RANKING) == nGuild + 1));

            // Nothing more is asked for, even with the screen open: no polling, no joining, no
            // fighting, no buying.
            Battle().SetUIOpen(true);
            int nFrom = m_kRun.ReceivedCount(ProtocolType.CS_ACTIVITY_EVENT);
            Battle().SendJoinReq(1);
            Battle().SendFightReq();
            Battle().SendBuyReq();
            m_kRun.Frames(200);
            Assert.Empty(RequestsSince(nFrom));
            Assert.Equal(nGuild + 1, m_kRun.ReceivedCount(ProtocolType.CS_REQ_GUILD_HUANGJIN_RANKING));

            SCGuildHuangjinRankingInfo kRanking = new SCGuildHuangjinRankingInfo();
            kRanking.rankings.Add(GuildNode(1, "Red Cliff", 300, 20));
            kRanking.rankings.Add(GuildNode(2, "Wei", 100, 10));
            kRanking.self_guild_info = GuildNode(2, "Wei", 100, 10);
            PushData(ProtocolType.SC_GUILD_HUANGJIN_RANKING, kRanking);
            Assert.Equal("Red Cliff", Battle().GetRankGuilds()[1].m_sName);
            Assert.Equal(300, Battle().GetRankGuilds()[1].m_nKilledWarriors);
            Assert.Equal(2, Battle().GetGuildInfo().rank);
            Assert.Equal(10, Battle().GetGuildInfo().m_nJoinCount);
        }
        finally
        {
            Close();
        }
    }

    static GuildHuangjinRankingNode GuildNode(uint nRank, string strName, uint nKilled, uint nMembers)
    {
        GuildHuangjinRankingNode kNode = new GuildHuangjinRankingNode();
        kNode.ranking = nRank;
        kNode.name = strName;
        kNode.huangjin_total_killed = nKilled;
        kNode.huangjin_member_count = nMembers;
        return kNode;
    }
}
