using System;
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Xunit;

/// <summary>
/// Shops, store and purchases (SYSShopSystem, SdkInterface): a real-money offer is ordered on the
/// game server (MG_CG_REQ_BUY), whose order (MG_CG_RLT_BUY) goes to the platform SDK, which
/// answers unpaid; in-game offers are bought with game event 23 answering. A store item (UIStoreItem)
/// asks to confirm, then buys. Goods 2101-2104 of CSVShopMoney are this test's: 2101 and 2102 sell
/// on this platform (6 and 30), 2103 on another, 2104 for nothing; and offer 2101 of CSVShop (10
/// military orders for 500 money).
/// </summary>
[Collection("Game")]
public class ShopTests : IDisposable
{
    GameRun m_kRun;

    /// <summary>
    /// The orders the game put to the platform SDK, with their arguments.
    /// </summary>
    List<object[]> m_kOrders = new List<object[]>();
    Func<string, string, object[], object> m_kDevice;

    const string ConfirmBox = "UI/UI_MessageBox_Confirm_Prefab";

    public ShopTests(GameRun kRun)
    {
        m_kRun = kRun;
        PanelAssets.GiveWaitOverlay();
        PanelAssets.Give<UIMessageBoxConfirm>(ConfirmBox);
        m_kDevice = AndroidJavaObject.Device;
        AndroidJavaObject.Device = delegate(string strClass, string strMethod, object[] kArgs)
        {
            if (strMethod == "SdkOrderGoods")
            {
                m_kOrders.Add(kArgs);
            }
            return m_kDevice(strClass, strMethod, kArgs);
        };
    }

    public void Dispose()
    {
        AndroidJavaObject.Device = m_kDevice;
        foreach (UIStoreItem kItem in UnityEngine.Object.FindObjectsOfType<UIStoreItem>())
        {
            UnityEngine.Object.Destroy(kItem.gameObject);
        }
        PanelAssets.Drop(ConfirmBox);
        PanelAssets.Drop(PanelAssets.WaitOverlay);
    }

    SYSShopSystem Shop
    {
        get { return Singleton<SYSShopSystem>.Instance(); }
    }

    /// <summary>
    /// A store's item showing one offer (the store fills its items so; its prefab gives the item its
    /// store type).
    /// </summary>
    UIStoreItem StoreItem(EStoreType eStore, int nIndex)
    {
        UIStoreItem kItem = PanelAssets.Open<UIStoreItem>();
        kItem.m_nType = (int)eStore;
        kItem.m_kTextureNumberTitle.m_kNumSprite.spriteName = "0";
        kItem.SetData(eStore, nIndex);
        return kItem;
    }

    /// <summary>
    /// Taps the item and confirms in the box it asks with.
    /// </summary>
    void TapAndConfirm(UIStoreItem kItem)
    {
        kItem.gameObject.SendMessage("OnClick");
        UIMessageBoxConfirm kBox = UnityEngine.Object.FindObjectOfType<UIMessageBoxConfirm>();
        Assert.NotNull(kBox);
        Assert.Equal(ConstString.UI_Store_Comfirm, kBox.m_message.text);
        m_kRun.Frames(1);
        kBox.m_confirmBtn.SendMessage("OnClick");
        m_kRun.Frames(1);
    }

    CSReqBuyGoods LastBuy()
    {
        List<CSReqBuyGoods> kBuys = m_kRun.Received<CSReqBuyGoods>(ProtocolType.MG_CG_REQ_BUY);
        return kBuys[kBuys.Count - 1];
    }

    /// <summary>
    /// The game server's order for a purchase.
    /// </summary>
    void PushOrder(string strSerial, int nGoodsId, int nMoney)
    {
        SCRltBuyGoods kOrder = new SCRltBuyGoods();
        kOrder.strCooOrderSerial = strSerial;
        kOrder.iGoodsId = nGoodsId;
        kOrder.iPlatformMoney = nMoney;
        m_kRun.Server.Push((int)ProtocolType.MG_CG_RLT_BUY, kOrder);
    }

    [Fact]
    public void APurchaseIsOrderedOnTheServerThenOnThePlatformWhichAnswersUnpaid()
    {
        m_kRun.Login();
        int nGold = SYSInfoSystem.Instance().GetGoldCoin();
        int nSent = m_kRun.ReceivedCount(ProtocolType.MG_CG_REQ_BUY);

        // the store's real-money offer, tapped and confirmed
        TapAndConfirm(StoreItem(EStoreType.EST_Money, 2102));
        Assert.True(m_kRun.RunUntil(delegate() { return m_kRun.ReceivedCount(ProtocolType.MG_CG_REQ_BUY) > nSent; }));
        CSReqBuyGoods kBuy = LastBuy();
        Assert.Equal(2102, kBuy.iGoodsId);
        Assert.Equal(1, kBuy.iGoodsCount);
        Assert.Equal(30, kBuy.iPlatformMoney);
        Assert.Equal((int)SdkSource.SelteNor_Japan_GooglePlay, kBuy.iPlatformType);

        string strSerial = Guid.NewGuid().ToString("N");
        PushOrder(strSerial, 2102, 30);
        Assert.True(m_kRun.RunUntil(delegate() { return m_kOrders.Count > 0 && PlatformSdk.PendingReplies == 0; }));

        // the order number tagged with the channel, the price, the good, its tier, name and buyer
        object[] kOrder = m_kOrders[0];
        Assert.Equal(strSerial + "|" + (int)SdkSource.SelteNor_Japan_GooglePlay, kOrder[0]);
        Assert.Equal(30.0, Convert.ToDouble(kOrder[1]));
        Assert.Equal("2102", kOrder[2]);
        Assert.Equal(12, Convert.ToInt32(kOrder[3]));
        Assert.Equal("300 gold", kOrder[4]);
        Assert.Equal(PlayerData.Instance().GetPlayerID().ToString(), kOrder[5]);
        // unpaid: nothing more goes to the server, the player's gold stays
        m_kRun.Frames(5);
        Assert.Equal(nSent + 1, m_kRun.ReceivedCount(ProtocolType.MG_CG_REQ_BUY));
        Assert.Equal(nGold, SYSInfoSystem.Instance().GetGoldCoin());
    }

    [Fact]
    public void GoodsNotForSaleHereAreNotOrderedAndEachOrderNumberGoesToThePlatformOnce()
    {
        m_kRun.Login();
        int nSent = m_kRun.ReceivedCount(ProtocolType.MG_CG_REQ_BUY);

        Shop.SendBuyMoneyReq(2101, 0, " ");
        Shop.SendBuyMoneyReq(999999, 1, " ");
        Shop.SendBuyMoneyReq(2103, 1, " ");
        Shop.SendBuyMoneyReq(2104, 1, " ");
        // three of 2101 cost three times its price; the channels that sell no gold send 9999
        Shop.SendBuyMoneyReq(2101, 3, " ");
        Shop.SendBuyMoneyReq(9999, 1, " ");
        Assert.True(m_kRun.RunUntil(delegate() { return m_kRun.ReceivedCount(ProtocolType.MG_CG_REQ_BUY) >= nSent + 2; }));
        m_kRun.Frames(5);
        List<CSReqBuyGoods> kBuys = m_kRun.Received<CSReqBuyGoods>(ProtocolType.MG_CG_REQ_BUY);
        Assert.Equal(nSent + 2, kBuys.Count);
        Assert.Equal(2101, kBuys[nSent].iGoodsId);
        Assert.Equal(18, kBuys[nSent].iPlatformMoney);
        Assert.Equal(9999, kBuys[nSent + 1].iGoodsId);
        Assert.Equal(0, kBuys[nSent + 1].iPlatformMoney);

        // the same order twice, then an order for goods the game does not know
        string strSerial = Guid.NewGuid().ToString("N");
        PushOrder(strSerial, 2101, 18);
        PushOrder(strSerial, 2101, 18);
        PushOrder(Guid.NewGuid().ToString("N"), 999999, 6);
        string strLast = Guid.NewGuid().ToString("N");
        PushOrder(strLast, 9999, 0);
        Assert.True(m_kRun.RunUntil(delegate() { return m_kOrders.Count >= 2; }));
        m_kRun.Frames(5);
        Assert.Equal(2, m_kOrders.Count);
        Assert.Equal(strSerial + "|" + (int)SdkSource.SelteNor_Japan_GooglePlay, m_kOrders[0][0]);
        Assert.Equal(strLast + "|" + (int)SdkSource.SelteNor_Japan_GooglePlay, m_kOrders[1][0]);
        Assert.Equal(-1, Convert.ToInt32(m_kOrders[1][3]));
    }

    [Fact]
    public void AnInGameOfferIsBoughtOnceConfirmedAndNotAgain()
    {
        m_kRun.Login();
        try
        {
            PushBought();
            UIStoreItem kItem = StoreItem(EStoreType.EST_Order, 2101);
            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_REQ_SHOP_BUY);
            TapAndConfirm(kItem);
            Assert.True(m_kRun.RunUntil(delegate() { return Shop.GetUsedGoods().Contains(2101); }), "the offer was not bought");
            Assert.Equal(new List<int> { 2101, (int)EStoreType.EST_Order }, m_kRun.Received<GameEvent>(ProtocolType.CS_REQ_SHOP_BUY)[nSent].intparam);

            // bought: the item refuses and asks nothing of the server
            TapAndConfirm(kItem);
            Assert.True(ServerEvents.TakeNotice(ConstString.BoughtAlready));
            m_kRun.Frames(5);
            Assert.Equal(nSent + 1, m_kRun.ReceivedCount(ProtocolType.CS_REQ_SHOP_BUY));
        }
        finally
        {
            PushBought();
        }
    }

    [Fact]
    public void TheStoreFillsEveryItemOfItsTabFromTheTemplate()
    {
        m_kRun.Login();
        List<int> kShown = new List<int>();
        List<string> kPrices = new List<string>();
        List<bool> kBadges = new List<bool>();
        List<string> kAmounts = new List<string>();
        using (GivenAssets kAssets = new GivenAssets())
        {
            kAssets.Give<UIResIcon>("UI/UIResIcon_Prefab");
            // (the item's extra badge hidden, as its prefab has it till an offer names one)
            UIStore kStore = PanelAssets.Open<UIStore>(delegate(UIStore kPanel)
            {
                kPanel.m_kItem.m_kTextureNumberTitle.m_kNumSprite.spriteName = "0";
                kPanel.m_kItem.m_kTexExtra.gameObject.SetActive(false);
            });
            m_kRun.Frames(1);
            // the tab it opens on: this platform's gold offers, each on a copy of the template (the
            // monthly card's item hides itself with no monthly card activity)
            foreach (UIStoreItem kItem in kStore.m_kGrid.GetComponentsInChildren<UIStoreItem>())
            {
                kShown.Add(kItem.m_nIndex);
                kPrices.Add(kItem.m_kLabPrice.text);
                kBadges.Add(kItem.m_kTexExtra.gameObject.activeSelf);
                kAmounts.Add(Digits(kItem.m_kTextureNumberTitle));
            }
            UnityEngine.Object.Destroy(kStore.gameObject);
        }
        Assert.Equal(new List<int> { 2101, 2102, 2104 }, kShown);
        Assert.Equal(new List<string> { "6", "30", "0" }, kPrices);
        // none has an extra badge; each shows its gold without the bonus (2102: 330 with 30 extra),
        // the free offer too
        Assert.Equal(new List<bool> { false, false, false }, kBadges);
        Assert.Equal(new List<string> { "60", "300", "60" }, kAmounts);
    }

    /// <summary>
    /// The number a texture number shows: its shown digit sprites, left to right.
    /// </summary>
    static string Digits(UITextureNumber kNumber)
    {
        List<UISprite> kDigits = new List<UISprite>(kNumber.GetComponentsInChildren<UISprite>());
        kDigits.Sort(delegate(UISprite a, UISprite b) { return a.transform.localPosition.x.CompareTo(b.transform.localPosition.x); });
        return string.Concat(kDigits.ConvertAll(delegate(UISprite kDigit) { return kDigit.spriteName; }));
    }

    [Fact]
    public void GoodsBoughtInTheGameAreKeptExceptHeroOffers()
    {
        m_kRun.Login();
        try
        {
            PushBought(3);
            Assert.Equal(new List<int> { 3 }, Shop.GetUsedGoods());

            // what a store item sends when an in-game offer is confirmed: its index and store
            BuyInGame(5, EStoreType.EST_Order);
            Assert.True(m_kRun.RunUntil(delegate() { return Shop.GetUsedGoods().Contains(5); }));
            BuyInGame(5, EStoreType.EST_Order);
            BuyInGame(7, EStoreType.EST_Hero);
            Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataObject<GameEvent>(DataTypeIndex.DTI_ShopGameGoods).intparam.Contains(7); }));
            Assert.Equal(new List<int> { 3, 5 }, Shop.GetUsedGoods());
        }
        finally
        {
            PushBought();
        }
    }

    void PushBought(params int[] arrGoods)
    {
        GameEvent kBought = new GameEvent();
        kBought.intparam = new List<int>(arrGoods);
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ShopGameGoods);
        m_kRun.Server.Push((int)ProtocolType.SC_RSP_SHOP_BUY, kBought);
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ShopGameGoods) != nFlag; }));
    }

    void BuyInGame(int nIndex, EStoreType eStore)
    {
        GameEvent kBuy = new GameEvent();
        kBuy.intparam = new List<int>(new int[] { nIndex, (int)eStore });
        Game.Instance().GetNetMsgSender().Send(kBuy, ProtocolType.CS_REQ_SHOP_BUY);
    }

    [Fact]
    public void RedeemCodesAndGoldPurchasesAreToldToThePlayer()
    {
        m_kRun.Login();

        // what the store's redeem tab sends; the server accepts the code
        GameEvent kRedeem = new GameEvent();
        kRedeem.strparam = new List<string>(new string[] { "GIFT2024" });
        Game.Instance().GetNetMsgSender().Send(kRedeem, ProtocolType.CS_REDEEM);
        Assert.True(m_kRun.RunUntil(delegate() { return ServerEvents.TakeNotice(ConstString.ExchangeSuccess); }));

        ServerEvents.Push(m_kRun, EGameEvent.GE_ShopRedeem, -2);
        Assert.True(m_kRun.RunUntil(delegate() { return ServerEvents.TakeNotice(ConstString.UsedAlready); }));
        ServerEvents.Push(m_kRun, EGameEvent.GE_ShopRedeem, 7);
        Assert.True(m_kRun.RunUntil(delegate() { return ServerEvents.TakeNotice(ConstString.VerificationCodeError); }));

        ServerEvents.Push(m_kRun, EGameEvent.GE_ShopMoneyGoods, 100);
        Assert.True(m_kRun.RunUntil(delegate() { return ServerEvents.TakeNotice(ConstString.Money + ConstString.BuySuccess); }));
        ServerEvents.Push(m_kRun, EGameEvent.GE_ShopMoneyGoods, 0);
        Assert.True(m_kRun.RunUntil(delegate() { return ServerEvents.TakeNotice(ConstString.Money + ConstString.BuyFail); }));
    }

    [Fact]
    public void AWeaponLotteryKeepsTheServersOrderFromARandomStart()
    {
        m_kRun.Login();
        GameEvent kLottery = new GameEvent();
        kLottery.intparam = new List<int>(new int[] { 4, 5, 6, 7 });
        m_kRun.Server.Push((int)ProtocolType.SC_MWEAPON_LOTTERY, kLottery);
        Assert.True(m_kRun.RunUntil(delegate() { return Shop.GetWeaponList().Count == 4; }));

        List<int> kWeapons = new List<int>(Shop.GetWeaponList());
        int nStart = kLottery.intparam.IndexOf(kWeapons[0]);
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(kLottery.intparam[(nStart + i) % 4], kWeapons[i]);
        }
        Shop.ClearWeaponList();
    }
}
