/*
 * Keeps the client-side state for dispatching cards to maps, and sends and receives the network
 * messages for it. Init registers reply handlers and fills in-memory lists from the CSV tables:
 * dialog lines, per-map power thresholds, reward counts and event positions. Init must run before
 * any map method, because those methods index kMapCondition. Request methods send a protocol
 * message and most block the screen until a reply id arrives. Reply handlers store the
 * deserialized snapshot in kAccCardInfo or kEventList, or copy a GameEvent int parameter into the
 * action point or renown field, which the getters then return.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using sanguoprotocol;

/// <summary>
/// Callers reach it through Singleton&lt;SysDispatch&gt;.Instance(), and every cached table and
/// server reply lives in its fields.
/// </summary>
public class SysDispatch : Singleton<SysDispatch>
{
    void Update()
    {
        ShowStartDialog();
    }

    #region 方法

    // 初始化
    public void Init()
    {
        // RegeditMsgFunc handlers receive the message id and the raw stream and deserialize it
        // themselves. RegeditEventFunc handlers take no arguments, read the current GameEvent from
        // PlayerData and re-check its eventtype.
        MessageDispatcher.Instance().RegeditMsgFunc(941, OnRecAccreditCard);
        MessageDispatcher.Instance().RegeditMsgFunc(948, OnRecDispatchEventRecord);
        MessageDispatcher.Instance().RegeditEventFunc(55, OnRecDispatchResult);
        MessageDispatcher.Instance().RegeditEventFunc(70, OnRecDispatchActionPoint);
        MessageDispatcher.Instance().RegeditEventFunc(71, OnRecRenown);
        MessageDispatcher.Instance().RegeditMsgFunc(939, OnRecAutoEvent);

        // Sorts dialog rows into six lists by nType. Rows whose type is outside 0–5 are dropped,
        // and lines keep the table's enumeration order.
        Dictionary<int, CSVDispatchDialog.Item>.Enumerator i = CSVDispatchDialog.Instance().m_kItems.GetEnumerator();
        while (i.MoveNext())
        {
            KeyValuePair<int, CSVDispatchDialog.Item> kPair = i.Current;
            CSVDispatchDialog.Item element = kPair.Value;
            switch (element.nType)
            {
                case 0:
                    kDialogStart.Add(element.strContent);
                    break;
                case 1:
                    kDialogMJ.Add(element.strContent);
                    break;
                case 2:
                    kDialogJJ.Add(element.strContent);
                    break;
                case 3:
                    kDialogZJ.Add(element.strContent);
                    break;
                case 4:
                    kDialogCS.Add(element.strContent);
                    break;
                case 5:
                    kDialogNJ.Add(element.strContent);
                    break;
            }
        }

        // The three lists are appended in the same enumeration order, so index i describes the map
        // that the rest of the class calls id i+1. kMapZhanliLimitList and kMapCondition both
        // receive nFightingMin.
        Dictionary<int, CSVAccreditMap.Item>.Enumerator j = CSVAccreditMap.Instance().m_kItems.GetEnumerator();
        while (j.MoveNext())
        {
            KeyValuePair<int, CSVAccreditMap.Item> kPair = j.Current;
            CSVAccreditMap.Item element = kPair.Value;
            kMapNameList.Add(element.strName);
            kMapZhanliLimitList.Add(element.nFightingMin);
            kMapCondition.Add(element.nFightingMin);
        }

        // Stores the nCount column of each reward row, in table order.
        Dictionary<int, CSVAccreditEventCountReward.Item>.Enumerator k = CSVAccreditEventCountReward.Instance().m_kItems.GetEnumerator();
        while (k.MoveNext())
        {
            KeyValuePair<int, CSVAccreditEventCountReward.Item> kPair = k.Current;
            CSVAccreditEventCountReward.Item element = kPair.Value;
            kEventReward.Add(element.nCount);
        }

        // Event positions are loaded last and do not depend on the lists above.
        InitEventPos();
    }

    // 获取地图名列表
    public List<string> GetMapNameList()
    {
        // Returns the cached list itself, so a caller that edits it changes the class's data.
        return kMapNameList;
    }

    // 获取战力限制列表
    public List<int> GetZhanliLimitList()
    {
        return kMapZhanliLimitList;
    }

    // 获取完成事件奖励
    public List<int> GetEventRewardCount()
    {
        return kEventReward;
    }

    // 获取牌堆数量
    public int GetMaxCardCount()
    {
        return Max_Card_Count;
    }

    // 获取派遣事件数量
    public int GetMaxEventCount()
    {
        return Max_Event_Count;
    }

    // 获取记录数量
    public int GetMaxEventRecordCount()
    {
        return Max_Event_Record_Count;
    }

    // 获取头
    // 开始 0 明君 1 佞君 2 忠臣 3 乱臣 4 暴君 5
    public List<string> GetDialog(int nType)
    {
        // Every branch replaces this initial list. An unknown nType falls back to the start list,
        // and the caller gets the cached list, not a copy.
        List<string> ret = new List<string>();

        switch (nType)
        {
            case 0:
                ret = kDialogStart;
                break;
            case 1:
                ret = kDialogMJ;
                break;
            case 2:
                ret = kDialogJJ;
                break;
            case 3:
                ret = kDialogZJ;
                break;
            case 4:
                ret = kDialogCS;
                break;
            case 5:
                ret = kDialogNJ;
                break;
            default:
                ret = kDialogStart;
                break;
        }

        return ret;
    }

    // 请求派遣卡牌信息
    public void OnReqAccreditCard()
    {
        GameEvent kEvent = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_ACCREDIT_CARDS_INFO);
        // Blocks the screen until message 941 arrives, which Init routes to OnRecAccreditCard.
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(941, 0.1f, 5f);
    }

    // 派遣卡牌信息回复
    public void OnRecAccreditCard(int iMsgType, System.IO.MemoryStream kStream)
    {
        // Replaces the whole snapshot. If the payload is not this type, `as` leaves null, and each
        // reader checks for that.
        kAccCardInfo = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCAccreditCardInfo)) as SCAccreditCardInfo;
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_AccreditCard);
    }

    // 获取卡片派遣信息
    public SCAccreditCardInfo GetAccreditCardInfo()
    {
        return kAccCardInfo;
    }

    // 是否派遣中的事件中有可完成的
    public bool HasAutoEvent()
    {
        // Returns false before the first reply, and also when more cards are dispatched than
        // GetMaxEventCount (20).
        if (kAccCardInfo == null || kAccCardInfo.AccreditCards == null || kAccCardInfo.AccreditCards.Count > Singleton<SysDispatch>.Instance().GetMaxEventCount())
        {
            return false;
        }

        for (int i = 0; i < kAccCardInfo.AccreditCards.Count; i++)
        {
            int nEventId = (int)kAccCardInfo.AccreditCards[i].event_id;
            CSVEvent.Item item = CSVEvent.Instance().GetItem(nEventId);
            // Missing event rows are skipped. A single event flagged nQuickFlag 1 is enough to
            // return true.
            if (item != null && item.nQuickFlag == 1)
            {
                return true;
            }
        }

        return false;
    }

    // 获取派遣数目
    public int GetAccreditCardNum()
    {
        if (kAccCardInfo != null && kAccCardInfo.AccreditCards != null)
        {
            return kAccCardInfo.AccreditCards.Count;
        }
        return 0;
    }

    /// <summary>
    /// Finished-event count from the last snapshot; 0 before any reply.
    /// </summary>
    public int GetFinishEventNum()
    {
        if (kAccCardInfo == null)
        {
            return 0;
        }
        return (int)kAccCardInfo.event_count;
    }

    #endregion

    #region 逻辑

    // 自动派遣
    public void OnReqAutoDispatch()
    {
        // 获取所有派遣武将列表
        List<int> kAllCards = new List<int>();
        // Builds every card guid sorted by CA_Zhanli with the biggest first. GetMaxMapId and
        // OnGetCardGuidListByZhanli repeat the same pipeline.
        CardSorter kCardSorter = new CardSorter();
        CardAbilityComparer kCardComparer = new CardAbilityComparer(ECardAbility.CA_Zhanli, CardAbilityComparer.ABILITY_SORT_TYPE.ZST_BIG_IN_FRONT);
        kCardSorter.AddComparer(kCardComparer);
        CardListGenerator kCardListGenerator = new CardListGenerator();
        kCardListGenerator.SetSorter(kCardSorter);
        List<int> kAllCardList = new List<int>();
        kCardListGenerator.Gen(ref kAllCardList);

        //获取已派遣武将Id列表
        List<int> kInactCards = new List<int>();
        // Guids already out on dispatch, taken from the last server snapshot.
        if (kAccCardInfo != null && kAccCardInfo.AccreditCards != null)
        {
            for (int i = 0; i < kAccCardInfo.AccreditCards.Count; i++)
            {
                kInactCards.Add((int)kAccCardInfo.AccreditCards[i].card_guid);
            }
        }

        // 获取未派遣武将列表
        foreach (var kElem in kAllCardList)
        {
            // Filtering keeps the descending power order of kAllCardList.
            if (!kInactCards.Contains(kElem))
            {
                kAllCards.Add(kElem);
            }
        }
        // 若无  则显示提示 无可派遣武将 返回
        if (kAllCards.Count < 1)
        {
            // Shows the notice and sends no request at all.
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_DispatchNoWarriors);
            return;
        }


        // 所有派遣武将Id列表 按照战力倒序 依次获取可派遣的地图id
        // 构建派遣信息
        CSReqAccreditCard kEvent = new CSReqAccreditCard();
        kEvent.AccreditRequests = new List<AccreditCardRequestNode>();

        // 申请派遣不属于已派遣的武将列表
        for (int i = 0; i < Max_Card_Count - kInactCards.Count; i++)
        {
            // The loop bound is the number of free slots. For example, with 20 max, 15 dispatched
            // and 8 free cards, i runs 0–4 and at most 5 requests are built. This check also stops
            // the loop when fewer free cards exist than slots.
            if (i >= Max_Card_Count || i >= kAllCards.Count)
            {
                break;
            }

            // 每一个武将构建派遣信息
            AccreditCardRequestNode kAccRequest = new AccreditCardRequestNode();
            kAccRequest.card_guid = (uint)kAllCards[i];

            // GetMaxMapIdByGuid returns -1 for zero power and 0 when power is below every
            // threshold. Either result ends the loop at that card, and the requests built so far
            // are kept.
            if (GetMaxMapIdByGuid(kAllCards[i]) >= 1 && GetMaxMapIdByGuid(kAllCards[i]) <= Max_Map_Count)
            {
                kAccRequest.map_id = (uint)GetMaxMapIdByGuid(kAllCards[i]);
                kEvent.AccreditRequests.Add(kAccRequest);
            }
            else
            {
                break;
            }
        }

        // The request is sent even when no node was added.
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_ACCREDIT_CARD);
        Debug.LogWarning("kEvent.AccreditRequests.Count = " + kEvent.AccreditRequests.Count);
        // Blocks the screen until the card-info reply (941) arrives, for up to 3 seconds.
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(941, 0.1f, 3f);
    }

    // 选择派遣
    public void OnReqSelectDispatch(List<int> kList, int nMapId)
    {
        // Sends every listed card to the same map, with no client-side check of power or free
        // slots.
        CSReqAccreditCard kEvent = new CSReqAccreditCard();
        kEvent.AccreditRequests = new List<AccreditCardRequestNode>();

        for (int i = 0; i < kList.Count; i++)
        {
            AccreditCardRequestNode kAccRequest = new AccreditCardRequestNode();
            kAccRequest.card_guid = (uint)kList[i];
            kAccRequest.map_id = (uint)nMapId;
            kEvent.AccreditRequests.Add(kAccRequest);
        }

        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_ACCREDIT_CARD);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(941, 0.1f, 3f);
    }

    // 武将判定最高地图ID
    public int GetMaxMapIdByGuid(int nGuid)
    {
        // Power is read with troop bonus types excluded. An invalid guid leaves nZhanli at 0, and
        // that returns -1.
        int nZhanli = 0;
        Dictionary<ECardBonusType, int> kBonusTypeDict = new Dictionary<ECardBonusType, int>();
        if (nGuid != SYSCardSystem.INVALID_GUID)
        {
            Singleton<SYSCardSystem>.Instance().GetCardAbility(nGuid, null, ECardAbility.CA_Zhanli, out nZhanli, SYSCardSystem.ExceptTroopAbilityBonusType, ref kBonusTypeDict);
        }

        if (nZhanli == 0)
        {
            return -1;
        }

        int nMaxId = -1;
        // Keeps the highest index whose threshold is met. With thresholds [100, 500, 2000, 8000]
        // and power 600, nMaxId ends at 1 and the method returns map 2. With power 50 it returns
        // 0.
        for (int i = 0; i < Max_Map_Count; i++)
        {
            if (nZhanli >= kMapCondition[i])
            {
                nMaxId = i;
            }
        }
        return nMaxId + 1;
    }

    // 获取战力最高武将可派遣最高图ID
    public int GetMaxMapId()
    {
        // 获取所有派遣武将列表
        List<int> kAllCards = new List<int>();
        CardSorter kCardSorter = new CardSorter();
        CardAbilityComparer kCardComparer = new CardAbilityComparer(ECardAbility.CA_Zhanli, CardAbilityComparer.ABILITY_SORT_TYPE.ZST_BIG_IN_FRONT);
        kCardSorter.AddComparer(kCardComparer);
        CardListGenerator kCardListGenerator = new CardListGenerator();
        kCardListGenerator.SetSorter(kCardSorter);
        List<int> kAllCardList = new List<int>();
        kCardListGenerator.Gen(ref kAllCardList);

        // 获取战力最高武将战力
        int nZhanli = 0;
        Dictionary<ECardBonusType, int> kBonusTypeDict = new Dictionary<ECardBonusType, int>();
        // Because of the descending sort, the first entry is the strongest card.
        if (kAllCardList[0] != SYSCardSystem.INVALID_GUID)
        {
            Singleton<SYSCardSystem>.Instance().GetCardAbility(kAllCardList[0], null, ECardAbility.CA_Zhanli, out nZhanli, SYSCardSystem.ExceptTroopAbilityBonusType, ref kBonusTypeDict);
        }

        // m_nMaxWariiorZhanli only grows, so the highest power seen in any call is kept even if
        // the top card later gets weaker.
        if (m_nMaxWariiorZhanli < nZhanli)
        {
            m_nMaxWariiorZhanli = nZhanli;
        }

        if (m_nMaxWariiorZhanli <= 0)
        {
            return -1;
        }

        // m_nMaxMapId is written only when a threshold is met, so otherwise it keeps its earlier
        // value (0 at start). With thresholds [100, 500, 2000, 8000] and stored power 2500, it
        // becomes 3.
        for (int i = 0; i < Max_Map_Count; i++)
        {
            if (m_nMaxWariiorZhanli >= kMapCondition[i])
            {
                m_nMaxMapId = i + 1;
            }
        }

        return m_nMaxMapId;
    }

    // 派遣返回
    public void OnRecDispatchResult()
    {
        GameEvent kEvent = PlayerData.Instance().GetGameEvent();
        // Every event handler reads the same shared current event, so events of any other type are
        // ignored here.
        if (kEvent.eventtype != 55)
        {
            return;
        }

        if (kEvent.intparam == null)
        {
            return;
        }

        // The first int param is the result code. 0 shows a start dialog line. AEC_NOT_ON_TIME
        // shows a notice and closes the event UI if it is open. Any other code is ignored.
        switch (kEvent.intparam[0])
        {
            case 0:
                ShowStartDialog();
                break;
            case (int)EACCREDIT_ERRORCODE.AEC_NOT_ON_TIME:
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Dispatch_NotTime);
                if (Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_Event))
                {
                    Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Event);
                }
                break;
            default:
                break;
        }
    }

    private void ShowStartDialog()
    {
        List<string> kDialogList = Singleton<SysDispatch>.Instance().GetDialog(0);  
        // Unity's integer Random.Range excludes the max, so every line of the type-0 list can be
        // picked.
        int nId = UnityEngine.Random.Range(0, kDialogList.Count);
        String strDialog = kDialogList[nId];
        SYSInfoSystem.Instance().AddUIMessageNotice(strDialog);
    }

    // 地图最低战力限制
    public int GetMapZhanLiLimit(int nMapId)
    {
        // Map ids are 1-based, so map 2 reads kMapCondition[1]. Ids outside 1..Count give -1.
        if (nMapId < 1 || nMapId > kMapCondition.Count)
        {
            return -1;
        }

        return kMapCondition[nMapId - 1];
    }

    // 获取战力大于某数值的武将列表
    public List<int> OnGetCardGuidListByZhanli(int nZhanli)
    {
        List<int> kGuidList = new List<int>();
        // A negative threshold returns an empty list without generating cards.
        if (nZhanli < 0)
        {
            return kGuidList;
        }

        // 获取所有派遣武将列表
        CardSorter kCardSorter = new CardSorter();
        CardAbilityComparer kCardComparer = new CardAbilityComparer(ECardAbility.CA_Zhanli, CardAbilityComparer.ABILITY_SORT_TYPE.ZST_BIG_IN_FRONT);
        kCardSorter.AddComparer(kCardComparer);
        CardListGenerator kCardListGenerator = new CardListGenerator();
        kCardListGenerator.SetSorter(kCardSorter);
        List<int> kAllCardList = new List<int>();
        kCardListGenerator.Gen(ref kAllCardList);

        // 获取已派遣所有武将
        List<int> kInactCards = new List<int>();
        if (kAccCardInfo != null && kAccCardInfo.AccreditCards != null)
        {
            for (int i = 0; i < kAccCardInfo.AccreditCards.Count; i++)
            {
                kInactCards.Add((int)kAccCardInfo.AccreditCards[i].card_guid);
            }
        }

        // 对于未派遣武将 遍历战力大于某数值的武将列表
        for (int i = 0; i < kAllCardList.Count; i++)
        {
            int nZhanliCard = 0;
            Dictionary<ECardBonusType, int> kBonusTypeDict = new Dictionary<ECardBonusType, int>();
            // An invalid guid keeps power 0, so it passes a threshold of 0.
            if (kAllCardList[i] != SYSCardSystem.INVALID_GUID)
            {
                Singleton<SYSCardSystem>.Instance().GetCardAbility(kAllCardList[i], null, ECardAbility.CA_Zhanli, out nZhanliCard, SYSCardSystem.ExceptTroopAbilityBonusType, ref kBonusTypeDict);
            }

            // A card is kept only if its power reaches the threshold and it is not already
            // dispatched. The result keeps the descending power order.
            if (nZhanliCard >= nZhanli)
            {
                if (!kInactCards.Contains(kAllCardList[i]))
                {
                    kGuidList.Add(kAllCardList[i]);
                }
            }
        }

        return kGuidList;
    }

    // 领取完成事件奖励
    public void OnReqDispatchReward(int nEventCount)
    {
        CSReqGetCompleteEventRewards kEvent = new CSReqGetCompleteEventRewards();
        kEvent.event_count = (uint)nEventCount;
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_COMPLETE_EVENT_REWARD);
        // Waits on 941, the card-info reply id, not on an id specific to rewards.
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(941, 0.1f, 5f);
    }

    // 请求派遣记录信息
    public void OnReqDispatchEventRecord()
    {        
        GameEvent kEvent = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_ACCREDIT_EVENT_LIST);
        // Blocks the screen until 948, which Init routes to OnRecDispatchEventRecord.
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(948, 0.1f, 5f);
    }

    // 派遣记录信息回复
    public void OnRecDispatchEventRecord(int iMsgType, System.IO.MemoryStream kStream)
    {
        // The record snapshot is replaced whole, and the dirty flag for DTI_DispatchEventRecord is
        // raised after the new value is stored.
        kEventList = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCAccreditEventList)) as SCAccreditEventList;
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_DispatchEventRecord);
    }

    // 获取派遣记录
    public SCAccreditEventList GetDispatchEventRecord()
    {
        return kEventList;
    }

    // 请求行动力
    public void OnReqDispatchActionPoint()
    {
        GameEvent kEvent = new GameEvent();
        // Nothing waits on the reply here. The value is stored once OnRecDispatchActionPoint sees
        // an event of type 70.
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_ACTION_POINT);        
    }

    // 行动力返回
    public void OnRecDispatchActionPoint()
    {
        GameEvent kEvent = PlayerData.Instance().GetGameEvent();
        if (kEvent.eventtype != 70)
        {
            return;
        }

        if (kEvent.intparam.Count < 1)
        {
            return;
        }

        // The first int param becomes the action point value returned by OnGetActionPoint.
        m_nActionPoint = kEvent.intparam[0];
    }

    // 获取行动力
    public int OnGetActionPoint()
    {
        return m_nActionPoint;
    }

    // 获取名声
    public int GetRenown()
    {
        return m_nRenownNum;
    }

    // 名声返回
    public void OnRecRenown()
    {
        GameEvent kEvent = PlayerData.Instance().GetGameEvent();
        if (kEvent.eventtype != 71)
        {
            return;
        }

        if (kEvent.intparam.Count < 1)
        {
            return;
        }

        // The first int param becomes the renown value returned by GetRenown.
        m_nRenownNum = kEvent.intparam[0];
    }

    // 初始化事件点位置
    private void InitEventPos()
    {
        Dictionary<int, CSVAccreditEventPos.Item>.Enumerator i = CSVAccreditEventPos.Instance().m_kItems.GetEnumerator();
        while (i.MoveNext())
        {
            KeyValuePair<int, CSVAccreditEventPos.Item> kPair = i.Current;
            CSVAccreditEventPos.Item element = kPair.Value;
            Vector3 kPos = new Vector3(element.fPosX, element.fPosY, element.fPosZ);

            // Only map ids 1–4 are stored; rows for any other map are dropped.
            switch (element.nMapID)
            {
                case 1:
                    kEventPos_Map01.Add(kPos);
                    break;
                case 2:
                    kEventPos_Map02.Add(kPos);
                    break;
                case 3:
                    kEventPos_Map03.Add(kPos);
                    break;
                case 4:
                    kEventPos_Map04.Add(kPos);
                    break;
            }
        }
    }

    // 获取事件位置列表
    public List<Vector3> GetEventPosList(int nMapId)
    {
        // Returns the cached list for maps 1–4 and null for any other id.
        switch (nMapId)
        {
            case 1:
                return kEventPos_Map01;
            case 2:
                return kEventPos_Map02;
            case 3:
                return kEventPos_Map03;
            case 4:
                return kEventPos_Map04;
            default:
                break;
        }

        return null;
    }

    // 请求一键完成事件
    public void OnReqAutoFinishEvent()
    {
        GameEvent kEvent = new GameEvent();
        // The batch result comes back as message 939, which Init routes to OnRecAutoEvent.
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_COMPLETE_EVENT_BATCH);
    }

    // 回复完成事件
    public void OnRecAutoEvent(int iMsgType, System.IO.MemoryStream kStream)
    {
        SCAccreditBatchCompleteEvents kEvent = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCAccreditBatchCompleteEvents)) as SCAccreditBatchCompleteEvents;
        // The event count shown to the player, taken straight from the reply.
        int nCount = (int)kEvent.batch_event_count;

        string str = string.Empty;
        // 遍历奖励
        for (int i = 0; i < kEvent.event_rewards.Count; i++)
        {
            string strResName = SYSInfoSystem.Instance().GetResourceName((ERewardType)kEvent.event_rewards[i].res_type);
            int nResCount = (int)kEvent.event_rewards[i].count;
            // Joins the rewards with commas. Two rewards give "A,B", each part formatted by
            // UI_Dispatch_AutoReward from a resource name and a count. No rewards give an empty
            // string.
            if (0 != i)
            {
                str += ",";
            }
            str += string.Format(ConstString.UI_Dispatch_AutoReward, strResName, nResCount);
        }

        // ui绑定 不在左上角
        GameObject kObj = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Event);
        // Moves the shown UI one unit back on z after ShowUI returns it.
        kObj.transform.localPosition += new UnityEngine.Vector3(0f, 0f, -1f);

        // Without a UIEvent component the UI stays open with no parameters set.
        UIEvent kEventUI = kObj.GetComponent<UIEvent>();
        if (null == kEventUI)
        {
            return;
        }

        List<String> kParams = new List<String>();
        // Parameter order matters: the event count first, then the joined reward text.
        kParams.Add(nCount.ToString());
        kParams.Add(str);
        kEventUI.SetParams(kParams);

        string tIDstr;
        int nID = 0;

        // Reads the Dispatch/EventId setting. When it is missing the id is 0, and a value that is
        // not a number makes int.Parse throw FormatException.
        if (!Singleton<UT_IniConfigSystem>.Instance().Get("Dispatch", "EventId", out tIDstr))
        {
            nID = 0;
        }
        else
        {
            nID = int.Parse(tIDstr);
        }

        kEventUI.SetAdventureInfo(nID);
        // Guid 0 is passed here, because a batch completion belongs to no single dispatched card.
        kEventUI.SetDispatchGuid(0);
    }

    #endregion

    #region 属性

    // 最大牌堆上限
    private const int Max_Map_Count = 4;
    /// <summary>
    /// Max_Card_Count caps the slots in auto dispatch and Max_Event_Count is the limit in
    /// HasAutoEvent. Max_Event_Record_Count is only returned by its getter.
    /// </summary>
    private const int Max_Card_Count = 20;
    private const int Max_Event_Count = 20;
    private const int Max_Event_Record_Count = 40;

    /// <summary>
    /// One dialog list per nType 0–5, filled by Init and selected by GetDialog.
    /// </summary>
    List<string> kDialogStart = new List<string>();
    List<string> kDialogMJ = new List<string>();
    List<string> kDialogJJ = new List<string>();
    List<string> kDialogZJ = new List<string>();
    List<string> kDialogCS = new List<string>();
    List<string> kDialogNJ = new List<string>();

    /// <summary>
    /// Index i holds the minimum power for map id i+1. GetMaxMapIdByGuid and GetMaxMapId read the
    /// first Max_Map_Count entries.
    /// </summary>
    List<int> kMapCondition = new List<int>();
    List<int> kEventReward = new List<int>();

    /// <summary>
    /// Event positions per map id, filled by InitEventPos.
    /// </summary>
    List<Vector3> kEventPos_Map01 = new List<Vector3>();
    List<Vector3> kEventPos_Map02 = new List<Vector3>();
    List<Vector3> kEventPos_Map03 = new List<Vector3>();
    List<Vector3> kEventPos_Map04 = new List<Vector3>();

    List<string> kMapNameList = new List<string>();
    List<int> kMapZhanliLimitList = new List<int>();    

    /// <summary>
    /// Latest server snapshots; each stays null until its first reply.
    /// </summary>
    SCAccreditCardInfo kAccCardInfo;
    SCAccreditEventList kEventList;

    // 行动力
    private int m_nActionPoint = 0;
    // 名声
    private int m_nRenownNum = 0;
    // 最高武将
    public int m_nMaxWariiorZhanli = 0;
    /// <summary>
    /// Public and written only by GetMaxMapId, together with m_nMaxWariiorZhanli.
    /// </summary>
    public int m_nMaxMapId = 0;

    #endregion
}
