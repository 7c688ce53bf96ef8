/*
 * Tracks purchasable gift packages by combining rows of the static CSVGiftPackage table with
 * purchase state sent by the server. GiftPackage wraps one table row and reads the bought count
 * and condition flag from the SCGiftPackgeAsset held in PlayerData. SYSGiftPackageSystem builds
 * one GiftPackage per table row and registers its network handlers in Init, so Init must run
 * before any lookup. OnReqGiftList sends a query and marks that the reply should open the gift UI.
 * OnRecGiftList stores the deserialized list in m_kGiftAsset, which the banner, lookup and title
 * helpers read. Prompt helpers scan every table row to decide whether a prompt marker is shown.
 */
using System.Collections.Generic;
using System.IO;

using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;

using sanguoprotocol;

public class GiftPackage
{
    /// <summary>
    /// Requires nID to exist in CSVGiftPackage, since nUIType is read from the returned row without
    /// a null check.
    /// </summary>
    public GiftPackage(int nID)
    {
        m_nID = nID;

        CSVGiftPackage.Item giftPackg = CSVGiftPackage.Instance().GetItem(m_nID);

        m_nTypeID = giftPackg.nUIType;
    }

    public void Buy()
    {
        
    }

    public bool AllConditionSatisfy()
    {
        return true;
    }

    /// <summary>
    /// Searches the asset stored in PlayerData, not the system's m_kGiftAsset, and returns the
    /// first entry whose nPackageID equals this package's id. Returns null when the asset or its
    /// list is missing.
    /// </summary>
    private SCGiftPackageItem findGiftPackageItem(int id)
    {
        SCGiftPackgeAsset giftPackgeAsset = PlayerData.Instance().GetDataObject<SCGiftPackgeAsset>();

        if (giftPackgeAsset == null || giftPackgeAsset.giftItems == null)
            return null;

        foreach(SCGiftPackageItem kItem in giftPackgeAsset.giftItems)
        {
            if(kItem.nPackageID == this.m_nID)
            {
                return kItem;
            }
        }
        return null;
    }

    public int BoughtCount()
    {
        SCGiftPackageItem item = findGiftPackageItem(m_nID);

        // A package with no server entry counts as never bought.
        return (item == null) ? 0 : (int)item.BoughtCount;
    }

    public int BuyCountLimit()
    {
        CSVGiftPackage.Item giftPackage = CSVGiftPackage.Instance().GetItem(m_nID);
        return giftPackage.nBuyCountLimit;
    }

    public bool DisplayBuyCount()
    {
        CSVGiftPackage.Item giftPackage = CSVGiftPackage.Instance().GetItem(m_nID);
        return giftPackage.nDisplayBuyCount == 1;
    }

    /// <summary>
    /// Hidden when the server has no entry for the package. A satisfied condition always shows it.
    /// Otherwise the table's bHide == 1 decides, and a missing table row means shown.
    /// </summary>
    public bool ShouldHide()
    {
        SCGiftPackageItem item = findGiftPackageItem(m_nID);

        if (item == null)
            return true;

        if (item.checkConditionOK == true)
            return false;

        CSVGiftPackage.Item giftPackage = CSVGiftPackage.Instance().GetItem(m_nID);
        return (giftPackage != null) ? (giftPackage.bHide == 1) : false;
    }

    public int GetUITypeID()
    {
        return m_nTypeID;
    }

    public void RefreshDataState()
    {
        // For example, bought 2 of a limit of 3 and not hidden gives true; bought 3 of 3 gives
        // false.
        m_bAvailableToBuy = AllConditionSatisfy() && BoughtCount() < BuyCountLimit() && (false == ShouldHide());
    }

    int m_nID;
    int m_nTypeID;

    List<int> m_kRewardTypes = new List<int>();
    List<int> m_kRewardCounts = new List<int>();
    List<List<int>> m_kRewardParams = new List<List<int>>();
    List<string> m_kRewardNames = new List<string>();

    bool m_bAvailableToBuy;

    float m_fResetWaitBoughtCountTick = 0f;
}

public class SYSGiftPackageSystem : Singleton<SYSGiftPackageSystem>
{
    public SYSGiftPackageSystem()
    {

    }

    /// <summary>
    /// Keys come from the table dictionary, so calling Init twice makes Dictionary.Add throw on the
    /// first repeated key. Message id 90 is the same id that OnReqGiftList waits on.
    /// </summary>
    public void Init()
    {
        foreach (KeyValuePair<int, CSVGiftPackage.Item> pair in CSVGiftPackage.Instance().m_kItems)
        {
            m_kGiftPackages.Add(pair.Key, new GiftPackage(pair.Key));
        }

        MessageDispatcher.Instance().RegeditMsgFunc(90, OnRecGiftList);
        MessageDispatcher.Instance().RegeditMsgFunc(92, this.onBuySuccess);
    }

    public void Update()
    {

    }


    public GiftPackage GetGiftPackage(int nID)
    {
        // Uses the dictionary indexer, so an id not loaded by Init throws KeyNotFoundException
        // instead of returning null.
        return m_kGiftPackages[nID];
    }

    /// <summary>
    /// True as soon as one package of the given UI type is not hidden; purchase limits are not
    /// considered here.
    /// </summary>
    public bool AnyGiftPackageDisplay(int nTypeID)
    {
        foreach(KeyValuePair<int, CSVGiftPackage.Item> kPair in CSVGiftPackage.Instance().m_kItems)
        {
            GiftPackage giftPackage = GetGiftPackage(kPair.Value.id);

            if(giftPackage != null && kPair.Value.nUIType == nTypeID && giftPackage.ShouldHide() == false)
            {
                return true;
            }
        }

        return false;
    }

    public void QueryGiftPackageInfo()
    {
        GameEvent msg = new GameEvent();
        msg.eventtype = 0;

        // Sends the same query as OnReqGiftList but leaves m_bWaitForUI unchanged, so the reply
        // refreshes data without opening the UI.
        Game.Instance().GetNetMsgSender().Send(msg, ProtocolType.CS_GIFT_PACKAGE_QUERY);
    }

    void onAssets(int iMsgType, MemoryStream kStream)
    {
    }

    void onBuySuccess(int iMsgType, MemoryStream kStream)
    {
        // Only shows a notice and broadcasts a refresh; it does not request the gift list again.
        Singleton<UIManager>.Instance().ShowMessageUI(
                ConstString.BuySuccess);

        MessageHelper.Broadcast(MessageName.MN_Gift_Refresh);
    }

    public bool ShouldShowMainGiftPrompt()
    {
        foreach (KeyValuePair<int, CSVGiftPackage.Item> kPair in CSVGiftPackage.Instance().m_kItems)
        {
            GiftPackage giftPackage = GetGiftPackage(kPair.Value.id);
            // A prompt is due when any package whose UI type enables prompts is visible, under its
            // buy limit, and meets its conditions.
            if (giftPackage != null && ShouldShowOneGiftPrompt(kPair.Value.nUIType) && !giftPackage.ShouldHide() && giftPackage.BoughtCount() < giftPackage.BuyCountLimit() && giftPackage.AllConditionSatisfy())
            {
                return true;
            }
        }
        return false;
    }

    public bool ShouldShowOneGiftPrompt(int nUITypeID)
    {
        // A UI type with no row in CSVGiftPackageUIType never shows a prompt.
        CSVGiftPackageUIType.Item pItem = CSVGiftPackageUIType.Instance().GetItem(nUITypeID);
        if (pItem != null && pItem.showPrompt == 1)
            return true;
        return false;
    }

    public void ShowBuyPrompt(GameObject go, int nUITypeID)
    {
        bool bShowPrompt = false;

        foreach (KeyValuePair<int, CSVGiftPackage.Item> kPair in CSVGiftPackage.Instance().m_kItems)
        {
            GiftPackage giftPackage = GetGiftPackage(kPair.Value.id);

            // Unlike ShouldShowMainGiftPrompt, this check does not consult ShouldHide. The scan
            // stops at the first matching package.
            if (giftPackage != null && 
                giftPackage.GetUITypeID() == nUITypeID &&
                giftPackage.BoughtCount() < giftPackage.BuyCountLimit() &&
                giftPackage.AllConditionSatisfy() &&
                ShouldShowOneGiftPrompt(nUITypeID))
            {
                bShowPrompt = true;
                break;
            }
        }

        UIPromptManager.BindPrompt(go, bShowPrompt);

        // Unity names instantiated objects with a "(Clone)" suffix, so this finds the prompt that
        // BindPrompt attached, if any, and moves it to a fixed local offset.
        Transform promptTrans = go.transform.Find("UI_Prompt_Prefab(Clone)");
        if( promptTrans != null )
        {
            promptTrans.gameObject.transform.localPosition = new Vector3(38,40,-10);
        }
    }

    public void RefreshAllGiftState()
    {
        foreach (KeyValuePair<int, CSVGiftPackage.Item> kPair in CSVGiftPackage.Instance().m_kItems)
        {
            GiftPackage giftPackage = GetGiftPackage(kPair.Value.id);
            if (giftPackage != null)
            {
                giftPackage.RefreshDataState();
            }
        }
    }

    /// <summary>
    /// 请求普通礼包列表
    /// </summary>
    public void OnReqGiftList()
    {
        //请求礼包信息
        GameEvent msg = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(msg, ProtocolType.CS_GIFT_PACKAGE_QUERY);

        // Tells OnRecGiftList that this reply should open the gift screen. Message id 90 matches
        // the handler registered in Init.
        m_bWaitForUI = true;
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(90, 0.1f, 5f);
    }

    /// <summary>
    /// 响应普通礼包
    /// </summary>
    public void OnRecGiftList(int iMsgType, MemoryStream kStream)
    {
        // Deserializes with the serializer held by NetReciever; a payload of another type yields
        // null through the as cast.
        m_kGiftAsset = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGiftPackgeAsset)) as SCGiftPackgeAsset;

        // The refresh broadcast happens on every reply, whether or not a UI request is pending.
        MessageHelper.Broadcast(MessageName.MN_Gift_Refresh);

        if (m_bWaitForUI)
        {
            // Cleared before the checks, so an empty reply shows the notice once and later
            // unsolicited replies do not open the UI.
            m_bWaitForUI = false;
            if (m_kGiftAsset == null || m_kGiftAsset.giftItems == null)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UT_Gift_Notice01);
                return;
            }

            if (Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_NormalGiftPackage) == false)
            {
                Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_NormalGiftPackage);
            }
        }
    }

    public SCGiftPackgeAsset GetGiftAsset()
    {
        return m_kGiftAsset;
    }
    /// <summary>
    /// 获取当前拥有的礼包大类的列表
    /// </summary>
    /// <returns></returns>
    public List<int> GetGiftBannerTypeList()
    {
        List<int> kIdList = new List<int>();
        if (m_kGiftAsset == null || m_kGiftAsset.giftItems == null)
        {
            return kIdList;
        }
        // First pass collects distinct visible package ids: kept when the condition is met, or
        // when it is not met but the table row exists with bHide other than 1.
        for (int i = 0; i < m_kGiftAsset.giftItems.Count; ++i)
        {
            int nId = m_kGiftAsset.giftItems[i].nPackageID;
            if (kIdList.Contains(nId))
            {
                continue;
            }
            if (m_kGiftAsset.giftItems[i].checkConditionOK == false)
            {
                CSVGiftPackage.Item kItem = CSVGiftPackage.Instance().GetItem(nId);
                if (kItem == null || kItem.bHide == 1)
                {
                    continue;
                }
            }
            kIdList.Add(nId);
        }

        List<int> kTypeList = new List<int>();
        // Second pass maps ids to distinct UI types in first-seen order. For example, A (type 1,
        // condition met), B (type 2, unmet, bHide 1) and C (type 1, unmet, bHide 0) give ids [A,
        // C] and types [1].
        for (int i = 0; i < kIdList.Count; ++i)
        {
            CSVGiftPackage.Item kItem = CSVGiftPackage.Instance().GetItem(kIdList[i]);
            if (kItem == null)
            {
                continue;
            }
            if (kTypeList.Contains(kItem.nUIType) == false)
            {
                kTypeList.Add(kItem.nUIType);
            }
        }

        return kTypeList;
    }

    /// <summary>
    /// 根据分类获取链表
    /// </summary>
    /// <param name="nType"></param>
    /// <returns></returns>
    public List<CSVGiftPackage.Item> GetGiftByType(int nType)
    {
        // Reads only the static table, so the result includes packages the server never sent; the
        // order follows the dictionary's enumeration.
        List<CSVGiftPackage.Item> kIdList = new List<CSVGiftPackage.Item>();
        foreach (var pair in CSVGiftPackage.Instance().m_kItems)
        {
            CSVGiftPackage.Item kItem = pair.Value;
            if (kItem.nUIType == nType)
            {
                kIdList.Add(kItem);
            }
        }
        return kIdList;
    }

    /// <summary>
    /// 根据配置表类型获取标题
    /// </summary>
    /// <param name="kItem"></param>
    /// <returns></returns>
    public string GetGiftUITitle(CSVGiftPackage.Item kItem)
    {
        string sTitle = string.Empty;
        if (kItem == null)
        {
            return sTitle;
        }
        //包含购买次数
        if (kItem.nDisplayBuyCount == 1)
        {
            // For example, "Buy up to [max_buy_count]" with nBuyCountLimit 5 becomes "Buy up to
            // 5".
            sTitle = kItem.strUITitle.Replace("[max_buy_count]", kItem.nBuyCountLimit.ToString());
        }
        else
        {
            sTitle = kItem.strUITitle;
        }

        return sTitle;
    }

    /// <summary>
    /// 根据Id获取礼包
    /// </summary>
    /// <param name="nId"></param>
    /// <returns></returns>
    public SCGiftPackageItem GetGiftItemById(int nId)
    {
        SCGiftPackageItem kPack = null;
        if (m_kGiftAsset == null || m_kGiftAsset.giftItems == null)
        {
            return kPack;
        }
        // The loop has no break, so if the list repeats an id, the last matching entry is
        // returned.
        for (int i = 0; i < m_kGiftAsset.giftItems.Count; ++i)
        {
            if (m_kGiftAsset.giftItems[i].nPackageID == nId)
            {
                kPack = m_kGiftAsset.giftItems[i];
            }
        }
        return kPack;
    }

    /// <summary>
    /// 获取礼包物品列表
    /// </summary>
    /// <returns></returns>
    public List<string> GetGiftRewardList(int nId)
    {
        List<string> kRewardList = new List<string>();
        CSVGiftPackage.Item kItem = CSVGiftPackage.Instance().GetItem(nId);
        // The table marks empty reward slots with the literal text "null". Filled slots are
        // returned in order from 1 to 6, up to six entries.
        if (kItem.strRewardType1 != "null")
        {
            kRewardList.Add(kItem.strRewardType1);
        }
        if (kItem.strRewardType2 != "null")
        {
            kRewardList.Add(kItem.strRewardType2);
        }
        if (kItem.strRewardType3 != "null")
        {
            kRewardList.Add(kItem.strRewardType3);
        }
        if (kItem.strRewardType4 != "null")
        {
            kRewardList.Add(kItem.strRewardType4);
        }
        if (kItem.strRewardType5 != "null")
        {
            kRewardList.Add(kItem.strRewardType5);
        }
        if (kItem.strRewardType6 != "null")
        {
            kRewardList.Add(kItem.strRewardType6);
        }
        return kRewardList;
    }

    /// <summary>
    /// 请求购买礼包
    /// </summary>
    /// <param name="nId"></param>
    public void OnReqBuyGift(int nId)
    {
        GiftPackageReq kReq = new GiftPackageReq();
        kReq.nPackageID = nId;
        // Only sends the request; no wait flag is set and the list is not re-queried here.
        Game.Instance().GetNetMsgSender().Send(kReq, ProtocolType.SC_GIFT_PACKAGE_REQ);
    }

    /// <summary>
    /// One entry per CSVGiftPackage key, filled once in Init.
    /// </summary>
    Dictionary<int, GiftPackage> m_kGiftPackages = new Dictionary<int, GiftPackage>();

    /// <summary>
    /// Null until the first list reply arrives; every reader guards against null and a missing
    /// giftItems.
    /// </summary>
    SCGiftPackgeAsset m_kGiftAsset;

    bool m_bWaitForUI;//请求是否等待信息返回
}
