/*
 * Keeps the client-side state of the player's troop formation and answers queries about it. Update
 * polls the PlayerData troop dirty flag and recaches the active formation, and OnSCPlanTroop
 * stores a snapshot for each plan. Static helpers read commanders, retinue slots, positions and
 * priorities and add up ability bonuses. For EBT_TopTeam the same helpers read a static dictionary
 * of battle troops instead, which is converted to client form on arrival and back before sending.
 * Init must run first, since it registers the handlers for equipment and battle-troop replies.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;
using sanguoprotocol;

// 布阵部队
public class SYSBuduiSystem : Singleton<SYSBuduiSystem>
{
    public SYSBuduiSystem()
    {
    }

    /// <summary>
    /// Number of troop slots the formation code walks. Positions are sent for exactly this many
    /// troops, FindCommanderBtRetinue scans this many, and the priority lists from GetTroopPriority
    /// and SaveAndSendSkillConfig are padded with zeros up to this length.
    /// </summary>
    public const int ms_troopcount = 5;
    public const int MaxEquipmentCountInBuZhen = 20;
    private const int m_nMaxTroopCountInTopTeam = 4; 

    /// <summary>
    /// Cached DTI_Troops object for the active formation. Update replaces it whenever the
    /// PlayerData dirty flag changes, so it stays null until Update has run once after troop data
    /// exists. GetTroop, GetTroopData for the using plan and GetJianghunCard read this cache rather
    /// than PlayerData.
    /// </summary>
    private SCDataTroops m_kTroopData = null;
    private EquipmentAsset m_kEquipmentAsset = null;
    private EquipmentDeployAsset m_kEquipmentDeployAsset = null;
    // 脏标志
    private int m_nTroopDirty = -1;
    /// <summary>
    /// Change counter exposed by GetDirty. It rises by one on every troop refresh in Update and on
    /// every plan snapshot in OnSCPlanTroop. Callers compare the value they last saw to decide
    /// whether to redraw.
    /// </summary>
    private int m_nDirty = -1;
    /// <summary>
    /// Plan index reported by the most recent plan message, or -1 before one arrives. GetTroopData
    /// answers a request for this plan with the live cache instead of the stored snapshot.
    /// </summary>
    private int m_nUsingPlan = -1;
    /// <summary>
    /// Last troop snapshot received for each plan index. OnSCPlanTroop overwrites an existing
    /// entry, so each plan keeps only its newest snapshot.
    /// </summary>
    private Dictionary<int, SCDataTroops> m_kPlanTroopData = new Dictionary<int, SCDataTroops>();
    /// <summary>
    /// Ids of the zhanli level rows at which the troop limit first rises, in table enumeration
    /// order; filled once by InitTroopLimitZhanli and read by index through GetLimitZhanli.
    /// </summary>
    private List<int> m_kListTroopLimitZhanli = new List<int>();
    /// <summary>
    /// Last troop dirty flag seen by updateOssLog, kept separately from the instance's
    /// m_nTroopDirty so that static method can run without the singleton.
    /// </summary>
    private static int m_nBuduiDirtyflag = 0;
    /// <summary>
    /// Distinct equipment base types from CSVEquipmentLevelInfo, in the order first met.
    /// </summary>
    private List<int> m_kEquipmentBaseTypeList = new List<int>();
    /// <summary>
    /// Equipment ids currently flagged as new; SetNewEquipment keeps it free of duplicates.
    /// </summary>
    private List<int> m_kNewEquipmentList = new List<int>();

    private List<UnityEngine.Vector3[]> m_kTmpEquipmentPosList = new List<Vector3[]>();
    private Dictionary<int, UnityEngine.Vector3[]> m_kEquipmentPosList = new Dictionary<int, Vector3[]>();
    /// <summary>
    /// Counter raised once per batch stored by SetBattleTroopData; GetTopTeamTroopDirty exposes it
    /// so views can detect new top-team data.
    /// </summary>
    private int m_nBattleTroopDirty = -1;
    /// <summary>
    /// Battle troops keyed by GetTroopKey(battle type, group index), holding server data already
    /// converted by AdjustEquipmentData. Load and order replies clear it completely; copy and set
    /// replies overwrite a single key.
    /// </summary>
    private static Dictionary<int, TroopData> m_kDicBattleTroop = new Dictionary<int, TroopData>();

    /// <summary>
    /// Plan that IsWarrior and GetOneTroop look up through GetTroopData, and with them every
    /// retinue and coop bonus helper. At -1 it matches the live formation only while m_nUsingPlan
    /// is also -1, so set it to the plan of interest before calling those helpers.
    /// </summary>
    public static int m_nQueryPlan = -1;

    /// <summary>
    /// Builds the table-derived lists and registers the message handlers. Call it once:
    /// InitTroopLimitZhanli appends to its list, so a second call would duplicate the entries.
    /// </summary>
    public void Init()
    {
        // 解析zhanlilevel，得到所有的队伍限制值
        InitTroopLimitZhanli();
        InitEquipmentBaseType();
        // Equipment replies: the asset list, the deployment layout, and the results of opening and
        // upgrading. OnReqOpenEquipment waits on the same id as the asset handler.
        MessageDispatcher.Instance().RegeditMsgFunc(83, OnRecEquipmentAsset);
        MessageDispatcher.Instance().RegeditMsgFunc(84, OnRecEquipmentDeployAsset);
        MessageDispatcher.Instance().RegeditMsgFunc(86, OnRecEquipmentOpenResult);
        MessageDispatcher.Instance().RegeditMsgFunc(88, OnRecUpgradeEquipment);

        // 前十战队
        MessageDispatcher.Instance().RegeditMsgFunc(689, OnRecLoadBattleTroop);
        // Order, copy and set replies all end in SetBattleTroopData, the same path as the load
        // reply registered above.
        MessageDispatcher.Instance().RegeditMsgFunc(695, OnRecChangeOrderBattleTroop);
        MessageDispatcher.Instance().RegeditMsgFunc(691, OnRecCopyBattleTroop);
        MessageDispatcher.Instance().RegeditMsgFunc(693, OnRecSetBattleTroop);
    }

    /// <summary>
    /// Polls once per call rather than subscribing. Only when PlayerData's troop flag differs from
    /// the stored one does it bump m_nDirty and re-read the troop object, so repeated calls with no
    /// change cost one flag read.
    /// </summary>
    public void Update()
    {
        if (m_nTroopDirty != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops))
        {
            m_nDirty++;
            m_nTroopDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops);
            m_kTroopData = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops);
        }
    }

    public int GetDirty()
    {
        return m_nDirty;
    }

    /// <summary>
    /// Stores the current troop dirty flag in the static field once troop data exists. While the
    /// data is null it returns before storing, so a later call sees the flag as still changed and
    /// tries again.
    /// </summary>
    public static void updateOssLog()
    {
        if (m_nBuduiDirtyflag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops))
        {
            SCDataTroops kTroopData = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops);
            if (null == kTroopData)
            {
                return;
            }            
            m_nBuduiDirtyflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops);
                
        }
    }

    public int GetUsingPlan()
    {
        return m_nUsingPlan;
    }

    /// <summary>
    /// Reads the DTI_PlanBudui object that PlayerData holds for the last plan message. The plan it
    /// names becomes the using plan, and the snapshot is stored under its planindex. The method
    /// then bumps m_nDirty and broadcasts MN_ChangeTroopPlan, the same broadcast sent when a
    /// deployment asset arrives. A null object leaves all state untouched.
    /// </summary>
    public void OnSCPlanTroop()
    {
        SCDataTroops kData = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_PlanBudui);
        if (null == kData)
        {
            return;
        }
        m_nDirty++;
        m_nUsingPlan = kData.usingplan;
        
        // Replaces an existing snapshot for the plan instead of adding a second one, since a
        // Dictionary.Add with an existing key would throw.
        if (m_kPlanTroopData.ContainsKey(kData.planindex))
        {
            m_kPlanTroopData[kData.planindex] = kData;
        }
        else
        {
            m_kPlanTroopData.Add(kData.planindex, kData);
        }

        MessageHelper.Broadcast(MessageName.MN_ChangeTroopPlan);     
    }

    /// <summary>
    /// Bounds the index by PlayerData's index limit 0 rather than by the list length, then reads
    /// from the cached formation filled by Update. Returns null when the index is out of that
    /// range.
    /// </summary>
    public SCDataTroops.OneTroop GetTroop(int index)
    {
        if (index < 0 || index >= PlayerData.Instance().GetIndexLimitValue(0))
        {
            return null;
        }

        return m_kTroopData.troops[index];
    }

    /// <summary>
    /// Same bounds rule as GetTroop, applied to a stored plan snapshot; returns null when the plan
    /// has never been received.
    /// </summary>
    public SCDataTroops.OneTroop GetPlanTroop(int plan, int index)
    {
        if (!m_kPlanTroopData.ContainsKey(plan) || index < 0 || index >= PlayerData.Instance().GetIndexLimitValue(0))
        {
            return null;
        }

        return m_kPlanTroopData[plan].troops[index];
    }

    /// <summary>
    /// Chooses the data by plan: the using plan gets the live cache, another stored plan gets its
    /// snapshot, and anything else gets null. For example, with using plan 1 and snapshots for
    /// plans 0 and 1, GetTroopData(1) returns m_kTroopData, not the stored snapshot for 1.
    /// </summary>
    public SCDataTroops GetTroopData(int plan)
    {
        if (plan == m_nUsingPlan)
        {
            return m_kTroopData;
        }
        else if (m_kPlanTroopData.ContainsKey(plan))
        {
            return m_kPlanTroopData[plan];
        }
        return null;
    }

    /// <summary>
    /// Returns the live dictionary, so changes made by a caller alter the stored snapshots.
    /// </summary>
    public Dictionary<int, SCDataTroops> GetPlanTroops()
    {
        return m_kPlanTroopData;
    }
    /// <summary>
    /// Fills arrPassiveSkills with the passive skills the card brings into battle. With no magic
    /// weapon on its troop, these are the card's own positive passive ids. With a weapon, it merges
    /// skill and weapon attribute levels by type, maps each type and level back to a passive skill,
    /// and then re-adds the card's own type-41 skills. The list is cleared first, so a false return
    /// leaves it empty or holding only the base passives.
    /// </summary>
    public static bool GetCardAttrs(int iCardID, List<int> arrPassiveSkills)
    {
        Card kTempCard = Singleton<SYSCardSystem>.Instance().FindOneCard(iCardID);
        arrPassiveSkills.Clear();

        if (kTempCard == null)
        {
            return false;
        }

        CSVCard.Item csvCard = CSVCard.Instance().GetItem(kTempCard.GetCsvId());
        if (csvCard == null)
        {
            return false;
        }
        // Weapon guid of the first active troop this card commands; it stays 0 when the card
        // commands none, which skips the weapon merge.
        int iGuid = 0;
        List<SCDataTroops.OneTroop> kTroops = PlayerData.Instance().GetDataObject<SCDataTroops>(
            DataTypeIndex.DTI_Troops).troops;
        for (int i = 0; i < kTroops.Count; i++)
        {
            SCDataTroops.OneTroop kTroop = kTroops[i];
            if (kTroop.commandercardguid == iCardID)
            {
                iGuid = kTroop.magicweaponguid;
                break;
            }
        }

        // Only positive ids count, so empty skill columns stored as 0 are skipped.
        if (csvCard.nPassiveSkill1 > 0)
        {
            arrPassiveSkills.Add(csvCard.nPassiveSkill1);
        }
        if (csvCard.nPassiveSkill2 > 0)
        {
            arrPassiveSkills.Add(csvCard.nPassiveSkill2);
        }
        if (csvCard.nPassiveSkill3 > 0)
        {
            arrPassiveSkills.Add(csvCard.nPassiveSkill3);
        }
        if (iGuid != 0)
        {
            MagicWeapon kWeapon = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(iGuid);
            if (kWeapon == null)
            {
                return false;
            }
            // Maps passive type to level. Two card skills of the same type keep the level of the
            // later one.
            Dictionary<int, int> weaponAttrs = new Dictionary<int, int>();
            for (int i = 0; i < arrPassiveSkills.Count; i++)
            {
                CSVPassiveSkill.Item skillItem = CSVPassiveSkill.Instance().GetItem(arrPassiveSkills[i]);
                if (skillItem != null)
                {
                    weaponAttrs[skillItem.nType] = skillItem.nLevel;
                }
                
            }
            
            // 装备属性
            int[] attrLev;
            Singleton<SYSMagicWeapon>.Instance().CalcWeaponAttrLev(kWeapon, out attrLev);
            // Each valid ultra attribute raises the level of its type to the weapon's level if
            // that is higher, or adds the type if it is missing. For example, card type 3 at level
            // 2 and weapon type 3 at level 4 gives 4, and weapon type 5 at level 1 is added as 1.
            for (int i = 0; i < MagicWeapon.MW_ATTR_MAX; i++)
            {
                if (kWeapon.GetUltraAttr(i) != MagicWeapon.MW_INVALID_ATTR_TYPE)
                {
                    if (weaponAttrs.ContainsKey(kWeapon.GetUltraAttr(i)))
                    {
                        if (weaponAttrs[kWeapon.GetUltraAttr(i)] < attrLev[i])
                        {
                            weaponAttrs[kWeapon.GetUltraAttr(i)] = attrLev[i];
                        }
                    }
                    else
                    {
                        weaponAttrs.Add(kWeapon.GetUltraAttr(i), attrLev[i]);
                    }
                }
            }
            float fval = 0;
            int nType = 0;
            int nValue = 0;
            // The forge bonus only raises a type already in the map; a negative type or a type not
            // yet present is ignored.
            if (Singleton<SYSMagicWeapon>.Instance().GetAddAttrsWithOutEnhance(kTempCard.GetCsvId(), kWeapon.FormulaID, out fval, out nType, out nValue))
            {
                if (nType >= 0 &&
                    weaponAttrs.ContainsKey(nType)) 
                    weaponAttrs[nType] += nValue;
            }

            // The list is rebuilt from the merged map in dictionary enumeration order. GetSkill
            // turns each type and level into a skill row, and only rows with nPassive 1 and a type
            // other than 41 are kept.
            arrPassiveSkills.Clear();
            foreach (int key in weaponAttrs.Keys)
            {
                CSVPassiveSkill.Item kPassiveItem = Singleton<SYSMagicWeapon>.Instance().GetSkill(key, weaponAttrs[key]);
                if (kPassiveItem != null && kPassiveItem.nPassive == 1 && kPassiveItem.nType != 41)
                {
                    arrPassiveSkills.Add(kPassiveItem.id);
                }
            }


            // Type-41 skills were excluded above, so here the card's own type-41 passives are
            // appended by their original ids, unaffected by weapon levels.
            var kCSVSkill = CSVPassiveSkill.Instance().GetItem(csvCard.nPassiveSkill1);
            if (kCSVSkill != null && kCSVSkill.nType == 41)
            {
                arrPassiveSkills.Add(csvCard.nPassiveSkill1);
            }
            kCSVSkill = CSVPassiveSkill.Instance().GetItem(csvCard.nPassiveSkill2);
            if (kCSVSkill != null && kCSVSkill.nType == 41)
            {
                arrPassiveSkills.Add(csvCard.nPassiveSkill2);
            }
            kCSVSkill = CSVPassiveSkill.Instance().GetItem(csvCard.nPassiveSkill3);
            if (kCSVSkill != null && kCSVSkill.nType == 41)
            {
                arrPassiveSkills.Add(csvCard.nPassiveSkill3);
            }
        }
        return true;
    }

    /// <summary>
    /// Writes the positions into the cached DTI_Troops entries before sending, so local reads see
    /// the new layout without waiting for a reply. arrPos and the troop list must both hold at
    /// least ms_troopcount entries. Each position is sent together with that troop's current
    /// zhanfa.
    /// </summary>
    public static void SaveAndSend_TroopsBuzhenInfo(Vector2[] arrPos)
    {
        CSTroopsBuzhenInfo postData = new CSTroopsBuzhenInfo();
        postData.prototype = 15;
        CSTroopsBuzhenInfo.vector2 pPos;
        postData.positions = new List<CSTroopsBuzhenInfo.vector2>();
        var kTroopData = PlayerData.Instance().GetDataObject<SCDataTroops>(
            DataTypeIndex.DTI_Troops);

        for (int nTroopsIndex=0;nTroopsIndex<ms_troopcount;nTroopsIndex++)
        {
            kTroopData.troops[nTroopsIndex].fx = arrPos[nTroopsIndex].x;
            kTroopData.troops[nTroopsIndex].fy = arrPos[nTroopsIndex].y;

            pPos = new CSTroopsBuzhenInfo.vector2();
            pPos.fx = arrPos[nTroopsIndex].x;
            pPos.fy = arrPos[nTroopsIndex].y;
            pPos.zhanfa = kTroopData.troops[nTroopsIndex].zhanfa;

            postData.positions.Add(pPos);
        }
        Game.Instance().GetNetMsgSender().Send(postData, ProtocolType.CS_TROOPS_BUZHEN_INFO);
    }

    /// <summary>
    /// Sends nothing when the slot already holds nNewRoleIndex or the role is not one of the five
    /// handled, which avoids a redundant request and screen wait.
    /// </summary>
    public static void SaveAndSend_TroopsRoleChanged(int nTroopsIndex, ETroopRoles eRole, int nNewRoleIndex)
    {
        if (!isTroopsRoleChanged(nTroopsIndex, eRole, nNewRoleIndex))
        {
            return;
        }
        saveAndSendTroopsRoleChanged(nTroopsIndex, eRole, nNewRoleIndex);
    }

    /// <summary>
    /// Scans the first ms_troopcount troops for the retinue guid in the forward, counsellor,
    /// assistant or maid slot, and reports the commander of the first match. nCommanderGuid is
    /// reset to INVALID_GUID first, so a miss leaves it at that value.
    /// </summary>
    public static bool FindCommanderBtRetinue(int nRetinueGuid, ref int nCommanderGuid)
    {
        nCommanderGuid = SYSCardSystem.INVALID_GUID;
        
        SCDataTroops kTroopData = PlayerData.Instance().GetDataObject<SCDataTroops>(
            DataTypeIndex.DTI_Troops);
        for (int i=0;i<ms_troopcount;i++)
        {
            if (kTroopData.troops[i].xianfengcardguid == nRetinueGuid ||
                kTroopData.troops[i].junshicardguid == nRetinueGuid ||
                kTroopData.troops[i].fujiangcardguid == nRetinueGuid ||
                kTroopData.troops[i].shinvcardguid == nRetinueGuid)
            {
                nCommanderGuid = kTroopData.troops[i].commandercardguid;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Updates the local slot first and then sends the change. The only caller,
    /// SaveAndSend_TroopsRoleChanged, runs isTroopsRoleChanged first, which returns false for
    /// unknown roles, so only the five mapped roles reach this method. The wait call afterwards
    /// stops the screen while the reply is pending.
    /// </summary>
    private static void saveAndSendTroopsRoleChanged(int nTroopsIndex, ETroopRoles eRole, int nNewRoleIndex)
    {
        SCDataTroops kTroopData = PlayerData.Instance().GetDataObject<SCDataTroops>(
                DataTypeIndex.DTI_Troops);
        if (eRole == ETroopRoles.TR_Chief)
        {
            kTroopData.troops[nTroopsIndex].commandercardguid = nNewRoleIndex;
        }
        else if (eRole == ETroopRoles.TR_Forward)
        {
            kTroopData.troops[nTroopsIndex].xianfengcardguid = nNewRoleIndex;
        }
        else if (eRole == ETroopRoles.TR_Counsellor)
        {
            kTroopData.troops[nTroopsIndex].junshicardguid = nNewRoleIndex;
        }
        else if (eRole == ETroopRoles.TR_Maid)
        {
            kTroopData.troops[nTroopsIndex].shinvcardguid = nNewRoleIndex;
        }
        else if (eRole == ETroopRoles.TR_Assistant)
        {
            kTroopData.troops[nTroopsIndex].fujiangcardguid = nNewRoleIndex;
        }

        CSTroopsRoleChanged postData = new CSTroopsRoleChanged();
        postData.prototype = 16;
        postData.troopindex = nTroopsIndex;
        postData.roletype = (int)eRole;
        postData.newroleindex = nNewRoleIndex;
        Game.Instance().GetNetMsgSender().Send(postData, ProtocolType.CS_TROOPS_ROLE_CHANGED);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(13, 0.1f, 5f);
    }

    /// <summary>
    /// Compares the slot that eRole selects with the new value. Roles outside the five mapped ones
    /// return false, and that also stops the send.
    /// </summary>
    private static bool isTroopsRoleChanged(int nTroopsIndex, ETroopRoles eRole, int nNewRoleIndex)
    {
        SCDataTroops kTroopData = PlayerData.Instance().GetDataObject<SCDataTroops>(
                DataTypeIndex.DTI_Troops);
        if (eRole == ETroopRoles.TR_Chief)
        {
            return kTroopData.troops[nTroopsIndex].commandercardguid != nNewRoleIndex;
        }
        else if (eRole == ETroopRoles.TR_Forward)
        {
            return kTroopData.troops[nTroopsIndex].xianfengcardguid != nNewRoleIndex;
        }
        else if (eRole == ETroopRoles.TR_Counsellor)
        {
            return kTroopData.troops[nTroopsIndex].junshicardguid != nNewRoleIndex;
        }
        else if (eRole == ETroopRoles.TR_Maid)
        {
            return kTroopData.troops[nTroopsIndex].shinvcardguid != nNewRoleIndex;
        }
        else if (eRole == ETroopRoles.TR_Assistant)
        {
            return kTroopData.troops[nTroopsIndex].fujiangcardguid != nNewRoleIndex;
        }
        return false;
    }

    /// <summary>
    /// True when the guid commands any non-null troop in plan m_nQueryPlan. False when that plan
    /// has no data, because GetTroopData returns null.
    /// </summary>
    public static bool IsWarrior(int nCommanderGuid)
    {

        SCDataTroops kTroopData = Singleton<SYSBuduiSystem>.Instance().GetTroopData(m_nQueryPlan);
        if (null == kTroopData)
        {
            return false;
        }
        for (int i = 0; i < kTroopData.troops.Count; i++)
        {
            SCDataTroops.OneTroop kTroop = kTroopData.troops[i];
            if (null == kTroop)
            {
                continue;
            }
            if (nCommanderGuid == kTroop.commandercardguid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns 0 when the card is unknown. Otherwise it adds the card system's base ability to the
    /// retinue and coop bonuses, and those two are only counted when the card commands a troop in
    /// the queried plan. For example, a base of 100, retinue 20 and coop 5 gives 125.
    /// </summary>
    public static int GetWarriorAbility(int nGuid, ECardAbility eAbility)
    {
        Card kTempCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
        if (kTempCard == null)
        {
            return 0;
        }

        int nCardAbility = 0;
        Singleton<SYSCardSystem>.Instance().GetCardAbility(nGuid, null,
        eAbility, out nCardAbility, null, 0);


        // 武力智力兵力 = 武力智力兵力 + 箴言加成 + 帮手加成
        int nRetinueBonus = 0;

        int nCoopBonus = 0;
        
        if (IsWarrior(nGuid))
        {
            nRetinueBonus = RetinueBonus(nGuid, eAbility);
            nCoopBonus = CoopBonus(nGuid, eAbility);
          
        }

        int nAbility = nCardAbility + nRetinueBonus + nCoopBonus;
        return nAbility;
    }

    /// <summary>
    /// Zhanli is handled by recursing over the three abilities and doubling their sum; for example
    /// wuli 10, zhili 6 and bingli 4 give (10+6+4)*2 = 40. Wuli reads the forward slot, zhili the
    /// counsellor and bingli the assistant. The maid slot and any other ability leave INVALID_GUID,
    /// which yields 0.
    /// </summary>
    public static int RetinueBonus(int nGuid, ECardAbility eCardAbility)
    {
        int nCommanderGuid = nGuid;
        
        if (!IsWarrior(nCommanderGuid))
        {
            return 0;
        }
        if (eCardAbility == ECardAbility.CA_Zhanli)
        {
           int nWuli = RetinueBonus(nGuid, ECardAbility.CA_Wuli);
           int nZhili = RetinueBonus(nGuid, ECardAbility.CA_Zhili);
           int nBingli = RetinueBonus(nGuid, ECardAbility.CA_Bingli);
           return (nWuli + nZhili + nBingli) * 2;
        }


        SCDataTroops.OneTroop kTroop = GetOneTroop(nCommanderGuid);
        if (null == kTroop)
        {
            
            return 0;
        }

        int nRetinueGuid = SYSCardSystem.INVALID_GUID;
        if (eCardAbility == ECardAbility.CA_Wuli)
        {
            nRetinueGuid = kTroop.xianfengcardguid;
        }
        else if (eCardAbility == ECardAbility.CA_Zhili)
        {
            nRetinueGuid = kTroop.junshicardguid;
        }
        else if (eCardAbility == ECardAbility.CA_Bingli)
        {
            nRetinueGuid = kTroop.fujiangcardguid;
        }

        if (nRetinueGuid == SYSCardSystem.INVALID_GUID)
        {
            return 0;
        }

        return Singleton<SYSCardSystem>.Instance().GetRetinueBonusByGuid(nRetinueGuid, eCardAbility);
    }

    /// <summary>
    /// Same slot mapping and zhanli doubling as RetinueBonus, but the card system gets both the
    /// commander and the retinue guid. The IsWarrior check above runs the same search over the same
    /// plan as GetOneTroop, which is why the troop lookup below finds a match.
    /// </summary>
    public static int CoopBonus(int nGuid, ECardAbility eCardAbility)
    {
        int nCommanderGuid = nGuid;

        if (!IsWarrior(nCommanderGuid))
        {
            return 0;
        }

        if (eCardAbility == ECardAbility.CA_Zhanli)
        {
            int nWuli = CoopBonus(nGuid, ECardAbility.CA_Wuli);
            int nZhili = CoopBonus(nGuid, ECardAbility.CA_Zhili);
            int nBingli = CoopBonus(nGuid, ECardAbility.CA_Bingli);
            return (nWuli + nZhili + nBingli) * 2;
        }

        SCDataTroops.OneTroop kTroop = GetOneTroop(nCommanderGuid);

        int nRetinueGuid = SYSCardSystem.INVALID_GUID;
        if (eCardAbility == ECardAbility.CA_Wuli)
        {
            nRetinueGuid = kTroop.xianfengcardguid;
        }
        else if (eCardAbility == ECardAbility.CA_Zhili)
        {
            nRetinueGuid = kTroop.junshicardguid;
        }
        else if (eCardAbility == ECardAbility.CA_Bingli)
        {
            nRetinueGuid = kTroop.fujiangcardguid;
        }

        if (nRetinueGuid == SYSCardSystem.INVALID_GUID)
        {
            return 0;
        }

        return Singleton<SYSCardSystem>.Instance().GetCoopBonusByGuid(nGuid, nRetinueGuid, eCardAbility);
    }

    /// <summary>
    /// Uses kTempCard when given; otherwise it clones the stored card, and returns false if there
    /// is none. It also needs a troop in plan m_nQueryPlan commanded by nGuid. The retinue chosen
    /// by ability (forward, counsellor or assistant) is then priced by the card system.
    /// </summary>
    public static bool GetCardRetinueBonus(int nGuid, Card kTempCard, ECardAbility eCardAbility, int nCurrentAbility, out int nRealBonus)
    {
        nRealBonus = 0;
        Card card = null;

        if (kTempCard != null)
        {
            card = kTempCard;
        }
        else
        {
            Card tempCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
            if (tempCard != null)
            {
                card = tempCard.Clone();
            }
        }

        if (card == null)
        {
            return false;
        }

        int nRetinueGuid = SYSCardSystem.INVALID_GUID;
        SCDataTroops.OneTroop kTroop = GetOneTroop(nGuid);
        if (null == kTroop)
        {
            return false;
        }
        if (eCardAbility == ECardAbility.CA_Wuli)
        {
            nRetinueGuid = kTroop.xianfengcardguid;
        }
        else if (eCardAbility == ECardAbility.CA_Zhili)
        {
            nRetinueGuid = kTroop.junshicardguid;
        }
        else if (eCardAbility == ECardAbility.CA_Bingli)
        {
            nRetinueGuid = kTroop.fujiangcardguid;
        }

        nRealBonus = Singleton<SYSCardSystem>.Instance().GetRetinueBonusByGuid(nRetinueGuid,eCardAbility);
        return true;
    }

    /// <summary>
    /// Only wuli, zhili and bingli are accepted. The bonus is the weapon's base attribute at the
    /// ability's enum value minus one, plus the forge value truncated to int, plus the enhance
    /// value for the weapon type and level. For example, base 30, forge 7.8 and enhance 5 give 42.
    /// Returns false when there is no troop, no weapon guid or no weapon object.
    /// </summary>
    public static bool GetCardRetinueWeaponBonus(int nGuid, Card kTempCard, ECardAbility eCardAbility, int nCurrentAbility, out int nRealBonus)
    {
        nRealBonus = 0;
        if (eCardAbility < ECardAbility.CA_Wuli || eCardAbility > ECardAbility.CA_Bingli)
        {
            return false;
        }
        Card card = null;

        if (kTempCard != null)
        {
            card = kTempCard;
        }
        else
        {
            Card tempCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
            if (tempCard != null)
            {
                card = tempCard.Clone();
            }
        }

        if (card == null)
        {
            return false;
        }

        SCDataTroops.OneTroop kTroop = GetOneTroop(nGuid);
        if (null == kTroop)
        {
            return false;
        }

        int nMW = kTroop.magicweaponguid;
        if (nMW == 0)
        {
            return false;
        }
        MagicWeapon kMW = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(nMW);
        if (kMW == null)
        {
            return false;
        }

        // Base attributes are read by a zero-based index, which is why one is subtracted from the
        // ability's value.
        nRealBonus = kMW.GetBaseAttr((int)eCardAbility - 1);

        // 处理锻造属性
        float fValue;
        int nType, nValue;
        if (Singleton<SYSMagicWeapon>.Instance().GetAddAttrsWithOutEnhance(card.GetCsvId(), kMW.FormulaID, out fValue, out nType, out nValue))
        {
            nRealBonus += (int)fValue;
        }
        // 处理强化属性
        nRealBonus += Singleton<SYSMagicWeapon>.Instance().GetEnhanceSingleAttr(kMW.GetWeaponType(),(int)eCardAbility,kMW.GetEnhanceLev());
        return true;
    }

    /// <summary>
    /// Same card and troop resolution as GetCardRetinueBonus; the slot chosen by ability is passed
    /// with the commander to the coop bonus lookup.
    /// </summary>
    public static bool GetCardRetinueCoopBonus(int nGuid, Card kTempCard, ECardAbility eCardAbility, int nCurrentAbility, out int nRealBonus)
    {
        nRealBonus = 0;
        Card card = null;

        if (kTempCard != null)
        {
            card = kTempCard;
        }
        else
        {
            Card tempCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
            if (tempCard != null)
            {
                card = tempCard.Clone();
            }
        }

        if (card == null)
        {
            return false;
        }

        int nRetinueGuid = SYSCardSystem.INVALID_GUID;

        SCDataTroops.OneTroop kTroop = GetOneTroop(nGuid);
        if (null == kTroop)
        {
            return false;
        }
        if (eCardAbility == ECardAbility.CA_Wuli)
        {
            nRetinueGuid = kTroop.xianfengcardguid;
        }
        else if (eCardAbility == ECardAbility.CA_Zhili)
        {
            nRetinueGuid = kTroop.junshicardguid;
        }
        else if (eCardAbility == ECardAbility.CA_Bingli)
        {
            nRetinueGuid = kTroop.fujiangcardguid;
        }

        nRealBonus = Singleton<SYSCardSystem>.Instance().GetCoopBonusByGuid(nGuid, nRetinueGuid, eCardAbility);
        return true;
    }

    /// <summary>
    /// Returns the first non-null troop in plan m_nQueryPlan commanded by this guid, or null when
    /// the plan has no data or no troop matches.
    /// </summary>
    public static SCDataTroops.OneTroop GetOneTroop(int nCommanderGuid)
    {
        SCDataTroops kTroopData = Singleton<SYSBuduiSystem>.Instance().GetTroopData(m_nQueryPlan);
        if (null == kTroopData)
        {
            return null;
        }
        for (int i = 0; i < kTroopData.troops.Count; i++)
        {
            SCDataTroops.OneTroop kTroop = kTroopData.troops[i];
            if (null == kTroop)
            {
                continue;
            }
            if (nCommanderGuid == kTroop.commandercardguid)
            {
                return kTroop;
            }
        }
        return null;
    }

    /// <summary>
    /// Counts every troop in the active list whose commander is set, not just the first
    /// ms_troopcount. IsSuicongEmpty and IsWeaponEmpty use this count as the number of leading
    /// slots to check.
    /// </summary>
    public static int GetWarriorCountInTroop()
    {
        SCDataTroops kTroopData = PlayerData.Instance().GetDataObject<SCDataTroops>(
            DataTypeIndex.DTI_Troops);
        int count = 0;
        for (int i = 0; i < kTroopData.troops.Count; i++)
        {
            if (kTroopData.troops[i].commandercardguid != SanguoDef.INVALID_CARD_GUID)
            {
                count++;
            }

        }
        return count;
    }

    /// <summary>
    /// Packs type and group into one key. A type with value 3 and group 2 gives 32, so group
    /// indices must stay between 0 and 9 to keep keys from colliding.
    /// </summary>
    private static int GetTroopKey(EBattleType eBattleType, int nGroupIndex)
    {
        return (int)eBattleType * 10 + nGroupIndex;
    }

    /// <summary>
    /// For top-team troops it converts the warrior's stored start position (negated by
    /// AdjustEquipmentData) into relative coordinates. For regular troops it returns the stored
    /// fx/fy directly. A missing top-team warrior gives Vector2.zero.
    /// </summary>
    public static UnityEngine.Vector2 GetTroopPos(int nIndex, EBattleType eBattleType = EBattleType.EBT_None, int nGroupIndex = 0)
    {
        UnityEngine.Vector2 p = UnityEngine.Vector2.zero;
        if (IsBattleTroop(eBattleType))
        {
            var trooparr = GetTroopWarrior(nIndex, eBattleType, nGroupIndex);
            if (null != trooparr)
            {
                p = BattlePos2RelativePos(new UnityEngine.Vector2(trooparr.fStartPosX, trooparr.fStartPosY));
            }

        }
        else
        {
            SCDataTroops.OneTroop tsData = PlayerData.Instance().GetDataObject<SCDataTroops>(
            DataTypeIndex.DTI_Troops).troops[nIndex];
            p.Set(tsData.fx, tsData.fy);
        }
        
        return p;
    }
    /// <summary>
    /// For top-team troops the slot counts only when the warrior exists and its csvid has a card
    /// row. For regular troops it is enough that a commander is assigned.
    /// </summary>
    public static bool HasValidWarriorInPosition(int nIndex, EBattleType eBattleType = EBattleType.EBT_None, int nGroupIndex = 0)
    {
        if (IsBattleTroop(eBattleType))
        {
            var trooparr = GetTroopWarrior(nIndex, eBattleType, nGroupIndex);
            if (null == trooparr)
            {
                return false;
            }
            var nCsvId = trooparr.csvid;
            var item = CSVCard.Instance().GetItem(nCsvId);
            return (item != null);
        }
        else
        {
            SCDataTroops kTroopData = PlayerData.Instance().GetDataObject<SCDataTroops>(
                 DataTypeIndex.DTI_Troops);
            if (kTroopData.troops[nIndex].commandercardguid != SanguoDef.INVALID_CARD_GUID)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// EBT_TopTeam is the only type backed by m_kDicBattleTroop. Every other type, including the
    /// EBT_None default, reads the player's own DTI_Troops.
    /// </summary>
    public static bool IsBattleTroop(EBattleType eBattleType)
    {
        return eBattleType == EBattleType.EBT_TopTeam;
    }

    /// <summary>
    /// For top-team troops only the cached warrior changes; it reaches the server later, when
    /// OnReqSetBattleTroop sends the whole troop. Regular troops go through PlayerData.SaveZhanfa.
    /// Returns false only when the top-team warrior is missing.
    /// </summary>
    public static bool SaveZhanfa(int nIndex, int nZhanfa, EBattleType eBattleType = EBattleType.EBT_None, int nGroupIndex = 0)
    {
        if (IsBattleTroop(eBattleType))
        {
            var trooparr = GetTroopWarrior(nIndex, eBattleType, nGroupIndex);
            if (null == trooparr)
            {
                return false;
            }
            trooparr.nZhanfa = nZhanfa;
        }
        else
        {
            PlayerData.Instance().SaveZhanfa(nIndex, nZhanfa);
        }
        return true;

    }

    /// <summary>
    /// Top-team names come from the card table by csvid; a missing warrior returns null, and a bad
    /// csvid also logs an error. Regular names come from the commander card found by guid.
    /// </summary>
    public static string GetTroopName_UTF_8(int nTroopIndex, EBattleType eBattleType = EBattleType.EBT_None, int nGroupIndex = 0)
    {       
        if (IsBattleTroop(eBattleType))
        {
            var troopwarrior = GetTroopWarrior(nTroopIndex, eBattleType, nGroupIndex);
            if (null == troopwarrior)
            {
                return null;
            }
            CSVCard.Item item2 = CSVCard.Instance().GetItem(troopwarrior.csvid);
            if (item2 == null)
            {
                Debug.LogError("wrong csvid:" + troopwarrior.csvid);
                return null;
            }
            return item2.strName;
        }
        else
        {
            var kTroopData = PlayerData.Instance().GetDataObject<SCDataTroops>(
                DataTypeIndex.DTI_Troops);
            Card kMainCard = Singleton<SYSCardSystem>.Instance().FindOneCard(kTroopData.troops[nTroopIndex].commandercardguid);
            return kMainCard.Name();
        }

    }
    /// <summary>
    /// Same test as HasValidWarriorInPosition: a top-team warrior with a known card row, or a
    /// regular troop whose commander is set.
    /// </summary>
    public static bool HasTroop(int nTroopIndex, EBattleType eBattleType = EBattleType.EBT_None, int nGroupIndex = 0)
    {
        if (IsBattleTroop(eBattleType))
        {
            var troopwarrior = GetTroopWarrior(nTroopIndex, eBattleType, nGroupIndex);
            if (null == troopwarrior)
            {
                return false;
            }
            var item = CSVCard.Instance().GetItem(troopwarrior.csvid);
            return (item != null);
        }
        else
        {
            SCDataTroops kTroopData = PlayerData.Instance().GetDataObject<SCDataTroops>(
                DataTypeIndex.DTI_Troops);
            var kProperty = kTroopData.troops[nTroopIndex];
            if (kProperty.commandercardguid == SanguoDef.INVALID_CARD_GUID)
            {
                return false;
            }
        }
        return true;

    }

    /// <summary>
    /// Returns the commander card guid in that slot, or INVALID_GUID when the slot entry is null.
    /// </summary>
    public static int GetTroopGuid(int nTroopIndex)
    {
        SCDataTroops kTroopData = PlayerData.Instance().GetDataObject<SCDataTroops>(
            DataTypeIndex.DTI_Troops);
        SCDataTroops.OneTroop tsData = kTroopData.troops[nTroopIndex];
        int nCsvId = SYSCardSystem.INVALID_GUID;

        if (tsData != null)
        {
            nCsvId = tsData.commandercardguid;
        }
        return nCsvId;
    }


    /// <summary>
    /// Top-team only. Returns the id of the soldier tech row matching the warrior's mili type and
    /// soldier level, or 0 when none matches. A soldier level of 0 is written back to the warrior
    /// as 1 before matching, so it is treated as level 1 and stays changed.
    /// </summary>
    public static int GetTroopWarriorMili(int nWarriorIndex, EBattleType eBattleType, int nGroupIndex)
    {
        if (IsBattleTroop(eBattleType))
        {
            var troopwarrior = GetTroopWarrior(nWarriorIndex, eBattleType, nGroupIndex);

            if (null == troopwarrior)
            {
                return 0;
            }
            foreach (var skilltech in CSVSoldireTech.Instance().m_kItems.Values)            
            {
                if (troopwarrior.nSoldierLevel == 0)
                {
                    troopwarrior.nSoldierLevel = 1;
                }
                if (skilltech.nType == troopwarrior.nMiliType && 
                    skilltech.nLevel == troopwarrior.nSoldierLevel)
                {
                    return skilltech.id;
                }
            }
             
        }
        return 0;

    }

    /// <summary>
    /// Top-team only: the warrior's cached zhanfa, which SaveZhanfa or SetTroopWarriorZhanfaAndPos
    /// may have edited; 0 in every other case.
    /// </summary>
    public static int GetTroopWarriorZhanfa(int nWarriorIndex, EBattleType eBattleType, int nGroupIndex)
    {
        if (IsBattleTroop(eBattleType))
        {
            var troopwarrior = GetTroopWarrior(nWarriorIndex, eBattleType, nGroupIndex);

            if (null == troopwarrior)
            {
                return 0;
            }
            return troopwarrior.nZhanfa;

        }
        return 0;

    }
    /// <summary>
    /// Advancement levels 0 to 3 select the normal, real, ghost and god skill; any other level
    /// falls back to the normal skill. The card row must exist.
    /// </summary>
    public static int SkillId(int nCsvCardId, int nAdvLevel)
    {
        CSVCard.Item item = CSVCard.Instance().GetItem(nCsvCardId);
        if (nAdvLevel == 0)
        {
            return item.nNormalSkill;//等级1                                
        }
        else if (nAdvLevel == 1)
        {
            return item.nRealSkill;//等级2                                
        }
        else if (nAdvLevel == 2)
        {
            return item.nGhostSkill;                          
        }
        else if (nAdvLevel == 3)
        {
            return item.nGodSkill;
        }
        return item.nNormalSkill;

    }

    /// <summary>
    /// Returns the morale the warrior's skill needs. Top-team skills come from csvid and
    /// advancement level through SkillId; regular ones from the commander card's own SkillId. Any
    /// missing warrior, card or skill row gives 0.
    /// </summary>
    public static float GetTroopWarriorMoral(int nWarriorIndex, EBattleType eBattleType, int nGroupIndex)
    {
        if (IsBattleTroop(eBattleType))
        {
            var troopwarrior = GetTroopWarrior(nWarriorIndex, eBattleType, nGroupIndex);

            if (null == troopwarrior)
            {
                return 0;
            }
            SYSBattleSystem.CSVSkillItem item = Singleton<SYSBattleSystem>.Instance().GetCSVSkill(SkillId(troopwarrior.csvid, troopwarrior.nAdvLevel));
            if (item != null)
            {
                return item.fNeedMorale;
            }
        }
        else
        {
            SCDataTroops.OneTroop kTroop = PlayerData.Instance().GetDataObject<SCDataTroops>(
           DataTypeIndex.DTI_Troops).troops[nWarriorIndex];
            int csvIndex = SYSCardSystem.INVALID_GUID;
            if (kTroop != null)
            {
                csvIndex = kTroop.commandercardguid;//这个不是csvid了.
                Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(csvIndex);
                if (kCard != null)
                {
                    SYSBattleSystem.CSVSkillItem item = Singleton<SYSBattleSystem>.Instance().GetCSVSkill(
                        kCard.SkillId());
                    if (item != null)
                    {
                        return item.fNeedMorale;
                    }
 
                }

            }
        }
        return 0;
    }
    /// <summary>
    /// Returns the stored list itself, so edits such as SetTroopEquipPos change the cache directly.
    /// An unknown key or a null list logs a warning and returns a new empty list.
    /// </summary>
    public List<EquipDesc> GetTroopEquipmentList(EBattleType eBattleType,int nGroupIndex)
    {       
        var Eqlist = new List<EquipDesc>();
        int nKey = GetTroopKey(eBattleType, nGroupIndex);
        if (m_kDicBattleTroop.ContainsKey(nKey) && m_kDicBattleTroop[nKey].battleTroop.equipments != null)
        {
            Eqlist = m_kDicBattleTroop[nKey].battleTroop.equipments;
        }
        else
        {
            Debug.LogWarning("Error key from eBattleType " + eBattleType + "and nGroupIndex " + nGroupIndex);
        }
        return Eqlist;
    }

    /// <summary>
    /// Same rules as GetTroopEquipmentList, for the warrior list.
    /// </summary>
    public List<WarriorDesc> GetTroopWarriorList(EBattleType eBattleType, int nGroupIndex)
    {
        var warList = new List<WarriorDesc>();
        int nKey =  GetTroopKey(eBattleType, nGroupIndex);
        if (m_kDicBattleTroop.ContainsKey(nKey) && m_kDicBattleTroop[nKey].battleTroop.warriors != null)
        {
            warList = m_kDicBattleTroop[nKey].battleTroop.warriors;
        }
        else
        {
            Debug.LogWarning("Error key from eBattleType " + eBattleType + "and nGroupIndex " + nGroupIndex);
        }
        return warList;        
    }


    /// <summary>
    /// Top-team only, with the index bounded by the warrior list. GetTroopWarriorMoral calls back
    /// into this method with no filter, so the moral filter does not recurse.
    /// </summary>
    public static WarriorDesc GetTroopWarrior(int nWarriorIndex, EBattleType eBattleType, int nGroupIndex,
        BuduiFilterType nFilterType = BuduiFilterType.E_NO_FILTER, float fFilterValue = 0f)
    {
        if (IsBattleTroop(eBattleType))
        {            
            var troop = Singleton<SYSBuduiSystem>.Instance().GetTroopWarriorList(eBattleType, nGroupIndex);
            if (nWarriorIndex < 0 || nWarriorIndex >= troop.Count)
            {
                return null;
            }
            var troopWarrior = troop[nWarriorIndex];

            // The 0.1 margin lets skills just above the limit pass. With fFilterValue 5, a skill
            // needing 5.05 is kept and one needing 5.2 returns null.
            if (nFilterType == BuduiFilterType.E_MORAL
                && GetTroopWarriorMoral(nWarriorIndex, eBattleType, nGroupIndex) >= (fFilterValue + 0.1))
            {
                return null;
            }
            if (nFilterType == BuduiFilterType.E_JUEXING && !troopWarrior.is_jianghun_active)
            {
                return null;
            }

            return troopWarrior;
        }
        return null;
    }

    /// <summary>
    /// First top-team warrior whose csvid matches, or null.
    /// </summary>
    public static WarriorDesc GetTroopWarriorByCsvId(int nCsvId, EBattleType eBattleType, int nGroupIndex)
    {
        if (IsBattleTroop(eBattleType))
        {
            var troop = Singleton<SYSBuduiSystem>.Instance().GetTroopWarriorList(eBattleType, nGroupIndex);
            foreach (var item in troop)
            {
                if (item.csvid == nCsvId)
                {
                    return item;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Top-team warriors carry csv ids rather than guids, so the csvid comes back in that case.
    /// Regular troops return the commander guid, and an out-of-range index gives 0.
    /// </summary>
    public static int GetChiefGUID(int nTroop, EBattleType eBattleType = EBattleType.EBT_None, int nGroupIndex = 0)
    {      
        if (IsBattleTroop(eBattleType))
        {
            var troop = GetTroopWarrior(nTroop, eBattleType, nGroupIndex);
            if (null == troop)
            {
                return 0;
            }
            return troop.csvid;
        }
        else
        {
            if (nTroop < 0 ||
            nTroop >= PlayerData.Instance().GetDataObject<SCDataTroops>(
                DataTypeIndex.DTI_Troops).troops.Count)
            {
                return 0;
            }
            SCDataTroops.OneTroop kTroop = PlayerData.Instance().GetDataObject<SCDataTroops>(
                DataTypeIndex.DTI_Troops).troops[nTroop];

            return kTroop.commandercardguid;
        }
         
    }

    /// <summary>
    /// The regular branch resolves the commander guid to a card and returns its csv id; an unknown
    /// card gives 0.
    /// </summary>
    public static int GetChiefCsvID(int nTroop, EBattleType eBattleType = EBattleType.EBT_None, int nGroupIndex = 0)
    {      
        if (IsBattleTroop(eBattleType))
        {
            var troop = GetTroopWarrior(nTroop, eBattleType, nGroupIndex);
            if (null == troop)
            {
                return 0;
            }
            return troop.csvid;
        }
        else
        {
            if (nTroop < 0||
            nTroop >= PlayerData.Instance().GetDataObject<SCDataTroops>(
                DataTypeIndex.DTI_Troops).troops.Count)
            {
                return 0;
            }
            SCDataTroops.OneTroop kTroop = PlayerData.Instance().GetDataObject<SCDataTroops>(
                DataTypeIndex.DTI_Troops).troops[nTroop];
            
            Card kMainCard = Singleton<SYSCardSystem>.Instance().FindOneCard(kTroop.commandercardguid);
            if (kMainCard == null)
            {
                return 0;
            }
            return kMainCard.GetCsvId();
        }
    }

    /// <summary>
    /// A missing top-team warrior reports quality 2; otherwise quality comes from the card row, or
    /// from the regular commander card found by guid.
    /// </summary>
    public static int GetChiefCardQuality(int nTroop, EBattleType eBattleType = EBattleType.EBT_None, int nGroupIndex = 0)
    {
        if (IsBattleTroop(eBattleType))
        {
            int csvID = GetChiefGUID(nTroop, eBattleType, nGroupIndex);
            if (csvID == 0)
            {
                return 2;
            }
            CSVCard.Item kItem = CSVCard.Instance().GetItem(csvID);
           
            return kItem.nQuality;
        }
        else
        {
            SCDataTroops.OneTroop kTroop = PlayerData.Instance().GetDataObject<SCDataTroops>(
            DataTypeIndex.DTI_Troops).troops[nTroop];

            Card kMainCard = Singleton<SYSCardSystem>.Instance().FindOneCard(kTroop.commandercardguid);

            return kMainCard.Quality();
        }
    }

    /// <summary>
    /// Returns 0 for an unknown card; otherwise the share comes from the card's quality and
    /// advancement level.
    /// </summary>
    public static float GetAdditionPercent(int nCardIndex)
    {
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nCardIndex);
        if (kCard == null)
        {
            return 0;
        }

        return GetAdditionWithAdvLevel(kCard.Quality(), kCard.GetAdvancedLevel());
    }

    /// <summary>
    /// Quality 5 or higher always gives 0.5. Below that, advancement levels 0 to 3 give 0.2 to 0.5
    /// in steps of 0.1, and any other level gives 0. For example, quality 4 at advancement 2 gives
    /// 0.4.
    /// </summary>
    public static float GetAdditionWithAdvLevel(int nQuality, int nAdvLevel)
    {
        if (nQuality >= 5)
        {
            return 0.5f;
        }

        if (nAdvLevel == 0)
        {
            return 0.2f;
        }
        else if (nAdvLevel == 1)
        {
            return 0.3f;
        }
        else if (nAdvLevel == 2)
        {
            return 0.4f;
        }
        else if (nAdvLevel == 3)
        {
            return 0.5f;
        }

        return 0;

    }

    /// <summary>
    /// Qualities 1 to 4 map to 10, 20, 30 and 50; any other quality gives 0. The card must exist.
    /// </summary>
    public static float GetShinvMoralAddition(int nShinvIndex)
    {
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nShinvIndex);
        int nQuality = kCard.Quality();
        if (nQuality == 1)
        {
            return 10;
        }
        else if (nQuality == 2)
        {
            return 20;
        }
        else if (nQuality == 3)
        {
            return 30;
        }
        else if (nQuality == 4)
        {
            return 50;
        }
        return 0;
    }

    /// <summary>
    /// The forward passes on a share of its own wuli; for example wuli 200 at a share of 0.3 adds
    /// 60.
    /// </summary>
    public static float GetXianfengAddition(int nXianfengIndex)
    {
        int nWuli = 0;
        Singleton<SYSCardSystem>.Instance().GetCardAbility(nXianfengIndex,null, ECardAbility.CA_Wuli, out nWuli, null, 0);
        float fWuli = (float)nWuli;    
    
        float nPercentage = GetAdditionPercent(nXianfengIndex);
        return fWuli * nPercentage;
    }

    /// <summary>
    /// Same rule as the forward, applied to the counsellor's zhili.
    /// </summary>
    public static float GetJunshiAddition(int nJunshi)
    {
        int nZhili = 0;
        Singleton<SYSCardSystem>.Instance().GetCardAbility(nJunshi,null, ECardAbility.CA_Zhili, out nZhili, null,0);
        float fZhili = (float)nZhili;
        float fPercentage = GetAdditionPercent(nJunshi);
        return fZhili * fPercentage;
    }

    /// <summary>
    /// Same rule again, applied to the assistant's bingli.
    /// </summary>
    public static float GetFujiangAddition(int nFujiangIndex)
    {        
        int nBingli = 0;
        Singleton<SYSCardSystem>.Instance().GetCardAbility(nFujiangIndex, null,ECardAbility.CA_Bingli, out nBingli, null,0);
        float fBingli = (float)nBingli;   
        
        float nPercentage = GetAdditionPercent(nFujiangIndex);
        return fBingli * nPercentage;
    }

    /// <summary>
    /// The quality-based morale plus a third of the level, divided as floats. Quality 3 at level 30
    /// gives 30 + 10 = 40.
    /// </summary>
    public static float GetShinvAddition(int nShinvIndex)
    {
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nShinvIndex);
        int level = kCard.GetLevel();
        float nMoralAddition = GetShinvMoralAddition(nShinvIndex);
        return nMoralAddition + (float)level / 3;
    }

    /// <summary>
    /// Adds each retinue's share to the commander's own ability: forward to wuli, counsellor to
    /// zhili, assistant to bingli. Slots set to INVALID_CARD_GUID add nothing. For example, wuli
    /// 150 with a forward worth 60 gives fForceToral 210. The outputs are zeroed first and it
    /// returns true on every path.
    /// </summary>
    public static bool GetWarriorTotalInBudui(int nWarriorIndex,
        int nXianfengIndex, int nFujiangIndex, int nJunshiIndex, int nShinvIndex,
        out float fForceToral, out float fIntelligenceTotal, out float fTroopsTotal)
    {
        fForceToral = 0;
        fIntelligenceTotal = 0;
        fTroopsTotal = 0;

        //求这个武将的武力，智力，兵力
        float fXianfengAddition = 0f;
        if (nXianfengIndex != SanguoDef.INVALID_CARD_GUID)
        {
            fXianfengAddition = GetXianfengAddition(nXianfengIndex);
        }

        //智力
        float fJunshiAddition = 0f;
        if (nJunshiIndex != SanguoDef.INVALID_CARD_GUID)
        {
            fJunshiAddition = GetJunshiAddition(nJunshiIndex);
        }

        //兵力
        float fFujiangAddition = 0f;
        if (nFujiangIndex != SanguoDef.INVALID_CARD_GUID)
        {
            fFujiangAddition = GetFujiangAddition(nFujiangIndex);
        }

        int nWuli = 0, nZhili = 0, nBingli = 0;

        Singleton<SYSCardSystem>.Instance().GetCardAbility(nWarriorIndex,null, ECardAbility.CA_Wuli, out nWuli, null,0);
        Singleton<SYSCardSystem>.Instance().GetCardAbility(nWarriorIndex,null, ECardAbility.CA_Zhili, out nZhili, null,0);
        Singleton<SYSCardSystem>.Instance().GetCardAbility(nWarriorIndex,null, ECardAbility.CA_Bingli, out nBingli, null,0);
        float fWuli = (float)nWuli;
        float fZhili = (float)nZhili;
        float fBingli = (float)nBingli;

        fForceToral = fWuli + fXianfengAddition;
        fIntelligenceTotal = fZhili + fJunshiAddition;
        fTroopsTotal = fBingli + fFujiangAddition;

        return true;
    }

    /// <summary>
    /// Sums the zhanli of every commander with a positive guid whose ability lookup succeeds, then
    /// adds the equipment total from GetEquipmentMaxZhanli.
    /// </summary>
    public static int GetTotalBattleWarriorZhanli()
    {
        int nTotalZhanli = 0;
        List<SCDataTroops.OneTroop> kTroops = PlayerData.Instance().GetDataObject<SCDataTroops>(
            DataTypeIndex.DTI_Troops).troops;
        for (int i = 0; i < kTroops.Count; i++)
        {
            SCDataTroops.OneTroop kTroop = kTroops[i];
            
            if (null == kTroop)
            {
                continue;
            }
            if (kTroop.commandercardguid <= 0)
            {
                continue;
            }
            int nZhanli = 0;
            if (Singleton<SYSCardSystem>.Instance().GetCardAbility(kTroop.commandercardguid,null, ECardAbility.CA_Zhanli, out nZhanli, null,0))
            {
                nTotalZhanli += nZhanli;
            }
        }
        //战力补足
        int nHighest = Singleton<SYSBuduiSystem>.Instance().GetEquipmentMaxZhanli();
        nTotalZhanli += nHighest;

        return nTotalZhanli;
    }

    /// <summary>
    /// Keeps the commander whose zhanli is strictly highest, so ties keep the earlier troop.
    /// Returns -1 when there is no troop list or no commander has zhanli above 0.
    /// </summary>
    public static int GetMaxZhanliGuiIDInTroops()
    {
        int nGuid = -1;
        int nMostZhanli = 0;
        List<SCDataTroops.OneTroop> kTroops = PlayerData.Instance().GetDataObject<SCDataTroops>(
            DataTypeIndex.DTI_Troops).troops;
        if (null == kTroops)
        {
            return nGuid;
        }
        for (int i = 0; i < kTroops.Count; i++)
        {
            SCDataTroops.OneTroop kTroop = kTroops[i];

            if (null == kTroop)
            {
                continue;
            }
            if (kTroop.commandercardguid <= 0)
            {
                continue;
            }
            int nZhanli = 0;
            Dictionary<ECardBonusType, int> dicBonusDetail = new Dictionary<ECardBonusType, int>();
            if (Singleton<SYSCardSystem>.Instance().GetCardAbility(kTroop.commandercardguid, null, ECardAbility.CA_Zhanli, out nZhanli, null, ref dicBonusDetail, 0))
            {
                if (nZhanli > nMostZhanli)
                {
                    nMostZhanli = nZhanli;
                    nGuid = kTroop.commandercardguid;
                }
            }
        }

        return nGuid;        
    }

    /// <summary>
    /// Takes the path from the zhanfa row and defaults to 1 when the row is missing.
    /// </summary>
    public static int GetPathID(int nMiliType, int nZhanfa)
    {
        int nPathID = 1;
        CSVZhanfa.Item zhanfaItem = CSVZhanfa.Instance().GetItem(nZhanfa);
        if (zhanfaItem != null)
        {
            nPathID = zhanfaItem.nPath;
        }
        return nPathID;
    }

    /// <summary>
    /// Uses the regular-troop form of HasTroop. Filled retinue guids are added in the order
    /// forward, assistant, counsellor, maid, and the list is cleared first, so a false return
    /// leaves it empty.
    /// </summary>
    public static bool GetRetinueList(int nTroopIndex, ref List<int> rGuidList)
    {
        rGuidList.Clear();

        if (!HasTroop(nTroopIndex))
        {
            return false;
        }

        List<SCDataTroops.OneTroop> kTroops = PlayerData.Instance().GetDataObject<SCDataTroops>(
                DataTypeIndex.DTI_Troops).troops;
        SCDataTroops.OneTroop kTroop = kTroops[nTroopIndex];
        if (kTroop.xianfengcardguid != SYSCardSystem.INVALID_GUID)
        {
            rGuidList.Add(kTroop.xianfengcardguid);
        }
        if (kTroop.fujiangcardguid != SYSCardSystem.INVALID_GUID)
        {
            rGuidList.Add(kTroop.fujiangcardguid);
        }
        if (kTroop.junshicardguid != SYSCardSystem.INVALID_GUID)
        {
            rGuidList.Add(kTroop.junshicardguid);
        }
        if (kTroop.shinvcardguid != SYSCardSystem.INVALID_GUID)
        {
            rGuidList.Add(kTroop.shinvcardguid);
        }

        return true;
    }

    /// <summary>
    /// Opens one slot at each of levels 15, 25, 35 and 45, so level 30 gives 2. Unlike GetOpen,
    /// quality is not considered here.
    /// </summary>
    public static bool GetRetinueOpenCount(int nTroopIndex, ref int nCount)
    {
        nCount = 0;
        if (!HasTroop(nTroopIndex))
        {
            return false;
        }
        List<SCDataTroops.OneTroop> kTroops = PlayerData.Instance().GetDataObject<SCDataTroops>(
                DataTypeIndex.DTI_Troops).troops;
        SCDataTroops.OneTroop kTroop = kTroops[nTroopIndex];
            
        int nCommanderGuid = kTroop.commandercardguid;
        Card kMainCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nCommanderGuid);
        
        // 人物等级
        if (kMainCard.GetLevel() >= 45)
        {
            nCount = 4;
        }
        else if (kMainCard.GetLevel() >= 35)
        {
            nCount = 3;
        }
        else if (kMainCard.GetLevel() >= 25)
        {
            nCount = 2;
        }
        else if (kMainCard.GetLevel() >= 15)
        {
            nCount = 1;
        }
        else
        {
            nCount = 0;
        }
        return true;
    }

    /// <summary>
    /// Top-team results always hold ms_troopcount entries, with 0 past the end of the warrior list.
    /// Regular results hold one entry per troop (0 where no commander) and are then padded to
    /// ms_troopcount, so a longer troop list gives a longer result.
    /// </summary>
    public static List<int> GetTroopPriority(EBattleType eBattleType = EBattleType.EBT_None, int nGroupIndex = 0)
    {

        List<int> result = new List<int>();
       
        if (IsBattleTroop(eBattleType))
        {
            var troopList = Singleton<SYSBuduiSystem>.Instance().GetTroopWarriorList(eBattleType, nGroupIndex);
            for (int i = 0; i < ms_troopcount; i++)
            {
                if (i < troopList.Count)
                {
                    result.Add(troopList[i].nSkillPriority);
                }
                else
                {
                    result.Add(0);
                }
            }
        }
        else
        {
            var troopList = PlayerData.Instance().GetDataObject<SCDataTroops>(
                DataTypeIndex.DTI_Troops).troops;
            for (int i = 0; i < troopList.Count; i++)
            {
                if (troopList[i].commandercardguid != 0)
                {
                    result.Add(troopList[i].SkillPriority);

                }
                else
                {
                    result.Add(0);
                }
            }
            for (int i = troopList.Count; i < ms_troopcount; i++)
            {
                result.Add(0);
            }

        }
        return result;
    }

    /// <summary>
    /// Writes the priorities into the cached troops by index first, so kList must not be longer
    /// than the troop list. It then sends them padded to ms_troopcount, with the jianghun card as
    /// the only unsigned parameter.
    /// </summary>
    public static void SaveAndSendSkillConfig(List<int> kList,int jianghunCard)
    {

        List<SCDataTroops.OneTroop> troopList = PlayerData.Instance().GetDataObject<SCDataTroops>(
                DataTypeIndex.DTI_Troops).troops;
        for (int i = 0; i < kList.Count; i++)
        {
            SCDataTroops.OneTroop troop = troopList[i];
            troop.SkillPriority = kList[i];
        }

        GameEvent kGameEvent = new GameEvent();
        kGameEvent.eventtype = 103;
        kGameEvent.intparam = new List<int>();
        for (int i = 0; i < kList.Count; i++)
        {            
            kGameEvent.intparam.Add(kList[i]);
        }
        for (int i = kList.Count; i < ms_troopcount; i++)
        {
            kGameEvent.intparam.Add(0);
        }

        kGameEvent.uintparam = new List<uint>();
        kGameEvent.uintparam.Add((uint)jianghunCard);
        Game.Instance().GetNetMsgSender().Send(kGameEvent, ProtocolType.CS_SKILL_CONFIG);
    }

    // 是否装备了匹配的神兵
    public static bool EquipMatchedWeapon(int iPosition)
    {
       

        List<SCDataTroops.OneTroop> troopList = PlayerData.Instance().GetDataObject<SCDataTroops>(
                DataTypeIndex.DTI_Troops).troops;
        if (troopList == null)
        {
            return false;
        }
        if (iPosition < 0 || iPosition >= troopList.Count)
        {
            return false;
        }
        SCDataTroops.OneTroop troop = troopList[iPosition];
        if (troop == null || troop.magicweaponguid == 0)
        {
            return false;
        }
        Card kTempCard = Singleton<SYSCardSystem>.Instance().FindOneCard(troop.commandercardguid);
        if (kTempCard == null)
        {
            return false; 
        }
        MagicWeapon weapon = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(troop.magicweaponguid);
        if(weapon == null || weapon.FormulaID == 0) 
        {
            return false;
        }
        float fVal;
        int nType, nValue;
        Singleton<SYSMagicWeapon>.Instance().GetAddAttrsWithOutEnhance(kTempCard.GetCsvId(),weapon.FormulaID,out fVal, out nType, out nValue );
        return fVal > 0.0f;
    }

    /// <summary>
    /// Sends the requested plan index on its own; local plan state changes only when a plan message
    /// is later handled by OnSCPlanTroop.
    /// </summary>
    public void OnReqChangePlan(int nIndex)
    {
        GameEvent postData = new GameEvent();
        postData.intparam = new List<int>();
        postData.intparam.Add(nIndex);
        Game.Instance().GetNetMsgSender().Send(postData, ProtocolType.CS_PLAN_TROOPS);
    }

    /// <summary>
    /// Walks the zhanli level table in enumeration order and records a row id each time its troop
    /// limit exceeds the highest seen so far. With limits 1, 1, 2, 2, 3, the ids of the first,
    /// third and fifth rows are recorded.
    /// </summary>
    private void InitTroopLimitZhanli()
    {
        int nMaxTroopCount = 0;
        foreach (var item in CSVZhanliLevel.Instance().m_kItems)
        {
            CSVZhanliLevel.Item kItem = item.Value;
            if (kItem.nTroopLimit > nMaxTroopCount)
            {
                m_kListTroopLimitZhanli.Add(kItem.id);
                nMaxTroopCount = kItem.nTroopLimit;
            }
        }

    }

    /// <summary>
    /// Returns -1 past the end of the recorded list.
    /// </summary>
    public int GetLimitZhanli(int nIndex)
    {
        if (null == m_kListTroopLimitZhanli || nIndex >= m_kListTroopLimitZhanli.Count)
        {
            return -1;
        }

        return m_kListTroopLimitZhanli[nIndex];
    }

    /// <summary>
    /// Sends the deployment object as given; null is ignored.
    /// </summary>
    public static void SaveWarItemPos(EquipmentDeployAsset data)
    {
        if (null == data)
        {
            return;
        }
        Game.Instance().GetNetMsgSender().Send(data, ProtocolType.CS_Save_Equipment_Info);
    }

    /// <summary>
    /// Picks the last row in enumeration order whose zhanli limit is strictly below nMaxZhanli and
    /// returns its three equipment limits. Returns null when nMaxZhanli is not above any row's
    /// limit.
    /// </summary>
    public List<int> GetLimitCountList(int nMaxZhanli)
    {
        List<int> result = new List<int>();

        CSVZhanliLevel.Item item = null;
        foreach (var refItem in CSVZhanliLevel.Instance().m_kItems)
        {
            CSVZhanliLevel.Item kItem = refItem.Value;
            if (nMaxZhanli > kItem.nZhanliLimit)
            {
                item = kItem;
            }
        }

        if (item == null)
        {
            return null;
        }
        result.Add(item.nEquipmentLimit1);
        result.Add(item.nEquipmentLimit2);
        result.Add(item.nEquipmentLimit3);

        return result;
    }

    public EquipmentAsset GetEquipmentAsset()
    {
        return m_kEquipmentAsset;
    }

    /// <summary>
    /// For each owned equipment it adds the level zhanli to the attribute zhanli. Summing stops at
    /// the first entry with no table row, keeping the total reached so far; with no asset loaded
    /// the result is 0.
    /// </summary>
    public int GetEquipmentMaxZhanli()
    {
        int result = 0;
        if (null == m_kEquipmentAsset || null == m_kEquipmentAsset.AssetData)
        {
            return result;
        }
        for (int i = 0; i < m_kEquipmentAsset.AssetData.Count; i++)
        {
            int nCSVId = m_kEquipmentAsset.AssetData[i].EquipmentTypeID;
            var refItem = CSVEquipment.Instance().GetItem(nCSVId);
            if (refItem == null)
            {
                break;
            }

            int nBaseZhanli = refItem.nLevelZhanli;
            int nAttrZhanli = GetEquipmentAttrZhanli(nCSVId, m_kEquipmentAsset.AssetData[i].AttributeLevel);
            result += nBaseZhanli + nAttrZhanli;
        }
        return result;
    }

    /// <summary>
    /// Only the first three attribute levels count, and each only when the item defines an
    /// attribute type for that slot. With levels [2, 1, 3], types set on slots one and three, and
    /// nAttrZhanli 10, the result is (2 + 3) * 10 = 50.
    /// </summary>
    private int GetEquipmentAttrZhanli(int nCSVId, List<int> list)
    {
        int result = 0;
        CSVEquipment.Item item = CSVEquipment.Instance().GetItem(nCSVId);
        if (item == null || null == list)
        {
            return result;
        }

        for (int i = 0; i < list.Count; i++)
        {
            bool bValid = false;
            switch (i)
            {
                case 0:
                    if (item.nAttrType1 != 0)
                    {
                        bValid = true;
                    }
                    break;
                case 1:
                    if (item.nAttrType2 != 0)
                    {
                        bValid = true;
                    }
                    break;
                case 2:
                    if (item.nAttrType3 != 0)
                    {
                        bValid = true;
                    }
                    break;
                default:
                    break;
            }
            if (bValid)
            {
                result += list[i] * item.nAttrZhanli;
            }
        }

        return result;
    }
    /// <summary>
    /// Drops the last decimal digit, so 1234 becomes 1230; integer division truncates toward zero
    /// for negative ids.
    /// </summary>
    public int GetBaseTypeById(int nId)
    {
        return (nId / 10) * 10;
    }

    /// <summary>
    /// Replaces the whole asset and swaps a null list for an empty one, so later loops over
    /// AssetData need no null check. Raising the DTI_EquipmentAsset flag tells pollers to redraw.
    /// </summary>
    private void OnRecEquipmentAsset(int iMsgType, System.IO.MemoryStream kStream)
    {
        m_kEquipmentAsset = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(EquipmentAsset)) as EquipmentAsset;
        if (null == m_kEquipmentAsset.AssetData)
        {
            m_kEquipmentAsset.AssetData = new List<EquipmentAssetData>();
        }
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_EquipmentAsset);
    }

    /// <summary>
    /// Sends the target id and stops the screen until the asset message, the same id the asset
    /// handler listens on, arrives.
    /// </summary>
    public void OnReqOpenEquipment(int nTargetId)
    {
        GameEvent postData = new GameEvent();
        postData.intparam = new List<int>();
        postData.intparam.Add(nTargetId);
        Game.Instance().GetNetMsgSender().Send(postData, ProtocolType.CS_Equipment_Level_Up);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(83, 0.1f, 5f);
    }
    /// <summary>
    /// The result code sits in the second int parameter. Only 1 raises the open-result flag; other
    /// codes and short or missing payloads are dropped without effect.
    /// </summary>
    private void OnRecEquipmentOpenResult(int iMsgType, System.IO.MemoryStream kStream)
    {
        GameEvent kGameEvent = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        if (null == kGameEvent || null == kGameEvent.intparam || kGameEvent.intparam.Count < 2)
        {
            return;
        }
        int result = kGameEvent.intparam[1];
        if (result == 1)
        {
            PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_EquipmentOpenResult);
        }
    }

    /// <summary>
    /// Sends the equipment id followed by the attribute index to upgrade.
    /// </summary>
    public void OnReqUpgradeEquipment(int nId, int nIndex)
    {
        GameEvent postData = new GameEvent();
        postData.intparam = new List<int>();
        postData.intparam.Add(nId);
        postData.intparam.Add(nIndex);
        Game.Instance().GetNetMsgSender().Send(postData, ProtocolType.CS_Equipment_Attribute_Level_Up);
    }

    /// <summary>
    /// Same reply rules as the open result, raising the upgrade-result flag instead.
    /// </summary>
    private void OnRecUpgradeEquipment(int iMsgType, System.IO.MemoryStream kStream)
    {
        GameEvent kGameEvent = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        if (null == kGameEvent || null == kGameEvent.intparam || kGameEvent.intparam.Count < 2)
        {
            return;
        }
        int result = kGameEvent.intparam[1];
        if (result == 1)
        {
            PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_EquipmentUpgradeResult);
        }
    }

    /// <summary>
    /// Replaces the deployment and reuses the plan-change broadcast, so views that redraw on plan
    /// changes also redraw on new deployments.
    /// </summary>
    private void OnRecEquipmentDeployAsset(int iMsgType, System.IO.MemoryStream kStream)
    {
        m_kEquipmentDeployAsset = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(EquipmentDeployAsset)) as EquipmentDeployAsset;
        MessageHelper.Broadcast(MessageName.MN_ChangeTroopPlan);
    }

    /// <summary>
    /// For top-team troops it builds a new deployment from the cached equipment list, whose ids are
    /// already equipment ids after AdjustEquipmentData. Other types return the server deployment,
    /// which is null until one arrives.
    /// </summary>
    public EquipmentDeployAsset GetEquipmentDeployAsset(EBattleType eBattleType = EBattleType.EBT_None, int nGroupIndex = 0)
    {
        if (IsBattleTroop(eBattleType))
        {
            var result = new EquipmentDeployAsset();
            result.DeployData = new List<EquipmentDeployData>();
            var troopList = GetTroopEquipmentList(eBattleType, nGroupIndex);
            for (int i = 0; i < troopList.Count; i++)
            {
                var data = new EquipmentDeployData();
                data.EquipmentTypeID = troopList[i].csvid;
                data.fPosx = troopList[i].posx;
                data.fPosy = troopList[i].posy;
                result.DeployData.Add(data);
            }
            return result;
        }
        else
        {
            return m_kEquipmentDeployAsset;
        }
    }
    /// <summary>
    /// Collects each nType once, keeping the order of first appearance.
    /// </summary>
    private void InitEquipmentBaseType()
    {
        foreach (var item in CSVEquipmentLevelInfo.Instance().m_kItems)
        {
            CSVEquipmentLevelInfo.Item kItem = item.Value;
            if (!m_kEquipmentBaseTypeList.Contains(kItem.nType))
            {
                m_kEquipmentBaseTypeList.Add(kItem.nType);
            }
        }
    }

    public List<int> GetEquipmentBaseType()
    {
        return m_kEquipmentBaseTypeList;
    }

    /// <summary>
    /// Maps an attribute id to its icon texture name; ids not listed return an empty string.
    /// </summary>
    public string GetEquipmentAttrTexName(int nId)
    {
        string result = string.Empty;
        switch (nId)
        {
            case 100:
            case 101:
            case 200:
            case 202:
            case 500:
            case 501:
                result = "icon_jimoushanghai_tex";
                break;
            case 204:
            case 206:
            case 502:
                result = "icon_jimoushengming_tex";
                break;
            case 208:
            case 504:
                result = "icon_sudu_tex";
                break;
            case 102:
            case 201:
            case 203:
            case 205:
            case 207:
            case 209:
            case 300:
            case 301:
            case 302:
            case 303:
                result = "icon_shijian_tex";
                break;
            case 400:
            case 505:
            case 506:
                result = "icon_shiqi_tex";
                break;
            case 1:
            case 2:
            case 503:
                result = "icon_fanwei_tex";
                break;
            default:
                break;
        }
        return result;
    }

    /// <summary>
    /// Maps an attribute id to its display string. Ids not listed return the literal text "null",
    /// not a null reference.
    /// </summary>
    public string GetEquipmentAttrName(int nId)
    {
        string result = "null";
        switch (nId)
        {
            case 1:
                {
                    result = ConstString.UI_EquipmentAtt01;
                }
                break;
            case 2:
                {
                    result = ConstString.UI_EquipmentAtt02;
                }
                break;
            case 100:
                {
                    result = ConstString.UI_EquipmentAtt03;
                }
                break;
            case 101:
                {
                    result = ConstString.UI_EquipmentAtt04;
                }
                break;
            case 102:
                {
                    result = ConstString.UI_EquipmentAtt05;
                }
                break;
            case 200:
                {
                    result = ConstString.UI_EquipmentAtt06;
                }
                break;
            case 201:
                {
                    result = ConstString.UI_EquipmentAtt07;
                }
                break;
            case 202:
                {
                    result = ConstString.UI_EquipmentAtt08;
                }
                break;
            case 203:
                {
                    result = ConstString.UI_EquipmentAtt09;
                }
                break;
            case 204:
                {
                    result = ConstString.UI_EquipmentAtt10;
                }
                break;
            case 205:
                {
                    result = ConstString.UI_EquipmentAtt11;
                }
                break;
            case 206:
                {
                    result = ConstString.UI_EquipmentAtt12;
                }
                break;
            case 207:
                {
                    result = ConstString.UI_EquipmentAtt13;
                }
                break;
            case 208:
                {
                    result = ConstString.UI_EquipmentAtt14;
                }
                break;
            case 209:
                {
                    result = ConstString.UI_EquipmentAtt15;
                }
                break;
            case 300:
                {
                    result = ConstString.UI_EquipmentAtt16;
                }
                break;
            case 301:
                {
                    result = ConstString.UI_EquipmentAtt17;
                }
                break;
            case 302:
                {
                    result = ConstString.UI_EquipmentAtt18;
                }
                break;
            case 303:
                {
                    result = ConstString.UI_EquipmentAtt19;
                }
                break;
            case 400:
                {
                    result = ConstString.UI_EquipmentAtt20;
                }
                break;
            case 500:
                {
                    result = ConstString.UI_EquipmentAtt21;
                }
                break;
            case 501:
                {
                    result = ConstString.UI_EquipmentAtt22;
                }
                break;
            case 502:
                {
                    result = ConstString.UI_EquipmentAtt23;
                }
                break;
            case 503:
                {
                    result = ConstString.UI_EquipmentAtt24;
                }
                break;
            case 504:
                {
                    result = ConstString.UI_EquipmentAtt25;
                }
                break;
            case 505:
                {
                    result = ConstString.UI_EquipmentAtt26;
                }
                break;
            case 506:
                {
                    result = ConstString.UI_EquipmentAtt27;
                }
                break;
            case 600:
                {
                    result = ConstString.UI_EquipmentAtt28;
                }
                break;
            case 601:
                {
                    result = ConstString.UI_EquipmentAtt29;
                }
                break;
            case 602:
                {
                    result = ConstString.UI_EquipmentAtt30;
                }
                break;
            default:
                break;
        }
        return result;
    }

    /// <summary>
    /// Scans every row, so when several rows match the base and sub type the last one wins. nType 0
    /// selects the type name and any other value the sub type name; no match returns an empty
    /// string.
    /// </summary>
    public string GetEquipmentName(int nBaseType, int nSubType, int nType = 0)
    {
        string result = string.Empty;

        foreach (var item in CSVEquipmentLevelInfo.Instance().m_kItems)
        {
            CSVEquipmentLevelInfo.Item kItem = item.Value;
            if (kItem.nType == nBaseType && kItem.nSubType == nSubType)
            {
                if (nType == 0)
                {
                    result = kItem.strTypeName;
                }
                else
                {
                    result = kItem.strSubTypeName;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Adding an id already present, or removing one that is absent, changes nothing.
    /// </summary>
    public void SetNewEquipment(int nId, bool flag)
    {
        if (flag)
        {
            if (m_kNewEquipmentList.Contains(nId))
            {
                return;
            }
            m_kNewEquipmentList.Add(nId);
        }
        else
        {
            if (!m_kNewEquipmentList.Contains(nId))
            {
                return;
            }
            m_kNewEquipmentList.Remove(nId);
        }
    }

    public List<int> GetNewEquipment()
    {
        return m_kNewEquipmentList;
    }

    /// <summary>
    /// First owned equipment entry with this type id, or null when none is loaded.
    /// </summary>
    public EquipmentAssetData CheckHasEquipment(int nEquipmentID)
    {
        if (null == m_kEquipmentAsset || null == m_kEquipmentAsset.AssetData)
        {
            return null;
        }

        for (int i = 0; i < m_kEquipmentAsset.AssetData.Count; i++)
        {
            if (m_kEquipmentAsset.AssetData[i].EquipmentTypeID == nEquipmentID)
            {
                return m_kEquipmentAsset.AssetData[i];
            }
        }
        return null;
    }
    /// <summary>
    /// For each of the first three attribute slots it splits the parameter string on '|' and picks
    /// the part indexed by that slot's level. The picked value is scaled by the attribute type and
    /// formatted into strTotalDes. Slots with fewer than four parts are skipped and leave a null
    /// entry, which string.Format renders as empty text.
    /// </summary>
    public string GetEquipmentAttDesc(int nId, List<int> kAttList)
    {
        string result = string.Empty;

        var refItem = CSVEquipment.Instance().GetItem(nId);
        if (refItem == null)
        {
            return result;
        }

        string[] arr = new string[kAttList.Count];

        for (int i = 0; i < kAttList.Count; ++i)
        {
            string desc = string.Empty;
            int nType = 0;
            if (i == 0)
            {
                desc = refItem.strAttrParam1;
                nType = refItem.nAttrType1;
            }
            else if (i == 1)
            {
                desc = refItem.strAttrParam2;
                nType = refItem.nAttrType2;
            }
            else if (i == 2)
            {
                desc = refItem.strAttrParam3;
                nType = refItem.nAttrType3;
            }
            else
            {
                continue;
            }
            string[] strs = desc.Split('|');
            if (strs.Length < 4)
            {
                continue;
            }


            float fContext = 0.0f;

            switch (nType)
            {
                case 200:
                case 202:
                case 204:
                case 206:
                case 208:
                    // For this group of types the value becomes 100 minus a tenth of the part.
                    // With parts "0|50|100|150" and level 2, the result is 100 - 10 = 90.
                    fContext = 100.0f - Convert.ToSingle(strs[kAttList[i]]) / 10;
                    break;
                case 502:
                    // Type 502 scales by 120/1000, so a part of 500 gives 60; the default branch
                    // below divides by 1000, so 1500 gives 1.5.
                    fContext = Convert.ToSingle(strs[kAttList[i]]) / 1000 * 120;
                    break;
                default:
                    fContext = Convert.ToSingle(strs[kAttList[i]]) / 1000;
                    break;
            }
            arr.SetValue(fContext.ToString(), i);
        }

        result = string.Format(refItem.strTotalDes, arr);

        return result;
    }

    /// <summary>
    /// A quality of 5 or more opens every role. Below that, forward, counsellor, assistant and maid
    /// open at levels 15, 25, 35 and 45, and any other role stays closed. An unknown commander
    /// returns false.
    /// </summary>
    public static bool GetOpen(int commander, ETroopRoles eRole)
    {
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(commander);
        if (null == kCard)
        {
            return false;
        }
        if (kCard.Quality() < 5)
        {
            if (eRole == ETroopRoles.TR_Forward)
            {
                return kCard.GetLevel() >= 15;
            }
            else if (eRole == ETroopRoles.TR_Counsellor)
            {
                return kCard.GetLevel() >= 25;
            }
            else if (eRole == ETroopRoles.TR_Assistant)
            {
                return kCard.GetLevel() >= 35;
            }
            else if (eRole == ETroopRoles.TR_Maid)
            {
                return kCard.GetLevel() >= 45;
            }
        }
        else
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks the first GetWarriorCountInTroop slots of the active formation. Returns true as soon
    /// as a commander has an unlocked retinue slot left at INVALID_GUID.
    /// </summary>
    public static bool IsSuicongEmpty()
    {
        SCDataTroops kTroopData = PlayerData.Instance().GetDataObject<SCDataTroops>(
            DataTypeIndex.DTI_Troops);
        for (int i = 0; i < GetWarriorCountInTroop(); i++)
        {
            SCDataTroops.OneTroop kTroop = kTroopData.troops[i];
            if (GetOpen(kTroop.commandercardguid, ETroopRoles.TR_Forward) && kTroop.xianfengcardguid == SYSCardSystem.INVALID_GUID)
            {
                return true;
            }
            if (GetOpen(kTroop.commandercardguid, ETroopRoles.TR_Counsellor) && kTroop.junshicardguid == SYSCardSystem.INVALID_GUID)
            {
                return true;
            }
            if (GetOpen(kTroop.commandercardguid, ETroopRoles.TR_Assistant) && kTroop.fujiangcardguid == SYSCardSystem.INVALID_GUID)
            {
                return true;
            }
            if (GetOpen(kTroop.commandercardguid, ETroopRoles.TR_Maid) && kTroop.shinvcardguid == SYSCardSystem.INVALID_GUID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same per-role check for a single troop; a null troop returns false.
    /// </summary>
    public bool IsSuicongEmpty(SCDataTroops.OneTroop troop)
    {
        if (null == troop)
        {
            return false;
        }
        if (GetOpen(troop.commandercardguid, ETroopRoles.TR_Forward) && troop.xianfengcardguid == SYSCardSystem.INVALID_GUID)
        {
            return true;
        }
        if (GetOpen(troop.commandercardguid, ETroopRoles.TR_Counsellor) && troop.junshicardguid == SYSCardSystem.INVALID_GUID)
        {
            return true;
        }
        if (GetOpen(troop.commandercardguid, ETroopRoles.TR_Assistant) && troop.fujiangcardguid == SYSCardSystem.INVALID_GUID)
        {
            return true;
        }
        if (GetOpen(troop.commandercardguid, ETroopRoles.TR_Maid) && troop.shinvcardguid == SYSCardSystem.INVALID_GUID)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns false while feature 21 is closed. Otherwise it returns true when any of the first
    /// GetWarriorCountInTroop troops has no magic weapon guid.
    /// </summary>
    public static bool IsWeaponEmpty()
    {
        if (!SYSInfoSystem.Instance().IsOpened(21))
        {
            return false;
        }
        SCDataTroops kTroopData = PlayerData.Instance().GetDataObject<SCDataTroops>(
            DataTypeIndex.DTI_Troops);
        for (int i = 0; i < GetWarriorCountInTroop(); i++)
        {
            SCDataTroops.OneTroop kTroop = PlayerData.Instance().GetDataObject<SCDataTroops>(
            DataTypeIndex.DTI_Troops).troops[i];
            if (kTroop.magicweaponguid == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Single-troop form: a null troop or a closed feature 21 gives false.
    /// </summary>
    public bool IsWeaponEmpty(SCDataTroops.OneTroop troop)
    {
        if (null == troop)
        {
            return false;
        }
        if (!SYSInfoSystem.Instance().IsOpened(21))
        {
            return false;
        }
        if (troop.magicweaponguid == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Troop limit of the row for the player's current zhanli level, or 0 when that row is missing.
    /// </summary>
    public int GetMaxTroopPlanCount()
    {
        int nCount = 0;
        int nLevel = SYSInfoSystem.Instance().GetZhanliLevel();
        var refItem = CSVZhanliLevel.Instance().GetItem(nLevel);
        if (refItem == null)
        {
            return nCount;
        }
        nCount = refItem.nTroopLimit;
        return nCount;
    }
    /// <summary>
    /// Each troop overwrites its key and is then converted to client form exactly once, because it
    /// arrives fresh from the reply. The dirty counter rises once per non-null batch, not once per
    /// troop.
    /// </summary>
    private void SetBattleTroopData(int nBattleType, List<TroopData> listTroopData)
    {
        
        if (listTroopData != null)
        {
            foreach (TroopData item in listTroopData)
            {
                int nKey = GetTroopKey((EBattleType)nBattleType, item.iTroopIndex);
                m_kDicBattleTroop[nKey] = item;

                AdjustEquipmentData((EBattleType)nBattleType, item.iTroopIndex);
            }
            m_nBattleTroopDirty++;
        }
    }

    /// <summary>
    /// Sends the battle type with the list of troop indices to load.
    /// </summary>
    public void OnReqLoadBattleTroop(int nBattleType, List<int> kOrderList)
    {
        CSLoadBattleTroop kPostData = new CSLoadBattleTroop();
        kPostData.iBattleType = nBattleType;
        kPostData.iTroopIndex = kOrderList;
        Game.Instance().GetNetMsgSender().Send(kPostData, ProtocolType.CS_BATTLE_TROOPS_LOAD);
    }
    /// <summary>
    /// Clears every stored battle troop, of every battle type, before storing the loaded ones, so
    /// troops missing from the reply disappear.
    /// </summary>
    private void OnRecLoadBattleTroop(int iMsgType, System.IO.MemoryStream kStream)
    {
        SCLoadBattleTroop kRecData = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCLoadBattleTroop)) as SCLoadBattleTroop;
        if (kRecData != null)
        {
            m_kDicBattleTroop.Clear();
            SetBattleTroopData(kRecData.iBattleType, kRecData.troopData);
        }       
    }

    public void OnReqChangeOrderBattleTroop(int nBattleType, List<int> kOrderList)
    {
        CSChangeBattleTroopOrder kPostData = new CSChangeBattleTroopOrder();
        kPostData.iBattleType = nBattleType;
        kPostData.iOrder = kOrderList;
        Game.Instance().GetNetMsgSender().Send(kPostData, ProtocolType.CS_BATTLE_TROOPS_CHANGE_ORDER);
    }
    /// <summary>
    /// Also replaces the whole dictionary, with the reordered troops from the reply.
    /// </summary>
    private void OnRecChangeOrderBattleTroop(int iMsgType, System.IO.MemoryStream kStream)
    {
        SCChangeBattleTroopOrder kRecData = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCChangeBattleTroopOrder)) as SCChangeBattleTroopOrder;
        if (kRecData != null)
        {
            m_kDicBattleTroop.Clear();
            SetBattleTroopData(kRecData.iBattleType, kRecData.troopData);
        }
    }

    public void OnReqCopyBattleTroop(int iSrcTroopIndex,int iDstTroopIndex)
    {
        CSCopyBattleTroop kPostData = new CSCopyBattleTroop();
        kPostData.dstBattleType = (int)EBattleType.EBT_TopTeam;
        kPostData.srcTroopIndex = iSrcTroopIndex;
        kPostData.dstTroopIndex = iDstTroopIndex;
        Game.Instance().GetNetMsgSender().Send(kPostData, ProtocolType.CS_BATTLE_TROOPS_COPY);
    }
    /// <summary>
    /// The copy result is always stored under EBT_TopTeam and merges into the existing entries. A
    /// reply without troop data logs an error and changes nothing.
    /// </summary>
    private void OnRecCopyBattleTroop(int iMsgType, System.IO.MemoryStream kStream)
    {
        SCCopyBattleTroop kRecData = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCCopyBattleTroop)) as SCCopyBattleTroop;
        List<TroopData> troop = new List<TroopData>();
        if (kRecData.troopData == null)
        {
            Debug.LogError("SCCopyBattleTroop:troopData is null");
            return;
        }
        troop.Add(kRecData.troopData);
        SetBattleTroopData((int)EBattleType.EBT_TopTeam,troop);
    }

    /// <summary>
    /// Converts the stored troop back to server form in place before reading it, so the ids and
    /// positions sent are server values. The cache stays in that form until the reply passes
    /// through SetBattleTroopData, which stores fresh data and converts it again.
    /// </summary>
    public void OnReqSetBattleTroop(int iTroopIndex, int nJianghunIndex)
    {
        CSSetBattleTroop kPostData = new CSSetBattleTroop();
        kPostData.battleType = (int)EBattleType.EBT_TopTeam;
        kPostData.troopIndex = iTroopIndex;
        kPostData.jianghunIndex = nJianghunIndex;

        AdjustEquipmentDataBack(EBattleType.EBT_TopTeam, iTroopIndex);

        kPostData.troopEquip = new List<TroopEquip>();
        kPostData.troopWarrior = new List<TroopWarrior>();
        List<EquipDesc> troopEquipList = GetTroopEquipmentList((EBattleType)kPostData.battleType, kPostData.troopIndex);
        for(int i=0;i<troopEquipList.Count;i++)
        {
            var iter = troopEquipList[i];
            TroopEquip newEquip = new TroopEquip();
            newEquip.nCsvId = iter.csvid;
            newEquip.fPosX = iter.posx;
            newEquip.fPosY = iter.posy;
            kPostData.troopEquip.Add(newEquip);
        }

        var troopWarriorList = GetTroopWarriorList((EBattleType)kPostData.battleType, kPostData.troopIndex);
        for (int i = 0; i < troopWarriorList.Count; i++)
        {
            var troopWarrior = troopWarriorList[i];
            TroopWarrior newWarrior = new TroopWarrior();
            newWarrior.nCsvId = troopWarrior.csvid;
            newWarrior.nSkillPriority = troopWarrior.nSkillPriority;
            newWarrior.nZhanfa = troopWarrior.nZhanfa;

            newWarrior.fStartPosX = troopWarrior.fStartPosX;
            newWarrior.fStartPosY = troopWarrior.fStartPosY;

            kPostData.troopWarrior.Add(newWarrior);
        }

        Game.Instance().GetNetMsgSender().Send(kPostData, ProtocolType.CS_BATTLE_TROOPS_SET);
    }
    /// <summary>
    /// Stores the returned troop under the battle type the reply names and merges it into the
    /// existing entries.
    /// </summary>
    private void OnRecSetBattleTroop(int iMsgType, System.IO.MemoryStream kStream)
    {
        SCSetBattleTroop kRecData = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCSetBattleTroop)) as SCSetBattleTroop;
        List<TroopData> troop = new List<TroopData>();
        if (kRecData.troopData == null)
        {
            Debug.LogError("SCSetBattleTroop:troopData is null");
            return;
        }
        troop.Add(kRecData.troopData);
        SetBattleTroopData(kRecData.battleType, troop);
    }

    /// <summary>
    /// Edits the cached equipment entry in place, in client coordinates; an out-of-range index is
    /// ignored.
    /// </summary>
    public void SetTroopEquipPos(int iTroopIndex, int iEquipIndex, UnityEngine.Vector2 pos2d)
    {
        List<EquipDesc> troopEquipList = GetTroopEquipmentList(EBattleType.EBT_TopTeam, iTroopIndex);
        if(iEquipIndex >= troopEquipList.Count || iEquipIndex < 0)
        {
            return;
        }
        EquipDesc item = troopEquipList[iEquipIndex];
        item.posx = pos2d.x;
        item.posy = pos2d.y;
    }
    /// <summary>
    /// Edits the cached top-team warrior in place; a missing warrior is ignored.
    /// </summary>
    public void SetTroopWarriorZhanfaAndPos(int iTroopIndex, int iWarriorIndex, int iZhanfa, UnityEngine.Vector2 pos2d)
    {
        WarriorDesc tmp = GetTroopWarrior(iWarriorIndex, EBattleType.EBT_TopTeam, iTroopIndex);
        if (null == tmp)
        {
            return;
        }
        tmp.nZhanfa = iZhanfa;       
        tmp.fStartPosX = pos2d.x;
        tmp.fStartPosY = pos2d.y;

    }
    /// <summary>
    /// Updates only as many warriors as both lists cover, so extra priorities or extra warriors are
    /// left alone.
    /// </summary>
    public void SetTroopWarriorSkillPriorityData(int iTroopIndex, List<int> lSkillPriority)
    {
        List<WarriorDesc> kData = GetTroopWarriorList(EBattleType.EBT_TopTeam, iTroopIndex);
        for (int i = 0; i < Math.Min(lSkillPriority.Count,kData.Count); i++)
        {
            kData[i].nSkillPriority = lSkillPriority[i];
        }

    }

    /// <summary>
    /// Index of the first warrior with this csvid, or -1.
    /// </summary>
    public int GetJianghunIndexByCsvId(EBattleType eBattleType, int nGroupIndex , int nJianghunCsvId)
    {
        int result = -1;
        List<WarriorDesc> warriorList = GetTroopWarriorList(eBattleType, nGroupIndex);
        for(int i=0;i<warriorList.Count;i++)
        {
            var iter = warriorList[i];
            if(iter.csvid == nJianghunCsvId)
            {
                result = i;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Top-team troops report the csvid of the first warrior with any jianghun passive skills, or 0
    /// when none has any. Regular troops report the cached jianghunCard, or INVALID_GUID before
    /// Update has cached troop data.
    /// </summary>
    public int GetJianghunCard(EBattleType eBattleType = EBattleType.EBT_None, int nGroupIndex = 0 )
    {
        if (IsBattleTroop(eBattleType))
        {
            var warriorList = GetTroopWarriorList(eBattleType, nGroupIndex);
            foreach (var warrior in warriorList)
            {
                if (warrior.jianghun_passiveskills != null &&
                    warrior.jianghun_passiveskills.Count > 0)
                {
                    return warrior.csvid;
                }
            }
            return 0;
        }
        else
        {
            if(null != m_kTroopData)
            {
                return (int)m_kTroopData.jianghunCard;
            }
            return SYSCardSystem.INVALID_GUID;
        }
        

    }

    /// <summary>
    /// Checks the commanders of the first five troops of the using plan and returns true when any
    /// card's juexing is active. Empty slots with no card are skipped.
    /// </summary>
    public bool IsTroopCardJiangHun()
    {
        int nPlanIndex = GetUsingPlan();
        SCDataTroops troops = GetTroopData(nPlanIndex);
        for (int i = 0; i < 5; i++)
        {
            if (troops == null || troops.troops == null)
            {
                break;
            }
            Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(troops.troops[i].commandercardguid);
            if (card == null)
            {
                continue;
            }
            if (card.GetJueXingActive())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Looks at every talent row with the card's style and picks the skill column by mili type 0, 1
    /// or 2, keeping the first id before '|'. A later matching row overwrites an earlier one, and
    /// any other mili type leaves the result unchanged. A result of 0 is logged.
    /// </summary>
    public static int GetjianghunCardSkillId(int nCardId)
    {
        var itemCard = CSVCard.Instance().GetItem(nCardId);
        if(itemCard == null)
        {
            Debug.LogError("Error Card csvId£º" + nCardId);
            return 0;
        }
        int nResultValue = 0;
        foreach (var item in CSVCardJuexingTalent.Instance().m_kItems.Values)
        {
            if(item.nStyle == itemCard.nStyle)
            {
                switch (itemCard.nMiliType)
                {
                    case 0:
                        {
                            var skillids = item.nQiangSkillID.Split('|');
                            nResultValue = int.Parse(skillids[0]);
                        }
                        break;
                    case 1:
                        {
                            var skillids = item.nGongSkillID.Split('|');
                            nResultValue = int.Parse(skillids[0]);
                        }
                        break;
                    case 2:
                        {
                            var skillids = item.nQiSkillID.Split('|');
                            nResultValue = int.Parse(skillids[0]);
                        }
                        break;
                    default:
                        {
                        }
                        break;
                }
            }
        }
        
        if(nResultValue == 0)
        {
            Debug.LogError("Not Find JianghunSkillId");
        }
        return nResultValue;
    }
    public int GetTopTeamTroopDirty()
    {

        return m_nBattleTroopDirty;
    }
    /// <summary>
    /// Lists the commander guid of every troop in the plan, including unset ones. The plan must
    /// have data.
    /// </summary>
    public List<int> GetBuduiCommanderGuids(int plan)
    {
        List<int> result = new List<int>();
        SCDataTroops pTroops = GetTroopData(plan);
        for (int i = 0; i < pTroops.troops.Count; i++)
        {
            result.Add( pTroops.troops[i].commandercardguid);
        }
        return result;
    }

    public List<int> GetBattleTroopOrderIndex(int nBattleType)
    {
        List<int> result = new List<int>();
        if (!IsBattleTroop((EBattleType)nBattleType))
        {
            return result;
        }

        return result;
    }

    /// <summary>
    /// Returns the stored csvid list itself when present, otherwise a new empty list.
    /// </summary>
    public List<int> GetBattleTroopCommanderCsvId(int nBattleType, int nGroupIndex)
    {
        List<int> result = new List<int>();
        int key = GetTroopKey((EBattleType)nBattleType, nGroupIndex);
        if (!m_kDicBattleTroop.ContainsKey(key))
        {
            return result;
        }
        if (m_kDicBattleTroop[key].abstractTroop != null && m_kDicBattleTroop[key].abstractTroop.csvid != null)
        {
            result = m_kDicBattleTroop[key].abstractTroop.csvid;
        }
        return result;
    }

    /// <summary>
    /// Checks group indices 0 to 3 of a top-team battle type. True when any of them is missing or
    /// lacks its battle or abstract data; false for other types.
    /// </summary>
    public bool HasNoneBattleTroopData(int nBattleType)
    {
        if (!IsBattleTroop((EBattleType)nBattleType))
        {
            return false;
        }
        for (int i = 0; i < 4; i++)
        {
            int key = GetTroopKey((EBattleType)nBattleType, i);
            if (!m_kDicBattleTroop.ContainsKey(key))
            {
                return true;
            }
            if(m_kDicBattleTroop[key].battleTroop ==null || m_kDicBattleTroop[key].abstractTroop==null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The axes are swapped: relative x comes from the battle y distance below the top-left corner
    /// divided by the width, and relative y from the battle x distance divided by the height. With
    /// a corner at (10, 20), width 40, height 20 and battle position (6, 12), the result is (0.2,
    /// 0.2).
    /// </summary>
    public static UnityEngine.Vector2 BattlePos2RelativePos(UnityEngine.Vector2 battlePos)
    {
        UnityEngine.Vector2 result = new UnityEngine.Vector2();
        var item = CSVBattlefield.Instance().GetItem(0);
        UnityEngine.Vector2 posLeftTop = new UnityEngine.Vector2(item.fBuzhenLeftTopX, item.fBuzhenLeftTopY);

        result.x = (posLeftTop.y - battlePos.y) / item.fWidth;
        result.y = (posLeftTop.x - battlePos.x) / item.fHeight;
        return result;
    }
    /// <summary>
    /// Inverse of BattlePos2RelativePos using the same row-0 field values. The example (0.2, 0.2)
    /// maps back to (10 - 20*0.2, 20 - 40*0.2) = (6, 12).
    /// </summary>
    public static UnityEngine.Vector2 RelativePos2BattlePos(UnityEngine.Vector2 relativePos)
    {
        UnityEngine.Vector2 result = new UnityEngine.Vector2();
        var item = CSVBattlefield.Instance().GetItem(0);
        UnityEngine.Vector2 posLeftTop = new UnityEngine.Vector2(item.fBuzhenLeftTopX, item.fBuzhenLeftTopY);

        result.x = posLeftTop.x - item.fHeight * relativePos.y;
        result.y = posLeftTop.y - item.fWidth * relativePos.x;
        return result;
    }

    /// <summary>
    /// Puts received top-team data into client form: equipment effect ids become equipment ids
    /// rounded down to tens, and all equipment and warrior start positions are negated. It must run
    /// exactly once per received troop, since a second run would negate the positions back.
    /// </summary>
    private void AdjustEquipmentData(EBattleType eBattleType, int nGroupIndex)
    {
        int nKey = GetTroopKey(eBattleType, nGroupIndex);

        if (m_kDicBattleTroop.ContainsKey(nKey))
        {
            List<EquipDesc> tmpEquipmentList = m_kDicBattleTroop[nKey].battleTroop.equipments;
            if (tmpEquipmentList != null)
            {
                foreach (EquipDesc item in tmpEquipmentList)
                {
                    item.csvid = GetEquipmentIdByEffectID(item.csvid);
                    item.posx *= -1;
                    item.posy *= -1;
                }
            }

            List<WarriorDesc> tmpWarriorList = m_kDicBattleTroop[nKey].battleTroop.warriors;
            if (tmpWarriorList != null)
            {
                foreach (WarriorDesc item in tmpWarriorList)
                {
                    item.fStartPosX *= -1;
                    item.fStartPosY *= -1;
                }
            }
        }
    }

    /// <summary>
    /// Undoes AdjustEquipmentData. Positions round-trip exactly. An id returns to its original
    /// effect id only when the row at the rounded equipment id carries that same effect id.
    /// </summary>
    private void AdjustEquipmentDataBack(EBattleType eBattleType, int nGroupIndex)
    {
        int nKey = GetTroopKey(eBattleType, nGroupIndex);

        if (m_kDicBattleTroop.ContainsKey(nKey))
        {
            List<EquipDesc> tmpEquipmentList = m_kDicBattleTroop[nKey].battleTroop.equipments;
            if (tmpEquipmentList != null)
            {
                foreach (EquipDesc item in tmpEquipmentList)
                {
                    item.csvid = GetEffectIDByEquipmentId(item.csvid);
                    item.posx *= -1;
                    item.posy *= -1;
                }
            }

            List<WarriorDesc> tmpWarriorList = m_kDicBattleTroop[nKey].battleTroop.warriors;
            if (tmpWarriorList != null)
            {
                foreach (WarriorDesc item in tmpWarriorList)
                {
                    item.fStartPosX *= -1;
                    item.fStartPosY *= -1;
                }
            }
        }
    }

    /// <summary>
    /// Uses the first row in enumeration order with this effect id and rounds its id down to tens;
    /// 0 when no row matches.
    /// </summary>
    private int GetEquipmentIdByEffectID(int nEffectID)
    {
        foreach (var item in CSVEquipment.Instance().m_kItems.Values)
        {
            if (item.nEffectID == nEffectID)
            {
                return item.id/10*10;
            }
        }
        return 0;
    }
    /// <summary>
    /// Effect id of the equipment row, or 0 when the row is missing.
    /// </summary>
    private int GetEffectIDByEquipmentId(int nEquipmentId)
    {
        var item = CSVEquipment.Instance().GetItem(nEquipmentId);
        if(item == null)
        {
            return 0;
        }
        return item.nEffectID;
    }
}
