using System;
using System.Collections.Generic;
using sanguoprotocol;
using ProtoBuf;

// 月卡
public class SYSActivityLunaCard : SYSAcivityBase
{
    /// <summary>
    /// Maps each platform type to the monthly-card good ID; the first good listed for a platform
    /// wins and later duplicates are only logged.
    /// </summary>
    Dictionary<int, int> dSDKTypeToGoodID = new Dictionary<int, int>();   // {china's sdk type}-->{good id}      // {渠道类型}-->{月卡商品ID}

    /// <summary>
    /// Parses strParam1 as '|'-separated good IDs; any entry that is not an int, is not in the shop
    /// table, or is not flagged as a monthly card fails the whole init.
    /// </summary>
    public override bool InitEx(CSVActivity.Item rItem)
    {
        string[] sLunaCardGoods = rItem.strParam1.Split('|');   // strParam1

        // foreach good
        foreach(string s in sLunaCardGoods)
        {
            // get item
            int goodID = 0;
            if(! int.TryParse(s, out goodID))
            {
                return false;   // error, bad format
            }

            // shop item
            CSVShopMoney.Item shopItem = CSVShopMoney.Instance().GetItem(goodID);   // csv配置错误
            if (null == shopItem)
            {
                return false;   // error, bad format
            }

            // is luna card ?
            if (shopItem.iIsLunaCard != 1)  // error, bad format
            {
                return false;
            }

            // A duplicate platform type keeps the earlier good ID, so the order of IDs in
            // strParam1 decides which good is sold.
            if(!dSDKTypeToGoodID.ContainsKey(shopItem.nPlatformType))
            {
                dSDKTypeToGoodID.Add(shopItem.nPlatformType, goodID);
            }
            else
            {
                UnityEngine.Debug.Log("Luna card channel type  duplicate: " +  shopItem.nPlatformType); // 月卡渠道类型重复！
            }            

        }// foreach(string s in sLunaCardGoods)
        return true;
    }

    /// <summary>
    /// Sends a buy request only when this activity has player data, the buy window is still open
    /// and the card is not already paid.
    /// </summary>
    public void RequestBuyLunaCard()
    {
        // asset
        SCLunaCardAsset asset = PlayerData.Instance().GetDataObject< SCLunaCardAsset >( DataTypeIndex.DTI_LunaCardAsset);
        if (null == asset)
        {
            return;
        }

        // find this item's data
        SCLunaCardData theItemData = null;
        foreach(SCLunaCardData data in asset.kLunaCardDatas)
        {
            if (data.iActivityID == m_iAcivityID)
            {
                theItemData = data;
                break;
            }
        }
        if (null == theItemData)
        {
            // if this data is nil, just ignore
            return;
        }

        // if out of date, just ignore
        ulong nServerTimer = Singleton<UT_TimeSystem>.Instance().GetServerTime();
        // The buy end time is compared against server time, not device time, so a changed device
        // clock does not reopen the window.
        if ((long)nServerTimer >= theItemData.iBuyEndTime)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.out_of_buy_period);
            return;
        }

        if (theItemData.bPaid)
        {            
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.luna_card_in_cd);
            return;
        }
        
        // good id
        int goodID = GetGoodID();

        // request
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(7006, 0.0f, 5.0f);  // 请求购买 luna card
        // The good ID can be 0 when no good is configured for the current platform; that value is
        // still sent as it stands.
        Singleton<SYSShopSystem>.Instance().SendBuyMoneyReq((int)goodID, 1, "LunaCard");
    }

    /// <summary>
    /// Resolves the good for the platform type reported by the SDK at call time.
    /// </summary>
    public int GetGoodID()
    {
        // sdk type
        int iSDKType = (int)(Singleton<SdkInterface>.Instance().Data.SdkType);

        // good id
        int iGoodID = goodIdFromSDKType(iSDKType);

        return iGoodID;
    }

    //  月卡的 {goodId}
    public int goodIdFromSDKType(int iSDKType)
    {
        // Returns 0 when the platform has no mapped good, since TryGetValue leaves the out value
        // at its default.
        int iGoodID = 0;
        dSDKTypeToGoodID.TryGetValue(iSDKType, out iGoodID);  // may fail
        return iGoodID;
    }



}
