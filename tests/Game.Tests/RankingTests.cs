/*
 * Tests of the rankings feature, run against a logged-in game whose server side is driven from the
 * test. Each test pushes or awaits server messages (top lists, arena ranks, game events), runs
 * frames until a condition holds, then checks panels or the state kept by SYSRankingSystem and
 * SYSBroadcastSystem. The game and its singletons outlive each test, so tests read counts before
 * acting (queries sent, broadcasts queued) and compare against them. They also remove their
 * listeners, destroy their panels and reset the login time for the tests that follow.
 */
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests in one xUnit collection do not run in parallel with each other, so these tests never share
/// the running game at the same moment.
/// </summary>
[Collection("Game")]
public class RankingTests
{
    GameRun m_kRun;

    public RankingTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    /// <summary>
    /// Builds one row of a top list; score is left at its default and is set by the caller where
    /// the list type shows it.
    /// </summary>
    static SCTopItem Item(int nRank, int nPlayer, string strName, int nZhanli)
    {
        SCTopItem kItem = new SCTopItem();
        kItem.rank = nRank;
        kItem.playerID = nPlayer;
        kItem.playername = strName;
        kItem.maxZhanli = nZhanli;
        return kItem;
    }

    /// <summary>
    /// The rankings screen as its prefab holds it: six tabs with their names and backgrounds, the
    /// column titles, the row template.
    /// </summary>
    UITopRank OpenRankings()
    {
        // The callback fills the lists the panel reads before it shows anything: six tab objects,
        // six tab names and six backgrounds, five column titles and the row template's three
        // labels.
        UITopRank kPanel = PanelAssets.Open<UITopRank>(delegate(UITopRank k)
        {
            k.m_kListBtn.AddRange(Children(k, 6));
            k.m_kListBtnName.AddRange(PanelAssets.Children<UILabel>(k, 6));
            k.m_kListBtnBg.AddRange(PanelAssets.Children<UITexture>(k, 6));
            k.m_kListTitle.AddRange(PanelAssets.Children<UILabel>(k, 5));
            k.m_kItem.m_kLabParams = PanelAssets.Children<UILabel>(k.m_kItem, 3);
        });
        return kPanel;
    }

    /// <summary>
    /// Makes nCount empty objects parented under kOwner; for nCount 6 they are named Tab0 to Tab5.
    /// </summary>
    static GameObject[] Children(Component kOwner, int nCount)
    {
        GameObject[] arrChildren = new GameObject[nCount];
        for (int i = 0; i < nCount; i++)
        {
            arrChildren[i] = new GameObject("Tab" + i);
            arrChildren[i].transform.parent = kOwner.transform;
        }
        return arrChildren;
    }

    [Fact]
    public void TheRankingsScreenAsksForThePowerRankingAndShowsItWithThePlayersRank()
    {
        m_kRun.Login();
        // Queries sent before this test (at login or by earlier tests) are counted too, so index
        // nQueries is the first query sent once the panel opens.
        int nQueries = m_kRun.ReceivedCount(ProtocolType.CS_TOPLIST_QUERY);
        // The update time already kept for the power list is what the panel's first query must
        // carry as its second parameter.
        int nKept = Singleton<SYSRankingSystem>.Instance().GetUpdateTime((int)ERankType.ERT_Zhanli);
        UITopRank kPanel = OpenRankings();
        // The grid becomes active only once the answer to the query has been shown.
        Assert.True(m_kRun.RunUntil(delegate() { return kPanel.m_kGrid.gameObject.activeSelf; }));

        // the first tab's list asked for, with the time of the list kept (0: none yet)
        Assert.Equal(new List<int> { (int)ERankType.ERT_Zhanli, nKept }, m_kRun.Received<GameEvent>(ProtocolType.CS_TOPLIST_QUERY)[nQueries].intparam);
        Assert.Equal("Power", kPanel.m_kListBtnName[0].text);
        Assert.Equal("Big Spenders", kPanel.m_kListBtnName[1].text);

        // its rows, the player's own marked, the player's rank and the reset time
        UITopRankItem[] kRows = kPanel.m_kGrid.GetComponentsInChildren<UITopRankItem>(true);
        Assert.Equal("Lu Bu", kRows[0].m_kLabName.text);
        Assert.Equal("9000", kRows[0].m_kLabZhanli.text);
        Assert.False(kRows[0].m_kObjSelf.activeSelf);
        Assert.Equal("Tester", kRows[1].m_kLabName.text);
        Assert.True(kRows[1].m_kObjSelf.activeSelf);
        // Rows past the answer's entries show an empty name.
        Assert.Equal(string.Empty, kRows[3].m_kLabName.text);
        Assert.Equal("Your rank: 2", kPanel.m_kLabNotice01.text);
        // The rank in the notice text is the one the ranking system kept for the player.
        Assert.Equal(2, Singleton<SYSRankingSystem>.Instance().GetMyRank((int)ERankType.ERT_Zhanli));
        Assert.NotEqual(ConstString.UnReset, kPanel.m_kLabNotice02.text);

        // asked again: with the time of the list now kept
        kPanel.SetData(ERankType.ERT_Zhanli);
        // SetData sends another query, so the count must reach two past nQueries.
        Assert.True(m_kRun.RunUntil(delegate() { return m_kRun.ReceivedCount(ProtocolType.CS_TOPLIST_QUERY) == nQueries + 2; }));
        // The second query carries 5000, the update time taken from the first answer, where the
        // first query carried nKept.
        Assert.Equal(new List<int> { (int)ERankType.ERT_Zhanli, 5000 }, m_kRun.Received<GameEvent>(ProtocolType.CS_TOPLIST_QUERY)[nQueries + 1].intparam);

        // Destroy takes effect at the end of the frame, so two frames are run before the next test
        // starts.
        Object.Destroy(kPanel.gameObject);
        m_kRun.Frames(2);
    }

    [Fact]
    public void TheLeaderboardPageFillsARowForEachReceivedEntryWithThePlayersLineInItsColour()
    {
        m_kRun.Login();
        // the page as its prefab holds it: the row template's two labels (name, value), the drag
        // panel's spring, the waiting text's label; the own line's colour apart from the others'
        UIRankingItem kPanel = PanelAssets.Open<UIRankingItem>(delegate(UIRankingItem k)
        {
            k.m_kItem.m_kLabelFilter.m_kLabels = PanelAssets.Children<UILabel>(k.m_kItem.m_kLabelFilter, 2);
            k.m_kDragPanel.gameObject.AddComponent<SpringPanel>();
            k.m_kLabelDefault.AddComponent<UILabel>();
            // The own line's colour differs from the default so the check at the row loop can tell
            // them apart.
            k.m_kMyLine = Color.yellow;
            k.m_kDefaultColor = Color.white;
        });
        // One frame lets the panel start before the list arrives.
        m_kRun.Frames(1);

        // the spenders' list: its value is the score, not the power
        SCTopList kList = new SCTopList();
        kList.topCsvID = (int)ERankType.ERT_Consume;
        kList.changed = true;
        kList.updateDate = 900;
        string[] arrNames = { "Lu Bu", "Tester", "Diao Chan" };
        int[] arrPlayers = { 20010, 10001, 20011 };
        for (int i = 0; i < arrNames.Length; i++)
        {
            // Entries get ranks 1 to 3 and power 9000, 8999 and 8998; the scores 3000, 2000 and
            // 1000 differ from the power, so the check shows the value column reads the score.
            SCTopItem kItem = Item(i + 1, arrPlayers[i], arrNames[i], 9000 - i);
            kItem.score = 3000 - 1000 * i;
            kList.topItems.Add(kItem);
        }
        m_kRun.Server.Push((int)ProtocolType.SC_TOPLIST_REP, kList);
        // The list is pushed before the page is told its type; the wait below covers the order in
        // which both arrive.
        kPanel.SetType((int)ERankType.ERT_Consume);
        UIRankingItemFiller[] kRows = kPanel.m_kContentGrid.GetComponentsInChildren<UIRankingItemFiller>(true);
        Assert.True(m_kRun.RunUntil(delegate() { return kRows[0].gameObject.activeSelf; }));

        // a row for each entry with its name and score, the player's own in its colour
        for (int i = 0; i < arrNames.Length; i++)
        {
            UILabel[] kLabels = kRows[i].m_kLabelFilter.m_kLabels;
            Assert.True(kRows[i].gameObject.activeSelf);
            Assert.Equal(arrNames[i], kLabels[0].text);
            Assert.Equal((3000 - 1000 * i).ToString(), kLabels[1].text);
            // Entry 1 is player 10001 ("Tester"), the logged-in player, and only its name is in
            // the own line's colour.
            Assert.Equal(i == 1 ? Color.yellow : Color.white, kLabels[0].color);
        }
        // the rows past the entries hidden
        Assert.Equal(50, kRows.Length);
        Assert.False(kRows[3].gameObject.activeSelf);
        Assert.False(kRows[49].gameObject.activeSelf);

        Object.Destroy(kPanel.gameObject);
        m_kRun.Frames(2);
    }

    [Fact]
    public void AnUnchangedListIsKeptAndRewardsComeFromTheRanksMail()
    {
        m_kRun.Login();
        SYSRankingSystem kRanking = Singleton<SYSRankingSystem>.Instance();
        int nAnswers = 0;
        // Only answers for the spenders' list are counted, since answers for other list types
        // raise the same message.
        MessageHandler<int> kCount = delegate(int nType) { if (nType == (int)ERankType.ERT_Consume) { nAnswers++; } };
        MessageHelper.AddListener<int>(MessageName.MN_Get_RankData, kCount);

        // the spenders' list: its rewards by the rank's mail (two and one of the goods), none past
        // the mails
        SCTopList kList = new SCTopList();
        kList.topCsvID = (int)ERankType.ERT_Consume;
        kList.changed = true;
        kList.updateDate = 700;
        kList.topItems.Add(Item(1, 20010, "Lu Bu", 9000));
        kList.topItems.Add(Item(2, 20011, "Diao Chan", 5000));
        kList.topItems.Add(Item(3, 10001, "Tester", 7000));
        m_kRun.Server.Push((int)ProtocolType.SC_TOPLIST_REP, kList);
        Assert.True(m_kRun.RunUntil(delegate() { return nAnswers == 1; }));
        List<SYSRankingSystem.TopListItem> kItems = kRanking.GetRankItems(ERankType.ERT_Consume);
        Assert.Equal(3, kItems.Count);
        // The first two ranks carry rewards of 200 and 100 in their first reward; rank 3 has no
        // reward list at all, not an empty one.
        Assert.Equal(200, kItems[0].rewardList[0].nCount);
        Assert.Equal(100, kItems[1].rewardList[0].nCount);
        Assert.Null(kItems[2].rewardList);
        // The rank is looked up by player ID: player 10001 holds rank 3 in this list.
        Assert.Equal(3, kRanking.GetRankByID((int)ERankType.ERT_Consume, 10001));
        Assert.Equal(700, kRanking.GetUpdateTime((int)ERankType.ERT_Consume));

        // nothing changed: the list stays, the answer is still told
        SCTopList kSame = new SCTopList();
        kSame.topCsvID = (int)ERankType.ERT_Consume;
        // An answer marked unchanged carries no rows; the kept list stays and the message is still
        // raised.
        kSame.changed = false;
        m_kRun.Server.Push((int)ProtocolType.SC_TOPLIST_REP, kSame);
        Assert.True(m_kRun.RunUntil(delegate() { return nAnswers == 2; }));
        Assert.Equal(3, kRanking.GetRankItems(ERankType.ERT_Consume).Count);
        // a changed list without rows empties it
        kSame.changed = true;
        // The same empty answer marked changed replaces the kept list with an empty one, and the
        // player's rank becomes -1.
        m_kRun.Server.Push((int)ProtocolType.SC_TOPLIST_REP, kSame);
        Assert.True(m_kRun.RunUntil(delegate() { return nAnswers == 3; }));
        Assert.Empty(kRanking.GetRankItems(ERankType.ERT_Consume));
        Assert.Equal(-1, kRanking.GetRankByID((int)ERankType.ERT_Consume, 10001));
        // a list never had is no list
        Assert.Null(kRanking.GetRankItems(ERankType.ERT_Plunder));
        MessageHelper.RemoveListener<int>(MessageName.MN_Get_RankData, kCount);
    }

    [Fact]
    public void LongListsSentBackToBackAllArriveWhole()
    {
        m_kRun.Login();
        SYSRankingSystem kRanking = Singleton<SYSRankingSystem>.Instance();
        int nAnswers = 0;
        MessageHandler<int> kCount = delegate(int nType) { if (nType == (int)ERankType.ERT_WorldZhanli) { nAnswers++; } };
        MessageHelper.AddListener<int>(MessageName.MN_Get_RankData, kCount);
        // The listener is removed in finally so a failed assertion does not leave it counting in
        // later tests.
        try
        {
            // four long lists of all servers' power, sent at once: more bytes than one read of the
            // client holds, and they all wait for the next frame
            for (int nList = 0; nList < 4; nList++)
            {
                SCTopList kList = new SCTopList();
                kList.topCsvID = (int)ERankType.ERT_WorldZhanli;
                kList.changed = true;
                // Update dates 800 to 803 show which list was applied last.
                kList.updateDate = 800 + nList;
                for (int i = 0; i < 1000; i++)
                {
                    // Each list holds 1000 entries, ranks 1 to 1000 and IDs 30000 to 30999.
                    kList.topItems.Add(Item(i + 1, 30000 + i, "Lord " + i, 100000 - i));
                }
                m_kRun.Server.Push((int)ProtocolType.SC_TOPLIST_REP, kList);
            }
            // The sleep lets all four lists reach the client before any frame reads them, so a
            // single read gets more bytes than it holds.
            System.Threading.Thread.Sleep(500);

            Assert.True(m_kRun.RunUntil(delegate() { return nAnswers == 4; }));
            List<SYSRankingSystem.TopListItem> kItems = kRanking.GetRankItems(ERankType.ERT_WorldZhanli);
            Assert.Equal(1000, kItems.Count);
            // The last entry of the last list arrives intact.
            Assert.Equal("Lord 999", kItems[999].playername);
            // 803 is the date of the fourth list, so all four were applied in the order they were
            // sent.
            Assert.Equal(803, kRanking.GetUpdateTime((int)ERankType.ERT_WorldZhanli));
        }
        finally
        {
            MessageHelper.RemoveListener<int>(MessageName.MN_Get_RankData, kCount);
        }
    }

    [Fact]
    public void TheArenaRankingReadsGradeAndPointsFromOneNumberAndLastSeasonsPlace()
    {
        m_kRun.Login();
        ArenaTotalRank kLast = new ArenaTotalRank();
        ArenaTotalRankData kLastFirst = new ArenaTotalRankData();
        kLastFirst.playerID = 20011;
        // An empty first entry puts player 20011 at index 1 of last season's list.
        kLast.kTotalRank.Add(new ArenaTotalRankData());
        kLast.kTotalRank.Add(kLastFirst);
        m_kRun.Server.Push((int)ProtocolType.SC_ARENA_LAST_TOTAL_RANK, kLast);

        ArenaTotalRank kNow = new ArenaTotalRank();
        kNow.iMyRank = 4;
        ArenaTotalRankData kFirst = new ArenaTotalRankData();
        kFirst.playerID = 20010;
        kFirst.strName = "Lu Bu";
        kFirst.iTotalValue = 30000250;
        ArenaTotalRankData kSecond = new ArenaTotalRankData();
        kSecond.playerID = 20011;
        kSecond.strName = "Diao Chan";
        kSecond.iTotalValue = 10000040;
        kNow.kTotalRank.Add(kFirst);
        kNow.kTotalRank.Add(kSecond);
        int nRefreshes = 0;
        // Every arena refresh is counted, whatever its type.
        MessageHandler<int> kCount = delegate(int nType) { nRefreshes++; };
        MessageHelper.AddListener<int>(MessageName.MN_Rank_RefreshArenaData, kCount);
        m_kRun.Server.Push((int)ProtocolType.SC_ARENA_TOTAL_RANK, kNow);
        Assert.True(m_kRun.RunUntil(delegate() { return nRefreshes == 1; }));
        MessageHelper.RemoveListener<int>(MessageName.MN_Rank_RefreshArenaData, kCount);

        // the grade from the number's high part (3: Silver I), its points from the low part only
        // where the grade counts no points to advance; the rank by place; last season's place
        List<SYSRankingSystem.TopListItem> kItems = Singleton<SYSRankingSystem>.Instance().GetRankItems(ERankType.ERT_Arena);
        Assert.Equal("Silver I", kItems[0].param1);
        Assert.Equal(1, kItems[0].rank);
        Assert.Equal(ConstString.UI_RankTitle07, kItems[0].param2);
        Assert.Equal("Bronze I", kItems[1].param1);
        Assert.Equal("2", kItems[1].param2);
        // The player's own arena rank is read with ID 0 and is iMyRank, 4, from the pushed answer.
        Assert.Equal(4, Singleton<SYSRankingSystem>.Instance().GetRankByID((int)ERankType.ERT_Arena, 0));
    }

    [Fact]
    public void HalfAnHourAfterTheLoginTheMightiestLordsAreAnnounced()
    {
        m_kRun.Login();
        // Gives the notice panel its prefab so the announcement can be shown.
        PanelAssets.Give<UINotice>("UI/UI_NOTICE_Prefab");
        SYSRankingSystem kRanking = Singleton<SYSRankingSystem>.Instance();
        int nQueries = m_kRun.ReceivedCount(ProtocolType.CS_TOPLIST_QUERY);
        ulong nNow = Singleton<UT_TimeSystem>.Instance().GetServerTime();
        // 1790 seconds after login is short of the 1800 that starts the announcement, so five
        // frames send no query.
        kRanking.SetLoginStartTime(nNow - 1790);
        m_kRun.Frames(5);
        Assert.Equal(nQueries, m_kRun.ReceivedCount(ProtocolType.CS_TOPLIST_QUERY));

        kRanking.SetLoginStartTime(nNow - 1800);
        // At 1800 seconds the power list is queried; its answer comes from the server side, not
        // from this test.
        Assert.True(m_kRun.RunUntil(delegate() { return m_kRun.ReceivedCount(ProtocolType.CS_TOPLIST_QUERY) > nQueries; }));
        Assert.Equal((int)ERankType.ERT_Zhanli, m_kRun.Received<GameEvent>(ProtocolType.CS_TOPLIST_QUERY)[nQueries].intparam[0]);
        // the top of the power ranking scrolls over the screen
        UINotice kNotice = null;
        Assert.True(m_kRun.RunUntil(delegate()
        {
            kNotice = (UINotice)Object.FindObjectOfType(typeof(UINotice));
            return kNotice != null && kNotice.m_kContent.text.Length > 0;
        }));
        Assert.Equal("Mightiest lords:     1. Lu Bu (9000)        2. Tester (7000)        3. Diao Chan (5000)        ", kNotice.m_kContent.text);
        // Once announced, the start time moves to now or later, which starts the wait again.
        Assert.True(kRanking.GetStartTime() >= nNow);
        // Zero is restored so later tests do not trigger an announcement.
        kRanking.SetLoginStartTime(0);
    }

    [Fact]
    public void TheTopListsChampionIsBroadcastByItsTitle()
    {
        m_kRun.Login();
        SYSBroadcastSystem kBroadcasts = Singleton<SYSBroadcastSystem>.Instance();
        int nCount = kBroadcasts.GetBroadcastListCount();
        GameEvent kEvent = new GameEvent();
        kEvent.eventtype = (int)EGameEvent.GE_Broadcast;
        kEvent.intparam = new List<int> { 7005, 100 };
        kEvent.strparam = new List<string> { "Lu Bu" };
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kEvent);
        // a list without its row says nothing
        GameEvent kUnknown = new GameEvent();
        kUnknown.eventtype = (int)EGameEvent.GE_Broadcast;
        // This event differs from the first only in its second number, 55 rather than 100.
        kUnknown.intparam = new List<int> { 7005, 55 };
        kUnknown.strparam = kEvent.strparam;
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kUnknown);
        Assert.True(m_kRun.RunUntil(delegate() { return kBroadcasts.GetBroadcastListCount() > nCount; }));
        // Ten more frames give the second event time to add a broadcast; the count shows it added
        // none.
        m_kRun.Frames(10);
        Assert.Equal(nCount + 1, kBroadcasts.GetBroadcastListCount());
        string strText = null;
        kBroadcasts.PopOneBroadcastText(ref strText);
        Assert.Equal("Lu Bu is the mightiest lord!", strText);
        kBroadcasts.FinishOneText();
    }
}
