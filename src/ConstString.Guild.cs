/*
 * Gives the program named, read-only access to display text. Every property here is a static
 * getter that passes a fixed key to Lan and returns whatever string Lan produces. Each key literal
 * is spelled exactly like the property's own name, so reading ConstString.UI_Guild_Quit asks Lan
 * for "UI_Guild_Quit". Nothing is stored: each read makes a fresh call, so a caller that keeps the
 * returned string will not see later changes in what Lan returns. The properties are independent
 * of one another and can be read in any order.
 */
using UnityEngine;
//NOTE: ConstString只包含那些写死在代码里的字符串
public static partial class ConstString
{
	/// <summary>
	/// Each getter here has the same shape: no backing field, no null or empty check, and no
	/// fallback text. Whatever Lan returns for the key, for a known or unknown key alike, reaches
	/// the caller unchanged. Since C# resolves Lan with no qualifier and the only using directive
	/// brings in UnityEngine, Lan is a static member of ConstString itself.
	/// </summary>
	public static string UI_BuZhen_Skill
	{
		get{
			return Lan ("UI_BuZhen_Skill");
		}
	}
	/// <summary>
	/// The literal is passed exactly as written, so its casing is part of the key.
	/// "UI_Buzhen_Recommend" uses a lowercase z while the getter above uses "UI_BuZhen_Skill".
	/// Editing the case of either literal changes the key Lan receives, even though the property
	/// names would still compile.
	/// </summary>
	public static string UI_Buzhen_Recommend
	{
		get{
			return Lan ("UI_Buzhen_Recommend");
		}
	}

	/// <summary>
	/// Renaming only the property is a change the compiler reports at every call site. Changing
	/// only the quoted key compiles cleanly but silently changes what Lan is asked for. Keep both
	/// sides matched to hold the name-equals-key rule that the rest of this class follows.
	/// </summary>
	public static string UI_Arena_NotOpen
	{
		get{
			return Lan ("UI_Arena_NotOpen");
		}
	}
	
	public static string UI_Buzhen_Weapon
	{
		get{
			return Lan ("UI_Buzhen_Weapon");
		}
	}
	
	/// <summary>
	/// The RT_ prefix is part of the key text, not a separate category argument. "RT_GoldKey" and
	/// any UI_-prefixed key with the same tail would be two unrelated lookups as far as this getter
	/// is concerned.
	/// </summary>
	public static string RT_GoldKey
	{
		get{
			return Lan ("RT_GoldKey");
		}
	}
	
	public static string RT_SilverKey
	{
		get{
			return Lan ("RT_SilverKey");
		}
	}
	
	public static string RT_Weapon
	{
		get{
			return Lan ("RT_Weapon");
		}
	}
	
	/// <summary>
	/// RT_Weapon and RT_WeaponItem are separate keys even though one name extends the other.
	/// Nothing here falls back from the longer key to the shorter one, so each must be answerable
	/// by Lan on its own.
	/// </summary>
	public static string RT_WeaponItem
	{
		get{
			return Lan ("RT_WeaponItem");
		}
	}
	
	public static string UI_Zhanli_LevelUp
	{
		get{
			return Lan ("UI_Zhanli_LevelUp");
		}
	}
	
	public static string UI_Junlin_Limit
	{
		get{
			return Lan ("UI_Junlin_Limit");
		}
	}
	
	/// <summary>
	/// As with every entry, the property name and the literal are identical character for
	/// character. Search for the quoted text to find the key, and for the bare identifier to find
	/// its callers.
	/// </summary>
	public static string UI_NOT_ENOUTH
	{
		get{
			return Lan ("UI_NOT_ENOUTH");
		}
	}
	
	public static string UI_REFRESH
	{
		get{
			return Lan ("UI_REFRESH");
		}
	}
	
	/// <summary>
	/// These are properties, not constants. They cannot be used where C# demands a compile-time
	/// constant, such as a case label in a switch, a default parameter value or an attribute
	/// argument. A caller needing a constant must compare against the returned string at run time
	/// instead.
	/// </summary>
	public static string UI_GOODS_LIST
	{
		get{
			return Lan ("UI_GOODS_LIST");
		}
	}

	public static string UI_Need_zhanli
	{
		get{
			return Lan ("UI_Need_zhanli");
		}
	}

	public static string UI_Left
	{
		get{
			return Lan ("UI_Left");
		}
	}

	/// <summary>
	/// The two Smarket confirm keys that follow are unrelated lookups. The getter neither combines
	/// nor formats them, so any placeholders inside the returned text are left for the caller to
	/// fill, for example with string.Format.
	/// </summary>
	public static string UI_Smarket_Buy_Confirm
	{
		get{
			return Lan ("UI_Smarket_Buy_Confirm");
		}
	}
	
	public static string UI_Smarket_Refresh_Confirm
	{
		get{
			return Lan ("UI_Smarket_Refresh_Confirm");
		}
	}
	
	public static string UI_Chat_StartTalk
	{
		get{
			return Lan ("UI_Chat_StartTalk");
		}
	}
	
	public static string UI_Smarket_RewardTitle
	{
		get{
			return Lan ("UI_Smarket_RewardTitle");
		}
	}
	
	public static string UI_CupTeam_RewardTitle
	{
		get{
			return Lan ("UI_CupTeam_RewardTitle");
		}
	}
	
	public static string UI_WeaponDecompose
	{
		get{
			return Lan ("UI_WeaponDecompose");
		}
	}
	
	/// <summary>
	/// The ranking strings from here down to EmptyRank are plain getters like the rest. If the text
	/// contains slots for a rank number or a reset time, they are filled by the caller, never here.
	/// </summary>
	public static string UI_RankCurNum
	{
		get{
			return Lan ("UI_RankCurNum");
		}
	}
	
	public static string UI_RankingResetTime
	{
		get{
			return Lan ("UI_RankingResetTime");
		}
	}
	
	public static string UI_RankingCurRank
	{
		get{
			return Lan ("UI_RankingCurRank");
		}
	}
	
	/// <summary>
	/// This entry and the few ranking-state ones after it have no UI_ prefix. Their keys are
	/// therefore the bare names too, for example "WaitingForMessage". Adding a prefix to the
	/// property name alone would break the name-equals-key pairing.
	/// </summary>
	public static string WaitingForMessage
	{
		get{
			return Lan ("WaitingForMessage");
		}
	}
	
	public static string OutOfRank
	{
		get{
			return Lan ("OutOfRank");
		}
	}
	/// <summary>
	/// UnReset sits between OutOfRank and EmptyRank, but nothing orders or groups these values.
	/// Each getter is called independently, and the order of declarations has no effect at run
	/// time.
	/// </summary>
	public static string UnReset
	{
		get{
			return Lan ("UnReset");
		}
	}
	public static string EmptyRank
	{
		get{
			return Lan ("EmptyRank");
		}
	}
	
	/// <summary>
	/// Because every read calls Lan again, reading this in a tight loop, such as once per frame in
	/// a Unity Update, repeats the lookup each time. Cache the result in the caller if that
	/// matters.
	/// </summary>
	public static string UI_Competitor_Battle_Info
	{
		get{
			return Lan ("UI_Competitor_Battle_Info");
		}
	}

	//guild

	public static string UI_Guild_List
	{
		// From here on the getters are written on a single line inside the property braces. This
		// is layout only; the behaviour is the same as the multi-line getters above.
		get{return Lan ("UI_Guild_List");}
	}

	/// <summary>
	/// The guild name, rank, description, level, leader, member and Zhanli labels that follow are
	/// each a separate key. There is no shared table or indexer, so adding a column label means
	/// adding another property of the same shape.
	/// </summary>
	public static string UI_Guild_Name
	{
		get{return Lan ("UI_Guild_Name");}
	}

	public static string UI_Guild_Rank
	{
		get{return Lan ("UI_Guild_Rank");}
	}

	public static string UI_Guild_Desc
	{
		get{return Lan ("UI_Guild_Desc");}
	}

	public static string UI_Guild_Level
	{
		get{return Lan ("UI_Guild_Level");}
	}

	public static string UI_Guild_Leader
	{
		get{return Lan ("UI_Guild_Leader");}
	}

	public static string UI_Guild_Member
	{
		get{return Lan ("UI_Guild_Member");}
	}

	public static string UI_Guild_Zhanli
	{
		get{return Lan ("UI_Guild_Zhanli");}
	}

	public static string UI_Guild_Notice
	{
		get{return Lan ("UI_Guild_Notice");}
	}
	
	public static string UI_Guild_News
	{
		get{return Lan ("UI_Guild_News");}
	}

	public static string UI_Guild_CurExp
	{
		get{return Lan ("UI_Guild_CurExp");}
	}

	public static string UI_Guild_Tech
	{
		get{return Lan ("UI_Guild_Tech");}
	}

	/// <summary>
	/// Apply, CancelApply, DoApply and DoCancelApply are four distinct keys. The Do prefix is part
	/// of the literal, so a caller switching between states must choose the matching property
	/// itself.
	/// </summary>
	public static string UI_Guild_Apply
	{
		get{return Lan ("UI_Guild_Apply");}
	}

	public static string UI_Guild_CancelApply
	{
		get{return Lan ("UI_Guild_CancelApply");}
	}

	public static string UI_Guild_DoApply
	{
		get{return Lan ("UI_Guild_DoApply");}
	}

	public static string UI_Guild_DoCancelApply
	{
		get{return Lan ("UI_Guild_DoCancelApply");}
	}

	/// <summary>
	/// The Msg_ group continues the same rule: the key includes "Msg_", for example
	/// "UI_Guild_Msg_Full". Other keys in this file with similar meanings but different spellings,
	/// such as UI_Guild_GuildIsFull and UI_Guild_MemberFull, are separate lookups.
	/// </summary>
	public static string UI_Guild_Msg_NOT_EXIST
	{
		get{return Lan ("UI_Guild_Msg_NOT_EXIST");}
	}

	public static string UI_Guild_Msg_Full
	{
		get{return Lan ("UI_Guild_Msg_Full");}
	}

	public static string UI_Guild_Msg_Passed
	{
		get{return Lan ("UI_Guild_Msg_Passed");}
	}

	public static string UI_Guild_Msg_CreateGuildSucceed
	{
		get{return Lan ("UI_Guild_Msg_CreateGuildSucceed");}
	}

	public static string UI_Guild_Msg_InvalidName
	{
		get{return Lan ("UI_Guild_Msg_InvalidName");}
	}

	public static string UI_Guild_Msg_FormatName
	{
		get{return Lan ("UI_Guild_Msg_FormatName");}
	}

	public static string UI_Guild_Msg_SensitiveName
	{
		get{return Lan ("UI_Guild_Msg_SensitiveName");}
	}

	public static string UI_Guild_Msg_CreateConfirm
	{
		get{return Lan ("UI_Guild_Msg_CreateConfirm");}
	}

	public static string UI_Guild_Msg_EnterConfirm
	{
		get{return Lan ("UI_Guild_Msg_EnterConfirm");}
	}

	public static string UI_Guild_LimitMember
	{
		get{return Lan ("UI_Guild_LimitMember");}
	}

	public static string UI_Guild_LimitTech
	{
		get{return Lan ("UI_Guild_LimitTech");}
	}

	public static string UI_Guild_CurContribute
	{
		get{return Lan ("UI_Guild_CurContribute");}
	}

	/// <summary>
	/// CostDonation, GetDonation, CannotDonation and HasDonation are separate keys.
	/// HasDonationErr01, further down, is yet another key, not a variant derived from HasDonation.
	/// </summary>
	public static string UI_Guild_CostDonation
	{
		get{return Lan ("UI_Guild_CostDonation");}
	}

	public static string UI_Guild_GetDonation
	{
		get{return Lan ("UI_Guild_GetDonation");}
	}

	public static string UI_Guild_CannotDonation
	{
		get{return Lan ("UI_Guild_CannotDonation");}
	}

	public static string UI_Guild_HasDonation
	{
		get{return Lan ("UI_Guild_HasDonation");}
	}

	public static string UI_Guild_DonationSuccess
	{
		get{return Lan ("UI_Guild_DonationSuccess");}
	}

	public static string UI_Guild_ConfirmDonation
	{
		get{return Lan ("UI_Guild_ConfirmDonation");}
	}

	public static string UI_Guild_LevelTop
	{
		get{return Lan ("UI_Guild_LevelTop");}
	}

	public static string UI_Guild_News_Donation
	{
		get{return Lan ("UI_Guild_News_Donation");}
	}

	/// <summary>
	/// The numeric suffix in DisConfirm01 and DisConfirm02 is literal text, not an index. No code
	/// here picks one by number, so a caller showing them in sequence has to read each property
	/// explicitly.
	/// </summary>
	public static string UI_Guild_DisConfirm01
	{
		get{return Lan ("UI_Guild_DisConfirm01");}
	}

	public static string UI_Guild_DisConfirm02
	{
		get{return Lan ("UI_Guild_DisConfirm02");}
	}

	public static string UI_Guild_DissolveSuccess
	{
		get{return Lan ("UI_Guild_DissolveSuccess");}
	}

	/// <summary>
	/// Content_Err01 to Content_Err03 and LimitChar01 and LimitChar02 below are independent keys. A
	/// caller mapping an error code to text must do that mapping itself, for example code 2 to
	/// UI_Guild_Content_Err02.
	/// </summary>
	public static string UI_Guild_Content_Err01
	{
		get{return Lan ("UI_Guild_Content_Err01");}
	}

	public static string UI_Guild_Content_Err02
	{
		get{return Lan ("UI_Guild_Content_Err02");}
	}

	public static string UI_Guild_Content_Err03
	{
		get{return Lan ("UI_Guild_Content_Err03");}
	}

	public static string UI_Guild_NoticeModifDone
	{
		get{return Lan ("UI_Guild_NoticeModifDone");}
	}

	public static string UI_Guild_DescModifDone
	{
		get{return Lan ("UI_Guild_DescModifDone");}
	}

	public static string UI_Guild_LimitChar01
	{
		get{return Lan ("UI_Guild_LimitChar01");}
	}

	public static string UI_Guild_LimitChar02
	{
		get{return Lan ("UI_Guild_LimitChar02");}
	}

	public static string UI_Guild_Cancel_Applied
	{
		get{return Lan ("UI_Guild_Cancel_Applied");}
	}

	public static string UI_Guild_PassedOther
	{
		get{return Lan ("UI_Guild_PassedOther");}
	}

	public static string UI_Guild_PassedAlready
	{
		get{return Lan ("UI_Guild_PassedAlready");}
	}

	public static string UI_Guild_Apply_Pass
	{
		get{return Lan ("UI_Guild_Apply_Pass");}
	}

	public static string UI_Guild_Apply_Passed
	{
		get{return Lan ("UI_Guild_Apply_Passed");}
	}

	public static string UI_Guild_Apply_Success
	{
		get{return Lan ("UI_Guild_Apply_Success");}
	}

	public static string UI_Guild_RefuseAllConfirm
	{
		get{return Lan ("UI_Guild_RefuseAllConfirm");}
	}

	/// <summary>
	/// The tech name and tech description keys share the suffixes 01 to 04, but nothing in this
	/// class links a name to its description. A caller wanting tech 3 reads UI_GuildTechName03 and
	/// UI_GuildTechDesc03 separately.
	/// </summary>
	public static string UI_GuildTechName01
	{
		get{return Lan ("UI_GuildTechName01");}
	}

	public static string UI_GuildTechName02
	{
		get{return Lan ("UI_GuildTechName02");}
	}

	public static string UI_GuildTechName03
	{
		get{return Lan ("UI_GuildTechName03");}
	}

	public static string UI_GuildTechName04
	{
		get{return Lan ("UI_GuildTechName04");}
	}

	public static string UI_GuildTechDesc01
	{
		get{return Lan ("UI_GuildTechDesc01");}
	}

	public static string UI_GuildTechDesc02
	{
		get{return Lan ("UI_GuildTechDesc02");}
	}

	public static string UI_GuildTechDesc03
	{
		get{return Lan ("UI_GuildTechDesc03");}
	}

	public static string UI_GuildTechDesc04
	{
		get{return Lan ("UI_GuildTechDesc04");}
	}

	public static string UI_GuildTechCur
	{
		get{return Lan ("UI_GuildTechCur");}
	}

	public static string UI_GuildTechNext
	{
		get{return Lan ("UI_GuildTechNext");}
	}

	public static string UI_GuildTechMaxLevel
	{
		get{return Lan ("UI_GuildTechMaxLevel");}
	}

	public static string UI_GuildJoinNum
	{
		get{return Lan ("UI_GuildJoinNum");}
	}

	/// <summary>
	/// The activity Time and Desc series are numbered independently. Time01 and Time02 are declared
	/// here, but descriptions run from Desc01 to Desc05, so no UI_GuildActivityTime03 exists
	/// alongside UI_GuildActivityDesc03.
	/// </summary>
	public static string UI_GuildActivityTime01
	{
		get{return Lan ("UI_GuildActivityTime01");}
	}

	public static string UI_GuildActivityDesc01
	{
		get{return Lan ("UI_GuildActivityDesc01");}
	}

	public static string UI_GuildActivityTime02
	{
		get{return Lan ("UI_GuildActivityTime02");}
	}

	public static string UI_GuildActivityDesc02
	{
		get{return Lan ("UI_GuildActivityDesc02");}
	}

	public static string UI_GuildActivityDesc03
	{
		get{return Lan ("UI_GuildActivityDesc03");}
	}

	public static string UI_GuildActivityDesc04
	{
		get{return Lan ("UI_GuildActivityDesc04");}
	}

	public static string UI_GuildActivityDesc05
	{
		get{return Lan ("UI_GuildActivityDesc05");}
	}

	public static string UI_GuildActivityNews
	{
		get{return Lan ("UI_GuildActivityNews");}
	}

	/// <summary>
	/// PostName01 to PostName03 are three fixed keys. A caller turning a post value into text must
	/// map each value to one of these properties, since no getter takes a parameter.
	/// </summary>
	public static string UI_GuildPostName01
	{
		get{return Lan ("UI_GuildPostName01");}
	}

	public static string UI_GuildPostName02
	{
		get{return Lan ("UI_GuildPostName02");}
	}

	public static string UI_GuildPostName03
	{
		get{return Lan ("UI_GuildPostName03");}
	}

	public static string UI_GuildVisitDesc
	{
		get{return Lan ("UI_GuildVisitDesc");}
	}

	public static string UI_GuildVisitErr01
	{
		get{return Lan ("UI_GuildVisitErr01");}
	}

	public static string UI_GuildVisitErr02
	{
		get{return Lan ("UI_GuildVisitErr02");}
	}

	public static string UI_GuildVisitErr03
	{
		get{return Lan ("UI_GuildVisitErr03");}
	}

	public static string UI_GuildVisitErr04
	{
		get{return Lan ("UI_GuildVisitErr04");}
	}

	/// <summary>
	/// The exile error keys are declared in three separate places: 01 and 02 here, 03 and 04
	/// further down, and 05 and 06 later still. Before adding the next number, check all three
	/// spots, since a duplicate property name in the class is a compile error.
	/// </summary>
	public static string UI_GuildExileErr01
	{
		get{return Lan ("UI_GuildExileErr01");}
	}

	public static string UI_GuildExileErr02
	{
		get{return Lan ("UI_GuildExileErr02");}
	}

	public static string UI_Guild_DoSuccess
	{
		get{return Lan ("UI_Guild_DoSuccess");}
	}

	public static string UI_Guild_MemberNotice01
	{
		get{return Lan ("UI_Guild_MemberNotice01");}
	}

	public static string UI_Guild_MemberNotice02
	{
		get{return Lan ("UI_Guild_MemberNotice02");}
	}

	public static string UI_Guild_MemberNotice03
	{
		get{return Lan ("UI_Guild_MemberNotice03");}
	}

	public static string UI_Guild_MemberNotice04
	{
		get{return Lan ("UI_Guild_MemberNotice04");}
	}

	public static string UI_Guild_MemberNotice05
	{
		get{return Lan ("UI_Guild_MemberNotice05");}
	}

	public static string UI_Guild_EnterNotice
	{
		get{return Lan ("UI_Guild_EnterNotice");}
	}

	public static string UI_Guild_RewardTitle
	{
		get{return Lan ("UI_Guild_RewardTitle");}
	}

	public static string UI_Guild_PickFirst
	{
		get{return Lan ("UI_Guild_PickFirst");}
	}

	/// <summary>
	/// Cornucopia notices 01 to 04 are declared here and 05 much further down. The suffix is plain
	/// text, so a caller cycling through them must list all five properties itself.
	/// </summary>
	public static string UI_Guild_CornucopiaNotice01
	{
		get{return Lan ("UI_Guild_CornucopiaNotice01");}
	}

	public static string UI_Guild_CornucopiaNotice02
	{
		get{return Lan ("UI_Guild_CornucopiaNotice02");}
	}

	public static string UI_Guild_CornucopiaNotice03
	{
		get{return Lan ("UI_Guild_CornucopiaNotice03");}
	}

	public static string UI_Guild_CornucopiaNotice04
	{
		get{return Lan ("UI_Guild_CornucopiaNotice04");}
	}

	/// <summary>
	/// UI_Chat_World and UI_Chat_Guild sit among the guild entries, but their keys carry the
	/// UI_Chat_ prefix. Only the literal matters for the lookup, not where the property sits in the
	/// class.
	/// </summary>
	public static string UI_Chat_World
	{
		get{return Lan ("UI_Chat_World");}
	}

	public static string UI_Chat_Guild
	{
		get{return Lan ("UI_Chat_Guild");}
	}

	public static string UI_Guild_Limit
	{
		get{return Lan ("UI_Guild_Limit");}
	}

	public static string UI_Guild_NotJoin
	{
		get{return Lan ("UI_Guild_NotJoin");}
	}

	public static string UI_Guild_Quit
	{
		get{return Lan ("UI_Guild_Quit");}
	}

	public static string UI_Guild_QuitConfirm
	{
		get{return Lan ("UI_Guild_QuitConfirm");}
	}

	public static string UI_Guild_TotalContribute
	{
		get{return Lan ("UI_Guild_TotalContribute");}
	}

	public static string UI_Guild_BeVisit
	{
		get{return Lan ("UI_Guild_BeVisit");}
	}
	
	/// <summary>
	/// Spacing before the parenthesis of the Lan call differs here from its neighbours. C# ignores
	/// it, and the key literal is what counts.
	/// </summary>
	public static string UI_Guild_DontVisitYourSelf
	{
		get {return Lan("UI_Guild_DontVisitYourSelf");}
	}

	public static string UI_Guild_CannotBeSelf
	{
		get {return Lan ("UI_Guild_CannotBeSelf");}
	}

	public static string UI_GuildExileErr03
	{
		get{return Lan ("UI_GuildExileErr03");}
	}

	public static string UI_GuildExileErr04
	{
		get{return Lan ("UI_GuildExileErr04");}
	}

	public static string UI_GuildBeKick
	{
		get{return Lan ("UI_GuildBeKick");}
	}

	public static string UI_GuildMemberOnline
	{
		get{return Lan ("UI_GuildMemberOnline");}
	}

	public static string UI_GuildApplyMsg01
	{
		get{return Lan ("UI_GuildApplyMsg01");}
	}

	public static string UI_GuildApplyMsg02
	{
		get{return Lan ("UI_GuildApplyMsg02");}
	}

	public static string UI_Guild_NoGuild
	{
		get{return Lan ("UI_Guild_NoGuild");}
	}

	public static string UI_Guild_GuildIsFull
	{
		get{return Lan ("UI_Guild_GuildIsFull");}
	}

	public static string UI_Guild_ApplyAlready
	{
		get{return Lan ("UI_Guild_ApplyAlready");}
	}

	public static string UI_Guild_LeardLimit
	{
		get{return Lan ("UI_Guild_LeardLimit");}
	}

	public static string UI_Guild_DoFail
	{
		get{return Lan ("UI_Guild_DoFail");}
	}

	public static string UI_Guild_LeaveScene
	{
		get{return Lan ("UI_Guild_LeaveScene");}
	}

	/// <summary>
	/// DefaultNotice01 and DefaultNotice02 are returned as plain text. Nothing here writes them
	/// anywhere, so a caller using one as a starting value must store it itself.
	/// </summary>
	public static string UI_Guild_DefaultNotice01
	{
		get{return Lan ("UI_Guild_DefaultNotice01");}
	}

	public static string UI_Guild_DefaultNotice02
	{
		get{return Lan ("UI_Guild_DefaultNotice02");}
	}

	public static string UI_Guild_Privilege
	{
		get{return Lan ("UI_Guild_Privilege");}
	}

	public static string UI_Guild_PromoteErr01
	{
		get{return Lan ("UI_Guild_PromoteErr01");}
	}

	public static string UI_Guild_PromoteErr02
	{
		get{return Lan ("UI_Guild_PromoteErr02");}
	}

	public static string UI_Guild_ApplyErr01
	{
		get{return Lan ("UI_Guild_ApplyErr01");}
	}

	public static string UI_Guild_CornucopiaNotice05
	{
		get{return Lan ("UI_Guild_CornucopiaNotice05");}
	}

	/// <summary>
	/// The News_Format series here starts at 02. The getters do no formatting, so any placeholders
	/// in the returned text must be filled by the caller, with arguments matching what each text
	/// expects.
	/// </summary>
	public static string UI_Guild_News_Format02
	{
		get{return Lan ("UI_Guild_News_Format02");}
	}
	
	public static string UI_Guild_News_Format03
	{
		get{return Lan ("UI_Guild_News_Format03");}
	}

	public static string UI_Guild_News_Format04
	{
		get{return Lan ("UI_Guild_News_Format04");}
	}

	public static string UI_Guild_HasDonationErr01
	{
		get{return Lan ("UI_Guild_HasDonationErr01");}
	}

	public static string UI_Guild_ContributeName
	{
		get{return Lan ("UI_Guild_ContributeName");}
	}

	public static string UI_Guild_Exist_Name
	{
		get {return Lan ("UI_Guild_Exist_Name");}
	}

	public static string UI_GuildExileErr05
	{
		get{return Lan ("UI_GuildExileErr05");}
	}

	public static string UI_GuildExileErr06
	{
		get{return Lan ("UI_GuildExileErr06");}
	}

	public static string UI_GuildApplied
	{
		get{return Lan ("UI_GuildApplied");}
	}

	public static string UI_Guild_MemberFull
	{
		get{return Lan ("UI_Guild_MemberFull");}
	}

	public static string UI_Guild_AutoDis
	{
		get{return Lan ("UI_Guild_AutoDis");}
	}

	/// <summary>
	/// The blank line before the closing brace of this property is layout only. The getter returns
	/// the Lan result just like the others.
	/// </summary>
	public static string UI_Guild_HasApplyAlready
	{
		get{return Lan ("UI_Guild_HasApplyAlready");}

	}

	/// <summary>
	/// UI_Guild_Title01 to Title09 are declared here, and Title10 to Title13 much further down. The
	/// same split applies to the buttons: 01 to 14 here and 15 to 20 later. Because no key is built
	/// from a number, UI_Guild_Title10 is its own literal, and adding Title14 means adding a new
	/// getter.
	/// </summary>
	public static string UI_Guild_Title01
	{
		get{return Lan ("UI_Guild_Title01");}
	}

	public static string UI_Guild_Title02
	{
		get{return Lan ("UI_Guild_Title02");}
	}

	public static string UI_Guild_Title03
	{
		get{return Lan ("UI_Guild_Title03");}
	}

	public static string UI_Guild_Title04
	{
		get{return Lan ("UI_Guild_Title04");}
	}

	public static string UI_Guild_Title05
	{
		get{return Lan ("UI_Guild_Title05");}
	}

	public static string UI_Guild_Title06
	{
		get{return Lan ("UI_Guild_Title06");}
	}

	public static string UI_Guild_Title07
	{
		get{return Lan ("UI_Guild_Title07");}
	}

	public static string UI_Guild_Title08
	{
		get{return Lan ("UI_Guild_Title08");}
	}

	public static string UI_Guild_Title09
	{
		get{return Lan ("UI_Guild_Title09");}
	}

	public static string UI_Guild_Button01
	{
		get{return Lan ("UI_Guild_Button01");}
	}

	public static string UI_Guild_Button02
	{
		get{return Lan ("UI_Guild_Button02");}
	}

	public static string UI_Guild_Button03
	{
		get{return Lan ("UI_Guild_Button03");}
	}

	public static string UI_Guild_Button04
	{
		get{return Lan ("UI_Guild_Button04");}
	}

	public static string UI_Guild_Button05
	{
		get{return Lan ("UI_Guild_Button05");}
	}

	public static string UI_Guild_Button06
	{
		get{return Lan ("UI_Guild_Button06");}
	}

	public static string UI_Guild_Button07
	{
		get{return Lan ("UI_Guild_Button07");}
	}

	public static string UI_Guild_Button08
	{
		get{return Lan ("UI_Guild_Button08");}
	}

	public static string UI_Guild_Button09
	{
		get{return Lan ("UI_Guild_Button09");}
	}

	public static string UI_Guild_Button10
	{
		get{return Lan ("UI_Guild_Button10");}
	}

	public static string UI_Guild_Button11
	{
		get{return Lan ("UI_Guild_Button11");}
	}

	public static string UI_Guild_Button12
	{
		get{return Lan ("UI_Guild_Button12");}
	}

	public static string UI_Guild_Button13
	{
		get {return Lan ("UI_Guild_Button13");}
	}

	public static string UI_Guild_Button14
	{
		get {return Lan ("UI_Guild_Button14");}
	}

	/// <summary>
	/// From here a run of keys without any prefix begins. Worth, TeamSupport and the rest are
	/// looked up by exactly these short names, so the literals stay unprefixed to match their
	/// properties.
	/// </summary>
	public static string Worth
	{
		get {return Lan ("Worth");}
	}

	public static string TeamSupport
	{
		get {return Lan ("TeamSupport");}
	}

	/// <summary>
	/// Final8, Final4, Final2 and Final are four distinct keys. No arithmetic maps a bracket size
	/// to a property, so a caller holding the number 4 has to select Final4 itself, for example
	/// with a switch on that number.
	/// </summary>
	public static string Final8
	{
		get {return Lan ("Final8");}
	}

	public static string Final4
	{
		get {return Lan ("Final4");}
	}

	public static string Final2
	{
		get {return Lan ("Final2");}
	}

	public static string Final
	{
		get {return Lan ("Final");}
	}

	/// <summary>
	/// Win, Lose and OnGoing are separate getters with no enum behind them. A caller turning a
	/// match state into text chooses among these three properties directly.
	/// </summary>
	public static string Win
	{
		get {return Lan ("Win");}
	}

	public static string Lose
	{
		get {return Lan ("Lose");}
	}

	public static string OnGoing
	{
		get {return Lan ("OnGoing");}
	}

	public static string ServerBelong
	{
		get {return Lan ("ServerBelong");}
	}

	public static string LeftChallenge
	{
		get {return Lan ("LeftChallenge");}
	}

	/// <summary>
	/// Receive and Received differ only by the trailing "d", which is part of each key. Swapping
	/// the two properties at a call site would still compile but show the other text.
	/// </summary>
	public static string Receive
	{
		get {return Lan ("Receive");}
	}

	public static string Received
	{
		get {return Lan ("Received");}
	}

	/// <summary>
	/// Continues the guild title numbering from 10 to 13. The two-digit suffix matches the earlier
	/// Title01 to Title09 style, so a key composed as "UI_Guild_Title" plus a two-digit number
	/// lines up with these names.
	/// </summary>
	public static string UI_Guild_Title10
	{
		get {return Lan ("UI_Guild_Title10");}
	}

	public static string UI_Guild_Title11
	{
		get {return Lan ("UI_Guild_Title11");}
	}

	public static string UI_Guild_Title12
	{
		get {return Lan ("UI_Guild_Title12");}
	}

	public static string UI_Guild_Title13
	{
		get {return Lan ("UI_Guild_Title13");}
	}

	/// <summary>
	/// Continues the guild button numbering from 15 to 20 after the 01 to 14 block above. The
	/// numbering in both blocks is literal text, so these names must not repeat any earlier one.
	/// </summary>
	public static string UI_Guild_Button15
	{
		get {return Lan ("UI_Guild_Button15");}
	}

	public static string UI_Guild_Button16
	{
		get {return Lan ("UI_Guild_Button16");}
	}

	public static string UI_Guild_Button17
	{
		get {return Lan ("UI_Guild_Button17");}
	}

	public static string UI_Guild_Button18
	{
		get {return Lan ("UI_Guild_Button18");}
	}

	public static string UI_Guild_Button19
	{
		get {return Lan ("UI_Guild_Button19");}
	}

	public static string UI_Guild_Button20
	{
		get {return Lan ("UI_Guild_Button20");}
	}

	public static string UI_Arena_CountNotEnough
	{
		get {return Lan ("UI_Arena_CountNotEnough");}
	}

	public static string UI_Chat_FriendList
	{
		get {return Lan ("UI_Chat_FriendList");}
	}

	public static string UI_Guild_Fight
	{
		get {return Lan ("UI_Guild_Fight");}
	}

	public static string UI_Guild_Applyed_Max
	{
		get {return Lan ("UI_Guild_Applyed_Max");}
	}

	public static string UI_Guild_HasGuild
	{
		get {return Lan ("UI_Guild_HasGuild");}
	}

	public static string UI_Guild_MemberMax
	{
		get {return Lan ("UI_Guild_MemberMax");}
	}

	public static string WeatherToChangeName
	{
		get {return Lan ("WeatherToChangeName");}
	}

	/// <summary>
	/// Title1 to Title6 here use single-digit suffixes, unlike the two-digit UI_Guild_Title01
	/// style. A caller composing "UI_Char_Info_Title01" would therefore not match this property's
	/// key, "UI_Char_Info_Title1".
	/// </summary>
	public static string UI_Char_Info_Title1
	{
		get {return Lan ("UI_Char_Info_Title1");}
	}

	public static string UI_Char_Info_Title2
	{
		get {return Lan ("UI_Char_Info_Title2");}
	}

	public static string UI_Char_Info_Title3
	{
		get {return Lan ("UI_Char_Info_Title3");}
	}

	public static string UI_Char_Info_Title4
	{
		get {return Lan ("UI_Char_Info_Title4");}
	}

	public static string UI_Char_Info_Title5
	{
		get {return Lan ("UI_Char_Info_Title5");}
	}

	public static string UI_Char_Info_Title6
	{
		get {return Lan ("UI_Char_Info_Title6");}
	}

	public static string PVPGuessPrompt
	{
		get {return Lan ("PVPGuessPrompt");}
	}

	public static string UI_Char_Info_DoSuccess
	{
		get {return Lan ("UI_Char_Info_DoSuccess");}
	}

	public static string NotFindTarget
	{
		get {return Lan ("NotFindTarget");}
	}

	public static string SaveSuccess
	{
		get {return Lan ("SaveSuccess");}
	}

	public static string GuessQuery
	{
		get {return Lan ("GuessQuery");}
	}

	public static string UI_SuperPVP_No_Ready
	{
		get {return Lan ("UI_SuperPVP_No_Ready");}
	}

	/// <summary>
	/// Dragon, Tiger, Rosefinch and Redtortoise are four bare keys. Nothing here ties them to an
	/// index or enum value, so any mapping from a number to one of them belongs to the caller.
	/// </summary>
	public static string Dragon
	{
		get {return Lan ("Dragon");}
	}

	public static string Tiger
	{
		get {return Lan ("Tiger");}
	}

	public static string Rosefinch
	{
		get {return Lan ("Rosefinch");}
	}

	public static string Redtortoise
	{
		get {return Lan ("Redtortoise");}
	}

	public static string UI_TuiTu_CleanResult
	{
		get {return Lan ("UI_TuiTu_CleanResult");}
	}

	public static string UI_GuildActivity_Name
	{
		get {return Lan ("UI_GuildActivity_Name");}
	}

	/// <summary>
	/// The WARSITUATION keys are all upper case after the UI_ prefix. The literal's casing is kept
	/// exactly, so the properties and keys must stay in this form.
	/// </summary>
	public static string UI_WARSITUATION_CANCHALL
	{
		get {return Lan ("UI_WARSITUATION_CANCHALL");}
	}

	public static string UI_WARSITUATION_VICTOR
	{
		get {return Lan ("UI_WARSITUATION_VICTOR");}
	}

	public static string UI_WARSITUATION_FAIL
	{
		get {return Lan ("UI_WARSITUATION_FAIL");}
	}

	public static string UI_WAR_OFFLINERECORD
	{
		get {return Lan ("UI_WAR_OFFLINERECORD");}
	}

	/// <summary>
	/// Guessing, Challenging and Resting are independent getters. If a caller shows one per state,
	/// choosing the property is its job, as nothing here takes a state argument.
	/// </summary>
	public static string Guessing
	{
		get {return Lan ("Guessing");}
	}

	public static string Challenging
	{
		get {return Lan ("Challenging");}
	}

	public static string Resting
	{
		get {return Lan ("Resting");}
	}

	/// <summary>
	/// The login talk series runs from Content01 to Content35 with two-digit suffixes. Each is its
	/// own property, so a caller stepping through them by an index i must map i to a property
	/// itself, for example i = 7 to UI_LoginTalk_Content07.
	/// </summary>
	public static string UI_LoginTalk_Content01
	{
		get {return Lan ("UI_LoginTalk_Content01");}
	}

	public static string UI_LoginTalk_Content02
	{
		get {return Lan ("UI_LoginTalk_Content02");}
	}

	public static string UI_LoginTalk_Content03
	{
		get {return Lan ("UI_LoginTalk_Content03");}
	}

	public static string UI_LoginTalk_Content04
	{
		get {return Lan ("UI_LoginTalk_Content04");}
	}

	public static string UI_LoginTalk_Content05
	{
		get {return Lan ("UI_LoginTalk_Content05");}
	}

	public static string UI_LoginTalk_Content06
	{
		get {return Lan ("UI_LoginTalk_Content06");}
	}

	public static string UI_LoginTalk_Content07
	{
		get {return Lan ("UI_LoginTalk_Content07");}
	}

	/// <summary>
	/// The extra spaces inside this getter's braces are layout only. It behaves exactly like its
	/// numbered neighbours.
	/// </summary>
	public static string UI_LoginTalk_Content08
	{
		get { return Lan ("UI_LoginTalk_Content08"); }
	}

	public static string UI_LoginTalk_Content09
	{
		get {return Lan ("UI_LoginTalk_Content09");}
	}

	public static string UI_LoginTalk_Content10
	{
		get {return Lan ("UI_LoginTalk_Content10");}
	}

	public static string UI_LoginTalk_Content11
	{
		get {return Lan ("UI_LoginTalk_Content11");}
	}

	public static string UI_LoginTalk_Content12
	{
		get {return Lan ("UI_LoginTalk_Content12");}
	}

	public static string UI_LoginTalk_Content13
	{
		get {return Lan ("UI_LoginTalk_Content13");}
	}

	public static string UI_LoginTalk_Content14
	{
		get {return Lan ("UI_LoginTalk_Content14");}
	}
	
	/// <summary>
	/// The lines from Content15 onward follow the same pattern. Two-digit numbering keeps these
	/// names in numeric order when sorted as text, for example Content09 before Content10.
	/// </summary>
	public static string UI_LoginTalk_Content15
	{
		get {return Lan ("UI_LoginTalk_Content15");}
	}

	public static string UI_LoginTalk_Content16
	{
		get {return Lan ("UI_LoginTalk_Content16");}
	}

	public static string UI_LoginTalk_Content17
	{
		get {return Lan ("UI_LoginTalk_Content17");}
	}

	public static string UI_LoginTalk_Content18
	{
		get {return Lan ("UI_LoginTalk_Content18");}
	}

	public static string UI_LoginTalk_Content19
	{
		get {return Lan ("UI_LoginTalk_Content19");}
	}

	public static string UI_LoginTalk_Content20
	{
		get {return Lan ("UI_LoginTalk_Content20");}
	}

	public static string UI_LoginTalk_Content21
	{
		get { return Lan ("UI_LoginTalk_Content21"); }
	}

	public static string UI_LoginTalk_Content22
	{
		get {return Lan ("UI_LoginTalk_Content22");}
	}

	public static string UI_LoginTalk_Content23
	{
		get {return Lan ("UI_LoginTalk_Content23");}
	}

	public static string UI_LoginTalk_Content24
	{
		get {return Lan ("UI_LoginTalk_Content24");}
	}

	public static string UI_LoginTalk_Content25
	{
		get {return Lan ("UI_LoginTalk_Content25");}
	}

	public static string UI_LoginTalk_Content26
	{
		get {return Lan ("UI_LoginTalk_Content26");}
	}

	public static string UI_LoginTalk_Content27
	{
		get {return Lan ("UI_LoginTalk_Content27");}
	}

	public static string UI_LoginTalk_Content28
	{
		get {return Lan ("UI_LoginTalk_Content28");}
	}

	public static string UI_LoginTalk_Content29
	{
		get {return Lan ("UI_LoginTalk_Content29");}
	}

	public static string UI_LoginTalk_Content30
	{
		get {return Lan ("UI_LoginTalk_Content30");}
	}

	public static string UI_LoginTalk_Content31
	{
		get {return Lan ("UI_LoginTalk_Content31");}
	}

	public static string UI_LoginTalk_Content32
	{
		get {return Lan ("UI_LoginTalk_Content32");}
	}

	public static string UI_LoginTalk_Content33
	{
		get {return Lan ("UI_LoginTalk_Content33");}
	}

	public static string UI_LoginTalk_Content34
	{
		get {return Lan ("UI_LoginTalk_Content34");}
	}

	/// <summary>
	/// Content35 is the last of the login talk series declared here. Adding Content36 means adding
	/// another getter whose literal equals its name, and a key Lan can answer for.
	/// </summary>
	public static string UI_LoginTalk_Content35
	{
		get {return Lan ("UI_LoginTalk_Content35");}
	}
}
