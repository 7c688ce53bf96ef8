/// <summary>
/// Shared enum and struct definitions that hold values but no behaviour: languages, scene, state
/// and stage identifiers, platform source codes and callable extension names. Most enums number
/// their members implicitly from 0 or 1, so inserting a member renumbers everything after it.
/// RegionLanguage, StateID, SdkSource and a few others pin each value explicitly. UabInfoListType,
/// eCCResType, QualityLevel and SKILLTEXT end with a Count or Max member equal to the number of
/// members before it.
/// </summary>
public enum RegionLanguage
{
    SimpleChinese = 0,
    TraditionalChinese = 1,
    Japanese = 2,
    Korean = 3,
    Thailand = 4,
    English = 5,
    Vietnam = 6
}

/// <summary>
/// Value type with three ints; default(SParamData3) and any unassigned array element have all three
/// fields at 0.
/// </summary>
public struct SParamData3
{
    public int m_iParam1;

    public int m_iParam2;

    public int m_iParam3;
}

/// <summary>
/// Numbering starts at 1, so AR_REWARD is 3 and the default value 0 names no member; ToString on it
/// yields "0".
/// </summary>
public enum SCAdventureResult
{
    AR_NOT_NOM = 1,
    AR_NOM_NOT_REWARD,
    AR_REWARD
}

/// <summary>
/// Members rise from NotSupport 0 to Max 4, so ordered comparisons such as level &gt;= Medium
/// follow the declared order; Max equals the count of the four members before it.
/// </summary>
internal enum QualityLevel
{
    NotSupport,
    Low,
    Medium,
    High,
    Max
}

public enum UabInfoListType
{
    Critical = 0,
    Essential = 1,
    Deferred = 2,
    /// <summary>
    /// Count is 3, the number of list types before it, so it can size an array indexed by them; a
    /// new list type must go before Count, and Count must be raised.
    /// </summary>
    Count = 3
}

public enum SelectAction
{
    None,
    Select,
    Cancel
}

public enum SceneType
{
    ST_CITY,
    ST_BATTLEFIELD,
    ST_OTHER,
    ST_Guild,
    ST_Guild_War,
    ST_CUPCOUNTRY,
    /// <summary>
    /// ST_NONE is last with value 6, not 0, so a default-initialised SceneType reads as ST_CITY.
    /// </summary>
    ST_NONE
}

public enum eCCResType
{
    E_CC_RES_TIE = 0,
    E_CC_RES_MU = 1,
    E_CC_RES_SHI = 2,
    /// <summary>
    /// Equals the three members before it; keep it last when adding members.
    /// </summary>
    E_CC_RES_COUNT = 3
}

public enum eCCQixieType
{
    E_CC_QX_YUNTI = 0,
    E_CC_QX_TOUSHI = 1,
    E_CC_QX_CHONGCHE = 2,
    E_CC_QX_COUNT = 3,
    /// <summary>
    /// CC_QIXIE_NULL is -1, outside the 0 to 2 range of real members, and CC_QIXIE_MAX aliases
    /// E_CC_QX_COUNT at 3, so the two compare equal and Enum.ToString on 3 may return either name.
    /// </summary>
    CC_QIXIE_NULL = -1,
    CC_QIXIE_MAX = E_CC_QX_COUNT
}

public enum SKILLTEXT
{
    ST_NONE,
    ST_QIANGHUA,
    ST_RUOHUA,
    ST_HUIFU,
    ST_HUOJI,
    ST_LUOLEI,
    ST_HAOLING,
    ST_QIANGHUA_SUPER,
    ST_DUJI,
    ST_JUYAN,
    ST_FENGZHEN,
    ST_XUANBING,
    ST_BINGJIANG,
    ST_YUANJUNJI,
    ST_TIANBIAN,
    ST_QIBING,
    ST_JIANGHUN,
    /// <summary>
    /// ST_NONE is 0 and ST_JIANGHUN 16, so ST_COUNT is 17 and counts ST_NONE too; inserting a
    /// member shifts every later value.
    /// </summary>
    ST_COUNT
}

/// <summary>
/// Starts at 1, so 0 names no member.
/// </summary>
public enum SdkUrlType
{
    DownLoadUrl = 1,
    ScoreUrl,
    AnnouncementUrl
}

/// <summary>
/// Codes sit in blocks of a hundred: iOS_ entries from 100 to 125, Android_ entries from 200 to 243
/// plus 398, and WP8_ at 400. Later blocks place variants at x00 and x50, as with 600 and 650 to
/// 653. Every _Max member is one above the member just before it. Because all values are explicit,
/// members can be added inside a block without shifting others.
/// </summary>
public enum SdkSource
{
    all = 0,
    Raw = 1,
    Test306 = 2,
    iOS_Official = 100,
    iOS_25PP = 101,
    iOS_UC = 102,
    iOS_91 = 103,
    iOS_Tongbu = 104,
    iOS_Feiliu = 105,
    iOS_App111 = 106,
    iOS_YaYaWan = 107,
    iOS_KuaiYong = 108,
    iOS_DiYiApp = 109,
    iOS_PP2 = 110,
    iOS_Tongbutui = 111,
    iOS_Feiliu2 = 112,
    iOS_Itools = 113,
    iOS_XY = 114,
    iOS_A8 = 115,
    iOS_HM = 116,
    iOS_KuaiYongNew = 117,
    iOS_Feiliu3 = 118,
    iOS_XY2 = 119,
    iOS_I4 = 120,
    iOS_Downjoy = 121,
    iOS_IIApple = 122,
    iOS_HmSdg = 123,
    iOS_AiKuyou = 124,
    iOS_Mopinkeji = 125,
    iOS_CnJailbreak_Max = 126,
    Android_Official = 200,
    Android_UC = 201,
    Android_360 = 202,
    Android_Oppo = 203,
    Android_91 = 204,
    Android_Downjoy = 205,
    Android_Mi = 206,
    Android_Anzhi = 207,
    Android_Wandoujia = 208,
    Android_Baidu = 209,
    Android_Kingsoft = 210,
    Android_A8 = 211,
    Android_Anzhi2 = 212,
    Android_Wandoujia2 = 213,
    Android_Lenovo = 214,
    Android_Gfan = 215,
    Android_YingYongHui = 216,
    Android_Niux = 217,
    Android_Samsung = 218,
    Android_Huawei = 219,
    Android_qq = 220,
    Android_EGame = 221,
    Android_MM = 222,
    Android_CM = 223,
    Android_Vivo = 224,
    Android_Wandoujia3 = 225,
    Android_Wanpu = 226,
    Android_Mumayi = 227,
    Android_Mogoo = 228,
    Android_Iwangyou = 229,
    Android_pps = 230,
    Android_meizu = 231,
    Android_A8P113 = 232,
    Android_wo = 233,
    Android_aipai = 234,
    Android_Union = 235,
    Android_quqi = 236,
    Android_3dstore = 237,
    Android_None = 238,
    Android_HKWifi = 239,
    Android_PP173 = 240,
    Android_Niguang = 241,
    Android_Coolpad = 242,
    Android_TianYuYou = 243,
    Android_SDKTest = 398,
    Android_Cn_Max = 399,
    WP8_Official = 400,
    WP8_Cn_Max = 401,
    SelteNor_HMT = 500,
    SelteNor_HMT_ThirdParty = 501,
    SelteNor_HMT_Gash = 502,
    SelteNor_HMT_NoLogin = 598,
    SelteNor_HMT_Max = 599,
    SelteNor_Korea = 600,
    iOS_SelteNor_Korea_Max = 601,
    SelteNor_Korea_GooglePlay = 650,
    SelteNor_Korea_TSTORE = 651,
    SelteNor_Korea_KT = 652,
    SelteNor_Korea_Naver = 653,
    Android_SelteNor_Korea_Max = 654,
    SelteNor_Japan = 700,
    iOS_SelteNor_Japan_Max = 701,
    SelteNor_Japan_GooglePlay = 750,
    SelteNor_Japan_Amazon = 751,
    SelteNor_Japan_NoGooglePlus = 752,
    Android_SelteNor_Japan_Max = 753,
    SelteNor_Thailand = 800,
    iOS_SelteNor_Thailand_Max = 801,
    SelteNor_Thailand_GooglePlay = 850,
    SelteNor_Thailand_ThirdParty = 851,
    Android_SelteNor_Thailand_Max = 852,
    SelteNor_English = 900,
    iOS_SelteNor_English_Max = 901,
    SelteNor_English_GooglePlay = 950,
    SelteNor_English_ThirdParty = 951,
    Android_SelteNor_English_Max = 952,
    SelteNor_Kakao_GooglePlay = 1000,
    SelteNor_Kakao_TSTORE = 1001,
    SelteNor_Kakao_KT = 1002,
    SelteNor_Kakao_Naver = 1003,
    SelteNor_Kakao_Kakao = 1004,
    Android_SelteNor_Kakao_Max = 1005,
    AlveTo_Overseas_AppStore = 1100,
    AlveTo_Overseas_GooglePlay = 1150,
    AlveTo_Overseas_Max = 1151,
    CAH_America_AppStore = 1200,
    CAH_America_GooglePlay = 1250,
    CAH_America_Max = 1251,
    SelteNor_LINE_GooglePlay = 1300,
    SelteNor_LINE_Max = 1301,
    CR_Japanese_AppStore = 1400,
    CR_Japanese_Max = 1401,
    SelteNor_Vietnam = 1500,
    iOS_SelteNor_Vietnam_Max = 1501,
    SelteNor_Vietnam_GooglePlay = 1550,
    SelteNor_Vietnam_GPCBT = 1551,
    Android_SelteNor_Vietnam_Max = 1552,
    SelteNor_Dsm_GooglePlay = 1575,
    SelteNor_DsmNew_GooglePlay = 1576,
    SelteNor_Dsm3_GooglePlay = 1577,
    SelteNor_Dsm_Max = 1578,
    HRG_US_Appstore = 1600,
    HRG_US_Googleplay = 1650,
    HRG_US_Max = 1651
}

/// <summary>
/// Implicit values start at 1, so SdkSubmitExtendedData is 52; appending keeps existing values, but
/// inserting earlier renumbers every later member.
/// </summary>
public enum SdkExtensionMethod
{
    FlGamePayStatistics = 1,
    Testin_Included,
    Testin_InitCrashHelper,
    HasGoogleService,
    GooglePlusLogin,
    IsGoogleServiceAvailable,
    DisplayAchievement,
    UnlockAchievement,
    SdkInheritInput,
    SdkInheritSet,
    SdkCustomEvent1,
    SdkCustomEvent2,
    SdkCustomEvent3,
    SdkCustomEvent4,
    SdkCustomEvent5,
    SdkCustomEvent6,
    HasFacebook,
    FacebookPublishFeed,
    FacebookSendRequest,
    KlKakaoCheckUserState,
    KlKakaoUnRegister,
    KlKakaoRecoveryUserInfo,
    KlKakaoGetFriends,
    KlKakaoDoGiftRequestAction,
    KlKakaoDoGiftResponseAction,
    KlKakaoGetGiftActions,
    KlKakaoInviteFriend,
    KlKakaoGetUserInfo,
    KlKakaoUpdateUserInfo,
    KlKakaoTryGame,
    KlKakaoSendMessage,
    InitAppStorePayment,
    SdkOnDestroy,
    KlLineLoginValidityCheck,
    KlLineGetAppFriends,
    KlLineGetInvitableFriends,
    KlLineGetInviteFriend,
    KlLineSendGift,
    KlLineReceiveGift,
    GetPushToken,
    GotyeSdkApi,
    CnAndroidSdkEnterGame,
    FacebookShareLink,
    FacebookAppInviteFriends,
    SNSBindFacebook,
    SNSBindGooleplus,
    SNSBindTwitter,
    SNSIsFacebookLogined,
    SNSIsGooglePlusLogined,
    SNSIsFacebookFriendInitved,
    SdkSubmitPlayerInfo,
    SdkSubmitExtendedData
}

public enum ServerGroupType
{
    SGT_LAN,
    SGT_WAN
}

/// <summary>
/// Explicit values run 0 to 40 with no gaps, grouped by prefix: UNIT_ 0 to 13, CAM_ 14 to 19, BT_
/// 20 to 28, CC_BT_ 29 to 31 and CC_ 32 to 39, then UNIT_SID_NULL as the highest at 40. The default
/// value 0 is therefore UNIT_SID_ATTACK_APPROACH, not the null state.
/// </summary>
public enum StateID
{
    UNIT_SID_ATTACK_APPROACH = 0,
    UNIT_SID_ATTACK = 1,
    UNIT_SID_ATTACK_LONGDISTANCE = 2,
    UNIT_SID_IDLE = 3,
    UNIT_SID_MOVE = 4,
    UNIT_SID_FOLLOW = 5,
    UNIT_SID_DEATH = 6,
    UNIT_SID_CHASE = 7,
    UNIT_SID_ESCAPE = 8,
    UNIT_SID_ATTACK_IDLE = 9,
    UNIT_SID_WIN = 10,
    UNIT_SID_SUFFER_TUJI = 11,
    UNIT_SID_SUFFER_YINGJI = 12,
    UNIT_SID_SUFFER_TRAP = 13,
    CAM_SID_NORMAL = 14,
    CAM_SID_SWITCH_CLOSETO_WARRIOR = 15,
    CAM_SID_SHOWINFO = 16,
    CAM_SID_SWITCH_GLOBALVIEW = 17,
    CAM_SID_STAY_IN_GLOBALVIEW = 18,
    CAM_SID_SWITCH_TONORMAL = 19,
    BT_SID_SHOW_AROUND = 20,
    BT_SID_FIGHTING = 21,
    BT_SID_RESULT = 22,
    BT_SID_LOTTERY = 23,
    BT_SID_BATTLE_START_CONVERSATION = 24,
    BT_SID_BATTLE_END_CONVERSATION = 25,
    BT_SID_ENCOURAGE = 26,
    BT_SID_ACTIVITY = 27,
    BT_SID_EXIT = 28,
    CC_BT_SID_SHOW_AROUND = 29,
    CC_BT_SID_FIGHTING = 30,
    CC_BT_SID_FINISH = 31,
    CC_SID_IDLE = 32,
    CC_SID_MOVE = 33,
    CC_SID_ATTACK = 34,
    CC_SID_FOLLOW = 35,
    CC_SID_DIE = 36,
    CC_SID_CLIMBUP = 37,
    CC_SID_CLIMBDOWN = 38,
    CC_SID_BORN = 39,
    UNIT_SID_NULL = 40
}

/// <summary>
/// Stages are numbered 0 to 3 in declared order, so the default is STAGE_BID, not STAGE_IDLE.
/// </summary>
public enum guild_war_stage
{
    STAGE_BID,
    STAGE_ROUND_DEPLOY,
    STAGE_ROUND_BATTLE,
    STAGE_IDLE
}

/// <summary>
/// BIG_IN_FRONT is 0 and therefore the default ordering.
/// </summary>
public enum SORT_ORDER_TYPE
{
    BIG_IN_FRONT,
    SML_IN_FRONT
}
