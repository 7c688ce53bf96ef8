/*
 * These tests drive SYSPlayerReturn by pushing return state and caller answers onto the game's
 * server, then check the tasks it exposes, the requests it sends and the boxes it shows. PushState
 * and the reward claim wait on the DTI_PlayerReturn dirty flag changing, which marks that a
 * message was applied. Sent-message counts are taken before each action, so traffic from earlier
 * tests in the shared run does not matter. Prefabs given straight through PanelAssets stay until
 * Drop, so those tests drop them in finally blocks; the screen test uses a GivenAssets instead.
 */
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Xunit;

/// <summary>
/// Returning players (SYSPlayerReturn): the state the server sends (680), the tasks split into
/// daily and seven-day ones by CSVPlayerReturnQuest, claiming a reward (681), and binding the
/// friend who called the player back (682, the caller query 686 and its confirm box, 687, 683).
/// </summary>
[Collection("Game")]
public class PlayerReturnTests
{
    /// <summary>
    /// Both boxes are dropped in finally blocks by the tests that give them.
    /// </summary>
    const string ConfirmBox = "UI/UI_MessageBox_Confirm_Prefab";
    const string MessageBox = "UI/UI_MessageBox_Prefab";

    GameRun m_kRun;

    public PlayerReturnTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    /// <summary>
    /// A new message on each call, so a test may change its copy freely.
    /// </summary>
    static PlayerReturnMsg ReturnState()
    {
        PlayerReturnMsg kMsg = new PlayerReturnMsg();
        kMsg.returnType = 1;
        kMsg.loginDays = 2;
        kMsg.closeDate = 4000000000u;
        kMsg.returnItems.Add(Task(1, 1));   // daily, 1 of 1
        kMsg.returnItems.Add(Task(2, 2));   // seven-day, 2 of 5
        kMsg.returnItems.Add(Task(99, 9));  // no row in the table
        return kMsg;
    }

    /// <summary>
    /// count is the task's progress, checked against the need in CSVPlayerReturnQuest.
    /// </summary>
    static PlayerReturnItem Task(int nCsvId, int nCount)
    {
        PlayerReturnItem kItem = new PlayerReturnItem();
        kItem.csvID = nCsvId;
        kItem.count = nCount;
        return kItem;
    }

    /// <summary>
    /// The flag is read before the push and the wait ends only when it differs, so the assertion
    /// fails if the client never applies the message.
    /// </summary>
    void PushState(PlayerReturnMsg kMsg)
    {
        int nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_PlayerReturn);
        m_kRun.Server.Push((int)ProtocolType.SC_PLAYER_RETURN_INFO, kMsg);
        Assert.True(m_kRun.RunUntil(() => PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_PlayerReturn) != nDirty));
    }

    [Fact]
    public void ReturningPlayerClaimsAFinishedDailyTask()
    {
        m_kRun.Login();
        SYSPlayerReturn kSystem = Singleton<SYSPlayerReturn>.Instance();
        PushState(ReturnState());

        // The split follows the table: csvID 1 is daily, 2 is seven-day, and 99 has no row, so it
        // appears in neither list.
        List<PlayerReturnItem> kDaily = kSystem.GetReturnItems(true);
        List<PlayerReturnItem> kWeek = kSystem.GetReturnItems(false);
        Assert.Equal(new int[] { 1 }, kDaily.ConvertAll(i => i.csvID));
        Assert.Equal(new int[] { 2 }, kWeek.ConvertAll(i => i.csvID));
        // The daily task is at 1 of 1 and unclaimed, so it can be claimed; the seven-day one at 2
        // of 5 cannot.
        Assert.True(kSystem.IsHaveRewardToGet(true));
        Assert.False(kSystem.IsHaveRewardToGet(false));

        int nSent = m_kRun.ReceivedCount(ProtocolType.CS_PLAYER_RETURN_GET_REWARD);
        int nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_PlayerReturn);
        kSystem.SendGetRewardMsg(kDaily[0].csvID);
        Assert.True(m_kRun.RunUntil(() => PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_PlayerReturn) != nDirty));

        List<GameEvent> kRequests = m_kRun.Received<GameEvent>(ProtocolType.CS_PLAYER_RETURN_GET_REWARD);
        Assert.Equal(nSent + 1, kRequests.Count);
        // The request carries the task's csvID as its only int.
        Assert.Equal(new List<int> { 1 }, kRequests[kRequests.Count - 1].intparam);
        Assert.True(kSystem.GetReturnItems(true)[0].rewarded);
        Assert.False(kSystem.IsHaveRewardToGet(true));
    }

    [Fact]
    public void NoReturnStateOrNoReturnTypeMeansNoTasks()
    {
        m_kRun.Login();
        SYSPlayerReturn kSystem = Singleton<SYSPlayerReturn>.Instance();

        PlayerReturnMsg kNone = ReturnState();
        // The same tasks with RSTATUS_NONE give empty lists.
        kNone.returnType = ReturnStatus.RSTATUS_NONE;
        PushState(kNone);
        Assert.Empty(kSystem.GetReturnItems(true));
        Assert.False(kSystem.IsHaveRewardToGet(true));

        // A task whose count has reached the table's need but was claimed gives nothing to claim.
        PlayerReturnMsg kClaimed = ReturnState();
        kClaimed.returnItems[0].rewarded = true;
        // Raising the seven-day task to 5 of 5 makes only that kind claimable, so the check is
        // made per kind.
        kClaimed.returnItems[1].count = 5;
        PushState(kClaimed);
        Assert.False(kSystem.IsHaveRewardToGet(true));
        Assert.True(kSystem.IsHaveRewardToGet(false));
    }

    [Fact]
    public void BindingACallerAsksToConfirmAndThenBinds()
    {
        m_kRun.Login();
        SYSPlayerReturn kSystem = Singleton<SYSPlayerReturn>.Instance();
        PanelAssets.Give<UIMessageBoxConfirm>(ConfirmBox);
        PanelAssets.Give<UIMessageBox>(MessageBox);
        // The wait overlay is loaded before the bind request is sent.
        PanelAssets.GiveWaitOverlay();
        try
        {
            kSystem.SendBindCaller(20002);
            // Sending sets an expiry time, which is cleared to 0 once the server's query answer
            // arrives.
            Assert.NotEqual(0ul, kSystem.m_setCallerExpireTime);
            UIMessageBoxConfirm kAsk = null;
            Assert.True(m_kRun.RunUntil(() => (kAsk = Object.FindObjectOfType<UIMessageBoxConfirm>()) != null));
            List<GameEvent> kBind = m_kRun.Received<GameEvent>(ProtocolType.CS_PLAYER_RETURN_SET_CALLER);
            Assert.Equal(new List<int> { 20002 }, kBind[kBind.Count - 1].intparam);
            Assert.Equal(0ul, kSystem.m_setCallerExpireTime);
            Assert.Equal("Take Caller as the friend who called you back?", kAsk.m_message.text);

            int nConfirms = m_kRun.ReceivedCount(ProtocolType.CS_PLAYER_SET_CALLER_CONFIRM);
            // One frame passes before the click; the box's Start runs on the frame after it is
            // made.
            m_kRun.Frames(1);
            UIEventListener.Get(kAsk.m_confirmBtn).onClick(kAsk.m_confirmBtn);
            UIMessageBox kDone = null;
            Assert.True(m_kRun.RunUntil(() => (kDone = Object.FindObjectOfType<UIMessageBox>()) != null));
            Assert.Equal(nConfirms + 1, m_kRun.ReceivedCount(ProtocolType.CS_PLAYER_SET_CALLER_CONFIRM));
            Assert.Equal("Caller is now the friend who called you back.", kDone.m_mainMessage.text);
            Assert.False(Singleton<UIManager>.Instance().IsConfirmAskUIOpen());
        }
        finally
        {
            // PanelAssets.Give keeps prefabs until Drop, so the boxes and prefabs go here even
            // when an assertion fails.
            foreach (MonoBehaviour kBox in Object.FindObjectsOfType<UIMessageBox>())
            {
                Object.Destroy(kBox.gameObject);
            }
            PanelAssets.Drop(ConfirmBox);
            PanelAssets.Drop(MessageBox);
            PanelAssets.Drop(PanelAssets.WaitOverlay);
            // Object.Destroy takes effect at the end of a frame, so one frame is stepped before
            // the next test.
            m_kRun.Frames(1);
        }
    }

    [Fact]
    public void ARefusedCallerQueryTellsWhyAndSendsNothing()
    {
        m_kRun.Login();
        PanelAssets.Give<UIMessageBoxConfirm>(ConfirmBox);
        try
        {
            int nConfirms = m_kRun.ReceivedCount(ProtocolType.CS_PLAYER_SET_CALLER_CONFIRM);
            // Each refusal type gives its own text, and type 0 falls to the general one.
            Assert.Equal("You already have a friend who called you back.", AnswerTo(EventType.EventType_PlayerReturn_SetCaller_AlreadyBind));
            Assert.Equal("That friend has called back as many players as allowed.", AnswerTo(EventType.EventType_PlayerReturn_SetCaller_ReachMaxCount));
            Assert.Equal("That player cannot be the friend who called you back.", AnswerTo(0));
            // Confirming a refusal box sends no CS_PLAYER_SET_CALLER_CONFIRM.
            Assert.Equal(nConfirms, m_kRun.ReceivedCount(ProtocolType.CS_PLAYER_SET_CALLER_CONFIRM));
        }
        finally
        {
            PanelAssets.Drop(ConfirmBox);
            m_kRun.Frames(1);
        }
    }

    /// <summary>
    /// The box the client shows for a caller query answered with this event type; confirming
    /// it closes it.
    /// </summary>
    string AnswerTo(int nEventType)
    {
        GameEvent kAnswer = new GameEvent();
        kAnswer.eventtype = nEventType;
        kAnswer.strparam.Add("Caller");
        m_kRun.Server.Push((int)ProtocolType.SC_PLAYER_SET_CALLER_QUERY, kAnswer);
        UIMessageBoxConfirm kBox = null;
        Assert.True(m_kRun.RunUntil(() => (kBox = Object.FindObjectOfType<UIMessageBoxConfirm>()) != null));
        string strText = kBox.m_message.text;
        m_kRun.Frames(1);
        UIEventListener.Get(kBox.m_confirmBtn).onClick(kBox.m_confirmBtn);
        // Waits until the box is gone, so the next call finds only its own box.
        Assert.True(m_kRun.RunUntil(() => Object.FindObjectOfType<UIMessageBoxConfirm>() == null));
        return strText;
    }

    /// <summary>
    /// The return screen (as its prefab makes it) by the return type's row: the daily task with its
    /// title and progress; on the caller's tab the top-ups toward the type's step and its login
    /// rewards, those of the days logged in sent.
    /// </summary>
    [Fact]
    public void TheReturnScreenShowsTheTasksAndTheCallersRewardsOfItsType()
    {
        m_kRun.Login();
        PlayerReturnMsg kState = ReturnState();
        kState.callerPlayerID = 20002;
        kState.callerName = "Caller";
        kState.callerShowCard = 1;
        kState.costMoney = 250;
        PushState(kState);
        GivenAssets kAssets = new GivenAssets();
        // The screen makes portraits and resource icons from these prefabs.
        kAssets.Give<UIPortraitById>("UI/UIPortrait_Prefab");
        kAssets.Give<UIResIcon>("UI/UIResIcon_Prefab");
        UIPlayerReturn kScreen = PanelAssets.Open<UIPlayerReturn>(delegate(UIPlayerReturn kPanel)
        {
            // The tab template gets a collider and the two labels each tab clone reads.
            kPanel.m_kCheckBtnCloneItem.AddComponent<BoxCollider>();
            PanelAssets.Child<UILabel>(kPanel.m_kCheckBtnCloneItem, "Tex_Banner");
            PanelAssets.Child<UILabel>(kPanel.m_kCheckBtnCloneItem, "Tex_Banner1");
            kPanel.m_kCloneParent.AddComponent<UIGrid>();
            // The task template is built and filled here, with a label on its reward button.
            UIPlayerReturnItem kItem = PanelAssets.Child<UIPlayerReturnItem>(kPanel.gameObject, "Item");
            PanelAssets.Fill(kItem);
            PanelAssets.Child<UILabel>(kItem.m_kRewardButton, "Label");
            kPanel.m_kCloneItem = kItem.gameObject;
            foreach (GameObject kBox in kPanel.m_kCostRewardBox)
            {
                // Each login reward box gets its item script, filled, plus a label under its
                // rewarded mark.
                PanelAssets.Fill(kBox.AddComponent<UIPlayerReturnLoginRewardItem>());
                PanelAssets.Child<UILabel>(kBox.GetComponent<UIPlayerReturnLoginRewardItem>().m_kRewarded, "Label");
            }
        });
        try
        {
            // Two frames let Start run and the screen build its tabs and tasks.
            m_kRun.Frames(2);
            UIPlayerReturnItem kTask = kScreen.m_kCloneParent.GetComponentInChildren<UIPlayerReturnItem>();
            Assert.StartsWith("Log in today", kTask.m_kQuestDes.text);
            Assert.EndsWith(" (1/1)", kTask.m_kQuestDes.text);

            // The third child under the tab parent is the caller's tab.
            GameObject kCallerTab = kScreen.m_kCheckBtnParent.transform.GetChild(2).gameObject;
            UIEventListener.Get(kCallerTab).onClick(kCallerTab);
            // A costMoney of 250 fills the slider to 0.5, so the type's step is 500.
            Assert.Equal(0.5f, kScreen.m_kCostSliderBar.sliderValue, 3);
            UIPlayerReturnLoginRewardItem[] kDays = System.Array.ConvertAll(kScreen.m_kCostRewardBox, delegate(GameObject kBox) { return kBox.GetComponent<UIPlayerReturnLoginRewardItem>(); });
            // With loginDays 2, the second box shows its rewarded mark and the third does not.
            Assert.True(kDays[1].m_kRewarded.activeSelf);
            Assert.False(kDays[2].m_kRewarded.activeSelf);
            Assert.False(kDays[3].m_kArrow.activeSelf);
        }
        finally
        {
            Object.Destroy(kScreen.gameObject);
            // Disposing drops the portrait and icon prefabs and anything left over from them.
            kAssets.Dispose();
        }
    }
}
