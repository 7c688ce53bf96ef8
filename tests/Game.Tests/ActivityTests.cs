/*
 * These tests drive the activity system through a scripted server. Each helper pushes a protocol
 * message with m_kRun.Server.Push and then waits in RunUntil until a dirty flag changes, which
 * shows the client has handled the message. The tests then read the state of the activity
 * singletons, or check the events the client sent back through Received and ReceivedCount. Most
 * tests log in first and undo what they pushed in a finally block, because the GameRun and the
 * singletons carry over from one test to the next. The finally blocks end with CloseAll, which
 * returns the activity list and the player's activity data to empty.
 */
using System;
using System.Collections.Generic;
using sanguoprotocol;
using Xunit;

/// <summary>
/// Activities (SYSActivitySystem and its kinds): the server's activity list opens them, the
/// player's activity data gives each its state, activity events (CS_ACTIVITY_EVENT, answered by
/// game event 15) join and claim. Activities 1901-1909 of CSVActivity are this test's: 1901 top-up
/// steps (100/300/600), 1902 spend once per 100, 1903 log in, repeatable per 100, 1904 gold card,
/// 1905 rich card, 1906 monthly card (good 1901), 1907 recharge back (tiers 11|12|13), 1908 first
/// recharge, 1909 extra reward for players of power 3000 and above, 1910 friend invite (one tier
/// of CSVInviteConfig: three friends of power level 1).
/// </summary>
[Collection("Game")]
public class ActivityTests : IDisposable
{
    /// <summary>
    /// xUnit passes this run in for the "Game" collection, and the tests share it, so any state one
    /// test leaves behind can be seen by the next.
    /// </summary>
    GameRun m_kRun;

    public ActivityTests(GameRun kRun)
    {
        m_kRun = kRun;
        // xUnit builds a new instance of this class for each test, so the wait overlay is given
        // before every test and dropped again in Dispose after it.
        PanelAssets.GiveWaitOverlay();
    }

    public void Dispose()
    {
        PanelAssets.Drop(PanelAssets.WaitOverlay);
    }

    SYSActivitySystem Activities
    {
        get { return Singleton<SYSActivitySystem>.Instance(); }
    }

    /// <summary>
    /// A close time is in Unix seconds, as Tomorrow gives. A close time of 0 leaves the activity
    /// closed, as the second test expects for 1903.
    /// </summary>
    static ActivityInfoData Info(int nID, EActivityType eType, long nCloseTime)
    {
        ActivityInfoData kData = new ActivityInfoData();
        kData.iID = nID;
        kData.iType = (int)eType;
        kData.inextclosetime = nCloseTime;
        return kData;
    }

    /// <summary>
    /// The server's list of activities; waits until the system has taken it.
    /// </summary>
    void PushActivities(params ActivityInfoData[] arrInfo)
    {
        ActivityInfo kInfo = new ActivityInfo();
        kInfo.kActivityInfo = new List<ActivityInfoData>(arrInfo);
        // The flag is read before the push, so the wait can only end on a change made by handling
        // this message.
        int nFlag = Activities.GetDirtyFlag();
        m_kRun.Server.Push((int)ProtocolType.SC_ACTIVITY_INFO, kInfo);
        Assert.True(m_kRun.RunUntil(delegate() { return Activities.GetDirtyFlag() != nFlag; }));
    }

    static AccumulationActivityPlayerData Accumulated(int nID, int nAmount, byte nStepsRewarded, int nRewardedTimes)
    {
        AccumulationActivityPlayerData kData = new AccumulationActivityPlayerData();
        kData.iActivityId = nID;
        kData.iAccumulationAmount = nAmount;
        // One byte of step flags, where bit n marks step n as taken. For example, 0x01 is step 0
        // only, and 0x03 is steps 0 and 1.
        kData.byteStepRewardedFlag = new byte[] { nStepsRewarded };
        kData.iRewardedTimes = nRewardedTimes;
        return kData;
    }

    void PushAccumulated(params AccumulationActivityPlayerData[] arrData)
    {
        AccumulationActivityAsset kAsset = new AccumulationActivityAsset();
        kAsset.kAccumulationActivityAsset = new List<AccumulationActivityPlayerData>(arrData);
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_AccumulationActivityAsset);
        m_kRun.Server.Push((int)ProtocolType.SC_PLAYER_ACCUMULATION_ACTIVITY_ASSET, kAsset);
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_AccumulationActivityAsset) != nFlag; }));
    }

    void PushPlayerActivity(int nID, params int[] arrParams)
    {
        ActivityAsset kAsset = new ActivityAsset();
        ActivityPlayerData kData = new ActivityPlayerData();
        kData.iID = nID;
        kData.iParam = new List<int>(arrParams);
        kAsset.kActivityAsset.Add(kData);
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ActivityAsset);
        m_kRun.Server.Push((int)ProtocolType.SC_PLAYER_ACTIVITY_ASSET, kAsset);
        // The wait ends when the flag for the player's activity data changes, which shows the
        // client has handled this push.
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ActivityAsset) != nFlag; }));
    }

    /// <summary>
    /// The activity event the client sent last, as its ints.
    /// </summary>
    List<int> LastActivityEvent()
    {
        // Received lists every message of this protocol the client has sent so far, so the last
        // one is the most recent. The result is null if none was sent.
        List<GameEvent> kSent = m_kRun.Received<GameEvent>(ProtocolType.CS_ACTIVITY_EVENT);
        return kSent.Count > 0 ? kSent[kSent.Count - 1].intparam : null;
    }

    bool SentActivityEvent(int nCountBefore)
    {
        // Counts are compared instead of messages because earlier tests in the shared run may
        // already have sent activity events. Callers record the count before they act.
        return m_kRun.ReceivedCount(ProtocolType.CS_ACTIVITY_EVENT) > nCountBefore;
    }

    /// <summary>
    /// Back to no activity open and no activity data, as after the start.
    /// </summary>
    void CloseAll()
    {
        // Each push below waits for its own flag, so all three resets are handled before the next
        // test begins. The player activity with id 0 and no params overwrites what the earlier
        // tests pushed.
        PushActivities();
        PushAccumulated();
        PushPlayerActivity(0);
    }

    static long Tomorrow()
    {
        // This uses the local clock, not server time, and adds one day in seconds.
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 24 * 3600;
    }

    [Fact]
    public void TheListOpensAnAccumulationAndClaimingAStepMarksItTaken()
    {
        m_kRun.Login();
        try
        {
            // The data is pushed before the list. Against steps of 100, 300 and 600, an amount of
            // 350 reaches the first two steps but not the third. Step 0 is already taken (bit 0),
            // so the states come out as Finish, Enable and Disable.
            PushAccumulated(Accumulated(1901, 350, 0x01, 1));
            PushActivities(Info(1901, EActivityType.EAT_Accumulation, Tomorrow()));
            Assert.True(Activities.IsActivtiyOpen(1901));

            SYSActivityAccumulation kTopUp = (SYSActivityAccumulation)Activities.GetAcivity(1901);
            List<ActivityData> kSteps = kTopUp.GetAccumulationActivityDataList(1901);
            Assert.Equal(3, kSteps.Count);
            Assert.Equal("Top up 300", kSteps[1].strDesc);
            Assert.Equal(new EActivityrRewardState[] { EActivityrRewardState.EABT_Finish, EActivityrRewardState.EABT_Enable, EActivityrRewardState.EABT_Disable },
                new EActivityrRewardState[] { kSteps[0].eState, kSteps[1].eState, kSteps[2].eState });
            Assert.Equal((int)ERewardType.RT_Money, kSteps[1].kListData[0].nType);
            Assert.Equal(3000, kSteps[1].kListData[0].nCount);
            Assert.True(Activities.IsActivityHasRewward(1901));
            Assert.True(Activities.IsAnyActivityHasReward());

            List<int> kRewarded = new List<int>();
            // This hook records the step number each time the activity reports a reward. It is
            // cleared again after the wait, so no later test calls into this list.
            kTopUp.m_kOnRewarded = delegate(int nStep, int nIndex) { kRewarded.Add(nStep); };
            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_ACTIVITY_EVENT);
            kTopUp.OnReqAccumulationReward(1901, 1, 0);
            Assert.True(m_kRun.RunUntil(delegate() { return SentActivityEvent(nSent); }));
            // The whole int list the client sent for this claim is compared, not just the id.
            Assert.Equal(new List<int> { 1901, 1, 1, 0 }, LastActivityEvent());

            // the server gives the reward: the step is marked taken, then the event tells of it
            PushAccumulated(Accumulated(1901, 350, 0x03, 2));
            ServerEvents.Push(m_kRun, EGameEvent.GE_Activity, 1901, 1, 1, 0);
            // The test waits on the hook instead of a dirty flag, because handling the event is
            // what calls it.
            Assert.True(m_kRun.RunUntil(delegate() { return kRewarded.Count > 0; }));
            kTopUp.m_kOnRewarded = null;

            Assert.Equal(1, kRewarded[0]);
            Assert.Equal(EActivityrRewardState.EABT_Finish, kTopUp.GetCycleState(1901, 1));
            Assert.False(Activities.IsActivityHasRewward(1901));
            Assert.True(kTopUp.IsFinished());
        }
        finally
        {
            CloseAll();
        }
    }

    [Fact]
    public void TheListClosesWhatItLeavesOutAndOrdersTimedOpenActivitiesBySortFirst()
    {
        m_kRun.Login();
        try
        {
            long nClose = Tomorrow();
            // The list has 1902 twice, an id of 999999, a close time of 0 for 1903, and 1909,
            // which needs more power than the player has.
            PushActivities(Info(1901, EActivityType.EAT_Accumulation, nClose),
                Info(1904, EActivityType.EAT_AdGoldCard, nClose),
                Info(1902, EActivityType.EAT_Accumulation, nClose),
                Info(1902, EActivityType.EAT_Accumulation, nClose),
                Info(1903, EActivityType.EAT_Accumulation, 0),
                Info(1909, EActivityType.EAT_ExtraReward, nClose),
                Info(999999, EActivityType.EAT_Accumulation, nClose));

            // 1903 has no close time (closed); 1909 asks for more power than the player has
            Assert.False(Activities.IsActivtiyOpen(1903));
            Assert.False(Activities.IsActivtiyOpen(1909));
            Assert.Equal(3000, Activities.GetAcivity(1909).GetZhanliLimit());
            // The open ones, 1904, both 1902 entries and 1901, come before 1909 and 1903, which
            // are listed but not open. 999999 does not appear.
            Assert.Equal(new List<int> { 1904, 1902, 1902, 1901, 1909, 1903 }, Activities.GetOpenActivity());
            // open activities by screen, an activity listed twice counted once
            Assert.Equal(2, Activities.GetActivityCount(EActivityShowType.EAST_HuoDong));
            // Three distinct ids are open here (1904, 1902 and 1901), and they split 2 and 1
            // between the two screens.
            Assert.Equal(1, Activities.GetActivityCount(EActivityShowType.EAST_ZhengTao));
            Assert.Equal(1904, Activities.GetActivityIDByType(EActivityType.EAT_AdGoldCard));
            // a fixed time text stands in for the countdown
            Assert.Equal("Every weekend", Activities.GetActivityLastTime(1904));

            // A new list replaces the old one, so 1904 closes because it is left out. A lookup by
            // a type with nothing open then gives 0.
            PushActivities(Info(1901, EActivityType.EAT_Accumulation, nClose));
            Assert.False(Activities.IsActivtiyOpen(1904));
            Assert.Equal(0, Activities.GetActivityIDByType(EActivityType.EAT_AdGoldCard));
            Assert.Equal(new List<int> { 1901 }, Activities.GetOpenActivity());
        }
        finally
        {
            CloseAll();
        }
    }

    void PushInvites(params int[] arrCounts)
    {
        InviteAesst kInvites = new InviteAesst();
        kInvites.iInviteState = new List<int>(arrCounts);
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_InviteInfo);
        m_kRun.Server.Push((int)ProtocolType.SC_INVITE_ASSET_INFO, kInvites);
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_InviteInfo) != nFlag; }));
    }

    [Fact]
    public void TheFriendInviteListsItsTiersOnTheActivityScreen()
    {
        m_kRun.Login();
        UIActivity kScreen = null;
        // The try is inside the using block, so the screen is destroyed and the state is reset
        // before the given assets are taken back.
        using (GivenAssets kAssets = new GivenAssets())
        {
            try
            {
                kAssets.Give<UIResIcon>("UI/UIResIcon_Prefab");
                // The player is given a count of 2 against the tier's three friends. Activity 701
                // is listed under the friend invite type.
                PushInvites(2);
                PushActivities(Info(701, EActivityType.EAT_FriendInvite, Tomorrow()));
                kScreen = PanelAssets.Open<UIActivity>(delegate(UIActivity k)
                {
                    k.m_kItemBanner.gameObject.AddComponent<UnityEngine.BoxCollider>();
                    k.m_kPanelType1.m_kItem.m_kBtnReward.AddComponent<UnityEngine.BoxCollider>();
                });
                // Two frames pass so the screen can build its rows before the grid is read.
                m_kRun.Frames(2);

                // the screen opens on the invite, which shows its one tier as a row
                Assert.Single(kScreen.m_kPanelType1.m_kGrid.GetComponentsInChildren<UIActivityPanelItem1>());
            }
            finally
            {
                // kScreen stays null if Open threw, and then there is nothing to destroy.
                if (kScreen != null)
                {
                    UnityEngine.Object.DestroyImmediate(kScreen.gameObject);
                }
                // An empty invite list clears the count pushed above, before CloseAll resets the
                // activities.
                PushInvites();
                CloseAll();
            }
        }
    }

    [Fact]
    public void OneTimeAndRepeatableAccumulationsCountClaimsByTheAmountPerClaim()
    {
        m_kRun.Login();
        try
        {
            SYSActivityAccumulation kSpend = (SYSActivityAccumulation)Activities.GetAcivity(1902);
            SYSActivityAccumulation kLogin = (SYSActivityAccumulation)Activities.GetAcivity(1903);

            // no player data: nothing to claim
            PushAccumulated();
            // With no entry for 1902, no step can be claimed.
            Assert.Equal(EActivityrRewardState.EABT_Disable, kSpend.GetCycleState(1902, 0));

            // 250 spent, 100 a claim: a one-time activity gives one claim, however much is spent
            PushAccumulated(Accumulated(1902, 250, 0, 0), Accumulated(1903, 250, 0, 1));
            Assert.Equal(1, kSpend.GetCycRewardTimes(1902));
            Assert.Equal(EActivityrRewardState.EABT_Enable, kSpend.GetCycleState(1902, 0));
            // a repeatable one gives one per 100 less those taken: 2 - 1
            Assert.Equal(1, kLogin.GetCycRewardTimes(1903));
            Assert.Equal(EActivityrRewardState.EABT_Enable, kLogin.GetCycleState(1903, 0));
            Assert.Equal(1, kLogin.GetStepNum(1903));

            // 1902 has now taken its one claim, and 1903 has taken 2. That is 250 / 100 = 2
            // earned, so 2 - 2 leaves 0.
            PushAccumulated(Accumulated(1902, 250, 0, 1), Accumulated(1903, 250, 0, 2));
            Assert.Equal(EActivityrRewardState.EABT_Finish, kSpend.GetCycleState(1902, 0));
            Assert.True(Activities.IsActivityFinish(1902));
            // taken as often as earned: nothing to claim, but never finished
            Assert.Equal(0, kLogin.GetCycRewardTimes(1903));
            Assert.Equal(EActivityrRewardState.EABT_Disable, kLogin.GetCycleState(1903, 0));
            Assert.False(kLogin.IsFinished());
        }
        finally
        {
            CloseAll();
        }
    }

    [Fact]
    public void TheGoldCardAsksToJoinKeepsItsResultAndSwitchesToTheNewCardsTable()
    {
        m_kRun.Login();
        try
        {
            SYSActivityGoldCard kGold = (SYSActivityGoldCard)Activities.GetAcivity(1904);

            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_ACTIVITY_EVENT);
            // Joining sends the id with the show-UI request and also records 1904 as the current
            // activity.
            Activities.JoinActivity(1904);
            Assert.True(m_kRun.RunUntil(delegate() { return SentActivityEvent(nSent); }));
            Assert.Equal(new List<int> { 1904, (int)ACTIVITYEVENTTYPE.EVENT_TYPE_REQUEST_SHOW_UI }, LastActivityEvent());
            Assert.Equal(1904, Activities.GetCurrentActivityID());

            nSent = m_kRun.ReceivedCount(ProtocolType.CS_ACTIVITY_EVENT);
            kGold.SelectCardDifficulty(2, EActivityGoldCardBattleMode.EAGBM_Hard);
            Assert.True(m_kRun.RunUntil(delegate() { return SentActivityEvent(nSent); }));
            // The card index and difficulty passed in come after the id and the request type.
            Assert.Equal(new List<int> { 1904, (int)ACTIVITYEVENTTYPE.EVENT_TYPE_REQUEST_ENTER_BATTLE, 2, (int)EActivityGoldCardBattleMode.EAGBM_Hard }, LastActivityEvent());

            // an event too short for the gold card is dropped; the result of a battle is kept
            ServerEvents.Push(m_kRun, EGameEvent.GE_Activity, 1904, 5);
            ServerEvents.Push(m_kRun, EGameEvent.GE_Activity, 1904, 5, 2, 40, 70);
            Assert.True(m_kRun.RunUntil(delegate() { return kGold.GetResult() != null; }));
            Assert.Equal(2, kGold.GetResult().m_nCardIndex);
            Assert.Equal(70, kGold.GetResult().m_nCurPercent);
            // The result is cleared so that nothing stays stored in the shared singleton.
            kGold.DeleteResult();

            Assert.Equal(2, kGold.GetCardCsvID(1));
            Assert.Equal("Second card", kGold.GetCardDes(1));
            // Event sub-type 6 with 19 sets m_iExInfoIndex to 19. Card index 1 then maps to CSV id
            // 3 instead of 2, and index 4, which has no card, gives an empty description.
            ServerEvents.Push(m_kRun, EGameEvent.GE_Activity, 1904, 6, 19);
            Assert.True(m_kRun.RunUntil(delegate() { return kGold.m_iExInfoIndex == 19; }));
            Assert.Equal(3, kGold.GetCardCsvID(1));
            Assert.Equal("New second", kGold.GetCardDes(1));
            Assert.Equal(string.Empty, kGold.GetCardDes(4));

            // two cards of four won to 100% are what this activity asks
            PushPlayerActivity(1904, 100, 40, 0, 0);
            Assert.False(kGold.IsGotOneCard());
            PushPlayerActivity(1904, 100, 100, 0, 0);
            Assert.True(kGold.IsGotOneCard());
        }
        finally
        {
            // Sub-type 6 with 0 resets the index. RunUntil is not asserted here, so CloseAll still
            // runs even if the wait fails.
            ServerEvents.Push(m_kRun, EGameEvent.GE_Activity, 1904, 6, 0);
            m_kRun.RunUntil(delegate() { return ((SYSActivityGoldCard)Activities.GetAcivity(1904)).m_iExInfoIndex == 0; });
            CloseAll();
        }
    }

    [Fact]
    public void TheRichCardAsksToEnterAndTellsWhenMilitaryOrdersAreShort()
    {
        m_kRun.Login();
        SYSAcivityRichCard kRich = (SYSAcivityRichCard)Activities.GetAcivity(1905);

        int nSent = m_kRun.ReceivedCount(ProtocolType.CS_ACTIVITY_EVENT);
        Activities.JoinActivity(1905);
        Assert.True(m_kRun.RunUntil(delegate() { return SentActivityEvent(nSent); }));
        // Joining the rich card sends its id followed by 1.
        Assert.Equal(new List<int> { 1905, 1 }, LastActivityEvent());

        // no level for the player: short of military orders
        ServerEvents.Push(m_kRun, EGameEvent.GE_Activity, 1905, 1, -1);
        Assert.True(m_kRun.RunUntil(delegate() { return SYSInfoSystem.Instance().m_kMessageBoxStringList.Contains(ConstString.MilitaryOrdersNotEnough); }));
        Assert.True(ServerEvents.TakeNotice(ConstString.MilitaryOrdersNotEnough));

        // luck and the ratio in thousandths; an event without its type and one for no activity change nothing
        ServerEvents.Push(m_kRun, EGameEvent.GE_Activity, 1905);
        ServerEvents.Push(m_kRun, EGameEvent.GE_Activity);
        ServerEvents.Push(m_kRun, EGameEvent.GE_Activity, 999999, 2, 1, 1);
        ServerEvents.Push(m_kRun, EGameEvent.GE_Activity, 1905, 2, 7, 1500);
        Assert.True(m_kRun.RunUntil(delegate() { return kRich.GetLuckNum() == 7; }));
        // 1500 thousandths is 1.5.
        Assert.Equal(1.5f, kRich.GetZhanRatio());
        // This test has no finally block, so Clear is the only reset for the rich card, and it
        // only runs if every assert above passes.
        kRich.Clear();
    }

    [Fact]
    public void TheMonthlyCardIsBoughtOnlyInItsPeriodAndWhenNotPaid()
    {
        m_kRun.Login();
        // Buy end times are set relative to server time, not the local clock.
        long nNow = (long)Singleton<UT_TimeSystem>.Instance().GetServerTime();
        SYSActivityLunaCard kLuna = (SYSActivityLunaCard)Activities.GetAcivity(1906);
        Assert.Equal(1901, kLuna.GetGoodID());
        Assert.Equal(0, kLuna.goodIdFromSDKType(999));
        try
        {
            // The buy period ended a minute ago, so asking to buy only gives the out-of-period
            // notice.
            PushLunaCard(false, nNow - 60);
            int nSent = m_kRun.ReceivedCount(ProtocolType.MG_CG_REQ_BUY);
            kLuna.RequestBuyLunaCard();
            Assert.True(ServerEvents.TakeNotice(ConstString.out_of_buy_period));

            // The card is paid, and the period is open for another hour.
            PushLunaCard(true, nNow + 3600);
            kLuna.RequestBuyLunaCard();
            Assert.True(ServerEvents.TakeNotice(ConstString.luna_card_in_cd));
            // Five frames pass, and then the unchanged count shows that no buy request was sent.
            m_kRun.Frames(5);
            Assert.Equal(nSent, m_kRun.ReceivedCount(ProtocolType.MG_CG_REQ_BUY));

            PushLunaCard(false, nNow + 3600);
            kLuna.RequestBuyLunaCard();
            // Unpaid and inside the period, the request goes out. It names good 1901, 30 platform
            // money and the note "LunaCard".
            Assert.True(m_kRun.RunUntil(delegate() { return m_kRun.ReceivedCount(ProtocolType.MG_CG_REQ_BUY) > nSent; }));
            List<CSReqBuyGoods> kBuys = m_kRun.Received<CSReqBuyGoods>(ProtocolType.MG_CG_REQ_BUY);
            CSReqBuyGoods kBuy = kBuys[kBuys.Count - 1];
            Assert.Equal(1901, kBuy.iGoodsId);
            Assert.Equal(30, kBuy.iPlatformMoney);
            Assert.Equal("LunaCard", kBuy.strNote);
        }
        finally
        {
            // An empty card asset clears the data pushed above. Frames is used here instead of a
            // flag wait.
            m_kRun.Server.Push((int)ProtocolType.SC_LUNACARD_ASSET, new SCLunaCardAsset());
            m_kRun.Frames(3);
        }
    }

    void PushLunaCard(bool bPaid, long nBuyEnd)
    {
        SCLunaCardAsset kAsset = new SCLunaCardAsset();
        SCLunaCardData kData = new SCLunaCardData();
        kData.iActivityID = 1906;
        kData.bPaid = bPaid;
        // The Unix seconds are cast to uint for the message field.
        kData.iBuyEndTime = (uint)nBuyEnd;
        kAsset.kLunaCardDatas.Add(kData);
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_LunaCardAsset);
        m_kRun.Server.Push((int)ProtocolType.SC_LUNACARD_ASSET, kAsset);
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_LunaCardAsset) != nFlag; }));
    }

    [Fact]
    public void RechargeBackMarksTheTiersTheServerFlagsAndFirstRechargeHidesOnceDone()
    {
        m_kRun.Login();
        try
        {
            SCRechargeBackAsset kBack = new SCRechargeBackAsset();
            kBack.iAcitivityID = 1907;
            // 0x02 sets only bit 1, so only the second tier can be recharged back.
            kBack.bitFlag = new byte[] { 0x02 };
            int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_RechargeBackAsset);
            m_kRun.Server.Push((int)ProtocolType.SC_RECHARGE_BACK_ASSET, kBack);
            Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_RechargeBackAsset) != nFlag; }));

            // tiers 11|12|13 are bits 0..2: good 2102 is tier 12
            SYSActivityNormalRechargeBack kRecharge = (SYSActivityNormalRechargeBack)Activities.GetAcivity(1907);
            Assert.True(kRecharge.CanRechargeBack(2102));
            Assert.False(kRecharge.CanRechargeBack(2101));
            Assert.False(kRecharge.CanRechargeBack(2104));
            // An id the activity has no tier for gives false.
            Assert.False(kRecharge.CanRechargeBack(999999));

            PushActivities(Info(1908, EActivityType.EAT_FirstRecharge, Tomorrow()));
            Assert.True(Activities.IsActivtiyOpen(1908));
            // A first recharge event of 1 sets the flag in SYSInfoSystem, and after that 1908 is
            // no longer counted as open.
            ServerEvents.Push(m_kRun, EGameEvent.GE_FirstRecharge, 1);
            Assert.True(m_kRun.RunUntil(delegate() { return SYSInfoSystem.Instance().GetFirstRecharge(); }));
            Assert.False(Activities.IsActivtiyOpen(1908));
        }
        finally
        {
            // An event of 0 clears the flag again. The wait is not asserted, so CloseAll always
            // runs.
            ServerEvents.Push(m_kRun, EGameEvent.GE_FirstRecharge, 0);
            m_kRun.RunUntil(delegate() { return !SYSInfoSystem.Instance().GetFirstRecharge(); });
            CloseAll();
        }
    }
}
