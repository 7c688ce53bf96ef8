using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The war of nations (SYSCupCountrySystem): the season the server announces, the entry button,
/// the nation's map the server sends (its answers come 3 above the request's number), which opens
/// the map's scene; marching through the nation's own cities, the map's news from the server,
/// ranks by merit, a battle on the map, and the way back to the city. The map is that of
/// nationwar.json: Wei holds Luoyang (1), Xuchang (2) and Xiangyang (4), Shu holds Wancheng (3)
/// on the road between Xuchang and Xiangyang.
/// </summary>
[Collection("Game")]
public class NationWarTests
{
    const string GuideNotice = "UI/UI_GuideNotice_Prefab";
    const int Me = 10001;

    GameRun m_kRun;

    public NationWarTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    static SYSCupCountrySystem War()
    {
        return Singleton<SYSCupCountrySystem>.Instance();
    }

    static int Answer(ProtocolType eRequest)
    {
        return (int)eRequest + 3;
    }

    static GameEvent Ints(params int[] kParams)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.intparam.AddRange(kParams);
        return kEvent;
    }

    /// <summary>
    /// The server announces the season: the war stage, begun an hour ago.
    /// </summary>
    void AnnounceSeason(CCState eStage)
    {
        int nNow = (int)Singleton<UT_TimeSystem>.Instance().GetServerTime();
        m_kRun.Server.Push(Answer(ProtocolType.CC_UPDATE_SEASON_STATE), Ints(0, (int)eStage, nNow - 3600, nNow));
        Assert.True(m_kRun.RunUntil(() => War().getSeasonState() == eStage));
    }

    /// <summary>
    /// Enters the nation's map as the entry button does, and sets the map up as its scene does.
    /// </summary>
    void EnterMap()
    {
        AnnounceSeason(CCState.CC_T_STA_BATTLE);
        PanelAssets.GiveWaitOverlay();
        UICupCountryEnter kEnter = PanelAssets.Open<UICupCountryEnter>();
        try
        {
            m_kRun.Frames(1);
            Assert.Equal("The war of nations is on.", kEnter.m_kRewardTime.text);
            // the season began an hour ago by the server's clock, which the login gave
            Assert.StartsWith(System.DateTime.Now.AddHours(-1).ToString("yyyy/MM/dd"), kEnter.m_kLabSeasonTime.text);
            int nAsked = m_kRun.ReceivedCount(ProtocolType.CC_QUERY_INFO);
            kEnter.SendMessage("OnClick");
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CC_QUERY_INFO) > nAsked));
            Assert.True(m_kRun.RunUntil(() => Game.Instance().GetCurScene() == ELevel.LVL_CupCountry && !Game.Instance().IsLoadingScene()));
        }
        finally
        {
            PanelAssets.Drop(PanelAssets.WaitOverlay);
        }
        Assert.True(War().m_initOver);
        War().InitCupCountryDictionary();
        War().InitPathFinder();
    }

    /// <summary>
    /// The map's back button: the server is told the player left, and the player goes back to
    /// the city.
    /// </summary>
    void LeaveMap()
    {
        int nClosed = m_kRun.ReceivedCount(ProtocolType.CC_CLOSE_UI);
        if (Game.Instance().GetCurScene() == ELevel.LVL_CupCountry)
        {
            War().ReqCloseUI();
            Game.Instance().LoadLastCityScene();
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CC_CLOSE_UI) > nClosed));
        }
        else if (Game.Instance().GetCurScene() != ELevel.LVL_Town)
        {
            Game.Instance().LoadScene(ELevel.LVL_Town, true, false, 1);
        }
        Assert.True(m_kRun.RunUntil(() => Game.Instance().GetCurScene() == ELevel.LVL_Town && !Game.Instance().IsLoadingScene()));
    }

    /// <summary>
    /// The server's answer to a march from city nFrom to nTo of the player nPlayer: its new
    /// troops and the two cities' power and players.
    /// </summary>
    static GameEvent Marched(int nFrom, int nTo, int nPlayer)
    {
        GameEvent kMarch = Ints(nFrom, nTo, 180, nPlayer, 2000, 2, 6000, 2);
        kMarch.strparam.Add("P" + nPlayer);
        return kMarch;
    }

    List<int> LastMarch()
    {
        List<GameEvent> kMarches = m_kRun.Received<GameEvent>(ProtocolType.CC_GO_SELF_CITY);
        return kMarches[kMarches.Count - 1].intparam;
    }

    [Fact]
    public void EntryOpensTheNationsMapWhereThePlayerMarchesAndGoesBack()
    {
        m_kRun.Login();
        try
        {
            EnterMap();
            Assert.Equal(4, War().getAllCitys().Count);
            Assert.Equal(1, War().getMyselfFaction());
            Assert.Equal(3, War().findMyFactionCitys().Count);
            Assert.Equal(1, War().getMyselfCityID());
            Assert.Equal("Captain", War().GetMyJunJie());

            // Marching to Xuchang goes by the road from Luoyang; the server's answer moves the
            // player and the two cities' troops.
            int nMarches = m_kRun.ReceivedCount(ProtocolType.CC_GO_SELF_CITY);
            War().ReqGoSelfCity(2);
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CC_GO_SELF_CITY) > nMarches));
            Assert.Equal(new List<int> { 1, 2 }, LastMarch());
            m_kRun.Server.Push(Answer(ProtocolType.CC_GO_SELF_CITY), Marched(1, 2, Me));
            Assert.True(m_kRun.RunUntil(() => War().getMyselfCityID() == 2));
            Assert.Equal(2, War().findCityByCityID(2).playerCnt);
            Assert.Equal(6000, War().findCityByCityID(2).totalZhanli);
        }
        finally
        {
            LeaveMap();
        }
    }

    [Fact]
    public void RoadsGoOnlyThroughTheNationsCitiesAndOpenWhenACityIsTaken()
    {
        m_kRun.Login();
        using (GivenAssets kNotices = new GivenAssets())
        {
            kNotices.GiveMessageBoxes();
            try
            {
                EnterMap();

                // Xiangyang lies behind Shu's Wancheng: no march is asked for.
                int nMarches = m_kRun.ReceivedCount(ProtocolType.CC_GO_SELF_CITY);
                War().ReqGoSelfCity(4);
                Assert.True(m_kRun.RunUntil(() => PanelAssets.Messages().Contains("There is no road there through your own cities.")));
                Assert.False(War().estimateAdjacentCitys(1, 4));
                Assert.True(War().estimateAdjacentCitys(4, 3));

                // Wei takes Wancheng: the road opens through it.
                List<int> kWarning = null;
                MessageHandler<List<int>> kOnTaken = delegate(List<int> k) { kWarning = k; };
                MessageHelper.AddListener<List<int>>(MessageName.MN_CC_CityFactionChangeWarning, kOnTaken);
                try
                {
                    CCCity kTaken = new CCCity();
                    kTaken.csvID = 3;
                    kTaken.faction = 1;
                    m_kRun.Server.Push(Answer(ProtocolType.CC_SYNC_CITY), kTaken);
                    Assert.True(m_kRun.RunUntil(() => War().findCityFactionIDByCityID(3) == 1));
                }
                finally
                {
                    MessageHelper.RemoveListener<List<int>>(MessageName.MN_CC_CityFactionChangeWarning, kOnTaken);
                }
                Assert.Equal(new List<int> { 3, 1, 2 }, kWarning);
                Assert.True(War().m_bBattleWin);
                Assert.Equal(nMarches, m_kRun.ReceivedCount(ProtocolType.CC_GO_SELF_CITY));
                War().ReqGoSelfCity(4);
                Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CC_GO_SELF_CITY) > nMarches));
                Assert.Equal(new List<int> { 1, 2, 3, 4 }, LastMarch());

                // Another player's march is shown along the roads (its first leg leaves its city)
                // and moves only the cities' troops, not the player.
                CCGoSelfCityModel kMarch = null;
                MessageHandler<CCGoSelfCityModel> kOnMarch = delegate(CCGoSelfCityModel k) { kMarch = k; };
                MessageHelper.AddListener<CCGoSelfCityModel>(MessageName.MN_CC_OtherPlayerMove, kOnMarch);
                try
                {
                    m_kRun.Server.Push(Answer(ProtocolType.CC_GO_SELF_CITY), Marched(1, 4, 20002));
                    Assert.True(m_kRun.RunUntil(() => War().findCityByCityID(4).playerCnt == 2));
                }
                finally
                {
                    MessageHelper.RemoveListener<CCGoSelfCityModel>(MessageName.MN_CC_OtherPlayerMove, kOnMarch);
                }
                Assert.Equal(20002, kMarch.m_kPlayerID);
                Assert.Equal(4, kMarch.m_kMovePointList.Count);
                Assert.Equal(1, War().getMyselfCityID());
            }
            finally
            {
                LeaveMap();
            }
        }
    }

    [Fact]
    public void AnAttackTeamGathersForAnEnemyCityAndDisbandsAfterTheFight()
    {
        m_kRun.Login();
        try
        {
            EnterMap();
            War().m_kPrebattleData = null;

            // Joining a new team (team 0) with the ladder to attack Wancheng.
            int nJoins = m_kRun.ReceivedCount(ProtocolType.CC_JOIN_TEAM);
            War().ReqJoinTeam(1, 0, 3);
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CC_JOIN_TEAM) > nJoins));
            List<GameEvent> kJoins = m_kRun.Received<GameEvent>(ProtocolType.CC_JOIN_TEAM);
            Assert.Equal(new List<int> { 1, 0, 3 }, kJoins[kJoins.Count - 1].intparam);

            // The team the server made: the attack is prepared against Shu with the siege
            // engines of the cities Wei holds (Luoyang's ladder, Xuchang's catapult).
            CCMoveTeam kTeam = new CCMoveTeam();
            kTeam.teamId = 31;
            kTeam.creatorID = Me;
            kTeam.faction = 1;
            kTeam.fromCity = 2;
            kTeam.tarCity = 3;
            kTeam.players.Add(TeamPlayer(Me));
            kTeam.players.Add(TeamPlayer(20002));
            m_kRun.Server.Push(Answer(ProtocolType.CC_JOIN_TEAM), kTeam);
            Assert.True(m_kRun.RunUntil(() => War().m_kPrebattleData != null));
            Assert.Equal(3, War().m_kPrebattleData.m_kCityID);
            Assert.Equal(2, War().m_kPrebattleData.m_kPreFaction);
            Assert.Equal(new int[] { 1, 1, 0, 0 }, War().m_kPrebattleData.m_kOwnBuff);
            Assert.Equal(31, War().findSelfTeam().teamId);
            Assert.Equal(2, War().getMyselfCityID());

            // The leader puts a member out.
            int nKicks = m_kRun.ReceivedCount(ProtocolType.CC_KICK_TEAM_MEMBER);
            War().OnReqKickMember(20002);
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CC_KICK_TEAM_MEMBER) > nKicks));
            Assert.Equal(new List<int> { 20002 }, m_kRun.Received<GameEvent>(ProtocolType.CC_KICK_TEAM_MEMBER)[nKicks].intparam);
            m_kRun.Server.Push(Answer(ProtocolType.CC_KICK_TEAM_MEMBER), Ints(31, 20002));
            Assert.True(m_kRun.RunUntil(() => War().findMoveTeamByTeamID(31).players.Count == 1));

            // The fight is over and Wancheng held: the team is gone and the city is as the
            // server says.
            CCDisbandTeam kOver = new CCDisbandTeam();
            kOver.teamId = 31;
            kOver.city = new CCCity();
            kOver.city.csvID = 3;
            kOver.city.faction = 2;
            kOver.city.chengfang = 12;
            m_kRun.Server.Push(Answer(ProtocolType.CC_DISBAND_TEAM), kOver);
            Assert.True(m_kRun.RunUntil(() => War().findMoveTeamByTeamID(31) == null));
            Assert.Equal(12, War().findCityByCityID(3).chengfang);
            Assert.False(War().m_bBattleWin);
            Assert.Null(War().findSelfTeam());
        }
        finally
        {
            LeaveMap();
        }
    }

    static CCPlayer TeamPlayer(int nPlayer)
    {
        CCPlayer kPlayer = new CCPlayer();
        kPlayer.playerID = nPlayer;
        kPlayer.faction = 1;
        kPlayer.city = 2;
        return kPlayer;
    }

    [Fact]
    public void RankFollowsMeritThroughTheRankTable()
    {
        Assert.Equal("Soldier", War().getJunjie(50));
        Assert.Equal("Captain", War().getJunjie(100));
        Assert.Equal("General", War().getJunjie(9999));

        int nThis;
        int nNext;
        Assert.Equal(25, War().getExpPercent(150, out nThis, out nNext));
        Assert.Equal(50, nThis);
        Assert.Equal(200, nNext);
        Assert.Equal(50, War().getExpPercent(50, out nThis, out nNext));
        Assert.Equal(100, War().getExpPercent(9999, out nThis, out nNext));
    }

    [Fact]
    public void MapNewsFromTheServerChangesCitiesTroopsAndResources()
    {
        m_kRun.Login();
        PanelAssets.Give<UIGuideNotice>(GuideNotice);
        try
        {
            EnterMap();

            // The player's own reinforcement is told by the adviser.
            m_kRun.Server.Push(Answer(ProtocolType.CC_BUY_BINGLI), Ints(Me, 1, 4500, 4));
            UIGuideNotice kNotice = null;
            Assert.True(m_kRun.RunUntil(() => (kNotice = Object.FindObjectOfType<UIGuideNotice>()) != null));
            Assert.Equal("Your troops are filled up.", kNotice.m_kLabContent.text);
            Assert.Equal(4, War().findCityByCityID(1).playerCnt);
            Assert.Equal(4500, War().findCityByCityID(1).totalZhanli);
            m_kRun.Frames(1);
            UIEventListener.Get(kNotice.m_kBtnConfirm).onClick(kNotice.m_kBtnConfirm);
            Assert.True(m_kRun.RunUntil(() => Object.FindObjectOfType<UIGuideNotice>() == null));

            // A player joining a city adds to it; the player's own joining and a city not on the
            // map change nothing.
            m_kRun.Server.Push(Answer(ProtocolType.CC_JOIN_GROUP), Ints(20002, 2, 700));
            m_kRun.Server.Push(Answer(ProtocolType.CC_JOIN_GROUP), Ints(Me, 2, 700));
            m_kRun.Server.Push(Answer(ProtocolType.CC_JOIN_GROUP), Ints(20002, 9, 700));
            m_kRun.Server.Push(Answer(ProtocolType.CC_PERIOD_ADD_SZ), Ints(2, 5));
            Assert.True(m_kRun.RunUntil(() => War().findCityByCityID(2).shanzei == 5));
            Assert.Equal(1700, War().findCityByCityID(2).totalZhanli);
            Assert.Equal(2, War().findCityByCityID(2).playerCnt);

            // Resources grow for the player's own entry, never past the server's caps.
            GameEvent kGrow = Ints(Me, 5, 100, 5, 20002, 50, 50, 50);
            kGrow.uintparam.AddRange(new uint[] { 12, 100, 100 });
            m_kRun.Server.Push(Answer(ProtocolType.CC_PERIOD_ADD_RES), kGrow);
            Assert.True(m_kRun.RunUntil(() => War().getMyselfInfo().resource[1] == 100));
            Assert.Equal(12, War().getMyselfInfo().resource[0]);
            Assert.Equal(35, War().getMyselfInfo().resource[2]);

            // Robbing the bandits: seven figures are a win and its rewards, anything else none.
            int[] kRewards = new int[0];
            MessageHandler<int[]> kOnRewards = delegate(int[] k) { kRewards = k; };
            MessageHelper.AddListener<int[]>(MessageName.MN_CC_RobberRewards, kOnRewards);
            try
            {
                m_kRun.Server.Push(Answer(ProtocolType.CC_ATTACK_SZ), Ints(1, 100, 130, 4, 5, 6, 7));
                Assert.True(m_kRun.RunUntil(() => kRewards != null && kRewards.Length == 5));
                Assert.Equal(new int[] { 30, 4, 5, 6, 7 }, kRewards);
                m_kRun.Server.Push(Answer(ProtocolType.CC_ATTACK_SZ), Ints(1, 100));
                Assert.True(m_kRun.RunUntil(() => kRewards == null));
            }
            finally
            {
                MessageHelper.RemoveListener<int[]>(MessageName.MN_CC_RobberRewards, kOnRewards);
            }

            // The end of the battles asks for the season's rewards, which end the season.
            int nAsked = m_kRun.ReceivedCount(ProtocolType.CC_QUERY_FINAL_REWARD);
            m_kRun.Server.Push(Answer(ProtocolType.CC_BATTLE_FINISH), new GameEvent());
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CC_QUERY_FINAL_REWARD) > nAsked));
            CCFinalRewardInfo kFinal = new CCFinalRewardInfo();
            kFinal.selfZhangong = 420;
            kFinal.selfTopRank = 3;
            m_kRun.Server.Push(Answer(ProtocolType.CC_QUERY_FINAL_REWARD), kFinal);
            Assert.True(m_kRun.RunUntil(() => War().getSeasonState() == CCState.CC_STAGE_END));
            Assert.Equal(420, War().m_rewardInfo.selfZhangong);
        }
        finally
        {
            PanelAssets.Drop(GuideNotice);
            LeaveMap();
        }
    }

    [Fact]
    public void ABattleOnTheMapOpensTheBattleSceneWithItsSides()
    {
        m_kRun.Login();
        CCBattleData kBattle = new CCBattleData();
        kBattle.fromFaction = 2;
        kBattle.tarFaction = 102;
        kBattle.tarCityId = 3;
        kBattle.fromCreatures.Add(Creature(20002, "Enemy", 3000));
        kBattle.tarCreatures.Add(Creature(Me, "Tester", 5000));
        kBattle.tarCreatures.Add(Creature(0, string.Empty, 800));
        try
        {
            // Outside the map a battle is not the player's to watch.
            m_kRun.Server.Push(Answer(ProtocolType.CC_NEW_BATTLE), kBattle);
            m_kRun.Frames(20);
            Assert.Equal(ELevel.LVL_Town, Game.Instance().GetCurScene());

            EnterMap();
            m_kRun.Server.Push(Answer(ProtocolType.CC_NEW_BATTLE), kBattle);
            Assert.True(m_kRun.RunUntil(() => Game.Instance().GetCurScene() == ELevel.LVL_CupCountryBattleField && !Game.Instance().IsLoadingScene()));
            Assert.Equal(1, War().GetMyselfSide());
            Assert.Equal(5000, War().GetCreatureZhanli(1, Me));
            Assert.Equal("Enemy", War().GetCreatureName(20002, 0, 0, 0));
            // A side's own troops are named by its nation: a nation's garrison, or the bandits.
            Assert.Equal("Garrison", War().GetCreatureName(0, 0, 0, 0));
            Assert.Equal("Bandits", War().GetCreatureName(0, 1, 0, 0));
            Assert.Equal(string.Empty, War().GetCreatureName(20002, 0, 3, 0));
        }
        finally
        {
            LeaveMap();
        }
    }

    static CCBattleCreature Creature(int nPlayer, string strName, int nZhanli)
    {
        CCBattleCreature kCreature = new CCBattleCreature();
        kCreature.playerId = nPlayer;
        kCreature.playerName = strName;
        kCreature.zhanli = nZhanli;
        return kCreature;
    }
}
