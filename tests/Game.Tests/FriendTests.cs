/*
 * Drives the game's friend systems end to end through the shared GameRun. Each test logs in,
 * pushes server messages with m_kRun.Server.Push or SDK answers with SdkAnswers, then runs frames
 * with RunUntil until the game's state or its message boxes show the effect. Login returns at once
 * when the player is already in the city, so the game state carries over from test to test. For
 * that reason a test that changes a singleton (friend list, request notices, LINE flag, last
 * battle ally, open screens) sets it back before ending. Outgoing requests are found by counting
 * the server's received messages of a type before the action and indexing from that count
 * afterwards.
 */
using System;
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Xunit;

/// <summary>
/// Friends (SYSFriendSystem, as the friends screen calls it) and the platform friend lists
/// (SYSFriendSystemKK, SYSFriendSystem_Line, answered through SdkCallback as the SDK answers).
/// </summary>
[Collection("Game")]
public class FriendTests : IDisposable
{
    /// <summary>
    /// The collection's single run, handed in by xUnit's fixture injection; the game state it holds
    /// is what earlier tests left behind.
    /// </summary>
    GameRun m_kRun;
    /// <summary>
    /// A new instance comes with each test, and Dispose releases it after that test, so assets
    /// given here are tied to one test.
    /// </summary>
    GivenAssets m_kAssets = new GivenAssets();

    public FriendTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    public void Dispose()
    {
        m_kAssets.Dispose();
    }

    /// <summary>
    /// Handlers read intparam and strparam by position, so the arrays must follow the order each
    /// event type expects.
    /// </summary>
    static GameEvent Event(int nType, int[] kInts, string[] kStrings)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.eventtype = nType;
        kEvent.intparam.AddRange(kInts);
        kEvent.strparam.AddRange(kStrings);
        return kEvent;
    }

    /// <summary>
    /// Sets only the id, name and card id; every other field of the entry keeps its default.
    /// </summary>
    static FriendData Friend(int nId, string strName, int nCard)
    {
        FriendData kFriend = new FriendData();
        kFriend.iPlayerID = nId;
        kFriend.strName = strName;
        kFriend.iCardID = nCard;
        return kFriend;
    }

    /// <summary>
    /// The server sends the friend list; an empty one with the start's values puts it back.
    /// </summary>
    void SendFriends(int nLimit, params FriendData[] kFriends)
    {
        FriendAesst kAsset = new FriendAesst();
        kAsset.kFriendAesst.AddRange(kFriends);
        kAsset.iFriendLimit = nLimit;
        // The flag is read before the push so that the wait below ends only once this asset has
        // been stored; an earlier change cannot end it. Example: flag 3 before, so the loop runs
        // until the flag is no longer 3.
        int nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_FriendAsset);
        m_kRun.Server.Push((int)ProtocolType.SC_FRIEND_ASSET, kAsset);
        // If the answer is never stored, the test fails here and not at some later, less clear
        // assertion.
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_FriendAsset) != nDirty; }));
    }

    static FriendAesst Friends()
    {
        // Read fresh on each call, so it always gives the asset of the latest SC_FRIEND_ASSET that
        // was stored.
        return PlayerData.Instance().GetDataObject<FriendAesst>(DataTypeIndex.DTI_FriendAsset);
    }

    [Fact]
    public void AFriendIsAddedAndRemovedThroughTheServer()
    {
        m_kRun.Login();
        m_kAssets.GiveMessageBoxes();
        PanelAssets.CloseMessages();
        SYSFriendSystem kFriends = Singleton<SYSFriendSystem>.Instance();
        // Received lists every message of the run, oldest first, so index nAsked will be the
        // request this test sends.
        int nAsked = m_kRun.ReceivedCount(ProtocolType.CS_FRIEND_REQ);

        // the friends screen's add button, with the id typed in
        kFriends.ReqAddByFriendID(20001);

        // The request carries only the id. The name checked below can only come from the server's
        // answer, and waiting on IsFriend means that answer has been stored.
        Assert.True(m_kRun.RunUntil(delegate() { return kFriends.IsFriend(20001); }));
        Assert.Equal(new int[] { 20001 }, m_kRun.Received<GameEvent>(ProtocolType.CS_FRIEND_REQ)[nAsked].intparam.ToArray());
        Assert.Equal("Liu", kFriends.GetFriend(20001).strName);
        Assert.True(m_kRun.RunUntil(delegate() { return PanelAssets.Messages().Contains(string.Format(ConstString.FriendAddSuccess, "Liu")); }));
        // The exact array also checks the order (the sent notice, then the success text) and that
        // nothing else was shown.
        Assert.Equal(new string[] { ConstString.SendFriendReq, "Liu is now your friend." }, PanelAssets.Messages().ToArray());
        PanelAssets.CloseMessages();

        // Same counting as for the add: index nRemoved will be this test's removal request.
        int nRemoved = m_kRun.ReceivedCount(ProtocolType.CS_FRIEND_REMOVE);
        kFriends.ReqDeleteFriend(20001);
        Assert.True(m_kRun.RunUntil(delegate() { return !kFriends.IsFriend(20001); }));
        Assert.Equal(new int[] { 20001 }, m_kRun.Received<GameEvent>(ProtocolType.CS_FRIEND_REMOVE)[nRemoved].intparam.ToArray());
        Assert.True(m_kRun.RunUntil(delegate() { return PanelAssets.Messages().Contains(ConstString.FriendDelete); }));
        PanelAssets.CloseMessages();
    }

    [Fact]
    public void AGiftToAFriendTakesItsPointsOrSaysWhyNot()
    {
        m_kRun.Login();
        m_kAssets.GiveMessageBoxes();
        PanelAssets.CloseMessages();
        SendFriends(20, Friend(20001, "Liu", 2));

        // result, own friend points, the friend, the friend's gifts received
        foreach (int nResult in new int[] { 0, 2, 3, 4, 9 })
        {
            // Every answer carries 999 own points. Since the points are still 0 afterwards, none
            // of these answers stored them.
            m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(sanguoprotocol.GameEventType.SendFriendGift_Rsp, new int[] { nResult, 999, 20001, 9 }, new string[0]));
        }
        // an answer short of its four values is no answer
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(sanguoprotocol.GameEventType.SendFriendGift_Rsp, new int[] { 1, 999 }, new string[0]));
        // Six answers in all, counting the short one below, yet exactly four messages are
        // expected.
        Assert.True(m_kRun.RunUntil(delegate() { return PanelAssets.Messages().Count == 4; }));
        // Extra frames after the count reaches four give any late message time to appear, so the
        // exact-array check below would catch it.
        m_kRun.Frames(5);
        Assert.Equal(new string[] { ConstString.FriendGiftSendFail, ConstString.UI_Friend_NotOnLine, ConstString.UI_Friend_NotFriend, ConstString.UI_Friend_NoFriendValue }, PanelAssets.Messages().ToArray());
        Assert.Equal(0, Friends().iFriendValue);
        PanelAssets.CloseMessages();

        // the friends screen's gift button
        Singleton<SYSFriendSystem>.Instance().ReqGiveJunLin(20001);
        // The points and the received-gift count come from the server's answer to this real
        // request, and they arrive together with the success message.
        Assert.True(m_kRun.RunUntil(delegate() { return Friends().iFriendValue == 140; }));
        Assert.Equal(1, Singleton<SYSFriendSystem>.Instance().GetFriend(20001).iReciveGiftCount);
        Assert.True(m_kRun.RunUntil(delegate() { return PanelAssets.Messages().Contains(ConstString.FriendGiftSendSuccess); }));

        PanelAssets.CloseMessages();
        // Puts the friend list back to the start's values, empty with limit 20.
        SendFriends(20);
    }

    [Fact]
    public void AnAddThatFailsSaysWhy()
    {
        m_kRun.Login();
        m_kAssets.GiveMessageBoxes();
        PanelAssets.CloseMessages();

        // Pushed in order, so the three texts of the assertion match results 1, 2 and 3 in turn.
        foreach (int nResult in new int[] { 1, 2, 3 })
        {
            m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(sanguoprotocol.GameEventType.AddFriend_Ok_Pull, new int[] { nResult }, new string[0]));
        }
        // added, but the name is missing: nothing to say
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(sanguoprotocol.GameEventType.AddFriend_Ok_Pull, new int[] { 0 }, new string[0]));
        // This answer has no parameters and still shows FriendDelete. Because it is pushed last,
        // waiting for its message means every earlier answer has been handled.
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(sanguoprotocol.GameEventType.RemoveFriend_Rsp, new int[0], new string[0]));
        Assert.True(m_kRun.RunUntil(delegate() { return PanelAssets.Messages().Contains(ConstString.FriendDelete); }));

        Assert.Equal(new string[] { ConstString.UI_Friend_IsFriend, ConstString.UI_Friend_TargetFriendFull, ConstString.UI_FRIEND_MyFriendFull, ConstString.FriendDelete }, PanelAssets.Messages().ToArray());
        PanelAssets.CloseMessages();
    }

    [Fact]
    public void WhoCanBeAddedDependsOnTheFriendListAndItsLimit()
    {
        m_kRun.Login();
        SYSFriendSystem kFriends = Singleton<SYSFriendSystem>.Instance();
        SendFriends(2, Friend(20001, "Liu", 2));

        // An empty string means the id may be added. 20001 is already on the list and gets
        // MemberMsg07, while 10001 gets MemberMsg03.
        Assert.Equal(ConstString.UI_Guild_MemberMsg03, kFriends.CheckFriend(10001));
        Assert.Equal(ConstString.UI_Guild_MemberMsg07, kFriends.CheckFriend(20001));
        Assert.Equal(string.Empty, kFriends.CheckFriend(20002));

        // Two friends against a limit of 2 leave the list full, so an id not on it now gets
        // MemberMsg08 and no longer the empty string.
        SendFriends(2, Friend(20001, "Liu", 2), Friend(20003, "Zhang", 3));
        Assert.Equal(ConstString.UI_Guild_MemberMsg08, kFriends.CheckFriend(20002));
        Assert.True(kFriends.IsFriend(20003));

        // After an empty send, 20001 is gone, which shows each send replaces the list and doesn't
        // merge into it.
        SendFriends(20);
        Assert.False(kFriends.IsFriend(20001));
    }

    [Fact]
    public void WhatOtherPlayersDoReachThePlayer()
    {
        m_kRun.Login();
        m_kAssets.GiveMessageBoxes();
        PanelAssets.CloseMessages();
        SYSFriendSystem kFriends = Singleton<SYSFriendSystem>.Instance();
        SendFriends(20, Friend(20001, "Liu", 2));

        // a request waits its turn
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(sanguoprotocol.GameEventType.AddFriend_Push, new int[] { 20004 }, new string[] { "Sun" }));
        // points: from a friend, and from nobody in particular
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(sanguoprotocol.GameEventType.FriendValueAdd_Push, new int[] { 5 }, new string[] { "Liu" }));
        // With an empty name the text without a name is used, taking only the points (7).
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(sanguoprotocol.GameEventType.FriendValueAdd_Push, new int[] { 7 }, new string[] { string.Empty }));
        // a gift is told each time, the same one twice too
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(sanguoprotocol.GameEventType.ReciveFriendGift_Push, new int[] { 20001 }, new string[] { "Liu" }));
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(sanguoprotocol.GameEventType.ReciveFriendGift_Push, new int[] { 20001 }, new string[] { "Liu" }));
        // Four messages: the two point pushes and the two gifts. The add request shows no box
        // here; it is queued in m_kReqNoticeList instead.
        Assert.True(m_kRun.RunUntil(delegate() { return PanelAssets.Messages().Count == 4; }));

        // New requests go to the end of the list, so the last entry is the one pushed above.
        ReqFriendNoticData kRequest = kFriends.m_kReqNoticeList[kFriends.m_kReqNoticeList.Count - 1];
        Assert.Equal(20004, kRequest.m_iPlayerID);
        Assert.Equal("Sun", kRequest.m_strName);
        string strGift = string.Format(ConstString.FriendReciveGift, "Liu", 20001);
        Assert.Equal(new string[] { string.Format(ConstString.FriendAddValue, "Liu", 5), string.Format(ConstString.UI_GetFriendValue, 7), strGift, strGift }, PanelAssets.Messages().ToArray());

        // Cleared so that a main screen opened by a later test does not ask about this request.
        kFriends.m_kReqNoticeList.Clear();
        PanelAssets.CloseMessages();
        SendFriends(20);
    }

    [Fact]
    public void AFriendRequestIsAskedOnTheMainScreenAndTheAnswerSent()
    {
        m_kRun.Login();
        m_kAssets.Give<UIMessageBoxConfirm>("UI/UI_MessageBox_Confirm_Prefab");
        SYSFriendSystem kFriends = Singleton<SYSFriendSystem>.Instance();
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(sanguoprotocol.GameEventType.AddFriend_Push, new int[] { 20005 }, new string[] { "Ma" }));
        // The request must be queued before the main screen opens, because the screen asks about
        // queued requests.
        Assert.True(m_kRun.RunUntil(delegate() { return kFriends.m_kReqNoticeList.Count > 0; }));

        // back on the main screen the request is asked, and a yes is sent for that player
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_MAIN);
        try
        {
            UIMessageBoxConfirm kAsk = null;
            // The wait for the box is capped at five seconds instead of the default twenty.
            Assert.True(m_kRun.RunUntil(delegate() { return (kAsk = UnityEngine.Object.FindObjectOfType<UIMessageBoxConfirm>()) != null; }, 5f));
            Assert.Equal(string.Format(ConstString.FriendAdd, "Ma"), kAsk.m_message.text);
            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_FRIEND_CONFIRM);
            m_kRun.Frames(1);
            // Calls the listener's onClick delegate directly, as a click on the confirm button
            // would.
            UIEventListener.Get(kAsk.m_confirmBtn).onClick(kAsk.m_confirmBtn);

            Assert.True(m_kRun.RunUntil(delegate() { return m_kRun.ReceivedCount(ProtocolType.CS_FRIEND_CONFIRM) > nSent; }));
            Assert.Equal(new int[] { 20005 }, m_kRun.Received<GameEvent>(ProtocolType.CS_FRIEND_CONFIRM)[nSent].intparam.ToArray());
            // Answering takes the request off the list as well as sending the confirmation for
            // 20005.
            Assert.Empty(kFriends.m_kReqNoticeList);
        }
        finally
        {
            // Runs even when an assertion fails, because later tests share the notice list and the
            // screen stack.
            kFriends.m_kReqNoticeList.Clear();
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_MAIN);
        }
    }

    [Fact]
    public void TheLastBattleAllysCardIsTakenFromTheStrangerList()
    {
        m_kRun.Login();
        SYSFriendSystem kFriends = Singleton<SYSFriendSystem>.Instance();
        FriendReqList kStrangers = new FriendReqList();
        kStrangers.kFriendReqList.Add(Friend(20002, "Ma", 3));
        kStrangers.kFriendReqList.Add(Friend(20003, "Huang", 1));
        int nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_StrangerSkill);
        // The stranger list arrives on its own message type and is stored under DTI_StrangerSkill,
        // hence its own dirty-flag wait.
        m_kRun.Server.Push((int)ProtocolType.SC_STRANGER_SKILL, kStrangers);
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_StrangerSkill) != nDirty; }));

        kFriends.SetLastBattleFriendID(20003);
        // The card id is looked up in the stranger list: 20003 was given card 1, and an id missing
        // from the list (20009) gives -1.
        Assert.Equal(1, kFriends.GettLastBattleFriendCardID());
        Assert.Equal(20003, kFriends.GetLastBattleFriendID());
        kFriends.SetLastBattleFriendID(20009);
        Assert.Equal(-1, kFriends.GettLastBattleFriendCardID());

        // Put back to 0 for the tests that follow.
        kFriends.SetLastBattleFriendID(0);
    }

    /// <summary>
    /// An answer of the SDK: the outer object with the code, the inner one as a string.
    /// </summary>
    static void SdkAnswers(string strMethod, int nCode, string strData)
    {
        // The SDK's shape: data is a JSON string inside the outer object, not a nested object, so
        // ToJson escapes it as a string.
        LitJson.JsonData kOuter = new LitJson.JsonData();
        kOuter["code"] = nCode;
        kOuter["data"] = strData;
        // Delivery goes through the SdkCallback object in the scene by SendMessage with the method
        // name; without that object, nothing is delivered.
        PlatformSdk.SendToGame(strMethod, kOuter.ToJson());
    }

    /// <summary>
    /// Two app friends, L1 "Guan" and L2 "Zhou", with no cooldowns and a daily total of 5; two
    /// tests feed it as a LINE answer.
    /// </summary>
    const string LINE_FRIENDS = "{\"msg\":\"\",\"day_receive_rate_description\":\"1/5\",\"day_received_num\":1,\"day_total_receive_num\":5,\"has_more_data\":false,"
        + "\"app_friends\":[{\"seltenor_id\":\"s1\",\"line_id\":\"L1\",\"line_name\":\"Guan\",\"line_profile_url\":\"\",\"receive_cooldown\":0,\"send_cooldown\":0},"
        + "{\"seltenor_id\":\"s2\",\"line_id\":\"L2\",\"line_name\":\"Zhou\",\"line_profile_url\":\"\",\"receive_cooldown\":0,\"send_cooldown\":0}]}";

    [Fact]
    public void ThePlatformFriendListsAreOffOnThisDevicesChannel()
    {
        m_kRun.Login();
        SYSFriendSystem_Line kLine = Singleton<SYSFriendSystem_Line>.Instance();
        SYSFriendSystemKK kKakao = Singleton<SYSFriendSystemKK>.Instance();
        // Dirty counters and counts are taken before the calls, so any change from the asks or the
        // answers would show in the comparisons below.
        int nLineFriends = kLine.GetFriendInitDirty();
        int nLineCount = kLine.GetFriend().friends.Count;
        int nKakaoFriends = kKakao.nSdkFriendDirty;
        // If the SDK call count is unchanged, neither ask reached the SDK.
        int nCalls = PlatformSdk.Calls.Count;

        // the ranking screens ask, this channel's SDK has no such call
        kLine.GetAppFriends();
        Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlKakaoGetFriends);
        // and an answer that came all the same is not taken
        SdkAnswers("OnSdkGetAppFriends", 0, LINE_FRIENDS);
        SdkAnswers("OnSdkGetFriends", 0, "{\"msg\":\"\",\"appfriends\":[],\"friends\":[],\"giftRankInfo\":[],\"activityInfo\":{\"success_invite_num\":0}}");

        Assert.Equal(nCalls, PlatformSdk.Calls.Count);
        Assert.Equal(nLineFriends, kLine.GetFriendInitDirty());
        Assert.Equal(nLineCount, kLine.GetFriend().friends.Count);
        Assert.Equal(nKakaoFriends, kKakao.nSdkFriendDirty);
        // Never having taken a Kakao friend answer, the ranks are still null.
        Assert.Null(kKakao.GetFriendRanks());
    }

    [Fact]
    public void OnTheLineChannelTheSdksAnswersFillTheFriendLists()
    {
        m_kRun.Login();
        m_kAssets.GiveMessageBoxes();
        PanelAssets.CloseMessages();
        SYSFriendSystem_Line kLine = Singleton<SYSFriendSystem_Line>.Instance();
        // what Init finds on the LINE channel
        kLine.m_bIsLine = true;
        try
        {
            int nInit = kLine.GetFriendInitDirty();
            SdkAnswers("OnSdkGetAppFriends", 0, LINE_FRIENDS);
            // Each answer taken raises the init dirty counter by one, so exactly one rise shows
            // this answer was taken once.
            Assert.Equal(nInit + 1, kLine.GetFriendInitDirty());
            Assert.Equal(new string[] { "L1", "L2" }, new List<string>(kLine.GetFriend().friends.Keys).ToArray());
            Assert.Equal("Guan", kLine.GetFriend().friends["L1"].line_name);
            Assert.Equal(5, kLine.GetFriend().day_total_receive_num);

            // a gift sent: the friend's cooldown as the SDK gives it
            SdkAnswers("OnSdkSendGift", 0, "{\"msg\":\"\",\"friendId\":\"L2\",\"send_cooldown\":3600}");
            // The send cooldown is stored as the SDK gives it, 3600, and the friend's id is marked
            // dirty.
            Assert.Equal(3600, kLine.GetFriend().friends["L2"].send_cooldown);
            Assert.Contains("L2", kLine.GetFriendDirty());

            // an invitable friend's cooldown counts from now
            SdkAnswers("OnSdkGetInvitableFriends", 0, "{\"msg\":\"\",\"has_more_data\":false,\"invitable_friends\":[{\"line_id\":\"L9\",\"line_name\":\"Lu\",\"line_profile_url\":\"\",\"invite_cooldown\":60},{\"line_id\":\"L8\",\"line_name\":\"Yuan\",\"line_profile_url\":\"\",\"invite_cooldown\":0}]}");
            // An invite cooldown of 60 is stored as the timestamp plus 60. Subtracting the current
            // timestamp gives at most 60, and the range allows a few seconds to pass. A cooldown
            // of 0 stays 0.
            Assert.InRange(kLine.GetInvite().friends["L9"].invite_cooldown - CSVUtility.GetTimeStamp(), 50, 60);
            Assert.Equal(0, kLine.GetInvite().friends["L8"].invite_cooldown);

            // a refusal keeps the lists and says its code
            SdkAnswers("OnSdkGetAppFriends", 7, "{\"msg\":\"refused\"}");
            Assert.Equal(2, kLine.GetFriend().friends.Count);
            // One frame lets the refusal's box appear. Messages have not been closed since before
            // the try, so the checks below see the gift answer's message and the refusal's error
            // code (7) side by side.
            m_kRun.Frames(1);
            Assert.Contains(ConstString.UI_KAKAOPROMPT_SENDGIFTSUCC, PanelAssets.Messages());
            Assert.Contains("Error:7", PanelAssets.Messages());
        }
        finally
        {
            // Both lists are emptied with code-0 answers while m_bIsLine is still true. After the
            // flag is turned off, answers are no longer taken (see the test above), so the order
            // matters.
            SdkAnswers("OnSdkGetAppFriends", 0, "{\"msg\":\"\",\"day_receive_rate_description\":\"\",\"day_received_num\":0,\"day_total_receive_num\":0,\"has_more_data\":false,\"app_friends\":[]}");
            SdkAnswers("OnSdkGetInvitableFriends", 0, "{\"msg\":\"\",\"has_more_data\":false,\"invitable_friends\":[]}");
            kLine.m_bIsLine = false;
            PanelAssets.CloseMessages();
        }
    }

    [Fact]
    public void ConfirmingTheOfferAfterABattleWithAStrangersGeneralAsksToBefriendHimById()
    {
        m_kRun.Login();
        m_kAssets.Give<UIMessageBoxConfirm>("UI/UI_MessageBox_Confirm_Prefab");
        m_kAssets.GiveMessageBoxes();
        FriendReqList kStrangers = new FriendReqList();
        kStrangers.kFriendReqList.Add(Friend(20002, "Sun", 2));
        int nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_StrangerSkill);
        // A single stranger; his card id is what the last-battle lookup finds.
        m_kRun.Server.Push((int)ProtocolType.SC_STRANGER_SKILL, kStrangers);
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_StrangerSkill) != nDirty; }));

        // the formation screen's pick of his general for the battle, then back on the main screen
        Singleton<SYSFriendSystem>.Instance().SetLastBattleFriendID(20002);
        // With the last battle ally not on the friend list, opening the main screen offers to
        // befriend him. Confirming sends CS_FRIEND_REQ_PLAYERID with his id.
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_MAIN);
        try
        {
            UIMessageBoxConfirm kAsk = null;
            Assert.True(m_kRun.RunUntil(delegate() { return (kAsk = UnityEngine.Object.FindObjectOfType<UIMessageBoxConfirm>()) != null; }));
            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_FRIEND_REQ_PLAYERID);
            m_kRun.Frames(1);
            UIEventListener.Get(kAsk.m_confirmBtn).onClick(kAsk.m_confirmBtn);

            Assert.True(m_kRun.RunUntil(delegate() { return m_kRun.ReceivedCount(ProtocolType.CS_FRIEND_REQ_PLAYERID) > nSent; }));
            Assert.Equal(new int[] { 20002 }, m_kRun.Received<GameEvent>(ProtocolType.CS_FRIEND_REQ_PLAYERID)[nSent].intparam.ToArray());
            // Only Contains is used here, since earlier boxes of this test are not closed.
            Assert.Contains(ConstString.SendFriendReq, PanelAssets.Messages());
        }
        finally
        {
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_MAIN);
        }
    }

    [Fact]
    public void TheInviteScreenShowsTheInviteDoneOnceTheServerSaysSo()
    {
        m_kRun.Login();
        // The setup adds BoxColliders to both buttons so that the test can read whether the invite
        // button's collider is enabled.
        m_kAssets.Give<UIInvite>("UI/UI_Invite_Prefab", delegate(UIInvite kInvite)
        {
            kInvite.m_kBtnInvite.AddComponent<BoxCollider>();
            kInvite.m_kBtnShare.AddComponent<BoxCollider>();
        });
        // the main screen's invite button
        UIInvite kScreen = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Invite, -1, -1).GetComponent<UIInvite>();
        // what the start says: not invited yet, and no reward
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)GameEvent.EName.GE_SHARE_INVITE, new int[] { 1, 0, 9101 }, new string[0]));
        // The label shows the first integer of the event, 1.
        Assert.True(m_kRun.RunUntil(delegate() { return kScreen.m_kLabelInvite.text == "1"; }));
        // Before the invite is done, the button takes clicks.
        Assert.True(kScreen.m_kBtnInvite.GetComponent<Collider>().enabled);
        int nSent = m_kRun.ReceivedCount(ProtocolType.CS_INVITE_FRIEND);

        // The click sends CS_INVITE_FRIEND. The server's answer then sets the invited state, which
        // the wait below checks.
        UIEventListener.Get(kScreen.m_kBtnInvite).onClick(kScreen.m_kBtnInvite);

        Assert.True(m_kRun.RunUntil(delegate() { return SYSInfoSystem.Instance().GetInvited(); }));
        Assert.Equal(nSent + 1, m_kRun.ReceivedCount(ProtocolType.CS_INVITE_FRIEND));
        // The screen needs two frames to show the new state: the collider disabled and the label
        // changed to SocialInvited.
        m_kRun.Frames(2);
        Assert.False(kScreen.m_kBtnInvite.GetComponent<Collider>().enabled);
        Assert.Equal(ConstString.SocialInvited, kScreen.m_kLabelBtnInvite.text);

        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Invite);
        // Pushing the start's values again after closing the screen clears the invited state for
        // the tests that follow.
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event((int)GameEvent.EName.GE_SHARE_INVITE, new int[] { 1, 0, 0 }, new string[0]));
        Assert.True(m_kRun.RunUntil(delegate() { return !SYSInfoSystem.Instance().GetInvited(); }));
    }
}
