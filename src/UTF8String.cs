/*
 * Turns game values such as levels, ranges, pay modes, enum members and counts into display text.
 * Every piece of wording comes from ConstString, combined through lookup arrays, if/switch chains
 * and String.Format. The public static arrays hold fixed label sets that callers index directly:
 * four of them stay null until Initialise runs, while the rest are filled when the type is first
 * touched. Many methods return string.Empty for unmatched input, but several return a fixed
 * fallback text instead, so check each one before treating an empty result as "no match". A few
 * methods also read CSVTopList, SYSInfoSystem and UT_UIHelper.
 */
using System;
using UnityEngine;

/// <summary>
/// Every member is static, so callers use the class only as a namespace for label tables and text
/// helpers and never hold instance state.
/// </summary>
public class UTF8String
{
    
    //各种码直和类型
    static public string[] ms_arrStrMiliName = null;
    static public string[] ms_StrMiliName = null;
    /// <summary>
    /// Five quality labels in the order white, black, silver, gold, diamond; ms_arrFilterQuality
    /// and ms_strSacrQuality use the same order, so one quality index can address all three.
    /// </summary>
    static public string[] ms_arrCardQuality = null;
    static public string[] ms_arrFilterQuality = null;
    /// <summary>
    /// Unlike the arrays above, this one and every array below it is filled by a field initializer,
    /// so it takes the ConstString values present when the type is first accessed.
    /// </summary>
    static public string[] TechFirstDesc = { ConstString.DamageTypeSpear, ConstString.DamageTypeBow, ConstString.DamageTypeCavalry };
                                      
    /// <summary>
    /// Index 0 holds string.Empty, so the three level names sit at indexes 1 to 3, one position
    /// later than the same three levels in ms_strAdvLevel, which uses 0 to 2.
    /// </summary>
    static public string[] ms_strSacrAdvLevel = { string.Empty, ConstString.AdvancedLevelReal, ConstString.AdvancedLevelGhost, ConstString.AdvancedLevelGod };
    static public string[] ms_strAdvLevel = { ConstString.LevelReal, ConstString.LevelGhost, ConstString.LevelGod };

    static public string[] ms_strSacrQuality = { ConstString.QualityWhiteColour, ConstString.QualityBlackColour, ConstString.QualitySliverColour, ConstString.QualityGoldColour, ConstString.QualityDiamondColour };
    static public string[] ms_arrCountryName = {
        ConstString.CountryName1,
	    ConstString.CountryName2,
        ConstString.CountryName3,
        ConstString.CountryName4 
    };
    static public string[] ms_arrAdvancedName = {
        ConstString.CardBrowse_Pu,
	    ConstString.CardBrowse_Zhen,
        ConstString.CardBrowse_Gui,
        ConstString.CardBrowse_Shen
    };

    static public string[] m_kChatType = {
        ConstString.ChatType1,
        ConstString.ChatType2
    };

    static public string[] m_kCharacterNameError = {
        ConstString.CharacterNameError1,
        ConstString.CharacterNameError2,
        ConstString.CharacterNameError3,
    };

    /// <summary>
    /// Each call allocates four new arrays and replaces the references held in the fields above, so
    /// code that kept a reference to an older array does not see the new one.
    /// </summary>
    static public void Initialise()
    {
        ms_arrStrMiliName = new string[] { ConstString.MilitaryTypeSpear, ConstString.MilitaryTypeBow, ConstString.MilitaryTypeCavalry };
        ms_StrMiliName = new string[] { ConstString.MilitaryName1, ConstString.MilitaryName2, ConstString.MilitaryName3};
        ms_arrCardQuality = new string[] { ConstString.CardQualityWhite, ConstString.CardQualityBlack, ConstString.CardQualitySilver, ConstString.CardQualityGold, ConstString.CardQualityDiamond };
        ms_arrFilterQuality = new string[] { ConstString.FilterQualityWhite, ConstString.FilterQualityBlack, ConstString.FilterQualitySliver, ConstString.FilterQualityGold, ConstString.FilterQualityDiamond };
    }

    /// <summary>
    /// C# runs the static field initializers above before this body, so those arrays are already
    /// filled when the check runs. The check only logs an error and does not stop the type from
    /// being used.
    /// </summary>
    static UTF8String()
    {
        if (!ConstString.Initialized)
            Debug.LogError("ConstString must be initialized before UTF8String is used");
    }

    /// <summary>
    /// Only levels 2 and 3 have their own error text; every other value, including 0, 1 and
    /// negatives, yields string.Empty.
    /// </summary>
    public static string GetAdvancedErrorDesc( int nAdvLevel )
    {
        if (nAdvLevel == 2)
        {
            return ConstString.AdvancedErrorDescLevel2;
        }
        else if (nAdvLevel == 3)
        {
            return ConstString.AdvancedErrorDescLevel3;
        }

        return string.Empty ;
    }

    public static string GetMWeaponMaterialName(int iType)
    {
        // The fifty-entry table is rebuilt on every call, so element i is ConstString.MWName{i}
        // and valid indexes run from 0 to 49.
        string[] oNames = new string[]
        {
            ConstString.MWName0,
            ConstString.MWName1,
            ConstString.MWName2,
            ConstString.MWName3,
            ConstString.MWName4,
            ConstString.MWName5,
            ConstString.MWName6,
            ConstString.MWName7,
            ConstString.MWName8,
            ConstString.MWName9,
            ConstString.MWName10,
            ConstString.MWName11,
            ConstString.MWName12,
            ConstString.MWName13,
            ConstString.MWName14,
            ConstString.MWName15,
            ConstString.MWName16,
            ConstString.MWName17,
            ConstString.MWName18,
            ConstString.MWName19,
            ConstString.MWName20,
            ConstString.MWName21,
            ConstString.MWName22,
            ConstString.MWName23,
            ConstString.MWName24,
            ConstString.MWName25,
            ConstString.MWName26,
            ConstString.MWName27,
            ConstString.MWName28,
            ConstString.MWName29,
            ConstString.MWName30,
            ConstString.MWName31,
            ConstString.MWName32,
            ConstString.MWName33,
            ConstString.MWName34,
            ConstString.MWName35,
            ConstString.MWName36,
            ConstString.MWName37,
            ConstString.MWName38,
            ConstString.MWName39,
            ConstString.MWName40,
            ConstString.MWName41,
            ConstString.MWName42,
            ConstString.MWName43,
            ConstString.MWName44,
            ConstString.MWName45,
            ConstString.MWName46,
            ConstString.MWName47,
            ConstString.MWName48,
            ConstString.MWName49,
        };

        // The bounds check sends negatives and values of 50 or more to the literal "Empty" rather
        // than string.Empty. For example, -1 and 50 both return "Empty", while 49 returns
        // MWName49.
        if (iType >= 0 && iType < oNames.Length)
        {
            return oNames[iType];
        }
        else
        {
            return "Empty";
        }
    }
    /// <summary>
    /// Anything below 10, including negatives, maps to UpgradeLimitDesc0. After that only exact
    /// steps match: 10 to 50 in tens, then 55 to 95 in fives. Every other value falls through to
    /// UpgradeLimitDesc15, so 15, 45 and 100 all get that final text.
    /// </summary>
    public static string GetUpgradeLimitDesc( int nLimitLevel )
    {
        if (nLimitLevel < 10)
        {
            return ConstString.UpgradeLimitDesc0;
        }
        else if (nLimitLevel == 10)
        {
            return ConstString.UpgradeLimitDesc1;
        }
        else if (nLimitLevel == 20)
        {
            return ConstString.UpgradeLimitDesc2;
        }
        else if (nLimitLevel == 30)
        {
            return ConstString.UpgradeLimitDesc3;
        }
        else if (nLimitLevel == 40)
        {
            return ConstString.UpgradeLimitDesc4;
        }
        else if (nLimitLevel == 50)
        {
            return ConstString.UpgradeLimitDesc5;
        }
        else if (nLimitLevel == 55)
        {
            return ConstString.UpgradeLimitDesc6;
        }
        else if (nLimitLevel == 60)
        {
            return ConstString.UpgradeLimitDesc7;
        }
        else if (nLimitLevel == 65)
        {
            return ConstString.UpgradeLimitDesc8;
        }
        else if (nLimitLevel == 70)
        {
            return ConstString.UpgradeLimitDesc9;
        }
        else if (nLimitLevel == 75)
        {
            return ConstString.UpgradeLimitDesc10;
        }
        else if (nLimitLevel == 80)
        {
            return ConstString.UpgradeLimitDesc11;
        }
        else if (nLimitLevel == 85)
        {
            return ConstString.UpgradeLimitDesc12;
        }
        else if (nLimitLevel == 90)
        {
            return ConstString.UpgradeLimitDesc13;
        }
        else if (nLimitLevel == 95)
        {
            return ConstString.UpgradeLimitDesc14;
        }
        return ConstString.UpgradeLimitDesc15 ;
    }

    /// <summary>
    /// Two parallel tables of nineteen entries each: for a non-enemy target, range n maps to
    /// SkillRangeDesc(n-1), and for an enemy target it maps to SkillRangeDesc(n+18). For example,
    /// range 5 gives SkillRangeDesc4 or SkillRangeDesc23. Ranges outside 1 to 19 return
    /// string.Empty.
    /// </summary>
    public static string GetSkillRangeDesc( int nRange, bool bEnemyTarget )
    {
        if ( !bEnemyTarget )
        {
            if (nRange == 1)
            {
                return ConstString.SkillRangeDesc0;
            }
            else if (nRange == 2)
            {
                return ConstString.SkillRangeDesc1;
            }
            else if (nRange == 3)
            {
                return ConstString.SkillRangeDesc2;
            }
            else if (nRange == 4)
            {
                return ConstString.SkillRangeDesc3;
            }
            else if (nRange == 5)
            {
                return ConstString.SkillRangeDesc4;
            }
            else if (nRange == 6)
            {
                return ConstString.SkillRangeDesc5;
            }
            else if (nRange == 7)
            {
                return ConstString.SkillRangeDesc6;
            }
            else if (nRange == 8)
            {
                return ConstString.SkillRangeDesc7;
            }
            else if (nRange == 9)
            {
                return ConstString.SkillRangeDesc8;
            }
            else if (nRange == 10)
            {
                return ConstString.SkillRangeDesc9;
            }
            else if (nRange == 11)
            {
                return ConstString.SkillRangeDesc10;
            }
            else if (nRange == 12)
            {
                return ConstString.SkillRangeDesc11;
            }
            else if (nRange == 13)
            {
                return ConstString.SkillRangeDesc12;
            }
            else if (nRange == 14)
            {
                return ConstString.SkillRangeDesc13;
            }
            else if (nRange == 15)
            {
                return ConstString.SkillRangeDesc14;
            }
            else if (nRange == 16)
            {
                return ConstString.SkillRangeDesc15;
            }
            else if (nRange == 17)
            {
                return ConstString.SkillRangeDesc16;
            }
            else if (nRange == 18)
            {
                return ConstString.SkillRangeDesc17;
            }
            else if (nRange == 19)
            {
                return ConstString.SkillRangeDesc18;
            }
        }
        else
        {
            if( nRange == 1 )
            {
                return ConstString.SkillRangeDesc19;
            }
            else if( nRange == 2 )
            {
                return ConstString.SkillRangeDesc20;
            }
            else if( nRange == 3 )
            {
                return ConstString.SkillRangeDesc21;
            }
            else if( nRange == 4 )
            {
                return ConstString.SkillRangeDesc22;
            }
            else if( nRange == 5 )
            {
                return ConstString.SkillRangeDesc23;
            }
            else if( nRange == 6 )
            {
                return ConstString.SkillRangeDesc24;
            }
            else if( nRange == 7 )
            {
                return ConstString.SkillRangeDesc25;
            }
            else if( nRange == 8 )
            {
                return ConstString.SkillRangeDesc26;
            }
            else if( nRange == 9 )
            {
                return ConstString.SkillRangeDesc27;
            }
            else if( nRange == 10 )
            {
                return ConstString.SkillRangeDesc28;
            }
            else if( nRange == 11 )
            {
                return ConstString.SkillRangeDesc29;
            }
            else if( nRange == 12 )
            {
                return ConstString.SkillRangeDesc30;
            }
            else if( nRange == 13 )
            {
                return ConstString.SkillRangeDesc31;
            }
            else if( nRange == 14 )
            {
                return ConstString.SkillRangeDesc32;
            }
            else if( nRange == 15 )
            {
                return ConstString.SkillRangeDesc33;
            }
            else if( nRange == 16 )
            {
                return ConstString.SkillRangeDesc34;
            }
            else if( nRange == 17 )
            {
                return ConstString.SkillRangeDesc35;
            }
            else if( nRange == 18 )
            {
                return ConstString.SkillRangeDesc36;
            }
            else if( nRange == 19 )
            {
                return ConstString.SkillRangeDesc37;
            }
        }
        return string.Empty ;
    }

    /// <summary>
    /// Pay mode 0 means money only, 1 means card soul only, 2 means soul or money and 3 means soul
    /// and money. Any other mode leaves strText empty.
    /// </summary>
    public static string GetOpenUnitText( int nPayMode, int nMoney, int nCardSoul )
    {
        string strText = string.Empty ;

        string strToPay = ConstString.NeedToPay;
        string strCanCost = ConstString.CanCost;

        string strWithMoney = ConstString.OpenTheResourceProduceWithMoney;
        string strWithSoul = ConstString.OpenTheResourceProduceWithSoul;
        string strWithSoulOrMoney = ConstString.CardSoulOrPay;
        string strWithSoulAndMoney = ConstString.CardSoulAndPay;

        // All four modes share ConstString.OpenUnitTextFormat. String.Format throws
        // FormatException when a placeholder index exceeds the supplied arguments, so that format
        // may use at most {0} to {2} for modes 0 and 1 to work. Modes 2 and 3 pass two extra
        // arguments, and String.Format ignores extra arguments the format never names.
        if( nPayMode == 0 )
        {
            strText = System.String.Format(ConstString.OpenUnitTextFormat, strToPay, nMoney, strWithMoney);

        }
        else if( nPayMode == 1 )
        {
            strText = System.String.Format(ConstString.OpenUnitTextFormat, strCanCost, nCardSoul, strWithSoul);
        }
        else if( nPayMode == 2 )
        {
            // Mode 2 and mode 3 differ only in the conjunction word placed between the card-soul
            // amount and the money amount.
            strText = System.String.Format(ConstString.OpenUnitTextFormat, strCanCost, nCardSoul, strWithSoulOrMoney, nMoney, strWithMoney);
        }
        else if( nPayMode == 3 )
        {
            strText = System.String.Format(ConstString.OpenUnitTextFormat, strCanCost, nCardSoul, strWithSoulAndMoney, nMoney, strWithMoney);
        }

        return strText ;
    }

    /// <summary>
    /// Modes 0 and 1 share UpgradeUnitTextFormat1 and differ only in the cost wording, amount and
    /// unit passed as {0} to {2}. Modes 2 and 3 each have their own format with nine arguments,
    /// listing soul then money. An unknown mode returns string.Empty.
    /// </summary>
    public static string GetUpgradeUnitText( int nPayMode, int nMoney, int nCardSoul, string strName, int iLevel, int iRate )
    {
        string strText = string.Empty ;

        string strMoney = ConstString.Money;
        string strUpgrade = ConstString.NeedToUpGrade;
        string strNeedSoul = ConstString.NeedToCost;
        string strProductUpTo = ConstString.ProductsUpTo;

        if( nPayMode == 0 )
        {
            // For this mode nCardSoul is unused; the remaining arguments fill the target name,
            // level, production wording and rate in positions {3} to {6}.
            strText = System.String.Format(ConstString.UpgradeUnitTextFormat1, strUpgrade, nMoney, strMoney, strName, iLevel, strProductUpTo, iRate);
        }
        else if( nPayMode == 1 )
        {
            strText = System.String.Format(ConstString.UpgradeUnitTextFormat1, strNeedSoul, nCardSoul, ConstString.CardSoul, strName, iLevel, strProductUpTo, iRate);
        }
        else if( nPayMode == 2 )
        {
            strText = System.String.Format(ConstString.UpgradeUnitTextFormat2, strNeedSoul, nCardSoul, ConstString.CardSoul, nMoney, strMoney, strName, iLevel, strProductUpTo, iRate);
        }
        else if( nPayMode == 3 )
        {
            strText = System.String.Format(ConstString.UpgradeUnitTextFormat3, strNeedSoul, nCardSoul, ConstString.CardSoul, nMoney, strMoney, strName, iLevel, strProductUpTo, iRate);
        }

        return strText ;
    }

    /// <summary>
    /// For each of the four roles, a closed slot (bOpen false) takes priority and returns the
    /// locked text even if bHasFollower is true. Only an open slot with a follower formats the name
    /// and value; an open slot without one returns the plain text. Roles outside the four return
    /// string.Empty.
    /// </summary>
    public static string GetFolloerDescText( bool bHasFollower, ETroopRoles eRole, string strFollowerName, string strValue, bool bOpen )
    {
        if( eRole == ETroopRoles.TR_Forward )
        {
            if( !bOpen )
            {
                return ConstString.GetFolloerDescTextForwardOpen;
            }

            if( bHasFollower )
            {
                // The follower name and the value are each passed through UT_UIHelper.AddColor
                // with a different tag, and the value gets a leading "+" before coloring.
                return String.Format(ConstString.GetFolloerDescTextForwardFormat, UT_UIHelper.AddColor(strFollowerName, "[ff3c00]"), UT_UIHelper.AddColor("+" + strValue, "[ffdb00]"));
            }
            else
            {
                return ConstString.GetFolloerDescTextForward ;
            }
        }
        else if( eRole == ETroopRoles.TR_Counsellor )
        {
            if( !bOpen )
            {
                return ConstString.GetFolloerDescTextCounsellorOpen;
            }

            if( bHasFollower )
            {
                return String.Format(ConstString.GetFolloerDescTextCounsellorFormat, UT_UIHelper.AddColor(strFollowerName, "[ff3c00]"), UT_UIHelper.AddColor("+" + strValue, "[ffdb00]"));
            }
            else
            {
                return ConstString.GetFolloerDescTextCounsellor ;
            }
        }
        else if( eRole == ETroopRoles.TR_Assistant )
        {
            if( !bOpen )
            {
                return ConstString.GetFolloerDescTextAssistantOpen;
            }

            if( bHasFollower )
            {
                return String.Format(ConstString.GetFolloerDescTextAssistantFormat, UT_UIHelper.AddColor(strFollowerName, "[ff3c00]"), UT_UIHelper.AddColor("+" + strValue, "[ffdb00]"));
            }
            else
            {
                return ConstString.GetFolloerDescTextAssistant ;
            }
        }
        else if (eRole == ETroopRoles.TR_Maid)
        {
            if (!bOpen)
            {
                return ConstString.GetFolloerDescTextMaidOpen;
            }
            if (bHasFollower)
            {
                // Unlike the other three roles, the maid branch passes strValue without the "+"
                // prefix, so any sign must already be part of the string.
                return String.Format(ConstString.GetFolloerDescTextMaidFormat, UT_UIHelper.AddColor(strFollowerName, "[ff3c00]"), UT_UIHelper.AddColor( strValue, "[ffdb00]"));
            }
            else
            {
                return ConstString.GetFolloerDescTextMaid;
            }
        }

        return string.Empty ;
    }

    /// <summary>
    /// Only Wei, Shu and Wu are tested explicitly; every other ENation value, including values not
    /// declared in the enum, returns the Qun name.
    /// </summary>
    public static string GetCountryName( ENation eN )
    {
        if( eN == ENation.N_Wei )
        {
            return ConstString.CountryNameWei ;
        }
        else if( eN == ENation.N_Shu )
        {
            return ConstString.CountryNameShu ;
        }
        else if( eN == ENation.N_Wu )
        {
            return ConstString.CountryNameWu ;
        }
        else
        {
            return ConstString.CountryNameQun;
        }
    }

    /// <summary>
    /// Attack types 1 to 5 map to ATKName1 to ATKName5; 0, negatives and values above 5 return
    /// string.Empty.
    /// </summary>
    public static string GetSpAtkName( int nSpAtkType )
    {
        if( nSpAtkType == 1 )
        {
            return ConstString.ATKName1 ;
        }
        else if( nSpAtkType == 2 )
        {
            return ConstString.ATKName2 ;
        }
        else if( nSpAtkType == 3 )
        {
            return ConstString.ATKName3 ;
        }
        else if( nSpAtkType == 4 )
        {
            return ConstString.ATKName4 ;
        }
        else if( nSpAtkType == 5 )
        {
            return ConstString.ATKName5 ;
        }

        return string.Empty ;
    }

    public static string FormatHPBarString( int nPower )
    {
        return String.Format(ConstString.HPBStringFormat, nPower);
    }

    /// <summary>
    /// The case labels are non-contiguous and out of order, which a switch allows. Indexes 14 and
    /// 23 share the challenge title. Unlisted values such as 8, 9, 13, 17, 22 and 28 reach the
    /// default, which returns AssetAddTitle1, the same text as case 1.
    /// </summary>
    public static string GetAssetAddTitle(int iIndex)
    {
        switch (iIndex)
        {
            case 1:
                return ConstString.AssetAddTitle1;
            case 2:
                return ConstString.AssetAddTitle2;
            case 3:
                return ConstString.AssetAddTitle3;
            case 4:
                return ConstString.AssetAddTitle4;
            case 5:
                return ConstString.AssetAddTitle5;
            case 6:
                return ConstString.AssetAddTitle6;
            case 7:
                return ConstString.AssetAddTitle7;
            case 10:
                return ConstString.AssetAddTitle10;
            case 11:
                return ConstString.AssetAddTitle11;
            case 12:
                return ConstString.AssetAddTitle12;
            case 14:
                return ConstString.UI_Challenge_Title;
            case 16:
                return ConstString.UI_Smarket_RewardTitle;
            case 18:
                return ConstString.UI_CupTeam_RewardTitle;
            case 19:
                return ConstString.UI_DispatchRewardTitle;
            case 20:
                return ConstString.AssetAddTitle13;
            case 21:
                return ConstString.AssetAddTitle14;
            case 23:
                return ConstString.UI_Challenge_Title; 
            case 15:
                return ConstString.RT_Weapon;
            case 24:
                return ConstString.UI_Store_Title;
            case 29:
                return ConstString.UI_RewardMsgTitle_GiftPackage;
            case 27:
                return ConstString.UI_Cupcuntry;
            case 30:
                return ConstString.UI_PLAYER_RETURN_TITLE;
            case 25:
                return ConstString.AssetAddTitle15;
            case 26:
                return ConstString.AssetAddTitle16;
            default:
                return ConstString.AssetAddTitle1;
        }
    }
    //获取时间的描述
    public static string GetTimeDes(int iTimeSpanFromNon)
    {
        // The thresholds and divisors work in seconds: 60 per minute, 3600 per hour, 86400 per day
        // and 864000 for ten days. Integer division truncates, so 3599 gives 59 minutes, 7200
        // gives 2 hours and 90000 gives 1 day. Negative spans fall into this first branch.
        if (iTimeSpanFromNon < 60)
        {
            return ConstString.UI_Mail_LessThanOneMin;
        }
        else if (iTimeSpanFromNon < 3600)
        {
            int iMin = iTimeSpanFromNon / 60;
            return iMin.ToString() + ConstString.TimeDesMinite;
        }
        else if (iTimeSpanFromNon < 86400)
        {
            int iHour = iTimeSpanFromNon / 60 / 60;
            return iHour.ToString() + ConstString.TimeDesHour;
        }
        else if (iTimeSpanFromNon < 864000)
        {
            int iDay = iTimeSpanFromNon / 60 / 60 / 24;
            return iDay.ToString() + ConstString.TimeDesDay;
        }
        else
        {
            // Spans of ten days or more return one fixed text with no number in it.
            return ConstString.TimeDesDays;
        }
    }

    /// <summary>
    /// Casting each ResEventResult member to int makes it a constant usable as a case label for the
    /// int parameter. Event_No_Info and unknown flags both give string.Empty, and GetResEventTitel
    /// below follows the same mapping for titles.
    /// </summary>
    public static string GetResEventInfo(int iEventFlag)
    {
        switch (iEventFlag)
        {
            case (int)UT_PathFindingMapData.ResEventResult.Event_No_Info:
                return string.Empty;
            case (int)UT_PathFindingMapData.ResEventResult.Event_No_Good:
                return ConstString.ResEventInfomation1;
            case (int)UT_PathFindingMapData.ResEventResult.Event_No_Gain:
                return ConstString.ResEventInfomation2;
            case (int)UT_PathFindingMapData.ResEventResult.Event_No_Story:
                return ConstString.ResEventInfomation3;
            case (int)UT_PathFindingMapData.ResEventResult.Event_Gain_Sth:
                return ConstString.ResEventInfomation4;
            default:
                return string.Empty;
        }
    }

    public static string GetResEventTitel(int iEventFlag)
    {
        switch (iEventFlag)
        {
            case (int)UT_PathFindingMapData.ResEventResult.Event_No_Info :
                return string.Empty;
            case (int)UT_PathFindingMapData.ResEventResult.Event_No_Good :
                return ConstString.ResEventTitel1;
            case (int)UT_PathFindingMapData.ResEventResult.Event_No_Gain :
                return ConstString.ResEventTitel2;
            case (int)UT_PathFindingMapData.ResEventResult.Event_No_Story :
                return ConstString.ResEventTitel3;
            case (int)UT_PathFindingMapData.ResEventResult.Event_Gain_Sth :
                return ConstString.ResEventTitel4;
            default:
                return string.Empty;
        }
    }

    public static string GetDecomposeDesc(int nCount)
    {
        return string.Format(ConstString.DecomposeDescFormat, nCount);
    }

    public static string GetWeaponDecomposeDesc(int nCount)
    {
        return string.Format(ConstString.UI_WeaponDecompose, nCount);
    }

    /// <summary>
    /// The rank type is looked up in the CSVTopList table; a missing row gives string.Empty rather
    /// than throwing, and a found row gives its strName.
    /// </summary>
    public static string GetRankDesc(int nRankType)
    {
        var item = CSVTopList.Instance().GetItem(nRankType);
        if (null == item)
        {
            return string.Empty;
        }
        return item.strName;
    }

    public static string GetChatRankDesc(int nRankType, int nRankNum)
    {
        // Because GetRankDesc returns string.Empty for an unknown rank type, the formatted line
        // still builds, just with an empty rank name before the number.
        return string.Format(ConstString.UI_RankCurNum, UTF8String.GetRankDesc(nRankType), nRankNum);
    }

    public static string GetCoopDesc( string strCommanderName, float fBonus )
    {
        // The bonus fraction is scaled to a whole percent, and the int cast truncates toward zero.
        // For example, 0.25 gives 25 and 0.129 gives 12 (12.9 truncated).
        return String.Format(ConstString.GetCoopDescFormat, UT_UIHelper.AddColor(strCommanderName, "[ff3c00]"), (int)(fBonus * 100));
    }

    public static string GetTechBroadcastString( string strPlayer, string strMiliName, string strLevel )
    {
        return String.Format(ConstString.TechBroadcastFormat, strPlayer, strMiliName, strLevel);
    }
    public static string GetGoldCardBroadcastString( string strPlayer, string strCardName )
    {
        return String.Format(ConstString.GoldBroadcastFormat, strPlayer, strCardName);
    }

    public static string GetAdvanceCardBroadcastString(string strPlayer, string strQualityName, string strAdvLevelName, string strCardName)
    {
        // The argument order differs from the parameter order: the card name goes in as {2} and
        // the advance level name as {3}, so the format string has to place them accordingly.
        return String.Format(ConstString.AdvanceCardBroadcastFormat, strPlayer, strQualityName, strCardName, strAdvLevelName);
    }

    /// <summary>
    /// Each listed broadcast type maps to its own format; any other type returns
    /// BroadcastFormatterError instead of an empty string.
    /// </summary>
    public static string BroadcastFormatter( EBroadcastType eType )
    {
        switch( eType )
        {
            case EBroadcastType.EB_ZhanLi :
                return ConstString.BroadcastFormatterZhanLi;
            case EBroadcastType.EB_Level :
                return ConstString.BroadcastFormatterLevel;
            case EBroadcastType.EB_Challenge :
                return ConstString.BroadcastFormatterChallenge;
            case EBroadcastType.EB_ResProduct_Open:
                return ConstString.BroadcastFormatterResProduct_Open;
            case EBroadcastType.EB_ResProduct_LevelUp:
                return ConstString.BroadcastFormatterResProduct_LevelUp;
            case EBroadcastType.EB_ResProduct_Plunder_Win:
                return ConstString.BroadcastFormatterResProduct_Plunder_Win;
            default :
                return ConstString.BroadcastFormatterError ;
        }
    }

    public static string BattleDefeatCardSoulDesc( string strCardSoul, string strTopLevel )
    {
        // ConstString.Master is always passed as {0}, as in the other BattleDefeat formatters that
        // take arguments, so the caller's values start at {1}.
        return String.Format(ConstString.BattleDefeatCardSoulDescFormat, ConstString.Master, strCardSoul, strTopLevel);
    }

    public static string BattleDefeatTechPowerDesc( string strTechPower )
    {
        return String.Format(ConstString.BattleDefeatTechPowerDescFormat, ConstString.Master, strTechPower);
    }

    public static string BattleDefeatCardDesc( string strGoldCount, string strSilveryCout, string strBlackCount )
    {
        // ConstString.Piece is inserted as {2}, between the gold count and the silver count, so
        // the black count lands at {4}.
        return String.Format(ConstString.BattleDefeatCardDescFormat, ConstString.Master, strGoldCount, ConstString.Piece, strSilveryCout, strBlackCount);
    }

    public static string BattleDefeatRetinueDesc( string strRetinueCount )
    {
        return String.Format(ConstString.BattleDefeatRetinueDescFormat, ConstString.Master, strRetinueCount);
    }

    public static string BattleDefeatWarriorDesc()
    {
        // With no arguments, String.Format still turns escaped braces into single braces, but a
        // numbered placeholder in this format would throw FormatException.
        return String.Format(ConstString.BattleDefeatWarriorDescFormat);
	}

    /// <summary>
    /// Two-stage build: fAdd goes into Format1, that text is colored with AddColor, and the result
    /// goes into Format3 as {0} together with the level title from SYSInfoSystem as {1}.
    /// </summary>
    public static string ActivitySFSZhanliAdd( int nLevel, float fAdd )
    {
        string strLevel = SYSInfoSystem.Instance().GetZhanliLevelTitle( nLevel );
        string strAdd = System.String.Format(ConstString.ActivitySFSZhanliAddFormat1, fAdd);
        strAdd = UT_UIHelper.AddColor(strAdd, "[fff800]");
        string strRet = System.String.Format(ConstString.ActivitySFSZhanliAddFormat3, strAdd, strLevel);

        return strRet;
    }

    public static string ActivityGoldCardPercentDesc( int nPercent )
    {
        return String.Format(ConstString.ActivityGoldCardPercentDescFormat, nPercent);
    }

    public static string ActivitySFSTianjiangAdd( int nLuck )
    {
        string strLuck = UT_UIHelper.AddColor(nLuck.ToString(), "[ff0000]");
        // Plain concatenation rather than String.Format: the colored luck number is appended after
        // the prefix text.
        string strRet = ConstString.ActivitySFSTianjiangAddFormat2 + strLuck;

        return strRet;
    }

    public static string BattleDefeatStrategyDesc()
    {
        return ConstString.BattleDefeatStrategyDescString;
    }

    /// <summary>
    /// Always returns a new, non-empty array, so index 0 exists for every guide type. BGT_Strategy
    /// is the only type with two labels, and unknown types get a single string.Empty.
    /// </summary>
    public static string[] GetBtnLblDesc( EBattleGuideType eGuideType )
    {
        switch( eGuideType )
        {
            case EBattleGuideType.BGT_CardSoul :
                return new string[]{ ConstString.GetBtnLblDescCardSoul };
            case EBattleGuideType.BGT_TechPower :
                return new string[]{ ConstString.GetBtnLblDescTechPower };
            case EBattleGuideType.BGT_FreeCard :
                return new string[]{ ConstString.GetBtnLblDescFreeCard };
            case EBattleGuideType.BGT_Retinue :
                return new string[]{ ConstString.GetBtnLblDescRetinue };
            case EBattleGuideType.BGT_Warrior:
                return new string[]{ ConstString.GetBtnLblDescWarrior };
            case EBattleGuideType.BGT_Strategy:
                return new string[]{ ConstString.GetBtnLblDescStrategy1, ConstString.GetBtnLblDescStrategy2 };
            default :
                return new string[]{ string.Empty };
        }
    }

    /// <summary>
    /// Eight resource item types have their own description; any other EResItemType value returns
    /// string.Empty.
    /// </summary>
    public static string GetItemDesc( EResItemType eType )
    {
        if( eType == EResItemType.RIT_ResProduce )
        {
            return ConstString.GetItemDescResProduce;
        }
        else if( eType == EResItemType.RIT_Decompose )
        {
            return ConstString.GetItemDescDecompose;
        }
        else if( eType == EResItemType.RIT_LevelByCardSoul )
        {
            return ConstString.GetItemDescLevelByCardSoul;
        }
        else if( eType == EResItemType.RIT_Lottery )
        {
            return ConstString.GetItemDescLottery;
        }
        else if( eType == EResItemType.RIT_Challenge )
        {
            return ConstString.GetItemDescChallenge;
        }
        else if( eType == EResItemType.RIT_LevelByWarrior )
        {
            return ConstString.GetItemDescLevelByWarrior;
        }
        else if( eType == EResItemType.RIT_Hero )
        {
            return ConstString.GetItemDescHero;
        }
        else if( eType == EResItemType.RIT_Mall )
        {
            return ConstString.GetItemDescMall;
        }

        return string.Empty;
    }

    public static string GetStoneDesc( string sStoneType, int nLevel, int nStar, int nWuli, int nZhili, int nBingli )
    {
        string strRet = string.Empty;

        // The heading is the stone type, then the formatted level and star, then ": ".
        strRet = sStoneType + System.String.Format(ConstString.StoneLevel, nLevel, nStar) + ": ";
        string strSplit = string.Empty;
        // Each stat is appended only when it is non-zero, and each appended stat except the last
        // ends with a space. For example, Wuli 5, Zhili 0, Bingli 3 gives "Wuli+5 Bingli+3". A
        // negative value prints as "+-3" because "+" is always added.
        if( nWuli != 0 )
        {
            strSplit += ( ConstString.Wuli + "+" + nWuli + " " );
        }
        if( nZhili != 0 )
        {
            strSplit += ( ConstString.Zhili + "+" + nZhili + " " );
        }
        if( nBingli != 0 )
        {
            strSplit += ( ConstString.Bingli + "+" + nBingli );
        }

        return ( strRet + strSplit );
    }

     /// <summary>
     /// Picks one of four stone-specific formats and fills {0} to {3} with level, star, stone count
     /// and card soul. For a stone type outside the four, strUpgradeFormat stays string.Empty, so
     /// String.Format returns an empty string.
     /// </summary>
     public static string GetStoneUpgradeDesc(ECardStoneType eStoneType, int nLevel, int nStar, int nStone, int nCardSoul)
    {
        string strUpgradeFormat = string.Empty ;
        if( eStoneType == ECardStoneType.CST_Dragon )
        {
            strUpgradeFormat = ConstString.GetDragonStoneUpgradeDescFormat;
        }
        else if( eStoneType == ECardStoneType.CST_Tiger )
        {
            strUpgradeFormat = ConstString.GetTigerStoneUpgradeDescFormat;
        }
        else if( eStoneType == ECardStoneType.CST_Rosefinch )
        {
            strUpgradeFormat = ConstString.GetRosefinchStoneUpgradeDescFormat;
        }
        else if( eStoneType == ECardStoneType.CST_Redtortoise )
        {
            strUpgradeFormat = ConstString.GetRedtortoiseStoneUpgradeDescFormat;
        }

        return String.Format(strUpgradeFormat, nLevel, nStar, nStone, nCardSoul);
    }

    /// <summary>
    /// States 0 to 3 each get their own text wrapped by AddColor; states 2 and 3 share one color
    /// tag. Any other state leaves the result as string.Empty without a color tag.
    /// </summary>
    public static string GetNetState(int nState)
    {
        string strNetState = string.Empty;
        switch(nState)
        {
            case 0:
                strNetState = UT_UIHelper.AddColor(ConstString.NetGood, "[00ff00]");
                break;
            case 1:
                strNetState = UT_UIHelper.AddColor(ConstString.NetNormal, "[00ffff]");
                break;
            case 2:
                strNetState = UT_UIHelper.AddColor(ConstString.NetBad, "[ff0000]");
                break;
            case 3:
                strNetState = UT_UIHelper.AddColor(ConstString.NetMantainance, "[ff0000]");
                break;
            default :
                break;
        }

        return strNetState;
    }

    /// <summary>
    /// Plan indexes are zero-based: 0, 1 and 2 map to UI_Budui_Plan1 to UI_Budui_Plan3, and any
    /// other index gives string.Empty.
    /// </summary>
    public static string GetPlanName(int nIndex)
    {
        switch (nIndex)
        {
            case 0:
                return ConstString.UI_Budui_Plan1;
            case 1:
                return ConstString.UI_Budui_Plan2;
            case 2:
                return ConstString.UI_Budui_Plan3;
            default:
                return string.Empty;
        }
    }
}
