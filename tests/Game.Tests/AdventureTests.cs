/*
 * Plays the adventure and dispatch-event flows from start to finish. Each test logs in through the
 * shared GameRun, then either pushes a server message or calls the system directly. It runs frames
 * until the expected screen state appears, presses buttons by sending OnClick, and checks texts,
 * singleton state and sent requests. The constructor registers the two screens' prefabs and the
 * wait overlay, and Dispose closes whichever screen is still open and drops them. Game state lives
 * in statics shared by the "Game" collection, so anything left open would carry into the next
 * test.
 */
using System;
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Xunit;

/// <summary>
/// Adventures (SYSAdventureSystem, SysAdventureEvent, UIAdventure and its pages): the server sends
/// an adventure's result, which the adventure screen plays (its message, its page, the rewards,
/// the closing message); a dispatch event's step is completed on the event screen. Adventures
/// 2501 (small: a traveller brings general 1) and 2502 (big: a tournament of three rounds) of
/// CSVAdventure are this test's.
/// </summary>
[Collection("Game")]
public class AdventureTests : IDisposable
{
    /// <summary>
    /// Prefab paths used both to register the screens in the constructor and to drop them in
    /// Dispose, so the two must stay in step.
    /// </summary>
    const string AdventureScreen = "UI/UI_ADVENTURE_Prefab";
    const string EventScreen = "UI/UI_Event_Prefab";

    /// <summary>
    /// The run the "Game" collection hands to each test class; it holds the login, the server end
    /// and the frame loop that RunUntil and Frames drive.
    /// </summary>
    GameRun m_kRun;

    public AdventureTests(GameRun kRun)
    {
        m_kRun = kRun;
        PanelAssets.GiveWaitOverlay();
        PanelAssets.Give<UIAdventure>(AdventureScreen);
        PanelAssets.Give<UIEvent>(EventScreen);
    }

    public void Dispose()
    {
        // Only screens that are still open are closed; a test that ends early, or one that never
        // opened the event screen, leaves nothing behind.
        foreach (FULLSCREENUI eScreen in new FULLSCREENUI[] { FULLSCREENUI.UI_ADVENTURE, FULLSCREENUI.UI_Event })
        {
            if (Singleton<UIManager>.Instance().IsUIOpened(eScreen))
            {
                Singleton<UIManager>.Instance().CloseUI(eScreen);
            }
        }
        // Prefabs are dropped in the reverse of the order the constructor gave them.
        PanelAssets.Drop(EventScreen);
        PanelAssets.Drop(AdventureScreen);
        PanelAssets.Drop(PanelAssets.WaitOverlay);
    }

    /// <summary>
    /// The steps become the result list one for one; Result(2502, 2, 3, 3) gives the list [2, 3,
    /// 3], one entry per tournament round.
    /// </summary>
    static sanguoprotocol.SCAdventureResult Result(int nAdventureID, params int[] arrSteps)
    {
        sanguoprotocol.SCAdventureResult kResult = new sanguoprotocol.SCAdventureResult();
        kResult.nAdventureID = nAdventureID;
        kResult.nAdventureResultList = new List<int>(arrSteps);
        return kResult;
    }

    static void Press(GameObject kButton)
    {
        // SendMessage calls OnClick on every component of the button, which is how these tests
        // press a button without input events.
        kButton.SendMessage("OnClick");
    }

    [Fact]
    public void TheServersAdventureIsPlayedOnTheAdventureScreenUntilItsClosingMessage()
    {
        m_kRun.Login();
        List<sanguoprotocol.SCAdventureResult> kFinished = new List<sanguoprotocol.SCAdventureResult>();
        // Collects each finished-adventure message, so the test can check it came exactly once and
        // for the right adventure.
        MessageHandler<sanguoprotocol.SCAdventureResult> kOnFinished = delegate(sanguoprotocol.SCAdventureResult kResult) { kFinished.Add(kResult); };
        MessageHelper.AddListener(MessageName.MN_FinishedAdventure, kOnFinished);
        try
        {
            // Small adventure 2501 with a single step of value 3, the value the tournament test
            // reads as a won round.
            m_kRun.Server.Push((int)ProtocolType.SC_ADVENTURE_RESULT, Result(2501, 3));
            UIAdventure kScreen = null;
            Assert.True(m_kRun.RunUntil(delegate()
            {
                kScreen = UnityEngine.Object.FindObjectOfType<UIAdventure>();
                // The title check waits for the message page to be filled, not merely for the
                // screen object to exist.
                return kScreen != null && kScreen.m_kMsg.m_kTitle.text == "A traveller's gift";
            }), "the adventure screen did not open");
            Assert.Equal(2501, Singleton<SYSAdventureSystem>.Instance().GetLastResult().nAdventureID);
            Assert.Equal("A traveller stops at your gate.", kScreen.m_kMsg.m_kMsg.text);

            // the message read: the small adventure's page, with its one reward
            m_kRun.Frames(2);
            // The two frames before the first press let the message page finish opening; each test
            // waits the same way before its first press.
            Press(kScreen.m_kMsg.m_kBtn);
            Assert.True(kScreen.m_kSmall.gameObject.activeSelf);
            Assert.Equal("Old traveller", kScreen.m_kSmall.m_kSenderName.text);
            Assert.Equal("Take this general to your cause.", kScreen.m_kSmall.m_kText.text);
            // The reward line is the RewardDetail prefix followed by the reward's name and count.
            Assert.Equal(ConstString.Adventure_RewardDetail + "Zhao Yun x1", kScreen.m_kSmall.m_kReward.text);

            // the page read: the reward the player won (step 1), then the end
            Press(kScreen.m_kSmall.m_kBtn);
            Assert.True(kScreen.m_kReward.gameObject.activeSelf);
            Assert.Equal("Zhao Yun x1", kScreen.m_kReward.m_kRewardText.text);
            Press(kScreen.m_kReward.m_kBtn);
            m_kRun.Frames(2);

            Assert.False(Singleton<UIManager>.Instance().IsUIOpened(FULLSCREENUI.UI_ADVENTURE));
            // Closing the reward page ends the adventure: the screen is gone and the finished
            // message fired once, carrying 2501.
            Assert.Single(kFinished);
            Assert.Equal(2501, kFinished[0].nAdventureID);
        }
        finally
        {
            MessageHelper.RemoveListener(MessageName.MN_FinishedAdventure, kOnFinished);
        }
    }

    [Fact]
    public void ASecondSmallAdventureOnTheStillOpenScreenPutsThePlayersNameOnceInFrontOfThePagesTitle()
    {
        m_kRun.Login();
        // the small page's own title, as the prefab gives it
        PanelAssets.Prefab(AdventureScreen).GetComponent<UIAdventure>().m_kSmall.m_kTitle.text = "'s adventure";
        UIAdventure kScreen = null;
        for (int i = 0; i < 2; i++)
        {
            // the second result comes while the first's reward is shown: the open screen and its page play it
            m_kRun.Server.Push((int)ProtocolType.SC_ADVENTURE_RESULT, Result(2501, 3));
            Assert.True(m_kRun.RunUntil(delegate()
            {
                UIAdventure kFound = UnityEngine.Object.FindObjectOfType<UIAdventure>();
                // On the second pass only the screen instance from the first pass counts, proving
                // the open screen was reused.
                return kFound != null && kFound.m_kMsg.gameObject.activeSelf && (kScreen == null || kFound == kScreen);
            }), "the adventure was not played on the open screen");
            kScreen = UnityEngine.Object.FindObjectOfType<UIAdventure>();
            m_kRun.Frames(2);
            Press(kScreen.m_kMsg.m_kBtn);
            Assert.Equal("Tester's adventure", kScreen.m_kSmall.m_kTitle.text);
            Press(kScreen.m_kSmall.m_kBtn);
            Assert.True(kScreen.m_kReward.gameObject.activeSelf);
        }
    }

    [Fact]
    public void TheTournamentTellsWhatThePlayerFoundInEachRoundAndSumsItUpInASentence()
    {
        m_kRun.Login();
        // nominated, won, won
        m_kRun.Server.Push((int)ProtocolType.SC_ADVENTURE_RESULT, Result(2502, 2, 3, 3));
        UIAdventure kScreen = null;
        Assert.True(m_kRun.RunUntil(delegate()
        {
            kScreen = UnityEngine.Object.FindObjectOfType<UIAdventure>();
            return kScreen != null && kScreen.m_kMsg.m_kTitle.text == "The great tournament";
        }), "the adventure screen did not open");
        m_kRun.Frames(2);
        Press(kScreen.m_kMsg.m_kBtn);
        m_kRun.Frames(2);
        Press(kScreen.m_kBig.m_kBtn);

        // each round: its lantern rolls, stops on its result, and the next round's message
        List<string> kFound = new List<string>();
        // Each round takes three presses: roll, stop on the result (read here), then move on to
        // the next round's message.
        for (int i = 0; i < 3; i++)
        {
            Press(kScreen.m_kBig.m_kBtn);
            Press(kScreen.m_kBig.m_kBtn);
            kFound.Add(kScreen.m_kBig.m_kBottomText.text);
            Press(kScreen.m_kBig.m_kBtn);
        }
        string strFound = ConstString.Congratulations + PlayerData.Instance().GetPlayerName() + ConstString.Got;
        // Rounds 2 and 3 (the two wins) are checked; round 1's text, for the nomination, is
        // skipped by GetRange(1, 2).
        Assert.Equal(new List<string> { strFound + "Guan Yu", strFound + "Renown" }, kFound.GetRange(1, 2));
        Press(kScreen.m_kBig.m_kBtn);
        // Steps 2, 3, 3 sum up as 2 great rewards (the two 3s) and 1 small one (the 2).
        Assert.Equal(ConstString.MasterStrong + " In all you got: 2 great reward(s). 1 small reward(s).", kScreen.m_kMsg.m_kMsg.text);
    }

    [Fact]
    public void AnAdventureTheTablesDoNotKnowIsDropped()
    {
        m_kRun.Login();
        // Makes 2502 the known last result, so the unknown adventure below has something to leave
        // untouched.
        m_kRun.Server.Push((int)ProtocolType.SC_ADVENTURE_RESULT, Result(2502, 1, 1, 1));
        Assert.True(m_kRun.RunUntil(delegate() { return Singleton<SYSAdventureSystem>.Instance().GetLastResult() != null && Singleton<SYSAdventureSystem>.Instance().GetLastResult().nAdventureID == 2502
            && Singleton<UIManager>.Instance().IsUIOpened(FULLSCREENUI.UI_ADVENTURE); }));
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_ADVENTURE);

        // After ten frames, the unknown id 999999 has neither replaced the last result nor opened
        // the screen.
        m_kRun.Server.Push((int)ProtocolType.SC_ADVENTURE_RESULT, Result(999999, 3));
        m_kRun.Frames(10);
        Assert.Equal(2502, Singleton<SYSAdventureSystem>.Instance().GetLastResult().nAdventureID);
        Assert.False(Singleton<UIManager>.Instance().IsUIOpened(FULLSCREENUI.UI_ADVENTURE));
    }

    [Fact]
    public void ABigAdventuresStepsAreCountedFromOneInItsTextsAndRewards()
    {
        m_kRun.Login();
        // Steps are 1-based: 1 to 3 have texts, while 0 and 4 give empty strings; small adventure
        // 2501 has no step text at all.
        Assert.Equal("First round", SYSAdventureSystem.GetMsgText(2502, 1));
        Assert.Equal("Final", SYSAdventureSystem.GetMsgText(2502, 3));
        Assert.Equal(string.Empty, SYSAdventureSystem.GetMsgText(2502, 0));
        Assert.Equal(string.Empty, SYSAdventureSystem.GetMsgText(2502, 4));
        Assert.Equal("A general", SYSAdventureSystem.GetRewardDesc(2502, 2));
        Assert.Equal(string.Empty, SYSAdventureSystem.GetMsgText(2501, 1));

        int nType, nParam, nCount;
        // Round 2's reward is card 2 (Guan Yu), count 1.
        Assert.True(SYSAdventureSystem.GetReward(2502, 2, out nType, out nParam, out nCount));
        Assert.Equal((int)ERewardType.RT_Card, nType);
        Assert.Equal(2, nParam);
        Assert.Equal(1, nCount);
        Assert.Equal("Guan Yu", SYSAdventureSystem.GetRewardName(2502, 2));
        // there is no fourth round
        Assert.False(SYSAdventureSystem.GetReward(2502, 4, out nType, out nParam, out nCount));
        Assert.Equal(string.Empty, SYSAdventureSystem.GetShowRewardDesc(2502, 4, true));
        // Round 1's reward is shown with its count, ending in " x1000".
        Assert.EndsWith(" x1000", SYSAdventureSystem.GetShowRewardDesc(2502, 1, false));
    }

    [Fact]
    public void CompletingADispatchEventsStepBringsItsNextShowAndClosesTheEventScreen()
    {
        m_kRun.Login();
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Event);
        Assert.True(m_kRun.RunUntil(delegate() { return UnityEngine.Object.FindObjectOfType<UIEvent>() != null; }));
        m_kRun.Frames(2);
        // A change in this dirty flag marks the server's answer to the completion request as
        // handled.
        int nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_DispatchCompleteEvent);

        // what an event page's choice sends: the general the event is for and the choice
        Singleton<SysAdventureEvent>.Instance().OnReqCompleteDispatchEvent(2, 2401);
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_DispatchCompleteEvent) != nDirty; }));
        List<CSReqCompleteEvent> kSent = m_kRun.Received<CSReqCompleteEvent>(ProtocolType.CS_REQ_COMPLETE_EVENT);
        // The last sent request carries the general as event_owner and the choice as post_event,
        // both unsigned.
        Assert.Equal(2u, kSent[kSent.Count - 1].event_owner);
        Assert.Equal(2401u, kSent[kSent.Count - 1].post_event);
        Assert.NotNull(Singleton<SysAdventureEvent>.Instance().OnGetDispatchEventShow());
        // The event screen closes by itself once the answer is handled, with no button press.
        Assert.True(m_kRun.RunUntil(delegate() { return !Singleton<UIManager>.Instance().IsUIOpened(FULLSCREENUI.UI_Event); }), "the event screen stayed open");
    }
}
