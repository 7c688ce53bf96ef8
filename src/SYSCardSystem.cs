/*
 * Keeps the client's copy of the player's cards in a guid-keyed map and answers most card
 * questions the UI asks: derived stats, skill text, stone and light values, upgrade and decompose
 * costs, collection progress, and preview or template cards. Update polls PlayerData dirty flags
 * to rebuild the map and the stone stock, while OnRecieveCardEvent patches single cards from
 * server events; both bump a local counter that readers poll through GetDirtyFlag. Stats come from
 * GetCardAbility, which adds bonus sources in a fixed order on top of a card's base value, handing
 * each bonus helper the running total. Requests go out through the net sender. Init must run first
 * so the stone table, the cached id lists and the message handlers exist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using UnityEngine;
using sanguoprotocol;

/// <summary>
/// There is one shared instance through Singleton. Much of the code reaches itself again through
/// Singleton&lt;SYSCardSystem&gt;.Instance(), so those calls use the same map and tables as direct
/// member calls.
/// </summary>
public class SYSCardSystem : Singleton<SYSCardSystem>
{
    /// <summary>
    /// Stock of unused stones per stone type, copied from the player's asset data in Update.
    /// GetStoneCount reads it by type index.
    /// </summary>
    public int[] arrOriStoneCount = new int[((int)ECardStoneType.CST_Max)];    
    ///// 宝石CSV { 从0开始 但是 等级 0 是空的 请注意 }
    private CSVStone.Item[,] m_pCSVStoneArray = new CSVStone.Item[(int)ECardStoneType.CST_Max, 10];

    /// <summary>
    /// Filled by Init. Passing this list to GetCardAbility has the same effect as passing null,
    /// since it names all eight filterable bonus types.
    /// </summary>
    public static List<ECardBonusType> FullAbilityBonusType;//完全属性加成信息( 所有)
    /// <summary>
    /// Used by GetSingleCardAbility and GetRetinueBonusByGuid, so a card's own strength is measured
    /// without the retinue and coop bonuses it draws from its troop.
    /// </summary>
    public static List<ECardBonusType> ExceptTroopAbilityBonusType;// 除去部队属性加成信息
    /// <summary>
    /// TechBonus uses this list, so the tech ratio multiplies base plus level, advance and stone
    /// bonuses, and nothing from troops or tech itself.
    /// </summary>
    public static List<ECardBonusType> OnlySelfDataAbilityBonusType; // 只有卡牌自己信息加成( 等级,宝石,技能)
    /// <summary>
    /// GetCardBase and GetCSVCardMaxZhanli use this list to rate a card from its table values,
    /// level growth and advance alone.
    /// </summary>
    public static List<ECardBonusType> OnlyBaseDataAbilityBonusType; //只有卡牌基础信息加成( 等级,升星)

    /// <summary>
    /// Owned cards keyed by server guid. refreshData rebuilds it whole; card events add, change or
    /// remove single entries.
    /// </summary>
    private Dictionary<int, Card> m_kCardMap = new Dictionary<int, Card>();
    /// <summary>
    /// Never assigned, so it keeps the int default of 0. Troop slots holding this value count as
    /// empty in GetState, and several lookups return it when nothing is found.
    /// </summary>
    public static readonly int INVALID_GUID;
    /// <summary>
    /// Last DTI_Card dirty flag seen by Update. A mismatch with PlayerData triggers refreshData.
    /// </summary>
    private int m_nCardDirtyflag;
    /// <summary>
    /// Last DTI_Base_Assets flag seen by Update. GetStoneDirtyFlag also hands it out, so stone
    /// screens can tell when arrOriStoneCount changed.
    /// </summary>
    private int m_nMyAssetDirtyflag;
    /// <summary>
    /// Bit array indexed by a card's nIndex. refreshData replaces it with the server's array, so
    /// its length then follows the server data.
    /// </summary>
    private byte[] m_kCollectArray = new byte[100]; //最大800张卡
    /// <summary>
    /// Local change counter. It is bumped after a full rebuild or a handled card event, and readers
    /// compare it with a saved copy through GetDirtyFlag.
    /// </summary>
    private int m_nDirtySelf;
    private int m_nExtraRewardAID;
    /// <summary>
    /// Server time at which ShowCardTip last opened a tip. While nonzero, it blocks another tip
    /// until Update clears it.
    /// </summary>
    private uint m_nCDTime;

    /// <summary>
    /// GetNewSingleCard pads its attribute list to this many entries.
    /// </summary>
    private static int MAX_ATTR_TYPE_COUNT = 7; //protocol.js 定义为6项 但是多一项 技能加成项
    /// <summary>
    /// Highest level id found in CSVCardLevel. InitCSVMaxCardLevel sets it once.
    /// </summary>
    private int m_nMaxCSVCardLevel = 0;

    /// <summary>
    /// Placeholder tokens in skill descriptions. The unsuffixed ones are filled from skill part 0,
    /// and the ones ending in 1 from part 1.
    /// </summary>
    private static string strDmgParam = "[dmg_param]";
    private static string strCureParam = "[cure_param]";
    private static string strDuration = "[duration]";
    private static string strDmgParam1 = "[dmg_param1]";
    private static string strCureParam1 = "[cure_param1]";
    private static string strDuration1 = "[duration1]";
    public static readonly int MAX_CARD_COUNT = 550;

    /// <summary>
    /// Array sizes for the troop advance log in OnRecieveCardEvent: five troops with four follower
    /// slots each, 20 entries in all.
    /// </summary>
    private const int USE_TROOP_NUM = 5;
    private const int USE_TROOP_NUM_ONE = 4;
    /// <summary>
    /// Number of formation plans that CardUsingState scans for cards used outside the active plan.
    /// </summary>
    private const int USE_PLAN_NUM = 3;

    /// <summary>
    /// Light thresholds used by LightLevel and NextLightLimit. A card at or above a value reaches
    /// that tier; for example, light 300 reaches tier 2.
    /// </summary>
    private const int lightLevelBlackLimit = 120;
    private const int lightLevelPurpleLimit = 300;
    private const int lightLevelBlueLimit = 560;
    private const int lightLevelPinkLimit = 824;

    /// <summary>
    /// Builds the [type, level] lookup from the stone table. Rows with a type outside 0..CST_Max-1
    /// or a level outside 1..9 are dropped, and a later row with the same type and level overwrites
    /// an earlier one.
    /// </summary>
    private void InitCSVMap()
    {
        foreach (var kv in CSVStone.Instance().m_kItems)
        {
            CSVStone.Item item = kv.Value;
            int iType = item.nType;
            int iLevel = item.nLevel;
            //0-3 宝石类型 1-9 宝石等级 0宝石是空的
            if (iType < 0 || iType >= (int)ECardStoneType.CST_Max || iLevel > 9 || iLevel <= 0)
                continue;
            m_pCSVStoneArray[iType, iLevel] = item;
        }
    }

    /// <summary>
    /// Returns null for out-of-range input or for a slot that no table row filled. The cost and
    /// stat helpers below check for null before reading fields.
    /// </summary>
    public CSVStone.Item GetStoneCSV(int iType, int iLevel)
    {
        if (iType < 0 || iType >= (int)ECardStoneType.CST_Max || iLevel > 9 || iLevel <= 0)
            return null;
        return m_pCSVStoneArray[iType, iLevel];
    }

    /// <summary>
    /// Must run before any lookup. It fills the bonus type lists, registers event and broadcast
    /// handlers, loads the stone table and the cached csv id lists, computes the top level, and
    /// hooks the response messages.
    /// </summary>
    public void Init()
    {
        //初始化属性加成类型列表
        FullAbilityBonusType = new List<ECardBonusType>();
        FullAbilityBonusType.Add(ECardBonusType.CBT_Level);
        FullAbilityBonusType.Add(ECardBonusType.CBT_Advanced);
        FullAbilityBonusType.Add(ECardBonusType.CBT_Stone);
        FullAbilityBonusType.Add(ECardBonusType.CBT_Tech);
        FullAbilityBonusType.Add(ECardBonusType.CBT_Retinue);
        FullAbilityBonusType.Add(ECardBonusType.CBT_Coop);
        FullAbilityBonusType.Add(ECardBonusType.CBT_MagicWeapon);
        FullAbilityBonusType.Add(ECardBonusType.CBT_Juexing);
        ExceptTroopAbilityBonusType = new List<ECardBonusType>();
        ExceptTroopAbilityBonusType.Add(ECardBonusType.CBT_Level);
        ExceptTroopAbilityBonusType.Add(ECardBonusType.CBT_Advanced);
        ExceptTroopAbilityBonusType.Add(ECardBonusType.CBT_Stone);
        ExceptTroopAbilityBonusType.Add(ECardBonusType.CBT_Tech);
        ExceptTroopAbilityBonusType.Add(ECardBonusType.CBT_MagicWeapon);
        ExceptTroopAbilityBonusType.Add(ECardBonusType.CBT_Juexing);
        OnlySelfDataAbilityBonusType = new List<ECardBonusType>();
        OnlySelfDataAbilityBonusType.Add(ECardBonusType.CBT_Level);
        OnlySelfDataAbilityBonusType.Add(ECardBonusType.CBT_Advanced);
        OnlySelfDataAbilityBonusType.Add(ECardBonusType.CBT_Stone);
        OnlyBaseDataAbilityBonusType = new List<ECardBonusType>();
        OnlyBaseDataAbilityBonusType.Add(ECardBonusType.CBT_Level);
        OnlyBaseDataAbilityBonusType.Add(ECardBonusType.CBT_Advanced);
        // Hooks the GE_Card event and the two broadcast parsers.
        AttachEvent();
        RegisterBroadcast();
        InitCSVMap();

        InitAdvStarGoldCardList();
        InitAdvStarDiamondCardList();
        InitCardAdvStarSilverCard();
        InitCardAdvStarSilverCard();
        // InitChallengeCardList has to run before the gold and diamond challenge lists, because
        // those test each card's material id against its result.
        InitChallengeCardList();
        InitChallengeGoldCardList();
        InitChallengeDiamondCardList();
        InitCardAdvStarSilverCard();
        InitCardAdvStarGoldCard();
        InitStoneName();
        InitDiamondCard();
        // Computes m_nMaxCSVCardLevel, which GetCardSoulMaxLevel, GetNewSingleCard and
        // GetCSVCardMaxZhanli rely on.
        InitCSVMaxCardLevel();

        // Each response handler only bumps a PlayerData dirty flag; screens watch those flags to
        // react to the result.
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_CARD_ADVSTAR_RESPONSE, OnAdvStarSuccess);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_CARD_UPGRADE_RESPONSE, OnUpgradeSuccess);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_CARD_ADV_RESPONSE, OnAdvanceSuccess);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_CARDSTONE_UPGRADE_RESPONSE, OnStoneUpgrade);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_CARD_SMRITI_RESPONSE, OnRecSmritiCard);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_CARD_LOCK, OnRecLockCard);
    }

    /// <summary>
    /// Fires on the advance-star response. The stream is not read.
    /// </summary>
    void OnAdvStarSuccess(int iMsgType, System.IO.MemoryStream kStream)
    {
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_AdvStarSuccess);
    }
    void OnUpgradeSuccess(int iMsgType, System.IO.MemoryStream kStream)
    {
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_UpgradeSuccess);
    }
    void OnAdvanceSuccess(int iMsgType, System.IO.MemoryStream kStream)
    {
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_AdvanceSuccess);
    }
    void OnStoneUpgrade(int iMsgType, System.IO.MemoryStream kStream)
    {
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_StoneUpgradeSuccess);
    }

    /// <summary>
    /// Polled by its owner. It compares the stored dirty flags with PlayerData and redoes only the
    /// work whose flag moved.
    /// </summary>
    public void Update()
    {
        // Card data changed. The map is rebuilt before the flag is saved and the broadcast goes
        // out, so listeners see the new map.
        if (m_nCardDirtyflag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Card))
        {
            refreshData();
            m_nCardDirtyflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Card);
            MessageHelper.Broadcast(MessageName.MN_BaseAsset_Update);
        }
        if (m_nMyAssetDirtyflag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets))
        {
            SCDataMyAssets myAsset = PlayerData.Instance().GetDataObject<SCDataMyAssets>(DataTypeIndex.DTI_Base_Assets);
            // Returning here also skips the tip cooldown check below for this call. The flag is
            // not saved either, so the copy is retried on the next call.
            if (myAsset == null || myAsset.nStone == null)
            {
                return;
            }
            for (int i = 0; i < arrOriStoneCount.Length; ++i)
            {
                // A shorter server list leaves the remaining types at their previous counts.
                if (myAsset.nStone.Count > i)
                {
                    arrOriStoneCount[i] = myAsset.nStone[i];
                }

            }
            m_nMyAssetDirtyflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets);
            MessageHelper.Broadcast(MessageName.MN_BaseAsset_Update);
        }

        // Tip cooldown: once server time has moved on by 2 or more from when the tip opened,
        // ShowCardTip is allowed again. For example, a tip opened at 1000 is cleared at 1002.
        if (m_nCDTime != 0)
        {
            uint diff = ((uint)Singleton<UT_TimeSystem>.Instance().GetServerTime() - m_nCDTime);
            if (diff >= 2)
            {
                m_nCDTime = 0;
            }
        }
    }

    /// <summary>
    /// Rebuilds the whole map from the DTI_Card snapshot, so single-card patches made earlier are
    /// replaced by the snapshot's values.
    /// </summary>
    private void refreshData()
    {
        SCDataCards protoData = PlayerData.Instance().GetDataObject<SCDataCards>(DataTypeIndex.DTI_Card);
        if (protoData == null)
        {
            Debug.Log("No card data");
            return;
        }
		// The collection bitset becomes the server's array itself.
		m_kCollectArray = protoData.arrCollectFlag;
		m_kCardMap.Clear();
		foreach (OneCard card in protoData.cards)
        {
            // The guid is the map key. Csv id, level, advance, stones, lock and awakening come
            // from the proto card, the same way ParseOneCardFromProto builds one.
            Card cCard = new Card(card.cardID,card.caredLevel,card.cardAdvLevel, card.arrStoneLevel.ToArray(), card.arrStoneStar.ToArray(), card.locked);
            cCard.SetJuexingInfo(card.juexingActive, card.juexingExp, card.juexingTalent);
            m_kCardMap.Add(card.guid, cCard);
        }
        // Lets screens that cached GetDirtyFlag see the rebuild.
        ++m_nDirtySelf;
    }

    /// <summary>
    /// Fills the placeholders in an owned card's skill text with numbers from the battle logic,
    /// using the card's full stats. Returns an empty string when the card or the skill row is
    /// missing.
    /// </summary>
    public string GetCardSkillDesc(int nGuid)
    {
        string strDesc = string.Empty;
        Card cardInfo = FindOneCard(nGuid);
        if (cardInfo == null)
            return strDesc;
        int nSkillId = cardInfo.SkillId();
        SYSBattleSystem.CSVSkillItem skillInfo = Singleton<SYSBattleSystem>.Instance().GetCSVSkill(nSkillId);
        if (skillInfo == null)
            return strDesc;

        string skillDesc = skillInfo.strDesc;
        //拿到武智兵的数值
        int iZhili = 0;
        int iWuli = 0;
        int iBingli = 0;
        // A null list means the full bonus set for all three stats; the results feed the
        // placeholder math below.
        Singleton<SYSCardSystem>.Instance().GetCardAbility(nGuid, null, ECardAbility.CA_Zhili, out iZhili, null);
        Singleton<SYSCardSystem>.Instance().GetCardAbility(nGuid, null, ECardAbility.CA_Wuli, out iWuli, null);
        Singleton<SYSCardSystem>.Instance().GetCardAbility(nGuid, null, ECardAbility.CA_Bingli, out iBingli, null);
        //武智兵影响的说明部分
        float fExWuliEffect = 0;
        float fExWuliEffect1 = 0;
        // The skill part's ex type picks which stat scales its damage. For example, CAE_Wuli or
        // CAE_Wuli_Fix uses iWuli, while an unknown type or a missing part gives 0.
        SYSBattleSystem.SkillItem pSkill0 = Singleton<SYSBattleSystem>.Instance().GetSkill(nSkillId, 0);
        if (pSkill0 != null)
        {
            switch (pSkill0.nExType)
            {
                case (int)ECardAbilityExType.CAE_Zhili:
                case (int)ECardAbilityExType.CAE_Zhili_Fix:
                    fExWuliEffect = iZhili;
                    break;
                case (int)ECardAbilityExType.CAE_Wuli:
                case (int)ECardAbilityExType.CAE_Wuli_Fix:
                    fExWuliEffect = iWuli;
                    break;
                case (int)ECardAbilityExType.CAE_Bingli:
                case (int)ECardAbilityExType.CAE_Bingli_Fix:
                    fExWuliEffect = iBingli;
                    break;
                default:
                    fExWuliEffect = 0;
                    break;
            }
        }
        // Part 1 is picked the same way and feeds the placeholders ending in 1.
        SYSBattleSystem.SkillItem pSkill1 = Singleton<SYSBattleSystem>.Instance().GetSkill(nSkillId, 1);
        if (pSkill1 != null)
        {
            switch (pSkill1.nExType)
            {
                case (int)ECardAbilityExType.CAE_Zhili:
                case (int)ECardAbilityExType.CAE_Zhili_Fix:
                    fExWuliEffect1 = iZhili;
                    break;
                case (int)ECardAbilityExType.CAE_Wuli:
                case (int)ECardAbilityExType.CAE_Wuli_Fix:
                    fExWuliEffect1 = iWuli;
                    break;
                case (int)ECardAbilityExType.CAE_Bingli:
                case (int)ECardAbilityExType.CAE_Bingli_Fix:
                    fExWuliEffect1 = iBingli;
                    break;
                default:
                    fExWuliEffect1 = 0;
                    break;
            }
        }
        //替换占位符
        if (skillDesc.Contains(strDuration))
        {
            int iTime = 0;
            int iTroopTime = 0;
            LogicDllInterface.GetSkillTime(nSkillId, 0, iZhili, ref iTime, ref iTroopTime);
            if (iTroopTime != 0)
            {
                skillDesc = skillDesc.Replace(strDuration, iTime.ToString() + "+" + iTroopTime.ToString());
            }
            else
            {
                skillDesc = skillDesc.Replace(strDuration, iTime.ToString());
            }
        }
        // Damage scales with the stat picked above and is cut to a whole number, so 123.9 shows as
        // 123.
        if (skillDesc.Contains(strDmgParam))
        {
            float fdmg = 0;
            LogicDllInterface.GetSkillDamage(nSkillId, 0, fExWuliEffect, ref fdmg);
            skillDesc = skillDesc.Replace(strDmgParam, ((int)(fdmg)).ToString());
        }
        // Healing is computed from iZhili whatever the skill's ex type.
        if (skillDesc.Contains(strCureParam))
        {
            float fctCure = 0;
            LogicDllInterface.GetSkillCure(nSkillId, 0, iZhili, ref fctCure);
            skillDesc = skillDesc.Replace(strCureParam, ((int)(fctCure)).ToString());
        }
        // The part-1 placeholders repeat the same three steps with skill part index 1.
        if (skillDesc.Contains(strDuration1))
        {
            int iTime = 0;
            int iTroopTime = 0;
            LogicDllInterface.GetSkillTime(nSkillId, 1, iZhili, ref iTime, ref iTroopTime);
            if (iTroopTime != 0)
            {
                skillDesc = skillDesc.Replace(strDuration1, iTime.ToString() + "+" + iTroopTime.ToString());
            }
            else
            {
                skillDesc = skillDesc.Replace(strDuration1, iTime.ToString());
            }
        }
        if (skillDesc.Contains(strDmgParam1))
        {
            float fdmg = 0;
            LogicDllInterface.GetSkillDamage(nSkillId, 1, fExWuliEffect1, ref fdmg);
            skillDesc = skillDesc.Replace(strDmgParam1, ((int)(fdmg)).ToString());
        }
        if (skillDesc.Contains(strCureParam1))
        {
            float fctCure = 0;
            LogicDllInterface.GetSkillCure(nSkillId, 1, iZhili, ref fctCure);
            skillDesc = skillDesc.Replace(strCureParam1, ((int)(fctCure)).ToString());
        }
        strDesc = skillDesc;
        return strDesc;
    }
    /// <summary>
    /// Same placeholder filling for a Card object that need not be owned. It passes INVALID_GUID so
    /// GetCardAbility works on kCard directly. With bBaseAttFlag only the level bonus is added to
    /// base stats; otherwise all bonus types apply.
    /// </summary>
    public string GetCardSkillDesc(Card kCard, bool bBaseAttFlag = false)
    {
        string strDesc = string.Empty;
        if (kCard == null)
            return strDesc;
        int nSkillId = kCard.SkillId();
        SYSBattleSystem.CSVSkillItem skillInfo = Singleton<SYSBattleSystem>.Instance().GetCSVSkill(nSkillId);
        if (skillInfo == null)
            return strDesc;

        string skillDesc = skillInfo.strDesc;
        //拿到武智兵的数值
        int iZhili = 0;
        int iWuli = 0;
        int iBingli = 0;
        if (bBaseAttFlag)
        {
            // Level-only list, so stats come out as table base plus (level - 1) growth, with no
            // advance, stones or troop bonuses.
            List<ECardBonusType> bonusType = new List<ECardBonusType>();
            bonusType.Add(ECardBonusType.CBT_Level);
            Singleton<SYSCardSystem>.Instance().GetCardAbility(SYSCardSystem.INVALID_GUID, kCard, ECardAbility.CA_Zhili, out iZhili, bonusType);
            Singleton<SYSCardSystem>.Instance().GetCardAbility(SYSCardSystem.INVALID_GUID, kCard, ECardAbility.CA_Wuli, out iWuli, bonusType);
            Singleton<SYSCardSystem>.Instance().GetCardAbility(SYSCardSystem.INVALID_GUID, kCard, ECardAbility.CA_Bingli, out iBingli, bonusType);
        }
        else
        {
            Singleton<SYSCardSystem>.Instance().GetCardAbility(SYSCardSystem.INVALID_GUID, kCard, ECardAbility.CA_Zhili, out iZhili, null);
            Singleton<SYSCardSystem>.Instance().GetCardAbility(SYSCardSystem.INVALID_GUID, kCard, ECardAbility.CA_Wuli, out iWuli, null);
            Singleton<SYSCardSystem>.Instance().GetCardAbility(SYSCardSystem.INVALID_GUID, kCard, ECardAbility.CA_Bingli, out iBingli, null);
        }



        //武智兵影响的说明部分
        float fExWuliEffect = 0;
        float fExWuliEffect1 = 0;
        // From here the steps match the guid overload: pick the scaling stat per skill part, then
        // replace each placeholder found.
        SYSBattleSystem.SkillItem pSkill0 = Singleton<SYSBattleSystem>.Instance().GetSkill(nSkillId, 0);
        if (pSkill0 != null)
        {
            switch (pSkill0.nExType)
            {
                case (int)ECardAbilityExType.CAE_Zhili:
                case (int)ECardAbilityExType.CAE_Zhili_Fix:

                    fExWuliEffect = iZhili;
                    break;
                case (int)ECardAbilityExType.CAE_Wuli:
                case (int)ECardAbilityExType.CAE_Wuli_Fix:
                    fExWuliEffect = iWuli;
                    break;
                case (int)ECardAbilityExType.CAE_Bingli:
                case (int)ECardAbilityExType.CAE_Bingli_Fix:
                    fExWuliEffect = iBingli;
                    break;
                default:
                    fExWuliEffect = 0;
                    break;
            }
        }
        SYSBattleSystem.SkillItem pSkill1 = Singleton<SYSBattleSystem>.Instance().GetSkill(nSkillId, 1);
        if (pSkill1 != null)
        {
            switch (pSkill1.nExType)
            {
                case (int)ECardAbilityExType.CAE_Zhili:
                case (int)ECardAbilityExType.CAE_Zhili_Fix:
                    fExWuliEffect1 = iZhili;
                    break;
                case (int)ECardAbilityExType.CAE_Wuli:
                case (int)ECardAbilityExType.CAE_Wuli_Fix:
                    fExWuliEffect1 = iWuli;
                    break;
                case (int)ECardAbilityExType.CAE_Bingli:
                case (int)ECardAbilityExType.CAE_Bingli_Fix:
                    fExWuliEffect1 = iBingli;
                    break;
                default:
                    fExWuliEffect1 = 0;
                    break;
            }
        }
        //替换占位符
        if (skillDesc.Contains(strDuration))
        {
            int iTime = 0;
            int iTroopTime = 0;
            LogicDllInterface.GetSkillTime(nSkillId, 0, iZhili, ref iTime, ref iTroopTime);
            if (iTroopTime != 0)
            {
                skillDesc = skillDesc.Replace(strDuration, iTime.ToString() + "+" + iTroopTime.ToString());
            }
            else
            {
                skillDesc = skillDesc.Replace(strDuration, iTime.ToString());
            }
        }
        if (skillDesc.Contains(strDmgParam))
        {
            float fdmg = 0;
            LogicDllInterface.GetSkillDamage(nSkillId, 0, fExWuliEffect, ref fdmg);
            skillDesc = skillDesc.Replace(strDmgParam, ((int)(fdmg)).ToString());
        }
        if (skillDesc.Contains(strCureParam))
        {
            float fctCure = 0;
            LogicDllInterface.GetSkillCure(nSkillId, 0, iZhili, ref fctCure);
            skillDesc = skillDesc.Replace(strCureParam, ((int)(fctCure)).ToString());
        }
        if (skillDesc.Contains(strDuration1))
        {
            int iTime = 0;
            int iTroopTime = 0;
            LogicDllInterface.GetSkillTime(nSkillId, 1, iZhili, ref iTime, ref iTroopTime);
            if (iTroopTime != 0)
            {
                skillDesc = skillDesc.Replace(strDuration1, iTime.ToString() + "+" + iTroopTime.ToString());
            }
            else
            {
                skillDesc = skillDesc.Replace(strDuration1, iTime.ToString());
            }
        }
        if (skillDesc.Contains(strDmgParam1))
        {
            float fdmg = 0;
            LogicDllInterface.GetSkillDamage(nSkillId, 1, fExWuliEffect1, ref fdmg);
            skillDesc = skillDesc.Replace(strDmgParam1, ((int)(fdmg)).ToString());
        }
        if (skillDesc.Contains(strCureParam1))
        {
            float fctCure = 0;
            LogicDllInterface.GetSkillCure(nSkillId, 1, iZhili, ref fctCure);
            skillDesc = skillDesc.Replace(strCureParam1, ((int)(fctCure)).ToString());
        }
        strDesc = skillDesc;
        return strDesc;
    }

    //传入的是技能,卡牌的武智兵数值
    public string GetFakeCardSkillDesc(Card kCard)
    {
        // For cards built by SetFakeCard and similar, stats are read from values stored on the
        // card rather than computed through GetCardAbility. Returns an empty string for a null
        // card or a missing skill row.
        string strDesc = string.Empty;
        if (kCard == null)
            return strDesc;
        int nSkillId = kCard.SkillId();
        SYSBattleSystem.CSVSkillItem skillInfo = Singleton<SYSBattleSystem>.Instance().GetCSVSkill(nSkillId);
        if (skillInfo == null)
            return strDesc;

        string skillDesc = skillInfo.strDesc;
        //拿到武智兵的数值
        int iZhili = kCard.GetWuli();
        int iWuli = kCard.GetZhili();
        int iBingli = kCard.GetBingli();

        //武智兵影响的说明部分
        float fExWuliEffect = 0;
        float fExWuliEffect1 = 0;
        SYSBattleSystem.SkillItem pSkill0 = Singleton<SYSBattleSystem>.Instance().GetSkill(nSkillId, 0);
        if (pSkill0 != null)
        {
            switch (pSkill0.nExType)
            {
                case (int)ECardAbilityExType.CAE_Zhili:
                case (int)ECardAbilityExType.CAE_Zhili_Fix:
                    fExWuliEffect = iWuli;
                    break;
                case (int)ECardAbilityExType.CAE_Wuli:
                case (int)ECardAbilityExType.CAE_Wuli_Fix:
                    fExWuliEffect = iZhili;
                    break;
                case (int)ECardAbilityExType.CAE_Bingli:
                case (int)ECardAbilityExType.CAE_Bingli_Fix:
                    fExWuliEffect = iBingli;
                    break;
                default:
                    fExWuliEffect = 0;
                    break;
            }
        }
        SYSBattleSystem.SkillItem pSkill1 = Singleton<SYSBattleSystem>.Instance().GetSkill(nSkillId, 1);
        if (pSkill1 != null)
        {
            switch (pSkill1.nExType)
            {
                case (int)ECardAbilityExType.CAE_Zhili:
                case (int)ECardAbilityExType.CAE_Zhili_Fix:
                    fExWuliEffect1 = iWuli;
                    break;
                case (int)ECardAbilityExType.CAE_Wuli:
                case (int)ECardAbilityExType.CAE_Wuli_Fix:
                    fExWuliEffect1 = iZhili;
                    break;
                case (int)ECardAbilityExType.CAE_Bingli:
                case (int)ECardAbilityExType.CAE_Bingli_Fix:
                    fExWuliEffect1 = iBingli;
                    break;
                default:
                    fExWuliEffect1 = 0;
                    break;
            }
        }
       
        //替换占位符
        if (skillDesc.Contains(strDuration))
        {
            int iTime = 0;
            int iTroopTime = 0;
            LogicDllInterface.GetSkillTime(nSkillId, 0, iWuli, ref iTime, ref iTroopTime);
            if (iTroopTime != 0)
            {
                skillDesc = skillDesc.Replace(strDuration, iTime.ToString() + "+" + iTroopTime.ToString());
            }
            else
            {
                skillDesc = skillDesc.Replace(strDuration, iTime.ToString());
            }
        }
        if (skillDesc.Contains(strDmgParam))
        {
            float fdmg = 0;
            LogicDllInterface.GetSkillDamage(nSkillId, 0, fExWuliEffect, ref fdmg);
            skillDesc = skillDesc.Replace(strDmgParam, ((int)(fdmg)).ToString());
        }
        if (skillDesc.Contains(strCureParam))
        {
            float fctCure = 0;
            LogicDllInterface.GetSkillCure(nSkillId, 0, iWuli, ref fctCure);
            skillDesc = skillDesc.Replace(strCureParam, ((int)(fctCure)).ToString());
        }
        if (skillDesc.Contains(strDuration1))
        {
            int iTime = 0;
            int iTroopTime = 0;
            LogicDllInterface.GetSkillTime(nSkillId, 1, iWuli, ref iTime, ref iTroopTime);
            if (iTroopTime != 0)
            {
                skillDesc = skillDesc.Replace(strDuration1, iTime.ToString() + "+" + iTroopTime.ToString());
            }
            else
            {
                skillDesc = skillDesc.Replace(strDuration1, iTime.ToString());
            }
        }
        if (skillDesc.Contains(strDmgParam1))
        {
            float fdmg = 0;
            LogicDllInterface.GetSkillDamage(nSkillId, 1, fExWuliEffect1, ref fdmg);
            skillDesc = skillDesc.Replace(strDmgParam1, ((int)(fdmg)).ToString());
        }
        if (skillDesc.Contains(strCureParam1))
        {
            float fctCure = 0;
            LogicDllInterface.GetSkillCure(nSkillId, 1, iWuli, ref fctCure);
            skillDesc = skillDesc.Replace(strCureParam1, ((int)(fctCure)).ToString());
        }
        strDesc = skillDesc;
        return strDesc;
    }

    /// <summary>
    /// GE_Card events drive the single-card updates in OnRecieveCardEvent.
    /// </summary>
    private void AttachEvent()
    {
        MessageDispatcher.Instance().RegeditEventFunc((int)EGameEvent.GE_Card, OnRecieveCardEvent);
    }

    /// <summary>
    /// Both broadcast ids share one parser, which branches on the id.
    /// </summary>
    private void RegisterBroadcast()
    {
        Singleton<SYSBroadcastSystem>.Instance().RegisterParseFunc((int)EBroadcastID.BI_GoldCardGet, CardBroadcastParse);
        Singleton<SYSBroadcastSystem>.Instance().RegisterParseFunc((int)EBroadcastID.BI_CardAdvaced, CardBroadcastParse);
    }

    /// <summary>
    /// Turns a server broadcast into display text. It returns false on an unknown id or a wrong
    /// parameter count, leaving strOutput empty in the count and unknown-id cases, so the caller
    /// can drop it.
    /// </summary>
    public static bool CardBroadcastParse(int nBroadcastID, List<string> strParam, List<int> intParam, out string strOutput)
    {
        strOutput = string.Empty;
        // Gold card obtained: strParam[0] is the player name and intParam[0] is the card csv id.
        if (nBroadcastID == (int)EBroadcastID.BI_GoldCardGet)
        {
            if (strParam.Count != 1)
            {
                UnityEngine.Debug.LogError("card broadcast param count error");
                return false;
            }
            if (intParam.Count != 1)
            {
                UnityEngine.Debug.LogError("card broadcast param count error");
                return false;
            }
            int nCardId = intParam[0];
            CSVCard.Item cardInfo = CSVCard.Instance().GetItem(nCardId);
            string strPlayerName = UTF8String.GetGoldCardBroadcastString(strParam[0], cardInfo.strName);
            strOutput = strPlayerName;

            // Cards listed in CSVCardSpecial replace the standard text with the special format.
            CSVCardSpecial.Item cardSpecial = CSVCardSpecial.Instance().GetItem(nCardId);
            if (cardSpecial != null)
            {
                strOutput = string.Format(ConstString.SpecialBroadcastFormat, strParam[0], cardInfo.strName);
            }
        }
        else if (nBroadcastID == (int)EBroadcastID.BI_CardAdvaced)
        {
            // Card advanced: one player name, plus the csv id and the new advance level.
            if (strParam.Count != 1)
            {
                UnityEngine.Debug.LogError("card broadcast param count error");
                return false;
            }
            if (intParam.Count != 2)
            {
                UnityEngine.Debug.LogError("card broadcast param count error");
                return false;
            }
            int nCardId = intParam[0];
            CSVCard.Item cardInfo = CSVCard.Instance().GetItem(nCardId);
            string strCardName = cardInfo.strName;
            int nCardQual = cardInfo.nQuality;
            // Quality and advance level are 1-based while the string tables are 0-based. For
            // example, quality 3 reads ms_arrFilterQuality[2] and advance 2 reads
            // ms_strAdvLevel[1].
            string strQual = UTF8String.ms_arrFilterQuality[nCardQual - 1];
            string strAdvequ = UTF8String.ms_strAdvLevel[intParam[1] - 1];
            strOutput = UTF8String.GetAdvanceCardBroadcastString(strParam[0], strQual, strAdvequ, strCardName);
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Applies one card change pushed by the server as a game event, then bumps m_nDirtySelf.
    /// Events of another protocol type are ignored.
    /// </summary>
    private void OnRecieveCardEvent()
    {
        GameEvent evt = PlayerData.Instance().GetGameEvent();
        if (evt.eventtype != (int)ProtocolType.SC_CARD_EVENT)
        {
            return;
        }
        SyncInfo stSyncInfo = new SyncInfo();//服务器是从选卡界面才开始发同步请求
        // Layout of intparam for operations other than collection: [0] operation, [1] guid, [2]
        // csv id, [3] level, [4] advance, [5] stone index, [6] value.
        if (evt.intparam[0] != (int)ECardOperation.CO_BroachCollect)
        {
            stSyncInfo.eOperation = (ECardOperation)evt.intparam[0];
            stSyncInfo.nGuid = evt.intparam[1];
            stSyncInfo.nCsvId = evt.intparam[2];
            stSyncInfo.nLevel = evt.intparam[3];
            stSyncInfo.nAdvLevel = evt.intparam[4];
            stSyncInfo.nIndex = evt.intparam[5];
            stSyncInfo.nValue = evt.intparam[6];
        }

        // New card: a guid already in the map is rejected before Dictionary.Add, and the card is
        // created from csv id, level and advance only.
        if (evt.intparam[0] == (int)ECardOperation.CO_New)
        {
            if (m_kCardMap.ContainsKey(stSyncInfo.nGuid) == true)
            {
                Debug.LogWarning("card is in player's data, can not add, guid: " + evt.intparam[0]);
                return;
            }
            Card stCardInfo = new Card(stSyncInfo.nCsvId, stSyncInfo.nLevel, stSyncInfo.nAdvLevel);
            m_kCardMap.Add(stSyncInfo.nGuid, stCardInfo);
        }
        else if (evt.intparam[0] == (int)ECardOperation.CO_AdvStar)
        {
            // The success broadcast goes out before the guid check, so listeners hear it even when
            // the card is not in the map.
            MessageHelper.Broadcast(MessageName.MN_AdvanceStarSucess);
            if (m_kCardMap.ContainsKey(stSyncInfo.nGuid) == false)
            {
                Debug.LogWarning("card is not in player's data, can not advstar, guid: " + evt.intparam[0]);
                return;
            }
            // A star advance can change the csv id as well as level and advance.
            m_kCardMap[stSyncInfo.nGuid].SetCsvId(stSyncInfo.nCsvId);
            m_kCardMap[stSyncInfo.nGuid].SetLevel(stSyncInfo.nLevel);
            m_kCardMap[stSyncInfo.nGuid].SetAdvancedLevel(stSyncInfo.nAdvLevel);
        }
        else if (evt.intparam[0] == (int)ECardOperation.CO_Compound)
        {
            // Compound only notifies listeners; the map is not touched here.
            MessageHelper.Broadcast(MessageName.MN_CompoundSucess);
        }
        else if (evt.intparam[0] == (int)ECardOperation.CO_Smriti || evt.intparam[0] == (int)ECardOperation.CO_Update)
        {
            // Smriti and plain update write the same three fields. CO_Update also runs the
            // separate check further down.
            if (m_kCardMap.ContainsKey(stSyncInfo.nGuid) == false)
            {
                Debug.LogWarning("card is not in player's data, can not upgrade, guid: " + evt.intparam[0]);
                return;
            }
            m_kCardMap[stSyncInfo.nGuid].SetCsvId(stSyncInfo.nCsvId);
            m_kCardMap[stSyncInfo.nGuid].SetLevel(stSyncInfo.nLevel);
            m_kCardMap[stSyncInfo.nGuid].SetAdvancedLevel(stSyncInfo.nAdvLevel);
        }
        else if (evt.intparam[0] == (int)ECardOperation.CO_Delete)
        {
            if (m_kCardMap.ContainsKey(stSyncInfo.nGuid) == false)
            {
                Debug.LogWarning("card is not in player's data, can not delete, guid: " + evt.intparam[1]);
                return;
            }
            m_kCardMap.Remove(stSyncInfo.nGuid);
        }
        else if (evt.intparam[0] == (int)ECardOperation.CO_BroachCollect)
        {
            // Collection event: each parameter after the operation is a csv id, and each id found
            // in the table sets its nIndex bit in the collection array.
            for (int i = 1; i < evt.intparam.Count; i++)
            {
                if (m_kCollectArray != null)
                {
                    CSVCard.Item stCardInfo = CSVCard.Instance().GetItem(evt.intparam[i]);
                    if (stCardInfo != null)
                        BitOperator.SetBitFlag(m_kCollectArray, stCardInfo.nIndex, true);
                }
            }
        }
        else if (evt.intparam[0] == (int)ECardOperation.CO_StoneLevelUpgrade)
        {
            if (m_kCardMap.ContainsKey(stSyncInfo.nGuid) == false)
            {
                Debug.LogWarning("card is not in player's data, can not upgrade, guid: " + evt.intparam[0]);
                return;
            }
            // nIndex picks the stone slot and nValue is the new level. The star branch below
            // writes the star count the same way.
            m_kCardMap[stSyncInfo.nGuid].SetStoneLevel(stSyncInfo.nIndex, stSyncInfo.nValue);
        }
        else if (evt.intparam[0] == (int)ECardOperation.CO_StoneStarUpgrade)
        {
            if (m_kCardMap.ContainsKey(stSyncInfo.nGuid) == false)
            {
                Debug.LogWarning("card is not in player's data, can not upgrade, guid: " + evt.intparam[0]);
                return;
            }
            m_kCardMap[stSyncInfo.nGuid].SetStoneStar(stSyncInfo.nIndex, stSyncInfo.nValue);
        }
        // This check is separate from the else-if chain, so CO_Update both patches the card above
        // and logs lineup advance levels here.
        if (evt.intparam[0] == (int)ECardOperation.CO_Update)
        {
            if (m_kCardMap.ContainsKey(stSyncInfo.nGuid) == false)
            {
                Debug.LogWarning("card is not in player's data, can not upgrade, guid: " + evt.intparam[0]);
                return;
            }
            // Logs advance levels only when the card holds a role in the active plan's troops, as
            // commander or as a follower.
            SCDataTroops troops = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops);
            if (troops != null)
            {
                //统计上阵卡牌的等级堆栈
                if (CardUsingState(stSyncInfo.nGuid) == ECardUsingState.CUS_Commander)
                {
                    // One entry per troop: nAdv[i] is the commander's advance in troop i, or 0
                    // when that slot is empty.
                    int[] nAdv = new int[USE_TROOP_NUM];
                    for (int i = 0; i < troops.troops.Count; ++i)
                    {
                        int nTempCardGuid = troops.troops[i].commandercardguid;
                        Card tempCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nTempCardGuid);
                        if (tempCard != null)
                        {
                            nAdv[i] = tempCard.GetAdvancedLevel();
                        }
                    }
                    OSSLog.Card.CardAdvancementInTroops(nAdv[0], nAdv[1], nAdv[2], nAdv[3], nAdv[4]);
                }
                else if (CardUsingState(stSyncInfo.nGuid) == ECardUsingState.CUS_Fujiang || CardUsingState(stSyncInfo.nGuid) == ECardUsingState.CUS_Xianfeng || CardUsingState(stSyncInfo.nGuid) == ECardUsingState.CUS_Junshi || CardUsingState(stSyncInfo.nGuid) == ECardUsingState.CUS_Shinv)
                {

                    // Follower slots are packed four per troop: i*4+0 xianfeng, +1 junshi, +2
                    // fujiang, +3 shinv. For example, troop 2's shinv is nAdv[11].
                    int[] nAdv = new int[USE_TROOP_NUM * USE_TROOP_NUM_ONE];
                    for (int i = 0; i < troops.troops.Count; ++i)
                    {
                        Card tempCard = Singleton<SYSCardSystem>.Instance().FindOneCard(troops.troops[i].xianfengcardguid);
                        if (tempCard != null)
                        {
                            nAdv[i * 4 + 0] = tempCard.GetAdvancedLevel();
                        }
                        tempCard = Singleton<SYSCardSystem>.Instance().FindOneCard(troops.troops[i].junshicardguid);
                        if (tempCard != null)
                        {
                            nAdv[i * 4 + 1] = tempCard.GetAdvancedLevel();
                        }
                        tempCard = Singleton<SYSCardSystem>.Instance().FindOneCard(troops.troops[i].fujiangcardguid);
                        if (tempCard != null)
                        {
                            nAdv[i * 4 + 2] = tempCard.GetAdvancedLevel();
                        }
                        tempCard = Singleton<SYSCardSystem>.Instance().FindOneCard(troops.troops[i].shinvcardguid);
                        if (tempCard != null)
                        {
                            nAdv[i * 4 + 3] = tempCard.GetAdvancedLevel();
                        }
                    }
                    OSSLog.Card.CardAdvancementInFollowers(nAdv);
                }
               
            }
        }
        // The early returns above skip this bump; every other path, including compound, reaches
        // it.
        ++m_nDirtySelf;
    }

    /// <summary>
    /// Local version of the card map. Compare it with a saved value to detect changes from
    /// refreshData or card events.
    /// </summary>
    public int GetDirtyFlag()
    {
        return m_nDirtySelf;
    }

    /// <summary>
    /// Returns the stored instance or null for an unknown guid. GetCardAbility and the bonus
    /// helpers clone it before use.
    /// </summary>
    public Card FindOneCard(int nGuid)
    {
        Card kCardInfo = null;
        if (!m_kCardMap.TryGetValue(nGuid, out kCardInfo))
        {            
        }
        return kCardInfo;
    }

    /// <summary>
    /// Magic weapon of the troop that SYSBuduiSystem.GetOneTroop finds for this card guid; null
    /// when it finds no troop.
    /// </summary>
    public MagicWeapon FindOneWeapon(int nGuid)
    {
        MagicWeapon kWeapInfo = null;
        SCDataTroops.OneTroop stOneTroop = SYSBuduiSystem.GetOneTroop(nGuid);
        if (stOneTroop != null)
        {
            kWeapInfo = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(stOneTroop.magicweaponguid);
        }
        return kWeapInfo;
    }

    /// <summary>
    /// Counts owned copies of a csv id whose CardUsingState is CUS_Free, meaning not placed in any
    /// plan's troop and not the show card.
    /// </summary>
    public int GetFreeCardCountByCsvID(int csvId)
    {
        int nCount = 0;

        foreach (var pair in m_kCardMap)
        {
            if (pair.Value.GetCsvId() != csvId)
                continue;
            if (CardUsingState(pair.Key) != ECardUsingState.CUS_Free)
                continue;
            ++nCount;
        }

        return nCount;
    }

    /// <summary>
    /// Null for an unknown guid or a csv id missing from CSVCard.
    /// </summary>
    public string GetCardNameByGuid(int nGuid)
    {
        Card cardInfo = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
        if (cardInfo == null)
            return null;
        CSVCard.Item csvCardInfo = CSVCard.Instance().GetItem(cardInfo.GetCsvId());
        if (csvCardInfo == null)
            return null;
        return csvCardInfo.strName;
    }

    //内政属性不走这个接口了 也不用加成

    public int TechBonus(int nGuid, ECardAbility eCardAbility)
    {
        // Tech bonus computed apart from GetCardAbility: the military-type tech ratio times the
        // card's self-only stat. A self stat of 200 and a ratio of 0.15 give 30.
        Card kCard = FindOneCard(nGuid);
        if (kCard == null)
            return 0;

        float tecRatio = TechSystem.GetAbilityBonus(kCard.Militype(), eCardAbility);
        int nBase = 0;
        //暂时只传入卡片自身的加成：等级,职业,武将技能，宝石
        Singleton<SYSCardSystem>.Instance().GetCardAbility(nGuid, null, eCardAbility, out nBase, OnlySelfDataAbilityBonusType);

        // The cast truncates, so 29.9 becomes 29.
        int nFinalAddtion = (int)(nBase * tecRatio);

        return nFinalAddtion;
    }
    /// <summary>
    /// Convenience overload that discards the per-source breakdown.
    /// </summary>
    public bool GetCardAbility(int nGuid, Card kTempCard, ECardAbility eCardAbility, out int nAbility, List<ECardBonusType> kBonusTypeList = null, int nCommonderId = 0)
    {
        Dictionary<ECardBonusType, int> kTempInfo = null;
        return GetCardAbility(nGuid, kTempCard, eCardAbility, out nAbility, kBonusTypeList, ref kTempInfo, nCommonderId);
    }

    // kBonusTypeList:是属性加成列表 , 当等于null的时候 认为是完全属性加成
    //                当不为null的时候 认为是指定加成列表

    public bool GetCardAbility(int nGuid, Card kTempCard, ECardAbility eCardAbility, out int nAbility, List<ECardBonusType> kBonusTypeList, ref Dictionary<ECardBonusType, int> kRealBonusInfo, int nCommonderId = 0)
    {
        // Final value of one stat. kTempCard, when given, is used as is for simulated cards;
        // otherwise the owned card is cloned. Returns false when neither exists, with nAbility 0.
        nAbility = 0;

        Card kFinalCard = null;//header 非空是 技能计算器模拟卡牌等级加成

        if (kTempCard != null)
        {
            kFinalCard = kTempCard;
        }
        else
        {
            Card kCard = FindOneCard(nGuid);

            if (kCard != null)
            {
                kFinalCard = kCard.Clone();
            }
        }

        if (kFinalCard == null)
            return false;

        // 战力 特殊计算 单独存在
        if (eCardAbility == ECardAbility.CA_Zhanli)
        {
            // Combat power is derived, not stored: (wuli + zhili + bingli) * 2, plus the troop
            // weapon's skill power. Stats of 100, 80 and 120 give 600 before the weapon part.
            int nWuli = 0;
            int nZi = 0;
            int nBing = 0;
            // One breakdown dictionary is shared by the three inner calls, and each call clears
            // it. The caller's kRealBonusInfo is left untouched on this path.
            Dictionary<ECardBonusType, int> kTempInfo1 = null;
            if (GetCardAbility(nGuid, kTempCard, ECardAbility.CA_Wuli, out nWuli, kBonusTypeList, ref kTempInfo1) == false)
                return false;

            if (GetCardAbility(nGuid, kTempCard, ECardAbility.CA_Zhili, out nZi, kBonusTypeList, ref kTempInfo1) == false)
                return false;

            if (GetCardAbility(nGuid, kTempCard, ECardAbility.CA_Bingli, out nBing, kBonusTypeList, ref kTempInfo1) == false)
                return false;

            nAbility = (nWuli + nZi + nBing) * 2;

            //宝具技能加成
            MagicWeapon kMagicWeapon = Singleton<SYSCardSystem>.Instance().FindOneWeapon(nGuid);
            nAbility += Singleton<SYSMagicWeapon>.Instance().GetWeaponSkillZhanli(kMagicWeapon);

            return true;
        }

        // 获得基础属性
        int nCurrentAblility = kFinalCard.AbilityBase(eCardAbility);
        // Cleared before filling so a reused dictionary, as in SetSingleCard, holds only this
        // stat's sources; Add would otherwise throw on a repeated key.
        if (kRealBonusInfo != null)
            kRealBonusInfo.Clear();

        // 战将进阶加成
        int nAdvBonus = 0;
        // Advance comes first, so its ratio applies to the bare base: base 100 at ratio 0.2 adds
        // 20, giving 120 before level growth.
        if (kBonusTypeList == null || kBonusTypeList.Contains(ECardBonusType.CBT_Advanced))
        {
            if (getCardAdvancedBonus(nGuid, kTempCard, eCardAbility, nCurrentAblility, out nAdvBonus) == true)
            {
                nCurrentAblility = nCurrentAblility + nAdvBonus;
                if (kRealBonusInfo != null)
                    kRealBonusInfo.Add(ECardBonusType.CBT_Advanced, nAdvBonus);
            }
        }

        // 战将等级加成
        int nLevelBonus = 0;
        // Level growth is a flat (level - 1) times a per-style amount and ignores the running
        // total.
        if (kBonusTypeList == null || kBonusTypeList.Contains(ECardBonusType.CBT_Level))
        {
            if (getCardLevelBonus(nGuid, kTempCard, eCardAbility, nCurrentAblility, out nLevelBonus) == true)
            {
                nCurrentAblility = nCurrentAblility + nLevelBonus;
                if (kRealBonusInfo != null)
                    kRealBonusInfo.Add(ECardBonusType.CBT_Level, nLevelBonus);
            }
        }

        // 兵种科技加成
        int nTechBonus = 0;
        // The tech, retinue, coop and weapon helpers belong to other systems and see the total
        // built so far.
        if (kBonusTypeList == null || kBonusTypeList.Contains(ECardBonusType.CBT_Tech))
        {
            if (TechSystem.GetCardTechBonus(nGuid, kTempCard, eCardAbility, nCurrentAblility, out nTechBonus) == true)
            {
                nCurrentAblility = nCurrentAblility + nTechBonus;
                if (kRealBonusInfo != null)
                    kRealBonusInfo.Add(ECardBonusType.CBT_Tech, nTechBonus);
            }
        }

        // 宝石镶嵌加成
        int nStoneBonus = 0;
        if (kBonusTypeList == null || kBonusTypeList.Contains(ECardBonusType.CBT_Stone))
        {
            if (getCardStoneBonus(nGuid, kTempCard, eCardAbility, nCurrentAblility, out nStoneBonus) == true)
            {
                nCurrentAblility = nCurrentAblility + nStoneBonus;
                if (kRealBonusInfo != null)
                    kRealBonusInfo.Add(ECardBonusType.CBT_Stone, nStoneBonus);
            }
        }

        // 副将培养加成
        int nRetinueBonus = 0;
        if (kBonusTypeList == null || kBonusTypeList.Contains(ECardBonusType.CBT_Retinue))
        {
            if (SYSBuduiSystem.GetCardRetinueBonus(nGuid, kTempCard, eCardAbility, nCurrentAblility, out nRetinueBonus) == true)
            {
                nCurrentAblility = nCurrentAblility + nRetinueBonus;
                if (kRealBonusInfo != null)
                    kRealBonusInfo.Add(ECardBonusType.CBT_Retinue, nRetinueBonus);
            }
        }

        // 上阵副将与主将合作加成
        int nRetinueCoopBonus = 0;
        if (kBonusTypeList == null || kBonusTypeList.Contains(ECardBonusType.CBT_Coop))
        {
            if (SYSBuduiSystem.GetCardRetinueCoopBonus(nGuid, kTempCard, eCardAbility, nCurrentAblility, out nRetinueCoopBonus) == true)
            {
                nCurrentAblility = nCurrentAblility + nRetinueCoopBonus;
                if (kRealBonusInfo != null)
                    kRealBonusInfo.Add(ECardBonusType.CBT_Coop, nRetinueCoopBonus);
            }
        }

        int nMagicWeaponBonus = 0;
        if (kBonusTypeList == null || kBonusTypeList.Contains(ECardBonusType.CBT_MagicWeapon))
        {
            if (SYSBuduiSystem.GetCardRetinueWeaponBonus(nGuid, kTempCard, eCardAbility, nCurrentAblility, out nMagicWeaponBonus))
            {
                nCurrentAblility = nCurrentAblility + nMagicWeaponBonus;
                if (kRealBonusInfo != null)
                    kRealBonusInfo.Add(ECardBonusType.CBT_MagicWeapon, nMagicWeaponBonus);
            }
        }

        //武将培养加成(新的培养加成)
        int nTrainingBonus = 0;
        // The training bonus is added whenever training data exists for the guid; kBonusTypeList
        // does not gate it.
        TrainingCardData kTrainingData = Singleton<SysTrainingWarrior>.Instance().GetTrainingCardData(nGuid);
        if (kTrainingData != null)
        {
            CardAttr pkTrainingCardAttr = Singleton<SysTrainingWarrior>.Instance().GetTrainingAttr(nGuid);
            // Only the three base stats have a training value; other abilities add 0.
            switch (eCardAbility)
            {
                case (ECardAbility.CA_Wuli):
                    nTrainingBonus = pkTrainingCardAttr.iWuli;
                    break;
                case (ECardAbility.CA_Zhili):
                    nTrainingBonus = pkTrainingCardAttr.iZhili;
                    break;
                case (ECardAbility.CA_Bingli):
                    nTrainingBonus = pkTrainingCardAttr.iBingli;
                    break;
            }
            nCurrentAblility = nCurrentAblility + nTrainingBonus;
            if (kRealBonusInfo != null)
                kRealBonusInfo.Add(ECardBonusType.CBT_Training, nTrainingBonus);
        }

        // 卡牌作为主角的时候的BUFF加成
        int nJuexingChiefBonus = 0;
        // The awakening talent adds flat amounts after all the ratio-based steps.
        if (kBonusTypeList == null || kBonusTypeList.Contains(ECardBonusType.CBT_Juexing))
        {
            if (getCardJuexingChiefBonus(nGuid, kTempCard, eCardAbility, nCurrentAblility, out nJuexingChiefBonus))
            {
                nCurrentAblility = nCurrentAblility + nJuexingChiefBonus;
                if (kRealBonusInfo != null)
                    kRealBonusInfo.Add(ECardBonusType.CBT_Juexing, nJuexingChiefBonus);
            }
        }
        //计算与主角的配合加成
        if (nCommonderId != 0)
        {
            // With a commander id, the result is not nCurrentAblility but this card's retinue
            // bonus plus its coop bonus with that commander.
            nAbility = GetRetinueBonusByGuid(nGuid, eCardAbility) + GetCoopBonusByGuid(nCommonderId, nGuid, eCardAbility);
        }
        else
        {
            nAbility = nCurrentAblility;
        }
        return true;
    }

    /// <summary>
    /// Stat of an owned card without troop-derived bonuses (retinue and coop).
    /// </summary>
    public int GetSingleCardAbility(int nGuid, ECardAbility eAbility)
    {
        int a = 0;
        Dictionary<ECardBonusType, int> kTempInfo = new Dictionary<ECardBonusType, int>();
        Singleton<SYSCardSystem>.Instance().GetCardAbility(nGuid, null, eAbility, out a, ExceptTroopAbilityBonusType, ref kTempInfo);
        return a;
    }
    //等级加成
    bool getCardLevelBonus(int nGuid, Card kTempCard, ECardAbility eCardAbility, int nCurrentAbility, out int nRealBonus)
    {
        // Flat growth from the card style row: (level - 1) times the per-stat bonus. Level 50 with
        // a wuli bonus of 3 gives 147, and level 1 gives 0. Other abilities give 0 but still
        // return true.
        nRealBonus = 0;

        Card kFinalCard = null;//header 非空是 技能计算器模拟卡牌等级加成

        if (kTempCard != null)
        {
            kFinalCard = kTempCard;
        }
        else
        {
            Card kCard = FindOneCard(nGuid);
            if (kCard != null)
            {
                kFinalCard = kCard.Clone();
            }
        }

        if (kFinalCard == null)
            return false;

        int nStyle = kFinalCard.Style();

        CSVCardStyleBonus.Item stBonusInfo = CSVCardStyleBonus.Instance().GetItem(nStyle);
        if (stBonusInfo == null)
            return false;

        int nLevel = kFinalCard.GetLevel();
        int nRealLevel = nLevel - 1;
        if (eCardAbility == ECardAbility.CA_Wuli)
        {
            nRealBonus = nRealLevel * stBonusInfo.nWuliBonus;
        }
        else if (eCardAbility == ECardAbility.CA_Zhili)
        {
            nRealBonus = nRealLevel * stBonusInfo.nZhiliBonus;
        }
        else if (eCardAbility == ECardAbility.CA_Bingli)
        {
            nRealBonus = nRealLevel * stBonusInfo.nBingliBonus;
        }

        return true;
    }

    //进阶加成
    bool getCardAdvancedBonus(int nGuid, Card kTempCard, ECardAbility eCardAbility, int nCurrentAbility, out int nRealBonus)
    {
        // Ratio bonus from the advance table row for the card's advance level, read from the
        // column for quality 1 to 5. Base 250 at ratio 0.3 gives 75, and the cast drops fractions.
        // A missing row returns false and adds nothing.
        nRealBonus = 0;

        Card kFinalCard = null;//header 非空是 技能计算器模拟卡牌等级加成

        if (kTempCard != null)
        {
            kFinalCard = kTempCard;
        }
        else
        {
            Card kCard = FindOneCard(nGuid);
            if (kCard != null)
            {
                kFinalCard = kCard.Clone();
            }
        }

        if (kFinalCard == null)
            return false;

        int nAdvLevel = kFinalCard.GetAdvancedLevel();
        CSVCardAdvanced.Item stAdvInfo = CSVCardAdvanced.Instance().GetItem(nAdvLevel);
        if (stAdvInfo == null)
            return false;

        if (kFinalCard.Quality() == 1)
        {
            nRealBonus = (int)(nCurrentAbility * stAdvInfo.fGAbility);

        }
        else if (kFinalCard.Quality() == 2)
        {
            nRealBonus = (int)(nCurrentAbility * stAdvInfo.fBAbility);

        }
        else if (kFinalCard.Quality() == 3)
        {
            nRealBonus = (int)(nCurrentAbility * stAdvInfo.fVAbility);

        }
        else if (kFinalCard.Quality() == 4)
        {
            nRealBonus = (int)(nCurrentAbility * stAdvInfo.fOAbility);

        }
        else if (kFinalCard.Quality() == 5)
        {
            nRealBonus = (int)(nCurrentAbility * stAdvInfo.fDAbility);

        }

        return true;
    }

    /// <summary>
    /// Sum of all stone slots' contributions to one stat through GetStoneAbility. nCurrentAbility
    /// is not used, so the result does not depend on earlier bonuses.
    /// </summary>
    bool getCardStoneBonus(int nGuid, Card kTempCard, ECardAbility eCardAbility, int nCurrentAbility, out int nRealBonus)
    {
        nRealBonus = 0;

        Card kFinalCard = null;//header 非空是 技能计算器模拟卡牌等级加成

        if (kTempCard != null)
        {
            kFinalCard = kTempCard;
        }
        else
        {
            Card kCard = FindOneCard(nGuid);
            if (kCard != null)
            {
                kFinalCard = kCard.Clone();
            }
        }

        if (kFinalCard == null)
            return false;

        int nStarBonus = 0;
        //各种宝石合并后加成
        for (int i = 0; i < (int)ECardStoneType.CST_Max; ++i)
        {
            int nLevel = kFinalCard.GetStoneLevel(i);
            int nStar = kFinalCard.GetStoneStar(i);

            nStarBonus += Singleton<SYSCardSystem>.Instance().GetStoneAbility(i, eCardAbility, nLevel, nStar);
        }

        nRealBonus = nStarBonus;
        return true;

    }
    //卡牌占据主将位或者当副将与当前武将是合作关系的时候加成
    bool getCardJuexingChiefBonus(int nGuid, Card kTempCard, ECardAbility eCardAbility, int nCurrentAbility, out int nRealBonus)
    {
        // Flat talent bonus from the awakening row for the card's style and awakening level. A
        // card that is not awakened, or has no row, gives 0 and returns true; only a missing card
        // returns false. The card is read without cloning because nothing is changed.
        nRealBonus = 0;
        Card kFinalCard = null;
        if (kTempCard != null)
        {
            kFinalCard = kTempCard;
        }
        else
        {
            kFinalCard = FindOneCard(nGuid);
        }
        if (kFinalCard == null)
            return false;
        if (!kFinalCard.GetJueXingActive())
        {
            return true;
        }
       
            CSVCardJuexingTalent.Item pCSvTalent = Singleton<SYSJueXing>.Instance().GetCardJueXingTalentCSV(kFinalCard.Style(), kFinalCard.GetJueXingLevel());
        if (pCSvTalent == null)
            return true;
        switch (eCardAbility)
        {
            case ECardAbility.CA_Wuli:
                {
                    nRealBonus = pCSvTalent.addWu;
                }
                break;
            case ECardAbility.CA_Zhili:
                {
                    nRealBonus = pCSvTalent.addZhi;
                }
                break;
            case ECardAbility.CA_Bingli:
                {
                    nRealBonus = pCSvTalent.addBing;
                }
                break;
        }

        return true;
    }
    //觉醒时候的资质加成
    public bool getCardJuexingRetinueBonus(int nGuid, Card kTempCard, ECardAbility eCardAbility, int nCurrentAbility, out int nRealBonus)
    {
        // Same lookup as the chief bonus, but each of the three stats gets the row's single
        // addRetinue value. GetRetinueBonusByGuid adds it on top of the scaled retinue bonus.
        nRealBonus = 0;
        Card kFinalCard = null;
        if (kTempCard != null)
        {
            kFinalCard = kTempCard;
        }
        else
        {
            kFinalCard = FindOneCard(nGuid);
        }
        if (kFinalCard == null)
            return false;
        if (!kFinalCard.GetJueXingActive())
        {
            return true;
        }
        CSVCardJuexingTalent.Item pCSvTalent = Singleton<SYSJueXing>.Instance().GetCardJueXingTalentCSV(kFinalCard.Style(), kFinalCard.GetJueXingLevel());
        if (pCSvTalent == null)
            return true;
        switch (eCardAbility)
        {
            case ECardAbility.CA_Wuli:
                {
                    nRealBonus = pCSvTalent.addRetinue;
                }
                break;
            case ECardAbility.CA_Zhili:
                {
                    nRealBonus = pCSvTalent.addRetinue;
                }
                break;
            case ECardAbility.CA_Bingli:
                {
                    nRealBonus = pCSvTalent.addRetinue;
                }
                break;
        }

        return true;
    }
    /// <summary>
    /// Where a card is used. It searches the active plan's troops first and returns the exact role,
    /// then, unless changeRole is set, the other plans, returning CUS_TeamPlan1 plus the plan index
    /// (plan 2 gives CUS_TeamPlan1 + 2), then the show card. Guids not in the map count as free.
    /// </summary>
    public ECardUsingState CardUsingState(int nGuid, bool changeRole = false)
    {
        Card kCardInfo = null;
        if (m_kCardMap.TryGetValue(nGuid, out kCardInfo) == false)
        {
            return ECardUsingState.CUS_Free;
        }

        ECardUsingState nState = ECardUsingState.CUS_Free;
        // PlayerData index limit 0 bounds how many troops are scanned in each plan.
        int nTroopLimit = PlayerData.Instance().GetIndexLimitValue(0);
        int nPlan = Singleton<SYSBuduiSystem>.Instance().GetUsingPlan();
        SCDataTroops protoData = Singleton<SYSBuduiSystem>.Instance().GetTroopData(nPlan);
        if (null != protoData)
        {
            for (int i = 0; i < nTroopLimit; i++)
            {
                SCDataTroops.OneTroop stOneTroop = protoData.troops[i];
                nState = GetState(stOneTroop, nGuid);
                if (nState != ECardUsingState.CUS_Free)
                    return nState;
            }
        }

        // changeRole skips the other plans, so a card used only there reads as free or as the show
        // card.
        if (!changeRole)
        {
            for (int nplan = 0; nplan < USE_PLAN_NUM; ++nplan)
            {
                if (nplan == Singleton<SYSBuduiSystem>.Instance().GetUsingPlan())
                    continue;
                SCDataTroops protoData1 = Singleton<SYSBuduiSystem>.Instance().GetTroopData(nplan);
                if (protoData1 != null)
                {
                    for (int i = 0; i < nTroopLimit; i++)
                    {
                        SCDataTroops.OneTroop stOneTroop = protoData1.troops[i];
                        if (stOneTroop != null)
                        {
                            nState = GetState(stOneTroop, nGuid);
                            if (nState != ECardUsingState.CUS_Free)
                                return (ECardUsingState)((int)ECardUsingState.CUS_TeamPlan1 + nplan);
                        }
                    }
                }
            }
        }

        // The show card is checked after troops, so a card that is both placed and shown reports
        // its troop role.
        if (PlayerData.Instance().GetShowCardID() == nGuid)
        {
            return ECardUsingState.CUS_ShowCard;
        }

        return nState;
    }

    /// <summary>
    /// Role of the guid within one troop, checked in order: commander, xianfeng, junshi, fujiang,
    /// shinv. Slots holding INVALID_GUID never match.
    /// </summary>
    ECardUsingState GetState(SCDataTroops.OneTroop troop, int nGuid)
    {
        if (troop == null)
            return ECardUsingState.CUS_Free;
        if (troop.commandercardguid != INVALID_GUID && troop.commandercardguid == nGuid)
        {
            return ECardUsingState.CUS_Commander;
        }
        if (troop.xianfengcardguid != INVALID_GUID && troop.xianfengcardguid == nGuid)
        {
            return ECardUsingState.CUS_Xianfeng;
        }
        if (troop.junshicardguid != INVALID_GUID && troop.junshicardguid == nGuid)
        {
            return ECardUsingState.CUS_Junshi;
        }
        if (troop.fujiangcardguid != INVALID_GUID && troop.fujiangcardguid == nGuid)
        {
            return ECardUsingState.CUS_Fujiang;
        }
        if (troop.shinvcardguid != INVALID_GUID && troop.shinvcardguid == nGuid)
        {
            return ECardUsingState.CUS_Shinv;
        }
        return ECardUsingState.CUS_Free;
    }

    /// <summary>
    /// The level cap comes from PlayerData index limit 1, the same as GetMaxCardLevel.
    /// </summary>
    public int UpgradeMaxLevel()
    {
        return PlayerData.Instance().GetIndexLimitValue(1);
    }

    /// <summary>
    /// Card soul needed to go up nLevelNum levels, as a difference of cumulative totals: from level
    /// 10 by 5 it is total[15] - total[10]. Returns 0 if the card, its current row or the target
    /// row is missing, for example past the table's top level.
    /// </summary>
    public int UpgradeNeedSoul(int nGuid, int nLevelNum)
    {
        int nNeedGold = 0;

        Card kCard = FindOneCard(nGuid);
        if (kCard == null)
            return 0;
        int cLevel = kCard.GetLevel();
        CSVCardLevel.Item item = CSVCardLevel.Instance().GetItem(cLevel);
        if (item == null)
            return 0;

        CSVCardLevel.Item item1 = CSVCardLevel.Instance().GetItem(cLevel + nLevelNum);
        if (item1 != null)
        {
            nNeedGold = item1.nTotalCardSoul - item.nTotalCardSoul;
        }
        else
        {
            return 0;
        }

        return nNeedGold;
    }

    /// <summary>
    /// Same difference using the nFSTotalCardSoul column, which DecomposeCardSoul also uses for
    /// quality 5 cards.
    /// </summary>
    public int FiveStarUpgradeNeedSoul(int nGuid, int nLevelNum)
    {
        int nNeedGold = 0;

        Card kCard = FindOneCard(nGuid);
        if (kCard == null)
            return 0;
        int cLevel = kCard.GetLevel();
        CSVCardLevel.Item item = CSVCardLevel.Instance().GetItem(cLevel);
        if (item == null)
            return 0;

        CSVCardLevel.Item item1 = CSVCardLevel.Instance().GetItem(cLevel + nLevelNum);
        if (item1 != null)
        {
            nNeedGold = item1.nFSTotalCardSoul - item.nFSTotalCardSoul;
        }
        else
        {
            return 0;
        }

        return nNeedGold;
    }

    /// <summary>
    /// Same difference using the blood jade totals.
    /// </summary>
    public int UpgradeNeedBlood(int nGuid, int nLevelNum)
    {
        int nNeedGold = 0;

        Card kCard = FindOneCard(nGuid);
        if (kCard == null)
            return 0;
        int cLevel = kCard.GetLevel();
        CSVCardLevel.Item item = CSVCardLevel.Instance().GetItem(cLevel);
        if (item == null)
            return 0;

        CSVCardLevel.Item item1 = CSVCardLevel.Instance().GetItem(cLevel + nLevelNum);
        if (item1 != null)
        {
            nNeedGold = item1.nTotalBloodJade - item.nTotalBloodJade;
        }
        else
        {
            return 0;
        }

        return nNeedGold;
    }

    /// <summary>
    /// Asks the server to raise a card by nlevelnum levels. The reply is SC_CARD_UPGRADE_RESPONSE,
    /// which OnUpgradeSuccess turns into a dirty flag.
    /// </summary>
    public void UpgradeCard(int nGuid, int nlevelnum)
    {
        CSCardUpgrade stSC = new CSCardUpgrade();
        stSC.prototype = (int)ProtocolType.SC_CARD_UPGRADE_RESPONSE;
        stSC.cardguid = nGuid;
        stSC.levelnum = nlevelnum;

        Game.Instance().GetNetMsgSender().Send(stSC, ProtocolType.CS_CARD_UPGRADE);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)ProtocolType.SC_CARD_UPGRADE_RESPONSE);
    }

    /// <summary>
    /// Sends a smriti request. Normal and stone-return types need both guids valid, and awakening
    /// change needs only the input card. Other type values are sent without checks.
    /// </summary>
    public bool SmritiCard(int nInGuid, int nOutGuid, int nSmritiLevel, int nSmritiType = (int)ECardSmritiType.CST_NORMAL)
    {
        switch (nSmritiType)
        {
            case (int)ECardSmritiType.CST_NORMAL:
            case (int)ECardSmritiType.CST_STONE_RETURN:
                {
                    if (nOutGuid == INVALID_GUID || nInGuid == INVALID_GUID)
                        return false;
                }
                break;
            case (int)ECardSmritiType.CST_JUEXING_CHANGE:
                {
                    if (nInGuid == INVALID_GUID)
                        return false;
                }
                break;
        }
        nSmritiLevel = 2;
        CSCardSmritiRequest stSC = new CSCardSmritiRequest();
        stSC.nInCardGuid = nInGuid;
        stSC.nOutCardGuid = nOutGuid;

        stSC.nSmritiLevel = nSmritiLevel;
        stSC.nSmritiType = nSmritiType;

        Game.Instance().GetNetMsgSender().Send(stSC, ProtocolType.CS_CARD_SMRITI_REQUEST);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)ProtocolType.SC_CARD_SMRITI_RESPONSE);

        return true;
    }

    /// <summary>
    /// Sends a star advance with the parent card, an extra card and the target csv id. Returns true
    /// once sent; the outcome comes back through SC_CARD_ADVSTAR_RESPONSE and the CO_AdvStar event.
    /// </summary>
    public bool AdvStar(int nParentCard, int nExtraCard, int nTargetCSVID)
    {
        CSCardAdvStarRequest stSC = new CSCardAdvStarRequest();
        stSC.nparentCardGuid = nParentCard;
        stSC.nextraCardGuid = nExtraCard;
        stSC.targetCardCsvId = nTargetCSVID;

        Game.Instance().GetNetMsgSender().Send(stSC, ProtocolType.CS_CARD_ADVSTAR_REQUEST);
        return true;
    }

    /// <summary>
    /// Compound goes out as a game event carrying the card index, not as a dedicated request
    /// message.
    /// </summary>
    public bool Compound(int nCardIndex)
    {
        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)ProtocolType.CS_CARD_COMPOUND, nCardIndex);
        return true;
    }
    // 是否可以晋级
    public bool AdvancedLevelEnough(int nGuid)
    {
        // True when the level is at least 30 per current advance step: advance 2 needs level 60,
        // and advance 0 passes at any level. False for an unknown guid.
        Card cardInfo = FindOneCard(nGuid);
        if (cardInfo == null)
        {
            return false;
        }
        int nLevel = cardInfo.GetLevel();
        int nAdvLevel = cardInfo.GetAdvancedLevel();

        return (nAdvLevel * 30 <= nLevel);
    }

    /// <summary>
    /// Card soul for the next advance step, read from the next row's column for qualities 1 to 4.
    /// Quality 5 or a missing row gives 0.
    /// </summary>
    public int AdvancedNeedSoul(int nGuid)
    {
        int nNeedGold = 0;

        Card kCard = FindOneCard(nGuid);
        if (kCard == null)
            return 0;

        CSVCardAdvanced.Item kItem = CSVCardAdvanced.Instance().GetItem(kCard.GetAdvancedLevel() + 1);
        if (kItem == null)
            return 0;

        int Quality = kCard.Quality();
        if (Quality == 1)
        {
            nNeedGold = kItem.nGCardUpgSoul;
        }
        else if (Quality == 2)
        {
            nNeedGold = kItem.nBCardUpgSoul;
        }
        else if (Quality == 3)
        {
            nNeedGold = kItem.nVCardUpgSoul;
        }
        else if (Quality == 4)
        {
            nNeedGold = kItem.nOCardUpgSoul;
        }
        return nNeedGold;
    }
    // 大于等于要求的等级  UI上需要判断
    public void AdvancedCard(int nGuid, List<int> kSacrList)
    {
        // Needs exactly three sacrifice guids; any other count logs an error and sends nothing.
        if (kSacrList.Count != 3)
        {
            Debug.LogError("card decompose error");
            return;
        }

        CSCardAdvanced stSC = new CSCardAdvanced();
        stSC.prototype = (int)ProtocolType.SC_CARD_ADV_RESPONSE;
        stSC.advcardguid = nGuid;
        stSC.sacrificeCardList = kSacrList;

        Game.Instance().GetNetMsgSender().Send(stSC, ProtocolType.CS_CARD_ADVANCED);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)ProtocolType.SC_CARD_ADV_RESPONSE);
    }

    /// <summary>
    /// Card soul returned by decomposing: a fixed amount by decompose index, plus half the
    /// cumulative level soul, plus half the advance soul spent (qualities 1 to 4). For example, 100
    /// + 500/2 + 300/2 = 500. Quality 5 uses the five-star level totals and has no advance part.
    /// </summary>
    public int DecomposeCardSoul(int nGuid)
    {
        Card kCard = FindOneCard(nGuid);
        if (kCard == null)
            return 0;

        CSVCard.Item kCsvInfo = CSVCard.Instance().GetItem(kCard.GetCsvId());
        if (kCsvInfo == null)
            return 0;

        //卡牌自身不同品质固定回收魂玉
        int nFixedCardSoul = CSVFixedCardSoul.Instance().GetItem(kCsvInfo.nDecIndex).fixedCardSoul;

        int nCardLevel = 0;
        int nUpgradeCardSoul = 0;
        if (kCsvInfo.nQuality == 5)
        {
            nCardLevel = CSVCardLevel.Instance().GetItem(kCard.GetLevel()).nFSTotalCardSoul;
            nUpgradeCardSoul = 0;
        }
        else
        {
            nCardLevel = CSVCardLevel.Instance().GetItem(kCard.GetLevel()).nTotalCardSoul;
            //卡牌升级不同品质固定回收魂玉
            for (int i = 1; i <= kCard.GetAdvancedLevel(); i++)
            {
                CSVCardAdvanced.Item tempAdvanced = CSVCardAdvanced.Instance().GetItem(i);
                switch (kCard.Quality())
                {
                    case 1:
                        nUpgradeCardSoul += tempAdvanced.nGCardUpgSoul;
                        break;
                    case 2:
                        nUpgradeCardSoul += tempAdvanced.nBCardUpgSoul;
                        break;
                    case 3:
                        nUpgradeCardSoul += tempAdvanced.nVCardUpgSoul;
                        break;
                    case 4:
                        nUpgradeCardSoul += tempAdvanced.nOCardUpgSoul;
                        break;
                }
            }
        }
        // The integer halves round down, so 301 soul contributes 150.
        int nGetCardSoul = nFixedCardSoul + (int)(nCardLevel / 2) + (int)(nUpgradeCardSoul / 2);

        return nGetCardSoul;
    }

    /// <summary>
    /// Fixed blood by decompose index. Quality 4 cards also get nCardDecBlood from the row of their
    /// current advance level; with no such row that part is 0.
    /// </summary>
    public int DecomposeBlood(int nGuid)
    {
        Card kCard = FindOneCard(nGuid);
        if (kCard == null)
            return 0;
        CSVCard.Item kCsvInfo = CSVCard.Instance().GetItem(kCard.GetCsvId());
        if (kCsvInfo == null)
            return 0;

        int nFixedBlood = CSVFixedCardSoul.Instance().GetItem(kCsvInfo.nDecIndex).nfixedBlood;

        int nGetBlood = 0;

        if (kCsvInfo.nQuality == 4)
        {
            CSVCardAdvanced.Item csvPromoteInfo = CSVCardAdvanced.Instance().GetItem(kCard.GetAdvancedLevel());

            if (csvPromoteInfo == null)
            {
                nGetBlood = 0;
            }
            else
            {
                nGetBlood = csvPromoteInfo.nCardDecBlood;
            }
        }
        return nFixedBlood + nGetBlood;
    }

    /// <summary>
    /// Sends all the guids to decompose in one request.
    /// </summary>
    public void Decompose(List<int> kDecList)
    {
        CSCardDecompose stSC = new CSCardDecompose();
        stSC.prototype = (int)ProtocolType.SC_CARD_DECOMPOSE_RESPONSE;
        stSC.cardguid = kDecList;

        Game.Instance().GetNetMsgSender().Send(stSC, ProtocolType.CS_CARD_DECOMPOSE);
    }

    /// <summary>
    /// Stone stock for a type; out-of-range types give 0.
    /// </summary>
    public int GetStoneCount(int nType)
    {
        if (nType < 0 || nType > arrOriStoneCount.Length - 1)
            return 0;
        return arrOriStoneCount[nType];
    }

    /// <summary>
    /// 0 for unknown guids; otherwise the card's level in that stone slot.
    /// </summary>
    public int GetStoneLevel(int nGuid, int nType)
    {
        if (m_kCardMap.ContainsKey(nGuid))
        {
            return m_kCardMap[nGuid].GetStoneLevel(nType);
        }
        return 0;
    }

    /// <summary>
    /// Star count in that slot; 0 for unknown guids.
    /// </summary>
    public int GetStoneStar(int nGuid, int nType)
    {
        if (m_kCardMap.ContainsKey(nGuid))
        {
            return m_kCardMap[nGuid].GetStoneStar(nType);
        }
        return 0;
    }

    /// <summary>
    /// Stat from one stone slot: four stars' worth for each full level below the current one, plus
    /// nStoneStar times the current level's value. With per-level wuli 5, 8 and 12 at level 3 star
    /// 2: 4*5 + 4*8 + 2*12 = 76. Level 0 gives 0, and combat power has no stone value.
    /// </summary>
    public int GetStoneAbility(int nStoneType, ECardAbility eAbility, int nStoneLevel, int nStoneStar)
    {
        if (eAbility == ECardAbility.CA_Zhanli)
        {
            return 0;
        }
        int nTotalAbility = 0;
        for (int i = 1; i <= nStoneLevel; ++i)
        {
            int nOneAbility = GetStoneAbilityOneLevel(nStoneType, eAbility, i);
            if (i == nStoneLevel)
            {
                // 前N-1级*4+N级*升几星
                nTotalAbility += nStoneStar * nOneAbility;
            }
            else
            {
                nTotalAbility += 4 * nOneAbility;
            }
        }
        return nTotalAbility;
    }

    /// <summary>
    /// Per-star stat gain of one stone level from the table; 0 for a missing row or for an ability
    /// other than the three stats.
    /// </summary>
    public int GetStoneAbilityOneLevel(int nStoneType, ECardAbility eAbility, int nStoneLevel)
    {
        CSVStone.Item stStoneInfo = GetStoneCSV(nStoneType, nStoneLevel);//宝石基础武智兵 和 upgrade等级以前的全有 但是不完整
        if (stStoneInfo == null)
            return 0;
        switch (eAbility)
        {
            case ECardAbility.CA_Bingli:
                return stStoneInfo.nBingli;
            case ECardAbility.CA_Wuli:
                return stStoneInfo.nWuli;
            case ECardAbility.CA_Zhili:
                return stStoneInfo.nZhili;
        }
        return 0;
    }

    /// <summary>
    /// Stones consumed per star at this level; 0 when the row is missing.
    /// </summary>
    public int GetUpgNeedStone(int nStoneType, int nStoneLevel)
    {
        CSVStone.Item stStoneInfo = GetStoneCSV(nStoneType, nStoneLevel);//宝石升级所需消耗
        if (stStoneInfo == null)
            return 0;
        return stStoneInfo.nUseStone;
    }

    /// <summary>
    /// Stars per level from the row's nUpgradeTimes; 0 when the row is missing.
    /// </summary>
    public int GetStonePerStar(int nStoneType, int nStoneLevel)
    {
        CSVStone.Item stStoneInfo = GetStoneCSV(nStoneType, nStoneLevel);//宝石升级所需消耗
        if (stStoneInfo == null)
            return 0;
        return stStoneInfo.nUpgradeTimes;
    }

    /// <summary>
    /// First owned card guid with that csv id, found through the card list filter; INVALID_GUID
    /// when there is none.
    /// </summary>
    public int GetCardByCSVID(int nCsvID)
    {
        CardFilterController stController = new CardFilterController();
        CardIdFilter stIDFilter = new CardIdFilter(CardIdFilter.ID_FILTER_TYPE.FT_KEEP);
        stIDFilter.AddId(nCsvID);
        stController.AddFilter(stIDFilter);

        CardListGenerator stCardList = new CardListGenerator();
        stCardList.SetFitlerController(stController);
        List<int> kCardList = new List<int>();
        stCardList.Gen(ref kCardList);

        if (kCardList.Count == 0)
            return INVALID_GUID;
        return kCardList[0];
    }

    /// <summary>
    /// Reads the collection bit at the card's nIndex.
    /// </summary>
    public bool Collected(int nCsvId)
    {
        if (m_kCollectArray == null)
            return false;
        int nIndex = 0;
        CSVCard.Item stCardConfig = CSVCard.Instance().GetItem(nCsvId);
        if (stCardConfig != null)
            nIndex = stCardConfig.nIndex;
        return BitOperator.GetBitFlag(m_kCollectArray, nIndex);
    }

    /// <summary>
    /// Collected bits over the number of CSVCard rows; 120 of 480 gives 0.25.
    /// </summary>
    public float GetCardCollectPercent()
    {
        int nCollect = CollectCount();
        int nTotal = CSVCard.Instance().m_kItems.Count;
        return ((float)nCollect / (float)nTotal);
    }

    /// <summary>
    /// Same counts as GetCardCollectPercent, shown as "collected/total", for example "120/480".
    /// </summary>
    public string GetCardCollectCount()
    {
        int nCollect = CollectCount();
        int nTotal = CSVCard.Instance().m_kItems.Count;
        return nCollect.ToString() + "/" + nTotal.ToString();
    }

    /// <summary>
    /// Counts set bits over the whole array, 8 per byte, not only the bits of cards that are in the
    /// table.
    /// </summary>
    public int CollectCount()
    {
        if (m_kCollectArray == null)
            return 0;
        int nCount = 0;
        int nAllBitCount = m_kCollectArray.Length * 8;
        if (nAllBitCount <= 0)
            return 0;
        for (int i = 0; i < nAllBitCount; i++)
        {
            if (BitOperator.GetBitFlag(m_kCollectArray, i))
                ++nCount;
        }
        return nCount;
    }

    /// <summary>
    /// Builds a new list, so editing it does not change the map.
    /// </summary>
    public List<int> GetAllCardGuid()
    {
        List<int> kGuidList = new List<int>();
        foreach (var pair in m_kCardMap)
        {
            kGuidList.Add(pair.Key);
        }
        return kGuidList;
    }

    //获得所有非赏赐卡的GUID列表
    public List<int> GetAllNormalCardGuid()
    {
        // Keeps cards whose Common() is 0.
        List<int> kGuidList = new List<int>();
        foreach (var pair in m_kCardMap)
        {
            if (pair.Value.Common() == 0)
                kGuidList.Add(pair.Key);
        }
        return kGuidList;
    }
    //内政加成区分武智兵 然后再该调用它的时候 进行加总 这样方便
    //如果武智兵已经汇总的话 它的内存消耗确实太大了 一分钟发一次2560个 
    public int GetRetinueBonusByGuid(int nRetinueGuid, ECardAbility eCardAbility)
    {
        // Bonus a retinue card passes on: its stat without troop bonuses times a factor from
        // quality and advance, plus its awakening retinue bonus. For example, 300 * 0.15 = 45,
        // plus 10 gives 55. Combat power sums the three stats and doubles them.
        if (eCardAbility == ECardAbility.CA_Zhanli)//战力转换
        {
            int nWuli = GetRetinueBonusByGuid(nRetinueGuid, ECardAbility.CA_Wuli);
            int nZhiLi = GetRetinueBonusByGuid(nRetinueGuid, ECardAbility.CA_Zhili);
            int nBing = GetRetinueBonusByGuid(nRetinueGuid, ECardAbility.CA_Bingli);
            return (nWuli + nZhiLi + nBing) * 2;
        }

        int nAbility = 0;
        Dictionary<ECardBonusType, int> kTempInfo = null;

        if (!GetCardAbility(nRetinueGuid, null, eCardAbility, out nAbility, ExceptTroopAbilityBonusType, ref kTempInfo))
            return 0;

        Card kCard = FindOneCard(nRetinueGuid);
        if (kCard == null)
            return 0;

        float fMul = SYSBuduiSystem.GetAdditionWithAdvLevel(kCard.Quality(), kCard.GetAdvancedLevel());

        int nFinalRetinueBonus = (int)(nAbility * fMul);

        //卡牌觉醒加成
        int nJueXingReBonus = 0;
        getCardJuexingRetinueBonus(nRetinueGuid, null, eCardAbility, 0, out nJueXingReBonus);
        nFinalRetinueBonus += nJueXingReBonus;
        return nFinalRetinueBonus;
    }

    /// <summary>
    /// Retinue bonus scaled by the coop percent: 55 * 0.2 gives 11. The result is 0 when the pair
    /// has no coop entry.
    /// </summary>
    public int GetCoopBonusByGuid(int nCommanderGuid, int nRetinueGuid, ECardAbility eCardAbility)
    {
        float nRetinue = GetRetinueBonusByGuid(nRetinueGuid, eCardAbility);

        return (int)(nRetinue * CoopBonusPercent(nCommanderGuid, nRetinueGuid));
    }

    /// <summary>
    /// 获取武将与副将的合作加成
    /// </summary>
    /// <param name="nCommanderGuid"></param>
    /// <param name="nRetinueGuid"></param>
    /// <returns></returns>
    public float CoopBonusPercent(int nCommanderGuid, int nRetinueGuid)
    {
        // Looks in the commander's coop list for an entry whose id equals the retinue's troop id.
        // The loop does not stop, so the last match wins. Returns 0 when either card or the
        // commander's csv row is missing.
        float fCoopBonus = 0.0f;
        Card kCommander = FindOneCard(nCommanderGuid);
        Card kRetinue = FindOneCard(nRetinueGuid);
        if (kCommander == null || kRetinue == null)
        {
            return 0.0f;
        }
        List<CoopInfo> coopInfoList = new List<CoopInfo>();
        coopInfoList = kCommander.GetCoopInfo();
        CSVCard.Item cardInfo = CSVCard.Instance().GetItem(kCommander.GetCsvId());
        if (cardInfo == null)
        {
            return 0.0f;
        }
        foreach (CoopInfo coopInfo in coopInfoList)
        {
            if (kRetinue.TroopID() == coopInfo.nCoopID)
            {
                fCoopBonus = coopInfo.fCoopBonus;
            }
        }
        return fCoopBonus;
    }

    /// <summary>
    /// Name of the first matching coop entry; empty when there is none.
    /// </summary>
    public string CoopName(int nCommanderGuid, int nRetinueGuid)
    {
        Card kCommander = FindOneCard(nCommanderGuid);
        Card kRetinue = FindOneCard(nRetinueGuid);
        if (kCommander == null || kRetinue == null)
        {
            return string.Empty;
        }
        List<CoopInfo> coopInfoList = new List<CoopInfo>();
        coopInfoList = kCommander.GetCoopInfo();
        CSVCard.Item cardInfo = CSVCard.Instance().GetItem(kCommander.GetCsvId());
        if (cardInfo == null)
        {
            return string.Empty;
        }
        foreach (CoopInfo coopInfo in coopInfoList)
        {
            if (kRetinue.TroopID() == coopInfo.nCoopID)
            {
                return coopInfo.strCoopName;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// The smriti response only bumps the PlayerData flag.
    /// </summary>
    void OnRecSmritiCard(int iMsgType, System.IO.MemoryStream kStream)
    {
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_SmritiCard);
    }

    #region smriti

    /// <summary>
    /// Splits a diamond price into reels at 100 diamonds each, rounding up with at least one reel,
    /// and charges diamonds only for what owned reels cannot cover. 250 needs 3 reels: with 3 owned
    /// it costs 3 reels and 0 diamonds, and with 1 owned it costs 1 reel and 150 diamonds.
    /// </summary>
    public void GetSmritiReelDiamond(int nTotalDiamond, out int nReel, out int nDiamond)
    {
        nReel = 0;
        nDiamond = 0;
        int nLeftReelCount = SYSInfoSystem.Instance().GetSmritiReel();//自己剩余的reel数目
        int nNeedReel = 0;
        if (nTotalDiamond <= 100)//最少1个卷轴
        {
            nNeedReel = 1;
            nDiamond = 0;
        }
        else
        {
            //先计算能抵掉的卷轴
            nNeedReel = nTotalDiamond / 100;
            if (nTotalDiamond % 100 > 0) //和卷轴碰撞 还剩零头
            {
                ++nNeedReel;
            }
            nDiamond = 0;
        }
        int nLeftDiamond = 0;//拿卷轴抵掉后所剩余的
        if (nLeftReelCount < nNeedReel)//如果卷轴不够用 剩余的遍历量
        {
            nNeedReel = nLeftReelCount;
            nLeftDiamond = nTotalDiamond - nLeftReelCount * 100;
        }
        nReel = nNeedReel;
        nDiamond = nLeftDiamond;
    }

    #endregion
    #region 获取战将

    /// <summary>
    /// Csv ids of each card table row with this troop id.
    /// </summary>
    public static List<int> GetCsvIDListByTroopID(int nTroopID)
    {
        List<int> kIDList = new List<int>();
        foreach (var kv in CSVCard.Instance().m_kItems)
        {
            if (nTroopID == kv.Value.nTroopID)
            {
                kIDList.Add(kv.Value.id);
            }
        }
        return kIDList;
    }
    /// <summary>
    /// Name prefix for an advance level; empty when the row is missing.
    /// </summary>
    public string GetAdvPrefix(int AdvIndex)
    {
        string Prefix = string.Empty;
        CSVCardAdvanced.Item item = CSVCardAdvanced.Instance().GetItem(AdvIndex);
        if (item != null)
        {
            return item.strPrefix;
        }
        return Prefix;
    }
    #endregion

    #region 宝石
    /// <summary>
    /// Reuses the asset flag, which moves when the stone stock changes.
    /// </summary>
    public int GetStoneDirtyFlag()
    {
        return m_nMyAssetDirtyflag;
    }
    /// <summary>
    /// Stone upgrade request: [guid, stone type] in a GameEvent sent on CS_CARDSTONE_UPGRADE. The
    /// new level or star comes back through a stone card event.
    /// </summary>
    public void SendStoneUpgrade(int nGuid, int nType)
    {
        GameEvent evt = new GameEvent();
        evt.eventtype = (int)ProtocolType.SC_CARDSTONE_UPGRADE_RESPONSE;
        evt.intparam = new List<int>();
        evt.intparam.Add(nGuid);
        evt.intparam.Add(nType);

        Game.Instance().GetNetMsgSender().Send(evt, ProtocolType.CS_CARDSTONE_UPGRADE);
    }
    /// <summary>
    ///  获取当前等级卡牌升级所需要的魂书
    /// </summary>
    /// <param name="nLevel">当前等级</param>
    /// <returns></returns>
    public static int GetUpgCardSoul(int nLevel)
    {
        // Per-level requirement of that level row; 1 when the row is missing.
        CSVCardLevel.Item csv = CSVCardLevel.Instance().GetItem(nLevel);
        if (csv == null)
            return 1;
        return csv.nNeedCardSoul;
    }
    /// <summary>
    /// 获取当前等级卡牌升级所需要的总经验值
    /// </summary>
    /// <param name="nLevel"></param>
    /// <returns></returns>
    public static int GetUpgTotalCardSoul(int nLevel)
    {
        // Cumulative soul total of that level row; 1 when the row is missing.
        CSVCardLevel.Item csv = CSVCardLevel.Instance().GetItem(nLevel);
        if (csv == null)
            return 1;
        return csv.nTotalCardSoul;
    }
    /// <summary>
    /// 根据持有卡牌获取可升级的最高等级(目前用于等级升级二次确认)
    /// </summary>
    /// <param name="nCardSoul"></param>
    /// <returns></returns>
    public static int GetCardSoulMaxLevel(int nCardSoul)
    {
        // Highest level whose cumulative soul total nCardSoul reaches; it walks up while the next
        // level's total is within nCardSoul. With totals of 100 at level 2 and 250 at level 3, 200
        // soul gives 2 and 99 gives 1. It stops at the last level row.
        for (int i = 1; i <= Singleton<SYSCardSystem>.Instance().GetCSVMaxCardLevel(); ++i)
        {
            CSVCardLevel.Item csv = CSVCardLevel.Instance().GetItem(i);
            CSVCardLevel.Item csv2 = CSVCardLevel.Instance().GetItem(i + 1);
            if (csv2 == null)
                return i;
            if (csv == null)
                return 1;
            if (nCardSoul < csv2.nTotalCardSoul)
                return i;
        }
        return 1;
    }
    /// <summary>
    /// Total stones sunk into one slot: the full cost (per-star use times stars per level) of each
    /// level below, plus the current level's per-star use times its stars. With level 1 at 10 x 4
    /// and level 2 at 20 per star with 3 stars: 40 + 60 = 100.
    /// </summary>
    public static bool GetStoneCountByStoneLevel(int nStoneType, int nStoneLevel, int nStoneStar, out int rStoneCount)
    {
        rStoneCount = 0;
        for (int i = 1; i < nStoneLevel; ++i)
        {
            CSVStone.Item csv = Singleton<SYSCardSystem>.Instance().GetStoneCSV(nStoneType, i);
            rStoneCount += csv.nUseStone * csv.nUpgradeTimes;
        }
        // An empty slot (level 0, no table row) holds no stones; CurrentLight and the smriti
        // preview pass every slot.
        if (nStoneLevel <= 0)
            return true;
        CSVStone.Item csv1 = Singleton<SYSCardSystem>.Instance().GetStoneCSV(nStoneType, nStoneLevel);
        rStoneCount += csv1.nUseStone * nStoneStar;
        return true;
    }
    /// <summary>
    /// Inverse of GetStoneCountByStoneLevel. It walks levels from 1, paying each full level while
    /// the stock exceeds it, then converts the rest to whole stars. With 10 stones per star and 4
    /// stars per level, 40 stones give level 2 star 0 because a count equal to a full level rolls
    /// over, 35 give level 1 star 3, and leftovers below one star are dropped. Returns false only
    /// when level 1 has no row.
    /// </summary>
    public static bool GetMaxStoneLevelByStoneCount(int nStoneType, int nStoneCount, out int rStoneLevel, out int rStoneStar)
    {
        rStoneLevel = 0;
        rStoneStar = 0;
        int i = 1;
        CSVStone.Item csv = Singleton<SYSCardSystem>.Instance().GetStoneCSV(nStoneType, i);
        if (csv == null)
            return false;
        while (csv != null)
        {
            int nTemp = csv.nUpgradeTimes * csv.nUseStone;
            if (nStoneCount > nTemp)//大于当前等级全升的 继续自增 到下一级
            {
                nStoneCount -= nTemp;
                ++i;
            }
            else//小于当前等级全升消耗
            {
                // Drops the part below one star before dividing.
                nStoneCount -= (nStoneCount % csv.nUseStone);
                int nTempT = nStoneCount / csv.nUseStone;
                if (nTempT < 4)
                {
                    rStoneLevel = csv.nLevel;
                    rStoneStar = nTempT;
                }
                else
                {
                    rStoneLevel = csv.nLevel + 1;
                    rStoneStar = 0;
                }
                break;
            }
            csv = Singleton<SYSCardSystem>.Instance().GetStoneCSV(nStoneType, i);
        }
       
        return true;
    }
    /// <summary>
    ///  碎化洗练，如果nolight,用默认卡牌原型全部回退并且return true,（隐藏卡牌不让点击）。
    /// </summary>
    /// <param name="kCard"></param>
    /// <param name="nSmritiLevel"></param>
    /// <param name="nDiamond"></param>
    /// <param name="eType"></param>
    /// <returns></returns>
    public static bool GetSmritiNeedDiamond(Card kCard, int nSmritiLevel, out int nDiamond, ECardSmritiType eType = ECardSmritiType.CST_NORMAL)
    {
        // Finds the smriti row matching the card's quality and advance level. Normal smriti reads
        // nNeedDiamond for level 1 and the super price for level 2, stone return prices by the
        // card's light through GetStoneResetCost, and awakening change uses its own column. False
        // when no row fits.
        nDiamond = 0;
        foreach (CSVSmriti.Item kItem in CSVSmriti.Instance().m_kItems.Values)
        {
            if (kItem.nQuality == kCard.Quality() && kItem.nAdvLevel == kCard.GetAdvancedLevel())
            {
                switch (eType)
                {
                    case ECardSmritiType.CST_NORMAL:
                        if (nSmritiLevel == 1)
                        {
                            nDiamond = kItem.nNeedDiamond;
                            return true;
                        }
                        if (nSmritiLevel == 2)
                        {
                            nDiamond = kItem.nSuperNeedDiamond;
                            return true;
                        }
                        // Other levels leave this row and keep scanning, ending false if nothing
                        // else matches.
                        break;
                    case ECardSmritiType.CST_STONE_RETURN:
                        {
                            int nCurrentLight = CurrentLight(kCard);
                            nDiamond = GetStoneResetCost(nCurrentLight);
                            return true;
                        }
                    case ECardSmritiType.CST_JUEXING_CHANGE:
                        nDiamond = kItem.nJueXingNeedDiamond;
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Preview of the input card after smriti. It keeps the input card's identity and takes the
    /// higher level, the higher advance and, per stone slot, the slot holding more stones (ties go
    /// to the output card). Level 30 in and 45 out gives 45. Cards of different quality return
    /// false.
    /// </summary>
    public static bool GetSmritiCard(int nInCardGuid, int nOutCardGuid, int nSmritiLevel, out Card kFinalCard)
    {
        kFinalCard = new Card();
        Card kInCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nInCardGuid);
        Card kOutCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nOutCardGuid);

        if (kInCard.Quality() != kOutCard.Quality())
            return false;
        kFinalCard = kInCard.Clone();

        int inLevel = kInCard.GetLevel();
        int outLevel = kOutCard.GetLevel();
        kFinalCard.SetLevel(inLevel <= outLevel ? outLevel : inLevel);

        int inAdvLevel = kInCard.GetAdvancedLevel();
        int outAdvLevel = kOutCard.GetAdvancedLevel();
        kFinalCard.SetAdvancedLevel(inAdvLevel <= outAdvLevel ? outAdvLevel : inAdvLevel);

        int[] inStoneLevel = new int[(int)ECardStoneType.CST_Max];
        int[] inStoneStar = new int[(int)ECardStoneType.CST_Max];
        int[] outStoneLevel = new int[(int)ECardStoneType.CST_Max];
        int[] outStoneStar = new int[(int)ECardStoneType.CST_Max];
        int[] finalStoneLevel = new int[(int)ECardStoneType.CST_Max];
        int[] finalStoneStar = new int[(int)ECardStoneType.CST_Max];

        for (int key = 0; key < (int)ECardStoneType.CST_Max; ++key)
        {
            inStoneLevel[key] = kInCard.GetStoneLevel(key);
            inStoneStar[key] = kInCard.GetStoneStar(key);
            outStoneLevel[key] = kOutCard.GetStoneLevel(key);
            outStoneStar[key] = kOutCard.GetStoneStar(key);
        }
        for (int key = 0; key < (int)ECardStoneType.CST_Max; ++key)
        {
            int nInStoneCount = 0;
            int nOutStoneCount = 0;
            if (!GetStoneCountByStoneLevel(key, inStoneLevel[key], inStoneStar[key], out nInStoneCount))
                continue;
            if (!GetStoneCountByStoneLevel(key, outStoneLevel[key], outStoneStar[key], out nOutStoneCount))
                continue;
            if (nInStoneCount > nOutStoneCount)
            {
                finalStoneLevel[key] = inStoneLevel[key];
                finalStoneStar[key] = inStoneStar[key];
            }
            else
            {
                finalStoneLevel[key] = outStoneLevel[key];
                finalStoneStar[key] = outStoneStar[key];
            }
        }

        for (int key = 0; key < (int)ECardStoneType.CST_Max; ++key)
        {
            kFinalCard.SetStoneLevel(key, finalStoneLevel[key]);
            kFinalCard.SetStoneStar(key, finalStoneStar[key]);
        }
        return true;
        
    }
    /// <summary>
    /// Counterpart preview for the output card: a clone of it with the lower level and advance and,
    /// per slot, the slot holding fewer stones (ties go to the input card). Level 30 in and 45 out
    /// gives 30. Quality is not compared here.
    /// </summary>
    public static bool GetAssCard(int nInCardGuid, int nOutCardGuid, int nSmritiLevel, out Card kFinalCard)
    {
        kFinalCard = new Card();
        Card kInCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nInCardGuid);
        Card kOutCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nOutCardGuid);

        kFinalCard = kOutCard.Clone();

        int inLevel = kInCard.GetLevel();
        int outLevel = kOutCard.GetLevel();
        kFinalCard.SetLevel(inLevel <= outLevel ? inLevel : outLevel );

        int inAdvLevel = kInCard.GetAdvancedLevel();
        int outAdvLevel = kOutCard.GetAdvancedLevel();
        kFinalCard.SetAdvancedLevel(inAdvLevel <= outAdvLevel ? inAdvLevel : outAdvLevel);

        int[] inStoneLevel = new int[(int)ECardStoneType.CST_Max];
        int[] inStoneStar = new int[(int)ECardStoneType.CST_Max];
        int[] outStoneLevel = new int[(int)ECardStoneType.CST_Max];
        int[] outStoneStar = new int[(int)ECardStoneType.CST_Max];
        int[] finalStoneLevel = new int[(int)ECardStoneType.CST_Max];
        int[] finalStoneStar = new int[(int)ECardStoneType.CST_Max];

        for (int key = 0; key < (int)ECardStoneType.CST_Max; ++key)
        {
            inStoneLevel[key] = kInCard.GetStoneLevel(key);
            inStoneStar[key] = kInCard.GetStoneStar(key);
            outStoneLevel[key] = kOutCard.GetStoneLevel(key);
            outStoneStar[key] = kOutCard.GetStoneStar(key);
        }
        for (int key = 0; key < (int)ECardStoneType.CST_Max; ++key)
        {
            int nInStoneCount = 0;
            int nOutStoneCount = 0;
            if (!GetStoneCountByStoneLevel(key, inStoneLevel[key], inStoneStar[key], out nInStoneCount))
                continue;
            if (!GetStoneCountByStoneLevel(key, outStoneLevel[key], outStoneStar[key], out nOutStoneCount))
                continue;
            if (nInStoneCount > nOutStoneCount)
            {
                finalStoneLevel[key] = outStoneLevel[key];
                finalStoneStar[key] = outStoneStar[key];
            }
            else
            {
                finalStoneLevel[key] = inStoneLevel[key];
                finalStoneStar[key] = inStoneStar[key];
            }
        }
        for (int key = 0; key < (int)ECardStoneType.CST_Max; ++key)
        {
            kFinalCard.SetStoneLevel(key, finalStoneLevel[key]);
            kFinalCard.SetStoneStar(key, finalStoneStar[key]);
        }
        return true;

    }
   
    #endregion

    public int GetExtraRewardAID()
    {
        return m_nExtraRewardAID;
    }

    /// <summary>
    /// Csv id of the first table row whose parent is nParentID, in table enumeration order; 0 when
    /// there is none.
    /// </summary>
    public int GetOneTargetCardId(int nParentID)
    {
        int targetCardId = 0;

        foreach (var kv in CSVCard.Instance().m_kItems)
        {
            CSVCard.Item item = kv.Value;
            if (item.nParentID == nParentID)
            {
                targetCardId = item.id;
                return targetCardId;
            }
        }

        return targetCardId;
    }
    /// <summary>
    /// Display name for qualities 1 to 5 through ECardQuality; empty otherwise.
    /// </summary>
    public string GetCardQualityName(int nQuality)
    {
        switch ((ECardQuality)nQuality)
        {
            case ECardQuality.CQ_White:
                return ConstString.CardQualityWhite;
            case ECardQuality.CQ_Black:
                return ConstString.CardQualityBlack;
            case ECardQuality.CQ_Silver:
                return ConstString.CardQualitySilver;
            case ECardQuality.CQ_Gold:
                return ConstString.CardQualityGold;
            case ECardQuality.CQ_Diamond:
                return ConstString.CardQualityDiamond;
        }
        return string.Empty;
    }
    #region AdvStar战将升星


    /// <summary>
    /// Csv ids of gold-quality rows that have a parent id, filled by Init.
    /// </summary>
    private List<int> kAdvStarGold = new List<int>();
    private void InitAdvStarGoldCardList()
    {
        foreach (var kv in CSVCard.Instance().m_kItems)
        {
            CSVCard.Item item = kv.Value;
            if (item.nQuality == (int)ECardQuality.CQ_Gold && item.nParentID != 0)
            {
                kAdvStarGold.Add(item.id);
            }
        }
    }
    /// <summary>
    /// Csv ids of diamond-quality rows that have a parent id.
    /// </summary>
    private List<int> kAdvStarDiamond = new List<int>();
    private void InitAdvStarDiamondCardList()
    {
        foreach (var kv in CSVCard.Instance().m_kItems)
        {
            CSVCard.Item item = kv.Value;
            if (item.nQuality == (int)ECardQuality.CQ_Diamond && item.nParentID != 0)
            {
                kAdvStarDiamond.Add(item.id);
            }
        }
    }
    /// <summary>
    /// Returns the cached list itself for gold or diamond, so a caller's changes alter the cache.
    /// Other qualities get a new empty list.
    /// </summary>
    public List<int> GetAdvStarCardListByQuality(ECardQuality eType)
    {
        List<int> kList = new List<int>();
        switch (eType)
        {
            case ECardQuality.CQ_Gold:
                kList = kAdvStarGold;
                break;
            case ECardQuality.CQ_Diamond:
                kList = kAdvStarDiamond;
                break;
        }
        return kList;
    }

    /// <summary>
    /// Parent ids of gold rows that have a parent. Duplicates are kept when two gold rows share a
    /// parent.
    /// </summary>
    List<int> kCanAdvStarSilver = new List<int>();
    private void InitCardAdvStarSilverCard()
    {
        foreach (var kv in CSVCard.Instance().m_kItems)
        {
            CSVCard.Item item = kv.Value;
            //如果品质为 4 和nparentId有值 就返回id，这个id就是可以 进阶战将，返回parentId
            if (item.nQuality == (int)ECardQuality.CQ_Gold && item.nParentID != 0)
            {
                kCanAdvStarSilver.Add(item.nParentID);
            }
        }
    }
    /// <summary>
    /// Parent ids of diamond rows that have a parent.
    /// </summary>
    List<int> kCanAdvStarGold = new List<int>();
    private void InitCardAdvStarGoldCard()
    {
        foreach (var kv in CSVCard.Instance().m_kItems)
        {
            CSVCard.Item item = kv.Value;
            //如果品质为 5 和nparentId有值 就返回id，这个id就是可以 进阶战将，返回parentId
            if (item.nQuality == (int)ECardQuality.CQ_Diamond && item.nParentID != 0)
            {
                kCanAdvStarGold.Add(item.nParentID);
            }
        }
    }

    /// <summary>
    /// Silver maps to the parents of gold rows, and gold to the parents of diamond rows. The cached
    /// lists are returned directly.
    /// </summary>
    public List<int> GetCanAdvStarCardListByQuality(ECardQuality eType)
    {
        List<int> kList = new List<int>();
        switch (eType)
        {
            case ECardQuality.CQ_Silver:
                kList = kCanAdvStarSilver;
                break;
            case ECardQuality.CQ_Gold:
                kList = kCanAdvStarGold;
                break;
        }
        return kList;
    }

    #endregion

    #region challengeCardList

    //获得所有可以作为素材的卡牌
    List<int> kChallengeCardList = new List<int>();
    /// <summary>
    /// Distinct nonzero card ids from the challenge table.
    /// </summary>
    private void InitChallengeCardList()
    {
        foreach (var kv in CSVChallenge.Instance().m_kItems)
        {
            CSVChallenge.Item item = kv.Value;
            if (!kChallengeCardList.Contains(item.nCardID) && item.nCardID != 0)
                kChallengeCardList.Add(item.nCardID);
        }
    }
    /// <summary>
    /// 所有可作为资质卡的csvid列表
    /// </summary>
    /// <returns></returns>
    public List<int> GetAllMeterialCardList()
    {
        // The cached list itself, filled by InitChallengeCardList.
        return kChallengeCardList;
    }
    //获得可以挑战金卡的
    List<int> kCanChallengeGoldCard = new List<int>();
    /// <summary>
    /// Gold rows whose material id appears in the challenge list; needs InitChallengeCardList to
    /// have run.
    /// </summary>
    private void InitChallengeGoldCardList()
    {
        foreach (var kv in CSVCard.Instance().m_kItems)
        {
            CSVCard.Item item = kv.Value;
            if (kChallengeCardList.Contains(item.nMaterialID) && item.nQuality == (int)ECardQuality.CQ_Gold)
            {
                kCanChallengeGoldCard.Add(item.id);
            }
        }
    }
    //获得可以挑战钻卡的
    List<int> kCanChallengeDiamondCard = new List<int>();
    /// <summary>
    /// Diamond rows whose material id is a challenge card, skipping rows listed in CSVCardSpecial.
    /// </summary>
    private void InitChallengeDiamondCardList()
    {
        foreach (var kv in CSVCard.Instance().m_kItems)
        {
            CSVCard.Item item = kv.Value;
            CSVCardSpecial.Item Special = CSVCardSpecial.Instance().GetItem(item.id);
            if (Special != null)
                continue;
            if (kChallengeCardList.Contains(item.nMaterialID) && item.nQuality == (int)ECardQuality.CQ_Diamond)
            {
                kCanChallengeDiamondCard.Add(item.id);
            }
        }
    }
    public List<int> GetChallengeCardListByQuality(ECardQuality eType)
    {
        List<int> kList = new List<int>();
        switch (eType)
        {
            case ECardQuality.CQ_Gold:
                kList = kCanChallengeGoldCard;
                break;
            case ECardQuality.CQ_Diamond:
                kList = kCanChallengeDiamondCard;
                break;
        }
        return kList;
    }

    #endregion

    //从CSVStone.catsv里获取
    List<string> kStoneName = new List<string>();
    /// <summary>
    /// Distinct stone names in table enumeration order; GetStoneName indexes into this order.
    /// </summary>
    private void InitStoneName()
    {
        foreach (var kv in CSVStone.Instance().m_kItems)
        {
            CSVStone.Item item = kv.Value;
            if (!kStoneName.Contains(item.strName))
                kStoneName.Add(item.strName);
        }
    }

    /// <summary>
    /// Empty for an index past the end.
    /// </summary>
    public string GetStoneName(int index)
    {
        if (index >= kStoneName.Count) return string.Empty;
        return kStoneName[index];
    }

    List<int> kDiamondCard = new List<int>();
    /// <summary>
    /// Distinct csv ids of diamond-quality rows.
    /// </summary>
    private void InitDiamondCard()
    {
        foreach (var kv in CSVCard.Instance().m_kItems)
        {
            CSVCard.Item item = kv.Value;
            if (!kDiamondCard.Contains(item.id) && item.nQuality == (int)ECardQuality.CQ_Diamond)
                kDiamondCard.Add(item.id);
        }
    }

    public List<int> GetDiamondCard()
    {
        return kDiamondCard;
    }

    public int GetMaxCardLevel()
    {
        return PlayerData.Instance().GetIndexLimitValue(1);
    }

    /// <summary>
    /// Csv id of the first row whose parent is CsvId, or INVALID_GUID. Same search as
    /// GetOneTargetCardId, with a different value for a miss.
    /// </summary>
    public int GetCardAdvStarCSVID(int CsvId)
    {
        foreach (var kv in CSVCard.Instance().m_kItems)
        {
            CSVCard.Item item = kv.Value;
            //如果品质为 5 和nparentId有值 就返回id，这个id就是可以 进阶战将，返回parentId
            if (item.nParentID == CsvId)
            {
                return item.id;
            }
        }
        return INVALID_GUID;
    }

    //当使用这个方法时，已经确定一定是要获取副将的技能类别
    public int GetPassiveSkillBigType(int nId)
    {
        // Ten listed passive ids map to ECPT_Continue, and any other id maps to ECPT_None.
        switch (nId)
        {
            case (int)ECardPassiveSkill.ECPS_ChongFan:
            case (int)ECardPassiveSkill.ECPS_ChengQing:
            case (int)ECardPassiveSkill.ECPS_KuangHong:
            case (int)ECardPassiveSkill.ECPS_JueJing:
            case (int)ECardPassiveSkill.ECPS_ZhiLiao:
            case (int)ECardPassiveSkill.ECPS_ChongLiao:
            case (int)ECardPassiveSkill.ECPS_KuangCao:
            case (int)ECardPassiveSkill.ECPS_YouKe:
            case (int)ECardPassiveSkill.ECPS_NiMing:
            case (int)ECardPassiveSkill.ECPS_HuanZhu:
                return (int)ECardPassiveSkillType.ECPT_Continue;
        }
        return (int)ECardPassiveSkillType.ECPT_None;

    }


    /// <summary>
    /// Texture path for the card's military type; training's advanced tech type takes precedence
    /// over the table type. Type 2 gives "UI/BigCard/icon_miliType2_Tex". Empty when the card or
    /// its row is missing.
    /// </summary>
    public string GetMiliTypeIcon(int nGuid)
    {
        int nMiliType;
        string strTextureName1 = "UI/BigCard/icon_miliType";
        TrainingCardData kTrain = Singleton<SysTrainingWarrior>.Instance().GetTrainingCardData(nGuid);
        if (kTrain != null)
        {
            nMiliType = Singleton<SysTrainingWarrior>.Instance().GetCardTrainingAdvTechType(nGuid);
        }
        else
        {
            Card kCard = FindOneCard(nGuid);
            if (kCard == null)
                return string.Empty;

            CSVCard.Item kCSVItem = CSVCard.Instance().GetItem(kCard.GetCsvId());
            if (kCSVItem == null)
                return string.Empty;
            nMiliType = kCSVItem.nMiliType;

        }
        return strTextureName1 + nMiliType + "_Tex";
    }
    //卡牌的归属
    public string GetCountryIcon(int nCSVId)
    {
        // Texture path built the same way from the table's country value; empty for an unknown csv
        // id.
        CSVCard.Item cardInfo = CSVCard.Instance().GetItem(nCSVId);
        if (cardInfo == null)
            return string.Empty;
        string strTextureName2 = "UI/BigCard/icon_countryIcon";
        return strTextureName2 + cardInfo.nCountry + "_Tex";
    }
    //镶嵌条件
    public bool CanInsetStone(int nGuid)
    {
        // Diamond cards need a level above 0; others need level STONE_LEVEL_LIMIT (10) or more.
        // False for an unknown guid.
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
        if (kCard == null)
            return false;
        int nQuality = kCard.Quality();
        if (nQuality == (int)ECardQuality.CQ_Diamond)//钻卡 默认0级以上即可以
        {
            return (kCard.GetLevel() > 0);
        }
        else
        {
            return (kCard.GetLevel() >= STONE_LEVEL_LIMIT);
        }
    }
    //等阶条件
    public bool CanAdvance(int nGuid)
    {
        // Non-diamond cards can advance while below advance level 3; diamond cards cannot.
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
        if (kCard == null)
            return false;
        int nQuality = kCard.Quality();
        if (nQuality == (int)ECardQuality.CQ_Diamond)//钻卡不能等阶
        {
            return false;
        }
        else
        {
            return (kCard.GetAdvancedLevel() < 3);
        }
    }

    //resource ,get Item
    public bool GetCardAttrs(int iCardID, List<int> arrPassiveSkills)
    {
        // Appends the row's positive passive skill ids to arrPassiveSkills without clearing it.
        // False for an unknown csv id.
        CSVCard.Item item = CSVCard.Instance().GetItem(iCardID);
        if (item == null)
        {
            return false;
        }
        if (item.nPassiveSkill1 > 0)
        {
            arrPassiveSkills.Add(item.nPassiveSkill1);
        }
        if (item.nPassiveSkill2 > 0)
        {
            arrPassiveSkills.Add(item.nPassiveSkill2);
        }
        if (item.nPassiveSkill3 > 0)
        {
            arrPassiveSkills.Add(item.nPassiveSkill3);
        }
        return true;
    }


    /// <summary>
    /// Level a non-diamond card needs before CanInsetStone allows stones.
    /// </summary>
    public static readonly int STONE_LEVEL_LIMIT = 10; // 宝石等级限制
    /// <summary>
    /// Minimum number of attribute entries SetFakeCard needs before it sums stats.
    /// </summary>
    public static readonly int CARD_ATTR_COUNT = 6; // 卡牌属性数量;

    //点亮等级,宝石断层领悟属性加成。
    public static int LightLevel(Card kCard)
    {
        // Light tier 0 to 4 from CurrentLight against the thresholds 120, 300, 560 and 824: light
        // 300 gives 2, 823 gives 3, and 824 gives 4.
        if (CurrentLight(kCard)>= SYSCardSystem.lightLevelPinkLimit)
        {
            return 4;
        }
        else if (CurrentLight(kCard) >= SYSCardSystem.lightLevelBlueLimit)
        {
            return 3;
        }
        else if (CurrentLight(kCard) >= SYSCardSystem.lightLevelPurpleLimit)
        {
            return 2;
        }
        else if (CurrentLight(kCard) >= SYSCardSystem.lightLevelBlackLimit)
        {
            return 1;
        }
        else if (CurrentLight(kCard)>= 0)//0level
        {
            return 0;
        }
        return 0;
    }
    /// 下一等级上限(不显示或者等级满级，满级看return0)
    public static int NextLightLimit(Card kCard)
    {
        // Next threshold to reach: light 300 gives 560. Returns 0 at or above 824 or for a null
        // card.
        if (kCard == null)
        {
            return 0;
        }
       
        if (CurrentLight(kCard) >= SYSCardSystem.lightLevelPinkLimit)//满级
        {
            return 0;//粉
        }
        else if (CurrentLight(kCard) >= SYSCardSystem.lightLevelBlueLimit)
        {
            return lightLevelPinkLimit;
        }
        else if (CurrentLight(kCard) >= SYSCardSystem.lightLevelPurpleLimit)
        {
            return lightLevelBlueLimit;
        }
        else if (CurrentLight(kCard) >= SYSCardSystem.lightLevelBlackLimit)
        {
            return lightLevelPurpleLimit;
        }
        else if (CurrentLight(kCard) >= 0)
        {
            return lightLevelBlackLimit;
        }
        return 0;
    }
    /// 当前点亮值
    public static int CurrentLight(Card kCard)
    {
        // Light is the total stone count across all slots, so it grows with each stone spent; a
        // null card gives 0.
        int nLevel = 0;

        if (kCard != null)
        {
            for (int i = 0; i < (int)ECardStoneType.CST_Max; ++i)
            {
                int nStoneLevel = kCard.GetStoneLevel(i);
                int nStoneStar = kCard.GetStoneStar(i);
                int nCount = 0;

                GetStoneCountByStoneLevel(i, nStoneLevel, nStoneStar, out nCount);
                nLevel += nCount;
            }
        }
        return nLevel;
    }
    #region 解析服务器消息返回成为客户端格式

    //resource
    public static Card ParseOneCardFromProto(OneCard kOneCard)
    {
        // Builds a Card from a proto card the same way refreshData does, without storing it.
        Card kCard = new Card(kOneCard.cardID, kOneCard.caredLevel,
                                           kOneCard.cardAdvLevel, kOneCard.arrStoneLevel.ToArray(),
                                           kOneCard.arrStoneStar.ToArray(), kOneCard.locked);
        kCard.SetJuexingInfo(kOneCard.juexingActive, kOneCard.juexingExp, kOneCard.juexingTalent);
        return kCard;
    }
    #endregion

    //resource
    public string GetPassiveSkillName(int nSkillID)
    {
        // Empty for an unknown skill id.
        string strSkillName = string.Empty;
        CSVPassiveSkill.Item kSkill = CSVPassiveSkill.Instance().GetItem(nSkillID);
        if (kSkill == null)
        {
            return strSkillName;
        }
        strSkillName = kSkill.strName;
        return strSkillName;
    }
    //resource
    public List<int> GetCardCSVIDByChild(int nParentID, int nOwnID)
    {
        // Csv ids sharing a parent, excluding nOwnID itself.
        List<int> kCardList = new List<int>();
        foreach (var kv in CSVCard.Instance().m_kItems)
        {
            CSVCard.Item item = kv.Value;
            if (item.nParentID == nParentID && item.id != nOwnID)
                kCardList.Add(item.id);
        }
        return kCardList;
    }
    //resource
    public List<int> GetAdvanceCardByParentId(int nParent)
    {
        // All csv ids whose parent is nParent.
        List<int> kCardList = new List<int>();
        foreach (var kv in CSVCard.Instance().m_kItems)
        {
            CSVCard.Item item = kv.Value;
            if (item.nParentID == nParent)
                kCardList.Add(item.id);
        }
        return kCardList;
    }
    /// <summary>
    /// 获取所有珍宝GUID列表
    /// </summary>
    /// <returns></returns>
    public List<int> GetAllRichCardGuid()
    {
        // Guids of owned cards whose card type is ECS_Special.
        List<int> kRichCard = new List<int>();
        List<int> AllCardGuid = GetAllCardGuid();
        if (AllCardGuid == null || AllCardGuid.Count < 1)
            return kRichCard;
        for (int i = 0; i < AllCardGuid.Count; ++i)
        {
            Card card = this.FindOneCard(AllCardGuid[i]);
            //为珍宝 并且能进行觉醒
            if (card.GetCardType() == (int)ECardStyle.ECS_Special)
            {
                kRichCard.Add(AllCardGuid[i]);
            }
        }
        return kRichCard;
    }

    /// <summary>
    /// Fills a SingleCard snapshot of an owned card: ids, levels, training type, awakening, and
    /// seven CardAttr entries that split each stat by source. An unknown guid leaves a default
    /// SingleCard.
    /// </summary>
    public void SetSingleCard(int nGuid, out SingleCard sigCard)
    {
        sigCard = new SingleCard();
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
        if (kCard == null)
            return;
        sigCard.cardID = kCard.GetCsvId();
        sigCard.caredLevel = kCard.GetLevel();
        sigCard.cardAdvLevel = kCard.GetAdvancedLevel();
        sigCard.cardMiliType = Singleton<SysTrainingWarrior>.Instance().GetCardTrainingAdvTechType(nGuid);
        sigCard.cardActive = kCard.GetJueXingActive();
        sigCard.cardJueXingExp = kCard.GetJueXingExp();
        CardAttr kBaseAtt = new CardAttr();
        CardAttr kTroopAtt = new CardAttr();
        CardAttr kTechAtt = new CardAttr();
        CardAttr kStoneAtt = new CardAttr();
        CardAttr kWeaponAtt = new CardAttr();
        CardAttr kTrainAtt = new CardAttr();
        CardAttr kJuexingAtt = new CardAttr();

        Dictionary<ECardBonusType, int> kRealInfo = new Dictionary<ECardBonusType, int>();
        int nFinalWuli = 0;
        int nTechWuli = 0;
        int nTroopWuli = 0;
        int nCoopWuli = 0;
        int nStoneWuli = 0;
        int nWeaponWuli = 0;
        int nTrain = 0;
        int nJuexing = 0;

        // Full bonus set. kRealInfo receives the amount per source and is cleared by each call, so
        // it is read right after each one.
        Singleton<SYSCardSystem>.Instance().GetCardAbility(nGuid, null, ECardAbility.CA_Wuli, out nFinalWuli, null,
            ref kRealInfo);
        nTechWuli = !kRealInfo.ContainsKey(ECardBonusType.CBT_Tech) ? 0 : kRealInfo[ECardBonusType.CBT_Tech];
        nTroopWuli = !kRealInfo.ContainsKey(ECardBonusType.CBT_Retinue) ? 0 : kRealInfo[ECardBonusType.CBT_Retinue];
        nCoopWuli = !kRealInfo.ContainsKey(ECardBonusType.CBT_Coop) ? 0 : kRealInfo[ECardBonusType.CBT_Coop];
        nStoneWuli = !kRealInfo.ContainsKey(ECardBonusType.CBT_Stone) ? 0 : kRealInfo[ECardBonusType.CBT_Stone];
        nWeaponWuli = !kRealInfo.ContainsKey(ECardBonusType.CBT_MagicWeapon) ? 0 : kRealInfo[ECardBonusType.CBT_MagicWeapon];
        nTrain = !kRealInfo.ContainsKey(ECardBonusType.CBT_Training) ? 0 : kRealInfo[ECardBonusType.CBT_Training];
        nJuexing = !kRealInfo.ContainsKey(ECardBonusType.CBT_Juexing) ? 0 : kRealInfo[ECardBonusType.CBT_Juexing];
        // The base part is what is left after removing the listed sources, so it includes level
        // and advance growth. Final 500 with tech 40 and stones 60 gives base 400.
        kBaseAtt.iWuli = nFinalWuli - (nTechWuli + nTroopWuli + nCoopWuli + nStoneWuli + nWeaponWuli + nTrain + nJuexing);

        kTroopAtt.iWuli = nTroopWuli + nCoopWuli;
        kTechAtt.iWuli = nTechWuli;
        kStoneAtt.iWuli = nStoneWuli;
        kWeaponAtt.iWuli = nWeaponWuli;
        kTrainAtt.iWuli = nTrain;
        kJuexingAtt.iWuli = nJuexing;

        int nFinalZhili = 0;
        int nTechZhili = 0;
        int nTroopZhili = 0;
        int nCoopZhili = 0;
        int nStoneZhili = 0;
        int nWeaponZhili = 0;
        int nTrainZhili = 0;
        int nJuexingZhili = 0;
        Singleton<SYSCardSystem>.Instance().GetCardAbility(nGuid, null, ECardAbility.CA_Zhili, out nFinalZhili, null,
            ref kRealInfo);
        nTechZhili = !kRealInfo.ContainsKey(ECardBonusType.CBT_Tech) ? 0 : kRealInfo[ECardBonusType.CBT_Tech];
        nTroopZhili = !kRealInfo.ContainsKey(ECardBonusType.CBT_Retinue) ? 0 : kRealInfo[ECardBonusType.CBT_Retinue];
        nCoopZhili = !kRealInfo.ContainsKey(ECardBonusType.CBT_Coop) ? 0 : kRealInfo[ECardBonusType.CBT_Coop];
        nStoneZhili = !kRealInfo.ContainsKey(ECardBonusType.CBT_Stone) ? 0 : kRealInfo[ECardBonusType.CBT_Stone];
        nWeaponZhili = !kRealInfo.ContainsKey(ECardBonusType.CBT_MagicWeapon) ? 0 : kRealInfo[ECardBonusType.CBT_MagicWeapon];
        nTrainZhili = !kRealInfo.ContainsKey(ECardBonusType.CBT_Training) ? 0 : kRealInfo[ECardBonusType.CBT_Training];
        nJuexingZhili = !kRealInfo.ContainsKey(ECardBonusType.CBT_Juexing) ? 0 : kRealInfo[ECardBonusType.CBT_Juexing];
        kBaseAtt.iZhili = nFinalZhili - (nTechZhili + nTroopZhili + nCoopZhili + nStoneZhili + nWeaponZhili + nTrainZhili + nJuexingZhili);
        kTroopAtt.iZhili = nTroopZhili + nCoopZhili;
        kTechAtt.iZhili = nTechZhili;
        kStoneAtt.iZhili = nStoneZhili;
        kWeaponAtt.iZhili = nWeaponZhili;
        kTrainAtt.iZhili = nTrainZhili;
        kJuexingAtt.iZhili = nJuexingZhili;

        int nFinalBing = 0;
        int nTechBing = 0;
        int nTroopBing = 0;
        int nCoopBing = 0;
        int nStoneBing = 0;
        int nWeaponBing = 0;
        int nTrainBing = 0;
        int nJuexingBing = 0;
        Singleton<SYSCardSystem>.Instance().GetCardAbility(nGuid, null, ECardAbility.CA_Bingli, out nFinalBing, null,
            ref kRealInfo);
        nTechBing = !kRealInfo.ContainsKey(ECardBonusType.CBT_Tech) ? 0 : kRealInfo[ECardBonusType.CBT_Tech];
        nTroopBing = !kRealInfo.ContainsKey(ECardBonusType.CBT_Retinue) ? 0 : kRealInfo[ECardBonusType.CBT_Retinue];
        nCoopBing = !kRealInfo.ContainsKey(ECardBonusType.CBT_Coop) ? 0 : kRealInfo[ECardBonusType.CBT_Coop];
        nStoneBing = !kRealInfo.ContainsKey(ECardBonusType.CBT_Stone) ? 0 : kRealInfo[ECardBonusType.CBT_Stone];
        nWeaponBing = !kRealInfo.ContainsKey(ECardBonusType.CBT_MagicWeapon) ? 0 : kRealInfo[ECardBonusType.CBT_MagicWeapon];
        nTrainBing = !kRealInfo.ContainsKey(ECardBonusType.CBT_Training) ? 0 : kRealInfo[ECardBonusType.CBT_Training];
        nJuexingBing = !kRealInfo.ContainsKey(ECardBonusType.CBT_Juexing) ? 0 : kRealInfo[ECardBonusType.CBT_Juexing];
        kBaseAtt.iBingli = nFinalBing - (nTechBing + nTroopBing + nCoopBing + nStoneBing + nWeaponBing + nTrainBing + nJuexingBing);
        kTroopAtt.iBingli = nTroopBing + nCoopBing;
        kTechAtt.iBingli = nTechBing;
        kStoneAtt.iBingli = nStoneBing;
        kWeaponAtt.iBingli = nWeaponBing;
        kTrainAtt.iBingli = nTrainBing;
        kJuexingAtt.iBingli = nJuexingBing;

        // Entry order: base, tech, troop (retinue plus coop), stone, weapon, training, awakening.
        // SetFakeCard sums all of them back.
        sigCard.iBaseAtt = new List<CardAttr>();
        sigCard.iBaseAtt.Add(kBaseAtt);
        sigCard.iBaseAtt.Add(kTechAtt);
        sigCard.iBaseAtt.Add(kTroopAtt);
        sigCard.iBaseAtt.Add(kStoneAtt);
        sigCard.iBaseAtt.Add(kWeaponAtt);
        sigCard.iBaseAtt.Add(kTrainAtt);
        sigCard.iBaseAtt.Add(kJuexingAtt);
        // Weapon data is attached only when the card sits in a troop that has a weapon.
        SCDataTroops.OneTroop kOneTroop = SYSBuduiSystem.GetOneTroop(nGuid);

        if (kOneTroop != null)
        {
            MagicWeapon kWeapon = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(kOneTroop.magicweaponguid);
            if (kWeapon != null)
            {
                sigCard.iWeapon = Singleton<SYSMagicWeapon>.Instance().FillWeaponProto(kWeapon);
            }

        }
    }
    //resource 卡牌类构造单张用于模拟图鉴查看
    public Card SetFakeCard(SingleCard kSingleCard)
    {
        // Rebuilds a display Card from a SingleCard; its stats are the sums over all attribute
        // entries, so base 400, tech 40 and stone 60 give wuli 500. With fewer than
        // CARD_ATTR_COUNT entries, only csv id, advance and level are set.
        Card FakeCard = new Card();
        FakeCard.SetCsvId(kSingleCard.cardID);
        FakeCard.SetAdvancedLevel(kSingleCard.cardAdvLevel);
        FakeCard.SetLevel(kSingleCard.caredLevel);
        if (kSingleCard.iBaseAtt.Count < CARD_ATTR_COUNT)
            return FakeCard;
        int nWuli = 0;
        int nZhili = 0;
        int nBing = 0;

        for (int i = 0; i < kSingleCard.iBaseAtt.Count; ++i)
        {
            nWuli += kSingleCard.iBaseAtt[i].iWuli;
            nZhili += kSingleCard.iBaseAtt[i].iZhili;
            nBing += kSingleCard.iBaseAtt[i].iBingli;
        }
        FakeCard.SetWuli(nWuli);
        FakeCard.SetZhili(nZhili);
        FakeCard.SetBingli(nBing);
        FakeCard.SetMiliType(kSingleCard.cardMiliType);
        FakeCard.SetJueXingActive(kSingleCard.cardActive);
        FakeCard.SetJueXingExp(kSingleCard.cardJueXingExp);
        return FakeCard;
    }
    //resource 获取卡牌和宝具加成后的被动技能
    public List<int> GetFakeCardPassiveSkill(Card kCard, MagicWeapon kWeapon)
    {
        // Passive skills of a card as changed by a weapon. Skills become a type-to-level map;
        // weapon ultra attributes raise a type to the weapon's level when higher, or add it; the
        // formula bonus adds levels to an existing type; then the map is turned back into skill
        // ids. Type 3 at level 2 with weapon level 4 and a bonus of 1 ends at 5. Without a weapon,
        // the card's list is returned as is.
        List<int> kSkillList = new List<int>();
        kCard.PassiveSkillIDS(kSkillList);
        if (kWeapon != null)
        {
            Dictionary<int, int> kSkillType = new Dictionary<int, int>();
            for (int i = 0; i < kSkillList.Count; ++i)
            {
                CSVPassiveSkill.Item item = CSVPassiveSkill.Instance().GetItem(kSkillList[i]);
                if (item != null)
                {
                    // A later skill of the same type overwrites the earlier level.
                    kSkillType[item.nType] = item.nLevel;
                }
            }
            int[] nAttrLevel;
            Singleton<SYSMagicWeapon>.Instance().CalcWeaponAttrLev(kWeapon, out nAttrLevel);
            for (int i = 0; i < MagicWeapon.MW_ATTR_MAX; ++i)//普通加成
            {
                if (kWeapon.GetUltraAttr(i) != MagicWeapon.MW_INVALID_ATTR_TYPE)
                {
                    if (kSkillType.ContainsKey(kWeapon.GetUltraAttr(i)))
                    {
                        if (kSkillType[kWeapon.GetUltraAttr(i)] < nAttrLevel[i])
                        {
                            kSkillType[kWeapon.GetUltraAttr(i)] = nAttrLevel[i];
                        }
                    }
                    else
                    {
                        kSkillType.Add(kWeapon.GetUltraAttr(i), nAttrLevel[i]);
                    }
                }
            }
            float fAddPercent = 0;
            int nAddType = 0;
            int nAddAttr = 0;
            if (Singleton<SYSMagicWeapon>.Instance().GetAddAttrsWithOutEnhance(kCard.GetCsvId(), kWeapon.FormulaID, out fAddPercent, out nAddType, out nAddAttr))//圆满加成
            {
                if (nAddType >= 0 && kSkillType.ContainsKey(nAddType))
                {
                    kSkillType[nAddType] = kSkillType[nAddType] + nAddAttr;
                }
            }
            // Only skills whose looked-up row has nPassive 1 are kept.
            kSkillList.Clear();
            foreach (int key in kSkillType.Keys)
            {
                CSVPassiveSkill.Item item= Singleton<SYSMagicWeapon>.Instance().GetSkill(key, kSkillType[key]);//技能改进的分数索引
                if (item != null && item.nPassive == 1)
                {
                    kSkillList.Add(item.id);
                }
            }
        }
        return kSkillList;
    }
    //resource
    public SingleCard GetNewSingleCard(int nCardID)
    {
        // Template snapshot of a csv card at the table's top level, with advance 3 below quality 5
        // and advance 0 for quality 5. The base stat is the table value, plus the advance bonus on
        // that value, plus level growth: force 100, ratio 0.3 and level 60 at 2 per level give 100
        // + 30 + 118 = 248.
        CSVCard.Item card = CSVCard.Instance().GetItem(nCardID);
        if (card == null)
            return null;
        int nLevel = GetCSVMaxCardLevel();
        int nAdvLevel = 0;
        if (card.nQuality < 5)
        {
            nAdvLevel = 3;
        }else{
            nAdvLevel = 0;
        }
        SingleCard singleCard = new SingleCard();
        singleCard.cardID = nCardID;
        singleCard.cardAdvLevel = nAdvLevel;
        singleCard.caredLevel = nLevel;
        Card tempCard = new Card();
        tempCard.SetCsvId(nCardID);
        tempCard.SetLevel(nLevel);
        tempCard.SetAdvancedLevel(nAdvLevel);
        singleCard.iBaseAtt = new List<CardAttr>();
        CardAttr kBaseCardAttr = new CardAttr();
        kBaseCardAttr.iWuli = card.fForce + GetCardAdvAttr(card.fForce, tempCard.Quality(), nAdvLevel) + GetCardlevelAttr(ECardAbility.CA_Wuli, tempCard.Style(), nLevel);
        kBaseCardAttr.iZhili = card.fIntelligence + GetCardAdvAttr(card.fIntelligence, tempCard.Quality(), nAdvLevel) + GetCardlevelAttr(ECardAbility.CA_Zhili, tempCard.Style(), nLevel);
        kBaseCardAttr.iBingli = card.fTroops + GetCardAdvAttr(card.fTroops, tempCard.Quality(), nAdvLevel) + GetCardlevelAttr(ECardAbility.CA_Bingli, tempCard.Style(), nLevel);
        singleCard.iBaseAtt.Add(kBaseCardAttr);
        // Pads with empty entries up to MAX_ATTR_TYPE_COUNT, so the list has seven entries like
        // SetSingleCard's.
        for (int i = 1; i < MAX_ATTR_TYPE_COUNT; ++i)
        {
            CardAttr kCardAttr = new CardAttr();
            singleCard.iBaseAtt.Add(kCardAttr);
        }
        singleCard.cardMiliType = card.nMiliType;
        return singleCard;
    }
    //resource
    public int GetCardAdvAttr(int nCurrentAbility, int nQuality, int nAdvLevel)
    {
        // Advance ratio bonus for given values, using the same columns as getCardAdvancedBonus; 0
        // for a missing row or a quality outside 1 to 5.
        int nRealBonus = 0;
        CSVCardAdvanced.Item stAdvInfo = CSVCardAdvanced.Instance().GetItem(nAdvLevel);
        if (stAdvInfo != null)
        {
            if (nQuality == 1)
            {
                nRealBonus = (int)(nCurrentAbility * stAdvInfo.fGAbility);
            }
            else if (nQuality == 2)
            {
                nRealBonus = (int)(nCurrentAbility * stAdvInfo.fBAbility);
            }
            else if (nQuality == 3)
            {
                nRealBonus = (int)(nCurrentAbility * stAdvInfo.fVAbility);
            }
            else if (nQuality == 4)
            {
                nRealBonus = (int)(nCurrentAbility * stAdvInfo.fOAbility);
            }
            else if (nQuality == 5)
            {
                nRealBonus = (int)(nCurrentAbility * stAdvInfo.fDAbility);
            }
        }
        return nRealBonus;

    }
    //resource
    public int GetCardlevelAttr(ECardAbility eCardAbility, int nStyle, int nLevel)
    {
        // Level growth for a given style and level, using the same formula as getCardLevelBonus; 0
        // when the style row is missing.
        int nRealBonus = 0;
        CSVCardStyleBonus.Item stBonusInfo = CSVCardStyleBonus.Instance().GetItem(nStyle);
        if (stBonusInfo == null)
            return nRealBonus;

        int nRealLevel = nLevel - 1;
        if (eCardAbility == ECardAbility.CA_Wuli)
        {
            nRealBonus = nRealLevel * stBonusInfo.nWuliBonus;
        }
        else if (eCardAbility == ECardAbility.CA_Zhili)
        {
            nRealBonus = nRealLevel * stBonusInfo.nZhiliBonus;
        }
        else if (eCardAbility == ECardAbility.CA_Bingli)
        {
            nRealBonus = nRealLevel * stBonusInfo.nBingliBonus;
        }
        return nRealBonus;
    }
    // 计算最大卡等级 解决后面要扩展CSVCardLevel表的问题
    void InitCSVMaxCardLevel()
    {
        // Largest id among the level rows, found by a full scan.
        foreach (var kv in CSVCardLevel.Instance().m_kItems)
        {
            CSVCardLevel.Item item = kv.Value;
            if (item.id > m_nMaxCSVCardLevel)
            {
                m_nMaxCSVCardLevel = item.id;
            }
        }
    }
    /// <summary>
    /// 0 until Init has run.
    /// </summary>
    public int GetCSVMaxCardLevel()
    {
        return m_nMaxCSVCardLevel;
    }

    //resource
    public int GetCardBase(int nGuid, ECardAbility eAbility)
    {
        // Stat of an owned card with level and advance growth only; the stored card is passed as
        // the temp card.
        int nBase = 0;
        Dictionary<ECardBonusType, int> kRealInfo = new Dictionary<ECardBonusType, int>();
        Card kCard = FindOneCard(nGuid);
        if (kCard == null)
            return 0;
        Singleton<SYSCardSystem>.Instance().GetCardAbility(SYSCardSystem.INVALID_GUID, kCard, eAbility, out nBase, OnlyBaseDataAbilityBonusType, ref kRealInfo);
        return nBase;
    }
    //resource
    public List<int> GetAllCSVCardList()
    {
        // Distinct csv ids whose nIndex is nonzero; this is the base list for the card photo
        // screen.
        List<int> kCardList = new List<int>();
        foreach (var kv in CSVCard.Instance().m_kItems)
        {
            CSVCard.Item item = kv.Value;
            if (!kCardList.Contains(item.id) && item.nIndex != 0)
                kCardList.Add(item.id);
        }
        return kCardList;
    }
    //resource CardPhoto
    public List<int> GetCardPhotoList(List<int> kQualityFilter = null, List<int> kMilitypeFilter = null, List<int> kGenderFilter = null, List<int> kCountryFilter = null, List<int> kSpecialCardList = null)
    {
        // Applies the quality, type, gender and country filters in turn, skipping each one when
        // its list is null or empty, then sorts by maximum combat power, highest first.
        // kSpecialCardList replaces the full list, and when no filter applies, that caller list
        // itself is sorted.
        List<int> kList = GetAllCSVCardList();
        if (kSpecialCardList != null)
        {
            kList = kSpecialCardList;
        }
        FilterList(ECardFilterType.ECFT_Quailty, kQualityFilter, ref kList);
        FilterList(ECardFilterType.ECFT_MiliType, kMilitypeFilter, ref kList);
        FilterList(ECardFilterType.ECFT_Gender, kGenderFilter, ref kList);
        FilterList(ECardFilterType.ECFT_Country, kCountryFilter, ref kList);
        SortListByZhanli(kList);
        return kList;
    }
    /// <summary>
    /// 筛选出符合品质,兵种,性别，阵营的所有卡牌.
    /// </summary>
    /// <param name="eType"></param>
    /// <param name="kFilterParams"></param>
    /// <param name="kList"></param>
    void FilterList(ECardFilterType eType, List<int> kFilterParams, ref List<int> kList)
    {
        // Keeps ids whose chosen field is in kFilterParams; ids missing from the table are
        // dropped. A null or empty filter leaves kList as it was.
        List<int> kTemp = new List<int>();
        for (int i = 0; i < kList.Count; i++)
        {
            CSVCard.Item item = CSVCard.Instance().GetItem(kList[i]);
            if (item == null)
                continue;
            int nType = -1;
            switch (eType)
            {
                case ECardFilterType.ECFT_Quailty:
                    nType = item.nQuality;
                    break;
                case ECardFilterType.ECFT_MiliType:
                    nType = item.nMiliType;
                    break;
                case ECardFilterType.ECFT_Gender:
                    nType = item.nGender;
                    break;
                case ECardFilterType.ECFT_Country:
                    nType = item.nCountry;
                    break;
            }
            // nType stays -1 for an unhandled filter type, which the >= 0 test rejects.
            if (kFilterParams != null && kFilterParams.Contains(nType) && nType >= 0)
            {
                kTemp.Add(kList[i]);
            }
        }
        // 有些情况下没有筛出来卡牌，所以这里要做判断
        if (kFilterParams != null && kFilterParams.Count > 0)
            kList = kTemp;
    }
    //resource
    public void ShowCardTip(int nCSVID, bool bGet = false)
    {
        // Opens the tip for a csv card using its top-level template. Another call is ignored until
        // Update clears the cooldown stamped here.
        SingleCard oriCard = Singleton<SYSCardSystem>.Instance().GetNewSingleCard(nCSVID);
        if (oriCard == null)
            return;
        // The cooldown is stamped before the prefab loads, so a failed load still blocks the next
        // tip until the cooldown expires.
        if (m_nCDTime != 0)
            return;
        m_nCDTime = (uint)Singleton<UT_TimeSystem>.Instance().GetServerTime();

        GameObject CardTipObject = ResourceMgr.LoadUIResources("UI/UI_Card_Tip_Prefab");
        if (CardTipObject == null)
        {
            return;
        }
        UICardTip CardInfo = CardTipObject.GetComponent<UICardTip>();
        if (CardInfo == null)
        {
            return;
        }
        CardTipObject.transform.localPosition = new Vector3(0, 0, -5);
        Card fakeCard = new Card();
        fakeCard.SetCsvId(nCSVID);
        fakeCard.SetAdvancedLevel(oriCard.cardAdvLevel);
        fakeCard.SetLevel(oriCard.caredLevel);
        CardInfo.SetData(oriCard, fakeCard, 0, bGet, true);
    }
    //resource
    void SortListByZhanli(List<int> kList)
    {
        // Sorts in place with CompareZhanliFunc.
        kList.Sort(CompareZhanliFunc);
    }
    //resource
    int CompareZhanliFunc(int m1, int m2)
    {
        // Orders by combat power, highest first; each comparison recomputes both values.
        int nCardZhanli1 = GetCSVCardMaxZhanli(m1);
        int nCardZhanli2 = GetCSVCardMaxZhanli(m2);
        return nCardZhanli2 - nCardZhanli1;
    }
    //resource 图鉴排序时候获取卡牌的战斗力
    public int GetCSVCardMaxZhanli(int nCsvId)
    {
        // Combat power of a csv card at the top level, with advance 3 unless it is diamond
        // (advance 0), counting only level and advance growth. Used as the sort key on the photo
        // screen.
        int nCardZhanli = 0;
        CSVCard.Item stCardConfig = CSVCard.Instance().GetItem(nCsvId);
        if (stCardConfig == null)
            return nCardZhanli;
        int nQuality = stCardConfig.nQuality;
        int maxLevel = GetCSVMaxCardLevel();
        int nAdvLevel = 0;
        switch ((ECardQuality)nQuality)
        {
            case ECardQuality.CQ_Diamond:
                break;
            default:
                nAdvLevel = 3;
                break;
        }
        Card singleCard = new Card(nCsvId, maxLevel, nAdvLevel);
        Dictionary<ECardBonusType, int> kRealInfo = new Dictionary<ECardBonusType, int>();
        GetCardAbility(INVALID_GUID, singleCard, ECardAbility.CA_Zhanli, out nCardZhanli, OnlyBaseDataAbilityBonusType, ref kRealInfo);
        return nCardZhanli;
    }

    //resource 获取击破条件
    public string GetCardNameByCSVId(int nId)
    {
        // Returns "Error" for an unknown csv id.
        string strCardName = "Error";
        CSVCard.Item carInfo = CSVCard.Instance().GetItem(nId);
        if (carInfo != null)
        {
            strCardName = carInfo.strName;
        }
        return strCardName;
    }

    //resource 卡牌收集率
    public string GetCardCollected()
    {
        // Percentage with two decimals; 0.1234 gives "12.34%".
        return (Singleton<SYSCardSystem>.Instance().GetCardCollectPercent() * 100).ToString("f2") + "%";
    }
    //resource
    public SingleCard CloneSingleCard(SingleCard kCard)
    {
        // Builds a new attribute list with copied values; the id, levels, military type and
        // iWeapon are assigned over.
        SingleCard TempCard = new SingleCard();
        TempCard.cardID = kCard.cardID;
        TempCard.cardAdvLevel = kCard.cardAdvLevel;
        TempCard.caredLevel = kCard.caredLevel;
        TempCard.cardMiliType = kCard.cardMiliType;
        TempCard.iWeapon = kCard.iWeapon;
        TempCard.iBaseAtt = new List<CardAttr>();
        for (int i = 0; i < kCard.iBaseAtt.Count; ++i)
        {
            CardAttr TempCardAttr = new CardAttr();
            TempCardAttr.iWuli = kCard.iBaseAtt[i].iWuli;
            TempCardAttr.iZhili = kCard.iBaseAtt[i].iZhili;
            TempCardAttr.iBingli = kCard.iBaseAtt[i].iBingli;
            TempCard.iBaseAtt.Add(TempCardAttr);
        }
        return TempCard;
    }
    /// <summary>
    /// 发消息锁定打造使用的卡牌
    /// </summary>
    /// <param name="nGuid"></param>
    public void OnReqLockCard(int nGuid)
    {
        // The reply, SC_CARD_LOCK, is handled by OnRecLockCard.
        GameEvent stEvt = new GameEvent();
        stEvt.intparam = new List<int>();
        stEvt.intparam.Add(nGuid);

        Game.Instance().GetNetMsgSender().Send(stEvt, ProtocolType.CS_CARD_LOCK);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)ProtocolType.SC_CARD_LOCK);
    }
    /// <summary>
    /// 发消息设置名片展示卡
    /// </summary>
    /// <param name="nGuid"></param>
    public void OnReqSetShowCard(int nGuid)
    {
        // Sends the show card choice; CardUsingState reads it back from PlayerData.
        GameEvent stEvt = new GameEvent();
        stEvt.intparam = new List<int>();
        stEvt.intparam.Add(nGuid);

        Game.Instance().GetNetMsgSender().Send(stEvt, ProtocolType.CS_PLAYER_SET_SHOW_CARD);
    }
    /// <summary>
    /// The lock reply arrives as a GameEvent: [0] guid and [1] 1 for locked, with any other value
    /// meaning unlocked. A missing or short list is ignored. Otherwise the stored card is updated,
    /// listeners get MN_Refresh_Card, and a notice is shown.
    /// </summary>
    void OnRecLockCard(int iMsgType, System.IO.MemoryStream kStream)
    {
        GameEvent pkEvent = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        if (pkEvent.intparam == null || pkEvent.intparam.Count < 2)
            return;

        int nGuid = pkEvent.intparam[0];
        int nLock = pkEvent.intparam[1];

        Card kCard = FindOneCard(nGuid);
        if (kCard != null)
        {
            bool bIsLocked = (nLock == 1);
            kCard.SetLock(bIsLocked);
            MessageHelper.Broadcast<int, bool>(MessageName.MN_Refresh_Card, nGuid, bIsLocked);
            
            if (bIsLocked)
            {
                //打造锁定
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_MagicWeapoon06);
            }
            else
            {
                //打造解锁
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_MagicWeapoon07);
            }
        }
    }
    /// <summary>
    /// 收到一个卡牌更新 热修复需求
    /// </summary>
    /// <param name="kOneCard"></param>
    public void OnRecUpdateOneCard(OneCard kOneCard)
    {
        // Replaces any map entry for the guid with the proto card's values.
        if (m_kCardMap.ContainsKey(kOneCard.guid) != false)
        {
            m_kCardMap.Remove(kOneCard.guid);
        }
        Card stCardInfo = new Card(kOneCard.cardID, kOneCard.caredLevel,
                                           kOneCard.cardAdvLevel, kOneCard.arrStoneLevel.ToArray(),
                                           kOneCard.arrStoneStar.ToArray(), kOneCard.locked);
        stCardInfo.SetJuexingInfo(kOneCard.juexingActive, kOneCard.juexingExp, kOneCard.juexingTalent);
        m_kCardMap.Add(kOneCard.guid, stCardInfo);
    }
    /// <summary>
    /// 卡牌类型和模板卡牌类型转换方法
    /// </summary>
    /// <param name="eStyle"></param>
    /// <returns></returns>
    public ECardStyle GetCardNomarlStyle(ECardStyle eStyle)
    {
        // Maps the four SP styles to their plain styles; any other style returns ECS_YongJiang.
        ECardStyle temp = ECardStyle.ECS_YongJiang;
        switch (eStyle)
        {
            case ECardStyle.ECS_SP_YongJiang: temp = ECardStyle.ECS_YongJiang; break;
            case ECardStyle.ECS_SP_JiangJun: temp = ECardStyle.ECS_JiangJun; break;
            case ECardStyle.ECS_SP_ZhiJiang: temp = ECardStyle.ECS_ZhiJiang; break;
            case ECardStyle.ECS_SP_CeShi: temp = ECardStyle.ECS_CeShi; break;
        }
        return temp;
    }
    /// <summary>
    /// 获得符号所需卡牌魂力值
    /// </summary>
    /// <param name="nGuid"></param>
    /// <returns></returns>
    public int GetStoneCostCardSoul(int nGuid)
    {
        // Card soul spent on all stone slots of an owned card. Per type, rows below the current
        // level count nNeedCardSoul times stars per level, and the current level row counts per
        // star. With 5 soul at level 1, 8 at level 2, 4 stars per level, and level 2 star 1: 20 +
        // 8 = 28.
        int soul = 0;
        for (int i = 0; i < (int)ECardStoneType.CST_Max; ++i)
        {
            int nStoneLevel = Singleton<SYSCardSystem>.Instance().GetStoneLevel(nGuid, i);
            int nCurrentStar = Singleton<SYSCardSystem>.Instance().GetStoneStar(nGuid, i);
            List<CSVStone.Item> kList = new List<CSVStone.Item>();
            foreach (var kv in CSVStone.Instance().m_kItems)
            {
                CSVStone.Item item = kv.Value;
                if (item.nType == i && item.nLevel <= nStoneLevel)
                {
                    kList.Add(item);
                }
            }
            for (int j = 0; j < kList.Count; j++)
            {
                if (kList[j].nLevel < nStoneLevel)
                {
                    soul += kList[j].nNeedCardSoul * kList[j].nUpgradeTimes;
                }
                else
                {
                    soul += kList[j].nNeedCardSoul * nCurrentStar;
                }
            }
        }
        return soul;
    }
    /// <summary>
    /// 通过CSV卡牌ID获取卡牌index字段
    /// </summary>
    /// <param name="nId"></param>
    /// <returns></returns>
    public int GetCardnIndexByCSVId(int nId)
    {
        // -1 when the csv id is unknown.
        int nCardIndex = -1;
        CSVCard.Item kCard = CSVCard.Instance().GetItem(nId);
        if (kCard != null)
        {
            nCardIndex = kCard.nIndex;
        }
        return nCardIndex;
    }
    /// <summary>
    /// 通过素材卡ID得到最终卡牌ID
    /// </summary>
    /// <param name="nId"></param>
    /// <returns></returns>
    public int GetFinalCardByMaterial(int nId)
    {
        // First row in enumeration order whose material id matches; INVALID_GUID otherwise.
        foreach (var kv in CSVCard.Instance().m_kItems)
        {
            CSVCard.Item kCard = kv.Value;
            if (kCard.nMaterialID == nId)
            {
                return kCard.id;
            }
        }
        return INVALID_GUID;
    }
    /// <summary>
    /// 根据nCSVId判断卡牌是否为SP卡
    /// </summary>
    /// <param name="nCSVId"></param>
    /// <returns></returns>
    public int IsSpecialCard(int nCSVId)
    {
        // Special when a CSVCardSpecial row exists for the id.
        CSVCardSpecial.Item kSpe = CSVCardSpecial.Instance().GetItem(nCSVId);
        if (kSpe == null)
        {
            return (int)ECardSpecialType.CST_NORMAL;
        }
        else
        {
            return (int)ECardSpecialType.CST_SPECIAL;
        }
    }
    /// <summary>
    /// 通过技能类型得到技能的默认等级(0级)的ID
    /// </summary>
    /// <param name="nType"></param>
    /// <returns></returns>
    public int GetPassiveSkillIdByType(int nType)
    {
        // First row of that type in table enumeration order; 0 if there is none.
        foreach (var kv in CSVPassiveSkill.Instance().m_kItems)
        {
            CSVPassiveSkill.Item item = kv.Value;
            if (item.nType == nType)
            {
                return item.id;
            }
        }
        return 0;
    }
    /// <summary>
    /// 通过技能的CSVID得到技能类型
    /// </summary>
    /// <param name="nId"></param>
    /// <returns></returns>
    public int GetPassiveSkillType(int nId)
    {
        // Linear scan by id; 0 when the id is absent.
        foreach (var kv in CSVPassiveSkill.Instance().m_kItems)
        {
            CSVPassiveSkill.Item item = kv.Value;
            if (item.id == nId)
            {
                return item.nType;
            }
        }
        return 0;
    }
    /// <summary>
    /// 回退所需要消耗  nLight 当前点亮值
    /// </summary>
    /// <param name="nLight"></param>
    /// <returns></returns>
    public static int GetStoneResetCost(int nLight)
    {
        // Price of the first reset row, in table enumeration order, whose nBlaze is at least
        // nLight. With rows at 100 and 300, light 250 matches the 300 row. Returns 0 when nLight
        // exceeds every row.
        foreach (CSVStoneReset.Item item in CSVStoneReset.Instance().m_kItems.Values)
        {
            if (nLight <= item.nBlaze)
                return item.nNeedDiamond;
        }
        return 0;
    }
}
