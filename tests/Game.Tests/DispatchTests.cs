using System;
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Xunit;

/// <summary>
/// Dispatch (SysDispatch and its screen UIDispatch): generals are sent out on four maps by their
/// power (maps 1-4 of CSVAccreditMap ask 100, 480, 506 and 100000), finish events there (2401
/// can be finished at once, 2402 not) and bring back rewards. The start's generals have a power of
/// 512 (guid 2), 502 (guid 1) and 460 (guid 3).
/// </summary>
[Collection("Game")]
public class DispatchTests : IDisposable
{
    const string DispatchScreen = "UI/UI_Dispatch_Prefab";
    const string EventScreen = "UI/UI_Event_Prefab";

    GameRun m_kRun;
    GameObject m_kCamera;

    public DispatchTests(GameRun kRun)
    {
        m_kRun = kRun;
        PanelAssets.GiveWaitOverlay();
        PanelAssets.Give<UIDispatch>(DispatchScreen, delegate(UIDispatch kScreen)
        {
            // the map's general as the prefab has it: five models by kind, a name, a speech
            // bubble, an event flag and a sleep mark; his model is made when he is set
            kScreen.m_kGeneral.m_kNpc = null;
            PanelAssets.Fill(kScreen.m_kGeneral.m_kDialog.AddComponent<NPCDialog>());
            kScreen.m_kGeneral.gameObject.SetActive(false);
        });
        PanelAssets.Give<UIEvent>(EventScreen);
    }

    public void Dispose()
    {
        foreach (FULLSCREENUI eScreen in new FULLSCREENUI[] { FULLSCREENUI.UI_Event, FULLSCREENUI.UI_Dispatch })
        {
            if (Singleton<UIManager>.Instance().IsUIOpened(eScreen))
            {
                Singleton<UIManager>.Instance().CloseUI(eScreen);
            }
        }
        if (m_kCamera != null)
        {
            UnityEngine.Object.Destroy(m_kCamera);
        }
        PanelAssets.Drop(EventScreen);
        PanelAssets.Drop(DispatchScreen);
        PanelAssets.Drop(PanelAssets.WaitOverlay);
        // no general out, as after the start
        PushCardsOut(0);
    }

    SysDispatch Dispatch
    {
        get { return Singleton<SysDispatch>.Instance(); }
    }

    void LoginWithGenerals()
    {
        m_kRun.Login();
        Assert.True(m_kRun.RunUntil(delegate() { return Singleton<SYSCardSystem>.Instance().GetAllCardGuid().Count == 3 && PlayerData.Instance().GetDataObject(DataTypeIndex.DTI_Tech) != null; }));
    }

    /// <summary>
    /// The server's list of the generals out (guid and event pairs).
    /// </summary>
    void PushCardsOut(int nFinished, params int[] arrGuidEvent)
    {
        SCAccreditCardInfo kInfo = new SCAccreditCardInfo();
        for (int i = 0; i + 1 < arrGuidEvent.Length; i += 2)
        {
            AccreditCardNode kNode = new AccreditCardNode();
            kNode.card_guid = (uint)arrGuidEvent[i];
            kNode.event_id = (uint)arrGuidEvent[i + 1];
            kInfo.AccreditCards.Add(kNode);
        }
        kInfo.event_count = (uint)nFinished;
        m_kRun.Server.Push((int)ProtocolType.SC_ACCREDIT_CARDS_INFO, kInfo);
        Assert.True(m_kRun.RunUntil(delegate()
        {
            SCAccreditCardInfo kNow = Dispatch.GetAccreditCardInfo();
            return kNow != null && kNow.AccreditCards.Count == kInfo.AccreditCards.Count && kNow.event_count == kInfo.event_count
                && (kNow.AccreditCards.Count == 0 || kNow.AccreditCards[0].event_id == kInfo.AccreditCards[0].event_id);
        }));
    }

    static void Press(GameObject kButton)
    {
        kButton.SendMessage("OnClick");
    }

    static string Text(UILabel kLabel)
    {
        return kLabel.text;
    }

    /// <summary>
    /// The dispatch screen opened from the city, once it shows the server's answers (30 action
    /// points, two events finished).
    /// </summary>
    UIDispatch OpenScreen()
    {
        LoginWithGenerals();
        // the city's camera (the scene is an engine asset), which a full screen turns off
        m_kCamera = new GameObject("Main Camera");
        m_kCamera.AddComponent<Camera>();
        m_kCamera.tag = "MainCamera";
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Dispatch);
        UIDispatch kScreen = null;
        Assert.True(m_kRun.RunUntil(delegate()
        {
            kScreen = UnityEngine.Object.FindObjectOfType<UIDispatch>();
            return kScreen != null && Text(kScreen.m_kLabActionPoint) == "30" && Text(kScreen.m_kLabEventCount) == "2";
        }), "the dispatch screen did not show the server's answers");
        return kScreen;
    }

    [Fact]
    public void TheScreenAsksForTheGeneralsOutAndAutoDispatchSendsTheStrongestToTheHardestMapTheyMay()
    {
        UIDispatch kScreen = OpenScreen();
        Assert.Equal("0/20", Text(kScreen.m_kLabCardCount));
        Assert.False(kScreen.m_kBtnQuick.activeSelf);

        int nSent = m_kRun.ReceivedCount(ProtocolType.CS_REQ_ACCREDIT_CARD);
        Press(kScreen.m_kBtnAuto);
        Assert.True(m_kRun.RunUntil(delegate() { return Text(kScreen.m_kLabCardCount) == "3/20"; }), "the generals did not go out");
        CSReqAccreditCard kSent = m_kRun.Received<CSReqAccreditCard>(ProtocolType.CS_REQ_ACCREDIT_CARD)[nSent];
        List<string> kRequests = new List<string>();
        foreach (AccreditCardRequestNode kNode in kSent.AccreditRequests)
        {
            kRequests.Add(kNode.card_guid + "@" + kNode.map_id);
        }
        Assert.Equal(new List<string> { "2@3", "1@2", "3@1" }, kRequests);
        // dispatched: the start line is told, and event 2401 can be finished at once
        Assert.True(ServerEvents.TakeNotice("The envoys set out."));
        Assert.True(m_kRun.RunUntil(delegate() { return kScreen.m_kBtnQuick.activeSelf; }));

        Assert.False(m_kCamera.GetComponent<Camera>().enabled);
        Press(kScreen.m_kBtnClose);
        m_kRun.Frames(2);
        Assert.False(Singleton<UIManager>.Instance().IsUIOpened(FULLSCREENUI.UI_Dispatch));
        Assert.True(m_kCamera.GetComponent<Camera>().enabled);
    }

    [Fact]
    public void OnlyFreeGeneralsStrongEnoughGoAndWithNoneFreeNothingIsAsked()
    {
        LoginWithGenerals();
        Assert.Equal(480, Dispatch.GetMapZhanLiLimit(2));
        Assert.Equal(-1, Dispatch.GetMapZhanLiLimit(5));
        Assert.Equal(-1, Dispatch.GetMaxMapIdByGuid(SYSCardSystem.INVALID_GUID));
        Assert.Equal(new List<int> { 2, 1 }, Dispatch.OnGetCardGuidListByZhanli(480));
        Assert.Empty(Dispatch.OnGetCardGuidListByZhanli(-1));

        PushCardsOut(0, 2, 2402);
        Assert.Equal(new List<int> { 1 }, Dispatch.OnGetCardGuidListByZhanli(480));
        Assert.False(Dispatch.HasAutoEvent());

        PushCardsOut(0, 2, 2402, 1, 999999, 3, 2402);
        int nSent = m_kRun.ReceivedCount(ProtocolType.CS_REQ_ACCREDIT_CARD);
        Dispatch.OnReqAutoDispatch();
        Assert.True(ServerEvents.TakeNotice(ConstString.UI_DispatchNoWarriors));
        m_kRun.Frames(5);
        Assert.Equal(nSent, m_kRun.ReceivedCount(ProtocolType.CS_REQ_ACCREDIT_CARD));

        // what a map's button sends: the chosen generals on that map
        Dispatch.OnReqSelectDispatch(new List<int> { 3 }, 1);
        Assert.True(m_kRun.RunUntil(delegate() { return m_kRun.ReceivedCount(ProtocolType.CS_REQ_ACCREDIT_CARD) > nSent; }));
        AccreditCardRequestNode kNode = m_kRun.Received<CSReqAccreditCard>(ProtocolType.CS_REQ_ACCREDIT_CARD)[nSent].AccreditRequests[0];
        Assert.Equal(3u, kNode.card_guid);
        Assert.Equal(1u, kNode.map_id);
        Assert.True(m_kRun.RunUntil(delegate() { return ServerEvents.TakeNotice("The envoys set out."); }));
    }

    [Fact]
    public void AnEventOutOfTimeIsToldAndClosesTheEventScreenWhileOtherCodesAndShortEventsChangeNothing()
    {
        LoginWithGenerals();
        ServerEvents.Push(m_kRun, EGameEvent.GE_GET_ACTION_POINT, 12);
        ServerEvents.Push(m_kRun, EGameEvent.GE_GET_RENOWN, 340);
        Assert.True(m_kRun.RunUntil(delegate() { return Dispatch.OnGetActionPoint() == 12 && Dispatch.GetRenown() == 340; }));
        ServerEvents.Push(m_kRun, EGameEvent.GE_GET_ACTION_POINT);
        ServerEvents.Push(m_kRun, EGameEvent.GE_GET_RENOWN);

        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Event);
        ServerEvents.Push(m_kRun, EGameEvent.GE_ACCREDIT_CARDS, 7);
        ServerEvents.Push(m_kRun, EGameEvent.GE_ACCREDIT_CARDS, (int)EACCREDIT_ERRORCODE.AEC_NOT_ON_TIME);
        Assert.True(m_kRun.RunUntil(delegate() { return ServerEvents.TakeNotice(ConstString.UI_Dispatch_NotTime); }));
        Assert.False(Singleton<UIManager>.Instance().IsUIOpened(FULLSCREENUI.UI_Event));
        Assert.Equal(12, Dispatch.OnGetActionPoint());
        Assert.Equal(340, Dispatch.GetRenown());
        Assert.False(ServerEvents.TakeNotice("The envoys set out."));
    }

    [Fact]
    public void FinishedEventsAreCollectedAndQuickEventsFinishedOnTheEventScreen()
    {
        LoginWithGenerals();
        PushCardsOut(2, 2, 2401);

        // what the reward button sends: the finished events to collect
        Dispatch.OnReqDispatchReward(Dispatch.GetFinishEventNum());
        Assert.True(m_kRun.RunUntil(delegate() { return Dispatch.GetFinishEventNum() == 0; }));
        Assert.Equal(2u, m_kRun.Received<CSReqGetCompleteEventRewards>(ProtocolType.CS_REQ_COMPLETE_EVENT_REWARD)[0].event_count);

        // the quick button: the batch result shows on the event screen, as no general's event
        Dispatch.OnReqAutoFinishEvent();
        UIEvent kScreen = null;
        Assert.True(m_kRun.RunUntil(delegate()
        {
            kScreen = UnityEngine.Object.FindObjectOfType<UIEvent>();
            return kScreen != null;
        }), "the batch result was not shown");
        Assert.Equal(0, kScreen.GetDispatchGuid());

        Dispatch.OnReqDispatchEventRecord();
        Assert.True(m_kRun.RunUntil(delegate() { return Dispatch.GetDispatchEventRecord() != null; }));
    }

    [Fact]
    public void TheGeneralsOutWalkAndTalkOnTheMapAndOneHeldAtHisEventOpensIt()
    {
        UIDispatch kScreen = OpenScreen();
        Press(kScreen.m_kBtnAuto);
        Dictionary<string, DispatchNPCAI> kOnMap = new Dictionary<string, DispatchNPCAI>();
        Assert.True(m_kRun.RunUntil(delegate()
        {
            kOnMap.Clear();
            foreach (DispatchNPCAI kOne in kScreen.m_kMap.GetComponentsInChildren<DispatchNPCAI>())
            {
                kOnMap[kOne.m_kLabName.text] = kOne;
            }
            return kOnMap.Count == 3;
        }), "the generals out are not on the map");

        // Huang Zhong, with no event, walks about the map
        Vector3 kAt = kOnMap["Huang Zhong"].transform.localPosition;
        Assert.NotNull(kOnMap["Huang Zhong"].m_kNpc);
        Assert.InRange(kAt.x, -450f, 450f);
        Assert.InRange(kAt.y, -260f, 180f);
        Assert.Equal(-50f, kAt.z);

        // tapped, a general says one of his kind's lines, in place of what another said
        kOnMap["Zhao Yun"].gameObject.SendMessage("OnClick");
        Assert.Equal("A wise ruler sends them.", kOnMap["Zhao Yun"].m_kDialog.GetComponent<NPCDialog>().m_kLabDialog.text);
        kOnMap["Huang Zhong"].gameObject.SendMessage("OnClick");
        Assert.Equal("A brave general fears no road.", kOnMap["Huang Zhong"].m_kDialog.GetComponent<NPCDialog>().m_kLabDialog.text);
        Assert.False(kOnMap["Zhao Yun"].m_kDialog.activeSelf);

        // Guan Yu, on event 2401, is held by the event place of his map (3), turned to the event;
        // a tap there (a second one if he was talking) opens it
        DispatchNPCAI kGuanYu = kOnMap["Guan Yu"];
        Assert.Equal(new Vector3(-383f, -217f, -50f), kGuanYu.transform.localPosition);
        Assert.True(m_kRun.RunUntil(delegate() { return kGuanYu.m_kNpc.transform.localRotation.w == 0f; }), "the general did not turn to his event");
        Assert.True(m_kRun.RunUntil(delegate()
        {
            kGuanYu.gameObject.SendMessage("OnClick");
            return UnityEngine.Object.FindObjectOfType<UIEvent>() != null;
        }), "the general's event did not open");
        UIEvent kEvent = UnityEngine.Object.FindObjectOfType<UIEvent>();
        Assert.Equal(2, kEvent.GetDispatchGuid());
        Assert.Equal("Bandits on the road", kEvent.GetEventName());
    }
}
