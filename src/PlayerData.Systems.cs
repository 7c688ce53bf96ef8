/// <summary>
/// PlayerData's part that knows the systems: the callback each system has for the data it keeps
/// its own copy of, and the systems that start over when the player enters.
/// </summary>
public partial class PlayerData
{
    /// <summary>
    /// Each call finds the DataMsg that Init registered for the protocol through AddDataMsg and
    /// sets its callback, so it must run after those registrations, which Init does by calling it
    /// last; a protocol with no such registration is silently skipped, and a second call for one
    /// protocol replaces the first callback.
    /// </summary>
    partial void AddDataCallbacks()
    {
        // OnRecData runs these delegates only after storing the new object and raising its dirty
        // flag, so a system reading GetDataObject inside its callback sees the new data; each
        // singleton is looked up when the message arrives, not here.
        SetDataCallback(ProtocolType.SC_PLAN_TROOPS, delegate() { Singleton<SYSBuduiSystem>.Instance().OnSCPlanTroop(); });
        SetDataCallback(ProtocolType.SC_DATA_MYTASKS, delegate() { Singleton<SYSTaskSystem>.Instance().OnTaskDataUpdate(); });
        SetDataCallback(ProtocolType.SC_DATA_MYASSETS, delegate() { SYSInfoSystem.Instance().OnMyAssetDataUpdate(); });
        SetDataCallback(ProtocolType.SC_RSP_SHOP_BUY, delegate() { Singleton<SYSShopSystem>.Instance().OnBuyGameGoodsUpdate(); });
        SetDataCallback(ProtocolType.SC_REMOTEPLAYER_DETAILEDINFO, delegate() { Singleton<SYSRemotePlayerSystem>.Instance().OnReceiveRemotePlayerDetailedInfo(); });
        SetDataCallback(ProtocolType.SC_FRIEND_ASSET, delegate() { Singleton<SYSFriendSystem>.Instance().OnFriendAessetUpdate(); });
        // SC_FRIEND_REQ_LIST and SC_STRANGER_SKILL are both read as FriendReqList but kept under
        // separate indexes, so each callback reads its own copy.
        SetDataCallback(ProtocolType.SC_FRIEND_REQ_LIST, delegate() { Singleton<SYSFriendSystem>.Instance().OnFriendReqListUpdate(); });
        SetDataCallback(ProtocolType.SC_STRANGER_SKILL, delegate() { Singleton<SYSFriendSystem>.Instance().OnStrangerSkillListUpdate(); });
        SetDataCallback(ProtocolType.CHAT_MSG, delegate() { Singleton<SYSChat>.Instance().OnChatMsgUpdate(); });
        SetDataCallback(ProtocolType.SC_RES_PRODUCE_SYNC_STAT, delegate() { Singleton<SysResProduce>.Instance().OnRecTaskListUpdate(); });
        SetDataCallback(ProtocolType.SC_ENEMY_ASSET, delegate() { Singleton<SysResProduce>.Instance().OnRecEnemyAssetUpdate(); });
        SetDataCallback(ProtocolType.SC_PVP_INFO, delegate() { Singleton<SysResProduce>.Instance().OnRecFindTargetMsg(); });
        // Data messages registered in Init without a line here, such as SC_ARENA_LAST_TOTAL_RANK,
        // are only stored and flagged, and reach their screens through the dirty flag alone.
        SetDataCallback(ProtocolType.SC_ARENA_ASSET, delegate() { Singleton<SYSArenaSystem>.Instance().OnArenaAesstUpdate(); });
        SetDataCallback(ProtocolType.SC_ARENA_BATTLE_INFO, delegate() { Singleton<SYSArenaSystem>.Instance().OnArenaBattleInfoUpdate(); });
        SetDataCallback(ProtocolType.SC_ARENA_TOTAL_RANK, delegate() { Singleton<SYSArenaSystem>.Instance().OnArenaTotalRankUpdate(); });
        SetDataCallback(ProtocolType.SC_ARENA_BATTLE_RECORD, delegate() { Singleton<SYSArenaSystem>.Instance().OnArenaBattleRecord(); });
        SetDataCallback(ProtocolType.SC_COMPETITOR_BATTLE_INFO, delegate() { Singleton<SYSCompetitor>.Instance().OnBattleInfo(); });
        SetDataCallback(ProtocolType.SC_ACTIVITY_INFO, delegate() { Singleton<SYSActivitySystem>.Instance().OnActivityInfoUpdate(); });
        SetDataCallback(ProtocolType.SC_PLAYER_ACTIVITY_ASSET, delegate() { Singleton<SYSActivitySystem>.Instance().OnActivityAessetUpdate(); });
        SetDataCallback(ProtocolType.SC_GLOBAL_WAR_INFO, delegate() { Singleton<SYSGlobalBattleSystem>.Instance().OnGlobalWarInfo(); });
        SetDataCallback(ProtocolType.SC_GLOBAL_WAR_VIEW_BUILDING, delegate() { Singleton<SYSGlobalBattleSystem>.Instance().OnViewBuildingInfo(); });
        SetDataCallback(ProtocolType.SC_NOTIFY_GLOBAL_WAR_BUILDING_STATE, delegate() { Singleton<SYSGlobalBattleSystem>.Instance().OnNotifyBuildingState(); });
        SetDataCallback(ProtocolType.SC_NOTIFY_GLOBAL_WAR_PLAYER_STATE, delegate() { Singleton<SYSGlobalBattleSystem>.Instance().OnNotifyPlayerState(); });
        SetDataCallback(ProtocolType.SC_NOTIFY_GLOBAL_WAR_STAGE, delegate() { Singleton<SYSGlobalBattleSystem>.Instance().OnNotifyWarStage(); });
        SetDataCallback(ProtocolType.SC_GLOBAL_WAR_MASTER_CMD, delegate() { Singleton<SYSGlobalBattleSystem>.Instance().OnNotifyCmd(); });
    }

    /// <summary>
    /// OnRecUser calls this only when the received player id differs from the one held, which
    /// starts at 0. So the first user record and a switch to another character restart mail and
    /// tasks, while a repeated record for the same player does not; it runs after the user record
    /// is stored.
    /// </summary>
    partial void OnPlayerEnter()
    {
        Singleton<SYSMailSystem>.Instance().OnPlayerEnter();
        Singleton<SYSTaskSystem>.Instance().OnPlayerEnter();
    }
}
