/*
 * Shared enums, handler delegates and card and weapon sorting or filtering interfaces, which other
 * code refers to by number. Several enums give a second name to a value already in use, and many
 * end in a Count, Max or None member placed after the real entries. Where two members share a
 * value, Enum.GetName or ToString on that value may return either name, and a switch cannot list
 * both as separate cases. Gaps in some numberings mean a Count member is not always the number of
 * members. The System.Collections.Generic import serves the List<int> in ICardFilter.
 */
using System.Collections.Generic;

/// <summary>
/// LOD_None is 3, one past LOD_2, the last real level.
/// </summary>
public enum LODLevel
{
    LOD_0 = 0,
    LOD_1 = 1,
    LOD_2 = 2,
    LOD_None = 3
}

/// <summary>
/// Qualities run from 1 to 5, and EW_NoDefined takes 0, the default value of the type.
/// </summary>
internal enum EWeaponQuality
{
    EW_NoDefined = 0,
    EW_White = 1,
    EW_Black = 2,
    EW_Silver = 3,
    EW_Gold = 4,
    EW_Diamond = 5,
}

/// <summary>
/// Numbered from 1, so a zero default names no type.
/// </summary>
public enum ESmritiType
{
    EST_Card = 1,
    EST_Weapon = 2,
    EST_Stone = 3,
    EST_JueXing = 4
}

/// <summary>
/// The first three values match EPayType one for one, and PM_MoneyAndCardSoul at 3 has no EPayType
/// counterpart.
/// </summary>
public enum EPayMode
{
    PM_Money = 0,
    PM_CardSoul = 1,
    PM_MoneyOrCardSoul = 2,
    PM_MoneyAndCardSoul = 3
}

public enum EPayType
{
    PT_Money = 0,
    PT_CardSoul = 1,
    PT_MoneyOrCardSoul = 2
}

/// <summary>
/// 0xf is 15, and since this is the only member, the zero default names nothing.
/// </summary>
public enum ERobotNum
{
    ERN_Max = 0xf
}

public enum ETmpShopError
{
    ETSE_None = 0,
    ETSE_UnExistNum = -1,
    ETSE_GotNum = -2,
    ETSE_Count = -1
}

public enum ERankType
{
    ERT_Plunder = 0,
    ERT_Consume = 1,
    ERT_Arena = 2,
    ERT_Guild = 3,
    /// <summary>
    /// The numbering jumps from 3 to 100 here, so 4 to 99 name no rank type.
    /// </summary>
    ERT_Zhanli = 100,
    ERT_WorldZhanli = 101
}

/// <summary>
/// Codes run from 1 to 36 with no gaps.
/// </summary>
internal enum GuildError
{
    APPLIED_GUILD_NOT_EXIST = 1,
    APPLIED_GUILD_FULL = 2,
    APPLIED_GUILD_ALREADY = 3,
    APPLICANT_ALREADY_PASSED = 4,
    APPLICANT_ALREADY_PASSED_OTHER = 5,
    APPLICANT_ALREADY_NOT_APPLIED = 6,
    VISITING_PLAYER_NOT_SELF_GUILD = 7,
    VISITING_PLAYER_MAX = 8,
    VISITED_PLAYER_MAX = 9,
    PLAYER_NOT_SELF_GUILD = 10,
    KICK_PLAYER_NOT_ALLOWED = 11,
    OP_VICE_MASTER_NOT_ALLOWED = 12,
    DONATE_NOT_PASS_MIN_JOIN_TIME = 13,
    DONATE_ALREADY_TODAY = 14,
    APPLICANT_PASSED_SUCCESS = 15,
    VISITED_PLAYER_NOT_ACTIVE = 16,
    VISITED_PLAYER_NOTIFIED = 17,
    KICK_PLAYER_SUCCESS = 18,
    INVEST_JUBAOPEN_SUCCESS = 19,
    INVEST_JUBAOPEN_ALREADY = 20,
    JUBAOPEN_REWARD_SUCCESS = 21,
    JUBAOPEN_REWARD_ALREADY = 22,
    APPLIED_GUILD_NOT_ACTIVE = 23,
    APPLY_NOT_PASS_MIN_JOIN_TIME = 24,
    GUILD_ALREADY_MAX_VICE_COUNT = 25,
    PLAYER_KICKED_SUCCESS = 26,
    CAN_NOT_UP_AS_NOT_COMM = 27,
    CAN_NOT_DOWN_AS_NOT_VICE = 28,
    REFUSE_ALL_APPLICANTS_SUCCESS = 29,
    DOWN_TODAY_VICE_MASTER = 30,
    TRANS_TODAY_MASTER = 31,
    CREATE_GUILD_EXIST_NAME = 32,
    APPLIED_PASSED_SUCCESS = 33,
    APPLYED_MAX_GUILDS = 34,
    ALREADY_HAS_GUILD = 35,
    /// <summary>
    /// 0x24 is 36, which continues the run after ALREADY_HAS_GUILD at 35.
    /// </summary>
    GUILD_MEMBER_FULL = 0x24,
}

internal enum GuildNewsMsgType
{
    GUILD_NEWS_MEMBER_DONATE = 0,
    GUILD_NEWS_GUILD_UPGRADE = 1,
    GUILD_NEWS_RANK_IMPROVE = 2,
    GUILD_NEWS_BE_VICE_MASTER = 3,
    GUILD_NEWS_HUANGJIN_RANK = 4,
    GUILD_NEWS_GUILD_WAR_STATE = 5,
    GUILD_NEWS_ENTRY_DONATE = 6,
    GUILD_NEWS_ENTRY_JUBAOPEN = 7,
    GUILD_NEWS_GUILD_WAR_ENTRY_RETURN = 8,
    GUILD_NEWS_MASTER_AUTO_TRANS = 9
}

/// <summary>
/// Values 1 and 5 are unassigned.
/// </summary>
public enum EUncommonType
{
    EUT_Normal = 0,
    EUT_JueXing = 2,
    EUT_DuoTian = 3,
    EUT_Fushang = 4,
    EUT_Holiday = 6
}

/// <summary>
/// Numbered in step with EStoreType: both skip 4 and end in a count member of 7.
/// </summary>
public enum EShopGoodsType
{
    SGT_None = 0,
    SGT_Tech = 1,
    SGT_Junling = 2,
    SGT_CardSoul = 3,
    SGT_Redeem = 5,
    SGT_Gear = 6,
    SGT_Count = 7
}

public enum ESelectSortType
{
    SST_Quality = 0,
    SST_Country = 1,
    SST_Militype = 2,
    SST_None = 3
}

public enum ETaskDialogTrigerType
{
    TDT_Location,
    TDT_BuzhenUI,
    TDT_BattleBegin,
    TDT_BattleMid,
    TDT_BattleWin,
    TDT_BattleLose
}

public enum GUIDE_TYPE
{
    GT_STORY,
    GT_TECH,
    GT_BUZHEN,
    GT_RESTRAINT,
    GT_BUDUI,
    GT_SKILL,
    GT_RES_PROD,
    GT_PLUNDER,
    GT_BUDUI2,
    GT_WEAPON,
    GT_EquipmentUpgrade,
    GT_EquipmentSet,
    GT_Training,
    GT_TrainingBookStore,
    GT_BuzhenBudui,
    GT_BuzhenZhanfa,
    GT_BuzhenZhuangbei
}

/// <summary>
/// MessageHandler is declared five times, with 0 to 4 type parameters, and C# treats each arity as
/// its own type, so a method with two parameters converts only to MessageHandler&lt;T1, T2&gt;.
/// </summary>
public delegate void MessageHandler();

public delegate void MessageHandler<T>(T arg);

public delegate void MessageHandler<T1, T2>(T1 arg1, T2 arg2);

public delegate void MessageHandler<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3);

public delegate void MessageHandler<T1, T2, T3, T4>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);

public enum EViewType
{
    EVT_None,
    EVT_Normal,
    EVT_Global,
    EVT_Detail
}

public enum ESortType
{
    ST_None,
    ST_Quality,
    ST_UsingState,
    ST_DecFushang,
    ST_AbiWuli,
    ST_AbiZhili,
    ST_AbiBingli,
    ST_AbiZhanli,
    ST_AbiMorale,
    ST_Militype,
    ST_Nation,
    ST_Common,
    ST_Level,
    ST_AdvLevel,
    ST_ID
}

public enum ESelectMode
{
    SM_Single,
    SM_Multi
}

/// <summary>
/// ESAB_Count is 5, one past ESAB_CantBeSkill.
/// </summary>
public enum ESpecialAbility
{
    ESAB_None = 0,
    ESAB_CantCastSkill = 1,
    ESAB_CantMove = 2,
    ESAB_CantBeAttack = 3,
    ESAB_CantBeSkill = 4,
    ESAB_Count = 5
}

public enum EShopRewardType
{
    SRT_None,
    SRT_CardList,
    SRT_FreeCard,
    SRT_Count
}

/// <summary>
/// Same layout as ETuituRewardStatus: None at 0, three states, and a count of 4.
/// </summary>
public enum EShopCardStatus
{
    SCS_None,
    SCS_CannotGet,
    SCS_CanGet,
    SCS_HaveGot,
    SCS_Count
}

public enum ETuituRewardStatus
{
    TRS_None,
    TRS_CannotGet,
    TRS_CanGet,
    TRS_HaveGot,
    TRS_Count
}

/// <summary>
/// Bad entries are odd and good ones even, and each bad entry sits directly before its good one.
/// </summary>
public enum EResEventDetailType
{
    REDT_None = 0,
    REDT_Bad_Zhili = 1,
    REDT_Good_Zhili = 2,
    REDT_Bad_Wuli = 3,
    REDT_Good_Wuli = 4
}

public enum EResEventType
{
    RET_None,
    RET_Bad,
    RET_Good
}

public enum EReservedData32Type
{
    RDT32_Zhanli_Max = 0,
    RDT32_Indentify_Flag = 1,
    RDT32_Evalute_Flag = 2,
    RDT32_Invite_Flag = 3,
    RDT32_Challenge_Toggle_Flag = 4
}

public enum EReservedData64Type
{
    RDT64_Logout_Time = 0
}

/// <summary>
/// Values run from 0 to 30 without gaps.
/// </summary>
public enum ERewardSourceType
{
    RST_Normal = 0,
    RST_Task = 1,
    RST_Adventure = 2,
    RST_ResProduce = 3,
    RST_Tech = 4,
    RST_TuituBox = 5,
    RST_CardDec = 6,
    RST_Mail = 7,
    RST_Friend = 8,
    RST_GM = 9,
    RST_Arena = 10,
    RST_Lottery_Stone = 11,
    RST_ExtraReward = 12,
    RST_AdvStar = 13,
    RST_Challenge = 14,
    RST_MagicWeapon = 15,
    RST_SMarket = 16,
    RST_Guild = 17,
    RST_TeamCup = 18,
    RST_Accredit = 19,
    RST_Lottery_Card = 20,
    RST_ROBOT_CARD_TRANSFER = 21,
    RST_ROBOT_HAMMER_BEAT = 22,
    RST_Challenge_Repeat = 23,
    RST_Shop = 24,
    RST_Guild_War = 25,
    RST_Global_War = 26,
    RST_CupCountry = 27,
    RST_ACTIVITYTEST = 28,
    RST_GIFT_PACKAGE = 29,
    RST_PLAYER_RETURN = 30
}

/// <summary>
/// RIT_None is 9 and comes last, so a zero default reads as RIT_ResProduce, not as none.
/// </summary>
public enum EResItemType
{
    RIT_ResProduce,
    RIT_Decompose,
    RIT_LevelByCardSoul,
    RIT_LevelByWarrior,
    RIT_Lottery,
    RIT_Challenge,
    RIT_Hero,
    RIT_Mall,
    RIT_Activity,
    RIT_None
}

public enum ERewardType
{
    RT_None = 0,
    RT_Card = 1,
    RT_CardSoul = 2,
    RT_Junling = 3,
    RT_Stars = 4,
    RT_Money = 5,
    RT_LotCardCount = 6,
    RT_UnlockLevel = 7,
    RT_OpenUI = 8,
    RT_OpenResProduct = 9,
    RT_UnlockLimit = 10,
    RT_LimitTroopCount = 11,
    RT_LimitCardUpgrade = 12,
    RT_GodValue = 13,
    RT_TechPower = 14,
    RT_ShowBattle = 15,
    RT_DragonStone = 16,
    RT_TigerStone = 17,
    RT_Rosefinch = 18,
    RT_Redtortoise = 19,
    RT_FriendValue = 20,
    RT_ChallengeCount = 21,
    RT_ArenaCount = 22,
    RT_SmritiReel = 23,
    RT_LotTicket = 24,
    RT_LuckPoint = 25,
    RT_GoldCoin = 26,
    RT_SilverCoin = 27,
    RT_Jade = 28,
    RT_Blood = 29,
    RT_ChallengeItems = 30,
    RT_Weapon = 31,
    RT_WeaponItem = 32,
    RT_SilverKey = 33,
    RT_GoldKey = 34,
    RT_GuildContribution = 35,
    RT_Renown = 36,
    RT_FriendValue_KK = 37,
    RT_Hammer = 38,
    RT_Gear = 39,
    RT_CardTransferdBlood = 40,
    RT_TodayHammerBeatCount = 41,
    RT_GuildWar_Money = 42,
    /// <summary>
    /// RT_GuildWar_Ticket is 100 although it is declared between 42 and 43, and later members keep
    /// their own explicit numbers, so declaration order does not follow value order.
    /// </summary>
    RT_GuildWar_Ticket = 100,
    RT_Equip_Ticket = 43,
    RT_Equip_Stone = 44,
    RT_Equip_Stone_Mid = 45,
    RT_Equip_Stone_Super = 46,
    RT_Equip_Wood = 47,
    RT_Equip_Wood_Mid = 48,
    RT_Equip_Wood_Super = 49,
    RT_GlobalContribution = 50,
    RT_Zhangong = 51,
    RT_TrainingBook = 52,
    /// <summary>
    /// RT_Fanxian and RT_Mail at 101 and 102 join the block opened at 100, while RT_Yupai and
    /// RT_BaodiQuan go back to 53 and 54.
    /// </summary>
    RT_Fanxian = 101,
    RT_Mail = 102,
    RT_Yupai = 53,
    RT_BaodiQuan = 54,
    /// <summary>
    /// Names the UI code uses: reward kinds shown by the campaign star rewards (tech power with the
    /// hammer icon, the store's money, card soul), the resource screen's card and weapon materials,
    /// challenge fragments; and RT_Battle, the tutorial reward that plays a local battle.
    /// </summary>
    ERT_MONEY = RT_TechPower,
    /// <summary>
    /// These aliases take the values of their targets: ERT_DIAMOND is 5, ERT_SPIRIT 2,
    /// EAT_CARD_MATERIAL 1, EAT_MAGIC_WEAPON_WEPONMATERIAL 32, ERT_Debris 30, and ERT_MONEY above
    /// it 14. A switch on ERewardType therefore cannot hold an alias and its target as separate
    /// cases.
    /// </summary>
    ERT_DIAMOND = RT_Money,
    ERT_SPIRIT = RT_CardSoul,
    EAT_CARD_MATERIAL = RT_Card,
    EAT_MAGIC_WEAPON_WEPONMATERIAL = RT_WeaponItem,
    ERT_Debris = RT_ChallengeItems,
    /// <summary>
    /// RT_Item and RT_Battle, at 103 and 104, extend the 100 to 102 block.
    /// </summary>
    RT_Item = 103,
    RT_Battle = 104,
    /// <summary>
    /// Reward source types (the third AddNotice argument, the title index of UTF8String.GetAssetAddTitle).
    /// </summary>
    ERT_ASSET = 1,
    /// <summary>
    /// ERT_ASSET has the value of RT_Card (1) and ERT_CC_HARASSING that of RT_SilverCoin (27). The
    /// same numbers are RST_Task and RST_CupCountry in ERewardSourceType.
    /// </summary>
    ERT_CC_HARASSING = 27
}

public enum EResIconType
{
    EBI_Small,
    EBI_Big,
    EBI_Holiday,
    /// <summary>
    /// ERI_Border is 10, apart from the 0 to 2 entries, and ERI_Small is another name for
    /// EBI_Small, 0.
    /// </summary>
    ERI_Border = 10,
    ERI_Small = EBI_Small
}

/// <summary>
/// RPT_None is 3, so a zero default reads as RPT_Card.
/// </summary>
public enum EResPageType
{
    RPT_Card,
    RPT_CardSoul,
    RPT_Tech,
    RPT_None
}

/// <summary>
/// Numbered from 1, so zero names no condition.
/// </summary>
public enum EResTaskConditionType
{
    ERTCT_Id = 1,
    ERTCT_Zhanli = 2,
    ERTCT_Gender = 3,
    ERTCT_Quality = 4,
    ERTCT_Nation = 5,
    ERTCT_Militype = 6,
    ERTCT_Passive = 7,
    ERTCT_SpecialCard = 8
}

public enum EWarriorAttrImpact
{
    EWAI_Wu,
    EWAI_Zhi,
    EWAI_Bing,
    EWAI_Cure,
    EWAI_Speed,
    /// <summary>
    /// EWAI_Hujia to EWAI_Chuantou are 5 to 10, and EWAI_Count is 11, one past EWAI_Chuantou.
    /// </summary>
    EWAI_Hujia,
    EWAI_Pojia,
    EWAI_Kangxing,
    EWAI_Pofa,
    EWAI_Tiebi,
    EWAI_Chuantou,
    EWAI_Count
}

public enum ESkillUIEffectType
{
    SUI_NoramlAttack,
    SUI_SpecialAttack,
    SUI_Skill,
    SUI_Other,
    SUI_Count
}

/// <summary>
/// Each value is a distinct bit, so positions combine with | and are tested with &amp;. None is 1,
/// not 0, so the zero default and an empty combination have no name. The type has no Flags
/// attribute, so ToString on a combination such as Front | Up (10) prints the number.
/// </summary>
public enum EPosition
{
    None = 1,
    Front = 2,
    Back = 4,
    Up = 8,
    Down = 0x10,
    Left = 0x20,
    Right = 0x40
}

/// <summary>
/// TE_Count is 7, one past TE_Trap_Cure.
/// </summary>
public enum ETrapEffect
{
    TE_Trap_Start,
    TE_Trap_Damage,
    TE_Trap_Buff,
    TE_Trap_Ability,
    TE_Trap_Battle,
    TE_Trap_Create,
    TE_Trap_Cure,
    TE_Count
}

public enum ESide
{
    SIDE_Red,
    SIDE_Blue,
    SIDE_Neutral,
    /// <summary>
    /// SIDE_Count is 3, one past SIDE_Neutral.
    /// </summary>
    SIDE_Count,
    // names the battle UI uses: our side and the nation-war attacker are red; SIDE_MAX bounds a side
    S_Our = SIDE_Red,
    ES_Attacker = SIDE_Red,
    SIDE_MAX = SIDE_Count
}

public enum EStoneDesc
{
    SD_MaxLevel = 9,
    SD_MaxStar = 4
}

public enum ERoomState
{
    ERS_NoTeam,
    ERS_TeamReady,
    ERS_TeamJoin,
    ERS_TeamFight,
    ERS_TeamNotExsit
}

public enum ETroopRoles
{
    TR_None,
    TR_Chief,
    TR_Forward,
    TR_Counsellor,
    TR_Maid,
    TR_Assistant,
    TR_MagicWeapon
}

public enum ETimeZone
{
    ETZ_Default = 0,
    ETZ_Unit = 1,
    ETZ_Europe = 2,
    /// <summary>
    /// ETZ_USA is another name for ETZ_Unit, both 1, so the enum has three distinct values.
    /// </summary>
    ETZ_USA = ETZ_Unit
}

public enum ESdkInviteReward
{
    SIR_Share,
    SIR_Invite
}

public enum FULLSCREENUI
{
    UI_MAIN,
    UI_TUITU,
    UI_BUZHEN,
    UI_BUDUI,
    UI_TECH,
    UI_LOTTERY_CARD,
    UI_CARD_BROWSE,
    UI_PICK_FIRST_CARD,
    UI_ADVENTURE,
    UI_RES_PRODUCE,
    UI_BOSS_CHALLENGE,
    UI_SHOP,
    UI_CONVERSATION,
    UI_Dialog,
    UI_CARD_SHOP,
    UI_CHAR_INFO,
    UI_HELP,
    UI_ACTIVITY_BASE,
    UI_ACTIVITY_GOLD_CARD,
    UI_DEFEAT_GUIDE,
    UI_FRIEND,
    UI_MAIL,
    UI_CHAT,
    UI_ACTIVITY_PROMPT,
    UI_ARENA,
    UI_CONFIG,
    UI_REMOTE_PLAYER,
    UI_CARD_SMRITI,
    UI_LOTTERY_STONE,
    UI_Activity_YellowBattle,
    UI_Evaluate,
    UI_Rebate,
    UI_AdvStar,
    UI_FiveStarView,
    UI_Weapon,
    UI_Invite,
    UI_RichCard,
    UI_Inherit_Set,
    UI_LotteryWeapon,
    UI_SMarket,
    UI_Ranking,
    UI_Guild_List,
    UI_Guild_Info,
    UI_Guild_Tech,
    UI_Guild_Activity,
    UI_Guild_Member,
    UI_Competitor,
    UI_CupTeam,
    UI_WarSituation,
    UI_Dispatch,
    UI_Event,
    UI_KakaoFriend,
    UI_KakaoRank,
    UI_KakaoFlaunt,
    UI_Guild_Scene,
    UI_Lottery_Mode,
    UI_FiveCards,
    UI_Card_Operation,
    UI_Weapon_Operation,
    UI_Robot,
    UI_Guild_War,
    UI_Guild_War_Join,
    UI_Guild_War_Compition,
    UI_Guild_War_Battle,
    UI_EquipmentUpgrade,
    UI_Activity_Equipment,
    UI_Activity_Equipment_Finish,
    UI_ACTIVITY_GAME,
    UI_Line,
    UI_GuildNotice,
    UI_NAV,
    UI_TrainingBookStore,
    UI_CardPhoto,
    UI_SetGuildIcon,
    UI_NormalGiftPackage,
    UI_Activity_RichCardInfo,
    UI_Troop,
    UI_CupCountry_Harassing,
    UI_CupCountry_Event,
    UI_CupCountry_Rank,
    UI_Ann,
    UI_RewardTex,
    UI_Activity_Advertisement,
    /// <summary>
    /// The explicit 100 restarts the numbering: the members above run from 0 to 82, leaving 83 to
    /// 99 unassigned, and those below count up from 101.
    /// </summary>
    UI_USA_facebook = 100,
    UI_WorldCup_Team,
    UI_Card_JueXing,
    UI_PLAYER_RETURN,
    UI_PLAYER_RESOURCE,
    UI_RES_PRODUCE_TASK,
    UI_TopCompetitor,
    UI_TopCompetitorRoom,
    UI_TopCompetitorTeamView,
    UI_TopCompetitorChampion,
    UI_TopTeam_TeamComment,
    UI_TopTeam_BattleResult,
    /// <summary>
    /// 113 skips 112, so UI_BookSelect is 114.
    /// </summary>
    UI_StoneReset = 113,
    UI_BookSelect,
    /// <summary>
    /// UI_Count is 115, one past UI_BookSelect, and because of the skipped values it is not the
    /// number of screens.
    /// </summary>
    UI_Count,
    /// <summary>
    /// UI_NONE is 116, above UI_Count, so it lies outside a 0 to UI_Count range; UI_None and
    /// UI_NUMBER repeat the values of UI_NONE and UI_Count.
    /// </summary>
    UI_NONE,
    UI_None = UI_NONE,
    UI_NUMBER = UI_Count
}

public enum EStoreType
{
    EST_Diamond = 0,
    EST_TechPower = 1,
    EST_Order = 2,
    EST_Cardsoul = 3,
    EST_RedeemKey = 5,
    EST_Gear = 6,
    EST_Count = 7,
    /// <summary>
    /// The diamond store sells for real money; EST_Hero is the shop goods type of hero offers.
    /// </summary>
    EST_Money = EST_Diamond,
    /// <summary>
    /// EST_Hero at 8 lies above EST_Count at 7, EST_MaxNum at 9 is one past EST_Hero, and EST_Money
    /// shares 0 with EST_Diamond.
    /// </summary>
    EST_Hero = 8,
    EST_MaxNum = 9
}

public enum EUrlParamType
{
    EUPT_None = 0,
    EUPT_Serverid = 1,
    EUPT_Groupid = 2,
    EUPT_Method = 3,
    EUPT_Roundid = 4,
    EUPT_Playerid = 5,
    EUPT_Teamid = 6,
    EUPT_FromTeamid = 7,
    EUPT_ToTeamid = 8,
    EUPT_Seasonid = 9,
    EUPT_Battleid = 10,
    EUPT_BattleType = 11
}

public enum EUrlMethodType
{
    EUMT_None = 0,
    EUMT_GETTEANINFO = 1,
    EUMT_GETWINNERINFO = 2,
    EUMT_GETBETHISTORY = 3,
    EUMT_GETNOTES = 4,
    EUMT_GETBRECORDS = 5,
    EUMT_GETCHALLTIMES = 6,
    EUMT_GETTROOP = 7,
    EUMT_GETTEAMPRICE = 8,
    EUMT_GETBRECORD = 9,
    EUMT_GETBRECORDABS = 10,
    EUMT_GETTROOPINFO = 11
}

/// <summary>
/// The Min and Max entries are aliases marking the inclusive range of each kind of troop. For
/// example, Qi runs from 4 to 7, which takes in the left and right Tuji variants. ZF_Count is 8
/// one past the highest value.
/// </summary>
public enum EZhanfa
{
    ZF_Qiang_Putong = 0,
    ZF_Qiang_Changqiang = 1,
    ZF_Gong_Putong = 2,
    ZF_Gong_Yuanshe = 3,
    ZF_Qi_Putong = 4,
    ZF_Qi_Tuji = 5,
    ZF_Qi_Tuji_Zuo = 6,
    ZF_Qi_Tuji_You = 7,
    /// <summary>
    /// Each Min or Max shares a value with a variant above, so ToString on 0 may give either
    /// ZF_Qiang_Putong or ZF_Qiang_Min.
    /// </summary>
    ZF_Qiang_Min = 0,
    ZF_Qiang_Max = 1,
    ZF_Gong_Min = 2,
    ZF_Gong_Max = 3,
    ZF_Qi_Min = 4,
    ZF_Qi_Max = 7,
    ZF_Count = 8
}

public interface ICardComparer
{
    /// <summary>
    /// Besides its bool result, Compare can write to bCanSwap through the ref argument, and the
    /// caller reads that value after the call.
    /// </summary>
    bool Compare(int nFrontGuid, int nBackGuid, ref bool bCanSwap);
    void SetType(ESortType sortType, SORT_ORDER_TYPE orderType);
    ESortType GetSortType();
    SORT_ORDER_TYPE GetOrderType();
    long GetValue(int guid);
}

public interface ICardFilter
{
    /// <summary>
    /// The list is passed by ref, so an implementation may replace the caller's list object as well
    /// as change its contents.
    /// </summary>
    void RunFilter(ref List<int> kCardList);
}

public interface IMagicWeaponFilter
{
    /// <summary>
    /// Decides for a single weapon, returning a bool.
    /// </summary>
    bool Filter(MagicWeapon weapon);
}

public enum ETestType
{
    ETT_Step_1,
    ETT_Step_2,
    ETT_Step_3,
    ETT_Step_4,
    EGT_BLUE
}

public enum ETalentButtonType
{
    ETBT_None,
    ETBT_Open,
    ETBT_Close,
    ETBT_Free
}
