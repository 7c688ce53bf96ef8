using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 4: chat, its channels and the sensitive-word filter (SYSChat, SYSSensitiveWord).
/// </summary>
[Collection("Game")]
public class ChatTests
{
    GameRun m_kRun;

    public ChatTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    static ChatRecords Channel(EChatMsgType eType, int nId)
    {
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
        return Channel(EChatMsgType.Chat_World, (int)EChatMsgType.Chat_World);
    }

    static sanguoprotocol.ChatMsg Said(EChatMsgType eType, int nFrom, string strFrom, string strText)
    {
        sanguoprotocol.ChatMsg kChat = new sanguoprotocol.ChatMsg();
        kChat.iChatType = (int)eType;
        kChat.iSrcID = nFrom;
        kChat.strSrcName = strFrom;
        kChat.strContent = strText;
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
        int nSent = m_kRun.ReceivedCount(ProtocolType.CHAT_MSG);
        Singleton<SYSChat>.Instance().SendMsg((int)eType, string.Empty, nTarget, strText, new List<ChatItem>(), strItemName);
        m_kRun.RunUntil(delegate() { return m_kRun.ReceivedCount(ProtocolType.CHAT_MSG) > nSent; }, 2f);
        List<sanguoprotocol.ChatMsg> kSent = m_kRun.Received<sanguoprotocol.ChatMsg>(ProtocolType.CHAT_MSG);
        return kSent.GetRange(nSent, kSent.Count - nSent);
    }

    [Fact]
    public void AWorldMessageGoesOutComesBackAndIsShown()
    {
        StartData.Login(m_kRun);
        SYSChat kChat = Singleton<SYSChat>.Instance();
        kChat.SetLastWorldChatTime(0);
        int nWorld = World().msgList.Count;

        sanguoprotocol.ChatMsg kSent = Send(EChatMsgType.Chat_World, 0, "Hello all", string.Empty)[0];

        Assert.Equal((int)EChatMsgType.Chat_World, kSent.iChatType);
        Assert.Equal(10001, kSent.iSrcID);
        Assert.Equal("Tester", kSent.strSrcName);
        Assert.Equal("Hello all", kSent.strContent);
        // the head shown beside it is the card the player shows (guid 1, Zhao Yun)
        Assert.Equal(1, kSent.iHeadCardID);
        Assert.True(m_kRun.RunUntil(delegate() { return World().msgList.Count == nWorld + 1; }));
        sanguoprotocol.ChatMsg kShown = kChat.GetMainChatMsg()[kChat.GetMainChatMsg().Count - 1].m_extraInfo;
        Assert.Equal("[73ff72][World][-][f3c600]Tester:[-]Hello all", kChat.FormatMsg(kShown));
        // speaking in the world starts the cooldown
        Assert.InRange(kChat.GetChatCD(), 1, 21);
        kChat.SetLastWorldChatTime(0);
    }

    [Fact]
    public void SensitiveWordsAreMaskedButTheLinkedItemsNameIsNot()
    {
        StartData.Login(m_kRun);

        Assert.True(Singleton<SYSSensitiveWord>.Instance().CheckSensitiveWord("BadWord"));

        // the linked item's name is taken out before the filter and put in front after it
        sanguoprotocol.ChatMsg kSent = Send(EChatMsgType.Chat_Guild, 0, "my [Badword Blade] beats your BadWord", "[Badword Blade]")[0];

        Assert.Equal("[Badword Blade]my  beats your *******", kSent.strContent);
        Assert.Equal("all clean", Send(EChatMsgType.Chat_Guild, 0, "all clean", string.Empty)[0].strContent);
    }
}
