public static partial class ConstString
{
    #region AGREEMENT

    /// <summary>
    /// Every property in this class is a read-only static getter that hands one string literal to
    /// Lan and returns whatever Lan gives back, unchanged. The getter does no null or empty check,
    /// so the caller receives exactly what Lan returns for a key, including for a key Lan does not
    /// know. Because the class is partial, these names share one member space with every other part
    /// of ConstString: declaring UI_Agreement_Quit again in another part would not compile.
    /// </summary>
    public static string UI_Agreement_Quit
    { get { return Lan("UI_Agreement_Quit"); } }
    #endregion
    #region ARENA
    /// <summary>
    /// Nothing is cached: each read of a property runs Lan again, so two reads may differ if
    /// whatever Lan consults changes between them. A caller that copies UI_Arena_Competition into
    /// its own field keeps the text from the moment of that copy and will not see later changes.
    /// </summary>
    public static string UI_Arena_Competition
    { get { return Lan("UI_Arena_Competition"); } }
    /// <summary>
    /// The key literal is spelled exactly like the property name. A rename refactoring changes the
    /// name but not the literal, so lookups keep working; editing the literal by hand changes which
    /// entry is fetched.
    /// </summary>
    public static string UI_Arena_King
    { get { return Lan("UI_Arena_King"); } }
    public static string UI_Arena_Season
    { get { return Lan("UI_Arena_Season"); } }
    #endregion


    #region ASSETLESS
    /// <summary>
    /// #region blocks only fold code in the editor and have no effect on compilation or lookup. A
    /// property can move between regions without changing its result; only the key string decides
    /// what Lan is asked for.
    /// </summary>
    public static string UI_StorConfirm
    { get { return Lan("UI_StorConfirm"); } }
    #endregion

    #region BUDUI
    /// <summary>
    /// The three Budui_Detail keys differ only in their last segment. Each getter is independent,
    /// so a fourth detail entry needs its own property with its own literal; nothing here builds
    /// the key from a suffix.
    /// </summary>
    public static string UI_Budui_Detail_Tech
    { get { return Lan("UI_Budui_Detail_Tech"); } }
    public static string UI_Budui_Detail_Retinue
    { get { return Lan("UI_Budui_Detail_Retinue"); } }
    public static string UI_Budui_Detail_Stone
    { get { return Lan("UI_Budui_Detail_Stone"); } }
    #endregion

    #region CHOICE
    /// <summary>
    /// This run of LoginTalk keys starts at 36 and goes without gaps to 50. The numbers are fixed
    /// in the literals and are not computed, so a caller wanting content by index must pick the
    /// property by name. Content 51 would need a new getter here.
    /// </summary>
    public static string UI_LoginTalk_Content36
    { get { return Lan("UI_LoginTalk_Content36"); } }
    public static string UI_LoginTalk_Content37
    { get { return Lan("UI_LoginTalk_Content37"); } }
    public static string UI_LoginTalk_Content38
    { get { return Lan("UI_LoginTalk_Content38"); } }
    public static string UI_LoginTalk_Content39
    { get { return Lan("UI_LoginTalk_Content39"); } }
    public static string UI_LoginTalk_Content40
    { get { return Lan("UI_LoginTalk_Content40"); } }
    public static string UI_LoginTalk_Content41
    { get { return Lan("UI_LoginTalk_Content41"); } }
    public static string UI_LoginTalk_Content42
    { get { return Lan("UI_LoginTalk_Content42"); } }
    public static string UI_LoginTalk_Content43
    { get { return Lan("UI_LoginTalk_Content43"); } }
    public static string UI_LoginTalk_Content44
    { get { return Lan("UI_LoginTalk_Content44"); } }
    public static string UI_LoginTalk_Content45
    { get { return Lan("UI_LoginTalk_Content45"); } }
    public static string UI_LoginTalk_Content46
    { get { return Lan("UI_LoginTalk_Content46"); } }
    public static string UI_LoginTalk_Content47
    { get { return Lan("UI_LoginTalk_Content47"); } }
    public static string UI_LoginTalk_Content48
    { get { return Lan("UI_LoginTalk_Content48"); } }
    public static string UI_LoginTalk_Content49
    { get { return Lan("UI_LoginTalk_Content49"); } }
    public static string UI_LoginTalk_Content50
    { get { return Lan("UI_LoginTalk_Content50"); } }
    #endregion

    #region DISPATCH
    /// <summary>
    /// This region holds keys with several prefixes (YellowBattle, JapanAgreement, Tech, ShopLaw).
    /// The grouping exists only in the source layout; each getter passes its own key and nothing
    /// else.
    /// </summary>
    public static string UI_YellowBattle_State
    { get { return Lan("UI_YellowBattle_State"); } }
    /// <summary>
    /// UI_JapanAgreement_OK and UI_JapanAgreement_Cancel are separate entries. This class gives no
    /// shared button text that either falls back to.
    /// </summary>
    public static string UI_JapanAgreement_OK
    { get { return Lan("UI_JapanAgreement_OK"); } }
    public static string UI_JapanAgreement_Cancel
    { get { return Lan("UI_JapanAgreement_Cancel"); } }
    public static string UI_JapanAgreement_Content
    { get { return Lan("UI_JapanAgreement_Content"); } }
    public static string UI_Tech_Upgrade
    { get { return Lan("UI_Tech_Upgrade"); } }
    public static string UI_ShopLaw
    { get { return Lan("UI_ShopLaw"); } }
    #endregion

    #region INHERIT
    /// <summary>
    /// The INHERIT block has fourteen keys: eight under UI_Inherit_Set_ and six under
    /// UI_Inherit_Input_. Both groups have their own ID, Tip, Text and Title keys.
    /// UI_Inherit_Set_Title and UI_Inherit_Input_Title are therefore distinct lookups, and a screen
    /// must read the group that matches it.
    /// </summary>
    public static string UI_Inherit_Set_Copy
    { get { return Lan("UI_Inherit_Set_Copy"); } }
    public static string UI_Inherit_Set_SetPassword
    { get { return Lan("UI_Inherit_Set_SetPassword"); } }
    public static string UI_Inherit_Set_ID
    { get { return Lan("UI_Inherit_Set_ID"); } }
    /// <summary>
    /// UI_Inherit_Set_Input and UI_Inherit_Set_InputConfirm are two separate keys, one for each of
    /// the paired fields. No comparison of what a user typed happens here; these getters only
    /// supply label text.
    /// </summary>
    public static string UI_Inherit_Set_Input
    { get { return Lan("UI_Inherit_Set_Input"); } }
    public static string UI_Inherit_Set_InputConfirm
    { get { return Lan("UI_Inherit_Set_InputConfirm"); } }
    public static string UI_Inherit_Set_Text
    { get { return Lan("UI_Inherit_Set_Text"); } }
    public static string UI_Inherit_Set_Tip
    { get { return Lan("UI_Inherit_Set_Tip"); } }
    public static string UI_Inherit_Set_Title
    { get { return Lan("UI_Inherit_Set_Title"); } }
    /// <summary>
    /// The Input_ group starts here. Its ID and Password keys sit beside the Set_ group's ID and
    /// SetPassword, but the names differ, so the two cannot be swapped.
    /// </summary>
    public static string UI_Inherit_Input_ID
    { get { return Lan("UI_Inherit_Input_ID"); } }
    public static string UI_Inherit_Input_Password
    { get { return Lan("UI_Inherit_Input_Password"); } }
    public static string UI_Inherit_Input_Tip
    { get { return Lan("UI_Inherit_Input_Tip"); } }
    public static string UI_Inherit_Input_Text
    { get { return Lan("UI_Inherit_Input_Text"); } }
    public static string UI_Inherit_Input_Title
    { get { return Lan("UI_Inherit_Input_Title"); } }
    public static string UI_Inherit_Input_OK
    { get { return Lan("UI_Inherit_Input_OK"); } }
    #endregion


    #region LIAOJIAO
    /// <summary>
    /// JoinCount and OurGuildInfo have no UI_ prefix. The literal is passed as given and no prefix
    /// is added, so the table entry must be named exactly "JoinCount" for this getter to find it.
    /// </summary>
    public static string JoinCount
    { get { return Lan("JoinCount"); } }
    public static string OurGuildInfo
    { get { return Lan("OurGuildInfo"); } }
    #endregion


    #region PARTYWAR
    /// <summary>
    /// The two PARTYWAR keys, Title and Desc, are read separately. Any joining of heading and body
    /// happens in the caller.
    /// </summary>
    public static string UI_GuildYellowBattleTitle
    { get { return Lan("UI_GuildYellowBattleTitle"); } }
    public static string UI_GuildYellowBattleDesc
    { get { return Lan("UI_GuildYellowBattleDesc"); } }
    #endregion


    #region SENDWAR
    /// <summary>
    /// The SENDWAR region is the densest dispatch block. Each getter maps to one key, and states
    /// such as NotTime, NotOpen and MapNotOpen are separate entries with no shared fallback.
    /// </summary>
    public static string UI_Dispatch_NotTime
    { get { return Lan("UI_Dispatch_NotTime"); } }
    public static string UI_Dispatch_NotOpen
    { get { return Lan("UI_Dispatch_NotOpen"); } }
    public static string UI_Dispatch_Selected
    { get { return Lan("UI_Dispatch_Selected"); } }
    public static string UI_Dispatch_NotSelect
    { get { return Lan("UI_Dispatch_NotSelect"); } }
    public static string UI_Dispatch_CurArea
    { get { return Lan("UI_Dispatch_CurArea"); } }
    public static string UI_Dispatch_TargetArea
    { get { return Lan("UI_Dispatch_TargetArea"); } }
    public static string UI_Dispatch_Auto
    { get { return Lan("UI_Dispatch_Auto"); } }
    /// <summary>
    /// Some keys in this region use "UI_Dispatch" with no underscore after it (RewardTitle,
    /// MapLimit, NoWarriors), others use "UI_Dispatch_". The literal must match the table exactly,
    /// so "UI_DispatchMapLimit" and "UI_Dispatch_MapLimit" would be two different lookups.
    /// </summary>
    public static string UI_DispatchRewardTitle
    { get { return Lan("UI_DispatchRewardTitle"); } }
    public static string UI_DispatchMapLimit
    { get { return Lan("UI_DispatchMapLimit"); } }
    public static string UI_DispatchNoWarriors
    { get { return Lan("UI_DispatchNoWarriors"); } }
    /// <summary>
    /// UI_Resource_Renown sits in this region though its prefix differs. Its result depends only on
    /// its key, not on where it appears in the file.
    /// </summary>
    public static string UI_Resource_Renown
    { get { return Lan("UI_Resource_Renown"); } }
    public static string UI_Dispatch_MapNotOpen
    { get { return Lan("UI_Dispatch_MapNotOpen"); } }
    /// <summary>
    /// UI_Dispatch_QuickMode, UI_Dispatch_AutoMode and UI_Dispatch_Auto above are three distinct
    /// keys. None of them falls back to another when an entry is missing.
    /// </summary>
    public static string UI_Dispatch_QuickMode
    { get { return Lan("UI_Dispatch_QuickMode"); } }
    public static string UI_Dispatch_AutoMode
    { get { return Lan("UI_Dispatch_AutoMode"); } }
    public static string UI_Dispatch_Leave
    { get { return Lan("UI_Dispatch_Leave"); } }
    public static string UI_Dispatch_Progress
    { get { return Lan("UI_Dispatch_Progress"); } }
    public static string UI_Dispatch_EventRecord
    { get { return Lan("UI_Dispatch_EventRecord"); } }
    public static string UI_Dispatch_EventList
    { get { return Lan("UI_Dispatch_EventList"); } }
    public static string UI_Dispatch_GoEvent
    { get { return Lan("UI_Dispatch_GoEvent"); } }
    public static string UI_Dispatch_EventDesc
    { get { return Lan("UI_Dispatch_EventDesc"); } }
    #endregion


    #region TEAM
    /// <summary>
    /// CanInvite and CannotInvite form a pair of separate entries. This class only supplies both
    /// texts; choosing which one to show is left to the caller.
    /// </summary>
    public static string CanInvite
    { get { return Lan("CanInvite"); } }
    public static string CannotInvite
    { get { return Lan("CannotInvite"); } }
    /// <summary>
    /// LeftTime and InviteCDTime return text only. No time value is read or formatted here, so any
    /// numbers shown with them are combined outside this class.
    /// </summary>
    public static string LeftTime
    { get { return Lan("LeftTime"); } }
    public static string InviteCDTime
    { get { return Lan("InviteCDTime"); } }
    public static string Human
    { get { return Lan("Human"); } }
    /// <summary>
    /// UI_Dispatch_SelectedConfirm and UI_Dispatch_NotFinishEventTime keep the Dispatch prefix but
    /// sit in the TEAM region. Moving them would change nothing at runtime.
    /// </summary>
    public static string UI_Dispatch_SelectedConfirm
    { get { return Lan("UI_Dispatch_SelectedConfirm"); } }
    public static string UI_Dispatch_NotFinishEventTime
    { get { return Lan("UI_Dispatch_NotFinishEventTime"); } }
    public static string CardBrowseBtn04
    { get { return Lan("CardBrowseBtn04"); } }
    #endregion


    #region UI_Guild
    public static string UI_Guild_NameDesc
    { get { return Lan("UI_Guild_NameDesc"); } }
    public static string UI_Guild_Create
    { get { return Lan("UI_Guild_Create"); } }
    #endregion


    #region UI_HANDSET
    /// <summary>
    /// UI_Config_Btn01 to UI_Config_Btn06 form a gap-free numbered run, zero-padded to two digits.
    /// A seventh entry would need its own property, and its literal would need the same padding to
    /// match the pattern.
    /// </summary>
    public static string UI_Config_Btn01
    { get { return Lan("UI_Config_Btn01"); } }
    public static string UI_Config_Btn02
    { get { return Lan("UI_Config_Btn02"); } }
    public static string UI_Config_Btn03
    { get { return Lan("UI_Config_Btn03"); } }
    public static string UI_Config_Btn04
    { get { return Lan("UI_Config_Btn04"); } }
    public static string UI_Config_Btn05
    { get { return Lan("UI_Config_Btn05"); } }
    public static string UI_Config_Btn06
    { get { return Lan("UI_Config_Btn06"); } }
    #endregion


    #region UI_MAIN
    /// <summary>
    /// UI_AdvStar_HasChallenge opens a mixed region: battle pause and resume texts, then Tech
    /// texts. Each is fetched independently.
    /// </summary>
    public static string UI_AdvStar_HasChallenge
    { get { return Lan("UI_AdvStar_HasChallenge"); } }
    /// <summary>
    /// Pause and resume each have a Confirm key and a Btn key, four entries in all, so a dialog and
    /// its button can show different wording.
    /// </summary>
    public static string UI_Battle_PauseConfirm
    { get { return Lan("UI_Battle_PauseConfirm"); } }
    public static string UI_Battle_ResumeConfirm
    { get { return Lan("UI_Battle_ResumeConfirm"); } }
    public static string UI_Battle_PauseBtn
    { get { return Lan("UI_Battle_PauseBtn"); } }
    public static string UI_Battle_ResumeBtn
    { get { return Lan("UI_Battle_ResumeBtn"); } }
    /// <summary>
    /// The literal keeps the lowercase "reset" exactly as the property name has it. The key passed
    /// is that spelling and no case is changed here.
    /// </summary>
    public static string UI_Tech_reset
    { get { return Lan("UI_Tech_reset"); } }
    /// <summary>
    /// The Thailand descriptions run Desc1 to Desc3 as three fixed keys. A caller that shows them
    /// in order must read each property itself.
    /// </summary>
    public static string UI_Tech_Thailand_Desc1
    { get { return Lan("UI_Tech_Thailand_Desc1"); } }
    public static string UI_Tech_Thailand_Desc2
    { get { return Lan("UI_Tech_Thailand_Desc2"); } }
    public static string UI_Tech_Thailand_Desc3
    { get { return Lan("UI_Tech_Thailand_Desc3"); } }
    #endregion



    #region UI_FACEBOOK
    /// <summary>
    /// The Facebook block has six keys: Button1 to Button4, Desc and Title. Each is its own lookup
    /// with no shared prefix handling.
    /// </summary>
    public static string UI_Facebook_Button1
    { get { return Lan("UI_Facebook_Button1"); } }
    public static string UI_Facebook_Button2
    { get { return Lan("UI_Facebook_Button2"); } }
    public static string UI_Facebook_Button3
    { get { return Lan("UI_Facebook_Button3"); } }
    public static string UI_Facebook_Button4
    { get { return Lan("UI_Facebook_Button4"); } }
    public static string UI_Facebook_Desc
    { get { return Lan("UI_Facebook_Desc"); } }
    public static string UI_Facebook_Title
    { get { return Lan("UI_Facebook_Title"); } }
    #endregion

    #region UI_GENERAL_DETAIL
    /// <summary>
    /// The four UI_Additional_ keys (Force, Intelligence, Strength, Morale) are separate labels.
    /// Any attribute value shown next to them comes from outside this class.
    /// </summary>
    public static string UI_Additional_Force
    { get { return Lan("UI_Additional_Force"); } }
    public static string UI_Additional_Intelligence
    { get { return Lan("UI_Additional_Intelligence"); } }
    public static string UI_Additional_Strength
    { get { return Lan("UI_Additional_Strength"); } }
    public static string UI_Additional_Morale
    { get { return Lan("UI_Additional_Morale"); } }
    #endregion

    #region UI_SIXCUP
    /// <summary>
    /// UI_SIXCUP is the largest region, with thirty-one properties. All of them follow the same
    /// single-call pattern, so adding or removing one affects no other.
    /// </summary>
    public static string UI_CupTeam_GamePoint
    { get { return Lan("UI_CupTeam_GamePoint"); } }
    public static string UI_CupTeam_MyRank
    { get { return Lan("UI_CupTeam_MyRank"); } }
    public static string UI_CupTeam_Name
    { get { return Lan("UI_CupTeam_Name"); } }
    public static string UI_CupTeam_Rank
    { get { return Lan("UI_CupTeam_Rank"); } }
    public static string UI_CupTeam_Role
    { get { return Lan("UI_CupTeam_Role"); } }
    public static string UI_CupTeam_BuZhen
    { get { return Lan("UI_CupTeam_BuZhen"); } }
    public static string UI_CupTeam_Fight
    { get { return Lan("UI_CupTeam_Fight"); } }
    /// <summary>
    /// UI_CupTeam_Base_Title1 to UI_CupTeam_Base_Title4 form one numbered run. The Guess_Title run
    /// below is a separate series with its own numbering.
    /// </summary>
    public static string UI_CupTeam_Base_Title1
    { get { return Lan("UI_CupTeam_Base_Title1"); } }
    public static string UI_CupTeam_Base_Title2
    { get { return Lan("UI_CupTeam_Base_Title2"); } }
    public static string UI_CupTeam_Base_Title3
    { get { return Lan("UI_CupTeam_Base_Title3"); } }
    public static string UI_CupTeam_Base_Title4
    { get { return Lan("UI_CupTeam_Base_Title4"); } }
    public static string UI_CupTeam_LeaveMsg
    { get { return Lan("UI_CupTeam_LeaveMsg"); } }
    public static string UI_CupTeam_TeamMembers
    { get { return Lan("UI_CupTeam_TeamMembers"); } }
    /// <summary>
    /// UI_CupTeam_LeaveMsg_Default is a separate key from UI_CupTeam_LeaveMsg. This class never
    /// substitutes one for the other, so any fallback to the default text is the caller's choice.
    /// </summary>
    public static string UI_CupTeam_LeaveMsg_Default
    { get { return Lan("UI_CupTeam_LeaveMsg_Default"); } }
    public static string UI_CupTeam_Notice01
    { get { return Lan("UI_CupTeam_Notice01"); } }
    public static string UI_CupTeam_Notice02
    { get { return Lan("UI_CupTeam_Notice02"); } }
    /// <summary>
    /// Guess_Title1 to Guess_Title6 appear here and Guess_Title7 near the end of the region. Order
    /// in the file has no effect, so all seven are reachable the same way.
    /// </summary>
    public static string UI_CupTeam_Guess_Title1
    { get { return Lan("UI_CupTeam_Guess_Title1"); } }
    public static string UI_CupTeam_Guess_Title2
    { get { return Lan("UI_CupTeam_Guess_Title2"); } }
    public static string UI_CupTeam_Guess_Title3
    { get { return Lan("UI_CupTeam_Guess_Title3"); } }
    public static string UI_CupTeam_Guess_Title4
    { get { return Lan("UI_CupTeam_Guess_Title4"); } }
    public static string UI_CupTeam_Guess_Title5
    { get { return Lan("UI_CupTeam_Guess_Title5"); } }
    public static string UI_CupTeam_Guess_Title6
    { get { return Lan("UI_CupTeam_Guess_Title6"); } }
    public static string UI_CupTeam_Guess_ChooseTeam
    { get { return Lan("UI_CupTeam_Guess_ChooseTeam"); } }
    public static string UI_CupTeam_Guess_ChooseMoney
    { get { return Lan("UI_CupTeam_Guess_ChooseMoney"); } }
    /// <summary>
    /// UI_CupTeam_Replay and UI_CupTeam_ReplayBtn further down are two different keys, so a title
    /// and a button can differ.
    /// </summary>
    public static string UI_CupTeam_Replay
    { get { return Lan("UI_CupTeam_Replay"); } }
    public static string UI_CupTeam_TeamInfo
    { get { return Lan("UI_CupTeam_TeamInfo"); } }
    public static string UI_CupTeam_PlayerInfo
    { get { return Lan("UI_CupTeam_PlayerInfo"); } }
    public static string UI_CupTeam_Challenge
    { get { return Lan("UI_CupTeam_Challenge"); } }
    public static string UI_CupTeam_Record_Loading
    { get { return Lan("UI_CupTeam_Record_Loading"); } }
    public static string UI_CupTeam_ReplayBtn
    { get { return Lan("UI_CupTeam_ReplayBtn"); } }
    /// <summary>
    /// Guess_Title7 completes the Guess_Title series even though it sits after ReplayBtn. Lookup
    /// uses the key only, never the position.
    /// </summary>
    public static string UI_CupTeam_Guess_Title7
    { get { return Lan("UI_CupTeam_Guess_Title7"); } }
    #endregion

    #region UI_LOGIN2
    public static string UI_Login_AreaName
    { get { return Lan("UI_Login_AreaName"); } }
    #endregion

    #region UI_KAKAO
    /// <summary>
    /// The UI_KAKAO region groups keys by sub-prefix: RANK, INVITE, PROMPT, RANKING, the bare
    /// KAKAO_ prefix, CONFIG, FLAUNT and ERROR. Getters with the same ending but different
    /// sub-prefixes hit different entries.
    /// </summary>
    public static string UI_KAKAORANK_ZHANLI
    { get { return Lan("UI_KAKAORANK_ZHANLI"); } }
    public static string UI_KAKAORANK_GAMERANK
    { get { return Lan("UI_KAKAORANK_GAMERANK"); } }
    public static string UI_KAKAORANK_GAMETITLERANK
    { get { return Lan("UI_KAKAORANK_GAMETITLERANK"); } }
    public static string UI_KAKAORANK_GAMETITLEHEAD
    { get { return Lan("UI_KAKAORANK_GAMETITLEHEAD"); } }
    public static string UI_KAKAORANK_GAMETITLEROLENAME
    { get { return Lan("UI_KAKAORANK_GAMETITLEROLENAME"); } }
    public static string UI_KAKAORANK_GAMEZHANLI
    { get { return Lan("UI_KAKAORANK_GAMEZHANLI"); } }

    public static string UI_KAKAORANK_FRIENDVALUE
    { get { return Lan("UI_KAKAORANK_FRIENDVALUE"); } }
    public static string UI_KAKAORANK_LEFTSENDTIMES
    { get { return Lan("UI_KAKAORANK_LEFTSENDTIMES"); } }
    public static string UI_KAKAORANK_SDKTITLEHEAD
    { get { return Lan("UI_KAKAORANK_SDKTITLEHEAD"); } }
    public static string UI_KAKAORANK_SDKTITLENICKNAME
    { get { return Lan("UI_KAKAORANK_SDKTITLENICKNAME"); } }
    /// <summary>
    /// The key ends in "FRIENDVALU", matching the property name letter for letter. Lookup uses that
    /// exact spelling, so the table entry must carry the same ending.
    /// </summary>
    public static string UI_KAKAORANK_SDKTITLEFRIENDVALU
    { get { return Lan("UI_KAKAORANK_SDKTITLEFRIENDVALU"); } }
    public static string UI_KAKAORANK_LEFTGETTIMES
    { get { return Lan("UI_KAKAORANK_LEFTGETTIMES"); } }
    public static string UI_KAKAORANK_SDKTITLERANK
    { get { return Lan("UI_KAKAORANK_SDKTITLERANK"); } }
    public static string UI_KAKAORANK_TABKAKAORANK
    { get { return Lan("UI_KAKAORANK_TABKAKAORANK"); } }
    public static string UI_KAKAORANK_TABGAMERANK
    { get { return Lan("UI_KAKAORANK_TABGAMERANK"); } }
    public static string UI_KAKAORANK_REDEEM
    { get { return Lan("UI_KAKAORANK_REDEEM"); } }
    public static string UI_KAKAORANK_INVITE
    { get { return Lan("UI_KAKAORANK_INVITE"); } }
    public static string UI_KAKAORANK_GIVE
    { get { return Lan("UI_KAKAORANK_GIVE"); } }
    /// <summary>
    /// UI_KAKAORANK_GET, UI_KAKAORANK_RECEIVE and UI_KAKAORANKING_GET below are three distinct
    /// keys. RANK_ and RANKING_ are not interchangeable.
    /// </summary>
    public static string UI_KAKAORANK_GET
    { get { return Lan("UI_KAKAORANK_GET"); } }
    public static string UI_KAKAORANK_RECEIVE
    { get { return Lan("UI_KAKAORANK_RECEIVE"); } }
    public static string UI_KAKAORANK_FIGHT
    { get { return Lan("UI_KAKAORANK_FIGHT"); } }


    public static string UI_KAKAOINVITE_HEAD
    { get { return Lan("UI_KAKAOINVITE_HEAD"); } }
    public static string UI_KAKAOINVITE_NICKNAME
    { get { return Lan("UI_KAKAOINVITE_NICKNAME"); } }
    public static string UI_KAKAOINVITE_REWARDTITLE
    { get { return Lan("UI_KAKAOINVITE_REWARDTITLE"); } }
    public static string UI_KAKAOINVITE_INVITE
    { get { return Lan("UI_KAKAOINVITE_INVITE"); } }
    public static string UI_KAKAOINVITE_ACCINVITENUM
    { get { return Lan("UI_KAKAOINVITE_ACCINVITENUM"); } }
    public static string UI_KAKAOINVITE_RECEIVE
    { get { return Lan("UI_KAKAOINVITE_RECEIVE"); } }
    public static string UI_KAKAOINVITE_ACCINVITE
    { get { return Lan("UI_KAKAOINVITE_ACCINVITE"); } }
    public static string UI_KAKAOINVITE_REWARD
    { get { return Lan("UI_KAKAOINVITE_REWARD"); } }

    /// <summary>
    /// The PROMPT keys come in FAIL and SUCC pairs for REQ, INVITE, REQGIFT and GETGIFT, and the
    /// SENDGIFT pair sits in UI_NEWKAKAO. Picking the success or failure text is the caller's job,
    /// since these getters take no result flag.
    /// </summary>
    public static string UI_KAKAOPROMPT_REQFAIL
    { get { return Lan("UI_KAKAOPROMPT_REQFAIL"); } }
    public static string UI_KAKAOPROMPT_INVITEFAIL
    { get { return Lan("UI_KAKAOPROMPT_INVITEFAIL"); } }
    public static string UI_KAKAOPROMPT_REQGIFTFAIL
    { get { return Lan("UI_KAKAOPROMPT_REQGIFTFAIL"); } }
    public static string UI_KAKAOPROMPT_GETGIFTFAIL
    { get { return Lan("UI_KAKAOPROMPT_GETGIFTFAIL"); } }
    public static string UI_KAKAOPROMPT_REQSUCC
    { get { return Lan("UI_KAKAOPROMPT_REQSUCC"); } }
    public static string UI_KAKAOPROMPT_INVITESUCC
    { get { return Lan("UI_KAKAOPROMPT_INVITESUCC"); } }
    public static string UI_KAKAOPROMPT_REQGIFTSUCC
    { get { return Lan("UI_KAKAOPROMPT_REQGIFTSUCC"); } }
    public static string UI_KAKAOPROMPT_GETGIFTSUCC
    { get { return Lan("UI_KAKAOPROMPT_GETGIFTSUCC"); } }

    public static string UI_KAKAORANKING_SEND
    { get { return Lan("UI_KAKAORANKING_SEND"); } }
    public static string UI_KAKAORANKING_REQUIRE
    { get { return Lan("UI_KAKAORANKING_REQUIRE"); } }
    public static string UI_KAKAORANKING_GET
    { get { return Lan("UI_KAKAORANKING_GET"); } }

    public static string UI_KAKAOFLAUNT_BUTTON
    { get { return Lan("UI_KAKAOFLAUNT_BUTTON"); } }
    public static string UI_KAKAOFIGHT_PROMPT
    { get { return Lan("UI_KAKAOFIGHT_PROMPT"); } }

    /// <summary>
    /// The bare UI_KAKAO_ prefix differs from UI_KAKAOCONFIG_ and the others. For example,
    /// UI_KAKAO_UNREGISTER and UI_KAKAOCONFIG_UNREGISTER are two separate entries.
    /// </summary>
    public static string UI_KAKAO_DEFAULT
    { get { return Lan("UI_KAKAO_DEFAULT"); } }
    public static string UI_KAKAO_REFUSE
    { get { return Lan("UI_KAKAO_REFUSE"); } }
    public static string UI_KAKAO_SETBLOCK
    { get { return Lan("UI_KAKAO_SETBLOCK"); } }
    public static string UI_KAKAO_UNREGISTER
    { get { return Lan("UI_KAKAO_UNREGISTER"); } }
    public static string UI_KAKAO_FLAUNT_FIGHT
    { get { return Lan("UI_KAKAO_FLAUNT_FIGHT"); } }
    public static string UI_KAKAO_FLAUNT_CARD
    { get { return Lan("UI_KAKAO_FLAUNT_CARD"); } }
    public static string UI_KAKAO_FLAUNT_ARENA
    { get { return Lan("UI_KAKAO_FLAUNT_ARENA"); } }
    /// <summary>
    /// UI_KAKAO_RECOVERY has an underscore before RECOVERY. UI_KAKAORECOVERYSUCC and
    /// UI_KAKAORECOVERYFAIL in UI_NEWKAKAO do not, so they are different keys.
    /// </summary>
    public static string UI_KAKAO_RECOVERY
    { get { return Lan("UI_KAKAO_RECOVERY"); } }
    public static string UI_KAKAO_REQUIREGIFT
    { get { return Lan("UI_KAKAO_REQUIREGIFT"); } }
    public static string UI_KAKAO_FLAUNT_QUERY
    { get { return Lan("UI_KAKAO_FLAUNT_QUERY"); } }


    /// <summary>
    /// UI_KAKAOCONFIG_QUIT and UI_KAKAOCONFIG_PREQUIT in UI_NEWKAKAO are separate entries. Which
    /// one is shown at which step is decided by the caller.
    /// </summary>
    public static string UI_KAKAOCONFIG_QUIT
    { get { return Lan("UI_KAKAOCONFIG_QUIT"); } }
    public static string UI_KAKAOCONFIG_UNREGISTER
    { get { return Lan("UI_KAKAOCONFIG_UNREGISTER"); } }
    public static string UI_KAKAOCONFIG_PERSONAL
    { get { return Lan("UI_KAKAOCONFIG_PERSONAL"); } }
    public static string UI_KAKAOCONFIG_PROTOCOL
    { get { return Lan("UI_KAKAOCONFIG_PROTOCOL"); } }
    public static string UI_KAKAOCONFIG_SUPPORT
    { get { return Lan("UI_KAKAOCONFIG_SUPPORT"); } }
    public static string UI_KAKAOCONFIG_DETAIL
    { get { return Lan("UI_KAKAOCONFIG_DETAIL"); } }
    public static string UI_KAKAOCONFIG_GIFT
    { get { return Lan("UI_KAKAOCONFIG_GIFT"); } }
    public static string UI_KAKAOCONFIG_NUMBER
    { get { return Lan("UI_KAKAOCONFIG_NUMBER"); } }
    public static string UI_KAKAOCONFIG_BLOCK
    { get { return Lan("UI_KAKAOCONFIG_BLOCK"); } }



    public static string UI_KAKAOFLAUNT_TITLE
    { get { return Lan("UI_KAKAOFLAUNT_TITLE"); } }
    public static string UI_KAKAOFLAUNT_READING
    { get { return Lan("UI_KAKAOFLAUNT_READING"); } }
    public static string UI_KAKAOFLAUNT_LIST
    { get { return Lan("UI_KAKAOFLAUNT_LIST"); } }

    /// <summary>
    /// The ERROR keys carry fixed numbers in their literals: 1, 2, 3, 4, 7, 8, 16, 18 and 23, plus
    /// NONE. No key is built from a code at runtime, so code that turns a numeric result into text
    /// must map it to one of these properties itself. A value such as 5 has no getter in this
    /// class.
    /// </summary>
    public static string UI_KAKAOERROR_1
    { get { return Lan("UI_KAKAOERROR_1"); } }
    public static string UI_KAKAOERROR_2
    { get { return Lan("UI_KAKAOERROR_2"); } }
    public static string UI_KAKAOERROR_3
    { get { return Lan("UI_KAKAOERROR_3"); } }
    public static string UI_KAKAOERROR_4
    { get { return Lan("UI_KAKAOERROR_4"); } }
    public static string UI_KAKAOERROR_7
    { get { return Lan("UI_KAKAOERROR_7"); } }
    public static string UI_KAKAOERROR_8
    { get { return Lan("UI_KAKAOERROR_8"); } }
    public static string UI_KAKAOERROR_16
    { get { return Lan("UI_KAKAOERROR_16"); } }
    public static string UI_KAKAOERROR_18
    { get { return Lan("UI_KAKAOERROR_18"); } }
    public static string UI_KAKAOERROR_23
    { get { return Lan("UI_KAKAOERROR_23"); } }
    public static string UI_KAKAOERROR_NONE
    { get { return Lan("UI_KAKAOERROR_NONE"); } }

    /// <summary>
    /// The N-prefixed keys (N14, N17, N31, N32, N4002, N4003, N4005) are distinct from the plain
    /// numbered ones. UI_KAKAOERROR_N14 and a key ending in _14 would be two different lookups.
    /// </summary>
    public static string UI_KAKAOERROR_N14
    { get { return Lan("UI_KAKAOERROR_N14"); } }
    public static string UI_KAKAOERROR_N17
    { get { return Lan("UI_KAKAOERROR_N17"); } }
    public static string UI_KAKAOERROR_N31
    { get { return Lan("UI_KAKAOERROR_N31"); } }
    public static string UI_KAKAOERROR_N32
    { get { return Lan("UI_KAKAOERROR_N32"); } }
    public static string UI_KAKAOERROR_N4002
    { get { return Lan("UI_KAKAOERROR_N4002"); } }
    public static string UI_KAKAOERROR_N4003
    { get { return Lan("UI_KAKAOERROR_N4003"); } }
    public static string UI_KAKAOERROR_N4005
    { get { return Lan("UI_KAKAOERROR_N4005"); } }

    /// <summary>
    /// UI_KAKAOFLAUNT_URL goes through the same Lan call as the display texts. The getter does not
    /// check the form of what comes back.
    /// </summary>
    public static string UI_KAKAOFLAUNT_URL
    { get { return Lan("UI_KAKAOFLAUNT_URL"); } }
    #endregion

    #region UI_NEWKAKAO
    /// <summary>
    /// RT_FriendValueKK and Prompt_FriendValueKK use their own prefixes rather than UI_. The
    /// literals are passed unchanged, like every other key here.
    /// </summary>
    public static string RT_FriendValueKK
    { get { return Lan("RT_FriendValueKK"); } }
    public static string Prompt_FriendValueKK
    { get { return Lan("Prompt_FriendValueKK"); } }

    /// <summary>
    /// UI_KAKAOSELECT_KAKAO has its own SELECT sub-prefix and no counterpart in the UI_KAKAO region
    /// above. It is a single independent lookup.
    /// </summary>
    public static string UI_KAKAOSELECT_KAKAO
    { get { return Lan("UI_KAKAOSELECT_KAKAO"); } }
    public static string UI_KAKAOPROMPT_SENDGIFTSUCC
    { get { return Lan("UI_KAKAOPROMPT_SENDGIFTSUCC"); } }
    public static string UI_KAKAOPROMPT_SENDGIFTFAIL
    { get { return Lan("UI_KAKAOPROMPT_SENDGIFTFAIL"); } }

    public static string UI_KAKAOCONFIG_PREQUIT
    { get { return Lan("UI_KAKAOCONFIG_PREQUIT"); } }
    public static string UI_KAKAOCONFIG_UNREGISTERSUCC
    { get { return Lan("UI_KAKAOCONFIG_UNREGISTERSUCC"); } }
    public static string UI_KAKAOCONFIG_UNREGISTERFAIL
    { get { return Lan("UI_KAKAOCONFIG_UNREGISTERFAIL"); } }
    public static string UI_KAKAORECOVERYSUCC
    { get { return Lan("UI_KAKAORECOVERYSUCC"); } }
    public static string UI_KAKAORECOVERYFAIL
    { get { return Lan("UI_KAKAORECOVERYFAIL"); } }

    public static string UI_KAKAOINVITE_PROMPT
    { get { return Lan("UI_KAKAOINVITE_PROMPT"); } }


    #endregion

    #region UI_LOGIN
    /// <summary>
    /// UI_Login_Version returns a text entry through Lan. It does not read any build or assembly
    /// version from the runtime, so any version number shown beside it comes from elsewhere.
    /// </summary>
    public static string UI_Login_Version
    { get { return Lan("UI_Login_Version"); } }
    #endregion

    #region UI_PET
    /// <summary>
    /// UI_CARD_STONELIMIT sits alone under UI_PET. Its key uses a CARD prefix that no other getter
    /// in this class shares.
    /// </summary>
    public static string UI_CARD_STONELIMIT
    { get { return Lan("UI_CARD_STONELIMIT"); } }
    #endregion
    #region UI_WEAPON
    /// <summary>
    /// The UI_WEAPON region also holds keys without the UI_Weapon prefix: AssetAddTitle13,
    /// AssetAddTitle14, BUY_FIVE_CARDS and LOTTERYUNFINISH. Each is looked up exactly as spelled.
    /// </summary>
    public static string UI_Weapon_Zhanli
    { get { return Lan("UI_Weapon_Zhanli"); } }
    public static string UI_Weapon_Type
    { get { return Lan("UI_Weapon_Type"); } }
    /// <summary>
    /// AssetAddTitle13 and AssetAddTitle14 continue a numbered series with no earlier members in
    /// this class. Other numbers would need their own properties.
    /// </summary>
    public static string AssetAddTitle13
    { get { return Lan("AssetAddTitle13"); } }
    public static string AssetAddTitle14
    { get { return Lan("AssetAddTitle14"); } }
    public static string BUY_FIVE_CARDS
    { get { return Lan("BUY_FIVE_CARDS"); } }
    public static string LOTTERYUNFINISH
    { get { return Lan("LOTTERYUNFINISH"); } }
    public static string UI_Weapon_DecomposeDesc
    { get { return Lan("UI_Weapon_DecomposeDesc"); } }
    /// <summary>
    /// UI_Weapon_MaxSelectOnce and UI_Weapon_AutoSelectFail supply message text only. No selection
    /// count or limit is enforced here.
    /// </summary>
    public static string UI_Weapon_MaxSelectOnce
    { get { return Lan("UI_Weapon_MaxSelectOnce"); } }
    public static string UI_Weapon_Add
    { get { return Lan("UI_Weapon_Add"); } }
    public static string UI_Weapon_AutoSelectFail
    { get { return Lan("UI_Weapon_AutoSelectFail"); } }
    /// <summary>
    /// UI_Weapon_CurLevel, UI_Weapon_NextLevel and UI_Weapon_MaxLevel are three separate labels.
    /// Choosing MaxLevel over NextLevel when no further level exists is left to the caller.
    /// </summary>
    public static string UI_Weapon_CurLevel
    { get { return Lan("UI_Weapon_CurLevel"); } }
    public static string UI_Weapon_NextLevel
    { get { return Lan("UI_Weapon_NextLevel"); } }
    public static string UI_Weapon_NoWeapon
    { get { return Lan("UI_Weapon_NoWeapon"); } }
    public static string UI_Weapon_MaxLevel
    { get { return Lan("UI_Weapon_MaxLevel"); } }
    public static string UI_Weapon_Title_Upgrade
    { get { return Lan("UI_Weapon_Title_Upgrade"); } }
    /// <summary>
    /// UI_Weapon_Notice_Success and UI_Weapon_Notice_Fail are a pair like the PROMPT keys. The
    /// getter takes no outcome, so the caller picks which one to read.
    /// </summary>
    public static string UI_Weapon_Notice_Success
    { get { return Lan("UI_Weapon_Notice_Success"); } }
    public static string UI_Weapon_Notice_Fail
    { get { return Lan("UI_Weapon_Notice_Fail"); } }
    #endregion
}
