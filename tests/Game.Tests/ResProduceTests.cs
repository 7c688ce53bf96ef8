/*
 * Tests SysResProduce against server state and game events. PushState sends a whole
 * SCResourceProduceAsset and waits for the DTI_Res dirty flag to change. PushEvent sends game
 * events, and the checks read rates, notices, task lists, outgoing requests and m_ResMsgList, the
 * production messages. Any test that sends state pushes an empty asset in its finally, so the next
 * test starts with no units or tasks. MessageHelper listeners are removed there as well. The wait
 * overlay is given for every test in the constructor and dropped in Dispose.
 */
using System;
using System.Collections.Generic;
using sanguoprotocol;
using Xunit;

/// <summary>
/// Resource production and plunder (SysResProduce): units produce card soul by the hour at their
/// level's rate, are harvested (game event 1), plundered and defended; tasks send cards out for a
/// time. Units 0 (farmland, 10 an hour at level 1, 15 at 2) and 1 (iron mine, 20) of
/// CSVResProductUnit are this test's, tasks 2301 (a Shu spearman-kind card of quality 3, an hour)
/// and 2302 (quality 5, two hours), and activity 2301 (production doubled).
/// </summary>
[Collection("Game")]
public class ResProduceTests : IDisposable
{
    GameRun m_kRun;

    public ResProduceTests(GameRun kRun)
    {
        m_kRun = kRun;
        // Panels opened by these tests may show the wait overlay, so it is given before any of
        // them.
        PanelAssets.GiveWaitOverlay();
    }

    public void Dispose()
    {
        PanelAssets.Drop(PanelAssets.WaitOverlay);
    }

    SysResProduce Production
    {
        get { return Singleton<SysResProduce>.Instance(); }
    }

    static SCResourceProduceAsset.ResUnit Unit(int nLevel, long nHarvestTime)
    {
        SCResourceProduceAsset.ResUnit kUnit = new SCResourceProduceAsset.ResUnit();
        kUnit.iLevel = nLevel;
        // A level above 0 makes the unit valid, so Unit(0, ...) is an unopened unit that produces
        // nothing.
        kUnit.bValid = nLevel > 0 ? 1 : 0;
        kUnit.harvesttime = nHarvestTime;
        return kUnit;
    }

    /// <summary>
    /// A start of 0 is used for a task not yet begun; each entry of arrCards becomes a card guid
    /// sent on the task.
    /// </summary>
    static ResTask Task(int nTaskId, long nStart, params int[] arrCards)
    {
        ResTask kTask = new ResTask();
        kTask.iCsvTaskId = nTaskId;
        kTask.iStartTime = nStart;
        foreach (int nGuid in arrCards)
        {
            ResCard kCard = new ResCard();
            kCard.iGuid = nGuid;
            kTask.arrResCard.Add(kCard);
        }
        return kTask;
    }

    void PushState(SCResourceProduceAsset kState)
    {
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Res);
        m_kRun.Server.Push((int)ProtocolType.SC_RES_PRODUCE_SYNC_STAT, kState);
        // Returns only after the state has been taken in. A push that never changes the flag fails
        // here.
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Res) != nFlag; }));
    }

    void PushEvent(EGameEvent eType, string strName, params int[] arrInts)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.eventtype = (int)eType;
        // The event's int list is replaced by these values. A string is added only when strName is
        // given, so null-name events carry no string at all.
        kEvent.intparam = new List<int>(arrInts);
        if (strName != null)
        {
            kEvent.strparam.Add(strName);
        }
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kEvent);
    }

    /// <summary>
    /// The production messages shown since nCount.
    /// </summary>
    List<string> MessagesSince(int nCount)
    {
        // nCount is a count taken before the action, so this returns just the messages added
        // since. GetRange throws if the list has since shrunk below nCount.
        return Production.m_ResMsgList.GetRange(nCount, Production.m_ResMsgList.Count - nCount);
    }

    [Fact]
    public void OpeningAUnitBringsTheStateAndAHarvestIsToldInTheProductionMessages()
    {
        m_kRun.Login();
        int nUpdates = 0;
        MessageHandler kOnUpdate = delegate() { nUpdates++; };
        MessageHelper.AddListener(MessageName.MN_ResState_Update, kOnUpdate);
        try
        {
            // Opening unit 1 with pay type 2; the request's fields are checked below.
            Production.OnReqUpgradeCity(1, 2);
            Assert.True(m_kRun.RunUntil(delegate() { return nUpdates > 0; }), "no production state came");
            List<CSOpenResUnit> kOpens = m_kRun.Received<CSOpenResUnit>(ProtocolType.CS_RES_PRODUCE_OPEN_UNIT);
            Assert.Equal(1, kOpens[kOpens.Count - 1].unitindex);
            Assert.Equal(2, kOpens[kOpens.Count - 1].ipaytype);
            // Iron mine alone is 20 an hour. The total (second argument true) is 30: farmland 10
            // plus iron mine 20.
            Assert.Equal(20, Production.GetResProduceRate(1, false));
            Assert.Equal(30, Production.GetResProduceRate(0, true));
            Assert.Equal(2, Production.GetCurRefreshCount());
            Assert.False(Production.isTaskEnable());

            int nMessages = Production.m_ResMsgList.Count;
            int nDirty = Production.m_nResMsgDirtyflag;
            Production.SendReqHarvest(0);
            Assert.True(m_kRun.RunUntil(delegate() { return Production.m_nResMsgDirtyflag != nDirty; }));
            Assert.Equal(0, m_kRun.Received<CSHarvestResUnit>(ProtocolType.CS_RES_PRODUCE_GET_RES)[0].unitindex);
            // A plain harvest of 600 has no bonus part, so it ends with a comma and is wrapped in
            // TextFormat.
            Assert.Equal(new List<string> { string.Format(ConstString.TextFormat, "Farmland" + ConstString.GetCardSoul + "600,") }, MessagesSince(nMessages));
        }
        finally
        {
            MessageHelper.RemoveListener(MessageName.MN_ResState_Update, kOnUpdate);
            // Empties production for the next test even if an assertion failed.
            PushState(new SCResourceProduceAsset());
        }
    }

    [Fact]
    public void AHarvestTellsOfBonusesAndLossesAndAnUnknownUnitIsNotTold()
    {
        m_kRun.Login();
        int nMessages = Production.m_ResMsgList.Count;
        List<int> kLosses = new List<int>();
        MessageHandler<int, int, int, int> kOnHarvest = delegate(int nIndex, int nSoul, int nAffect, int nState) { kLosses.Add(nAffect); };
        MessageHelper.AddListener(MessageName.MN_HandlerEventHarvestRes, kOnHarvest);
        try
        {
            // Arguments are unit index, soul, change and state. +20 with state 2 is told as an
            // increase; +30 with state 4 as a reward; −40 with state 1 as disaster loss 40; −50
            // with state 3 as riot loss 50.
            PushEvent(EGameEvent.GE_HarvestResMsg, null, 0, 100, 20, 2);
            PushEvent(EGameEvent.GE_HarvestResMsg, null, 1, 100, 30, 4);
            PushEvent(EGameEvent.GE_HarvestResMsg, null, 1, 100, -40, 1);
            PushEvent(EGameEvent.GE_HarvestResMsg, null, 0, 100, -50, 3);
            // Unit 9 is not a unit in the table, so no message is expected for it.
            PushEvent(EGameEvent.GE_HarvestResMsg, null, 9, 100, 0, 0);
            // State 0 with no change gives the plain TextFormat message, as in the first test.
            PushEvent(EGameEvent.GE_HarvestResMsg, null, 0, 5, 0, 0);
            // Five messages are expected from six events. The extra frames give an unexpected
            // sixth message time to appear and fail the comparison.
            Assert.True(m_kRun.RunUntil(delegate() { return Production.m_ResMsgList.Count >= nMessages + 5; }));
            m_kRun.Frames(3);
        }
        finally
        {
            MessageHelper.RemoveListener(MessageName.MN_HandlerEventHarvestRes, kOnHarvest);
        }

        Assert.Equal(new List<string> {
            "Farmland" + ConstString.GetCardSoul + "100," + ConstString.CardSoulIncrease + "20",
            "Iron mine" + ConstString.GetCardSoul + "100," + ConstString.RewardCardSoul + "30",
            "Iron mine" + ConstString.GetCardSoul + "100," + ConstString.DisasterCardSoulLoss + "40",
            "Farmland" + ConstString.GetCardSoul + "100," + ConstString.RiotCardSoulLoss + "50",
            string.Format(ConstString.TextFormat, "Farmland" + ConstString.GetCardSoul + "5,") }, MessagesSince(nMessages));
        // losses are told as positive amounts
        Assert.Equal(new List<int> { 20, 30, 40, 50, 0 }, kLosses);
    }

    [Fact]
    public void PlunderAndDefenceAreToldAndLookingForATargetBringsTheRival()
    {
        m_kRun.Login();
        int nMessages = Production.m_ResMsgList.Count;
        int nFound = 0;
        MessageHandler kOnFound = delegate() { nFound++; };
        MessageHelper.AddListener(MessageName.MN_ResProduceFindTarget, kOnFound);
        try
        {
            // A plunder names its target and amount; a be-plunder names the attacker, and its
            // first int picks the notice (1 and 2 check different ones).
            PushEvent(EGameEvent.GE_PlunderResMsg, "Cao Ren", 3);
            PushEvent(EGameEvent.GE_BePlunderResMsg, "Xu Huang", 1, 120);
            PushEvent(EGameEvent.GE_BePlunderResMsg, "Zhang He", 2, 0);
            // A be-plunder with no name is expected to add no message.
            PushEvent(EGameEvent.GE_BePlunderResMsg, null, 1, 50);
            PushEvent(EGameEvent.GE_PLUNDER_NOT_FOUND_TARGET, null);
            // The not-found event is pushed last, so its notice is the one waited on. TakeNotice
            // also consumes the notice it finds.
            Assert.True(m_kRun.RunUntil(delegate() { return ServerEvents.TakeNotice(ConstString.UT_ResProduce10); }));
            Assert.Equal(new List<string> {
                string.Format(ConstString.PlunderSuccess, "Cao Ren", 3),
                string.Format(ConstString.BePlunder, "Xu Huang", 120),
                string.Format(ConstString.BePlunder, "Zhang He", 0) }, MessagesSince(nMessages));
            Assert.True(ServerEvents.TakeNotice(string.Format(ConstString.UT_ResProduce12, "Xu Huang", 120)));
            Assert.True(ServerEvents.TakeNotice(string.Format(ConstString.UT_ResProduce19, "Zhang He", 0)));

            // the Captain's (power level 2) search costs 200 card soul: the screen's attack button
            // asks to pay it, and confirming looks for a target
            UIResProduce kScreen = PanelAssets.Open<UIResProduce>();
            using (GivenAssets kAssets = new GivenAssets())
            {
                kAssets.Give<UIMessageBoxConfirm>("UI/UI_MessageBox_Confirm_Prefab");
                kAssets.Give<UIResProduceFight>("UI/UI_RES_PRODUCE_Fight_Prefab");
                // The button handler is set only once the screen has finished setting itself up,
                // so clicking before that would fail.
                Assert.True(m_kRun.RunUntil(delegate() { return UIEventListener.Get(kScreen.m_kBtnAttack).onClick != null; }));
                Assert.Equal("200", kScreen.m_kLabNeedCardSoul.text);
                UIEventListener.Get(kScreen.m_kBtnAttack).onClick(kScreen.m_kBtnAttack);
                UIMessageBoxConfirm kAsk = UnityEngine.Object.FindObjectOfType<UIMessageBoxConfirm>();
                Assert.Equal("Finding a target costs 200 card soul.\n" + ConstString.UT_ResProduce13, kAsk.m_message.text);
                // One frame after the confirm box opens, before its button is pressed.
                m_kRun.Frames(1);
                UIEventListener.Get(kAsk.m_confirmBtn).onClick(kAsk.m_confirmBtn);
                Assert.True(m_kRun.RunUntil(delegate() { return nFound > 0; }));
                Assert.Equal("Rival", UnityEngine.Object.FindObjectOfType<UIResProduceFight>().m_kLabName.text);
            }
            // The fight screen from the search is not checked again. Revenge is asked directly on
            // the system.
            UnityEngine.Object.Destroy(kScreen.gameObject);
            Production.OnReqRevange(42);
            Assert.True(m_kRun.RunUntil(delegate() { return nFound > 1; }));
            List<CSPvPFindTarget> kFinds = m_kRun.Received<CSPvPFindTarget>(ProtocolType.CS_PVP_FIND_RES_TARGET);
            // The paid search goes out as pvp type 1; the revenge, last, as type 2 with target id
            // 42.
            Assert.Equal(1, kFinds[kFinds.Count - 2].pvptype);
            Assert.Equal(2, kFinds[kFinds.Count - 1].pvptype);
            Assert.Equal(42, kFinds[kFinds.Count - 1].targetid);
            Assert.Equal("Rival", PlayerData.Instance().GetDataObject<SCPvPInfo>(DataTypeIndex.DTI_PVP).strName);
        }
        finally
        {
            MessageHelper.RemoveListener(MessageName.MN_ResProduceFindTarget, kOnFound);
        }
    }

    [Fact]
    public void AUnitFullAfterEightHoursADefenceToClaimOrAFinishedTaskAskForAttention()
    {
        m_kRun.Login();
        // Server time in seconds, so hours below are multiples of 3600.
        long nNow = (long)Singleton<UT_TimeSystem>.Instance().GetServerTime();
        try
        {
            SCResourceProduceAsset kState = new SCResourceProduceAsset();
            kState.arrUnit.Add(Unit(1, nNow - 3600));
            // Harvested one and seven hours ago: neither unit is full yet, so no notice.
            kState.arrUnit.Add(Unit(1, nNow - 7 * 3600));
            PushState(kState);
            Assert.False(Production.HasNotice());

            kState = new SCResourceProduceAsset();
            kState.arrUnit.Add(Unit(1, nNow - 3600));
            // Eight hours and a minute since harvest: that unit is full and raises the notice.
            kState.arrUnit.Add(Unit(1, nNow - 8 * 3600 - 60));
            PushState(kState);
            Assert.True(Production.HasNotice());

            kState = new SCResourceProduceAsset();
            kState.arrUnit.Add(Unit(1, nNow - 3600));
            // Task 2301 lasts an hour and started an hour and ten seconds ago, so its reward
            // waits. That alone also makes HasNotice true.
            kState.arrTask.Add(Task(2301, nNow - 3600 - 10, 1));
            PushState(kState);
            Assert.True(Production.HasTaskRewardNotice());
            Assert.True(Production.HasNotice());

            EnemyAsset kEnemies = new EnemyAsset();
            EnemyItem kEnemy = new EnemyItem();
            // An enemy of type 2 is what this test expects to raise the defence notice.
            kEnemy.iType = 2;
            kEnemies.arrEnemyItem.Add(kEnemy);
            int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Enemy);
            m_kRun.Server.Push((int)ProtocolType.SC_ENEMY_ASSET, kEnemies);
            Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Enemy) != nFlag; }));
            Assert.True(Production.HasDefendNotice());
        }
        finally
        {
            // Enemies are cleared without waiting; PushState on the next line does wait.
            m_kRun.Server.Push((int)ProtocolType.SC_ENEMY_ASSET, new EnemyAsset());
            PushState(new SCResourceProduceAsset());
        }
    }

    [Fact]
    public void TasksListQualityFiveFirstTakeTheirTimeAndFreeCardsAreRecommendedForTheirConditions()
    {
        m_kRun.Login();
        long nNow = (long)Singleton<UT_TimeSystem>.Instance().GetServerTime();
        // The card and tech data the recommendation uses must be in before the state is sent.
        Assert.True(m_kRun.RunUntil(delegate() { return Singleton<SYSCardSystem>.Instance().GetAllCardGuid().Count == 3 && PlayerData.Instance().GetDataObject(DataTypeIndex.DTI_Tech) != null; }));
        try
        {
            SCResourceProduceAsset kState = new SCResourceProduceAsset();
            kState.arrUnit.Add(Unit(1, nNow));
            // Two tasks not started (start 0) and two started ten minutes ago with cards 1 and 2.
            kState.arrTask.Add(Task(2301, 0));
            kState.arrTask.Add(Task(2302, 0));
            kState.arrTask.Add(Task(2301, nNow - 600, 1));
            kState.arrTask.Add(Task(2302, nNow - 600, 2));
            PushState(kState);

            List<ResTask> kFree = Production.GetResTaskByType(ETaskShowType.ETST_Free);
            // Each list puts the quality-5 task 2302 ahead of 2301.
            Assert.Equal(new int[] { 2302, 2301 }, new int[] { kFree[0].iCsvTaskId, kFree[1].iCsvTaskId });
            List<ResTask> kOut = Production.GetResTaskByType(ETaskShowType.ETST_Process);
            Assert.Equal(new int[] { 2302, 2301 }, new int[] { kOut[0].iCsvTaskId, kOut[1].iCsvTaskId });
            // an hour for 2301 not started; fifty minutes left of it after ten
            Assert.Equal(3600, Production.GetTaskResetTime(2301, 0));
            // 3600 minus the 600 seconds elapsed is 3000; the range allows up to ten more seconds
            // before the call. An unknown task id gives −1.
            Assert.InRange(Production.GetTaskResetTime(2301, nNow - 600), 2990, 3000);
            Assert.Equal(-1, Production.GetTaskResetTime(999999, 0));
            Assert.False(Production.HasTaskRewardNotice());

            // all three tiers of the reward, or the best two, best first
            Assert.Equal(3, Production.GetTaskRewardById(2301, 1).Count);
            List<ResData> kShown = Production.GetTaskRewardById(2301, 2);
            Assert.Equal(new int[] { 50, 200 }, new int[] { kShown[0].nCount, kShown[1].nCount });

            // cards 1 and 2 are out: card 3 (Shu, kind 2, quality 3) fills all three conditions
            Assert.Equal(new List<int> { 1, 2 }, Production.GetCurTaskCard());
            int nCondMap = 0;
            List<int> kCards = new List<int>();
            // Fills the condition map and the card list through ref. Only cards not already on a
            // task are candidates, so card 3 is the one offered.
            Production.ResTaskGetRcommendCards(2301, ref nCondMap, ref kCards);
            Assert.Equal(new List<int> { 3 }, kCards);
            // Condition indexes are 0 nation, 1 kind, 2 quality.
            Assert.Equal(new List<int> { 0, 1, 2 }, Production.GetCardFillConditionsIndex(kCards, 2301));
            // card 1 is of another kind: nation and quality only
            Assert.Equal(new List<int> { 0, 2 }, Production.GetCardFillConditionsIndex(new List<int> { 1 }, 2301));

            Production.OnReqStartTask(kCards, 2301);
            Production.OnReqTaskReward(2302);
            // The refresh is the last request, so waiting for it means the start and finish
            // requests have also gone out.
            Production.OnReqRefreshTaskList();
            Assert.True(m_kRun.RunUntil(delegate() { return m_kRun.ReceivedCount(ProtocolType.CS_RES_PRODUCE_REFRESH_TASK) > 0; }));
            List<CSStartResTask> kStarts = m_kRun.Received<CSStartResTask>(ProtocolType.CS_RES_PRODUCE_START_TASK);
            Assert.Equal(2301, kStarts[kStarts.Count - 1].iTaskId);
            Assert.Equal(new List<int> { 3 }, kStarts[kStarts.Count - 1].arrCardGuid);
            List<CSFinishResTask> kFinishes = m_kRun.Received<CSFinishResTask>(ProtocolType.CS_RES_PRODUCE_FINISH_TASK);
            Assert.Equal(2302, kFinishes[kFinishes.Count - 1].iTaskId);
            // Consumes the notice this sequence is expected to raise.
            Assert.True(ServerEvents.TakeNotice(ConstString.UI_ResProduceNotice12));
        }
        finally
        {
            PushState(new SCResourceProduceAsset());
        }
    }

    [Fact]
    public void AnOpenProductionActivityMultipliesTheTotalRate()
    {
        m_kRun.Login();
        try
        {
            SCResourceProduceAsset kState = new SCResourceProduceAsset();
            kState.arrUnit.Add(Unit(2, 0));
            kState.arrUnit.Add(Unit(1, 0));
            kState.arrUnit.Add(Unit(0, 0));
            PushState(kState);
            // Levels 2, 1 and 0 give 15 + 20 + 0 = 35 an hour in total.
            Assert.Equal(35, Production.GetResProduceRate(0, true));

            ActivityInfo kInfo = new ActivityInfo();
            ActivityInfoData kData = new ActivityInfoData();
            kData.iID = 2301;
            kData.iType = (int)EActivityType.EAT_ResProduce;
            // The activity closes an hour from the real clock's now, so it counts as open during
            // the test.
            kData.inextclosetime = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3600;
            kInfo.kActivityInfo.Add(kData);
            m_kRun.Server.Push((int)ProtocolType.SC_ACTIVITY_INFO, kInfo);
            Assert.True(m_kRun.RunUntil(delegate() { return Singleton<SYSActivitySystem>.Instance().IsActivtiyOpen(2301); }));
            // The open activity doubles the total, 35 to 70. A single unit's rate, farmland level
            // 2, stays 15.
            Assert.Equal(70, Production.GetResProduceRate(0, true));
            Assert.Equal(15, Production.GetResProduceRate(0, false));
        }
        finally
        {
            m_kRun.Server.Push((int)ProtocolType.SC_ACTIVITY_INFO, new ActivityInfo());
            // Waits without asserting for the activity to close, so a slow close does not fail
            // cleanup.
            m_kRun.RunUntil(delegate() { return !Singleton<SYSActivitySystem>.Instance().IsActivtiyOpen(2301); });
            PushState(new SCResourceProduceAsset());
        }
    }

    [Fact]
    public void AClosedDefencePanelStaysClosedWhenTheEnemiesChange()
    {
        m_kRun.Login();
        int nUpdates = 0;
        MessageHandler kOnUpdate = delegate() { nUpdates++; };
        MessageHelper.AddListener(MessageName.MN_ResProduceEnemyUpdate, kOnUpdate);
        UIResProduceDefend kPanel = PanelAssets.Open<UIResProduceDefend>();
        try
        {
            m_kRun.Frames(2);
            Assert.True(kPanel.gameObject.activeSelf);
            // Closes the panel with its own button.
            UIEventListener.Get(kPanel.m_kBtnClose).onClick(kPanel.m_kBtnClose);
            Assert.False(kPanel.gameObject.activeSelf);

            // the server's new enemy list after the player closed the panel
            m_kRun.Server.Push((int)ProtocolType.SC_ENEMY_ASSET, new EnemyAsset());
            // The update message shows the new list was handled. One more frame gives the panel a
            // chance to reopen before the check.
            Assert.True(m_kRun.RunUntil(delegate() { return nUpdates > 0; }));
            m_kRun.Frames(1);
            Assert.False(kPanel.gameObject.activeSelf);
        }
        finally
        {
            MessageHelper.RemoveListener(MessageName.MN_ResProduceEnemyUpdate, kOnUpdate);
            UnityEngine.Object.Destroy(kPanel.gameObject);
            // Unity's Destroy takes effect at the end of the frame, so one frame is run before the
            // next test.
            m_kRun.Frames(1);
        }
    }
}
