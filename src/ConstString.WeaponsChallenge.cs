/*
 * Turns fixed lookup keys into text through a long list of read-only static string properties on
 * ConstString. Each property passes one string literal to Lan and returns whatever Lan gives back.
 * In every property shown, the literal is exactly the property's own name, so a caller writes
 * ConstString.UI_Weapon_House instead of typing "UI_Weapon_House" by hand. No property keeps a
 * backing field or caches its result, so how a key is resolved, stored or switched between
 * languages is decided by Lan alone. The properties share no state with one another and need no
 * particular order of reads.
 */
using UnityEngine;

public static partial class ConstString
{

/// <summary>
/// Six properties with all-lowercase keys open the class. Key text is passed to Lan exactly as
/// written, case included. So "smriti_zq" and the later capitalised "Smriti_..." keys are different
/// strings. Whether Lan treats them alike is up to Lan, not to these properties.
/// </summary>
public static string smriti_ql
{
    // Only a get accessor is declared here and in every property below. An assignment such as
    // ConstString.smriti_ql = "x" therefore does not compile. Changing the displayed text means
    // changing what Lan returns for the key, not this class.
    get
    {
        // The key is a literal repeated by hand, not derived from the property name. Renaming the
        // property with a refactoring tool leaves "smriti_ql" unchanged, which keeps existing
        // lookups working. The two can then drift apart, so a search by key text must look at the
        // literal rather than at the member name.
        return Lan("smriti_ql");
    }
}
public static string smriti_wuli
{
    get
    {
        return Lan("smriti_wuli");
    }
}
public static string smriti_xw
{
    get
    {
        return Lan("smriti_xw");
    }
}
public static string smriti_zhanli
{
    get
    {
        return Lan("smriti_zhanli");
    }
}
public static string smriti_zhili
{
    get
    {
        return Lan("smriti_zhili");
    }
}
public static string smriti_zq
{
    get
    {
        return Lan("smriti_zq");
    }
}
/// <summary>
/// Three separate keys share the casual_fight_result stem: a bare one and ones suffixed _beaten and
/// _won. Nothing here chooses between them by outcome. The caller reads whichever property fits the
/// result it already knows.
/// </summary>
public static string casual_fight_result
{
    get
    {
        return Lan("casual_fight_result");
    }
}
public static string casual_fight_result_beaten
{
    get
    {
        return Lan("casual_fight_result_beaten");
    }
}
public static string casual_fight_result_won
{
    get
    {
        return Lan("casual_fight_result_won");
    }
}
/// <summary>
/// Four diamond-quality properties follow, each with its own key: CardBrowse_QualityDiamond,
/// FilterQualityDiamond, QualityDiamondColour and CardQualityDiamond. They are looked up
/// independently. Editing the text behind one key leaves the other three as they were unless Lan
/// links them.
/// </summary>
public static string CardBrowse_QualityDiamond
{
    get
    {
        return Lan("CardBrowse_QualityDiamond");
    }
}
public static string FilterQualityDiamond
{
    get
    {
        return Lan("FilterQualityDiamond");
    }
}
/// <summary>
/// The value comes back as a plain string, just as Lan returns it. Any parsing of this text into a
/// colour or other type would have to happen in the caller, because this getter does no conversion.
/// </summary>
public static string QualityDiamondColour
{
    get
    {
        return Lan("QualityDiamondColour");
    }
}
/// <summary>
/// Four single-suffix CardBrowse keys (_Pu, _Zhen, _Gui, _Shen) and then _Advanced. Each is a fixed
/// property with no indexed form. Code that holds a quality value must pick the matching property
/// itself.
/// </summary>
public static string CardBrowse_Pu
{
    get
    {
        return Lan("CardBrowse_Pu");
    }
}
public static string CardBrowse_Zhen
{
    get
    {
        return Lan("CardBrowse_Zhen");
    }
}
public static string CardBrowse_Gui
{
    get
    {
        return Lan("CardBrowse_Gui");
    }
}
public static string CardBrowse_Shen
{
    get
    {
        return Lan("CardBrowse_Shen");
    }
}
public static string CardBrowse_Advanced
{
    get
    {
        return Lan("CardBrowse_Advanced");
    }
}
/// <summary>
/// BloodNotEnough and BloodJade are unrelated keys despite the shared word. Likewise Jade and
/// RT_Jade later in the class are two distinct keys, and a change to one key's text does not carry
/// over to the other.
/// </summary>
public static string BloodNotEnough
{
    get
    {
        return Lan("BloodNotEnough");
    }
}
public static string CardQualityDiamond
{
    get
    {
        return Lan("CardQualityDiamond");
    }
}
public static string out_of_buy_period
{
    get
    {
        return Lan("out_of_buy_period");
    }
}
public static string luna_card_in_cd
{
    get
    {
        return Lan("luna_card_in_cd");
    }
}
public static string i_wanna_buy
{
    get
    {
        return Lan("i_wanna_buy");
    }
}
public static string BloodJade
{
    get
    {
        return Lan("BloodJade");
    }
}
public static string UI_Mail_LessThanOneMin
{
    get
    {
        return Lan("UI_Mail_LessThanOneMin");
    }
}
/// <summary>
/// UI_AdvStar_ keys appear in several separate runs through this class, with more later after
/// UI_Card and DoSomething and again near the end. UI_BuDui_AdvStar also uses a different prefix.
/// Finding every one means searching by prefix, not reading one block.
/// </summary>
public static string UI_AdvStar_NoLevel
{
    get
    {
        return Lan("UI_AdvStar_NoLevel");
    }
}
public static string UI_AdvStar_NoAdvLevel
{
    get
    {
        return Lan("UI_AdvStar_NoAdvLevel");
    }
}
public static string UI_AdvStar_NoCardSoul
{
    get
    {
        return Lan("UI_AdvStar_NoCardSoul");
    }
}
public static string UI_AdvStar_NoJade
{
    get
    {
        return Lan("UI_AdvStar_NoJade");
    }
}
/// <summary>
/// The bare key "Jade" sits in the middle of the UI_AdvStar run. It is independent of RT_Jade, so
/// the two can hold different text.
/// </summary>
public static string Jade
{
    get
    {
        return Lan("Jade");
    }
}
public static string UI_AdvStar_NeedCard
{
    get
    {
        return Lan("UI_AdvStar_NeedCard");
    }
}
public static string UI_AdvStar_Notice
{
    get
    {
        return Lan("UI_AdvStar_Notice");
    }
}
public static string UI_AdvStar_NoJueXing
{
    get
    {
        return Lan("UI_AdvStar_NoJueXing");
    }
}
public static string UI_AdvStar_NoDuoTian
{
    get
    {
        return Lan("UI_AdvStar_NoDuoTian");
    }
}
public static string UI_AdvStar_AskConfirm
{
    get
    {
        return Lan("UI_AdvStar_AskConfirm");
    }
}
/// <summary>
/// Seven UI_Card_ keys cover decompose, selection and material text. Each getter is independent.
/// The order they appear in here has no effect at run time.
/// </summary>
public static string UI_Card_DecomposeCheck
{
    get
    {
        return Lan("UI_Card_DecomposeCheck");
    }
}
public static string UI_Card_SelectGold
{
    get
    {
        return Lan("UI_Card_SelectGold");
    }
}
public static string UI_Card_SelectDiamond
{
    get
    {
        return Lan("UI_Card_SelectDiamond");
    }
}
public static string UI_Card_YouSelect
{
    get
    {
        return Lan("UI_Card_YouSelect");
    }
}
public static string UI_Card_Material
{
    get
    {
        return Lan("UI_Card_Material");
    }
}
public static string UI_Card_GetMaterial
{
    get
    {
        return Lan("UI_Card_GetMaterial");
    }
}
public static string UI_Card_NoMaterial
{
    get
    {
        return Lan("UI_Card_NoMaterial");
    }
}
/// <summary>
/// Three keys that differ only in their trailing digit. There is no accessor that takes the number,
/// so a caller wanting the second one must name DoSomething2 directly.
/// </summary>
public static string DoSomething1
{
    get
    {
        return Lan("DoSomething1");
    }
}
public static string DoSomething2
{
    get
    {
        return Lan("DoSomething2");
    }
}
public static string DoSomething3
{
    get
    {
        return Lan("DoSomething3");
    }
}
/// <summary>
/// The second UI_AdvStar_ run begins here. Condition, Condition1 and Condition2 are three different
/// keys. Reading UI_AdvStar_Condition never falls back to or combines with the numbered ones.
/// </summary>
public static string UI_AdvStar_LevelLimit
{
    get
    {
        return Lan("UI_AdvStar_LevelLimit");
    }
}
public static string UI_AdvStar_AdvanceLimit
{
    get
    {
        return Lan("UI_AdvStar_AdvanceLimit");
    }
}
public static string UI_AdvStar_Condition
{
    get
    {
        return Lan("UI_AdvStar_Condition");
    }
}
public static string UI_AdvStar_NeedCardSoul
{
    get
    {
        return Lan("UI_AdvStar_NeedCardSoul");
    }
}
public static string UI_AdvStar_NeedJade
{
    get
    {
        return Lan("UI_AdvStar_NeedJade");
    }
}
public static string UI_AdvStar
{
    get
    {
        return Lan("UI_AdvStar");
    }
}
public static string UI_AdvStar_DoubleCheck
{
    get
    {
        return Lan("UI_AdvStar_DoubleCheck");
    }
}
public static string UI_AdvStar_GetCard
{
    get
    {
        return Lan("UI_AdvStar_GetCard");
    }
}
/// <summary>
/// Arena season and reward keys. Two use the UI_Arena_ prefix and four use UI_ArenaReward_. The
/// keys must be written exactly as shown for Lan to receive the same text.
/// </summary>
public static string UI_Arena_LastSeason
{
    get
    {
        return Lan("UI_Arena_LastSeason");
    }
}
public static string UI_Arena_ThisSeason
{
    get
    {
        return Lan("UI_Arena_ThisSeason");
    }
}
public static string UI_Arena_CompetitionReward
{
    get
    {
        return Lan("UI_Arena_CompetitionReward");
    }
}
public static string UI_ArenaReward_King
{
    get
    {
        return Lan("UI_ArenaReward_King");
    }
}
public static string UI_ArenaReward_Season
{
    get
    {
        return Lan("UI_ArenaReward_Season");
    }
}
public static string UI_ArenaReward_Fail
{
    get
    {
        return Lan("UI_ArenaReward_Fail");
    }
}
public static string UI_ArenaReward_Win
{
    get
    {
        return Lan("UI_ArenaReward_Win");
    }
}
/// <summary>
/// The only friend key in this stretch; the remaining UI_Friend_ keys come much later.
/// </summary>
public static string UI_Friend_DelFriend
{
    get
    {
        return Lan("UI_Friend_DelFriend");
    }
}
/// <summary>
/// UI_RES_PRODUCE_ keys here and two more later (_Open and _Upgrade) share one prefix.
/// UI_ResProduce_LevelMax uses a different casing, so it is a separate key string.
/// </summary>
public static string UI_RES_PRODUCE_Or
{
    get
    {
        return Lan("UI_RES_PRODUCE_Or");
    }
}
public static string UI_RES_PRODUCE_ToUpgrade
{
    get
    {
        return Lan("UI_RES_PRODUCE_ToUpgrade");
    }
}
public static string UI_RES_PRODUCE_OpenCity
{
    get
    {
        return Lan("UI_RES_PRODUCE_OpenCity");
    }
}
/// <summary>
/// Two keys differing only by a trailing "2". The unnumbered one is not read as "1", so
/// UI_RES_PutCard and UI_RES_PutCard2 are simply two unrelated lookups.
/// </summary>
public static string UI_RES_PutCard
{
    get
    {
        return Lan("UI_RES_PutCard");
    }
}
public static string UI_RES_PutCard2
{
    get
    {
        return Lan("UI_RES_PutCard2");
    }
}
/// <summary>
/// Two "Times" keys under different prefixes. Each returns its own text, and nothing here fills in
/// a count. Any number that ends up in the text is supplied by the caller.
/// </summary>
public static string UI_Store_Times
{
    get
    {
        return Lan("UI_Store_Times");
    }
}
public static string UI_Budui_Upgrade_Times
{
    get
    {
        return Lan("UI_Budui_Upgrade_Times");
    }
}
/// <summary>
/// UI_INVITE_ keys use an uppercase prefix, with Content1 through Content4 numbered from 1 without
/// padding. For example, reading UI_INVITE_Content3 passes "UI_INVITE_Content3" to Lan.
/// </summary>
public static string UI_INVITE_DESC
{
    get
    {
        return Lan("UI_INVITE_DESC");
    }
}
public static string UI_INVITE_Content1
{
    get
    {
        return Lan("UI_INVITE_Content1");
    }
}
public static string UI_INVITE_Content2
{
    get
    {
        return Lan("UI_INVITE_Content2");
    }
}
public static string UI_INVITE_Content3
{
    get
    {
        return Lan("UI_INVITE_Content3");
    }
}
public static string UI_INVITE_Content4
{
    get
    {
        return Lan("UI_INVITE_Content4");
    }
}
public static string UI_INVITE_RewardInvite
{
    get
    {
        return Lan("UI_INVITE_RewardInvite");
    }
}
public static string UI_INVITE_RewardShare
{
    get
    {
        return Lan("UI_INVITE_RewardShare");
    }
}
/// <summary>
/// The Social keys come in two pairs: Share/Shared and Invite/Invited. Each form is a separate
/// lookup, so the caller chooses the form from its own state before reading.
/// </summary>
public static string SocialShare
{
    get
    {
        return Lan("SocialShare");
    }
}
public static string SocialShared
{
    get
    {
        return Lan("SocialShared");
    }
}
public static string SocialInvite
{
    get
    {
        return Lan("SocialInvite");
    }
}
public static string SocialInvited
{
    get
    {
        return Lan("SocialInvited");
    }
}
/// <summary>
/// The capitalised Smriti_ family starts here. Its keys are distinct from the lowercase smriti_
/// ones at the top of the class even where the stems look alike.
/// </summary>
public static string Smriti_NeedReelDesc
{
    get
    {
        return Lan("Smriti_NeedReelDesc");
    }
}
public static string Smriti_NeedReelDiamondDesc
{
    get
    {
        return Lan("Smriti_NeedReelDiamondDesc");
    }
}
public static string Smriti_NeedDiamondDesc
{
    get
    {
        return Lan("Smriti_NeedDiamondDesc");
    }
}
public static string Smriti_SuperSmritiConfirmAsk
{
    get
    {
        return Lan("Smriti_SuperSmritiConfirmAsk");
    }
}
public static string Smriti_NormalSmritiConfirmAsk
{
    get
    {
        return Lan("Smriti_NormalSmritiConfirmAsk");
    }
}
public static string Smriti_Normal
{
    get
    {
        return Lan("Smriti_Normal");
    }
}
public static string Smriti_Super
{
    get
    {
        return Lan("Smriti_Super");
    }
}
/// <summary>
/// Two error-text keys, one for reels and one for diamonds. The getter only returns text; it raises
/// nothing and performs no check of its own.
/// </summary>
public static string Smriti_ReelError
{
    get
    {
        return Lan("Smriti_ReelError");
    }
}
public static string Smriti_DiamondError
{
    get
    {
        return Lan("Smriti_DiamondError");
    }
}
/// <summary>
/// The UI_Challenge_ family begins. It continues in several runs below, up to UI_Challenge_Fix.
/// </summary>
public static string UI_Challenge_SecretCard
{
    get
    {
        return Lan("UI_Challenge_SecretCard");
    }
}
public static string UI_Challenge_NotOpen
{
    get
    {
        return Lan("UI_Challenge_NotOpen");
    }
}
/// <summary>
/// Five JueXing keys with suffixes Yong, Zhi, Li, Ti, Xin. The same five suffixes recur under
/// DuoTian just below. A sixth suffix would need a new property in each set to keep the two
/// parallel.
/// </summary>
public static string UI_Challenge_JueXing_Yong
{
    get
    {
        return Lan("UI_Challenge_JueXing_Yong");
    }
}
public static string UI_Challenge_JueXing_Zhi
{
    get
    {
        return Lan("UI_Challenge_JueXing_Zhi");
    }
}
public static string UI_Challenge_JueXing_Li
{
    get
    {
        return Lan("UI_Challenge_JueXing_Li");
    }
}
public static string UI_Challenge_JueXing_Ti
{
    get
    {
        return Lan("UI_Challenge_JueXing_Ti");
    }
}
public static string UI_Challenge_JueXing_Xin
{
    get
    {
        return Lan("UI_Challenge_JueXing_Xin");
    }
}
/// <summary>
/// The DuoTian set mirrors the JueXing set suffix for suffix. The two sets share no code, so a key
/// renamed in one is not renamed in the other.
/// </summary>
public static string UI_Challenge_DuoTian_Yong
{
    get
    {
        return Lan("UI_Challenge_DuoTian_Yong");
    }
}
public static string UI_Challenge_DuoTian_Zhi
{
    get
    {
        return Lan("UI_Challenge_DuoTian_Zhi");
    }
}
public static string UI_Challenge_DuoTian_Li
{
    get
    {
        return Lan("UI_Challenge_DuoTian_Li");
    }
}
public static string UI_Challenge_DuoTian_Ti
{
    get
    {
        return Lan("UI_Challenge_DuoTian_Ti");
    }
}
public static string UI_Challenge_DuoTian_Xin
{
    get
    {
        return Lan("UI_Challenge_DuoTian_Xin");
    }
}
/// <summary>
/// Four further challenge keys: level count, compound, title and item shortage. Each is read on
/// demand with no stored copy.
/// </summary>
public static string UI_Challenge_LevelCount
{
    get
    {
        return Lan("UI_Challenge_LevelCount");
    }
}
public static string UI_Challenge_Compound
{
    get
    {
        return Lan("UI_Challenge_Compound");
    }
}
public static string UI_Challenge_Title
{
    get
    {
        return Lan("UI_Challenge_Title");
    }
}
public static string UI_Challenge_ItemNotEnough
{
    get
    {
        return Lan("UI_Challenge_ItemNotEnough");
    }
}
/// <summary>
/// Twenty-four RT_ properties run without a break from here to RT_LuckPoint. Nothing here maps a
/// number or enum onto one of them. Each must be referenced by name, for example
/// ConstString.RT_GoldCoin for the key "RT_GoldCoin".
/// </summary>
public static string RT_Card
{
    get
    {
        return Lan("RT_Card");
    }
}
public static string RT_CardSoul
{
    get
    {
        return Lan("RT_CardSoul");
    }
}
public static string RT_Junling
{
    get
    {
        return Lan("RT_Junling");
    }
}
public static string RT_Stars
{
    get
    {
        return Lan("RT_Stars");
    }
}
public static string RT_Money
{
    get
    {
        return Lan("RT_Money");
    }
}
public static string RT_LotCardCount
{
    get
    {
        return Lan("RT_LotCardCount");
    }
}
public static string RT_UnlockLevel
{
    get
    {
        return Lan("RT_UnlockLevel");
    }
}
public static string RT_GodValue
{
    get
    {
        return Lan("RT_GodValue");
    }
}
public static string RT_TechPower
{
    get
    {
        return Lan("RT_TechPower");
    }
}
public static string RT_DragonStone
{
    get
    {
        return Lan("RT_DragonStone");
    }
}
public static string RT_TigerStone
{
    get
    {
        return Lan("RT_TigerStone");
    }
}
public static string RT_Rosefinch
{
    get
    {
        return Lan("RT_Rosefinch");
    }
}
public static string RT_Redtortoise
{
    get
    {
        return Lan("RT_Redtortoise");
    }
}
public static string RT_FriendValue
{
    get
    {
        return Lan("RT_FriendValue");
    }
}
public static string RT_ChallengeCount
{
    get
    {
        return Lan("RT_ChallengeCount");
    }
}
public static string RT_ArenaCount
{
    get
    {
        return Lan("RT_ArenaCount");
    }
}
public static string RT_SmritiReel
{
    get
    {
        return Lan("RT_SmritiReel");
    }
}
public static string RT_LotTicket
{
    get
    {
        return Lan("RT_LotTicket");
    }
}
public static string RT_GoldCoin
{
    get
    {
        return Lan("RT_GoldCoin");
    }
}
public static string RT_SilverCoin
{
    get
    {
        return Lan("RT_SilverCoin");
    }
}
/// <summary>
/// RT_Jade is its own key and does not return the text of the bare "Jade" key above unless Lan
/// holds the same text for both.
/// </summary>
public static string RT_Jade
{
    get
    {
        return Lan("RT_Jade");
    }
}
public static string RT_Blood
{
    get
    {
        return Lan("RT_Blood");
    }
}
public static string RT_ChallengeItems
{
    get
    {
        return Lan("RT_ChallengeItems");
    }
}
/// <summary>
/// The last of the twenty-four RT_ properties; the challenge keys resume after it.
/// </summary>
public static string RT_LuckPoint
{
    get
    {
        return Lan("RT_LuckPoint");
    }
}
public static string UI_Challenge_Finish
{
    get
    {
        return Lan("UI_Challenge_Finish");
    }
}
public static string UI_Challenge_YouFinished
{
    get
    {
        return Lan("UI_Challenge_YouFinished");
    }
}
public static string UI_Challenge_Boss
{
    get
    {
        return Lan("UI_Challenge_Boss");
    }
}
public static string UI_Challenge_CompoundNeed
{
    get
    {
        return Lan("UI_Challenge_CompoundNeed");
    }
}
public static string UI_Challenge_GetMetrial
{
    get
    {
        return Lan("UI_Challenge_GetMetrial");
    }
}
public static string UI_Challenge_Locked
{
    get
    {
        return Lan("UI_Challenge_Locked");
    }
}
/// <summary>
/// EnterNotice keys carry two-digit suffixes 01 to 05. The leading zero is part of the key, so
/// "UI_Challenge_EnterNotice1" would be a different string from the one this getter passes.
/// </summary>
public static string UI_Challenge_EnterNotice01
{
    get
    {
        return Lan("UI_Challenge_EnterNotice01");
    }
}
public static string UI_Challenge_EnterNotice02
{
    get
    {
        return Lan("UI_Challenge_EnterNotice02");
    }
}
public static string UI_Challenge_EnterNotice03
{
    get
    {
        return Lan("UI_Challenge_EnterNotice03");
    }
}
public static string UI_Challenge_EnterNotice04
{
    get
    {
        return Lan("UI_Challenge_EnterNotice04");
    }
}
public static string UI_Challenge_EnterNotice05
{
    get
    {
        return Lan("UI_Challenge_EnterNotice05");
    }
}
/// <summary>
/// The final UI_Challenge_ key; UI_AdvStar_ keys resume after it.
/// </summary>
public static string UI_Challenge_Fix
{
    get
    {
        return Lan("UI_Challenge_Fix");
    }
}
public static string UI_AdvStar_GoChallenge
{
    get
    {
        return Lan("UI_AdvStar_GoChallenge");
    }
}
public static string UI_AdvStar_Condition1
{
    get
    {
        return Lan("UI_AdvStar_Condition1");
    }
}
public static string UI_AdvStar_Condition2
{
    get
    {
        return Lan("UI_AdvStar_Condition2");
    }
}
public static string UI_AdvStar_CardName
{
    get
    {
        return Lan("UI_AdvStar_CardName");
    }
}
/// <summary>
/// SkillConfigHelp1 to SkillConfigHelp6 use bare single digits, unlike the zero-padded
/// UI_Login_Level01 keys below. The numbering scheme has to match each family exactly.
/// </summary>
public static string SkillConfigHelp1
{
    get
    {
        return Lan("SkillConfigHelp1");
    }
}
public static string SkillConfigHelp2
{
    get
    {
        return Lan("SkillConfigHelp2");
    }
}
public static string SkillConfigHelp3
{
    get
    {
        return Lan("SkillConfigHelp3");
    }
}
public static string SkillConfigHelp4
{
    get
    {
        return Lan("SkillConfigHelp4");
    }
}
public static string SkillConfigHelp5
{
    get
    {
        return Lan("SkillConfigHelp5");
    }
}
public static string SkillConfigHelp6
{
    get
    {
        return Lan("SkillConfigHelp6");
    }
}
/// <summary>
/// A separate key for the skill-config quit confirmation. It is not one of the numbered help keys.
/// </summary>
public static string SkillConfigQuitConfirm
{
    get
    {
        return Lan("SkillConfigQuitConfirm");
    }
}
/// <summary>
/// UI_Login_Level01 to 07 plus the unsuffixed UI_Login_Level make eight distinct keys. Reading
/// UI_Login_Level never returns the text of any numbered one.
/// </summary>
public static string UI_Login_Level01
{
    get
    {
        return Lan("UI_Login_Level01");
    }
}
public static string UI_Login_Level02
{
    get
    {
        return Lan("UI_Login_Level02");
    }
}
public static string UI_Login_Level03
{
    get
    {
        return Lan("UI_Login_Level03");
    }
}
public static string UI_Login_Level04
{
    get
    {
        return Lan("UI_Login_Level04");
    }
}
public static string UI_Login_Level05
{
    get
    {
        return Lan("UI_Login_Level05");
    }
}
public static string UI_Login_Level06
{
    get
    {
        return Lan("UI_Login_Level06");
    }
}
public static string UI_Login_Level07
{
    get
    {
        return Lan("UI_Login_Level07");
    }
}
public static string UI_Login_Level
{
    get
    {
        return Lan("UI_Login_Level");
    }
}
/// <summary>
/// Three uppercase UI_BUZHEN_ keys for skill config, reset and save.
/// </summary>
public static string UI_BUZHEN_SKILLCONFIG
{
    get
    {
        return Lan("UI_BUZHEN_SKILLCONFIG");
    }
}
public static string UI_BUZHEN_RESET
{
    get
    {
        return Lan("UI_BUZHEN_RESET");
    }
}
public static string UI_BUZHEN_SAVE
{
    get
    {
        return Lan("UI_BUZHEN_SAVE");
    }
}
public static string UI_Server_HasChar
{
    get
    {
        return Lan("UI_Server_HasChar");
    }
}
public static string UI_LotStone_LuckLot
{
    get
    {
        return Lan("UI_LotStone_LuckLot");
    }
}
/// <summary>
/// The UI_Weapon_ family starts here and returns in two later runs. The spellings of the keys
/// differ between members, so each literal must be copied exactly when a new property is added.
/// </summary>
public static string UI_Weapon_Exclusive
{
    get
    {
        return Lan("UI_Weapon_Exclusive");
    }
}
public static string UI_Weapon_Detail
{
    get
    {
        return Lan("UI_Weapon_Detail");
    }
}
public static string UI_Weapon_NoExclusive
{
    get
    {
        return Lan("UI_Weapon_NoExclusive");
    }
}
public static string UI_Weapon_All
{
    get
    {
        return Lan("UI_Weapon_All");
    }
}
/// <summary>
/// The repeat-battle keys: one for result-item index text and three RepeatBattle ones.
/// RepeatBattleWeaponFull, NormalBattleWeaponFull and the later WeaponFull are three independent
/// keys.
/// </summary>
public static string UI_TuituRepeatBattleResultItem_Index
{
    get
    {
        return Lan("UI_TuituRepeatBattleResultItem_Index");
    }
}
public static string UI_Weapon_RemoveWeapon
{
    get
    {
        return Lan("UI_Weapon_RemoveWeapon");
    }
}
public static string RepeatBattleCountNotEnough
{
    get
    {
        return Lan("RepeatBattleCountNotEnough");
    }
}
public static string RepeatBattleWeaponFull
{
    get
    {
        return Lan("RepeatBattleWeaponFull");
    }
}
public static string RepeatBattleAddCount
{
    get
    {
        return Lan("RepeatBattleAddCount");
    }
}
public static string NormalBattleWeaponFull
{
    get
    {
        return Lan("NormalBattleWeaponFull");
    }
}
/// <summary>
/// MWName0 to MWName49 are fifty separate properties numbered from 0 without padding. A caller
/// holding the number 12 must name MWName12; there is no indexer. Adding MWName50 means writing
/// another property in the same pattern.
/// </summary>
public static string MWName0
{
    get
    {
        return Lan("MWName0");
    }
}
public static string MWName1
{
    get
    {
        return Lan("MWName1");
    }
}
public static string MWName2
{
    get
    {
        return Lan("MWName2");
    }
}
public static string MWName3
{
    get
    {
        return Lan("MWName3");
    }
}
public static string MWName4
{
    get
    {
        return Lan("MWName4");
    }
}
public static string MWName5
{
    get
    {
        return Lan("MWName5");
    }
}
public static string MWName6
{
    get
    {
        return Lan("MWName6");
    }
}
public static string MWName7
{
    get
    {
        return Lan("MWName7");
    }
}
public static string MWName8
{
    get
    {
        return Lan("MWName8");
    }
}
public static string MWName9
{
    get
    {
        return Lan("MWName9");
    }
}
public static string MWName10
{
    get
    {
        return Lan("MWName10");
    }
}
public static string MWName11
{
    get
    {
        return Lan("MWName11");
    }
}
public static string MWName12
{
    get
    {
        return Lan("MWName12");
    }
}
public static string MWName13
{
    get
    {
        return Lan("MWName13");
    }
}
public static string MWName14
{
    get
    {
        return Lan("MWName14");
    }
}
public static string MWName15
{
    get
    {
        return Lan("MWName15");
    }
}
public static string MWName16
{
    get
    {
        return Lan("MWName16");
    }
}
public static string MWName17
{
    get
    {
        return Lan("MWName17");
    }
}
public static string MWName18
{
    get
    {
        return Lan("MWName18");
    }
}
public static string MWName19
{
    get
    {
        return Lan("MWName19");
    }
}
public static string MWName20
{
    get
    {
        return Lan("MWName20");
    }
}
public static string MWName21
{
    get
    {
        return Lan("MWName21");
    }
}
public static string MWName22
{
    get
    {
        return Lan("MWName22");
    }
}
public static string MWName23
{
    get
    {
        return Lan("MWName23");
    }
}
public static string MWName24
{
    get
    {
        return Lan("MWName24");
    }
}
public static string MWName25
{
    get
    {
        return Lan("MWName25");
    }
}
public static string MWName26
{
    get
    {
        return Lan("MWName26");
    }
}
public static string MWName27
{
    get
    {
        return Lan("MWName27");
    }
}
public static string MWName28
{
    get
    {
        return Lan("MWName28");
    }
}
public static string MWName29
{
    get
    {
        return Lan("MWName29");
    }
}
public static string MWName30
{
    get
    {
        return Lan("MWName30");
    }
}
public static string MWName31
{
    get
    {
        return Lan("MWName31");
    }
}
public static string MWName32
{
    get
    {
        return Lan("MWName32");
    }
}
public static string MWName33
{
    get
    {
        return Lan("MWName33");
    }
}
public static string MWName34
{
    get
    {
        return Lan("MWName34");
    }
}
public static string MWName35
{
    get
    {
        return Lan("MWName35");
    }
}
public static string MWName36
{
    get
    {
        return Lan("MWName36");
    }
}
public static string MWName37
{
    get
    {
        return Lan("MWName37");
    }
}
public static string MWName38
{
    get
    {
        return Lan("MWName38");
    }
}
public static string MWName39
{
    get
    {
        return Lan("MWName39");
    }
}
public static string MWName40
{
    get
    {
        return Lan("MWName40");
    }
}
public static string MWName41
{
    get
    {
        return Lan("MWName41");
    }
}
public static string MWName42
{
    get
    {
        return Lan("MWName42");
    }
}
public static string MWName43
{
    get
    {
        return Lan("MWName43");
    }
}
public static string MWName44
{
    get
    {
        return Lan("MWName44");
    }
}
public static string MWName45
{
    get
    {
        return Lan("MWName45");
    }
}
public static string MWName46
{
    get
    {
        return Lan("MWName46");
    }
}
public static string MWName47
{
    get
    {
        return Lan("MWName47");
    }
}
public static string MWName48
{
    get
    {
        return Lan("MWName48");
    }
}
/// <summary>
/// The last numbered MWName property. Its key is "MWName49", and no range check exists anywhere in
/// this series.
/// </summary>
public static string MWName49
{
    get
    {
        return Lan("MWName49");
    }
}
public static string BuduiUI_Weapon
{
    get
    {
        return Lan("BuduiUI_Weapon");
    }
}
/// <summary>
/// WeaponType_0 to WeaponType_5 are six keys with an underscore before the digit, unlike MWName. So
/// "WeaponType0" would not match any property here.
/// </summary>
public static string WeaponType_0
{
    get
    {
        return Lan("WeaponType_0");
    }
}
public static string WeaponType_1
{
    get
    {
        return Lan("WeaponType_1");
    }
}
public static string WeaponType_2
{
    get
    {
        return Lan("WeaponType_2");
    }
}
public static string WeaponType_3
{
    get
    {
        return Lan("WeaponType_3");
    }
}
public static string WeaponType_4
{
    get
    {
        return Lan("WeaponType_4");
    }
}
public static string WeaponType_5
{
    get
    {
        return Lan("WeaponType_5");
    }
}
/// <summary>
/// Three weapon-state keys: equippable, currently equipped and sign.
/// </summary>
public static string CanEquipWeapon
{
    get
    {
        return Lan("CanEquipWeapon");
    }
}
public static string CurrentEquipWeapon
{
    get
    {
        return Lan("CurrentEquipWeapon");
    }
}
public static string WeaponSign
{
    get
    {
        return Lan("WeaponSign");
    }
}
/// <summary>
/// Confirmation and prompt keys for weapon upgrade, recast and decompose. Each getter only fetches
/// text and decides nothing about whether the action goes ahead.
/// </summary>
public static string UI_Weapon_Upgarde_NotSelect
{
    get
    {
        return Lan("UI_Weapon_Upgarde_NotSelect");
    }
}
public static string UI_Weapon_Upgrade_Confirm
{
    get
    {
        return Lan("UI_Weapon_Upgrade_Confirm");
    }
}
public static string UI_Weapon_Recast_Confirm
{
    get
    {
        return Lan("UI_Weapon_Recast_Confirm");
    }
}
public static string UI_Weapon_Dec_Confirm
{
    get
    {
        return Lan("UI_Weapon_Dec_Confirm");
    }
}
public static string UI_Weapon_MetNotEnough
{
    get
    {
        return Lan("UI_Weapon_MetNotEnough");
    }
}
public static string UI_Weapon_Dec_SelectFirst
{
    get
    {
        return Lan("UI_Weapon_Dec_SelectFirst");
    }
}
public static string UI_Weapon_House
{
    get
    {
        return Lan("UI_Weapon_House");
    }
}
public static string UI_Weapon_Recast
{
    get
    {
        return Lan("UI_Weapon_Recast");
    }
}
public static string UI_Weapon_Upgrade
{
    get
    {
        return Lan("UI_Weapon_Upgrade");
    }
}
/// <summary>
/// Button labels come in plain and WithCoin forms, the latter a little further down. Each form is a
/// separate key, so the caller selects the variant before reading.
/// </summary>
public static string UI_Weapon_RecastBtn
{
    get
    {
        return Lan("UI_Weapon_RecastBtn");
    }
}
public static string UI_Weapon_UpgardeBtn
{
    get
    {
        return Lan("UI_Weapon_UpgardeBtn");
    }
}
public static string UI_Weapon_EquipBtn
{
    get
    {
        return Lan("UI_Weapon_EquipBtn");
    }
}
public static string UI_Weapon_SelectList
{
    get
    {
        return Lan("UI_Weapon_SelectList");
    }
}
public static string UI_Weapon_HouseBtn
{
    get
    {
        return Lan("UI_Weapon_HouseBtn");
    }
}
public static string UI_Weapon_UpgardeNeed
{
    get
    {
        return Lan("UI_Weapon_UpgardeNeed");
    }
}
public static string UI_Weapon_AdvUpgarde
{
    get
    {
        return Lan("UI_Weapon_AdvUpgarde");
    }
}
public static string UI_Weapon_NormalUpgarde
{
    get
    {
        return Lan("UI_Weapon_NormalUpgarde");
    }
}
/// <summary>
/// The bare UI_Weapon key is distinct from every suffixed UI_Weapon_ key around it.
/// </summary>
public static string UI_Weapon
{
    get
    {
        return Lan("UI_Weapon");
    }
}
public static string UI_Weapon_RecastNeed
{
    get
    {
        return Lan("UI_Weapon_RecastNeed");
    }
}
public static string UI_Weapon_RecastBtnWithCoin
{
    get
    {
        return Lan("UI_Weapon_RecastBtnWithCoin");
    }
}
public static string UI_Weapon_UpgardeBtnWithCoin
{
    get
    {
        return Lan("UI_Weapon_UpgardeBtnWithCoin");
    }
}
public static string UI_Weapon_Dec_Static
{
    get
    {
        return Lan("UI_Weapon_Dec_Static");
    }
}
public static string UI_Weapon_Cannot_Recast
{
    get
    {
        return Lan("UI_Weapon_Cannot_Recast");
    }
}
public static string UI_Weapon_EquipWarrior
{
    get
    {
        return Lan("UI_Weapon_EquipWarrior");
    }
}
public static string UI_Weapon_PlsSelectOneWeapon
{
    get
    {
        return Lan("UI_Weapon_PlsSelectOneWeapon");
    }
}
/// <summary>
/// UI_Weapon_Error01 here and UI_Weapon_Error02 further down are separate keys. Neither one returns
/// or formats the other.
/// </summary>
public static string UI_Weapon_Error01
{
    get
    {
        return Lan("UI_Weapon_Error01");
    }
}
public static string UI_WeaponItem
{
    get
    {
        return Lan("UI_WeaponItem");
    }
}
public static string WeaponFull
{
    get
    {
        return Lan("WeaponFull");
    }
}
/// <summary>
/// The weapon-lottery key stands alone; the RES_PRODUCE and friend keys follow.
/// </summary>
public static string WeaponLotterySelect
{
    get
    {
        return Lan("WeaponLotterySelect");
    }
}
public static string UI_RES_PRODUCE_Open
{
    get
    {
        return Lan("UI_RES_PRODUCE_Open");
    }
}
public static string UI_RES_PRODUCE_Upgrade
{
    get
    {
        return Lan("UI_RES_PRODUCE_Upgrade");
    }
}
public static string UI_BuDui_AdvStar
{
    get
    {
        return Lan("UI_BuDui_AdvStar");
    }
}
/// <summary>
/// The second run of friend keys begins. UI_Friend_IsFriend and UI_Friend_TargetFriendFull follow a
/// little later.
/// </summary>
public static string UI_Friend_ZhanliLv
{
    get
    {
        return Lan("UI_Friend_ZhanliLv");
    }
}
public static string UI_Friend_AccessOrder
{
    get
    {
        return Lan("UI_Friend_AccessOrder");
    }
}
public static string UI_Friend_SelectOneFriend
{
    get
    {
        return Lan("UI_Friend_SelectOneFriend");
    }
}
public static string UI_Friend_NotOnLine
{
    get
    {
        return Lan("UI_Friend_NotOnLine");
    }
}
public static string UI_Friend_NotFriend
{
    get
    {
        return Lan("UI_Friend_NotFriend");
    }
}
public static string UI_Friend_NoFriendValue
{
    get
    {
        return Lan("UI_Friend_NoFriendValue");
    }
}
public static string UI_Tech_UpgradeConfirm
{
    get
    {
        return Lan("UI_Tech_UpgradeConfirm");
    }
}
public static string UI_ResProduce_LevelMax
{
    get
    {
        return Lan("UI_ResProduce_LevelMax");
    }
}
public static string UI_Store_Comfirm
{
    get
    {
        return Lan("UI_Store_Comfirm");
    }
}
public static string UI_Friend_IsFriend
{
    get
    {
        return Lan("UI_Friend_IsFriend");
    }
}
public static string UI_Friend_TargetFriendFull
{
    get
    {
        return Lan("UI_Friend_TargetFriendFull");
    }
}
/// <summary>
/// This key spells FRIEND in uppercase while its neighbours use "Friend". The literal is passed
/// exactly as written, so it must be matched character for character wherever the text is defined.
/// </summary>
public static string UI_FRIEND_MyFriendFull
{
    get
    {
        return Lan("UI_FRIEND_MyFriendFull");
    }
}
/// <summary>
/// Two character-creation limit keys, for name and invite.
/// </summary>
public static string UI_CreateChar_NameLimit
{
    get
    {
        return Lan("UI_CreateChar_NameLimit");
    }
}
public static string UI_CreateChar_InviteLimit
{
    get
    {
        return Lan("UI_CreateChar_InviteLimit");
    }
}
public static string UI_LotCard_NoCount
{
    get
    {
        return Lan("UI_LotCard_NoCount");
    }
}
/// <summary>
/// The last UI_Weapon_ run: cannot-upgrade, a second error key, already-equipped and, after one
/// other key, get-weapon.
/// </summary>
public static string UI_Weapon_Cannot_Upgrade
{
    get
    {
        return Lan("UI_Weapon_Cannot_Upgrade");
    }
}
public static string UI_Weapon_Error02
{
    get
    {
        return Lan("UI_Weapon_Error02");
    }
}
public static string UI_Weapon_IsEquip
{
    get
    {
        return Lan("UI_Weapon_IsEquip");
    }
}
/// <summary>
/// A single battle-state key placed among the weapon keys; its position here has no effect on
/// lookup.
/// </summary>
public static string YellowBattleKillState
{
    get
    {
        return Lan("YellowBattleKillState");
    }
}
public static string UI_Weapon_GetWeapon
{
    get
    {
        return Lan("UI_Weapon_GetWeapon");
    }
}
/// <summary>
/// Eight UI_Tuitu_ keys close the class. Each is read independently, and the two Zhanli keys
/// (Zhanli and NeedZhanli) are separate lookups.
/// </summary>
public static string UI_Tuitu_Zhanli
{
    get
    {
        return Lan("UI_Tuitu_Zhanli");
    }
}
public static string UI_Tuitu_NeedOrder
{
    get
    {
        return Lan("UI_Tuitu_NeedOrder");
    }
}
public static string UI_Tuitu_HighScore
{
    get
    {
        return Lan("UI_Tuitu_HighScore");
    }
}
public static string UI_Tuitu_NeedZhanli
{
    get
    {
        return Lan("UI_Tuitu_NeedZhanli");
    }
}
public static string UI_Tuitu_CanGet
{
    get
    {
        return Lan("UI_Tuitu_CanGet");
    }
}
public static string UI_Tuitu_Count
{
    get
    {
        return Lan("UI_Tuitu_Count");
    }
}
public static string UI_Tuitu_Fight
{
    get
    {
        return Lan("UI_Tuitu_Fight");
    }
}
public static string UI_Tuitu_Clean
{
    get
    {
        // The last getter follows the same single-call pattern as all the others: no caching, no
        // fallback and no check of what Lan returns.
        return Lan("UI_Tuitu_Clean");
    }
}
}
