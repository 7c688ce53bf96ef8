/*
 * Each test logs in, pushes server messages onto the running game's server, and steps frames until
 * a condition holds. It then checks what the ticker, the broadcast banner, the message boxes and
 * the announcement screen show. Every wait is wrapped in Assert.True, so a condition that never
 * holds fails the test. Prefabs a test needs come through m_kAssets, whose Dispose takes them and
 * their leftovers away again.
 */
using System;
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

/// <summary>
/// Notices (SYSNoticeSystem and the ticker UINotice), broadcasts (SYSBroadcastSystem and
/// its banner), the server's prompts (SYSServerMessage) and the login announcement (UIAnn).
/// </summary>
[Collection("Game")]
public class NoticeTests : IDisposable
{
    /// <summary>
    /// Injected through the constructor for the "Game" collection, so singleton state such as
    /// queued broadcasts can carry over from earlier tests.
    /// </summary>
    GameRun m_kRun;
    /// <summary>
    /// xUnit makes a new instance per test, so each test gets its own GivenAssets, emptied in
    /// Dispose.
    /// </summary>
    GivenAssets m_kAssets = new GivenAssets();

    public NoticeTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    public void Dispose()
    {
        m_kAssets.Dispose();
    }

    /// <summary>
    /// Callers pass empty arrays for no values; the values keep the order given, which is the order
    /// the game reads them in.
    /// </summary>
    static GameEvent Event(int nType, int[] kInts, string[] kStrings)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.eventtype = nType;
        kEvent.intparam.AddRange(kInts);
        kEvent.strparam.AddRange(kStrings);
        return kEvent;
    }

    [Fact]
    public void ANoticeOfTheServerRunsInTheTickerOnOneLine()
    {
        m_kRun.Login();
        m_kAssets.GiveTicker();

        // The first notice holds a line break, which the ticker must show as a space.
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GE_Notice, new int[0], new string[] { "The gates\nopen at dawn." }));
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GE_Notice, new int[0], new string[] { "Market day." }));

        Assert.True(m_kRun.RunUntil(delegate() { return m_kAssets.Ticker() != null && m_kAssets.Ticker().m_kContent.text == "The gates open at dawn."; }));
        // the next waits until this one has left the ticker
        m_kRun.Frames(2);
        // Two frames later the first notice is still up, so the second is queued behind it rather
        // than replacing it.
        Assert.Equal("The gates open at dawn.", m_kAssets.Ticker().m_kContent.text);
        Assert.True(m_kRun.RunUntil(delegate() { return m_kAssets.Ticker().m_kContent.text == "Market day."; }));
        // and once the last has left, the ticker hides
        Assert.True(m_kRun.RunUntil(delegate() { return m_kAssets.Ticker() == null; }));
    }

    [Fact]
    public void BroadcastsAreWrittenByTheirOwnersParserAndShownNewestFirst()
    {
        m_kRun.Login();
        SYSBroadcastSystem kBroadcasts = Singleton<SYSBroadcastSystem>.Instance();
        // Broadcasts already queued before this test are counted, so the checks below count only
        // what this test adds.
        int nWaiting = kBroadcasts.GetBroadcastListCount();

        // broadcast id, then its values: a player's power (the info system's), a robot's blood
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GE_Broadcast, new int[] { 5001, 12345 }, new string[] { "Liu" }));
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GE_Broadcast, new int[] { 7101, 1, 50 }, new string[] { "Cao" }));
        // no parser for the id; a power broadcast that names two players; no id at all
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GE_Broadcast, new int[] { 9999, 1 }, new string[] { "Sun" }));
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GE_Broadcast, new int[] { 5001, 1 }, new string[] { "Sun", "Ma" }));
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GE_Broadcast, new int[0], new string[0]));
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)EGameEvent.GE_Broadcast, new int[] { 5001, 777 }, new string[] { "Zhang" }));
        // Of the six broadcasts, three are kept: 5001/12345, the robot's 7101 and 5001/777; the
        // unknown id, the two-name power broadcast and the empty one are dropped.
        Assert.True(m_kRun.RunUntil(delegate() { return kBroadcasts.GetBroadcastListCount() == nWaiting + 3; }));
        // Five more frames show that nothing dropped is added late.
        m_kRun.Frames(5);
        Assert.Equal(nWaiting + 3, kBroadcasts.GetBroadcastListCount());

        // the main screen's banner takes them, the newest first
        GameObject kBanner = new GameObject("Broadcast");
        UIBroadcastEx kShow = kBanner.AddComponent<UIBroadcastEx>();
        kShow.m_kLabText = PanelAssets.Child<UILabel>(kBanner, "Text");
        // A high speed lets each text scroll past in few frames.
        kShow.m_fSpeed = 9000f;
        List<string> kShown = new List<string>();
        Assert.True(m_kRun.RunUntil(delegate()
        {
            // Records each text only when the label changes, so one broadcast held over many
            // frames is noted once.
            if (kShown.Count == 0 || kShown[kShown.Count - 1] != kShow.m_kLabText.text)
            {
                kShown.Add(kShow.m_kLabText.text);
            }
            return kBroadcasts.GetBroadcastListCount() == 0 && kShow.m_kLabText.text == string.Empty;
        }));
        // The blank label between broadcasts is recorded too and is removed here.
        kShown.RemoveAll(string.IsNullOrEmpty);
        // Zhang was pushed last and shows first; the robot's line is formatted from the table
        // string with "Local", its name and the blood 50.
        Assert.Equal(new string[] { "Zhang has reached a power of 777!", string.Format(ConstString.UI_Robot_NoticeBlood, "Local", "Cao", 50), "Liu has reached a power of 12345!" }, kShown.GetRange(0, 3).ToArray());
        Object.Destroy(kBanner);
    }

    [Fact]
    public void AServerPromptShowsItsTableText()
    {
        m_kRun.Login();
        // The recorder on the message box prefab keeps each box's text after it closes.
        m_kAssets.GiveMessageBoxes();
        // Clears boxes left from login or earlier tests, so only this test's prompts are counted.
        PanelAssets.CloseMessages();

        // Prompt 9999 is expected to show nothing, so only 9501's text should appear.
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(sanguoprotocol.EventType.EVENTTYPE_PROMPT, new int[] { 9999 }, new string[0]));
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(sanguoprotocol.EventType.EVENTTYPE_PROMPT, new int[] { 9501 }, new string[0]));
        Assert.True(m_kRun.RunUntil(delegate() { return PanelAssets.Messages().Count > 0; }));

        Assert.Equal(new string[] { "The city gates close at midnight." }, PanelAssets.Messages().ToArray());
        PanelAssets.CloseMessages();
    }

    [Fact]
    public void TheAnnouncementScreenShowsTheAnnouncementOfTheWeb()
    {
        m_kRun.Login();
        Assert.Equal("Local game server stand-in.", Game.Instance().AnnouncementContent);
        m_kAssets.Give<UIAnn>("UI/UI_ANN_Prefab");

        // the login screen shows it; in the city its button has no login screen to go back to
        UIAnn kAnn = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Ann).GetComponent<UIAnn>();
        Assert.True(m_kRun.RunUntil(delegate() { return kAnn.m_kLabel.text == "Local game server stand-in."; }));
        UIEventListener.Get(kAnn.m_kConfirm).onClick(kAnn.m_kConfirm);
        Assert.True(Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_Ann));

        // Closed here so the next test does not find the screen open.
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Ann);
    }
}
