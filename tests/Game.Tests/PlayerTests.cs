using System;
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

/// <summary>
/// The player's data (PlayerData, SYSInfoSystem) and the main screen's parts that show it
/// (UITitle, the info system's message and reward queues).
/// </summary>
[Collection("Game")]
public class PlayerTests : IDisposable
{
    GameRun m_kRun;
    GivenAssets m_kAssets = new GivenAssets();

    public PlayerTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    public void Dispose()
    {
        m_kAssets.Dispose();
    }

    /// <summary>
    /// The assets the start scenario gives at login.
    /// </summary>
    static SCDataMyAssets StartAssets()
    {
        SCDataMyAssets kAssets = new SCDataMyAssets();
        kAssets.money = 10000;
        kAssets.cardsoul = 5000;
        kAssets.nTechPower = 100;
        kAssets.nMilitaryOrder = 50;
        kAssets.lotcardcount = 1;
        kAssets.nSmritiReel = 1;
        kAssets.nGoldCoin = 100;
        kAssets.nSilverCoin = 1000;
        kAssets.nStone = new List<int>(new int[] { 0, 0, 0, 0 });
        return kAssets;
    }

    static GameEvent Event(EGameEvent eType, int[] kInts, string[] kStrings)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.eventtype = (int)eType;
        kEvent.intparam = new List<int>(kInts);
        kEvent.strparam = new List<string>(kStrings);
        return kEvent;
    }

    void Rename(string strName)
    {
        // The character screen's rename button; the screen is an engine asset, so it is put on an
        // object that is not running.
        GameObject kHolder = new GameObject("CharacterInfo");
        kHolder.SetActive(false);
        kHolder.AddComponent<UICharacterInfo>().ChangeNewName(strName);
        Object.Destroy(kHolder);
    }

    [Fact]
    public void RenameIsAskedOfTheServerAndTheNewNameKept()
    {
        m_kRun.Login();
        m_kAssets.GiveMessageBoxes();
        int nSent = m_kRun.ReceivedCount(ProtocolType.CS_CHANGENAME_REQUEST);

        Rename("Hero");

        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetPlayerName() == "Hero"; }));
        Assert.Equal(new string[] { "Hero" }, m_kRun.Received<GameEvent>(ProtocolType.CS_CHANGENAME_REQUEST)[nSent].strparam.ToArray());
        Assert.Contains(ConstString.UI_Char_Info_DoSuccess, PanelAssets.Messages());

        Rename("Tester");
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetPlayerName() == "Tester"; }));
        PanelAssets.CloseMessages();
    }

    [Fact]
    public void ARefusedRenameKeepsTheNameAndSaysWhy()
    {
        m_kRun.Login();
        m_kAssets.GiveMessageBoxes();

        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(EGameEvent.GE_CHANGENAME_STATE, new int[] { 0 }, new string[] { "Taken" }));
        Assert.True(m_kRun.RunUntil(delegate() { return PanelAssets.Messages().Contains(ConstString.PlayerNameExsit); }));
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(EGameEvent.GE_CHANGENAME_STATE, new int[] { 1 }, new string[] { "Bad" }));
        Assert.True(m_kRun.RunUntil(delegate() { return PanelAssets.Messages().Contains(ConstString.InvalidName); }));
        // A success without the name is not a rename.
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(EGameEvent.GE_CHANGENAME_STATE, new int[] { 2 }, new string[0]));
        m_kRun.Frames(10);

        Assert.DoesNotContain(ConstString.UI_Char_Info_DoSuccess, PanelAssets.Messages());
        Assert.Equal("Tester", PlayerData.Instance().GetPlayerName());
        PanelAssets.CloseMessages();
    }

    [Fact]
    public void AnAssetUpdateReachesTheTitleBar()
    {
        m_kRun.Login();
        Assert.Equal("Tester", PlayerData.Instance().GetPlayerName());
        Assert.Equal(10001u, PlayerData.Instance().GetPlayerID());
        Assert.Equal(10000, SYSInfoSystem.Instance().GetMoney());
        Assert.Equal(5000, SYSInfoSystem.Instance().GetCardSoul());

        // A screen puts the title bar on itself, as UIPlayerResource does.
        m_kAssets.Give<UITitle>("UI/UI_TITLE_Prefab");
        GameObject kScreen = new GameObject("Screen");
        Singleton<UIManager>.Instance().AddTitleToPanel(kScreen, 0);
        UITitle kTitle = kScreen.GetComponentInChildren<UITitle>();
        m_kRun.Frames(2);
        Assert.Equal(StringHelper.NumberSpilt(5000), kTitle.m_kLabNumL.text);
        Assert.Equal(StringHelper.NumberSpilt(10000), kTitle.m_kLabNumR.text);

        SCDataMyAssets kAssets = StartAssets();
        kAssets.money = 123456;
        kAssets.cardsoul = 42;
        m_kRun.Server.Push((int)ProtocolType.SC_DATA_MYASSETS, kAssets);
        Assert.True(m_kRun.RunUntil(delegate() { return SYSInfoSystem.Instance().GetMoney() == 123456; }));
        m_kRun.Frames(2);
        Assert.Equal(StringHelper.NumberSpilt(42), kTitle.m_kLabNumL.text);
        Assert.Equal(StringHelper.NumberSpilt(123456), kTitle.m_kLabNumR.text);

        Object.Destroy(kScreen);
        m_kRun.Server.Push((int)ProtocolType.SC_DATA_MYASSETS, StartAssets());
        Assert.True(m_kRun.RunUntil(delegate() { return SYSInfoSystem.Instance().GetMoney() == 10000; }));
    }

    void GiveRewardNotice()
    {
        m_kAssets.Give<UIResIcon>("UI/UIResIcon_Prefab");
        m_kAssets.Give<UIRewardMsg>("UI/UI_REWARD_MSG_Prefab");
    }

    /// <summary>
    /// No reward notice shown or waiting.
    /// </summary>
    void ClearRewardNotices()
    {
        SYSInfoSystem.Instance().m_kImmediateNoticeList.Clear();
        SYSInfoSystem.Instance().m_kDelaryNoticeList.Clear();
        if (ShownReward() != null)
        {
            ShownReward().gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The reward pop-up while it shows (the info system makes it once and keeps it; it goes with
    /// the test's prefabs).
    /// </summary>
    UIRewardMsg ShownReward()
    {
        UIRewardMsg[] kShown = (UIRewardMsg[])Object.FindObjectsOfType(typeof(UIRewardMsg));
        if (kShown.Length == 0)
        {
            return null;
        }
        m_kAssets.LeftOver(kShown[0].gameObject);
        return kShown[0];
    }

    static bool Waits(List<NoticeInfo> kList, int nValue, int nSource)
    {
        foreach (NoticeInfo kInfo in kList)
        {
            if (kInfo.m_iRewardValue == nValue && kInfo.m_iRewardSourceType == nSource)
            {
                return true;
            }
        }
        return false;
    }

    [Fact]
    public void RewardNoticesShowAtOnceLaterOrNeverByTheirSource()
    {
        m_kRun.Login();
        GiveRewardNotice();
        ClearRewardNotices();
        SYSInfoSystem kInfo = SYSInfoSystem.Instance();

        // type, subtype, value, source: a card from source 3 shows at once
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(EGameEvent.GE_AssetAddInfo, new int[] { (int)ERewardType.RT_Card, 1, 2, 3 }, new string[0]));
        Assert.True(m_kRun.RunUntil(delegate() { return ShownReward() != null; }));
        Assert.Equal(ConstString.AssetAddTitle3, ShownReward().m_kLabTitle.text);
        Assert.Equal("Zhao Yun x2", ShownReward().m_kLabContent.text);

        // type, value, source: sources 0 and 5 are shown by the screens themselves, 99 by none;
        // source 1 waits for the main screen, which is not open here
        foreach (int nSource in new int[] { 0, 5, 99, 1 })
        {
            m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(EGameEvent.GE_AssetAddInfo, new int[] { (int)ERewardType.RT_Money, 500, nSource }, new string[0]));
        }
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(EGameEvent.GE_AssetAddInfo, new int[] { (int)ERewardType.RT_Money, 501, 3 }, new string[0]));
        Assert.True(m_kRun.RunUntil(delegate() { return Waits(kInfo.m_kImmediateNoticeList, 501, 3) || ShownReward().m_kLabContent.text.EndsWith(" x501"); }, 5f));

        Assert.True(Waits(kInfo.m_kDelaryNoticeList, 500, 1));
        Assert.Single(kInfo.m_kDelaryNoticeList);
        Assert.False(Waits(kInfo.m_kImmediateNoticeList, 500, 0) || Waits(kInfo.m_kImmediateNoticeList, 500, 5) || Waits(kInfo.m_kImmediateNoticeList, 500, 99));

        // the main screen (the town scene's, here without its parts) open: the waiting one shows
        Assert.True(m_kRun.RunUntil(delegate() { return kInfo.m_kImmediateNoticeList.Count == 0 && ShownReward() == null; }, 10f));
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_MAIN);
        try
        {
            Assert.True(m_kRun.RunUntil(delegate() { return ShownReward() != null && ShownReward().m_kLabContent.text.EndsWith(" x500"); }));
            Assert.Empty(kInfo.m_kDelaryNoticeList);
        }
        finally
        {
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_MAIN);
        }
        ClearRewardNotices();
    }

    [Fact]
    public void LimitEventsRaiseTheTroopAndCardLevelLimits()
    {
        m_kRun.Login();
        m_kAssets.GiveMessageBoxes();
        GiveRewardNotice();
        ClearRewardNotices();
        PlayerData kPlayer = PlayerData.Instance();
        int nTroops = kPlayer.GetIndexLimitValue((int)EIndexLimitType.ILT_BUDUI);
        int nLevel = kPlayer.GetIndexLimitValue((int)EIndexLimitType.ILT_CardMaxLevel);

        // reward type of the limit, old value, new value
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(EGameEvent.GE_LimitValue, new int[] { (int)ERewardType.RT_LimitTroopCount, nTroops, nTroops + 1 }, new string[0]));
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(EGameEvent.GE_LimitValue, new int[] { (int)ERewardType.RT_LimitCardUpgrade, nLevel, nLevel + 10 }, new string[0]));
        Assert.True(m_kRun.RunUntil(delegate() { return kPlayer.GetIndexLimitValue((int)EIndexLimitType.ILT_CardMaxLevel) == nLevel + 10; }));

        Assert.Equal(nTroops + 1, kPlayer.GetIndexLimitValue((int)EIndexLimitType.ILT_BUDUI));
        Assert.Contains(string.Format(ConstString.AssetAddTextFormat9, nLevel + 10), PanelAssets.Messages());
        bool bTroopNotice = false;
        foreach (NoticeInfo kNotice in SYSInfoSystem.Instance().m_kImmediateNoticeList)
        {
            bTroopNotice |= kNotice.m_strContent == string.Format(ConstString.AssetAddTextFormat10, nTroops + 1);
        }
        UIRewardMsg kShown = ShownReward();
        Assert.True(bTroopNotice || (kShown != null && kShown.m_kLabContent.text == string.Format(ConstString.AssetAddTextFormat10, nTroops + 1)));

        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(EGameEvent.GE_LimitValue, new int[] { (int)ERewardType.RT_LimitTroopCount, nTroops + 1, nTroops }, new string[0]));
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(EGameEvent.GE_LimitValue, new int[] { (int)ERewardType.RT_LimitCardUpgrade, nLevel + 10, nLevel }, new string[0]));
        Assert.True(m_kRun.RunUntil(delegate() { return kPlayer.GetIndexLimitValue((int)EIndexLimitType.ILT_CardMaxLevel) == nLevel; }));
        Assert.Equal(nTroops, kPlayer.GetIndexLimitValue((int)EIndexLimitType.ILT_BUDUI));
        ClearRewardNotices();
        PanelAssets.CloseMessages();
    }

    void Record(int nBest)
    {
        ReservedAsset kReserved = new ReservedAsset();
        kReserved.reservedint32.Add(nBest);
        m_kRun.Server.Push((int)ProtocolType.SC_RESERVED_ASSET, kReserved);
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetReservedInt32Value(0) == nBest; }));
        m_kRun.Frames(2);
    }

    [Fact]
    public void CombatPowerAboveTheRecordedBestIsToldToTheServer()
    {
        m_kRun.Login();
        SYSInfoSystem kInfo = SYSInfoSystem.Instance();
        // the start's troops, whose power the server has recorded as the best
        Assert.True(m_kRun.RunUntil(delegate() { return kInfo.m_iCurZhanli > 1; }));
        int nPower = kInfo.m_iCurZhanli;
        Assert.Equal(nPower > 1000 ? 2 : 1, kInfo.m_iUnsureZhanliLevel);

        // a recorded best above it: nothing to tell, and the title and the order limit follow the
        // recorded best, not the troops
        int nSent = m_kRun.ReceivedCount(ProtocolType.CS_ZHANLI_CHANGE);
        Record(nPower + 1000);
        Assert.Equal("Captain", kInfo.m_strTitleName);
        Assert.Equal(100, kInfo.m_iMaxJunLinLimit);
        Assert.Equal(nPower, kInfo.m_iCurZhanli);
        Assert.Equal(nSent, m_kRun.ReceivedCount(ProtocolType.CS_ZHANLI_CHANGE));

        // a best exactly on a threshold has not reached its title here, though the level counts it
        Record(1000);
        Assert.Equal("Recruit", kInfo.m_strTitleName);
        Assert.Equal(2, kInfo.GetZhanliLevel());

        // a best below the troops: told again
        nSent = m_kRun.ReceivedCount(ProtocolType.CS_ZHANLI_CHANGE);
        Record(1);
        Assert.True(m_kRun.RunUntil(delegate() { return m_kRun.ReceivedCount(ProtocolType.CS_ZHANLI_CHANGE) > nSent; }));
        PlayerStart.Restore(m_kRun, ProtocolType.SC_RESERVED_ASSET);
    }

    [Fact]
    public void TheLoginsTroopsTechAndCardsComeInAnOrderThePowerCheckCanRead()
    {
        m_kRun.Login();
        // a first login: no cards and no soldier tech yet; then the login's troops, tech and cards
        // in the order the start sends them, each taken in before the next arrives
        PlayerStart.Push(m_kRun, ProtocolType.SC_MYCARDS, new SCDataCards());
        PlayerData.Instance().SetDataObject(DataTypeIndex.DTI_Tech, null);
        List<string> kExceptions = new List<string>();
        Action<LogType, string> kHook = delegate(LogType eType, string strText) { if (eType == LogType.Exception) kExceptions.Add(strText); };
        EngineHost.LogReceived += kHook;
        try
        {
            foreach (ScenarioReply kReply in m_kRun.Scenario.m_kOn[(int)ProtocolType.N_CS_LOGIN])
            {
                if (kReply.m_nType == (int)ProtocolType.SC_TROOPS || kReply.m_nType == (int)ProtocolType.SC_SOLDIRES || kReply.m_nType == (int)ProtocolType.SC_MYCARDS)
                {
                    PlayerStart.Push(m_kRun, (ProtocolType)kReply.m_nType, m_kRun.Scenario.Build(kReply, null));
                }
            }
        }
        finally
        {
            EngineHost.LogReceived -= kHook;
        }
        Assert.Empty(kExceptions);
    }

    static List<ERewardType> Listed(UT_UIDragPanel kList)
    {
        List<ERewardType> kTypes = new List<ERewardType>();
        foreach (object kItem in kList.GetData())
        {
            kTypes.Add(((UIPlayerResNormalItem.ResourceItemData)kItem).rewardType);
        }
        return kTypes;
    }

    [Fact]
    public void TheResourceScreenListsATabsResourcesInTheirOrder()
    {
        m_kRun.Login();
        m_kAssets.Give<UITitle>("UI/UI_TITLE_Prefab");
        m_kAssets.Give<UIResIcon>("UI/UIResIcon_Prefab");
        m_kAssets.Give<UIPlayerResource>("UI/UI_PLAYER_RESOURCE_Prefab", delegate(UIPlayerResource kScreen)
        {
            foreach (UT_UIDragPanel kList in new UT_UIDragPanel[] { kScreen.m_kUIDragPanel1, kScreen.m_kUIDragPanel2 })
            {
                PanelAssets.Fill(kList);
                kList.m_kCloneItem = PanelAssets.Child<UIPlayerResNormalItem>(kList.gameObject, "Item");
                PanelAssets.Fill(kList.m_kCloneItem);
            }
        });

        // the character screen's resource button; the first tab shows at once
        UIPlayerResource kResources = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_PLAYER_RESOURCE, true).GetComponent<UIPlayerResource>();
        m_kRun.Frames(2);
        Assert.NotNull(kResources.m_kAnchor.GetComponentInChildren<UITitle>());
        List<ERewardType> kBase = Listed(kResources.m_kUIDragPanel1);
        Assert.True(kBase.IndexOf(ERewardType.RT_CardSoul) >= 0 && kBase.IndexOf(ERewardType.RT_CardSoul) < kBase.IndexOf(ERewardType.RT_Money));
        Assert.Equal(string.Empty, kResources.m_kLabEmptyTip.text);
        string strMoney = null;
        foreach (UIPlayerResNormalItem kRow in kResources.m_kUIDragPanel1.m_kGrid.GetComponentsInChildren<UIPlayerResNormalItem>())
        {
            if (((UIPlayerResNormalItem.ResourceItemData)kRow.Data).rewardType == ERewardType.RT_Money)
            {
                strMoney = kRow.m_kResCount.text;
            }
        }
        Assert.Equal("x" + StringHelper.NumberShorthand(10000), strMoney);
        Assert.Contains(ERewardType.RT_Junling, kBase);
        Assert.Contains(ERewardType.RT_TechPower, kBase);

        // the shop coins' tab: the secret market's coins among them
        UIEventListener.Get(kResources.m_kBtnTabs[1]).onClick(kResources.m_kBtnTabs[1]);
        List<ERewardType> kCoins = Listed(kResources.m_kUIDragPanel1);
        Assert.Contains(ERewardType.RT_GoldCoin, kCoins);
        Assert.Contains(ERewardType.RT_SilverCoin, kCoins);

        // the weapon materials' tab: the player has none
        UIEventListener.Get(kResources.m_kBtnTabs[3]).onClick(kResources.m_kBtnTabs[3]);
        Assert.Empty(kResources.m_kUIDragPanel1.GetData());
        Assert.Equal(string.Format(ConstString.UI_PlayerResource_Tip01, ConstString.UI_DispatchRewardTitle), kResources.m_kLabEmptyTip.text);

        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_PLAYER_RESOURCE);
    }

    void PushTasksFinished(int nFinished)
    {
        SCDataMyTasks kTasks = new SCDataMyTasks();
        kTasks.finishedtaskid = nFinished;
        m_kRun.Server.Push((int)ProtocolType.SC_DATA_MYTASKS, kTasks);
    }

    /// <summary>
    /// The main screen (the town scene's, made here with its parts) and the character screen it
    /// opens show what the start's player has open: mail, friends and chat by the server's limit
    /// flags, renaming and the resource screen by the limit table alone; the guild stays closed.
    /// The main screen points to the start's story task, shows the shop and the other players once
    /// the story is over, and welcomes the player in chat.
    /// </summary>
    [Fact]
    public void TheMainAndCharacterScreensShowWhatIsOpenAndChatWelcomesThePlayer()
    {
        m_kRun.Login();
        m_kAssets.Give<UIPortraitById>("UI/UIPortrait_Prefab");
        m_kAssets.GiveTicker();
        UIMain kMain = PanelAssets.Open<UIMain>(delegate(UIMain kScreen)
        {
            // the buttons that carry a prompt mark, placed by their collider
            foreach (GameObject kButton in new GameObject[] { kScreen.m_kBtnFriend, kScreen.m_kBtnDispatch, kScreen.m_kBtnLottery, kScreen.m_kBtnTroop, kScreen.m_kBtnManor, kScreen.m_kBtnMail,
                kScreen.m_kBtnToolbarExpand, kScreen.m_kNormalGiftPackage, kScreen.m_kBtnReturn, kScreen.m_kBtnCard, kScreen.m_kBtnChat, kScreen.m_kActivityBtn })
            {
                kButton.AddComponent<BoxCollider>();
            }
        });
        m_kRun.Frames(3);
        UICharacterInfo kInfo = PanelAssets.Open<UICharacterInfo>(delegate(UICharacterInfo kScreen)
        {
            for (int i = 0; i < 9; i++)
            {
                kScreen.m_kLabContentList.Add(PanelAssets.Child<UILabel>(kScreen.gameObject, "Content" + i));
            }
            for (int i = 0; i < 5; i++)
            {
                kScreen.m_kListWarriorName.Add(PanelAssets.Child<UILabel>(kScreen.gameObject, "Warrior" + i));
            }
        });
        try
        {
            Assert.True(kMain.m_kBtnMail.activeSelf);
            Assert.True(kMain.m_kBtnFriend.activeSelf);
            Assert.True(kMain.m_kBtnChat.activeSelf || kMain.m_kPanelChat.gameObject.activeSelf);
            Assert.False(kMain.m_kBtnGuild.activeSelf);
            // the story's task 1 leads to its NPC; the shop and the other players wait for the
            // story's end (the start's settings name its last task)
            Assert.True(kMain.m_kBtnTask.activeSelf);
            Assert.EndsWith("Emperor Xian", kMain.m_kGoLabel.text);
            Assert.False(kMain.m_kBtnShop.activeSelf || kMain.m_kBtnRemotePlayers.activeSelf);
            PushTasksFinished(6);
            Assert.True(m_kRun.RunUntil(delegate() { return kMain.m_kBtnShop.activeSelf && kMain.m_kBtnRemotePlayers.activeSelf; }));
            Assert.False(kMain.m_kBtnTask.activeSelf);

            kInfo.SetData();
            Assert.True(kInfo.m_kBtnChangeName.activeSelf);
            Assert.True(kInfo.m_kBtnResInfo.activeSelf);
            // both show the player's top power, no less than his cards and troops give
            Assert.Equal(ConstString.Title_MaxZhanli + PlayerData.Instance().GetReservedInt32Value(0), kMain.m_kZhanliLabel.text);
            Assert.Equal(ConstString.CharInfContent15 + PlayerData.Instance().GetReservedInt32Value(0), kInfo.m_kLabContentList[2].text);
            Assert.True(PlayerData.Instance().GetReservedInt32Value(0) >= SYSBuduiSystem.GetTotalBattleWarriorZhanli());

            ChatRecords kSystem = Singleton<SYSChat>.Instance().GetChatRecords().Find(delegate(ChatRecords kRecord) { return kRecord.channelType == (int)EChatMsgType.Chat_System; });
            Assert.Contains(kSystem.msgList, delegate(ChatMessage kChat) { return kChat.m_extraInfo.strContent.EndsWith(" Welcome to the city."); });
        }
        finally
        {
            // back to the start's task
            Singleton<SYSTaskSystem>.Instance().OnPlayerEnter();
            PushTasksFinished(0);
            Assert.True(m_kRun.RunUntil(delegate() { return Singleton<SYSTaskSystem>.Instance().GetCurrentTaskIndex() == 1; }));
            Object.Destroy(kInfo.gameObject);
            Object.Destroy(kMain.gameObject);
            // the rating prompt the main screen opens once the player's power passes a mark
            if (Singleton<UIManager>.Instance().IsUIOpened(FULLSCREENUI.UI_Evaluate))
            {
                Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Evaluate);
            }
        }
    }
}
