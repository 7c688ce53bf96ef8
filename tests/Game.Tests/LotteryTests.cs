using System.Collections.Generic;
using sanguoprotocol;
using Xunit;

/// <summary>
/// The card and stone lotteries: a draw asked for as the shop's buttons ask for it (the
/// type and count broadcast, then the request fired through the dispatcher), the checks that
/// refuse it, the cards drawn and shown, the pools the shop previews, and the daily stone lottery
/// with its prices and answers (SYSLotteryCard, SYSActivityLotteryStone).
/// </summary>
[Collection("Game")]
public class LotteryTests
{
    GameRun m_kRun;

    public LotteryTests(GameRun kRun)
    {
        m_kRun = kRun;
        PanelAssets.GiveWaitOverlay();
    }

    static SYSLotteryCard Lottery
    {
        get { return SYSLotteryCard.Instance(); }
    }

    /// <summary>
    /// What the shop's buy button does: the lottery type and the number of draws, then the request.
    /// </summary>
    static string Draw(ECardLotteryType eType, int nTimes)
    {
        MessageHelper.Broadcast(MessageName.MN_LotteryTypeChange, (int)eType);
        MessageHelper.Broadcast(MessageName.MN_LotteryTimesChange, nTimes);
        return MessageDispatcher.Instance().FireSendLotteryRequest();
    }

    static SCDataMyAssets Assets()
    {
        SCDataMyAssets kAssets = new SCDataMyAssets();
        kAssets.money = 10000;
        kAssets.cardsoul = 5000;
        kAssets.nTechPower = 100;
        kAssets.nMilitaryOrder = 50;
        kAssets.lotcardcount = 1;
        kAssets.nSmritiReel = 1;
        kAssets.nGoldCoin = 100;
        kAssets.nSilverCoin = 1000;
        kAssets.nStone = new List<int> { 0, 0, 0, 0 };
        return kAssets;
    }

    [Fact]
    public void AFreeDrawAsksTheServerAndTheCardDrawnIsShownAndJoinsTheCards()
    {
        m_kRun.Login();
        Card kBest = null;
        List<Card> kOthers = null;
        MessageHandler<Card, List<Card>> kOnCards = delegate(Card kCard, List<Card> kList) { kBest = kCard; kOthers = kList; };
        MessageHelper.AddListener(MessageName.MN_LotteryCardRsp, kOnCards);
        try
        {
            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_LOTTERY_CARD);
            int nDirty = Lottery.GetDirty();

            Assert.Null(Draw(ECardLotteryType.CLT_Normal, 1));

            Assert.True(m_kRun.RunUntil(() => kBest != null && SYSCardSystem.Instance().FindOneCard(7) != null));
            List<CSLotteryCard> kSent = m_kRun.Received<CSLotteryCard>(ProtocolType.CS_LOTTERY_CARD);
            Assert.Equal(nSent + 1, kSent.Count);
            Assert.Equal((int)ECardLotteryType.CLT_Normal, kSent[kSent.Count - 1].lotteryType);
            Assert.Equal(1, kSent[kSent.Count - 1].times);
            Assert.Equal(2, kBest.GetCsvId());
            Assert.Equal("Guan Yu", kBest.Name());
            Assert.Empty(kOthers);
            // one draw is no batch: nothing waits to be shown
            Assert.Empty(Lottery.GetShowCards());
            Assert.Equal(nDirty + 1, Lottery.GetDirty());
            Assert.Equal(ECardUsingState.CUS_Free, SYSCardSystem.Instance().CardUsingState(7));
        }
        finally
        {
            MessageHelper.RemoveListener(MessageName.MN_LotteryCardRsp, kOnCards);
            PlayerStart.Restore(m_kRun, ProtocolType.SC_MYCARDS);
        }
    }

    [Fact]
    public void ADrawIsRefusedWithoutFreeDrawsCoinsOrMoneyOrRoomForTheCards()
    {
        m_kRun.Login();
        int nSent = m_kRun.ReceivedCount(ProtocolType.CS_LOTTERY_CARD);
        try
        {
            // one free draw a day: five are refused
            Assert.Equal(ConstString.FreeTimesOut, Draw(ECardLotteryType.CLT_Normal, 5));
            // a lottery without a table row
            Assert.Equal("CSV Error", Draw(ECardLotteryType.CLT_GOD + 100, 1));

            // no gold coins: five draws cost 5 x 300 money, more than the player has
            SCDataMyAssets kPoor = Assets();
            kPoor.nGoldCoin = 0;
            kPoor.money = 1000;
            PlayerStart.Push(m_kRun, ProtocolType.SC_DATA_MYASSETS, kPoor);
            Assert.Equal(ConstString.MoneyNotEnough, Draw(ECardLotteryType.CLT_Shu, 5));
            Assert.Equal(nSent, m_kRun.ReceivedCount(ProtocolType.CS_LOTTERY_CARD));
            // three draws the money just pays
            kPoor.money = 900;
            PlayerStart.Push(m_kRun, ProtocolType.SC_DATA_MYASSETS, kPoor);
            Assert.Null(Draw(ECardLotteryType.CLT_Shu, 3));
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_LOTTERY_CARD) == nSent + 1));
            nSent++;

            // 496 cards leave no room for five more
            SCDataCards kMany = new SCDataCards();
            for (int i = 1; i <= 496; i++)
            {
                kMany.cards.Add(PlayerStart.OneCard(i, 1 + i % 3, 1, 0));
            }
            PlayerStart.Push(m_kRun, ProtocolType.SC_MYCARDS, kMany);
            Assert.Equal(ConstString.CardCopiesFull, Draw(ECardLotteryType.CLT_RMB, 5));
            // the shop's own check before it opens the draw: room for one, not for five
            Assert.True(Lottery.CheckCard(true));
            using (GivenAssets kNotices = new GivenAssets())
            {
                kNotices.GiveMessageBoxes();
                Assert.False(Lottery.CheckCard(false));
                Assert.True(PanelAssets.Messages().Contains(ConstString.CardCopiesFull));
            }
            Assert.Equal(nSent, m_kRun.ReceivedCount(ProtocolType.CS_LOTTERY_CARD));
        }
        finally
        {
            PlayerStart.Restore(m_kRun, ProtocolType.SC_DATA_MYASSETS);
            PlayerStart.Restore(m_kRun, ProtocolType.SC_MYCARDS);
        }
    }

    [Fact]
    public void ABatchOfCardsWaitsToBeShownAndShowingThemTellsTheServer()
    {
        m_kRun.Login();
        SCLotteryCard kBatch = new SCLotteryCard();
        // a best card with guid 0 marks a batch; the cards follow it
        kBatch.lieCard.Add(PlayerStart.OneCard(0, 3, 1, 0));
        for (int i = 0; i < 5; i++)
        {
            kBatch.lieCard.Add(PlayerStart.OneCard(20 + i, 1 + i % 3, 1, 0));
        }
        int nDirty = Lottery.GetDirty();
        m_kRun.Server.Push((int)ProtocolType.SC_LOTTERY_CARD, kBatch);
        try
        {
            Assert.True(m_kRun.RunUntil(() => Lottery.GetDirty() == nDirty + 1));
            List<SYSLotteryCard.CardStatus> kShown = Lottery.GetShowCards();
            Assert.Equal(5, kShown.Count);
            Assert.Equal(new int[] { 1, 2, 3, 1, 2 }, kShown.ConvertAll(kCard => kCard.cardId).ToArray());

            int nDone = m_kRun.ReceivedCount(ProtocolType.CS_LOTTERY_COMPLETE);
            Lottery.ShowCardsComplete();
            Assert.Empty(Lottery.GetShowCards());
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_LOTTERY_COMPLETE) == nDone + 1));
        }
        finally
        {
            Lottery.GetShowCards().Clear();
        }
    }

    [Fact]
    public void TheShopPreviewsEachLotterysCardsStrongestFirst()
    {
        m_kRun.Login();
        // lottery 1 draws from groups 1 and 2 (cards 1, 2 and 3), lottery 2 from groups 2 and 3;
        // at their best (level 30, advanced 3 times) Guan Yu 1056, Zhao Yun 1042, Huang Zhong 984
        Assert.Equal(new List<int> { 2, 1, 3 }, Lottery.GetLotteryCardPhotoList((int)ECardLotteryType.CLT_Normal));
        Assert.Equal(1056, SYSCardSystem.Instance().GetCSVCardMaxZhanli(2));
        Assert.Equal(new List<int> { 2, 3 }, Lottery.GetLotteryCardPhotoList((int)ECardLotteryType.CLT_RMB));
        Assert.Equal(new List<int> { 3 }, Lottery.GetLotteryCardPhotoList((int)ECardLotteryType.CLT_Normal, null, new List<int> { (int)EMiliType.MT_QiBing }));
        Assert.Equal(new List<ECardLotteryType> { ECardLotteryType.CLT_Weapon }, Lottery.GetCardLotteryTypes(ECardShopType.EST_Weapon));
    }

    [Fact]
    public void ACardShopWeaponEntryShowsOnlyItsBuyButtonAndHooksIt()
    {
        m_kRun.Login();
        // an entry as the shop makes it from its hidden template
        UICardShopListItem kEntry = PanelAssets.Open<UICardShopListItem>(delegate(UICardShopListItem k) { k.gameObject.AddComponent<UnityEngine.BoxCollider>(); });
        kEntry.gameObject.SetActive(false);
        try
        {
            kEntry.SetInitData(ECardLotteryType.CLT_Weapon, ECardLotteryCountType.CLCT_Once);
            m_kRun.Frames(2);

            Assert.True(kEntry.gameObject.activeSelf);
            Assert.True(kEntry.m_kBtnBuyWeapon.activeSelf);
            Assert.False(kEntry.m_kBtnBuyOne.activeSelf);
            Assert.NotNull(UIEventListener.Get(kEntry.m_kBtnBuyWeapon).onClick);
        }
        finally
        {
            UnityEngine.Object.Destroy(kEntry.gameObject);
        }
    }

    [Fact]
    public void StoneLotteryPricesFallWithTheDrawsLeftAndItsAnswerNamesTheReward()
    {
        m_kRun.Login();
        SYSActivityLotteryStone kStones = SYSActivitySystem.Instance().GetAcivity(801) as SYSActivityLotteryStone;
        Assert.NotNull(kStones);
        Assert.Equal(100, kStones.GetMaxLuckPoint());
        // the first 20 of the day's 500 draws cost 50, the next 30 cost 100, ...
        Assert.Equal(0, kStones.GetConsumeIndex(495));
        Assert.Equal(1, kStones.GetConsumeIndex(460));
        Assert.Equal(4, kStones.GetConsumeIndex(250));
        Assert.Equal(5, kStones.GetConsumeIndex(0));
        int nPanel = 0, nIndex = 0, nNum = 0;
        string strReward = null;
        MessageHandler<int, int, string, int> kOnResult = delegate(int a, int b, string c, int d) { nPanel = a; nIndex = b; strReward = c; nNum = d; };
        MessageHelper.AddListener(MessageName.MN_LotStoneResult, kOnResult);
        try
        {
            // the login gives no stone draws today
            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_ACTIVITY_EVENT);
            Assert.Equal(ConstString.LotteryStoneCountNotEnough, kStones.SendLotRequest(1, 1));

            SCDataMyAssets kAssets = Assets();
            kAssets.nLotStoneCount = 495;
            kAssets.money = 40;
            PlayerStart.Push(m_kRun, ProtocolType.SC_DATA_MYASSETS, kAssets);
            Assert.Equal(50, kStones.GetConsumeMoney());
            Assert.Equal(ConstString.MoneyNotEnough, kStones.SendLotRequest(1, 1));
            // tickets, while the player holds any, pay one a draw
            kAssets.nLotStoneTicket = 2;
            PlayerStart.Push(m_kRun, ProtocolType.SC_DATA_MYASSETS, kAssets);
            Assert.Equal(ConstString.NoTicketOnly, kStones.SendLotRequest(1, 5));
            Assert.Equal(nSent, m_kRun.ReceivedCount(ProtocolType.CS_ACTIVITY_EVENT));
            Assert.Null(kStones.SendLotRequest(1, 2));
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_ACTIVITY_EVENT) == nSent + 1));
            List<GameEvent> kSent = m_kRun.Received<GameEvent>(ProtocolType.CS_ACTIVITY_EVENT);
            Assert.Equal(new List<int> { 801, 1, 2 }, kSent[kSent.Count - 1].intparam);

            // the answer: panel 1, reward 3, five dragon stones (reward type 16)
            GameEvent kAnswer = new GameEvent();
            kAnswer.eventtype = (int)EGameEvent.GE_Activity;
            kAnswer.intparam = new List<int> { 801, 1, 1, 3, (int)ERewardType.RT_DragonStone, 5 };
            m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kAnswer);
            Assert.True(m_kRun.RunUntil(() => strReward != null));
            Assert.Equal(1, nPanel);
            Assert.Equal(3, nIndex);
            Assert.Equal(ConstString.DragonStone, strReward);
            Assert.Equal(5, nNum);
            // an answer of a reward's claim (type 2) shows nothing more
            strReward = null;
            kAnswer.intparam = new List<int> { 801, 2, 1, 3, (int)ERewardType.RT_DragonStone, 5 };
            m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kAnswer);
            m_kRun.Frames(5);
            Assert.Null(strReward);
        }
        finally
        {
            MessageHelper.RemoveListener(MessageName.MN_LotStoneResult, kOnResult);
            PlayerStart.Restore(m_kRun, ProtocolType.SC_DATA_MYASSETS);
        }
    }
    [Fact]
    public void AWeaponDrawFromItsScreenAsksTheServerAndShowsTheWeaponItGives()
    {
        m_kRun.Login();
        const string strScreen = "UI/UI_Lottery_Weapon_Prefab";
        const string strIcon = "UI/UIWeaponIconPrefab";
        PanelAssets.Give<UILotteryWeapon>(strScreen, delegate(UILotteryWeapon kScreen)
        {
            kScreen.m_kBtnTenWeaponsIcon = new UnityEngine.GameObject[10];
            PanelAssets.Fill(kScreen);
            // the OK button shows its first child after a while
            PanelAssets.Child<UnityEngine.Transform>(kScreen.m_kBtnOkController.gameObject, "m_kLabel");
        });
        PanelAssets.Give<UIMagicWeapon>(strIcon, delegate(UIMagicWeapon kIcon)
        {
            // each attribute's label sits in a row of its own, which the icon hides when empty
            for (int i = 0; i < kIcon.m_kUltraAttrs.Length; i++)
            {
                UnityEngine.GameObject kRow = new UnityEngine.GameObject("Ultra" + i);
                kRow.transform.parent = kIcon.transform;
                kIcon.m_kUltraAttrs[i] = PanelAssets.Child<UILabel>(kRow, "m_kUltraAttrs" + i);
            }
        });
        UILotteryWeapon kPanel = null;
        try
        {
            Assert.True(Lottery.CheckWeapon(true));
            kPanel = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_LotteryWeapon, false, -1, -1).GetComponent<UILotteryWeapon>();
            m_kRun.Frames(2);
            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_MWEAPON_LOTTERY);

            kPanel.SetData(1);
            // the draw's effect and the OK button that closes the screen show
            Assert.True(kPanel.m_kFx.activeSelf);
            Assert.True(kPanel.m_kBtnOK.activeSelf);
            // a second press while the first draw waits sends nothing
            kPanel.SetData(1);

            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_MWEAPON_LOTTERY) == nSent + 1));
            List<GameEvent> kSent = m_kRun.Received<GameEvent>(ProtocolType.CS_MWEAPON_LOTTERY);
            Assert.Equal(new List<int> { 1 }, kSent[kSent.Count - 1].intparam);
            // the server's answer: the weapon the draw gives, then the weapon itself
            SCDataMagicWeapons kNew = new SCDataMagicWeapons();
            OneMagicWeapon kWeapon = new OneMagicWeapon();
            kWeapon.guid = 201;
            kWeapon.csvID = 3;
            kWeapon.baseAttrs = new List<int> { 1, 2, 3 };
            kNew.weapons.Add(kWeapon);
            m_kRun.Server.Push((int)ProtocolType.SC_MWEAPON_ADD, kNew);
            GameEvent kAnswer = new GameEvent();
            kAnswer.intparam = new List<int> { 201 };
            m_kRun.Server.Push((int)ProtocolType.SC_MWEAPON_LOTTERY, kAnswer);

            Assert.True(m_kRun.RunUntil(() => kPanel.m_kBtnOneWeaponIcon.activeSelf));
            UIMagicWeapon kIcon = kPanel.m_kBtnOneWeaponIcon.GetComponentInChildren<UIMagicWeapon>();
            Assert.Same(SYSMagicWeapon.Instance().GetMagicWeapon(201), kIcon.GetWeapon());
            Assert.Equal("Long Bow", kIcon.GetWeapon().GetName());
            Assert.Empty(Singleton<SYSShopSystem>.Instance().GetWeaponList());
            Assert.False(kPanel.m_kBtnTenWeaponsIcon[0].activeSelf);
        }
        finally
        {
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_LotteryWeapon);
            m_kRun.Frames(2);
            PanelAssets.Drop(strScreen);
            PanelAssets.Drop(strIcon);
            m_kRun.Server.Push((int)ProtocolType.SC_MWEAPON_SYNC_WEAPON, new SCDataMagicWeapons());
            m_kRun.RunUntil(() => SYSMagicWeapon.Instance().GetMagicWeapon(201) == null);
        }
    }
}
