/*
 * Drives SYSCardSystem through the GameRun shared by the Game collection. Each test logs in,
 * sometimes pushes a five-card list, then calls the card system or opens a card page. It steps
 * frames until the fake server has recorded the expected request, pushes the server's answers
 * back, and checks the card state that results. Abilities and costs are checked against worked
 * values from the loaded tables. Tests that change the card list push the login's SC_MYCARDS back
 * at the end, so the next test starts from the three login cards again.
 */
using System.Collections.Generic;
using sanguoprotocol;
using Xunit;

/// <summary>
/// The cards: the list the server sends, the filters and sorting of the card screens, the
/// abilities worked out from the tables, and upgrade, advance, stones, decompose, smriti and lock
/// as SYSCardSystem sends them and takes in the server's answers.
/// </summary>
[Collection("Game")]
public class CardTests
{
    /// <summary>
    /// The run is shared by every test in the collection. Cards pushed here stay in it until the
    /// login list is pushed back.
    /// </summary>
    GameRun m_kRun;

    public CardTests(GameRun kRun)
    {
        // xUnit builds a new CardTests for each fact, so this runs once before every test.
        m_kRun = kRun;
        PanelAssets.GiveWaitOverlay();
    }

    static SYSCardSystem Cards
    {
        // Looked up on each use rather than cached, so every test reaches whatever instance
        // Instance() returns at that moment.
        get { return SYSCardSystem.Instance(); }
    }

    /// <summary>
    /// Reads one ability of an owned card by guid. Passing null for the Card makes GetCardAbility
    /// find the card by guid.
    /// </summary>
    static int Ability(int nGuid, ECardAbility eAbility)
    {
        int nAbility;
        // The bool result is dropped, so callers only use this for guids known to exist. An
        // unknown guid returns false, as the ability test shows for 999.
        Cards.GetCardAbility(nGuid, null, eAbility, out nAbility);
        return nAbility;
    }

    /// <summary>
    /// The login's three cards (commanders of troops 1-3) and two more, free: guid 4 a Guan Yu
    /// (bow, table id 2) at level 5 with a dragon stone of level 2 and 1 star, guid 5 a Huang Zhong
    /// (horse, table id 3) at level 5 advanced once.
    /// </summary>
    void PushFiveCards()
    {
        SCDataCards kCards = new SCDataCards();
        // The arguments are guid, table id, level and advance level; this is guid 1 with table id
        // 1 at level 1, not advanced.
        kCards.cards.Add(PlayerStart.OneCard(1, 1, 1, 0));
        kCards.cards.Add(PlayerStart.OneCard(2, 2, 1, 0));
        kCards.cards.Add(PlayerStart.OneCard(3, 3, 1, 0));
        // Guid 4: table id 2, level 5, advance level 0.
        OneCard kFour = PlayerStart.OneCard(4, 2, 5, 0);
        // Index 0 of the stone arrays is the dragon stone; the stone test sends CST_Dragon as 0.
        kFour.arrStoneLevel[0] = 2;
        kFour.arrStoneStar[0] = 1;
        kCards.cards.Add(kFour);
        kCards.cards.Add(PlayerStart.OneCard(5, 3, 5, 1));
        // Push hands the list to the client as the server would; the restores at the end of the
        // tests push the login list the same way.
        PlayerStart.Push(m_kRun, ProtocolType.SC_MYCARDS, kCards);
        // Guid 5 is the last card in the list, so finding it shows the whole list has been taken
        // in before the caller uses it.
        Assert.NotNull(Cards.FindOneCard(5));
    }

    void PushCardEvent(ECardOperation eOperation, int nGuid, int nCsvId, int nLevel, int nAdvLevel, int nIndex, int nValue)
    {
        // Card changes reach the client as SC_GAME_EVENT events; the tests push these after a
        // request, as the server's answer would.
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, PlayerStart.CardEvent(eOperation, nGuid, nCsvId, nLevel, nAdvLevel, nIndex, nValue));
    }

    [Fact]
    public void UpgradeSendsTheCardAndLevelsAndTakesTheLevelTheServerGives()
    {
        m_kRun.Login();
        // At level 1: 90 plus the spearmen's 5%, (int)(90 * 0.05) = 4, gives 94.
        Assert.Equal(94, Ability(1, ECardAbility.CA_Wuli));
        // The counter is read first and the wait looks for one more, because earlier tests in the
        // same run may already have raised it.
        int nAnswers = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_UpgradeSuccess);

        // The second argument is a number of levels to add, not a target level: 1 + 4 gives the
        // level 5 waited for.
        Cards.UpgradeCard(1, 4);

        // The wait needs both the new level on the card and one more upgrade answer.
        Assert.True(m_kRun.RunUntil(() => Cards.FindOneCard(1).GetLevel() == 5
            && PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_UpgradeSuccess) == nAnswers + 1));
        // The last recorded request is taken, because earlier tests in the run may have sent
        // others.
        List<CSCardUpgrade> kSent = m_kRun.Received<CSCardUpgrade>(ProtocolType.CS_CARD_UPGRADE);
        Assert.Equal(1, kSent[kSent.Count - 1].cardguid);
        Assert.Equal(4, kSent[kSent.Count - 1].levelnum);
        // 90 plus 4 levels of 3 (style 1), plus the spearmen's 5%: (int)(102 * 0.05) = 5
        Assert.Equal(107, Ability(1, ECardAbility.CA_Wuli));

        // Pushing the login list back returns guid 1 to level 1 for later tests.
        PlayerStart.Restore(m_kRun, ProtocolType.SC_MYCARDS);
        Assert.Equal(1, Cards.FindOneCard(1).GetLevel());
    }

    [Fact]
    public void AbilityAddsAdvanceThenLevelThenTechThenStonesAndCombatPowerDoublesTheSum()
    {
        m_kRun.Login();
        // Zhao Yun (quality 3, style 1, spearman) at level 10, advanced twice, dragon stone 2 with 3 stars
        Card kCard = new Card(1, 10, 2, new int[] { 2, 0, 0, 0 }, new int[] { 3, 0, 0, 0 }, false);
        // GetCardAbility fills in each bonus's share, keyed by its bonus type.
        Dictionary<ECardBonusType, int> kBonus = new Dictionary<ECardBonusType, int>();
        int nWuli, nZhili, nBingli, nZhanli, nBase;

        Cards.GetCardAbility(0, kCard, ECardAbility.CA_Wuli, out nWuli, null, ref kBonus);

        // 90, +27 for advance 2 (30% of 90), +27 for 9 levels, +7 tech (5% of 144), +20 stones (4*2 + 3*4)
        Assert.Equal(171, nWuli);
        // The level bonus is 9 levels of 3; the tech bonus is (int)(144 * 0.05) = 7, where 144 =
        // 90 + 27 + 27.
        Assert.Equal(27, kBonus[ECardBonusType.CBT_Advanced]);
        Assert.Equal(27, kBonus[ECardBonusType.CBT_Level]);
        Assert.Equal(7, kBonus[ECardBonusType.CBT_Tech]);
        Assert.Equal(20, kBonus[ECardBonusType.CBT_Stone]);
        // A missing Juexing entry and a zero one are both accepted.
        Assert.False(kBonus.ContainsKey(ECardBonusType.CBT_Juexing) && kBonus[ECardBonusType.CBT_Juexing] != 0);
        Cards.GetCardAbility(0, kCard, ECardAbility.CA_Zhili, out nZhili);
        Cards.GetCardAbility(0, kCard, ECardAbility.CA_Bingli, out nBingli);
        Assert.Equal(105, nZhili);
        Assert.Equal(128, nBingli);
        Cards.GetCardAbility(0, kCard, ECardAbility.CA_Zhanli, out nZhanli);
        // (171 + 105 + 128) * 2 = 808.
        Assert.Equal((171 + 105 + 128) * 2, nZhanli);
        // only the level and the advance count for the base value
        Cards.GetCardAbility(0, kCard, ECardAbility.CA_Wuli, out nBase, SYSCardSystem.OnlyBaseDataAbilityBonusType);
        // 90 + 27 for the advance + 27 for the levels; the tech and stone bonuses are left out.
        Assert.Equal(144, nBase);
        // no card: no ability
        Assert.False(Cards.GetCardAbility(999, null, ECardAbility.CA_Wuli, out nWuli));
        // the three commanders together: 502 + 512 + 460
        Assert.Equal(1474, SYSBuduiSystem.GetTotalBattleWarriorZhanli());
    }

    [Fact]
    public void UpgradeCostIsTheDifferenceOfTheLevelsTotalsAndNothingPastTheTable()
    {
        m_kRun.Login();

        // The cost is the total at the target level minus the total at the current one. From level
        // 1, 4 levels reach level 5 for 1000.
        Assert.Equal(1000, Cards.UpgradeNeedSoul(1, 4));
        Assert.Equal(4500, Cards.UpgradeNeedSoul(1, 9));
        // the table reaches the level limit, 30
        Assert.Equal(43500, Cards.UpgradeNeedSoul(1, 29));
        // Guid 1 starts at level 1, so 30 more levels would reach 31, past the table; the cost is
        // 0 rather than an error.
        Assert.Equal(0, Cards.UpgradeNeedSoul(1, 30));
        Assert.Equal(0, Cards.UpgradeNeedSoul(999, 1));
        // The five-star cost has its own table; here it is 2000 for the same 4 levels.
        Assert.Equal(2000, Cards.FiveStarUpgradeNeedSoul(1, 4));
        Assert.Equal(100, Cards.UpgradeNeedBlood(1, 4));
        // the level limit the server gives (indexlimit[1])
        Assert.Equal(30, Cards.UpgradeMaxLevel());
        // 1000 souls reach level 5 and not 6; any amount stops at the table's last level
        Assert.Equal(5, SYSCardSystem.GetCardSoulMaxLevel(1000));
        Assert.Equal(30, SYSCardSystem.GetCardSoulMaxLevel(100000));
    }

    [Fact]
    public void FiltersKeepTheCardsAskedForAndTheSorterPutsTheStrongestFirst()
    {
        m_kRun.Login();
        PushFiveCards();
        try
        {
            CardFilterController kFree = new CardFilterController();
            // UFT_KEEP keeps only the cards in the added using states. The login's three cards
            // command troops and are not free, so only 4 and 5 are left.
            CardUsingFilter kUsing = new CardUsingFilter(CardUsingFilter.USING_FILTER_TYPE.UFT_KEEP);
            kUsing.AddUsingState(ECardUsingState.CUS_Free);
            kFree.AddFilter(kUsing);
            CardListGenerator kList = new CardListGenerator();
            kList.SetFitlerController(kFree);
            // With no sorter set, the list comes back in guid order.
            Assert.Equal(new List<int> { 4, 5 }, kList.Run());
            Assert.Equal(ECardUsingState.CUS_Commander, Cards.CardUsingState(1));

            CardFilterController kBows = new CardFilterController();
            // Every filter in one controller must pass. Cards 2 and 4 share table id 2, so both
            // pass the bow filter and the silver filter.
            kBows.AddMiliTypeFilter(new List<int> { (int)EMiliType.MT_GongBing });
            kBows.AddQualityFilter(new List<int> { (int)ECardQuality.CQ_Silver });
            // an empty selection filters nothing
            kBows.AddCountryFilter(new List<int>());
            kList.SetFitlerController(kBows);
            Assert.Equal(new List<int> { 2, 4 }, kList.Run());

            CardFilterController kNone = new CardFilterController();
            kNone.AddQualityFilter(new List<int> { (int)ECardQuality.CQ_Diamond });
            kList.SetFitlerController(kNone);
            // A filter that no card passes gives an empty list.
            Assert.Empty(kList.Run());

            // combat power: 4 (586 with its stone's 12 wuli), 5 (576), 2 (512), 1 (502), 3 (460)
            CardSorter kSorter = new CardSorter();
            kSorter.AddComparer(new CardAbilityComparer(ECardAbility.CA_Zhanli, CardAbilityComparer.ABILITY_SORT_TYPE.ZST_BIG_IN_FRONT));
            // Passing null removes all filtering, so all five cards go to the sorter.
            kList.SetFitlerController(null);
            kList.SetSorter(kSorter);
            Assert.Equal(new List<int> { 4, 5, 2, 1, 3 }, kList.Run());
            Assert.Equal(586, Ability(4, ECardAbility.CA_Zhanli));

            // by level first (smallest first), then by combat power
            CardSorter kByLevel = new CardSorter();
            kByLevel.AddComparer(new CardLevelComparer(CardLevelComparer.LEVEL_SORT_TYPE.LST_SML_IN_FRONT));
            kByLevel.AddComparer(new CardAbilityComparer(ECardAbility.CA_Zhanli, CardAbilityComparer.ABILITY_SORT_TYPE.ZST_BIG_IN_FRONT));
            kList.SetSorter(kByLevel);
            // Level 1 (guids 1, 2 and 3) comes before level 5 (guids 4 and 5). Within each level,
            // combat power orders them: 512, 502, 460, then 586, 576.
            Assert.Equal(new List<int> { 2, 1, 3, 4, 5 }, kList.Run());
        }
        finally
        {
            // Runs in finally, so the three login cards come back even when an assert fails.
            PlayerStart.Restore(m_kRun, ProtocolType.SC_MYCARDS);
        }
    }
    [Fact]
    public void DecomposeRefundsAFixedAmountAndHalfTheSoulsSpentAndTheServerDeletesTheCards()
    {
        m_kRun.Login();
        PushFiveCards();
        try
        {
            // card 5: 200 fixed (its decompose row 3) + 1000/2 for level 5 + 300/2 for advance 1
            Assert.Equal(850, Cards.DecomposeCardSoul(5));
            // card 4: 150 fixed + 1000/2
            Assert.Equal(650, Cards.DecomposeCardSoul(4));
            // blood: only the fixed amount for quality 3
            Assert.Equal(7, Cards.DecomposeBlood(5));
            // An unknown guid gives 0, not an error.
            Assert.Equal(0, Cards.DecomposeCardSoul(999));

            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_CARD_DECOMPOSE);
            // A single request carries the whole list.
            Cards.Decompose(new List<int> { 4, 5 });
            // The wait looks for exactly one more CS_CARD_DECOMPOSE.
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_CARD_DECOMPOSE) == nSent + 1));
            List<CSCardDecompose> kSent = m_kRun.Received<CSCardDecompose>(ProtocolType.CS_CARD_DECOMPOSE);
            Assert.Equal(new List<int> { 4, 5 }, kSent[kSent.Count - 1].cardguid);

            // The arguments are the operation, guid, table id, level, advance level, index and
            // value. The cards are removed through these delete events.
            PushCardEvent(ECardOperation.CO_Delete, 4, 2, 5, 0, 0, 0);
            PushCardEvent(ECardOperation.CO_Delete, 5, 3, 5, 1, 0, 0);
            Assert.True(m_kRun.RunUntil(() => Cards.FindOneCard(5) == null));
            Assert.Null(Cards.FindOneCard(4));
            Assert.Equal(new List<int> { 1, 2, 3 }, Cards.GetAllCardGuid());
            // a second delete of the same card changes nothing
            int nDirty = Cards.GetDirtyFlag();
            PushCardEvent(ECardOperation.CO_Delete, 5, 3, 5, 1, 0, 0);
            // A new card is pushed after the repeated delete, so the test has something to wait
            // for. The flag then rising by exactly one shows the second delete added nothing.
            PushCardEvent(ECardOperation.CO_New, 6, 2, 1, 0, 0, 0);
            Assert.True(m_kRun.RunUntil(() => Cards.FindOneCard(6) != null));
            Assert.Equal(nDirty + 1, Cards.GetDirtyFlag());
        }
        finally
        {
            PlayerStart.Restore(m_kRun, ProtocolType.SC_MYCARDS);
        }
    }

    [Fact]
    public void AdvanceNeedsExactlyThreeSacrificesAndThirtyLevelsAStep()
    {
        m_kRun.Login();
        PushFiveCards();
        try
        {
            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_CARD_ADVANCED);
            // Guid 4 is at level 5 with advance 0, which is enough. Guid 5 is also at level 5 but
            // advanced once, which is not enough.
            Assert.True(Cards.AdvancedLevelEnough(4));
            // A quality 3 card pays 300 for its first advance.
            Assert.Equal(300, Cards.AdvancedNeedSoul(4));
            // advance 2 asks for 600 of a quality 3 card
            Assert.Equal(600, Cards.AdvancedNeedSoul(5));
            Assert.False(Cards.AdvancedLevelEnough(5));

            // With one sacrifice instead of three, the client sends nothing; five frames then show
            // that no CS_CARD_ADVANCED went out.
            Cards.AdvancedCard(4, new List<int> { 5 });
            m_kRun.Frames(5);
            Assert.Equal(nSent, m_kRun.ReceivedCount(ProtocolType.CS_CARD_ADVANCED));

            int nAnswers = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_AdvanceSuccess);
            // With three sacrifices the request goes out, and the list keeps the order it was
            // given in.
            Cards.AdvancedCard(4, new List<int> { 5, 2, 3 });
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_CARD_ADVANCED) == nSent + 1));
            List<CSCardAdvanced> kSent = m_kRun.Received<CSCardAdvanced>(ProtocolType.CS_CARD_ADVANCED);
            Assert.Equal(4, kSent[kSent.Count - 1].advcardguid);
            Assert.Equal(new List<int> { 5, 2, 3 }, kSent[kSent.Count - 1].sacrificeCardList);

            // The new advance level comes from this update event. The SC_CARD_ADV_RESPONSE only
            // raises the advance answer counter.
            PushCardEvent(ECardOperation.CO_Update, 4, 2, 5, 1, 0, 0);
            m_kRun.Server.Push((int)ProtocolType.SC_CARD_ADV_RESPONSE, new GameEvent());
            Assert.True(m_kRun.RunUntil(() => PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_AdvanceSuccess) == nAnswers + 1));
            Assert.Equal(1, Cards.FindOneCard(4).GetAdvancedLevel());
            // The card's name follows its advance level.
            Assert.Equal("Fine Guan Yu", Cards.FindOneCard(4).Name());
            // Once advanced, the level 5 card no longer has enough level for the next advance.
            Assert.False(Cards.AdvancedLevelEnough(4));
        }
        finally
        {
            PlayerStart.Restore(m_kRun, ProtocolType.SC_MYCARDS);
        }
    }

    [Fact]
    public void TheAdvancePageShowsTheCardNowAndAfterItsNextAdvanceWithBothSkills()
    {
        m_kRun.Login();
        // Disposing GivenAssets ends the prefabs given inside the using block.
        using (GivenAssets kAssets = new GivenAssets())
        {
            // the sacrifice slots' portraits
            kAssets.Give<UIPortraitByGuid>("UI/UIPortrait_Prefab", delegate(UIPortraitByGuid k) { PanelAssets.Fill(k.gameObject.AddComponent<UIPortrait>()); });
            UICardAdvance kPage = PanelAssets.Open<UICardAdvance>();
            // Two frames let the page set itself up before data is given to it.
            m_kRun.Frames(2);

            // Guid 1 is at advance 0, so the page shows its current skill and, for advance 1, the
            // name and skill with the color tag.
            kPage.SetCardData(1);

            Assert.True(kPage.gameObject.activeSelf);
            Assert.Equal("Strike", kPage.m_kCurSkill.text);
            Assert.Equal("[fedc6f]Fine Zhao Yun", kPage.m_kNextName.text);
            Assert.Equal(ConstString.BuduiUI_SkillColon + "[fedc6f]Strike II[-]", kPage.m_kNextSkill.text);
            // This matches AdvancedNeedSoul for a quality 3 card at advance 0.
            Assert.Equal("300", kPage.m_kNeedCardSoul.text);
            UnityEngine.Object.Destroy(kPage.gameObject);
        }
    }

    [Fact]
    public void AConfirmedAdvanceGoesWithItsSacrificesAlsoWhenThePageClosesDuringItsEffect()
    {
        m_kRun.Login();
        PushFiveCards();
        using (GivenAssets kAssets = new GivenAssets())
        {
            kAssets.Give<UIPortraitByGuid>("UI/UIPortrait_Prefab", delegate(UIPortraitByGuid k) { PanelAssets.Fill(k.gameObject.AddComponent<UIPortrait>()); });
            kAssets.Give<UIMessageBoxConfirm>("UI/UI_MessageBox_Confirm_Prefab");
            UICardAdvance kPage = PanelAssets.Open<UICardAdvance>();
            m_kRun.Frames(2);
            try
            {
                kPage.SetCardData(4);
                // the card picker's OK with three sacrifices, the advance button, its confirm box
                kPage.SendMessage("OnCardSelectUIOK", new List<int> { 5, 2, 3 });
                int nSent = m_kRun.ReceivedCount(ProtocolType.CS_CARD_ADVANCED);
                // The click delegates are called directly, with no input system.
                UIEventListener.Get(kPage.m_kConfirm).onClick(kPage.m_kConfirm);
                UIMessageBoxConfirm kAsk = UnityEngine.Object.FindObjectOfType<UIMessageBoxConfirm>();
                // One frame lets the confirm box set itself up before its button is pressed.
                m_kRun.Frames(1);
                UIEventListener.Get(kAsk.m_confirmBtn).onClick(kAsk.m_confirmBtn);

                // the page closed while the effect plays, before the request goes
                kPage.gameObject.SetActive(false);
                // Steps roughly two seconds' worth of fixed updates, so the effect runs on while
                // the page is hidden.
                m_kRun.Frames((int)(2f / UnityEngine.Time.fixedDeltaTime));
                // The wait gives up after 5 rather than the default.
                Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_CARD_ADVANCED) == nSent + 1, 5));
                List<CSCardAdvanced> kSent = m_kRun.Received<CSCardAdvanced>(ProtocolType.CS_CARD_ADVANCED);
                Assert.Equal(new List<int> { 5, 2, 3 }, kSent[kSent.Count - 1].sacrificeCardList);
            }
            finally
            {
                UnityEngine.Object.Destroy(kPage.gameObject);
                // Closes the confirm box in case it is still open, so the next test starts without
                // it.
                Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
                PlayerStart.Restore(m_kRun, ProtocolType.SC_MYCARDS);
            }
        }
    }

    [Fact]
    public void StonesCountFourStarsForEachLevelBelowAndTheServersStoneEventsSetThem()
    {
        m_kRun.Login();
        try
        {
            // dragon stones: level 1 takes 5 a star, level 2 10 a star, four stars a level
            int nCount;
            // Level 2 with 1 star: four stars of level 1 at 5 each make 20, and one star of level
            // 2 at 10 gives 30.
            Assert.True(SYSCardSystem.GetStoneCountByStoneLevel(0, 2, 1, out nCount));
            Assert.Equal(30, nCount);
            Assert.True(SYSCardSystem.GetStoneCountByStoneLevel(0, 0, 0, out nCount));
            Assert.Equal(0, nCount);
            int nLevel, nStar;
            // 35 reaches level 2 with 1 star at 30; the 5 left over fall short of the next star's
            // 10.
            Assert.True(SYSCardSystem.GetMaxStoneLevelByStoneCount(0, 35, out nLevel, out nStar));
            Assert.Equal(2, nLevel);
            Assert.Equal(1, nStar);
            // 20 fills level 1 to its fourth star, which is level 2 with none
            Assert.True(SYSCardSystem.GetMaxStoneLevelByStoneCount(0, 20, out nLevel, out nStar));
            Assert.Equal(2, nLevel);
            Assert.Equal(0, nStar);
            // Guid 1 has no stones at login, so its light is 0.
            Assert.Equal(0, SYSCardSystem.CurrentLight(Cards.FindOneCard(1)));

            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_CARDSTONE_UPGRADE);
            Cards.SendStoneUpgrade(1, (int)ECardStoneType.CST_Dragon);
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_CARDSTONE_UPGRADE) == nSent + 1));
            List<GameEvent> kSent = m_kRun.Received<GameEvent>(ProtocolType.CS_CARDSTONE_UPGRADE);
            // The request carries the guid and then the stone type.
            Assert.Equal(new List<int> { 1, 0 }, kSent[kSent.Count - 1].intparam);

            // The stone's new level and its star count come in the event's last argument, in two
            // separate events.
            PushCardEvent(ECardOperation.CO_StoneLevelUpgrade, 1, 1, 1, 0, 0, 2);
            PushCardEvent(ECardOperation.CO_StoneStarUpgrade, 1, 1, 1, 0, 0, 1);
            // The star event is pushed second, so waiting for it covers both.
            Assert.True(m_kRun.RunUntil(() => Cards.GetStoneStar(1, 0) == 1));
            Assert.Equal(2, Cards.GetStoneLevel(1, 0));
            // 4 stars of level 1 (2 each) and 1 of level 2 (4): 94 + 12
            Assert.Equal(106, Ability(1, ECardAbility.CA_Wuli));
            // 30 is the same count GetStoneCountByStoneLevel gives for level 2 with 1 star.
            Assert.Equal(30, SYSCardSystem.CurrentLight(Cards.FindOneCard(1)));
            Assert.Equal(0, SYSCardSystem.LightLevel(Cards.FindOneCard(1)));
        }
        finally
        {
            PlayerStart.Restore(m_kRun, ProtocolType.SC_MYCARDS);
        }
    }

    [Fact]
    public void SmritiPreviewKeepsTheHigherOfBothCardsAndTheRequestNeedsBothCards()
    {
        m_kRun.Login();
        PushFiveCards();
        try
        {
            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_CARD_SMRITI_REQUEST);
            // An invalid second guid is refused at once, and the count check below shows that
            // nothing went out.
            Assert.False(Cards.SmritiCard(1, SYSCardSystem.INVALID_GUID, 1));
            Assert.True(m_kRun.ReceivedCount(ProtocolType.CS_CARD_SMRITI_REQUEST) == nSent);

            // card 1 (level 1) takes card 4's level 5 and its dragon stone
            Card kFinal;
            // The arguments are the card that takes, the card that gives, and the smriti type.
            Assert.True(SYSCardSystem.GetSmritiCard(1, 4, 1, out kFinal));
            Assert.Equal(1, kFinal.GetCsvId());
            Assert.Equal(5, kFinal.GetLevel());
            Assert.Equal(2, kFinal.GetStoneLevel(0));
            Assert.Equal(1, kFinal.GetStoneStar(0));
            // and card 4 keeps what card 1 had
            Card kLeft;
            Assert.True(SYSCardSystem.GetAssCard(1, 4, 1, out kLeft));
            Assert.Equal(2, kLeft.GetCsvId());
            Assert.Equal(1, kLeft.GetLevel());
            Assert.Equal(0, kLeft.GetStoneLevel(0));
            int nDiamond;
            // Diamond costs come from the table for each card and type; only the results are
            // checked here.
            Assert.True(SYSCardSystem.GetSmritiNeedDiamond(Cards.FindOneCard(5), 1, out nDiamond));
            Assert.Equal(80, nDiamond);
            Assert.True(SYSCardSystem.GetSmritiNeedDiamond(Cards.FindOneCard(4), 2, out nDiamond));
            Assert.Equal(100, nDiamond);

            int nAnswers = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_SmritiCard);
            Assert.True(Cards.SmritiCard(1, 4, 1));
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_CARD_SMRITI_REQUEST) == nSent + 1));
            List<CSCardSmritiRequest> kSent = m_kRun.Received<CSCardSmritiRequest>(ProtocolType.CS_CARD_SMRITI_REQUEST);
            CSCardSmritiRequest kRequest = kSent[kSent.Count - 1];
            Assert.Equal(1, kRequest.nInCardGuid);
            Assert.Equal(4, kRequest.nOutCardGuid);
            // The type argument 1 is sent as CST_NORMAL.
            Assert.Equal((int)ECardSmritiType.CST_NORMAL, kRequest.nSmritiType);
            // An empty answer is enough to raise the smriti counter.
            m_kRun.Server.Push((int)ProtocolType.SC_CARD_SMRITI_RESPONSE, new GameEvent());
            Assert.True(m_kRun.RunUntil(() => PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_SmritiCard) == nAnswers + 1));
        }
        finally
        {
            PlayerStart.Restore(m_kRun, ProtocolType.SC_MYCARDS);
        }
    }

    [Fact]
    public void LockFollowsTheServersAnswerAndLockedCardsLeaveTheDecomposeList()
    {
        m_kRun.Login();
        PushFiveCards();
        try
        {
            // The request carries only the guid; the card's lock is set by the server's answer,
            // not here.
            Cards.OnReqLockCard(4);
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_CARD_LOCK) > 0));
            List<GameEvent> kSent = m_kRun.Received<GameEvent>(ProtocolType.CS_CARD_LOCK);
            // The lock request carries only the guid.
            Assert.Equal(new List<int> { 4 }, kSent[kSent.Count - 1].intparam);

            GameEvent kAnswer = new GameEvent();
            // The answer is the guid and then the lock state: 1 locks the card, 0 unlocks it.
            kAnswer.intparam = new List<int> { 4, 1 };
            using (GivenAssets kNotices = new GivenAssets())
            {
                // Message boxes are given, so the lock notice can be shown and read back.
                kNotices.GiveMessageBoxes();
                m_kRun.Server.Push((int)ProtocolType.SC_CARD_LOCK, kAnswer);
                Assert.True(m_kRun.RunUntil(() => Cards.FindOneCard(4).GetLock()));
                Assert.True(PanelAssets.Messages().Contains(ConstString.UI_MagicWeapoon06));
            }

            CardFilterController kUnlocked = new CardFilterController();
            // CFT_REMOVE drops the locked card 4 and keeps the other four.
            kUnlocked.AddFilter(new CardLockedFilter(CardLockedFilter.LOCK_FILTER_TYPE.CFT_REMOVE));
            CardListGenerator kList = new CardListGenerator();
            kList.SetFitlerController(kUnlocked);
            Assert.Equal(new List<int> { 1, 2, 3, 5 }, kList.Run());

            // The same answer object is reused, with 0 to unlock.
            kAnswer.intparam = new List<int> { 4, 0 };
            using (GivenAssets kNotices = new GivenAssets())
            {
                kNotices.GiveMessageBoxes();
                m_kRun.Server.Push((int)ProtocolType.SC_CARD_LOCK, kAnswer);
                Assert.True(m_kRun.RunUntil(() => !Cards.FindOneCard(4).GetLock()));
                Assert.True(PanelAssets.Messages().Contains(ConstString.UI_MagicWeapoon07));
            }
        }
        finally
        {
            PlayerStart.Restore(m_kRun, ProtocolType.SC_MYCARDS);
        }
    }
    [Fact]
    public void StarUpTurnsTheCardIntoItsGoldFormAndTakesTheMaterialCard()
    {
        m_kRun.Login();
        int nStarred = 0;
        // Counts each MN_AdvanceStarSucess broadcast during the test.
        MessageHandler kOnStar = delegate() { nStarred++; };
        MessageHelper.AddListener(MessageName.MN_AdvanceStarSucess, kOnStar);
        try
        {
            // the gold Zhao Yun (4) comes from the silver one (1) and takes a Huang Zhong (3)
            Assert.Equal(new List<int> { 4 }, Cards.GetAdvStarCardListByQuality(ECardQuality.CQ_Gold));
            Assert.Equal(4, Cards.GetCardAdvStarCSVID(1));
            // Table id 2 has no star form, so INVALID_GUID comes back.
            Assert.Equal(SYSCardSystem.INVALID_GUID, Cards.GetCardAdvStarCSVID(2));
            // The gold form's row names a material table id, and GetCardByCSVID finds the owned
            // card with that id, here guid 3.
            int nMaterial = Cards.GetCardByCSVID(CSVCard.Instance().GetItem(4).nMaterialID);
            Assert.Equal(3, nMaterial);
            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_CARD_ADVSTAR_REQUEST);
            int nAnswers = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_AdvStarSuccess);

            // The arguments are the parent card's guid, the material card's guid and the target
            // table id.
            Assert.True(Cards.AdvStar(1, nMaterial, 4));

            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_CARD_ADVSTAR_REQUEST) == nSent + 1));
            List<CSCardAdvStarRequest> kSent = m_kRun.Received<CSCardAdvStarRequest>(ProtocolType.CS_CARD_ADVSTAR_REQUEST);
            Assert.Equal(1, kSent[kSent.Count - 1].nparentCardGuid);
            Assert.Equal(3, kSent[kSent.Count - 1].nextraCardGuid);
            Assert.Equal(4, kSent[kSent.Count - 1].targetCardCsvId);
            // CO_AdvStar changes card 1's table id to 4 and keeps its guid.
            PushCardEvent(ECardOperation.CO_AdvStar, 1, 4, 1, 0, 0, 0);
            PushCardEvent(ECardOperation.CO_Delete, 3, 3, 1, 0, 0, 0);
            m_kRun.Server.Push((int)ProtocolType.SC_CARD_ADVSTAR_RESPONSE, new GameEvent());
            Assert.True(m_kRun.RunUntil(() => PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_AdvStarSuccess) == nAnswers + 1
                && Cards.FindOneCard(3) == null));
            // The listener ran exactly once for the one answer.
            Assert.Equal(1, nStarred);
            Assert.Equal(4, Cards.FindOneCard(1).GetCsvId());
            Assert.Equal((int)ECardQuality.CQ_Gold, Cards.FindOneCard(1).Quality());
            // 110 and the spearmen's 5%
            Assert.Equal(115, Ability(1, ECardAbility.CA_Wuli));
        }
        finally
        {
            // Removing the listener in finally keeps it from counting broadcasts in later tests.
            MessageHelper.RemoveListener(MessageName.MN_AdvanceStarSucess, kOnStar);
            PlayerStart.Restore(m_kRun, ProtocolType.SC_MYCARDS);
        }
    }
}
