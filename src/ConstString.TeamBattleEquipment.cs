/*
 * Gives the rest of the program named, compile-checked access to text keys. Every property on this
 * static partial ConstString passes one constant key, spelled exactly like the property's own
 * name, to Lan and returns whatever Lan returns. No getter stores or caches a value, so each read
 * is a fresh Lan call and nothing here depends on the order of calls. Most keys form numbered
 * series, such as notices, attributes, titles and guide steps, and each suffix is part of the key
 * text.
 */
using UnityEngine;



public static partial class ConstString {
	/// <summary>
	/// Lan is a static member of ConstString itself, since the class is static and the only
	/// imported namespace here does not supply that name. Renaming this property does not change
	/// the key string. A rename that should keep the name-equals-key pattern must edit both.
	/// </summary>
	public static string UI_GuildWar_Focus {
		get {
			return Lan("UI_GuildWar_Focus");
		}
	}

	/// <summary>
	/// UI_GuildWar_ActFight, UI_GuildWar_Focus and UI_GuildWar_Defence are separate keys from the
	/// UI_GuildWar_Btn keys further down. For example, reading UI_GuildWar_Focus passes
	/// "UI_GuildWar_Focus", never "UI_GuildWar_BtnFocus".
	/// </summary>
	public static string UI_GuildWar_ActFight {
		get {
			return Lan("UI_GuildWar_ActFight");
		}
	}

	public static string UI_GuildWar_Defence {
		get {
			return Lan("UI_GuildWar_Defence");
		}
	}

	/// <summary>
	/// A caller that keeps the returned string holds that one result. Reading the property again
	/// makes a new Lan call with the same key.
	/// </summary>
	public static string UI_GuildWar_Have_No_Battle_Count {
		get {
			return Lan("UI_GuildWar_Have_No_Battle_Count");
		}
	}

	public static string UI_GuildWar_NoAction_Move {
		get {
			return Lan("UI_GuildWar_NoAction_Move");
		}
	}

	public static string UI_GuildWar_NoAction_Fight {
		get {
			return Lan("UI_GuildWar_NoAction_Fight");
		}
	}

	public static string UI_GuildWar_CmdInCD {
		get {
			return Lan("UI_GuildWar_CmdInCD");
		}
	}

	public static string UI_GuildWar_CannotBuy {
		get {
			return Lan("UI_GuildWar_CannotBuy");
		}
	}

	/// <summary>
	/// This key starts with UI_Budui rather than UI_GuildWar, even though it sits among the guild
	/// war keys. The string is passed exactly as written, so searches for its text entry must use
	/// this prefix.
	/// </summary>
	public static string UI_Budui_TroopLimit {
		get {
			return Lan("UI_Budui_TroopLimit");
		}
	}

	public static string UI_GuildWar_BackUp {
		get {
			return Lan("UI_GuildWar_BackUp");
		}
	}

	public static string UI_GuildWar_EnterFightPrompt {
		get {
			return Lan("UI_GuildWar_EnterFightPrompt");
		}
	}

	public static string UI_Tip_FormatDesc {
		get {
			return Lan("UI_Tip_FormatDesc");
		}
	}

	public static string UI_Weapon_Recast01 {
		get {
			return Lan("UI_Weapon_Recast01");
		}
	}

	/// <summary>
	/// The five type keys run from Type01 to Type05 with a zero-padded two-digit suffix. A key such
	/// as "UI_WarEquipment_Type5" would be a different key from the one passed here.
	/// </summary>
	public static string UI_WarEquipment_Type01 {
		get {
			return Lan("UI_WarEquipment_Type01");
		}
	}

	public static string UI_WarEquipment_Type02 {
		get {
			return Lan("UI_WarEquipment_Type02");
		}
	}

	public static string UI_WarEquipment_Type03 {
		get {
			return Lan("UI_WarEquipment_Type03");
		}
	}

	public static string UI_WarEquipment_Type04 {
		get {
			return Lan("UI_WarEquipment_Type04");
		}
	}

	public static string UI_WarEquipment_Type05 {
		get {
			return Lan("UI_WarEquipment_Type05");
		}
	}

	public static string UI_WarEquipment_Zhanli {
		get {
			return Lan("UI_WarEquipment_Zhanli");
		}
	}

	/// <summary>
	/// Easy, Normal and Hard are three keys with no shared numeric suffix. No getter here takes an
	/// argument, so code that picks a difficulty by number must map that number to one of these
	/// properties itself.
	/// </summary>
	public static string UI_WarEquipment_Easy {
		get {
			return Lan("UI_WarEquipment_Easy");
		}
	}

	public static string UI_WarEquipment_Normal {
		get {
			return Lan("UI_WarEquipment_Normal");
		}
	}

	public static string UI_WarEquipment_Hard {
		get {
			return Lan("UI_WarEquipment_Hard");
		}
	}

	public static string UI_WarEquipment_Get_Res {
		get {
			return Lan("UI_WarEquipment_Get_Res");
		}
	}

	public static string UI_WarEquipment_Get_Ticket {
		get {
			return Lan("UI_WarEquipment_Get_Ticket");
		}
	}

	/// <summary>
	/// The key text is "UI_WarEquipment_Finish_Tital" exactly as spelled here. The property name
	/// and the key entry stay matched only while both use this spelling.
	/// </summary>
	public static string UI_WarEquipment_Finish_Tital {
		get {
			return Lan("UI_WarEquipment_Finish_Tital");
		}
	}

	/// <summary>
	/// The key is passed with the spelling "ConqureProgress" as it stands. Any text entry looked up
	/// through this property must carry that same spelling.
	/// </summary>
	public static string UI_GuildWarFight_ConqureProgress {
		get {
			return Lan("UI_GuildWarFight_ConqureProgress");
		}
	}

	public static string UI_GuildWarMember_Out {
		get {
			return Lan("UI_GuildWarMember_Out");
		}
	}

	/// <summary>
	/// There are five Btn keys: BtnCheck, BtnDefence, BtnFight, BtnFocus and BtnMove. Each getter
	/// makes its own Lan call with its own key, and none of them shares a result with another.
	/// </summary>
	public static string UI_GuildWar_BtnCheck {
		get {
			return Lan("UI_GuildWar_BtnCheck");
		}
	}

	public static string UI_GuildWar_BtnDefence {
		get {
			return Lan("UI_GuildWar_BtnDefence");
		}
	}

	public static string UI_GuildWar_BtnFight {
		get {
			return Lan("UI_GuildWar_BtnFight");
		}
	}

	public static string UI_GuildWar_BtnFocus {
		get {
			return Lan("UI_GuildWar_BtnFocus");
		}
	}

	public static string UI_GuildWar_BtnMove {
		get {
			return Lan("UI_GuildWar_BtnMove");
		}
	}

	public static string UI_WarEquipment_No_Chance {
		get {
			return Lan("UI_WarEquipment_No_Chance");
		}
	}

	public static string UI_WarEquipment_Activity_Close {
		get {
			return Lan("UI_WarEquipment_Activity_Close");
		}
	}

	/// <summary>
	/// JoinTitle01 through JoinTitle03 are three independent keys. A caller holding a number from 1
	/// to 3 must choose the property itself, because no getter builds a key from a number.
	/// </summary>
	public static string UI_GuildWar_JoinTitle01 {
		get {
			return Lan("UI_GuildWar_JoinTitle01");
		}
	}

	public static string UI_GuildWar_JoinTitle02 {
		get {
			return Lan("UI_GuildWar_JoinTitle02");
		}
	}

	public static string UI_GuildWar_JoinTitle03 {
		get {
			return Lan("UI_GuildWar_JoinTitle03");
		}
	}

	/// <summary>
	/// These keys use the RT_ prefix instead of UI_. The seven RT_Equip keys pair a base name with
	/// optional _Mid and _Super suffixes. For example, RT_Equip_Stone_Mid passes
	/// "RT_Equip_Stone_Mid", which differs from both "RT_Equip_Stone" and "RT_Equip_Stone_Super".
	/// </summary>
	public static string RT_Equip_Ticket {
		get {
			return Lan("RT_Equip_Ticket");
		}
	}

	public static string RT_Equip_Stone {
		get {
			return Lan("RT_Equip_Stone");
		}
	}

	public static string RT_Equip_Stone_Mid {
		get {
			return Lan("RT_Equip_Stone_Mid");
		}
	}

	public static string RT_Equip_Stone_Super {
		get {
			return Lan("RT_Equip_Stone_Super");
		}
	}

	public static string RT_Equip_Wood {
		get {
			return Lan("RT_Equip_Wood");
		}
	}

	public static string RT_Equip_Wood_Mid {
		get {
			return Lan("RT_Equip_Wood_Mid");
		}
	}

	public static string RT_Equip_Wood_Super {
		get {
			return Lan("RT_Equip_Wood_Super");
		}
	}

	public static string UI_ResourceNotEnough {
		get {
			return Lan("UI_ResourceNotEnough");
		}
	}

	/// <summary>
	/// This series holds sixteen notice keys, from UI_EquipmentNotice01 to UI_EquipmentNotice16.
	/// The suffix is always two digits, so notice 10 passes "UI_EquipmentNotice10" and notice 1
	/// passes "UI_EquipmentNotice01".
	/// </summary>
	public static string UI_EquipmentNotice01 {
		get {
			return Lan("UI_EquipmentNotice01");
		}
	}

	public static string UI_EquipmentNotice02 {
		get {
			return Lan("UI_EquipmentNotice02");
		}
	}

	public static string UI_EquipmentNotice03 {
		get {
			return Lan("UI_EquipmentNotice03");
		}
	}

	public static string UI_EquipmentNotice04 {
		get {
			return Lan("UI_EquipmentNotice04");
		}
	}

	public static string UI_EquipmentNotice05 {
		get {
			return Lan("UI_EquipmentNotice05");
		}
	}

	public static string UI_EquipmentNotice06 {
		get {
			return Lan("UI_EquipmentNotice06");
		}
	}

	public static string UI_EquipmentNotice07 {
		get {
			return Lan("UI_EquipmentNotice07");
		}
	}

	public static string UI_EquipmentNotice08 {
		get {
			return Lan("UI_EquipmentNotice08");
		}
	}

	public static string UI_EquipmentNotice09 {
		get {
			return Lan("UI_EquipmentNotice09");
		}
	}

	public static string UI_EquipmentNotice10 {
		get {
			return Lan("UI_EquipmentNotice10");
		}
	}

	public static string UI_EquipmentNotice11 {
		get {
			return Lan("UI_EquipmentNotice11");
		}
	}

	public static string UI_EquipmentNotice12 {
		get {
			return Lan("UI_EquipmentNotice12");
		}
	}

	public static string UI_EquipmentNotice13 {
		get {
			return Lan("UI_EquipmentNotice13");
		}
	}

	public static string UI_EquipmentNotice14 {
		get {
			return Lan("UI_EquipmentNotice14");
		}
	}

	public static string UI_EquipmentNotice15 {
		get {
			return Lan("UI_EquipmentNotice15");
		}
	}

	public static string UI_EquipmentNotice16 {
		get {
			return Lan("UI_EquipmentNotice16");
		}
	}

	/// <summary>
	/// This series holds twenty-seven attribute keys, from UI_EquipmentAtt01 to UI_EquipmentAtt27.
	/// No getter accepts an index, so code that needs the text for attribute 12 must reach
	/// UI_EquipmentAtt12 by name or through a mapping of its own.
	/// </summary>
	public static string UI_EquipmentAtt01 {
		get {
			return Lan("UI_EquipmentAtt01");
		}
	}

	public static string UI_EquipmentAtt02 {
		get {
			return Lan("UI_EquipmentAtt02");
		}
	}

	public static string UI_EquipmentAtt03 {
		get {
			return Lan("UI_EquipmentAtt03");
		}
	}

	public static string UI_EquipmentAtt04 {
		get {
			return Lan("UI_EquipmentAtt04");
		}
	}

	public static string UI_EquipmentAtt05 {
		get {
			return Lan("UI_EquipmentAtt05");
		}
	}

	public static string UI_EquipmentAtt06 {
		get {
			return Lan("UI_EquipmentAtt06");
		}
	}

	public static string UI_EquipmentAtt07 {
		get {
			return Lan("UI_EquipmentAtt07");
		}
	}

	public static string UI_EquipmentAtt08 {
		get {
			return Lan("UI_EquipmentAtt08");
		}
	}

	public static string UI_EquipmentAtt09 {
		get {
			return Lan("UI_EquipmentAtt09");
		}
	}

	public static string UI_EquipmentAtt10 {
		get {
			return Lan("UI_EquipmentAtt10");
		}
	}

	public static string UI_EquipmentAtt11 {
		get {
			return Lan("UI_EquipmentAtt11");
		}
	}

	public static string UI_EquipmentAtt12 {
		get {
			return Lan("UI_EquipmentAtt12");
		}
	}

	public static string UI_EquipmentAtt13 {
		get {
			return Lan("UI_EquipmentAtt13");
		}
	}

	public static string UI_EquipmentAtt14 {
		get {
			return Lan("UI_EquipmentAtt14");
		}
	}

	public static string UI_EquipmentAtt15 {
		get {
			return Lan("UI_EquipmentAtt15");
		}
	}

	public static string UI_EquipmentAtt16 {
		get {
			return Lan("UI_EquipmentAtt16");
		}
	}

	public static string UI_EquipmentAtt17 {
		get {
			return Lan("UI_EquipmentAtt17");
		}
	}

	public static string UI_EquipmentAtt18 {
		get {
			return Lan("UI_EquipmentAtt18");
		}
	}

	public static string UI_EquipmentAtt19 {
		get {
			return Lan("UI_EquipmentAtt19");
		}
	}

	public static string UI_EquipmentAtt20 {
		get {
			return Lan("UI_EquipmentAtt20");
		}
	}

	public static string UI_EquipmentAtt21 {
		get {
			return Lan("UI_EquipmentAtt21");
		}
	}

	public static string UI_EquipmentAtt22 {
		get {
			return Lan("UI_EquipmentAtt22");
		}
	}

	public static string UI_EquipmentAtt23 {
		get {
			return Lan("UI_EquipmentAtt23");
		}
	}

	public static string UI_EquipmentAtt24 {
		get {
			return Lan("UI_EquipmentAtt24");
		}
	}

	public static string UI_EquipmentAtt25 {
		get {
			return Lan("UI_EquipmentAtt25");
		}
	}

	public static string UI_EquipmentAtt26 {
		get {
			return Lan("UI_EquipmentAtt26");
		}
	}

	public static string UI_EquipmentAtt27 {
		get {
			return Lan("UI_EquipmentAtt27");
		}
	}

	/// <summary>
	/// The key "UI_EquipmentSmarket" is passed unchanged. It is outside the numbered equipment
	/// series around it.
	/// </summary>
	public static string UI_EquipmentSmarket {
		get {
			return Lan("UI_EquipmentSmarket");
		}
	}

	/// <summary>
	/// The four title keys run from UI_EquipmentTitle01 to UI_EquipmentTitle04, each zero-padded to
	/// two digits.
	/// </summary>
	public static string UI_EquipmentTitle01 {
		get {
			return Lan("UI_EquipmentTitle01");
		}
	}

	public static string UI_EquipmentTitle02 {
		get {
			return Lan("UI_EquipmentTitle02");
		}
	}

	public static string UI_EquipmentTitle03 {
		get {
			return Lan("UI_EquipmentTitle03");
		}
	}

	public static string UI_EquipmentTitle04 {
		get {
			return Lan("UI_EquipmentTitle04");
		}
	}

	/// <summary>
	/// This series holds twenty-three guide notice keys, from UI_Guide_Notice01 to
	/// UI_Guide_Notice23. Each key has an underscore before Notice, unlike the UI_EquipmentNotice
	/// series.
	/// </summary>
	public static string UI_Guide_Notice01 {
		get {
			return Lan("UI_Guide_Notice01");
		}
	}

	public static string UI_Guide_Notice02 {
		get {
			return Lan("UI_Guide_Notice02");
		}
	}

	public static string UI_Guide_Notice03 {
		get {
			return Lan("UI_Guide_Notice03");
		}
	}

	public static string UI_Guide_Notice04 {
		get {
			return Lan("UI_Guide_Notice04");
		}
	}

	public static string UI_Guide_Notice05 {
		get {
			return Lan("UI_Guide_Notice05");
		}
	}

	public static string UI_Guide_Notice06 {
		get {
			return Lan("UI_Guide_Notice06");
		}
	}

	public static string UI_Guide_Notice07 {
		get {
			return Lan("UI_Guide_Notice07");
		}
	}

	public static string UI_Guide_Notice08 {
		get {
			return Lan("UI_Guide_Notice08");
		}
	}

	public static string UI_Guide_Notice09 {
		get {
			return Lan("UI_Guide_Notice09");
		}
	}

	public static string UI_Guide_Notice10 {
		get {
			return Lan("UI_Guide_Notice10");
		}
	}

	public static string UI_Guide_Notice11 {
		get {
			return Lan("UI_Guide_Notice11");
		}
	}

	public static string UI_Guide_Notice12 {
		get {
			return Lan("UI_Guide_Notice12");
		}
	}

	public static string UI_Guide_Notice13 {
		get {
			return Lan("UI_Guide_Notice13");
		}
	}

	public static string UI_Guide_Notice14 {
		get {
			return Lan("UI_Guide_Notice14");
		}
	}

	public static string UI_Guide_Notice15 {
		get {
			return Lan("UI_Guide_Notice15");
		}
	}

	public static string UI_Guide_Notice16 {
		get {
			return Lan("UI_Guide_Notice16");
		}
	}

	public static string UI_Guide_Notice17 {
		get {
			return Lan("UI_Guide_Notice17");
		}
	}

	public static string UI_Guide_Notice18 {
		get {
			return Lan("UI_Guide_Notice18");
		}
	}

	public static string UI_Guide_Notice19 {
		get {
			return Lan("UI_Guide_Notice19");
		}
	}

	public static string UI_Guide_Notice20 {
		get {
			return Lan("UI_Guide_Notice20");
		}
	}

	public static string UI_Guide_Notice21 {
		get {
			return Lan("UI_Guide_Notice21");
		}
	}

	public static string UI_Guide_Notice22 {
		get {
			return Lan("UI_Guide_Notice22");
		}
	}

	public static string UI_Guide_Notice23 {
		get {
			return Lan("UI_Guide_Notice23");
		}
	}

	/// <summary>
	/// The six character-creation keys use a single-digit suffix that starts at zero, unlike the
	/// zero-padded series elsewhere. Index 0 corresponds to UI_CharCreate_Desc0 and index 5 to
	/// UI_CharCreate_Desc5.
	/// </summary>
	public static string UI_CharCreate_Desc0 {
		get {
			return Lan("UI_CharCreate_Desc0");
		}
	}

	public static string UI_CharCreate_Desc1 {
		get {
			return Lan("UI_CharCreate_Desc1");
		}
	}

	public static string UI_CharCreate_Desc2 {
		get {
			return Lan("UI_CharCreate_Desc2");
		}
	}

	public static string UI_CharCreate_Desc3 {
		get {
			return Lan("UI_CharCreate_Desc3");
		}
	}

	public static string UI_CharCreate_Desc4 {
		get {
			return Lan("UI_CharCreate_Desc4");
		}
	}

	public static string UI_CharCreate_Desc5 {
		get {
			return Lan("UI_CharCreate_Desc5");
		}
	}

	/// <summary>
	/// Arena notices 01 and 02 are declared here. The series continues with UI_Arena_Notice03 to
	/// UI_Arena_Notice06 after UI_Weapon_EquipNotice. Declaration order has no effect, because each
	/// getter stands alone.
	/// </summary>
	public static string UI_Arena_Notice01 {
		get {
			return Lan("UI_Arena_Notice01");
		}
	}

	public static string UI_Arena_Notice02 {
		get {
			return Lan("UI_Arena_Notice02");
		}
	}

	public static string UI_CardShop_Notice {
		get {
			return Lan("UI_CardShop_Notice");
		}
	}

	public static string UI_CardShop_Count {
		get {
			return Lan("UI_CardShop_Count");
		}
	}

	public static string UI_Battlefield_MoraleStatic {
		get {
			return Lan("UI_Battlefield_MoraleStatic");
		}
	}

	/// <summary>
	/// The two DanTiao notice keys are zero-padded like most series, so the second one passes
	/// "UI_DanTiao_Notice02".
	/// </summary>
	public static string UI_DanTiao_Notice01 {
		get {
			return Lan("UI_DanTiao_Notice01");
		}
	}

	public static string UI_DanTiao_Notice02 {
		get {
			return Lan("UI_DanTiao_Notice02");
		}
	}

	public static string UI_Dispatch_Notice01 {
		get {
			return Lan("UI_Dispatch_Notice01");
		}
	}

	public static string UI_Guild_Notice01 {
		get {
			return Lan("UI_Guild_Notice01");
		}
	}

	public static string UI_LotteryWeapon_Notice01 {
		get {
			return Lan("UI_LotteryWeapon_Notice01");
		}
	}

	public static string UI_LotteryMode_Notice01 {
		get {
			return Lan("UI_LotteryMode_Notice01");
		}
	}

	/// <summary>
	/// UI_YellowBattle_City01 to UI_YellowBattle_City03 are three separate keys. The two
	/// UI_YellowBattle_Title keys declared later are a different series.
	/// </summary>
	public static string UI_YellowBattle_City01 {
		get {
			return Lan("UI_YellowBattle_City01");
		}
	}

	public static string UI_YellowBattle_City02 {
		get {
			return Lan("UI_YellowBattle_City02");
		}
	}

	public static string UI_YellowBattle_City03 {
		get {
			return Lan("UI_YellowBattle_City03");
		}
	}

	public static string UI_Weapon_EquipNotice {
		get {
			return Lan("UI_Weapon_EquipNotice");
		}
	}

	/// <summary>
	/// This continues the arena series begun above, up to UI_Arena_Notice06.
	/// UI_Arena_FindEnemy_Notice further down is a separate key outside this numbering.
	/// </summary>
	public static string UI_Arena_Notice03 {
		get {
			return Lan("UI_Arena_Notice03");
		}
	}

	public static string UI_Arena_Notice04 {
		get {
			return Lan("UI_Arena_Notice04");
		}
	}

	public static string UI_Arena_Notice05 {
		get {
			return Lan("UI_Arena_Notice05");
		}
	}

	public static string UI_Arena_Notice06 {
		get {
			return Lan("UI_Arena_Notice06");
		}
	}

	/// <summary>
	/// This series holds twenty-five WorldCup notice keys, from UI_WorldCup_Notice01 to
	/// UI_WorldCup_Notice25. Notice 9 passes "UI_WorldCup_Notice09", so a key built by a caller
	/// without the leading zero would not match any of these.
	/// </summary>
	public static string UI_WorldCup_Notice01 {
		get {
			return Lan("UI_WorldCup_Notice01");
		}
	}

	public static string UI_WorldCup_Notice02 {
		get {
			return Lan("UI_WorldCup_Notice02");
		}
	}

	public static string UI_WorldCup_Notice03 {
		get {
			return Lan("UI_WorldCup_Notice03");
		}
	}

	public static string UI_WorldCup_Notice04 {
		get {
			return Lan("UI_WorldCup_Notice04");
		}
	}

	public static string UI_WorldCup_Notice05 {
		get {
			return Lan("UI_WorldCup_Notice05");
		}
	}

	public static string UI_WorldCup_Notice06 {
		get {
			return Lan("UI_WorldCup_Notice06");
		}
	}

	public static string UI_WorldCup_Notice07 {
		get {
			return Lan("UI_WorldCup_Notice07");
		}
	}

	public static string UI_WorldCup_Notice08 {
		get {
			return Lan("UI_WorldCup_Notice08");
		}
	}

	public static string UI_WorldCup_Notice09 {
		get {
			return Lan("UI_WorldCup_Notice09");
		}
	}

	public static string UI_WorldCup_Notice10 {
		get {
			return Lan("UI_WorldCup_Notice10");
		}
	}

	public static string UI_WorldCup_Notice11 {
		get {
			return Lan("UI_WorldCup_Notice11");
		}
	}

	public static string UI_WorldCup_Notice12 {
		get {
			return Lan("UI_WorldCup_Notice12");
		}
	}

	public static string UI_WorldCup_Notice13 {
		get {
			return Lan("UI_WorldCup_Notice13");
		}
	}

	public static string UI_WorldCup_Notice14 {
		get {
			return Lan("UI_WorldCup_Notice14");
		}
	}

	public static string UI_WorldCup_Notice15 {
		get {
			return Lan("UI_WorldCup_Notice15");
		}
	}

	public static string UI_WorldCup_Notice16 {
		get {
			return Lan("UI_WorldCup_Notice16");
		}
	}

	public static string UI_WorldCup_Notice17 {
		get {
			return Lan("UI_WorldCup_Notice17");
		}
	}

	public static string UI_WorldCup_Notice18 {
		get {
			return Lan("UI_WorldCup_Notice18");
		}
	}

	public static string UI_WorldCup_Notice19 {
		get {
			return Lan("UI_WorldCup_Notice19");
		}
	}

	public static string UI_WorldCup_Notice20 {
		get {
			return Lan("UI_WorldCup_Notice20");
		}
	}

	public static string UI_WorldCup_Notice21 {
		get {
			return Lan("UI_WorldCup_Notice21");
		}
	}

	public static string UI_WorldCup_Notice22 {
		get {
			return Lan("UI_WorldCup_Notice22");
		}
	}

	public static string UI_WorldCup_Notice23 {
		get {
			return Lan("UI_WorldCup_Notice23");
		}
	}

	public static string UI_WorldCup_Notice24 {
		get {
			return Lan("UI_WorldCup_Notice24");
		}
	}

	public static string UI_WorldCup_Notice25 {
		get {
			return Lan("UI_WorldCup_Notice25");
		}
	}

	/// <summary>
	/// This series holds ten card shop title keys. The last one, UI_CardShop_Title10, is the only
	/// one whose suffix needs no padding zero.
	/// </summary>
	public static string UI_CardShop_Title01 {
		get {
			return Lan("UI_CardShop_Title01");
		}
	}

	public static string UI_CardShop_Title02 {
		get {
			return Lan("UI_CardShop_Title02");
		}
	}

	public static string UI_CardShop_Title03 {
		get {
			return Lan("UI_CardShop_Title03");
		}
	}

	public static string UI_CardShop_Title04 {
		get {
			return Lan("UI_CardShop_Title04");
		}
	}

	public static string UI_CardShop_Title05 {
		get {
			return Lan("UI_CardShop_Title05");
		}
	}

	public static string UI_CardShop_Title06 {
		get {
			return Lan("UI_CardShop_Title06");
		}
	}

	public static string UI_CardShop_Title07 {
		get {
			return Lan("UI_CardShop_Title07");
		}
	}

	public static string UI_CardShop_Title08 {
		get {
			return Lan("UI_CardShop_Title08");
		}
	}

	public static string UI_CardShop_Title09 {
		get {
			return Lan("UI_CardShop_Title09");
		}
	}

	public static string UI_CardShop_Title10 {
		get {
			return Lan("UI_CardShop_Title10");
		}
	}

	/// <summary>
	/// Each of the four country keys ends in the literal suffix shown: CountryWei, CountryShu,
	/// CountryWu and CountryQun. Nothing here derives them from a number or an enum.
	/// </summary>
	public static string UI_CardShop_CountryWei {
		get {
			return Lan("UI_CardShop_CountryWei");
		}
	}

	public static string UI_CardShop_CountryShu {
		get {
			return Lan("UI_CardShop_CountryShu");
		}
	}

	public static string UI_CardShop_CountryWu {
		get {
			return Lan("UI_CardShop_CountryWu");
		}
	}

	public static string UI_CardShop_CountryQun {
		get {
			return Lan("UI_CardShop_CountryQun");
		}
	}

	/// <summary>
	/// UI_Rank_Title01 to UI_Rank_Title03 are three independent keys, each looked up on every read.
	/// </summary>
	public static string UI_Rank_Title01 {
		get {
			return Lan("UI_Rank_Title01");
		}
	}

	public static string UI_Rank_Title02 {
		get {
			return Lan("UI_Rank_Title02");
		}
	}

	public static string UI_Rank_Title03 {
		get {
			return Lan("UI_Rank_Title03");
		}
	}

	public static string UI_Arena_FindEnemy_Notice {
		get {
			return Lan("UI_Arena_FindEnemy_Notice");
		}
	}

	/// <summary>
	/// This is a standalone key whose text is exactly "UI_GuildWar_TotalKillTitle". It belongs to
	/// no numbered series.
	/// </summary>
	public static string UI_GuildWar_TotalKillTitle {
		get {
			return Lan("UI_GuildWar_TotalKillTitle");
		}
	}

	/// <summary>
	/// This series holds seven title keys, from UI_CardOpreation_Title01 to
	/// UI_CardOpreation_Title07. They are passed with the "CardOpreation" spelling exactly as it
	/// stands, so the key entries must use that spelling too.
	/// </summary>
	public static string UI_CardOpreation_Title01 {
		get {
			return Lan("UI_CardOpreation_Title01");
		}
	}

	public static string UI_CardOpreation_Title02 {
		get {
			return Lan("UI_CardOpreation_Title02");
		}
	}

	public static string UI_CardOpreation_Title03 {
		get {
			return Lan("UI_CardOpreation_Title03");
		}
	}

	public static string UI_CardOpreation_Title04 {
		get {
			return Lan("UI_CardOpreation_Title04");
		}
	}

	public static string UI_CardOpreation_Title05 {
		get {
			return Lan("UI_CardOpreation_Title05");
		}
	}

	public static string UI_CardOpreation_Title06 {
		get {
			return Lan("UI_CardOpreation_Title06");
		}
	}

	public static string UI_CardOpreation_Title07 {
		get {
			return Lan("UI_CardOpreation_Title07");
		}
	}

	/// <summary>
	/// This key has an underscore before the number, so the text passed is "UI_Budui_Notice_01".
	/// "UI_Budui_Notice01" would be a different key.
	/// </summary>
	public static string UI_Budui_Notice_01 {
		get {
			return Lan("UI_Budui_Notice_01");
		}
	}

	public static string UI_Loading_Notice01 {
		get {
			return Lan("UI_Loading_Notice01");
		}
	}

	public static string UI_YellowBattle_Title01 {
		get {
			return Lan("UI_YellowBattle_Title01");
		}
	}

	public static string UI_YellowBattle_Title02 {
		get {
			return Lan("UI_YellowBattle_Title02");
		}
	}

	public static string UI_Weapon_Notice01 {
		get {
			return Lan("UI_Weapon_Notice01");
		}
	}

	/// <summary>
	/// UI_Login_SdkBtn01 to UI_Login_SdkBtn03 are three keys. Each getter returns Lan's result for
	/// its own key only.
	/// </summary>
	public static string UI_Login_SdkBtn01 {
		get {
			return Lan("UI_Login_SdkBtn01");
		}
	}

	public static string UI_Login_SdkBtn02 {
		get {
			return Lan("UI_Login_SdkBtn02");
		}
	}

	public static string UI_Login_SdkBtn03 {
		get {
			return Lan("UI_Login_SdkBtn03");
		}
	}

	/// <summary>
	/// UI_Disconnect_Notice01 and UI_Disconnect_Notice02 are two separate keys, each fetched anew
	/// on every read.
	/// </summary>
	public static string UI_Disconnect_Notice01 {
		get {
			return Lan("UI_Disconnect_Notice01");
		}
	}

	public static string UI_Disconnect_Notice02 {
		get {
			return Lan("UI_Disconnect_Notice02");
		}
	}

	/// <summary>
	/// At forty-five keys, from UI_TeamBattle_Notice01 to UI_TeamBattle_Notice45, this is the
	/// longest series here. UI_TeamBattle_MemberCount and UI_TeamBattle_Captain share the prefix
	/// but sit outside the numbering.
	/// </summary>
	public static string UI_TeamBattle_Notice01 {
		get {
			return Lan("UI_TeamBattle_Notice01");
		}
	}

	public static string UI_TeamBattle_Notice02 {
		get {
			return Lan("UI_TeamBattle_Notice02");
		}
	}

	public static string UI_TeamBattle_Notice03 {
		get {
			return Lan("UI_TeamBattle_Notice03");
		}
	}

	public static string UI_TeamBattle_Notice04 {
		get {
			return Lan("UI_TeamBattle_Notice04");
		}
	}

	public static string UI_TeamBattle_Notice05 {
		get {
			return Lan("UI_TeamBattle_Notice05");
		}
	}

	public static string UI_TeamBattle_Notice06 {
		get {
			return Lan("UI_TeamBattle_Notice06");
		}
	}

	public static string UI_TeamBattle_Notice07 {
		get {
			return Lan("UI_TeamBattle_Notice07");
		}
	}

	public static string UI_TeamBattle_Notice08 {
		get {
			return Lan("UI_TeamBattle_Notice08");
		}
	}

	public static string UI_TeamBattle_Notice09 {
		get {
			return Lan("UI_TeamBattle_Notice09");
		}
	}

	public static string UI_TeamBattle_Notice10 {
		get {
			return Lan("UI_TeamBattle_Notice10");
		}
	}

	public static string UI_TeamBattle_Notice11 {
		get {
			return Lan("UI_TeamBattle_Notice11");
		}
	}

	public static string UI_TeamBattle_Notice12 {
		get {
			return Lan("UI_TeamBattle_Notice12");
		}
	}

	public static string UI_TeamBattle_Notice13 {
		get {
			return Lan("UI_TeamBattle_Notice13");
		}
	}

	public static string UI_TeamBattle_Notice14 {
		get {
			return Lan("UI_TeamBattle_Notice14");
		}
	}

	public static string UI_TeamBattle_Notice15 {
		get {
			return Lan("UI_TeamBattle_Notice15");
		}
	}

	public static string UI_TeamBattle_Notice16 {
		get {
			return Lan("UI_TeamBattle_Notice16");
		}
	}

	public static string UI_TeamBattle_Notice17 {
		get {
			return Lan("UI_TeamBattle_Notice17");
		}
	}

	public static string UI_TeamBattle_Notice18 {
		get {
			return Lan("UI_TeamBattle_Notice18");
		}
	}

	public static string UI_TeamBattle_Notice19 {
		get {
			return Lan("UI_TeamBattle_Notice19");
		}
	}

	public static string UI_TeamBattle_Notice20 {
		get {
			return Lan("UI_TeamBattle_Notice20");
		}
	}

	public static string UI_TeamBattle_Notice21 {
		get {
			return Lan("UI_TeamBattle_Notice21");
		}
	}

	public static string UI_TeamBattle_Notice22 {
		get {
			return Lan("UI_TeamBattle_Notice22");
		}
	}

	public static string UI_TeamBattle_Notice23 {
		get {
			return Lan("UI_TeamBattle_Notice23");
		}
	}

	public static string UI_TeamBattle_Notice24 {
		get {
			return Lan("UI_TeamBattle_Notice24");
		}
	}

	public static string UI_TeamBattle_Notice25 {
		get {
			return Lan("UI_TeamBattle_Notice25");
		}
	}

	public static string UI_TeamBattle_Notice26 {
		get {
			return Lan("UI_TeamBattle_Notice26");
		}
	}

	public static string UI_TeamBattle_Notice27 {
		get {
			return Lan("UI_TeamBattle_Notice27");
		}
	}

	public static string UI_TeamBattle_Notice28 {
		get {
			return Lan("UI_TeamBattle_Notice28");
		}
	}

	public static string UI_TeamBattle_Notice29 {
		get {
			return Lan("UI_TeamBattle_Notice29");
		}
	}

	public static string UI_TeamBattle_Notice30 {
		get {
			return Lan("UI_TeamBattle_Notice30");
		}
	}

	public static string UI_TeamBattle_Notice31 {
		get {
			return Lan("UI_TeamBattle_Notice31");
		}
	}

	public static string UI_TeamBattle_Notice32 {
		get {
			return Lan("UI_TeamBattle_Notice32");
		}
	}

	public static string UI_TeamBattle_Notice33 {
		get {
			return Lan("UI_TeamBattle_Notice33");
		}
	}

	public static string UI_TeamBattle_Notice34 {
		get {
			return Lan("UI_TeamBattle_Notice34");
		}
	}

	public static string UI_TeamBattle_Notice35 {
		get {
			return Lan("UI_TeamBattle_Notice35");
		}
	}

	public static string UI_TeamBattle_Notice36 {
		get {
			return Lan("UI_TeamBattle_Notice36");
		}
	}

	public static string UI_TeamBattle_Notice37 {
		get {
			return Lan("UI_TeamBattle_Notice37");
		}
	}

	public static string UI_TeamBattle_Notice38 {
		get {
			return Lan("UI_TeamBattle_Notice38");
		}
	}

	public static string UI_TeamBattle_Notice39 {
		get {
			return Lan("UI_TeamBattle_Notice39");
		}
	}

	public static string UI_TeamBattle_Notice40 {
		get {
			return Lan("UI_TeamBattle_Notice40");
		}
	}

	public static string UI_TeamBattle_Notice41 {
		get {
			return Lan("UI_TeamBattle_Notice41");
		}
	}

	public static string UI_TeamBattle_Notice42 {
		get {
			return Lan("UI_TeamBattle_Notice42");
		}
	}

	public static string UI_TeamBattle_Notice43 {
		get {
			return Lan("UI_TeamBattle_Notice43");
		}
	}

	public static string UI_TeamBattle_Notice44 {
		get {
			return Lan("UI_TeamBattle_Notice44");
		}
	}

	public static string UI_TeamBattle_Notice45 {
		get {
			return Lan("UI_TeamBattle_Notice45");
		}
	}

	/// <summary>
	/// The key is "UI_TeamBattle_MemberCount" with no numeric suffix, so it cannot be reached by
	/// extending the notice numbering.
	/// </summary>
	public static string UI_TeamBattle_MemberCount {
		get {
			return Lan("UI_TeamBattle_MemberCount");
		}
	}

	public static string UI_CharInfo_Notice01 {
		get {
			return Lan("UI_CharInfo_Notice01");
		}
	}

	public static string UI_CharInfo_Notice02 {
		get {
			return Lan("UI_CharInfo_Notice02");
		}
	}

	public static string UI_ChatChannel_Team {
		get {
			return Lan("UI_ChatChannel_Team");
		}
	}

	/// <summary>
	/// The UI_ACTIVITY keys are passed in upper case exactly as written. LEFT_DAY, LEFT_HOUR and
	/// LEFT_MIN form one set of three, and OVER_DAY, OVER_HOUR and OVER_MIN form a second set of
	/// three. UI_ACTIVITY_KAIQI is declared between OVER_DAY and OVER_HOUR, and that placement has
	/// no effect on any lookup.
	/// </summary>
	public static string UI_ACTIVITY_TITLE {
		get {
			return Lan("UI_ACTIVITY_TITLE");
		}
	}

	public static string UI_ACTIVITY_LEFT_DAY {
		get {
			return Lan("UI_ACTIVITY_LEFT_DAY");
		}
	}

	public static string UI_ACTIVITY_LEFT_HOUR {
		get {
			return Lan("UI_ACTIVITY_LEFT_HOUR");
		}
	}

	public static string UI_ACTIVITY_LEFT_MIN {
		get {
			return Lan("UI_ACTIVITY_LEFT_MIN");
		}
	}

	public static string UI_ACTIVITY_OVER_DAY {
		get {
			return Lan("UI_ACTIVITY_OVER_DAY");
		}
	}

	public static string UI_ACTIVITY_KAIQI {
		get {
			return Lan("UI_ACTIVITY_KAIQI");
		}
	}

	public static string UI_ACTIVITY_OVER_HOUR {
		get {
			return Lan("UI_ACTIVITY_OVER_HOUR");
		}
	}

	public static string UI_ACTIVITY_OVER_MIN {
		get {
			return Lan("UI_ACTIVITY_OVER_MIN");
		}
	}

	public static string UI_ACTIVITY_JOIN {
		get {
			return Lan("UI_ACTIVITY_JOIN");
		}
	}

	/// <summary>
	/// This is the last getter, and it follows the same pattern: the key "UI_TeamBattle_Captain"
	/// matches the property name and is passed to Lan on each read.
	/// </summary>
	public static string UI_TeamBattle_Captain {
		get {
			return Lan("UI_TeamBattle_Captain");
		}
	}

}
