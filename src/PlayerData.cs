using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using sanguoprotocol;

/// <summary>
/// The player's own data as the server sends it. Each data message is kept whole under its
/// DataTypeIndex and bumps that index's dirty flag, so the systems and screens that poll the flag
/// see the change; where a system has a callback for the data, it is called after the data is
/// stored. Game events are kept as the current event and handed to the handlers registered for
/// their type (MessageDispatcher.ProcessEvent).
/// </summary>
public partial class PlayerData : Singleton<PlayerData>
{
    public delegate void DataUpdated();

    /// <summary>
    /// Indexes of the player's limits (GetIndexLimitValue).
    /// </summary>
    public enum IndexLimitType
    {
        ILT_TROOP = 0,
    }

    /// <summary>
    /// One data message: the class it is read as, where it is kept and who is told.
    /// </summary>
    private class DataMsg
    {
        public Type m_kType;
        public DataTypeIndex m_eIndex;
        public DataUpdated m_kOnUpdate;

        public DataMsg(Type kType, DataTypeIndex eIndex, DataUpdated kOnUpdate)
        {
            m_kType = kType;
            m_eIndex = eIndex;
            m_kOnUpdate = kOnUpdate;
        }
    }

    /// <summary>
    /// Reads the data messages (the game's own protobuf model).
    /// </summary>
    private static sanguoSerializer ms_kSerializer = new sanguoSerializer();
    private Dictionary<int, DataMsg> m_kDataMsgs = new Dictionary<int, DataMsg>();
    private Dictionary<DataTypeIndex, object> m_kDataObjects = new Dictionary<DataTypeIndex, object>();
    private Dictionary<DataTypeIndex, int> m_kDirtyFlags = new Dictionary<DataTypeIndex, int>();
    private Dictionary<int, Type> m_kTypedMsgs = new Dictionary<int, Type>();
    private Dictionary<Type, object> m_kTypedObjects = new Dictionary<Type, object>();
    private bool m_bInited = false;

    private GameEvent m_kGameEvent = null;

    // the user record (SC_USER) and what later messages change of it
    private uint m_uiPlayerID = 0;
    private string m_strPlayerName = string.Empty;
    private int m_nCharAvatarID = 0;
    private int m_nServerID = 0;
    private int m_nShowCardID = 0;
    private List<int> m_kIndexLimits = new List<int>();
    private List<int> m_kReservedInt32 = new List<int>();
    private List<int> m_kFinishedGuides = new List<int>();

    public int m_iRepeatBattleCount = 0;
    public int m_iRepeatBattleBuyNum = 0;

    /// <summary>
    /// Registers the data messages; Game calls it once with the other systems' Init.
    /// </summary>
    public void Init()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;

        MessageDispatcher kDispatcher = MessageDispatcher.Instance();
        kDispatcher.RegeditMsgFunc((int)ProtocolType.SC_USER, OnRecUser);
        kDispatcher.RegeditMsgFunc((int)ProtocolType.SC_RESERVED_ASSET, OnRecReservedAsset);
        kDispatcher.RegeditMsgFunc((int)ProtocolType.SC_DATA_GUIDE, OnRecGuide);
        kDispatcher.RegeditMsgFunc((int)ProtocolType.SC_PLAYER_SET_SHOW_CARD, OnRecShowCard);
        kDispatcher.RegeditMsgFunc((int)ProtocolType.SC_GAME_EVENT, OnRecGameEvent);

        AddDataMsg(ProtocolType.SC_SOLDIRES, typeof(SCDataSoldiresTech), DataTypeIndex.DTI_Tech);
        AddDataMsg(ProtocolType.SC_TROOPS, typeof(SCDataTroops), DataTypeIndex.DTI_Troops);
        AddDataMsg(ProtocolType.SC_PLAN_TROOPS, typeof(SCDataTroops), DataTypeIndex.DTI_PlanBudui);
        AddDataMsg(ProtocolType.SC_MYCARDS, typeof(SCDataCards), DataTypeIndex.DTI_Card);
        AddDataMsg(ProtocolType.SC_DATALEVELS, typeof(SCDataLevels), DataTypeIndex.DTI_Level);
        AddDataMsg(ProtocolType.SC_DATA_MYTASKS, typeof(SCDataMyTasks), DataTypeIndex.DTI_Task);
        AddDataMsg(ProtocolType.SC_DATA_MYASSETS, typeof(SCDataMyAssets), DataTypeIndex.DTI_Base_Assets);
        AddDataMsg(ProtocolType.SC_LIMIT_ASSET, typeof(LimitAsset), DataTypeIndex.DTI_Limit);
        AddDataMsg(ProtocolType.SC_CHALLENGE_ASSET, typeof(ChallengeDataAsset), DataTypeIndex.DTI_Challenge);
        AddDataMsg(ProtocolType.SC_TUITU_REWARD_ASSET, typeof(SCTuituRewardAsset), DataTypeIndex.DTI_TuituReward);
        AddDataMsg(ProtocolType.SC_RECHARGE_BACK_ASSET, typeof(SCRechargeBackAsset), DataTypeIndex.DTI_RechargeBackAsset);
        AddDataMsg(ProtocolType.SC_LUNACARD_ASSET, typeof(SCLunaCardAsset), DataTypeIndex.DTI_LunaCardAsset);
        AddDataMsg(ProtocolType.SC_Equipment_Activity_Asset, typeof(EquipmentActivityAsset), DataTypeIndex.DTI_EquipmentActivity);
        AddDataMsg(ProtocolType.SC_RLT_REPEAT_BATTLE, typeof(RepeatBattleResultList), DataTypeIndex.DTI_BattleResultAsset);
        AddDataMsg(ProtocolType.SC_REMOTEPLAYER_DETAILEDINFO, typeof(SCRemotePlayerDetailedInfo), DataTypeIndex.DTI_RemotePlayerDetailedInfo);
        // the goods bought so far, by shop index (game event GE_ShopGameGoods then tells of one more bought)
        AddDataMsg(ProtocolType.SC_RSP_SHOP_BUY, typeof(GameEvent), DataTypeIndex.DTI_ShopGameGoods);

        // friends and chat
        AddDataMsg(ProtocolType.SC_FRIEND_ASSET, typeof(FriendAesst), DataTypeIndex.DTI_FriendAsset);
        AddDataMsg(ProtocolType.SC_FRIEND_REQ_LIST, typeof(FriendReqList), DataTypeIndex.DTI_FriendReqList);
        AddDataMsg(ProtocolType.SC_STRANGER_SKILL, typeof(FriendReqList), DataTypeIndex.DTI_StrangerSkill);
        AddDataMsg(ProtocolType.SC_INVITE_ASSET_INFO, typeof(InviteAesst), DataTypeIndex.DTI_InviteInfo);
        AddDataMsg(ProtocolType.CHAT_MSG, typeof(sanguoprotocol.ChatMsg), DataTypeIndex.DTI_ChatMsg);

        // resource production and plunder
        AddDataMsg(ProtocolType.SC_RES_PRODUCE_SYNC_STAT, typeof(SCResourceProduceAsset), DataTypeIndex.DTI_Res);
        AddDataMsg(ProtocolType.SC_ENEMY_ASSET, typeof(EnemyAsset), DataTypeIndex.DTI_Enemy);
        AddDataMsg(ProtocolType.SC_PVP_INFO, typeof(SCPvPInfo), DataTypeIndex.DTI_PVP);

        // arena and team season
        AddDataMsg(ProtocolType.SC_ARENA_ASSET, typeof(ArenaAesst), DataTypeIndex.DTI_ArenaAesst);
        AddDataMsg(ProtocolType.SC_ARENA_BATTLE_INFO, typeof(ArenaBattleInfo), DataTypeIndex.DTI_ArenaBattleInfo);
        AddDataMsg(ProtocolType.SC_ARENA_TOTAL_RANK, typeof(ArenaTotalRank), DataTypeIndex.DTI_ArenaTotalRank);
        AddDataMsg(ProtocolType.SC_ARENA_LAST_TOTAL_RANK, typeof(ArenaTotalRank), DataTypeIndex.DTI_ArenaLastTotalRank);
        AddDataMsg(ProtocolType.SC_ARENA_BATTLE_RECORD, typeof(ArenaBattleRecordInfo), DataTypeIndex.DTI_ArenaBattleRecord);
        AddDataMsg(ProtocolType.SC_COMPETITOR_BATTLE_INFO, typeof(CompetitorInfo), DataTypeIndex.DTI_CompetitorBattleInfo);

        // activities
        AddDataMsg(ProtocolType.SC_ACTIVITY_INFO, typeof(ActivityInfo), DataTypeIndex.DTI_ActivityInfoData);
        AddDataMsg(ProtocolType.SC_PLAYER_ACTIVITY_ASSET, typeof(ActivityAsset), DataTypeIndex.DTI_ActivityAsset);
        AddDataMsg(ProtocolType.SC_PLAYER_ACCUMULATION_ACTIVITY_ASSET, typeof(AccumulationActivityAsset), DataTypeIndex.DTI_AccumulationActivityAsset);

        // cross-server guild war
        AddDataMsg(ProtocolType.SC_GLOBAL_WAR_INFO, typeof(SCGlobalWarInfo), DataTypeIndex.DTI_GlobalWarInfo);
        AddDataMsg(ProtocolType.SC_GLOBAL_WAR_VIEW_BUILDING, typeof(SCGlobalWarViewBuilding), DataTypeIndex.DTI_GlobalWarBuildingView);
        AddDataMsg(ProtocolType.SC_NOTIFY_GLOBAL_WAR_BUILDING_STATE, typeof(SCGlobalWarNotifyBuildingState), DataTypeIndex.DTI_GlobalWarBuildingState);
        AddDataMsg(ProtocolType.SC_NOTIFY_GLOBAL_WAR_PLAYER_STATE, typeof(SCGlobalWarNotifyPlayerState), DataTypeIndex.DTI_GlobalWarPlayerState);
        AddDataMsg(ProtocolType.SC_NOTIFY_GLOBAL_WAR_STAGE, typeof(SCGlobalWarNotifyStage), DataTypeIndex.DTI_GlobalWarStage);
        AddDataMsg(ProtocolType.SC_GLOBAL_WAR_MASTER_CMD, typeof(SCGlobalWarMasterCmd), DataTypeIndex.DTI_GlobalWarCmd);

        // gift packages (SYSGiftPackageSystem keeps its own copy too)
        AddTypedMsg(ProtocolType.SC_GIFT_PACKAGE, typeof(SCGiftPackgeAsset));

        AddDataCallbacks();
    }

    private void AddDataMsg(ProtocolType eType, Type kType, DataTypeIndex eIndex)
    {
        m_kDataMsgs[(int)eType] = new DataMsg(kType, eIndex, null);
        MessageDispatcher.Instance().RegeditMsgFunc((int)eType, OnRecData);
    }

    /// <summary>
    /// Tells the system that keeps its own copy of a data message when that message arrives.
    /// </summary>
    private void SetDataCallback(ProtocolType eType, DataUpdated kOnUpdate)
    {
        DataMsg kMsg;
        if (m_kDataMsgs.TryGetValue((int)eType, out kMsg))
        {
            kMsg.m_kOnUpdate = kOnUpdate;
        }
    }

    /// <summary>
    /// The systems' callbacks (PlayerData.Systems.cs): which system hears of which data and what
    /// the player's entering starts over.
    /// </summary>
    partial void AddDataCallbacks();
    partial void OnPlayerEnter();

    /// <summary>
    /// A data message the player's data keeps by its class only (no DataTypeIndex of its own),
    /// for GetDataObject&lt;T&gt;(); the system that handles the message reads it as well.
    /// </summary>
    private void AddTypedMsg(ProtocolType eType, Type kType)
    {
        m_kTypedMsgs[(int)eType] = kType;
        MessageDispatcher.Instance().RegeditMsgFunc((int)eType, OnRecTypedData);
    }

    private void OnRecTypedData(int iMsgType, MemoryStream kStream)
    {
        Type kType;
        if (!m_kTypedMsgs.TryGetValue(iMsgType, out kType))
        {
            return;
        }
        // Every handler of a message reads the same stream, so it is put back for the next one.
        long nStart = kStream.Position;
        object kData = ms_kSerializer.Deserialize(kStream, null, kType);
        kStream.Position = nStart;
        if (kData != null)
        {
            m_kTypedObjects[kType] = kData;
        }
    }

    private void OnRecData(int iMsgType, MemoryStream kStream)
    {
        DataMsg kMsg;
        if (!m_kDataMsgs.TryGetValue(iMsgType, out kMsg))
        {
            return;
        }
        long nStart = kStream.Position;
        object kData = ms_kSerializer.Deserialize(kStream, null, kMsg.m_kType);
        kStream.Position = nStart;
        if (kData == null)
        {
            return;
        }
        SetDataObject(kMsg.m_eIndex, kData);
        IncreaseDirtyFlag(kMsg.m_eIndex);
        if (kMsg.m_kOnUpdate != null)
        {
            kMsg.m_kOnUpdate();
        }
    }

    /// <summary>
    /// The user record comes when the player enters the game: it starts the player's session, so
    /// the mail and task systems start over from what the server sends next.
    /// </summary>
    private void OnRecUser(int iMsgType, MemoryStream kStream)
    {
        SCDataUser kUser = ms_kSerializer.Deserialize(kStream, null, typeof(SCDataUser)) as SCDataUser;
        if (kUser == null)
        {
            return;
        }
        bool bEnter = (m_uiPlayerID != kUser.playerid);
        m_uiPlayerID = kUser.playerid;
        m_strPlayerName = kUser.name;
        m_nCharAvatarID = kUser.avatarid;
        m_nServerID = kUser.serverid;
        // The server the character is on: the real server id the systems read once in the game.
        SYSServerSystem.Instance().SetRealServerID(kUser.serverid);
        m_nShowCardID = kUser.showcardid;
        m_kIndexLimits = new List<int>(kUser.indexlimit);
        m_iRepeatBattleCount = kUser.repeatbattlecount;
        m_iRepeatBattleBuyNum = kUser.repeatbattlebuynum;
        SetDataObject(DataTypeIndex.DTI_User, kUser);
        IncreaseDirtyFlag(DataTypeIndex.DTI_User);

        if (bEnter)
        {
            OnPlayerEnter();
        }
    }

    private void OnRecReservedAsset(int iMsgType, MemoryStream kStream)
    {
        ReservedAsset kAsset = ms_kSerializer.Deserialize(kStream, null, typeof(ReservedAsset)) as ReservedAsset;
        if (kAsset == null)
        {
            return;
        }
        m_kReservedInt32 = new List<int>(kAsset.reservedint32);
        IncreaseDirtyFlag(DataTypeIndex.DTI_User);
    }

    private void OnRecGuide(int iMsgType, MemoryStream kStream)
    {
        SCDataGuide kGuide = ms_kSerializer.Deserialize(kStream, null, typeof(SCDataGuide)) as SCDataGuide;
        if (kGuide == null)
        {
            return;
        }
        m_kFinishedGuides = new List<int>(kGuide.finishedguide);
        IncreaseDirtyFlag(DataTypeIndex.DTI_User);
    }

    /// <summary>
    /// The answer to setting the card shown to other players: the guid of the card now shown.
    /// </summary>
    private void OnRecShowCard(int iMsgType, MemoryStream kStream)
    {
        GameEvent kEvent = ms_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        if (kEvent == null || kEvent.intparam == null || kEvent.intparam.Count < 1)
        {
            return;
        }
        m_nShowCardID = kEvent.intparam[0];
        IncreaseDirtyFlag(DataTypeIndex.DTI_User);
    }

    /// <summary>
    /// A game event becomes the current event, then goes to every handler registered for its
    /// type. The events that change the player's own values (limits, repeat battle counts) are
    /// applied here first.
    /// </summary>
    private void OnRecGameEvent(int iMsgType, MemoryStream kStream)
    {
        GameEvent kEvent = ms_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        if (kEvent == null)
        {
            return;
        }
        m_kGameEvent = kEvent;
        ApplyGameEvent(kEvent);
        MessageDispatcher.Instance().ProcessEvent(kEvent.eventtype);
    }

    private void ApplyGameEvent(GameEvent kEvent)
    {
        List<int> kParams = kEvent.intparam;
        switch (kEvent.eventtype)
        {
            case (int)EGameEvent.GE_LimitValue:
                // [reward type of the limit, old value, new value]: the troop count limit is index
                // 0, the card level limit index 1.
                if (kParams != null && kParams.Count >= 3)
                {
                    if (kParams[0] == (int)ERewardType.RT_LimitTroopCount)
                    {
                        SetIndexLimitValue((int)EIndexLimitType.ILT_BUDUI, kParams[2]);
                    }
                    else if (kParams[0] == (int)ERewardType.RT_LimitCardUpgrade)
                    {
                        SetIndexLimitValue((int)EIndexLimitType.ILT_CardMaxLevel, kParams[2]);
                    }
                }
                break;
            case (int)EGameEvent.GE_RepeatBattle:
                // [repeat battles left, repeat battles bought today]
                if (kParams != null && kParams.Count >= 1)
                {
                    m_iRepeatBattleCount = kParams[0];
                    if (kParams.Count >= 2)
                    {
                        m_iRepeatBattleBuyNum = kParams[1];
                    }
                }
                break;
        }
    }

    private void SetIndexLimitValue(int nIndex, int nValue)
    {
        while (m_kIndexLimits.Count <= nIndex)
        {
            m_kIndexLimits.Add(0);
        }
        m_kIndexLimits[nIndex] = nValue;
        IncreaseDirtyFlag(DataTypeIndex.DTI_User);
    }

    public T GetDataObject<T>(DataTypeIndex eIndex) where T : class
    {
        return GetDataObject(eIndex) as T;
    }

    /// <summary>
    /// The player's data of class T, whichever index it is kept under; null when none came.
    /// </summary>
    public T GetDataObject<T>() where T : class
    {
        object kData;
        if (m_kTypedObjects.TryGetValue(typeof(T), out kData))
        {
            return kData as T;
        }
        foreach (object kValue in m_kDataObjects.Values)
        {
            T kTyped = kValue as T;
            if (kTyped != null)
            {
                return kTyped;
            }
        }
        return null;
    }

    public object GetDataObject(DataTypeIndex eIndex)
    {
        object kData;
        if (m_kDataObjects.TryGetValue(eIndex, out kData))
        {
            return kData;
        }
        return null;
    }

    public void SetDataObject(DataTypeIndex eIndex, object kData)
    {
        m_kDataObjects[eIndex] = kData;
    }

    /// <summary>
    /// Starts at 0 and goes up by one each time the data of that index changes.
    /// </summary>
    public int GetDataDirtyFlag(DataTypeIndex eIndex)
    {
        int nFlag;
        if (m_kDirtyFlags.TryGetValue(eIndex, out nFlag))
        {
            return nFlag;
        }
        return 0;
    }

    public void SetDataDirtyFlag(DataTypeIndex eIndex, int nFlag)
    {
        m_kDirtyFlags[eIndex] = nFlag;
    }

    public void IncreaseDirtyFlag(DataTypeIndex eIndex)
    {
        m_kDirtyFlags[eIndex] = GetDataDirtyFlag(eIndex) + 1;
    }

    /// <summary>
    /// The game event being handled (the last one received); null before the first.
    /// </summary>
    public GameEvent GetGameEvent()
    {
        return m_kGameEvent;
    }

    public uint GetPlayerID()
    {
        return m_uiPlayerID;
    }

    public string GetPlayerName()
    {
        return m_strPlayerName;
    }

    public void SetPlayerName(string strName)
    {
        m_strPlayerName = strName;
        IncreaseDirtyFlag(DataTypeIndex.DTI_User);
    }

    public int GetCharAvatarID()
    {
        return m_nCharAvatarID;
    }

    public int GetServerID()
    {
        return m_nServerID;
    }

    /// <summary>
    /// Guid of the card the player shows to others.
    /// </summary>
    public int GetShowCardID()
    {
        return m_nShowCardID;
    }

    /// <summary>
    /// The player's limit at nIndex (0: how many troops, 1: the card level cap); 0 when the
    /// server sent none.
    /// </summary>
    public int GetIndexLimitValue(int nIndex)
    {
        if (nIndex < 0 || nIndex >= m_kIndexLimits.Count)
        {
            return 0;
        }
        return m_kIndexLimits[nIndex];
    }

    public int GetReservedInt32Value(int nIndex)
    {
        if (nIndex < 0 || nIndex >= m_kReservedInt32.Count)
        {
            return 0;
        }
        return m_kReservedInt32[nIndex];
    }

    public bool IsGuideFinish(int nGuideType)
    {
        return m_kFinishedGuides.Contains(nGuideType);
    }

    public bool IsGuideFinish(GUIDE_TYPE eGuideType)
    {
        return IsGuideFinish((int)eGuideType);
    }

    /// <summary>
    /// Highest opened level index of a campaign kind: normal levels (0) by their open state,
    /// elite levels (1) open as their normal level is cleared (has stars).
    /// </summary>
    public int GetMaxOpenedIndex(int nType)
    {
        SCDataLevels kLevels = GetDataObject<SCDataLevels>(DataTypeIndex.DTI_Level);
        if (kLevels == null)
        {
            return 0;
        }
        List<int> kList = (nType == (int)ETuituType.ETT_ELITE) ? kLevels.normalstars : kLevels.normalopen;
        if (kList == null)
        {
            return 0;
        }
        for (int i = kList.Count - 1; i >= 0; --i)
        {
            if (kList[i] > 0)
            {
                return i;
            }
        }
        return 0;
    }

    public bool GetLevelOpened(int nIndex)
    {
        SCDataLevels kLevels = GetDataObject<SCDataLevels>(DataTypeIndex.DTI_Level);
        if (kLevels == null || kLevels.normalopen == null || nIndex < 0 || nIndex >= kLevels.normalopen.Count)
        {
            return false;
        }
        return kLevels.normalopen[nIndex] > 0;
    }

    /// <summary>
    /// Stars won on a level: on its normal kind (0) or its elite kind (1).
    /// </summary>
    public int GetLevelStar(int nIndex, int nType)
    {
        SCDataLevels kLevels = GetDataObject<SCDataLevels>(DataTypeIndex.DTI_Level);
        if (kLevels == null)
        {
            return 0;
        }
        List<int> kStars = (nType == (int)ETuituType.ETT_ELITE) ? kLevels.hellstars : kLevels.normalstars;
        if (kStars == null || nIndex < 0 || nIndex >= kStars.Count)
        {
            return 0;
        }
        return kStars[nIndex];
    }

    /// <summary>
    /// Keeps the tactic (zhanfa) chosen for troop nIndex in the troop data.
    /// </summary>
    public void SaveZhanfa(int nIndex, int nZhanfa)
    {
        SCDataTroops kTroops = GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops);
        if (kTroops == null || kTroops.troops == null || nIndex < 0 || nIndex >= kTroops.troops.Count)
        {
            return;
        }
        kTroops.troops[nIndex].zhanfa = nZhanfa;
        IncreaseDirtyFlag(DataTypeIndex.DTI_Troops);
    }
}
