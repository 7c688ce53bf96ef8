using System;
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Xunit;

/// <summary>
/// Gift packages (SYSGiftPackageSystem): the list the server sends for this player opens the gift
/// screen; a purchase is answered (92) and the list comes again. Packages 2001-2003 of
/// CSVGiftPackage are this test's: 2001 up to 3 times (screen 20, which prompts), 2002 hidden
/// unless offered, 2003 once (the daily pack, screen 21).
/// </summary>
[Collection("Game")]
public class GiftTests : IDisposable
{
    GameRun m_kRun;
    GivenAssets m_kAssets = new GivenAssets();

    public GiftTests(GameRun kRun)
    {
        m_kRun = kRun;
        PanelAssets.GiveWaitOverlay();
        m_kAssets.GiveMessageBoxes();
    }

    public void Dispose()
    {
        m_kAssets.Dispose();
        PanelAssets.Drop(PanelAssets.WaitOverlay);
        // the gift screen closed, and no gift list, as after the start (waited for: arriving late,
        // the empty list would be taken for the next test's)
        if (Singleton<UIManager>.Instance().IsUIOpened(FULLSCREENUI.UI_NormalGiftPackage))
        {
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_NormalGiftPackage);
        }
        PushGifts();
    }

    SYSGiftPackageSystem Gifts
    {
        get { return Singleton<SYSGiftPackageSystem>.Instance(); }
    }

    void PushGifts(params SCGiftPackageItem[] arrItems)
    {
        SCGiftPackgeAsset kAsset = new SCGiftPackgeAsset();
        kAsset.giftItems = new List<SCGiftPackageItem>(arrItems);
        SCGiftPackgeAsset kOld = Gifts.GetGiftAsset();
        m_kRun.Server.Push((int)ProtocolType.SC_GIFT_PACKAGE, kAsset);
        Assert.True(m_kRun.RunUntil(delegate() { return Gifts.GetGiftAsset() != kOld; }));
    }

    static SCGiftPackageItem Item(int nID, uint nBought, bool bOffered)
    {
        SCGiftPackageItem kItem = new SCGiftPackageItem();
        kItem.nPackageID = nID;
        kItem.BoughtCount = nBought;
        kItem.checkConditionOK = bOffered;
        return kItem;
    }

    [Fact]
    public void TheListOpensTheGiftScreenAndAPurchaseIsAnsweredWithTheListAgain()
    {
        m_kRun.Login();
        int nRefreshes = 0;
        MessageHandler kOnRefresh = delegate() { nRefreshes++; };
        MessageHelper.AddListener(MessageName.MN_Gift_Refresh, kOnRefresh);
        try
        {
            Gifts.OnReqGiftList();
            Assert.True(m_kRun.RunUntil(delegate() { return Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_NormalGiftPackage); }), "the gift screen did not open");
            Assert.True(m_kRun.ReceivedCount(ProtocolType.CS_GIFT_PACKAGE_QUERY) > 0);
            // 2002 is hidden and not offered: the screen's banners are those of 2001 and 2003
            Assert.Equal(new List<int> { 20, 21 }, Gifts.GetGiftBannerTypeList());
            Assert.Equal(1, Gifts.GetGiftPackage(2001).BoughtCount());
            Assert.True(nRefreshes >= 1);

            Gifts.OnReqBuyGift(2001);
            Assert.True(m_kRun.RunUntil(delegate() { return PanelAssets.Messages().Contains(ConstString.BuySuccess) && Gifts.GetGiftPackage(2001).BoughtCount() == 2; }));
            List<GiftPackageReq> kBuys = m_kRun.Received<GiftPackageReq>(ProtocolType.SC_GIFT_PACKAGE_REQ);
            Assert.Equal(2001, kBuys[kBuys.Count - 1].nPackageID);
            Assert.True(nRefreshes >= 3);
        }
        finally
        {
            MessageHelper.RemoveListener(MessageName.MN_Gift_Refresh, kOnRefresh);
        }
    }

    [Fact]
    public void APackageIsShownWhenOfferedOrNotHiddenAndOnSaleBelowItsLimit()
    {
        m_kRun.Login();
        PushGifts(Item(2001, 1, false), Item(2002, 0, false), Item(2003, 0, true));

        Assert.False(Gifts.GetGiftPackage(2001).ShouldHide());
        Assert.True(Gifts.GetGiftPackage(2002).ShouldHide());
        Assert.False(Gifts.GetGiftPackage(2003).ShouldHide());
        Assert.True(Gifts.AnyGiftPackageDisplay(21));
        Assert.True(Gifts.ShouldShowMainGiftPrompt());
        Assert.Equal("Starter pack (up to 3)", Gifts.GetGiftUITitle(CSVGiftPackage.Instance().GetItem(2001)));
        Assert.Equal("Hidden pack", Gifts.GetGiftUITitle(CSVGiftPackage.Instance().GetItem(2002)));
        Assert.Equal(new List<string> { "5|1000|1", "2|500|1" }, Gifts.GetGiftRewardList(2001));

        // the daily pack's row on the gift screen: for sale, not sold out
        m_kAssets.Give<UIResIcon>("UI/UIResIcon_Prefab");
        UIGiftType1Item kRow = PanelAssets.Open<UIGiftType1Item>();
        kRow.SetData(CSVGiftPackage.Instance().GetItem(2003));
        Assert.True(kRow.m_kBtnBuy.activeSelf);
        Assert.False(kRow.m_kObjSoldOut.activeSelf);
        UnityEngine.Object.Destroy(kRow.gameObject);

        // bought up to its limit, 2001 prompts no more; left out of the list, 2003 hides
        PushGifts(Item(2001, 3, false), Item(2002, 0, false));
        Assert.False(Gifts.ShouldShowMainGiftPrompt());
        Assert.True(Gifts.GetGiftPackage(2003).ShouldHide());
        Assert.False(Gifts.AnyGiftPackageDisplay(21));
        Assert.Equal(new List<int> { 20 }, Gifts.GetGiftBannerTypeList());

        // offered to this player, the hidden 2002 shows and prompts
        PushGifts(Item(2001, 3, false), Item(2002, 0, true));
        Assert.False(Gifts.GetGiftPackage(2002).ShouldHide());
        Assert.True(Gifts.ShouldShowMainGiftPrompt());
    }
}
