/*
 * Tests card awakening by driving the logged-in client's SYSJueXing and SYSCardSystem, with a few
 * screens opened where the UI is part of the check. Each test follows the same loop. It calls a
 * request method, reads what the client sent through Received or ReceivedCount, and pushes the
 * server's answer. It then waits with RunUntil until the client shows that answer. Card 1 is
 * rebuilt with PushCardOne whenever its awakening state must change. Every test ends in a finally
 * that resets the card list with PlayerStart.Restore, because the GameRun and the singletons are
 * shared by the whole "Game" collection.
 */
using System.Collections.Generic;
using sanguoprotocol;
using Xunit;

/// <summary>
/// Card awakening and its talents: the awakening screen opened from the card operation
/// screen, activating, feeding cards for experience, the level the card's stones allow, choosing
/// and clearing talents, and the bonuses awakening adds, through SYSJueXing and SYSCardSystem.
/// </summary>
[Collection("Game")]
public class JueXingTests
{
    /// <summary>
    /// Shared by every test in the collection: it logs in, pumps frames until a condition holds,
    /// records what the client sent and pushes server messages.
    /// </summary>
    GameRun m_kRun;

    public JueXingTests(GameRun kRun)
    {
        m_kRun = kRun;
        // xUnit builds a new instance for each fact, so this runs before every test.
        PanelAssets.GiveWaitOverlay();
    }

    static SYSJueXing JueXing
    {
        get { return SYSJueXing.Instance(); }
    }

    /// <summary>
    /// The second argument is passed as null and the value comes back through the out parameter;
    /// nothing else the call gives is checked.
    /// </summary>
    static int Ability(int nGuid, ECardAbility eAbility)
    {
        int nAbility;
        SYSCardSystem.Instance().GetCardAbility(nGuid, null, eAbility, out nAbility);
        return nAbility;
    }

    /// <summary>
    /// Card 1 as the server sends it after an awakening change.
    /// </summary>
    void PushCardOne(int nExp, List<int> kTalents, int nDragonLevel, int nDragonStar)
    {
        // Only index 0 of the stone arrays takes the values passed in; everything else on the card
        // is as OneCard builds it.
        OneCard kCard = PlayerStart.OneCard(1, 1, 1, 0);
        kCard.juexingActive = true;
        kCard.juexingExp = nExp;
        kCard.juexingTalent = kTalents;
        kCard.arrStoneLevel[0] = nDragonLevel;
        kCard.arrStoneStar[0] = nDragonStar;
        m_kRun.Server.Push((int)ProtocolType.SC_CARD_NEW_CARD, kCard);
        // Waiting on both the experience and the talent mask makes sure the card read afterwards
        // is the pushed one and not the one before. If both already match, the wait ends at once.
        Assert.True(m_kRun.RunUntil(() => SYSCardSystem.Instance().FindOneCard(1).GetJueXingExp() == nExp
            && System.Linq.Enumerable.SequenceEqual(SYSCardSystem.Instance().FindOneCard(1).GetJueXingMask(), kTalents)));
    }

    [Fact]
    public void ActivatingAwakeningAsksTheServerAndTheAwakenedCardGainsItsChiefBonus()
    {
        m_kRun.Login();
        int nUpdates = 0;
        // Counts upgrade notices; the listener is removed in finally so later tests don't add to
        // this count.
        MessageHandler kOnUpdate = delegate() { nUpdates++; };
        MessageHelper.AddListener(MessageName.MN_JueXing_Upgrade, kOnUpdate);
        try
        {
            // The card's wuli before awakening, at awakening level 0, as the base for the bonus
            // checked below.
            Assert.Equal(94, Ability(1, ECardAbility.CA_Wuli));
            Assert.Equal(0, SYSCardSystem.Instance().FindOneCard(1).GetJueXingLevel());

            JueXing.OnReqJueXingActive(1);

            Assert.True(m_kRun.RunUntil(() => SYSCardSystem.Instance().FindOneCard(1).GetJueXingActive()));
            List<GameEvent> kSent = m_kRun.Received<GameEvent>(ProtocolType.CS_CARD_JUEXING_ACTIVE);
            Assert.Equal(new List<int> { 1 }, kSent[kSent.Count - 1].intparam);
            Assert.Equal(1, nUpdates);
            Assert.Equal(1, SYSCardSystem.Instance().FindOneCard(1).GetJueXingLevel());
            // the talent row of style 1, awakening level 1, adds 10 wuli, 5 zhili and 5 bingli
            Assert.Equal(104, Ability(1, ECardAbility.CA_Wuli));
            // Traced: 104 + 78 + 89 = 271, doubled gives 542, so the power follows the raised
            // wuli.
            Assert.Equal((104 + 78 + 89) * 2, Ability(1, ECardAbility.CA_Zhanli));
            Assert.Equal(111, JueXing.OnGetJueXingSkillId(SYSCardSystem.Instance().FindOneCard(1)));
        }
        finally
        {
            MessageHelper.RemoveListener(MessageName.MN_JueXing_Upgrade, kOnUpdate);
            // Puts back the card list sent at login, undoing the activation for the next test.
            PlayerStart.Restore(m_kRun, ProtocolType.SC_MYCARDS);
        }
    }

    [Fact]
    public void TheCardOperationScreensAwakeningButtonOpensTheUnlockPageWhoseButtonActivatesIt()
    {
        m_kRun.Login();
        // Stays null if the screen never appears, so the finally destroys only what was found.
        UICardJueXing kScreen = null;
        using (GivenAssets kAssets = new GivenAssets())
        {
            try
            {
                kAssets.Give<UICardJueXing>("UI/UI_Card_JueXing_Prefab");
                UICardOperation kOperation = TrainingTests.OpenCardOperation(m_kRun, kAssets);
                // The click handler is called directly; two frames let the awakening screen appear
                // before it is looked up.
                UIEventListener.Get(kOperation.m_kBtnJueXing).onClick(kOperation.m_kBtnJueXing);
                m_kRun.Frames(2);
                kScreen = UnityEngine.Object.FindObjectOfType<UICardJueXing>();
                // Card 1 has not been activated yet, so the unlock page is the one shown.
                Assert.True(kScreen.m_kPanelUnlock.gameObject.activeSelf);
                Assert.Equal("Zhao Yun", kScreen.m_kPanelUnlock.m_kLabName.text);

                // Counted before the click, so index nSent of the list is the message this click
                // sent.
                int nSent = m_kRun.ReceivedCount(ProtocolType.CS_CARD_JUEXING_ACTIVE);
                UIEventListener.Get(kScreen.m_kPanelUnlock.m_kBtnUnlock).onClick(kScreen.m_kPanelUnlock.m_kBtnUnlock);
                // The upgrade page appears only once the activation has been applied.
                Assert.True(m_kRun.RunUntil(() => kScreen.m_kPanelUpgrade.gameObject.activeSelf));
                List<GameEvent> kSent = m_kRun.Received<GameEvent>(ProtocolType.CS_CARD_JUEXING_ACTIVE);
                Assert.Equal(nSent + 1, kSent.Count);
                Assert.Equal(new List<int> { 1 }, kSent[nSent].intparam);
                Assert.False(kScreen.m_kPanelUnlock.gameObject.activeSelf);
                Assert.Equal("1", kScreen.m_kPanelUpgrade.m_kLabLevel.text);
            }
            finally
            {
                if (kScreen != null)
                {
                    UnityEngine.Object.Destroy(kScreen.gameObject);
                }
                TrainingTests.CloseCardOperation();
                PlayerStart.Restore(m_kRun, ProtocolType.SC_MYCARDS);
            }
        }
    }

    [Fact]
    public void FeedingPicksFreeLevelOneUnlockedCardsAndTheLevelStopsWhereTheStonesLightEnds()
    {
        m_kRun.Login();
        // Card 1 starts awakened with 40 experience and dragon stone level 2, star 1; the other
        // cards exist only as candidates for feeding.
        SCDataCards kCards = new SCDataCards();
        OneCard kOne = PlayerStart.OneCard(1, 1, 1, 0);
        kOne.juexingActive = true;
        kOne.juexingExp = 40;
        kOne.juexingTalent = new List<int> { 0, 0, 0 };
        kOne.arrStoneLevel[0] = 2;
        kOne.arrStoneStar[0] = 1;
        kCards.cards.Add(kOne);
        kCards.cards.Add(PlayerStart.OneCard(2, 2, 1, 0));
        kCards.cards.Add(PlayerStart.OneCard(3, 3, 1, 0));
        kCards.cards.Add(PlayerStart.OneCard(6, 3, 1, 0));
        kCards.cards.Add(PlayerStart.OneCard(7, 2, 1, 1));
        OneCard kLocked = PlayerStart.OneCard(8, 1, 1, 0);
        kLocked.locked = true;
        kCards.cards.Add(kLocked);
        kCards.cards.Add(PlayerStart.OneCard(9, 3, 2, 0));
        PlayerStart.Push(m_kRun, ProtocolType.SC_MYCARDS, kCards);
        // Stays null until MN_JueXing_EatCard fires; the wait after the server's answer depends on
        // it.
        List<int> kEaten = null;
        MessageHandler<List<int>> kOnEat = delegate(List<int> kList) { kEaten = kList; };
        MessageHelper.AddListener(MessageName.MN_JueXing_EatCard, kOnEat);
        try
        {
            Card kCard = SYSCardSystem.Instance().FindOneCard(1);
            // the commanders (2, 3), the locked card (8) and the one above level 1 (9) stay out;
            // the weaker card first
            List<int> kSelected = JueXing.GetAutoSelectCard(1);
            Assert.Equal(new List<int> { 6, 7 }, kSelected);
            // quality 3 gives 20, times 4 for each advance level: 20 + 80
            Assert.Equal(100, JueXing.GetExpOfCard(kSelected));
            // 30 stones invested light level 2 (20) but not 3 (40)
            Assert.Equal(30, SYSCardSystem.CurrentLight(kCard));
            // The stones cap awakening at level 2 here, whatever the experience would give.
            Assert.Equal(2, JueXing.GetJueXingMaxLv(kCard));
            // Experience alone: 40 + 100 = 140 reaches level 2, and 1000 reaches 6. With no
            // experience the level is 1, not 0.
            Assert.Equal(2, JueXing.GetJueXingLevelByExp(40 + 100));
            Assert.Equal(6, JueXing.GetJueXingLevelByExp(1000));
            Assert.Equal(1, JueXing.GetJueXingLevelByExp(0));

            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_CARD_JUEXING_EATE_CARD);
            JueXing.OnReqUpgradeCard(1, kSelected);
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_CARD_JUEXING_EATE_CARD) == nSent + 1));
            List<GameEvent> kSent = m_kRun.Received<GameEvent>(ProtocolType.CS_CARD_JUEXING_EATE_CARD);
            // The request carries the fed card's guid first, then each eaten card in the order
            // selected.
            Assert.Equal(new List<int> { 1, 6, 7 }, kSent[kSent.Count - 1].intparam);

            GameEvent kAnswer = new GameEvent();
            kAnswer.intparam = new List<int> { 6, 7 };
            // The answer comes in the order the client receives it: the eaten ids, one delete per
            // eaten card, then card 1 with 140 experience.
            m_kRun.Server.Push((int)ProtocolType.SC_CARD_UPGRADE, kAnswer);
            m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, PlayerStart.CardEvent(ECardOperation.CO_Delete, 6, 3, 1, 0, 0, 0));
            m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, PlayerStart.CardEvent(ECardOperation.CO_Delete, 7, 2, 1, 1, 0, 0));
            PushCardOne(140, new List<int> { 0, 0, 0 }, 2, 1);
            // Card 7 is the last delete pushed, so once it is gone both deletes are in.
            Assert.True(m_kRun.RunUntil(() => kEaten != null && SYSCardSystem.Instance().FindOneCard(7) == null));
            Assert.Equal(new List<int> { 6, 7 }, kEaten);
            // 140 experience and the level 2 cap agree on level 2.
            Assert.Equal(2, SYSCardSystem.Instance().FindOneCard(1).GetJueXingLevel());
            // nothing left to feed
            Assert.Empty(JueXing.GetAutoSelectCard(1));
        }
        finally
        {
            MessageHelper.RemoveListener(MessageName.MN_JueXing_EatCard, kOnEat);
            PlayerStart.Restore(m_kRun, ProtocolType.SC_MYCARDS);
        }
    }

    [Fact]
    public void TalentsOpenAtEveryOtherLevelAndEachChoiceGivesItsSideSkillUntilCleared()
    {
        m_kRun.Login();
        try
        {
            // With 300 experience, card 1 is at level 4, which passes the talent levels 2 and 4.
            // That gives two points and no passive yet.
            PushCardOne(300, new List<int> { 0, 0, 0 }, 0, 0);
            Card kCard = SYSCardSystem.Instance().FindOneCard(1);
            Assert.Equal(4, kCard.GetJueXingLevel());
            Assert.Equal(new List<int> { 2, 4, 6 }, JueXing.GetCardTalentLevelList(kCard));
            // Two talent ids for each of the three tiers, in tier order.
            Assert.Equal(new List<int> { 1021, 1022, 1041, 1042, 1061, 1062 }, JueXing.GetCardTalentIDList(kCard.Style()));
            Assert.Equal(2, JueXing.GetJueXingPoint(kCard));
            Assert.Empty(JueXing.GetCardJueXingPassiveSkill(kCard));

            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_CARD_JUEXING_CHOICE_TALENT);
            // The three arguments go out unchanged and in the same order, as the intparam check
            // below shows.
            JueXing.OnReqJueXingTalent(1, 2, 1);
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_CARD_JUEXING_CHOICE_TALENT) == nSent + 1));
            List<GameEvent> kSent = m_kRun.Received<GameEvent>(ProtocolType.CS_CARD_JUEXING_CHOICE_TALENT);
            Assert.Equal(new List<int> { 1, 2, 1 }, kSent[kSent.Count - 1].intparam);
            // The server answers with a new card whose mask holds choice 1 in the first tier. That
            // gives the first tier's first id, and one point is left.
            PushCardOne(300, new List<int> { 1, 0, 0 }, 0, 0);
            kCard = SYSCardSystem.Instance().FindOneCard(1);
            Assert.Equal(new List<int> { 1021 }, JueXing.GetCardJueXingPassiveSkill(kCard));
            Assert.Equal(1, JueXing.GetJueXingPoint(kCard));

            PushCardOne(300, new List<int> { 1, 2, 0 }, 0, 0);
            kCard = SYSCardSystem.Instance().FindOneCard(1);
            Assert.Equal(new List<int> { 1021, 1042 }, JueXing.GetCardJueXingPassiveSkill(kCard));
            Assert.Equal(0, JueXing.GetJueXingPoint(kCard));
            // Index 1 is the second tier, whose mask value 2 was just pushed.
            Assert.Equal(2, JueXing.GetCardTalentChoose(kCard, 1));
            // level 4's row: 40 more wuli as a commander
            Assert.Equal(134, Ability(1, ECardAbility.CA_Wuli));

            nSent = m_kRun.ReceivedCount(ProtocolType.CS_CARD_JUEXING_CLEAR_TALENT);
            JueXing.OnReqClearTalent(1);
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_CARD_JUEXING_CLEAR_TALENT) == nSent + 1));
            // The clear's answer is an empty event, followed by the card with its mask zeroed,
            // which gives both points back.
            m_kRun.Server.Push((int)ProtocolType.SC_CARD_CHOICE_TALENT, new GameEvent());
            PushCardOne(300, new List<int> { 0, 0, 0 }, 0, 0);
            Assert.Equal(2, JueXing.GetJueXingPoint(SYSCardSystem.Instance().FindOneCard(1)));
        }
        finally
        {
            PlayerStart.Restore(m_kRun, ProtocolType.SC_MYCARDS);
        }
    }

    [Fact]
    public void TheTalentTabShowsThreeTiersOfTwoTalentsWithTheirStateNameAndTheAwakeningSkill()
    {
        m_kRun.Login();
        UICardJueXing kScreen = null;
        try
        {
            // awakening level 4, the first tier's first talent chosen
            PushCardOne(300, new List<int> { 1, 0, 0 }, 0, 0);
            // Before the screen runs, the talent tab is hidden and given its four notice labels.
            // It also gets two icons per row item, each filled.
            kScreen = PanelAssets.Open<UICardJueXing>(delegate(UICardJueXing k)
            {
                UICardJueXingTalent kTab = k.m_kPanelTalent;
                kTab.gameObject.SetActive(false);
                kTab.m_kListNotice.AddRange(PanelAssets.Children<UILabel>(kTab, 4));
                kTab.m_kItem.m_kListIcon.AddRange(PanelAssets.Children<UICardJueXingTalentPassiveIcon>(kTab.m_kItem, 2));
                kTab.m_kItem.m_kListIcon.ForEach(PanelAssets.Fill);
            });
            m_kRun.Frames(2);
            // Binds the screen to card guid 1, which was just set to level 4.
            kScreen.SetData(1);
            UIEventListener.Get(kScreen.m_kBtnTalent).onClick(kScreen.m_kBtnTalent);
            m_kRun.Frames(2);

            UICardJueXingTalent kTab = kScreen.m_kPanelTalent;
            // One row per tier, three in all.
            UICardJueXingTalentPassiveItem[] kRows = kTab.m_kGrid.GetComponentsInChildren<UICardJueXingTalentPassiveItem>();
            Assert.Equal(3, kRows.Length);
            // tier 1: the chosen talent open, the other closed; tier 2 (level 4) free to choose;
            // tier 3 (level 6) closed
            Assert.False(kRows[0].m_kListIcon[0].m_kObjClose.activeSelf);
            Assert.True(kRows[0].m_kListIcon[1].m_kObjClose.activeSelf);
            Assert.True(kRows[1].m_kListIcon[0].m_kObjFree.activeSelf);
            Assert.True(kRows[1].m_kListIcon[1].m_kObjFree.activeSelf);
            Assert.True(kRows[2].m_kListIcon[0].m_kObjClose.activeSelf);
            // Sends the icon its click so its tip is filled with the talent's name.
            kRows[1].m_kListIcon[1].SendMessage("OnClick");
            Assert.Equal("Clear Mind I", kRows[1].m_kListIcon[1].m_kPanelTip.m_kLabName.text);
            // the awakening skill of a brave spearman is shown with the point left to spend
            Assert.Equal(string.Format(ConstString.UT_GeneralSoul13, 1), kTab.m_kLabPoint.text);
            Assert.Equal(string.Format(ConstString.UT_GeneralSoul23, 6), kTab.m_kListNotice[3].text);
        }
        finally
        {
            if (kScreen != null)
            {
                UnityEngine.Object.Destroy(kScreen.gameObject);
            }
            // Resets card 1, which PushCardOne changed at the start of this test.
            PlayerStart.Restore(m_kRun, ProtocolType.SC_MYCARDS);
        }
    }
}
