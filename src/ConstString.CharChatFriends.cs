public static partial class ConstString
{   
	/// <summary>
	/// Exposes a set of static read-only string properties, each of which passes its own name as a
	/// string key to Lan and returns the result unchanged. Nothing is cached or formatted here.
	/// Every read calls Lan again, so a caller sees whatever Lan returns at that moment, and a
	/// caller that stores the returned string keeps that text. ConstString is a static partial
	/// class, so these properties share one namespace with members declared in its other parts, and
	/// a name repeated in another part would not compile. The code shown needs no particular call
	/// order: any property may be read at any time.
	/// </summary>
	public static string MsgTextFormat { get { return Lan("MsgTextFormat");} }
	public static string FilterDescFormat1 { get { return Lan("FilterDescFormat1");} }
	public static string FilterDescFormat2 { get { return Lan("FilterDescFormat2");} }
	public static string Label2TextFormat { get { return Lan("Label2TextFormat");} }
	public static string SkillMoraleFormat { get { return Lan("SkillMoraleFormat");} }
	public static string FriendTroopSkillDesFormat { get { return Lan("FriendTroopSkillDesFormat");} }
	public static string PlunderNameFormat { get { return Lan("PlunderNameFormat");} }
	public static string OpenUnitTextFormat { get { return Lan("OpenUnitTextFormat");} }
	public static string UpgradeUnitTextFormat1 { get { return Lan("UpgradeUnitTextFormat1");} }
	public static string UpgradeUnitTextFormat2 { get { return Lan("UpgradeUnitTextFormat2");} }
	public static string SoldierBonusTextFormat { get { return Lan("SoldierBonusTextFormat");} }
	public static string UpgradeUnitTextFormat3 { get { return Lan("UpgradeUnitTextFormat3");} }
	public static string TechBroadcastFormat { get { return Lan("TechBroadcastFormat");} }
	public static string GoldBroadcastFormat { get { return Lan("GoldBroadcastFormat");} }
	public static string SpecialBroadcastFormat { get { return Lan("SpecialBroadcastFormat");} }
	public static string AdvanceCardBroadcastFormat { get { return Lan("AdvanceCardBroadcastFormat");} }
	public static string ResDecTextFormat { get { return Lan("ResDecTextFormat");} }
	public static string BonusTextFormat { get { return Lan("BonusTextFormat");} }
	public static string FinishDescFormat { get { return Lan("FinishDescFormat");} }
	public static string RetFormat { get { return Lan("RetFormat");} }
	public static string TextFormat { get { return Lan("TextFormat");} }
	public static string WarriorTextFormat1 { get { return Lan("WarriorTextFormat1");} }
	public static string WarriorTextFormat2 { get { return Lan("WarriorTextFormat2");} }
	/// <summary>
	/// Wuli is a bare key with no prefix or numbering, looked up exactly as written. Zhili further
	/// down follows the same bare pattern.
	/// </summary>
	public static string Wuli { get { return Lan("Wuli");} }
	/// <summary>
	/// Each key is a plain string literal, not nameof, so renaming a property with a refactoring
	/// tool leaves its key untouched, while editing only the literal changes which entry is read
	/// and leaves callers compiling as before.
	/// </summary>
	public static string SystemError { get { return Lan("SystemError");} }
	/// <summary>
	/// The SystemName keys are declared as 1, 10 to 13, then 2 to 9. Declaration order has no
	/// effect, because each getter resolves only its own literal, so a new SystemName property
	/// behaves the same wherever it is placed in the class.
	/// </summary>
	public static string SystemName1 { get { return Lan("SystemName1");} }
	public static string SystemName10 { get { return Lan("SystemName10");} }
	public static string SystemName11 { get { return Lan("SystemName11");} }
	public static string SystemName12 { get { return Lan("SystemName12");} }
	public static string SystemName13 { get { return Lan("SystemName13");} }
	public static string SystemName2 { get { return Lan("SystemName2");} }
	public static string SystemName3 { get { return Lan("SystemName3");} }
	public static string SystemName4 { get { return Lan("SystemName4");} }
	public static string SystemName5 { get { return Lan("SystemName5");} }
	public static string SystemName6 { get { return Lan("SystemName6");} }
	public static string SystemName7 { get { return Lan("SystemName7");} }
	public static string SystemName8 { get { return Lan("SystemName8");} }
	public static string SystemName9 { get { return Lan("SystemName9");} }
	public static string Tech { get { return Lan("Tech");} }
	/// <summary>
	/// These tech-related keys are independent lookups. A message and its companion, such as
	/// TechPower and TechPowerNotEnough, are never combined here, and each is fetched on its own.
	/// </summary>
	public static string TechLevelIsTop { get { return Lan("TechLevelIsTop");} }
	public static string TechPower { get { return Lan("TechPower");} }
	public static string TechPowerNotEnough { get { return Lan("TechPowerNotEnough");} }
	public static string TheCardHasBeenToTop { get { return Lan("TheCardHasBeenToTop");} }
	/// <summary>
	/// The day key has separate singular and plural entries, and hour, minute and second each get
	/// one key. No choice by count is made in these getters, so selecting TimeDesDay for 1 and
	/// TimeDesDays for 3 is not done here.
	/// </summary>
	public static string TimeDesDay { get { return Lan("TimeDesDay");} }
	public static string TimeDesDays { get { return Lan("TimeDesDays");} }
	public static string TimeDesHour { get { return Lan("TimeDesHour");} }
	public static string TimeDesMinite { get { return Lan("TimeDesMinite");} }
	public static string TimeDesSecond { get { return Lan("TimeDesSecond");} }
	public static string ToBattle { get { return Lan("ToBattle");} }
	public static string ToFind { get { return Lan("ToFind");} }
	/// <summary>
	/// TroopRoleLimit1 to TroopRoleLimit4 are four separate properties, and nothing here maps a
	/// number to one of them. Text for a given limit is reached only by naming the matching
	/// property, so a range check on the number does not exist at this level.
	/// </summary>
	public static string TroopRoleLimit1 { get { return Lan("TroopRoleLimit1");} }
	public static string TroopRoleLimit2 { get { return Lan("TroopRoleLimit2");} }
	public static string TroopRoleLimit3 { get { return Lan("TroopRoleLimit3");} }
	public static string TroopRoleLimit4 { get { return Lan("TroopRoleLimit4");} }
	public static string UpdateTo { get { return Lan("UpdateTo");} }
	/// <summary>
	/// The failure and progress keys for the two update steps are paired by name only. Reading one
	/// never triggers a read of the other.
	/// </summary>
	public static string UpdateUabFailed { get { return Lan("UpdateUabFailed");} }
	public static string UpdateUabListFailed { get { return Lan("UpdateUabListFailed");} }
	public static string UpdatingUab { get { return Lan("UpdatingUab");} }
	public static string UpdatingUabList { get { return Lan("UpdatingUabList");} }
	public static string UpgradeIsComplete { get { return Lan("UpgradeIsComplete");} }
	/// <summary>
	/// The UpgradeLimitDesc series starts at 0 and runs to 15, sixteen keys in all, declared in
	/// text order with 10 to 15 placed before 2. As with the other numbered series, each number is
	/// a distinct property and there is no indexer that could go out of range.
	/// </summary>
	public static string UpgradeLimitDesc0 { get { return Lan("UpgradeLimitDesc0");} }
	public static string UpgradeLimitDesc1 { get { return Lan("UpgradeLimitDesc1");} }
	public static string UpgradeLimitDesc10 { get { return Lan("UpgradeLimitDesc10");} }
	public static string UpgradeLimitDesc11 { get { return Lan("UpgradeLimitDesc11");} }
	public static string UpgradeLimitDesc12 { get { return Lan("UpgradeLimitDesc12");} }
	public static string UpgradeLimitDesc13 { get { return Lan("UpgradeLimitDesc13");} }
	public static string UpgradeLimitDesc14 { get { return Lan("UpgradeLimitDesc14");} }
	public static string UpgradeLimitDesc15 { get { return Lan("UpgradeLimitDesc15");} }
	public static string UpgradeLimitDesc2 { get { return Lan("UpgradeLimitDesc2");} }
	public static string UpgradeLimitDesc3 { get { return Lan("UpgradeLimitDesc3");} }
	public static string UpgradeLimitDesc4 { get { return Lan("UpgradeLimitDesc4");} }
	public static string UpgradeLimitDesc5 { get { return Lan("UpgradeLimitDesc5");} }
	public static string UpgradeLimitDesc6 { get { return Lan("UpgradeLimitDesc6");} }
	public static string UpgradeLimitDesc7 { get { return Lan("UpgradeLimitDesc7");} }
	public static string UpgradeLimitDesc8 { get { return Lan("UpgradeLimitDesc8");} }
	public static string UpgradeLimitDesc9 { get { return Lan("UpgradeLimitDesc9");} }
	public static string UsedAlready { get { return Lan("UsedAlready");} }
	public static string VerificationCodeError { get { return Lan("VerificationCodeError");} }
	/// <summary>
	/// The key literal repeats the property name's spelling exactly. Changing the spelling of
	/// either one alone makes the name and the key differ without any compile error.
	/// </summary>
	public static string VesionError { get { return Lan("VesionError");} }
	public static string WarriorCard { get { return Lan("WarriorCard");} }
	public static string WhatAPity { get { return Lan("WhatAPity");} }
	public static string AssetAddTitleError { get { return Lan("AssetAddTitleError");} }
	/// <summary>
	/// Four follower kinds each get three keys, a base text, an Open variant and a Format variant,
	/// twelve properties in total. A new kind needs all three added, each with a literal that
	/// matches its entry.
	/// </summary>
	public static string GetFolloerDescTextForwardOpen { get { return Lan("GetFolloerDescTextForwardOpen");} }
	public static string GetFolloerDescTextForwardFormat { get { return Lan("GetFolloerDescTextForwardFormat");} }
	public static string GetFolloerDescTextForward { get { return Lan("GetFolloerDescTextForward");} }
	public static string GetFolloerDescTextCounsellorOpen { get { return Lan("GetFolloerDescTextCounsellorOpen");} }
	public static string GetFolloerDescTextCounsellorFormat { get { return Lan("GetFolloerDescTextCounsellorFormat");} }
	public static string GetFolloerDescTextCounsellor { get { return Lan("GetFolloerDescTextCounsellor");} }
	public static string GetFolloerDescTextAssistantOpen { get { return Lan("GetFolloerDescTextAssistantOpen");} }
	public static string GetFolloerDescTextAssistantFormat { get { return Lan("GetFolloerDescTextAssistantFormat");} }
	public static string GetFolloerDescTextAssistant { get { return Lan("GetFolloerDescTextAssistant");} }
	public static string GetFolloerDescTextMaidOpen { get { return Lan("GetFolloerDescTextMaidOpen");} }
	public static string GetFolloerDescTextMaidFormat { get { return Lan("GetFolloerDescTextMaidFormat");} }
	public static string GetFolloerDescTextMaid { get { return Lan("GetFolloerDescTextMaid");} }
	/// <summary>
	/// GetCoopDescFormat stands alone, with no Open or plain counterpart like the follower groups
	/// above it.
	/// </summary>
	public static string GetCoopDescFormat { get { return Lan("GetCoopDescFormat");} }
	public static string WhetherToContinueTheLastFight { get { return Lan("WhetherToContinueTheLastFight");} }
	/// <summary>
	/// ChatType1 and ChatType2 form a two-item series starting at 1. There is no zero entry.
	/// </summary>
	public static string ChatType1 { get { return Lan("ChatType1");} }
	public static string ChatType2 { get { return Lan("ChatType2");} }
	public static string GeneralName { get { return Lan("GeneralName");} }
	/// <summary>
	/// The three name-error keys are numbered 1 to 3 and each is fetched separately.
	/// </summary>
	public static string CharacterNameError1 { get { return Lan("CharacterNameError1");} }
	public static string CharacterNameError2 { get { return Lan("CharacterNameError2");} }
	public static string CharacterNameError3 { get { return Lan("CharacterNameError3");} }
	public static string AskCleanTechPower { get { return Lan("AskCleanTechPower");} }
	public static string AskCleanTechPowerCardSoul { get { return Lan("AskCleanTechPowerCardSoul");} }
	public static string NoChatTarget { get { return Lan("NoChatTarget");} }
	/// <summary>
	/// ChatMsgFrom and ChatMsgTo are separate keys for the two directions of a message. Neither is
	/// derived from the other here.
	/// </summary>
	public static string ChatMsgFrom { get { return Lan("ChatMsgFrom");} }
	public static string ChatMsgTo { get { return Lan("ChatMsgTo");} }
	public static string NoOnlineFriend { get { return Lan("NoOnlineFriend");} }
	public static string GroupChatMsg { get { return Lan("GroupChatMsg");} }
	public static string SendFriendReq { get { return Lan("SendFriendReq");} }
	/// <summary>
	/// Four parallel stone families appear in the same order, dragon, tiger, rosefinch and
	/// redtortoise: these description keys, the upgrade description keys further down, and the
	/// plain stone names later. A fifth stone would need a property in each family.
	/// </summary>
	public static string GetDragonStoneDescFormat { get { return Lan("GetDragonStoneDescFormat");} }
	public static string GetTigerStoneDescFormat { get { return Lan("GetTigerStoneDescFormat");} }
	public static string GetRosefinchStoneDescFormat { get { return Lan("GetRosefinchStoneDescFormat");} }
	public static string GetRedtortoiseStoneDescFormat { get { return Lan("GetRedtortoiseStoneDescFormat");} }
	public static string StoneLevel { get { return Lan("StoneLevel");} }
	public static string StoneStar { get { return Lan("StoneStar");} }
	/// <summary>
	/// FriendFullMy and FriendFullTarget are distinct keys, so the two full-list cases can carry
	/// different text without any branching here.
	/// </summary>
	public static string FriendFullMy { get { return Lan("FriendFullMy");} }
	public static string FriendFullTarget { get { return Lan("FriendFullTarget");} }
	/// <summary>
	/// The arena keys are all plain lookups. Values such as counts or ranks are not inserted by
	/// these getters.
	/// </summary>
	public static string ArenaBattleCountLab { get { return Lan("ArenaBattleCountLab");} }
	public static string ArenaCountDown { get { return Lan("ArenaCountDown");} }
	public static string ArenaCantBuyChance { get { return Lan("ArenaCantBuyChance");} }
	public static string ArenaCantBuyMaxChance { get { return Lan("ArenaCantBuyMaxChance");} }
	public static string ArenaCantGetGift { get { return Lan("ArenaCantGetGift");} }
	public static string ArenaStreakWin { get { return Lan("ArenaStreakWin");} }
	public static string ArenaTotalWin { get { return Lan("ArenaTotalWin");} }
	public static string ArenaBattleLevelUp { get { return Lan("ArenaBattleLevelUp");} }
	public static string ArenaTotalLevelUp { get { return Lan("ArenaTotalLevelUp");} }
	public static string PlayerCenter { get { return Lan("PlayerCenter");} }
	public static string Logout { get { return Lan("Logout");} }
	public static string Forum { get { return Lan("Forum");} }
	public static string ArenaInRank { get { return Lan("ArenaInRank");} }
	public static string ArenaNotInRank { get { return Lan("ArenaNotInRank");} }
	public static string ArenaExitNotice { get { return Lan("ArenaExitNotice");} }
	public static string FourStone { get { return Lan("FourStone");} }
	/// <summary>
	/// The upgrade description keys mirror the four description keys earlier, with Upgrade inserted
	/// before DescFormat. The two families share no code beyond Lan.
	/// </summary>
	public static string GetDragonStoneUpgradeDescFormat { get { return Lan("GetDragonStoneUpgradeDescFormat");} }
	public static string GetTigerStoneUpgradeDescFormat { get { return Lan("GetTigerStoneUpgradeDescFormat");} }
	public static string GetRosefinchStoneUpgradeDescFormat { get { return Lan("GetRosefinchStoneUpgradeDescFormat");} }
	public static string GetRedtortoiseStoneUpgradeDescFormat { get { return Lan("GetRedtortoiseStoneUpgradeDescFormat");} }
	public static string Zhili { get { return Lan("Zhili");} }
	/// <summary>
	/// NetGood, NetBad and NetNormal are three independent keys. Mapping a connection state to one
	/// of them is not done in this class.
	/// </summary>
	public static string NetGood { get { return Lan("NetGood");} }
	public static string NetBad { get { return Lan("NetBad");} }
	public static string NetNormal { get { return Lan("NetNormal");} }
	/// <summary>
	/// The exit prompt and its two answer labels are three separate lookups, so each can be
	/// replaced without touching the others.
	/// </summary>
	public static string ConfirmExit { get { return Lan("ConfirmExit");} }
	public static string ConfirmExitYes { get { return Lan("ConfirmExitYes");} }
	public static string ConfirmExitNo { get { return Lan("ConfirmExitNo");} }
	public static string InvalidName { get { return Lan("InvalidName");} }
	public static string SmritiReelDesc { get { return Lan("SmritiReelDesc");} }
	/// <summary>
	/// Keys with an underscore, such as Smriti_UseReelAsk, carry that underscore in the literal as
	/// well. Lookup uses the full literal including the prefix.
	/// </summary>
	public static string Smriti_UseReelAsk { get { return Lan("Smriti_UseReelAsk");} }
	public static string Smriti_UseDiamondAsk { get { return Lan("Smriti_UseDiamondAsk");} }
	public static string Smriti_SmritiReelNotEnough { get { return Lan("Smriti_SmritiReelNotEnough");} }
	public static string Smriti_DiamondNotEnough { get { return Lan("Smriti_DiamondNotEnough");} }
	/// <summary>
	/// The Chat_ keys share a prefix only by convention. Nothing groups or enumerates them, so a
	/// new chat message needs its own property.
	/// </summary>
	public static string Chat_ChannelNumLimit { get { return Lan("Chat_ChannelNumLimit");} }
	public static string Chat_EmptyInput { get { return Lan("Chat_EmptyInput");} }
	public static string Chat_DisableWorld { get { return Lan("Chat_DisableWorld");} }
	public static string Chat_CD { get { return Lan("Chat_CD");} }
	public static string Chat_FriendOffline { get { return Lan("Chat_FriendOffline");} }
	public static string Chat_WordNumLimit { get { return Lan("Chat_WordNumLimit");} }
	public static string Chat_Banned { get { return Lan("Chat_Banned");} }
	public static string Chat_WorldUsedOut { get { return Lan("Chat_WorldUsedOut");} }
	public static string Chat_NotFriend { get { return Lan("Chat_NotFriend");} }
	public static string Chat_ChannelWorld { get { return Lan("Chat_ChannelWorld");} }
	public static string Chat_WrongData { get { return Lan("Chat_WrongData");} }
	/// <summary>
	/// The fatigue keys are independent lookups with no shared state, and reading one has no effect
	/// on the others.
	/// </summary>
	public static string FatigueDeductedAlready { get { return Lan("FatigueDeductedAlready");} }
	public static string FatigueGain { get { return Lan("FatigueGain");} }
	public static string YellowBattleOver { get { return Lan("YellowBattleOver");} }
	public static string FatigueBuy { get { return Lan("FatigueBuy");} }
	public static string FatigueOut { get { return Lan("FatigueOut");} }
	public static string Smriti_SelectInCardError { get { return Lan("Smriti_SelectInCardError");} }
	public static string Smriti_SelectOutCardError { get { return Lan("Smriti_SelectOutCardError");} }
	/// <summary>
	/// EnterSingleMode and EnterFiveMode are a pair of separate keys. Nothing here selects between
	/// them.
	/// </summary>
	public static string EnterSingleMode { get { return Lan("EnterSingleMode");} }
	public static string EnterFiveMode { get { return Lan("EnterFiveMode");} }
	/// <summary>
	/// ShowReward_Down and ShowReward_Center use the same suffix style as the Chat_ and Smriti_
	/// keys, so the literal keeps the underscore.
	/// </summary>
	public static string ShowReward_Down { get { return Lan("ShowReward_Down");} }
	public static string ShowReward_Center { get { return Lan("ShowReward_Center");} }
	public static string TicketNotEnough { get { return Lan("TicketNotEnough");} }
	public static string LotteryStoneCountNotEnough { get { return Lan("LotteryStoneCountNotEnough");} }
	public static string UseMoneyToLottery { get { return Lan("UseMoneyToLottery");} }
	public static string UseMoreMoneyToLottery { get { return Lan("UseMoreMoneyToLottery");} }
	public static string NoMoneyToLottery { get { return Lan("NoMoneyToLottery");} }
	public static string GodValue { get { return Lan("GodValue");} }
	/// <summary>
	/// The four stone names here use the same stone order as the description and upgrade families
	/// above.
	/// </summary>
	public static string DragonStone { get { return Lan("DragonStone");} }
	public static string TigerStone { get { return Lan("TigerStone");} }
	public static string RosefinchStone { get { return Lan("RosefinchStone");} }
	public static string RedtortoiseStone { get { return Lan("RedtortoiseStone");} }
	public static string SmritiConsume { get { return Lan("SmritiConsume");} }
	/// <summary>
	/// Chat_ServerBusy sits apart from the other Chat_ keys. Its position is irrelevant, because
	/// lookup goes by literal and not by order.
	/// </summary>
	public static string Chat_ServerBusy { get { return Lan("Chat_ServerBusy");} }
	public static string TechPowerCardSoul { get { return Lan("TechPowerCardSoul");} }
	public static string TechPowerMoney { get { return Lan("TechPowerMoney");} }
	/// <summary>
	/// Keys spelled UpGrade with a capital G, here and in ArmyUpGrade and TechUpGrade, are
	/// different string literals from the Upgrade spelling used earlier, such as UpgradeIsComplete.
	/// </summary>
	public static string UpGradeWithBlank { get { return Lan("UpGradeWithBlank");} }
	public static string UpGradeRequirement { get { return Lan("UpGradeRequirement");} }
	public static string CurrentOwn { get { return Lan("CurrentOwn");} }
	public static string ArmyAbility { get { return Lan("ArmyAbility");} }
	public static string DescriptionOfArch { get { return Lan("DescriptionOfArch");} }
	public static string DescriptionOfSpear { get { return Lan("DescriptionOfSpear");} }
	public static string ForcesSpear { get { return Lan("ForcesSpear");} }
	/// <summary>
	/// DamageTypeSpearPromote and the nearby spear and arch keys are fixed lookups. Values such as
	/// percentages are not inserted by these getters.
	/// </summary>
	public static string DamageTypeSpearPromote { get { return Lan("DamageTypeSpearPromote");} }
	public static string SpecialAbility { get { return Lan("SpecialAbility");} }
	public static string ArmyUpGrade { get { return Lan("ArmyUpGrade");} }
	public static string TechUpGrade { get { return Lan("TechUpGrade");} }
	public static string TechEffect { get { return Lan("TechEffect");} }
	public static string TechDescription { get { return Lan("TechDescription");} }
	public static string ForcesCorselet { get { return Lan("ForcesCorselet");} }
	public static string EnoughToUpGrade { get { return Lan("EnoughToUpGrade");} }
	public static string AttackEnhance { get { return Lan("AttackEnhance");} }
	public static string AttackRangeEnhance { get { return Lan("AttackRangeEnhance");} }
	public static string TechEnter { get { return Lan("TechEnter");} }
	public static string TechPercent { get { return Lan("TechPercent");} }
	public static string AttackRangeOfArch { get { return Lan("AttackRangeOfArch");} }
	public static string AttackEnhanceToSpear { get { return Lan("AttackEnhanceToSpear");} }
	public static string ArchWithBlank { get { return Lan("ArchWithBlank");} }
	/// <summary>
	/// High, Low and Middle are declared with Reboot between them. Declaration order carries no
	/// meaning, since each getter fetches only its own key.
	/// </summary>
	public static string High { get { return Lan("High");} }
	public static string Reboot { get { return Lan("Reboot");} }
	public static string Low { get { return Lan("Low");} }
	public static string Middle { get { return Lan("Middle");} }
	/// <summary>
	/// Short generic keys such as Open and OK are looked up exactly as written, like the longer
	/// prefixed ones.
	/// </summary>
	public static string Open { get { return Lan("Open");} }
	public static string GameEffects { get { return Lan("GameEffects");} }
	public static string GameMusic { get { return Lan("GameMusic");} }
	public static string ContactService { get { return Lan("ContactService");} }
	public static string ContactInformation { get { return Lan("ContactInformation");} }
	public static string Setting { get { return Lan("Setting");} }
	public static string OK { get { return Lan("OK");} }
	/// <summary>
	/// The CharInfContent series runs from 1 to 26 in numeric order, unlike the text-ordered
	/// SystemName and UpgradeLimitDesc series. Either order works the same.
	/// </summary>
	public static string CharInfContent1 { get { return Lan("CharInfContent1");} }
	public static string CharInfContent2 { get { return Lan("CharInfContent2");} }
	public static string CharInfContent3 { get { return Lan("CharInfContent3");} }
	public static string CharInfContent4 { get { return Lan("CharInfContent4");} }
	public static string CharInfContent5 { get { return Lan("CharInfContent5");} }
	public static string CharInfContent6 { get { return Lan("CharInfContent6");} }
	public static string CharInfContent8 { get { return Lan("CharInfContent8");} }
	public static string CharInfContent9 { get { return Lan("CharInfContent9");} }
	public static string CharInfContent10 { get { return Lan("CharInfContent10");} }
	public static string CharInfContent11 { get { return Lan("CharInfContent11");} }
	public static string CharInfContent12 { get { return Lan("CharInfContent12");} }
	public static string CharInfContent13 { get { return Lan("CharInfContent13");} }
	public static string CharInfContent14 { get { return Lan("CharInfContent14");} }
	public static string CharInfContent15 { get { return Lan("CharInfContent15");} }
	public static string CharInfContent16 { get { return Lan("CharInfContent16");} }
	public static string CharInfContent17 { get { return Lan("CharInfContent17");} }
	public static string CharInfContent18 { get { return Lan("CharInfContent18");} }
	public static string CharInfContent19 { get { return Lan("CharInfContent19");} }
	public static string CharInfContent20 { get { return Lan("CharInfContent20");} }
	public static string CharInfContent21 { get { return Lan("CharInfContent21");} }
	public static string CharInfContent22 { get { return Lan("CharInfContent22");} }
	public static string CharInfContent23 { get { return Lan("CharInfContent23");} }
	public static string CharInfContent24 { get { return Lan("CharInfContent24");} }
	public static string CharInfContent25 { get { return Lan("CharInfContent25");} }
	public static string CharInfContent26 { get { return Lan("CharInfContent26");} }
	/// <summary>
	/// ChallengeDenied is a single standalone key between two numbered series and belongs to
	/// neither.
	/// </summary>
	public static string ChallengeDenied { get { return Lan("ChallengeDenied");} }
	/// <summary>
	/// TuiTuContent1 and TuiTuContent2 are two separate keys, and no index picks between them here.
	/// </summary>
	public static string TuiTuContent1 { get { return Lan("TuiTuContent1");} }
	public static string TuiTuContent2 { get { return Lan("TuiTuContent2");} }
	/// <summary>
	/// The UI_BUZHEN keys mix an upper-case prefix with a mixed-case tail, such as
	/// UI_BUZHEN_BTN_budui. The literal must reproduce that casing exactly, because it is passed to
	/// Lan as written.
	/// </summary>
	public static string UI_BUZHEN_TargetZhanli { get { return Lan("UI_BUZHEN_TargetZhanli");} }
	public static string UI_BUZHEN_MyZhanli { get { return Lan("UI_BUZHEN_MyZhanli");} }
	public static string UI_BUZHEN_BTN_budui { get { return Lan("UI_BUZHEN_BTN_budui");} }
	public static string UI_BUZHEN_BTN_begin { get { return Lan("UI_BUZHEN_BTN_begin");} }
	/// <summary>
	/// UI_BUZHEN_BTN_Zhanfa0 to UI_BUZHEN_BTN_Zhanfa3 form a four-key series starting at zero. Like
	/// the other series, each is reachable only through its own property.
	/// </summary>
	public static string UI_BUZHEN_BTN_Zhanfa0 { get { return Lan("UI_BUZHEN_BTN_Zhanfa0");} }
	public static string UI_BUZHEN_BTN_Zhanfa1 { get { return Lan("UI_BUZHEN_BTN_Zhanfa1");} }
	public static string UI_BUZHEN_BTN_Zhanfa2 { get { return Lan("UI_BUZHEN_BTN_Zhanfa2");} }
	public static string UI_BUZHEN_BTN_Zhanfa3 { get { return Lan("UI_BUZHEN_BTN_Zhanfa3");} }
	public static string UI_BUZHEN_BTN_Confirm { get { return Lan("UI_BUZHEN_BTN_Confirm");} }
	public static string UI_BUZHEN_BTN_AddFriend { get { return Lan("UI_BUZHEN_BTN_AddFriend");} }
	public static string UI_BUZHEN_AddFriendValue { get { return Lan("UI_BUZHEN_AddFriendValue");} }
	public static string UI_BUZHEN_FriendSkill { get { return Lan("UI_BUZHEN_FriendSkill");} }
	public static string UI_BUZHEN_SelectFrend { get { return Lan("UI_BUZHEN_SelectFrend");} }
	/// <summary>
	/// The two character-creation keys are separate button texts, fetched on each read like every
	/// other property.
	/// </summary>
	public static string UI_CHAR_CREATE_Re_select { get { return Lan("UI_CHAR_CREATE_Re_select");} }
	public static string UI_CHAR_CREATE_Ok { get { return Lan("UI_CHAR_CREATE_Ok");} }
	/// <summary>
	/// The UI_FRIEND keys keep their literal casing, such as BTN_addfriend beside BTN_Delfriend.
	/// Lookup depends on that exact text, not on any normalised form.
	/// </summary>
	public static string UI_FRIEND_BTN_addfriend { get { return Lan("UI_FRIEND_BTN_addfriend");} }
	public static string UI_FRIEND_BTN_Delfriend { get { return Lan("UI_FRIEND_BTN_Delfriend");} }
	public static string UI_FRIEND_BTN_present { get { return Lan("UI_FRIEND_BTN_present");} }
	public static string UI_FRIEND_BTN_requestfriend { get { return Lan("UI_FRIEND_BTN_requestfriend");} }
	public static string UI_FRIEND_BTN_view { get { return Lan("UI_FRIEND_BTN_view");} }
	public static string UI_FRIEND_FriendCard { get { return Lan("UI_FRIEND_FriendCard");} }
	public static string UI_FRIEND_CanGiveValue { get { return Lan("UI_FRIEND_CanGiveValue");} }
	public static string UI_FRIEND_FriendValue { get { return Lan("UI_FRIEND_FriendValue");} }
	public static string UI_FRIEND_MyFriendCard { get { return Lan("UI_FRIEND_MyFriendCard");} }
	public static string UI_FRIEND_BTN_SelectFriendCard { get { return Lan("UI_FRIEND_BTN_SelectFriendCard");} }
	public static string UI_FRIEND_BTN_Add_OK { get { return Lan("UI_FRIEND_BTN_Add_OK");} }
	public static string UI_FRIEND_InputID { get { return Lan("UI_FRIEND_InputID");} }
	public static string UI_FRIEND_YouFriendID { get { return Lan("UI_FRIEND_YouFriendID");} }
	public static string UI_FRIEND_Select_Confirm { get { return Lan("UI_FRIEND_Select_Confirm");} }
	public static string UI_FRIEND_BTN_REQ_addfriend { get { return Lan("UI_FRIEND_BTN_REQ_addfriend");} }
	public static string UI_FRIEND_addfriendValue { get { return Lan("UI_FRIEND_addfriendValue");} }
	public static string UI_FRIEND_Select_friendCard { get { return Lan("UI_FRIEND_Select_friendCard");} }
	public static string UI_FRIEND_FrinedReqList { get { return Lan("UI_FRIEND_FrinedReqList");} }
	/// <summary>
	/// The UI_HUODONG keys are two plain lookups with no shared logic.
	/// </summary>
	public static string UI_HUODONG_CardType { get { return Lan("UI_HUODONG_CardType");} }
	public static string UI_HUODONG_Join { get { return Lan("UI_HUODONG_Join");} }
	/// <summary>
	/// The message-box cancel and confirm labels are separate keys, so either can change on its
	/// own.
	/// </summary>
	public static string UI_MessageBox_Cancel { get { return Lan("UI_MessageBox_Cancel");} }
	public static string UI_MessageBox_Confirm_Ok { get { return Lan("UI_MessageBox_Confirm_Ok");} }
	/// <summary>
	/// The UI_RES_PRODUCE keys run to the end of the class and follow the same pattern: one
	/// property per key, no arguments, no caching. A new key added after them is a property of the
	/// same shape whose literal matches its entry.
	/// </summary>
	public static string UI_RES_PRODUCE_Battle_Info { get { return Lan("UI_RES_PRODUCE_Battle_Info");} }
	public static string UI_RES_PRODUCE_Revenge { get { return Lan("UI_RES_PRODUCE_Revenge");} }
	public static string UI_RES_PRODUCE_Fail { get { return Lan("UI_RES_PRODUCE_Fail");} }
	public static string UI_RES_PRODUCE_Title_Revenge { get { return Lan("UI_RES_PRODUCE_Title_Revenge");} }
	public static string UI_RES_PRODUCE_Title_Manage { get { return Lan("UI_RES_PRODUCE_Title_Manage");} }
	public static string UI_RES_PRODUCE_UplevelInfo { get { return Lan("UI_RES_PRODUCE_UplevelInfo");} }
	public static string UI_RES_PRODUCE_Total_limit { get { return Lan("UI_RES_PRODUCE_Total_limit");} }
	public static string UI_RES_PRODUCE_Rate { get { return Lan("UI_RES_PRODUCE_Rate");} }
	public static string UI_RES_PRODUCE_Manage_Open { get { return Lan("UI_RES_PRODUCE_Manage_Open");} }
	public static string UI_RES_PRODUCE_Open_Des { get { return Lan("UI_RES_PRODUCE_Open_Des");} }
	public static string UI_RES_PRODUCE_Open_Pay_Info { get { return Lan("UI_RES_PRODUCE_Open_Pay_Info");} }
	public static string UI_RES_PRODUCE_Begin_Fight { get { return Lan("UI_RES_PRODUCE_Begin_Fight");} }
		
	
}
