/*
 * Lists message identifiers as enum members with explicit integer values. The numbers run without
 * a gap from 0 to 111. After that come spaced blocks from 150 to 214 and a lone entry at 1000. The
 * last group copies its numbers from EGameEvent members. Because every member states its number,
 * reordering or inserting names never shifts another member's value, so any code that stores,
 * sends or compares these as ints stays consistent as long as each number is left unchanged.
 */
using UnityEngine;
//消息名

public enum MessageName
{
	/// <summary>
	/// MN_None is 0, so it is the value of default(MessageName) and of any field of this type that
	/// has not been assigned.
	/// </summary>
	MN_None									= 0,
	MN_LotStoneResult						= 1,
    MN_CurrentFullscreenUIChanged           = 2,
	MN_CameraMove							= 3,
	MN_SetCameraYRot						= 4,
	MN_PlayerGoto							= 5,
	MN_ExitBattlefield 						= 6,
	MN_EvnetCameraFihish					= 7,
	MN_BattlePause					        = 8,
	MN_BattleResultUIClose					= 9,
	MN_BattleLotteryUIClose					= 10,
	MN_BattleActivityFinish					= 11,
	MN_ObjectFadeBlack						= 12,
	MN_StoryIDChanged						= 13,
	MN_StoryFinishMsgSend					= 14,
	MN_SoldireDead							= 15,
	MN_UITuituItemSelected					= 16,
	MN_SetSelectedLevelItem					= 17,
	MN_FinishedAdventure					= 18,
	MN_SceneChanged							= 19,
	MN_StoryTypeChanged						= 20,
	MN_LevelLoadedPercent					= 21,
	MN_ShowOpenUnitUI						= 22,
	MN_StartPlunderPVP                      = 23,
    MN_HandlerEventHarvestRes               = 24,
	MN_BattleFrameChanged 					= 25,
	MN_BuZhenObjClick						= 26,
	MN_ZhanfaSelect							= 27,
	MN_RequestSkillCast						= 28,
	MN_SelectWarrior 						= 29,
	MN_CardSelectChange 					= 30,
	MN_TaskLevelOpen						= 31,
	MN_LotteryTypeChange					= 32,
	MN_SendLotteryRequest					= 33,
	MN_LotteryCardRsp						= 34,
	MN_ClearMoneyState						= 35,
	MN_BattlePKFinish						= 36,
	MN_BattlePKResultFinish					= 37,
	MN_ActivityPromptFinish					= 38,
	MN_AdvanceStarSucess					= 39,
	MN_CompoundSucess 						= 40,
	MN_MWeaponSelectChange 					= 41,
	MN_LotteryTimesChange					= 42,
	MN_SelectWarItem 						= 43,
	MN_DestroyWarItem 						= 44,
	MN_PlayerGoStop 						= 45,
	MN_DestroyLoading						= 46,
	MN_AddSelectedGoldCardNum				= 47,
	MN_AddSelectedDiamondCardNum			= 48,
	MN_RemoveSelectedGoldCardNum			= 49,
	MN_RemoveSelectedDiamondCardNum			= 50,
	MN_RefreshCardCheckState				= 51,
	MN_BattleAttack							= 52,
	MN_BattleUnitDie						= 53,

	/// <summary>
	/// This group carries on the count directly from 53. A name added to an earlier group therefore
	/// has to take a free number, such as one past 214, not the next one in its neighbours'
	/// sequence.
	/// </summary>
	MN_CC_InitInfo 							= 54,
	MN_CC_UpdateCity 						= 55,
	MN_CC_UpdateSelfInfo 					= 56,
	MN_CC_FightTeamInit 					= 57,
	MN_CC_FightTeamUpdate					= 58,
	MN_CC_FightTeamNew						= 59,
	MN_CC_SetCameraPosition 				= 60,
	MN_CC_SetCameraPositionDirect 			= 61,
	MN_CC_OnDragCloseCityInfo				= 62,
	MN_CC_HideAllCityPanel					= 63,
	MN_CC_DisbandTeam						= 64,
	MN_CC_CityFactionChangeWarning			= 65,
	MN_CC_GoToSelfFactionCity				= 66,
	MN_CC_OpenZhuChengPanel					= 67,
	MN_CC_BattleFinish						= 68,
	MN_CC_RobberRewards						= 69,
	MN_CC_SeasonSwitch						= 70,
	MN_CC_SendBattleEvent					= 71,
	MN_CC_StartInit							= 72,
	MN_CC_TroopDamage						= 73,
	MN_CC_BulletHit							= 74,
	MN_CC_CityFactionChangedShowFX			= 75,
	MN_CC_FuryState							= 76,
	MN_CC_CREATEQIXIE 						= 77,
	MN_CC_INITFOUCUSEVENT 					= 78,
	MN_CC_FOCUSEVENTRECEIVED 				= 79,
	MN_CC_SYNCFOCUSEVENT 					= 80,
	MN_CC_SHOWMYICONFX						= 81,
	MN_CC_SHOWPAYFX							= 82,
	MN_CC_ChatUpdate						= 83,
	MN_CC_OtherPlayerMove					= 84,
	MN_CC_SHOWMYINFOPANEL					= 85,
	MN_CC_FOCUSEVENTCANRECEIVE				= 86,
	MN_CC_YOURFACTIONDEAD					= 87,
	MN_CC_OTHERFACTIONDEAD					= 88,
	MN_CC_WARRIOR_CHANGED					= 89,
	MN_CC_KICKMEMBER						= 90,

	/// <summary>
	/// The numbering stays unbroken from 90 to 111. Gaps begin only after
	/// MN_CC_CupCountryRewardZhanGong.
	/// </summary>
	MN_GetNewChatMsg						= 91,
	MN_ShowGuideTraining01					= 92,
	MN_ShowGuideTraining02					= 93,
	MN_CC_RefreshTeamlist					= 94,
	MN_ShowPassiveIcon						= 95,
	MN_UnLockWarrior						= 96,
	MN_CC_ShowGuildFlags 					= 97,
	MN_CC_ChangeShowType                    = 98,
	MN_CC_ShowCityFlag                      = 99,
	MN_ChangeTroopPlan						= 100,
	MN_CC_AutoBingli_Change 				= 101,
    MN_CC_GetFightReport                    = 102,
	MN_CC_WorldCupBeAttacked				= 103,
	MN_CC_GetNewHarassingTeam				= 104,
	MN_CC_GetAllHarassingTeam				= 105,
	MN_CC_ShowHarassingEvent				= 106,
	MN_CC_UpdateHarassingEvent				= 107,
    MN_CC_CityBuff					        = 108,

    MN_CC_TopDataUpdate					    = 109,
	MN_CC_CupCountryHideUI                  = 110,

    MN_CC_CupCountryRewardZhanGong = 111,

	/// <summary>
	/// The values jump from 111 to 150 here. Casting an unlisted number, such as 130 or 153, to
	/// MessageName still succeeds, but it gives an unnamed value for which Enum.IsDefined returns
	/// false.
	/// </summary>
	MN_WorldCup_TeamInfo					= 150,
	MN_WorldCup_TeamNameError				= 151,
	MN_Stop_PlayerMove					    = 152,

    MN_Get_RankData                         = 155,
    MN_Refresh_Weapon                       = 160,

    MN_Refresh_Card                         = 161,
    MN_Rank_RefreshArenaData                = 165,

    MN_Gift_GetAsset                        = 170,
    MN_Gift_Refresh                         = 171,

    MN_JueXing_Upgrade                      = 175,
    MN_JueXing_EatCard                      = 176,

	MN_ResProduceFindTarget					= 180,
	MN_ResProduceEnemyUpdate				= 181,
    /// <summary>
    /// Nothing is numbered between 181 and 200 or between 200 and 211, so those ranges are free for
    /// new names.
    /// </summary>
    MN_UI_ActivityChangeIndex               = 200,

    // 卡牌商店
    MN_StoreTabSelect                       = 211,

    // 世界地图、资源田、家园的资源的产出状态（共用一个消息）
    MN_ResState_Update          = 212,

    // 基础资源（共用一个消息）
    MN_BaseAsset_Update         = 213,

    // 基础卡牌（共用一个消息）
    MN_BaseCard_Update          = 214,


    // 分享FACEBOOK消息
    MN_CAH_FacebookInivte       = 1000,

    /// <summary>
    /// These names are registered as game event types (RegeditEventFunc), so each carries the
    /// number of its server game event (EGameEvent) even where that number is also another
    /// name's; nothing broadcasts them through MessageHelper.
    /// </summary>
    MN_WorldCup_Aesset                      = (int)EGameEvent.GE_Competitor_Aesset,
    /// <summary>
    /// These values come from another enum, so one of them can equal a number already used above.
    /// If two members share a value, they cannot both be case labels in the same switch, and
    /// ToString on that value may return either name.
    /// </summary>
    MN_WorldCup_State                       = (int)EGameEvent.GE_Competitor_State,
    MN_WorldCup_Cancel                      = (int)EGameEvent.GE_Competitor_Cancel,
    MN_Equipment_SearchResult               = (int)EGameEvent.GE_EQUIPMENT_ACTIVITY_RESULT,
    /// <summary>
    /// This is the final member and has no trailing comma, so a comma must be added here before
    /// another member can follow it.
    /// </summary>
    MN_Equipment_RepeatRewardResult         = (int)EGameEvent.GE_EQUIPMENT_ACTIVITY_REPEATRESULT

}
