/*
 * Keeps the client's copy of the guild war in two parts: overview data (stage, pairings, rankings,
 * kill ranking, battle feed), each stored whole when its reply arrives and flagged to PlayerData
 * or m_nFeedDirty; and the live battle (buildings, warriors, players, notice queues). Init must
 * run before any of it, since it binds the On* handlers to MessageDispatcher. Requests go out
 * through the net sender or SYSEventSystem. OnRecGuildWarInfo clears and rebuilds the battle and
 * then enters the scene. The later building, player and feed notices only patch what it built. Red
 * and blue points are recomputed after every building change, and Update polls Time.time to have
 * expired fighters put out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using sanguoprotocol;

/// <summary>
/// The guild war (联盟战): the season's stage, the pairs of guilds of each round, the rankings,
/// and the battle of the player's guild. The battle is fought on the same map as the
/// cross-server guild war (LVL_Guild_Battle) and the server sends it in the same messages as that
/// war (a room there is a guild here), so its roads are the ones SYSGlobalBattleSystem built and
/// its texts come from the same table. SYSGuildAndGlobleInterface hands this system's state to the
/// battle scene while isInGuildBattle is set. Counters named *Dirty only ever increase.
/// </summary>
public class SYSGuildBattleSystem : Singleton<SYSGuildBattleSystem>
{
    /// <summary>
    /// Buildings 1 to this count are the only ones _RefreshWarData scores. A building with a higher
    /// id is still stored and shown but never adds points.
    /// </summary>
    public static int m_siCityCount = 12;

    /// <summary>
    /// Seconds of server time an order stays fresh. With server time 1000, an order sent at 900 is
    /// 100 old and still focused; one sent at 870 is 130 old and is only announced.
    /// </summary>
    private const float CmdValidTime = 120.0f;
    /// <summary>
    /// Used when the war info has no player_info. Unlike 0 it can never match an unset red or blue
    /// id, so GetJoin stays false for a player without a guild.
    /// </summary>
    private const uint NoGuild = 99999999u;

    /// <summary>
    /// Bumped after each change to the stage, buildings, warriors or result, so a reader that kept
    /// the last value can tell that something changed.
    /// </summary>
    public int m_nBattleDirty { get; private set; }
    /// <summary>
    /// Bumped only when a new round feed arrives in OnRecBattleFeed.
    /// </summary>
    public int m_nFeedDirty { get; private set; }

    // 总览
    private SCNotifyGuildWarStage m_kGuildWarStage = null;
    /// <summary>
    /// Each of these is null until its first reply and is then replaced whole by the handler of
    /// that reply.
    /// </summary>
    private SCGuildWarPairInfo m_kPairInfo = null;
    private SCGuildWarPairInfo m_kSituation = null;
    private SCGuildWarGlobalGuildRanking m_kGuildRanking = null;
    private SCGuildWarGlobalPlayerRanking m_kPlayerRanking = null;
    private T_PlayerRanking m_kKillRank = null;
    private T_SCBattleFeed m_kBattleFeed = null;
    /// <summary>
    /// Kept by GetBattleData so that ReEntryWar and the deploy-to-fight stage change can ask for
    /// the same battle again.
    /// </summary>
    private uint m_nReqServerID = 0;
    private uint m_nReqGuildID = 0;

    // 战场
    public EViewType m_eCurrentView = EViewType.EVT_None;
    /// <summary>
    /// Set here only by _EnterBattleScene, which it keeps from loading the scene twice; Update and
    /// the stage refresh act only while it is set.
    /// </summary>
    public bool m_bInBattle = false;
    public bool m_bMove = true;
    /// <summary>
    /// Compared with EStageType values; written by both the stage notice and the full war info,
    /// whichever arrives last.
    /// </summary>
    public uint m_iStage = 0;
    public uint m_iStageEndTime = 0;
    public uint m_iMyCityID = 0;
    /// <summary>
    /// The player's guild as the war info gives it (its room_id); stays NoGuild until the first war
    /// info.
    /// </summary>
    public uint m_iMyGuildID = NoGuild;
    /// <summary>
    /// Red is room_info_a and blue room_info_b of the pair; both keep their old value when the war
    /// info lacks that side.
    /// </summary>
    public uint m_iGuildIDRed = 0;
    public uint m_iGuildIDBlue = 0;
    /// <summary>
    /// Both stay 0 while the battle runs; OnRecGuildWarInfo clears them and OnRecBattleOver sets
    /// them.
    /// </summary>
    public uint m_iGuildIDWin = 0;
    public uint m_iGuildIDLose = 0;
    public string m_strNameRed = string.Empty;
    public string m_strNameBlue = string.Empty;
    public uint m_iTired = 0;
    /// <summary>
    /// The building the player is walking to, and 0 whenever the player's state is not EWPST_MOVE.
    /// </summary>
    public uint m_iTargetBuilding = 0;
    public uint m_iMyKillCount = 0;
    public uint m_iMyBattleCount = 0;
    public uint m_iBuyCount = 0;
    public uint m_iRoundContribution = 0;
    /// <summary>
    /// -1 until a state for the player's own id has arrived.
    /// </summary>
    public int m_iMyState = -1;
    public int m_iPointRed = 0;
    public int m_iPointBlue = 0;
    /// <summary>
    /// Building of an order this client gave; when that order comes back in OnRecMasterCmd it is
    /// posted to guild chat once and this is reset to 0.
    /// </summary>
    public int m_iCmdBuilding = 0;
    public EGuideState m_ePreviewPath = EGuideState.Over;
    public EActionStateType m_eMyStatyType = EActionStateType.EAST_None;
    /// <summary>
    /// Keyed by building id; cleared and refilled by each full war info.
    /// </summary>
    public Dictionary<int, T_SYSBuildingData> m_kBuildInfoList = new Dictionary<int, T_SYSBuildingData>();
    /// <summary>
    /// Keyed by player id; cleared by each full war info and updated in place by player-state
    /// notices.
    /// </summary>
    public Dictionary<int, T_BattleWarriorData> m_kWarriors = new Dictionary<int, T_BattleWarriorData>();
    /// <summary>
    /// Names, power and card ids of players seen in building views, kept across war infos.
    /// </summary>
    public Dictionary<int, PlayerInfo> m_kPlayers = new Dictionary<int, PlayerInfo>();
    /// <summary>
    /// First-in first-out queues of display texts; null or empty texts are never added.
    /// </summary>
    public List<string> m_kNoticeTitle = new List<string>();
    public List<string> m_kNoticeKillInfo = new List<string>();
    /// <summary>
    /// Building ids the leader ordered to gather at while the order was fresh.
    /// </summary>
    public List<uint> m_lFocusCity = new List<uint>();

    public SYSGuildBattleSystem()
    {
    }

    public void Init()
    {
        // Every handler below is bound once; calling Init again would register them a second time
        // with the dispatcher.
        MessageDispatcher dispatcher = MessageDispatcher.Instance();
        dispatcher.RegeditMsgFunc((int)ProtocolType.SC_NOTIFY_GUILD_WAR_STAGE, OnRecGuildWarStage);
        dispatcher.RegeditMsgFunc((int)ProtocolType.SC_GUILD_WAR_GROUP_ALL_PAIRS_INFO, OnRecGuildWarList);
        dispatcher.RegeditMsgFunc((int)ProtocolType.SC_GUILD_WAR_SELF_PAIR_INFO, OnRecGuildWarSituation);
        dispatcher.RegeditMsgFunc((int)ProtocolType.SC_GUILD_WAR_GLOBAL_GUILD_RANKING, OnRecGuildRanking);
        dispatcher.RegeditMsgFunc((int)ProtocolType.SC_GUILD_WAR_GLOBAL_PLAYER_RANKING, OnRecPlayerRanking);
        dispatcher.RegeditMsgFunc((int)ProtocolType.SCGUILD_WAR_ROUND_GUILD_PLAYER_RANKING, OnRecKillList);
        dispatcher.RegeditMsgFunc((int)ProtocolType.SC_GUILD_WAR_ROUND_BATTLE_FEED, OnRecBattleFeed);
        dispatcher.RegeditMsgFunc((int)ProtocolType.SC_GUILD_WAR_INFO, OnRecGuildWarInfo);
        dispatcher.RegeditMsgFunc((int)ProtocolType.SC_VIEW_BUILDING, OnRecViewBuilding);
        dispatcher.RegeditMsgFunc((int)ProtocolType.SC_NOTIFY_BUILDING_STATE, OnRecBuildingState);
        // Both building notices carry the same message type, so one handler updates buildings for
        // captures and plain state changes alike.
        dispatcher.RegeditMsgFunc((int)ProtocolType.SC_NOTIFY_BUILDING_CONQUERE_STATE, OnRecBuildingState);
        dispatcher.RegeditMsgFunc((int)ProtocolType.SC_NOTIFY_GUILD_WAR_PLAYER_STATE, OnRecPlayerState);
        dispatcher.RegeditMsgFunc((int)ProtocolType.SC_NOTIFY_PLAYER_BATTLE, OnRecNotifyBattle);
        dispatcher.RegeditMsgFunc((int)ProtocolType.SC_NOTIFY_GUILD_WAR_BATTLE_RLT, OnRecBattleOver);
        dispatcher.RegeditMsgFunc((int)ProtocolType.SC_NOTIFY_GUILD_WAR_FEED, OnRecBattleInfo);
        dispatcher.RegeditMsgFunc((int)ProtocolType.SC_GUILD_WAR_MASTER_CMD, OnRecMasterCmd);
    }

    /// <summary>
    /// Only the two fighting guilds' members ask the server to put out a warrior whose stay has
    /// run out (EWPST_FIGHTING past its end time); the end time is moved a day on so that the request
    /// goes once.
    /// </summary>
    public void Update()
    {
        // Spectators and players whose guild is in neither side never send kicks.
        if (!m_bInBattle || !GetJoin())
        {
            return;
        }
        // Only fields of the values change here, so the dictionary itself is not modified while it
        // is being enumerated.
        foreach (var a in m_kWarriors)
        {
            T_BattleWarriorData data = a.Value;
            if (data.m_iState == (int)EWarPlayerStateType.EWPST_FIGHTING && Time.time > data.m_fEndTime)
            {
                data.m_fEndTime = Time.time + 24 * 3600;
                // The warrior's own id goes out with building 0; ReqWarAct adds the player's guild
                // as room_id.
                ReqWarAct(EWarActionType.EWAT_KICK, (uint)data.m_iID, 0);
            }
        }
    }

    #region Overview
    public SCNotifyGuildWarStage GetGuildWarStage()
    {
        return m_kGuildWarStage;
    }

    /// <summary>
    /// The pairs of the player's group (pairs[0].pairs: every pair of the group).
    /// </summary>
    public SCGuildWarPairInfo GetGuildWarPariInfo()
    {
        return m_kPairInfo;
    }

    /// <summary>
    /// The rounds of one guild (pairs[round - 1].pairs[0]: its pair in that round).
    /// </summary>
    public SCGuildWarPairInfo GetGuildWarSituation()
    {
        return m_kSituation;
    }

    public SCGuildWarGlobalGuildRanking GetGuildRanking()
    {
        return m_kGuildRanking;
    }

    public SCGuildWarGlobalPlayerRanking GetPlayerRanking()
    {
        return m_kPlayerRanking;
    }

    public T_PlayerRanking GetKillRank()
    {
        return m_kKillRank;
    }

    public T_SCBattleFeed GetBattleFeed()
    {
        return m_kBattleFeed;
    }

    public void OnReqGuildWarState()
    {
        // These overview requests carry no fields; the protocol id alone tells them apart.
        GameEvent kEvent = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_GUILD_WAR_STAGE);
    }

    public void OnReqGuildWarList()
    {
        GameEvent kEvent = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_GUILD_WAR_GROUP_ALL_PAIRS_INFO);
    }

    public void OnReqGuildWarSituation(int nServerId, int nGuildId)
    {
        // The event takes the guild id first and the server id second, the reverse of this
        // method's parameters.
        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)ProtocolType.CS_REQ_GUILD_WAR_PAIR_INFO, nGuildId, nServerId);
    }

    public void OnReqAllGuildList()
    {
        GameEvent kEvent = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_GUILD_WAR_GLOBAL_GUILD_RANKING);
    }

    public void OnReqPlayerList()
    {
        GameEvent kEvent = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_GUILD_WAR_GLOBAL_PLAYER_RANKING);
    }

    /// <summary>
    /// The kill ranking of the round between two guilds.
    /// </summary>
    public void OnReqKillList(uint nGuildIdA, uint nGuildIdB, uint nRound)
    {
        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)ProtocolType.CS_REQ_GUILD_WAR_ROUND_GUILD_PLAYER_RANKING, (int)nGuildIdA, (int)nGuildIdB, (int)nRound);
        // The screen wait is tied to the reply's protocol, which OnRecKillList handles.
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)ProtocolType.SCGUILD_WAR_ROUND_GUILD_PLAYER_RANKING, 1.0f, 3.0f);
    }

    /// <summary>
    /// The battle feed of the round between two guilds; no request without a pairing.
    /// </summary>
    public void RequestFeed(uint nGuildIdA, uint nGuildIdB)
    {
        // An id of 0 on either side means the guild has no opponent this round, so there is no
        // feed to ask for.
        if (nGuildIdA == 0 || nGuildIdB == 0)
        {
            return;
        }
        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)ProtocolType.CS_REQ_GUILD_WAR_ROUND_BATTLE_FEED, (int)nGuildIdA, (int)nGuildIdB);
    }

    /// <summary>
    /// Asks for the battle of one guild; the answer (SC_GUILD_WAR_INFO) opens the battle scene.
    /// </summary>
    public void GetBattleData(uint nServerId, uint nGuildId)
    {
        // Stored before sending so that a stage change or re-entry can repeat exactly this
        // request.
        m_nReqServerID = nServerId;
        m_nReqGuildID = nGuildId;
        // Guild id goes before server id here as well.
        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)ProtocolType.CS_REQ_GUILD_WAR_INFO, (int)nGuildId, (int)nServerId);
    }

    // The server list, the round pictures and the texts are those of the cross-server war.
    public string GetServerName(uint nId)
    {
        // Shared tables live in the cross-server war system; these methods only forward to it.
        return Singleton<SYSGlobalBattleSystem>.Instance().GetServerName(nId);
    }

    public bool IsJionGuildWar(int nServerID)
    {
        return Singleton<SYSGlobalBattleSystem>.Instance().IsJionGuildWar(nServerID);
    }

    public string GetRoundTex(int nType)
    {
        return Singleton<SYSGlobalBattleSystem>.Instance().GetRoundTex(nType);
    }

    public string GetStateTexName(int nType)
    {
        return Singleton<SYSGlobalBattleSystem>.Instance().GetStateTexName(nType);
    }

    public bool GetTextInfo(EGWTextType eType, DateTime tmpTime, int nParam, out List<string> strArrayText)
    {
        return Singleton<SYSGlobalBattleSystem>.Instance().GetTextInfo(eType, tmpTime, nParam, out strArrayText);
    }

    public bool GetTextInfo(EGWTextType eType, DateTime tmpTime, int nParam, out string strText)
    {
        return Singleton<SYSGlobalBattleSystem>.Instance().GetTextInfo(eType, tmpTime, nParam, out strText);
    }
    #endregion

    #region Battle
    public T_SYSBuildingData GetBuildingData(int iCityID)
    {
        T_SYSBuildingData kBuilding = null;
        // TryGetValue leaves the value null when the id is missing, so every caller must check for
        // null.
        m_kBuildInfoList.TryGetValue(iCityID, out kBuilding);
        return kBuilding;
    }

    public T_BattleWarriorData GetWarriorData(int iID)
    {
        T_BattleWarriorData kData = null;
        m_kWarriors.TryGetValue(iID, out kData);
        return kData;
    }

    public PlayerInfo GetPlayer(int id)
    {
        PlayerInfo kPlayer = null;
        m_kPlayers.TryGetValue(id, out kPlayer);
        return kPlayer;
    }

    public void SetPlayer(int id, string name, int zhanli, List<int> csvids)
    {
        PlayerInfo player = null;
        // An unknown id gets a new entry; a known one is overwritten field by field, so the
        // PlayerInfo a caller already holds sees the new values.
        if (!m_kPlayers.TryGetValue(id, out player))
        {
            player = new PlayerInfo();
            m_kPlayers.Add(id, player);
        }
        player.id = id;
        player.name = name;
        player.zhanli = zhanli;
        player.csvids = csvids;
    }

    public bool GetJoin()
    {
        // True only when the player's guild is one of the two paired guilds; this decides joining,
        // kicks, preview and which captures are shown.
        return m_iMyGuildID == m_iGuildIDRed || m_iMyGuildID == m_iGuildIDBlue;
    }

    /// <summary>
    /// Any guild that is not blue is red, so a spectator is on the red side.
    /// </summary>
    public EGuildType GetMySide()
    {
        return GetSide(m_iMyGuildID);
    }

    public EGuildType GetSide(uint iGuildID)
    {
        // Only an exact match with blue gives blue. With blue 7, a player of guild 7 is blue and
        // one of guild 99999999 is red.
        if (iGuildID != m_iGuildIDBlue)
        {
            return EGuildType.EGT_RED;
        }
        return EGuildType.EGT_BLUE;
    }

    /// <summary>
    /// The player's title in the guild (0: no title), which decides whether the player may put
    /// others out during deploy.
    /// </summary>
    public int GetTitleID()
    {
        // The title comes from SYSGuild's member info; when it has not arrived yet the player
        // counts as a free member.
        SCGuildMemberInfo kMember = Singleton<SYSGuild>.Instance().GetMemberInfo();
        if (null == kMember || null == kMember.member_self)
        {
            return (int)CGuildData.EGuildTitle.EGT_FreeMember;
        }
        return (int)kMember.member_self.title;
    }

    public string GetCityName(uint nId)
    {
        // Looked up by building id in the guild war buildings table; an unknown id yields an empty
        // name.
        CSVGuildWarBuildings.Item item = CSVGuildWarBuildings.Instance().GetItem((int)nId);
        if (item != null)
        {
            return item.strName;
        }
        return string.Empty;
    }

    /// <summary>
    /// What beating an enemy of this many fatigue layers adds to the contribution.
    /// </summary>
    public int GetExtraReward(int iTired)
    {
        // The reward table is keyed by fatigue layer; a layer with no row gives 0.
        CSVGuildWarReward.Item item = CSVGuildWarReward.Instance().GetItem(iTired);
        if (item != null)
        {
            return item.nExtraReward;
        }
        return 0;
    }

    public void ClearNotice()
    {
        m_kNoticeTitle.Clear();
        m_kNoticeKillInfo.Clear();
    }

    /// <summary>
    /// Notices are first in, first out; an empty queue gives string.Empty.
    /// </summary>
    public string GetTitleNotice()
    {
        if (m_kNoticeTitle.Count <= 0)
        {
            return string.Empty;
        }
        // Taking index 0 and removing it keeps the order in which the notices were added.
        string info = m_kNoticeTitle[0];
        m_kNoticeTitle.RemoveAt(0);
        return info;
    }

    public bool AddTitleNotice(string strText)
    {
        // Refusing empty texts keeps string.Empty free to mean that the queue is empty.
        if (string.IsNullOrEmpty(strText))
        {
            return false;
        }
        m_kNoticeTitle.Add(strText);
        return true;
    }

    public string GetNoticeKillInfo()
    {
        if (m_kNoticeKillInfo.Count <= 0)
        {
            return string.Empty;
        }
        string info = m_kNoticeKillInfo[0];
        m_kNoticeKillInfo.RemoveAt(0);
        return info;
    }

    public bool AddNoticeKillInfo(string strText)
    {
        if (string.IsNullOrEmpty(strText))
        {
            return false;
        }
        m_kNoticeKillInfo.Add(strText);
        return true;
    }

    /// <summary>
    /// Sends a guild war action: put a player out of a building, or ask for a building's players.
    /// </summary>
    public void ReqWarAct(EWarActionType eType, uint nPlayerID, uint nBuildingID)
    {
        // The message type is the cross-server one, but room_id carries the guild id and the
        // protocol is the guild war's.
        CSReqGlobalWarAct msg = new CSReqGlobalWarAct();
        msg.act_type = (uint)eType;
        msg.player_id = nPlayerID;
        msg.building_id = nBuildingID;
        msg.room_id = m_iMyGuildID;
        Game.Instance().GetNetMsgSender().Send(msg, ProtocolType.CS_REQ_GUILD_WAR_ACT);
    }

    /// <summary>
    /// Opens the battle again: the war info is asked for while no winner is known, and the scene
    /// is loaded unless it is open.
    /// </summary>
    public void ReEntryWar()
    {
        // Once a winner is known no new data is asked for, and the scene opens on the stored final
        // state.
        if (m_iGuildIDWin == 0)
        {
            GetBattleData(m_nReqServerID, m_nReqGuildID);
        }
        _EnterBattleScene();
    }

    private void _EnterBattleScene()
    {
        // A second call while the scene is open does nothing, so every war info may call this
        // safely.
        if (m_bInBattle)
        {
            return;
        }
        m_bInBattle = true;
        m_eCurrentView = EViewType.EVT_None;
        // Set before the load so that the scene's calls through SYSGuildAndGlobleInterface reach
        // this system and not the cross-server one.
        Singleton<SYSGuildAndGlobleInterface>.Instance().isInGuildBattle = true;
        Game.Instance().LoadScene(ELevel.LVL_Guild_Battle, true, false);
    }

    private void _UpdateWarrior(GlobalWarPlayerState rData)
    {
        T_BattleWarriorData warriorData = GetWarriorData((int)rData.player_id);
        if (null == warriorData)
        {
            // A new entry is keyed by m_iID as SetData fills it from the state; a known one is
            // updated in place.
            warriorData = new T_BattleWarriorData();
            warriorData.SetData(rData);
            m_kWarriors[warriorData.m_iID] = warriorData;
        }
        else
        {
            warriorData.SetData(rData);
        }
        // The side is this war's, not the cross-server war's.
        warriorData.m_eGroup = GetSide(rData.room_id);
    }

    private void _UpdateMyState(GlobalWarPlayerState rData)
    {
        m_iTired = rData.tired_layer;
        // For example, a state of EWPST_MOVE from building 3 to 5 gives target 5; any other state
        // clears the target.
        m_iTargetBuilding = (rData.state == (uint)EWarPlayerStateType.EWPST_MOVE) ? rData.to_building_id : 0;
        m_iMyBattleCount = rData.battle_count;
        m_iBuyCount = rData.buy_battle_count;
        m_iRoundContribution = rData.round_contribution;
        m_iMyState = (int)rData.state;

        // The two fighting states come first, then same from and to means staying, else moving; so
        // a fighter between two buildings is Fight, not Move.
        if (rData.state == (uint)EWarPlayerStateType.EWPST_FIGHTING_CITY)
        {
            m_eMyStatyType = EActionStateType.EAST_Fight_City;
        }
        else if (rData.state == (uint)EWarPlayerStateType.EWPST_FIGHTING)
        {
            m_eMyStatyType = EActionStateType.EAST_Fight;
        }
        else if (rData.from_building_id == rData.to_building_id)
        {
            m_eMyStatyType = EActionStateType.EAST_Stay;
        }
        else
        {
            m_eMyStatyType = EActionStateType.EAST_Move;
        }
    }

    /// <summary>
    /// Each building 1..m_siCityCount adds its table score to the side owning it.
    /// </summary>
    private void _RefreshWarData()
    {
        int iPointRed = 0;
        int iPointBlue = 0;
        // Example: if red owns buildings 1 and 4 scoring 10 and 20, and blue owns 2 scoring 15,
        // the points are 30 and 15.
        for (int i = 1; i <= m_siCityCount; ++i)
        {
            T_SYSBuildingData kBuilding = GetBuildingData(i);
            CSVGuildWarBuildings.Item pkBuildInfo = CSVGuildWarBuildings.Instance().GetItem(i);
            if (null == kBuilding || null == pkBuildInfo)
            {
                continue;
            }
            // The nonzero checks keep buildings with owner 0 from scoring for a side whose id has
            // not been set yet.
            if (m_iGuildIDRed != 0 && kBuilding.m_iOwnerID == m_iGuildIDRed)
            {
                iPointRed += pkBuildInfo.nScore;
            }
            else if (m_iGuildIDBlue != 0 && kBuilding.m_iOwnerID == m_iGuildIDBlue)
            {
                iPointBlue += pkBuildInfo.nScore;
            }
        }
        m_iPointRed = iPointRed;
        m_iPointBlue = iPointBlue;
    }

    private void _SetBuildingStates(List<GlobalWarBuildingState> kStates, bool bCreate)
    {
        if (null == kStates)
        {
            return;
        }
        for (int i = 0; i < kStates.Count; ++i)
        {
            GlobalWarBuildingState kState = kStates[i];
            // Building 0 means no building.
            if (null == kState || kState.building_id == 0)
            {
                continue;
            }
            T_SYSBuildingData kBuilding = GetBuildingData((int)kState.building_id);
            if (null == kBuilding)
            {
                // Full war info passes true and builds the list; notices pass false, so a building
                // that the last war info lacked is skipped.
                if (!bCreate)
                {
                    continue;
                }
                kBuilding = new T_SYSBuildingData(kState.building_id);
                m_kBuildInfoList.Add((int)kState.building_id, kBuilding);
            }
            kBuilding.SetBuildingStateNode(new T_BuildingStateNode(kState));
        }
        // Points are recomputed after every batch, even when no state was applied.
        _RefreshWarData();
    }

    private bool _IsCmdValid(uint nSendTime)
    {
        // Both times are cast to int before subtracting, so an order stamped ahead of server time
        // gives a negative age and counts as fresh.
        return (int)Singleton<UT_TimeSystem>.Instance().GetServerTime() - (int)nSendTime < CmdValidTime;
    }
    #endregion

    #region Receive
    private void OnRecGuildWarStage(int iMsgType, MemoryStream kStream)
    {
        SCNotifyGuildWarStage msg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCNotifyGuildWarStage)) as SCNotifyGuildWarStage;
        if (null == msg)
        {
            return;
        }
        m_kGuildWarStage = msg;
        if (null != msg.season_info)
        {
            // The old stage must still be in m_iStage for the check below, so it is overwritten
            // only afterwards.
            uint iStage = msg.season_info.stage_idx;
            // The battle is asked for again when deploy turns to fight while it is open.
            if (m_bInBattle && m_iStage == (uint)EStageType.EST_Bidding && iStage == (uint)EStageType.EST_Fight)
            {
                GetBattleData(m_nReqServerID, m_nReqGuildID);
            }
            m_iStage = iStage;
            m_iStageEndTime = msg.season_info.stage_end_time;
            ++m_nBattleDirty;
        }
        // Raised even when the notice has no season info, so the overview screen refreshes anyway.
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GuildWarState);
    }

    private void OnRecGuildWarList(int iMsgType, MemoryStream kStream)
    {
        SCGuildWarPairInfo msg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGuildWarPairInfo)) as SCGuildWarPairInfo;
        if (null == msg)
        {
            return;
        }
        m_kPairInfo = msg;
        // Each overview handler raises its own PlayerData flag, so the screen showing that data
        // can redraw.
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GuildInfoList);
    }

    private void OnRecGuildWarSituation(int iMsgType, MemoryStream kStream)
    {
        SCGuildWarPairInfo msg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGuildWarPairInfo)) as SCGuildWarPairInfo;
        if (null == msg)
        {
            return;
        }
        m_kSituation = msg;
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GuildWarSituation);
    }

    private void OnRecGuildRanking(int iMsgType, MemoryStream kStream)
    {
        SCGuildWarGlobalGuildRanking msg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGuildWarGlobalGuildRanking)) as SCGuildWarGlobalGuildRanking;
        if (null == msg)
        {
            return;
        }
        m_kGuildRanking = msg;
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GuildAllGuildRank);
    }

    private void OnRecPlayerRanking(int iMsgType, MemoryStream kStream)
    {
        SCGuildWarGlobalPlayerRanking msg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGuildWarGlobalPlayerRanking)) as SCGuildWarGlobalPlayerRanking;
        if (null == msg)
        {
            return;
        }
        m_kPlayerRanking = msg;
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GuildPlayerRank);
    }

    private void OnRecKillList(int iMsgType, MemoryStream kStream)
    {
        SCGlobalWarPlayerRanking msg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGlobalWarPlayerRanking)) as SCGlobalWarPlayerRanking;
        // Unlike the other handlers this one has no null check before wrapping the reply; its flag
        // also ends the screen wait set in OnReqKillList.
        m_kKillRank = new T_PlayerRanking(msg);
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GuildWarKillRank);
    }

    private void OnRecBattleFeed(int iMsgType, MemoryStream kStream)
    {
        SCGlobalWarBattleFeed msg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGlobalWarBattleFeed)) as SCGlobalWarBattleFeed;
        if (null == msg)
        {
            return;
        }
        // The feed is kept wrapped in T_SCBattleFeed and signalled through m_nFeedDirty rather
        // than a PlayerData flag.
        m_kBattleFeed = new T_SCBattleFeed(msg);
        ++m_nFeedDirty;
    }

    /// <summary>
    /// The whole battle of the player's guild: both guilds, the stage, every building and
    /// warrior, and the player's own state. The first one opens the battle scene.
    /// </summary>
    private void OnRecGuildWarInfo(int iMsgType, MemoryStream kStream)
    {
        SCGlobalWarInfo msg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGlobalWarInfo)) as SCGlobalWarInfo;
        if (null == msg)
        {
            return;
        }

        // A fresh battle has no result yet; OnRecBattleOver can set one again only for the red and
        // blue ids stored below.
        m_iGuildIDWin = 0;
        m_iGuildIDLose = 0;
        // The player's room_id in this message is the player's guild id.
        m_iMyGuildID = (null != msg.player_info) ? msg.player_info.room_id : NoGuild;
        if (null != msg.pair_info)
        {
            m_iStage = msg.pair_info.stage_idx;
            m_iStageEndTime = msg.pair_info.stage_end_time;
            if (null != msg.pair_info.room_info_a)
            {
                m_iGuildIDRed = msg.pair_info.room_info_a.room_id;
            }
            if (null != msg.pair_info.room_info_b)
            {
                m_iGuildIDBlue = msg.pair_info.room_info_b.room_id;
            }
        }
        // The sides are always shown with the fixed red and blue texts, not with guild names.
        m_strNameRed = ConstString.UI_GuildWar_RedGuild;
        m_strNameBlue = ConstString.UI_GuildWar_BlueGuild;

        // The server's current building is a default; the player's own state below replaces it
        // when from and to are the same building.
        m_iMyCityID = msg.cur_building_id;
        if (null != msg.player_info)
        {
            m_iMyKillCount = msg.player_info.win_count;
            m_iMyBattleCount = msg.player_info.battle_count;
            m_iBuyCount = msg.player_info.buy_battle_count;
            m_iRoundContribution = msg.player_info.round_contribution;
        }

        // Clearing first means buildings missing from this message disappear; the true flag lets
        // the rest be created.
        m_kBuildInfoList.Clear();
        _SetBuildingStates(msg.building_states, true);

        m_iTargetBuilding = 0;
        m_kWarriors.Clear();
        if (null != msg.player_states)
        {
            for (int i = 0; i < msg.player_states.Count; ++i)
            {
                GlobalWarPlayerState rData = msg.player_states[i];
                _UpdateWarrior(rData);
                // Only the entry with the local player's id fills the player's own state; every
                // entry, that one included, becomes a warrior.
                if (rData.player_id == PlayerData.Instance().GetPlayerID())
                {
                    if (rData.from_building_id == rData.to_building_id)
                    {
                        m_iMyCityID = rData.from_building_id;
                    }
                    _UpdateMyState(rData);
                }
            }
        }

        // The path preview waits for the player who has not taken a building yet.
        m_ePreviewPath = (m_iMyCityID == 0 && GetJoin()) ? EGuideState.NoBegin : EGuideState.Over;

        // After this at most one building is focused, and only when the order in the message is
        // still fresh.
        m_lFocusCity.Clear();
        if (null != msg.cmd && _IsCmdValid(msg.cmd.send_time))
        {
            m_lFocusCity.Add(msg.cmd.building_id);
        }

        // While in a building its players are asked for, so the view can show them.
        if (m_iMyCityID != 0)
        {
            // The reply, OnRecViewBuilding, fills the building's players and caches their info.
            ReqWarAct(EWarActionType.EWAT_BUILDING_PLAYERS, 0, m_iMyCityID);
        }

        ++m_nBattleDirty;
        // Entering comes last, so the scene opens with the stage, buildings and warriors already
        // set.
        _EnterBattleScene();
    }

    private void OnRecViewBuilding(int iMsgType, MemoryStream kStream)
    {
        SCGlobalWarViewBuilding msg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGlobalWarViewBuilding)) as SCGlobalWarViewBuilding;
        if (null == msg || null == msg.building_state)
        {
            return;
        }
        // The players are cached even when the building is not known, so names can still be shown.
        T_SCViewBuilding kView = new T_SCViewBuilding(msg);
        T_SYSBuildingData kBuilding = GetBuildingData((int)msg.building_state.building_id);
        if (null != kBuilding)
        {
            kBuilding.SetBuildPlayers(kView);
        }
        foreach (GlobalWarPlayerState kPlayer in kView.m_kPlayers)
        {
            SetPlayer((int)kPlayer.player_id, kPlayer.name, (int)kPlayer.fighting, kPlayer.csv_ids);
        }
        ++m_nBattleDirty;
    }

    private void OnRecBuildingState(int iMsgType, MemoryStream kStream)
    {
        SCGlobalWarNotifyBuildingState msg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGlobalWarNotifyBuildingState)) as SCGlobalWarNotifyBuildingState;
        if (null == msg)
        {
            return;
        }
        // Notices never create buildings; only ones that the last war info made are updated.
        _SetBuildingStates(msg.state_info, false);
        ++m_nBattleDirty;
    }

    private void OnRecPlayerState(int iMsgType, MemoryStream kStream)
    {
        SCGlobalWarNotifyPlayerState msg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGlobalWarNotifyPlayerState)) as SCGlobalWarNotifyPlayerState;
        if (null == msg || null == msg.player_state)
        {
            return;
        }
        for (int i = 0; i < msg.player_state.Count; ++i)
        {
            GlobalWarPlayerState rData = msg.player_state[i];
            if (rData.player_id == PlayerData.Instance().GetPlayerID())
            {
                // Moving between buildings leaves the player in none.
                m_iMyCityID = (rData.from_building_id == rData.to_building_id) ? rData.from_building_id : 0;
                _UpdateMyState(rData);
                // The path preview ends as soon as the player has taken a building.
                if (m_iMyCityID != 0 && m_ePreviewPath == EGuideState.NoBegin)
                {
                    m_ePreviewPath = EGuideState.Over;
                }
            }
            // The warrior is updated after the player's own state, for the local player and for
            // everyone else alike.
            _UpdateWarrior(rData);
        }
        ++m_nBattleDirty;
    }

    private void OnRecNotifyBattle(int iMsgType, MemoryStream kStream)
    {
        SCGlobalWarNotifyPlayerBattle msg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGlobalWarNotifyPlayerBattle)) as SCGlobalWarNotifyPlayerBattle;
        if (null == msg)
        {
            return;
        }
        // Both views are found by scanning the loaded scene; when neither is open the notice has
        // no effect.
        UIGuildWar war = UnityEngine.Object.FindObjectOfType<UIGuildWar>();
        if (war != null)
        {
            war.DisplayBattle(msg.battle_id, msg.target_name, (int)msg.tired_layer);
        }
        GuildBattleLevel level = UnityEngine.Object.FindObjectOfType<GuildBattleLevel>();
        if (level != null)
        {
            level.DisplayBattle(msg.battle_id);
        }
    }

    /// <summary>
    /// The result of the player's guild battle; one for another pair is ignored.
    /// </summary>
    private void OnRecBattleOver(int iMsgType, MemoryStream kStream)
    {
        SCGlobalWarNotifyBattleRlt msg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGlobalWarNotifyBattleRlt)) as SCGlobalWarNotifyBattleRlt;
        if (null == msg)
        {
            return;
        }
        // The server also sends results of other pairs; a winner that is neither red nor blue is
        // not this battle.
        if (m_iGuildIDRed != msg.room_id_winner && m_iGuildIDBlue != msg.room_id_winner)
        {
            return;
        }
        m_iGuildIDWin = msg.room_id_winner;
        m_iGuildIDLose = msg.room_id_loser;
        // Fatigue, target, battle count, focus and the defeated-enemy text are reset for the end
        // screen.
        m_iTired = 0;
        m_iTargetBuilding = 0;
        m_iMyBattleCount = 0;
        m_lFocusCity.Clear();
        m_eMyStatyType = EActionStateType.EAST_None;
        Singleton<SYSGuildAndGlobleInterface>.Instance().m_sDefeatEnemy = string.Empty;
        ++m_nBattleDirty;
    }

    /// <summary>
    /// A feed entry of the player's battle becomes a notice: fights go to the kill-info queue,
    /// captures to the title queue (a member of a guild sees only its own guild's captures).
    /// </summary>
    private void OnRecBattleInfo(int iMsgType, MemoryStream kStream)
    {
        SCGlobalWarBattleFeed msg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGlobalWarBattleFeed)) as SCGlobalWarBattleFeed;
        if (null == msg || null == msg.feeds || msg.feeds.Count <= 0)
        {
            return;
        }
        // Only the first feed entry of the message is turned into a notice.
        GlobalWarBattleFeed feedData = msg.feeds[0];
        // The bracketed hex tags colour the text that follows and [-] ends the colour.
        string strRedColor = "[ff0000]";
        string strBlueColor = "[7a96ff]";
        // Side 1 of the feed is drawn red when it is the red guild.
        if (m_iGuildIDRed != feedData.room_id_1)
        {
            strRedColor = "[7a96ff]";
            strBlueColor = "[ff0000]";
        }

        if (feedData.op_type == (uint)EBattleFeedType.EBFT_START_FINGHT)
        {
            // The start notice shows both names and the feed's extra data as its third value.
            AddNoticeKillInfo(string.Format(ConstString.UI_GuildWar_Info_1, strRedColor + feedData.name_1 + "[-]", strBlueColor + feedData.name_2 + "[-]", feedData.extra_data.ToString()));
        }
        else if (feedData.op_type == (uint)EBattleFeedType.EBFT_FINISH_FINGHT)
        {
            AddNoticeKillInfo(string.Format(ConstString.UI_GuildWar_Info_2, strRedColor + feedData.name_1 + "[-]", strBlueColor + feedData.name_2 + "[-]", strBlueColor + feedData.name_2 + "[-]"));
        }
        else if (feedData.op_type == (uint)EBattleFeedType.EBFT_BUILD_UPDATE)
        {
            // A member of a fighting guild sees only captures where side 2 is the player's own
            // guild, while a spectator sees all of them.
            if (GetJoin() && feedData.room_id_2 != m_iMyGuildID)
            {
                return;
            }
            // For capture entries extra_data is the building id, which GetCityName turns into its
            // name.
            AddTitleNotice(string.Format(ConstString.UI_GuildWar_Occupy, strBlueColor + GetCityName(feedData.extra_data) + "[-]"));
        }
        else if (feedData.op_type == (uint)EBattleFeedType.EBFT_BUILD_WIN_LOST)
        {
            string strName = strRedColor + GetCityName(feedData.extra_data) + "[-]";
            // The player's guild as side 1 means the player's guild lost the building; otherwise
            // the building was taken.
            if (feedData.room_id_1 == m_iMyGuildID)
            {
                AddTitleNotice(string.Format(ConstString.UI_GuildWar_Occupy_Lost, strName));
            }
            else
            {
                AddTitleNotice(string.Format(ConstString.UI_GuildWar_Occupy_Success, strName));
            }
        }
    }

    /// <summary>
    /// The guild leader's order to gather at a building: it is focused while fresh and told as
    /// a notice; the order this client gave also goes to the guild chat.
    /// </summary>
    private void OnRecMasterCmd(int iMsgType, MemoryStream kStream)
    {
        SCGlobalWarMasterCmd msg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGlobalWarMasterCmd)) as SCGlobalWarMasterCmd;
        if (null == msg || null == msg.cmd)
        {
            return;
        }
        // Only a fresh order is focused; the notice below is added whether the order is fresh or
        // old.
        if (_IsCmdValid(msg.cmd.send_time))
        {
            m_lFocusCity.Add(msg.cmd.building_id);
        }
        T_SYSBuildingData kBuilding = GetBuildingData((int)msg.cmd.building_id);
        string strText = ConstString.UI_GuildWar_ActFight;
        // A building owned by the player's side is to be defended, any other one attacked; an
        // unknown building counts as an attack.
        if (null != kBuilding && GetSide(kBuilding.m_iOwnerID) == GetMySide())
        {
            strText = ConstString.UI_GuildWar_Defence;
        }
        string strFocus = string.Format(ConstString.UI_GuildWar_Focus, strText, GetCityName(msg.cmd.building_id));
        AddTitleNotice(strFocus);
        // Matches only the building of the order this client issued, so the other members' clients
        // don't post it to chat again.
        if (m_iCmdBuilding == msg.cmd.building_id)
        {
            m_iCmdBuilding = 0;
            Singleton<SYSChat>.Instance().SendMsg((int)EChatMsgType.CMT_Guild, string.Empty, EChatExtraType.CET_BATTLECMD, strFocus);
        }
    }
    #endregion
}
