/*
 * Reads the player's soldier-tech state and resolves it through the CSV tables into soldier, tech
 * and tech-level rows; that state has one entry per military type, each with a soldier level and
 * per-slot tech levels. GetSoldierItem, GetTechItem and GetTechLevelItem form a lookup chain that
 * every path and bonus method builds on. The path builders collect either the rows the player has
 * reached or the full set, and the bonus and percent methods sum the Wuli, Zhili and Bingli
 * columns of those rows. Request methods send upgrade and clean messages to the server and briefly
 * block the screen for a reply. Init registers the broadcast text parser.
 */
using sanguoprotocol;
using System;
using System.Collections.Generic;
using UnityEngine;


//! 军队科技系统
public class TechSystem
{
    public static int[]                 MiliSpAtkType = new int[] { (int)EZhanfaType.ZFT_TeShu_Gong, (int)EZhanfaType.ZFT_TeShu_Fang, (int)EZhanfaType.ZFT_TeShu_Gong_Fang };
    public static EMiliType[]   ResTarget = new EMiliType[] { EMiliType.MT_QiBing, EMiliType.MT_QiangBing, EMiliType.MT_GongBing };

    private const int       Gong_Max_Zhanfa_Count = 2;		//弓箭手最大拥有绝技数量，和资源型绝技需要一致
    private const int       Qiang_Max_Zhanfa_Count = 2;		//枪兵最大拥有绝技数量，和资源型绝技需要一致
    private const int       Qi_Max_Zhanfa_Count = 4;		//骑兵最大拥有绝技数量，和资源型绝技需要一致

    /// <summary>
    /// Must run before soldier-tech broadcasts arrive so they can be turned into text.
    /// </summary>
    public static void Init()
    {
        Singleton<SYSBroadcastSystem>.Instance().RegisterParseFunc((int)SerailBroadcastType.SERAILBROADCAST_SOLDIER_TECH, TechBroadcastParse);
    }

    /// <summary>
    /// Last DTI_Tech dirty value seen by UpdateOssLog; it starts at 0, so the first call logs
    /// unless the data flag is still 0.
    /// </summary>
    private static int m_nTechDirtyFlag = 0;
    /// <summary>
    /// Reports per-type completion percentages only when the tech data's dirty flag has changed
    /// since the last report, then stores the new flag so repeated calls do nothing until the data
    /// changes again.
    /// </summary>
    public static void UpdateOssLog()
    {
        if (m_nTechDirtyFlag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Tech))
        {
            // Sized for every military type, though only the first three entries are sent to the
            // log.
            int[] nTechPercent = new int[(int)EMiliType.MT_Count];
            for (int i = 0; i < (int)EMiliType.MT_Count; i++)
            {
                List<CSVSoldier.Item> playerSoldierUpgradePath_Old = TechSystem.GetPlayerSoldierUpgradePath((EMiliType)i);
                List<CSVSoldier.Item> soldierUpgradePath_Old = TechSystem.GetFullSoldierUpgradePath((EMiliType)i);
                List<CSVTechLevel.Item> playerTechUpgradePath_Old = TechSystem.GetPlayerTechUpgradePath((EMiliType)i);
                List<CSVTechLevel.Item> techUpgradePath_Old = TechSystem.GetFullTechUpgradePath((EMiliType)i);

                float soldierOldWuli = 0; float soldierOldZhili = 0; float soldierOldBingli = 0; float soldierFullWuli = 0; float soldierFullZhili = 0; float soldierFullBingli = 0;

                foreach (CSVSoldier.Item item in playerSoldierUpgradePath_Old)
                {
                    soldierOldWuli += item.fWuliBonus;
                    soldierOldZhili += item.fZhiliBonus;
                    soldierOldBingli += item.fBingliBonus;
                }

                foreach (CSVTechLevel.Item item in playerTechUpgradePath_Old)
                {
                    soldierOldWuli += item.fWuliBonus;
                    soldierOldZhili += item.fZhiliBonus;
                    soldierOldBingli += item.fBingliBonus;
                }

                foreach (CSVSoldier.Item item in soldierUpgradePath_Old)
                {
                    soldierFullWuli += item.fWuliBonus;
                    soldierFullZhili += item.fZhiliBonus;
                    soldierFullBingli += item.fBingliBonus;
                }

                foreach (CSVTechLevel.Item item in techUpgradePath_Old)
                {
                    soldierFullWuli += item.fWuliBonus;
                    soldierFullZhili += item.fZhiliBonus;
                    soldierFullBingli += item.fBingliBonus;
                }

                // Owned bonus over attainable bonus, with the three columns pooled, scaled to a
                // percent and truncated: owned 30 of a possible 120 gives 25. This is the same
                // ratio as GetTechCompletePercent.
                nTechPercent[i] = (int)((soldierOldWuli + soldierOldZhili + soldierOldBingli) / (soldierFullWuli + soldierFullZhili + soldierFullBingli) * 100);
            }

            OSSLog.Tech.UpgradePercent(nTechPercent[0], nTechPercent[1], nTechPercent[2]);

            m_nTechDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Tech);
        }
    }

    /// <summary>
    /// True only when every military type is still at soldier level 1 and every one of its tech
    /// slots is at level 0; the first deviation returns false.
    /// </summary>
    public static bool IsTechEmpty()
    {
        SCDataSoldiresTech tech = PlayerData.Instance().GetDataObject<SCDataSoldiresTech>(DataTypeIndex.DTI_Tech);
        for (int i = 0; i < (int)EMiliType.MT_Count; i++)
        {
            if (tech.soldires[i].level != 1)
            {
                return false;
            }

            for (int j = 0; j < (int)SoldierTechDef.TECH_COUNT; j++)
            {
                if (tech.soldires[i].itemsLevel[j] != 0)
                {
                    return false;
                }
            }
        }

        return true;
    }
    /// <summary>
    /// Registered in Init as the formatter for soldier-tech broadcasts. It expects exactly two ints
    /// (tech config id, reached level) and one string (player name); any other counts return false
    /// and leave strOutput empty.
    /// </summary>
    static private bool TechBroadcastParse(int nBroadcastID, List<string> strParam, List<int> intParam, out string strOutput)
    {
        strOutput = string.Empty;
        if (intParam.Count != 2)
        {
            return false;
        }

        if (strParam.Count != 1)
        {
            return false;
        }

        string strPlayerName = string.Empty;
        string strTechName = string.Empty;
        string strLevel = string.Empty;

        strPlayerName = strParam[0];

        // The tech config row is keyed by the first int, and its name is what appears in the text.
        CSVTechConfig.Item techItem = CSVTechConfig.Instance().GetItem(intParam[0]);
        strTechName = techItem.strName;

        strLevel = intParam[1].ToString();

        strOutput = UTF8String.GetTechBroadcastString(strPlayerName, strTechName, strLevel);

         return true;
    }
    /// <summary>
    /// Asks the server to clean tech with the money clean type; CleanTechPowerCardSoul differs only
    /// in the type it sends.
    /// </summary>
    public static void CleanTechPowerMoney()
    {
        CSTechClean msg = new CSTechClean();
        msg.nType = (int)TECH_CLEAN_TYPE.TCT_MONEY;		//清洗兵力
        Game.Instance().GetNetMsgSender().Send(msg, ProtocolType.CS_TECH_CLEAN);

        // Blocks the screen while waiting for the reply, with the same arguments as the other
        // request methods here.
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(12, 0.1f);
    }
    public static void CleanTechPowerCardSoul()
    {
        CSTechClean msg = new CSTechClean();
        msg.nType = (int)TECH_CLEAN_TYPE.TCT_CARDGHOST;	//清洗兵力
        Game.Instance().GetNetMsgSender().Send(msg, ProtocolType.CS_TECH_CLEAN);

        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(12, 0.1f);
    }
    /// <summary>
    /// Requests a soldier-level upgrade for one type. An item index of -1 distinguishes this
    /// request from TechUpgrade, which sends a tech slot index in the same message.
    /// </summary>
    public static void SoldierUpgrade(EMiliType eMilitype)
    {
        CSSoldireTechUpgrade msg = new CSSoldireTechUpgrade();
        msg.prototype = (int)SYSTEM_FUNCTION_TYPE.SOLDIER_TECH;
        msg.militype = (int)eMilitype;
        msg.itemindex = -1;
        Game.Instance().GetNetMsgSender().Send(msg, ProtocolType.CS_SOLDIRETECH_UPGRADE);

        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(12, 0.1f);
        // Both sounds start right after sending, before any reply has arrived.
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_UI_WIDGET, "Common/ceremony");        
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_DELAY, "Resources/Common/Victory");
    }
    /// <summary>
    /// Requests an upgrade of one tech slot; the screen wait gets 0.3 as its second argument
    /// instead of the 0.1 used elsewhere.
    /// </summary>
    public static void TechUpgrade(EMiliType eMilitype, int nTechIndex)
    {
        CSSoldireTechUpgrade msg = new CSSoldireTechUpgrade();
        msg.prototype = (int)SYSTEM_FUNCTION_TYPE.SOLDIER_TECH;
        msg.militype = (int)eMilitype;
        msg.itemindex = nTechIndex;
        Game.Instance().GetNetMsgSender().Send(msg, ProtocolType.CS_SOLDIRETECH_UPGRADE);

        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(12, 0.3f);
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_UI_WIDGET, "UI/Tech/UpgradeAudio");
    }    
    /// <summary>
    /// Sums one ability column over every soldier row the player has reached and every tech-level
    /// row unlocked for that type. Any ability other than Wuli, Zhili or Bingli adds nothing, so
    /// the result is 0.
    /// </summary>
    public static float GetAbilityBonus(EMiliType eMilitype, ECardAbility eCardAbility)
    {
        float bonus = 0.0f;

        List<CSVSoldier.Item> playerSoldierUpgradePath = TechSystem.GetPlayerSoldierUpgradePath(eMilitype);
        List<CSVTechLevel.Item> playerTechUpgradePath = TechSystem.GetPlayerTechUpgradePath(eMilitype);

        foreach (CSVSoldier.Item item in playerSoldierUpgradePath)
        {
            if (eCardAbility == ECardAbility.CA_Wuli)
            {
                bonus += item.fWuliBonus;
            }
            else if (eCardAbility == ECardAbility.CA_Zhili)
            {
                bonus += item.fZhiliBonus;
            }
            else if (eCardAbility == ECardAbility.CA_Bingli)
            {
                bonus += item.fBingliBonus;
            }
        }

        foreach (CSVTechLevel.Item item in playerTechUpgradePath)
        {
            if (eCardAbility == ECardAbility.CA_Wuli)
            {
                bonus += item.fWuliBonus;
            }
            else if (eCardAbility == ECardAbility.CA_Zhili)
            {
                bonus += item.fZhiliBonus;
            }
            else if (eCardAbility == ECardAbility.CA_Bingli)
            {
                bonus += item.fBingliBonus;
            }
        }

        return bonus;
    }
    /// <summary>
    /// Scales an ability value by the tech bonus of a card's military type. kTempCard is used when
    /// given; otherwise the card is found by guid and cloned. Returns false with nRealBonus 0 when
    /// no card is found.
    /// </summary>
    public static bool GetCardTechBonus(int nGuid, Card kTempCard, ECardAbility eCardAbility, int nCurrentAbility, out int nRealBonus)
    {
        nRealBonus = 0;
        Card card = null;
        Card c2;

        if (kTempCard != null)
        {
            card = kTempCard;
        }
        else
        {
            c2 = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
        
            if (c2 != null)
	        {
		        card = c2.Clone();
	        }
        }
        
        if (card == null)
        {
	        return false;
        }
        
        float fBonus = TechSystem.GetAbilityBonus(card.Militype(), eCardAbility);
        // The cast truncates toward zero: 130 at a 0.25 bonus is 32.5, stored as 32.
        nRealBonus = (int)(nCurrentAbility * fBonus);

        return true;
    }
    /// <summary>
    /// Row for the player's current soldier level of this type.
    /// </summary>
    public static CSVSoldier.Item GetCurrentSoldierItem(EMiliType eMilitype)
    {
        int nCurrentSoldierLevel = PlayerData.Instance().GetDataObject<SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)eMilitype].level;
        return TechSystem.GetSoldierItem(eMilitype, nCurrentSoldierLevel);
    }
    /// <summary>
    /// Row one level above the current one; it is null once the current level is 5, because
    /// GetSoldierItem maps only levels 1 to 5.
    /// </summary>
    public static CSVSoldier.Item GetNextSoldierItem(EMiliType eMilitype)
    {
        int nCurrentSoldierLevel = PlayerData.Instance().GetDataObject<SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)eMilitype].level;       
        return TechSystem.GetSoldierItem(eMilitype, nCurrentSoldierLevel + 1);
    }
    /// <summary>
    /// Resolves the tech-level row for the slot's current level under the current soldier level. A
    /// slot at level 0 gives null, since GetTechLevelItem maps only levels 1 to 4.
    /// GetCurrentTechLevelItem performs the same lookup.
    /// </summary>
    public static CSVTechLevel.Item GetCurrentTechItem(EMiliType eMilitype, int nTechIndex)
    {
        int nCurrentSoldierLevel = PlayerData.Instance().GetDataObject<SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)eMilitype].level;
        int nCurrentTechLevel = PlayerData.Instance().GetDataObject<SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)eMilitype].itemsLevel[nTechIndex];
        return TechSystem.GetTechLevelItem(eMilitype, nCurrentSoldierLevel, nTechIndex, nCurrentTechLevel);
    }
    public static CSVTechLevel.Item GetCurrentTechLevelItem(EMiliType eMilitype, int nTechIndex)
    {
        int nCurrentSoldierLevel = PlayerData.Instance().GetDataObject<SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)eMilitype].level;
        int nCurrentTechLevel = PlayerData.Instance().GetDataObject<SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)eMilitype].itemsLevel[nTechIndex];
        return TechSystem.GetTechLevelItem(eMilitype, nCurrentSoldierLevel, nTechIndex, nCurrentTechLevel);
    }
    /// <summary>
    /// Same lookup one tech level higher; it returns null past level 4.
    /// </summary>
    public static CSVTechLevel.Item GetNextTechLevelItem(EMiliType eMilitype, int nTechIndex)
    {
        int nCurrentSoldierLevel = PlayerData.Instance().GetDataObject<SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)eMilitype].level;
        int nCurrentTechLevel = PlayerData.Instance().GetDataObject<SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)eMilitype].itemsLevel[nTechIndex];
        return TechSystem.GetTechLevelItem(eMilitype, nCurrentSoldierLevel, nTechIndex, nCurrentTechLevel + 1);
    }
    /// <summary>
    /// Soldier rows for levels 1 through the current level, in order: level 3 yields the rows for
    /// 1, 2 and 3.
    /// </summary>
    public static List<CSVSoldier.Item> GetPlayerSoldierUpgradePath(EMiliType eMilitype)
    {
        List<CSVSoldier.Item> result = new List<CSVSoldier.Item>();

        int nCurrentSoldierLevel = PlayerData.Instance().GetDataObject<SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)eMilitype].level;
        for (int i = 1; i <= nCurrentSoldierLevel; i++)
        {
            result.Add(GetSoldierItem(eMilitype, i));
        }

        return result;
    }
    /// <summary>
    /// Tech-level rows 1 through the slot's current level, all taken under the current soldier
    /// level only.
    /// </summary>
    public static List<CSVTechLevel.Item> GetPlayerCurrentTechPath(EMiliType eMilitype, int nTechIndex)
    {
        List<CSVTechLevel.Item> result = new List<CSVTechLevel.Item>();

        int nCurrentSoldierLevel = PlayerData.Instance().GetDataObject<SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)eMilitype].level;
        int nCurrentTechLevel = PlayerData.Instance().GetDataObject<SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)eMilitype].itemsLevel[nTechIndex];
        for (int i = 1; i <= nCurrentTechLevel; i ++)
        {
            CSVTechLevel.Item techLevelItem = GetTechLevelItem(eMilitype, nCurrentSoldierLevel, nTechIndex, i);
            result.Add(techLevelItem);
        }

        return result;
    }
    /// <summary>
    /// Same as the single-slot overload, concatenated over every slot index from 0 to TECH_COUNT -
    /// 1.
    /// </summary>
    public static List<CSVTechLevel.Item> GetPlayerCurrentTechPath(EMiliType eMilitype)
    {
        List<CSVTechLevel.Item> result = new List<CSVTechLevel.Item>();

        int nCurrentSoldierLevel = PlayerData.Instance().GetDataObject<SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)eMilitype].level;

        for (int j = 0; j < (int)SoldierTechDef.TECH_COUNT; j++)
        {
            int nCurrentTechLevel = PlayerData.Instance().GetDataObject<SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)eMilitype].itemsLevel[j];
            for (int i = 1; i <= nCurrentTechLevel; i++)
            {
                CSVTechLevel.Item techLevelItem = GetTechLevelItem(eMilitype, nCurrentSoldierLevel, j, i);
                result.Add(techLevelItem);
            }
        }

        return result;
    }
    /// <summary>
    /// Every tech-level row of every slot at each soldier level strictly below the current one,
    /// each counted as fully learned up to MAX_TECH_LEVEL; the current level contributes nothing.
    /// </summary>
    public static List<CSVTechLevel.Item> GetPlayerBeforeTechPath(EMiliType eMilitype)
    {
        List<CSVTechLevel.Item> result = new List<CSVTechLevel.Item>();

        int nCurrentSoldierLevel = PlayerData.Instance().GetDataObject<SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)eMilitype].level;

        // 所有已进阶的兵种
        for (int l = 1; l < nCurrentSoldierLevel; l ++)
        {
            // 兵种之前
            for (int j = 0; j < (int)SoldierTechDef.TECH_COUNT; j++)
            {
                for (int i = 1; i <= (int)SoldierTechDef.MAX_TECH_LEVEL; i++)
                {
                    CSVTechLevel.Item techLevelItem = GetTechLevelItem(eMilitype, l, j, i);
                    result.Add(techLevelItem);
                }
            }
        }

        return result;
    }
    /// <summary>
    /// Combines the two earlier path builders: soldier levels below the current one count every
    /// slot at its maximum, as GetPlayerBeforeTechPath does, and only the current level uses the
    /// stored slot levels, as GetPlayerCurrentTechPath(eMilitype) does.
    /// </summary>
    public static List<CSVTechLevel.Item> GetPlayerTechUpgradePath(EMiliType eMilitype)
    {
        List<CSVTechLevel.Item> result = new List<CSVTechLevel.Item>();

        int nCurrentSoldierLevel = PlayerData.Instance().GetDataObject<SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)eMilitype].level;

        // 所有已进阶的兵种
        for (int l = 1; l <= nCurrentSoldierLevel; l++)
        {
            // 这个兵种的所有已学科技
            for (int j = 0; j < (int)SoldierTechDef.TECH_COUNT; j++)
            {
                int nCurrentTechLevel = PlayerData.Instance().GetDataObject<SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)eMilitype].itemsLevel[j];
                int nEndLevel = (int)SoldierTechDef.MAX_TECH_LEVEL;

                // Stored itemsLevel values describe only the current soldier level. With two slots
                // that max out at 4, a player at soldier level 2 with slot levels 3 and 1 would
                // get 8 rows from level 1 and then 4 from level 2.
                if (l == nCurrentSoldierLevel)
                {
                    nEndLevel = nCurrentTechLevel;
                }

                for (int i = 1; i <= nEndLevel; i++)
                {
                    CSVTechLevel.Item techLevelItem = GetTechLevelItem(eMilitype, l, j, i);
                    result.Add(techLevelItem);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// All soldier rows from level 1 to MAX_SOLDIER_LEVEL, the denominator side of the completion
    /// ratios.
    /// </summary>
    public static List<CSVSoldier.Item> GetFullSoldierUpgradePath(EMiliType eMilitype)
    {
        List<CSVSoldier.Item> result = new List<CSVSoldier.Item>();

        for (int i = 1; i <= (int)SoldierTechDef.MAX_SOLDIER_LEVEL; i++)
        {
            result.Add(GetSoldierItem(eMilitype, i));
        }

        return result;
    }
    /// <summary>
    /// Every tech-level row for every soldier level, slot and tech level, which is the maximum the
    /// player can reach.
    /// </summary>
    public static List<CSVTechLevel.Item> GetFullTechUpgradePath(EMiliType eMilitype)
    {
        List<CSVTechLevel.Item> result = new List<CSVTechLevel.Item>();

        for (int l = 1; l <= (int)SoldierTechDef.MAX_SOLDIER_LEVEL; l++)
        {
            for (int j = 0; j < (int)SoldierTechDef.TECH_COUNT; j++)
            {
                for (int i = 1; i <= (int)SoldierTechDef.MAX_TECH_LEVEL; i++)
                {
                    CSVTechLevel.Item techLevelItem = GetTechLevelItem(eMilitype, l, j, i);
                    result.Add(techLevelItem);
                }
            }
        }
                
        return result;
    }

    /// <summary>
    /// Decides whether a zhanfa is usable for soldier-tech row nId. It returns false when the row
    /// is missing and true for the row's default zhanfa. Any other zhanfa is true only when the
    /// player's soldier level for the row's base type reaches the configured limit.
    /// </summary>
    public static bool IsOperationOpen(int nId, int nZhanfaId)
    {
        CSVSoldireTech.Item miliInfo = CSVSoldireTech.Instance().GetItem(nId);
        if (null == miliInfo)
        {
            return false;
        }
        else
        {
            EMiliType type = (EMiliType)miliInfo.nBaseType;
            int defZfa = miliInfo.nDefaultZhanfa;
            if (nZhanfaId == defZfa)
            {
                return true;
            }
            else
            {
                string strValue;
                int nLevel;
                // The limit comes from section TrainingBook, key SpZhanfaLimitLevel, and falls
                // back to 2 when absent, so a player at level 1 gets false. A value that is
                // present but not numeric makes int.Parse throw.
                if (!Singleton<UT_IniConfigSystem>.Instance().Get("TrainingBook", "SpZhanfaLimitLevel", out strValue))
                {
                    nLevel = 2;
                }
                else
                {
                    nLevel = int.Parse(strValue);
                }
                int nCurLevel = PlayerData.Instance().GetDataObject<SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)type].level;
                if (nCurLevel >= nLevel)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }

    /// <summary>
    /// Maps soldier levels 1 to 5 onto the SldLevel1 to SldLevel5 ids of the type's tech config
    /// row; any other level, 0 included, returns null.
    /// </summary>
    public static CSVSoldier.Item GetSoldierItem(EMiliType miliType, int nSoldierLevel)
    {
        CSVTechConfig.Item techItem = CSVTechConfig.Instance().GetItem((int)miliType);

        CSVSoldier.Item Soldier = null;
        if (nSoldierLevel == 1)
        {
            Soldier = CSVSoldier.Instance().GetItem(techItem.SldLevel1);
        }
        else if (nSoldierLevel == 2)
        {
            Soldier = CSVSoldier.Instance().GetItem(techItem.SldLevel2);
        }
        else if (nSoldierLevel == 3)
        {
            Soldier = CSVSoldier.Instance().GetItem(techItem.SldLevel3);
        }        
        else if (nSoldierLevel == 4)
        {
            Soldier = CSVSoldier.Instance().GetItem(techItem.SldLevel4);
        }
        else if (nSoldierLevel == 5)
        {
            Soldier = CSVSoldier.Instance().GetItem(techItem.SldLevel5);
        }

        return Soldier;
    }
    /// <summary>
    /// Maps slot indices 0 to 3 onto the soldier row's nTech1ID to nTech4ID; any other index
    /// returns null.
    /// </summary>
    public static CSVTech.Item GetTechItem(EMiliType miliType, int nSoldierLevel, int nTechIndex)
    {
        CSVSoldier.Item Soldier = GetSoldierItem(miliType, nSoldierLevel);
        
        CSVTech.Item tech = null; 
        if (nTechIndex == 0)
        {
            tech = CSVTech.Instance().GetItem(Soldier.nTech1ID);
        }
        else if (nTechIndex == 1)
        {
            tech = CSVTech.Instance().GetItem(Soldier.nTech2ID);
        }
        else if (nTechIndex == 2)
        {
            tech = CSVTech.Instance().GetItem(Soldier.nTech3ID);
        }
        else if(nTechIndex == 3)
        {
            tech = CSVTech.Instance().GetItem(Soldier.nTech4ID);
        }

        return tech;
    }
    /// <summary>
    /// Last link of the lookup chain: takes nLevel1ID to nLevel4ID of the tech row for tech levels
    /// 1 to 4, and returns null for any other level.
    /// </summary>
    public static CSVTechLevel.Item GetTechLevelItem(EMiliType miliType, int nSoldierLevel, int nTechIndex, int nTechLevel)
    {
        CSVTech.Item tech = GetTechItem(miliType, nSoldierLevel, nTechIndex);

        CSVTechLevel.Item techLevel = null;       
        if (nTechLevel == 1)
        {
            techLevel = CSVTechLevel.Instance().GetItem(tech.nLevel1ID);
        }
        else if (nTechLevel == 2)
        {
            techLevel = CSVTechLevel.Instance().GetItem(tech.nLevel2ID);
        }
        else if (nTechLevel == 3)
        {
            techLevel = CSVTechLevel.Instance().GetItem(tech.nLevel3ID);
        }        
        else if (nTechLevel == 4)
        {
            techLevel = CSVTechLevel.Instance().GetItem(tech.nLevel4ID);
        }

        return techLevel;
    }
    /// <summary>
    /// Returns the same pooled ratio UpdateOssLog computes, all Wuli, Zhili and Bingli bonus
    /// reached over the full total, but as an untruncated fraction rather than an int percent.
    /// </summary>
    public static float GetTechCompletePercent(EMiliType miliType)
    {
        List<CSVSoldier.Item> playerSoldierUpgradePath_Old = TechSystem.GetPlayerSoldierUpgradePath(miliType);
        List<CSVSoldier.Item> soldierUpgradePath_Old = TechSystem.GetFullSoldierUpgradePath(miliType);
        List<CSVTechLevel.Item> playerTechUpgradePath_Old = TechSystem.GetPlayerTechUpgradePath(miliType);
        List<CSVTechLevel.Item> techUpgradePath_Old = TechSystem.GetFullTechUpgradePath(miliType);

        float soldierOldWuli = 0; float soldierOldZhili = 0; float soldierOldBingli = 0; float soldierFullWuli = 0; float soldierFullZhili = 0; float soldierFullBingli = 0;

        foreach (CSVSoldier.Item item in playerSoldierUpgradePath_Old)
        {
            soldierOldWuli += item.fWuliBonus; 
            soldierOldZhili += item.fZhiliBonus;  
            soldierOldBingli += item.fBingliBonus;
        }

        foreach (CSVTechLevel.Item item in playerTechUpgradePath_Old)
        {
            soldierOldWuli += item.fWuliBonus; 
            soldierOldZhili += item.fZhiliBonus; 
            soldierOldBingli += item.fBingliBonus;
        }

        foreach (CSVSoldier.Item item in soldierUpgradePath_Old)
        {
            soldierFullWuli += item.fWuliBonus; 
            soldierFullZhili += item.fZhiliBonus;  
            soldierFullBingli += item.fBingliBonus;
        }

        foreach (CSVTechLevel.Item item in techUpgradePath_Old)
        {
            soldierFullWuli += item.fWuliBonus; 
            soldierFullZhili += item.fZhiliBonus; 
            soldierFullBingli += item.fBingliBonus;
        }

        float f = (soldierOldWuli + soldierOldZhili + soldierOldBingli) / (soldierFullWuli + soldierFullZhili + soldierFullBingli);

        return f;
    }
    /// <summary>
    /// Picks the nIndex-th id from the row's '|'-separated strZhanFa list: with "101|102", index 1
    /// gives 102 and index 2 gives 0.
    /// </summary>
    public static int GetZhanfaID(int nSoldireID, int nIndex)
    {
        int nZhanfaId = 0;
        CSVSoldireTech.Item item = CSVSoldireTech.Instance().GetItem(nSoldireID);
        string[] strArZhanfaIds = item.strZhanFa.Split(new char[] { '|' });
        if (nIndex >= strArZhanfaIds.Length)
        {
            return nZhanfaId;
        }
        nZhanfaId = int.Parse(strArZhanfaIds[nIndex]);

        return nZhanfaId;
    }
}
