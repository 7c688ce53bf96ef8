using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 2: the player's data (PlayerData, SYSInfoSystem) and the main screen's parts that show it
/// (UITitle, the info system's message and reward queues).
/// </summary>
[Collection("Game")]
public class PlayerTests
{
    GameRun m_kRun;

    public PlayerTests(GameRun kRun)
    {
        m_kRun = kRun;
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
        MessageBoxes.Give();
        int nSent = m_kRun.ReceivedCount(ProtocolType.CS_CHANGENAME_REQUEST);

        Rename("Hero");

        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetPlayerName() == "Hero"; }));
        GameEvent kAsked = m_kRun.Received<GameEvent>(ProtocolType.CS_CHANGENAME_REQUEST)[nSent];
        Assert.Equal(new string[] { "Hero" }, kAsked.strparam.ToArray());
        Assert.Contains(ConstString.UI_Char_Info_DoSuccess, MessageBoxes.Texts());

        Rename("Tester");
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetPlayerName() == "Tester"; }));
        MessageBoxes.CloseAll();
    }

    [Fact]
    public void ARefusedRenameKeepsTheNameAndSaysWhy()
    {
        m_kRun.Login();
        MessageBoxes.Give();

        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(EGameEvent.GE_CHANGENAME_STATE, new int[] { 0 }, new string[] { "Taken" }));
        Assert.True(m_kRun.RunUntil(delegate() { return MessageBoxes.Texts().Contains(ConstString.PlayerNameExsit); }));
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(EGameEvent.GE_CHANGENAME_STATE, new int[] { 1 }, new string[] { "Bad" }));
        Assert.True(m_kRun.RunUntil(delegate() { return MessageBoxes.Texts().Contains(ConstString.InvalidName); }));
        // A success without the name is not a rename.
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, Event(EGameEvent.GE_CHANGENAME_STATE, new int[] { 2 }, new string[0]));
        m_kRun.Frames(10);

        Assert.DoesNotContain(ConstString.UI_Char_Info_DoSuccess, MessageBoxes.Texts());
        Assert.Equal("Tester", PlayerData.Instance().GetPlayerName());
        MessageBoxes.CloseAll();
    }

    [Fact]
    public void AnAssetUpdateReachesTheTitleBar()
    {
        m_kRun.Login();
        Assert.Equal("Tester", PlayerData.Instance().GetPlayerName());
        Assert.Equal(10001u, PlayerData.Instance().GetPlayerID());
        Assert.True(m_kRun.RunUntil(delegate() { return SYSInfoSystem.Instance().GetMoney() == 10000; }));
        Assert.Equal(5000, SYSInfoSystem.Instance().GetCardSoul());

        // A screen puts the title bar on itself, as UIPlayerResource does.
        PanelAssets.Give<UITitle>("UI/UI_TITLE_Prefab");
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

    static void GiveRewardNotice()
    {
        PanelAssets.Give<UIResIcon>("UI/UIResIcon_Prefab");
        PanelAssets.Give<UIRewardMsg>("UI/UI_REWARD_MSG_Prefab");
    }

    /// <summary>
    /// No reward notice shown or waiting.
    /// </summary>
    static void ClearRewardNotices()
    {
        SYSInfoSystem.Instance().m_kImmediateNoticeList.Clear();
        SYSInfoSystem.Instance().m_kDelaryNoticeList.Clear();
        if (ShownReward() != null)
        {
            ShownReward().gameObject.SetActive(false);
        }
    }

    static UIRewardMsg ShownReward()
    {
        UIRewardMsg[] kShown = (UIRewardMsg[])Object.FindObjectsOfType(typeof(UIRewardMsg));
        return kShown.Length > 0 ? kShown[0] : null;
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

        ClearRewardNotices();
    }

    [Fact]
    public void LimitEventsRaiseTheTroopAndCardLevelLimits()
    {
        m_kRun.Login();
        MessageBoxes.Give();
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
        Assert.Contains(string.Format(ConstString.AssetAddTextFormat9, nLevel + 10), MessageBoxes.Texts());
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
        MessageBoxes.CloseAll();
    }
}
