/*
 * Exposes read-only static string properties on the partial class ConstString. Each getter hands
 * one fixed key to Lan and returns the result unchanged. The key inside each getter is spelled the
 * same as the property that holds it, so callers write a member such as ConstString.UI_Mail_Full
 * instead of repeating raw key text wherever it is used. No state is kept here: each read runs Lan
 * again, and the properties can be read in any order with no setup step required by this code.
 */
using UnityEngine;

public static partial class ConstString
{
    /// <summary>
    /// Reading this property calls Lan with "UI_Card_Detail_Title01" and returns that result. It is
    /// a getter rather than a stored field, so two reads make two Lan calls and pick up any change
    /// in what Lan returns between them.
    /// </summary>
    public static string UI_Card_Detail_Title01
    {
        get { return Lan("UI_Card_Detail_Title01");  }
    }

    /// <summary>
    /// The trailing 02 is part of the literal key, not a number computed from Title01, so the two
    /// titles can be edited or removed independently.
    /// </summary>
    public static string UI_Card_Detail_Title02
    {
        get { return Lan("UI_Card_Detail_Title02");  }
    }

    /// <summary>
    /// When renaming a property, keep its key in step by hand. A rename updates the property and
    /// its callers but leaves the string literal in the getter untouched, so name and key would
    /// silently stop matching.
    /// </summary>
    public static string UI_GuildKillNum
    {
        get { return Lan("UI_GuildKillNum"); }
    }

    public static string UI_GuildTerminate
    {
        // Whatever Lan returns, including null or an empty string, passes straight through. This
        // getter adds no fallback text, so callers that format, measure or display the result must
        // handle those cases themselves.
        get { return Lan("UI_GuildTerminate"); }
    }

    public static string UI_GuildReward
    {
        // UI_GuildReward and the UI_GuildReward* entries below share a prefix but are separate
        // literals. Changing one key does not affect the others, and none is built from another by
        // concatenation.
        get { return Lan("UI_GuildReward"); }
    }

    public static string UI_GuildRewardExtra
    {
        get { return Lan("UI_GuildRewardExtra"); }
    }

    public static string UI_GuildRewardGongxian
    {
        get { return Lan("UI_GuildRewardGongxian"); }
    }

    public static string UI_GuildRewardRongyu
    {
        get { return Lan("UI_GuildRewardRongyu"); }
    }

    /// <summary>
    /// The property is static with only a get accessor, so callers cannot assign it. Changing the
    /// displayed text means changing what Lan returns for this key, not editing this class.
    /// </summary>
    public static string UI_Global_Gongxian
    {
        get { return Lan("UI_Global_Gongxian");  }
    }

    public static string UI_Global_Rongyu
    {
        get { return Lan("UI_Global_Rongyu");  }
    }

    public static string UI_Activity_JoinZhanli
    {
        get { return Lan("UI_Activity_JoinZhanli");  }
    }

    public static string UI_Arena_RecordNotice01
    {
        // The two Arena record notices differ only in their final digits. Callers choose one by
        // name when the code is written, because nothing here selects between them from a number
        // at run time.
        get { return Lan("UI_Arena_RecordNotice01"); }
    }

    public static string UI_Arena_RecordNotice02
    {
        get { return Lan("UI_Arena_RecordNotice02"); }
    }

    public static string UI_CharInfoFight
    {
        get { return Lan("UI_CharInfoFight");  }
    }                                         

    public static string UI_GlobalWar_Rank
    {
        get { return Lan("UI_GlobalWar_Rank");  }
    }                     

    public static string UI_CardOpreation_AdvStart
    {
        // The characters of this key must match the property name exactly as they stand. Editing
        // only the name or only the literal leaves them out of step, and the getter keeps passing
        // the old text.
        get { return Lan("UI_CardOpreation_AdvStart"); }
    }

    public static string RT_GlobalContribution
    {
        // RT_-prefixed keys take the same path as UI_ ones. The prefix is only part of the literal
        // and changes nothing about how the value is fetched.
        get { return Lan("RT_GlobalContribution"); }
    }

    public static string UI_Robot_PrmoptCost
    {
        get { return Lan("UI_Robot_PrmoptCost"); }
    }

    public static string RT_Fanxian
    {
        get { return Lan("RT_Fanxian"); }
    }

    public static string RT_Mail
    {
        // This entry uses the same single Lan call as its neighbours; the property name is what
        // callers see, and the literal is what Lan receives.
        get { return Lan("RT_Mail"); }
    }

    #region 新好友功能

    public static string FRIENDLIST         // 好友列表
    {
        // Upper-case keys are passed exactly as written. The getter changes no letters, so
        // FRIENDLIST and a differently cased spelling would be two distinct strings reaching Lan.
        get { return Lan("FRIENDLIST"); }
    }

    public static string INVITEFRIEND       // 邀请好友列表
    {
        get { return Lan("INVITEFRIEND"); }
    }

    public static string RECEIVEGIFT        // 可领取礼物列表
    {
        get { return Lan("RECEIVEGIFT"); }
    }

    public static string SENDGIFT         // 赠送礼物列表
    {
        get { return Lan("SENDGIFT"); }
    }

    public static string UI_LINEFRIEND_COL1 // 列表总显示数
    {
        // The COL1 to COL3 keys are three separate properties. A fourth label needs its own
        // property and literal, since no loop or index in this code builds the key from a number.
        get { return Lan("UI_LINEFRIEND_COL1"); }
    }

    public static string UI_LINEFRIEND_COL2 // 邀请列表总显示数
    {
        get { return Lan("UI_LINEFRIEND_COL2"); }
    }

    public static string UI_LINEFRIEND_COL3
    {
        get { return Lan("UI_LINEFRIEND_COL3"); }
    }

    public static string HEADTEXTURE     
    {
        // Despite the name, this property only returns a string from Lan like every other member
        // here; it loads no image or other asset.
        get { return Lan("HEADTEXTURE"); }
    }

    public static string NICKNAME
    {
        get { return Lan("NICKNAME"); }
    }

    public static string FriendCountWithoutParam
    {
        // The WithoutParam part is just key text. This getter passes no arguments to Lan and does
        // no formatting, so if the returned text holds placeholders, they reach the caller
        // unfilled.
        get { return Lan("FriendCountWithoutParam"); }
    }

    public static string DayReceiveCount
    {
        get { return Lan("DayReceiveCount"); }
    }

    public static string InviteFriendCountWithoutParam
    {
        get { return Lan("InviteFriendCountWithoutParam"); }
    }

    #endregion                        
    
    // 新手活动
    #region 新手活动
    public static string UI_ACTIVITY_CAN_NOT_JOIN
    {
        // Regions such as this one only fold code in the editor. Moving a property into or out of
        // a region changes neither its key nor its value.
        get { return Lan("UI_ACTIVITY_CAN_NOT_JOIN"); }
    }

    public static string UI_ACTIVITY_FINISHED
    {
        get { return Lan("UI_ACTIVITY_FINISHED");  }
    }

    public static string UI_ACTIVITY_MONEYREWARD_CONFIRMATION
    {
        // The returned text is used as Lan supplies it. If a confirmation message needs values
        // inserted, the caller must do that; this getter does no formatting.
        get { return Lan("UI_ACTIVITY_MONEYREWARD_CONFIRMATION");  }
    }

    public static string UI_ACTIVITY_GIFTREWARD_CONFIRMATION
    {
        get { return Lan("UI_ACTIVITY_GIFTREWARD_CONFIRMATION");  }
    }

    public static string UI_ACTIVITY_MONEYREWARD_UNAVAILABLE
    {
        get { return Lan("UI_ACTIVITY_MONEYREWARD_UNAVAILABLE"); }
    }

    public static string UI_ACTIVITY_ACCUMULATION_REWARDED
    {
        get { return Lan("UI_ACTIVITY_ACCUMULATION_REWARDED"); }
    }

    #endregion

    // 国战UI
    # region 国战UI

    public static string UI_CupCountry_ChengFang
    {
        // The UI_CupCountry_ prefix is written out inside each literal in this block, not added by
        // code, so a new entry must spell the full key itself.
        get { return Lan("UI_CupCountry_ChengFang"); }
    }

    public static string UI_CupCountry_BuyBingLi
    {
        get { return Lan("UI_CupCountry_BuyBingLi");}
    }

    public static string UI_CupCountry_ZhuCheng
    {
        get { return Lan("UI_CupCountry_ZhuCheng"); }
    }
    //point1 create qixie

    public static string UI_CupCountry_CreateQiXie
    {
        get { return Lan("UI_CupCountry_CreateQiXie"); }
    }

    public static string UI_CupCountry_CreateQiXieAccomplish
    {
        // UI_CupCountry_CreateQiXieAccomplish and UI_CupCountry_CreateQixieFinish further down
        // differ in letter case and suffix. They are two distinct keys, so treat each literal as
        // exact when copying it.
        get { return Lan("UI_CupCountry_CreateQiXieAccomplish"); }
    }
    //point1 conner
    public static string UI_CupCountry_JunJie
    {
        get { return Lan("UI_CupCountry_JunJie"); }
    }

    public static string UI_CupCountry_JunJieLevel
    {
        get { return Lan("UI_CupCountry_JunJieLevel"); }
    }

    public static string UI_CupCountry_ZhuShouJun
    {
        get { return Lan("UI_CupCountry_ZhuShouJun"); }
    }

    public static string UI_CupCountry_JiangLingShu
    {
        get { return Lan("UI_CupCountry_JiangLingShu"); }
    }

    public static string UI_CupCountry_Zhanli
    {
        get { return Lan("UI_CupCountry_Zhanli"); }
    }

    public static string UI_CupCountry_CityUpdateTime
    {
        get { return Lan("UI_CupCountry_CityUpdateTime"); }
    }
    //point2 QiXie
    public static string UI_CupCountry_LCNotEnough
    {
        // The three NotEnough keys for LC, Tie and Mu are independent properties. Nothing here
        // picks among them, so callers must read the one they need.
        get { return Lan("UI_CupCountry_LCNotEnough"); }
    }

    public static string UI_CupCountry_TieNotEnough
    {
        get { return Lan("UI_CupCountry_TieNotEnough"); }
    }

    public static string UI_CupCountry_MuNotEnough
    {
        get { return Lan("UI_CupCountry_MuNotEnough"); }
    }

    public static string UI_CupCountry_QiXieResourceNotEnough
    {
        // This key is separate from the three single-resource messages above and is not assembled
        // from them, so its text can change on its own.
        get { return Lan("UI_CupCountry_QiXieResourceNotEnough"); }
    }

    public static string UI_CupCountry_QiXieAllGot
    {
        get { return Lan("UI_CupCountry_QiXieAllGot"); }
    }

    public static string UI_CupCountry_QiXieExist
    {
        get { return Lan("UI_CupCountry_QiXieExist"); }
    }

    public static string UI_CupCountry_CreateQiXieAlert
    {
        get { return Lan("UI_CupCountry_CreateQiXieAlert"); }
    }
    //point2 BingLi

    public static string UI_CupCountry_BuyBingliAlert
    {
        // Each property in this run is a fixed key lookup with no side effects, so reading one to
        // show a dialog does not change any state held by this class.
        get { return Lan("UI_CupCountry_BuyBingliAlert"); }
    }

    public static string UI_CupCountry_BuyResGift
    {
        get { return Lan("UI_CupCountry_BuyResGift"); }
    }

    public static string UI_CupCountry_BuyBingliFullMessage
    {
        get { return Lan("UI_CupCountry_BuyBingliFullMessage"); }
    }

    public static string UI_CupCountry_BuyBingliInMarching
    {
        // The four InMarching entries share a suffix but are unrelated getters. Adding a fifth
        // needs a new property with its own literal.
        get { return Lan("UI_CupCountry_BuyBingliInMarching"); }
    }

    public static string UI_CupCountry_ZhuChengInMarching
    {
        get { return Lan("UI_CupCountry_ZhuChengInMarching"); }
    }

    public static string UI_CupCountry_MoveInMarching
    {
        get { return Lan("UI_CupCountry_MoveInMarching"); }
    }

    public static string UI_CupCountry_FightInMarching
    {
        get { return Lan("UI_CupCountry_FightInMarching"); }
    }

    public static string UI_CupCountry_BuyBingAccomplish
    {
        get { return Lan("UI_CupCountry_BuyBingAccomplish"); }
    }

    public static string UI_CupCountry_LC
    {
        // UI_CupCountry_LC, UI_CupCountry_Mu and UI_CupCountry_Tie are distinct from the
        // UI_CupCountry_Property* keys below. Reading one never returns the other's text unless
        // Lan itself gives both keys the same value.
        get { return Lan("UI_CupCountry_LC"); }
    }

    public static string UI_CupCountry_Mu
    {
        get { return Lan("UI_CupCountry_Mu"); }
    }

    public static string UI_CupCountry_Tie
    {
        get { return Lan("UI_CupCountry_Tie"); }
    }
    //point2 ZhuCheng
    public static string UI_CupCountry_ZhuChengCostMessage
    {
        // Cost wording comes back as a plain string. Any amounts shown with it are not computed by
        // this getter.
        get { return Lan("UI_CupCountry_ZhuChengCostMessage"); }
    }
    
    public static string UI_CupCountry_ZhuChengFull
    {
        get { return Lan("UI_CupCountry_ZhuChengFull"); }
    }

    public static string UI_CupCountry_ZhuChengResourceNotEnough
    {
        get { return Lan("UI_CupCountry_ZhuChengResourceNotEnough"); }
    }

    public static string UI_CupCountry_ZhuChengAccomplish
    {
        // UI_CupCountry_ZhuChengAccomplish and UI_CupCountry_ZhuChengAccomplishDoubled are
        // separate keys. The caller picks which to read; this code holds no rule for choosing.
        get { return Lan("UI_CupCountry_ZhuChengAccomplish"); }
    }
    //point2 fight
    public static string UI_CupCountry_FightBingliNotEnough
    {
        // Each fight message is a standalone lookup. Whether it is shown depends entirely on the
        // caller, since this getter takes no arguments and tests no condition.
        get { return Lan("UI_CupCountry_FightBingliNotEnough"); }
    }

    public static string UI_CupCountry_FightHasNotQixie
    {
        get { return Lan("UI_CupCountry_FightHasNotQixie"); }
    }

    public static string UI_CupCountry_FightWin
    {
        get { return Lan("UI_CupCountry_FightWin"); }
    }

    public static string UI_CupCountry_FightFailure
    {
        get { return Lan("UI_CupCountry_FightFailure"); }
    }

    public static string UI_CupCountry_FightPrepareCityName
    {
        // The returned value comes straight from Lan, so the result of this read is only as
        // current as Lan's data when the property is read.
        get { return Lan("UI_CupCountry_FightPrepareCityName"); }
    }

    //point3 Move
    public static string UI_CupCountry_CannotGo
    {
        // Movement messages use the same lookup path as the rest. The property holds no cached
        // copy, so a change on the Lan side is seen on the very next read.
        get { return Lan("UI_CupCountry_CannotGo"); }
    }

    public static string UI_CupCountry_RemainingTime
    {
        get { return Lan("UI_CupCountry_RemainingTime"); }
    }

    public static string UI_CupCountry_ReadyRemainingTime
    {
        get { return Lan("UI_CupCountry_ReadyRemainingTime"); }
    }

    public static string UI_CupCountry_FactionName
    {
        get { return Lan("UI_CupCountry_FactionName"); }
    }
    //point4 掠夺国力
    public static string UI_CupCountry_RobberRewards
    {
        // UI_CupCountry_RobberRewards and UI_CupCountry_RobberRewardsLose are two literals; the
        // second is not derived by appending to the first.
        get { return Lan("UI_CupCountry_RobberRewards"); }
    }

    public static string UI_CupCountry_RobberRewardsLose
    {
        get { return Lan("UI_CupCountry_RobberRewardsLose"); }
    }

    public static string UI_CupCountry_RobberFightSlow
    {
        get { return Lan("UI_CupCountry_RobberFightSlow"); }
    }
    //point5 战报
    public static string UI_Cupcuntry
    {
        // This key is shorter than, and cased differently from, the UI_CupCountry_ entries around
        // it, and it is passed to Lan exactly as written.
        get { return Lan("UI_Cupcuntry"); }
    }

    public static string RT_Zhangong
    {
        get { return Lan("RT_Zhangong"); }
    }

    public static string UI_CupCountry_Report
    {
        get { return Lan("UI_CupCountry_Report"); }
    }

    public static string UI_Cupcountry_Top
    {
        // UI_Cupcountry_ and UI_CupCountry_ differ in one letter's case, so they are different
        // strings. A caller who types the wrong property name gets a compile error rather than a
        // silent wrong lookup, which is the gain of going through these properties instead of raw
        // literals.
        get { return Lan("UI_Cupcountry_Top"); }
    }

    public static string UI_Cupcountry_zhangong
    {
        get { return Lan("UI_Cupcountry_zhangong"); }
    }

    public static string UI_Cupcountry_Zhanbao_NoNews
    {
        get { return Lan("UI_Cupcountry_Zhanbao_NoNews"); }
    }

    public static string UI_Cupcountry_Zhanbao_Watching
    {
        get { return Lan("UI_Cupcountry_Zhanbao_Watching"); }
    }

    public static string UI_CupCountry_isGoing
    {
        get { return Lan("UI_CupCountry_isGoing"); }
    }

    public static string UI_CupCountry_pleaseGoToRobberCity
    {
        get { return Lan("UI_CupCountry_pleaseGoToRobberCity");}
    }
    //point5 屏蔽提示

    public static string UI_CupCountry_ZhuCheng_ResNotSelect
    {
        get { return Lan("UI_CupCountry_ZhuCheng_ResNotSelect"); }
    }

    public static string UI_CupCountry_SeasonError
    {
        // The getter carries no error-handling logic. It only supplies text, and the decision to
        // show it belongs to the caller.
        get { return Lan("UI_CupCountry_SeasonError"); }
    }

    public static string UI_CupCountry_NotOpen
    {
        get { return Lan("UI_CupCountry_NotOpen"); }
    }

    public static string UI_CupCountry_AskNeedMoveToTarCity
    {
        get { return Lan("UI_CupCountry_AskNeedMoveToTarCity"); }
    }

    public static string UI_CupCountry_AttackAdjoiningCitys
    {
        get { return Lan("UI_CupCountry_AttackAdjoiningCitys"); }
    }

    public static string UI_CupCountry_DeadNation
    {
        get { return Lan("UI_CupCountry_DeadNation"); }
    }

    public static string UI_CupCountry_FocusEventNotOpen
    {
        get { return Lan("UI_CupCountry_FocusEventNotOpen"); }
    }

    public static string UI_CupCountry_FocusEventClosed
    {
        get { return Lan("UI_CupCountry_FocusEventClosed"); }
    }

    public static string UI_CupCountry_YourNationDead
    {
        // UI_CupCountry_YourNationDead and UI_CupCountry_YourNationDead2 are separate keys. The
        // trailing 2 is literal text and implies no ordering enforced by this code.
        get { return Lan("UI_CupCountry_YourNationDead"); }
    }

    public static string UI_CupCountry_YourNationDead2
    {
        get { return Lan("UI_CupCountry_YourNationDead2"); }
    }

    public static string UI_CupCountry_MoveTeamGo
    {
        get { return Lan("UI_CupCountry_MoveTeamGo"); }
    }

    public static string UI_CupCountry_NewRobber
    {
        get { return Lan("UI_CupCountry_NewRobber"); }
    }

    //point6 官员对话

    public static string UI_CupCountry_Adviser
    {
        // Speaker-related keys follow the same pattern as every other entry, one literal per
        // property with no shared lookup table in this code.
        get { return Lan("UI_CupCountry_Adviser"); }
    }

    public static string UI_CupCountry_Postman
    {
        get { return Lan("UI_CupCountry_Postman"); }
    }
    //protocal error code
    public static string ClickTooFast
    {
        // This key has no prefix and sits among CupCountry entries. Its place in the file does not
        // scope it; callers reach it as ConstString.ClickTooFast like any other member.
        get { return Lan("ClickTooFast"); }
    }

    //point4 国家消息
    public static string UI_CupCountry_Notice01
    {
        // Worked example: reading UI_CupCountry_Notice12 calls Lan("UI_CupCountry_Notice12") once
        // and returns the answer. No shared formatter exists here, so each of the twenty-five
        // numbered getters, from Notice01 through Notice25, is edited on its own.
        get { return Lan("UI_CupCountry_Notice01"); }
    }

    public static string UI_CupCountry_Notice02
    {
        get { return Lan("UI_CupCountry_Notice02"); }
    }

    public static string UI_CupCountry_Notice03
    {
        get { return Lan("UI_CupCountry_Notice03"); }
    }

    public static string UI_CupCountry_Notice04
    {
        get { return Lan("UI_CupCountry_Notice04"); }
    }

    public static string UI_CupCountry_Notice05
    {
        get { return Lan("UI_CupCountry_Notice05"); }
    }

    public static string UI_CupCountry_Notice06
    {
        get { return Lan("UI_CupCountry_Notice06"); }
    }

    public static string UI_CupCountry_Notice07
    {
        get { return Lan("UI_CupCountry_Notice07"); }
    }

    public static string UI_CupCountry_Notice08
    {
        get { return Lan("UI_CupCountry_Notice08"); }
    }

    public static string UI_CupCountry_Notice09
    {
        get { return Lan("UI_CupCountry_Notice09"); }
    }

    public static string UI_CupCountry_Notice10
    {
        get { return Lan("UI_CupCountry_Notice10"); }
    }

    public static string UI_CupCountry_Notice11
    {
        get { return Lan("UI_CupCountry_Notice11"); }
    }

    public static string UI_CupCountry_Notice12
    {
        get { return Lan("UI_CupCountry_Notice12"); }
    }

    public static string UI_CupCountry_Notice13
    {
        get { return Lan("UI_CupCountry_Notice13"); }
    }

    public static string UI_CupCountry_Notice14
    {
        get { return Lan("UI_CupCountry_Notice14"); }
    }

    public static string UI_CupCountry_Notice15
    {
        get { return Lan("UI_CupCountry_Notice15"); }
    }

    public static string UI_CupCountry_Notice16
    {
        get { return Lan("UI_CupCountry_Notice16"); }
    }

    public static string UI_CupCountry_Notice17
    {
        get { return Lan("UI_CupCountry_Notice17"); }
    }

    public static string UI_CupCountry_Notice18
    {
        get { return Lan("UI_CupCountry_Notice18"); }
    }

    public static string UI_CupCountry_Notice19
    {
        get { return Lan("UI_CupCountry_Notice19"); }
    }

    public static string UI_CupCountry_Notice20
    {
        get { return Lan("UI_CupCountry_Notice20"); }
    }

    public static string UI_CupCountry_Notice21
    {
        get { return Lan("UI_CupCountry_Notice21"); }
    }

    public static string UI_CupCountry_Notice22
    {
        get { return Lan("UI_CupCountry_Notice22"); }
    }

    public static string UI_CupCountry_Notice23
    {
        get { return Lan("UI_CupCountry_Notice23"); }
    }

    public static string UI_CupCountry_Notice24
    {
        get { return Lan("UI_CupCountry_Notice24"); }
    }

    public static string UI_CupCountry_Notice25
    {
        get { return Lan("UI_CupCountry_Notice25"); }
    }

    public static string UI_CupCountry_Object01 
    {
        // The seven Object keys, 01 to 07, are fixed members. Code that wants one by number must
        // map the number to a property itself.
        get { return Lan("UI_CupCountry_Object01"); }
    }

    public static string UI_CupCountry_Object02 
    {
        get { return Lan("UI_CupCountry_Object02"); }
    }

    public static string UI_CupCountry_Object03 
    {
        get { return Lan("UI_CupCountry_Object03"); }
    }

    public static string UI_CupCountry_Object04 
    {
        get { return Lan("UI_CupCountry_Object04"); }
    }

    public static string UI_CupCountry_Object05 
    {
        get { return Lan("UI_CupCountry_Object05"); }
    }

    public static string UI_CupCountry_Object06 
    {
        get { return Lan("UI_CupCountry_Object06"); }
    }

    public static string UI_CupCountry_Object07 
    {
        get { return Lan("UI_CupCountry_Object07"); }
    }

    //国家技能描述
    public static string UI_CupCountrySkillDesc01 //征兵
    {
        // The four skill description keys are independent. The trailing comments label them, but
        // the literal is what Lan receives.
        get { return Lan("UI_CupCountrySkillDesc01"); }
    }

    public static string UI_CupCountrySkillDesc02 //筑城
    {
        get { return Lan("UI_CupCountrySkillDesc02"); }
    }

    public static string UI_CupCountrySkillDesc03 //屯田
    {
        get { return Lan("UI_CupCountrySkillDesc03"); }
    }

    public static string UI_CupCountrySkillDesc04 //置军械
    {
        get { return Lan("UI_CupCountrySkillDesc04"); }
    }

    public static string UI_CupCountry_InstructionsQixie1
    {
        // The three InstructionsQixie keys end in bare digits without zero padding, unlike most
        // numbered keys here, so copy the literal exactly when adding a fourth.
        get { return Lan("UI_CupCountry_InstructionsQixie1"); }
    }

    public static string UI_CupCountry_InstructionsQixie2
    {
        get { return Lan("UI_CupCountry_InstructionsQixie2"); }
    }

    public static string UI_CupCountry_InstructionsQixie3
    {
        get { return Lan("UI_CupCountry_InstructionsQixie3"); }
    }

    #endregion
    // 邮件

    #region Mail
    public static string UI_Mail_Count          // 邮件总数
    {
        // The Mail region also holds CupCountry and system entries. A region label does not
        // restrict which keys can appear inside it.
        get { return Lan("UI_Mail_Count"); }
    }

    public static string UI_Mail_Full           // 邮箱满数量提示
    {
        get { return Lan("UI_Mail_Full"); }
    }

    public static string UI_SystemError_01      // 系统维护
    {
        // UI_SystemError_01 and UI_SystemError_02 are separate lookups; neither falls back to the
        // other if Lan returns nothing.
        get { return Lan("UI_SystemError_01"); }
    }

    public static string UI_SystemError_02
    {
        get { return Lan("UI_SystemError_02"); }
    }

    public static string UI_CupCountryEnter_Msg_01      // 进入国家战场
    {
        get { return Lan("UI_CupCountryEnter_Msg_01"); }
    }

    public static string UI_Mail_WillFull
    {
        // Like the count and full messages above, this is a plain key lookup. Any threshold
        // deciding when to show it lives outside this getter.
        get { return Lan("UI_Mail_WillFull"); }
    }

    public static string UI_CupCountry_LogoutDialog
    {
        get { return Lan("UI_CupCountry_LogoutDialog"); }
    }

    public static string UI_CupCountry_InMoveTeamLimit
    {
        get { return Lan("UI_CupCountry_InMoveTeamLimit"); }
    }

    public static string UI_CupCountry_OtherFactionRobber
    {
        get { return Lan("UI_CupCountry_OtherFactionRobber"); }
    }

    public static string UI_CupCountry_BeAttacked
    {
        get { return Lan("UI_CupCountry_BeAttacked"); }
    }

    public static string UI_CupCountry_BoAttack
    {
        get { return Lan("UI_CupCountry_BoAttack"); }
    }

    public static string UI_CupCountry_StartMove
    {
        get { return Lan("UI_CupCountry_StartMove"); }
    }

    public static string UI_CupCountry_CreateQixieFinish
    {
        get { return Lan("UI_CupCountry_CreateQixieFinish"); }
    }

    public static string UI_CupCountry_FightRobberBingLiZero
    {
        get { return Lan("UI_CupCountry_FightRobberBingLiZero"); }
    }

    public static string UI_CupCountry_OutOfRank
    {
        get { return Lan("UI_CupCountry_OutOfRank"); }
    }

    public static string RT_CupCountry_Reward
    {
        // RT_CupCountry_Reward and UI_CupCountry_Reward share a suffix but differ in prefix, so
        // they are distinct keys that may hold different text.
        get { return Lan("RT_CupCountry_Reward"); }
    }

    public static string UI_CupCountry_Reward
    {
        get { return Lan("UI_CupCountry_Reward"); }
    }

    public static string UI_CupCountry_PropertyChengFang
    {
        // The Property* entries are the second set of resource-related keys beside the shorter
        // UI_CupCountry_Tie and UI_CupCountry_Mu. Reading one set never touches the other.
        get { return Lan("UI_CupCountry_PropertyChengFang"); }
    }

    public static string UI_CupCountry_PropertyJiangLing
    {
        get { return Lan("UI_CupCountry_PropertyJiangLing"); }
    }

    public static string UI_CupCountry_PropertyZhuShouJun
    {
        get { return Lan("UI_CupCountry_PropertyZhuShouJun"); }
    }

    public static string UI_CupCountry_PropertyTie
    {
        get { return Lan("UI_CupCountry_PropertyTie"); }
    }

    public static string UI_CupCountry_PropertyMu
    {
        get { return Lan("UI_CupCountry_PropertyMu"); }
    }

    public static string UI_CupCountry_PropertyShi
    {
        get { return Lan("UI_CupCountry_PropertyShi"); }
    }

    public static string UI_Cupcountry_Faction
    {
        get { return Lan("UI_Cupcountry_Faction"); }
    }

    # endregion

    // 公会
    #region 公会

    public static string UI_Date_Fmt1                     // 日期格式1
    {
        // The value is returned as a string only. This code neither parses it nor applies it to
        // any date.
        get { return Lan("UI_Date_Fmt1"); }
    }
    

    public static string UI_Guild_Notice02                  // 加入公会消息（单独）
    {
        get { return Lan("UI_Guild_Notice02"); }
    }

    public static string UI_Guild_Notice03                  // 加入公会消息
    {
        get { return Lan("UI_Guild_Notice03"); }
    }
    

    public static string UI_Guild_Notice04                  // 退出公会消息
    {
        get { return Lan("UI_Guild_Notice04"); }
    }
    

    public static string UI_Guild_MemberMsg01               // 职务变更
    {
        // The nine MemberMsg keys, 01 to 09, are separate properties. Callers must name the one
        // they want, since no index form is offered here.
        get { return Lan("UI_Guild_MemberMsg01"); }
    }

    public static string UI_Guild_MemberMsg02               // 普通成员
    {
        get { return Lan("UI_Guild_MemberMsg02"); }
    }

    public static string UI_Guild_MemberMsg03
    {
        get { return Lan("UI_Guild_MemberMsg03"); }
    }

    public static string UI_Guild_MemberMsg04
    {
        get { return Lan("UI_Guild_MemberMsg04"); }
    }

    public static string UI_Guild_MemberMsg05
    {
        get { return Lan("UI_Guild_MemberMsg05"); }
    }

    public static string UI_Guild_MemberMsg06
    {
        get { return Lan("UI_Guild_MemberMsg06"); }
    }

    public static string UI_Guild_MemberMsg07
    {
        get { return Lan("UI_Guild_MemberMsg07"); }
    }

    public static string UI_Guild_MemberMsg08
    {
        get { return Lan("UI_Guild_MemberMsg08"); }
    }

    public static string UI_Guild_MemberMsg09
    {
        get { return Lan("UI_Guild_MemberMsg09"); }
    }

    # endregion


    #region 国战公告与战报

    public static string UI_CupCountryChatTitle01 
    {
        // Keys in this region omit the underscore after CupCountry. For example,
        // UI_CupCountryNotice12 and UI_CupCountry_Notice12 are different strings and can return
        // different text.
        get { return Lan("UI_CupCountryChatTitle01"); }
    }

    public static string UI_CupCountryRobber
    {
        get { return Lan("UI_CupCountryRobber"); }
    }
    
    /// <summary>
    /// UI_CupCountryNotice01 through UI_CupCountryNotice50 form fifty fixed getters. Extending the
    /// series means adding another property and literal by hand.
    /// </summary>
    public static string UI_CupCountryNotice01 
    {
        get { return Lan("UI_CupCountryNotice01"); }
    }
    
    public static string UI_CupCountryNotice02 
    {
        get { return Lan("UI_CupCountryNotice02"); }
    }
    
    public static string UI_CupCountryNotice03 
    {
        get { return Lan("UI_CupCountryNotice03"); }
    }
    
    public static string UI_CupCountryNotice04 
    {
        get { return Lan("UI_CupCountryNotice04"); }
    }
    
    public static string UI_CupCountryNotice05 
    {
        get { return Lan("UI_CupCountryNotice05"); }
    }
    
    public static string UI_CupCountryNotice06 
    {
        get { return Lan("UI_CupCountryNotice06"); }
    }
    
    public static string UI_CupCountryNotice07 
    {
        get { return Lan("UI_CupCountryNotice07"); }
    }
    
    public static string UI_CupCountryNotice08   
    {
        get { return Lan("UI_CupCountryNotice08"); }
    }
    
    public static string UI_CupCountryNotice09    
    {
        get { return Lan("UI_CupCountryNotice09"); }
    }
    
    public static string UI_CupCountryNotice10  
    {
        get { return Lan("UI_CupCountryNotice10"); }
    }
    
    public static string UI_CupCountryNotice11  
    {
        get { return Lan("UI_CupCountryNotice11"); }
    }
    
    public static string UI_CupCountryNotice12 
    {
        get { return Lan("UI_CupCountryNotice12"); }
    }
    
    public static string UI_CupCountryNotice13 
    {
        get { return Lan("UI_CupCountryNotice13"); }
    }
    
    public static string UI_CupCountryNotice14 
    {
        get { return Lan("UI_CupCountryNotice14"); }
    }
    
    public static string UI_CupCountryNotice15 
    {
        get { return Lan("UI_CupCountryNotice15"); }
    }
    
    public static string UI_CupCountryNotice16 
    {
        get { return Lan("UI_CupCountryNotice16"); }
    }
    
    public static string UI_CupCountryNotice17 
    {
        get { return Lan("UI_CupCountryNotice17"); }
    }
    
    public static string UI_CupCountryNotice18 
    {
        get { return Lan("UI_CupCountryNotice18"); }
    }
    
    public static string UI_CupCountryNotice19 
    {
        get { return Lan("UI_CupCountryNotice19"); }
    }
    
    public static string UI_CupCountryNotice20 
    {
        get { return Lan("UI_CupCountryNotice20"); }
    }
    
    public static string UI_CupCountryNotice21 
    {
        get { return Lan("UI_CupCountryNotice21"); }
    }
    
    public static string UI_CupCountryNotice22 
    {
        get { return Lan("UI_CupCountryNotice22"); }
    }
    
    public static string UI_CupCountryNotice23 
    {
        get { return Lan("UI_CupCountryNotice23"); }
    }
    
    public static string UI_CupCountryNotice24 
    {
        get { return Lan("UI_CupCountryNotice24"); }
    }
    
    public static string UI_CupCountryNotice25 
    {
        get { return Lan("UI_CupCountryNotice25"); }
    }
    
    public static string UI_CupCountryNotice26 
    {
        get { return Lan("UI_CupCountryNotice26"); }
    }
    
    public static string UI_CupCountryNotice27 
    {
        get { return Lan("UI_CupCountryNotice27"); }
    }
    
    public static string UI_CupCountryNotice28 
    {
        get { return Lan("UI_CupCountryNotice28"); }
    }
    
    public static string UI_CupCountryNotice29 
    {
        get { return Lan("UI_CupCountryNotice29"); }
    }
    
    public static string UI_CupCountryNotice30 
    {
        get { return Lan("UI_CupCountryNotice30"); }
    }
    
    public static string UI_CupCountryNotice31 
    {
        get { return Lan("UI_CupCountryNotice31"); }
    }
    
    public static string UI_CupCountryNotice32 
    {
        get { return Lan("UI_CupCountryNotice32"); }
    }
    
    public static string UI_CupCountryNotice33 
    {
        get { return Lan("UI_CupCountryNotice33"); }
    }
    
    public static string UI_CupCountryNotice34 
    {
        get { return Lan("UI_CupCountryNotice34"); }
    }
    
    public static string UI_CupCountryNotice35 
    {
        get { return Lan("UI_CupCountryNotice35"); }
    }
    
    public static string UI_CupCountryNotice36 
    {
        get { return Lan("UI_CupCountryNotice36"); }
    }
    
    public static string UI_CupCountryNotice37 
    {
        get { return Lan("UI_CupCountryNotice37"); }
    }
    
    public static string UI_CupCountryNotice38 
    {
        get { return Lan("UI_CupCountryNotice38"); }
    }
    
    public static string UI_CupCountryNotice39 
    {
        get { return Lan("UI_CupCountryNotice39"); }
    }
    
    public static string UI_CupCountryNotice40 
    {
        get { return Lan("UI_CupCountryNotice40"); }
    }
    
    public static string UI_CupCountryNotice41 
    {
        get { return Lan("UI_CupCountryNotice41"); }
    }

    public static string UI_CupCountryNotice42
    {
        // Whitespace around the property name has no effect on the compiled member. The key
        // literal inside the getter is what matters.
        get { return Lan("UI_CupCountryNotice42"); }
    }

    public static string UI_CupCountryNotice43 
    {
        get { return Lan("UI_CupCountryNotice43"); }
    }

    public static string UI_CupCountryNotice44 
    {
        get { return Lan("UI_CupCountryNotice44"); }
    }

    public static string UI_CupCountryNotice45
    {
        get { return Lan("UI_CupCountryNotice45"); }
    }

    public static string UI_CupCountryNotice46
    {
        get { return Lan("UI_CupCountryNotice46"); }
    }

    public static string UI_CupCountryNotice47
    {
        get { return Lan("UI_CupCountryNotice47"); }
    }

    public static string UI_CupCountryNotice48
    {
        get { return Lan("UI_CupCountryNotice48"); }
    }

    public static string UI_CupCountryNotice49
    {
        get { return Lan("UI_CupCountryNotice49"); }
    }

    public static string UI_CupCountryNotice50
    {
        // This is the last numbered notice in the series. Code expecting a higher number must add
        // its own property, because no range check or generator exists here.
        get { return Lan("UI_CupCountryNotice50"); }
    }

    #endregion

    public static string UI_Smirit_Static_01
    {
        // UI_Smirit_Static_01 and UI_Smirit_Static_02 are used as they stand; each getter passes
        // its own literal unchanged.
        get { return Lan("UI_Smirit_Static_01");}
    }

    public static string UI_Smirit_Static_02
    {
        get { return Lan("UI_Smirit_Static_02");}
    }

    public static string UI_CardType_Res 
    {
        get { return Lan("UI_CardType_Res"); }
    }

    #region 远东战场词条

    public static string UI_EquipmentAtt28
    {
        // The numbering starting at 28 is literal key text. Nothing here computes it from a base
        // index, so lower numbers are not implied by this code.
        get { return Lan("UI_EquipmentAtt28");  }
    }

    public static string UI_EquipmentAtt29
    {
        get { return Lan("UI_EquipmentAtt29");  }
    }

    public static string UI_EquipmentAtt30
    {
        get { return Lan("UI_EquipmentAtt30");  }
    }

    #endregion

    #region 聊天

    public static string UI_Chat_Title01
    {
        // Chat keys go through the same single Lan call; the region only groups them visually.
        get { return Lan("UI_Chat_Title01");   }
    }

    public static string UI_Chat_AudioNotOpen
    {
        get { return Lan("UI_Chat_AudioNotOpen"); }
    }


    public static string UI_CupCountry_ZhuChengAccomplishDoubled
    {
        // This key differs from UI_CupCountry_ZhuChengAccomplish only by its suffix. The caller
        // decides which to read, since this getter evaluates no condition.
        get { return Lan("UI_CupCountry_ZhuChengAccomplishDoubled"); }
    }

    public static string UI_CupCountry_SiegeSuccessRewards
    {
        // The success and failure reward keys are a pair of independent lookups; neither getter
        // checks any outcome.
        get { return Lan("UI_CupCountry_SiegeSuccessRewards"); }
    }

    public static string UI_CupCountry_SiegeFailureRewards
    {
        get { return Lan("UI_CupCountry_SiegeFailureRewards"); }
    }

    // 聊天喇叭公告
    public static string UI_ChatNotice01
    {
        // The eight ChatNotice keys, 01 to 08, are separate properties. Choosing among them by
        // number must be done outside this class.
        get { return Lan("UI_ChatNotice01"); }
    }

    public static string UI_ChatNotice02
    {
        get { return Lan("UI_ChatNotice02"); }
    }

    public static string UI_ChatNotice03
    {
        get { return Lan("UI_ChatNotice03"); }
    }

    public static string UI_ChatNotice04
    {
        get { return Lan("UI_ChatNotice04"); }
    }

    public static string UI_ChatNotice05
    {
        get { return Lan("UI_ChatNotice05"); }
    }

    public static string UI_ChatNotice06
    {
        get { return Lan("UI_ChatNotice06"); }
    }

    public static string UI_ChatNotice07
    {
        get { return Lan("UI_ChatNotice07"); }
    }

    public static string UI_ChatNotice08
    {
        // The final property follows the same rule as the rest: the key equals the name, a fresh
        // Lan call runs on every read, and the result is returned unchanged.
        get { return Lan("UI_ChatNotice08"); }
    }
    #endregion
}
