/*
 * Drives the secret market through the shared game run. Calls on SYSSMarket send CS_ messages,
 * which the run's server records and the tests read back. Replies are pushed as SC_ messages
 * through Server.Push, and RunUntil advances frames until their effect shows. Each test logs in
 * first, because the market and the player data it flags only take part once the player is in.
 * Most waits watch the market's dirty flag or the store id change, not a fixed value, since the
 * run and its market state carry over from earlier tests.
 */
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The secret market (SYSSMarket): a query answers with the store (id, item count, discount in
/// ten-thousandths, open flag, the items; their buy counts apart), a purchase with the new buy
/// count of one position. The training book store (1000) adds its state after the items.
/// </summary>
[Collection("Game")]
public class SMarketTests
{
    GameRun m_kRun;

    public SMarketTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    SYSSMarket Market
    {
        get { return Singleton<SYSSMarket>.Instance(); }
    }

    /// <summary>
    /// The int parameters of the newest message of this type the server got; with none received,
    /// index -1 makes the list throw, so call it only after a send.
    /// </summary>
    List<int> LastSent(ProtocolType eType)
    {
        List<GameEvent> kSent = m_kRun.Received<GameEvent>(eType);
        return kSent[kSent.Count - 1].intparam;
    }

    /// <summary>
    /// The player data's dirty flag for the market; tests read it before an action and wait for it
    /// to differ, since only a change shows that a reply was applied.
    /// </summary>
    int Dirty()
    {
        return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_SMarket);
    }

    /// <summary>
    /// Builds a GameEvent with the ints and the per-position buy counts and has the server push it
    /// as message eType, as if it were the server's answer.
    /// </summary>
    void PushStore(ProtocolType eType, int[] arrInts, uint[] arrBought)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.intparam = new List<int>(arrInts);
        kEvent.uintparam = new List<uint>(arrBought);
        m_kRun.Server.Push((int)eType, kEvent);
    }

    [Fact]
    public void AQueryBringsTheStoreAndBuyingCountsThePurchase()
    {
        m_kRun.Login();
        int nDirty = Dirty();
        Market.QuerySMarket(7);
        // Both checks are needed: the flag alone could be moved by an older reply, and the id
        // alone could already be 7 from an earlier test.
        Assert.True(m_kRun.RunUntil(delegate() { return Dirty() != nDirty && Market.GetSMarketID() == 7; }));
        Assert.Equal(new List<int> { 7 }, LastSent(ProtocolType.CS_SMARKET_QUERY));

        SYSSMarket.stOneMarket kStore = Market.GetSMarket();
        Assert.Equal(3, kStore.m_iItemCount);
        // Compared to three places because the discount is a float made from a ten-thousandths
        // value.
        Assert.Equal(0.85, kStore.m_fDiscount, 3);
        Assert.True(kStore.m_bActivityOpen);
        Assert.Equal(new int[] { 101, 102, 103 }, new int[] { kStore.m_arrItems[0], kStore.m_arrItems[1], kStore.m_arrItems[2] });
        // Buy counts arrive apart from the items (uintparam), one per position, so position 1 was
        // already bought once.
        Assert.Equal(1, kStore.m_arrBuyCount[1]);

        nDirty = Dirty();
        Market.BuyItem(7, 2);
        Assert.True(m_kRun.RunUntil(delegate() { return Dirty() != nDirty; }));
        Assert.Equal(new List<int> { 7, 2 }, LastSent(ProtocolType.CS_SMARKET_BUY));
        // BuyItem sends store and position (7, 2); the reply sets that position's count, here 1.
        Assert.Equal(1, Market.GetSMarket().m_arrBuyCount[2]);
    }

    [Fact]
    public void AStoreReplyShortOfItsItemsOrOverTheLimitIsDroppedAndAShortBuyReplyToo()
    {
        m_kRun.Login();
        // A valid store to start from: id 8, two items, discount 10000, open flag 0, items 201 and
        // 202, and two buy counts.
        PushStore(ProtocolType.SC_SMARKET_QUERY, new int[] { 8, 2, 10000, 0, 201, 202 }, new uint[] { 0, 0 });
        Assert.True(m_kRun.RunUntil(delegate() { return Market.GetSMarketID() == 8; }));
        // Kept so the test can later show the malformed replies did not swap in a new store
        // object.
        SYSSMarket.stOneMarket kStore = Market.GetSMarket();

        // header only; more items than a store holds; buy counts missing
        PushStore(ProtocolType.SC_SMARKET_QUERY, new int[] { 9, 1, 10000 }, new uint[] { 0 });
        PushStore(ProtocolType.SC_SMARKET_QUERY, new int[] { 9, SYSSMarket.SMARKET_ITEM_MAX + 1, 10000, 1 }, new uint[0]);
        PushStore(ProtocolType.SC_SMARKET_QUERY, new int[] { 9, 2, 10000, 1, 201, 202 }, new uint[] { 0 });
        // a buy reply needs five ints; a refresh reply counts as a buy
        PushStore(ProtocolType.SC_SMARKET_BUY, new int[] { 0, 4 }, new uint[0]);
        // Read just before the refresh so that its change marks that reply, which comes after
        // every malformed push.
        int nDirty = Dirty();
        // Five ints, as a buy reply needs: position 1 gets count 3 (checked below), while the
        // short buy reply {0, 4} would have set position 0 to 4.
        PushStore(ProtocolType.SC_SMARKET_REFRESH, new int[] { 1, 3, 0, 0, 0 }, new uint[0]);
        Assert.True(m_kRun.RunUntil(delegate() { return Dirty() != nDirty; }));

        // Same object and id 8 means none of the three bad query replies replaced store 8.
        Assert.Same(kStore, Market.GetSMarket());
        Assert.Equal(8, Market.GetSMarketID());
        // The open flag 0 from the first push still stands.
        Assert.False(kStore.m_bActivityOpen);
        Assert.Equal(0, kStore.m_arrBuyCount[0]);
        Assert.Equal(3, kStore.m_arrBuyCount[1]);
    }

    [Fact]
    public void TheTrainingBookStoreKeepsItsLocksRefreshesAndPurchases()
    {
        m_kRun.Login();
        // two items, then: status 1 (a purchase failed), locks of items 0 and 1 (bits 0, 1),
        // refreshed 4 times, bought 6 times
        PushStore(ProtocolType.SC_SMARKET_QUERY, new int[] { 1000, 2, 10000, 1, 301, 302, 1, 3, 4, 6 }, new uint[] { 0, 0 });
        Assert.True(m_kRun.RunUntil(delegate() { return Market.GetSMarketID() == 1000; }));
        SYSSMarket.stOneMarket kStore = Market.GetSMarket();
        Assert.True(kStore.m_bBuyFailed);
        Assert.False(kStore.m_bFromBuy);
        Assert.True(kStore.m_arrLock[0] && kStore.m_arrLock[1]);
        Assert.Equal(4, kStore.m_iRefreshTimes);
        Assert.Equal(6, kStore.m_iBuyTimes);

        // status 2: the store came back after a purchase; item 1 unlocked
        PushStore(ProtocolType.SC_SMARKET_QUERY, new int[] { 1000, 2, 10000, 1, 301, 302, 2, 1, 4, 7 }, new uint[] { 1, 0 });
        // The id stays 1000, so the buy count, 6 before and 7 now, is what shows the reply
        // arrived.
        Assert.True(m_kRun.RunUntil(delegate() { return Market.GetSMarket().m_iBuyTimes == 7; }));
        kStore = Market.GetSMarket();
        Assert.False(kStore.m_bBuyFailed);
        Assert.True(kStore.m_bFromBuy);
        Assert.True(kStore.m_arrLock[0]);
        Assert.False(kStore.m_arrLock[1]);

        // what the store's buttons send: lock an item, refresh paying with money kind 2, buy all
        int nLocks = m_kRun.ReceivedCount(ProtocolType.CS_SMARKET_LOCK_ITEM);
        int nRefreshes = m_kRun.ReceivedCount(ProtocolType.CS_SMARKET_REFRESH);
        int nBuyAlls = m_kRun.ReceivedCount(ProtocolType.CS_SMARKET_BUY_ALL);
        Market.LockItem(1000, 1, 1);
        Market.RefreshSMarket(1000, 2);
        Market.BuyAllItems(1000);
        // Only the last send is waited for; the lock and refresh sent before it are then expected
        // to be in as well.
        Assert.True(m_kRun.RunUntil(delegate() { return m_kRun.ReceivedCount(ProtocolType.CS_SMARKET_BUY_ALL) > nBuyAlls; }));
        Assert.True(m_kRun.ReceivedCount(ProtocolType.CS_SMARKET_LOCK_ITEM) > nLocks && m_kRun.ReceivedCount(ProtocolType.CS_SMARKET_REFRESH) > nRefreshes);
        Assert.Equal(new List<int> { 1000, 1, 1 }, LastSent(ProtocolType.CS_SMARKET_LOCK_ITEM));
        Assert.Equal(new List<int> { 1000, 2 }, LastSent(ProtocolType.CS_SMARKET_REFRESH));
        Assert.Equal(new List<int> { 1000 }, LastSent(ProtocolType.CS_SMARKET_BUY_ALL));
    }

    [Fact]
    public void TheTrainingBookStoreScreenNamesItsBooksAndSellsThem()
    {
        m_kRun.Login();
        using (GivenAssets kAssets = new GivenAssets())
        {
            kAssets.Give<UITrainingBookStore>("UI/UI_TrainingBookStore_Prefab", delegate(UITrainingBookStore kPanel)
            {
                GameObject kTemplate = kPanel.m_kItemTemplate;
                PanelAssets.Child<UITexture>(kTemplate, "Icon");
                PanelAssets.Child<UILabel>(kTemplate, "Name");
                PanelAssets.Child<UILabel>(kTemplate, "Price");
                PanelAssets.Child<BoxCollider>(kTemplate, "Buy");
                PanelAssets.Child<BoxCollider>(kTemplate, "Lock");
                PanelAssets.Child<UISprite>(kTemplate, "Sold");
                PanelAssets.Child<UISprite>(kTemplate, "Locked");
            });
            // the store's start; the stand-in stocks store 1000 with the five books at 85%
            UITrainingBookStore kStore = Singleton<UIManager>.Instance().ShowBookStoreUI(1000).GetComponent<UITrainingBookStore>();
            Transform kGrid = kStore.m_kGrid.transform;
            // Waits for both the five rows and the five items, since the grid and the store data
            // fill separately.
            Assert.True(m_kRun.RunUntil(delegate() { return kGrid.childCount == 5 && Market.GetSMarket().m_iItemCount == 5; }));
            string[] arrNames = { "Book of Force x1", "Book of Wit x1", "Book of Troops x1", "Book of Command x1", "Secret Book x1" };
            // 100 * 0.85 and 150 * 0.85 truncated
            string[] arrPrices = { "85", "85", "85", "85", "127" };
            for (int i = 0; i < 5; i++)
            {
                Assert.Equal(arrNames[i], kGrid.GetChild(i).Find("Name").GetComponent<UILabel>().text);
                Assert.Equal(arrPrices[i], kGrid.GetChild(i).Find("Price").GetComponent<UILabel>().text);
            }

            // The second book's row; its Buy click should send store 1000, position 1.
            Transform kRow = kGrid.GetChild(1);
            int nBuys = m_kRun.ReceivedCount(ProtocolType.CS_SMARKET_BUY);
            GameObject kBuy = kRow.Find("Buy").gameObject;
            // Calls the click handler directly, as a tap would.
            UIEventListener.Get(kBuy).onClick(kBuy);
            Assert.True(m_kRun.RunUntil(delegate() { return kRow.Find("Sold").gameObject.activeSelf; }));
            Assert.Equal(nBuys + 1, m_kRun.ReceivedCount(ProtocolType.CS_SMARKET_BUY));
            Assert.Equal(new List<int> { 1000, 1 }, LastSent(ProtocolType.CS_SMARKET_BUY));
            // A sold row hides its Buy button.
            Assert.False(kRow.Find("Buy").gameObject.activeSelf);
            // Closed so the screen is not left open for later tests.
            Singleton<UIManager>.Instance().CloseBookStoreUI();
        }
    }
}
