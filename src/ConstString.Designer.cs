using System.Resources;
using System.Runtime.CompilerServices;
using UnityEngine;

public static partial class ConstString {
	// Properties

	public static string UI_PLAYER_RETURN_PROGRESS { get { return Lan("UI_PLAYER_RETURN_PROGRESS"); }}

	public static string UI_PLAYER_RETURN_LEFT_DAYS { get { return Lan("UI_PLAYER_RETURN_LEFT_DAYS"); }}

	public static string UI_PLAYER_RETURN_DAILY_REFRESH_TIME { get { return Lan("UI_PLAYER_RETURN_DAILY_REFRESH_TIME"); }}

	public static string UI_PLAYER_RETURN_DAILY_REWARD { get { return Lan("UI_PLAYER_RETURN_DAILY_REWARD"); }}

	public static string UI_PLAYER_RETURN_COST_MONEY { get { return Lan("UI_PLAYER_RETURN_COST_MONEY"); }}

	public static string UI_PLAYER_RETURN_COST_RETURN { get { return Lan("UI_PLAYER_RETURN_COST_RETURN"); }}

	public static string UI_PLAYER_RETURN_LOGIN_COUNT { get { return Lan("UI_PLAYER_RETURN_LOGIN_COUNT"); }}

	public static string UI_PLAYER_RETURN_LOGIN_DAYS { get { return Lan("UI_PLAYER_RETURN_LOGIN_DAYS"); }}

	public static string UI_PLAYER_RETURN_REWARD_DESC { get { return Lan("UI_PLAYER_RETURN_REWARD_DESC"); }}

	public static string UT_ResProduce1 { get { return Lan("UT_ResProduce1"); }}

	public static string UT_ResProduce2 { get { return Lan("UT_ResProduce2"); }}

	public static string UT_ResProduce3 { get { return Lan("UT_ResProduce3"); }}

	public static string UT_ResProduce4 { get { return Lan("UT_ResProduce4"); }}

	public static string UT_ResProduce5 { get { return Lan("UT_ResProduce5"); }}

	public static string UT_ResProduce6 { get { return Lan("UT_ResProduce6"); }}

	public static string UT_ResProduce7 { get { return Lan("UT_ResProduce7"); }}

	public static string UT_ResProduce8 { get { return Lan("UT_ResProduce8"); }}

	public static string UT_ResProduce9 { get { return Lan("UT_ResProduce9"); }}

	public static string UT_ResProduce10 { get { return Lan("UT_ResProduce10"); }}

	public static string UT_ResProduce11 { get { return Lan("UT_ResProduce11"); }}

	public static string UT_ResProduce12 { get { return Lan("UT_ResProduce12"); }}

	public static string UT_ResProduce13 { get { return Lan("UT_ResProduce13"); }}

	public static string UT_ResProduce14 { get { return Lan("UT_ResProduce14"); }}

	public static string UT_ResProduce15 { get { return Lan("UT_ResProduce15"); }}

	public static string UT_ResProduce16 { get { return Lan("UT_ResProduce16"); }}

	public static string UT_ResProduce17 { get { return Lan("UT_ResProduce17"); }}

	public static string UT_ResProduce18 { get { return Lan("UT_ResProduce18"); }}

	public static string UT_ResProduce19 { get { return Lan("UT_ResProduce19"); }}

	public static string UT_ResProduce20 { get { return Lan("UT_ResProduce20"); }}

	public static string UI_PLAYER_CALLER_ERROR { get { return Lan("UI_PLAYER_CALLER_ERROR"); }}

	public static string UI_PLAYER_RETURN_REWARD_SENT { get { return Lan("UI_PLAYER_RETURN_REWARD_SENT"); }}

	public static string UI_PLAYER_RETURN_REWARD_LOCKEC { get { return Lan("UI_PLAYER_RETURN_REWARD_LOCKEC"); }}

	public static string UI_PLAYER_RETURN_DESC1 { get { return Lan("UI_PLAYER_RETURN_DESC1"); }}

	public static string UI_PLAYER_RETURN_DESC2 { get { return Lan("UI_PLAYER_RETURN_DESC2"); }}

	public static string UI_PLAYER_RETURN_DESC3 { get { return Lan("UI_PLAYER_RETURN_DESC3"); }}

	public static string UI_PLAYER_RETURN_ERROR_1 { get { return Lan("UI_PLAYER_RETURN_ERROR_1"); }}

	public static string UI_PLAYER_RETURN_ERROR_2 { get { return Lan("UI_PLAYER_RETURN_ERROR_2"); }}

	public static string UI_PLAYER_RETURN_BIND_OK { get { return Lan("UI_PLAYER_RETURN_BIND_OK"); }}

	public static string UI_PLAYER_RETURN_BIND_QUERY { get { return Lan("UI_PLAYER_RETURN_BIND_QUERY"); }}

	public static string UI_Representative01 { 	get { return Lan("UI_Representative01"); }}

	public static string UI_Representative02 { 	get { return Lan("UI_Representative02"); }}

	public static string UI_Representative03 { 	get { return Lan("UI_Representative03"); }}

	public static string UI_Representative04 { 	get { return Lan("UI_Representative04"); }}

	public static string UI_SystemNotOpen01 { 	get { return Lan("UI_SystemNotOpen01"); }}

	public static string UI_SystemNotOpen02 { 	get { return Lan("UI_SystemNotOpen02"); }}

	public static string UI_SystemNotOpen03 { 	get { return Lan("UI_SystemNotOpen03"); }}

	public static string UI_PLAYER_RETURN_ERROR_3 { 	get { return Lan("UI_PLAYER_RETURN_ERROR_3"); }}

	public static string UI_PLAYER_RETURN_ERROR_4 { 	get { return Lan("UI_PLAYER_RETURN_ERROR_4"); }}

	public static string UI_PLAYER_RETURN_RECHARGE_REWARD { 	get { return Lan("UI_PLAYER_RETURN_RECHARGE_REWARD"); }}

	public static string UI_FRIEND_LAST_LOGIN { 	get { return Lan("UI_FRIEND_LAST_LOGIN"); }}

	public static string UI_PLAYRE_RETURN_CAN_CALLBACK { 	get { return Lan("UI_PLAYRE_RETURN_CAN_CALLBACK"); }}

	public static string UI_PLAYRE_RETURN_CALLER { 	get { return Lan("UI_PLAYRE_RETURN_CALLER"); }}

	public static string UI_BUHEN_JIANGHUNWUJIANG { 	get { return Lan("UI_BUHEN_JIANGHUNWUJIANG"); }}

	public static string UI_BUHEN_JIANGHUNJINENG { 	get { return Lan("UI_BUHEN_JIANGHUNJINENG"); }}

	public static string UI_PlyaerReturn_Notice01 { 	get { return Lan("UI_PlyaerReturn_Notice01"); }}

	public static string UI_Card_Sex1 { 	get { return Lan("UI_Card_Sex1"); }}

	public static string UI_Card_Sex2 { 	get { return Lan("UI_Card_Sex2"); }}

	public static string UI_Harassing_notice1 { 	get { return Lan("UI_Harassing_notice1"); }}

	public static string AssetAddTitle15 { 	get { return Lan("AssetAddTitle15"); }}

	public static string AssetAddTitle16 { 	get { return Lan("AssetAddTitle16"); }}

	public static string UI_Card_OperationNotice01 { 	get { return Lan("UI_Card_OperationNotice01"); }}

	public static string UI_Server_Char_Detail_Nochar { 	get { return Lan("UI_Server_Char_Detail_Nochar"); }}

	public static string UI_Initing_Data { 	get { return Lan("UI_Initing_Data"); }}

	public static string UI_Loading_ServerInfo { 	get { return Lan("UI_Loading_ServerInfo"); }}

	public static string UI_Loading_AccountInfo { 	get { return Lan("UI_Loading_AccountInfo"); }}

	public static string UI_Loading_PlayerName { 	get { return Lan("UI_Loading_PlayerName"); }}

	public static string UI_Loading_ServerName { 	get { return Lan("UI_Loading_ServerName"); }}

	public static string UI_Loading_MaxZhanLi { 	get { return Lan("UI_Loading_MaxZhanLi"); }}

	public static string UI_PlayerResource_Tip01 { 	get { return Lan("UI_PlayerResource_Tip01"); }}

	public static string UI_PlayerResource_Common { 	get { return Lan("UI_PlayerResource_Common"); }}

	public static string UI_PlayerResource_Shop { 	get { return Lan("UI_PlayerResource_Shop"); }}

	public static string UI_PlayerResource_Activity { 	get { return Lan("UI_PlayerResource_Activity"); }}

	public static string UI_PlayerResource_CardMaterial { 	get { return Lan("UI_PlayerResource_CardMaterial"); }}

	public static string UI_PlayerResource_WeaponMaterial { 	get { return Lan("UI_PlayerResource_WeaponMaterial"); }}

	public static string UI_PlayerResource_AskChallenge { 	get { return Lan("UI_PlayerResource_AskChallenge"); }}

	public static string UI_ResNoGainMetodTip { 	get { return Lan("UI_ResNoGainMetodTip"); }}

	public static string UI_Activity_Text01 { 	get { return Lan("UI_Activity_Text01"); }}

	public static string UI_Activity_Text02 { 	get { return Lan("UI_Activity_Text02"); }}

	public static string UI_Tip_GoCollect { 	get { return Lan("UI_Tip_GoCollect"); }}

	public static string UI_ActivityNotice01 { 	get { return Lan("UI_ActivityNotice01"); }}

	public static string UI_ActivityNotice02 { 	get { return Lan("UI_ActivityNotice02"); }}

	public static string UI_ActivityNotice03 { 	get { return Lan("UI_ActivityNotice03"); }}

	public static string UI_ActivityNotice04 { 	get { return Lan("UI_ActivityNotice04"); }}

	public static string UI_ActivityNotice05 { 	get { return Lan("UI_ActivityNotice05"); }}

	public static string UI_ActivityNotice06 { 	get { return Lan("UI_ActivityNotice06"); }}

	public static string UI_StoneResetNotice01 { 	get { return Lan("UI_StoneResetNotice01"); }}

	public static string UI_SmritiNotice01 { 	get { return Lan("UI_SmritiNotice01"); }}

	public static string UI_SmritiNotice02 { 	get { return Lan("UI_SmritiNotice02"); }}

	public static string UI_SmritiNotice03 { 	get { return Lan("UI_SmritiNotice03"); }}

	public static string UI_SmritiNotice04 { 	get { return Lan("UI_SmritiNotice04"); }}

	public static string UI_SmritiNotice05 { 	get { return Lan("UI_SmritiNotice05"); }}

	public static string UI_SmritiNotice06 { 	get { return Lan("UI_SmritiNotice06"); }}

	public static string UI_SmritiNotice07 { 	get { return Lan("UI_SmritiNotice07"); }}

	public static string UI_SmritiNotice08 { 	get { return Lan("UI_SmritiNotice08"); }}

	public static string UI_SmritiNotice09 { 	get { return Lan("UI_SmritiNotice09"); }}

	public static string UI_SmritiNotice10 { 	get { return Lan("UI_SmritiNotice10"); }}

	public static string UI_CardShop_LotteryTitle01 { 	get { return Lan("UI_CardShop_LotteryTitle01"); }}

	public static string UI_CardShop_LotteryTitle02 { 	get { return Lan("UI_CardShop_LotteryTitle02"); }}

	public static string UI_CardShop_LotteryTitle03 { 	get { return Lan("UI_CardShop_LotteryTitle03"); }}

	public static string UI_CardShop_LotteryFree { 	get { return Lan("UI_CardShop_LotteryFree"); }}

	public static string UI_CardShop_LotteryDiamond { 	get { return Lan("UI_CardShop_LotteryDiamond"); }}

	public static string UI_CardShop_LotteryWei { 	get { return Lan("UI_CardShop_LotteryWei"); }}

	public static string UI_CardShop_LotteryShu { 	get { return Lan("UI_CardShop_LotteryShu"); }}

	public static string UI_CardShop_LotteryWu { 	get { return Lan("UI_CardShop_LotteryWu"); }}

	public static string UI_CardShop_LotteryQun { 	get { return Lan("UI_CardShop_LotteryQun"); }}

	public static string UI_CardShop_ActivityExtra { 	get { return Lan("UI_CardShop_ActivityExtra"); }}

	public static string UI_CardShop_ActivityAccunmu { 	get { return Lan("UI_CardShop_ActivityAccunmu"); }}

	public static string UI_CardShop_Free { 	get { return Lan("UI_CardShop_Free"); }}

	public static string UI_CardShop_FreeOver { 	get { return Lan("UI_CardShop_FreeOver"); }}

	public static string UI_CardShop_LotteryOnce { 	get { return Lan("UI_CardShop_LotteryOnce"); }}

	public static string UI_CardShop_LotteryFifth { 	get { return Lan("UI_CardShop_LotteryFifth"); }}

	public static string UI_CardShop_LotteryCount { 	get { return Lan("UI_CardShop_LotteryCount"); }}

	public static string UI_CardTip_Notice02 { 	get { return Lan("UI_CardTip_Notice02"); }}

	public static string UI_ResProduceNotice01 { 	get { return Lan("UI_ResProduceNotice01"); }}

	public static string UI_ResProduceNotice02 { 	get { return Lan("UI_ResProduceNotice02"); }}

	public static string UI_ResProduceNotice03 { 	get { return Lan("UI_ResProduceNotice03"); }}

	public static string UI_ResProduceNotice04 { 	get { return Lan("UI_ResProduceNotice04"); }}

	public static string UI_ResProduceNotice05 { 	get { return Lan("UI_ResProduceNotice05"); }}

	public static string UI_ResProduceNotice06 { 	get { return Lan("UI_ResProduceNotice06"); }}

	public static string UI_ResProduceNotice07 { 	get { return Lan("UI_ResProduceNotice07"); }}

	public static string UI_ResProduceNotice08 { 	get { return Lan("UI_ResProduceNotice08"); }}

	public static string UI_ResProduceNotice09 { 	get { return Lan("UI_ResProduceNotice09"); }}

	public static string UI_ResProduceNotice10 { 	get { return Lan("UI_ResProduceNotice10"); }}

	public static string UI_ResProduceNotice11 { 	get { return Lan("UI_ResProduceNotice11"); }}

	public static string UI_ResProduceNotice12 { 	get { return Lan("UI_ResProduceNotice12"); }}

	public static string UI_ResProduceNotice13 { 	get { return Lan("UI_ResProduceNotice13"); }}

	public static string UI_ResProduceNotice14 { 	get { return Lan("UI_ResProduceNotice14"); }}

	public static string UI_ResProduceNotice15 { 	get { return Lan("UI_ResProduceNotice15"); }}

	public static string UI_ResProduceNotice16 { 	get { return Lan("UI_ResProduceNotice16"); }}

	public static string UI_ResProduceNotice17 { 	get { return Lan("UI_ResProduceNotice17"); }}

	public static string UI_ResProduceNotice18 { 	get { return Lan("UI_ResProduceNotice18"); }}

	public static string UI_ResProduceNotice19 { 	get { return Lan("UI_ResProduceNotice19"); }}

	public static string UI_ResProduceNotice20 { 	get { return Lan("UI_ResProduceNotice20"); }}

	public static string UI_ResProduceNotice21 { 	get { return Lan("UI_ResProduceNotice21"); }}

	public static string UI_ResProduceNotice22 { 	get { return Lan("UI_ResProduceNotice22"); }}

	public static string UI_ResProduceNotice23 { 	get { return Lan("UI_ResProduceNotice23"); }}

	public static string UI_ResProduceNotice24 { 	get { return Lan("UI_ResProduceNotice24"); }}

	public static string UI_ResProduceNotice25 { 	get { return Lan("UI_ResProduceNotice25"); }}

	public static string UI_ResProduceNotice26 { 	get { return Lan("UI_ResProduceNotice26"); }}

	public static string UI_ResProduceNotice27 { 	get { return Lan("UI_ResProduceNotice27"); }}

	public static string UI_ResProduceNotice28 { 	get { return Lan("UI_ResProduceNotice28"); }}

	public static string UI_ResProduceNotice29 { 	get { return Lan("UI_ResProduceNotice29"); }}

	public static string UI_ResProduceNotice30 { 	get { return Lan("UI_ResProduceNotice30"); }}

	public static string UI_ResProduceNotice31 { 	get { return Lan("UI_ResProduceNotice31"); }}

	public static string UI_ResProduceNotice32 { 	get { return Lan("UI_ResProduceNotice32"); }}

	public static string UI_ResProduceNotice33 { 	get { return Lan("UI_ResProduceNotice33"); }}

	public static string UI_ResProduceNotice34 { 	get { return Lan("UI_ResProduceNotice34"); }}

	public static string UI_ResProduceNotice35 { 	get { return Lan("UI_ResProduceNotice35"); }}

	public static string UI_ResProduceNotice36 { 	get { return Lan("UI_ResProduceNotice36"); }}

	public static string UI_ResProduceNotice37 { 	get { return Lan("UI_ResProduceNotice37"); }}

	public static string UI_ResProduceNotice38 { 	get { return Lan("UI_ResProduceNotice38"); }}

	public static string UI_ResProduceNotice39 { 	get { return Lan("UI_ResProduceNotice39"); }}

	public static string UI_CardShop_PoolTitle { 	get { return Lan("UI_CardShop_PoolTitle"); }}

	public static string UI_TopTeam_Order { 	get { return Lan("UI_TopTeam_Order"); }}

	public static string UI_TopTeam_Round { 	get { return Lan("UI_TopTeam_Round"); }}

	public static string UI_TopTeam_RoundNum { 	get { return Lan("UI_TopTeam_RoundNum"); }}

	public static string UI_TopTeam_Preparing { 	get { return Lan("UI_TopTeam_Preparing"); }}

	public static string UI_TopTeam_Waiting { 	get { return Lan("UI_TopTeam_Waiting"); }}

	public static string UI_TopTeam_Fighting { 	get { return Lan("UI_TopTeam_Fighting"); }}

	public static string UI_TopTeam_Tips { 	get { return Lan("UI_TopTeam_Tips"); }}

	public static string UI_TopTeam_State_TPH_TRIAL { 	get { return Lan("UI_TopTeam_State_TPH_TRIAL"); }}

	public static string UI_TopTeam_State_TPH_FINAL { 	get { return Lan("UI_TopTeam_State_TPH_FINAL"); }}

	public static string UI_TopTeam_State_TPH_POST { 	get { return Lan("UI_TopTeam_State_TPH_POST"); }}

	public static string UI_TopTeam_State_TPH_TRIAL1 { 	get { return Lan("UI_TopTeam_State_TPH_TRIAL1"); }}

	public static string UI_TopTeam_State_TPH_FINAL1 { 	get { return Lan("UI_TopTeam_State_TPH_FINAL1"); }}

	public static string UI_TopTeam_State_TPH_POST1 { 	get { return Lan("UI_TopTeam_State_TPH_POST1"); }}

	public static string UI_TopTeam_Phase_Desc { 	get { return Lan("UI_TopTeam_Phase_Desc"); }}

	public static string UI_CardOperation_Notice1 { 	get { return Lan("UI_CardOperation_Notice1"); }}

	public static string UI_CardOperation_Notice2 { 	get { return Lan("UI_CardOperation_Notice2"); }}

	public static string UI_CardOperation_Notice3 { 	get { return Lan("UI_CardOperation_Notice3"); }}

	public static string UI_CardOperation_Notice4 { 	get { return Lan("UI_CardOperation_Notice4"); }}

	public static string UI_CardOperation_Notice5 { 	get { return Lan("UI_CardOperation_Notice5"); }}

	public static string UI_CardOperation_Notice6 { 	get { return Lan("UI_CardOperation_Notice6"); }}

	public static string UI_CardOperation_Notice7 { 	get { return Lan("UI_CardOperation_Notice7"); }}

	public static string UI_WeaponUpgrade1 { 	get { return Lan("UI_WeaponUpgrade1"); }}

	public static string UI_WeaponUpgrade2 { 	get { return Lan("UI_WeaponUpgrade2"); }}

	public static string UI_WorldCup_Team1 { 	get { return Lan("UI_WorldCup_Team1"); }}

	public static string UI_TopTeam_UpOne { 	get { return Lan("UI_TopTeam_UpOne"); }}

	public static string UI_TopTeam_DownOne { 	get { return Lan("UI_TopTeam_DownOne"); }}

	public static string UI_TopTeam_FightSeq { 	get { return Lan("UI_TopTeam_FightSeq"); }}

	public static string UI_TopTeam_TroopSeq { 	get { return Lan("UI_TopTeam_TroopSeq"); }}

	public static string UI_TopTeam_SelectTroop { 	get { return Lan("UI_TopTeam_SelectTroop"); }}

	public static string UI_TopTeam_TroopTip01 { 	get { return Lan("UI_TopTeam_TroopTip01"); }}

	public static string UI_TopTeam_TroopTip02 { 	get { return Lan("UI_TopTeam_TroopTip02"); }}

	public static string UI_TopTeam_TroopTip03 { 	get { return Lan("UI_TopTeam_TroopTip03"); }}

	public static string UI_TopTeam_TroopTip04 { 	get { return Lan("UI_TopTeam_TroopTip04"); }}

	public static string UI_TopTeam_TroopTip05 { 	get { return Lan("UI_TopTeam_TroopTip05"); }}

	public static string UI_TopTeam_TroopTip06 { 	get { return Lan("UI_TopTeam_TroopTip06"); }}

	public static string UI_TopTeam_TroopTip07 { 	get { return Lan("UI_TopTeam_TroopTip07"); }}

	public static string UI_TopTeam_TextTip01 { 	get { return Lan("UI_TopTeam_TextTip01"); }}

	public static string UI_TopTeam_TextTip02 { 	get { return Lan("UI_TopTeam_TextTip02"); }}

	public static string UI_TopTeam_HotestComment { 	get { return Lan("UI_TopTeam_HotestComment"); }}

	public static string UI_TopTeam_NewestComment { 	get { return Lan("UI_TopTeam_NewestComment"); }}

	public static string UI_TopTeam_EditComment { 	get { return Lan("UI_TopTeam_EditComment"); }}

	public static string UI_TopTeam_EditDeclaration { 	get { return Lan("UI_TopTeam_EditDeclaration"); }}

	public static string UI_TopTeam_PowerFormat { 	get { return Lan("UI_TopTeam_PowerFormat"); }}

	public static string UI_TopTeam_ServerFormat { 	get { return Lan("UI_TopTeam_ServerFormat"); }}

	public static string UI_TopTeam_PlatFormat { 	get { return Lan("UI_TopTeam_PlatFormat"); }}

	public static string UI_TopTeam_Members { 	get { return Lan("UI_TopTeam_Members"); }}

	public static string UI_TopTeam_NoChanllengeTimes { 	get { return Lan("UI_TopTeam_NoChanllengeTimes"); }}

	public static string UI_TopTeam_Tips1 { 	get { return Lan("UI_TopTeam_Tips1"); }}

	public static string UI_TopTeam_Tips2 { 	get { return Lan("UI_TopTeam_Tips2"); }}

	public static string UI_TopTeam_Tips3 { 	get { return Lan("UI_TopTeam_Tips3"); }}

	public static string UI_TopTeam_DeclarationTitle { 	get { return Lan("UI_TopTeam_DeclarationTitle"); }}

	public static string UI_TopTeam_DeclarationFormat { 	get { return Lan("UI_TopTeam_DeclarationFormat"); }}

	public static string UI_TopTeam_DefaultDeclaration { 	get { return Lan("UI_TopTeam_DefaultDeclaration"); }}

	public static string UI_TopTeam_Tips5 { 	get { return Lan("UI_TopTeam_Tips5"); }}

	public static string UI_TopTeam_Tips6 { 	get { return Lan("UI_TopTeam_Tips6"); }}

	public static string UI_TopTeam_Tips7 { 	get { return Lan("UI_TopTeam_Tips7"); }}

	public static string UI_TopTeam_Tips8 { 	get { return Lan("UI_TopTeam_Tips8"); }}

	public static string UI_TopTeam_Tips9 { 	get { return Lan("UI_TopTeam_Tips9"); }}

	public static string UI_TopTeam_Tips10 { 	get { return Lan("UI_TopTeam_Tips10"); }}

	public static string UI_TopTeam_Tips11 { 	get { return Lan("UI_TopTeam_Tips11"); }}

	public static string UI_TopTeam_Tips12 { 	get { return Lan("UI_TopTeam_Tips12"); }}

	public static string UI_TopTeam_Tips13 { 	get { return Lan("UI_TopTeam_Tips13"); }}

	public static string UI_TopTeam_Tips14 { 	get { return Lan("UI_TopTeam_Tips14"); }}

	public static string UI_TopTeam_Tips15 { 	get { return Lan("UI_TopTeam_Tips15"); }}

	public static string UI_TopTeam_Tips16 { 	get { return Lan("UI_TopTeam_Tips16"); }}

	public static string UI_TopTeam_Tips17 { 	get { return Lan("UI_TopTeam_Tips17"); }}

	public static string UI_TopTeam_Tips18 { 	get { return Lan("UI_TopTeam_Tips18"); }}

	public static string UI_WorldCup_Notice26 { 	get { return Lan("UI_WorldCup_Notice26"); }}

	public static string UI_TopTeam_PlatTeamDesc { 	get { return Lan("UI_TopTeam_PlatTeamDesc"); }}

	public static string UI_TopTeam_RemainTeamLikeCount { 	get { return Lan("UI_TopTeam_RemainTeamLikeCount"); }}

	public static string UI_TopTeam_Team16 { 	get { return Lan("UI_TopTeam_Team16"); }}

	public static string UI_TopTeam_TeamAll { 	get { return Lan("UI_TopTeam_TeamAll"); }}

	public static string UI_TopTeam_TeamUsed { 	get { return Lan("UI_TopTeam_TeamUsed"); }}

	public static string UI_TopTeam_TeamUnused { 	get { return Lan("UI_TopTeam_TeamUnused"); }}

	public static string UI_TopTeam_TeamList { 	get { return Lan("UI_TopTeam_TeamList"); }}

	public static string UI_TopTeam_FightResult { 	get { return Lan("UI_TopTeam_FightResult"); }}

	public static string UI_TopTeam_FightLose { 	get { return Lan("UI_TopTeam_FightLose"); }}

	public static string UI_TopTeam_FightWin { 	get { return Lan("UI_TopTeam_FightWin"); }}

	public static string UI_TopTeam_FightDes { 	get { return Lan("UI_TopTeam_FightDes"); }}

	public static string UI_TopTeam_Matching { 	get { return Lan("UI_TopTeam_Matching"); }}

	public static string UI_TopTeam_MatchOut { 	get { return Lan("UI_TopTeam_MatchOut"); }}

	public static string UI_TopTeam_MatchRest { 	get { return Lan("UI_TopTeam_MatchRest"); }}

	public static string UI_TopTeam_MatchChampion { 	get { return Lan("UI_TopTeam_MatchChampion"); }}

	public static string UI_TopTeam_TeamNameFormat { 	get { return Lan("UI_TopTeam_TeamNameFormat"); }}

	public static string UI_TopTeam_NoTeamName { 	get { return Lan("UI_TopTeam_NoTeamName"); }}

	public static string UI_SystemNotice01 { 	get { return Lan("UI_SystemNotice01"); }}

	public static string UI_SystemNotice02 { 	get { return Lan("UI_SystemNotice02"); }}

	public static string UI_SystemNotice03 { 	get { return Lan("UI_SystemNotice03"); }}

	public static string UI_SystemNotice04 { 	get { return Lan("UI_SystemNotice04"); }}

	public static string UI_SystemNotice05 { 	get { return Lan("UI_SystemNotice05"); }}

	public static string UI_SystemNotice06 { 	get { return Lan("UI_SystemNotice06"); }}

	public static string UI_SystemNotice07 { 	get { return Lan("UI_SystemNotice07"); }}

	public static string UI_Match_RuleText { 	get { return Lan("UI_Match_RuleText"); }}

	public static string UI_Match_InFightText { 	get { return Lan("UI_Match_InFightText"); }}

	public static string UI_TopTeam_CurrentState { 	get { return Lan("UI_TopTeam_CurrentState"); }}

	public static string UI_Hot_Activity { 	get { return Lan("UI_Hot_Activity"); }}

	public static string UI_CardShop_Desc { 	get { return Lan("UI_CardShop_Desc"); }}

	public static string UI_RESProduce_TaskReward { 	get { return Lan("UI_RESProduce_TaskReward"); }}

	public static string UI_RESProduce_GetReward { 	get { return Lan("UI_RESProduce_GetReward"); }}

	public static string UI_TopCompetitor_Rule { 	get { return Lan("UI_TopCompetitor_Rule"); }}

	public static string UI_TopCompetitor_InFight { 	get { return Lan("UI_TopCompetitor_InFight"); }}

	public static string UI_ResProduce_RefreshTask { 	get { return Lan("UI_ResProduce_RefreshTask"); }}

	public static string UI_TopTeam_Combats { 	get { return Lan("UI_TopTeam_Combats"); }}
}
