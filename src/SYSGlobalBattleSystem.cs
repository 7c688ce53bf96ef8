/*
 * Keeps the client-side state of a two-team guild war: team IDs and scores, building states,
 * per-player warrior states, queued notices and reward feeds, plus the map geometry that places
 * units on paths and cities. Init registers the network and event handlers and builds path and
 * city data once from a prefab. After that, server data comes in two ways: raw streams go to the
 * private handlers, and cached data objects in PlayerData are read by the public OnXxx methods.
 * Each state change increments m_nBattleDirty or m_nFeedDirty so views can spot it. Team scores
 * are recomputed by _RefreshWarData whenever building states are rebuilt or updated.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SYSGlobalBattleSystem : Singleton<SYSGlobalBattleSystem> {
    /// <summary>
    /// Sizes the position arrays in _InitPath (count + 1, so IDs 1..12 index directly) and bounds
    /// the loop in _RefreshWarData, which visits building IDs 1 through this value.
    /// </summary>
    public static int m_siCityCount = 12;
    public static float ms_fPathRate = 15f;
    public static int ms_nFocusCount = 3;

    /// <summary>
    /// A master command becomes a focus city only while server time minus the command's send_time
    /// is below this value, in the units GetServerTime returns. For example, server time 1000 and
    /// send_time 950 give 50, so the command counts; send_time 850 gives 150, so it does not.
    /// </summary>
    private const float CmdValidTime = 120.0f;

    /// <summary>
    /// Only ever incremented, here after each battle-state update, so a reader can detect a change
    /// by remembering the last value it saw.
    /// </summary>
    public int m_nBattleDirty {
        get;
        private set;
    }
    /// <summary>
    /// Incremented by OnBattleFeed each time a new feed replaces m_kBattleFeed.
    /// </summary>
    public int m_nFeedDirty {
        get;
        private set;
    }
    public int m_nBuildingDirty {
        get;
        private set;
    }

    /// <summary>
    /// Last stage message accepted by OnNotifyWarStage.
    /// </summary>
    private sanguoprotocol.SCGlobalWarNotifyStage GlobalWarStage;
    /// <summary>
    /// Set by OnRecKillList and returned unchanged by GetKillRank.
    /// </summary>
    private T_PlayerRanking PlayerRankInfo;
    /// <summary>
    /// Remembered by GetBattleData so that ReEntryWar and the bidding-to-fight switch in
    /// OnNotifyWarStage can repeat the same request; OnBattleOver resets both IDs to zero.
    /// </summary>
    private uint m_nReqServerID;
    private uint m_nReqTeamID;

    public EViewType m_eCurrentView;
    /// <summary>
    /// Set only by OnNotifyPlayerState, during the bidding stage, when the own state is KICKED;
    /// OnBattleOver clears it.
    /// </summary>
    public bool m_bKicked = false;
    public int m_iGlobalHonor = 0;
    public uint m_iRoundID = 0;
    public uint m_iStage = 0;
    public uint m_iStageEndTime = 0;
    public uint m_iMyCityID = 0;
    public int m_iGlobalTitle = 0;
    public uint m_iMyKillCount = 0;
    public uint m_iMyBattleCount = 0;
    public uint m_iBuyCount = 0;
    /// <summary>
    /// Written only by _RefreshWarData from the scores of the buildings each team owns.
    /// </summary>
    public int m_iPointRed = 0;
    public int m_iPointBlue = 0;
    public uint m_iTeamIDRed = 0;
    public uint m_iTeamIDBlue = 0;
    public uint m_iServerIDRed = 0;
    public uint m_iServerIDBlue = 0;
    /// <summary>
    /// Zero while no result has arrived; OnGlobalWarInfo resets it, OnBattleOver sets it, and
    /// ReEntryWar re-requests war info only while it is zero.
    /// </summary>
    public uint m_iTeamIDWin = 0;
    public uint m_iTeamIDLose = 0;
    public string m_strNameRed = string.Empty;
    public string m_strNameBlue = string.Empty;
    public uint m_iTotalMemberRed = 0;
    public uint m_iTotalMemberBlue = 0;
    /// <summary>
    /// Room ID from the last war info, or 99999999u when that info carries no player_info; GetJoin
    /// and GetMySide compare it with the red and blue team IDs.
    /// </summary>
    public uint m_iMyTeamID = 99999999u;
    public uint m_iViewTeam = 0;
    public uint m_iTired = 0;
    /// <summary>
    /// Destination building while the own state is MOVE, otherwise 0.
    /// </summary>
    public uint m_iTargetBuilding = 0;
    /// <summary>
    /// During the bidding stage, the own from_building_id taken from player-state notifications.
    /// </summary>
    public uint m_iDefenceCity = 0;
    public bool m_bInit = false;
    public bool m_bInBattle = false;
    private T_SCBattleFeed m_kBattleFeed = null;
    public bool m_bMove = true;
    /// <summary>
    /// When OnNotifyCmd receives a command for this building, the focus text is sent once to group
    /// chat and this field goes back to 0.
    /// </summary>
    public int m_iCmdBuilding = 0;
    public float m_fCmdTime = 0.0f;
    /// <summary>
    /// Receives the value of m_fCmdTime each time OnNotifyCmd runs.
    /// </summary>
    public float m_fLastCmdTime = 0;
    public bool m_bFightingWhenEnter = false;
    /// <summary>
    /// Latest contribution reported by the server; m_iShowRoundContribution below is the displayed
    /// total.
    /// </summary>
    public uint m_iRoundContribution = 0;
    /// <summary>
    /// False after a reset; the next war info with player_info seeds the displayed total from
    /// m_iRoundContribution and sets this flag, so later snapshots do not overwrite the locally
    /// grown total.
    /// </summary>
    public bool m_bShowRoundContributionInit = false;
    /// <summary>
    /// Grows by each reward entry's reward_value in OnBattleInfo; reset to 0 on a stage change and
    /// in the bidding stage.
    /// </summary>
    public uint m_iShowRoundContribution = 0;
    /// <summary>
    /// Raw EWarPlayerStateType value of the own player; -1 until the first own state arrives.
    /// </summary>
    public int m_iMyState = -1;
    public EGuideState m_ePreviewPath = EGuideState.Over;
    public EActionStateType m_eMyStatyType = EActionStateType.EAST_None;
    /// <summary>
    /// Keyed by building ID. OnGlobalWarInfo clears and rebuilds it; the notification handlers
    /// update only keys that already exist and never add new ones.
    /// </summary>
    public Dictionary<int, T_SYSBuildingData> m_kBuildInfoList = new Dictionary<int, T_SYSBuildingData>();
    /// <summary>
    /// Keyed by player ID; cleared and refilled by OnGlobalWarInfo, updated or extended by
    /// OnNotifyPlayerState.
    /// </summary>
    public Dictionary<int, T_BattleWarriorData> m_kWarriors = new Dictionary<int, T_BattleWarriorData>();
    /// <summary>
    /// First-in-first-out queue: AddTitleNotice appends and GetTitleNotice removes from the front.
    /// m_kNoticeKillInfo works the same way.
    /// </summary>
    public List<string> m_kNoticeTitle = new List<string>();
    public List<string> m_kNoticeKillInfo = new List<string>();
    public List<T_RewardFeedData> m_kRewardFeedDataList = new List<T_RewardFeedData>();

    /// <summary>
    /// Building IDs of master commands that were still within CmdValidTime when received.
    /// OnNotifyCmd appends without checking for duplicates; OnGlobalWarInfo and OnBattleOver clear
    /// the list.
    /// </summary>
    public List<uint> m_lFocusCity = new List<uint>();

    /// <summary>
    /// Keyed by GetPathKey(src, dst); AddPath fills both directions of each route.
    /// </summary>
    private Dictionary<int, PathData> m_kPathMap = new Dictionary<int, PathData>();
    private Dictionary<int, CityPoint> m_kCityMap = new Dictionary<int, CityPoint>();
    public Dictionary<int, PlayerInfo> m_kPlayers = new Dictionary<int, PlayerInfo>();

    /// <summary>
    /// One row of the client text table, with the parsed time window in which its text applies.
    /// </summary>
    public class TextInfo {
        public int m_iType;
        public int m_iParam;
        public DateTime m_kStartTime;
        public DateTime m_kEndTime;
        public string m_strText;
    }

    public List<TextInfo> m_kTextInfo = new List<TextInfo>();

    /// <summary>
    /// Sets m_bInit, hooks the five message handlers and the player-info event, then loads the text
    /// table and the path geometry.
    /// </summary>
    public void Init() {
        m_bInit = true;
        MessageDispatcher.Instance().RegeditMsgFunc(MessageID.MSG_SC_GOBAL_WAR_PLAYER_RANKING, OnRecKillList);
        MessageDispatcher.Instance().RegeditMsgFunc(MessageID.MSG_SC_GLOBAL_WAR_NOTIFY_BATTLE, OnNotifyBattle);
        MessageDispatcher.Instance().RegeditMsgFunc(MessageID.MSG_SC_GOBAL_WAR_BATTLE_FEED, OnBattleFeed);
        MessageDispatcher.Instance().RegeditMsgFunc(MessageID.MSG_SC_GLOBAL_WAR_BATTLE_INFO, OnBattleInfo);
        MessageDispatcher.Instance().RegeditMsgFunc(MessageID.MSG_SC_GLOBAL_WAR_NOTIFY_BATTLE_RLT, OnBattleOver);
        MessageDispatcher.Instance().RegeditEventFunc(GameEventID.EVENT_SC_GLOBAL_WAR_PLAYER_INFO, OnGlobalWarPlayerInfo);
        _InitTextInfo();

        _InitPath();
    }

    /// <summary>
    /// Builds path and city geometry from the children of a prefab, and does nothing if paths
    /// already exist. The first pass stores every "City&lt;n&gt;" position by ID, so the second
    /// pass can give each path point the centers of its two end cities. The second pass handles
    /// "Battle_&lt;city&gt;_&lt;id&gt;..." markers and "&lt;src&gt;-&lt;dst&gt;-&lt;index&gt;" path
    /// points, then computes path lengths.
    /// </summary>
    private void _InitPath() {
        if (!Singleton<SYSGlobalBattleSystem>.Instance().PathInit()) {
            // If the prefab is missing, the path map stays empty, so PathInit stays false and a
            // later call tries the load again.
            GameObject kPath = UnityEngine.Resources.Load("UI/Path_Points_Prefab") as GameObject;
            if (kPath == null) {
                return;
            }
            Transform t = kPath.transform;
            // Indexed by city ID, so a child named with an ID above m_siCityCount throws an
            // IndexOutOfRangeException.
            Vector3[] arrayPos = new Vector3[m_siCityCount + 1];
            List<Vector3>[] arrayPath1 = new List<Vector3>[m_siCityCount + 1];
            List<Vector3>[] arrayPath2 = new List<Vector3>[m_siCityCount + 1];
            for (int i = 0, icnt = t.childCount; i<icnt; ++i) {
                Transform a = t.GetChild(i);
                if (!a.name.Contains("City")) {
                    continue;
                }
                // Substring(4) drops the four characters of "City", so a child "City7" stores its
                // position at index 7.
                int iID = System.Convert.ToInt32(a.name.Substring(4));
                arrayPos[iID] = a.localPosition;
            }
            for (int i = 0, icnt = t.childCount; i<icnt; ++i) {
                Transform a = t.GetChild(i);
                if (a.name.Contains("Battle")) {
                    // "Battle_3_5_6" splits into {"Battle","3","5","6"}, giving arrayID {3,5,6}.
                    // The marker becomes a battle position of city 3 and of the paths 5→3 and 6→3
                    // (keys 503 and 603), with the child's position and scale as the pair.
                    string[] arrayName = a.name.Split(new char[]{'_'});
                    int[] arrayID = new int[arrayName.Length - 1];
                    for (int j = 1; j < arrayName.Length; ++j) {
                        arrayID[j - 1] = System.Convert.ToInt32(arrayName[j]);
                    }
                    AddBattlePos(arrayID[0], a.localPosition,a.localScale);
                    for (int j = 1; j < arrayID.Length; ++j) {
                        AddBattlePos(arrayID[j], arrayID[0], a.localPosition, a.localScale);
                    }
                    continue;
                }
                if (a.name.Contains("City")) {
                    continue;
                }
                // "2-5-1" gives source 2, destination 5 and point index 1; AddPath puts that point
                // on both 2→5 and 5→2.
                string[] arrayName2 = a.name.Split(new char[]{'-'});
                int iSrcID = System.Convert.ToInt32(arrayName2[0]);
                int iDstID = System.Convert.ToInt32(arrayName2[1]);
                int iIndex = System.Convert.ToInt32(arrayName2[2]);
                AddPath(iSrcID, iDstID, iIndex, a.localPosition, arrayPos[iSrcID], arrayPos[iDstID]);
            }
            // Runs after every point has been added, because each path's length depends on its
            // full point set.
            CaculatePath();
        }
    }

    /// <summary>
    /// Runs only when this client belongs to one of the two teams. It sends a kick request for each
    /// warrior whose state is 2 and whose m_fEndTime has passed, then moves that end time 24 hours
    /// ahead so the request goes out once rather than every frame. For example, at Time.time 500
    /// with end time 480, a request is sent and the end time becomes 86900.
    /// </summary>
    public void Update() {
        if (m_iMyTeamID == m_iTeamIDRed || m_iMyTeamID == m_iTeamIDBlue) {
            foreach (var a in m_kWarriors) {
                T_BattleWarriorData data = a.Value;
                if (data.m_iState == 2 && Time.time > data.m_fEndTime) {
                    data.m_fEndTime = Time.time + 24 * 3600;
                    sanguoprotocol.CSReqGlobalWarAct msg = new sanguoprotocol.CSReqGlobalWarAct();
                    msg.act_type = (uint)EWarActionType.EWAT_KICK;
                    msg.player_id = (uint)data.m_iID;
                    msg.room_id = (uint)data.m_iGuildID;
                    Game.Instance().GetNetMsgSender().Send(msg, ProtocolType.CS_REQ_GLOBAL_WAR_ACT);
                }
            }
        }
    }

    /// <summary>
    /// Creates the entry on first use, otherwise overwrites all fields; the csvids list reference
    /// is stored as given.
    /// </summary>
    public void SetPlayer(int id, string name, int zhanli, List<int> csvids) {
        PlayerInfo player = null;
        if (!m_kPlayers.TryGetValue(id, out player)) {
            player = new PlayerInfo();
            m_kPlayers.Add(id, player);
        }
        player.id = id;
        player.name = name;
        player.zhanli = zhanli;
        player.csvids = csvids;
    }

    /// <summary>
    /// Returns null for an unknown ID.
    /// </summary>
    public PlayerInfo GetPlayer(int id) {
        PlayerInfo kPlayer = null;
        m_kPlayers.TryGetValue(id, out kPlayer);
        return kPlayer;
    }

    /// <summary>
    /// True once any path or path battle point has been added, which is how _InitPath skips a
    /// second build.
    /// </summary>
    public bool PathInit() {
        return m_kPathMap.Count > 0;
    }

    /// <summary>
    /// Source 3 and destination 12 give 312. Keys stay distinct only while every ID is below 100.
    /// </summary>
    int GetPathKey(int iSrcID, int iDstID) {
        return iSrcID * 100 + iDstID;
    }

    public void CaculatePath() {
        foreach (var a in m_kPathMap.Values) {
            a.CaculateLength();
        }
    }

    /// <summary>
    /// Adds the point at the same index to the forward path and to the reverse path (flagged
    /// m_bBack). Each path's m_kCenterPos is the center of the city it starts from. Only the source
    /// city's center is registered here; a destination city gets its entry when it appears as a
    /// source.
    /// </summary>
    public void AddPath(int iSrcID, int iDstID, int iIndex, Vector3 point, Vector3 srcCenter, Vector3 dstCenter) {
        //path
        int iKey = GetPathKey(iSrcID, iDstID);
        PathData path = null;
        if (!m_kPathMap.TryGetValue(iKey, out path)) {
            path = new PathData();
            path.m_iID = iKey;
            m_kPathMap.Add(iKey, path);
        }
        path.AddPoint(iIndex, point);
        path.m_kCenterPos = srcCenter;
        //back path
        int iKey2 = GetPathKey(iDstID, iSrcID);
        if (!m_kPathMap.TryGetValue(iKey2, out path)) {
            path = new PathData();
            path.m_iID = iKey2;
            path.m_bBack = true;
            m_kPathMap.Add(iKey2, path);
        }
        path.AddPoint(iIndex, point);
        path.m_kCenterPos = dstCenter;
        //center
        CityPoint ip = null;
        if (!m_kCityMap.TryGetValue(iSrcID, out ip)) {
            ip = new CityPoint();
            ip.m_iID = iSrcID;
            ip.m_kCenterPos = srcCenter;
            m_kCityMap.Add(iSrcID, ip);
        }
        else{
            ip.m_kCenterPos = srcCenter;
        }
    }

    /// <summary>
    /// Adds a battle position pair (position and scale in _InitPath) to city iSrcID, creating the
    /// city entry if it is absent.
    /// </summary>
    public void AddBattlePos(int iSrcID, Vector3 point1, Vector3 point2) {
        //calc src point
        CityPoint ip = null;
        if (!m_kCityMap.TryGetValue(iSrcID, out ip)) {
            ip = new CityPoint();
            ip.m_iID = iSrcID;
            ip.AddBattlePos(point1, point2);
            m_kCityMap.Add(iSrcID, ip);
        }
        ip.AddBattlePos(point1, point2);
    }

    /// <summary>
    /// Adds a battle position pair to path iSrcID→iDstID, creating an empty path entry if none
    /// exists yet.
    /// </summary>
    public void AddBattlePos(int iSrcID, int iDstID, Vector3 point1, Vector3 point2) {
        int iKey = GetPathKey(iSrcID, iDstID);
        PathData path = null;
        if (!m_kPathMap.TryGetValue(iKey, out path)) {
            path = new PathData();
            path.m_iID = iKey;
            m_kPathMap.Add(iKey, path);
        }
        path.AddBattlePoint(point1, point2);
    }

    /// <summary>
    /// Null when no points were ever added for that direction.
    /// </summary>
    public PathData GetPath(int iSrcID, int iDstID) {
        int iKey = GetPathKey(iSrcID, iDstID);
        if (m_kPathMap.ContainsKey(iKey)) {
            return m_kPathMap[iKey];
        }
        return null;
    }
    /// <summary>
    /// Looks for the path from→to first and falls back to city 'to' only when that path key is
    /// absent. An id of 0 asks for a random position, any other id asks for that specific one. For
    /// example, from = to = 3 gives key 303; if it is absent, the result comes from city 3. Returns
    /// null when neither map has an entry.
    /// </summary>
    public BattlePair GetBattlePos(int from, int to, int id) {
        int iKey = GetPathKey(from, to);
        if (m_kPathMap.ContainsKey(iKey)) {
            if (id == 0) {
                return m_kPathMap[iKey].GetBattlePosRandom();
            }
            else{
                return m_kPathMap[iKey].GetBattlePos(id);
            }
        }
        if (m_kCityMap.ContainsKey(to)) {
            if (id == 0) {
                return m_kCityMap[to].GetRandomPos();
            }
            else{
                return m_kCityMap[to].GetBattlePos(id);
            }
        }
        return null;
    }

    /// <summary>
    /// Vector3.zero when the place ID has no city entry.
    /// </summary>
    public Vector3 GetPlacePos(int iPlace) {
        if (m_kCityMap.ContainsKey(iPlace)) {
            return m_kCityMap[iPlace].m_kCenterPos;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Stores the IDs for later re-requests, then raises the info event with the team ID first and
    /// the server ID second.
    /// </summary>
    public void GetBattleData(uint nServerId,uint nTeamId) {
        m_nReqServerID = nServerId;
        m_nReqTeamID = nTeamId;
        Singleton<SYSEventSystem>.Instance().SendGameEvent(GameEventID.EVENT_SC_GLOBAL_WAR_INFO, (int)m_nReqTeamID, (int)m_nReqServerID);
    }

    /// <summary>
    /// Re-requests war info only while no winner is recorded. Switches to the guild battle scene
    /// only when not already in battle, and resets the view before the load.
    /// </summary>
    public void ReEntryWar() {
        if (m_iTeamIDWin == 0) {
            Singleton<SYSEventSystem>.Instance().SendGameEvent(GameEventID.EVENT_SC_GLOBAL_WAR_INFO, (int)m_nReqTeamID, (int)m_nReqServerID);
        }
        if (!m_bInBattle) {
            m_eCurrentView = EViewType.EVT_None;
            m_bInBattle = true;
            Singleton<SYSGuildAndGlobleInterface>.Instance().isInGuildBattle = false;
            Game.Instance().LoadScene(ELevel.LVL_Guild_Battle, true, false);
        }
    }

    public T_BattleWarriorData GetWarriorData(int iID) {
        if (m_kWarriors.ContainsKey(iID)) {
            return m_kWarriors[iID];
        }
        return null;
    }

    /// <summary>
    /// Returns false when the ID was not present.
    /// </summary>
    public bool RemoveWarriorData(int iID) {
        if (m_kWarriors.ContainsKey(iID)) {
            m_kWarriors.Remove(iID);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Both callers reach this only after GetWarriorData returned null, so in practice it adds the
    /// new entry.
    /// </summary>
    private void _UpdateBattleWarriorData(T_BattleWarriorData rData) {
        T_BattleWarriorData warriorData = GetWarriorData((int)rData.m_iID);
        if (warriorData != null) {
            warriorData = rData;
        } else {
            m_kWarriors.Add((int)rData.m_iID, rData);
        }
    }

    /// <summary>
    /// Applies a full snapshot of the war. The order matters: team IDs are set before
    /// _RefreshWarData scores the buildings, and the own team ID is known before warriors are
    /// processed. Buildings and warriors are rebuilt from scratch and the focus list is reset. The
    /// battle scene is loaded if the client is not in battle yet.
    /// </summary>
    public void OnGlobalWarInfo() {
        m_bFightingWhenEnter = false;
        m_iTeamIDWin = 0;
        m_iTeamIDLose = 0;
        m_ePreviewPath = EGuideState.Over;
        m_iDefenceCity = 0;
        // With no cached message, only the resets above take effect and every other field keeps
        // its old value.
        sanguoprotocol.SCGlobalWarInfo msg = PlayerData.Instance().GetDataObject<sanguoprotocol.SCGlobalWarInfo>(DataTypeIndex.DTI_GlobalWarInfo);
        if (msg == null) {
            return ;
        }

        if (msg.player_info != null) {
            m_iMyTeamID = msg.player_info.room_id;
        } else{
            m_iMyTeamID = 99999999u;
        }
        if (msg.pair_info != null) {
            m_iStage = msg.pair_info.stage_idx;
            m_iStageEndTime = msg.pair_info.stage_end_time;
            // In the bidding stage the displayed contribution is reset, so the player_info block
            // below seeds it again.
            if (m_iStage == (uint)EStageType.EST_Bidding) {
                m_iShowRoundContribution = 0;
                m_bShowRoundContributionInit = false;
            }
        }
        m_iMyCityID = msg.cur_building_id;
        // Being at a building, this client asks the server for that building's player list.
        if (m_iMyCityID != 0) {
            sanguoprotocol.CSReqGlobalWarAct cmd = new sanguoprotocol.CSReqGlobalWarAct();
            cmd.act_type = (uint)EWarActionType.EWAT_BUILDING_PLAYERS;
            cmd.building_id = m_iMyCityID;
            Game.Instance().GetNetMsgSender().Send(cmd, ProtocolType.CS_REQ_GLOBAL_WAR_ACT);
        }

        if (msg.player_info != null) {
            m_iMyKillCount = msg.player_info.win_count;
            m_iMyBattleCount = msg.player_info.battle_count;
            m_iBuyCount = msg.player_info.buy_battle_count;
            m_iRoundContribution = msg.player_info.round_contribution;
            if (!m_bShowRoundContributionInit) {
                m_bShowRoundContributionInit = true;
                m_iShowRoundContribution = m_iRoundContribution;
            }
        } else{
            m_iMyKillCount = 0;
            m_iMyBattleCount = 0;
            m_iBuyCount = 0;
            m_iRoundContribution = 0;
            m_iShowRoundContribution = 0;
            m_bShowRoundContributionInit = false;
        }

        m_strNameRed = ConstString.UI_GuildWar_RedGuild;
        m_strNameBlue = ConstString.UI_GuildWar_BlueGuild;

        // pair_info is dereferenced here with the same null check used above.
        if (msg.pair_info != null) {
            m_iTeamIDRed = msg.pair_info.room_info_a.room_id;
            m_iTeamIDBlue = msg.pair_info.room_info_b.room_id;
        }

        string str;
        int iTotalMember = 0;
        // Falls back to 10 members per side when the config key is missing; a value that is not an
        // integer makes int.Parse throw.
        if (!Singleton<UT_IniConfigSystem>.Instance().Get("GlobalWar", "TotalMemberCount", out str)) {
            iTotalMember = 10;
        } else {
            iTotalMember = int.Parse(str);
        }
        m_iTotalMemberRed = (uint)iTotalMember;
        m_iTotalMemberBlue = (uint)iTotalMember;

        m_iServerIDRed = 0;
        m_iServerIDBlue = 0;
        m_iGlobalTitle = (int)msg.room_title;

        // Entries with building_id 0 are skipped, and a repeated building ID makes Dictionary.Add
        // throw.
        m_kBuildInfoList.Clear();

        if (msg.building_states != null) {
            for (int i = 0; i < msg.building_states.Count; ++i) {
                if (msg.building_states[i].building_id == 0) {
                    continue;
                }
                T_SYSBuildingData kBuilding = new T_SYSBuildingData(msg.building_states[i].building_id);
                kBuilding.SetBuildingStateNode(new T_BuildingStateNode(msg.building_states[i]));
                m_kBuildInfoList.Add((int)msg.building_states[i].building_id, kBuilding);
            }
            // Runs only when building states were sent; otherwise the old points stay even though
            // the building list is now empty.
            _RefreshWarData();
        }
        m_iTargetBuilding = 0;
        if (msg.self_state != null && msg.self_state.state == (uint)EWarPlayerStateType.EWPST_MOVE) {
            m_iTargetBuilding = msg.self_state.to_building_id;
        }
        // After this clear, GetWarriorData in the loop finds an entry only when the list repeats a
        // player ID, and then the later state overwrites the earlier one.
        m_kWarriors.Clear();
        if (msg.player_states != null) {
            //update warrior
            for (int i = 0; i < msg.player_states.Count; ++i) {
                sanguoprotocol.GlobalWarPlayerState rData = msg.player_states[i];
                T_BattleWarriorData warriorData = GetWarriorData((int)rData.player_id);
                if (warriorData != null) {
                    warriorData.SetData(rData);
                }
                else {
                    warriorData = new T_BattleWarriorData();
                    warriorData.SetData(rData);
                    _UpdateBattleWarriorData(warriorData);
                }
                // The own entry overrides the target set from self_state above. The current city
                // changes only when from and to match, meaning the player is not between
                // buildings.
                if (rData.player_id == PlayerData.Instance().GetPlayerID()) {
                    if (rData.from_building_id == rData.to_building_id) {
                        m_iMyCityID = rData.from_building_id;
                    }
                    m_iTired = rData.tired_layer;
                    m_iTargetBuilding = 0;
                    if (rData.state == (uint)EWarPlayerStateType.EWPST_MOVE) {
                        m_iTargetBuilding = rData.to_building_id;
                    }
                    m_iMyState = (int)rData.state;
                    m_bFightingWhenEnter = (m_iMyState == (int)EWarPlayerStateType.EWPST_FIGHTING);
                    _UpdateStateType(rData);
                }
            }
        }

        m_lFocusCity.Clear();
        if (msg.cmd != null) {
            // Both times are cast to int before subtracting; see CmdValidTime for an example.
            if ((int)Singleton<UT_TimeSystem>.Instance().GetServerTime() - (int)msg.cmd.send_time < CmdValidTime) {
                m_lFocusCity.Add(msg.cmd.building_id);
            }
        }

        m_bInit = true;
        ++m_nBattleDirty;

        if (!m_bInBattle) {
            m_bInBattle = true;
            m_eCurrentView = EViewType.EVT_None;
            Singleton<SYSGuildAndGlobleInterface>.Instance().isInGuildBattle = false;
            Game.Instance().LoadScene(ELevel.LVL_Guild_Battle, true, false);
        }
    }

    /// <summary>
    /// Maps the own player's raw state to an action type. IDLE with equal from and to gives Stay,
    /// IDLE with different ones gives Move, and the two fighting states map to their own types. Any
    /// other state leaves m_eMyStatyType as it was, and other players' states are ignored.
    /// </summary>
    void _UpdateStateType(sanguoprotocol.GlobalWarPlayerState rData){
        if (rData.player_id != PlayerData.Instance().GetPlayerID()) {
            return;
        }
        if (rData.state == (uint)EWarPlayerStateType.EWPST_IDLE && rData.from_building_id == rData.to_building_id) {
            m_eMyStatyType = EActionStateType.EAST_Stay;
            return;
        }
        if (rData.state == (uint)EWarPlayerStateType.EWPST_FIGHTING_CITY) {
            m_eMyStatyType = EActionStateType.EAST_Fight_City;
            return;
        }
        if (rData.state == (uint)EWarPlayerStateType.EWPST_FIGHTING) {
            m_eMyStatyType = EActionStateType.EAST_Fight;
            return;
        }
        if(rData.state == (uint)EWarPlayerStateType.EWPST_IDLE && rData.from_building_id !=rData.to_building_id)
        {
            m_eMyStatyType = EActionStateType.EAST_Move;
            return;
        }
    }

    /// <summary>
    /// Adds up the CSV score of each building 1..m_siCityCount owned by the red or the blue team. A
    /// team ID of 0 never scores, and buildings missing from the CSV add nothing. In the bidding
    /// stage both sides show the same value: whichever total is non-zero is copied to the other.
    /// For example, red owning buildings worth 10 and 20 with blue owning none gives 30 to 30
    /// during bidding.
    /// </summary>
    public void _RefreshWarData() {
        int iPointRed = 0;
        int iPointBlue = 0;
        for (int i = 1; i <= m_siCityCount; ++i) {
            T_SYSBuildingData kBuilding = null;
            if (m_kBuildInfoList.TryGetValue(i, out kBuilding)) {
                int iScore = 0;
                CSVGlobalWarBuildings.Item pkBuildInfo = CSVGlobalWarBuildings.Instance().GetItem(i);
                if (pkBuildInfo != null) {
                    iScore = pkBuildInfo.nScore;
                    if (m_iTeamIDRed != 0 && kBuilding.m_iOwnerID == m_iTeamIDRed) {
                        iPointRed += iScore;
                    } else if (m_iTeamIDBlue != 0 && kBuilding.m_iOwnerID == m_iTeamIDBlue) {
                        iPointBlue += iScore;
                    }
                }
            }
        }
        if (m_iStage == (uint)EStageType.EST_Bidding) {
            if (iPointRed != 0) {
                iPointBlue = iPointRed;
            } else if (iPointBlue != 0) {
                iPointRed = iPointBlue;
            }
        }
        m_iPointRed = iPointRed;
        m_iPointBlue = iPointBlue;
    }

    /// <summary>
    /// Attaches the viewed player list to the building only if it is already known; the dirty
    /// counter is bumped in either case.
    /// </summary>
    public void OnViewBuildingInfo() {
        sanguoprotocol.SCGlobalWarViewBuilding msg = PlayerData.Instance().GetDataObject<sanguoprotocol.SCGlobalWarViewBuilding>(DataTypeIndex.DTI_GlobalWarBuildingView);
        if (msg == null) {
            return;
        }
        T_SYSBuildingData kBuilding = null;
        if (m_kBuildInfoList.TryGetValue((int)msg.building_state.building_id, out kBuilding) && kBuilding != null) {
            kBuilding.SetBuildPlayers(new T_SCViewBuilding(msg));
        }

        ++m_nBattleDirty;

    }

    /// <summary>
    /// Updates only buildings already in m_kBuildInfoList, ignoring unknown IDs, then rescores both
    /// teams.
    /// </summary>
    public void OnNotifyBuildingState() {
        sanguoprotocol.SCGlobalWarNotifyBuildingState msg = PlayerData.Instance().GetDataObject<sanguoprotocol.SCGlobalWarNotifyBuildingState>(DataTypeIndex.DTI_GlobalWarBuildingState);
        if (msg == null || msg.state_info == null) {
            return;
        }
        T_SYSBuildingData kBuilding = null;
        for (int i = 0, icnt = msg.state_info.Count; i < icnt; ++i) {
            if (m_kBuildInfoList.TryGetValue((int)msg.state_info[i].building_id, out kBuilding) && kBuilding != null) {
                kBuilding.SetBuildingStateNode(new T_BuildingStateNode(msg.state_info[i]));
            }
        }
        _RefreshWarData();

       ++m_nBattleDirty;

    }

    /// <summary>
    /// Applies incremental player states. For the own player, unlike the full snapshot, the current
    /// city becomes 0 while between buildings and the target is cleared whenever the state is not
    /// MOVE. In the bidding stage a KICKED state sets m_bKicked, and any other state records the
    /// defence city. Unknown players are added to m_kWarriors.
    /// </summary>
    public void OnNotifyPlayerState() {
        sanguoprotocol.SCGlobalWarNotifyPlayerState msg = PlayerData.Instance().GetDataObject<sanguoprotocol.SCGlobalWarNotifyPlayerState>(DataTypeIndex.DTI_GlobalWarPlayerState);
        if (msg == null || msg.player_state == null) {
            return;
        }
        for (int i = 0, icnt = msg.player_state.Count; i < icnt; ++i) {
            sanguoprotocol.GlobalWarPlayerState rData = msg.player_state[i];
            T_BattleWarriorData warriorData = GetWarriorData((int)rData.player_id);
            if (rData.player_id == PlayerData.Instance().GetPlayerID()) {
                if (rData.from_building_id == rData.to_building_id) {
                    m_iMyCityID = rData.from_building_id;
                } else {
                    m_iMyCityID = 0;
                }
                m_iTired = rData.tired_layer;
                if (rData.state == (uint)EWarPlayerStateType.EWPST_MOVE) {
                    m_iTargetBuilding = rData.to_building_id;
                } else {
                    m_iTargetBuilding = 0;
                }
                if (m_iStage == (uint)EStageType.EST_Bidding) {
                    if (rData.state == (uint)EWarPlayerStateType.EWPST_KICKED) {
                        m_bKicked = true;
                    } else {
                        m_iDefenceCity = rData.from_building_id;
                    }
                }
                m_iBuyCount = rData.buy_battle_count;
                m_iMyBattleCount = rData.battle_count;
                m_iMyState = (int)rData.state;
                m_iRoundContribution = rData.round_contribution;
                _UpdateStateType(rData);
            }
            if (warriorData != null) {
                warriorData.SetData(rData);
            } else {
                warriorData = new T_BattleWarriorData();
                warriorData.SetData(rData);
                _UpdateBattleWarriorData(warriorData);
            }
        }
        ++m_nBattleDirty;
    }

    /// <summary>
    /// The bidding-to-fight check reads m_iStage before it is overwritten. Swapping these steps
    /// would make the transition undetectable. The displayed contribution is reset on every stage
    /// message.
    /// </summary>
    public void OnNotifyWarStage() {
        sanguoprotocol.SCGlobalWarNotifyStage msg = PlayerData.Instance().GetDataObject<sanguoprotocol.SCGlobalWarNotifyStage>(DataTypeIndex.DTI_GlobalWarStage);
        if (msg == null) {
            return;
        }
        m_iRoundID = msg.stage_idx;
        // On entering the fight stage while in battle, a fresh full snapshot is requested with the
        // IDs stored by GetBattleData.
        if (m_bInBattle && m_iStage == (uint)EStageType.EST_Bidding && msg.stage_idx == (uint)EStageType.EST_Fight) {
            GetBattleData(m_nReqServerID,m_nReqTeamID);
        }
        m_iStage = msg.stage_idx;
        m_iShowRoundContribution = 0;
        m_bShowRoundContributionInit = false;
        m_iStageEndTime = msg.stage_end_time;
        ++m_nBattleDirty;
        GlobalWarStage = msg;
        Singleton<SYSGuildTeamBattleSystem>.Instance().SetStage(msg);
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GlobalWarStage);
    }

    /// <summary>
    /// Queues a focus notice for a master command. The text says defend when the target building is
    /// known and owned by the same side as this client, otherwise attack. When the target equals
    /// m_iCmdBuilding, the notice is also sent once to group chat and the field is cleared.
    /// </summary>
    public void OnNotifyCmd() {
        sanguoprotocol.SCGlobalWarMasterCmd msg = PlayerData.Instance().GetDataObject<sanguoprotocol.SCGlobalWarMasterCmd>(DataTypeIndex.DTI_GlobalWarCmd);
        if (msg == null) {
            return;
        }
        if ((int)Singleton<UT_TimeSystem>.Instance().GetServerTime() - (int)msg.cmd.send_time < CmdValidTime) {
            m_lFocusCity.Add(msg.cmd.building_id);
        }
        m_fLastCmdTime = m_fCmdTime;
        string strText = string.Empty;
        T_SYSBuildingData kBuilding = Singleton<SYSGlobalBattleSystem>.Instance().GetBuildingData((int)msg.cmd.building_id);
        // Each side is decided by comparison with the blue team ID alone, so a client outside both
        // teams, or an owner ID of 0, counts as red unless the blue ID matches.
        EGuildType side1 = Singleton<SYSGlobalBattleSystem>.Instance().GetMySide();
        // GetBuildingData returns null for a building that is not in m_kBuildInfoList; such a
        // building is not one to defend, as in SYSGuildBattleSystem.OnRecMasterCmd.
        EGuildType side2 = Singleton<SYSGlobalBattleSystem>.Instance().GetSide(kBuilding != null ? (int)kBuilding.m_iOwnerID : 0);
        if (kBuilding != null && side1 == side2) {
            strText = ConstString.UI_GuildWar_Defence;
        } else {
            strText = ConstString.UI_GuildWar_ActFight;
        }
        string str2 = Singleton<SYSGlobalBattleSystem>.Instance().GetCityName(msg.cmd.building_id);
        string strFocus = string.Format(ConstString.UI_GuildWar_Focus, strText, str2);
        AddTitleNotice(strFocus);
        if (m_iCmdBuilding == msg.cmd.building_id) {
            m_iCmdBuilding = 0;
            Singleton<SYSChat>.Instance().SendMsg((int)EChatMsgType.CMT_Group, string.Empty, (int)EChatExtraType.CET_BATTLECMD, strFocus);
        }
    }

    /// <summary>
    /// Maps round numbers 1 to 5 to texture names; any other value gives an empty string.
    /// </summary>
    public string GetRoundTex(int nType) {
        string strCSV = string.Empty;
        switch (nType) {
            case 1: {
                    strCSV = "title_round1_tex";
                    break;
                }
            case 2: {
                    strCSV = "title_round2_tex";
                    break;
                }
            case 3: {
                    strCSV = "title_round3_tex";
                    break;
                }
            case 4: {
                    strCSV = "title_round4_tex";
                    break;
                }
            case 5: {
                    strCSV = "title_round5_tex";
                    break;
                }
        }
        return strCSV;
    }

    /// <summary>
    /// Maps states 1 to 3 to display strings; any other value gives an empty string.
    /// </summary>
    public string GetFightState(int nType) {
        string strCSV = string.Empty;
        switch (nType) {
            case 1: {
                    strCSV = ConstString.UI_GuildWar_State01;
                    break;
                }
            case 2: {
                    strCSV = ConstString.UI_GuildWar_State02;
                    break;
                }

            case 3: {
                    strCSV = ConstString.UI_GuildWar_State03;
                    break;
                }
        }
        return strCSV;
    }

    /// <summary>
    /// Forwards the battle notification to each of the two scene objects that currently exist; if
    /// neither exists, the message has no effect.
    /// </summary>
    void OnNotifyBattle(int iMsgType, System.IO.MemoryStream kStream) {
        sanguoprotocol.SCGlobalWarNotifyPlayerBattle msg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(sanguoprotocol.SCGlobalWarNotifyPlayerBattle)) as sanguoprotocol.SCGlobalWarNotifyPlayerBattle;
        if (msg != null) {
            UIGuildWar war = UnityEngine.Object.FindObjectOfType<UIGuildWar>();
            if (war != null) {
                war.DisplayBattle(msg.battle_id, msg.target_name, (int)msg.tired_layer);
            }
            GuildBattleLevel level = UnityEngine.Object.FindObjectOfType<GuildBattleLevel>();
            if (level != null) {
                level.DisplayBattle(msg.battle_id);
            }
        }
    }

    /// <summary>
    /// Keeps only the latest feed, replacing the previous one, and signals the change through
    /// m_nFeedDirty.
    /// </summary>
    void OnBattleFeed(int iMsgType, System.IO.MemoryStream kStream) {
        sanguoprotocol.SCGlobalWarBattleFeed msg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(sanguoprotocol.SCGlobalWarBattleFeed)) as sanguoprotocol.SCGlobalWarBattleFeed;
        if (msg == null) {
            return;
        }
        m_kBattleFeed = new T_SCBattleFeed(msg);
        ++m_nFeedDirty;
    }

    /// <summary>
    /// Turns the first feed entry into one notice; later entries are not read. The names and color
    /// tags are set up so that name_1 always gets the color of the team named by room_id_1. The
    /// bracketed hex tags color the text and "[-]" ends each color.
    /// </summary>
    void OnBattleInfo(int iMsgType, System.IO.MemoryStream kStream) {
        sanguoprotocol.SCGlobalWarBattleFeed msg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(sanguoprotocol.SCGlobalWarBattleFeed)) as sanguoprotocol.SCGlobalWarBattleFeed;
        if (msg == null) {
            return;
        }
        if (msg.feeds == null) {
            return;
        }
        if (msg.feeds.Count <= 0) {
            return;
        }
        string strRed = string.Empty;
        string strBlue = string.Empty;
        string strRedColor = "[ff0000]";
        string strBlueColor = "[7a96ff]";
        sanguoprotocol.GlobalWarBattleFeed feedData;
        feedData = msg.feeds[0];
        if (Singleton<SYSGlobalBattleSystem>.Instance().m_iTeamIDRed == feedData.room_id_1) {
            strRed = Singleton<SYSGlobalBattleSystem>.Instance().m_strNameRed;
            strBlue = Singleton<SYSGlobalBattleSystem>.Instance().m_strNameBlue;
        } else {
            strRed = Singleton<SYSGlobalBattleSystem>.Instance().m_strNameBlue;
            strBlue = Singleton<SYSGlobalBattleSystem>.Instance().m_strNameRed;
            strRedColor = "[7a96ff]";
            strBlueColor = "[ff0000]";
        }

        string strTitle = string.Empty;
        string strFint = string.Empty;
        bool bKillInfo = false;
        
        // Fight start and finish feeds go to the kill-info queue; building feeds go to the title
        // queue.
        if (feedData.op_type == (uint)EBattleFeedType.EBFT_START_FINGHT) {
            strFint = string.Format(ConstString.UI_GuildWar_Info_1, strRedColor + feedData.name_1 + "[-]", strBlueColor + feedData.name_2 + "[-]", feedData.extra_data.ToString());
            bKillInfo = true;
        } else if (feedData.op_type == (uint)EBattleFeedType.EBFT_FINISH_FINGHT) {
            strFint = string.Format(ConstString.UI_GuildWar_Info_2, strRedColor + feedData.name_1 + "[-]", strBlueColor + feedData.name_2 + "[-]", strBlueColor + feedData.name_2 + "[-]");
            bKillInfo = true;
        } else if (feedData.op_type == (uint)EBattleFeedType.EBFT_BUILD_UPDATE) {
            // A participating client sees occupation notices for its own team only, while a
            // spectator sees them for both teams.
            if (GetJoin() && feedData.room_id_2 != m_iMyTeamID) {
                return;
            }
            strTitle = _GetNoticPixText(feedData.room_id_2);
            string strName = Singleton<SYSGlobalBattleSystem>.Instance().GetCityName(feedData.extra_data);
            strFint = string.Format(ConstString.UI_GuildWar_Occupy, strBlueColor + strName + "[-]");
        } else if (feedData.op_type == (uint)EBattleFeedType.EBFT_BUILD_WIN_LOST) {
            string strName = Singleton<SYSGlobalBattleSystem>.Instance().GetCityName(feedData.extra_data);
            // The building counts as lost when room_id_1 is this client's team, otherwise as
            // captured.
            if (feedData.room_id_1 == m_iMyTeamID) {
                strFint = string.Format(ConstString.UI_GuildWar_Occupy_Lost, strRedColor + strTitle + strName + "[-]");
            } else {
                strFint = string.Format(ConstString.UI_GuildWar_Occupy_Success, strRedColor + strTitle + strName + "[-]");
            }
        }

        // A reward entry is added when extra_data_1 is positive and extra_data_2 is this player.
        // It records the displayed total before the reward is added. For example, a shown total of
        // 40 and a reward of 5 give an entry with round_contribute 40, and the shown total becomes
        // 45.
        if (feedData.extra_data_1 > 0 && feedData.extra_data_2 == PlayerData.Instance().GetPlayerID()) {
            T_RewardFeedData rewardFeedData = new T_RewardFeedData();
            rewardFeedData.round_contribute = m_iShowRoundContribution;
            rewardFeedData.reward_value = feedData.extra_data_1;
            rewardFeedData.feedType = feedData.op_type;
            if (feedData.op_type == (uint)EBattleFeedType.EBFT_START_FINGHT || feedData.op_type == (uint)EBattleFeedType.EBFT_KILL_STREAK) {
                rewardFeedData.kill_num = 1;
                rewardFeedData.kill_streak_num = feedData.extra_data;

            }
            m_iShowRoundContribution += rewardFeedData.reward_value;
            m_kRewardFeedDataList.Add(rewardFeedData);
        }

        // An op_type matched by none of the branches leaves strFint empty, which both Add methods
        // reject, so no notice is queued.
        if (bKillInfo) {
            AddNoticeKillInfo(strFint);
        } else {
            AddTitleNotice(strFint);
        }
    }

    string _GetNoticPixText(uint IGuildID) {
        string strText = string.Empty;
        // A participant sees "my" or "target" guild. A spectator gets red or blue, picked by
        // comparing IGuildID with the red team ID.
        if (m_iMyTeamID == m_iTeamIDRed || m_iMyTeamID == m_iTeamIDBlue) {
            if (IGuildID == m_iMyTeamID) {
                strText = ConstString.UI_GuildWar_MyGuild;
            } else {
                strText = ConstString.UI_GuildWar_TargetGuild;
            }
        } else {
            if (m_iTeamIDRed == IGuildID) {
                strText = ConstString.UI_GuildWar_RedGuild;
            } else {
                strText = ConstString.UI_GuildWar_BlueGuild;
            }
        }
        return strText;
    }

    /// <summary>
    /// Sends nothing unless both team IDs are non-zero.
    /// </summary>
    public void RequestFeed(uint iRedID, uint iBlueID) {
        if (iRedID == 0 || iBlueID == 0) {
            return;
        }
        sanguoprotocol.CSReqGlobalWarBattleFeed msg = new sanguoprotocol.CSReqGlobalWarBattleFeed();
        msg.room_id_a = iRedID;
        msg.room_id_b = iBlueID;
        Game.Instance().GetNetMsgSender().Send(msg, ProtocolType.CS_REQ_GLOBAL_WAR_BATTLE_FEED);
    }

    /// <summary>
    /// Ignores results whose winner is neither current team. Otherwise it clears the per-battle
    /// state and records winner and loser; a non-zero winner also stops ReEntryWar from
    /// re-requesting war info.
    /// </summary>
    void OnBattleOver(int iMsgType, System.IO.MemoryStream kStream) {
        sanguoprotocol.SCGlobalWarNotifyBattleRlt msg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(sanguoprotocol.SCGlobalWarNotifyBattleRlt)) as sanguoprotocol.SCGlobalWarNotifyBattleRlt;
        if (msg == null) {
            return;
        }
        if (m_iTeamIDRed != msg.room_id_winner && m_iTeamIDBlue != msg.room_id_winner) {
            return;
        }

        m_nReqServerID = 0;
        m_nReqTeamID = 0;
        m_bKicked = false;
        m_kRewardFeedDataList.Clear();
        m_iMyBattleCount = 0;
        m_iTired = 0;
        m_iTargetBuilding = 0;
        m_lFocusCity.Clear();
        m_eMyStatyType = EActionStateType.EAST_None;
        Singleton<SYSGuildAndGlobleInterface>.Instance().m_sDefeatEnemy = string.Empty;

        m_iTeamIDLose = msg.room_id_loser;
        m_iTeamIDWin = msg.room_id_winner;
        ++m_nBattleDirty;
        Singleton<SYSGuildTeamBattleSystem>.Instance().ClearTeamState();
    }

    public T_SCBattleFeed GetBattleFeed() {
        return m_kBattleFeed;
    }

    /// <summary>
    /// The default -1 means the city currently held by SYSGuildAndGlobleInterface; returns null for
    /// an unknown city.
    /// </summary>
    public T_SYSBuildingData GetBuildingData(int iCityID = -1) {
        T_SYSBuildingData kBuilding = null;
        if (iCityID == -1) {
            iCityID = Singleton<SYSGuildAndGlobleInterface>.Instance().m_iCityID;
        }
        if (m_kBuildInfoList.TryGetValue(iCityID, out kBuilding)) {
            return kBuilding;
        }
        return null;
    }

    /// <summary>
    /// For each building, adds the red count if its red ID matches the chosen team, otherwise the
    /// blue count if its blue ID matches. A type other than red or blue leaves the team ID at 0, so
    /// only buildings with a side ID of 0 are counted.
    /// </summary>
    public int GetAliveCount(EGuildType type) {
        int iCount = 0;
        uint iGuildID = 0;
        if (type == EGuildType.EGT_RED) {
            iGuildID = m_iTeamIDRed;
        } else if (type == EGuildType.EGT_BLUE) {
            iGuildID = m_iTeamIDBlue;
        }

        foreach (var a in m_kBuildInfoList.Values) {
            if (a.m_iIDRed == iGuildID) {
                iCount += (int)a.m_iGuildPlayerCountRed;
            } else if (a.m_iIDBlue == iGuildID) {
                iCount += (int)a.m_iGuildPlayerCountBlue;
            }
        }
        return iCount;
    }

    public string GetServerName(uint nId) {
        string strName = string.Empty;
        CSVGuildWarServerList.Item sItem = CSVGuildWarServerList.Instance().GetItem((int)nId);
        if (sItem != null) {
            strName = sItem.strName;
        }
        return strName;
    }

    /// <summary>
    /// True only when the server row exists and has a positive war group ID.
    /// </summary>
    public bool IsJionGuildWar(int nServerID) {
        CSVGuildWarServerList.Item sItem = CSVGuildWarServerList.Instance().GetItem(nServerID);
        if (sItem != null && sItem.nGuildWarGroupID > 0) {
            return true;
        }
        return false;
    }

    public string GetCityName(uint nId) {
        string strName = string.Empty;
        CSVGlobalWarBuildings.Item item = CSVGlobalWarBuildings.Instance().GetItem((int)nId);
        if (item != null) {
            strName = item.strName;
        }
        return strName;
    }

    /// <summary>
    /// Group chat selects the tired-layer clear request, and every other chat type selects the
    /// global one; both send an empty GameEvent.
    /// </summary>
    public void OnReqClearDebuff(EChatMsgType eType) {
        sanguoprotocol.GameEvent msg = new sanguoprotocol.GameEvent();
        if (eType == EChatMsgType.CMT_Group) {
            Game.Instance().GetNetMsgSender().Send(msg, ProtocolType.CS_REQ_CLEAR_TIRED_LAYER);
        } else {
            Game.Instance().GetNetMsgSender().Send(msg, ProtocolType.CS_REQ_GLOBAL_CLEAR_TIRED_LAYER);
        }
    }

    /// <summary>
    /// Sends the ranking request as a game event with both team IDs and tells the wait system about
    /// the reply it expects.
    /// </summary>
    public void OnReqKillList(uint nTeamIdA, uint nTeamIdB, uint nRound) {
        Singleton<SYSEventSystem>.Instance().SendGameEvent(MessageID.MSG_CS_GLOBAL_WAR_PLAYER_RANKING, (int)nTeamIdA, (int)nTeamIdB);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(MessageID.MSG_CS_GLOBAL_WAR_PLAYER_RANKING, 1.0f, 3.0f);
    }

    /// <summary>
    /// The ranking is wrapped and the KillRank dirty flag raised so views reload it through
    /// GetKillRank.
    /// </summary>
    void OnRecKillList(int iMsgType, System.IO.MemoryStream kStream) {
        PlayerRankInfo = new T_PlayerRanking(NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(sanguoprotocol.SCGlobalWarPlayerRanking)) as sanguoprotocol.SCGlobalWarPlayerRanking);
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GlobalWarKillRank);
    }

    public T_PlayerRanking GetKillRank() {
        return PlayerRankInfo;
    }

    public EGuildType GetMySide() {
        if (m_iMyTeamID != m_iTeamIDBlue) {
            return EGuildType.EGT_RED;
        }
        return EGuildType.EGT_BLUE;
    }

    public EGuildType GetSide(int guildid) {
        if (guildid != m_iTeamIDBlue) {
            return EGuildType.EGT_RED;
        }
        return EGuildType.EGT_BLUE;
    }

    /// <summary>
    /// True only when the own team ID equals one of the two teams in the current pair.
    /// </summary>
    public bool GetJoin() {
        return (m_iMyTeamID == m_iTeamIDRed || m_iMyTeamID == m_iTeamIDBlue);
    }

    public void ClearNotice() {
        m_kNoticeTitle.Clear();
        m_kNoticeKillInfo.Clear();
    }

    /// <summary>
    /// Removes and returns the oldest title notice, or an empty string when none is queued.
    /// </summary>
    public string GetTitleNotice() {
        if (m_kNoticeTitle.Count <= 0) {
            return string.Empty;
        }
        string info = m_kNoticeTitle[0];
        m_kNoticeTitle.RemoveAt(0);
        return info;
    }

    /// <summary>
    /// Empty text is rejected with false and never queued; AddNoticeKillInfo below behaves the same
    /// way.
    /// </summary>
    public bool AddTitleNotice(string strText) {
        if (strText == string.Empty) {
            return false;
        }
        m_kNoticeTitle.Add(strText);
        return true;
    }

    /// <summary>
    /// Removes and returns the oldest kill notice, or an empty string when none is queued.
    /// </summary>
    public string GetNoticeKillInfo() {
        if (m_kNoticeKillInfo.Count <= 0) {
            return string.Empty;
        }
        string info = m_kNoticeKillInfo[0];
        m_kNoticeKillInfo.RemoveAt(0);
        return info;
    }

    public bool AddNoticeKillInfo(string strText) {
        if (strText == string.Empty) {
            return false;
        }
        m_kNoticeKillInfo.Add(strText);
        return true;
    }

    /// <summary>
    /// Copies each non-null table row once, parsing its start and end times so GetTextInfo can
    /// compare DateTime values directly.
    /// </summary>
    void _InitTextInfo() {
        foreach (var a in CSVGuildWarClientText.Instance().m_kItems) {
            CSVGuildWarClientText.Item kItem = a.Value;
            if (kItem == null) {
                continue;
            }
            TextInfo kInfo = new TextInfo();
            kInfo.m_iType = kItem.nType;
            kInfo.m_iParam = kItem.nParam;
            kInfo.m_kStartTime = Singleton<UT_TimeSystem>.Instance().GetTimeFromString(kItem.strStartTime);
            kInfo.m_kEndTime = Singleton<UT_TimeSystem>.Instance().GetTimeFromString(kItem.strEndTime);
            kInfo.m_strText = kItem.strText;
            m_kTextInfo.Add(kInfo);
        }
    }

    /// <summary>
    /// Collects every text whose type and param match and whose window contains tmpTime, with both
    /// bounds excluded. Returns false with an empty list when nothing matches.
    /// </summary>
    public bool GetTextInfo(EGWTextType eType, DateTime tmpTime, int nParam, out List<string> strArrayText) {
        bool bFlag = false;
        strArrayText = new List<string>();
        for (int i = 0; i < m_kTextInfo.Count; ++i) {
            TextInfo kInfo = m_kTextInfo[i];
            if (kInfo == null) {
                continue;
            }
            if ((int)eType == kInfo.m_iType && nParam == kInfo.m_iParam
                    && tmpTime > kInfo.m_kStartTime && tmpTime < kInfo.m_kEndTime) {
                strArrayText.Add(kInfo.m_strText);
                bFlag = true;
            }
        }
        return bFlag;
    }

    /// <summary>
    /// Same matching as the list form, but when several rows match, the last one in m_kTextInfo
    /// wins.
    /// </summary>
    public bool GetTextInfo(EGWTextType eType, DateTime tmpTime, int nParam, out string strArrayText) {
        bool bFlag = false;
        strArrayText = string.Empty;
        for (int i = 0; i < m_kTextInfo.Count; ++i) {
            TextInfo kInfo = m_kTextInfo[i];
            if (kInfo == null) {
                continue;
            }
            if ((int)eType == kInfo.m_iType && nParam == kInfo.m_iParam
                    && tmpTime > kInfo.m_kStartTime && tmpTime < kInfo.m_kEndTime) {
                strArrayText = kInfo.m_strText;
                bFlag = true;
            }
        }
        return bFlag;
    }

    /// <summary>
    /// Returns null for an unknown ID, whereas GetCityName returns an empty string.
    /// </summary>
    public string GetBuildName(int id) {
        CSVGlobalWarBuildings.Item item = CSVGlobalWarBuildings.Instance().GetItem(id);
        if (item != null) {
            return item.strName;
        }
        return null;
    }

    /// <summary>
    /// Maps states 1 to 3 to icon resource paths; any other value gives an empty string.
    /// </summary>
    public string GetStateTexName(int nType) {
        string strCSV = string.Empty;
        switch (nType) {
            case 1: {
                    strCSV = "UI/GuildWar/icon_prepare_tex";
                    break;
                }
            case 2: {
                    strCSV = "UI/GuildWar/icon_fighting_tex";
                    break;
                }

            case 3: {
                    strCSV = "UI/GuildWar/icon_end_tex";
                    break;
                }
        }
        return strCSV;
    }

    /// <summary>
    /// Stores the first int parameter as honor, and ignores events of another type or events with
    /// no int parameters.
    /// </summary>
    public void OnGlobalWarPlayerInfo() {
        sanguoprotocol.GameEvent eventData = PlayerData.Instance().GetGameEvent();
        if (eventData.eventtype != GameEventID.EVENT_SC_GLOBAL_WAR_PLAYER_INFO || eventData.intparam.Count < 1) {
            return;
        }
        m_iGlobalHonor = eventData.intparam[0];
    }
}
