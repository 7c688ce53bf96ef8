/*
 * Runs the other-players flow through a GameRun: a fake server pushes view, move, detail and event
 * messages, and each test runs frames until a dirty flag or predicate shows they were taken in. It
 * then checks SYSRemotePlayerSystem's player table, the city avatars (found through their name
 * bars) and the panels built from the prefabs GivenAssets supplies. Comes, Leaves and Moves wrap
 * the push-then-wait pattern, and every test calls Login first. The tests rely on the table's size
 * staying fixed: a joining player replaces a robot, and a leaving one is replaced by a robot.
 */
using System;
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

/// <summary>
/// Other players in the city (SYSRemotePlayerSystem; City with its CityPlayer and
/// RemoteCityPlayer avatars; the list UIRemotePlayers).
/// </summary>
[Collection("Game")]
public class RemotePlayerTests : IDisposable
{
    /// <summary>
    /// The shared run handed to the constructor by the Game collection; it holds the fake server
    /// and steps frames.
    /// </summary>
    GameRun m_kRun;
    /// <summary>
    /// Prefabs given during one test; Dispose releases them so they do not reach the next test.
    /// </summary>
    GivenAssets m_kAssets = new GivenAssets();

    public RemotePlayerTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    public void Dispose()
    {
        m_kAssets.Dispose();
    }

    static SYSRemotePlayerSystem Remote()
    {
        return Singleton<SYSRemotePlayerSystem>.Instance();
    }

    /// <summary>
    /// Builds one view entry with avatar 1; nLevel goes to zhanLevel and nCard to
    /// coreWarriorCardId.
    /// </summary>
    static RemotePlayerInfo Player(int nId, string strName, int nLevel, int nCard)
    {
        RemotePlayerInfo kPlayer = new RemotePlayerInfo();
        kPlayer.playerid = nId;
        kPlayer.playername = strName;
        kPlayer.avatarid = 1;
        kPlayer.zhanLevel = nLevel;
        kPlayer.coreWarriorCardId = nCard;
        return kPlayer;
    }

    /// <summary>
    /// The server's view changes, each waited for until the system has taken them in.
    /// </summary>
    void Comes(params RemotePlayerInfo[] kPlayers)
    {
        SCViewPlayerAddList kAdd = new SCViewPlayerAddList();
        kAdd.changedlist.AddRange(kPlayers);
        // The flag is read before the push, so the wait ends on any change. If the push never
        // changes it, RunUntil returns false and the assertion fails.
        int nDirty = Remote().GetDirtyFlag();
        m_kRun.Server.Push((int)ProtocolType.SC_PLAYERVIEW_ADD, kAdd);
        Assert.True(m_kRun.RunUntil(delegate() { return Remote().GetDirtyFlag() != nDirty; }));
    }

    void Leaves(params int[] kIds)
    {
        SCViewPlayerRemoveList kRemove = new SCViewPlayerRemoveList();
        kRemove.playerid.AddRange(kIds);
        m_kRun.Server.Push((int)ProtocolType.SC_PLAYERVIEW_REMOVE, kRemove);
        // Only the first id is waited on. It counts as handled once it is gone from the table or
        // its entry has become a robot, since freed places are refilled.
        Assert.True(m_kRun.RunUntil(delegate() { return !Remote().GetPlayersInfo().ContainsKey((uint)kIds[0]) || Remote().GetPlayersInfo()[(uint)kIds[0]].bRobot; }));
    }

    void Moves(int nId, float fX, float fZ, int nLevel)
    {
        SCViewPositionDiffData kMove = new SCViewPositionDiffData();
        kMove.playerid = nId;
        kMove.destposx = fX;
        kMove.destposz = fZ;
        kMove.zhanLevel = nLevel;
        int nDirty = Remote().GetDirtyFlag();
        m_kRun.Server.Push((int)ProtocolType.SC_POSITON_DIFFDATA, kMove);
        // The wait is short and its result is not asserted, because a move for a player not in the
        // view changes nothing and must not fail the test.
        m_kRun.RunUntil(delegate() { return Remote().GetDirtyFlag() != nDirty; }, 0.5f);
    }

    /// <summary>
    /// The table size stays fixed, so this count of non-robot entries is what rises and falls as
    /// players come and go.
    /// </summary>
    static int Humans()
    {
        int nCount = 0;
        foreach (SYSRemotePlayerSystem.RemotePlayer kPlayer in Remote().GetPlayersInfo().Values)
        {
            nCount += kPlayer.bRobot ? 0 : 1;
        }
        return nCount;
    }

    /// <summary>
    /// What the town scene brings: the avatars' models (with their idle and run clips) and the
    /// name bars over them.
    /// </summary>
    void GiveCityAssets()
    {
        // Every character row gets a model prefab. Any prefab without an Animation gets one with
        // empty clips named idle0 and run.
        foreach (CSVCharList.Item kChar in CSVCharList.Instance().m_kItems.Values)
        {
            GameObject kAvatar = m_kAssets.Prefab(kChar.strAvatarPrefab);
            if (kAvatar.GetComponent<Animation>() == null)
            {
                Animation kAnimation = kAvatar.AddComponent<Animation>();
                kAnimation.AddClip(new AnimationClip(), "idle0");
                kAnimation.AddClip(new AnimationClip(), "run");
            }
        }
        m_kAssets.Give<UIPlayerNameBarMgr>("UI/UI_PlayerNameBar_Prefab", delegate(UIPlayerNameBarMgr kBars)
        {
            PanelAssets.Fill(kBars.m_kItem.AddComponent<UIPlayerNameBarItem>());
        });
    }

    static RemoteCityPlayer AvatarNamed(string strName)
    {
        // Scans all name bars for one in use, showing strName and tracking a transform, and
        // returns that transform's RemoteCityPlayer. Until the avatar and its bar both exist, it
        // returns null.
        foreach (UIPlayerNameBarItem kBar in Object.FindObjectsOfType(typeof(UIPlayerNameBarItem)))
        {
            if (kBar.m_bInUse && kBar.m_kName.text == strName && kBar.m_kTrans != null)
            {
                return kBar.m_kTrans.GetComponent<RemoteCityPlayer>();
            }
        }
        return null;
    }

    [Fact]
    public void APlayerComingIntoViewWalksInTheCityAndCanBeLookedAt()
    {
        m_kRun.Login();
        GiveCityAssets();
        GameObject kCity = new GameObject("City");
        kCity.AddComponent<City>();
        // Two frames let City start up; the CityPlayer check below depends on that.
        m_kRun.Frames(2);
        Assert.NotNull(Object.FindObjectOfType(typeof(CityPlayer)));

        // the places around the player are all taken, by robots where no one else is
        int nPlaces = Remote().GetPlayersInfo().Count;
        Comes(Player(20001, "Liu", 3, 2));
        Assert.Equal(nPlaces, Remote().GetPlayersInfo().Count);
        // a second player, coming while the avatars are still brought in one by one: both get one
        Comes(Player(20002, "Guan", 2, 1));
        Assert.True(m_kRun.RunUntil(delegate() { return AvatarNamed("Liu") != null && AvatarNamed("Guan") != null; }));

        // Moves Liu to x 10, z 20; both the stored position and the agent's destination are
        // expected as (10, 0, 20).
        Moves(20001, 10f, 20f, 4);
        Assert.Equal(new Vector3(10f, 0f, 20f), Remote().GetPlayersInfo()[20001].position);
        Assert.True(m_kRun.RunUntil(delegate() { return AvatarNamed("Liu").GetComponent<NavMeshAgent>().destination == new Vector3(10f, 0f, 20f); }));

        // the main screen's list of other players, and a look at Liu (behind the wait overlay)
        PanelAssets.GiveWaitOverlay();
        m_kAssets.Give<UIPortraitById>("UI/UIPortrait_Prefab", delegate(UIPortraitById kPortrait) { PanelAssets.Fill(kPortrait.m_kUIPortrait); });
        m_kAssets.Give<UIRemotePlayers>("UI/UI_REMOTEPLAYERINFO_Prefab", delegate(UIRemotePlayers kList)
        {
            UIRemotePlayerBaseItem kRow = kList.m_kRemotePlayerBaseItem.AddComponent<UIRemotePlayerBaseItem>();
            kRow.m_kPanelBase = kList;
            PanelAssets.Fill(kRow);
        });
        m_kAssets.Give<UICharacterInfo>("UI/UI_CHAR_INFO_Prefab", delegate(UICharacterInfo kInfo)
        {
            // Nine content labels and five warrior labels. Content1 is read later for the shown
            // name.
            for (int i = 0; i < 9; i++)
            {
                kInfo.m_kLabContentList.Add(PanelAssets.Child<UILabel>(kInfo.gameObject, "Content" + i));
            }
            for (int i = 0; i < 5; i++)
            {
                kInfo.m_kListWarriorName.Add(PanelAssets.Child<UILabel>(kInfo.gameObject, "Warrior" + i));
            }
        });
        UIRemotePlayers kScreen = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_REMOTE_PLAYER).GetComponent<UIRemotePlayers>();
        m_kRun.Frames(2);
        // one row for each player, robots left out
        UIRemotePlayerBaseItem[] kRows = kScreen.m_kGridBase.GetComponentsInChildren<UIRemotePlayerBaseItem>();
        Assert.Equal(Humans(), kRows.Length);
        UIRemotePlayerBaseItem kLiuRow = System.Array.Find(kRows, delegate(UIRemotePlayerBaseItem kRow) { return kRow.m_kLabPlayerName.text == "Liu"; });
        // The request count before the click, so the entry at index nAsked is the request the
        // click sends.
        int nAsked = m_kRun.ReceivedCount(ProtocolType.CS_REQ_REMOTEPLAYER_DETAILEDINFO);
        kLiuRow.SendMessage("OnClick");
        Assert.True(m_kRun.RunUntil(delegate() { return Remote().GetRemotePlayerDetailedInfo(20001) != null; }));
        // The request names the player through intparam, here just 20001.
        Assert.Equal(new int[] { 20001 }, m_kRun.Received<GameEvent>(ProtocolType.CS_REQ_REMOTEPLAYER_DETAILEDINFO)[nAsked].intparam.ToArray());
        SYSRemotePlayerSystem.RemotePlayerDetailedInfo kLiu = Remote().GetRemotePlayerDetailedInfo(20001);
        Assert.Equal(1500, kLiu.m_iZhanValue);
        Assert.Equal(1, kLiu.m_nWarriorsOnBattle);
        Assert.Equal(2, kLiu.m_kWarriorCards[0].GetCsvId());
        // Liu's profile opens, and stays his when the player's own data changes
        UICharacterInfo kProfile = null;
        // The lambda stores the profile found so the later checks can use it.
        Assert.True(m_kRun.RunUntil(delegate() { kProfile = Object.FindObjectOfType<UICharacterInfo>(); return kProfile != null; }));
        m_kRun.Frames(1);
        // Changes the player's own data while Liu's profile is open; the next line checks the
        // profile did not switch to it.
        PlayerStart.Restore(m_kRun, ProtocolType.SC_RESERVED_ASSET);
        Assert.EndsWith("Liu", kProfile.m_kLabContentList[1].text);
        UIEventListener.Get(kProfile.m_kBtnClose).onClick(kProfile.m_kBtnClose);
        // Unity's overloaded == makes a destroyed component compare equal to null, so this waits
        // for the close to go through.
        Assert.True(m_kRun.RunUntil(delegate() { return kProfile == null; }));
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_REMOTE_PLAYER);

        // Both ids go in one message. Leaves waits on Liu only, and the next line waits for both
        // avatars.
        Leaves(20001, 20002);
        Assert.True(m_kRun.RunUntil(delegate() { return AvatarNamed("Liu") == null && AvatarNamed("Guan") == null; }));
        Assert.Equal(nPlaces, Remote().GetPlayersInfo().Count);
        Object.Destroy(kCity);
        // what the town scene's leaving takes with it
        foreach (Component kLeft in Object.FindObjectsOfType(typeof(RemoteCityPlayer)))
        {
            m_kAssets.LeftOver(kLeft.gameObject);
        }
        // The cast is needed because the non-generic FindObjectOfType returns a plain Object.
        m_kAssets.LeftOver(((Component)Object.FindObjectOfType(typeof(CityPlayer))).gameObject);
        m_kAssets.LeftOver(UIPlayerNameBarMgr.Instance.gameObject);
    }

    [Fact]
    public void TheViewKeepsItsPlacesFilledWithRobots()
    {
        m_kRun.Login();
        int nPlaces = Remote().GetPlayersInfo().Count;
        // Login may already have brought in humans, so later counts are relative to this one.
        int nHumans = Humans();

        Comes(Player(20011, "Ma", 1, 0));
        Assert.Equal(nPlaces, Remote().GetPlayersInfo().Count);
        Assert.Equal(nHumans + 1, Humans());

        // the same player sent again is taken as he now is, and takes no second place
        Comes(Player(20011, "Ma Chao", 2, 0));
        Assert.Equal("Ma Chao", Remote().GetPlayersInfo()[20011].playername);
        Assert.Equal(nHumans + 1, Humans());

        // a player the view doesn't hold leaves nothing and moves nowhere
        SCViewPlayerRemoveList kUnknown = new SCViewPlayerRemoveList();
        kUnknown.playerid.Add(404);
        // Pushed without a wait. The checks after the next Comes show whether it removed anything.
        m_kRun.Server.Push((int)ProtocolType.SC_PLAYERVIEW_REMOVE, kUnknown);
        Moves(405, 1f, 1f, 1);
        Comes(Player(20012, "Pang", 1, 0));
        // A move for an id the view does not hold must not add it.
        Assert.False(Remote().GetPlayersInfo().ContainsKey(405));
        Assert.Equal(nPlaces, Remote().GetPlayersInfo().Count);
        Assert.Equal(nHumans + 2, Humans());

        // a move keeps the ground's x and z
        Moves(20012, 3.5f, -2f, 5);
        Assert.Equal(new Vector3(3.5f, 0f, -2f), Remote().GetPlayersInfo()[20012].position);
        Assert.Equal(5, Remote().GetPlayersInfo()[20012].zhanLevel);

        // Leaves waits on 20011 only. The test relies on 20012, sent in the same message, being
        // gone by then too.
        Leaves(20011, 20012);
        Assert.False(Remote().GetPlayersInfo().ContainsKey(20012));
        Assert.Equal(nPlaces, Remote().GetPlayersInfo().Count);
        Assert.Equal(nHumans, Humans());
    }

    [Fact]
    public void AnotherPlayersDetailIsRefilledInPlace()
    {
        m_kRun.Login();
        SCRemotePlayerDetailedInfo kInfo = new SCRemotePlayerDetailedInfo();
        kInfo.iRemotePlayerID = 20021;
        kInfo.strRemotePlayerName = "Xu";
        kInfo.iZhanValue = 800;
        // The second card is later expected to read as csv id 3 at level 4.
        kInfo.kTroopInfo.Add(PlayerStart.OneCard(1, 1, 3, 0));
        kInfo.kTroopInfo.Add(PlayerStart.OneCard(2, 3, 4, 0));
        // Detailed info reports through PlayerData's own dirty flag, not the view's.
        int nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_RemotePlayerDetailedInfo);
        m_kRun.Server.Push((int)ProtocolType.SC_REMOTEPLAYER_DETAILEDINFO, kInfo);
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_RemotePlayerDetailedInfo) != nDirty; }));
        SYSRemotePlayerSystem.RemotePlayerDetailedInfo kXu = Remote().GetRemotePlayerDetailedInfo(20021);
        Assert.Equal(2, kXu.m_nWarriorsOnBattle);
        Assert.Equal(3, kXu.m_kWarriorCards[1].GetCsvId());
        Assert.Equal(4, kXu.m_kWarriorCards[1].GetLevel());

        kInfo.iZhanValue = 900;
        // The same player is sent again with a higher value and one card fewer.
        kInfo.kTroopInfo.RemoveAt(1);
        nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_RemotePlayerDetailedInfo);
        m_kRun.Server.Push((int)ProtocolType.SC_REMOTEPLAYER_DETAILEDINFO, kInfo);
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_RemotePlayerDetailedInfo) != nDirty; }));

        // The stored object is refilled rather than replaced, so anyone holding it sees the new
        // values.
        Assert.Same(kXu, Remote().GetRemotePlayerDetailedInfo(20021));
        Assert.Equal(900, kXu.m_iZhanValue);
        Assert.Equal(1, kXu.m_nWarriorsOnBattle);
        // An id never sent has no detail.
        Assert.Null(Remote().GetRemotePlayerDetailedInfo(20022));
    }

    [Fact]
    public void ACasualFightsResultIsTold()
    {
        m_kRun.Login();
        m_kAssets.GiveMessageBoxes();
        // Clears earlier messages so the count below reaches exactly two for these results.
        PanelAssets.CloseMessages();
        foreach (int nResult in new int[] { 1, 0 })
        {
            GameEvent kResult = new GameEvent();
            kResult.eventtype = GameEventType.GET_CASUAL_FIGHT_RESULT;
            // Results 1 then 0 are pushed, each naming Liu as the opponent.
            kResult.intparam.Add(nResult);
            kResult.strparam.Add("Liu");
            m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kResult);
        }
        Assert.True(m_kRun.RunUntil(delegate() { return PanelAssets.Messages().Count == 2; }));

        Assert.Equal(new string[] { "Against Liu: you lost.", "Against Liu: you won." }, PanelAssets.Messages().ToArray());
    }
}
