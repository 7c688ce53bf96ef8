/*
 * Handles card awakening on the client: it sends the awakening requests (activate, feed material
 * cards, choose talent, clear talent) and turns the server replies into broadcasts. It also
 * answers level, talent, skill and experience questions from the CSVCardJuexingLevel,
 * CSVCardJuexingTalent and CSVCardJuexingQuality tables. Init must run before any reply can
 * arrive, because it registers the two message handlers. Several helpers read the table in
 * enumeration order and stop at the first row that fails a threshold, so they rely on those rows
 * being in ascending order.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using System.IO;
using UnityEngine;
using sanguoprotocol;

public class SYSJueXing : Singleton<SYSJueXing>
{
    /// <summary>
    /// Fixed cap that GetMaxJueXingBattlePoint returns without change.
    /// </summary>
    private const int Max_JueXing_Point = 10000;
    
    public void Init()
    {
        // New-card replies update the card store before the upgrade broadcast goes out; the feed
        // reply only forwards its int list.
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_CARD_NEW_CARD, OnRecUpdateOneCard);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_CARD_UPGRADE, OnRecEatCardMsg);
    }

    //得到卡牌觉醒等级上限, 根据光属性
    public int GetJueXingMaxLv(Card kCard)
    {
        // Returns the id of the last row, in enumeration order, whose needLight is within the
        // card's light, and stops at the first row above it. For example, rows needing 0, 5 and 10
        // with light 7 give the second row's id. If the first row already needs more light, the
        // result is 0.
        int nLight = SYSCardSystem.CurrentLight(kCard);
        int nJueXingLevel = 0;
        foreach (KeyValuePair<int, CSVCardJuexingLevel.Item> it in CSVCardJuexingLevel.Instance().m_kItems)
        {
            CSVCardJuexingLevel.Item item = it.Value;
            if (nLight >= item.needLight)
                nJueXingLevel = item.id;
            else
                break;
        }
        return nJueXingLevel;
    }

    //读配置得到限制
    public int GetMaxJueXingLimit()
    {
        int nJueXingLevel = 0;
        // Unlike GetJueXingMaxLv, this scans every row and keeps the largest id, so row order does
        // not matter; an empty table gives 0.
        foreach (KeyValuePair<int, CSVCardJuexingLevel.Item> it in CSVCardJuexingLevel.Instance().m_kItems)
        {
            CSVCardJuexingLevel.Item item = it.Value;
            if (nJueXingLevel < item.id)
                nJueXingLevel = item.id;
        }
        return nJueXingLevel;
    }

    //激活卡牌系统时保存消息发送
    public void OnReqJueXingActive(int nCardID)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.intparam = new List<int>();
        // The payload holds only the card id.
        kEvent.intparam.Add(nCardID);
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_CARD_JUEXING_ACTIVE);
        // The screen wait is keyed to SC_GENERAL_PLUGIN, not to a card message.
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)ProtocolType.SC_GENERAL_PLUGIN, 0.1f, 5.0f);            //屏蔽消息
    }

    //一张卡牌更新
    private void OnRecUpdateOneCard(int iMsgType, MemoryStream kStream)
    {
        OneCard msg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(OneCard)) as OneCard;
        // The card store is updated first, so MN_JueXing_Upgrade listeners already see the new
        // card data.
        Singleton<SYSCardSystem>.Instance().OnRecUpdateOneCard(msg);
        MessageHelper.Broadcast(MessageName.MN_JueXing_Upgrade);
    }

    //吞噬卡片的消息处理
    private void OnRecEatCardMsg(int iMsgType, MemoryStream kStream)
    {
        GameEvent kEvent = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        // Listeners get the raw intparam list exactly as the server sent it.
        MessageHelper.Broadcast(MessageName.MN_JueXing_EatCard, kEvent.intparam);
    }

    public GameObject LoadJueXingPrefab()
    {
        return ResourceMgr.LoadUIResources("UI/UI_Card_JueXing_Prefab");
    }

    //发送卡牌提升
    public void OnReqUpgradeCard(int nTargetID, List<int> kList)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.intparam = new List<int>();
        // The payload puts the target card id first and the material card ids after it, in list
        // order; an empty kList sends only the target.
        kEvent.intparam.Add(nTargetID);
        for (int i = 0; i < kList.Count; ++i)
        {
            kEvent.intparam.Add(kList[i]);
        }
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_CARD_JUEXING_EATE_CARD);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)ProtocolType.SC_CARD_NEW_CARD, 0.1f, 5.0f);            //屏蔽消息
    }

    //得到卡牌的天赋表
    public CSVCardJuexingTalent.Item GetCardTalentItem(Card kCard, int nLevel = 0)
    {
        int nJueXingLevel = nLevel;
        // A level of 0 means "use the card's current awakening level", so level 0 itself can never
        // be looked up through this parameter.
        if (0 == nJueXingLevel)
        {
            nJueXingLevel = kCard.GetJueXingLevel();
        }
        int nStyle = kCard.Style();
        CSVCardJuexingTalent.Item csvTalentItem = null;
        // Returns the first row matching both level and style, or null when there is none.
        foreach (KeyValuePair<int, CSVCardJuexingTalent.Item> it in CSVCardJuexingTalent.Instance().m_kItems)
        {
            CSVCardJuexingTalent.Item item = it.Value;
            if (nJueXingLevel == item.nJuexingLevel && nStyle == item.nStyle)
            {
                csvTalentItem = item;
                break;
            }
        }

        return csvTalentItem;
    }

    //得到职业的所有天赋
    public List<int> GetCardTalentIDList(int nStyle)
    {
        List<int> kList = new List<int>();
        foreach (KeyValuePair<int, CSVCardJuexingTalent.Item> it in CSVCardJuexingTalent.Instance().m_kItems)
        {
            CSVCardJuexingTalent.Item item = it.Value;
            if (nStyle == item.nStyle)
            {
                // From each non-empty choice string, only the part before the first '|' is parsed
                // as an int; choice 1 is added before choice 2 for each row. For example, "1203|x"
                // adds 1203.
                if (item.nTalentChoice1 != string.Empty)
                {
                    string[] log1 = item.nTalentChoice1.Split('|');
                    int nSkill1 = int.Parse(log1[0]);
                    kList.Add(nSkill1);
                }
                if (item.nTalentChoice2 != string.Empty)
                {
                    string[] log2 = item.nTalentChoice2.Split('|');
                    int nSkill2 = int.Parse(log2[0]);
                    kList.Add(nSkill2);
                }
            }
        }

        return kList;
    }

    //得到卡牌的天赋等级列表
    public List<int> GetCardTalentLevelList(Card kCard)
    {
        int nLevel = kCard.GetJueXingLevel();
        int nStyle = kCard.Style();
        List<int> klist = new List<int>();
        foreach (KeyValuePair<int, CSVCardJuexingTalent.Item> it in CSVCardJuexingTalent.Instance().m_kItems)
        {
            CSVCardJuexingTalent.Item item = it.Value;
            if (nStyle == item.nStyle)
            {
                // Rows with both choices empty are left out, so index i of this list is the i-th
                // talent tier that offers a choice, in table enumeration order.
                if (item.nTalentChoice1 != string.Empty || item.nTalentChoice2 != string.Empty)
                {
                    klist.Add(item.nJuexingLevel);
                }
            }
        }

        return klist;
    }

    public CSVCardJuexingTalent.Item GetCardJueXingTalentCSV(int nStyle, int nJuexingLevel)
    {
        CSVCardJuexingTalent.Item csvTalentItem = null;
        // Same lookup as GetCardTalentItem, but with explicit style and level; returns null when
        // no row matches.
        foreach (KeyValuePair<int, CSVCardJuexingTalent.Item> it in CSVCardJuexingTalent.Instance().m_kItems)
        {
            CSVCardJuexingTalent.Item item = it.Value;
            if (item.nJuexingLevel == nJuexingLevel && nStyle == item.nStyle)
            {
                csvTalentItem = item;
                break;
            }
        }
        return csvTalentItem;
    }


    //读取技能图标
    public string GetCardJueXingSkillTex(Card kCard)
    {
        // Returns an empty string for a null card, and also when no row matches the card's level
        // and style.
        if (kCard == null)
        {
            return string.Empty;
        }
        string strAddress = string.Empty;
        int nJueXingLevel = kCard.GetJueXingLevel();
        int nStyle = kCard.Style();
        foreach (KeyValuePair<int, CSVCardJuexingTalent.Item> it in CSVCardJuexingTalent.Instance().m_kItems)
        {
            CSVCardJuexingTalent.Item item = it.Value;
            if (item.nJuexingLevel == nJueXingLevel && nStyle == item.nStyle)
            {
                strAddress = item.nSkillIcon;
                break;
            }
        }
        return strAddress;
    }

    public void OnReqJueXingTalent(int nCardID, int nJueXingLevel, int nType)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.intparam = new List<int>();
        // The payload order is card id, awakening level, choice type.
        kEvent.intparam.Add(nCardID);
        kEvent.intparam.Add(nJueXingLevel);
        kEvent.intparam.Add(nType);
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_CARD_JUEXING_CHOICE_TALENT);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)ProtocolType.SC_CARD_NEW_CARD, 0.1f, 5.0f);            //屏蔽消息
    }

    //读卡牌的被动技能
    public List<int> GetCardJueXingPassiveSkill(Card kCard)
    {
        List<int> kPassiveSkillList = new List<int>();
        // Mask entry i is read against tier i from GetCardTalentLevelList, so the mask must not be
        // longer than that list. A value of 1 takes choice 1, a value of 2 takes choice 2, and any
        // other value adds nothing.
        List<int> kMaskList = kCard.GetJueXingMask();
        List<int> kLevelList = GetCardTalentLevelList(kCard);
        for (int i = 0; i < kMaskList.Count; ++i)
        {
            if (kMaskList[i] == 1)
            {
                CSVCardJuexingTalent.Item csvItem = GetCardJueXingTalentCSV(kCard.Style(), kLevelList[i]);
                string[] log = csvItem.nTalentChoice1.Split('|');
                int nPassiveSkillID = int.Parse(log[0]);
                kPassiveSkillList.Add(nPassiveSkillID);
            }
            else if (kMaskList[i] == 2)
            {
                CSVCardJuexingTalent.Item csvItem = GetCardJueXingTalentCSV(kCard.Style(), kLevelList[i]);
                string[] log = csvItem.nTalentChoice2.Split('|');
                int nPassiveSkillID = int.Parse(log[0]);
                kPassiveSkillList.Add(nPassiveSkillID);
            }
        }
        return kPassiveSkillList;
    }

    //自动选择消耗卡的列表, 只考虑绿色, 1级的可以传化的卡牌
    public List<int> GetAutoSelectCard(int nGuid)
    {
        CardFilterController kCardFilter = new CardFilterController();
        CardUsingFilter kCardUsing = new CardUsingFilter(CardUsingFilter.USING_FILTER_TYPE.UFT_KEEP,false);
        CardGuidFilter kGuidFilter = new CardGuidFilter();
        CardCommonFilter kCommonFilter = new CardCommonFilter(CardCommonFilter.COMMON_FILTER_TYPE.CFT_KEEP);
        CardLevelFilter kLevelFilter = new CardLevelFilter(CardLevelFilter.Level_FILTER_TYPE.AFT_KEEP);
        CardQualityFilter kQualityFilter = new CardQualityFilter(CardQualityFilter.FILTER_TYPE.FT_KEEP);
        // Qualities 1 through 4 are kept.
        for (int i = 1; i < 5; ++i)
        {
            kQualityFilter.AddQuality(i);
        }
        kLevelFilter.AddLevel(1);
        kCommonFilter.AddCommon(0);
        // nGuid goes to its own guid filter.
        kGuidFilter.AddGuid(nGuid);
        kCardFilter.AddFilter(kGuidFilter);
        kCardUsing.AddUsingState(ECardUsingState.CUS_Free);
        kCardFilter.AddFilter(kCardUsing);
        kCardFilter.AddFilter(kCommonFilter);
        kCardFilter.AddFilter(kLevelFilter);
        kCardFilter.AddFilter(kQualityFilter);
        // Locked cards are removed.
        kCardFilter.AddFilter(new CardLockedFilter(CardLockedFilter.LOCK_FILTER_TYPE.CFT_REMOVE));
        CardSorter kCardSorter = new CardSorter();
        // Candidates are sorted on CA_Zhanli using ZST_SML_IN_FRONT.
        CardAbilityComparer kCardAbilityComparer = new CardAbilityComparer(ECardAbility.CA_Zhanli,
            CardAbilityComparer.ABILITY_SORT_TYPE.ZST_SML_IN_FRONT, 0);
        kCardSorter.AddComparer(kCardAbilityComparer);
        CardListGenerator kLis = new CardListGenerator();
        kLis.SetFitlerController(kCardFilter);
        kLis.SetSorter(kCardSorter);
        List<int> kOutputList = new List<int>();
        kLis.Gen(ref kOutputList);
        List<int> kReturnList = new List<int>();
        // At most the first five sorted ids are returned; fewer come back when fewer cards pass
        // the filters.
        for (int i = 0; i < 5; ++i)
        {
            if (i < kOutputList.Count)
            {
                kReturnList.Add(kOutputList[i]);
            }
            else
            {
                break;
            }
        }
        return kReturnList;
    }

    //得到卡牌所消耗的材料卡可以得到的经验
    public int GetExpOfCard(List<int> kList)
    {
        int nExp = 0;
        for (int i = 0; i < kList.Count; ++i)
        {
            // Ids with no card, and qualities with no CSVCardJuexingQuality row, add nothing.
            Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(kList[i]);
            if (kCard == null)
            {
                continue;
            }
            int nQuality = kCard.Quality();						
            CSVCardJuexingQuality.Item csvCardJueXingItem = CSVCardJuexingQuality.Instance().GetItem(nQuality);
            if (csvCardJueXingItem == null)
            {
                continue;
            }
            int nCardAdvance = kCard.GetAdvancedLevel();
            // Each advance level multiplies the quality's nAddExp by 4. For example, advance 2
            // with nAddExp 10 gives 4^2 × 10 = 160, and advance 0 gives just 10.
            int nAdvanceSubValue = (int)System.Math.Pow(4, nCardAdvance);
            nExp += nAdvanceSubValue * csvCardJueXingItem.nAddExp;
        }

        return nExp;
    }

    //根据经验得到对应的等级
    public int GetJueXingLevelByExp(int nExp)
    {
        // Starts at 1, so the result is 1 even when the table is empty or the first row needs more
        // experience. Otherwise it is the id of the last row, in order, whose nNeedExp is within
        // nExp.
        int nReLevel = 1;
        foreach (KeyValuePair<int, CSVCardJuexingLevel.Item> it in CSVCardJuexingLevel.Instance().m_kItems)
        {
            CSVCardJuexingLevel.Item csvItem = it.Value;
            if (csvItem.nNeedExp <= nExp)
            {
                nReLevel = csvItem.id;
            }
            else
            {
                break;
            }
        }
        return nReLevel;
    }

    //得到卡牌消耗的AI数量
    public int GetJueXingPoint(Card kCard)
    {
        List<int> kTanlentLevel = GetCardTalentLevelList(kCard);
        int nJueXingLevel = kCard.GetJueXingLevel();
        int nReturn = 0;
        // nReturn counts the leading talent tiers the card's level has reached. For example, tiers
        // [5, 10, 20] at level 12 give 2.
        for (int i = 0; i < kTanlentLevel.Count; ++i)
        {
            if (nJueXingLevel >= kTanlentLevel[i])
            {
                nReturn = i + 1;
            }
            else
            {
                break;
            }
        }
        List<int> kMask = kCard.GetJueXingMask();
        int nCount = 0;
        // Every non-zero mask entry is a tier that already has a choice made, and each one uses up
        // one point. Continuing the example, mask [1, 0, 0] leaves 2 − 1 = 1.
        for (int i = 0; i < kMask.Count; ++i)
        {
            if (kMask[i] != 0)
            {
                ++nCount;
            }
        }
        return nReturn - nCount;
    }

    public void OnReqClearTalent(int nGuid)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.intparam = new List<int>();
        kEvent.intparam.Add(nGuid);
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_CARD_JUEXING_CLEAR_TALENT);
        // The screen wait is keyed to SC_CARD_CHOICE_TALENT.
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)ProtocolType.SC_CARD_CHOICE_TALENT, 0.1f, 5.0f);            //屏蔽消息
    }

    //得到觉液的阶级
    public int OnGetJueXingGrade(Card kCard)
    {
        List<int> kLevelList = GetCardTalentLevelList(kCard);
        int nJueXingLevel = kCard.GetJueXingLevel();
        int nGrade = 0;
        // Same reached-tier count as the first loop of GetJueXingPoint, but without taking away
        // the choices already made.
        for (int i = 0; i < kLevelList.Count; ++i)
        {
            if (nJueXingLevel >= kLevelList[i])
            {
                nGrade = i + 1;
            }
            else
            {
                break;
            }
        }
        return nGrade;
    }

    //得到觉液技能的ID
    public int OnGetJueXingSkillId(Card kCard)
    {
        int nReturnSkillID = 0;
        // Expects both the CSVCard row and the talent row for the card's current style and level
        // to exist. nMiliType 0, 1 or 2 picks the matching skill column, and any other type
        // returns 0.
        CSVCard.Item csvCard = CSVCard.Instance().GetItem(kCard.GetCsvId());
        int nMiliType = csvCard.nMiliType;
        CSVCardJuexingTalent.Item csvCardJueXing = GetCardJueXingTalentCSV(kCard.Style(), kCard.GetJueXingLevel());
        switch (nMiliType)
        {
            case 0:
                string[] strPassiveSkill = csvCardJueXing.nQiangSkillID.Split('|');
                nReturnSkillID = int.Parse(strPassiveSkill[0]);
                break;
            case 1:
                string[] strGongSkill = csvCardJueXing.nGongSkillID.Split('|');
                nReturnSkillID = int.Parse(strGongSkill[0]);
                break;
            case 2:
                string[] strQiSkill = csvCardJueXing.nQiSkillID.Split('|');
                nReturnSkillID = int.Parse(strQiSkill[0]);
                break;
        }
        return nReturnSkillID;
    }

    public int GetCardTalentChoose(Card kCard, int nIndex)
    {
        List<int> kMask = kCard.GetJueXingMask();
        // nIndex must be inside the mask; the value follows the mask's meaning in
        // GetCardJueXingPassiveSkill (0 none, 1 or 2 a choice).
        return kMask[nIndex];
    }

    public int GetMaxJueXingBattlePoint()
    {
        return Max_JueXing_Point;
    }
}
