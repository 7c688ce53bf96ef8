/// <summary>
/// Game event codes count up in listed order from GE_None 0 to GE_COMPLETE_COUNT_REWARD 57, then
/// restart at explicit values: GE_Competitor_Aesset 60, GE_GLOBAL_WAR 85, GE_GLOBAL_WAR_CLOSE 92
/// and GE_CHANGENAME_STATE 100. As a result, 58, 59, 83, 84, 91 and 95 to 99 name no member, and
/// GE_PLUNDER_NOT_FOUND_TARGET ends at 106. A member inserted before one of these jumps shifts
/// every later value up to it. GE_ServerTime is 14 while GE_Server_Time is 102. The trailing
/// aliases reuse earlier numbers, for example GEVENT_ARENGETCHANCE is 28 and EGE_ChallengeInfo 44,
/// while EGE_ChangeChallengeIndex takes ProtocolType.CS_Challenge_Index.
/// </summary>
public enum EGameEvent
{
	GE_None,
	GE_HarvestResMsg,
	GE_PlunderResMsg,
	GE_LimitOpen,
	GE_LimitValue,
	GE_ZhanliLevelChange,
	GE_AssetAddInfo,
	GE_Card,
	GE_BePlunderResMsg,
	GE_Level,
	GE_TuituReward,
	GE_Revenge_Plunder,
	GE_TempShop,
	GE_Broadcast,
	GE_ServerTime,
	GE_Activity,
	GE_FriendReq,
	GE_FriendConfirm,
	GE_FriendAdd,
	GE_FriendRemove,
	GE_FriendSendGift,
	GE_FriendReciveGift,
	GE_FriendAddValue,
	GE_ShopGameGoods,
	GE_ShopRedeem,
	GE_ShopMoneyGoods,
	GE_BattleRestart,
	GE_BattleExtraInfo,
	GE_ArenChance,
	GE_ArenGift,
	GE_ArenLevelUp,
	GE_ArenInfo,
	GE_Notice,
	GE_Mail,
	GE_InvalidName,
	GE_WorldChatBanned,
	GE_BattleException,
	GE_ArenaInBattle,
	GE_ArenaInBattleOverTime,
	GE_FirstRecharge,
	GE_CASUALFIGHTRESULT,
	GE_PopMessageBox,
	GE_ModifyConstString,
	GE_InviteFriend,
	GE_Challenge,
	GE_ServerPrompt,
	GE_RepeatBattle,
	GE_APPLY_JOIN_GUILD,
	GE_PASS_GUILD_APPLICANT,
	GE_VISIT_GUILD_MEMBER,
	GE_KICK_GUILD_MEMBER,
	GE_CHANGE_GUILD_VICE_MEMBER_TITLE,
	GE_DONATE_TO_GUILD,
	GE_GUILD_INVEST_JUBAOPEN,
	GE_GUILD_REWARD_JUBAOPEN,
	GE_ACCREDIT_CARDS,
	GE_COMPLETE_EVENT,
	GE_COMPLETE_COUNT_REWARD,
	GE_Competitor_Aesset = 60,
	GE_Competitor_State,
	GE_GUILD_REFUSE_ALL_APPLICANTS,
	GE_CREATE_GUILD,
	GE_Cupteam_Bet_OK,
	GE_Cupteam_Bet_Expire,
	GE_Cupteam_Chall_Miss,
	GE_Cupteam_Chall_Expire,
	GE_Cupteam_GetReward_OK,
	GE_Competitor_Cancel,
	GE_GET_ACTION_POINT,
	GE_GET_RENOWN,
	GE_GET_UPT_FRIEND_VAL_KK,
	GE_LOTTERY_PROMPT,
	GE_PAY_MONEY_SUCCESS,
	GE_BID_FOR_GUILD_WAR,
	GE_GUILD_WAR_ACT_BUILDING,
	GE_GUILD_WAR_VIEW_PAIR,
	GE_GUILD_WAR_VIEW_RANKING,
	GE_GUILD_WAR_BUY_BATTLE_COUNT,
	GE_GUILD_WAR_CMD,
	GE_EQUIPMENT_ACTIVITY_RESULT,
	GE_EQUIPMENT_ACTIVITY_REPEATRESULT,
	GE_GLOBAL_WAR = 85,
	GE_GLOBAL_WAR_KICK,
	GE_GLOBAL_WAR_INVITE,
	GE_GLOBAL_WAR_QUIT,
	GE_GLOBAL_WAR_ANSWER_INVITE,
	GE_GLOBAL_WAR_BE_MASTER,
	GE_GLOBAL_WAR_CLOSE = 92,
	GE_GLOBAL_WAR_PLAYER_INFO,
	GE_FRIEND_REQ_WITH_RESP,
	GE_CHANGENAME_STATE = 100,
	GE_Version_Info,
	GE_Server_Time,
	GE_Mail_Remove,
	GE_PLAYER_RETURN_ZHANLI,
	GE_PLAYER_RETURN_AFK_DAYS,
	GE_PLUNDER_NOT_FOUND_TARGET,

	/// <summary>
	/// Other names the arena and challenge systems use for the events above.
	/// </summary>
	GEVENT_ARENGETCHANCE = GE_ArenChance,
	GEVENT_ARENGETITEM = GE_ArenGift,
	GEVENT_ARENLEVELUP = GE_ArenLevelUp,
	GEVENT_ARENABATTLERECORD = GE_ArenInfo,
	EGE_ChallengeInfo = GE_Challenge,
	/// <summary>
	/// Sent by the client: the event goes out as the message that selects a challenge.
	/// </summary>
	EGE_ChangeChallengeIndex = (int)ProtocolType.CS_Challenge_Index
}
