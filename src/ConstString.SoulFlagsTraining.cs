/*
 * Maps text keys to read-only static properties on the partial static class ConstString, so
 * callers can write ConstString.UI_TrainingText01 instead of a literal key. Every getter in this
 * list passes a string equal to its own property name to Lan and returns whatever Lan gives back.
 * None of them stores a value, checks the result or falls back to anything. Because nothing is
 * cached, each read calls Lan again. The properties share no state and need no call order among
 * themselves.
 */
using UnityEngine;

/// <summary>
/// 常量字符串储存类。
/// </summary>
public static partial class ConstString
{
    /// <summary>
    /// The chat notice keys keep a two-digit suffix, so this property hands Lan exactly
    /// "UI_ChatNotice09" and not "UI_ChatNotice9". Code that builds a matching key from a number
    /// has to pad it to two digits for the texts to line up.
    /// </summary>
    public static string UI_ChatNotice09{get{return Lan("UI_ChatNotice09");}}
    public static string UI_ChatNotice10{get{return Lan("UI_ChatNotice10");}}
    public static string UI_ChatNotice11{get{return Lan("UI_ChatNotice11");}}
    public static string UI_ChatNotice12{get{return Lan("UI_ChatNotice12");}}
    public static string UI_ChatNotice13{get{return Lan("UI_ChatNotice13");}}
    /// <summary>
    /// Twenty training keys run in order from 01 through 20. Number 21 sits further down, after the
    /// store and guide entries. A search or change across the whole numbered set has to cover both
    /// places.
    /// </summary>
    public static string UI_TrainingText01{get{return Lan("UI_TrainingText01");}}
    public static string UI_TrainingText02{get{return Lan("UI_TrainingText02");}}
    public static string UI_TrainingText03{get{return Lan("UI_TrainingText03");}}
    public static string UI_TrainingText04{get{return Lan("UI_TrainingText04");}}
    /// <summary>
    /// Reading this property traces as ConstString.UI_TrainingText05 → Lan("UI_TrainingText05") →
    /// the returned string, unchanged. The same three steps hold for every other member here, with
    /// only the key text different.
    /// </summary>
    public static string UI_TrainingText05{get{return Lan("UI_TrainingText05");}}
    public static string UI_TrainingText06{get{return Lan("UI_TrainingText06");}}
    public static string UI_TrainingText07{get{return Lan("UI_TrainingText07");}}
    public static string UI_TrainingText08{get{return Lan("UI_TrainingText08");}}
    public static string UI_TrainingText09{get{return Lan("UI_TrainingText09");}}
    public static string UI_TrainingText10{get{return Lan("UI_TrainingText10");}}
    public static string UI_TrainingText11{get{return Lan("UI_TrainingText11");}}
    public static string UI_TrainingText12{get{return Lan("UI_TrainingText12");}}
    public static string UI_TrainingText13{get{return Lan("UI_TrainingText13");}}
    public static string UI_TrainingText14{get{return Lan("UI_TrainingText14");}}
    public static string UI_TrainingText15{get{return Lan("UI_TrainingText15");}}
    public static string UI_TrainingText16{get{return Lan("UI_TrainingText16");}}
    public static string UI_TrainingText17{get{return Lan("UI_TrainingText17");}}
    public static string UI_TrainingText18{get{return Lan("UI_TrainingText18");}}
    public static string UI_TrainingText19{get{return Lan("UI_TrainingText19");}}
    public static string UI_TrainingText20{get{return Lan("UI_TrainingText20");}}
    /// <summary>
    /// Like every getter in this class, this one has no setter, so callers can only read it. An
    /// assignment such as ConstString.UI_CardDetail_Text01 = "x" is rejected at compile time.
    /// </summary>
    public static string UI_CardDetail_Text01{get{return Lan("UI_CardDetail_Text01");}}
    /// <summary>
    /// The training book store keys carry words instead of numbers. Each getter passes a literal
    /// string, not the member's name. Renaming a property without editing its string therefore
    /// keeps the old key in use. Editing the string alone changes what Lan is asked for under the
    /// same property name.
    /// </summary>
    public static string UI_TrainingBookStoreTitle{get{return Lan("UI_TrainingBookStoreTitle");}}
    public static string UI_TrainingBookLock{get{return Lan("UI_TrainingBookLock");}}
    public static string UI_TrainingBookUnlock{get{return Lan("UI_TrainingBookUnlock");}}
    public static string UI_TrainingBookRefresh{get{return Lan("UI_TrainingBookRefresh");}}
    public static string UI_TrainingBookStoreFreeRefresh{get{return Lan("UI_TrainingBookStoreFreeRefresh");}}
    public static string UI_TrainingBookBuyFailed{get{return Lan("UI_TrainingBookBuyFailed");}}
    public static string UI_TrainingBookBuyAll{get{return Lan("UI_TrainingBookBuyAll");}}
    public static string UI_TrainingBookCannotLock{get{return Lan("UI_TrainingBookCannotLock");}}
    public static string UI_TrainingBookStoreBuy{get{return Lan("UI_TrainingBookStoreBuy");}}
    public static string UI_TrainingBookRefreshNotice{get{return Lan("UI_TrainingBookRefreshNotice");}}
    public static string UI_TrainingBookRefreshPrice{get{return Lan("UI_TrainingBookRefreshPrice");}}
    /// <summary>
    /// The three guide step keys end in a single digit with no zero padding, unlike the two-digit
    /// suffixes most groups here use. The key text must be copied exactly as written.
    /// </summary>
    public static string UI_GuideTrainingBookStoreStep1{get{return Lan("UI_GuideTrainingBookStoreStep1");}}
    public static string UI_GuideTrainingBookStoreStep2{get{return Lan("UI_GuideTrainingBookStoreStep2");}}
    public static string UI_GuideTrainingBookStoreStep3{get{return Lan("UI_GuideTrainingBookStoreStep3");}}
    /// <summary>
    /// Continues the numbered training set from 20, although it is separated from the rest by the
    /// store and guide entries. Its getter works the same way, passing its own name straight to
    /// Lan.
    /// </summary>
    public static string UI_TrainingText21{get{return Lan("UI_TrainingText21");}}
    /// <summary>
    /// The RT_ prefix starts a different key family from the UI_ entries around it, yet the getter
    /// treats it identically. Nothing in this class requires or adds any prefix; the key goes to
    /// Lan exactly as typed.
    /// </summary>
    public static string RT_Yupai{get{return Lan("RT_Yupai");}}
    public static string UI_Smriti_WaringNotice{get{return Lan("UI_Smriti_WaringNotice");}}
    /// <summary>
    /// A discount text placed next to the other training book keys, though not grouped with them.
    /// The position of a property in this list has no effect on what its getter returns.
    /// </summary>
    public static string UI_TrainingBookBuyDiscount{get{return Lan("UI_TrainingBookBuyDiscount");}}
    public static string UI_ChatDisable_CupCountry{get{return Lan("UI_ChatDisable_CupCountry");}}
    public static string UI_Chat_Error01{get{return Lan("UI_Chat_Error01");}}
    /// <summary>
    /// This key has no prefix at all. Lan receives the bare name, since the class never adds text
    /// to a key before passing it on.
    /// </summary>
    public static string GameAudioChat{get{return Lan("GameAudioChat");}}
    public static string UI_CupCountry_ZhangongDouble{get{return Lan("UI_CupCountry_ZhangongDouble");}}
    public static string UI_CupCountry_Zhanshu{get{return Lan("UI_CupCountry_Zhanshu");}}
    /// <summary>
    /// Four guild info notices, 01 through 04, all of the same form. Adding a fifth means writing
    /// both a new property and its key string, because nothing here generates members from a count.
    /// </summary>
    public static string UI_Guild_InfoNotice01{get{return Lan("UI_Guild_InfoNotice01");}}
    public static string UI_Guild_InfoNotice02{get{return Lan("UI_Guild_InfoNotice02");}}
    public static string UI_Guild_InfoNotice03{get{return Lan("UI_Guild_InfoNotice03");}}
    public static string UI_Guild_InfoNotice04{get{return Lan("UI_Guild_InfoNotice04");}}
    public static string UI_FaceSelect{get{return Lan("UI_FaceSelect");}}
    public static string UI_CupCountry_FlagNotice01{get{return Lan("UI_CupCountry_FlagNotice01");}}
    public static string UI_CupCountry_FlagNotice02{get{return Lan("UI_CupCountry_FlagNotice02");}}
    /// <summary>
    /// The guild flag texts run 01 through 33 without gaps, the second longest numbered run in the
    /// list. Each is a separate property, so a caller that picks a flag text by number cannot index
    /// into them and must name the member it wants.
    /// </summary>
    public static string UI_GuildFlag_Text01{get{return Lan("UI_GuildFlag_Text01");}}
    public static string UI_GuildFlag_Text02{get{return Lan("UI_GuildFlag_Text02");}}
    public static string UI_GuildFlag_Text03{get{return Lan("UI_GuildFlag_Text03");}}
    public static string UI_GuildFlag_Text04{get{return Lan("UI_GuildFlag_Text04");}}
    public static string UI_GuildFlag_Text05{get{return Lan("UI_GuildFlag_Text05");}}
    public static string UI_GuildFlag_Text06{get{return Lan("UI_GuildFlag_Text06");}}
    public static string UI_GuildFlag_Text07{get{return Lan("UI_GuildFlag_Text07");}}
    public static string UI_GuildFlag_Text08{get{return Lan("UI_GuildFlag_Text08");}}
    public static string UI_GuildFlag_Text09{get{return Lan("UI_GuildFlag_Text09");}}
    public static string UI_GuildFlag_Text10{get{return Lan("UI_GuildFlag_Text10");}}
    public static string UI_GuildFlag_Text11{get{return Lan("UI_GuildFlag_Text11");}}
    public static string UI_GuildFlag_Text12{get{return Lan("UI_GuildFlag_Text12");}}
    public static string UI_GuildFlag_Text13{get{return Lan("UI_GuildFlag_Text13");}}
    public static string UI_GuildFlag_Text14{get{return Lan("UI_GuildFlag_Text14");}}
    public static string UI_GuildFlag_Text15{get{return Lan("UI_GuildFlag_Text15");}}
    public static string UI_GuildFlag_Text16{get{return Lan("UI_GuildFlag_Text16");}}
    public static string UI_GuildFlag_Text17{get{return Lan("UI_GuildFlag_Text17");}}
    public static string UI_GuildFlag_Text18{get{return Lan("UI_GuildFlag_Text18");}}
    public static string UI_GuildFlag_Text19{get{return Lan("UI_GuildFlag_Text19");}}
    public static string UI_GuildFlag_Text20{get{return Lan("UI_GuildFlag_Text20");}}
    public static string UI_GuildFlag_Text21{get{return Lan("UI_GuildFlag_Text21");}}
    public static string UI_GuildFlag_Text22{get{return Lan("UI_GuildFlag_Text22");}}
    public static string UI_GuildFlag_Text23{get{return Lan("UI_GuildFlag_Text23");}}
    public static string UI_GuildFlag_Text24{get{return Lan("UI_GuildFlag_Text24");}}
    public static string UI_GuildFlag_Text25{get{return Lan("UI_GuildFlag_Text25");}}
    public static string UI_GuildFlag_Text26{get{return Lan("UI_GuildFlag_Text26");}}
    public static string UI_GuildFlag_Text27{get{return Lan("UI_GuildFlag_Text27");}}
    public static string UI_GuildFlag_Text28{get{return Lan("UI_GuildFlag_Text28");}}
    public static string UI_GuildFlag_Text29{get{return Lan("UI_GuildFlag_Text29");}}
    public static string UI_GuildFlag_Text30{get{return Lan("UI_GuildFlag_Text30");}}
    public static string UI_GuildFlag_Text31{get{return Lan("UI_GuildFlag_Text31");}}
    public static string UI_GuildFlag_Text32{get{return Lan("UI_GuildFlag_Text32");}}
    public static string UI_GuildFlag_Text33{get{return Lan("UI_GuildFlag_Text33");}}
    /// <summary>
    /// Returning Lan's result directly means a null or empty result from Lan reaches the caller
    /// unchanged. A caller that needs a default text has to supply it itself, since these getters
    /// never substitute one.
    /// </summary>
    public static string UI_CardTip_Notice01{get{return Lan("UI_CardTip_Notice01");}}
    public static string UI_EquipmentZhanli_Notice{get{return Lan("UI_EquipmentZhanli_Notice");}}
    /// <summary>
    /// The gift package keys are split. The title keys use the UI_ prefix, while GiftPackageBought
    /// here and GiftPackageReceive further down use none. The exact spelling in each string is what
    /// Lan receives.
    /// </summary>
    public static string UI_GiftPackageTitle{get{return Lan("UI_GiftPackageTitle");}}
    public static string UI_RewardMsgTitle_GiftPackage{get{return Lan("UI_RewardMsgTitle_GiftPackage");}}
    public static string GiftPackageBought{get{return Lan("GiftPackageBought");}}
    public static string UI_TrainingBook_Notice01{get{return Lan("UI_TrainingBook_Notice01");}}
    /// <summary>
    /// Sixteen notices numbered 01 through 16, each reached only through its own named property.
    /// With no shared array or lookup by index, a caller must name the member it wants.
    /// </summary>
    public static string UI_USA_Notice01{get{return Lan("UI_USA_Notice01");}}
    public static string UI_USA_Notice02{get{return Lan("UI_USA_Notice02");}}
    public static string UI_USA_Notice03{get{return Lan("UI_USA_Notice03");}}
    public static string UI_USA_Notice04{get{return Lan("UI_USA_Notice04");}}
    public static string UI_USA_Notice05{get{return Lan("UI_USA_Notice05");}}
    public static string UI_USA_Notice06{get{return Lan("UI_USA_Notice06");}}
    public static string UI_USA_Notice07{get{return Lan("UI_USA_Notice07");}}
    public static string UI_USA_Notice08{get{return Lan("UI_USA_Notice08");}}
    public static string UI_USA_Notice09{get{return Lan("UI_USA_Notice09");}}
    public static string UI_USA_Notice10{get{return Lan("UI_USA_Notice10");}}
    public static string UI_USA_Notice11{get{return Lan("UI_USA_Notice11");}}
    public static string UI_USA_Notice12{get{return Lan("UI_USA_Notice12");}}
    public static string UI_USA_Notice13{get{return Lan("UI_USA_Notice13");}}
    public static string UI_USA_Notice14{get{return Lan("UI_USA_Notice14");}}
    public static string UI_USA_Notice15{get{return Lan("UI_USA_Notice15");}}
    public static string UI_USA_Notice16{get{return Lan("UI_USA_Notice16");}}
    public static string UI_RepeatBtn_Times{get{return Lan("UI_RepeatBtn_Times");}}
    /// <summary>
    /// Ten level info notices, 01 through 10. The key for notice 10 is "UI_LevelInfo_Notice10",
    /// still two digits, so the padding rule covers the whole run.
    /// </summary>
    public static string UI_LevelInfo_Notice01{get{return Lan("UI_LevelInfo_Notice01");}}
    public static string UI_LevelInfo_Notice02{get{return Lan("UI_LevelInfo_Notice02");}}
    public static string UI_LevelInfo_Notice03{get{return Lan("UI_LevelInfo_Notice03");}}
    public static string UI_LevelInfo_Notice04{get{return Lan("UI_LevelInfo_Notice04");}}
    public static string UI_LevelInfo_Notice05{get{return Lan("UI_LevelInfo_Notice05");}}
    public static string UI_LevelInfo_Notice06{get{return Lan("UI_LevelInfo_Notice06");}}
    public static string UI_LevelInfo_Notice07{get{return Lan("UI_LevelInfo_Notice07");}}
    public static string UI_LevelInfo_Notice08{get{return Lan("UI_LevelInfo_Notice08");}}
    public static string UI_LevelInfo_Notice09{get{return Lan("UI_LevelInfo_Notice09");}}
    public static string UI_LevelInfo_Notice10{get{return Lan("UI_LevelInfo_Notice10");}}
    /// <summary>
    /// Five guild rename texts, 01 through 05. As elsewhere, each getter's string must stay
    /// identical to the key Lan is meant to look up.
    /// </summary>
    public static string UI_GuildChangeName01{get{return Lan("UI_GuildChangeName01");}}
    public static string UI_GuildChangeName02{get{return Lan("UI_GuildChangeName02");}}
    public static string UI_GuildChangeName03{get{return Lan("UI_GuildChangeName03");}}
    public static string UI_GuildChangeName04{get{return Lan("UI_GuildChangeName04");}}
    public static string UI_GuildChangeName05{get{return Lan("UI_GuildChangeName05");}}
    /// <summary>
    /// Eight global battle notices, numbered 01 through 08 with no gaps, all following the same
    /// pass-through pattern.
    /// </summary>
    public static string UI_GlobalBattleNotice01{get{return Lan("UI_GlobalBattleNotice01");}}
    public static string UI_GlobalBattleNotice02{get{return Lan("UI_GlobalBattleNotice02");}}
    public static string UI_GlobalBattleNotice03{get{return Lan("UI_GlobalBattleNotice03");}}
    public static string UI_GlobalBattleNotice04{get{return Lan("UI_GlobalBattleNotice04");}}
    public static string UI_GlobalBattleNotice05{get{return Lan("UI_GlobalBattleNotice05");}}
    public static string UI_GlobalBattleNotice06{get{return Lan("UI_GlobalBattleNotice06");}}
    public static string UI_GlobalBattleNotice07{get{return Lan("UI_GlobalBattleNotice07");}}
    public static string UI_GlobalBattleNotice08{get{return Lan("UI_GlobalBattleNotice08");}}
    /// <summary>
    /// Five troop notices, 01 through 05. Nothing here ties them to any count or order beyond the
    /// numbers written in their keys.
    /// </summary>
    public static string UI_TroopNotice01{get{return Lan("UI_TroopNotice01");}}
    public static string UI_TroopNotice02{get{return Lan("UI_TroopNotice02");}}
    public static string UI_TroopNotice03{get{return Lan("UI_TroopNotice03");}}
    public static string UI_TroopNotice04{get{return Lan("UI_TroopNotice04");}}
    public static string UI_TroopNotice05{get{return Lan("UI_TroopNotice05");}}
    /// <summary>
    /// Three protect-time texts, 01 through 03, written with the mixed-case "WorldCup" form used in
    /// these names.
    /// </summary>
    public static string UI_WorldCup_ProtectTime01{get{return Lan("UI_WorldCup_ProtectTime01");}}
    public static string UI_WorldCup_ProtectTime02{get{return Lan("UI_WorldCup_ProtectTime02");}}
    public static string UI_WorldCup_ProtectTime03{get{return Lan("UI_WorldCup_ProtectTime03");}}
    public static string UI_GuildNews01{get{return Lan("UI_GuildNews01");}}
    public static string GiftPackageReceive{get{return Lan("GiftPackageReceive");}}
    /// <summary>
    /// Six last-login texts, 01 through 06. These getters take no time or date input; each returns
    /// only the text Lan gives for its fixed key.
    /// </summary>
    public static string UI_Friend_LastLogin01{get{return Lan("UI_Friend_LastLogin01");}}
    public static string UI_Friend_LastLogin02{get{return Lan("UI_Friend_LastLogin02");}}
    public static string UI_Friend_LastLogin03{get{return Lan("UI_Friend_LastLogin03");}}
    public static string UI_Friend_LastLogin04{get{return Lan("UI_Friend_LastLogin04");}}
    public static string UI_Friend_LastLogin05{get{return Lan("UI_Friend_LastLogin05");}}
    public static string UI_Friend_LastLogin06{get{return Lan("UI_Friend_LastLogin06");}}
    /// <summary>
    /// Each of these six keys is written with the same letters and letter case as its property
    /// name, "CupCOuntry". Changing the spelling in the property or the string alone would leave
    /// the two out of step and give Lan a different key from before.
    /// </summary>
    public static string UI_CupCOuntry_Resource01{get{return Lan("UI_CupCOuntry_Resource01");}}
    public static string UI_CupCOuntry_Resource02{get{return Lan("UI_CupCOuntry_Resource02");}}
    public static string UI_CupCOuntry_Resource03{get{return Lan("UI_CupCOuntry_Resource03");}}
    public static string UI_CupCOuntry_Resource04{get{return Lan("UI_CupCOuntry_Resource04");}}
    public static string UI_CupCOuntry_Resource05{get{return Lan("UI_CupCOuntry_Resource05");}}
    public static string UI_CupCOuntry_Resource06{get{return Lan("UI_CupCOuntry_Resource06");}}
    /// <summary>
    /// Twenty-two texts numbered 01 through 22. Because each is its own property, adding or
    /// removing one never renumbers the others.
    /// </summary>
    public static string UI_CupCountry_Harassing01{get{return Lan("UI_CupCountry_Harassing01");}}
    public static string UI_CupCountry_Harassing02{get{return Lan("UI_CupCountry_Harassing02");}}
    public static string UI_CupCountry_Harassing03{get{return Lan("UI_CupCountry_Harassing03");}}
    public static string UI_CupCountry_Harassing04{get{return Lan("UI_CupCountry_Harassing04");}}
    public static string UI_CupCountry_Harassing05{get{return Lan("UI_CupCountry_Harassing05");}}
    public static string UI_CupCountry_Harassing06{get{return Lan("UI_CupCountry_Harassing06");}}
    public static string UI_CupCountry_Harassing07{get{return Lan("UI_CupCountry_Harassing07");}}
    public static string UI_CupCountry_Harassing08{get{return Lan("UI_CupCountry_Harassing08");}}
    public static string UI_CupCountry_Harassing09{get{return Lan("UI_CupCountry_Harassing09");}}
    public static string UI_CupCountry_Harassing10{get{return Lan("UI_CupCountry_Harassing10");}}
    public static string UI_CupCountry_Harassing11{get{return Lan("UI_CupCountry_Harassing11");}}
    public static string UI_CupCountry_Harassing12{get{return Lan("UI_CupCountry_Harassing12");}}
    public static string UI_CupCountry_Harassing13{get{return Lan("UI_CupCountry_Harassing13");}}
    public static string UI_CupCountry_Harassing14{get{return Lan("UI_CupCountry_Harassing14");}}
    public static string UI_CupCountry_Harassing15{get{return Lan("UI_CupCountry_Harassing15");}}
    public static string UI_CupCountry_Harassing16{get{return Lan("UI_CupCountry_Harassing16");}}
    public static string UI_CupCountry_Harassing17{get{return Lan("UI_CupCountry_Harassing17");}}
    public static string UI_CupCountry_Harassing18{get{return Lan("UI_CupCountry_Harassing18");}}
    public static string UI_CupCountry_Harassing19{get{return Lan("UI_CupCountry_Harassing19");}}
    public static string UI_CupCountry_Harassing20{get{return Lan("UI_CupCountry_Harassing20");}}
    public static string UI_CupCountry_Harassing21{get{return Lan("UI_CupCountry_Harassing21");}}
    public static string UI_CupCountry_Harassing22{get{return Lan("UI_CupCountry_Harassing22");}}
    /// <summary>
    /// A single card browse key with an underscore before its number, a suffix shape used by only a
    /// few entries such as UI_CardDetail_Text01.
    /// </summary>
    public static string UI_CardBrowse_01{get{return Lan("UI_CardBrowse_01");}}
    public static string UI_CupCountry_Text01{get{return Lan("UI_CupCountry_Text01");}}
    public static string UI_Login_Ann{get{return Lan("UI_Login_Ann");}}
    public static string UI_Login_Text{get{return Lan("UI_Login_Text");}}
    /// <summary>
    /// The key string repeats the property name exactly, including its letter case, as every getter
    /// here does. Both must be edited together.
    /// </summary>
    public static string UI_WOrldCup01{get{return Lan("UI_WOrldCup01");}}
    public static string UI_FriendNotice01{get{return Lan("UI_FriendNotice01");}}
    public static string UI_FriendNotice02{get{return Lan("UI_FriendNotice02");}}
    public static string UI_FriendNotice03{get{return Lan("UI_FriendNotice03");}}
    public static string UI_RankNotice01{get{return Lan("UI_RankNotice01");}}
    public static string UI_RankNotice02{get{return Lan("UI_RankNotice02");}}
    /// <summary>
    /// The two numbered dispatch texts are followed by RT_BaodiQuan and UI_Dispatch_AutoReward. The
    /// UT_DispatchNotice keys further down use single-digit suffixes, so each group follows its own
    /// numbering pattern.
    /// </summary>
    public static string UI_Dispatch01{get{return Lan("UI_Dispatch01");}}
    public static string UI_Dispatch02{get{return Lan("UI_Dispatch02");}}
    public static string RT_BaodiQuan{get{return Lan("RT_BaodiQuan");}}
    public static string UI_Dispatch_AutoReward{get{return Lan("UI_Dispatch_AutoReward");}}
    /// <summary>
    /// Eight texts numbered 01 through 08, all spelled "MagicWeapoon" in both name and key. The key
    /// is whatever the string says, so any edit must keep the two identical.
    /// </summary>
    public static string UI_MagicWeapoon01{get{return Lan("UI_MagicWeapoon01");}}
    public static string UI_MagicWeapoon02{get{return Lan("UI_MagicWeapoon02");}}
    public static string UI_MagicWeapoon03{get{return Lan("UI_MagicWeapoon03");}}
    public static string UI_MagicWeapoon04{get{return Lan("UI_MagicWeapoon04");}}
    public static string UI_MagicWeapoon05{get{return Lan("UI_MagicWeapoon05");}}
    public static string UI_MagicWeapoon06{get{return Lan("UI_MagicWeapoon06");}}
    public static string UI_MagicWeapoon07{get{return Lan("UI_MagicWeapoon07");}}
    public static string UI_MagicWeapoon08{get{return Lan("UI_MagicWeapoon08");}}
    /// <summary>
    /// The system notice key ends in a bare "1" with no padding. A caller building this key from a
    /// number would need "1" here but "01" for most other groups.
    /// </summary>
    public static string UI_SystemNotice1{get{return Lan("UI_SystemNotice1");}}
    /// <summary>
    /// Fourteen rank titles, 01 through 14. Each read calls Lan anew, so a caller that shows many
    /// titles at once gets one Lan call per property read.
    /// </summary>
    public static string UI_RankTitle01{get{return Lan("UI_RankTitle01");}}
    public static string UI_RankTitle02{get{return Lan("UI_RankTitle02");}}
    public static string UI_RankTitle03{get{return Lan("UI_RankTitle03");}}
    public static string UI_RankTitle04{get{return Lan("UI_RankTitle04");}}
    public static string UI_RankTitle05{get{return Lan("UI_RankTitle05");}}
    public static string UI_RankTitle06{get{return Lan("UI_RankTitle06");}}
    public static string UI_RankTitle07{get{return Lan("UI_RankTitle07");}}
    public static string UI_RankTitle08{get{return Lan("UI_RankTitle08");}}
    public static string UI_RankTitle09{get{return Lan("UI_RankTitle09");}}
    public static string UI_RankTitle10{get{return Lan("UI_RankTitle10");}}
    public static string UI_RankTitle11{get{return Lan("UI_RankTitle11");}}
    public static string UI_RankTitle12{get{return Lan("UI_RankTitle12");}}
    public static string UI_RankTitle13{get{return Lan("UI_RankTitle13");}}
    public static string UI_RankTitle14{get{return Lan("UI_RankTitle14");}}
    /// <summary>
    /// Two item names, 01 and 02, with no relation to any item data beyond their fixed key strings.
    /// </summary>
    public static string UI_ItemName01{get{return Lan("UI_ItemName01");}}
    public static string UI_ItemName02{get{return Lan("UI_ItemName02");}}
    /// <summary>
    /// Four remaining-time units, for day, hour, minute and second, with upper-case names and keys.
    /// These getters take no time value; each returns only the unit text Lan gives for its key.
    /// </summary>
    public static string UT_TIME_LEFT_DAY{get{return Lan("UT_TIME_LEFT_DAY");}}
    public static string UT_TIME_LEFT_HOUR{get{return Lan("UT_TIME_LEFT_HOUR");}}
    public static string UT_TIME_LEFT_MINUTE{get{return Lan("UT_TIME_LEFT_MINUTE");}}
    public static string UT_TIME_LEFT_SECOND{get{return Lan("UT_TIME_LEFT_SECOND");}}
    /// <summary>
    /// Six gift notices, 01 through 06, under the UT_ prefix rather than UI_. The prefix is part of
    /// the key text Lan receives.
    /// </summary>
    public static string UT_Gift_Notice01{get{return Lan("UT_Gift_Notice01");}}
    public static string UT_Gift_Notice02{get{return Lan("UT_Gift_Notice02");}}
    public static string UT_Gift_Notice03{get{return Lan("UT_Gift_Notice03");}}
    public static string UT_Gift_Notice04{get{return Lan("UT_Gift_Notice04");}}
    public static string UT_Gift_Notice05{get{return Lan("UT_Gift_Notice05");}}
    public static string UT_Gift_Notice06{get{return Lan("UT_Gift_Notice06");}}
    /// <summary>
    /// The "Ex" ending is part of the key string passed to Lan, exactly as written.
    /// </summary>
    public static string UI_Weapon_UpgradeNoticeEx{get{return Lan("UI_Weapon_UpgradeNoticeEx");}}
    /// <summary>
    /// Two dispatch notices with single-digit suffixes, 1 and 2, distinct from the UI_Dispatch01
    /// and UI_Dispatch02 keys above.
    /// </summary>
    public static string UT_DispatchNotice1{get{return Lan("UT_DispatchNotice1");}}
    public static string UT_DispatchNotice2{get{return Lan("UT_DispatchNotice2");}}
    /// <summary>
    /// The longest numbered run here, 01 through 36, with no gaps. Each key keeps two digits, so
    /// the thirty-sixth is "UT_GeneralSoul36" and the ninth is "UT_GeneralSoul09".
    /// </summary>
    public static string UT_GeneralSoul01{get{return Lan("UT_GeneralSoul01");}}
    public static string UT_GeneralSoul02{get{return Lan("UT_GeneralSoul02");}}
    public static string UT_GeneralSoul03{get{return Lan("UT_GeneralSoul03");}}
    public static string UT_GeneralSoul04{get{return Lan("UT_GeneralSoul04");}}
    public static string UT_GeneralSoul05{get{return Lan("UT_GeneralSoul05");}}
    public static string UT_GeneralSoul06{get{return Lan("UT_GeneralSoul06");}}
    public static string UT_GeneralSoul07{get{return Lan("UT_GeneralSoul07");}}
    public static string UT_GeneralSoul08{get{return Lan("UT_GeneralSoul08");}}
    public static string UT_GeneralSoul09{get{return Lan("UT_GeneralSoul09");}}
    public static string UT_GeneralSoul10{get{return Lan("UT_GeneralSoul10");}}
    public static string UT_GeneralSoul11{get{return Lan("UT_GeneralSoul11");}}
    public static string UT_GeneralSoul12{get{return Lan("UT_GeneralSoul12");}}
    public static string UT_GeneralSoul13{get{return Lan("UT_GeneralSoul13");}}
    public static string UT_GeneralSoul14{get{return Lan("UT_GeneralSoul14");}}
    public static string UT_GeneralSoul15{get{return Lan("UT_GeneralSoul15");}}
    public static string UT_GeneralSoul16{get{return Lan("UT_GeneralSoul16");}}
    public static string UT_GeneralSoul17{get{return Lan("UT_GeneralSoul17");}}
    public static string UT_GeneralSoul18{get{return Lan("UT_GeneralSoul18");}}
    public static string UT_GeneralSoul19{get{return Lan("UT_GeneralSoul19");}}
    public static string UT_GeneralSoul20{get{return Lan("UT_GeneralSoul20");}}
    public static string UT_GeneralSoul21{get{return Lan("UT_GeneralSoul21");}}
    public static string UT_GeneralSoul22{get{return Lan("UT_GeneralSoul22");}}
    public static string UT_GeneralSoul23{get{return Lan("UT_GeneralSoul23");}}
    public static string UT_GeneralSoul24{get{return Lan("UT_GeneralSoul24");}}
    public static string UT_GeneralSoul25{get{return Lan("UT_GeneralSoul25");}}
    public static string UT_GeneralSoul26{get{return Lan("UT_GeneralSoul26");}}
    public static string UT_GeneralSoul27{get{return Lan("UT_GeneralSoul27");}}
    public static string UT_GeneralSoul28{get{return Lan("UT_GeneralSoul28");}}
    public static string UT_GeneralSoul29{get{return Lan("UT_GeneralSoul29");}}
    public static string UT_GeneralSoul30{get{return Lan("UT_GeneralSoul30");}}
    public static string UT_GeneralSoul31{get{return Lan("UT_GeneralSoul31");}}
    public static string UT_GeneralSoul32{get{return Lan("UT_GeneralSoul32");}}
    public static string UT_GeneralSoul33{get{return Lan("UT_GeneralSoul33");}}
    public static string UT_GeneralSoul34{get{return Lan("UT_GeneralSoul34");}}
    public static string UT_GeneralSoul35{get{return Lan("UT_GeneralSoul35");}}
    public static string UT_GeneralSoul36{get{return Lan("UT_GeneralSoul36");}}
    /// <summary>
    /// Four player-return keys in upper case. Their suffixes are words or mixed forms such as
    /// "7DAY", not a numbered sequence, so each must be used by its exact name.
    /// </summary>
    public static string UI_PLAYER_RETURN_TITLE{get{return Lan("UI_PLAYER_RETURN_TITLE");}}
    public static string UI_PLAYER_RETURN_DAILY{get{return Lan("UI_PLAYER_RETURN_DAILY");}}
    public static string UI_PLAYER_RETURN_7DAY{get{return Lan("UI_PLAYER_RETURN_7DAY");}}
    /// <summary>
    /// Last member of the list. A new key can go anywhere in the class body, because no getter
    /// depends on the order of the properties or on any other member except Lan.
    /// </summary>
    public static string UI_PLAYER_RETURN_CALLER{get{return Lan("UI_PLAYER_RETURN_CALLER");}}
}
