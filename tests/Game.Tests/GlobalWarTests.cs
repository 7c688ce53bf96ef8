using System.Collections.Generic;
using sanguoprotocol;
using Xunit;

/// <summary>
/// The cross-server guild war (SYSGlobalBattleSystem): asking for the war of a room, the war's
/// state the server sends (kept by PlayerData, then read by the system), which opens the war's
/// scene; the war's news, its stages, players and buildings, the leader's orders, the kill
/// ranking and the result. Buildings score by CSVGlobalWarBuildings.
/// </summary>
[Collection("Game")]
public class GlobalWarTests
{
    const uint Me = 10001;
    const uint Red = 7;
    const uint Blue = 8;

    GameRun m_kRun;

    public GlobalWarTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    static SYSGlobalBattleSystem War()
    {
        return Singleton<SYSGlobalBattleSystem>.Instance();
    }

    static GlobalWarBuildingState Building(uint nId, uint nOwner)
    {
        GlobalWarBuildingState kState = new GlobalWarBuildingState();
        kState.building_id = nId;
        kState.owner_id = nOwner;
        return kState;
    }

    static GlobalWarPlayerState Player(uint nId, uint nRoom, EWarPlayerStateType eState, uint nFrom, uint nTo)
    {
        GlobalWarPlayerState kState = new GlobalWarPlayerState();
        kState.player_id = nId;
        kState.room_id = nRoom;
        kState.state = (uint)eState;
        kState.from_building_id = nFrom;
        kState.to_building_id = nTo;
        kState.name = "P" + nId;
        return kState;
    }

    /// <summary>
    /// The war as the server sends it to a member of the red room standing in the palace (3),
    /// in stage eStage, with the red room holding the gate and the palace and the blue the market.
    /// </summary>
    static SCGlobalWarInfo WarState(EStageType eStage, uint nCmdAge)
    {
        SCGlobalWarInfo kWar = new SCGlobalWarInfo();
        kWar.player_info = new GlobalWarPlayerInfo();
        kWar.player_info.room_id = Red;
        kWar.player_info.win_count = 3;
        kWar.player_info.battle_count = 5;
        kWar.player_info.round_contribution = 40;
        kWar.pair_info = new GlobalWarPairInfo();
        kWar.pair_info.stage_idx = (uint)eStage;
        kWar.pair_info.stage_end_time = 4000000000u;
        kWar.pair_info.room_info_a = new GlobalWarRoomInfo();
        kWar.pair_info.room_info_a.room_id = Red;
        kWar.pair_info.room_info_b = new GlobalWarRoomInfo();
        kWar.pair_info.room_info_b.room_id = Blue;
        kWar.cur_building_id = 3;
        kWar.room_title = 2;
        kWar.building_states.Add(Building(1, Red));
        kWar.building_states.Add(Building(2, Blue));
        kWar.building_states.Add(Building(3, Red));
        kWar.building_states.Add(Building(0, Blue));
        kWar.player_states.Add(Player(Me, Red, EWarPlayerStateType.EWPST_IDLE, 3, 3));
        kWar.player_states.Add(Player(20002, Blue, EWarPlayerStateType.EWPST_MOVE, 2, 1));
        kWar.cmd = new GlobalWarCmd();
        kWar.cmd.building_id = 2;
        kWar.cmd.send_time = (uint)Singleton<UT_TimeSystem>.Instance().GetServerTime() - nCmdAge;
        return kWar;
    }

    void PushWar(SCGlobalWarInfo kWar)
    {
        int nDirty = War().m_nBattleDirty;
        m_kRun.Server.Push((int)ProtocolType.SC_GLOBAL_WAR_INFO, kWar);
        Assert.True(m_kRun.RunUntil(() => War().m_nBattleDirty != nDirty));
    }

    static GlobalWarBattleFeed Feed(EBattleFeedType eType, uint nRoom1, uint nRoom2, uint nExtra, uint nReward, uint nRewarded)
    {
        GlobalWarBattleFeed kFeed = new GlobalWarBattleFeed();
        kFeed.op_type = (uint)eType;
        kFeed.room_id_1 = nRoom1;
        kFeed.room_id_2 = nRoom2;
        kFeed.name_1 = "Tester";
        kFeed.name_2 = "Enemy";
        kFeed.extra_data = nExtra;
        kFeed.extra_data_1 = nReward;
        kFeed.extra_data_2 = nRewarded;
        return kFeed;
    }

    void PushNews(GlobalWarBattleFeed kFeed)
    {
        SCGlobalWarBattleFeed kMsg = new SCGlobalWarBattleFeed();
        kMsg.feeds.Add(kFeed);
        m_kRun.Server.Push((int)ProtocolType.SC_NOTIFY_GLOBAL_WAR_FEED, kMsg);
        Handled();
    }

    /// <summary>
    /// Waits until what was pushed before has been handled: the server's messages arrive in
    /// order, and an empty building update, pushed last, moves the battle's counter.
    /// </summary>
    void Handled()
    {
        int nDirty = War().m_nBattleDirty;
        m_kRun.Server.Push((int)ProtocolType.SC_NOTIFY_GLOBAL_WAR_BUILDING_STATE, new SCGlobalWarNotifyBuildingState());
        Assert.True(m_kRun.RunUntil(() => War().m_nBattleDirty != nDirty));
    }

    /// <summary>
    /// What the war's screen does on leaving: the scene closes (the war is no longer on it) and
    /// the player goes back to the city.
    /// </summary>
    void LeaveWar()
    {
        War().ClearNotice();
        War().m_kRewardFeedDataList.Clear();
        Singleton<SYSGuildAndGlobleInterface>.Instance().SetInBattleFlag(false);
        if (Game.Instance().GetCurScene() != ELevel.LVL_Town)
        {
            Game.Instance().LoadScene(ELevel.LVL_Town, false, false);
        }
        Assert.True(m_kRun.RunUntil(() => Game.Instance().GetCurScene() == ELevel.LVL_Town && !Game.Instance().IsLoadingScene()));
    }

    [Fact]
    public void AskedWarOpensItsSceneWithTheNewsAndEndsWithTheWinner()
    {
        m_kRun.Login();
        Singleton<SYSGuildAndGlobleInterface>.Instance().isInGuildBattle = false;
        try
        {
            int nAsked = m_kRun.ReceivedCount(ProtocolType.CS_REQ_GLOBAL_WAR_INFO);
            War().GetBattleData(2, Red);
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_REQ_GLOBAL_WAR_INFO) > nAsked));
            List<GameEvent> kAsks = m_kRun.Received<GameEvent>(ProtocolType.CS_REQ_GLOBAL_WAR_INFO);
            Assert.Equal(new List<int> { (int)Red, 2 }, kAsks[kAsks.Count - 1].intparam);

            int nActs = m_kRun.ReceivedCount(ProtocolType.CS_REQ_GLOBAL_WAR_ACT);
            PushWar(WarState(EStageType.EST_Fight, 10));
            Assert.True(m_kRun.RunUntil(() => Game.Instance().GetCurScene() == ELevel.LVL_Guild_Battle && !Game.Instance().IsLoadingScene()));
            Assert.True(War().m_bInBattle);
            Assert.True(War().GetJoin());
            Assert.Equal(EGuildType.EGT_RED, War().GetMySide());
            Assert.Equal(40, War().m_iPointRed);
            Assert.Equal(20, War().m_iPointBlue);
            Assert.Equal(3u, War().m_iMyCityID);
            Assert.Equal(EActionStateType.EAST_Stay, War().m_eMyStatyType);
            Assert.Equal(2, War().m_kWarriors.Count);
            Assert.Equal(new List<uint> { 2 }, War().m_lFocusCity);
            // Standing in a building, the player asks for the players in it.
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_REQ_GLOBAL_WAR_ACT) > nActs));
            List<CSReqGlobalWarAct> kActs = m_kRun.Received<CSReqGlobalWarAct>(ProtocolType.CS_REQ_GLOBAL_WAR_ACT);
            Assert.Equal((uint)EWarActionType.EWAT_BUILDING_PLAYERS, kActs[kActs.Count - 1].act_type);
            Assert.Equal(3u, kActs[kActs.Count - 1].building_id);

            // The news: a fight that pays the player, and a building the red room took (in the
            // taker's colour).
            PushNews(Feed(EBattleFeedType.EBFT_START_FINGHT, Red, Blue, 3, 5, Me));
            Assert.Equal("[ff0000]Tester[-] fights [7a96ff]Enemy[-] (3 wins in a row)", War().GetNoticeKillInfo());
            Assert.Single(War().m_kRewardFeedDataList);
            Assert.Equal(40u, War().m_kRewardFeedDataList[0].round_contribute);
            Assert.Equal(45u, War().m_iShowRoundContribution);
            PushNews(Feed(EBattleFeedType.EBFT_BUILD_UPDATE, Blue, Red, 2, 0, 0));
            Assert.Equal("[ff0000]Market[-] is taken", War().GetTitleNotice());

            // The result of the war of the player's pair.
            SCGlobalWarNotifyBattleRlt kResult = new SCGlobalWarNotifyBattleRlt();
            kResult.room_id_winner = Red;
            kResult.room_id_loser = Blue;
            m_kRun.Server.Push((int)ProtocolType.SC_NOTIFY_GLOBAL_WAR_BATTLE_RLT, kResult);
            Assert.True(m_kRun.RunUntil(() => War().m_iTeamIDWin == Red));
            Assert.Equal(Blue, War().m_iTeamIDLose);
            Assert.Empty(War().m_kRewardFeedDataList);
            Assert.Empty(War().m_lFocusCity);
            Assert.Equal((int)TeamBattleState.TBS_Finished, Singleton<SYSGuildTeamBattleSystem>.Instance().GetTeamInfoState());
        }
        finally
        {
            LeaveWar();
        }
    }

    [Fact]
    public void NewsOrdersAndResultsOfOthersAreFilteredForTheSide()
    {
        m_kRun.Login();
        Singleton<SYSGuildAndGlobleInterface>.Instance().isInGuildBattle = false;
        try
        {
            // An order older than two minutes is not focused.
            PushWar(WarState(EStageType.EST_Fight, 300));
            Assert.Empty(War().m_lFocusCity);

            // A participant hears only of its own room's captures; the other room's losses of a
            // building are its wins.
            PushNews(Feed(EBattleFeedType.EBFT_BUILD_UPDATE, Red, Blue, 1, 0, 0));
            Assert.Equal(string.Empty, War().GetTitleNotice());
            PushNews(Feed(EBattleFeedType.EBFT_BUILD_WIN_LOST, Blue, Red, 2, 0, 0));
            Assert.Equal("[7a96ff]Market[-] is won", War().GetTitleNotice());
            PushNews(Feed(EBattleFeedType.EBFT_BUILD_WIN_LOST, Red, Blue, 1, 0, 0));
            Assert.Equal("[ff0000]Gate[-] is lost", War().GetTitleNotice());
            // A reward for someone else is not the player's.
            PushNews(Feed(EBattleFeedType.EBFT_FINISH_FINGHT, Red, Blue, 0, 9, 20002));
            Assert.Empty(War().m_kRewardFeedDataList);
            Assert.Equal("[ff0000]Tester[-] fell to [7a96ff]Enemy[-]; [7a96ff]Enemy[-] goes on", War().GetNoticeKillInfo());

            // The result of another pair's war changes nothing.
            SCGlobalWarNotifyBattleRlt kOther = new SCGlobalWarNotifyBattleRlt();
            kOther.room_id_winner = 30;
            kOther.room_id_loser = 31;
            m_kRun.Server.Push((int)ProtocolType.SC_NOTIFY_GLOBAL_WAR_BATTLE_RLT, kOther);
            Handled();
            Assert.Equal(0u, War().m_iTeamIDWin);

            // A spectator (no room of its own) hears of every capture.
            SCGlobalWarInfo kWatch = WarState(EStageType.EST_Fight, 10);
            kWatch.player_info = null;
            kWatch.player_states.RemoveAt(0);
            PushWar(kWatch);
            Assert.False(War().GetJoin());
            PushNews(Feed(EBattleFeedType.EBFT_BUILD_UPDATE, Red, Blue, 1, 0, 0));
            Assert.Equal("[7a96ff]Gate[-] is taken", War().GetTitleNotice());
        }
        finally
        {
            LeaveWar();
        }
    }

    [Fact]
    public void DeployStageEvensTheScoreAndTheFightStageAsksForTheWarAgain()
    {
        m_kRun.Login();
        Singleton<SYSGuildAndGlobleInterface>.Instance().isInGuildBattle = false;
        try
        {
            PushWar(WarState(EStageType.EST_Bidding, 10));
            Assert.Equal(40, War().m_iPointRed);
            Assert.Equal(40, War().m_iPointBlue);

            // While deploying, a kick is remembered, any other state is the building defended.
            SCGlobalWarNotifyPlayerState kMoved = new SCGlobalWarNotifyPlayerState();
            kMoved.player_state.Add(Player(Me, Red, EWarPlayerStateType.EWPST_IDLE, 1, 1));
            int nDirty = War().m_nBattleDirty;
            m_kRun.Server.Push((int)ProtocolType.SC_NOTIFY_GLOBAL_WAR_PLAYER_STATE, kMoved);
            Assert.True(m_kRun.RunUntil(() => War().m_nBattleDirty != nDirty));
            Assert.Equal(1u, War().m_iDefenceCity);
            Assert.Equal(1u, War().m_iMyCityID);
            Assert.False(War().m_bKicked);
            SCGlobalWarNotifyPlayerState kKicked = new SCGlobalWarNotifyPlayerState();
            kKicked.player_state.Add(Player(Me, Red, EWarPlayerStateType.EWPST_KICKED, 1, 2));
            m_kRun.Server.Push((int)ProtocolType.SC_NOTIFY_GLOBAL_WAR_PLAYER_STATE, kKicked);
            Assert.True(m_kRun.RunUntil(() => War().m_bKicked));
            Assert.Equal(0u, War().m_iMyCityID);

            // The fight begins while the war is open: the war is asked for again.
            int nAsked = m_kRun.ReceivedCount(ProtocolType.CS_REQ_GLOBAL_WAR_INFO);
            SCGlobalWarNotifyStage kFight = new SCGlobalWarNotifyStage();
            kFight.stage_idx = (uint)EStageType.EST_Fight;
            kFight.stage_end_time = 4000000000u;
            m_kRun.Server.Push((int)ProtocolType.SC_NOTIFY_GLOBAL_WAR_STAGE, kFight);
            Assert.True(m_kRun.RunUntil(() => War().m_iStage == (uint)EStageType.EST_Fight));
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_REQ_GLOBAL_WAR_INFO) == nAsked + 1));

            // A warrior of the other room whose stay has run out is put out by the participant.
            SCGlobalWarNotifyPlayerState kStay = new SCGlobalWarNotifyPlayerState();
            kStay.player_state.Add(Player(20002, Blue, EWarPlayerStateType.EWPST_FIGHTING, 2, 2));
            int nActs = m_kRun.ReceivedCount(ProtocolType.CS_REQ_GLOBAL_WAR_ACT);
            m_kRun.Server.Push((int)ProtocolType.SC_NOTIFY_GLOBAL_WAR_PLAYER_STATE, kStay);
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_REQ_GLOBAL_WAR_ACT) > nActs));
            List<CSReqGlobalWarAct> kActs = m_kRun.Received<CSReqGlobalWarAct>(ProtocolType.CS_REQ_GLOBAL_WAR_ACT);
            Assert.Equal((uint)EWarActionType.EWAT_KICK, kActs[kActs.Count - 1].act_type);
            Assert.Equal(20002u, kActs[kActs.Count - 1].player_id);
            m_kRun.Frames(10);
            Assert.Equal(nActs + 1, m_kRun.ReceivedCount(ProtocolType.CS_REQ_GLOBAL_WAR_ACT));
        }
        finally
        {
            LeaveWar();
        }
    }

    void PushTired(uint nLayer)
    {
        SCGlobalWarNotifyPlayerState kState = new SCGlobalWarNotifyPlayerState();
        kState.player_state.Add(Player(Me, Red, EWarPlayerStateType.EWPST_IDLE, 3, 3));
        kState.player_state[0].tired_layer = nLayer;
        int nDirty = War().m_nBattleDirty;
        m_kRun.Server.Push((int)ProtocolType.SC_NOTIFY_GLOBAL_WAR_PLAYER_STATE, kState);
        Assert.True(m_kRun.RunUntil(() => War().m_nBattleDirty != nDirty));
    }

    [Fact]
    public void FatigueIsClearedAtThePriceOfItsLayer()
    {
        m_kRun.Login();
        Singleton<SYSGuildAndGlobleInterface>.Instance().isInGuildBattle = false;
        UIGuildWarClearDebuff kClear = null;
        try
        {
            // Two layers of fatigue: the clear button offers it at CSVGlobalBuy's row 10002.
            PushTired(2);
            kClear = PanelAssets.Open<UIGuildWarClearDebuff>();
            Assert.True(m_kRun.RunUntil(() => kClear.m_kLabPrice.text == "100"));
            Assert.True(kClear.m_kBtnClear.activeSelf);
        }
        finally
        {
            if (kClear != null)
            {
                UnityEngine.Object.DestroyImmediate(kClear.gameObject);
            }
            PushTired(0);
        }
    }

    [Fact]
    public void KillRankingOfAPairIsAskedAndKept()
    {
        m_kRun.Login();
        PanelAssets.GiveWaitOverlay();
        try
        {
            int nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GlobalWarKillRank);
            War().OnReqKillList(Red, Blue, 1);
            Assert.True(m_kRun.RunUntil(() => PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GlobalWarKillRank) != nDirty));
            List<GameEvent> kAsks = m_kRun.Received<GameEvent>(ProtocolType.CS_REQ_GLOBAL_WAR_PLAYER_RANKING);
            Assert.Equal(new List<int> { (int)Red, (int)Blue }, kAsks[kAsks.Count - 1].intparam);
            T_PlayerRanking kRank = War().GetKillRank();
            Assert.Equal(Me, kRank.player_id);
            Assert.Equal("Enemy", kRank.PlayerScores[0].player_name);
            Assert.Equal(40u, kRank.PlayerScores[1].round_contribution);
        }
        finally
        {
            PanelAssets.Drop(PanelAssets.WaitOverlay);
        }
    }
}
