/// <summary>
/// Index of each kind of data PlayerData keeps for the player: the object the server last sent
/// for it (GetDataObject/SetDataObject) and its dirty counter (GetDataDirtyFlag/IncreaseDirtyFlag),
/// which readers compare with the value they saw last. Lua scripts pass these as plain numbers
/// (ScriptMgr casts them back), so each keeps its number.
/// </summary>
public enum DataTypeIndex
{
    // the player and the assets
    DTI_User = 0,
    DTI_Base_Assets = 1,
    DTI_Limit = 2,
    DTI_Res = 3,
    DTI_EquipmentAsset = 4,
    DTI_EquipmentOpenResult = 5,
    DTI_EquipmentUpgradeResult = 6,
    DTI_EquipmentActivity = 7,
    DTI_PauseGame = 8,

    // cards and troops
    DTI_Card = 10,
    DTI_UpgradeSuccess = 11,
    DTI_AdvanceSuccess = 12,
    DTI_AdvStarSuccess = 13,
    DTI_StoneUpgradeSuccess = 14,
    DTI_SmritiCard = 15,
    DTI_TrainingCardUpdate = 16,
    DTI_CardShopRefreshFlag = 17,
    DTI_Troops = 18,
    DTI_PlanBudui = 19,
    DTI_Tech = 20,
    DTI_MagicWeapon = 21,
    DTI_MagicWeaponMaterial = 22,

    // levels, tasks and battles
    DTI_Level = 30,
    DTI_Task = 31,
    DTI_TuituReward = 32,
    DTI_Challenge = 33,
    DTI_ChallengeRepeat = 34,
    DTI_BattleResultAsset = 35,
    DTI_PVP = 36,
    DTI_Enemy = 37,

    // arena and competitor
    DTI_ArenaAesst = 40,
    DTI_ArenaBattleInfo = 41,
    DTI_ArenaBattleRecord = 42,
    DTI_ArenaTotalRank = 43,
    DTI_ArenaLastTotalRank = 44,
    DTI_CompetitorBattleInfo = 45,

    // friends, chat and other players
    DTI_FriendAsset = 50,
    DTI_FriendReqList = 51,
    DTI_StrangerSkill = 52,
    DTI_InviteInfo = 53,
    DTI_ChatMsg = 54,
    DTI_ChatNewChannel = 55,
    DTI_RemotePlayerDetailedInfo = 56,
    DTI_PlayerReturn = 57,

    // shops and activities
    DTI_ShopGameGoods = 60,
    DTI_SMarket = 61,
    DTI_ActivityInfoData = 62,
    DTI_ActivityAsset = 63,
    DTI_AccumulationActivityAsset = 64,
    DTI_LunaCardAsset = 65,
    DTI_RechargeBackAsset = 66,

    // dispatch
    DTI_AccreditCard = 70,
    DTI_DispatchEventRecord = 71,
    DTI_DispatchCompleteEvent = 72,
    DTI_DispatchBigEvent = 73,

    // guild, guild war and team battle
    DTI_GuildList = 80,
    DTI_GuildInfoList = 81,
    DTI_GuildAllGuildRank = 82,
    DTI_GuildPlayerRank = 83,
    DTI_GuildWarState = 84,
    DTI_GuildWarSituation = 85,
    DTI_GuildWarKillRank = 86,
    DTI_GuildTeamBattle_List = 87,
    DTI_GuildTeamBattle_TeamInfo = 88,
    DTI_GuildTeamBattle_MyInviteList = 89,
    DTI_GuildTeamBattle_Start = 90,
    DTI_GuildTeamBattle_LeaveTeam = 91,
    DTI_GuildTeamBattle_OpreationError = 92,
    DTI_GuildTeamBattleInviteFriend = 93,
    DTI_GuildTeamBattleCancelTeam = 94,
    DTI_GuildTeamBattleCancelTeamSingle = 95,

    // cross-server war
    DTI_GlobalWarInfo = 100,
    DTI_GlobalWarStage = 101,
    DTI_GlobalWarCmd = 102,
    DTI_GlobalWarPlayerState = 103,
    DTI_GlobalWarBuildingState = 104,
    DTI_GlobalWarBuildingView = 105,
    DTI_GlobalWarKillRank = 106,
}
