/*
 * Tests SYSChat and SYSSensitiveWord through the shared GameRun. Messages are sent either through
 * SYSChat.SendMsg or by pressing the chat screen's send button, and the CHAT_MSG requests the fake
 * server records are read back. Server messages and game events are pushed in to check channels,
 * the main screen's message list, formatting and refusal notices. Each test instance has its own
 * GivenAssets for the prefabs the screens need, which xUnit disposes after the test. Tests that
 * change the world cooldown or the reserved data set them back at their end.
 */
using System;
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

/// <summary>
/// Chat, its channels and the sensitive-word filter (SYSChat, SYSSensitiveWord).
/// </summary>
[Collection("Game")]
public class ChatTests : IDisposable
{
    GameRun m_kRun;
    /// <summary>
    /// Prefabs given during a test are held here until Dispose.
    /// </summary>
    GivenAssets m_kAssets = new GivenAssets();

    public ChatTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    public void Dispose()
    {
        // xUnit calls this after each test, which ends the prefabs the test gave.
        m_kAssets.Dispose();
    }

    static ChatRecords Channel(EChatMsgType eType, int nId)
    {
        // A linear search over the channels by type and id; it returns null when none matches.
        foreach (ChatRecords kRecord in Singleton<SYSChat>.Instance().GetChatRecords())
        {
            if (kRecord.channelType == (int)eType && kRecord.channelID == nId)
            {
                return kRecord;
            }
        }
        return null;
    }

    static ChatRecords World()
    {
        // The fixed world channel uses its own type value as its id.
        return Channel(EChatMsgType.Chat_World, (int)EChatMsgType.Chat_World);
    }

    static sanguoprotocol.ChatMsg Said(EChatMsgType eType, int nFrom, string strFrom, string strText)
    {
        sanguoprotocol.ChatMsg kChat = new sanguoprotocol.ChatMsg();
        kChat.iChatType = (int)eType;
        kChat.iSrcID = nFrom;
        kChat.strSrcName = strFrom;
        kChat.strContent = strText;
        // The target is the logged-in player, so the message reads as one sent to this client.
        kChat.iTargetID = (int)PlayerData.Instance().GetPlayerID();
        kChat.strTargetName = PlayerData.Instance().GetPlayerName();
        return kChat;
    }

    /// <summary>
    /// Sends what the chat screen's send button sends (no card or weapon with it), and waits
    /// for it to reach the server.
    /// </summary>
    List<sanguoprotocol.ChatMsg> Send(EChatMsgType eType, int nTarget, string strText, string strItemName)
    {
        return Send(eType, nTarget, strText, strItemName, 2f);
    }

    /// <summary>
    /// RunUntil's result is not checked, so a refused message gives an empty list rather than
    /// failing here. fWait bounds how long that takes.
    /// </summary>
    List<sanguoprotocol.ChatMsg> Send(EChatMsgType eType, int nTarget, string strText, string strItemName, float fWait)
    {
        // Counting first means only the requests sent by this call are returned.
        int nSent = m_kRun.ReceivedCount(ProtocolType.CHAT_MSG);
        Singleton<SYSChat>.Instance().SendMsg((int)eType, string.Empty, nTarget, strText, new List<ChatItem>(), strItemName);
        m_kRun.RunUntil(delegate() { return m_kRun.ReceivedCount(ProtocolType.CHAT_MSG) > nSent; }, fWait);
        List<sanguoprotocol.ChatMsg> kSent = m_kRun.Received<sanguoprotocol.ChatMsg>(ProtocolType.CHAT_MSG);
        return kSent.GetRange(nSent, kSent.Count - nSent);
    }

    [Fact]
    public void AWorldMessageGoesOutComesBackAndIsShown()
    {
        m_kRun.Login();
        SYSChat kChat = Singleton<SYSChat>.Instance();
        kChat.SetLastWorldChatTime(0);

        sanguoprotocol.ChatMsg kSent = Send(EChatMsgType.Chat_World, 0, "Hello all", string.Empty)[0];

        Assert.Equal((int)EChatMsgType.Chat_World, kSent.iChatType);
        Assert.Equal(10001, kSent.iSrcID);
        Assert.Equal("Tester", kSent.strSrcName);
        Assert.Equal("Hello all", kSent.strContent);
        // the head shown beside it is the card the player shows (guid 1, Zhao Yun)
        Assert.Equal(1, kSent.iHeadCardID);
        // The server's echo is waited for, so the message has reached the channel before it is
        // read back.
        Assert.True(m_kRun.RunUntil(delegate() { return World().msgList[World().msgList.Count - 1].m_extraInfo.strContent == "Hello all"; }));
        sanguoprotocol.ChatMsg kShown = kChat.GetMainChatMsg()[kChat.GetMainChatMsg().Count - 1].m_extraInfo;
        // The world tag and the sender's name, each in its own color, come before the text.
        Assert.Equal("[73ff72][World][-][f3c600]Tester:[-]Hello all", kChat.FormatMsg(kShown));
        // speaking in the world starts the cooldown
        Assert.InRange(kChat.GetChatCD(), 1, 21);
        // The cooldown is cleared, so the next test can speak in the world.
        kChat.SetLastWorldChatTime(0);
    }

    [Fact]
    public void SensitiveWordsAreMaskedButTheLinkedItemsNameIsNot()
    {
        m_kRun.Login();

        Assert.True(Singleton<SYSSensitiveWord>.Instance().CheckSensitiveWord("BadWord"));

        // the linked item's name is taken out before the filter and put in front after it
        sanguoprotocol.ChatMsg kSent = Send(EChatMsgType.Chat_Guild, 0, "my [Badword Blade] beats your BadWord", "[Badword Blade]")[0];

        // The item's name was moved to the front, which leaves a double space where it stood.
        // BadWord has seven letters and becomes seven asterisks. The item's "Badword" is not
        // masked.
        Assert.Equal("[Badword Blade]my  beats your *******", kSent.strContent);
        Assert.Equal("all clean", Send(EChatMsgType.Chat_Guild, 0, "all clean", string.Empty)[0].strContent);
    }

    [Fact]
    public void TheWorldCooldownHoldsBackOnlyWorldAndCountryMessages()
    {
        m_kRun.Login();
        SYSChat kChat = Singleton<SYSChat>.Instance();
        kChat.SetLastWorldChatTime(0);

        Assert.Single(Send(EChatMsgType.Chat_World, 0, "first", string.Empty));
        m_kRun.Frames(1);
        // Refusals give up after 0.3 rather than waiting the full 2.
        Assert.Empty(Send(EChatMsgType.Chat_World, 0, "second", string.Empty, 0.3f));
        Assert.Empty(Send(EChatMsgType.Chat_CupCountry, 0, "third", string.Empty, 0.3f));
        // Guild messages ignore the world cooldown.
        Assert.Equal("fourth", Send(EChatMsgType.Chat_Guild, 0, "fourth", string.Empty)[0].strContent);

        // 21 seconds after the last world message the cooldown is over
        kChat.SetLastWorldChatTime(UT_TimeSystem.Instance().GetServerTime() - 22);
        m_kRun.Frames(1);
        Assert.Equal(0, kChat.GetChatCD());
        // With the cooldown over, a world message goes out again.
        Assert.Equal("fifth", Send(EChatMsgType.Chat_World, 0, "fifth", string.Empty)[0].strContent);
        // its echo waited for (the server's answers come back in order), so that none comes into
        // the next test's chat
        Assert.True(m_kRun.RunUntil(delegate() { return World().msgList.Count > 0 && World().msgList[World().msgList.Count - 1].m_extraInfo.strContent == "fifth"; }));
        kChat.SetLastWorldChatTime(0);
    }

    [Fact]
    public void WhispersOpenOnePrivateChannelPerPlayerUpToTheChannelLimit()
    {
        m_kRun.Login();
        SYSChat kChat = Singleton<SYSChat>.Instance();

        // the first whisper from a player opens an unread channel with it
        m_kRun.Server.Push((int)ProtocolType.CHAT_MSG, Said(EChatMsgType.Chat_Whisper, 20001, "Liu", "psst"));
        Assert.True(m_kRun.RunUntil(delegate() { return Channel(EChatMsgType.Chat_Whisper, 20001) != null; }));
        ChatRecords kLiu = Channel(EChatMsgType.Chat_Whisper, 20001);
        Assert.Equal("Liu", kLiu.channelName);
        Assert.False(kLiu.beRead);
        // An unread channel leaves the message state false.
        Assert.False(kChat.GetMsgState());
        Assert.Equal("Liu whispers: psst", kChat.FormatMsg(kLiu.msgList[0].m_extraInfo));
        // (a channel's first message opens it and is not put on the main screen)
        Assert.DoesNotContain(kChat.GetMainChatMsg(), delegate(ChatMessage kMsg) { return kMsg.m_extraInfo.strContent == "psst"; });

        // the next goes to the same channel, and to the main screen
        m_kRun.Server.Push((int)ProtocolType.CHAT_MSG, Said(EChatMsgType.Chat_Whisper, 20001, "Liu", "are you there"));
        Assert.True(m_kRun.RunUntil(delegate() { return kLiu.msgList.Count == 2; }));
        Assert.Equal("are you there", kChat.GetMainChatMsg()[kChat.GetMainChatMsg().Count - 1].m_extraInfo.strContent);

        // an answer from Liu's channel of the chat screen goes to Liu, by id and name, and the
        // player's own message leaves the channel read
        UIChat kScreen = OpenChat(EChatMsgType.CMT_Friend, 20001);
        try
        {
            Assert.True(Press(kScreen, "here"));
            // The last recorded CHAT_MSG is the one just sent.
            sanguoprotocol.ChatMsg kAnswer = m_kRun.Received<sanguoprotocol.ChatMsg>(ProtocolType.CHAT_MSG)[m_kRun.ReceivedCount(ProtocolType.CHAT_MSG) - 1];
            Assert.Equal(20001, kAnswer.iTargetID);
            Assert.Equal("Liu", kAnswer.strTargetName);
            Assert.True(m_kRun.RunUntil(delegate() { return kLiu.msgList.Count == 3; }));
            // The player's own message marks the channel read.
            Assert.True(kLiu.beRead);
            Assert.True(m_kRun.RunUntil(delegate()
            {
                UIMainChatContentItem[] kLines = kScreen.m_kChatMsgPanel.GetComponentsInChildren<UIMainChatContentItem>();
                return kLines.Length > 0 && kLines[kLines.Length - 1].m_kLabContent.text == "You whisper to Liu: here";
            }));

            // a general picked from the card list goes with the next one, read back as he is named
            m_kAssets.Give<UICardSelect>("UI/UI_CARD_SELECT_LIST_Prefab");
            UIEventListener.Get(kScreen.m_kBtnWarriors).onClick(kScreen.m_kBtnWarriors);
            UICardSelect kSelect = Object.FindObjectOfType<UICardSelect>();
            m_kRun.Frames(1);
            // The first card in the picker's grid is clicked, then the picker's confirm.
            GameObject kFirst = kSelect.m_kGrid.transform.GetChild(0).gameObject;
            UIEventListener.Get(kFirst).onClick(kFirst);
            UIEventListener.Get(kSelect.m_kBtnConfirm).onClick(kSelect.m_kBtnConfirm);
            // The picker puts the general's name into the input; the check below reads it back as
            // "[" + name + "]".
            string strLinked = kScreen.m_kWordInput.text;
            Assert.True(Press(kScreen, strLinked + " is here"));
            ChatItem kLinked = m_kRun.Received<sanguoprotocol.ChatMsg>(ProtocolType.CHAT_MSG)[m_kRun.ReceivedCount(ProtocolType.CHAT_MSG) - 1].items[0];
            Assert.Equal((int)EChatItemType.ECIT_Card, kLinked.iType);
            // The item's bytes are read back into a SingleCard with the client's own serializer.
            SingleCard kCard = NetReciever.m_kSerializer.Deserialize(new System.IO.MemoryStream(kLinked.item), null, typeof(SingleCard)) as SingleCard;
            Card kNamed = new Card();
            kNamed.SetCsvId(kCard.cardID);
            kNamed.SetAdvancedLevel(kCard.cardAdvLevel);
            Assert.Equal(strLinked, "[" + kNamed.Name() + "]");
        }
        finally
        {
            // Closing the screen in finally keeps it from staying open into the rest of this test
            // and later ones.
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_CHAT);
        }

        // five fixed channels and at most five private ones
        for (int i = 2; i <= 6; i++)
        {
            m_kRun.Server.Push((int)ProtocolType.CHAT_MSG, Said(EChatMsgType.Chat_Whisper, 20000 + i, "Player" + i, "hello"));
        }
        Assert.True(m_kRun.RunUntil(delegate() { return Channel(EChatMsgType.Chat_Whisper, 20005) != null; }));
        // A few more frames give the sixth whisper time to be handled, so its absence below means
        // it was refused.
        m_kRun.Frames(5);
        Assert.Equal(kChat.GetMaxChannleCount(), kChat.GetChatRecords().Count);
        Assert.Null(Channel(EChatMsgType.Chat_Whisper, 20006));

        // A copy is looped over, because deleting changes the channel list.
        foreach (ChatRecords kRecord in new List<ChatRecords>(kChat.GetChatRecords()))
        {
            kChat.DeletChatRecord(kRecord);
        }
        // Only the five fixed channels stay; deleting does not remove them.
        Assert.Equal(5, kChat.GetChatRecords().Count);
    }

    [Fact]
    public void AChannelKeepsItsLast30MessagesAndTheMainScreenItsLast10()
    {
        m_kRun.Login();
        SYSChat kChat = Singleton<SYSChat>.Instance();
        // This sends m0 to m30, 31 messages, so the channel's cap of 30 drops m0.
        for (int i = 0; i <= 30; i++)
        {
            m_kRun.Server.Push((int)ProtocolType.CHAT_MSG, Said(EChatMsgType.Chat_World, 20010, "Cao", "m" + i));
        }
        // an empty message is no message
        m_kRun.Server.Push((int)ProtocolType.CHAT_MSG, Said(EChatMsgType.Chat_World, 20010, "Cao", string.Empty));
        m_kRun.Server.Push((int)ProtocolType.CHAT_MSG, Said(EChatMsgType.Chat_Guild, 20010, "Cao", "done"));
        // The guild message is pushed last, so waiting for it means every world message before it
        // has been handled.
        ChatRecords kGuild = Channel(EChatMsgType.Chat_Guild, (int)EChatMsgType.Chat_Guild);
        Assert.True(m_kRun.RunUntil(delegate() { return kGuild.msgList.Count > 0 && kGuild.msgList[kGuild.msgList.Count - 1].m_extraInfo.strContent == "done"; }));

        List<ChatMessage> kWorld = World().msgList;
        Assert.Equal(30, kWorld.Count);
        Assert.Equal("m1", kWorld[0].m_extraInfo.strContent);
        Assert.Equal("m30", kWorld[29].m_extraInfo.strContent);
        List<ChatMessage> kMain = kChat.GetMainChatMsg();
        Assert.Equal(10, kMain.Count);
        // The main list holds the last 10 messages that counted: m22 to m30 and then "done". The
        // empty message was not one of them.
        Assert.Equal("m22", kMain[0].m_extraInfo.strContent);
        Assert.Equal("done", kMain[9].m_extraInfo.strContent);
    }

    [Fact]
    public void ChatRefusalsOfTheServerSayWhy()
    {
        m_kRun.Login();
        m_kAssets.GiveMessageBoxes();
        PanelAssets.CloseMessages();
        // Code 1 gives Chat_CD and code 3 gives Chat_WorldUsedOut. Code 99 gives no notice, as the
        // three messages checked below show.
        foreach (int nCode in new int[] { 1, 3, 99 })
        {
            GameEvent kRefusal = new GameEvent();
            kRefusal.eventtype = (int)EGameEvent.GE_WorldChatBanned;
            kRefusal.intparam.Add(nCode);
            m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kRefusal);
        }
        // a ban names its end (seconds since 1970), whatever the code
        GameEvent kBan = new GameEvent();
        kBan.eventtype = (int)EGameEvent.GE_WorldChatBanned;
        kBan.intparam.Add(1);
        kBan.int64param.Add(86400);
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kBan);
        // 86400 seconds is one day after the epoch, shown in local time.
        System.DateTime kEnd = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddDays(1);
        string strBanned = string.Format(ConstString.Chat_Banned, kEnd);
        Assert.True(m_kRun.RunUntil(delegate() { return PanelAssets.Messages().Contains(strBanned); }));

        // The notices come in the order the events were pushed.
        Assert.Equal(new string[] { ConstString.Chat_CD, ConstString.Chat_WorldUsedOut, strBanned }, PanelAssets.Messages().ToArray());
        PanelAssets.CloseMessages();
    }

    [Fact]
    public void ASystemMessageIsWrittenFromItsTableRow()
    {
        m_kRun.Login();
        m_kAssets.GiveTicker();
        // The source id selects the table row. The text holds the row's arguments, separated by
        // "|".
        sanguoprotocol.ChatMsg kSystem = Said(EChatMsgType.Chat_System, 9401, string.Empty, "Liu|Xuchang");
        ChatRecords kChannel = Channel(EChatMsgType.Chat_System, (int)EChatMsgType.Chat_System);
        int nCount = kChannel.msgList.Count;

        m_kRun.Server.Push((int)ProtocolType.CHAT_MSG, kSystem);
        // The channel may already hold 30 messages, in which case its count no longer rises.
        Assert.True(m_kRun.RunUntil(delegate() { return kChannel.msgList.Count == nCount + 1 || kChannel.msgList.Count == 30; }));

        sanguoprotocol.ChatMsg kShown = kChannel.msgList[kChannel.msgList.Count - 1].m_extraInfo;
        Assert.Equal("Liu has taken Xuchang.", kShown.strContent);
        // The system title is added in yellow in front of the text.
        Assert.Equal("[FFFF00][" + ConstString.UI_Chat_Title01 + "][-]Liu has taken Xuchang.", Singleton<SYSChat>.Instance().FormatMsg(kShown));
    }

    void RecordBest(int nBest)
    {
        // Reserved int 0 holds the recorded best power that the world channel checks.
        ReservedAsset kReserved = new ReservedAsset();
        kReserved.reservedint32.Add(nBest);
        m_kRun.Server.Push((int)ProtocolType.SC_RESERVED_ASSET, kReserved);
        // Waits until the client has taken in the value.
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetReservedInt32Value(0) == nBest; }));
    }

    /// <summary>
    /// Opens the chat screen on a channel, as the main screen's chat button (the world) or the
    /// friends screen (a player's id) does.
    /// </summary>
    UIChat OpenChat(EChatMsgType eType, int nParam)
    {
        // The callback fills each chat prefab that is made, giving it a channel item and a content
        // panel with one line template.
        m_kAssets.Give<UIChat>("UI/UI_Chat_Prefab", delegate(UIChat kChat)
        {
            PanelAssets.Fill(kChat.m_kChannelItem.AddComponent<UIChatChannelItem>());
            UIChatContentPanel kLines = kChat.m_kChatMsgPanel.AddComponent<UIChatContentPanel>();
            kLines.m_kItem = ChatLine(kLines.gameObject, null);
            PanelAssets.Fill(kLines);
        });
        // The UI_CHAT screen is shown through the UIManager and its UIChat is taken.
        UIChat kScreen = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_CHAT, false).GetComponent<UIChat>();
        kScreen.SetDefaultChannel(eType, nParam);
        // Two frames let the screen build its channels before it is used.
        m_kRun.Frames(2);
        return kScreen;
    }

    /// <summary>
    /// Types the text into the chat screen and presses its send button; tells whether a message
    /// went to the server.
    /// </summary>
    bool Press(UIChat kScreen, string strText)
    {
        // The count is taken first, so only a message sent by this press counts.
        int nSent = m_kRun.ReceivedCount(ProtocolType.CHAT_MSG);
        kScreen.m_kWordInput.text = strText;
        m_kRun.Frames(1);
        UIEventListener.Get(kScreen.m_kBtnSendTextMsg).onClick(kScreen.m_kBtnSendTextMsg);
        // This returns false when nothing is sent within 0.5, which is how the tests see a
        // refusal.
        return m_kRun.RunUntil(delegate() { return m_kRun.ReceivedCount(ProtocolType.CHAT_MSG) > nSent; }, 0.5f);
    }

    [Fact]
    public void TheChatScreensSendButtonKeepsTheWorldForTheStrongAndAsksForAFewWords()
    {
        m_kRun.Login();
        m_kAssets.GiveMessageBoxes();
        PanelAssets.CloseMessages();
        // The cooldown is cleared, so only the power check and the input checks can refuse the
        // first presses.
        Singleton<SYSChat>.Instance().SetLastWorldChatTime(0);

        // the main screen's chat button
        UIChat kScreen = OpenChat(EChatMsgType.CMT_World, 0);
        try
        {
            // the world is for a recorded power of 4900 and more; the start's player has less
            Assert.False(Press(kScreen, "hello"));
            Assert.Equal(new string[] { ConstString.Chat_DisableWorld }, PanelAssets.Messages().ToArray());
            PanelAssets.CloseMessages();

            RecordBest(5000);
            // Text of spaces only counts as empty.
            Assert.False(Press(kScreen, "   "));
            // 101 characters are refused with the length notice.
            Assert.False(Press(kScreen, new string('a', 101)));
            Assert.Equal(new string[] { ConstString.Chat_EmptyInput, ConstString.Chat_WordNumLimit }, PanelAssets.Messages().ToArray());
            Assert.True(Press(kScreen, "hello\nall"));
            // The newline is taken out before the message is sent.
            Assert.Equal("helloall", m_kRun.Received<sanguoprotocol.ChatMsg>(ProtocolType.CHAT_MSG)[m_kRun.ReceivedCount(ProtocolType.CHAT_MSG) - 1].strContent);
            // the server passes it on, and the channel shows it as its last line
            Assert.True(m_kRun.RunUntil(delegate()
            {
                UIMainChatContentItem[] kLines = kScreen.m_kChatMsgPanel.GetComponentsInChildren<UIMainChatContentItem>();
                return kLines.Length > 0 && kLines[kLines.Length - 1].m_kLabContent.text.EndsWith("Tester:[-]helloall");
            }));
            // and the cooldown holds the next back, without a word
            m_kRun.Frames(1);
            Assert.False(Press(kScreen, "again"));
            // Still the two notices from before: the cooldown refusal added none.
            Assert.Equal(2, PanelAssets.Messages().Count);
        }
        finally
        {
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_CHAT);
            Singleton<SYSChat>.Instance().SetLastWorldChatTime(0);
            // The reserved data from the login are pushed back, so later tests keep the start's
            // lower power.
            PlayerStart.Restore(m_kRun, ProtocolType.SC_RESERVED_ASSET);
        }
    }

    /// <summary>
    /// One line of a chat list (the main screen's strip, the chat screen's channel), with its font.
    /// </summary>
    static UIMainChatContentItem ChatLine(GameObject kParent, UIMainChatPanel kStrip)
    {
        // Each part is found or made as a named child; the line's font is a child of its own.
        UIMainChatContentItem kLine = PanelAssets.Child<UIMainChatContentItem>(kParent, "Line");
        kLine.m_kPanelChat = kStrip;
        kLine.m_kLabContent = PanelAssets.Child<UILabel>(kLine.gameObject, "Content");
        kLine.m_kLabContent.font = PanelAssets.Child<UIFont>(kLine.gameObject, "Font");
        kLine.m_kTexFaceIcon = PanelAssets.Child<UITexture>(kLine.gameObject, "Face");
        kLine.m_kCollider = PanelAssets.Child<BoxCollider>(kLine.gameObject, "Collider");
        return kLine;
    }

    [Fact]
    public void TheMainScreensChatStripShowsTheNewestMessages()
    {
        m_kRun.Login();
        // the strip is a part of the main screen, as the town scene has it, with its font
        GameObject kStrip = new GameObject("MainChat");
        // The object is kept inactive while it is filled. Unity runs Awake only when it is
        // activated, so the components start with their fields already set.
        kStrip.SetActive(false);
        UIMainChatPanel kPanel = kStrip.AddComponent<UIMainChatPanel>();
        kPanel.m_kChatItem = ChatLine(kStrip, kPanel);
        PanelAssets.Fill(kPanel);
        kPanel.m_kPanelConfig.m_kMainPanel = kPanel;
        PanelAssets.Fill(kPanel.m_kPanelConfig);
        kStrip.SetActive(true);
        try
        {
            m_kRun.Server.Push((int)ProtocolType.CHAT_MSG, Said(EChatMsgType.Chat_World, 20030, "Cao", "to the strip"));
            UIMainChatContentItem kNewest = null;
            Assert.True(m_kRun.RunUntil(delegate()
            {
                kNewest = null;
                // The last active item in the list is taken as the newest line.
                foreach (UIMainChatContentItem kItem in kPanel.m_kMainChatContentList)
                {
                    kNewest = kItem.gameObject.activeSelf ? kItem : kNewest;
                }
                return kNewest != null && kNewest.m_kLabContent.text.EndsWith("to the strip");
            }));
            Assert.Equal("[73ff72][World][-][f3c600]Cao:[-]to the strip", kNewest.m_kLabContent.text);
            // The strip shows one active line for each message in the main chat list.
            Assert.Equal(Singleton<SYSChat>.Instance().GetMainChatMsg().Count, System.Array.FindAll(kPanel.m_kMainChatContentList.ToArray(), delegate(UIMainChatContentItem kItem) { return kItem.gameObject.activeSelf; }).Length);

            // a face's key in the text is shown as the face
            m_kRun.Server.Push((int)ProtocolType.CHAT_MSG, Said(EChatMsgType.Chat_World, 20030, "Cao", "a face #02"));
            Assert.True(m_kRun.RunUntil(delegate() { return kPanel.m_kMainChatContentList.Exists(delegate(UIMainChatContentItem kItem) { return kItem.gameObject.activeSelf && kItem.m_kTexFaceIcon.gameObject.activeSelf; }); }));
        }
        finally
        {
            // The strip is not owned by the UIManager, so the test destroys it itself.
            Object.Destroy(kStrip);
        }
    }
}
