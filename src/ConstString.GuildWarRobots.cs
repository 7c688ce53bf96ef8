/*
 * Exposes a fixed set of read-only static string properties on ConstString, each of which passes
 * its own name, as a string literal, to Lan and returns whatever Lan gives back. Nothing is cached
 * in these getters, so every read makes a fresh Lan call and reflects what Lan returns at that
 * moment. Callers refer to a text by property name instead of typing the key literal. A reference
 * to a property that does not exist fails to compile, while the key itself lives only in the
 * literal inside each getter. The properties share no state with one another and need no call
 * order.
 */
using UnityEngine;
public static partial class ConstString
{
    #region 中文自动产生
    /// <summary>
    /// Every entry below follows this pattern. The literal handed to Lan is the property name
    /// copied character for character. The tab before the closing parenthesis lies outside the
    /// quotes, so it is not part of the key. For example, reading UI_Robot_NoticeBlood calls Lan
    /// with exactly "UI_Robot_NoticeBlood".
    /// </summary>
    public static string UI_Robot_NoticeBlood	{get{return Lan("UI_Robot_NoticeBlood"	);}}
    /// <summary>
    /// Being getter-only, the property cannot be assigned. Each read calls Lan again, so a caller
    /// that wants one fixed copy of the text has to keep the returned string itself.
    /// </summary>
    public static string UI_FiveCard_CostPrompt	{get{return Lan("UI_FiveCard_CostPrompt"	);}}
    public static string UI_Weapon_UpgradeNotice	{get{return Lan("UI_Weapon_UpgradeNotice"	);}}
    public static string UI_Tips_PassiveSkill	{get{return Lan("UI_Tips_PassiveSkill"	);}}
    public static string UI_Tips_Skill	{get{return Lan("UI_Tips_Skill"	);}}
    public static string UI_CardDetail_SkillDesc	{get{return Lan("UI_CardDetail_SkillDesc"	);}}
    /// <summary>
    /// The key spells Advacne exactly as the property does. Renaming the property leaves this
    /// literal untouched, and editing the literal changes the key sent to Lan, so the two are kept
    /// in step only by hand.
    /// </summary>
    public static string UI_CardAdvacne_WarriorDesc	{get{return Lan("UI_CardAdvacne_WarriorDesc"	);}}
    public static string UI_Robot_TotalBlood	{get{return Lan("UI_Robot_TotalBlood"	);}}
    public static string UI_Card_AdvanceConfirm	{get{return Lan("UI_Card_AdvanceConfirm"	);}}
    /// <summary>
    /// Keys in this file mix casing styles, such as UI_ROBOT_ here and UI_Robot_ just above. Each
    /// literal keeps its own property's casing, so UI_ROBOT_NHITDOUBLE and a name like
    /// UI_Robot_NHitDouble would be two different strings passed to Lan.
    /// </summary>
    public static string UI_ROBOT_NHITDOUBLE	{get{return Lan("UI_ROBOT_NHITDOUBLE"	);}}
    public static string UI_ROBOT_HITDOUBLE	{get{return Lan("UI_ROBOT_HITDOUBLE"	);}}
    public static string UI_ROBOT_GETBLOOD	{get{return Lan("UI_ROBOT_GETBLOOD"	);}}
    public static string UI_ROBOT_GETCARDSOUL	{get{return Lan("UI_ROBOT_GETCARDSOUL"	);}}
    public static string UI_ROBOT_GETBLOODANDSOUL	{get{return Lan("UI_ROBOT_GETBLOODANDSOUL"	);}}
    /// <summary>
    /// WORD1 to WORD10 are ten separate properties, not an indexed collection. Nothing in this
    /// class selects one by number. Extending the series means declaring UI_ROBOT_WORD11 with its
    /// own matching literal.
    /// </summary>
    public static string UI_ROBOT_WORD1	{get{return Lan("UI_ROBOT_WORD1"	);}}
    public static string UI_ROBOT_WORD2	{get{return Lan("UI_ROBOT_WORD2"	);}}
    public static string UI_ROBOT_WORD3	{get{return Lan("UI_ROBOT_WORD3"	);}}
    public static string UI_ROBOT_WORD4	{get{return Lan("UI_ROBOT_WORD4"	);}}
    public static string UI_ROBOT_WORD5	{get{return Lan("UI_ROBOT_WORD5"	);}}
    public static string UI_ROBOT_WORD6	{get{return Lan("UI_ROBOT_WORD6"	);}}
    public static string UI_ROBOT_WORD7	{get{return Lan("UI_ROBOT_WORD7"	);}}
    public static string UI_ROBOT_WORD8	{get{return Lan("UI_ROBOT_WORD8"	);}}
    public static string UI_ROBOT_WORD9	{get{return Lan("UI_ROBOT_WORD9"	);}}
    public static string UI_ROBOT_WORD10	{get{return Lan("UI_ROBOT_WORD10"	);}}
    /// <summary>
    /// Mixed case inside a single name, Robot followed by BLOODRANK, is carried into the key
    /// unchanged.
    /// </summary>
    public static string UI_Robot_BLOODRANK	{get{return Lan("UI_Robot_BLOODRANK"	);}}
    public static string UI_ROBOT_COST_NOPROMPT	{get{return Lan("UI_ROBOT_COST_NOPROMPT"	);}}
    public static string UI_ROBOT_COST_PROMPT	{get{return Lan("UI_ROBOT_COST_PROMPT"	);}}
    public static string UI_ROBOT_NOHAMMER	{get{return Lan("UI_ROBOT_NOHAMMER"	);}}
    public static string UI_ROBOT_GOTHAMMER	{get{return Lan("UI_ROBOT_GOTHAMMER"	);}}
    public static string UI_ROBOT_GEAR_NOTENOUGH	{get{return Lan("UI_ROBOT_GEAR_NOTENOUGH"	);}}
    public static string UI_ROBOT_NOTINTIME	{get{return Lan("UI_ROBOT_NOTINTIME"	);}}
    public static string UI_ROBOT_HAMMERNOTENOUGH	{get{return Lan("UI_ROBOT_HAMMERNOTENOUGH"	);}}
    /// <summary>
    /// Not every key carries the UI_ prefix. ButtonFilter, GameAipai, Res_Desc and the CardBrowse_
    /// entries pass their bare names, because these getters add no prefix of their own.
    /// </summary>
    public static string ButtonFilter	{get{return Lan("ButtonFilter"	);}}
    public static string UI_BUDUI_NotSelect	{get{return Lan("UI_BUDUI_NotSelect"	);}}
    public static string UI_BuiDui_Title_BaseAtt	{get{return Lan("UI_BuiDui_Title_BaseAtt"	);}}
    public static string UI_BuiDui_Title_Stone	{get{return Lan("UI_BuiDui_Title_Stone"	);}}
    public static string UI_BuiDui_Title_Skill	{get{return Lan("UI_BuiDui_Title_Skill"	);}}
    public static string UI_BuiDui_Title_PassiveSkill	{get{return Lan("UI_BuiDui_Title_PassiveSkill"	);}}
    public static string UI_BuiDui_Title_Recommend	{get{return Lan("UI_BuiDui_Title_Recommend"	);}}
    public static string UI_BuiDui_Upgrade	{get{return Lan("UI_BuiDui_Upgrade"	);}}
    public static string UI_BuiDui_EquipeWeapon	{get{return Lan("UI_BuiDui_EquipeWeapon"	);}}
    /// <summary>
    /// UI_ROBOT_NOSELECT and UI_BUDUI_NotSelect are distinct properties with distinct literals, so
    /// reading one never yields the key of the other.
    /// </summary>
    public static string UI_ROBOT_NOSELECT	{get{return Lan("UI_ROBOT_NOSELECT"	);}}
    public static string UI_Weapon_AutoSelectDesc	{get{return Lan("UI_Weapon_AutoSelectDesc"	);}}
    public static string UI_Weapon_RecastDesc	{get{return Lan("UI_Weapon_RecastDesc"	);}}
    public static string UI_Weapon_RecastMetr	{get{return Lan("UI_Weapon_RecastMetr"	);}}
    public static string UI_Weapon_UpgradeNeed	{get{return Lan("UI_Weapon_UpgradeNeed"	);}}
    public static string UI_Weapon_SuccessPoint	{get{return Lan("UI_Weapon_SuccessPoint"	);}}
    public static string UI_Weapon_Decompose	{get{return Lan("UI_Weapon_Decompose"	);}}
    public static string UI_Weapon_Operation	{get{return Lan("UI_Weapon_Operation"	);}}
    public static string UI_Filter_All	{get{return Lan("UI_Filter_All"	);}}
    public static string UI_Weapon_QiangHua	{get{return Lan("UI_Weapon_QiangHua"	);}}
    public static string UI_Weapon_RecastSuccess	{get{return Lan("UI_Weapon_RecastSuccess"	);}}
    public static string UI_Weapon_SkillDescCur	{get{return Lan("UI_Weapon_SkillDescCur"	);}}
    public static string UI_Weapon_SkillDescNext	{get{return Lan("UI_Weapon_SkillDescNext"	);}}
    public static string UI_Budui_CurZhenrong	{get{return Lan("UI_Budui_CurZhenrong"	);}}
    public static string UI_Friend_RefuseFriend	{get{return Lan("UI_Friend_RefuseFriend"	);}}
    public static string UI_Store_GearDesc	{get{return Lan("UI_Store_GearDesc"	);}}
    public static string UI_ROBOT_HITROBOT	{get{return Lan("UI_ROBOT_HITROBOT"	);}}
    public static string UI_ROBOT_SELECTCOUNT	{get{return Lan("UI_ROBOT_SELECTCOUNT"	);}}
    public static string UI_Budui_NoWeapon	{get{return Lan("UI_Budui_NoWeapon"	);}}
    public static string UI_Budui_NotOpen	{get{return Lan("UI_Budui_NotOpen"	);}}
    /// <summary>
    /// NoticeBlood1 to NoticeBlood4 sit beside the unnumbered UI_Robot_NoticeBlood declared at the
    /// top of the region. That bare name is its own key, not an alias for any numbered entry.
    /// </summary>
    public static string UI_Robot_NoticeBlood1	{get{return Lan("UI_Robot_NoticeBlood1"	);}}
    public static string UI_Robot_NoticeBlood2	{get{return Lan("UI_Robot_NoticeBlood2"	);}}
    public static string UI_Robot_NoticeBlood3	{get{return Lan("UI_Robot_NoticeBlood3"	);}}
    public static string UI_Robot_NoticeBlood4	{get{return Lan("UI_Robot_NoticeBlood4"	);}}
    public static string GameAipai	{get{return Lan("GameAipai"	);}}
    public static string UI_NameWithKuang	{get{return Lan("UI_NameWithKuang"	);}}
    /// <summary>
    /// The ROBOTBLOOD messages use a two-level suffix. MSG1 has no second index, MSG2 runs 1 to 8,
    /// MSG3 runs 1 to 4 and MSG4 runs 1 to 2. So UI_ROBOTBLOOD_MSG2_8 exists, while a reference to
    /// UI_ROBOTBLOOD_MSG3_5 would fail to compile.
    /// </summary>
    public static string UI_ROBOTBLOOD_MSG1	{get{return Lan("UI_ROBOTBLOOD_MSG1"	);}}
    public static string UI_ROBOTBLOOD_MSG2_1	{get{return Lan("UI_ROBOTBLOOD_MSG2_1"	);}}
    public static string UI_ROBOTBLOOD_MSG2_2	{get{return Lan("UI_ROBOTBLOOD_MSG2_2"	);}}
    public static string UI_ROBOTBLOOD_MSG2_3	{get{return Lan("UI_ROBOTBLOOD_MSG2_3"	);}}
    public static string UI_ROBOTBLOOD_MSG2_4	{get{return Lan("UI_ROBOTBLOOD_MSG2_4"	);}}
    public static string UI_ROBOTBLOOD_MSG2_5	{get{return Lan("UI_ROBOTBLOOD_MSG2_5"	);}}
    public static string UI_ROBOTBLOOD_MSG2_6	{get{return Lan("UI_ROBOTBLOOD_MSG2_6"	);}}
    public static string UI_ROBOTBLOOD_MSG2_7	{get{return Lan("UI_ROBOTBLOOD_MSG2_7"	);}}
    public static string UI_ROBOTBLOOD_MSG2_8	{get{return Lan("UI_ROBOTBLOOD_MSG2_8"	);}}
    public static string UI_ROBOTBLOOD_MSG3_1	{get{return Lan("UI_ROBOTBLOOD_MSG3_1"	);}}
    public static string UI_ROBOTBLOOD_MSG3_2	{get{return Lan("UI_ROBOTBLOOD_MSG3_2"	);}}
    public static string UI_ROBOTBLOOD_MSG3_3	{get{return Lan("UI_ROBOTBLOOD_MSG3_3"	);}}
    public static string UI_ROBOTBLOOD_MSG3_4	{get{return Lan("UI_ROBOTBLOOD_MSG3_4"	);}}
    public static string UI_ROBOTBLOOD_MSG4_1	{get{return Lan("UI_ROBOTBLOOD_MSG4_1"	);}}
    public static string UI_ROBOTBLOOD_MSG4_2	{get{return Lan("UI_ROBOTBLOOD_MSG4_2"	);}}
    public static string UI_Weapon_GoDispatch	{get{return Lan("UI_Weapon_GoDispatch"	);}}
    public static string UI_Weapon_DispatchNotOpen	{get{return Lan("UI_Weapon_DispatchNotOpen"	);}}
    public static string UI_ROBOT_HAVE	{get{return Lan("UI_ROBOT_HAVE"	);}}
    /// <summary>
    /// The USELESSWORD series puts an underscore before its number (UI_ROBOT_USELESSWORD_1), unlike
    /// the WORD series (UI_ROBOT_WORD1). The two cannot be swapped by changing only the prefix, and
    /// each of the ten is a separate property.
    /// </summary>
    public static string UI_ROBOT_USELESSWORD_1	{get{return Lan("UI_ROBOT_USELESSWORD_1"	);}}
    public static string UI_ROBOT_USELESSWORD_2	{get{return Lan("UI_ROBOT_USELESSWORD_2"	);}}
    public static string UI_ROBOT_USELESSWORD_3	{get{return Lan("UI_ROBOT_USELESSWORD_3"	);}}
    public static string UI_ROBOT_USELESSWORD_4	{get{return Lan("UI_ROBOT_USELESSWORD_4"	);}}
    public static string UI_ROBOT_USELESSWORD_5	{get{return Lan("UI_ROBOT_USELESSWORD_5"	);}}
    public static string UI_ROBOT_USELESSWORD_6	{get{return Lan("UI_ROBOT_USELESSWORD_6"	);}}
    public static string UI_ROBOT_USELESSWORD_7	{get{return Lan("UI_ROBOT_USELESSWORD_7"	);}}
    public static string UI_ROBOT_USELESSWORD_8	{get{return Lan("UI_ROBOT_USELESSWORD_8"	);}}
    public static string UI_ROBOT_USELESSWORD_9	{get{return Lan("UI_ROBOT_USELESSWORD_9"	);}}
    public static string UI_ROBOT_USELESSWORD_10	{get{return Lan("UI_ROBOT_USELESSWORD_10"	);}}
    /// <summary>
    /// Like every getter here, this one takes no arguments. Any placeholder values a caller needs
    /// inside the returned text must be supplied by the caller after the read.
    /// </summary>
    public static string UI_CanNot_ClickFast	{get{return Lan("UI_CanNot_ClickFast"	);}}
    public static string UI_Card_CanNotAdvance	{get{return Lan("UI_Card_CanNotAdvance"	);}}
    public static string UI_LOTTERYMODE_PROMPT	{get{return Lan("UI_LOTTERYMODE_PROMPT"	);}}
    public static string UI_ROBOT_DECGOT	{get{return Lan("UI_ROBOT_DECGOT"	);}}
    public static string UI_ROBOT_GODISPATCH	{get{return Lan("UI_ROBOT_GODISPATCH"	);}}
    public static string UI_Resource_Hammer	{get{return Lan("UI_Resource_Hammer"	);}}
    public static string UI_Resource_Gear	{get{return Lan("UI_Resource_Gear"	);}}
    public static string UI_Resource_TodayBeatCount	{get{return Lan("UI_Resource_TodayBeatCount"	);}}
    public static string UI_Budui_Advance	{get{return Lan("UI_Budui_Advance"	);}}
    public static string UI_CharInfo_Challenge	{get{return Lan("UI_CharInfo_Challenge"	);}}
    public static string UI_Login_New	{get{return Lan("UI_Login_New"	);}}
    public static string UI_FiveCard_OpenAll	{get{return Lan("UI_FiveCard_OpenAll"	);}}
    public static string UI_FiveCard_BuyMore	{get{return Lan("UI_FiveCard_BuyMore"	);}}
    /// <summary>
    /// ServerState1 to ServerState4 are four separate keys, with no entry numbered 0 or 5.
    /// </summary>
    public static string UI_Login_ServerState1	{get{return Lan("UI_Login_ServerState1"	);}}
    public static string UI_Login_ServerState2	{get{return Lan("UI_Login_ServerState2"	);}}
    public static string UI_Login_ServerState3	{get{return Lan("UI_Login_ServerState3"	);}}
    public static string UI_Login_ServerState4	{get{return Lan("UI_Login_ServerState4"	);}}
    public static string UI_Weapon_Max	{get{return Lan("UI_Weapon_Max"	);}}
    public static string UI_NOT_ENOUGH	{get{return Lan("UI_NOT_ENOUGH"	);}}
    public static string CardBrowse_RarityNormal	{get{return Lan("CardBrowse_RarityNormal"	);}}
    public static string CardBrowse_RarityMaterial	{get{return Lan("CardBrowse_RarityMaterial"	);}}
    /// <summary>
    /// The capital E in YEllow appears in both the property name and the literal, so the key keeps
    /// that casing.
    /// </summary>
    public static string UI_YEllowBattle_Name	{get{return Lan("UI_YEllowBattle_Name"	);}}
    public static string UI_Budui_NotUsingPlan	{get{return Lan("UI_Budui_NotUsingPlan"	);}}
    public static string UI_Budui_UsingPlan	{get{return Lan("UI_Budui_UsingPlan"	);}}
    public static string UI_Budui_Using	{get{return Lan("UI_Budui_Using"	);}}
    public static string UI_Budui_BuZhen	{get{return Lan("UI_Budui_BuZhen"	);}}
    public static string UI_Budui_ChangePlan_Confirm	{get{return Lan("UI_Budui_ChangePlan_Confirm"	);}}
    /// <summary>
    /// Plan1 to Plan3 are three fixed properties. A fourth plan text would need a new property and
    /// literal of its own.
    /// </summary>
    public static string UI_Budui_Plan1	{get{return Lan("UI_Budui_Plan1"	);}}
    public static string UI_Budui_Plan2	{get{return Lan("UI_Budui_Plan2"	);}}
    public static string UI_Budui_Plan3	{get{return Lan("UI_Budui_Plan3"	);}}
    public static string Res_Desc	{get{return Lan("Res_Desc"	);}}
    public static string UI_Challenge_NeverFight	{get{return Lan("UI_Challenge_NeverFight"	);}}
    public static string UI_Challenge_MaxLevelIndex	{get{return Lan("UI_Challenge_MaxLevelIndex"	);}}
    public static string UI_Challenge_LevelDropItem	{get{return Lan("UI_Challenge_LevelDropItem"	);}}
    public static string UI_Challenge_Repeat	{get{return Lan("UI_Challenge_Repeat"	);}}
    public static string UI_Challenge_CountNotEnough	{get{return Lan("UI_Challenge_CountNotEnough"	);}}
    public static string UI_Challenge_CannotRepeat	{get{return Lan("UI_Challenge_CannotRepeat"	);}}
    public static string UI_Smriti_NotChange	{get{return Lan("UI_Smriti_NotChange"	);}}
    public static string UI_Smriti_Desc	{get{return Lan("UI_Smriti_Desc"	);}}
    public static string UI_Smriti_NotUse	{get{return Lan("UI_Smriti_NotUse"	);}}
    public static string UI_Smriti_Use	{get{return Lan("UI_Smriti_Use"	);}}
    public static string UI_Smriti_SelectWeaponL	{get{return Lan("UI_Smriti_SelectWeaponL"	);}}
    public static string UI_Smriti_SelectWeaponR	{get{return Lan("UI_Smriti_SelectWeaponR"	);}}
    public static string UI_Smriti_SelectWeaponRFirst	{get{return Lan("UI_Smriti_SelectWeaponRFirst"	);}}
    public static string UI_Smriti_SelectWeaponLFirst	{get{return Lan("UI_Smriti_SelectWeaponLFirst"	);}}
    public static string UI_Smriti_CardName	{get{return Lan("UI_Smriti_CardName"	);}}
    public static string UI_Smriti_TitleCard	{get{return Lan("UI_Smriti_TitleCard"	);}}
    public static string UI_Smriti_TitleWeapon	{get{return Lan("UI_Smriti_TitleWeapon"	);}}
    public static string UI_SmritiWeapon_Desc	{get{return Lan("UI_SmritiWeapon_Desc"	);}}
    public static string UI_Robot_ServerName	{get{return Lan("UI_Robot_ServerName"	);}}
    public static string UI_Smirit_Confirm	{get{return Lan("UI_Smirit_Confirm"	);}}
    public static string UI_AdvStar_Desc	{get{return Lan("UI_AdvStar_Desc"	);}}
    public static string UI_Guild_MemberTitle	{get{return Lan("UI_Guild_MemberTitle"	);}}
    /// <summary>
    /// The trailing underscore is part of both the name and the key. Dropping it from the literal
    /// changes what Lan receives, and dropping it from the name breaks every reference at compile
    /// time.
    /// </summary>
    public static string UI_Guild_DescTitle_	{get{return Lan("UI_Guild_DescTitle_"	);}}
    /// <summary>
    /// Robet is spelled the same way in the name and in the key.
    /// </summary>
    public static string UI_Robet_Title01	{get{return Lan("UI_Robet_Title01"	);}}
    public static string UI_Guild_War_Gongxian	{get{return Lan("UI_Guild_War_Gongxian"	);}}
    public static string UI_Guild_War_Rongyu	{get{return Lan("UI_Guild_War_Rongyu"	);}}
    public static string UI_Guild_War_Battle_Num	{get{return Lan("UI_Guild_War_Battle_Num"	);}}
    public static string UI_WeaponSmritiNotice	{get{return Lan("UI_WeaponSmritiNotice"	);}}
    public static string UI_GuildWar_Rank	{get{return Lan("UI_GuildWar_Rank"	);}}
    public static string UI_GuildWar_Leader	{get{return Lan("UI_GuildWar_Leader"	);}}
    /// <summary>
    /// State01 to State04 use two-digit, zero-padded suffixes, so UI_GuildWar_State1 does not
    /// exist. The unsuffixed UI_GuildWar_State declared further down is a separate key.
    /// </summary>
    public static string UI_GuildWar_State01	{get{return Lan("UI_GuildWar_State01"	);}}
    public static string UI_GuildWar_State02	{get{return Lan("UI_GuildWar_State02"	);}}
    public static string UI_GuildWar_State03	{get{return Lan("UI_GuildWar_State03"	);}}
    public static string UI_GuildWar_State04	{get{return Lan("UI_GuildWar_State04"	);}}
    public static string UI_GuildWar_EndBid	{get{return Lan("UI_GuildWar_EndBid"	);}}
    /// <summary>
    /// Notice01 to Notice03 are declared here and Notice04 to Notice06 come after the ticket and
    /// confirm entries. Declaration order has no effect, because each property is independent.
    /// </summary>
    public static string UI_GuildWar_Notice01	{get{return Lan("UI_GuildWar_Notice01"	);}}
    public static string UI_GuildWar_Notice02	{get{return Lan("UI_GuildWar_Notice02"	);}}
    public static string UI_GuildWar_Notice03	{get{return Lan("UI_GuildWar_Notice03"	);}}
    /// <summary>
    /// Ticekt is kept as spelled in both name and key. UI_GuildInfo_Ticekt below uses the same
    /// spelling under a different prefix and is a different key.
    /// </summary>
    public static string UI_GuildWar_Ticekt	{get{return Lan("UI_GuildWar_Ticekt"	);}}
    public static string UI_GuildWar_ConfirmBtn	{get{return Lan("UI_GuildWar_ConfirmBtn"	);}}
    public static string UI_GuildWar_Notice04	{get{return Lan("UI_GuildWar_Notice04"	);}}
    public static string UI_GuildWar_Notice05	{get{return Lan("UI_GuildWar_Notice05"	);}}
    public static string UI_GuildWar_Notice06	{get{return Lan("UI_GuildWar_Notice06"	);}}
    public static string UI_GuildWar_JoinContidition	{get{return Lan("UI_GuildWar_JoinContidition"	);}}
    public static string UI_GuildWar_JoinBattle	{get{return Lan("UI_GuildWar_JoinBattle"	);}}
    public static string UI_GuildWar_State	{get{return Lan("UI_GuildWar_State"	);}}
    public static string UI_GuildWar_WatchBattle	{get{return Lan("UI_GuildWar_WatchBattle"	);}}
    public static string UI_Card_Filter_Use	{get{return Lan("UI_Card_Filter_Use"	);}}
    public static string UI_GuildInfo_Ticekt	{get{return Lan("UI_GuildInfo_Ticekt"	);}}
    /// <summary>
    /// ConfirmBtn01 is separate from the unsuffixed UI_GuildWar_ConfirmBtn above, which is not an
    /// entry 00.
    /// </summary>
    public static string UI_GuildWar_ConfirmBtn01	{get{return Lan("UI_GuildWar_ConfirmBtn01"	);}}
    /// <summary>
    /// NewsInfo01 to NewsInfo09 are nine two-digit keys, so a tenth would be NewsInfo10 under this
    /// padding.
    /// </summary>
    public static string UI_GuildWar_NewsInfo01	{get{return Lan("UI_GuildWar_NewsInfo01"	);}}
    public static string UI_GuildWar_NewsInfo02	{get{return Lan("UI_GuildWar_NewsInfo02"	);}}
    public static string UI_GuildWar_NewsInfo03	{get{return Lan("UI_GuildWar_NewsInfo03"	);}}
    public static string UI_GuildWar_NewsInfo04	{get{return Lan("UI_GuildWar_NewsInfo04"	);}}
    public static string UI_GuildWar_NewsInfo05	{get{return Lan("UI_GuildWar_NewsInfo05"	);}}
    public static string UI_GuildWar_NewsInfo06	{get{return Lan("UI_GuildWar_NewsInfo06"	);}}
    public static string UI_GuildWar_NewsInfo07	{get{return Lan("UI_GuildWar_NewsInfo07"	);}}
    public static string UI_GuildWar_NewsInfo08	{get{return Lan("UI_GuildWar_NewsInfo08"	);}}
    public static string UI_GuildWar_NewsInfo09	{get{return Lan("UI_GuildWar_NewsInfo09"	);}}
    public static string UI_GuildWar_Level	{get{return Lan("UI_GuildWar_Level"	);}}
    public static string UI_GuildWar_Server	{get{return Lan("UI_GuildWar_Server"	);}}
    public static string UI_GuildWar_DoBid_Confirm	{get{return Lan("UI_GuildWar_DoBid_Confirm"	);}}
    public static string UI_GuildWar_DoBid_NotEnough	{get{return Lan("UI_GuildWar_DoBid_NotEnough"	);}}
    /// <summary>
    /// Info_1 to Info_6 are interleaved with Info_New_1 and Info_New_2, which are declared between
    /// Info_2 and Info_3. The New pair are separate names, not Info_7 and Info_8.
    /// </summary>
    public static string UI_GuildWar_Info_1	{get{return Lan("UI_GuildWar_Info_1"	);}}
    public static string UI_GuildWar_Info_2	{get{return Lan("UI_GuildWar_Info_2"	);}}
    public static string UI_GuildWar_Info_New_1	{get{return Lan("UI_GuildWar_Info_New_1"	);}}
    public static string UI_GuildWar_Info_New_2	{get{return Lan("UI_GuildWar_Info_New_2"	);}}
    public static string UI_GuildWar_Info_3	{get{return Lan("UI_GuildWar_Info_3"	);}}
    public static string UI_GuildWar_Info_4	{get{return Lan("UI_GuildWar_Info_4"	);}}
    public static string UI_GuildWar_Info_5	{get{return Lan("UI_GuildWar_Info_5"	);}}
    public static string UI_GuildWar_Info_6	{get{return Lan("UI_GuildWar_Info_6"	);}}
    /// <summary>
    /// The GlobalWar group has only Info_1, Info_2, Info_New_1 and Info_New_2. Unlike the GuildWar
    /// group, it has no entries 3 to 6.
    /// </summary>
    public static string UI_GlobalWar_Info_1	{get{return Lan("UI_GlobalWar_Info_1"	);}}
    public static string UI_GlobalWar_Info_2	{get{return Lan("UI_GlobalWar_Info_2"	);}}
    public static string UI_GlobalWar_Info_New_1	{get{return Lan("UI_GlobalWar_Info_New_1"	);}}
    public static string UI_GlobalWar_Info_New_2	{get{return Lan("UI_GlobalWar_Info_New_2"	);}}
    public static string UI_GuildWar_WatchNotStart	{get{return Lan("UI_GuildWar_WatchNotStart"	);}}
    public static string UI_GuildWar_Troops_Count	{get{return Lan("UI_GuildWar_Troops_Count"	);}}
    public static string UI_WorldCup_Desc	{get{return Lan("UI_WorldCup_Desc"	);}}
    public static string UI_LotWeaponDesc01	{get{return Lan("UI_LotWeaponDesc01"	);}}
    public static string UI_ConquereTime	{get{return Lan("UI_ConquereTime"	);}}
    public static string UI_MWeapon_Filter_Level	{get{return Lan("UI_MWeapon_Filter_Level"	);}}
    /// <summary>
    /// Occupy, Occupy_Lost and Occupy_Success are three independent keys. The suffixed ones do not
    /// derive from the bare one.
    /// </summary>
    public static string UI_GuildWar_Occupy	{get{return Lan("UI_GuildWar_Occupy"	);}}
    public static string UI_GuildWar_Occupy_Lost	{get{return Lan("UI_GuildWar_Occupy_Lost"	);}}
    public static string UI_GuildWar_Occupy_Success	{get{return Lan("UI_GuildWar_Occupy_Success"	);}}
    public static string UI_GuildWar_Title	{get{return Lan("UI_GuildWar_Title"	);}}
    /// <summary>
    /// Tired and Tired_Content use the UI_Guild_ prefix rather than UI_GuildWar_, and the literal
    /// follows the name exactly.
    /// </summary>
    public static string UI_Guild_Tired	{get{return Lan("UI_Guild_Tired"	);}}
    public static string UI_Guild_Tired_Content	{get{return Lan("UI_Guild_Tired_Content"	);}}
    public static string UI_GuildWar_ContinueAttack	{get{return Lan("UI_GuildWar_ContinueAttack"	);}}
    public static string UI_GuildWar_MyGuild	{get{return Lan("UI_GuildWar_MyGuild"	);}}
    public static string UI_GuildWar_TargetGuild	{get{return Lan("UI_GuildWar_TargetGuild"	);}}
    public static string UI_GuildWar_RedGuild	{get{return Lan("UI_GuildWar_RedGuild"	);}}
    public static string UI_GuildWar_BlueGuild	{get{return Lan("UI_GuildWar_BlueGuild"	);}}
    public static string UI_GuildWar_BuildingPoint	{get{return Lan("UI_GuildWar_BuildingPoint"	);}}
    public static string UI_GuildWar_MoveToHome	{get{return Lan("UI_GuildWar_MoveToHome"	);}}
    public static string UI_GuildWar_AtHome	{get{return Lan("UI_GuildWar_AtHome"	);}}
    public static string UI_GuildWar_DefenceAt	{get{return Lan("UI_GuildWar_DefenceAt"	);}}
    public static string UI_GuildWar_KilledEnemy	{get{return Lan("UI_GuildWar_KilledEnemy"	);}}
    public static string UI_GuildWar_DeadToHome	{get{return Lan("UI_GuildWar_DeadToHome"	);}}
    public static string UI_GuildWar_UseOut	{get{return Lan("UI_GuildWar_UseOut"	);}}
    public static string UI_GuildWar_Quit	{get{return Lan("UI_GuildWar_Quit"	);}}
    /// <summary>
    /// Other1 and Other2 carry single-digit suffixes without padding, unlike the State and Notice
    /// series above.
    /// </summary>
    public static string UI_GuildWar_Other1	{get{return Lan("UI_GuildWar_Other1"	);}}
    public static string UI_GuildWar_Other2	{get{return Lan("UI_GuildWar_Other2"	);}}
    public static string UI_GuildWar_Buy	{get{return Lan("UI_GuildWar_Buy"	);}}
    public static string UI_Store_Title	{get{return Lan("UI_Store_Title"	);}}
    public static string UI_Budui_SuicongDesc	{get{return Lan("UI_Budui_SuicongDesc"	);}}
    /// <summary>
    /// ScoreRank, HeroRank and the BattleRank entry below are three separate properties, each
    /// returning its own Lan result.
    /// </summary>
    public static string UI_GuildWar_ScoreRank	{get{return Lan("UI_GuildWar_ScoreRank"	);}}
    public static string UI_GuildWar_HeroRank	{get{return Lan("UI_GuildWar_HeroRank"	);}}
    public static string UI_GuildWar_MyBattle	{get{return Lan("UI_GuildWar_MyBattle"	);}}
    public static string UI_GuildWar_BattleResult	{get{return Lan("UI_GuildWar_BattleResult"	);}}
    public static string UI_GuildName	{get{return Lan("UI_GuildName"	);}}
    public static string UI_GuildWar_WinCount	{get{return Lan("UI_GuildWar_WinCount"	);}}
    public static string UI_GuildWar_Score	{get{return Lan("UI_GuildWar_Score"	);}}
    public static string UI_GuildWar_SpScore	{get{return Lan("UI_GuildWar_SpScore"	);}}
    public static string UI_GuildWar_KillCount	{get{return Lan("UI_GuildWar_KillCount"	);}}
    /// <summary>
    /// Like its neighbours, this getter does no checking of its own and passes the literal straight
    /// to Lan.
    /// </summary>
    public static string UI_GuildWar_ServerNoCoin	{get{return Lan("UI_GuildWar_ServerNoCoin"	);}}
    public static string UI_GuildWar_BattleRank	{get{return Lan("UI_GuildWar_BattleRank"	);}}
    public static string UI_GuildWar_EnterBattle	{get{return Lan("UI_GuildWar_EnterBattle"	);}}
    public static string UI_GuildWar_Back	{get{return Lan("UI_GuildWar_Back"	);}}
    public static string UI_GuildWar_TicketDesc	{get{return Lan("UI_GuildWar_TicketDesc"	);}}
    public static string UI_GuildWar_WatchRecord	{get{return Lan("UI_GuildWar_WatchRecord"	);}}
    /// <summary>
    /// Deploy_Start and Game_Begin_Time mix underscore placement differently from names such as
    /// EnterBattle. Each key follows its own property name as written.
    /// </summary>
    public static string UI_GuildWar_Deploy_Start	{get{return Lan("UI_GuildWar_Deploy_Start"	);}}
    public static string UI_GuildWar_Game_Begin_Time	{get{return Lan("UI_GuildWar_Game_Begin_Time"	);}}
    public static string UI_GuildWar_DefenceCount	{get{return Lan("UI_GuildWar_DefenceCount"	);}}
    /// <summary>
    /// New properties added to this region follow the same single-line form. A name already
    /// declared anywhere in the ConstString class is a compile error, so the same property name
    /// cannot be declared twice.
    /// </summary>
    public static string UI_GuildWar_BelongTo	{get{return Lan("UI_GuildWar_BelongTo"	);}}
    #endregion
}
