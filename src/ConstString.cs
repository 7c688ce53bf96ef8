/*
 * Maps text keys to display strings through a static dictionary of key/content pairs that Lan
 * reads. Every named property is a getter that passes its own name, as a string literal, to Lan.
 * Lan has three outcomes: a null key gets a fixed marker, a stored key gets its content passed
 * through TransferEscapeCharater, and a missing key gets either the raw key or an empty string,
 * depending on SYSServerSystem's BeConnectLan flag. The getters cache nothing and read the
 * dictionary on every access, so the dictionary has to hold its entries before any getter is used.
 * The asset path constant and the _asset field sit beside the dictionary, and Lan reads neither of
 * them.
 */
using System.Collections.Generic;

/* 1.新增的key，在UTF8Strings文件最末追加key（后续添加亦然）
 * 2.新增key可为空，根据getter自动调整，该getter即为key
 * 3.若key与内容不一致，不得通过getter指定任何值，避免文件和代码不符
 * 4.key要有符合风格的语义
 * 5.整个Utf8Strings.csv文件从key开始都必须按ASCII编码排序
 */

public static partial class ConstString {
    /// <summary>
    /// Resource path of the strings file, given without an extension. Because this is a const, its
    /// value is copied into each call site at compile time, so callers in other assemblies only see
    /// a change after they are recompiled.
    /// </summary>
    public const string ASSET_PATH_NAME = "Critical/UTF8Strings";
    /// <summary>
    /// Static slot for the loaded strings asset, so there is a single one for the whole class. It
    /// starts null, and Lan never touches it; lookups go only through the dictionary.
    /// </summary>
    static AssetResource _asset = null;

    /// <summary>
    /// UTF-8文件中的所有行，如{"Key","Content"}
    /// </summary>
    static Dictionary<string, string> m_allStrings = new Dictionary<string, string>();

    /// <summary>
    /// 通过Key获取文本，key为null时返回EmptyKey
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string Lan(string key) {
        // A null key is handled here, before the dictionary is touched, because
        // Dictionary.ContainsKey throws ArgumentNullException on null. The literal "EmptyKey" is
        // returned as it stands: it is not looked up and does not go through
        // TransferEscapeCharater.
        if (key == null)
            return "EmptyKey";

        // The dictionary uses the default string comparer, so matching is exact and
        // case-sensitive. "ATK" finds an entry stored as "ATK", but "atk" or " ATK" with a leading
        // space does not, and such a key falls through to the missing-key branches below.
        if (m_allStrings.ContainsKey(key)) {
            // Stored content goes through TransferEscapeCharater on every call, and the result is
            // not written back. The dictionary therefore keeps the raw text, and repeated reads of
            // the same key repeat both the lookup and the transfer.
            return TransferEscapeCharater(m_allStrings[key]);
        }

        // SYSServerSystem.Instance() is reached only on a miss, so keys found in the dictionary
        // never depend on it. When BeConnectLan is true, the key itself becomes the text: a
        // missing "Reward" entry shows the word Reward wherever the getter's result is used.
        if (SYSServerSystem.Instance().BeConnectLan)
            return key;

        // With BeConnectLan false, a missing key gives an empty string rather than an exception.
        // If a caller passes that result to string.Format, the output is also empty, so the text
        // silently disappears. A caller looking only at the result cannot tell this case apart
        // from a stored entry that yields an empty string.
        return string.Empty;
    }

    // 执行初始化之前不要调用访问任何成员变量，会引发csv未初始化导致错误
    public static bool Initialized { get; private set; } = false;
    /// <summary>
    /// Each getter from here on forwards a string literal to Lan. The literal, not the property
    /// name, is what gets looked up, so renaming one without the other makes the getter return the
    /// fallback instead of the entry. Every read runs the full lookup again. Lan does not check
    /// Initialized, so a read made before the dictionary holds the key simply takes one of the
    /// missing-key branches.
    /// </summary>
    public static string ActivityGoldCardPercentDescFormat { get { return Lan("ActivityGoldCardPercentDescFormat"); } }
    /// <summary>
    /// Numeric suffixes are plain characters of the key. "ActivitySFSTianjiangAddFormat2" and
    /// "ActivitySFSZhanliAddFormat1" are unrelated entries, and nothing here builds one key from
    /// another or from a number at run time.
    /// </summary>
    public static string ActivitySFSTianjiangAddFormat2 { get { return Lan("ActivitySFSTianjiangAddFormat2"); } }
    public static string ActivitySFSZhanliAddFormat1 { get { return Lan("ActivitySFSZhanliAddFormat1"); } }
    public static string ActivitySFSZhanliAddFormat3 { get { return Lan("ActivitySFSZhanliAddFormat3"); } }
    public static string Additional { get { return Lan("Additional"); } }
    /// <summary>
    /// Lan is public, so a caller can also assemble a key itself, for example
    /// "AdvancedErrorDescLevel" + 3. That string reaches the same entry as this getter's neighbour
    /// only if it is identical to the literal, character for character.
    /// </summary>
    public static string AdvancedErrorDescLevel2 { get { return Lan("AdvancedErrorDescLevel2"); } }
    public static string AdvancedErrorDescLevel3 { get { return Lan("AdvancedErrorDescLevel3"); } }
    public static string AdvancedLevelGhost { get { return Lan("AdvancedLevelGhost"); } }
    public static string AdvancedLevelGod { get { return Lan("AdvancedLevelGod"); } }
    public static string AdvancedLevelReal { get { return Lan("AdvancedLevelReal"); } }
    public static string AdvancedNeedPieces { get { return Lan("AdvancedNeedPieces"); } }
    public static string AdvancedOfferingEnough { get { return Lan("AdvancedOfferingEnough"); } }
    /// <summary>
    /// A one-word key like "All" goes through exactly the same path as the long ones; the length or
    /// shape of a key has no effect on how it is found.
    /// </summary>
    public static string All { get { return Lan("All"); } }
    public static string AskConfirm { get { return Lan("AskConfirm"); } }
    /// <summary>
    /// These keys are listed in character-by-character order. Digits are compared one at a time
    /// before length is considered, so "AssetAddTextFormat10" (its '1' is 0x31) sorts before
    /// "AssetAddTextFormat2" ('2' is 0x32), which puts 10 and 11 ahead of 2 here.
    /// </summary>
    public static string AssetAddTextFormat1 { get { return Lan("AssetAddTextFormat1"); } }
    public static string AssetAddTextFormat10 { get { return Lan("AssetAddTextFormat10"); } }
    public static string AssetAddTextFormat11 { get { return Lan("AssetAddTextFormat11"); } }
    public static string AssetAddTextFormat2 { get { return Lan("AssetAddTextFormat2"); } }
    public static string AssetAddTextFormat3 { get { return Lan("AssetAddTextFormat3"); } }
    public static string AssetAddTextFormat4 { get { return Lan("AssetAddTextFormat4"); } }
    public static string AssetAddTextFormat5 { get { return Lan("AssetAddTextFormat5"); } }
    public static string AssetAddTextFormat6 { get { return Lan("AssetAddTextFormat6"); } }
    public static string AssetAddTextFormat7 { get { return Lan("AssetAddTextFormat7"); } }
    public static string AssetAddTextFormat8 { get { return Lan("AssetAddTextFormat8"); } }
    public static string AssetAddTextFormat9 { get { return Lan("AssetAddTextFormat9"); } }
    public static string AssetAddTextFormatError { get { return Lan("AssetAddTextFormatError"); } }
    public static string AssetAddTitle1 { get { return Lan("AssetAddTitle1"); } }
    public static string AssetAddTitle2 { get { return Lan("AssetAddTitle2"); } }
    public static string AssetAddTitle3 { get { return Lan("AssetAddTitle3"); } }
    public static string AssetAddTitle4 { get { return Lan("AssetAddTitle4"); } }
    public static string AssetAddTitle5 { get { return Lan("AssetAddTitle5"); } }
    public static string AssetAddTitle6 { get { return Lan("AssetAddTitle6"); } }
    public static string AssetAddTitle7 { get { return Lan("AssetAddTitle7"); } }
    public static string AssetAddTitle8 { get { return Lan("AssetAddTitle8"); } }
    public static string AssetAddTitle10 { get { return Lan("AssetAddTitle10"); } }
    /// <summary>
    /// The order of the declarations has no effect on behaviour. Lookups go through the dictionary
    /// by key, so a getter works the same wherever it is declared in the class, including in
    /// another part of this partial class.
    /// </summary>
    public static string AssetAddTextFormat12 { get { return Lan("AssetAddTextFormat12"); } }
    public static string AssetAddTextFormat13 { get { return Lan("AssetAddTextFormat13"); } }
    public static string AssetAddTextFormat14 { get { return Lan("AssetAddTextFormat14"); } }
    public static string AssetAddTextFormat15 { get { return Lan("AssetAddTextFormat15"); } }
    public static string AssetAddTextFormat16 { get { return Lan("AssetAddTextFormat16"); } }
    public static string AssetAddTextFormat17 { get { return Lan("AssetAddTextFormat17"); } }
    public static string AssetAddTextFormat18 { get { return Lan("AssetAddTextFormat18"); } }
    public static string AssetAddTextFormat19 { get { return Lan("AssetAddTextFormat19"); } }
    public static string AssetAddTextFormat20 { get { return Lan("AssetAddTextFormat20"); } }
    public static string AssetAddTextFormat21 { get { return Lan("AssetAddTextFormat21"); } }
    public static string AssetAddTextFormat22 { get { return Lan("AssetAddTextFormat22"); } }
    public static string AssetAddTextFormat23 { get { return Lan("AssetAddTextFormat23"); } }
    public static string AssetAddTextFormat24 { get { return Lan("AssetAddTextFormat24"); } }
    /// <summary>
    /// Keys are looked up one at a time, never as a numbered series. Each of these resolves on its
    /// own, whichever other numbers exist in the strings file.
    /// </summary>
    public static string AssetAddTextFormat38 { get { return Lan("AssetAddTextFormat38"); } }
    public static string AssetAddTextFormat39 { get { return Lan("AssetAddTextFormat39"); } }
    /// <summary>
    /// Uppercase key. Because matching is case-sensitive, the strings file must carry "ATK" in
    /// exactly this case. ATKName1 to ATKName5 are five separate entries, not variants of this one.
    /// </summary>
    public static string ATK { get { return Lan("ATK"); } }
    public static string ATKName1 { get { return Lan("ATKName1"); } }
    public static string ATKName2 { get { return Lan("ATKName2"); } }
    public static string ATKName3 { get { return Lan("ATKName3"); } }
    public static string ATKName4 { get { return Lan("ATKName4"); } }
    public static string ATKName5 { get { return Lan("ATKName5"); } }
    /// <summary>
    /// The Format and String endings in these keys only change the key text. The getter treats
    /// every key the same way, and any placeholder inside the content is left for the caller to
    /// fill.
    /// </summary>
    public static string BattleDefeatCardDescFormat { get { return Lan("BattleDefeatCardDescFormat"); } }
    public static string BattleDefeatCardSoulDescFormat { get { return Lan("BattleDefeatCardSoulDescFormat"); } }
    public static string BattleDefeatRetinueDescFormat { get { return Lan("BattleDefeatRetinueDescFormat"); } }
    public static string BattleDefeatStrategyDescString { get { return Lan("BattleDefeatStrategyDescString"); } }
    public static string BattleDefeatTechPowerDescFormat { get { return Lan("BattleDefeatTechPowerDescFormat"); } }
    public static string BattleDefeatWarriorDescFormat { get { return Lan("BattleDefeatWarriorDescFormat"); } }
    public static string BePlunder { get { return Lan("BePlunder"); } }
    public static string Bingli { get { return Lan("Bingli"); } }
    public static string BoughtAlready { get { return Lan("BoughtAlready"); } }
    /// <summary>
    /// Underscores are ordinary characters in the key. "BroadcastFormatterResProduct_LevelUp"
    /// matches only an entry written with the same underscores in the same places.
    /// </summary>
    public static string BroadcastFormatterChallenge { get { return Lan("BroadcastFormatterChallenge"); } }
    public static string BroadcastFormatterError { get { return Lan("BroadcastFormatterError"); } }
    public static string BroadcastFormatterLevel { get { return Lan("BroadcastFormatterLevel"); } }
    public static string BroadcastFormatterResProduct_LevelUp { get { return Lan("BroadcastFormatterResProduct_LevelUp"); } }
    public static string BroadcastFormatterResProduct_Open { get { return Lan("BroadcastFormatterResProduct_Open"); } }
    public static string BroadcastFormatterResProduct_Plunder_Win { get { return Lan("BroadcastFormatterResProduct_Plunder_Win"); } }
    public static string BroadcastFormatterZhanLi { get { return Lan("BroadcastFormatterZhanLi"); } }
    public static string BuyFail { get { return Lan("BuyFail"); } }
    public static string BuySuccess { get { return Lan("BuySuccess"); } }
    public static string CanCost { get { return Lan("CanCost"); } }
    public static string CanGet { get { return Lan("CanGet"); } }
    public static string CardCollect { get { return Lan("CardCollect"); } }
    public static string CardCollectPercent { get { return Lan("CardCollectPercent"); } }
    public static string CardCopiesFull { get { return Lan("CardCopiesFull"); } }
    public static string CardDecSelectError { get { return Lan("CardDecSelectError"); } }
    /// <summary>
    /// Even punctuation comes from the strings file, so it can change without touching code. On a
    /// miss with BeConnectLan false it becomes an empty string, and the separator vanishes from any
    /// text built around it.
    /// </summary>
    public static string CardNameDot { get { return Lan("CardNameDot"); } }
    public static string CardQualityBlack { get { return Lan("CardQualityBlack"); } }
    public static string CardQualityGold { get { return Lan("CardQualityGold"); } }
    public static string CardQualitySilver { get { return Lan("CardQualitySilver"); } }
    public static string CardQualityWhite { get { return Lan("CardQualityWhite"); } }
    public static string CardSelected { get { return Lan("CardSelected"); } }
    public static string CardSoul { get { return Lan("CardSoul"); } }
    public static string CardSoulAndPay { get { return Lan("CardSoulAndPay"); } }
    public static string CardSoulIncrease { get { return Lan("CardSoulIncrease"); } }
    public static string CardSoulLoss { get { return Lan("CardSoulLoss"); } }
    public static string CardSoulNotEnough { get { return Lan("CardSoulNotEnough"); } }
    public static string CardSoulNotEnoughToPlunder { get { return Lan("CardSoulNotEnoughToPlunder"); } }
    public static string CardSoulOrPay { get { return Lan("CardSoulOrPay"); } }
    public static string ChallengeCountOut { get { return Lan("ChallengeCountOut"); } }
    public static string ClickAndSelectCardToDecompose { get { return Lan("ClickAndSelectCardToDecompose"); } }
    /// <summary>
    /// Colon is its own entry. Keys ending in WithColon further down are looked up separately and
    /// are not built by joining another key with this one.
    /// </summary>
    public static string Colon { get { return Lan("Colon"); } }
    public static string Congratulations { get { return Lan("Congratulations"); } }
    public static string CongratulationsToGet { get { return Lan("CongratulationsToGet"); } }
    public static string Cooperation { get { return Lan("Cooperation"); } }
    public static string CostMorale { get { return Lan("CostMorale"); } }
    public static string Country { get { return Lan("Country"); } }
    /// <summary>
    /// CountryName1 to CountryName4 and the named CountryName keys that follow are two independent
    /// sets of entries; nothing here maps a numbered key to a named one.
    /// </summary>
    public static string CountryName1 { get { return Lan("CountryName1"); } }
    public static string CountryName2 { get { return Lan("CountryName2"); } }
    public static string CountryName3 { get { return Lan("CountryName3"); } }
    public static string CountryName4 { get { return Lan("CountryName4"); } }
    public static string CountryNameQun { get { return Lan("CountryNameQun"); } }
    public static string CountryNameShu { get { return Lan("CountryNameShu"); } }
    public static string CountryNameWei { get { return Lan("CountryNameWei"); } }
    public static string CountryNameWu { get { return Lan("CountryNameWu"); } }
    /// <summary>
    /// The DamageType keys and the MilitaryType keys further down share endings but are distinct
    /// entries, so editing one text leaves the other unchanged.
    /// </summary>
    public static string DamageTypeBow { get { return Lan("DamageTypeBow"); } }
    public static string DamageTypeCavalry { get { return Lan("DamageTypeCavalry"); } }
    public static string DamageTypeSpear { get { return Lan("DamageTypeSpear"); } }
    public static string DecomposeDescFormat { get { return Lan("DecomposeDescFormat"); } }
    public static string DecompositionOfTheCardIs { get { return Lan("DecompositionOfTheCardIs"); } }
    public static string DefensiveFailure { get { return Lan("DefensiveFailure"); } }
    public static string DefensiveSuccess { get { return Lan("DefensiveSuccess"); } }
    public static string DisasterCardSoulLoss { get { return Lan("DisasterCardSoulLoss"); } }
    public static string Excellent { get { return Lan("Excellent"); } }
    public static string ExchangeSuccess { get { return Lan("ExchangeSuccess"); } }
    public static string FightingCapacity { get { return Lan("FightingCapacity"); } }
    public static string FilterQualityBlack { get { return Lan("FilterQualityBlack"); } }
    public static string FilterQualityGold { get { return Lan("FilterQualityGold"); } }
    public static string FilterQualitySliver { get { return Lan("FilterQualitySliver"); } }
    public static string FilterQualityWhite { get { return Lan("FilterQualityWhite"); } }
    public static string Force { get { return Lan("Force"); } }
    /// <summary>
    /// ForceWithColon is fetched as a whole. Its text does not depend on the Force or Colon
    /// entries, so changing either of those leaves this one as it is.
    /// </summary>
    public static string ForceWithColon { get { return Lan("ForceWithColon"); } }
    public static string FreeTimesOut { get { return Lan("FreeTimesOut"); } }
    public static string FriendAdd { get { return Lan("FriendAdd"); } }
    public static string FriendAddSuccess { get { return Lan("FriendAddSuccess"); } }
    public static string FriendAddValue { get { return Lan("FriendAddValue"); } }
    public static string FriendCount { get { return Lan("FriendCount"); } }
    public static string FriendDelete { get { return Lan("FriendDelete"); } }
    public static string FriendGiftSendFail { get { return Lan("FriendGiftSendFail"); } }
    public static string FriendGiftSendSuccess { get { return Lan("FriendGiftSendSuccess"); } }
    public static string FriendReciveGift { get { return Lan("FriendReciveGift"); } }
    public static string FriendSelectValue { get { return Lan("FriendSelectValue"); } }
    public static string FriendSkill { get { return Lan("FriendSkill"); } }
    /// <summary>
    /// The GameUpdate keys use the same Lan path, including its missing-key fallback, like every
    /// other getter in this class.
    /// </summary>
    public static string GameUpdateGo { get { return Lan("GameUpdateGo"); } }
    public static string GameUpdateRequested { get { return Lan("GameUpdateRequested"); } }
    public static string GameUpdateCancel { get { return Lan("GameUpdateCancel"); } }
    public static string GameUpdateTitle { get { return Lan("GameUpdateTitle"); } }
    public static string Get { get { return Lan("Get"); } }
    public static string GetBtnLblDescCardSoul { get { return Lan("GetBtnLblDescCardSoul"); } }
    public static string GetBtnLblDescFreeCard { get { return Lan("GetBtnLblDescFreeCard"); } }
    public static string GetBtnLblDescRetinue { get { return Lan("GetBtnLblDescRetinue"); } }
    public static string GetBtnLblDescStrategy1 { get { return Lan("GetBtnLblDescStrategy1"); } }
    public static string GetBtnLblDescStrategy2 { get { return Lan("GetBtnLblDescStrategy2"); } }
    public static string GetBtnLblDescTechPower { get { return Lan("GetBtnLblDescTechPower"); } }
    public static string GetBtnLblDescWarrior { get { return Lan("GetBtnLblDescWarrior"); } }
    public static string GetCardSoul { get { return Lan("GetCardSoul"); } }
    public static string GetInTotal { get { return Lan("GetInTotal"); } }
    public static string GetItemDescChallenge { get { return Lan("GetItemDescChallenge"); } }
    public static string GetItemDescDecompose { get { return Lan("GetItemDescDecompose"); } }
    public static string GetItemDescHero { get { return Lan("GetItemDescHero"); } }
    public static string GetItemDescLevelByCardSoul { get { return Lan("GetItemDescLevelByCardSoul"); } }
    public static string GetItemDescLevelByWarrior { get { return Lan("GetItemDescLevelByWarrior"); } }
    public static string GetItemDescLottery { get { return Lan("GetItemDescLottery"); } }
    public static string GetItemDescMall { get { return Lan("GetItemDescMall"); } }
    public static string GetItemDescResProduce { get { return Lan("GetItemDescResProduce"); } }
    public static string GetResourcesFirst { get { return Lan("GetResourcesFirst"); } }
    public static string GodLuckysOut { get { return Lan("GodLuckysOut"); } }
    public static string Good { get { return Lan("Good"); } }
    public static string Got { get { return Lan("Got"); } }
    public static string GoToBattle { get { return Lan("GoToBattle"); } }
    public static string HPBStringFormat { get { return Lan("HPBStringFormat"); } }
    /// <summary>
    /// The Initialization keys are read like all the others. A miss calls
    /// SYSServerSystem.Instance(), so reading one before that instance is available depends on what
    /// Instance() does at that moment.
    /// </summary>
    public static string InitializationDescGameTooNew { get { return Lan("InitializationDescGameTooNew"); } }
    public static string InitializationDescGameUpdateRequested { get { return Lan("InitializationDescGameUpdateRequested"); } }
    public static string InitializationDescConnectingServer { get { return Lan("InitializationDescConnectingServer"); } }
    public static string InitializationDescConnectServerFailed { get { return Lan("InitializationDescConnectServerFailed"); } }
    public static string InitializationDescGettingMajorVersionFailed { get { return Lan("InitializationDescGettingMajorVersionFailed"); } }
    public static string InitializationDescLoadingCsv { get { return Lan("InitializationDescLoadingCsv"); } }
    public static string InitializationDescUpdateUabFailed { get { return Lan("InitializationDescUpdateUabFailed"); } }
    public static string InitializationDescUpdateUabListFailed { get { return Lan("InitializationDescUpdateUabListFailed"); } }
    public static string InitializationDescUpdatingUab { get { return Lan("InitializationDescUpdatingUab"); } }
    public static string InitializationDescUpdatingUabList { get { return Lan("InitializationDescUpdatingUabList"); } }
    public static string InitializationUpdateDeferredResRequestTitle { get { return Lan("InitializationUpdateDeferredResRequestTitle"); } }
    public static string InitializationUpdateDeferredResRequest { get { return Lan("InitializationUpdateDeferredResRequest"); } }
    public static string InitializationUpdateDeferredResOk { get { return Lan("InitializationUpdateDeferredResOk"); } }
    public static string InitializationUpdateDeferredResCancel { get { return Lan("InitializationUpdateDeferredResCancel"); } }
    public static string InitialMorale { get { return Lan("InitialMorale"); } }
    public static string Intelligence { get { return Lan("Intelligence"); } }
    public static string IntelligenceWithColon { get { return Lan("IntelligenceWithColon"); } }
    public static string KillAndWound { get { return Lan("KillAndWound"); } }
    public static string LevelGhost { get { return Lan("LevelGhost"); } }
    public static string LevelGod { get { return Lan("LevelGod"); } }
    public static string LevelHero { get { return Lan("LevelHero"); } }
    public static string LevelLimit { get { return Lan("LevelLimit"); } }
    public static string LevelNormal { get { return Lan("LevelNormal"); } }
    public static string LevelReal { get { return Lan("LevelReal"); } }
    public static string LotteryCardNum { get { return Lan("LotteryCardNum"); } }
    public static string MaidServant { get { return Lan("MaidServant"); } }
    public static string Master { get { return Lan("Master"); } }
    public static string MasterStrong { get { return Lan("MasterStrong"); } }
    public static string Medium { get { return Lan("Medium"); } }
    /// <summary>
    /// MilitaryName1 to MilitaryName3 are three literal keys; a caller picking one by number has to
    /// choose the property itself or build the exact key for Lan.
    /// </summary>
    public static string MilitaryName1 { get { return Lan("MilitaryName1"); } }
    public static string MilitaryName2 { get { return Lan("MilitaryName2"); } }
    public static string MilitaryName3 { get { return Lan("MilitaryName3"); } }
    public static string MilitaryOrders { get { return Lan("MilitaryOrders"); } }
    public static string MilitaryOrdersDeductedAlready { get { return Lan("MilitaryOrdersDeductedAlready"); } }
    public static string MilitaryOrdersNotEnough { get { return Lan("MilitaryOrdersNotEnough"); } }
    public static string MilitaryProperty { get { return Lan("MilitaryProperty"); } }
    public static string MilitaryType { get { return Lan("MilitaryType"); } }
    public static string MilitaryTypeBow { get { return Lan("MilitaryTypeBow"); } }
    public static string MilitaryTypeCavalry { get { return Lan("MilitaryTypeCavalry"); } }
    public static string MilitaryTypeSpear { get { return Lan("MilitaryTypeSpear"); } }
    public static string Money { get { return Lan("Money"); } }
    public static string MoneyNotEnough { get { return Lan("MoneyNotEnough"); } }
    public static string Morale { get { return Lan("Morale"); } }
    public static string NeedToCost { get { return Lan("NeedToCost"); } }
    public static string NeedToPay { get { return Lan("NeedToPay"); } }
    public static string NeedToUpGrade { get { return Lan("NeedToUpGrade"); } }
    public static string NominationCount { get { return Lan("NominationCount"); } }
    public static string OfferingCardIsInSufficient { get { return Lan("OfferingCardIsInSufficient"); } }
    public static string OpenOperation { get { return Lan("OpenOperation"); } }
    public static string OpenTheResourceProduceWithMoney { get { return Lan("OpenTheResourceProduceWithMoney"); } }
    public static string OpenTheResourceProduceWithSoul { get { return Lan("OpenTheResourceProduceWithSoul"); } }
    public static string OwnPlaceLevelIsTop { get { return Lan("OwnPlaceLevelIsTop"); } }
    public static string PassiveSkill { get { return Lan("PassiveSkill"); } }
    public static string PerHour { get { return Lan("PerHour"); } }
    public static string Piece { get { return Lan("Piece"); } }
    /// <summary>
    /// PlayerLevel1 to PlayerLevel4 and PlayerLevelSubfixFormat are separate entries; combining a
    /// level name with the suffix format is left to callers.
    /// </summary>
    public static string PlayerLevel1 { get { return Lan("PlayerLevel1"); } }
    public static string PlayerLevel2 { get { return Lan("PlayerLevel2"); } }
    public static string PlayerLevel3 { get { return Lan("PlayerLevel3"); } }
    public static string PlayerLevel4 { get { return Lan("PlayerLevel4"); } }
    public static string PlayerLevelSubfixFormat { get { return Lan("PlayerLevelSubfixFormat"); } }
    public static string PlayerNameExsit { get { return Lan("PlayerNameExsit"); } }
    public static string PleaseChallenge { get { return Lan("PleaseChallenge"); } }
    public static string PleaseSelectCardFirst { get { return Lan("PleaseSelectCardFirst"); } }
    public static string PleaseToRecharge { get { return Lan("PleaseToRecharge"); } }
    public static string PlunderSuccess { get { return Lan("PlunderSuccess"); } }
    public static string Poor { get { return Lan("Poor"); } }
    public static string Power { get { return Lan("Power"); } }
    public static string PowerWithColon { get { return Lan("PowerWithColon"); } }
    public static string ProductsUpTo { get { return Lan("ProductsUpTo"); } }
    public static string ProtectedCanNotRevenge { get { return Lan("ProtectedCanNotRevenge"); } }
    /// <summary>
    /// The Colour keys return stored text, after TransferEscapeCharater, like any other key. The
    /// getter does not parse or check what the content holds.
    /// </summary>
    public static string QualityBlackColour { get { return Lan("QualityBlackColour"); } }
    public static string QualityCardAsOffering { get { return Lan("QualityCardAsOffering"); } }
    public static string QualityGoldColour { get { return Lan("QualityGoldColour"); } }
    public static string QualitySliverColour { get { return Lan("QualitySliverColour"); } }
    public static string QualityWhiteColour { get { return Lan("QualityWhiteColour"); } }
    /// <summary>
    /// The literal is used exactly as written, so the entry in the strings file must spell its key
    /// the same way, letter for letter.
    /// </summary>
    public static string Qualtiy { get { return Lan("Qualtiy"); } }
    public static string Regret { get { return Lan("Regret"); } }
    /// <summary>
    /// ResEventInfomation1 to 4 and ResEventTitel1 to 4 are eight independent keys; no pairing
    /// between a title and its information text is enforced here.
    /// </summary>
    public static string ResEventInfomation1 { get { return Lan("ResEventInfomation1"); } }
    public static string ResEventInfomation2 { get { return Lan("ResEventInfomation2"); } }
    public static string ResEventInfomation3 { get { return Lan("ResEventInfomation3"); } }
    public static string ResEventInfomation4 { get { return Lan("ResEventInfomation4"); } }
    public static string ResEventTitel1 { get { return Lan("ResEventTitel1"); } }
    public static string ResEventTitel2 { get { return Lan("ResEventTitel2"); } }
    public static string ResEventTitel3 { get { return Lan("ResEventTitel3"); } }
    public static string ResEventTitel4 { get { return Lan("ResEventTitel4"); } }
    public static string ResourceProduce { get { return Lan("ResourceProduce"); } }
    public static string Retinue { get { return Lan("Retinue"); } }
    public static string Reward { get { return Lan("Reward"); } }
    public static string RewardCardSoul { get { return Lan("RewardCardSoul"); } }
    public static string RewardCount { get { return Lan("RewardCount"); } }
    public static string RiotCardSoulLoss { get { return Lan("RiotCardSoulLoss"); } }
    public static string SelectCard { get { return Lan("SelectCard"); } }
    public static string SelectSortMethod { get { return Lan("SelectSortMethod"); } }
    public static string ServerBusyError { get { return Lan("ServerBusyError"); } }
    public static string Skill { get { return Lan("Skill"); } }
    /// <summary>
    /// These follow the same character-by-character order: 0, 1, 10 to 19, 2, 20 to 29, 3, 30 to
    /// 37, then 4 to 9. "SkillRangeDesc19" comes before "SkillRangeDesc2" because '1' sorts before
    /// '2'.
    /// </summary>
    public static string SkillRangeDesc0 { get { return Lan("SkillRangeDesc0"); } }
    public static string SkillRangeDesc1 { get { return Lan("SkillRangeDesc1"); } }
    public static string SkillRangeDesc10 { get { return Lan("SkillRangeDesc10"); } }
    public static string SkillRangeDesc11 { get { return Lan("SkillRangeDesc11"); } }
    public static string SkillRangeDesc12 { get { return Lan("SkillRangeDesc12"); } }
    public static string SkillRangeDesc13 { get { return Lan("SkillRangeDesc13"); } }
    public static string SkillRangeDesc14 { get { return Lan("SkillRangeDesc14"); } }
    public static string SkillRangeDesc15 { get { return Lan("SkillRangeDesc15"); } }
    public static string SkillRangeDesc16 { get { return Lan("SkillRangeDesc16"); } }
    public static string SkillRangeDesc17 { get { return Lan("SkillRangeDesc17"); } }
    public static string SkillRangeDesc18 { get { return Lan("SkillRangeDesc18"); } }
    public static string SkillRangeDesc19 { get { return Lan("SkillRangeDesc19"); } }
    public static string SkillRangeDesc2 { get { return Lan("SkillRangeDesc2"); } }
    public static string SkillRangeDesc20 { get { return Lan("SkillRangeDesc20"); } }
    public static string SkillRangeDesc21 { get { return Lan("SkillRangeDesc21"); } }
    public static string SkillRangeDesc22 { get { return Lan("SkillRangeDesc22"); } }
    public static string SkillRangeDesc23 { get { return Lan("SkillRangeDesc23"); } }
    public static string SkillRangeDesc24 { get { return Lan("SkillRangeDesc24"); } }
    public static string SkillRangeDesc25 { get { return Lan("SkillRangeDesc25"); } }
    public static string SkillRangeDesc26 { get { return Lan("SkillRangeDesc26"); } }
    public static string SkillRangeDesc27 { get { return Lan("SkillRangeDesc27"); } }
    public static string SkillRangeDesc28 { get { return Lan("SkillRangeDesc28"); } }
    public static string SkillRangeDesc29 { get { return Lan("SkillRangeDesc29"); } }
    public static string SkillRangeDesc3 { get { return Lan("SkillRangeDesc3"); } }
    public static string SkillRangeDesc30 { get { return Lan("SkillRangeDesc30"); } }
    public static string SkillRangeDesc31 { get { return Lan("SkillRangeDesc31"); } }
    public static string SkillRangeDesc32 { get { return Lan("SkillRangeDesc32"); } }
    public static string SkillRangeDesc33 { get { return Lan("SkillRangeDesc33"); } }
    public static string SkillRangeDesc34 { get { return Lan("SkillRangeDesc34"); } }
    public static string SkillRangeDesc35 { get { return Lan("SkillRangeDesc35"); } }
    public static string SkillRangeDesc36 { get { return Lan("SkillRangeDesc36"); } }
    public static string SkillRangeDesc37 { get { return Lan("SkillRangeDesc37"); } }
    public static string SkillRangeDesc4 { get { return Lan("SkillRangeDesc4"); } }
    public static string SkillRangeDesc5 { get { return Lan("SkillRangeDesc5"); } }
    public static string SkillRangeDesc6 { get { return Lan("SkillRangeDesc6"); } }
    public static string SkillRangeDesc7 { get { return Lan("SkillRangeDesc7"); } }
    public static string SkillRangeDesc8 { get { return Lan("SkillRangeDesc8"); } }
    public static string SkillRangeDesc9 { get { return Lan("SkillRangeDesc9"); } }
    /// <summary>
    /// Like every getter here, this returns a fresh lookup result on each read, so a change to the
    /// dictionary's entry is seen on the next access.
    /// </summary>
    public static string SoldierLevelIsTop { get { return Lan("SoldierLevelIsTop"); } }
    public static string SpecialATK { get { return Lan("SpecialATK"); } }
    public static string Strength { get { return Lan("Strength"); } }
    public static string StrengthWithColon { get { return Lan("StrengthWithColon"); } }
    /// <summary>
    /// Last two keys of the list. Each read repeats the dictionary lookup and
    /// TransferEscapeCharater, so code that uses the text many times in a loop can read it once
    /// into a local and reuse it.
    /// </summary>
    public static string UpgDescTextFormat1 { get { return Lan("UpgDescTextFormat1"); } }
    public static string UpgDescTextFormat2 { get { return Lan("UpgDescTextFormat2"); } }
}
