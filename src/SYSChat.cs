/*
 * Keeps the client's chat state: a list of channel records (five fixed channels built by Init plus
 * whisper channels added as they appear), the cooldown for world and country chat, and a short
 * queue of recent messages for the main screen. Outgoing text goes from SendMsg through
 * packChatMsg to the network sender. Incoming messages come in through OnChatMsgUpdate, or locally
 * from CreateWelcomeMsg, and DealWithMsg files each into its record, trims it, raises dirty flags
 * and feeds SetNewMainUIMsg. Init must run before any message is handled, because several methods
 * index listChatRecords by channel type. The rest formats messages for NGUI labels and looks up
 * chat faces in the CSVChatFace table.
 */
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;
using System;

/// <summary>
/// 聊天记录
/// </summary>
public class ChatRecords
{
    /// <summary>
    /// Messages of one channel, oldest first; DealWithMsg keeps it at most Max_ChatMsg long by
    /// dropping index 0 before each add.
    /// </summary>
    public List<ChatMessage> msgList;
    /// <summary>
    /// True means nothing unread. DealWithMsg sets it true for channel messages and for whispers
    /// the player sent, and false for whispers received; GetMsgState reads it.
    /// </summary>
    public bool beRead;            //是否要读
    /// <summary>
    /// For fixed channels this equals the channel type; for whisper channels it is the other
    /// player's ID.
    /// </summary>
    public int  channelID;         //聊天通道ID
    public int  channelType;       //聊天通道类型
    public string channelName;     //聊天通道名称 世界频道作为默认为世界 其他为好友名字
    public ChatRecords() { }
}

/// <summary>
/// 聊天信息结构体
/// </summary>
public class ChatMsg
{
    public string m_strMsg;         //聊天记录
    public bool m_bSound;          //是否播放声音
    public int channelType;        //频道
    public ChatMsg() { }
}

/// <summary>
/// 整个国家战场的本国玩家的排名
/// </summary>
public class WorldCupMember
{
    public string name;         //名字
    public int rank;            //排名
    public string state;        //在线状态
    public WorldCupMember() {}
}


/// <summary>
/// Singleton holding every chat channel record; all chat traffic in and out of the client passes
/// through it.
/// </summary>
public class SYSChat : Singleton<SYSChat>
{
    //单条消息：最多字符数
    private const int nMaxCupcountryMsgCount = 1;

    //频道最大数量
    private const int channelMax = 10;

    //消息最大字数
    private const int MaxWordNum = 100;

    //活跃度界面新消息的最大数量
    private const int MaxNewMsgCount = 10;

    //允许保存消息的最大数量
    private const int Max_ChatMsg = 30;

    //发消息CD时间
    private const int Max_ChatCD = 21;
    
    /// <summary>
    /// Public flag; nothing in this class reads or writes it.
    /// </summary>
    public bool m_readyToSend;

    private sanguoSerializer m_kSerializer = new sanguoSerializer();

    private List<long> needEnterRoomIDLst = new List<long>();

    private List<ChatRecords> listChatRecords = new List<ChatRecords>();

    /// <summary>
    /// Ring of at most MaxNewMsgCount recent messages, filled by SetNewMainUIMsg and read through
    /// GetMainChatMsg.
    /// </summary>
    private List<ChatMessage> m_kMainChatMsg = new List<ChatMessage>();     //主界面刷新的消息队列

    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    private sanguoprotocol.ChatMsg m_audioMsgExtra;           //关联语音聊天的文字内容

    /// <summary>
    /// Incremented by Init and ChannelSelectChange each time the current channel is set.
    /// </summary>
    private int channelSelectChangeFlag = 0;                  //通道选择改变的标志

    private int currentChannel = 0;                           //当前选择的频道

    /// <summary>
    /// Server time of the last world or country message sent; zero means no cooldown is running.
    /// </summary>
    private ulong m_nLastWorldChatTime = 0;                   //最后一次世界聊天时间 
    /// <summary>
    /// Seconds-style countdown derived in Update from m_nLastWorldChatTime; SendMsg refuses world
    /// and country messages while it is above zero.
    /// </summary>
    private int m_nCurChatCD = 0;                             //当前CD时间

    public SYSChat() { }

    //系统初始化
    public void Init()
    {
        // Game event 35 is dispatched to OnEventWorldChatBanned, which turns server chat refusals
        // and ban end times into notices.
        MessageDispatcher.Instance().RegeditEventFunc(35, new MessageDispatcher.GameEventFunc(OnEventWorldChatBanned));

        //系统频道
        ChatRecords systemChannel = new ChatRecords();
        systemChannel.beRead = true;
        systemChannel.channelID = (int)EChatMsgType.Chat_System;
        systemChannel.channelType = (int)EChatMsgType.Chat_System;
        systemChannel.msgList = new List<ChatMessage>();
        systemChannel.channelName = ConstString.UI_Chat_Title01;
        // The five fixed records are added in this order; DealWithMsg, CheckMsgCount and
        // ClearGuildChat read listChatRecords[(int)type], so the order must keep each record at
        // the index equal to its type value.
        listChatRecords.Add(systemChannel);

        //世界频道
        ChatRecords allChannel = new ChatRecords();
        allChannel.beRead = true;
        allChannel.channelID = (int)EChatMsgType.Chat_World;
        allChannel.channelType = (int)EChatMsgType.Chat_World;
        allChannel.msgList = new List<ChatMessage>();
        allChannel.channelName = ConstString.UI_Chat_World;
        listChatRecords.Add(allChannel);

        //公会频道
        ChatRecords guildChannel = new ChatRecords();
        guildChannel.beRead = true;
        guildChannel.channelID = (int)EChatMsgType.Chat_Guild;
        guildChannel.channelType = (int)EChatMsgType.Chat_Guild;
        guildChannel.msgList = new List<ChatMessage>();
        guildChannel.channelName = ConstString.UI_Chat_Guild;
        listChatRecords.Add(guildChannel);

        //队伍频道
        ChatRecords teamChannel = new ChatRecords();
        teamChannel.beRead = true;
        teamChannel.channelID = (int)EChatMsgType.Chat_Team;
        teamChannel.channelType = (int)EChatMsgType.Chat_Team;
        teamChannel.msgList = new List<ChatMessage>();
        teamChannel.channelName = ConstString.UI_ChatChannel_Team;
        listChatRecords.Add(teamChannel);

        //国家频道
        ChatRecords cupcountryChannel = new ChatRecords();
        cupcountryChannel.beRead = true;
        cupcountryChannel.channelID = (int)EChatMsgType.Chat_CupCountry;
        cupcountryChannel.channelType = (int)EChatMsgType.Chat_CupCountry;
        cupcountryChannel.msgList = new List<ChatMessage>();
        cupcountryChannel.channelName = ConstString.UI_Cupcuntry;
        listChatRecords.Add(cupcountryChannel);

        //默认打开世界
        currentChannel = allChannel.channelID;
        channelSelectChangeFlag++;
    }

    //系统Update，刷新CD时间
    public void Update()
    {
        if(m_nLastWorldChatTime > 0)
        {
            // Remaining cooldown is Max_ChatCD minus the time since the last send. Example: last
            // send at 1000, server time 1005 gives 21 - 5 = 16; at 1021 or later it reaches 0 or
            // below.
            m_nCurChatCD = Max_ChatCD - (int)(UT_TimeSystem.Instance().GetServerTime() - m_nLastWorldChatTime);
            if( m_nCurChatCD <= 0 )
            {
                // Once the cooldown runs out both values are cleared, so later calls skip the
                // subtraction until the next send.
                m_nLastWorldChatTime = 0;
                m_nCurChatCD = 0;
            }
        }
    }

    //获得世界聊天当前的CD时间
    public int GetChatCD()
    {
        return m_nCurChatCD;
    }

    //设置上一次世界聊天的时间
    public void SetLastWorldChatTime(ulong time)
    {
        m_nLastWorldChatTime = time;
        // Passing 0 cancels the cooldown at once instead of waiting for the next Update.
        if (time == 0)
        {
            m_nCurChatCD = 0;
        }
    }

    //创造登陆时候系统的消息
    bool bWelcomeFlag = false;
    public void CreateWelcomeMsg()
    {
        // The welcome line is produced at most once per instance, even if this is called again.
        if (bWelcomeFlag == true)
            return;

        ChatMessage chatMsg = new ChatMessage();
        chatMsg.m_extraInfo = new sanguoprotocol.ChatMsg();
        chatMsg.m_extraInfo.iChatType = 0;
        chatMsg.m_extraInfo.iChatTime =(long)UT_TimeSystem.Instance().GetServerTime();
        
        // Uses the device's local hour, not server time. Hours 6 through 12 pick notice 09, 13
        // through 19 pick notice 10, and every other hour (20 to 5) picks notice 11.
        int sanguoTime = System.DateTime.Now.Hour;
        string strText = string.Empty;
        if (sanguoTime <= 12 && sanguoTime >= 6)
        {
            strText = ConstString.UI_ChatNotice09;
        }
        else if (sanguoTime <= 19 && sanguoTime > 12)
        {
            strText = ConstString.UI_ChatNotice10;
        }
        else
        {
            strText = ConstString.UI_ChatNotice11;
        }

        chatMsg.m_extraInfo.strContent = strText;
        chatMsg.m_extraInfo.iSrcID = 10000;         //系统发送的消息源ID为10000

        // Goes through the same DealWithMsg path as messages from the server, routed by iChatType
        // 0.
        DealWithMsg(chatMsg);

        bWelcomeFlag = true;
    }

    //收到聊天信息
    public void OnChatMsgUpdate()
    {
        // The latest chat message is taken from PlayerData's shared store; nothing is done if none
        // is there.
        sanguoprotocol.ChatMsg msg = PlayerData.Instance().GetDataObject<sanguoprotocol.ChatMsg>(DataTypeIndex.DTI_ChatMsg);
        if (null == msg)
        {
            return;
        }

        ChatMessage chatMsg = new ChatMessage(msg);
        DealWithMsg(chatMsg);
    }

    //设置系统信息
    public void SendMsg(int type, string targetName, int targetID, string str, List<ChatItem> items = null, string strItemName = "", List<int> paramlist = null)
    {
        // The item name is cut out before the sensitive-word check and put back at the front
        // afterwards, so it is never filtered. Example: str "hi [Sword]" with strItemName
        // "[Sword]" is checked as "hi " and sent as "[Sword]hi ".
        string processedString = str;
        if (strItemName != string.Empty)
        {
            processedString = processedString.Replace(strItemName, string.Empty);
        }

        if (Singleton<SYSSensitiveWord>.Instance().CheckSensitiveWord(processedString))
        {
            Singleton<SYSSensitiveWord>.Instance().FilterSensitiveWord(ref processedString);
        }
        processedString = strItemName + processedString;

        // Cooldown only blocks world and country messages; guild, team and whisper messages are
        // sent regardless of it.
        if (m_nCurChatCD > 0)
        {
            if (type == (int)EChatMsgType.Chat_World || type == (int)EChatMsgType.Chat_CupCountry)
            {
                return;
            }
        }

        sanguoprotocol.ChatMsg kChat = packChatMsg(type, targetName, targetID, items, processedString, paramlist);
        // packChatMsg returns null when no head card can be chosen; the message is then dropped
        // and the cooldown is left untouched.
        if (null == kChat)
        {
            return;
        }

        if (type == (int)EChatMsgType.Chat_World || type == (int)EChatMsgType.Chat_CupCountry)
        {
            // The cooldown starts only after the message has been built, just before sending.
            SetLastWorldChatTime(UT_TimeSystem.Instance().GetServerTime());
        }

        Game.Instance().GetNetMsgSender().Send(kChat, ProtocolType.CHAT_MSG);
    }

    //打包一条消息
    private sanguoprotocol.ChatMsg packChatMsg(int type, string targetName, int targetID, List<ChatItem> kItemlist = null, string str = "", List<int> paramlist = null)
    {
        sanguoprotocol.ChatMsg kChat = new sanguoprotocol.ChatMsg();
        kChat.iChatType = type;
        // Sender ID and name always come from the local player; the cast turns the player ID into
        // the protocol's int field.
        kChat.iSrcID = (int)PlayerData.Instance().GetPlayerID();       //自己
        kChat.iTargetID = targetID;
        kChat.strSrcName = PlayerData.Instance().GetPlayerName();     //自己
        kChat.strTargetName = targetName;
        kChat.strContent = str;
        kChat.items = kItemlist;
        kChat.iParams = paramlist;

        //附加字段
        kChat.iZhanliLevel = PlayerData.Instance().GetReservedInt32Value(0);
        kChat.iZhangong = Singleton<SYSCupCountrySystem>.Instance().GetMySelfZhangong();
        kChat.iServerID = SYSServerSystem.Instance().GetRealServerID();

        // The head card is the player's chosen show card, or when that is 0 the highest-rated card
        // in the troops; a result of 0 or less aborts packing.
        int iWarriorID = PlayerData.Instance().GetShowCardID();
        if (iWarriorID == 0)
            iWarriorID = SYSBuduiSystem.GetMaxZhanliGuiIDInTroops();
        if (iWarriorID <= 0)
            return null;
        Card warrior = Singleton<SYSCardSystem>.Instance().FindOneCard(iWarriorID);
        // The head image is sent as the card's table ID, not the card instance ID.
        kChat.iHeadCardID = warrior.GetCsvId();

        return kChat;
    }

    //判断是否有未读信息
    public bool GetMsgState()
    {
        // Returns false as soon as any non-system channel has unread messages, and true when every
        // one is read or only the system channel is left.
        foreach (ChatRecords kRecord in listChatRecords)
        {
            if (kRecord.channelID == (int)EChatMsgType.Chat_System)     //系统信息可以忽略
                continue;

            if (kRecord.beRead == false)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Handles server refusals: a ban end time in int64param wins over the error code in
    /// intparam[0], and unknown codes show nothing.
    /// </summary>
    private void OnEventWorldChatBanned()
    {
        sanguoprotocol.GameEvent eventValue = PlayerData.Instance().GetGameEvent();
        if (null == eventValue)
        {
            return;
        }

        if (null != eventValue.int64param && eventValue.int64param.Count > 0)
        {
            string str = eventValue.int64param[0].ToString();

            //获取一下时间
            System.DateTime dt_1970 = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            // Appending seven zeros multiplies the value by 10^7, turning seconds into TimeSpan
            // ticks of 100 ns. Example: 60 becomes 600000000 ticks, which is 60 seconds after the
            // epoch.
            long lTime = long.Parse(str + "0000000");
            System.TimeSpan toNow = new System.TimeSpan(lTime);
            System.DateTime resultDateTiem = dt_1970.Add(toNow);

            SYSInfoSystem.Instance().AddUIMessageNotice(string.Format(ConstString.Chat_Banned, resultDateTiem));
            return;
        }

        if (null == eventValue.intparam)
        {
            return;
        }

        if (eventValue.intparam.Count < 1)
        {
            return;
        }

        if (eventValue.intparam[0] == (int)ErrorState.ChatCD)       //聊天冷却中
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.Chat_CD);
        }
        else if (eventValue.intparam[0] == (int)ErrorState.LevelLimit)                                  //等级不足
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.Chat_DisableWorld);
        }
        else if (eventValue.intparam[0] == (int)ErrorState.WorldChatUsedOut)                            //聊天量达到上限
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.Chat_WorldUsedOut);
        }
        else if (eventValue.intparam[0] == (int)ErrorState.FriendOffLine)                               //好友不在线
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.Chat_FriendOffline);
        }
        else if (eventValue.intparam[0] == (int)ErrorState.NotFriend)                                   //不是好友
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.Chat_NotFriend);
        }
        else if (eventValue.intparam[0] == (int)ErrorState.ServerBusy)                                  //服务器繁忙
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.Chat_ServerBusy);
        }
    }
    //添加聊天频道信息
    private void CreateChannel(int nChannelId, string strChannelName, ChatMessage kMsg)
    {
        //0系统频道无所用，故而返回
        if (nChannelId == 0)
        {
            // ID 0 never gets its own whisper channel.
            return;
        }

        // The cap counts the five fixed channels, so with channelMax 10 at most five whisper
        // channels can exist; a whisper to a sixth partner is dropped without a record.
        if (listChatRecords.Count >= SYSChat.Instance().GetMaxChannleCount())
        {
            return;
        }

        // A second channel with the same ID is never created.
        foreach (ChatRecords kRecord in listChatRecords)
        {
            if (kRecord.channelID == nChannelId)
            {
                return;
            }
        }

        ChatRecords newChannel = new ChatRecords();
        newChannel.msgList = new List<ChatMessage>();
        newChannel.msgList.Add(kMsg);
        newChannel.channelType = (int)EChatMsgType.Chat_Whisper;
        newChannel.channelID = nChannelId;
        newChannel.channelName = strChannelName;
        // A new channel starts unread whether the first message was sent or received.
        newChannel.beRead = false;
        listChatRecords.Add(newChannel);

        // Signals the UI that the channel list grew; unlike a message added to an existing
        // channel, this path does not bump DTI_ChatMsg or call SetNewMainUIMsg.
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_ChatNewChannel);
    }
    //清理公会聊天消息
    public void ClearGuildChat()
    {
        // Indexed by type value, so it relies on the record order set up in Init.
        listChatRecords[(int)EChatMsgType.Chat_Guild].msgList.Clear();
    }
    //获得系统信息
    private string GetSystemMsg(int nMsgID, string strParams)
    {
        string systemMsg = string.Empty;

        // nMsgID picks the template row in CSVRemoteMessageBox; a missing row gives an empty
        // string.
        CSVRemoteMessageBox.Item item = CSVRemoteMessageBox.Instance().GetItem(nMsgID);
        if (null == item)
        {
            return systemMsg;
        }

        // strParams holds the template arguments separated by '|'. Example: "Lu Bu|3" fills {0}
        // with "Lu Bu" and {1} with "3".
        systemMsg = StringHelper.SafeStringFormat(item.strConctent, strParams.Split('|'));
        return systemMsg;
    }

    /// <summary>
    /// Keeps a fixed channel at Max_ChatMsg (30) entries: at 30 the oldest is removed, so after the
    /// add it holds 30 again.
    /// </summary>
    private void CheckMsgCount(EChatMsgType eType)
    {
        if
        //如果大于上线，先出一个，再继续
        (listChatRecords[(int)eType].msgList.Count >= Max_ChatMsg)
        {
            listChatRecords[(int)eType].msgList.RemoveAt(0);
        }
    }
    /// <summary>
    /// Files one message into its channel record by iChatType; types that match no branch are
    /// dropped without effect.
    /// </summary>
    private void DealWithMsg(ChatMessage kChat)
    {
        //如果聊天消息为空且不是系统消息，过滤掉
        if (kChat.m_extraInfo.strContent == string.Empty && kChat.m_extraInfo.iChatType != (int)EChatMsgType.Chat_System)
        {
            return;
        }

        //世界聊天
        if (kChat.m_extraInfo.iChatType == (int)EChatMsgType.Chat_World)
        {
            // The four channel branches do the same steps: trim, append, mark read, raise
            // DTI_ChatMsg, then queue it for the main screen.
            CheckMsgCount((EChatMsgType)kChat.m_extraInfo.iChatType);

            listChatRecords[(int)EChatMsgType.Chat_World].msgList.Add(kChat);
            listChatRecords[(int)EChatMsgType.Chat_World].beRead = true;

            //更新一下刷新界面
            PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_ChatMsg);

            SetNewMainUIMsg(kChat.m_extraInfo);
        }
        //公会聊天，公会不一样 消息直接放在right中 因为公会就是自己的公会
        else if (kChat.m_extraInfo.iChatType == (int)EChatMsgType.Chat_Guild)
        {
            CheckMsgCount((EChatMsgType)kChat.m_extraInfo.iChatType);

            listChatRecords[(int)EChatMsgType.Chat_Guild].msgList.Add(kChat);
            listChatRecords[(int)EChatMsgType.Chat_Guild].beRead = true;

            //更新一下刷新界面
            PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_ChatMsg);

            SetNewMainUIMsg(kChat.m_extraInfo);
        }
        //队伍聊天
        else if (kChat.m_extraInfo.iChatType == (int)EChatMsgType.Chat_Team)
        {
            CheckMsgCount((EChatMsgType)kChat.m_extraInfo.iChatType);

            listChatRecords[(int)EChatMsgType.Chat_Team].msgList.Add(kChat);
            listChatRecords[(int)EChatMsgType.Chat_Team].beRead = true;

            //刷新界面
            PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_ChatMsg);

            SetNewMainUIMsg(kChat.m_extraInfo);
        }
        //国家
        else if (kChat.m_extraInfo.iChatType == (int)EChatMsgType.Chat_CupCountry)
        {
            CheckMsgCount((EChatMsgType)kChat.m_extraInfo.iChatType);

            listChatRecords[(int)EChatMsgType.Chat_CupCountry].msgList.Add(kChat);
            listChatRecords[(int)EChatMsgType.Chat_CupCountry].beRead = true;

            //刷新界面
            PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_ChatMsg);

            SetNewMainUIMsg(kChat.m_extraInfo);
        }
        //系统聊天
        else if (kChat.m_extraInfo.iChatType == (int)EChatMsgType.Chat_System)
        {
            //解析系统消息提示
            kChat.m_extraInfo.strContent = GetSystemMsg(kChat.m_extraInfo.iSrcID, kChat.m_extraInfo.strContent);

            CheckMsgCount((EChatMsgType)kChat.m_extraInfo.iChatType);

            listChatRecords[(int)EChatMsgType.Chat_System].msgList.Add(kChat);
            listChatRecords[(int)EChatMsgType.Chat_System].beRead = true;

            //刷新界面
            PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_ChatMsg);

            SetNewMainUIMsg(kChat.m_extraInfo);

            //公告角标显示
            Singleton<UIManager>.Instance().ShowNoticeUI(kChat.m_extraInfo.strContent);
        }
        //悄悄话聊天 数据经过处理后跟频道内聊天一样处理
        else if (kChat.m_extraInfo.iChatType == (int)EChatMsgType.Chat_Whisper)
        {
            bool bUnreadState = true;

            string channelName = string.Empty;  //频道名
            int channelID = 0;                  //频道ID

            uint nID = PlayerData.Instance().GetPlayerID();
            // A whisper is filed under the other party: the target for messages this player sent,
            // the sender for messages received.
            if (nID == kChat.m_extraInfo.iSrcID)               //自己发出的信息
            {
                channelID = kChat.m_extraInfo.iTargetID;
                channelName = kChat.m_extraInfo.strTargetName;
            }
            else                                     //对方发出的消息
            {
                channelID = kChat.m_extraInfo.iSrcID;
                channelName = kChat.m_extraInfo.strSrcName;

                bUnreadState = false;               //对方发出的消息设定未读状态
            }

            foreach (ChatRecords kRecord in listChatRecords)
            {
                if (kRecord.channelType == (int)EChatMsgType.Chat_Whisper && kRecord.channelID == channelID)
                {
                    // Whisper channels are trimmed here with the same 30 limit, since
                    // CheckMsgCount only handles records found by type index.
                    if (kRecord.msgList.Count >= Max_ChatMsg)
                    {
                        kRecord.msgList.RemoveAt(0);
                    }

                    kRecord.msgList.Add(kChat);
                    kRecord.beRead = bUnreadState;

                    //刷新界面
                    PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_ChatMsg);

                    SetNewMainUIMsg(kChat.m_extraInfo);

                    return;
                }
            }

            // Only reached when no whisper channel for this partner exists; CreateChannel may
            // still refuse it, and then the message is lost.
            CreateChannel(channelID, channelName, kChat);
        }
    }

    //获取消息记录
    public List<ChatMessage> GetMsgList(ChatRecords kRecord)
    {
        // Matches on both type and ID and returns the stored list itself, so changes to it change
        // the record; null when no such channel exists.
        foreach (ChatRecords item in listChatRecords)
        {
            if (kRecord.channelType == item.channelType && kRecord.channelID == item.channelID)
            {
                return item.msgList;
            }
        }

        return null;
    }

    //选择聊天通道更改
    public void ChannelSelectChange(int index)
    {
        // index is taken as is; no check that a channel with it exists.
        currentChannel = index;
        channelSelectChangeFlag++;
    }

    //获取当前显示的频道
    public int GetCurrentChannelID()
    {
        return currentChannel;
    }

    //获取通道名称
    public string GetChannelName(int nType)
    {
        string strName = string.Empty;
        // Whisper and unknown types have no fixed name and give an empty string.
        switch (nType)
        {
            case (int)EChatMsgType.Chat_World:
                strName = ConstString.UI_Chat_World;
                break;
            case (int)EChatMsgType.Chat_Guild:
                strName = ConstString.UI_Chat_Guild;
                break;
            case (int)EChatMsgType.Chat_Team:
                strName = ConstString.UI_ChatChannel_Team;
                break;
            case (int)EChatMsgType.Chat_CupCountry:
                strName = ConstString.UI_Cupcuntry;
                break;
            case (int)EChatMsgType.Chat_System:
                strName = ConstString.UI_Chat_Title01;
                break;
        }

        return strName;
    }

    //获得最大字数
    public int GetMaxWordNum()
    {
        return MaxWordNum;
    }

    //获得通道记录
    public List<ChatRecords> GetChatRecords()
    {
        // Returns the live list, not a copy, so callers see and can change the records directly.
        return listChatRecords;
    }

    //获得允许存在的最大频道数量
    public int GetMaxChannleCount()
    {
        return channelMax;
    }

    //添加聊天记录
    public void AddChatRecords(ChatRecords kRecord)
    {
        // The duplicate check applies only when the record being added is a whisper channel; the
        // cap of channelMax applies to all records.
        foreach (ChatRecords item in listChatRecords)
        {
            if (item.channelID == kRecord.channelID && kRecord.channelType == (int)EChatMsgType.Chat_Whisper)
            {
                return;
            }
        }

        if (listChatRecords.Count >= SYSChat.Instance().GetMaxChannleCount())
        {
            return;
        }

        listChatRecords.Add(kRecord);
    }

    //删除聊天记录
    public void DeletChatRecord(ChatRecords kRecord)
    {
        foreach (ChatRecords item in listChatRecords)
        {
            // The record removed is kRecord itself, matched by reference, and only when it is a
            // whisper record whose ID is found in the list. The return right after Remove keeps
            // the foreach from going on over a changed list.
            if (item.channelID == kRecord.channelID && kRecord.channelType == (int)EChatMsgType.Chat_Whisper)
            {
                listChatRecords.Remove(kRecord);
                return;
            }
        }
    }

    //活跃度界面新消息提示列表
    public List<ChatMessage> GetMainChatMsg()
    {
        return m_kMainChatMsg;
    }

    //活跃度系统中新消息提示的最大数量
    public int GetMaxNewMsgCount()
    {
        return MaxNewMsgCount;
    }

    //活跃度主界面中的新消息提示,返回多条的话挨条提示,一个发言提示一次
    public void SetNewMainUIMsg(sanguoprotocol.ChatMsg kChat)
    {
        // Messages without text, with sender ID 0 or without a sender name are never queued.
        if (kChat.strContent == string.Empty || kChat.iSrcID == 0 || kChat.strSrcName == string.Empty)
        {
            return;
        }

        ChatMessage kNewChat = new ChatMessage();
        kNewChat.m_extraInfo = kChat;

        // At MaxNewMsgCount (10) the oldest entry is dropped first, so the queue never holds more
        // than 10.
        if (m_kMainChatMsg.Count >= MaxNewMsgCount)
        {
            m_kMainChatMsg.RemoveAt(0);
        }
        m_kMainChatMsg.Add(kNewChat);

        // Listeners of MN_GetNewChatMsg are told once per queued message.
        MessageHelper.Broadcast(MessageName.MN_GetNewChatMsg, 0);
    }

    //由标注信息转换成实际信息，加标签
    public string FormatMsg(sanguoprotocol.ChatMsg kChat)
    {
        string strShow = string.Empty;    //先获得是哪个频道的消息
        switch (kChat.iChatType)
        {
            case (int)EChatMsgType.Chat_World:
                // Each channel title is wrapped in an NGUI colour tag [rrggbb]...[-], then the
                // sender name in its own colour, then the text as sent.
                strShow = "[73ff72][" + ConstString.UI_Chat_World + "][-]" + "[f3c600]" + kChat.strSrcName + ":[-]" + kChat.strContent;
                break;
            case (int)EChatMsgType.Chat_Guild:
                strShow = "[66c5fc][" + ConstString.UI_Chat_Guild + "][-]" + "[f3c600]" + kChat.strSrcName + ":[-]" + kChat.strContent;
                break;
            case (int)EChatMsgType.Chat_Team:
                strShow = "[f64848][" + ConstString.UI_ChatChannel_Team + "][-]" + "[f3c600]" + kChat.strSrcName + ":[-]" + kChat.strContent;
                break;
            case (int)EChatMsgType.Chat_CupCountry:
                strShow = "[FF9900][" + ConstString.UI_Cupcuntry + "][-]" + "[f3c600]" + kChat.strSrcName + ":[-]" + kChat.strContent;
                break;
            case (int)EChatMsgType.Chat_System:
                strShow = "[FFFF00][" + ConstString.UI_Chat_Title01 + "][-]" + kChat.strContent;
                break;
            case (int)EChatMsgType.Chat_Whisper:
                // Whispers read from the local player's side: format 06 with the target for
                // messages sent, format 05 with the sender for messages received.
                if (kChat.iSrcID == PlayerData.Instance().GetPlayerID())
                {
                    strShow = string.Format(ConstString.UI_ChatNotice06, kChat.strTargetName, kChat.strContent);
                }
                else
                {
                    strShow = string.Format(ConstString.UI_ChatNotice05, kChat.strSrcName, kChat.strContent);
                }
                break;
            default:
                strShow = string.Empty;
                break;
        }

        return strShow;
    }

    //获得主城信息显示时候的总长度
    public string GetChatTypeTitleAndNameLength(sanguoprotocol.ChatMsg kChat)
    {
        string strShow = string.Empty;
        switch (kChat.iChatType)
        {
            case (int)EChatMsgType.Chat_World:
                strShow = "[" + ConstString.UI_Chat_World + "]" + kChat.strSrcName + ":";
                break;
            case (int)EChatMsgType.Chat_Guild:
                strShow = "[" + ConstString.UI_Chat_Guild + "]" + kChat.strSrcName + ":";
                break;
            case (int)EChatMsgType.Chat_Team:
                strShow = "[" + ConstString.UI_ChatChannel_Team + "]" + kChat.strSrcName + ":";
                break;
            case (int)EChatMsgType.Chat_CupCountry:
                strShow = "[" + ConstString.UI_Cupcuntry + "]" + kChat.strSrcName + ":";
                break;
            case (int)EChatMsgType.Chat_System:
                strShow = "[" + ConstString.UI_Chat_Title01 + "]";
                break;
            case (int)EChatMsgType.Chat_Whisper:
                if (kChat.iSrcID == PlayerData.Instance().GetPlayerID())        //自己发出的消息
                {
                    strShow = "[" + kChat.strTargetName + "]";
                }
                else
                {
                    strShow = "[" + kChat.strSrcName + "]";
                }
                break;
            default:
                strShow = string.Empty;
                break;
        }

        return strShow;
    }

    //获得关键字在信息中的包含的武将名称
    public string GetWarriornameInMsg(string msg, Card kCard)
    {
        string strValue = string.Empty;

        // The card name is looked for in brackets; the result is either that bracketed name or an
        // empty string.
        string strName = "[" + kCard.Name() + "]";

        if (msg.IndexOf(strName) > -1)
        {
            strValue = "[" + kCard.Name() + "]";
        }

        return strValue;
    }

    //获得关键字在信息中的包含的表情列表的名称
    public string GetFaceNameInMsg(string msg)
    {
        string strValue = string.Empty;

        // Returns the first face key found, in the table's enumeration order, so when a message
        // holds several faces only one is chosen.
        foreach (KeyValuePair<int, CSVChatFace.Item> item in CSVChatFace.Instance().m_kItems)
        {
            if (null == item.Value)
            {
                continue;
            }

            // Empty keys are excluded because IndexOf with an empty string returns 0 for any
            // message.
            if (msg.IndexOf(item.Value.StrIndex) > -1 && item.Value.StrIndex != string.Empty)
            {
                strValue = item.Value.StrIndex;
                break;
            }
        }

        return strValue;
    }

    /// <summary>
    /// Where the face of a message sits once it is shown in kLabel: strDisplayContent is the
    /// message with the face's key blanked out (the icon is drawn over the blank), and vFaceParam
    /// holds the printed width of the text before the face on its line (x), the line the face is
    /// on, counted from 1 (y), and the face's id (z). Without a face vFaceParam is zero and the
    /// message is shown as it is.
    /// </summary>
    public void GetFacePosByLabel(string strMsg, UILabel kLabel, out Vector3 vFaceParam, out string strDisplayContent)
    {
        vFaceParam = Vector3.zero;
        strDisplayContent = strMsg;

        string strFaceName = GetFaceNameInMsg(strMsg);
        if (string.Empty == strFaceName || null == kLabel || null == kLabel.font)
        {
            return;
        }
        // Only the first occurrence of the face key is replaced; later copies stay as plain text.
        int iIndex = strMsg.IndexOf(strFaceName);
        if (iIndex < 0)
        {
            return;
        }

        // Example: "hi:)" with key ":)" at index 2 becomes "hi" followed by the six spaces of
        // FaceBlank.
        strDisplayContent = strMsg.Substring(0, iIndex) + FaceBlank + strMsg.Substring(iIndex + strFaceName.Length);

        // The text before the face is wrapped as the label wraps it, so its last line is the line
        // the face is on.
        string strBefore = strMsg.Substring(0, iIndex);
        // lineWidth is divided by the label's x scale, turning the label width into the font's own
        // units, the same units CalculatePrintedSize returns.
        float fMaxWidth = kLabel.lineWidth / kLabel.transform.localScale.x;
        string strWrapped = kLabel.font.WrapText(strBefore, fMaxWidth, 0, true, UIFont.SymbolStyle.None);
        // Each '\n' from wrapping starts a new line, so the number of pieces is the face's line
        // number counted from 1.
        string[] arrLines = strWrapped.Split('\n');
        string strLastLine = arrLines[arrLines.Length - 1];
        Vector2 vSize = kLabel.font.CalculatePrintedSize(strLastLine, true, UIFont.SymbolStyle.None);

        vFaceParam = new Vector3(vSize.x, arrLines.Length, GetFaceId(strFaceName));
    }

    // 表情在文字中占的位置
    private const string FaceBlank = "      ";

    //获得关键字对应的图片路径
    public string GetFacePath(string faceIndex)
    {
        // Linear scan of the face table; an unknown key gives an empty path.
        string strValue = string.Empty;

        foreach (KeyValuePair<int, CSVChatFace.Item> item in CSVChatFace.Instance().m_kItems)
        {
            if (null == item.Value)
            {
                continue;
            }

            if (faceIndex == item.Value.StrIndex)
            {
                strValue = item.Value.strPath;
                break;
            }
        }

        return strValue;
    }

    //获得关键字对应表情的纵轴偏移
    public int GetFaceOffset(string faceIndex)
    {
        // Gives 0 for an unknown key, the same as a face with no offset.
        int iOffset = 0;

        foreach (KeyValuePair<int, CSVChatFace.Item> item in CSVChatFace.Instance().m_kItems)
        {
            if (null == item.Value)
            {
                continue;
            }

            if (faceIndex == item.Value.StrIndex)
            {
                iOffset = item.Value.iOffset;
                break;
            }
        }

        return iOffset;
    }

    //获得关键词对应的表情的ID
    public int GetFaceId(string faceIndex)
    {
        // Gives 0 for an unknown key; GetFacePosByLabel puts this ID in the z of its result.
        int iId = 0;

        foreach (KeyValuePair<int, CSVChatFace.Item> item in CSVChatFace.Instance().m_kItems)
        {
            if (null == item.Value)
            {
                continue;
            }

            if (faceIndex == item.Value.StrIndex)
            {
                iId = item.Value.id;
                break;
            }
        }

        return iId;
    }

    //设置BGM非静音状态
    public void SetBGMUnmute()
    {
        // Sets both the scene music and the guild audio channel back to full volume.
        AudioPlayer.Instance().SetAudioVolume(AUDIO_TYPE.AT_SCENE_BGM, 1.0f);
        AudioPlayer.Instance().SetAudioVolume(AUDIO_TYPE.AT_Guild, 1.0f);
    }

    /// <summary>
    /// Codes the server sends in intparam[0] of event 35; OnEventWorldChatBanned maps each to one
    /// notice string.
    /// </summary>
    private enum ErrorState   //一些错误值的情况
    {
        ChatCD = 1,
        LevelLimit = 2,
        WorldChatUsedOut = 3,
        FriendOffLine = 4,
        NotFriend = 5,
        ServerBusy = 6,
    }
}
