/*
 * Client-side store and rules for magic weapons and their materials. Init registers handlers for
 * server messages that replace, add, remove or change weapons held in m_kWeaponMap and counts held
 * in m_arrMaterials; each handler then raises a PlayerData dirty flag so views can refresh.
 * Request methods build a GameEvent of ints and send it, and the matching handler applies the
 * server's reply. The rest derive values from CSV tables and m_mwConfig: attribute levels from
 * experience, upgrade and smelting costs, combat power, tooltip text and icon paths. Init must run
 * first, because the cost and experience helpers read m_mwConfig.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using ProtoBuf;
using sanguoprotocol;

/// <summary>
/// Singleton that owns the player's magic weapon list and material counts, and holds the lookups
/// that turn CSV rows into levels, costs and display text.
/// </summary>
public class SYSMagicWeapon : Singleton<SYSMagicWeapon>
{
    /// <summary>
    /// Cap on skills per weapon; the combat power and skill text loops use a literal 3 instead.
    /// </summary>
    public const   int                              MAX_SKILL_COUNT = 3;                   //技能最大数量
    /// <summary>
    /// Besides naming a limit, this is the upper bound of the level-row walks (rows 1..99) and the
    /// divisor in GetWeaponSmritiCost.
    /// </summary>
    public const   int                              MAX_WEAPON_COUNT = 100;                 //改装神器最大数量
    /// <summary>
    /// Row 1 of CSVMagicWeaponConf, set in Init; it stays null until Init runs, and every helper
    /// that reads it needs that call first.
    /// </summary>
    public   CSVMagicWeaponConf.Item                m_mwConfig;                                 //神器通用配置
    /// <summary>
    /// Count per material type, indexed by type. Server messages overwrite these values; they are
    /// never added to.
    /// </summary>
    private  int[]                                  m_arrMaterials = new int[MagicWeapon.MW_MATERIAL_COUNT];    //材料
    /// <summary>
    /// Weapons keyed by guid. Sync messages refill it, and upgrade and decompose replies remove
    /// entries.
    /// </summary>
    private  Dictionary<int, MagicWeapon>           m_kWeaponMap = new Dictionary<int, MagicWeapon>();          //神器

    /// <summary>
    /// Zero means "no weapon". GetCardEquipedWeapon returns this value when nothing is found, and
    /// Upgrade and Enhance ignore a target of 0.
    /// </summary>
    public static readonly int INVALID_GUID = 0;
    //初始化
    public void Init() 
    {
        // Binds each server message id to its handler. The request helpers send the matching
        // requests, and OnReqSmritiWeapon and OnReqLockWeapon wait on ids 766 and 768, which are
        // bound here.
        MessageDispatcher.Instance().RegeditMsgFunc(759, OnAddMaterial);
        MessageDispatcher.Instance().RegeditMsgFunc(757, OnSyncWeapon);
        MessageDispatcher.Instance().RegeditMsgFunc(756, OnAddWeapon);
        MessageDispatcher.Instance().RegeditMsgFunc(758, OnSyncMaterial);
        MessageDispatcher.Instance().RegeditMsgFunc(751, OnUpgrade);
        MessageDispatcher.Instance().RegeditMsgFunc(753, OnDecompose);
        MessageDispatcher.Instance().RegeditMsgFunc(755, OnRecast);
        MessageDispatcher.Instance().RegeditMsgFunc(764, OnEnhance);
        MessageDispatcher.Instance().RegeditMsgFunc(766, OnSmriti);
        MessageDispatcher.Instance().RegeditMsgFunc(768, OnRecLockWeapon);

        //注册神器配置ID
        m_mwConfig = CSVMagicWeaponConf.Instance().GetItem(1);

        //设置脏标记
        PlayerData.Instance().SetDataDirtyFlag(DataTypeIndex.DTI_MagicWeapon, 0);
        // Both flags start at 0. Each handler then calls IncreaseDirtyFlag, so a change in the
        // flag tells views the data changed.
        PlayerData.Instance().SetDataDirtyFlag(DataTypeIndex.DTI_MagicWeaponMaterial, 0);
    }
    
    //获取UI神器列表
    public static UIWeaponList GetUIWeaponList()
    {
        // Loads the list prefab and returns its UIWeaponList component. No other setup is done.
        UIWeaponList uiweaponItem = ResourceMgr.LoadResources("UI/UIWeaponListPrefab").GetComponent<UIWeaponList>();
        
        //返回结果
        return uiweaponItem;
    }

    //获取UI神器条目
    public static UIMagicWeapon GetUIWeapon()
    {
        // Every item loaded here gets a new BoxCollider, 450 by 110, with its centre moved 2 units
        // along z, so the row can be clicked.
        UIMagicWeapon kUIWeapon = ResourceMgr.LoadResources("UI/UIWeaponItem_Prefab").GetComponent<UIMagicWeapon>();

        //强化按钮添加碰撞盒
        BoxCollider weaponBox = kUIWeapon.gameObject.AddComponent<BoxCollider>();
        weaponBox.size = new Vector3(450, 110, 1);
        weaponBox.center = new Vector3(0, 0, -2);
        
        //返回结果
        return kUIWeapon;
    }

    //获取UI武器条目图标
    public static UIMagicWeapon GetUIWeaponIcon()
    {
        // Same as GetUIWeapon but loads the icon prefab and adds no collider.
        UIMagicWeapon kUIWeapon = ResourceMgr.LoadResources("UI/UIWeaponIconPrefab").GetComponent<UIMagicWeapon>();

        //返回结果
        return kUIWeapon;
    }
    
    //解析响应事件
    private GameEvent parseResp(MemoryStream kStream)
    {
        // Every reply handler that reads int or uint parameters decodes the stream as a GameEvent
        // through this method; OnRecLockWeapon repeats the same call inline.
        return NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
    }

    //生成请求事件
    private GameEvent generateEvent()
    {
        // The list is created here so callers can Add parameters straight away.
        GameEvent kEvent = new GameEvent();
        kEvent.intparam = new List<int>();
        return kEvent;
    }

    /// 获得神兵列表
    /// <returns></returns>
    public Dictionary<int, MagicWeapon> GetMagicWeaponList()
    {
        // Returns the live map, so changes made by the caller change this system's state.
        return m_kWeaponMap;
    }
    /// 获得神兵
    /// <param name="iGuiD"></param>
    /// <returns></returns>
    public MagicWeapon GetMagicWeapon(int iGuiD)
    {
        // Returns null for an unknown guid, so callers must check the result.
        MagicWeapon ret = null;
        if (m_kWeaponMap.TryGetValue(iGuiD, out ret))
        {
            return ret;
        }
        return null;
    }

    //请求匹配的锻造公式
    public List<CSVMagicWeaponFormula.Item> GetMatchFormulas(int iGuid)
    {
        // Finds the formulas the weapon can forge next. With no current formula, the level-1
        // formulas match; otherwise the match is formulas one level higher with the same nSubType.
        // Only formulas with the weapon's own nType and nQuality are considered. Example: current
        // formula level 2, subtype 3 gives the level-3 formulas of subtype 3.
        MagicWeapon kWeapon = SYSMagicWeapon.Instance().GetMagicWeapon(iGuid);
        if (kWeapon == null)
        {
            // Returns null, not an empty list, when the weapon or its CSV row is missing. An empty
            // list means nothing matched.
            return null;
        }

        CSVMagicWeapon.Item mwCsv = CSVMagicWeapon.Instance().GetItem(kWeapon.CsvID);
        if (mwCsv == null)
        {
            return null;
        }

        List<CSVMagicWeaponFormula.Item> formulas = new List<CSVMagicWeaponFormula.Item>();
        foreach (CSVMagicWeaponFormula.Item item in CSVMagicWeaponFormula.Instance().m_kItems.Values)
        {
            if (item.nType == mwCsv.nType && item.nQuality == mwCsv.nQuality)
            {
                // The weapon's current formula row, looked up again for each candidate. It is null
                // when FormulaID has no row, which the check below treats as "no formula yet".
                CSVMagicWeaponFormula.Item formula = CSVMagicWeaponFormula.Instance().GetItem(kWeapon.FormulaID);
                if ((formula == null && item.nLevel == 1) || (formula != null && item.nLevel == (formula.nLevel + 1) && item.nSubType == formula.nSubType))
                {
                    formulas.Add(item);
                }
            }
        }

        return formulas;
    }

    //获取技能配置
    public CSVPassiveSkill.Item GetSkill(int iAttrType, int iAttrLev)
    {
        // Linear scan of all passive skill rows for the first row with the given type and level.
        // Returns null when none matches.
        foreach (CSVPassiveSkill.Item item in CSVPassiveSkill.Instance().m_kItems.Values)
        {
			// Rows with id above 900000 are never returned. GetPassiveTotalZhanli skips the same
			// range.
			if(item.id > 900000)
			{
				continue;
			}

            if (item.nType == iAttrType && item.nLevel == iAttrLev)
            {
                return item;
            }
        }

        return null;
    }

    //获取神器位置
    public int GetMagicWeaponPosition(int iWeaponID, bool changeRole = false)
    {
        // Returns the troop index holding the weapon, or -1. Each index is checked first in the
        // current troops and then, unless changeRole is set, at the same index in every other
        // saved plan. The plan in use is skipped, because the current troops already cover it.
        SCDataTroops magicWeaponSCData = PlayerData.Instance()
            .GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops);
        for (int i = 0; i < magicWeaponSCData.troops.Count; ++i)
        {
            SCDataTroops.OneTroop m_OneTroop = magicWeaponSCData.troops[i];
            if (iWeaponID == m_OneTroop.magicweaponguid)
            {
                return i;
            }
            if (!changeRole)
            {
                // The inner plan scan runs for every index, so a match in another plan at index i
                // is found before the current troops at index i+1 are checked.
                foreach (int planGuid in Singleton<SYSBuduiSystem>.Instance().GetPlanTroops().Keys)
                {
                    // 跳过自己 因为自己在上面比较过了
                    if (planGuid == Singleton<SYSBuduiSystem>.Instance().GetUsingPlan()) continue;
                    m_OneTroop = Singleton<SYSBuduiSystem>.Instance().GetPlanTroop(planGuid, i);
                    if (null != m_OneTroop && iWeaponID == m_OneTroop.magicweaponguid)
                    {
                        return i;
                    }
                }
            }
        }
        return -1;
    }

    //计算VIP增重神器经验
    public int CalcVipUpgradeExp(int exp, bool withDiamond = false)
    {
        // Without diamonds the experience is unchanged.
        if (!withDiamond)
        {
            return exp;
        }

        // The bonus fraction is cut toward zero. Example: exp 100 with fVip0Diamond2Exp 0.5 gives
        // 100 + 50 = 150.
        return exp + (int)(exp * m_mwConfig.fVip0Diamond2Exp);
    }

    
    /// 也许叫计算吃一个神兵容易理解，一个神器最多有3个属性，每个属性都有经验，对应三个技能.计算吃掉的神兵的所有的经验
    /// <param name="kWeapon"></param>
    /// <param name="kOutExps"></param>
    /// <returns></returns>
    public bool CalcWeaponTotalExp(MagicWeapon kWeapon, out Dictionary<int, int> kOutExps)
    {
        // The out dictionary stays null when false is returned because the weapon or its CSV row
        // is missing. It is an empty dictionary when the first slot has no attribute.
        kOutExps = null;
        if (kWeapon == null)
        {
            return false;
        }

        CSVMagicWeapon.Item weaponCsv = CSVMagicWeapon.Instance().GetItem(kWeapon.CsvID);
        if (weaponCsv == null)
        {
            return false;
        }

        kOutExps = new Dictionary<int, int>();

        //获取武器已有的属性+经验
        for (int i = 0; i < MagicWeapon.MW_ATTR_MAX; ++i)
        {
            // Slots are filled in order, so the first invalid attribute marks the end of the used
            // slots.
            if (kWeapon.GetUltraAttr(i) == MagicWeapon.MW_INVALID_ATTR_TYPE)
            {
                break;
            }
            
            //叠加武器的属性经验和品阶经验,以属性为key,经验为value
            int exp = kWeapon.GetUltraExp(i) + CalcBaseExpByQuality(weaponCsv.nQuality);
            if (kOutExps.ContainsKey(kWeapon.GetUltraAttr(i)))
            {
                kOutExps[kWeapon.GetUltraAttr(i)] += exp;
            }
            else
            {
                kOutExps.Add(kWeapon.GetUltraAttr(i), exp);
            }
        }

        return kOutExps.Count > 0;
    }

    /// <summary>
    /// Total experience a weapon gives when eaten. It is the sum of the per-attribute values, or
    /// only the quality base when the weapon has no attributes. It returns 0 when the CSV row is
    /// missing.
    /// </summary>
    public int CalcWeaponTotalExp(MagicWeapon kWeapon)
    {
        Dictionary<int, int> kExps;
        if (CalcWeaponTotalExp(kWeapon, out kExps))
        {
            int totalExp = 0;
            foreach (int exp in kExps.Values)
            {
                totalExp += exp;
            }

            return totalExp;
        }
        else
        {
            CSVMagicWeapon.Item weaponCsv = CSVMagicWeapon.Instance().GetItem(kWeapon.CsvID);
            if (weaponCsv == null)
            {
                return 0;
            }

            return CalcBaseExpByQuality(weaponCsv.nQuality);
        }
    }

    //根据武器品质计算基础经验
    public int CalcBaseExpByQuality(int nQuality)
    {
        // Only qualities 1..5 that are also within the table's index bound are read. Any other
        // value gives 0 experience.
        if ((nQuality >= 1) && (nQuality <= 5) && (nQuality <= CSVMagicWeaponConf.Max_nQualityExpIndex))
        {
            return m_mwConfig.nQualityExp[nQuality];
        }
        return 0;
    }

    //根据武器品质计算所需银两品阶系数
    public int CalcQualityCostSoul(int nQuality)
    {
        // Uses the same range check as CalcBaseExpByQuality, but an out-of-range quality returns
        // 10000000 instead of 0.
        if ((nQuality >= 1) && (nQuality <= 5) && (nQuality <= CSVMagicWeaponConf.Max_nQualityExpIndex))
        {
            return m_mwConfig.nQualityCostSoul[nQuality];
        }
        return 10000000;
    }

    //计算武器升级的银两消耗
    public int CalcUpgradeCostSoul(List<MagicWeapon> rWeaponList)
    {
        // Adds the quality cost of each eaten weapon. Weapons without a CSV row add nothing, and
        // an empty list costs 0. Example: qualities 2 and 3 cost nQualityCostSoul[2] +
        // nQualityCostSoul[3].
        int resultSoul = 0;

        //根据每件被吃掉的武器品质和等级计算总银两消耗
        foreach (MagicWeapon tempWeapon in rWeaponList)
        {
            CSVMagicWeapon.Item weaponCsv = CSVMagicWeapon.Instance().GetItem(tempWeapon.CsvID);

            if (weaponCsv != null)
            {
                resultSoul += CalcQualityCostSoul(weaponCsv.nQuality);
            } 
        } 

        return resultSoul;
    }


    /// 计算武器升级的钻石,跟vip有关系
    /// <param name="type"></param>
    /// <param name="exp"></param>
    /// <returns></returns>
    public int CalcUpgradeCostDiamond(EMagicWeaponUpgradeType type, int exp)
    {
        // Only the NW_Upgrade_vip1 type costs diamonds: exp times fUpgradeCostDiamond, cut toward
        // zero. Every other type costs 0.
        if (EMagicWeaponUpgradeType.NW_Upgrade_vip1 == type)
        {
            return (int)(exp * m_mwConfig.fUpgradeCostDiamond);
        }

        return 0;
    }

    //获取神器强化天赋
    //根据武器ID和卡牌ID获取其对应的配方ID
    //根据配方ID和卡牌ID获取其对应的属性加成
    public bool GetAddAttrsWithOutEnhance(int iCardCsvID, int iWeaponFormulaID, out float fBaseAttr,
        out int iAttrType, out int iAddLev)
    {
        // All three outputs start at zero, so a false result leaves no bonus behind.
        fBaseAttr = 0;
        iAttrType = 0;
        iAddLev = 0;

        //获取锻造公式配置
        if (iWeaponFormulaID == 0)
        {
            return false;
        }

        CSVCard.Item kCardCsv =  CSVCard.Instance().GetItem(iCardCsvID);
        CSVMagicWeaponFormula.Item formulaCsv = CSVMagicWeaponFormula.Instance().GetItem(iWeaponFormulaID);
        if (kCardCsv == null || formulaCsv == null)
        {
            return false;
        }

        int index = -1;

        // The upper bound is inclusive, so the formula's target arrays need Max_arrTargetsIndex +
        // 1 entries.
        for (int i = 0; i <= CSVMagicWeaponFormula.Max_arrTargetsIndex; ++i)
        {
            if (formulaCsv.arrTargets[i] == iCardCsvID)
            {
                index = i;
                break;
            }
        }

        if (index == -1)
        {
            return false;
        }

        // The card's position in arrTargets picks the matching entry from the three parallel
        // arrays: base bonus, passive id and passive level.
        fBaseAttr = formulaCsv.arrBaseEnhance[index];
        iAttrType = formulaCsv.arrPassiveIDs[index];
        iAddLev = formulaCsv.arrPassiveLevs[index];

        return true;
    }

    public int GetEnhanceSingleAttr(int iWeaponType, int eAttrType, int iEnhanceLev)
    {
        // Looks up the enhancement bonus for one attribute at an enhancement level. Rows are keyed
        // by level, and an unknown level gives 0.
        CSVMagicWeaponEnhance.Item enhanceCsv = CSVMagicWeaponEnhance.Instance().GetItem(iEnhanceLev);
        if (enhanceCsv == null)
        {
            return 0;
        }

        // Attribute types 1..4 become array indexes 0..3, so any other type gives 0 instead of
        // going out of range.
        if (eAttrType < 1 || eAttrType > 4)
        {
            return 0;
        }

        int retAttr = 0;

        //根据武器属性类型获取强化加成
        switch (iWeaponType)
        {
            case (int)e_MWeaponType.eType_All:
                retAttr = enhanceCsv.arrCommon[eAttrType - 1];
                break;
            case (int)e_MWeaponType.eType_Knife:
                retAttr = enhanceCsv.arrKnife[eAttrType - 1];
                break;
            case (int)e_MWeaponType.eType_Sword:
                retAttr = enhanceCsv.arrSword[eAttrType - 1];
                break;
            case (int)e_MWeaponType.eType_Spear:
                retAttr = enhanceCsv.arrSpear[eAttrType - 1];
                break;
            case (int)e_MWeaponType.eType_Bow:
                retAttr = enhanceCsv.arrBow[eAttrType - 1];
                break;
            case (int)e_MWeaponType.eType_Fan:
                retAttr = enhanceCsv.arrFdFan[eAttrType - 1];
                break;
        }

        return retAttr;
    }

    //判断神器武力属性是否还可升级
    public bool CanLevelUp(CSVMagicWeapon.Item weaponCsv, int attrType, int curExp)
    {
        int attrLev;
        int attrMaxLev;
        CSVPassiveSkill.Item attrCsv;

        // False when the attribute info cannot be resolved, and otherwise true only while the
        // current level is below the weapon's cap.
        if (GetAttrInfo(weaponCsv, attrType, curExp, out attrLev, out attrMaxLev, out attrCsv))
        {
            return attrMaxLev > attrLev;
        }
        return false;
    }

    //1   获取属性器基本配置,基本属性配置,属性的最大等级
    //计算神器武力属性等级信息
    public bool GetAttrInfo(CSVMagicWeapon.Item weaponCsv, int attrType, int curExp, out int attrLev, out int attrMaxLev, out CSVPassiveSkill.Item attrCsv)
    {
        attrLev = 0;
        attrMaxLev = 0;
        attrCsv = null;

        if (weaponCsv == null)
        {
            return false;
        }

        if (attrType == MagicWeapon.MW_INVALID_ATTR_TYPE)
        {
            return false;
        }

        // The level-1 skill row is used only to decide whether the attribute is passive. That
        // choice then picks the weapon's cap and the experience column.
        attrCsv = SYSMagicWeapon.Instance().GetSkill(attrType, 1);
        if (attrCsv == null)
        {
            return false;
        }

        attrMaxLev = (attrCsv.nPassive != 0 ? weaponCsv.nPassiveMaxLev : weaponCsv.nAttrMaxLev);

        //神器都1级开始
        attrLev = 1;

        // The level is the highest row whose threshold is at or below curExp, capped at
        // attrMaxLev. The walk stops at the first missing row. Example: thresholds 0, 100 and 250,
        // exp 120 and cap 5 give level 2.
        for (int i = 1; i < MAX_WEAPON_COUNT; ++i)
        {
            CSVMagicWeaponLevel.Item levelCsv = CSVMagicWeaponLevel.Instance().GetItem(i);
            if (levelCsv == null)
            {
                break;
            }

            int expTemp = attrCsv.nPassive != 0 ? levelCsv.nPassiveSkillExp : levelCsv.nAttrExp;
            if (curExp < expTemp)
            {
                break;
            }

            attrLev = i;

            if (i >= attrMaxLev)
            {
                attrLev = attrMaxLev;
                break;
            }
        }
        return true;
    }

    //获取神器已有的武力|智力|武力属性类型以及属性经验
    //根据神器配置和属性类型和属性经验计算神器升级以后的属性等级分布
    public bool CalcWeaponAttrLev(int iCsvID, int[] arrAttrTypes, int[] attrExps, out int[] lev)
    {
        // Returns levels for all MW_ATTR_MAX slots. Both arrays must hold at least that many
        // entries.
        lev = null;

        if (attrExps == null || arrAttrTypes == null)
        {
            return false;
        }

        CSVMagicWeapon.Item weaponCsv = CSVMagicWeapon.Instance().GetItem(iCsvID);

        if (weaponCsv == null)
        {
            return false;
        }

        // A slot stops at 0 when its experience is below the level-1 threshold. After an invalid
        // attribute or an unknown skill, that slot and every later slot stay 0.
        lev = new int[MagicWeapon.MW_ATTR_MAX];
        for (int i = 0; i < MagicWeapon.MW_ATTR_MAX; ++i)
        {
            int attrType = arrAttrTypes[i];
            lev[i] = 0;

            if (attrType == MagicWeapon.MW_INVALID_ATTR_TYPE)
            {
                break;
            }

            CSVPassiveSkill.Item attrCsv = Singleton<SYSMagicWeapon>.Instance().GetSkill(attrType, 1);
            if (attrCsv == null)
            {
                break;
            }

            int attrMaxLev = (attrCsv.nPassive != 0 ? weaponCsv.nPassiveMaxLev : weaponCsv.nAttrMaxLev);
            if (attrCsv.nPassive != 0)
            {
                attrMaxLev = weaponCsv.nPassiveMaxLev;
            }

            // Same threshold walk as GetAttrInfo, done once per slot, with the level capped at the
            // weapon's passive or attribute cap.
            for (int j = 1; j < MAX_WEAPON_COUNT; ++j)
            {
                CSVMagicWeaponLevel.Item level = CSVMagicWeaponLevel.Instance().GetItem(j);
                if (level == null)
                {
                    break;
                }

                int exp = attrCsv.nPassive != 0 ? level.nPassiveSkillExp : level.nAttrExp;
                if (attrExps[i] < exp)
                {
                    break;
                }

                lev[i] = j;

                if (j >= attrMaxLev)
                {
                    lev[i] = attrMaxLev;
                    break;
                }
            }
        }

        return true;
    }

    //重载CalcWeaponAttrLev
    public bool CalcWeaponAttrLev(MagicWeapon weapon, out int[] lev)
    {
        lev = null;
        if (weapon == null)
        {
            return false;
        }

        // Reads the weapon's own slot arrays, so the levels follow its current experience.
        return CalcWeaponAttrLev(weapon.CsvID, weapon.m_arrUltraAttrs, weapon.m_arrUltraExps, out lev);
    }

    //计算增加某属性的经验之后新属性的等级和剩余的经验
    public bool CalcWeaponAttrLev(MagicWeapon weapon, int attrType, int attrExp, int addExp, out int addLev, out int leftExp, out int nextLevExp)
    {
        // Levels one attribute before and after adding experience, using a copy that fills only
        // slot 0. Example: row thresholds 0, 100 and 250, attrExp 80 and addExp 50 go from level 1
        // to 2. That gives addLev 1, leftExp 130 - 100 = 30 and nextLevExp 250.
        addLev = 0;
        leftExp = 0;
        nextLevExp = 0;

        CSVMagicWeapon.Item weaponCsv = CSVMagicWeapon.Instance().GetItem(weapon.CsvID);

        if (weaponCsv == null)
        {
            // A missing weapon row returns true with all three outputs at 0.
            return true;
        }

        int[] attrTypes = new int[MagicWeapon.MW_ATTR_MAX];
        int[] attrExps = new int[MagicWeapon.MW_ATTR_MAX];

        attrTypes[0] = attrType;
        attrExps[0] = attrExp;

        int[] lev;

        //根据神器属性和属性经验计算神器属性等级
        if (CalcWeaponAttrLev(weapon.CsvID, attrTypes, attrExps, out lev))
        {
            // Only the copy changes. The weapon's stored experience is not touched.
            attrExps[0] += addExp;

            int[] levNext;

            //根据神器属性+新增经验计算神器属性等级
            if (CalcWeaponAttrLev(weapon.CsvID, attrTypes, attrExps, out levNext))
            {
                // Uses slot 0, the only filled slot, for the current level, the next-level row and
                // the skill lookup.
                CSVMagicWeaponLevel.Item level = CSVMagicWeaponLevel.Instance().GetItem(levNext[0]);
                // If the new level is the last row, or no skill row exists one level higher, false
                // is returned with zero outputs.
                CSVMagicWeaponLevel.Item nextLevel = CSVMagicWeaponLevel.Instance().GetItem(levNext[0] + 1);
                CSVPassiveSkill.Item attrCsv = SYSMagicWeapon.Instance().GetSkill(attrType, levNext[0] + 1);

                if (level != null && attrCsv != null && nextLevel != null)
                {
                    addLev = levNext[0] - lev[0];
                    // Experience past the start of the new level, found by taking that level's
                    // threshold from the combined total.
                    leftExp = addExp + attrExp - (attrCsv.nPassive != 0 ? level.nPassiveSkillExp : level.nAttrExp);
                    nextLevExp = (attrCsv.nPassive != 0 ? nextLevel.nPassiveSkillExp : nextLevel.nAttrExp);
                    return true;
                }
            }
        }

        return false;
    }
    
    //请求将神器装备到武将
    public bool EquipWeapon(int iTroopPos, int iWeaponID)
    {
        // Sends troop position then weapon guid. It returns true as soon as the request is sent;
        // the result of the equip is not waited for here.
        GameEvent kEvent = generateEvent();
        kEvent.intparam.Add(iTroopPos);
        kEvent.intparam.Add(iWeaponID);

        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_TROOPS_MWEAPON_EUIP);
        return true;
    }

    //请求将神器从武将卸载
    public bool DequipWeapon(int iTroopPos)
    {
        // Uses the same protocol type as EquipWeapon but sends only the troop position, with no
        // weapon guid.
        GameEvent kEvent = generateEvent();
        kEvent.intparam.Add(iTroopPos);
        
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_TROOPS_MWEAPON_EUIP);
        return true;
    }
    
    //获取材料
    public int GetMaterialValue(int iType)
    {
        // An out-of-range type gives 0 instead of throwing.
        if ((iType >= 0) && (iType < m_arrMaterials.Length))
        {
            return m_arrMaterials[iType];
        }
        return 0;
    }
    
    /// <summary>
    /// True when the weapon is usable by a card whose allowed types are arrTypes. An eType_All
    /// weapon fits any card, even one whose list is empty. An unknown guid or missing row gives
    /// false.
    /// </summary>
    public bool CanCardEquipWeapon(int[] arrTypes,int iWeaponID)
    {
        if (arrTypes == null)
            return false;

        MagicWeapon ret = null;
        if (!m_kWeaponMap.TryGetValue(iWeaponID,out ret))
        {
            return false;
        }

        CSVMagicWeapon.Item weaponCsv = CSVMagicWeapon.Instance().GetItem(ret.CsvID);
        if (weaponCsv == null)
        {
            return false;
        }

        if (weaponCsv.nType == (int)e_MWeaponType.eType_All)
        {
            return true;
        }

        for (int i = 0; i < arrTypes.Length; ++i)
        {
            if (weaponCsv.nType == arrTypes[i])
            {
                return true;
            }
        }
        return false;

        
    }
    //更新材料
    private void OnAddMaterial(int iMsgType, MemoryStream kStream)
    {
        // Needs at least three int parameters but reads only the first two: the material type and
        // its new count. The count replaces the stored value.
        GameEvent kEvent = parseResp(kStream);

        if (kEvent.intparam.Count < 3)
        {
            return;
        }
        
        int nType = kEvent.intparam[0];
        int nNum = kEvent.intparam[1];
        
        // An out-of-range type is ignored, but the dirty flag is still raised.
        if ((nType >= 0) && (nType < m_arrMaterials.Length))
        {
            m_arrMaterials[nType] = nNum;
        }

        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_MagicWeaponMaterial);
    }

    //添加神器
    private void OnAddWeapon(int iMsgType, MemoryStream kStream)
    {
        // Adds to the existing map. OnSyncWeapon clears the map first.
        SCDataMagicWeapons weapons = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCDataMagicWeapons)) as SCDataMagicWeapons;

        //解析数据
        AddWeapon(weapons);

        //设置脏标记
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_MagicWeapon);
    }

    //全量同步神器
    private void OnSyncWeapon(int iMsgType, MemoryStream kStream)
    {
        // Full sync: the map is emptied before the list is parsed, so weapons missing from the
        // message are dropped.
        SCDataMagicWeapons weapons = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCDataMagicWeapons)) as SCDataMagicWeapons;
        
        //清空数据
        m_kWeaponMap.Clear();

        //解析数据
        AddWeapon(weapons);

        //设置脏标记
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_MagicWeapon);
    }

    //解析神器Protocol
    private void AddWeapon(SCDataMagicWeapons weapons)
    {
        if (weapons.weapons == null)
        {
            return;
        }

        // Each proto entry becomes a MagicWeapon keyed by its guid. A guid already in the map logs
        // a warning before the Add.
        for (int i = 0; i < weapons.weapons.Count; ++i)
        {
            OneMagicWeapon weapon = weapons.weapons[i];
            MagicWeapon kWeapon = ParseWeapon(weapon);

            if (m_kWeaponMap.ContainsKey(kWeapon.Guid))
            {
                Debug.LogWarning("magic weapon is in player's data guid: " + kWeapon.Guid);
            }

            m_kWeaponMap.Add(kWeapon.Guid, kWeapon);
        }
    }

    //解析MagicWeapon
    public MagicWeapon ParseWeapon(OneMagicWeapon protocol)
    {
        if (protocol == null)
        {
            return null;
        }

        // Guid, CSV id, formula and lock state go through the constructor. The three lists are
        // then copied slot by slot from index 0, so slots beyond a shorter list keep the
        // constructor's values.
        MagicWeapon weapon = new MagicWeapon(protocol.guid, protocol.csvID, protocol.formulaID, protocol.locked);
        for (int i = 0; i < protocol.baseAttrs.Count; ++i)
        {
            weapon.m_arrBaseAttrs[i] = protocol.baseAttrs[i];
        }
        for (int i = 0; i < protocol.ultraAttrs.Count; ++i)
        {
            weapon.m_arrUltraAttrs[i] = protocol.ultraAttrs[i];
        }
        for (int i = 0; i < protocol.ultraExps.Count; ++i)
        {
            // Experience is cast to int when copied into the weapon.
            weapon.m_arrUltraExps[i] = (int)protocol.ultraExps[i];
        }
        weapon.SetEnhanceLev(protocol.enhanceLev);
        return weapon;
    }

    /// <summary>
    /// Builds a proto from a weapon, the reverse of ParseWeapon. Returns null for a null weapon.
    /// </summary>
    public OneMagicWeapon FillWeaponProto(MagicWeapon w)
    {
        if (w == null)
        {
            return null;
        }

        OneMagicWeapon weapon = new OneMagicWeapon();
        weapon.guid = w.Guid;
        weapon.csvID = w.CsvID;
        weapon.formulaID = w.FormulaID;
        weapon.baseAttrs = new List<int>();
        for (int i = 0; i < w.m_arrUltraAttrs.Length; ++i)
        {
            weapon.baseAttrs.Add(w.m_arrBaseAttrs[i]);
        }
        weapon.ultraAttrs = new List<int>();
        for (int i = 0; i < w.m_arrUltraAttrs.Length; ++i)
        {
            weapon.ultraAttrs.Add(w.m_arrUltraAttrs[i]);
        }
        weapon.ultraExps = new List<int>();
        for (int i = 0; i < w.m_arrUltraExps.Length; ++i)
        {
            weapon.ultraExps.Add(w.m_arrUltraExps[i]);
        }
        weapon.enhanceLev = w.GetEnhanceLev(); ;
        return weapon;
    }

    public int GetCardEquipedWeapon(int iCardID)
    {
        // Looks only at the first five troops. Returns the magic weapon guid of the troop this
        // card commands, or 0 when the card commands none of them.
        for (int i = 0; i < 5; ++i)
        {
            SCDataTroops magicWeaponSCData = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops);
            int onTroops = magicWeaponSCData.troops[i].commandercardguid;
            if (onTroops == iCardID)
            {
                return magicWeaponSCData.troops[i].magicweaponguid;
            }
        }
        return 0;
    }

    //全量同步材料
    private void OnSyncMaterial(int iMsgType, MemoryStream kStream)
    {
        // The materials arrive inside a SCDataMagicWeapons message. Only the first
        // MW_MATERIAL_COUNT values are copied; with a shorter list the remaining counts keep their
        // old values.
        SCDataMagicWeapons weapons = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCDataMagicWeapons)) as SCDataMagicWeapons;

        for (int i = 0; (i < weapons.materials.Count) && (i < MagicWeapon.MW_MATERIAL_COUNT); ++i)
        {
            m_arrMaterials[i] = weapons.materials[i];
        }

        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_MagicWeaponMaterial);
    }

    //神器升级
    private void OnUpgrade(int iMsgType, MemoryStream kStream)
    {
        GameEvent kEvent = parseResp(kStream);

        // Needs at least three int parameters and one uint experience value per attribute slot.
        if (kEvent.intparam.Count < 3)
        {
            return;
        }

        if (kEvent.uintparam.Count < MagicWeapon.MW_ATTR_MAX)
        {
            return;
        }

        // The target guid is at index 1, which matches the order Upgrade sends: type, target, then
        // the eaten weapons.
        int nGuid = kEvent.intparam[1];

        //目标武器
        MagicWeapon tarMWeapon = null;
        if (!m_kWeaponMap.TryGetValue(nGuid, out tarMWeapon))
        {
            return;
        }

        //更新经验
        for (int i = 0; i < MagicWeapon.MW_ATTR_MAX; ++i)
        {
            // Every slot's experience is replaced by the server's value rather than added to.
            tarMWeapon.SetUltraExp(i, (int)kEvent.uintparam[i]);
        }

        //删除被吃的武器和阵型武器
        for (int i = 2; i < kEvent.intparam.Count; i++)
        {
            // Every guid from index 2 on leaves the map. Guids already absent are skipped, because
            // Remove on a missing key just returns false.
            m_kWeaponMap.Remove(kEvent.intparam[i]);
        }

        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_MagicWeapon);
    }

    //神器分解
    private void OnDecompose(int iMsgType, MemoryStream kStream)
    {
        GameEvent kEvent = parseResp(kStream);

        // Every int parameter is the guid of a decomposed weapon and is removed from the map.
        for(int i = 0; i < kEvent.intparam.Count; ++i)
        {
            m_kWeaponMap.Remove(kEvent.intparam[i]) ;
        }

        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_MagicWeapon);
    }

    //神器打造
    private void OnRecast(int iMsgType, MemoryStream kStream)
    {
        GameEvent kEvent = parseResp(kStream);

        if (kEvent.intparam.Count < 3)
        {
            return;
        }

        // Parameters are weapon guid, new formula id and new CSV id. A CSV id of 0 keeps the
        // weapon's current CSV row.
        int iTarWeaponID = int.Parse(kEvent.intparam[0].ToString());
        int iFormulaID = kEvent.intparam[1];
        int iCsvID = kEvent.intparam[2];

        MagicWeapon tarWeapon = null;
        if (!m_kWeaponMap.TryGetValue(iTarWeaponID, out tarWeapon))
        {
            return;
        }

        tarWeapon.FormulaID = iFormulaID;
        if (iCsvID != 0)
        {
            tarWeapon.CsvID = iCsvID;
        }
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_MagicWeapon);
    }

    //神器强化
    private void OnEnhance(int iMsgType, MemoryStream kStream)
    {
        GameEvent kEvent = parseResp(kStream);

        if (kEvent.intparam.Count < 3)
        {
            return;
        }

        // Parameters are weapon guid, old level and new level. Only the new level, at index 2, is
        // applied.
        int iTarWeaponID = int.Parse(kEvent.intparam[0].ToString());
        int iOldLev = int.Parse(kEvent.intparam[1].ToString());
        int iNewLev = int.Parse(kEvent.intparam[2].ToString());

        MagicWeapon tarWeapon = null;
        if (!m_kWeaponMap.TryGetValue(iTarWeaponID, out tarWeapon))
        {
            return;
        }

        tarWeapon.SetEnhanceLev(iNewLev);
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_MagicWeapon);
    }

    //武器熔炼
    private void OnSmriti(int iMsgType, MemoryStream kStream)
    {
        GameEvent kEvent = parseResp(kStream);

        // Needs four parameters: right guid, left guid, left level, right level.
        if (kEvent.intparam.Count < 4)
        {
            return;
        }

        int nRGuid = kEvent.intparam[0];
        int nLGuid = kEvent.intparam[1];

        //右侧武器熔炼等级
        int nrLevel = kEvent.intparam[3];

        //左侧武器熔炼等级
        int nLLevel = kEvent.intparam[2];

        MagicWeapon rWeapon = null;
        if (!m_kWeaponMap.TryGetValue(nRGuid, out rWeapon))
        {
            // If the right weapon is unknown, neither weapon changes. If only the left one is
            // unknown, the right weapon keeps its new level, but the dirty flag is not raised.
            return;
        }
        rWeapon.SetEnhanceLev(nrLevel);

        MagicWeapon lWeapon = null;
        if (!m_kWeaponMap.TryGetValue(nLGuid, out lWeapon))
        {
            return;
        }
        lWeapon.SetEnhanceLev(nLLevel);

        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_MagicWeapon);
    }

    //分解
    public void Decompose(List<int> kDecList)
    {
        // Sends every guid in the list as-is. OnDecompose removes the guids the server sends back.
        GameEvent kEvent = generateEvent();
        kEvent.intparam.AddRange(kDecList);

        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_MWEAPON_DECOMPOSE);
    }

    //锻造
    public void Recast(int iTarWeaponID, int iFormulaID)
    {
        // Sends target guid then formula id. OnRecast applies the reply.
        GameEvent kEvent = generateEvent();
        kEvent.intparam.Add(iTarWeaponID);
        kEvent.intparam.Add(iFormulaID);

        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_MWEAPON_RECAST);
    }

    //升级
    public void Upgrade(int iTarWeaponID, int iType, List<int> kFoodWeapons)
    {
        // A 0 target or an empty list sends nothing.
        if ((iTarWeaponID == 0) || (kFoodWeapons.Count == 0))
        {
            return;
        }

        GameEvent kEvent = generateEvent();
        kEvent.intparam.Add(iType);
        kEvent.intparam.Add(iTarWeaponID);
        kEvent.intparam.AddRange(kFoodWeapons);

        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_MWEAPON_UPGRADE);
    }
    
    //强化
    public void Enhance(int iTarWeaponID, int nType)
    {
        // A 0 target sends nothing. The parameter order is target guid, then nType.
        if (iTarWeaponID == 0)
        {
            return;
        }

        GameEvent kEvent = generateEvent();
        kEvent.intparam.Add(iTarWeaponID);
        kEvent.intparam.Add(nType);

        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_MWEAPON_ENHANCE);
    }

    public string IsExpFull(int nGuid)
    {
        // Empty string while some passive skill slot can still level. An error text when the
        // weapon, its row or its levels cannot be resolved, or a skill row is missing.
        // UI_Weapon_Cannot_Upgrade when every passive slot is at its cap.
        MagicWeapon pWeapon = SYSMagicWeapon.Instance().GetMagicWeapon(nGuid);
        if (pWeapon == null)
        {
            return ConstString.UI_Weapon_Error02;
        }

        CSVMagicWeapon.Item weaponCsv = CSVMagicWeapon.Instance().GetItem(pWeapon.CsvID);
        if (weaponCsv == null)
        {
            return ConstString.UI_Weapon_Error02;
        }

        int[] attrLevs;
        if (!SYSMagicWeapon.Instance().CalcWeaponAttrLev(pWeapon, out attrLevs))
        {
            return ConstString.UI_Weapon_Error02;
        }

        int count = pWeapon.GetPassiveSkillCount();

        for (int i = 0; i < count; ++i)
        {
            // Uses the level-specific skill row, so a slot whose level is not in the skill table
            // gives the error text.
            CSVPassiveSkill.Item skill = SYSMagicWeapon.Instance().GetSkill(pWeapon.GetUltraAttr(i), attrLevs[i]);
            if (skill == null)
            {
                return ConstString.UI_Weapon_Error02;
            }

            int maxLevel = (skill.nPassive != 0 ? weaponCsv.nPassiveMaxLev : weaponCsv.nAttrMaxLev);
            int curLevel = attrLevs[i];

            //有属性可升级
            if (curLevel >= maxLevel)
            {
                continue;
            }
            else
            {
                // The first slot still below its cap settles the answer; later slots are not
                // checked.
                return string.Empty;
            }

        }

        return ConstString.UI_Weapon_Cannot_Upgrade;
    }

    //武器类型枚举
    public string GetWeaponTypeName(int nType)
    {
        // Unknown types give an empty string.
        string resultStr = string.Empty;
        switch (nType)
        {
            case (int)e_MWeaponType.eType_All:
                resultStr = ConstString.All;
                break;
            case (int)e_MWeaponType.eType_Knife:
                resultStr = ConstString.WeaponType_1;
                break;
            case (int)e_MWeaponType.eType_Sword:
                resultStr = ConstString.WeaponType_2;
                break;
            case (int)e_MWeaponType.eType_Spear:
                resultStr = ConstString.WeaponType_3;
                break;
            case (int)e_MWeaponType.eType_Bow:
                resultStr = ConstString.WeaponType_4;
                break;
            case (int)e_MWeaponType.eType_Fan:
                resultStr = ConstString.WeaponType_5;
                break;
        }

        return resultStr;
    }

    //神器品质枚举
    public string GetWeaponQualityName(int nType)
    {
        // Maps a card quality value to its display name; unknown values give an empty string.
        string resultStr = string.Empty;
        switch (nType)
        {
            case (int)CardQulityType.WHITE:
                resultStr = ConstString.FilterQualityWhite;
                break;
            case (int)CardQulityType.BLACK:
                resultStr = ConstString.FilterQualityBlack;
                break;
            case (int)CardQulityType.BRONZE:
                resultStr = ConstString.FilterQualitySliver;
                break;
            case (int)CardQulityType.GOLDEN:
                resultStr = ConstString.FilterQualityGold;
                break;
            case (int)CardQulityType.DIAMOND:
                resultStr = ConstString.CardBrowse_QualityDiamond;
                break;
        }

        return resultStr;
    }
    //获取品质资源
    public string GetQualityIcon(int nQuality)
    {
        // An unknown quality returns only the folder prefix, with no texture name.
        string retStr = "UI/Weapon/";
        switch (nQuality)
        {
            case (int)CardQulityType.WHITE:
                retStr += "WhiteFrame_Tex";
                break;
            case (int)CardQulityType.BLACK:
                retStr += "BlackFrame_Tex";
                break;
            case (int)CardQulityType.BRONZE:
                retStr += "SilverFrame_Tex";
                break;
            case (int)CardQulityType.GOLDEN:
                retStr += "GoldenFrame_Tex";
                break;
            case (int)CardQulityType.DIAMOND:
                retStr += "DiamondFrame_Tex";
                break;
            default:
                break;
        }

        return retStr;
    }
    //获取类型资源
    public string GetTypeIcon(int nType)
    {
        // An unknown type falls back to the All_Tex icon.
        string retStr = "UI/Weapon/";
        switch (nType)
        {
            case (int)e_MWeaponType.eType_All:
                retStr += "All_Tex";
                break;
            case (int)e_MWeaponType.eType_Knife:
                retStr += "Knife_Tex";
                break;
            case (int)e_MWeaponType.eType_Sword:
                retStr += "Sword_Tex";
                break;
            case (int)e_MWeaponType.eType_Spear:
                retStr += "Pike_Tex";
                break;
            case (int)e_MWeaponType.eType_Bow:
                retStr += "Bow_Tex";
                break;
            case (int)e_MWeaponType.eType_Fan:
                retStr += "Fan_Tex";
                break;
            default:
                retStr += "All_Tex";
                break;
        }

        return retStr;
    }

    //获取武将基础属性最大值
    public void GetBaseAttrMax(int iWeaponCsvID,out int iWuliMax,out int iZhiliMax,out int iBingliMax)
    { 
        // All three maximums stay 0 when the row is missing or has too few parts.
        iWuliMax = 0;
        iZhiliMax = 0;
        iBingliMax = 0;
        
        //查找配置
        CSVMagicWeaponAttr.Item pItem = CSVMagicWeaponAttr.Instance().GetItem(iWeaponCsvID);
        if (pItem == null)
        { 
            return;
        }

        //初始化结果
        string[] base_barr = pItem.strBaseAttr.Split('|');
        // strBaseAttr holds '|'-separated entries, each either a single number or a range
        // "low-high"; the maximum is the single number or the second part. Example: "10-20|5|3-8"
        // gives 20, 5 and 8.
        if (base_barr.Length < MagicWeapon.MW_ATTR_MAX)
        {
            return;
        }

        int[] base_attr = new int[3];
        for (int i = 0; i < MagicWeapon.MW_ATTR_MAX; ++i)
        {
            string fu_value = base_barr[i];
            string[] num_value = fu_value.Split('-');
            if (num_value.Length == 1)
            {
                base_attr[i] = int.Parse(num_value[0]);
            }
            else if (num_value.Length >= 2)
            {
                base_attr[i] = int.Parse(num_value[1]);
            }
        }

        //返回最大值
        iWuliMax = base_attr[0];
        iZhiliMax = base_attr[1];
        iBingliMax = base_attr[2];
    }

    //获取神器掉落的tips
    public List<string> GetWeaponTipDesc(MagicWeapon kweapon)
    {
        // Returns three strings: the name and type title, the three base attributes, then one line
        // per passive skill with its level. Text is wrapped in [FFCC33]...[-] colour tags. Returns
        // null when levels or any skill row cannot be resolved.
        List<string> retStr = new List<string>();
        //名字
        string title = "[FFCC33]" + string.Format(ConstString.UI_NameWithKuang, kweapon.GetName())
            + "[-]   \n" + ConstString.UI_Weapon_Type + "  " + Singleton<SYSMagicWeapon>.Instance().GetWeaponTypeName
            (kweapon.GetWeaponType());
        retStr.Add(title);
        //属性
        string attr = string.Empty;
        attr += "[FFCC33]" + ConstString.Force + ": [-]" + kweapon.GetBaseAttr(0) + "\n";
        attr += "[FFCC33]" + ConstString.Intelligence + ": [-]" + kweapon.GetBaseAttr(1) + "\n";
        attr += "[FFCC33]" + ConstString.Strength + ": [-]" + kweapon.GetBaseAttr(2);
        retStr.Add(attr);

        //武器的所有的属性等级信息
        int[] lev;
        if (!Singleton<SYSMagicWeapon>.Instance().CalcWeaponAttrLev(kweapon, out lev))
        {
            return null;
        }

        string skill1 = string.Empty;
        //武将技能按开启顺序排序
        for (int i = 0; i < kweapon.GetPassiveSkillCount(); i++)
        {
            CSVPassiveSkill.Item skillItem = Singleton<SYSMagicWeapon>.
                    Instance().GetSkill(kweapon.GetUltraAttr(i), lev[i]);
            
            if (skillItem == null)
            {
                return null;
            }

            string name = skillItem.strName;
            int level = lev[i];
            skill1 += "[FFCC33]" + name + "  [-]" + "Lv. " + level +"\n";             
        }
        retStr.Add(skill1);
        return retStr;
    }

    public void MagicWeaponSmriti(MagicWeapon kWeaponR,MagicWeapon kWeaponL,out int nLLevel,out int nRLevel)
    {
        // When the left weapon's enhancement is below the right's, both outputs are 0. Otherwise
        // the levels swap. Example: left 5 and right 3 give nLLevel 3 and nRLevel 5.
        int nL = kWeaponL.GetEnhanceLev();
        int nR = kWeaponR.GetEnhanceLev();
        if (nL < nR)
        {
            nRLevel = 0;
            nLLevel = 0;
        }
        else
        {
            nLLevel = nR;
            nRLevel = nL;
        }
    }

    public void GetWeaponSmritiCost(int nLevel, out int nSmriti, out int nDiamond)
    {
        // The row's nWeaponNeedDiamond is the total cost. Each held smriti reel covers
        // MAX_WEAPON_COUNT of it, and diamonds pay the rest. A missing row costs 0 of both.
        CSVSmriti.Item item = CSVSmriti.Instance().GetItem(nLevel);
        if (item == null)
        {
            nSmriti = 0;
            nDiamond = 0;
            return;
        }
        int nCost = item.nWeaponNeedDiamond;
		int nSmrietiRelice = SYSInfoSystem.Instance().GetSmritiReel();
        // When the reels cover the cost, reels used = cost / 100 and diamonds = remainder.
        // Example: cost 250 with 5 reels uses 2 reels and 50 diamonds.
        if (nCost <= nSmrietiRelice * MAX_WEAPON_COUNT)
        {
            int nFlag = (nCost % MAX_WEAPON_COUNT);
            if (nFlag != 0)
            {
                nSmriti = (nCost / MAX_WEAPON_COUNT);
                nDiamond = nFlag;
            }
            else
            {
                nSmriti = (nCost / MAX_WEAPON_COUNT);
                nDiamond = 0;
            }       
        }
        else
        {
            // Otherwise every reel is used and diamonds pay the rest. Example: cost 250 with 1
            // reel uses 1 reel and 150 diamonds.
            nSmriti = nSmrietiRelice;
            nDiamond = (nCost - nSmriti * MAX_WEAPON_COUNT);
        }
    }

    //发送武器熔炼的消息
    public void OnReqSmritiWeapon(int nLWeaponGuid, int nRWeaponGuid)
    {
        // Sends left guid then right guid, then waits on message 766, which Init binds to
        // OnSmriti.
        GameEvent kEvent = new GameEvent();
        kEvent.intparam = new List<int>();
        kEvent.intparam.Add(nLWeaponGuid);
        kEvent.intparam.Add(nRWeaponGuid);
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_MWEAPON_SMRITI);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(766, 0.1f, 5f);
    }

    //获取武器技能的总战力
    public int GetWeaponSkillZhanli(MagicWeapon kweapon)
    {
        int retNw = 0;
        int[] lev;
        // Adds nAddZhanli of the skill at its current level for slots 0..2. Slots without a
        // matching row add nothing, and 0 is returned if levels cannot be computed.
        if (Singleton<SYSMagicWeapon>.Instance().CalcWeaponAttrLev(kweapon, out lev))
        {
            for (int i = 0; i < 3; i++)
            {
                CSVPassiveSkill.Item skillItem = Singleton<SYSMagicWeapon>.
                    Instance().GetSkill(kweapon.GetUltraAttr(i), lev[i]);
                if (skillItem == null)
                {
                    continue;
                }
                retNw += skillItem.nAddZhanli;
            }
        }
        return retNw;
    }

    //获取被动技能总等级的战力加成
    public int GetPassiveTotalZhanli(int nType, int nLevel)
    {
        // Sums nAddZhanli over every row of this type at or below nLevel, so levels 1..3 all count
        // for nLevel 3. Rows with id above 900000 are skipped.
        int retNw = 0;
        foreach (CSVPassiveSkill.Item item in CSVPassiveSkill.Instance().m_kItems.Values)
        {
			if(item.id > 900000)
			{
				continue;
			}
			
			if (item.nType == nType && item.nLevel <= nLevel)
            {
                retNw += item.nAddZhanli;
            }
        }
        return retNw;
    }

    //获取神器战力
    public float GetWeaponZhanli(Card kCard, MagicWeapon kWeapon)
    {
        float fBaseAttr = 0;
        int iAttrType = 0;
        int iAddLev = 0;
        // A null card passes CSV id 0. When no formula bonus applies, the outputs stay 0.
        Singleton<SYSMagicWeapon>.Instance().GetAddAttrsWithOutEnhance(kCard != null ? kCard.GetCsvId() : 0, kWeapon.FormulaID,
            out fBaseAttr, out iAttrType, out iAddLev);

        float fBaseAllAttr = 0;
        //基础属性战力
        int i = 0;
        //属性战力
        for (; i < 3; i++)
        {
            // The formula's base bonus, cut to int, is added to each of the three base attributes,
            // along with the enhancement bonus for attribute types 1..3.
            fBaseAllAttr += (kWeapon.GetBaseAttr(i) + (int)fBaseAttr +
               Singleton<SYSMagicWeapon>.Instance().GetEnhanceSingleAttr(kWeapon.GetWeaponType(),i+1
               , kWeapon.GetEnhanceLev()));
        }
		// Attribute power is twice the attribute sum. Skill power is then added on top.
		float zhanli = (fBaseAllAttr * 2);

        int[] lev;
        // Returns 0 when skill levels cannot be computed, even if attribute power was already
        // summed.
        if (!Singleton<SYSMagicWeapon>.Instance().CalcWeaponAttrLev(kWeapon, out lev))
        {
            return 0;
        }
        //技能战力
        float nSkillAllZhanli = Singleton<SYSMagicWeapon>.Instance().GetWeaponSkillZhanli(kWeapon);

        fBaseAllAttr = zhanli + nSkillAllZhanli;
        return fBaseAllAttr;
    }


    //获取神器技能的tips
    public List<string> GetWeaponSkillDesc(MagicWeapon kWeapon)
    {
        // Lists "name  Lv n" for slots 0..2 whose skill row exists at the computed level. Returns
        // an empty list, not null, when levels cannot be computed.
        List<string> retStr = new List<string>();
        //武将技能等级信息
        int[] lev;
        if (!Singleton<SYSMagicWeapon>.Instance().CalcWeaponAttrLev(kWeapon, out lev))
        {
            return retStr;
        }
        //武器技能按开启顺序排序
        for (int i = 0; i < 3; i++)
        {
            CSVPassiveSkill.Item skillItem = Singleton<SYSMagicWeapon>.
                Instance().GetSkill(kWeapon.GetUltraAttr(i), lev[i]);
            {
                if (skillItem == null)
                {
                    continue;
                }
                retStr.Add(skillItem.strName + "  Lv" + lev[i]);
            }
        }
        return retStr;
    }

    ////发送锁神器的消息
    public void OnReqLockWeapon(int nGuid)
    {
        // Sends the guid and waits on message 768, which Init binds to OnRecLockWeapon.
        GameEvent kEvent = new GameEvent();
        kEvent.intparam = new List<int>();
        kEvent.intparam.Add(nGuid);
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_MWEAPON_LOCK);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(768, 0.1f, 5f);
    }

    private void OnRecLockWeapon(int iMsgType, MemoryStream kStream)
    {
        GameEvent kEvent = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        // Parameters are guid and state. Any state other than 1 counts as unlocked. An unknown
        // guid changes nothing, and no refresh or notice is sent.
        if (kEvent.intparam == null || kEvent.intparam.Count < 2)
        {
            return;
        }
        int nGuid = kEvent.intparam[0];
        int nState = kEvent.intparam[1];

        MagicWeapon kWeapon = GetMagicWeapon(nGuid);
        if (kWeapon != null)
        {
            bool lockState = nState == 1;
            kWeapon.SetLockState(lockState);
            // Tells weapon views to refresh, then shows a notice for the new state.
            MessageHelper.Broadcast<bool>(MessageName.MN_Refresh_Weapon, false);
            if (lockState)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_MagicWeapoon01);
            }
            else
            { 
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_MagicWeapoon02);
            }
        }
    }

    public List<System.Collections.Generic.KeyValuePair<int, int> > GetSortedMaterialId2Count()
    {
        System.Collections.Generic.Dictionary<int, int> id2Count = new System.Collections.Generic.Dictionary<int, int>();
        // Material types are array indexes. Only types with a count above 0 are listed.
        for (int materialId = 0; materialId < m_arrMaterials.Length; ++materialId)
        {
            // 拥有数量大于0，排序展示
            if (m_arrMaterials[materialId] > 0)
                id2Count.Add(materialId, m_arrMaterials[materialId]);
        }

        System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, int> > idAndCountSorted = new 
           System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, int> >(id2Count);
        // Sorted by count, highest first, with ties by material id ascending. Example: counts
        // {0:5, 3:9, 7:5} give (3,9), (0,5), (7,5).
        idAndCountSorted.Sort(MaterialItemSortedFunc);
        return idAndCountSorted;
    }

    // idToCount： id为砖头id 也就是所有的神兵集合id ；Count为数量
    private int MaterialItemSortedFunc(System.Collections.Generic.KeyValuePair<int, int> idToCount1, System.Collections.Generic.KeyValuePair<int, int> idToCount2)
    {
        if (idToCount1.Value> idToCount2.Value)
        {
            return -1;
        }
        else if (idToCount1.Value < idToCount2.Value)
        {
            return 1;
        }
        else
        {
            // The keys are array indexes, so they are small and not negative, and subtracting them
            // cannot overflow.
            return idToCount1.Key - idToCount2.Key;
        }
    }

}
