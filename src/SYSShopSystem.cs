/*
 * Runs the shop purchase flow. SendBuyMoneyReq checks a goods id against the CSVShopMoney table
 * and sends a buy request. The server reply, handled in OnRLTBuyMoney, passes the returned order
 * serial to the SDK for payment, and PurchaseFinish clears the gate. On the iOS official channel,
 * CanRequestOrder and CanPay form a small state machine (None, then ReqOrder, then Pay) with a
 * ten-second deadline, so a request must come before its payment. Init registers network and
 * game-event handlers that also track bought in-game goods, redeem and money results and a rotated
 * weapon lottery list; Exit undoes five of those six registrations.
 */
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;
using System;

public class SYSShopSystem : Singleton<SYSShopSystem>
{
    /// <summary>
    /// Purchase gate state; it changes only through CanRequestOrder, CanPay and PurchaseFinish, and
    /// only on the iOS official channel.
    /// </summary>
    private BuyStatus m_eState;
    private EStoreType m_eStoreType;
    /// <summary>
    /// Time.time deadline for the gate; once it has passed, CanRequestOrder lets a new order
    /// through whatever the state, so a stalled purchase frees itself after ten seconds.
    /// </summary>
    private float m_fBuyLunaTime;
    /// <summary>
    /// Ids of in-game goods already bought; OnBuyGameGoodsUpdate rebuilds it and OnBuyOneGood
    /// appends to it, and GetUsedGoods hands out this same list object.
    /// </summary>
    private List<int> m_lUsedGoods = new List<int>();
    private List<int> m_lLotteryWeapons = new List<int>();
    /// <summary>
    /// Store type of the last good bought; it stays -1 until OnBuyOneGood gets an event with at
    /// least two parameters.
    /// </summary>
    private int m_nShopGoodsType = -1;
    /// <summary>
    /// Order serial of the last buy reply, compared in OnRLTBuyMoney so that a repeated reply does
    /// not start a second SDK payment.
    /// </summary>
    private string m_strLastCode = string.Empty;

    enum BuyStatus
    {
        /// <summary>
        /// 购买状态
        /// </summary>
        None = 0,
        ReqOrder = 1,
        Pay = 2,
    }

    public void Init()
    {
        // Msg handlers receive a raw payload stream to deserialize, while event handlers take
        // their data from PlayerData.GetGameEvent.
        MessageDispatcher.Instance().RegeditMsgFunc(7006, OnRLTBuyMoney); 
        MessageDispatcher.Instance().RegeditEventFunc(23, OnBuyOneGood);
        MessageDispatcher.Instance().RegeditEventFunc(24, OnRedeemGoods);
        MessageDispatcher.Instance().RegeditEventFunc(25, OnBuyGameMoney);
        MessageDispatcher.Instance().RegeditMsgFunc(762, OnWeaponLottery);
        MessageDispatcher.Instance().RegeditEventFunc(74, OnPaySuccess);

    }

    public void Exit()
    {
        MessageDispatcher.Instance().UnRegeditMsgFunc(7006, OnRLTBuyMoney);
        MessageDispatcher.Instance().UnRegeditEventFunc(23, OnBuyOneGood);
        MessageDispatcher.Instance().UnRegeditEventFunc(24, OnRedeemGoods);
        MessageDispatcher.Instance().UnRegeditEventFunc(25, OnBuyGameMoney);
        MessageDispatcher.Instance().UnRegeditMsgFunc(762, OnWeaponLottery);
    }

    /// <summary>
    /// 前端检测，目前仅IOS官方渠道需要检测
    /// </summary>
    public bool CanRequestOrder()
    {
        // Other channels skip the gate entirely and never change m_eState.
        if(Singleton<SdkInterface>.Instance().Data.ChannelType != SdkSource.iOS_Official)
        {
            return true;
        }
        // Example: a request at time 100 sets the deadline to 110; a second request at 105 with
        // state ReqOrder is refused, and one at 111 passes and moves the deadline to 121.
        if(m_eState == BuyStatus.None || m_fBuyLunaTime < Time.time)
        {
            m_eState = BuyStatus.ReqOrder;
            m_fBuyLunaTime = Time.time + 10;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 前端检测，目前仅IOS官方渠道需要检测
    /// </summary>
    public bool CanPay()
    {
        if(Singleton<SdkInterface>.Instance().Data.ChannelType != SdkSource.iOS_Official)
        {
            return true;
        }
        // Only a pending request can move to Pay, so a second CanPay is refused. Refreshing the
        // deadline also keeps CanRequestOrder blocked for ten more seconds unless PurchaseFinish
        // runs.
        if( m_eState == BuyStatus.ReqOrder )
        {
            m_eState = BuyStatus.Pay;
            m_fBuyLunaTime  = Time.time + 10;
            return true;
        }
        return false;
    }

    public void PurchaseFinish()
    {
        // A zero deadline is always behind Time.time, so the next CanRequestOrder passes at once.
        m_eState = BuyStatus.None;
        m_fBuyLunaTime = 0;
    }

    /// <summary>
    /// 每个商品都是单独的订单
    /// </summary>
    public void SendBuyMoneyReq( int iGoodsID, int iCount, string strNote )
    {
        // Zero or negative ids and counts are dropped without sending anything.
        if( iCount <= 0 || iGoodsID <= 0 )
        {
            return;
        }
        int iPlatformMoney = 0;
        // These two ids skip the table lookup and price check and are sent with platform money 0.
        if( iGoodsID != 9999 && iGoodsID != 9998)
        {
            CSVShopMoney.Item kCSVShopMoney = CSVShopMoney.Instance().GetItem(iGoodsID);
            if( kCSVShopMoney == null )
            {
                return;
            }

            // Outside the editor, the table row must belong to the running SDK type, otherwise no
            // order is made.
            if( Application.isEditor == false && kCSVShopMoney.nPlatformType != (int)Singleton<SdkInterface>.Instance().Data.SdkType ) //渠道设置的和平台不匹配
            {
                return;
            }

            // Total price is the per-unit value times the count, for example 6 × 2 = 12; a result
            // of zero or less aborts.
            iPlatformMoney = kCSVShopMoney.nPlatformMoneyValue * iCount;
            if (iPlatformMoney <= 0)
            {
                return;
            }
        }

        // The gate is checked after validation so that a rejected id does not move the state to
        // ReqOrder.
        if( CanRequestOrder() == false )
        {
            return;
        }

        CSReqBuyGoods kSend = new CSReqBuyGoods();
        kSend.iGoodsId = iGoodsID;
        kSend.iGoodsCount = iCount;
        kSend.iPlatformMoney = iPlatformMoney;
        kSend.iPlatformType = (int)Singleton<SdkInterface>.Instance().Data.SdkType;
        kSend.iZoneID =  Singleton<SdkInterface>.Instance().Data.ZoneId;
        kSend.strNote = strNote;
        Game.Instance().GetNetMsgSender().Send(kSend, ProtocolType.MG_CG_REQ_BUY);
    }

	public void OnRLTBuyMoney( int iMsgType, System.IO.MemoryStream kStream )
    {
        // A payload that does not deserialize to SCRltBuyGoods is ignored.
        SCRltBuyGoods rlt = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCRltBuyGoods)) as SCRltBuyGoods;
        if (rlt == null)
        {
            return ;
        }

        Debug.Log("OnRLTBuyMoney iPlatformMoney " + rlt.iPlatformMoney + " strCooOrderSerial " + rlt.strCooOrderSerial + " iGoodsId "
            + rlt.iGoodsId +" PlayerID " + PlayerData.Instance().GetPlayerID() + " ZoneId " + Singleton<SdkInterface>.Instance().Data.ZoneId);
        // Player info goes to the SDK on every reply, before the duplicate check.
        Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.SdkSubmitPlayerInfo, PlayerData.Instance().GetPlayerID().ToString(), 
                                                                        PlayerData.Instance().GetPlayerName(), SYSInfoSystem.Instance().GetZhanliLevel().ToString(), SYSInfoSystem.Instance().GetMaxZhanli().ToString());

        // 不知道条件被谁覆盖了，故判断cooperator orser serial number
        if (m_strLastCode == rlt.strCooOrderSerial)
        {
            return;
        }

        // The serial is stored before the table lookup and CanPay, so each serial is handled at
        // most once even if a later step aborts.
        m_strLastCode = rlt.strCooOrderSerial;

        int nOperaterID = -1;
        string strGoodsName = string.Empty;
        // The two special ids keep operator id -1 and an empty goods name; for other ids a missing
        // table row stops the payment.
        if (rlt.iGoodsId != 9999 && rlt.iGoodsId != 9998)
        {
            CSVShopMoney.Item kCSVShopMoney = CSVShopMoney.Instance().GetItem(rlt.iGoodsId);
            if (kCSVShopMoney == null)
            {
                return;
            }
            nOperaterID = kCSVShopMoney.nOperaterID;
            strGoodsName = kCSVShopMoney.sGoodsName;
        }
        // On the iOS official channel this needs state ReqOrder and moves it to Pay; if refused,
        // the SDK order is not placed.
        if (CanPay() == false)
        {
            return;
        }
        // The amount comes from the server reply, not the locally computed price.
        Singleton<SdkInterface>.Instance().OrderGoods(rlt.strCooOrderSerial, rlt.iPlatformMoney, rlt.iGoodsId.ToString(), nOperaterID, strGoodsName, PlayerData.Instance().GetPlayerID().ToString());
    }

    /// <summary>
    /// 游戏内商品数据更新
    /// </summary>
    public void OnBuyGameGoodsUpdate()
    {
        // Replaces the local list with the server-held shop goods data; a null intparam leaves the
        // list empty.
        GameEvent kEvent = PlayerData.Instance().GetDataObject<GameEvent>(DataTypeIndex.DTI_ShopGameGoods);
        if (kEvent == null)
        {
            return;
        }

        m_lUsedGoods.Clear();
        if( kEvent.intparam != null )
        {
            foreach( int iIndex in kEvent.intparam )
            {
                m_lUsedGoods.Add(iIndex);
            }
        }
    }

    /// <summary>
    /// 购买游戏内物品反馈
    /// </summary>
    private void OnBuyOneGood()
    {
        GameEvent kEvent = PlayerData.Instance().GetGameEvent(); 
        if (kEvent == null)
        {
            return;
        }

        // This guard returns only when the type differs and intparam is non-empty. After it, two
        // values are required: index 0 is the goods id and index 1 is the store type.
        if (kEvent.eventtype != 23
            && kEvent.intparam.Count > 0)
        {
            return;
        }
        if(kEvent.intparam.Count < 2)
        {
            return;
        }

        m_nShopGoodsType = kEvent.intparam[1];

        // SC_BuyOneGood 消息是单向更新，所以这里不更新服务器下发数据
        GameEvent kEventSend = PlayerData.Instance().GetDataObject<GameEvent>(DataTypeIndex.DTI_ShopGameGoods);
        // Creates the cached list on first use so the id can be added.
        if( kEventSend.intparam == null)
        {
            kEventSend.intparam = new List<int>();
        }
        // A repeated id changes nothing. A new id is always added to the cached event, but for the
        // hero store the used list, the stored data object and the dirty flag are left as they
        // were.
        if( kEventSend.intparam.Contains(kEvent.intparam[0]) == false )
        {
            kEventSend.intparam.Add(kEvent.intparam[0]);
            if (m_nShopGoodsType != (int)EStoreType.EST_Hero)
            {
                m_lUsedGoods.Add(kEvent.intparam[0]);
                PlayerData.Instance().SetDataObject(DataTypeIndex.DTI_ShopGameGoods, kEventSend);
                PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_ShopGameGoods);
            }
        }

    }

    public List<int> GetUsedGoods()
    {
        return m_lUsedGoods;
    }
    private void OnRedeemGoods()
    {
        GameEvent kEvent = PlayerData.Instance().GetGameEvent();
        if (kEvent == null)
        {
            return;
        }

        // Same guard as above. intparam[0] is a result code: 0 is success, -2 means used already,
        // and -1 or any other value shows the verification error.
        if (kEvent.eventtype != 24
            && kEvent.intparam.Count > 0)
        {
            return;
        }
        
        string strInfo = null;
        switch (kEvent.intparam[0])
        {
            case 0:
                strInfo = ConstString.ExchangeSuccess;
                break;
            case -2:
                strInfo = ConstString.UsedAlready;
                break;
            case -1:
                strInfo = ConstString.VerificationCodeError;
                break;
            default:
                strInfo = ConstString.VerificationCodeError;
                break;
        }
        SYSInfoSystem.Instance().AddUIMessageNotice(strInfo);
    }
    private void OnBuyGameMoney()
    {
        GameEvent kEvent = PlayerData.Instance().GetGameEvent();
        if (kEvent == null)
        {
            return;
        }
        
        if (kEvent.eventtype != 25
            && kEvent.intparam.Count > 0)
        {
            return;
        }

        string strInfo = null;
        // A positive result shows success and zero or less shows failure; both notices begin with
        // the Money text.
        if (kEvent.intparam[0] > 0)
        {
            strInfo = ConstString.Money + ConstString.BuySuccess;
        }
        else
        {
            strInfo = ConstString.Money + ConstString.BuyFail;
        }
        SYSInfoSystem.Instance().AddUIMessageNotice(strInfo);
    }
    private void OnWeaponLottery( int iMsgType, System.IO.MemoryStream kStream )
    {
        GameEvent kEvent = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        // A missing event or parameter list is ignored, which keeps the previous lottery list.
        if( kEvent == null || kEvent.intparam == null)
        {
            return;
        }
        // 循环神器宝箱
        int iFirstWeaponIndex = UnityEngine.Random.Range(0, kEvent.intparam.Count);
        // The integer Random.Range excludes its upper bound, so the start index lies in [0, Count)
        // and the list is copied in rotated order. For example, [a,b,c,d] with start 2 gives
        // [c,d,a,b]. An empty list skips the loop and leaves the result empty.
        int iCurWeaponIndex = 0;
        m_lLotteryWeapons.Clear();
        for(int i = 0; i < kEvent.intparam.Count; i ++)
        {
            iCurWeaponIndex = (iFirstWeaponIndex + i) % kEvent.intparam.Count;
            m_lLotteryWeapons.Add(kEvent.intparam[iCurWeaponIndex]);
        }
    }
    /// <summary>
    /// Returns the live list; ClearWeaponList empties it in place.
    /// </summary>
    public List<int> GetWeaponList()
    {
        return m_lLotteryWeapons;
    }
    public void ClearWeaponList()
    {
        m_lLotteryWeapons.Clear();
    }

    private void OnPaySuccess()
    {
        GameEvent kEvent = PlayerData.Instance().GetGameEvent();
        if (kEvent == null)
        {
            return;
        }
        
        // Same guard pattern, here on strparam; strparam[0] is passed as is to the SDK pay
        // statistics call.
        if (kEvent.eventtype != 74
            && kEvent.strparam.Count > 0)
        {
            return;
        }
		//第三方计费接口需求，支付完成后给sdk发送灵娜数量
		Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.FlGamePayStatistics, kEvent.strparam[0]);
    }

    public void SetStoreType(EStoreType eStoreType)
    {
        // Negative or out-of-range values fall back to EST_Diamond.
        if (eStoreType >= 0 && eStoreType < (EStoreType.EST_MaxNum))
        {
            m_eStoreType = eStoreType;
        }
        else
        {
            m_eStoreType = EStoreType.EST_Diamond;
        }
    }
    public EStoreType GetStoreType()
    {
        return m_eStoreType;
    }
    public ERewardType GetRewardTypeByStoreType(EStoreType eType)
    {
        // Only four store types map to a reward type; every other type gives RT_None.
        ERewardType eReward = ERewardType.RT_None;
        switch (eType)
        {
            case EStoreType.EST_TechPower:
                eReward = ERewardType.RT_TechPower;
                break;
            case EStoreType.EST_Order:
                eReward = ERewardType.RT_Junling;
                break;
            case EStoreType.EST_Cardsoul:
                eReward = ERewardType.RT_CardSoul;
                break;
            case EStoreType.EST_Gear:
                eReward = ERewardType.RT_Gear;
                break;
        }
        return eReward;
    }
}
