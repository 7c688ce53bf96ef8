/*
 * Card-lottery client state. UI messages set the lottery type and the draw count. SendLotRequest,
 * exposed through MessageDispatcher.m_SendLotteryRequest, checks capacity and currency for that
 * pair and sends CS_LOTTERY_CARD. The SC_LOTTERY_CARD handler broadcasts the best card plus the
 * rest and may queue the rest for display; Update later turns queued cards into notices and
 * reports completion to the server. Init and Exit add and remove the same listeners and must be
 * paired, while the remaining methods derive card pools and open activities from CSV tables and
 * the activity system and hold per-type extra-reward flags.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using LitJson;
using System;
/// <summary>
/// 抽卡子系统
/// </summary>
public class SYSLotteryCard : Singleton<SYSLotteryCard>
{
    /// <summary>
    /// One drawn card queued for display after a multi-card reply. newCard holds the result of
    /// SYSCardSystem.Collected(id) as evaluated when the reply arrived.
    /// </summary>
    public class CardStatus
    {
        public int cardId;
        public int cardLevel;
        public int cardAdv;
        public bool newCard;
    }

    /// <summary>
    /// Sizes m_nLotTypeState and bounds SetLotTypeExtraReward, so valid indexes run from 0 to 6.
    /// </summary>
    static int m_MaxTypeCount = 7;

    //对应每种抽卡类型活动的额外奖励,2表示已领取,1表示已开启,0表示未开启
    private int[] m_nLotTypeState = new int[m_MaxTypeCount];

    //抽卡卡牌展示字典，卡牌ID->是否有新卡标志
    Dictionary<int, bool> m_kShowCards = new Dictionary<int, bool>();
    //抽卡卡牌展示表，用于显示抽卡得到的新卡和重复卡，卡牌ID
    List<CardStatus> m_ShowCards = new List<CardStatus>();

    /// <summary>
    /// Must be matched by Exit. A second Init without an Exit in between adds SendLotRequest to the
    /// delegate a second time.
    /// </summary>
    public void Init()
    {
        MessageHelper.AddListener<int>(MessageName.MN_LotteryTypeChange, SetLotType);
        MessageHelper.AddListener<int>(MessageName.MN_LotteryTimesChange, SetLotTimes);

        MessageDispatcher.Instance().m_SendLotteryRequest += SendLotRequest;
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_LOTTERY_CARD, OnRecieve_SCLotteryCard);
        MessageDispatcher.Instance().RegeditEventFunc((int)EventHint.EVENT_LOTTERY_UNFINISH, OnLotteryUnfinish);
    }

    public void Exit()
    {
        MessageHelper.RemoveListener<int>(MessageName.MN_LotteryTypeChange, SetLotType);
        MessageHelper.RemoveListener<int>(MessageName.MN_LotteryTimesChange, SetLotTimes);

        MessageDispatcher.Instance().m_SendLotteryRequest -= SendLotRequest;
        MessageDispatcher.Instance().UnRegeditMsgFunc((int)ProtocolType.SC_LOTTERY_CARD, OnRecieve_SCLotteryCard);
        MessageDispatcher.Instance().UnRegeditEventFunc((int)EventHint.EVENT_LOTTERY_UNFINISH, OnLotteryUnfinish);
    }

    /// <summary>
    /// Returns early, leaving the queue intact for a later call, unless cards are queued, the main
    /// UI is open, no scene is loading and no dialog is open. Only then does each queued card
    /// become a notice, after which ShowCardsComplete empties the queue.
    /// </summary>
    public void Update()
    {
        if (m_ShowCards.Count == 0)
            return;
        if (!Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_MAIN))
            return;
        if (Game.Instance().IsLoadingScene())
            return;
        if (Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_Dialog))
            return;

        for (int i = 0; i < m_ShowCards.Count; i++)
        {
            SYSInfoSystem.Instance().AddNotice(1, 1, 20, m_ShowCards[i].cardId);
        }
        ShowCardsComplete();
    }

    private string CheckLotteryValue()
    {
        bool check = true;
        // Capacity guard, checked before the type lookup. With m_nTimes at 10, a draw is refused
        // once the card count exceeds MAX_CARD_COUNT - 60.
        if (Singleton<SYSCardSystem>.Instance().GetAllCardGuid().Count > SYSCardSystem.MAX_CARD_COUNT - m_nTimes - 50)
        {
            return ConstString.CardCopiesFull;
        }
        CSVLotteryType.Item csvLotType = CSVLotteryType.Instance().GetItem(m_nLotType);
        // A type with no CSVLotteryType row is refused with the literal message "CSV Error".
        if (csvLotType == null)
        {
            return "CSV Error";
        }
        // When the EOT_MAGICSUIT feature is open, only coins count. Otherwise a coin shortage is
        // allowed if money covers nResCount per draw: nResCount 200 with 10 draws needs 2000
        // money.
        bool showGold = SYSInfoSystem.Instance().IsOpened((int)EOpenType.EOT_MAGICSUIT);
        string msg = string.Empty;
        // Types with no case here, such as CLT_Qun or CLT_Weapon, keep check true and pass.
        switch (m_nLotType)
        {
            case (int)ECardLotteryType.CLT_Normal:
                msg = ConstString.FreeTimesOut;
                if (SYSInfoSystem.Instance().GetFreeLotteryCount() < m_nTimes)
                    check = false;
                break;
            case (int)ECardLotteryType.CLT_Score:
                if (showGold)
                {
                    msg = ConstString.NoSilverCoin;
                    if (SYSInfoSystem.Instance().GetSilverCoin() < m_nTimes)
                        check = false;
                }
                else
                {
                    msg = ConstString.MoneyNotEnough;
                    if (SYSInfoSystem.Instance().GetSilverCoin() < m_nTimes && SYSInfoSystem.Instance().GetMoney() < csvLotType.nResCount * m_nTimes)
                        check = false;
                }
                break;
            case (int)ECardLotteryType.CLT_Lucky:
                // Lucky draws need 100 god-lottery value per draw, so 5 draws need 500.
                msg = ConstString.GodLuckysOut;
                if (SYSInfoSystem.Instance().GetGodLotteryValue() < 100 * m_nTimes)
                    check = false;
                break;
            case (int)ECardLotteryType.CLT_RMB:
            case (int)ECardLotteryType.CLT_Wei:
            case (int)ECardLotteryType.CLT_Shu:
            case (int)ECardLotteryType.CLT_Wu:
                if (showGold)
                {
                    msg = ConstString.NoGoldCoin;
                    if (SYSInfoSystem.Instance().GetGoldCoin() < m_nTimes)
                        check = false;
                }
                else
                {
                    msg = ConstString.MoneyNotEnough;
                    if (SYSInfoSystem.Instance().GetGoldCoin() < m_nTimes && SYSInfoSystem.Instance().GetMoney() < csvLotType.nResCount * m_nTimes)
                        check = false;
                }
                break;
        }
        if (!check)
            return msg;
        return null;
    }
    /// <summary>
    /// Handler behind m_SendLotteryRequest. It returns the refusal message from CheckLotteryValue
    /// without sending anything, or returns null after the request is sent.
    /// </summary>
    string SendLotRequest()
    {
        string strMessage = CheckLotteryValue();
        if (strMessage != null)
            return strMessage;
        // The wait for SC_LOTTERY_CARD is set up before the request goes out.
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)ProtocolType.SC_LOTTERY_CARD, 0, 5);
        sanguoprotocol.CSLotteryCard sendObj = new sanguoprotocol.CSLotteryCard();
        sendObj.prototype = (int)ProtocolType.CS_LOTTERY_CARD;
        sendObj.lotteryType = m_nLotType;
        sendObj.times = m_nTimes;
        Game.Instance().GetNetMsgSender().Send(sendObj, ProtocolType.CS_LOTTERY_CARD);
        return null;
    }

    /// <summary>
    /// Invoked through MN_LotteryTypeChange. It stores the type that CheckLotteryValue checks and
    /// that the request carries.
    /// </summary>
    void SetLotType(int nType)
    {
        if (nType > 0 || nType < 1001)
        {
            m_nLotType = nType;
        }
        else
        {
            m_nLotType = (int)ECardLotteryType.CLT_Invalid;
        }
    }
    /// <summary>
    /// Invoked through MN_LotteryTimesChange. It stores the draw count used both by the checks and
    /// by the request.
    /// </summary>
    void SetLotTimes(int times)
    {
        if (m_nLotType > 0 || m_nLotType < 1001)
        {
            m_nTimes = times;
        }
        else
        {
            m_nTimes = (int)ECardLotteryType.CLT_Invalid;
        }
    }

    void OnRecieve_SCLotteryCard(int iMsgType, MemoryStream kStream)
    {
        sanguoprotocol.SCLotteryCard csCard = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(sanguoprotocol.SCLotteryCard)) as sanguoprotocol.SCLotteryCard;
        if (csCard == null)
            return;

        // Entry 0 of lieCard is treated as the best card and is kept out of the cards list;
        // entries 1 onward form that list.
        int cardId = csCard.lieCard[0].cardID;
        int cardLevel = csCard.lieCard[0].caredLevel;
        int cardAdv = csCard.lieCard[0].cardAdvLevel;
        Card bestCard = new Card(cardId, cardLevel, cardAdv);
        // The previous queue is dropped even if it was never shown. It is refilled only when entry
        // 0 has guid 0.
        m_ShowCards.Clear();

        List<Card> cards = new List<Card>();
        for (int i = 1; i < csCard.lieCard.Count; i++)
        {
            int id = csCard.lieCard[i].cardID;
            int level = csCard.lieCard[i].caredLevel;
            int adv = csCard.lieCard[i].cardAdvLevel;
            cards.Add(new Card(id, level, adv));

            //一键抽卡展示入栈
            if (csCard.lieCard[0].guid == 0)
            {

                CardStatus cardStatus = new CardStatus();
                cardStatus.cardId = id;
                cardStatus.cardLevel = level;
                cardStatus.cardAdv = adv;
                cardStatus.newCard = Singleton<SYSCardSystem>.Instance().Collected(id);
                m_ShowCards.Add(cardStatus);
            }
        }
        // Listeners receive the best card and the rest. m_nDirty then rises by one per reply, so
        // pollers of GetDirty can detect new results.
        MessageHelper.Broadcast<Card, List<Card> >(MessageName.MN_LotteryCardRsp, bestCard, cards);

        m_nDirty++;
    }

    void OnLotteryUnfinish()
    {
        sanguoprotocol.GameEvent csEvent = PlayerData.Instance().GetGameEvent();
        // Only an event with exactly five int params is handled, and each value is posted as a
        // notice.
        if (csEvent.intparam.Count != 5)
            return;
        for (int i = 0; i < csEvent.intparam.Count; i++)
        {
            SYSInfoSystem.Instance().AddNotice(1, 1, 20, csEvent.intparam[i]);
        }    
    }

    public void SetLotTypeExtraReward(int index, int type)
    {
        // Indexes outside 0 to m_MaxTypeCount - 1 are ignored.
        if (index < 0 || index > m_MaxTypeCount - 1)
            return;
        m_nLotTypeState[index] = type;
    }

    public int GetLotTypeExtraReward(int index)
    {
        return m_nLotTypeState[index];
    }

    /// <summary>
    /// Type, count and reply counter all start at the value of CLT_Invalid until they are set.
    /// </summary>
    int m_nLotType = (int)ECardLotteryType.CLT_Invalid;
    int m_nTimes = (int)ECardLotteryType.CLT_Invalid;
    int m_nDirty = (int)ECardLotteryType.CLT_Invalid;

    public int GetLotType() { return m_nLotType; }
    public int GetLotTimes() { return m_nTimes; }
    public int GetDirty() { return m_nDirty; }

    public List<CardStatus> GetShowCards()
    {
        // Returns the live queue, so changes made by the caller affect what Update shows.
        return m_ShowCards;
    }

    public void ShowCardsComplete()
    {
        // The queue is cleared before CS_LOTTERY_COMPLETE is sent with an empty payload.
        m_ShowCards.Clear();
        Game.Instance().GetNetMsgSender().Send(string.Empty, ProtocolType.CS_LOTTERY_COMPLETE);//抽卡完成
    }

    private List<int> GetLotteryCardList(ECardLotteryType eType)
    {
        List<int> cardList = new List<int>();
        List<int> cardGroupList = new List<int>();
        // Reads the ten group ids from this type's CSVLotteryRateNew row and skips zeros. For each
        // remaining group it scans every CSVLotteryGroupNew row, collecting distinct card ids in
        // first-seen order.
        CSVLotteryRateNew.Item Datai = CSVLotteryRateNew.Instance().GetItem((int)eType);
        cardGroupList.Add(Datai.nGroupID_1);
        cardGroupList.Add(Datai.nGroupID_2);
        cardGroupList.Add(Datai.nGroupID_3);
        cardGroupList.Add(Datai.nGroupID_4);
        cardGroupList.Add(Datai.nGroupID_5);
        cardGroupList.Add(Datai.nGroupID_6);
        cardGroupList.Add(Datai.nGroupID_7);
        cardGroupList.Add(Datai.nGroupID_8);
        cardGroupList.Add(Datai.nGroupID_9);
        cardGroupList.Add(Datai.nGroupID_10);

        foreach (int groupId in cardGroupList)
        {
            if (groupId == 0)
                continue;

            foreach (var item in CSVLotteryGroupNew.Instance().m_kItems)
            {
                CSVLotteryGroupNew.Item Data1 = item.Value;
                if (Data1.nGroupType == groupId)
                {
                    if (!cardList.Contains(Data1.nCardID))
                        cardList.Add(Data1.nCardID);
                }
            }
        }

        return cardList;
    }

    public List<int> GetLotteryCardPhotoList(int eType, List<int> kQualityFilter = null,List<int> kMilitypeFilter = null,List<int> kGenderFilter = null,List<int> kCountryFilter = null)
    {
        List<int> cardList = GetLotteryCardList((ECardLotteryType)eType);
        // The pool is filtered by SYSCardSystem and then reordered so cards whose
        // GetCardnIndexByCSVId is 0 come first, each part keeping its own order. For example, [A,
        // B, C] with only B at 0 gives [B, A, C].
        List<int> result = Singleton<SYSCardSystem>.Instance().GetCardPhotoList(kQualityFilter, kMilitypeFilter, kGenderFilter, kCountryFilter, cardList);
        List<int> showCards = new List<int>();
        List<int> unshowCards = new List<int>();
        for (int i = 0; i < result.Count; i++)
        {
            if (Singleton<SYSCardSystem>.Instance().GetCardnIndexByCSVId(result[i]) == 0)
            {
                unshowCards.Add(result[i]);
            }
            else
            {
                showCards.Add(result[i]);
            }
        }
        unshowCards.AddRange(showCards);
        return unshowCards;
    }


    public bool CheckCard(bool isSingleLottery)
    {
        int increaseCount = isSingleLottery ? 1 : 5;
        // A single draw adds 1 and any other draw adds 5. For a single draw, a count of 499 passes
        // and a count of 500 is refused.
        if (Singleton<SYSCardSystem>.Instance().GetAllCardGuid().Count > 500 - increaseCount)
        {
            Singleton<UIManager>.Instance().ShowMessageUI(ConstString.CardCopiesFull);
            return false;
        }
        return true;
    }

    public bool CheckWeapon(bool isSingleLottery)
    {
        int increaseCount = isSingleLottery ? 1 : 10;
        int weaponCount = Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponList().Count;

        // A ten-draw with 91 weapons exceeds the limit of 90 and is refused, and the message is
        // formatted with 90.
        if (weaponCount > 100 - increaseCount)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(string.Format(ConstString.WeaponFull, 100 - increaseCount));
            return false;
        }
        return true;
    }
    /// <summary>
    /// 通过类型获取对应活动累积活动的type
    /// </summary>
    public int GetAccunmuActConcernType(ECardLotteryType eType)
    {
        // Types with no case return -1. GetOpenActivityIdsByLotType compares this value with each
        // accumulation activity's concern type.
        int concernType = -1;
        switch (eType)
        {
            case ECardLotteryType.CLT_RMB://宝石
                concernType = 6;
                break;
            case ECardLotteryType.CLT_Weapon://武器
                concernType = 8;
                break;
            case ECardLotteryType.CLT_Wei:
            case ECardLotteryType.CLT_Shu:
            case ECardLotteryType.CLT_Wu:
            case ECardLotteryType.CLT_Qun:
                concernType = 7;
                break;
        }
        return concernType;
    }

    /// <summary>
    /// 是否主商店类型正在活动中
    /// </summary>
    public bool IsShopTypeInActivity(ECardShopType eShopType)
    {
        // True when any lottery type of the shop has at least one open activity; a shop type with
        // no lottery types gives false.
        List<ECardLotteryType> types = Singleton<SYSLotteryCard>.Instance().GetCardLotteryTypes(eShopType);
        foreach (ECardLotteryType lotType in types)
        {
            if (Singleton<SYSLotteryCard>.Instance().GetOpenActivityIdsByLotType(lotType).Count > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取最新的活动列表
    /// </summary>
    private List<SYSAcivityBase> GetNewestBaseActivityList()
    {
        // Keeps only CSVActivity rows whose activity object exists, is open and is of the
        // extra-reward or accumulation kind.
        List<SYSAcivityBase> acList = new List<SYSAcivityBase>();
        foreach (var item in CSVActivity.Instance().m_kItems)
        {
            CSVActivity.Item activityItem = item.Value;
            SYSAcivityBase baseActivity = Singleton<SYSActivitySystem>.Instance().GetAcivity(activityItem.id);
            if (baseActivity == null || !baseActivity.IsOpen())
                continue;
            if (activityItem.nType == (int)EActivityType.EAT_ACT_EXTRA_REWARD)
            {
                acList.Add(baseActivity);
            }
            if (activityItem.nType == (int)EActivityType.EAT_ACT_ACCUNMULATE)
            {
                acList.Add(baseActivity);
            }
        }
        return acList;
    }
    /// <summary>
    /// 通过抽卡类型处于开启状态的activityIds
    /// </summary>
    public List<int> GetOpenActivityIdsByLotType(ECardLotteryType eLotType)
    {
        // Rebuilds the list on every call. An extra-reward activity counts when its state for this
        // lottery type is AS_STARTED, and an accumulation activity counts when its concern type
        // equals GetAccunmuActConcernType for this type.
        List<int> ids = new List<int>();

        List<SYSAcivityBase> acList = GetNewestBaseActivityList();

        foreach (SYSAcivityBase activity in acList)
        {
            if (activity.m_iAcivityType == (int)EActivityType.EAT_ACT_EXTRA_REWARD)
            {
                SYSActivityExtraReward acExtra = Singleton<SYSActivitySystem>.Instance().GetAcivity(activity.m_iAcivityID) as SYSActivityExtraReward;
                if (acExtra.GetLotTypeState((int)eLotType) == (int)ACTIVITY_STATE.AS_STARTED)
                {
                    ids.Add(activity.m_iAcivityID);
                }
            }
            else if (activity.m_iAcivityType == (int)EActivityType.EAT_ACT_ACCUNMULATE)
            {
                SYSActivityAccumulation acAccumu = Singleton<SYSActivitySystem>.Instance().GetAcivity(activity.m_iAcivityID) as SYSActivityAccumulation;
                if ((int)acAccumu.GetActivityConcenrnType(activity.m_iAcivityID) == Singleton<SYSLotteryCard>.Instance().GetAccunmuActConcernType(eLotType))
                {
                    ids.Add(activity.m_iAcivityID);
                }
            }
        }
        return ids;
    }

    /// <summary>
    /// 获取开启抽卡类型
    /// </summary>
    public List<ECardLotteryType> GetCardLotteryTypes(ECardShopType eType)
    {
        // The card shop offers six lottery types and the weapon shop offers one; any other shop
        // type yields an empty list.
        List<ECardLotteryType> results = new List<ECardLotteryType>();
        switch (eType)
        {
            case ECardShopType.EST_Card:
                {
                    results.Add(ECardLotteryType.CLT_Normal);
                    results.Add(ECardLotteryType.CLT_RMB);
                    results.Add(ECardLotteryType.CLT_Wei);
                    results.Add(ECardLotteryType.CLT_Shu);
                    results.Add(ECardLotteryType.CLT_Wu);
                    results.Add(ECardLotteryType.CLT_Qun);
                }
                break;
            case ECardShopType.EST_Weapon:
                {
                    results.Add(ECardLotteryType.CLT_Weapon);
                }
                break;
        }
        return results;
    }
}
