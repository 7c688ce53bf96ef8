/// <summary>
/// 枚举 - 网络交互协议号协议类型
/// </summary>
public enum ProtocolType
{
     /// <summary>
     /// 协议类型-无 
     /// </summary>
     PT_NONE = 0,
     /// <summary>
     /// 服务端->客户端 玩家进入界面返回信息 
     /// </summary>
     SC_LOGIN = 2,
     /// <summary>
     /// 退出主城 
     /// </summary>
     CS_LOGOUT = 3,
     /// <summary>
     /// 协议 - 客户端->服务器请求移动key 
     /// </summary>
     CS_MOVE = 4,
     /// <summary>
     /// 服务端->客户端 玩家姓名和ID设置结果 
     /// </summary>
     SC_PLAYERINFO = 5,
     /// <summary>
     /// C->S请求开始战斗 
     /// </summary>
     CS_BATTLE = 7,
     /// <summary>
     /// S->C返回战斗结果 
     /// </summary>
     SC_BATTLE_RESULT = 8,
     /// <summary>
     /// 服务器发送用户数据 
     /// </summary>
     SC_USER = 9,
     /// <summary>
     /// 服务器发送用户升级数据 
     /// </summary>
     SC_USERLEVEL = 10,
     /// <summary>
     /// 服务器发送功能开启信息 
     /// </summary>
     SC_FUNCTIONOPEN = 11,
     /// <summary>
     /// 服务器发送兵种科技信息 
     /// </summary>
     SC_SOLDIRES = 12,
     /// <summary>
     /// 服务器发送玩家部队信息 
     /// </summary>
     SC_TROOPS = 13,
     /// <summary>
     /// 服务器发送卡牌信息列表 
     /// </summary>
     SC_MYCARDS = 14,
     /// <summary>
     /// 客户端请求布阵数据 
     /// </summary>
     CS_TROOPS_BUZHEN_INFO = 15,
     /// <summary>
     /// 客户端请求更换部队位置 
     /// </summary>
     CS_TROOPS_ROLE_CHANGED = 16,
     /// <summary>
     /// 客户端心跳 
     /// </summary>
     CS_HEART_BEAT = 17,
     /// <summary>
     /// 服务端发送关卡信息 
     /// </summary>
     SC_DATALEVELS = 18,
     /// <summary>
     /// 客户端请求任务完成 
     /// </summary>
     CS_TASK_FINISHED = 19,
     /// <summary>
     /// 服务端发送任务信息 
     /// </summary>
     SC_DATA_MYTASKS = 20,
     /// <summary>
     /// 客户端请求化学科技升级 
     /// </summary>
     CS_SOLDIRETECH_UPGRADE = 21,
     /// <summary>
     /// 服务端发送玩家资产数据 
     /// </summary>
     SC_DATA_MYASSETS = 22,
     /// <summary>
     /// 客户端请求分解卡牌 
     /// </summary>
     CS_CARD_DECOMPOSE = 23,
     /// <summary>
     /// 客户端请求卡牌升级 
     /// </summary>
     CS_CARD_UPGRADE = 24,
     /// <summary>
     /// 客户端请求卡牌进阶 
     /// </summary>
     CS_CARD_ADVANCED = 25,
     /// <summary>
     /// 服务器返回卡牌进阶结果 
     /// </summary>
     SC_CARD_ADV_RESULT = 26,
     /// <summary>
     /// 客户端请求钻石抽卡 
     /// </summary>
     CS_LOTTERY_CARD = 27,
     /// <summary>
     /// 服务器发送钻石抽卡结果 
     /// </summary>
     SC_LOTTERY_CARD = 28,
     /// <summary>
     /// 客户端创建角色请求 
     /// </summary>
     CS_CREATE_CHAR = 29,
     /// <summary>
     /// 服务器返回角色创建结果 
     /// </summary>
     SC_CREATE_CHAR_RESULT = 30,
     /// <summary>
     /// 客户端请求选择初始卡牌 
     /// </summary>
     CS_PICK_FIRST_CARD = 31,
     /// <summary>
     /// 客户端请求卡牌回忆值消耗 
     /// </summary>
     CS_CARD_SMRITI_REQUEST = 32,
     /// <summary>
     /// 服务器发送玩家限时资产数据 
     /// </summary>
     SC_LIMIT_ASSET = 33,
     /// <summary>
     /// 服务器发送玩家预约资产数据 
     /// </summary>
     SC_RESERVED_ASSET = 34,
     /// <summary>
     /// 服务器发送玩家领取战力奖励 
     /// </summary>
     CS_ZHANLI_CHANGE = 35,
     /// <summary>
     /// 服务器发送玩家势力战令数据 
     /// </summary>
     SC_CHALLENGE_ASSET = 36,
     /// <summary>
     /// 服务器发送玩家领取势力战令关口奖励 
     /// </summary>
     CS_CHALLENGE_LEVEL = 37,
     /// <summary>
     /// 客户端请求商店购买 
     /// </summary>
     CS_REQ_SHOP_BUY = 38,
     /// <summary>
     /// 服务端返回商店购买 
     /// </summary>
     SC_RSP_SHOP_BUY = 39,
     /// <summary>
     /// 客户端请求设置技能优先顺序 
     /// </summary>
     CS_REQ_SET_SKILL_PRIORITY = 40,
     /// <summary>
     /// 客户端请求领取推图签到奖励 
     /// </summary>
     CS_TUITU_REWARD_REQUEST = 41,
     /// <summary>
     /// 服务端回复领取推图签到奖励 
     /// </summary>
     SC_TUITU_REWARD_ASSET = 42,
     /// <summary>
     /// 客户端请求领取每日免费钻石 
     /// </summary>
     CS_DAILY_FREE_DIAMOND = 43,
     /// <summary>
     /// 服务端->客户端 其他角色属性更新 
     /// </summary>
     SC_POSITON_DIFFDATA = 44,
     /// <summary>
     /// 服务端->客户端 视野范围内出现角色 
     /// </summary>
     SC_PLAYERVIEW_ADD = 45,
     /// <summary>
     ///  服务端->客户端  视野范围角色消失 
     /// </summary>
     SC_PLAYERVIEW_REMOVE = 46,
     /// <summary>
     /// 客户端请求钻石充值返利领取 
     /// </summary>
     CS_RECHARGE_REWARD = 47,
     /// <summary>
     /// 服务端返回钻石充值返利领取 
     /// </summary>
     SC_RECHARGE_REWARD = 48,
     /// <summary>
     /// 客户端发送兑换码 
     /// </summary>
     CS_REDEEM = 49,
     /// <summary>
     /// 服务端发送兑换结果 
     /// </summary>
     SC_REDEEM = 50,
     /// <summary>
     /// cs请求确认重新战斗 
     /// </summary>
     CS_RESTARTBATTLECONFIRM = 51,
     /// <summary>
     /// CS_TECH_CLEAN and CS_CARDSTONE_UPGRADE take 52 and 53 right after CS_RESTARTBATTLECONFIRM
     /// (51). Every member here has an explicit value, so the number is what identifies the message
     /// on the wire and its position in the list does not. Renumbering a member changes which
     /// message the other side reads. Moving it does not.
     /// </summary>
     CS_TECH_CLEAN = 52,
     /// <summary>
     /// 53 is the last value in the contiguous run from 2 to 53. The run starts at 2 because 1 and
     /// 6 are never assigned anywhere in this enum.
     /// </summary>
     CS_CARDSTONE_UPGRADE = 53,
     /// <summary>
     /// 黄巾活动数据 
     /// </summary>
     SC_YELLOWBATTLE_ACTIVITYINFO = 54,
     /// <summary>
     /// sc发送玩家黄巾数据信息 
     /// </summary>
     SC_YELLOWBATTLE_PLAYERINFO = 55,
     /// <summary>
     /// The codes from 56 to 66 follow one after another with no gaps. A new member added here must
     /// take a number that no other member uses. C# accepts two enum members with the same value
     /// without complaint, but a switch over this enum then fails to compile because two case
     /// labels would be equal.
     /// </summary>
     SC_YELLOWBATTLE_NOTICE = 56,
     CS_REQ_REMOTEPLAYER_DETAILEDINFO = 57,
     SC_REMOTEPLAYER_DETAILEDINFO = 58,
     SC_POSITION_ASSET_INFO = 59,
     CS_CARD_ADVSTAR_REQUEST = 60,
     SC_RECHARGE_BACK_ASSET = 61,
     CS_CASUAL_FIGHT = 62,
     SC_LUNACARD_ASSET = 63,
     CS_CARD_COMPOUND_REQUEST = 64,
     /// <summary>
     /// The mixed-case names such as CS_Challenge_Index are used exactly as spelled. Only the
     /// number 65 identifies this message between client and server.
     /// </summary>
     CS_Challenge_Index = 65,
     CS_LOTTERY_COMPLETE = 66,
     /// <summary>
     /// SC发送规划队伍的数据 
     /// </summary>
     SC_PLAN_TROOPS = 67,
     /// <summary>
     /// CS上传规划队伍的数据 
     /// </summary>
     CS_PLAN_TROOPS = 68,
     /// <summary>
     /// CS只有星级>= 5星的卡牌能被上锁，CS请求对指定guid的卡牌进行上锁或解锁 
     /// </summary>
     CS_CARD_LOCK = 69,
     /// <summary>
     /// /SC返回上锁/解锁卡牌结果 
     /// </summary>
     SC_CARD_LOCK = 70,
     /// <summary>
     /// CS_Challenge_RepeatLevel (71) and SC_Challenge_RepeatResult (72) are a request followed by
     /// its result at the next number. The numbers 73 to 79 are not used.
     /// </summary>
     CS_Challenge_RepeatLevel = 71,
     SC_Challenge_RepeatResult = 72,
     /// <summary>
     /// The equipment messages take 80 to 89, and one more, SC_Equipment_Repeat, takes 94. The gift
     /// package messages below use 90 to 93 and 95. A new equipment code therefore cannot go in 90
     /// to 95 and has to start at 96 or later.
     /// </summary>
     CS_Save_Equipment_Info = 80,
     CS_Equipment_Level_Up = 81,
     CS_Equipment_Attribute_Level_Up = 82,
     SC_Equipment_Asset = 83,
     SC_Equipment_Deploy_Info = 84,
     CS_Equipment_Jion_Activity = 85,
     SC_Equipment_Level_Up = 86,
     SC_Equipment_Activity_Asset = 87,
     SC_Equipment_Attribute_Level_Up = 88,
     SC_Equipment_Resource = 89,
     /// <summary>
     /// This member is declared before 90 but has the value 94. The value alone decides which
     /// message it is, so reading the list in order does not show the numbers in order.
     /// </summary>
     SC_Equipment_Repeat = 94,
     /// <summary>
     /// 礼包相关 begin 
     /// </summary>
     SC_GIFT_PACKAGE = 90,
     /// <summary>
     /// 91 and 92 belong to the gift package block. Their names are used as they stand, and only
     /// the numbers define which message each one is.
     /// </summary>
     SC_GIFT_PACKAGE_REQ = 91,
     CS_GIFT_PACKAGE_RSP = 92,
     CS_GIFT_PACKAGE_BUY_COUNT_RESET = 93,
     CS_GIFT_PACKAGE_QUERY = 95,
     /// <summary>
     /// 96 to 99 are not used. 100 to 106 follow one after another from here.
     /// </summary>
     CS_CLIENT_INFO = 100,
     CS_CLIENT_IDENTIFY_INFO = 101,
     CS_CHAR_ACTIVE = 102,
     CS_SKILL_CONFIG = 103,
     CS_REQ_REPEAT_BATTLE = 104,
     SC_RLT_REPEAT_BATTLE = 105,
     CS_REQ_ADD_REPEAT_BATTLE_COUNT = 106,
     /// <summary>
     /// 类型，0出击阵，1防守阵 
     /// </summary>
     CS_BUZHEN_TYPE = 108,
     /// <summary>
     /// 107 is declared after 108. This changes neither value, because both are written out
     /// explicitly.
     /// </summary>
     CS_TROOPS_MWEAPON_EUIP = 107,
     /// <summary>
     /// 礼包相关 end 
     /// 角色卡牌觉醒相关 begin 
     /// </summary>
     CS_CARD_JUEXING_ACTIVE = 110,
     /// <summary>
     /// The card awakening messages from 110 to 118 come in request and reply pairs: each CS code
     /// at an even number is followed by its SC code at the next odd number, for example 110 and
     /// 111, or 114 and 115. SC_CARD_UPDATE (116) sits between two pairs.
     /// </summary>
     SC_CARD_JUEXING_ACTIVE = 111,
     CS_CARD_JUEXING_EATE_CARD = 112,
     SC_CARD_JUEXING_EATE_CARD = 113,
     CS_CARD_JUEXING_CHOICE_TALENT = 114,
     SC_CARD_JUEXING_CHOICE_TALENT = 115,
     /// <summary>
     /// 卡牌信息变化 
     /// </summary>
     SC_CARD_UPDATE = 116,
     /// <summary>
     /// 清除天赋 
     /// </summary>
     CS_CARD_JUEXING_CLEAR_TALENT = 117,
     /// <summary>
     /// 118 pairs with CS_CARD_JUEXING_CLEAR_TALENT at 117. 119 to 149 are not used.
     /// </summary>
     SC_CARD_JUEXING_CLEAR_TALENT = 118,
     /// <summary>
     /// 角色卡牌觉醒相关 end 
     /// 团队赛 begin 
     /// </summary>
     SS_CUP_TEAM_NOTIFI = 150,
     /// <summary>
     /// The team contest client codes jump from 150 to 160. 163 is skipped, so the block has 160 to
     /// 162 and 164 to 165.
     /// </summary>
     CS_CUP_TEAM_CHALL = 160,
     CS_CUP_TEAM_ADD_NOTE = 161,
     CS_CUP_TEAM_GUESS = 162,
     CS_CUP_TEAM_GET_REWARD = 164,
     CS_CUP_TEAM_BE_ATTACKED = 165,
     /// <summary>
     /// The room messages from 197 to 219 always come as a CS_REQ code followed by its SC reply at
     /// the next number, for example 202 creates a room and 203 answers. Both numbers of a pair
     /// have to stay adjacent to match this layout.
     /// </summary>
     CS_REQ_GLOBAL_GET_ALL_PREPARING_ROOMS = 197,
     SC_GLOBAL_GET_ALL_PREPARING_ROOMS = 198,
     CS_REQ_GLOBAL_GET_ALL_INVITE_LIST = 199,
     SC_GLOBAL_GET_ALL_INVITE_LIST = 200,
     SC_NOTIFY_GLOBAL_ROOM_INFO = 201,
     CS_REQ_GLOBAL_CREATE_ROOM = 202,
     SC_GLOBAL_CREATE_ROOM = 203,
     CS_REQ_GLOBAL_ADD_TO_ROOM = 204,
     SC_GLOBAL_ADD_TO_ROOM = 205,
     CS_REQ_GLOBAL_KICKOFF_FROM_ROOM = 206,
     SC_GLOBAL_KICKOFF_FROM_ROOM = 207,
     CS_REQ_GLOBAL_INVITE_TO_ROOM = 208,
     SC_GLOBAL_INVITE_TO_ROOM = 209,
     CS_REQ_GLOBAL_ANSWER_TO_ENTER_ROOM = 210,
     SC_GLOBAL_ANSWER_TO_ENTER_ROOM = 211,
     CS_REQ_GLOBAL_QUIT_ROOM = 212,
     SC_GLOBAL_QUIT_ROOM = 213,
     CS_REQ_GLOBAL_CHANGE_MASTER = 214,
     SC_GLOBAL_CHANGE_MASTER = 215,
     CS_REQ_GLOBAL_GO_MATCHING = 216,
     SC_GLOBAL_GO_MATCHING = 217,
     CS_REQ_GLOBAL_CANCEL_MATCHING = 218,
     SC_GLOBAL_CANCEL_MATCHING = 219,
     /// <summary>
     /// The four SS matching codes at 220 to 223 repeat the CS and SC matching requests and replies
     /// at 216 to 219 in the same order: go matching, then cancel matching.
     /// </summary>
     SS_REQ_GLOBAL_GO_MATCHING = 220,
     SS_GLOBAL_GO_MATCHING = 221,
     SS_REQ_GLOBAL_CANCEL_MATCHING = 222,
     SS_GLOBAL_CANCEL_MATCHING = 223,
     /// <summary>
     /// 团队赛 end 
     /// 军团跨服战 
     /// </summary>
     CS_REQ_GLOBAL_WAR_INFO = 224,
     SC_GLOBAL_WAR_INFO = 225,
     CS_REQ_GLOBAL_WAR_ACT = 226,
     SC_GLOBAL_WAR_ACT = 227,
     SC_GLOBAL_WAR_VIEW_BUILDING = 228,
     /// <summary>
     /// 发给FR&&GS 
     /// </summary>
     SC_NOTIFY_GLOBAL_WAR_BUILDING_STATE = 229,
     /// <summary>
     /// The cross-server war notifications exist in two forms. SC codes 229 to 231 carry building
     /// state, player state and stage, and SS codes 233 to 235 carry the same three in the same
     /// order. The SS form is always the SC number plus 4.
     /// </summary>
     SC_NOTIFY_GLOBAL_WAR_PLAYER_STATE = 230,
     SC_NOTIFY_GLOBAL_WAR_STAGE = 231,
     SS_REQ_GLOBAL_WAR_ACT = 232,
     SS_NOTIFY_GLOBAL_WAR_BUILDING_STATE = 233,
     SS_NOTIFY_GLOBAL_WAR_PLAYER_STATE = 234,
     SS_NOTIFY_GLOBAL_WAR_STAGE = 235,
     CS_REQ_GLOBAL_WAR_PLAYER_RANKING = 236,
     SC_GLOBAL_WAR_PLAYER_RANKING = 237,
     CS_REQ_GLOBAL_WAR_BATTLE_FEED = 238,
     SC_GLOBAL_WAR_BATTLE_FEED = 239,
     CS_REQ_GLOBAL_WAR_STAGE = 240,
     /// <summary>
     /// 发给GS 
     /// </summary>
     SS_NOTIFY_GLOBAL_WAR_PLAYER_BATTLE = 241,
     /// <summary>
     /// 发给FR 
     /// </summary>
     SC_NOTIFY_GLOBAL_WAR_PLAYER_BATTLE = 242,
     /// <summary>
     /// From 241 to 248, SS and SC versions of the same notification sit next to each other, for
     /// example 245 for the SS battle result and 246 for the SC battle result.
     /// </summary>
     SS_NOTIFY_GLOBAL_WAR_BUILDING_CONQUERE_STATE = 243,
     SC_NOTIFY_GLOBAL_WAR_BUILDING_CONQUERE_STATE = 244,
     SS_NOTIFY_GLOBAL_WAR_BATTLE_RLT = 245,
     SC_NOTIFY_GLOBAL_WAR_BATTLE_RLT = 246,
     SS_NOTIFY_GLOBAL_WAR_FEED = 247,
     SC_NOTIFY_GLOBAL_WAR_FEED = 248,
     /// <summary>
     /// 249 and 250 are a client request and its SS counterpart for buying battle counts. The same
     /// pattern returns at 261 and 262 for clearing the tired layer.
     /// </summary>
     CS_REQ_GLOBAL_BUY_BATTLE_COUNT = 249,
     SS_REQ_GLOBAL_BUY_BATTLE_COUNT = 250,
     CS_REQ_GLOBAL_WAR_MASTER_CMD = 251,
     SC_GLOBAL_WAR_MASTER_CMD = 252,
     CS_REQ_GLOBAL_WAR_ROOM_INFO = 253,
     SS_NOTIFY_GLOBAL_WAR_PAIR_STAGE = 254,
     SS_NOTIFY_GLOBAL_WAR_OPEN_FLAG = 255,
     SC_NOTIFY_GLOBAL_WAR_OPEN_FLAG = 256,
     SS_REQ_GLOBAL_WAR_MASTER_CMD = 257,
     SS_NOTIFY_GLOBAL_WAR_MASTER_CMD = 258,
     CS_REQ_GLOBAL_WAR_CAN_INVITED_FRIENDS = 259,
     SC_GLOBAL_WAR_CAN_INVITED_FRIENDS = 260,
     CS_REQ_GLOBAL_CLEAR_TIRED_LAYER = 261,
     /// <summary>
     /// 263 and 264 are not used. The next code is 265.
     /// </summary>
     SS_REQ_GLOBAL_CLEAR_TIRED_LAYER = 262,
     /// <summary>
     /// 团队赛 -- 战报 
     /// </summary>
     SS_TOP_TEAM_REGION_CMD = 265,
     /// <summary>
     /// 266 to 299 are not used. The guide messages start at 300.
     /// </summary>
     SC_DATA_GUIDE = 300,
     CS_FINISH_GUIDE = 301,
     /// <summary>
     /// The mail codes 321 and 322 sit apart from the main mail block, which starts at 350.
     /// </summary>
     SC_MAIL_READ = 321,
     SC_MAIL_GET_AFFIX = 322,
     SC_MAIL_BASE_INFO = 350,
     CS_MAIL_DETAIL_INFO = 351,
     SC_MAIL_DETAIL_INFO = 352,
     CS_MAIL_GET_AFFIX = 353,
     /// <summary>
     /// Each SM_MAIL code has an MS_MAIL counterpart exactly 7 higher: ENTER 354 and 361, LEAVE 355
     /// and 362, GETALL 360 and 367. Adding a member to one family moves this offset unless the
     /// other family gets one too.
     /// </summary>
     SM_MAIL_ENTER = 354,
     SM_MAIL_LEAVE = 355,
     SM_MAIL_REWARD = 356,
     SM_MAIL_ADD = 357,
     SM_MAIL_REMOVE = 358,
     SM_MAIL_REQ = 359,
     SM_MAIL_GETALL = 360,
     MS_MAIL_ENTER = 361,
     MS_MAIL_LEAVE = 362,
     MS_MAIL_REWARD = 363,
     MS_MAIL_ADD = 364,
     MS_MAIL_REMOVE = 365,
     MS_MAIL_REQ = 366,
     MS_MAIL_GETALL = 367,
     /// <summary>
     /// The GM and MG mail codes also mirror each other. DOREWARD and REMOVE are 368 and 369
     /// against 370 and 371, a gap of 2. FILE_CREATE, FILE_DATA and FILE_END are 372 to 374 against
     /// 375 to 377, a gap of 3. DEAL_RESULT is 378 against 379.
     /// </summary>
     GM_MAIL_DOREWARD = 368,
     GM_MAIL_REMOVE = 369,
     MG_MAIL_DOREWARD = 370,
     MG_MAIL_REMOVE = 371,
     /// <summary>
     /// The three file codes are named CREATE, DATA and END in that order, and they use consecutive
     /// numbers in both the GM and MG families.
     /// </summary>
     GM_MAIL_FILE_CREATE = 372,
     GM_MAIL_FILE_DATA = 373,
     GM_MAIL_FILE_END = 374,
     MG_MAIL_FILE_CREATE = 375,
     MG_MAIL_FILE_DATA = 376,
     MG_MAIL_FILE_END = 377,
     GM_DEAL_RESULT = 378,
     MG_DEAL_RESULT = 379,
     /// <summary>
     /// GM 查询命令 
     /// </summary>
     GM_CARD_QUERY = 380,
     /// <summary>
     /// From 380 to 387, each GM query is followed at the next number by its _RESULT code.
     /// </summary>
     GM_CARD_QUERY_RESULT = 381,
     GM_DIAMOND_QUERY = 382,
     GM_DIAMOND_QUERY_RESULT = 383,
     GM_PLAYER_ASSET_QUERY = 384,
     GM_PLAYER_ASSET_QUERY_RESULT = 385,
     GM_ACCOUNT_SERVER_PLAYER_QUERY = 386,
     GM_ACCOUNT_SERVER_PLAYER_QUERY_RESULT = 387,
     /// <summary>
     /// 388 to 400 are not used. CS_ADVENTURE_REQUEST is 401.
     /// </summary>
     CS_ADVENTURE_REQUEST = 401,
     /// <summary>
     /// 限时奇遇相关 begin 
     /// </summary>
     SC_ADVENTURE_RESULT = 402,
     SC_TIME_ADVENTURE_INIT = 403,
     SC_ADVENTURE_ARCHIVE = 404,
     /// <summary>
     /// The friend messages start at 451. 405 to 450 are not used.
     /// </summary>
     CS_FRIEND_REQ = 451,
     SC_FRIEND_REQ = 452,
     CS_FRIEND_CONFIRM = 453,
     SC_FRIEND_CONFIRM = 454,
     CS_FRIEND_ADD_JUNLIN = 455,
     CS_FRIEND_REMOVE = 456,
     SC_FRIEND_ASSET = 457,
     SC_FRIEND_REQ_LIST = 458,
     CS_FRIEND_REQ_PLAYERID = 459,
     CS_STRANGER_SKILL = 460,
     SC_STRANGER_SKILL = 461,
     CS_FRIEND_REQ_SKILL = 462,
     CS_FRIEND_REQ_INFO = 463,
     /// <summary>
     /// chat 
     /// </summary>
     CHAT_MSG = 464,
     /// <summary>
     /// 465 is not used. The invite messages start at 466.
     /// </summary>
     CS_REQ_SET_INVITE_INFO = 466,
     SC_INVITE_ASSET_INFO = 467,
     SS_INVITE_PLAYER_INFO = 468,
     CS_INVITE_GET_REWARD = 469,
     CS_EVALUATE = 470,
     CS_SHARE_GAME = 471,
     CS_INVITE_FRIEND = 472,
     SS_INVITE_PLAYER_INFO_ENTER = 473,
     CS_CHALL_FRIEND_KK = 474,
     CS_OUTREWARD_REQ = 475,
     SS_INVITE_PLAYER_INFO_ENTER_NEW = 476,
     CS_REQ_REFUSE_FRIEND = 477,
     CS_PLAYER_SET_SHOW_CARD = 478,
     SC_PLAYER_SET_SHOW_CARD = 479,
     /// <summary>
     /// 503 is not used in the resource production block from 500 to 509.
     /// </summary>
     CS_RES_PRODUCE_OPEN_UNIT = 500,
     SC_RES_PRODUCE_SYNC_STAT = 501,
     CS_RES_PRODUCE_GET_RES = 502,
     CS_RES_PRODUCE_DO_PLUNDER = 504,
     SC_ENEMY_ASSET = 505,
     CS_RES_GET_ENEMY_REWARD = 506,
     CS_RES_PRODUCE_START_TASK = 507,
     CS_RES_PRODUCE_FINISH_TASK = 508,
     CS_RES_PRODUCE_REFRESH_TASK = 509,
     /// <summary>
     /// The arena messages take 550 to 561 without gaps. 562 to 569 are not used before
     /// CS_PVP_FIND_RES_TARGET at 570.
     /// </summary>
     SC_ARENA_ASSET = 550,
     CS_ARENA_FIND_TARGET = 551,
     SC_ARENA_BATTLE_INFO = 552,
     CS_ARENA_DO_BATTLE = 553,
     CS_ARENA_ADD_BATTLE_COUNT = 554,
     CS_ARENA_GET_REWARD = 555,
     CS_ARENA_GET_TOTAL_RANK = 556,
     SC_ARENA_TOTAL_RANK = 557,
     CS_ARENA_CANCEL = 558,
     CS_ARENA_FIND_TOP_TARGET = 559,
     SC_ARENA_LAST_TOTAL_RANK = 560,
     SC_ARENA_BATTLE_RECORD = 561,
     CS_PVP_FIND_RES_TARGET = 570,
     SS_RES_ATTACKER2TARGET_REWARD = 571,
     /// <summary>
     /// Arena -- end 
     /// PVP - - begin 
     /// </summary>
     SC_PVP_RANK_INFO = 604,
     /// <summary>
     /// 需要 
     /// </summary>
     SC_BATTLE_INFO = 605,
     /// <summary>
     /// SC_PVP_INFO has the value 600 but is declared after 604 and 605. 601 to 603 are not used.
     /// </summary>
     SC_PVP_INFO = 600,
     /// <summary>
     /// M-游戏管理服  将资产中的临时卡牌拿出 给GAME 
     /// </summary>
     SS_PVP_M_T = 606,
     /// <summary>
     /// T-GAME-内存数据 
     /// </summary>
     SS_PVP_T_A = 607,
     /// <summary>
     /// A-> M-GAME- DBserver 
     /// 发起 查询 
     /// </summary>
     SS_PVP_A_M = 608,
     /// <summary>
     /// 609 and 610 are an SC and CS pair in reverse order compared with most pairs in this enum.
     /// The numbers alone decide which is which.
     /// </summary>
     SC_PVP_A_BUZHEN = 609,
     CS_PVP_A_BUZHEN = 610,
     /// <summary>
     /// The competitor messages use 640 to 644 and 650 to 658. 645 to 649 are not used.
     /// </summary>
     CS_COMPETITOR_TEAM_QUERY = 640,
     CS_COMPETITOR_TEAM_JOIN = 641,
     CS_COMPETITOR_TEAM_LEAVE = 642,
     CS_COMPETITOR_TEAM_CREATE = 643,
     SC_COMPETITOR_TEAM_SAME_NAME = 644,
     CS_COMPETITOR_FIND_TARGET = 650,
     CS_COMPETITOR_DO_BATTLE_TARGET = 651,
     SC_COMPETITOR_TOTAL_RANK = 652,
     SC_COMPETITOR_BATTLE_INFO = 653,
     SC_COMPETITOR_TOTAL_INFO = 654,
     CS_COMPETITOR_REQ_RANK_INFO = 655,
     CS_COMPETITOR_REQ_BATTLE_INFO = 656,
     CS_COMPETITOR_CANCEL_FIND_TARGET = 657,
     SC_COMPETITOR_TEAM_QUERY = 658,
     /// <summary>
     /// The training messages take 660 to 667. The name spelling TRANING is used as it stands.
     /// </summary>
     CS_TRANING_BOOK_LEVEL_UP = 660,
     CS_TRANING_BOOK_USE = 661,
     CS_TRANING_BOOK_UNUSE = 662,
     CS_TRANING_TECH_UNLOCK = 663,
     CS_TRANING_TECH_USE = 664,
     SC_TRANING_BOOK_INFO = 665,
     SC_TRANING_CARD_INFO = 666,
     CS_TRANING_BOOK_DECOMPOSE = 667,
     SC_PLAYER_RETURN_INFO = 680,
     CS_PLAYER_RETURN_GET_REWARD = 681,
     CS_PLAYER_RETURN_SET_CALLER = 682,
     SC_PLAYER_RETURN_SET_CALLER = 683,
     SS_PLAYER_REQ_CALLER = 684,
     SS_PLAYER_REP_CALLER = 685,
     SC_PLAYER_SET_CALLER_QUERY = 686,
     CS_PLAYER_SET_CALLER_CONFIRM = 687,
     /// <summary>
     /// From 688 to 695, each CS_BATTLE_TROOPS code at an even number is followed by its SC reply
     /// at the next odd number.
     /// </summary>
     CS_BATTLE_TROOPS_LOAD = 688,
     SC_BATTLE_TROOPS_LOAD = 689,
     CS_BATTLE_TROOPS_COPY = 690,
     SC_BATTLE_TROOPS_COPY = 691,
     CS_BATTLE_TROOPS_SET = 692,
     SC_BATTLE_TROOPS_SET = 693,
     CS_BATTLE_TROOPS_CHANGE_ORDER = 694,
     SC_BATTLE_TROOPS_CHANGE_ORDER = 695,
     /// <summary>
     /// The guild war messages run from 700 to 747 with no gaps.
     /// </summary>
     SC_GAME_EVENT = 700,
     CS_REQ_GET_ALL_GUILD_WAR_BID_INFO = 701,
     SC_GET_ALL_GUILD_WAR_BID_INFO = 702,
     CS_REQ_BID_FOR_GUILD_WAR = 703,
     SC_BID_FOR_GUILD_WAR = 704,
     CS_REQ_GUILD_WAR_INFO = 705,
     SC_GUILD_WAR_INFO = 706,
     CS_REQ_GUILD_WAR_ACT = 707,
     SC_GUILD_WAR_ACT = 708,
     SC_VIEW_BUILDING = 709,
     SC_NOTIFY_BUILDING_STATE = 710,
     SC_NOTIFY_GUILD_WAR_PLAYER_STATE = 711,
     SC_NOTIFY_GUILD_WAR_STAGE = 712,
     SS_REQ_GUILD_WAR_ACT = 713,
     SS_NOTIFY_BUILDING_STATE = 714,
     SS_NOTIFY_GUILD_WAR_PLAYER_STATE = 715,
     SS_NOTIFY_GUILD_WAR_STAGE = 716,
     CS_REQ_GROUP_SERVER_GUILDS = 717,
     SC_GROUP_SERVER_GUILDS = 718,
     CS_REQ_GLOBAL_GUILD_INFO = 719,
     SC_GLOBAL_GUILD_INFO = 720,
     CS_REQ_GUILD_WAR_PAIR_INFO = 721,
     SC_GUILD_WAR_SELF_PAIR_INFO = 722,
     SC_GUILD_WAR_GROUP_ALL_PAIRS_INFO = 723,
     CS_REQ_GUILD_WAR_GUILD_BATTLE_INFO = 724,
     SC_GUILD_WAR_GUILD_BATTLE_INFO = 725,
     CS_REQ_GUILD_WAR_GLOBAL_GUILD_RANKING = 726,
     SC_GUILD_WAR_GLOBAL_GUILD_RANKING = 727,
     CS_REQ_GUILD_WAR_GLOBAL_PLAYER_RANKING = 728,
     SC_GUILD_WAR_GLOBAL_PLAYER_RANKING = 729,
     CS_REQ_GUILD_WAR_ROUND_GUILD_PLAYER_RANKING = 730,
     SCGUILD_WAR_ROUND_GUILD_PLAYER_RANKING = 731,
     CS_REQ_GUILD_WAR_ROUND_GLOBAL_PLAYER_RANKING = 732,
     SC_GUILD_WAR_ROUND_GLOBAL_PLAYER_RANKING = 733,
     CS_REQ_GUILD_WAR_ROUND_BATTLE_FEED = 734,
     SC_GUILD_WAR_ROUND_BATTLE_FEED = 735,
     CS_REQ_GUILD_WAR_GROUP_ALL_PAIRS_INFO = 736,
     CS_REQ_GUILD_WAR_VIEW_HEART_BEAT = 737,
     CS_REQ_GUILD_WAR_STAGE = 738,
     /// <summary>
     /// SS_NOTIFY_PLAYER_BATTLE and SC_NOTIFY_PLAYER_BATTLE at 739 and 740 start the run, up to
     /// 747, where SS and SC versions of each notification sit next to each other.
     /// </summary>
     SS_NOTIFY_PLAYER_BATTLE = 739,
     SC_NOTIFY_PLAYER_BATTLE = 740,
     SS_NOTIFY_BUILDING_CONQUERE_STATE = 741,
     SC_NOTIFY_BUILDING_CONQUERE_STATE = 742,
     SS_NOTIFY_GUILD_WAR_BATTLE_RLT = 743,
     SC_NOTIFY_GUILD_WAR_BATTLE_RLT = 744,
     SS_NOTIFY_GUILD_WAR_GUILD_RANKING = 745,
     SS_NOTIFY_GUILD_WAR_FEED = 746,
     SC_NOTIFY_GUILD_WAR_FEED = 747,
     /// <summary>
     /// 购买出征次数(玩家请求购买出征次数) 
     /// </summary>
     CS_REQ_BUY_BATTLE_COUNT = 748,
     SS_REQ_BUY_BATTLE_COUNT = 749,
     /// <summary>
     /// 神器升级 
     /// </summary>
     CS_MWEAPON_UPGRADE = 750,
     /// <summary>
     /// The artifact messages take 750 to 768, mostly as CS and SC pairs. 756 to 760 are SC codes
     /// with no CS partner.
     /// </summary>
     SC_MWEAPON_UPGRADE = 751,
     CS_MWEAPON_DECOMPOSE = 752,
     SC_MWEAPON_DECOMPOSE = 753,
     CS_MWEAPON_RECAST = 754,
     SC_MWEAPON_RECAST = 755,
     SC_MWEAPON_ADD = 756,
     SC_MWEAPON_SYNC_WEAPON = 757,
     SC_MWEAPON_SYNC_MATERIAL = 758,
     SC_MWEAPON_ADD_MATERIAL = 759,
     SC_MWEAPON_BATTLE_REWARD = 760,
     CS_MWEAPON_LOTTERY = 761,
     SC_MWEAPON_LOTTERY = 762,
     CS_MWEAPON_ENHANCE = 763,
     SC_MWEAPON_ENHANCE = 764,
     CS_MWEAPON_SMRITI = 765,
     SC_MWEAPON_SMRITI = 766,
     CS_MWEAPON_LOCK = 767,
     SC_MWEAPON_LOCK = 768,
     /// <summary>
     /// 798 and 799 are declared before 780 and 781. Declaration order is not numeric order here,
     /// so check the values themselves when looking for a free number.
     /// </summary>
     CS_REQ_CLEAR_TIRED_LAYER = 798,
     SS_REQ_CLEAR_TIRED_LAYER = 799,
     CS_REQ_GUILD_WAR_MASTER_CMD = 780,
     SC_GUILD_WAR_MASTER_CMD = 781,
     /// <summary>
     /// 769 to 779, 782 to 797 and 800 are not used.
     /// </summary>
     CS_REQUEST_BATTLE = 801,
     SS_BATTLE_WARRIORS = 802,
     SC_PRO_BATTLE_INFO = 803,
     CS_REAL_BATTLE_INFO = 804,
     CS_TASK_REAL_BATTLE_INFO = 805,
     CS_PLUNDER_REAL_BATTLE_INFO = 806,
     CS_REALTIME_FIGHT = 807,
     SC_REALTIME_FIGHT = 808,
     CS_REALTIME_CONTROL = 809,
     SC_REALTIME_UPDATE = 810,
     /// <summary>
     /// 神秘商店 
     /// </summary>
     CS_SMARKET_QUERY = 850,
     /// <summary>
     /// The mystery shop codes take 850 to 858. CS_SMARKET_REFRESH at 852 has no SC partner.
     /// </summary>
     SC_SMARKET_QUERY = 851,
     CS_SMARKET_REFRESH = 852,
     CS_SMARKET_BUY = 853,
     SC_SMARKET_BUY = 854,
     CS_SMARKET_LOCK_ITEM = 855,
     SC_SMARKET_LOCK_ITEM = 856,
     CS_SMARKET_BUY_ALL = 857,
     SC_SMARKET_BUY_ALL = 858,
     CS_TOPLIST_QUERY = 870,
     SC_TOPLIST_REP = 871,
     /// <summary>
     /// 活动 - -begin 
     /// </summary>
     CS_REQUEST_ACTIVITY_INFO = 901,
     SC_ACTIVITY_INFO = 902,
     SC_PLAYER_ACTIVITY_ASSET = 903,
     CS_ACTIVITY_EVENT = 904,
     /// <summary>
     /// 累计充值所需的请求协议号 
     /// </summary>
     SC_PLAYER_ACCUMULATION_ACTIVITY_ASSET = 905,
     /// <summary>
     /// The card transfer messages take 920 to 929, each CS_REQ code at an even number followed by
     /// its SC reply at the next odd number.
     /// </summary>
     CS_REQ_CARD_TRANSFER_TO_BLOOD_INFO = 920,
     SC_CARD_TRANSFER_TO_BLOOD_INFO = 921,
     CS_REQ_CARD_TRANSFER_TO_BLOOD = 922,
     SC_CARD_TRANSFER_TO_BLOOD = 923,
     CS_REQ_CARD_TRANSFER_TO_BLOOD_TOP_RANKING = 924,
     SC_CARD_TRANSFER_TO_BLOOD_TOP_RANKING = 925,
     CS_REQ_HAMMER_BEAT_BLOOD = 926,
     SC_HAMMER_BEAT_BLOOD = 927,
     CS_REQ_CARD_TRANSFER_TO_BLOOD_FEED = 928,
     SC_CARD_TRANSFER_TO_BLOOD_FEED = 929,
     /// <summary>
     /// 活动 - -end 
     /// 活动事件相关 -begin 
     /// </summary>
     CS_REQ_COMPLETE_EVENT_BATCH = 938,
     /// <summary>
     /// 906 to 919 and 930 to 937 are not used.
     /// </summary>
     SC_COMPLETE_EVENT_BATCH = 939,
     CS_REQ_ACCREDIT_CARD = 940,
     /// <summary>
     /// SC发送卡牌信任度和阵位外观刷新通知 
     /// </summary>
     SC_ACCREDIT_CARDS_INFO = 941,
     CS_REQ_COMPLETE_EVENT = 942,
     /// <summary>
     /// 请求领取事件奖励 
     /// </summary>
     CS_REQ_COMPLETE_EVENT_REWARD = 943,
     /// <summary>
     /// SC返回领取事件奖励的列表 
     /// </summary>
     SC_COMPLETE_EVENT_REWARD = 944,
     /// <summary>
     /// SC发送事件播放请求 
     /// </summary>
     SC_NOTIFY_EVENT_SHOW = 945,
     /// <summary>
     /// 请求卡牌信任数据 
     /// </summary>
     CS_REQ_ACCREDIT_CARDS_INFO = 946,
     /// <summary>
     /// CS请求获得事件列表 
     /// </summary>
     CS_REQ_ACCREDIT_EVENT_LIST = 947,
     /// <summary>
     /// SC事件列表 
     /// </summary>
     SC_ACCREDIT_EVENT_LIST = 948,
     /// <summary>
     /// 行动力变更 
     /// </summary>
     CS_REQ_ACTION_POINT = 949,
     /// <summary>
     /// 军团相关 begin 
     /// 军团列表请求 
     /// </summary>
     CS_REQ_GUILD_LIST = 950,
     /// <summary>
     /// 返回军团列表 
     /// </summary>
     SC_GUILD_LIST = 951,
     /// <summary>
     /// 创建军团请求 
     /// </summary>
     CS_REQ_CREATE_GUILD = 952,
     /// <summary>
     /// 创建军团返回 
     /// </summary>
     SC_CREATE_GUILD = 953,
     /// <summary>
     /// 申请加入军团请求 
     /// </summary>
     CS_REQ_APPLY_GUILD = 954,
     /// <summary>
     /// 申请加入军团返回 
     /// </summary>
     SC_APPLY_GUILD = 955,
     /// <summary>
     /// 军团基础信息请求 
     /// </summary>
     CS_REQ_GUILD_BASE_INIFO = 956,
     /// <summary>
     /// 军团基础信息返回 
     /// </summary>
     SC_GUILD_BASE_INFO = 957,
     /// <summary>
     /// 军团成员列表请求 
     /// </summary>
     CS_REQ_GUILD_MEMBER_LIST = 958,
     /// <summary>
     /// 军团成员列表返回 
     /// </summary>
     SC_GUILD_MEMBER_LIST = 959,
     /// <summary>
     /// 捐献军团资产请求 
     /// </summary>
     CS_REQ_DONATE_TO_GUILD = 960,
     /// <summary>
     /// 捐献军团资产返回 
     /// </summary>
     SC_DONATE_TO_GUILD = 961,
     /// <summary>
     /// 退出军团请求 
     /// </summary>
     CS_REQ_QUIT_GUILD = 962,
     /// <summary>
     /// 退出军团返回 
     /// </summary>
     SC_QUIT_GUILD = 963,
     /// <summary>
     /// 改变军团描述请求 
     /// </summary>
     CS_REQ_MODIFY_GUILD_DESC = 964,
     /// <summary>
     /// 改变军团描述成功返回 
     /// </summary>
     SC_MODIFY_GUILD_DESC = 965,
     /// <summary>
     /// 解散军团请求 
     /// </summary>
     CS_REQ_DISMISS_GUILD = 966,
     /// <summary>
     /// 解散军团请求返回 
     /// </summary>
     SC_DISMISS_GUILD = 967,
     /// <summary>
     /// 同意加入军团请求 
     /// </summary>
     CS_REQ_PASS_GUILD_APPLICANT = 968,
     /// <summary>
     /// 同意加入军团返回 
     /// </summary>
     SC_PASS_GUILD_APPLICANT = 969,
     /// <summary>
     /// 拒绝所有申请者加入请求 
     /// </summary>
     CS_REQ_REFUSE_ALL_APPLICANT = 970,
     /// <summary>
     /// 拒绝所有申请者加入返回 
     /// </summary>
     SC_REFUSE_ALL_APPLICANT = 971,
     /// <summary>
     /// 军团领取科技请求 
     /// </summary>
     CS_REQ_GET_GUILD_TECH = 972,
     /// <summary>
     /// 军团领取科技返回 
     /// </summary>
     SC_GET_GUILD_TECH = 973,
     /// <summary>
     /// 拜访会长请求 
     /// </summary>
     CS_REQ_VISIT_GUILD_MEMBER = 974,
     /// <summary>
     /// 拜访会长返回 
     /// </summary>
     SC_VISIT_GUILD_MEMBER = 975,
     /// <summary>
     /// 弹劾会长请求 
     /// </summary>
     CS_REQ_KICKOFF_GUILD_MEMBER = 976,
     /// <summary>
     /// 弹劾会长返回 
     /// </summary>
     SC_KICKOFF_GUILD_MEMBER = 977,
     /// <summary>
     /// 添加、删除副军团长请求 
     /// </summary>
     CS_REQ_VICE_MASTER_TITLE_CHANGE = 978,
     /// <summary>
     /// 添加、删除副军团长返回 
     /// </summary>
     SC_VICE_MASTER_TITLE_CHANGE = 979,
     /// <summary>
     /// 军团活动信息请求 
     /// </summary>
     CS_REQ_GUILD_ACTIVITY_INFO = 980,
     /// <summary>
     /// 军团活动信息返回 
     /// </summary>
     SC_GUILD_ACTIVITY_INFO = 981,
     /// <summary>
     /// 982 to 985 stay inside the guild block from 950 to 999, which keeps CS_REQ codes at even
     /// numbers and their SC replies at the next odd number.
     /// </summary>
     CS_REQ_INVEST_JUNLING_JUBAOPEN = 982,
     SC_INVEST_JUNLING_JUBAOPEN = 983,
     CS_REQ_GAIN_REWARD_JUBAOPEN = 984,
     SC_GAIN_REWARD_JUBAOPEN = 985,
     /// <summary>
     /// 获取军团申请者列表 
     /// </summary>
     CS_REQ_GUILD_APPLICANTS = 986,
     /// <summary>
     /// 获取军团申请者列表 
     /// </summary>
     SC_GUILD_APPLICANTS = 987,
     /// <summary>
     /// 获取军团新闻 
     /// </summary>
     CS_REQ_GUILD_NEWS = 988,
     /// <summary>
     /// 获取军团新闻 
     /// </summary>
     SC_GUILD_NEWS = 989,
     /// <summary>
     /// 获取军团成员信息 
     /// </summary>
     CS_REQ_GUILD_MEMBER_INFO = 990,
     /// <summary>
     /// 获取军团成员信息 
     /// </summary>
     SC_GUILD_MEMBER_INFO = 991,
     /// <summary>
     /// 修改军团公告信息 
     /// </summary>
     CS_REQ_MODIFY_GUILD_NOTICE = 992,
     /// <summary>
     /// 修改军团公告信息 
     /// </summary>
     SC_MODIFY_GUILD_NOTICE = 993,
     /// <summary>
     /// 获取军团荒金排行信息 
     /// </summary>
     CS_REQ_GUILD_HUANGJIN_RANKING = 994,
     /// <summary>
     /// 获取军团荒金排行信息 
     /// </summary>
     SC_GUILD_HUANGJIN_RANKING = 995,
     /// <summary>
     /// 修改军团标签 
     /// </summary>
     CS_REQ_MODIFY_GUILD_LABELS = 996,
     /// <summary>
     /// 修改军团标签 
     /// </summary>
     SC_MODIFY_GUILD_LABELS = 997,
     /// <summary>
     /// 修改军团名称 
     /// </summary>
     CS_REQ_MODIFY_GUILD_NAME = 998,
     /// <summary>
     /// 999 is the last guild code. 1000 starts the login and account messages.
     /// </summary>
     SC_MODIFY_GUILD_NAME = 999,
     /// <summary>
     /// 军团相关 end 
     /// 登录服、游戏服、账号服、管理服、凤凰网消息协议 begin 
     /// 账号服及登录服之间的协议号 
     /// 登录验证 
     /// </summary>
     N_CS_LOGIN = 1000,
     /// <summary>
     /// 登录返回 
     /// </summary>
     N_LC_RTL_LOGIN = 1001,
     /// <summary>
     /// 客户端退出 
     /// </summary>
     N_CS_LOGOUT = 1002,
     /// <summary>
     /// 客户端版本错误 
     /// </summary>
     N_SC_VESION_ERROR = 1003,
     /// <summary>
     /// 服务器人数已达到上限 
     /// </summary>
     N_SC_SERVER_BUSY = 1004,
     /// <summary>
     /// 登录服与账号服之间的协议 
     /// 登录验证 
     /// </summary>
     N_SS_LOGIN_CHECK = 1005,
     /// <summary>
     /// 登录验证返回 
     /// </summary>
     N_SS_RLT_LOGIN_CHECK = 1006,
     /// <summary>
     /// 凤凰网协议 begin 
     /// 查询城市内的军团的协议 
     /// 事件开始 
     /// </summary>
     CC_EVT_BEGIN = 1162,
     /// <summary>
     /// 查询同城内正在报名的军团 
     /// </summary>
     CC_QUERY_CITY_TEAMS = 1170,
     /// <summary>
     /// 获得赛季的状态 
     /// </summary>
     CC_UPDATE_SEASON_STATE = 1174,
     /// <summary>
     /// Every CC code from CC_QUERY_CITY_TEAMS (1170) to CC_NOTIFY_CLIENT (1354) sits 4 above the
     /// one before it, for example 1174 and then 1178. CC_EVT_BEGIN at 1162 is 8 below the first
     /// one. That gives (1354 − 1170) / 4 + 1 = 47 codes in the run.
     /// </summary>
     CC_REWARD_ZHANGONG = 1178,
     /// <summary>
     /// 关闭城内界面 
     /// </summary>
     CC_CLOSE_UI = 1182,
     /// <summary>
     /// 查询城市信息 
     /// </summary>
     CC_QUERY_INFO = 1186,
     /// <summary>
     /// 进入本城 
     /// </summary>
     CC_GO_SELF_CITY = 1190,
     /// <summary>
     /// 创建军团 
     /// </summary>
     CC_CREATE_TEAM = 1194,
     /// <summary>
     /// 军团加入功能 
     /// </summary>
     CC_JOIN_TEAM = 1198,
     /// <summary>
     /// 军团解散功能 
     /// </summary>
     CC_DISBAND_TEAM = 1202,
     /// <summary>
     /// 旗叉创建功能 
     /// </summary>
     CC_CREATE_QIXIE = 1206,
     /// <summary>
     /// 购买资源 
     /// </summary>
     CC_BUY_RESOURCE = 1210,
     /// <summary>
     /// 主城信息 
     /// </summary>
     CC_ZHU_CHENG = 1214,
     /// <summary>
     /// 升级战力 
     /// </summary>
     CC_UPT_ZHANLI = 1218,
     /// <summary>
     /// 加入分组 
     /// </summary>
     CC_JOIN_GROUP = 1222,
     /// <summary>
     /// 推送玩家 
     /// </summary>
     CC_SYNC_PLAYER = 1226,
     /// <summary>
     /// CC_SYNC_CITY at 1230 keeps the step of 4 after CC_SYNC_PLAYER at 1226. The values in
     /// between stay unused.
     /// </summary>
     CC_SYNC_CITY = 1230,
     /// <summary>
     /// 踢出队员 
     /// </summary>
     CC_KICK_TEAM_MEMBER = 1234,
     /// <summary>
     /// 自动添加市政 
     /// </summary>
     CC_PERIOD_ADD_SZ = 1238,
     /// <summary>
     /// 自动增加行动力 
     /// </summary>
     CC_PERIOD_ADD_RES = 1242,
     /// <summary>
     /// 购买兵力 
     /// </summary>
     CC_BUY_BINGLI = 1246,
     /// <summary>
     /// 聊天消息 
     /// </summary>
     CC_CHAT_MSG = 1250,
     /// <summary>
     /// 查回放战报 
     /// </summary>
     CC_QUERY_PLAYBACK = 1254,
     /// <summary>
     /// 修改旗帜 
     /// </summary>
     CC_MODIFY_QIXIE = 1258,
     /// <summary>
     /// 创建一场战斗 
     /// </summary>
     CC_NEW_BATTLE = 1262,
     /// <summary>
     /// 战斗结束 
     /// </summary>
     CC_BATTLE_FINISH = 1266,
     /// <summary>
     /// 攻击市政 
     /// </summary>
     CC_ATTACK_SZ = 1270,
     /// <summary>
     /// 头部数据 
     /// </summary>
     CC_TOP_INFO = 1274,
     /// <summary>
     /// 查询奇遇事件 
     /// </summary>
     CC_QUERY_EVENT = 1278,
     /// <summary>
     /// 事件领奖 
     /// </summary>
     CC_EVENT_REWARD = 1282,
     /// <summary>
     /// 同步已经开启的事件 
     /// </summary>
     CC_SYNC_OPEN_EVENT = 1286,
     /// <summary>
     /// 查询最终奖励 
     /// </summary>
     CC_QUERY_FINAL_REWARD = 1290,
     /// <summary>
     /// 派别退出 
     /// </summary>
     CC_FACTION_OUT = 1294,
     /// <summary>
     /// 设置派别 
     /// </summary>
     CC_SET_FLAG = 1298,
     /// <summary>
     /// 购买已经设置的buf 
     /// </summary>
     CC_BUY_BUFF = 1302,
     /// <summary>
     /// 查询本派别所有的市政信息 
     /// </summary>
     CC_QUERY_FLAGLIST = 1306,
     /// <summary>
     /// 查询派别详细 
     /// </summary>
     CC_QUERY_CITY_FLAG_DETAIL = 1310,
     /// <summary>
     /// 自动购买兵力界面数据 
     /// </summary>
     CC_AUTO_BUY_BINGLI = 1314,
     /// <summary>
     /// 取消自动购买兵力 
     /// </summary>
     CC_CANCEL_AUTO_BUY_BINGLI = 1318,
     /// <summary>
     /// 1322 continues the step of 4 from 1318. A new CC code following this layout would go at
     /// 1358. Everything up to CC_EVT_END at 1800 is still free.
     /// </summary>
     CC_QUERY_SELF_BATTLE_RECORDS = 1322,
     /// <summary>
     /// 查询天降旨意事件 
     /// </summary>
     CC_RAO_XI_QUERY = 1326,
     /// <summary>
     /// 天降旨意行军 
     /// </summary>
     CC_RAO_XI_GO = 1330,
     /// <summary>
     /// 天降旨意到达NPC 
     /// </summary>
     CC_RAO_XI_REACH = 1334,
     /// <summary>
     /// 天降旨意NPC对话 
     /// </summary>
     CC_RAO_XI_TALK = 1338,
     /// <summary>
     /// 活动需要用的查询卡牌资源 
     /// </summary>
     CC_MS_HDL_RESOURCE = 1342,
     /// <summary>
     /// 1346 follows the step of 4 from CC_MS_HDL_RESOURCE at 1342.
     /// </summary>
     CC_RAO_XI_REWARD = 1346,
     /// <summary>
     /// 城池信息查询 
     /// </summary>
     CC_INFO_CITY_QUERY = 1350,
     /// <summary>
     /// 主动推送客户端的 
     /// </summary>
     CC_NOTIFY_CLIENT = 1354,
     /// <summary>
     /// 事件结束 
     /// 凤凰网协议 end 
     /// 军团宣言 
     /// </summary>
     CC_EVT_END = 1800,
     /// <summary>
     /// 軍團宣言標誌請求 
     /// </summary>
     CS_REQ_GET_GUILD_MSG_FLAG = 1900,
     /// <summary>
     /// 軍團宣言標誌返回 
     /// </summary>
     SC_GET_GUILD_MSG_FLAG = 1901,
     /// <summary>
     /// 獲得軍團宣言請求 
     /// </summary>
     CS_REQ_GET_GUILD_MSG = 1902,
     /// <summary>
     /// 獲得軍團宣言返回 
     /// </summary>
     SC_GET_GUILD_MSG = 1903,
     /// <summary>
     /// 修改軍團宣言請求 
     /// </summary>
     CS_REQ_MODIFY_GUILD_MSG = 1904,
     /// <summary>
     /// 修改軍團宣言返回 
     /// </summary>
     SC_MODIFY_GUILD_MSG = 1905,
     /// <summary>
     /// 獲得軍團成員信息請求 
     /// </summary>
     CS_REQ_GET_GUILD_MEMBER_MSG = 1906,
     /// <summary>
     /// 獲得軍團成員信息返回 
     /// </summary>
     SC_GET_GUILD_MEMBER_MSG = 1907,
     /// <summary>
     /// 主城請求軍團拜訪 
     /// </summary>
     CS_REQ_GUILD_VISIT_BACK = 1908,
     /// <summary>
     /// 圣诞节活动协议 
     /// 锦标赛排行榜信息的推送 
     /// </summary>
     SC_DANCING_RANKING_LIST = 1921,
     /// <summary>
     /// 通知服务器虚拟分数变化 
     /// </summary>
     CS_REQ_DANCING_NOTIFY_SCORE = 1922,
     /// <summary>
     /// 请求锦标赛开始 
     /// </summary>
     CS_REQ_DANCING_START = 1923,
     /// <summary>
     /// 通知参赛者锦标赛开始 
     /// </summary>
     SC_DANCING_START = 1924,
     /// <summary>
     /// 请求锦标赛结束 
     /// </summary>
     CS_REQ_DANCING_STOP = 1925,
     /// <summary>
     /// 通知参赛者锦标赛结束 
     /// </summary>
     SC_DANCING_STOP = 1926,
     /// <summary>
     /// 一些战术卡牌的使用 
     /// </summary>
     CS_REQ_DANCING_USE_TOOL = 1927,
     /// <summary>
     /// 请求进入房间 
     /// </summary>
     CS_REQ_DANCING_ENTER_ROOM = 1928,
     /// <summary>
     /// 请求离开房间 
     /// </summary>
     CS_REQ_DANCING_LEAVE_ROOM = 1929,
     /// <summary>
     /// 通知房间信息变化 
     /// begin base serv  
     /// base包发向客户端 
     /// </summary>
     SC_DANCING_ROOM_INFO = 1930,
     /// <summary>
     /// 2000 to 2010 are contiguous. 1931 to 1999 are not used between these codes and the
     /// tournament codes.
     /// </summary>
     N_SESSION_TYPE = 2000,
     N_HEART_BEAT = 2001,
     N_CLOSE_CLIENT_SOCKET = 2002,
     N_SS_USER_DISCONNECT = 2003,
     N_SERVER_INIT = 2004,
     N_REQ_SYNC_PING = 2005,
     N_RLT_SYNC_PING = 2006,
     N_USER_LOGOUT = 2007,
     N_KICK_PLAYER = 2008,
     N_ENTER_GAME = 2009,
     N_LEAVE_GAME = 2010,
     /// <summary>
     /// 游戏管理服与游戏服之间的协议号 
     /// 读取角色数据 
     /// 返回角色数据 
     /// 保存角色数据 
     /// 预加载角色数据 
     /// 返回预加载角色数据 
     /// 緩存存儲入庫，向服儲存消息 
     /// 緩存讀取，向服讀取消息 
     /// 緩存存儲，回應存儲成功與否 
     /// 根据ID直接初始化DB 
     /// 读取角色数据 
     /// 预加载角色数据 
     /// 緩存讀取，向服讀取消息 
     /// </summary>
     N_GD_REQ_GET_PLAYER_DATA = 3001,
     /// <summary>
     /// 3001 to 3008 are contiguous. 3009 is skipped before N_SERVER_INIT_DB_BY_ID at 3010, and
     /// 3011 to 3013 follow it.
     /// </summary>
     N_GD_RLT_GET_PLAYER_DATA = 3002,
     N_GD_REQ_SAVE_PLAYER_DATA = 3003,
     N_GD_REQ_PRE_LOAD_PLAYER_DATA = 3004,
     N_GD_RLT_PRE_LOAD_PLAYER_DATA = 3005,
     N_GD_REQ_SAVE_BATTLE_DATA = 3006,
     N_GD_REQ_LOAD_BATTLE_DATA = 3007,
     N_GD_RLT_LOAD_BATTLE_DATA = 3008,
     N_SERVER_INIT_DB_BY_ID = 3010,
     N_GD_REQ_GET_PLAYER_DATA_BY_ID = 3011,
     N_GD_REQ_PRE_LOAD_PLAYER_DATA_BY_ID = 3012,
     N_GD_REQ_LOAD_BATTLE_DATA_BY_ID = 3013,
     /// <summary>
     /// 充值服与游戏管理服之间的协议号 
     /// begin 
     /// 宝石服务器向充值服务器发起验证请求 
     /// 充值服务器通知宝石服务器验证请求的结果 
     /// 宝石服务器向充值服务器发起激活请求 
     /// 充值服务器通知宝石服务器激活请求的结果 
     /// </summary>
     BS_REQ_INDTIFY = 4001,
     /// <summary>
     /// 4001 to 4004 are two request and result pairs, with each REQ at an odd number and its RLT
     /// at the next even number.
     /// </summary>
     BS_RLT_INDTIFY = 4002,
     BS_REQ_INDTIFY_ACTIVATE = 4003,
     BS_RLT_INDTIFY_ACTIVATE = 4004,
     /// <summary>
     /// 兑换码类型 begin 
     /// 检查兑换码 
     /// </summary>
     N_GD_REQ_CHECK_REDEEMCODE = 5001,
     /// <summary>
     /// The redeem code checks use 5001 and 5002, and the usage count messages use 5003 and 5004.
     /// Each REQ is followed by its RLT at the next number.
     /// </summary>
     N_GD_RLT_CHECK_REDEEMCODE = 5002,
     /// <summary>
     /// 消除兑换码类型的使用次数 
     /// </summary>
     N_GD_REQ_REDEEMCODE_TYPE_USED = 5003,
     N_GD_RLT_REDEEMCODE_TYPE_USED = 5004,
     /// <summary>
     /// 请求游戏相关信息（目前用战力使剩余时间） 
     /// </summary>
     MG_REQ_GET_INFO = 6001,
     /// <summary>
     /// MG_REQ_GET_INFO at 6001 has four GM_RLT codes after it, 6002 to 6005. Each of them is a
     /// reply number without a request code of its own.
     /// </summary>
     GM_RLT_GET_GAME_INFO = 6002,
     GM_RLT_GET_GAME_DETAIL_INFO = 6003,
     GM_RLT_GET_CMM_INFO = 6004,
     GM_RLT_GET_CMM_DETAIL_INFO = 6005,
     /// <summary>
     /// 7001 to 7008 are contiguous. Both _NEW codes at 7007 and 7008 follow the other six and do
     /// not reuse their numbers.
     /// </summary>
     MG_PG_REQ_PAYINFO = 7001,
     MG_PG_RLT_PAYINFO = 7002,
     MG_PG_REQ_PAYORDER = 7003,
     MG_PG_RLT_PAYSUCCESS = 7004,
     MG_CG_REQ_BUY = 7005,
     MG_CG_RLT_BUY = 7006,
     MG_PG_REQ_PAYORDER_NEW = 7007,
     MG_PG_RLT_PAYSUCCESS_NEW = 7008,
     /// <summary>
     /// 充值服与游戏管理服之间的协议号 
     /// end 
     /// 游戏与游戏管理服之间的协议 
     /// 
     /// 游戏服务器发起对游戏管理服务器的端口请求 
     /// 游戏客户端向游戏管理服发起登录请求 
     /// 游戏管理服回应游戏客户端的登录请求 
     /// 游戏向游戏管理服请求资源汇总 
     /// 游戏向游戏管理服回应资源汇总 
     /// 游戏管理服请求游戏更细资源汇总 
     /// 游戏则请求游戏管理服更细资源汇总回应 
     /// 
     /// 游戏客户端信息接收确认 
     /// 游戏-游戏管理服之间的GM命令 
     /// </summary>
     GM_GAME_REQ_CONNECT = 8001,
     /// <summary>
     /// 8001 to 8009 are contiguous.
     /// </summary>
     GM_CS_REQ_LOGIN = 8002,
     GM_SC_RLT_LOGIN = 8003,
     GM_CS_REQ_UPDATE = 8004,
     GM_SC_RLT_UPDATE = 8005,
     GM_REQ_SERVER_UPDATE = 8006,
     GM_RLT_SERVER_UPDATE = 8007,
     GM_SC_CHARSET = 8008,
     GM_CS_REQ_CMD = 8009,
     /// <summary>
     /// 游戏与游戏管理服之间的协议 
     /// end 
     /// 账号服与账号服之间的协议 
     /// end 
     /// 冲值服务器的使用协议 
     /// </summary>
     CS_VERIFY = 9000,
     /// <summary>
     /// CS_VERIFY and SS_VERIFY at 9000 and 9001 are a CS request and its SS counterpart at
     /// adjacent numbers.
     /// </summary>
     SS_VERIFY = 9001,
     /// <summary>
     /// 玩家请求改名字 
     /// </summary>
     CS_CHANGENAME_REQUEST = 9002,
     /// <summary>
     /// 开关skillConfig=支持 0 = 关闭 1=开启 
     /// </summary>
     CS_CHALLENGE_TOGGLE = 9003,
     /// <summary>
     /// The client's own numbers from 9100 on: answers and events the screens wait for, grouped by
     /// screen. The card screens take 9100 to 9110.
     /// </summary>
     SC_CARD_UPGRADE_RESPONSE = 9100,
     SC_CARD_ADV_RESPONSE = 9101,
     SC_CARD_ADVSTAR_RESPONSE = 9102,
     SC_CARDSTONE_UPGRADE_RESPONSE = 9103,
     SC_CARD_SMRITI_RESPONSE = 9104,
     SC_CARD_DECOMPOSE_RESPONSE = 9105,
     /// <summary>
     /// 合成卡牌: the request SYSCardSystem.Compound sends, with the card index.
     /// </summary>
     CS_CARD_COMPOUND = 9106,
     /// <summary>
     /// 觉醒: one card changed (a OneCard), the cards eaten, a talent chosen, and the answer to
     /// activating awakening.
     /// </summary>
     SC_CARD_NEW_CARD = 9107,
     SC_CARD_UPGRADE = 9108,
     SC_CARD_CHOICE_TALENT = 9109,
     SC_GENERAL_PLUGIN = 9110,
     /// <summary>
     /// The card event (a GameEvent) reaches the handler registered for the game event GE_Card,
     /// which takes only events of this type, so its number is GE_Card's; it is the one number
     /// shared with another member (CS_BATTLE).
     /// </summary>
     SC_CARD_EVENT = 7,
     /// <summary>
     /// Game events of the level and shop screens (the eventtype of a GameEvent): a campaign
     /// reward's state changed, an item bought.
     /// </summary>
     SC_LEVEL_STATUS_CHANGE = 9120,
     CS_SHOP_ITEM_PURCHESE = 9121,
     /// <summary>
     /// The store's money changed; the store's screen waits for it after a purchase.
     /// </summary>
     SC_UPDATE_SHOPMONEY = 9122,
     /// <summary>
     /// The secret market was refreshed.
     /// </summary>
     SC_SMARKET_REFRESH = 9123,
     /// <summary>
     /// The battlefield equipment materials changed (an EquipmentResourceAsset).
     /// </summary>
     SC_EQUIPMENT_RES_ASSET_UPDATE = 9130,
     /// <summary>
     /// A team of the team PvP season could not be made.
     /// </summary>
     SC_COMPETITOR_TEAM_CREATE_ERROR = 9140,
     /// <summary>
     /// 客户端版本错误, 服务器人数已达到上限: the game server refuses the client.
     /// </summary>
     SC_VESION_ERROR = 9150,
     SC_SERVERBUSY = 9151,
}
