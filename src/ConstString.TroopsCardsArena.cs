public static partial class ConstString
{
	/// <summary>
	/// Reads the text for the key "UI_RES_PRODUCE_Change_Target" through ConstString.Lan and
	/// returns it exactly as Lan gives it. Like every getter in this part, it passes a hard-coded
	/// key and has no field, cache, null check or fallback, so every read repeats the lookup and
	/// reflects whatever Lan returns at that moment.
	/// </summary>
	public static string UI_RES_PRODUCE_Change_Target
	{
		get
		{
			return ConstString.Lan("UI_RES_PRODUCE_Change_Target");
		}
	}

	/// <summary>
	/// The key is a string literal, not nameof, so renaming this property with a refactoring tool
	/// leaves the looked-up key unchanged. Editing the literal instead changes which entry is
	/// fetched, while every caller still compiles.
	/// </summary>
	public static string UI_RES_PRODUCE_Need_Pay
	{
		get
		{
			return ConstString.Lan("UI_RES_PRODUCE_Need_Pay");
		}
	}

	/// <summary>
	/// The getter adds no formatting or argument substitution. If the returned text holds
	/// placeholders, the caller has to fill them after reading this property.
	/// </summary>
	public static string UI_RES_PRODUCE_Win_Des
	{
		get
		{
			return ConstString.Lan("UI_RES_PRODUCE_Win_Des");
		}
	}

	/// <summary>
	/// The UI_RES_PRODUCE_ properties from here down to UI_RES_PRODUCE_SafeValue all use keys with
	/// the same prefix. The prefix only groups the keys in the literal strings; no code here builds
	/// a key from it or enumerates by it.
	/// </summary>
	public static string UI_RES_PRODUCE_BTN_Enemy
	{
		get
		{
			return ConstString.Lan("UI_RES_PRODUCE_BTN_Enemy");
		}
	}

	public static string UI_RES_PRODUCE_Plunder
	{
		get
		{
			return ConstString.Lan("UI_RES_PRODUCE_Plunder");
		}
	}

	public static string UI_RES_PRODUCE_Time
	{
		get
		{
			return ConstString.Lan("UI_RES_PRODUCE_Time");
		}
	}

	/// <summary>
	/// This key and UI_RES_PRODUCE_Need_Pay further up are different literals, so they can resolve
	/// to different texts. Nothing here links one to the other.
	/// </summary>
	public static string UI_RES_PRODUCE_FindNeedPay
	{
		get
		{
			return ConstString.Lan("UI_RES_PRODUCE_FindNeedPay");
		}
	}

	public static string UI_RES_PRODUCE_GodValue
	{
		get
		{
			return ConstString.Lan("UI_RES_PRODUCE_GodValue");
		}
	}

	/// <summary>
	/// The key is passed with its spelling and casing exactly as written. Whether a differently
	/// cased key would find the same entry depends entirely on Lan.
	/// </summary>
	public static string UI_RES_PRODUCE_Zhili
	{
		get
		{
			return ConstString.Lan("UI_RES_PRODUCE_Zhili");
		}
	}

	public static string UI_RES_PRODUCE_Wuli
	{
		get
		{
			return ConstString.Lan("UI_RES_PRODUCE_Wuli");
		}
	}

	public static string UI_RES_PRODUCE_SafeValue
	{
		get
		{
			return ConstString.Lan("UI_RES_PRODUCE_SafeValue");
		}
	}

	/// <summary>
	/// The UI_Chat_ keys begin here. Casing inside them varies (UI_Chat_close is lowercase,
	/// UI_Chat_OK is uppercase), and each getter sends its literal unchanged.
	/// </summary>
	public static string UI_Chat_AddFriend
	{
		get
		{
			return ConstString.Lan("UI_Chat_AddFriend");
		}
	}

	/// <summary>
	/// This key is separate from the Close and Title_Close properties further down. The three
	/// getters run three separate lookups and may return different text.
	/// </summary>
	public static string UI_Chat_close
	{
		get
		{
			return ConstString.Lan("UI_Chat_close");
		}
	}

	public static string UI_Chat_OK
	{
		get
		{
			return ConstString.Lan("UI_Chat_OK");
		}
	}

	/// <summary>
	/// The key keeps the exact letters "Firend" found in the property name. A caller who looks the
	/// entry up some other way has to use this same spelling to reach the same text.
	/// </summary>
	public static string UI_Chat_Firend_Card
	{
		get
		{
			return ConstString.Lan("UI_Chat_Firend_Card");
		}
	}

	public static string UI_Chat_world
	{
		get
		{
			return ConstString.Lan("UI_Chat_world");
		}
	}

	public static string UI_Chat_Private
	{
		get
		{
			return ConstString.Lan("UI_Chat_Private");
		}
	}

	public static string UI_Chat_Send
	{
		get
		{
			return ConstString.Lan("UI_Chat_Send");
		}
	}

	/// <summary>
	/// The UI_CARD_SMRITI_ group starts here and runs through UI_CARD_SMRITI_tilte. The
	/// short-lettered suffixes such as bh, ql, xw and zq are opaque keys passed as they stand; the
	/// getters do nothing to interpret them.
	/// </summary>
	public static string UI_CARD_SMRITI_Select
	{
		get
		{
			return ConstString.Lan("UI_CARD_SMRITI_Select");
		}
	}

	/// <summary>
	/// The key UI_CARD_SMRITI_bh and the key smriti_bh at the end of this part are distinct
	/// literals. A caller gets whichever entry matches the property it reads, even when the two
	/// names look related.
	/// </summary>
	public static string UI_CARD_SMRITI_bh
	{
		get
		{
			return ConstString.Lan("UI_CARD_SMRITI_bh");
		}
	}

	public static string UI_CARD_SMRITI_bingli
	{
		get
		{
			return ConstString.Lan("UI_CARD_SMRITI_bingli");
		}
	}

	public static string UI_CARD_SMRITI_ql
	{
		get
		{
			return ConstString.Lan("UI_CARD_SMRITI_ql");
		}
	}

	public static string UI_CARD_SMRITI_wuli
	{
		get
		{
			return ConstString.Lan("UI_CARD_SMRITI_wuli");
		}
	}

	public static string UI_CARD_SMRITI_xw
	{
		get
		{
			return ConstString.Lan("UI_CARD_SMRITI_xw");
		}
	}

	public static string UI_CARD_SMRITI_zhanli
	{
		get
		{
			return ConstString.Lan("UI_CARD_SMRITI_zhanli");
		}
	}

	public static string UI_CARD_SMRITI_zhili
	{
		get
		{
			return ConstString.Lan("UI_CARD_SMRITI_zhili");
		}
	}

	public static string UI_CARD_SMRITI_zq
	{
		get
		{
			return ConstString.Lan("UI_CARD_SMRITI_zq");
		}
	}

	public static string UI_CARD_SMRITI_smriti
	{
		get
		{
			return ConstString.Lan("UI_CARD_SMRITI_smriti");
		}
	}

	public static string UI_CARD_SMRITI_Req_Select
	{
		get
		{
			return ConstString.Lan("UI_CARD_SMRITI_Req_Select");
		}
	}

	/// <summary>
	/// Property name and key both spell "tilte", and the lookup uses that literal. Changing one
	/// spelling without the other would make the property fetch a different key.
	/// </summary>
	public static string UI_CARD_SMRITI_tilte
	{
		get
		{
			return ConstString.Lan("UI_CARD_SMRITI_tilte");
		}
	}

	/// <summary>
	/// The plain key "Confirm" is one of several confirm keys in this part: Store_Confirm,
	/// Ann_Confirm, CardBrowse_Confirm, SelectList_Confirm and msg_box_confirm. Each getter looks
	/// up only its own key, so changing the text behind one leaves the others alone.
	/// </summary>
	public static string Confirm
	{
		get
		{
			return ConstString.Lan("Confirm");
		}
	}

	/// <summary>
	/// SelectWarrior, Stone_SelectWarrior, Smriti_SelectWarrior and SelectList_WarriorSelect are
	/// four separate keys. A screen that reads one of them is not affected by edits to the entries
	/// for the others.
	/// </summary>
	public static string SelectWarrior
	{
		get
		{
			return ConstString.Lan("SelectWarrior");
		}
	}

	public static string ContinueUnLock
	{
		get
		{
			return ConstString.Lan("ContinueUnLock");
		}
	}

	/// <summary>
	/// The property is static and read-only, so the call site ConstString.SjkEnd needs no instance.
	/// Because ConstString is a static class, the same holds for every member here.
	/// </summary>
	public static string SjkEnd
	{
		get
		{
			return ConstString.Lan("SjkEnd");
		}
	}

	public static string SelectWantCard
	{
		get
		{
			return ConstString.Lan("SelectWantCard");
		}
	}

	public static string SjkSelectMode
	{
		get
		{
			return ConstString.Lan("SjkSelectMode");
		}
	}

	/// <summary>
	/// This key, spelled "Advcanced", and BuduiUI_Advanced below are two distinct properties with
	/// two distinct literal keys. Code reading one gets nothing from the other's entry.
	/// </summary>
	public static string BuduiUI_Advcanced
	{
		get
		{
			return ConstString.Lan("BuduiUI_Advcanced");
		}
	}

	/// <summary>
	/// The BuduiUI_ group starts at BuduiUI_Advcanced and runs to BuduiUI_ClickNewWarrior. Three
	/// more BuduiUI_ properties come later, after CardBrowse_QualitySilver. Declaration order has
	/// no effect on lookups, so new keys can go anywhere in the class.
	/// </summary>
	public static string BuduiUI_Detail
	{
		get
		{
			return ConstString.Lan("BuduiUI_Detail");
		}
	}

	public static string BuduiUI_Retinue
	{
		get
		{
			return ConstString.Lan("BuduiUI_Retinue");
		}
	}

	public static string BuduiUI_Upgrade
	{
		get
		{
			return ConstString.Lan("BuduiUI_Upgrade");
		}
	}

	public static string BuduiUI_Xiazhen
	{
		get
		{
			return ConstString.Lan("BuduiUI_Xiazhen");
		}
	}

	public static string BuduiUI_WarriorName
	{
		get
		{
			return ConstString.Lan("BuduiUI_WarriorName");
		}
	}

	/// <summary>
	/// The Colon suffix is part of the key string only. This getter appends no characters, so any
	/// punctuation in the displayed text comes from the value that Lan returns.
	/// </summary>
	public static string BuduiUI_BingliColon
	{
		get
		{
			return ConstString.Lan("BuduiUI_BingliColon");
		}
	}

	public static string BuduiUI_WuliColon
	{
		get
		{
			return ConstString.Lan("BuduiUI_WuliColon");
		}
	}

	public static string BuduiUI_ZhanliColon
	{
		get
		{
			return ConstString.Lan("BuduiUI_ZhanliColon");
		}
	}

	public static string BuduiUI_ZhiliColon
	{
		get
		{
			return ConstString.Lan("BuduiUI_ZhiliColon");
		}
	}

	public static string BuduiUI_AdvancedDesc
	{
		get
		{
			return ConstString.Lan("BuduiUI_AdvancedDesc");
		}
	}

	/// <summary>
	/// This is the correctly lettered counterpart of BuduiUI_Advcanced above. Both are kept as
	/// separate members with separate keys.
	/// </summary>
	public static string BuduiUI_Advanced
	{
		get
		{
			return ConstString.Lan("BuduiUI_Advanced");
		}
	}

	public static string BuduiUI_Xianfeng
	{
		get
		{
			return ConstString.Lan("BuduiUI_Xianfeng");
		}
	}

	public static string BuduiUI_CoopReach
	{
		get
		{
			return ConstString.Lan("BuduiUI_CoopReach");
		}
	}

	public static string BuduiUI_Junshi
	{
		get
		{
			return ConstString.Lan("BuduiUI_Junshi");
		}
	}

	public static string BuduiUI_Fujiang
	{
		get
		{
			return ConstString.Lan("BuduiUI_Fujiang");
		}
	}

	public static string BuduiUI_Shinv
	{
		get
		{
			return ConstString.Lan("BuduiUI_Shinv");
		}
	}

	public static string BuduiUI_WarriorSkillColon
	{
		get
		{
			return ConstString.Lan("BuduiUI_WarriorSkillColon");
		}
	}

	/// <summary>
	/// This getter returns one fixed string for its key. Any cost, count or amount shown next to
	/// the text has to be composed by the caller.
	/// </summary>
	public static string BuduiUI_UpgradeNeed
	{
		get
		{
			return ConstString.Lan("BuduiUI_UpgradeNeed");
		}
	}

	public static string BuduiUI_SupportSkill
	{
		get
		{
			return ConstString.Lan("BuduiUI_SupportSkill");
		}
	}

	public static string BuduiUI_Attr
	{
		get
		{
			return ConstString.Lan("BuduiUI_Attr");
		}
	}

	public static string BuduiUI_CoopColon
	{
		get
		{
			return ConstString.Lan("BuduiUI_CoopColon");
		}
	}

	public static string BuduiUI_Skill
	{
		get
		{
			return ConstString.Lan("BuduiUI_Skill");
		}
	}

	public static string BuduiUI_SkillDescColon
	{
		get
		{
			return ConstString.Lan("BuduiUI_SkillDescColon");
		}
	}

	public static string BuduiUI_NeedMorale
	{
		get
		{
			return ConstString.Lan("BuduiUI_NeedMorale");
		}
	}

	public static string BuduiUI_WarriorSkill
	{
		get
		{
			return ConstString.Lan("BuduiUI_WarriorSkill");
		}
	}

	public static string BuduiUI_SkillTarget
	{
		get
		{
			return ConstString.Lan("BuduiUI_SkillTarget");
		}
	}

	public static string BuduiUI_WarriorStory
	{
		get
		{
			return ConstString.Lan("BuduiUI_WarriorStory");
		}
	}

	public static string BuduiUI_CommanderWarrior
	{
		get
		{
			return ConstString.Lan("BuduiUI_CommanderWarrior");
		}
	}

	public static string BuduiUI_ClickNewWarrior
	{
		get
		{
			return ConstString.Lan("BuduiUI_ClickNewWarrior");
		}
	}

	/// <summary>
	/// The DftGuide_ keys start here. DftGuide_WarcraftContent is a separate entry from
	/// DftGuide_Warcraft, so a title and its body text are fetched by two reads.
	/// </summary>
	public static string DftGuide_Warcraft
	{
		get
		{
			return ConstString.Lan("DftGuide_Warcraft");
		}
	}

	public static string DftGuide_GetResource
	{
		get
		{
			return ConstString.Lan("DftGuide_GetResource");
		}
	}

	public static string DftGuide_MilitaryVoice
	{
		get
		{
			return ConstString.Lan("DftGuide_MilitaryVoice");
		}
	}

	public static string DftGuide_WarcraftContent
	{
		get
		{
			return ConstString.Lan("DftGuide_WarcraftContent");
		}
	}

	public static string Stone_SelectWarrior
	{
		get
		{
			return ConstString.Lan("Stone_SelectWarrior");
		}
	}

	/// <summary>
	/// The Store_ group runs from here to Store_MiliOrderDesc. Each item has a name key and a
	/// separate Desc key, so a caller that shows both reads two properties.
	/// </summary>
	public static string Store_ExchangeCode
	{
		get
		{
			return ConstString.Lan("Store_ExchangeCode");
		}
	}

	public static string Store_Diamond
	{
		get
		{
			return ConstString.Lan("Store_Diamond");
		}
	}

	public static string Store_CardSoul
	{
		get
		{
			return ConstString.Lan("Store_CardSoul");
		}
	}

	public static string Store_TechPower
	{
		get
		{
			return ConstString.Lan("Store_TechPower");
		}
	}

	public static string Store_MiliOrder
	{
		get
		{
			return ConstString.Lan("Store_MiliOrder");
		}
	}

	public static string Store_Confirm
	{
		get
		{
			return ConstString.Lan("Store_Confirm");
		}
	}

	public static string Store_EnterCode
	{
		get
		{
			return ConstString.Lan("Store_EnterCode");
		}
	}

	public static string Store_DiamondDesc
	{
		get
		{
			return ConstString.Lan("Store_DiamondDesc");
		}
	}

	public static string Store_CardSoulDesc
	{
		get
		{
			return ConstString.Lan("Store_CardSoulDesc");
		}
	}

	public static string Store_TechPowerDesc
	{
		get
		{
			return ConstString.Lan("Store_TechPowerDesc");
		}
	}

	public static string Store_MiliOrderDesc
	{
		get
		{
			return ConstString.Lan("Store_MiliOrderDesc");
		}
	}

	/// <summary>
	/// Title_Close is its own key, apart from Close and UI_Chat_close. The text returned for each
	/// depends on its own entry.
	/// </summary>
	public static string Title_Close
	{
		get
		{
			return ConstString.Lan("Title_Close");
		}
	}

	public static string Title_Store
	{
		get
		{
			return ConstString.Lan("Title_Store");
		}
	}

	public static string Title_MaxZhanli
	{
		get
		{
			return ConstString.Lan("Title_MaxZhanli");
		}
	}

	public static string Adventure_BestGuy
	{
		get
		{
			return ConstString.Lan("Adventure_BestGuy");
		}
	}

	public static string Adventure_RewardDetail
	{
		get
		{
			return ConstString.Lan("Adventure_RewardDetail");
		}
	}

	public static string Adventure_Lord
	{
		get
		{
			return ConstString.Lan("Adventure_Lord");
		}
	}

	public static string Adventure_Hello
	{
		get
		{
			return ConstString.Lan("Adventure_Hello");
		}
	}

	/// <summary>
	/// Ann_Confirm and Ann_Title share the Ann_ prefix only as text. Nothing here ties them
	/// together at runtime.
	/// </summary>
	public static string Ann_Confirm
	{
		get
		{
			return ConstString.Lan("Ann_Confirm");
		}
	}

	public static string Ann_Title
	{
		get
		{
			return ConstString.Lan("Ann_Title");
		}
	}

	public static string CardBrowse_Cancel
	{
		get
		{
			return ConstString.Lan("CardBrowse_Cancel");
		}
	}

	public static string CardBrowse_Confirm
	{
		get
		{
			return ConstString.Lan("CardBrowse_Confirm");
		}
	}

	public static string CardBrowse_Troop
	{
		get
		{
			return ConstString.Lan("CardBrowse_Troop");
		}
	}

	public static string CardBrowse_All
	{
		get
		{
			return ConstString.Lan("CardBrowse_All");
		}
	}

	public static string CardBrowse_Other
	{
		get
		{
			return ConstString.Lan("CardBrowse_Other");
		}
	}

	/// <summary>
	/// The key here is the bare string "Shu", while the neighboring CardBrowse_Wei and
	/// CardBrowse_Wu keys carry the CardBrowse_ prefix. The lookup uses exactly "Shu", so its entry
	/// has to exist under that name.
	/// </summary>
	public static string Shu
	{
		get
		{
			return ConstString.Lan("Shu");
		}
	}

	public static string CardBrowse_Wei
	{
		get
		{
			return ConstString.Lan("CardBrowse_Wei");
		}
	}

	public static string CardBrowse_Wu
	{
		get
		{
			return ConstString.Lan("CardBrowse_Wu");
		}
	}

	public static string CardBrowse_Decompose
	{
		get
		{
			return ConstString.Lan("CardBrowse_Decompose");
		}
	}

	public static string CardBrowse_Gong
	{
		get
		{
			return ConstString.Lan("CardBrowse_Gong");
		}
	}

	public static string CardBrowse_Qiang
	{
		get
		{
			return ConstString.Lan("CardBrowse_Qiang");
		}
	}

	public static string CardBrowse_Qi
	{
		get
		{
			return ConstString.Lan("CardBrowse_Qi");
		}
	}

	/// <summary>
	/// The quality filter keys are White, Black, Gold and All here, with CardBrowse_QualitySilver
	/// declared much further down. Placement in the file does not change the key that is looked up.
	/// </summary>
	public static string CardBrowse_QualityWhite
	{
		get
		{
			return ConstString.Lan("CardBrowse_QualityWhite");
		}
	}

	public static string CardBrowse_QualityBlack
	{
		get
		{
			return ConstString.Lan("CardBrowse_QualityBlack");
		}
	}

	public static string CardBrowse_QualityGold
	{
		get
		{
			return ConstString.Lan("CardBrowse_QualityGold");
		}
	}

	public static string CardBrowse_QualityAll
	{
		get
		{
			return ConstString.Lan("CardBrowse_QualityAll");
		}
	}

	public static string SelectList_Cancel
	{
		get
		{
			return ConstString.Lan("SelectList_Cancel");
		}
	}

	public static string SelectList_Confirm
	{
		get
		{
			return ConstString.Lan("SelectList_Confirm");
		}
	}

	public static string SelectList_WarriorSelect
	{
		get
		{
			return ConstString.Lan("SelectList_WarriorSelect");
		}
	}

	/// <summary>
	/// The three SortBy keys are plain texts. This class does no sorting, and only the label text
	/// comes from these getters.
	/// </summary>
	public static string SelectList_SortByCountry
	{
		get
		{
			return ConstString.Lan("SelectList_SortByCountry");
		}
	}

	public static string SelectList_SortByMiliType
	{
		get
		{
			return ConstString.Lan("SelectList_SortByMiliType");
		}
	}

	public static string SelectList_SortByQuality
	{
		get
		{
			return ConstString.Lan("SelectList_SortByQuality");
		}
	}

	public static string SelectList_EmptyWarrior
	{
		get
		{
			return ConstString.Lan("SelectList_EmptyWarrior");
		}
	}

	/// <summary>
	/// YellowBattleTotalKill is declared here, apart from the other YellowBattle keys further down.
	/// Its key is still read by name, so its position in the file does not matter.
	/// </summary>
	public static string YellowBattleTotalKill
	{
		get
		{
			return ConstString.Lan("YellowBattleTotalKill");
		}
	}

	public static string MainBroadcast
	{
		get
		{
			return ConstString.Lan("MainBroadcast");
		}
	}

	public static string MainTaskPrompt
	{
		get
		{
			return ConstString.Lan("MainTaskPrompt");
		}
	}

	public static string MainShopButton
	{
		get
		{
			return ConstString.Lan("MainShopButton");
		}
	}

	/// <summary>
	/// The key is passed as written, in the same letters as the property name.
	/// </summary>
	public static string MainKahun
	{
		get
		{
			return ConstString.Lan("MainKahun");
		}
	}

	public static string MainMoney
	{
		get
		{
			return ConstString.Lan("MainMoney");
		}
	}

	public static string MainPlayerName
	{
		get
		{
			return ConstString.Lan("MainPlayerName");
		}
	}

	public static string MainZhanli
	{
		get
		{
			return ConstString.Lan("MainZhanli");
		}
	}

	public static string MainJunling
	{
		get
		{
			return ConstString.Lan("MainJunling");
		}
	}

	/// <summary>
	/// The BattleResult keys from here to BattleResult50Percent are separate labels. The numbers in
	/// BattleResult30Percent and BattleResult50Percent belong to the key strings only; no value is
	/// computed from them.
	/// </summary>
	public static string BattleResultEvalute
	{
		get
		{
			return ConstString.Lan("BattleResultEvalute");
		}
	}

	public static string BattleResultWin
	{
		get
		{
			return ConstString.Lan("BattleResultWin");
		}
	}

	public static string BattleResultNoDeath
	{
		get
		{
			return ConstString.Lan("BattleResultNoDeath");
		}
	}

	public static string BattleResultOneDie
	{
		get
		{
			return ConstString.Lan("BattleResultOneDie");
		}
	}

	public static string BattleResult30Percent
	{
		get
		{
			return ConstString.Lan("BattleResult30Percent");
		}
	}

	public static string BattleResult50Percent
	{
		get
		{
			return ConstString.Lan("BattleResult50Percent");
		}
	}

	public static string CardShopTake
	{
		get
		{
			return ConstString.Lan("CardShopTake");
		}
	}

	public static string CardShopReward
	{
		get
		{
			return ConstString.Lan("CardShopReward");
		}
	}

	public static string CardShopRecharge
	{
		get
		{
			return ConstString.Lan("CardShopRecharge");
		}
	}

	public static string CardShopNeedRecharge
	{
		get
		{
			return ConstString.Lan("CardShopNeedRecharge");
		}
	}

	/// <summary>
	/// Keys ending in Confirm, such as PickFirstCardConfirm and BattleCardLotteryConfirm, are
	/// independent of the plain Confirm key. Each fetches its own entry.
	/// </summary>
	public static string PickFirstCardConfirm
	{
		get
		{
			return ConstString.Lan("PickFirstCardConfirm");
		}
	}

	public static string BattleCardLotteryConfirm
	{
		get
		{
			return ConstString.Lan("BattleCardLotteryConfirm");
		}
	}

	public static string CardLotteryAgain
	{
		get
		{
			return ConstString.Lan("CardLotteryAgain");
		}
	}

	public static string CardLotteryOtherMode
	{
		get
		{
			return ConstString.Lan("CardLotteryOtherMode");
		}
	}

	public static string CardLotteryGodValue
	{
		get
		{
			return ConstString.Lan("CardLotteryGodValue");
		}
	}

	public static string YellowBattleTotalZhanli
	{
		get
		{
			return ConstString.Lan("YellowBattleTotalZhanli");
		}
	}

	public static string YellowBattleRecover
	{
		get
		{
			return ConstString.Lan("YellowBattleRecover");
		}
	}

	public static string YellowBattleFatigue
	{
		get
		{
			return ConstString.Lan("YellowBattleFatigue");
		}
	}

	public static string YellowBattleMilitoryInfo
	{
		get
		{
			return ConstString.Lan("YellowBattleMilitoryInfo");
		}
	}

	public static string YellowBattleRest
	{
		get
		{
			return ConstString.Lan("YellowBattleRest");
		}
	}

	/// <summary>
	/// YellowBattleKillCount1 through YellowBattleKillCount10 are ten separate properties with no
	/// indexed accessor. A caller that picks one by a number has to map that number to the property
	/// itself: for a count of 3 it reads YellowBattleKillCount3, and a value outside 1 to 10 has no
	/// property here.
	/// </summary>
	public static string YellowBattleKillCount1
	{
		get
		{
			return ConstString.Lan("YellowBattleKillCount1");
		}
	}

	public static string YellowBattleKillCount2
	{
		get
		{
			return ConstString.Lan("YellowBattleKillCount2");
		}
	}

	public static string YellowBattleKillCount3
	{
		get
		{
			return ConstString.Lan("YellowBattleKillCount3");
		}
	}

	public static string YellowBattleKillCount4
	{
		get
		{
			return ConstString.Lan("YellowBattleKillCount4");
		}
	}

	public static string YellowBattleKillCount5
	{
		get
		{
			return ConstString.Lan("YellowBattleKillCount5");
		}
	}

	public static string YellowBattleKillCount6
	{
		get
		{
			return ConstString.Lan("YellowBattleKillCount6");
		}
	}

	public static string YellowBattleKillCount7
	{
		get
		{
			return ConstString.Lan("YellowBattleKillCount7");
		}
	}

	public static string YellowBattleKillCount8
	{
		get
		{
			return ConstString.Lan("YellowBattleKillCount8");
		}
	}

	/// <summary>
	/// The ninth key of the series; like the others, it is a fixed literal with the digit inside
	/// the string.
	/// </summary>
	public static string YellowBattleKillCount9
	{
		get
		{
			return ConstString.Lan("YellowBattleKillCount9");
		}
	}

	/// <summary>
	/// The series ends at 10 in this part. Adding an eleventh label takes a new property with its
	/// own key.
	/// </summary>
	public static string YellowBattleKillCount10
	{
		get
		{
			return ConstString.Lan("YellowBattleKillCount10");
		}
	}

	public static string YellowBattleSuffer
	{
		get
		{
			return ConstString.Lan("YellowBattleSuffer");
		}
	}

	public static string YellowBattleZhanli
	{
		get
		{
			return ConstString.Lan("YellowBattleZhanli");
		}
	}

	/// <summary>
	/// The Challenge keys start here. Both the property name and the key of ChaalengeFight use the
	/// letters "Chaalenge", and the lookup sends that literal.
	/// </summary>
	public static string ChallengeCanGetWarrior
	{
		get
		{
			return ConstString.Lan("ChallengeCanGetWarrior");
		}
	}

	public static string ChallengeLeftTimes
	{
		get
		{
			return ConstString.Lan("ChallengeLeftTimes");
		}
	}

	public static string ChallengeProduceCard
	{
		get
		{
			return ConstString.Lan("ChallengeProduceCard");
		}
	}

	public static string ChallengeCardsDetail
	{
		get
		{
			return ConstString.Lan("ChallengeCardsDetail");
		}
	}

	/// <summary>
	/// The key is "ChaalengeFight" exactly as written. A caller asking for "ChallengeFight" by some
	/// other route would be asking for a different key.
	/// </summary>
	public static string ChaalengeFight
	{
		get
		{
			return ConstString.Lan("ChaalengeFight");
		}
	}

	public static string BattleFriendAssist
	{
		get
		{
			return ConstString.Lan("BattleFriendAssist");
		}
	}

	/// <summary>
	/// CardBrowse_QualitySilver completes the quality labels declared near CardBrowse_QualityWhite.
	/// Its later position changes nothing about how it resolves.
	/// </summary>
	public static string CardBrowse_QualitySilver
	{
		get
		{
			return ConstString.Lan("CardBrowse_QualitySilver");
		}
	}

	public static string BuduiUI_WarriorType
	{
		get
		{
			return ConstString.Lan("BuduiUI_WarriorType");
		}
	}

	public static string BuduiUI_LevelColon
	{
		get
		{
			return ConstString.Lan("BuduiUI_LevelColon");
		}
	}

	public static string BuduiUI_SkillColon
	{
		get
		{
			return ConstString.Lan("BuduiUI_SkillColon");
		}
	}

	/// <summary>
	/// The prefix here is Budui_ rather than BuduiUI_, and the key keeps that exact prefix.
	/// </summary>
	public static string Budui_SuicongTitle
	{
		get
		{
			return ConstString.Lan("Budui_SuicongTitle");
		}
	}

	public static string CardSelect_Sort
	{
		get
		{
			return ConstString.Lan("CardSelect_Sort");
		}
	}

	/// <summary>
	/// ActivityPromptRich1 and ActivityPromptRich2 are two fixed keys. Any pairing of them happens
	/// in the code that reads them.
	/// </summary>
	public static string ActivityPromptRich1
	{
		get
		{
			return ConstString.Lan("ActivityPromptRich1");
		}
	}

	public static string ActivityPromptRich2
	{
		get
		{
			return ConstString.Lan("ActivityPromptRich2");
		}
	}

	public static string Smriti_SelectWarrior
	{
		get
		{
			return ConstString.Lan("Smriti_SelectWarrior");
		}
	}

	public static string Smriti_SelectDesc
	{
		get
		{
			return ConstString.Lan("Smriti_SelectDesc");
		}
	}

	public static string Smriti_smriti
	{
		get
		{
			return ConstString.Lan("Smriti_smriti");
		}
	}

	/// <summary>
	/// The UI_Arena_ group runs from here to UI_Arena_RightCurrentRanking. UI_Arena_CurrentRanking
	/// and ArenaCurrentRanking further down are distinct keys and may resolve to different text.
	/// </summary>
	public static string UI_Arena_CurrentRanking
	{
		get
		{
			return ConstString.Lan("UI_Arena_CurrentRanking");
		}
	}

	public static string UI_Arena_HighestRanking
	{
		get
		{
			return ConstString.Lan("UI_Arena_HighestRanking");
		}
	}

	public static string UI_Arena_AdvTipBase
	{
		get
		{
			return ConstString.Lan("UI_Arena_AdvTipBase");
		}
	}

	public static string UI_Arena_PointBase
	{
		get
		{
			return ConstString.Lan("UI_Arena_PointBase");
		}
	}

	/// <summary>
	/// The key is spelled "Randking" in both the property and the literal. The lookup always sends
	/// it as written.
	/// </summary>
	public static string UI_Arena_RightHighestRandking
	{
		get
		{
			return ConstString.Lan("UI_Arena_RightHighestRandking");
		}
	}

	public static string UI_Arena_Adv_Level
	{
		get
		{
			return ConstString.Lan("UI_Arena_Adv_Level");
		}
	}

	public static string UI_Arena_CountDown
	{
		get
		{
			return ConstString.Lan("UI_Arena_CountDown");
		}
	}

	/// <summary>
	/// The letters "Battal" in this key are passed as they stand.
	/// </summary>
	public static string UI_Arena_Adv_BattalLevel_Title
	{
		get
		{
			return ConstString.Lan("UI_Arena_Adv_BattalLevel_Title");
		}
	}

	/// <summary>
	/// The key ends in "Tital", matching the property name, and is sent unchanged.
	/// </summary>
	public static string UI_Arena_Adv_Tital
	{
		get
		{
			return ConstString.Lan("UI_Arena_Adv_Tital");
		}
	}

	public static string UI_Arena_Info_Adv_Title
	{
		get
		{
			return ConstString.Lan("UI_Arena_Info_Adv_Title");
		}
	}

	public static string UI_Arena_InfoFindTip
	{
		get
		{
			return ConstString.Lan("UI_Arena_InfoFindTip");
		}
	}

	public static string UI_Arena_Reward
	{
		get
		{
			return ConstString.Lan("UI_Arena_Reward");
		}
	}

	public static string UI_Arena_Adv_PointTitle
	{
		get
		{
			return ConstString.Lan("UI_Arena_Adv_PointTitle");
		}
	}

	public static string UI_Arena_PurchaseCancel
	{
		get
		{
			return ConstString.Lan("UI_Arena_PurchaseCancel");
		}
	}

	public static string UI_Arena_PurchaseOk
	{
		get
		{
			return ConstString.Lan("UI_Arena_PurchaseOk");
		}
	}

	/// <summary>
	/// This getter only returns the looked-up text. No purchase state or price is read here.
	/// </summary>
	public static string UI_Arena_PayInfo
	{
		get
		{
			return ConstString.Lan("UI_Arena_PayInfo");
		}
	}

	public static string UI_Arena_MyRank
	{
		get
		{
			return ConstString.Lan("UI_Arena_MyRank");
		}
	}

	public static string UI_Arena_KingRank
	{
		get
		{
			return ConstString.Lan("UI_Arena_KingRank");
		}
	}

	public static string UI_Arena_RankIndex
	{
		get
		{
			return ConstString.Lan("UI_Arena_RankIndex");
		}
	}

	public static string UI_Arena_RankName
	{
		get
		{
			return ConstString.Lan("UI_Arena_RankName");
		}
	}

	public static string UI_Arena_RankLevelBar
	{
		get
		{
			return ConstString.Lan("UI_Arena_RankLevelBar");
		}
	}

	public static string UI_Arena_BattleLevelBar
	{
		get
		{
			return ConstString.Lan("UI_Arena_BattleLevelBar");
		}
	}

	public static string UI_Arena_RightCurrentRanking
	{
		get
		{
			return ConstString.Lan("UI_Arena_RightCurrentRanking");
		}
	}

	/// <summary>
	/// MailText1 and MailText2 are two independent keys, each read with its own lookup.
	/// </summary>
	public static string MailText1
	{
		get
		{
			return ConstString.Lan("MailText1");
		}
	}

	public static string MailText2
	{
		get
		{
			return ConstString.Lan("MailText2");
		}
	}

	public static string Close
	{
		get
		{
			return ConstString.Lan("Close");
		}
	}

	public static string BattleCardLotterySelect
	{
		get
		{
			return ConstString.Lan("BattleCardLotterySelect");
		}
	}

	public static string CardLotterySelect
	{
		get
		{
			return ConstString.Lan("CardLotterySelect");
		}
	}

	/// <summary>
	/// Only the 7 of the CharInfContent keys is declared in this part. The getter is read like any
	/// other.
	/// </summary>
	public static string CharInfContent7
	{
		get
		{
			return ConstString.Lan("CharInfContent7");
		}
	}

	public static string UseTicketToLottery
	{
		get
		{
			return ConstString.Lan("UseTicketToLottery");
		}
	}

	/// <summary>
	/// NoSilverCoin, NoGoldCoin, NoTicket and NoTicketOnly are separate keys. A caller chooses
	/// which message to show, because these getters test no balance.
	/// </summary>
	public static string NoSilverCoin
	{
		get
		{
			return ConstString.Lan("NoSilverCoin");
		}
	}

	public static string NoGoldCoin
	{
		get
		{
			return ConstString.Lan("NoGoldCoin");
		}
	}

	public static string NoTicket
	{
		get
		{
			return ConstString.Lan("NoTicket");
		}
	}

	public static string NoTicketOnly
	{
		get
		{
			return ConstString.Lan("NoTicketOnly");
		}
	}

	/// <summary>
	/// The UI_Agreement_ keys provide the title, buttons and content as four separate lookups.
	/// </summary>
	public static string UI_Agreement_Title
	{
		get
		{
			return ConstString.Lan("UI_Agreement_Title");
		}
	}

	public static string UI_Agreement_OK
	{
		get
		{
			return ConstString.Lan("UI_Agreement_OK");
		}
	}

	public static string UI_Agreement_Cancel
	{
		get
		{
			return ConstString.Lan("UI_Agreement_Cancel");
		}
	}

	public static string UI_Agreement_Content
	{
		get
		{
			return ConstString.Lan("UI_Agreement_Content");
		}
	}

	/// <summary>
	/// The 11 and 12 in these keys are part of the literal strings. No key is built from a number.
	/// </summary>
	public static string AssetAddTitle11
	{
		get
		{
			return ConstString.Lan("AssetAddTitle11");
		}
	}

	public static string AssetAddTitle12
	{
		get
		{
			return ConstString.Lan("AssetAddTitle12");
		}
	}

	public static string defeat_title
	{
		get
		{
			return ConstString.Lan("defeat_title");
		}
	}

	/// <summary>
	/// The UI_PIANTOU_Text_ keys are declared in the order 1, 3, 4, 5, 6, 2, 7, 8, 9, 10. Since
	/// each property resolves by its own literal, declaration order has no effect on which text a
	/// number returns: reading UI_PIANTOU_Text_2 still sends "UI_PIANTOU_Text_2".
	/// </summary>
	public static string UI_PIANTOU_Text_1
	{
		get
		{
			return ConstString.Lan("UI_PIANTOU_Text_1");
		}
	}

	public static string UI_PIANTOU_Text_3
	{
		get
		{
			return ConstString.Lan("UI_PIANTOU_Text_3");
		}
	}

	public static string UI_PIANTOU_Text_4
	{
		get
		{
			return ConstString.Lan("UI_PIANTOU_Text_4");
		}
	}

	public static string UI_PIANTOU_Text_5
	{
		get
		{
			return ConstString.Lan("UI_PIANTOU_Text_5");
		}
	}

	public static string UI_PIANTOU_Text_6
	{
		get
		{
			return ConstString.Lan("UI_PIANTOU_Text_6");
		}
	}

	/// <summary>
	/// Declared after 6 but resolved by its own key, so it behaves exactly like the other numbered
	/// entries.
	/// </summary>
	public static string UI_PIANTOU_Text_2
	{
		get
		{
			return ConstString.Lan("UI_PIANTOU_Text_2");
		}
	}

	public static string UI_PIANTOU_Text_7
	{
		get
		{
			return ConstString.Lan("UI_PIANTOU_Text_7");
		}
	}

	public static string UI_PIANTOU_Text_8
	{
		get
		{
			return ConstString.Lan("UI_PIANTOU_Text_8");
		}
	}

	public static string UI_PIANTOU_Text_9
	{
		get
		{
			return ConstString.Lan("UI_PIANTOU_Text_9");
		}
	}

	/// <summary>
	/// The highest-numbered entry of this series in this part; the series has ten numbered keys, 1
	/// through 10.
	/// </summary>
	public static string UI_PIANTOU_Text_10
	{
		get
		{
			return ConstString.Lan("UI_PIANTOU_Text_10");
		}
	}

	public static string GetWithSpan
	{
		get
		{
			return ConstString.Lan("GetWithSpan");
		}
	}

	/// <summary>
	/// The UI_DISCONNECTION_ keys provide separate texts for the connect button, the body and the
	/// tip.
	/// </summary>
	public static string UI_DISCONNECTION_Connect
	{
		get
		{
			return ConstString.Lan("UI_DISCONNECTION_Connect");
		}
	}

	public static string UI_DISCONNECTION_Text
	{
		get
		{
			return ConstString.Lan("UI_DISCONNECTION_Text");
		}
	}

	public static string UI_DISCONNECTION_Tip
	{
		get
		{
			return ConstString.Lan("UI_DISCONNECTION_Tip");
		}
	}

	public static string LotteryCardNewCard
	{
		get
		{
			return ConstString.Lan("LotteryCardNewCard");
		}
	}

	public static string Stone_TotalAbilityDesc
	{
		get
		{
			return ConstString.Lan("Stone_TotalAbilityDesc");
		}
	}

	public static string Stone_Light
	{
		get
		{
			return ConstString.Lan("Stone_Light");
		}
	}

	/// <summary>
	/// The letters "STETE" are passed as they stand in the key.
	/// </summary>
	public static string UI_INVITE_STETE
	{
		get
		{
			return ConstString.Lan("UI_INVITE_STETE");
		}
	}

	public static string UI_Evaluate_Ok
	{
		get
		{
			return ConstString.Lan("UI_Evaluate_Ok");
		}
	}

	public static string UI_Evaluate_Cancel
	{
		get
		{
			return ConstString.Lan("UI_Evaluate_Cancel");
		}
	}

	/// <summary>
	/// LotTicket, GoldCoin, SilverCoin, Smriti and LuckPoint are short generic keys. Each is
	/// independent of the longer prefixed keys that mention the same words.
	/// </summary>
	public static string LotTicket
	{
		get
		{
			return ConstString.Lan("LotTicket");
		}
	}

	public static string GoldCoin
	{
		get
		{
			return ConstString.Lan("GoldCoin");
		}
	}

	public static string SilverCoin
	{
		get
		{
			return ConstString.Lan("SilverCoin");
		}
	}

	public static string Smriti
	{
		get
		{
			return ConstString.Lan("Smriti");
		}
	}

	public static string LuckPoint
	{
		get
		{
			return ConstString.Lan("LuckPoint");
		}
	}

	public static string UI_Invite_ID
	{
		get
		{
			return ConstString.Lan("UI_Invite_ID");
		}
	}

	/// <summary>
	/// The key keeps the letters "ERROOR" exactly, matching the property name.
	/// </summary>
	public static string UI_Invite_ID_ERROOR
	{
		get
		{
			return ConstString.Lan("UI_Invite_ID_ERROOR");
		}
	}

	public static string UI_Rebate_ReqReward
	{
		get
		{
			return ConstString.Lan("UI_Rebate_ReqReward");
		}
	}

	/// <summary>
	/// The key spelling "Execption" is sent as written.
	/// </summary>
	public static string BattleExecption
	{
		get
		{
			return ConstString.Lan("BattleExecption");
		}
	}

	public static string NotQualifiedForReward
	{
		get
		{
			return ConstString.Lan("NotQualifiedForReward");
		}
	}

	public static string PleaseSelectReward
	{
		get
		{
			return ConstString.Lan("PleaseSelectReward");
		}
	}

	public static string AlreadyMailed
	{
		get
		{
			return ConstString.Lan("AlreadyMailed");
		}
	}

	public static string AlreadyRewarded
	{
		get
		{
			return ConstString.Lan("AlreadyRewarded");
		}
	}

	/// <summary>
	/// The key "NetMantainance" is looked up with those exact letters.
	/// </summary>
	public static string NetMantainance
	{
		get
		{
			return ConstString.Lan("NetMantainance");
		}
	}

	/// <summary>
	/// CardBrowseBtn01 to CardBrowseBtn03 use two-digit suffixes inside the key string. A caller
	/// has to pick the property directly.
	/// </summary>
	public static string CardBrowseBtn01
	{
		get
		{
			return ConstString.Lan("CardBrowseBtn01");
		}
	}

	public static string CardBrowseBtn02
	{
		get
		{
			return ConstString.Lan("CardBrowseBtn02");
		}
	}

	public static string CardBrowseBtn03
	{
		get
		{
			return ConstString.Lan("CardBrowseBtn03");
		}
	}

	public static string UI_ArenaNewText01
	{
		get
		{
			return ConstString.Lan("UI_ArenaNewText01");
		}
	}

	/// <summary>
	/// Year, Month and Day are three separate keys. Any date text has to be assembled by the caller
	/// from these pieces and the date values.
	/// </summary>
	public static string Year
	{
		get
		{
			return ConstString.Lan("Year");
		}
	}

	public static string Month
	{
		get
		{
			return ConstString.Lan("Month");
		}
	}

	public static string Day
	{
		get
		{
			return ConstString.Lan("Day");
		}
	}

	/// <summary>
	/// The Arena keys without the UI_ prefix start here. They are distinct from the UI_Arena_ keys
	/// above even where the words match.
	/// </summary>
	public static string ArenaRanking
	{
		get
		{
			return ConstString.Lan("ArenaRanking");
		}
	}

	public static string ArenaTargetRanking
	{
		get
		{
			return ConstString.Lan("ArenaTargetRanking");
		}
	}

	public static string ArenaCurrentRanking
	{
		get
		{
			return ConstString.Lan("ArenaCurrentRanking");
		}
	}

	public static string ArenaNextRanking
	{
		get
		{
			return ConstString.Lan("ArenaNextRanking");
		}
	}

	public static string ArenaNowRanking
	{
		get
		{
			return ConstString.Lan("ArenaNowRanking");
		}
	}

	public static string ArenaNextReward
	{
		get
		{
			return ConstString.Lan("ArenaNextReward");
		}
	}

	public static string ArenaWin
	{
		get
		{
			return ConstString.Lan("ArenaWin");
		}
	}

	public static string ArenaLose
	{
		get
		{
			return ConstString.Lan("ArenaLose");
		}
	}

	public static string ArenaLevelUp
	{
		get
		{
			return ConstString.Lan("ArenaLevelUp");
		}
	}

	public static string ArenaLevelDown
	{
		get
		{
			return ConstString.Lan("ArenaLevelDown");
		}
	}

	public static string ArenaGet
	{
		get
		{
			return ConstString.Lan("ArenaGet");
		}
	}

	public static string ArenaPoint
	{
		get
		{
			return ConstString.Lan("ArenaPoint");
		}
	}

	/// <summary>
	/// The WithColor suffix belongs to the key only. The getter returns the text unchanged and adds
	/// no markup of its own.
	/// </summary>
	public static string ArenaPointWithColor
	{
		get
		{
			return ConstString.Lan("ArenaPointWithColor");
		}
	}

	public static string ArenaInBattle
	{
		get
		{
			return ConstString.Lan("ArenaInBattle");
		}
	}

	public static string ArenaInBattleOverTime
	{
		get
		{
			return ConstString.Lan("ArenaInBattleOverTime");
		}
	}

	public static string ArenaNormalWinInfo
	{
		get
		{
			return ConstString.Lan("ArenaNormalWinInfo");
		}
	}

	public static string ArenaNormalLoseInfo
	{
		get
		{
			return ConstString.Lan("ArenaNormalLoseInfo");
		}
	}

	public static string ArenaTopWinInfo
	{
		get
		{
			return ConstString.Lan("ArenaTopWinInfo");
		}
	}

	public static string ArenaTopLoseInfo
	{
		get
		{
			return ConstString.Lan("ArenaTopLoseInfo");
		}
	}

	/// <summary>
	/// AgreementKoreanText01 through 07 are seven fixed keys. Which one is shown, and whether it is
	/// shown at all, is decided by the caller, not here.
	/// </summary>
	public static string AgreementKoreanText01
	{
		get
		{
			return ConstString.Lan("AgreementKoreanText01");
		}
	}

	public static string AgreementKoreanText02
	{
		get
		{
			return ConstString.Lan("AgreementKoreanText02");
		}
	}

	public static string AgreementKoreanText03
	{
		get
		{
			return ConstString.Lan("AgreementKoreanText03");
		}
	}

	public static string AgreementKoreanText04
	{
		get
		{
			return ConstString.Lan("AgreementKoreanText04");
		}
	}

	public static string AgreementKoreanText05
	{
		get
		{
			return ConstString.Lan("AgreementKoreanText05");
		}
	}

	public static string AgreementKoreanText06
	{
		get
		{
			return ConstString.Lan("AgreementKoreanText06");
		}
	}

	/// <summary>
	/// The last of the seven AgreementKoreanText keys.
	/// </summary>
	public static string AgreementKoreanText07
	{
		get
		{
			return ConstString.Lan("AgreementKoreanText07");
		}
	}

	public static string UI_Arena_InfoFindAdv
	{
		get
		{
			return ConstString.Lan("UI_Arena_InfoFindAdv");
		}
	}

	public static string UI_Arena_SendReward
	{
		get
		{
			return ConstString.Lan("UI_Arena_SendReward");
		}
	}

	/// <summary>
	/// UI_Login_Text01 and UI_Login_Text02 are separate two-digit keys.
	/// </summary>
	public static string UI_Login_Text01
	{
		get
		{
			return ConstString.Lan("UI_Login_Text01");
		}
	}

	public static string UI_Login_Text02
	{
		get
		{
			return ConstString.Lan("UI_Login_Text02");
		}
	}

	public static string CardUpgradeFail
	{
		get
		{
			return ConstString.Lan("CardUpgradeFail");
		}
	}

	public static string OneKeyUpGrade
	{
		get
		{
			return ConstString.Lan("OneKeyUpGrade");
		}
	}

	public static string UI_Login_GetAnn
	{
		get
		{
			return ConstString.Lan("UI_Login_GetAnn");
		}
	}

	public static string UI_GetFriendValue
	{
		get
		{
			return ConstString.Lan("UI_GetFriendValue");
		}
	}

	/// <summary>
	/// The key "msg_box_confirm" is all lowercase and is sent as written. It is distinct from the
	/// plain Confirm key.
	/// </summary>
	public static string msg_box_confirm
	{
		get
		{
			return ConstString.Lan("msg_box_confirm");
		}
	}

	/// <summary>
	/// The key "smriti_bh" is lowercase and distinct from UI_CARD_SMRITI_bh, so the two may resolve
	/// to different text.
	/// </summary>
	public static string smriti_bh
	{
		get
		{
			return ConstString.Lan("smriti_bh");
		}
	}

	/// <summary>
	/// The key "smriti_bingli" is distinct from UI_CARD_SMRITI_bingli. Like every getter in this
	/// part, it returns Lan's result for its literal without caching it.
	/// </summary>
	public static string smriti_bingli
	{
		get
		{
			return ConstString.Lan("smriti_bingli");
		}
	}
}
