using System.Collections.Generic;
using sanguoprotocol;
using Xunit;

/// <summary>
/// The guild war (SYSGuildBattleSystem) and the player's guild (SYSGuild): the season's stage,
/// the pairs of the group and the rounds of a guild, the battle of a guild (fought on the
/// cross-server war's map, in its messages: a room there is a guild here), its news and orders,
/// and the way back through the guild's scene. Buildings score by CSVGuildWarBuildings.
/// </summary>
[Collection("Game")]
public class GuildWarTests
{
    const uint Me = 10001;
    const uint MyGuild = 70;
    const uint OtherGuild = 80;

    GameRun m_kRun;

    public GuildWarTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    static SYSGuildBattleSystem GuildWar()
    {
        return Singleton<SYSGuildBattleSystem>.Instance();
    }

    static SYSGuildAndGlobleInterface Scene()
    {
        return Singleton<SYSGuildAndGlobleInterface>.Instance();
    }

    int Dirty(DataTypeIndex eIndex)
    {
        return PlayerData.Instance().GetDataDirtyFlag(eIndex);
    }

    static GlobalWarBuildingState Building(uint nId, uint nOwner)
    {
        GlobalWarBuildingState kState = new GlobalWarBuildingState();
        kState.building_id = nId;
        kState.owner_id = nOwner;
        return kState;
    }

    static GlobalWarPlayerState Player(uint nId, uint nGuild, uint nFrom, uint nTo)
    {
        GlobalWarPlayerState kState = new GlobalWarPlayerState();
        kState.player_id = nId;
        kState.room_id = nGuild;
        kState.from_building_id = nFrom;
        kState.to_building_id = nTo;
        kState.name = "P" + nId;
        return kState;
    }

    /// <summary>
    /// The battle of the player's guild (red) against Wei (blue) in stage eStage: the player in the
    /// gate, a Wei player on the road from the market to the palace.
    /// </summary>
    static SCGlobalWarInfo Battle(EStageType eStage)
    {
        SCGlobalWarInfo kWar = new SCGlobalWarInfo();
        kWar.player_info = new GlobalWarPlayerInfo();
        kWar.player_info.room_id = MyGuild;
        kWar.player_info.win_count = 2;
        kWar.player_info.round_contribution = 15;
        kWar.pair_info = new GlobalWarPairInfo();
        kWar.pair_info.stage_idx = (uint)eStage;
        kWar.pair_info.stage_end_time = 4000000000u;
        kWar.pair_info.room_info_a = new GlobalWarRoomInfo();
        kWar.pair_info.room_info_a.room_id = MyGuild;
        kWar.pair_info.room_info_b = new GlobalWarRoomInfo();
        kWar.pair_info.room_info_b.room_id = OtherGuild;
        kWar.building_states.Add(Building(1, MyGuild));
        kWar.building_states.Add(Building(2, OtherGuild));
        kWar.building_states.Add(Building(3, MyGuild));
        kWar.player_states.Add(Player(Me, MyGuild, 1, 1));
        kWar.player_states.Add(Player(20002, OtherGuild, 2, 3));
        return kWar;
    }

    /// <summary>
    /// The guild war screen's entry: asks for the battle of the player's guild, and the server
    /// sends it.
    /// </summary>
    void EnterBattle(SCGlobalWarInfo kBattle)
    {
        int nAsked = m_kRun.ReceivedCount(ProtocolType.CS_REQ_GUILD_WAR_INFO);
        GuildWar().GetBattleData(1, MyGuild);
        Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_REQ_GUILD_WAR_INFO) > nAsked));
        List<GameEvent> kAsks = m_kRun.Received<GameEvent>(ProtocolType.CS_REQ_GUILD_WAR_INFO);
        Assert.Equal(new List<int> { (int)MyGuild, 1 }, kAsks[kAsks.Count - 1].intparam);
        int nDirty = GuildWar().m_nBattleDirty;
        m_kRun.Server.Push((int)ProtocolType.SC_GUILD_WAR_INFO, kBattle);
        Assert.True(m_kRun.RunUntil(() => GuildWar().m_nBattleDirty != nDirty));
    }

    bool InScene(ELevel eLevel)
    {
        return m_kRun.RunUntil(() => Game.Instance().GetCurScene() == eLevel && !Game.Instance().IsLoadingScene());
    }

    /// <summary>
    /// The battle screen's finish button for a guild war: back to the guild's scene.
    /// </summary>
    void Finish()
    {
        // The guild's answers come in order, the player's place last.
        SCGuildMemberInfo kBefore = Singleton<SYSGuild>.Instance().GetMemberInfo();
        Singleton<SYSGuild>.Instance().EnterGuildScene(true);
        Assert.True(m_kRun.RunUntil(() => Singleton<SYSGuild>.Instance().GetMemberInfo() != kBefore));
        Assert.True(m_kRun.RunUntil(() => Game.Instance().GetCurScene() == ELevel.LVL_Guild_Day || Game.Instance().GetCurScene() == ELevel.LVL_Guild_Night));
        Assert.True(m_kRun.RunUntil(() => !Game.Instance().IsLoadingScene()));
    }

    /// <summary>
    /// Back to the city, out of the war and out of the guild.
    /// </summary>
    void Leave()
    {
        GuildWar().ClearNotice();
        GuildWar().m_lFocusCity.Clear();
        if (Scene().isInGuildBattle)
        {
            Finish();
        }
        if (Game.Instance().GetCurScene() != ELevel.LVL_Town)
        {
            Game.Instance().LoadScene(ELevel.LVL_Town, true, false, 1);
        }
        Assert.True(InScene(ELevel.LVL_Town));
        SCGuildBaseInfo kNoGuild = new SCGuildBaseInfo();
        m_kRun.Server.Push((int)ProtocolType.SC_GUILD_BASE_INFO, kNoGuild);
        Assert.True(m_kRun.RunUntil(() => !Singleton<SYSGuild>.Instance().IsInGuild()));
    }

    [Fact]
    public void GuildWarRoundsLeadIntoTheGuildsBattleAndBackThroughTheGuild()
    {
        m_kRun.Login();
        try
        {
            // The main screen asks for the season's stage; the war list for the group's pairs;
            // a guild's entry for its rounds.
            int nStage = Dirty(DataTypeIndex.DTI_GuildWarState);
            GuildWar().OnReqGuildWarState();
            Assert.True(m_kRun.RunUntil(() => Dirty(DataTypeIndex.DTI_GuildWarState) != nStage));
            Assert.Equal((uint)EStageType.EST_Fight, GuildWar().m_iStage);
            Assert.Equal(1u, GuildWar().GetGuildWarStage().season_info.round_idx);

            int nList = Dirty(DataTypeIndex.DTI_GuildInfoList);
            GuildWar().OnReqGuildWarList();
            Assert.True(m_kRun.RunUntil(() => Dirty(DataTypeIndex.DTI_GuildInfoList) != nList));
            Assert.Equal("Wei", GuildWar().GetGuildWarPariInfo().pairs[0].pairs[0].guild_info_b.guild_name);

            int nSituation = Dirty(DataTypeIndex.DTI_GuildWarSituation);
            GuildWar().OnReqGuildWarSituation(1, (int)MyGuild);
            Assert.True(m_kRun.RunUntil(() => Dirty(DataTypeIndex.DTI_GuildWarSituation) != nSituation));
            List<GameEvent> kAsks = m_kRun.Received<GameEvent>(ProtocolType.CS_REQ_GUILD_WAR_PAIR_INFO);
            Assert.Equal(new List<int> { (int)MyGuild, 1 }, kAsks[kAsks.Count - 1].intparam);
            GuildWarPairNode kPair = GuildWar().GetGuildWarSituation().pairs[0].pairs[0];
            Assert.Equal(MyGuild, kPair.guild_info_a.guild_id);

            // Entering the battle of the round's first guild opens the war's scene with the
            // guild war on it.
            EnterBattle(Battle(EStageType.EST_Fight));
            Assert.True(InScene(ELevel.LVL_Guild_Battle));
            Assert.True(Scene().isInGuildBattle);
            Assert.Equal(MyGuild, Scene().GetMyTeamID());
            Assert.True(Scene().GetJoin());
            Assert.Equal(EGuildType.EGT_RED, Scene().GetMySide());
            Assert.Equal(1u, Scene().GetMyCityID());
            Assert.Equal(40, GuildWar().m_iPointRed);
            Assert.Equal(20, GuildWar().m_iPointBlue);
            Assert.Equal(EGuildType.EGT_BLUE, Scene().GetWarriorData(20002).m_eGroup);
            Assert.Equal(EGuildType.EGT_RED, Scene().GetWarriorData((int)Me).m_eGroup);

            SCGlobalWarNotifyBattleRlt kResult = new SCGlobalWarNotifyBattleRlt();
            kResult.room_id_winner = MyGuild;
            kResult.room_id_loser = OtherGuild;
            m_kRun.Server.Push((int)ProtocolType.SC_NOTIFY_GUILD_WAR_BATTLE_RLT, kResult);
            Assert.True(m_kRun.RunUntil(() => Scene().GetIDWin() == MyGuild));

            // Finishing goes to the guild's scene, which asks for the guild and the player's
            // place in it.
            Finish();
            Assert.False(Scene().isInGuildBattle);
            Assert.True(Singleton<SYSGuild>.Instance().IsInGuild());
            Assert.Equal("Red Cliff", Singleton<SYSGuild>.Instance().OnGetGuildBaseInfo().guild_info.name);
            Assert.Equal(350, Singleton<SYSGuild>.Instance().GetDonateNum());
            Assert.Equal((int)CGuildData.EGuildTitle.EGT_ViceMaster, GuildWar().GetTitleID());
        }
        finally
        {
            Leave();
        }
    }

    [Fact]
    public void AGuildBattleLeftCanBeEnteredAgain()
    {
        m_kRun.Login();
        try
        {
            EnterBattle(Battle(EStageType.EST_Fight));
            Assert.True(InScene(ELevel.LVL_Guild_Battle));
            Finish();

            EnterBattle(Battle(EStageType.EST_Fight));
            Assert.True(InScene(ELevel.LVL_Guild_Battle));
            Assert.True(Scene().isInGuildBattle);
        }
        finally
        {
            Leave();
        }
    }

    [Fact]
    public void GuildWarNewsAndOrdersAreToldForTheSide()
    {
        m_kRun.Login();
        try
        {
            EnterBattle(Battle(EStageType.EST_Bidding));
            Assert.True(InScene(ELevel.LVL_Guild_Battle));

            // Only the player's own guild's captures are told; a lost building is told red.
            PushFeed(EBattleFeedType.EBFT_BUILD_UPDATE, MyGuild, OtherGuild, 1);
            Assert.Equal(string.Empty, GuildWar().GetTitleNotice());
            PushFeed(EBattleFeedType.EBFT_BUILD_UPDATE, OtherGuild, MyGuild, 2);
            Assert.Equal("[ff0000]Market[-] is taken", GuildWar().GetTitleNotice());
            PushFeed(EBattleFeedType.EBFT_BUILD_WIN_LOST, MyGuild, OtherGuild, 3);
            Assert.Equal("[ff0000]Palace[-] is lost", GuildWar().GetTitleNotice());

            // The leader's order to defend its own gate, given by this client: focused, told, and
            // sent to the guild's chat once.
            GuildWar().m_iCmdBuilding = 1;
            int nChats = m_kRun.ReceivedCount(ProtocolType.CHAT_MSG);
            SCGlobalWarMasterCmd kOrder = new SCGlobalWarMasterCmd();
            kOrder.cmd = new GlobalWarCmd();
            kOrder.cmd.building_id = 1;
            kOrder.cmd.send_time = (uint)Singleton<UT_TimeSystem>.Instance().GetServerTime();
            m_kRun.Server.Push((int)ProtocolType.SC_GUILD_WAR_MASTER_CMD, kOrder);
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CHAT_MSG) > nChats));
            Assert.Equal(new List<uint> { 1 }, GuildWar().m_lFocusCity);
            Assert.Equal("Defend: Gate", GuildWar().GetTitleNotice());
            List<sanguoprotocol.ChatMsg> kChats = m_kRun.Received<sanguoprotocol.ChatMsg>(ProtocolType.CHAT_MSG);
            Assert.Equal("Defend: Gate", kChats[kChats.Count - 1].strContent);
            Assert.Equal(0, GuildWar().m_iCmdBuilding);

            // An old order to attack the market is told but not focused.
            kOrder.cmd.building_id = 2;
            kOrder.cmd.send_time -= 600;
            m_kRun.Server.Push((int)ProtocolType.SC_GUILD_WAR_MASTER_CMD, kOrder);
            Assert.True(m_kRun.RunUntil(() => GuildWar().GetTitleNotice() == "Attack: Market"));
            Assert.Equal(new List<uint> { 1 }, GuildWar().m_lFocusCity);
            Assert.Equal(nChats + 1, m_kRun.ReceivedCount(ProtocolType.CHAT_MSG));

            // Another pair's result is not this battle's; the fight beginning asks for the battle
            // again.
            SCGlobalWarNotifyBattleRlt kOther = new SCGlobalWarNotifyBattleRlt();
            kOther.room_id_winner = 90;
            kOther.room_id_loser = 91;
            m_kRun.Server.Push((int)ProtocolType.SC_NOTIFY_GUILD_WAR_BATTLE_RLT, kOther);
            int nAsked = m_kRun.ReceivedCount(ProtocolType.CS_REQ_GUILD_WAR_INFO);
            SCNotifyGuildWarStage kFight = new SCNotifyGuildWarStage();
            kFight.season_info = new GuildWarSeasonInfo();
            kFight.season_info.stage_idx = (uint)EStageType.EST_Fight;
            m_kRun.Server.Push((int)ProtocolType.SC_NOTIFY_GUILD_WAR_STAGE, kFight);
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_REQ_GUILD_WAR_INFO) == nAsked + 1));
            Assert.Equal(0u, Scene().GetIDWin());
        }
        finally
        {
            Leave();
        }
    }

    /// <summary>
    /// One line of the battle's news, and an empty building update after it, which the server
    /// sends in order: when the update is in, the news is too.
    /// </summary>
    void PushFeed(EBattleFeedType eType, uint nGuild1, uint nGuild2, uint nBuilding)
    {
        SCGlobalWarBattleFeed kMsg = new SCGlobalWarBattleFeed();
        GlobalWarBattleFeed kFeed = new GlobalWarBattleFeed();
        kFeed.op_type = (uint)eType;
        kFeed.room_id_1 = nGuild1;
        kFeed.room_id_2 = nGuild2;
        kFeed.extra_data = nBuilding;
        kMsg.feeds.Add(kFeed);
        m_kRun.Server.Push((int)ProtocolType.SC_NOTIFY_GUILD_WAR_FEED, kMsg);
        int nDirty = GuildWar().m_nBattleDirty;
        m_kRun.Server.Push((int)ProtocolType.SC_NOTIFY_BUILDING_STATE, new SCGlobalWarNotifyBuildingState());
        Assert.True(m_kRun.RunUntil(() => GuildWar().m_nBattleDirty != nDirty));
    }

    [Fact]
    public void GuildTextsMustFitTheirKind()
    {
        SYSGuild kGuild = Singleton<SYSGuild>.Instance();
        int nMax = SYSInfoSystem.Instance().GetNameLimit(1);

        Assert.Equal("Give the guild a name.", kGuild.OnCheckContent("   ", (int)SYSGuild.EContentType.ECT_Name));
        Assert.Equal("A guild name has 2 to " + nMax + " letters.", kGuild.OnCheckContent(new string('w', nMax + 1), (int)SYSGuild.EContentType.ECT_Name));
        Assert.Equal(string.Empty, kGuild.OnCheckContent("Wei", (int)SYSGuild.EContentType.ECT_Name));

        Assert.Equal("Write 1 to 50 letters.", kGuild.OnCheckContent(new string('w', 51), (int)SYSGuild.EContentType.ECT_Desc));
        Assert.Equal(string.Empty, kGuild.OnCheckContent(new string('w', 100), (int)SYSGuild.EContentType.ECT_Notice));
        Assert.Equal("Write 1 to 50 letters.", kGuild.OnCheckContent(null, (int)SYSGuild.EContentType.ECT_Message));
    }
}
