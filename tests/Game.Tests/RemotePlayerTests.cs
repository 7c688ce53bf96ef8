using System;
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

/// <summary>
/// Job 33: other players in the city (SYSRemotePlayerSystem; City with its CityPlayer and
/// RemoteCityPlayer avatars; the list UIRemotePlayers).
/// </summary>
[Collection("Game")]
public class RemotePlayerTests : IDisposable
{
    GameRun m_kRun;
    PanelAssets m_kAssets = new PanelAssets();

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
        m_kRun.Server.Push((int)ProtocolType.SC_PLAYERVIEW_ADD, kAdd);
        Assert.True(m_kRun.RunUntil(delegate() { return Remote().GetPlayersInfo().ContainsKey((uint)kPlayers[0].playerid) && !Remote().GetPlayersInfo()[(uint)kPlayers[0].playerid].bRobot; }));
    }

    void Leaves(params int[] kIds)
    {
        SCViewPlayerRemoveList kRemove = new SCViewPlayerRemoveList();
        kRemove.playerid.AddRange(kIds);
        m_kRun.Server.Push((int)ProtocolType.SC_PLAYERVIEW_REMOVE, kRemove);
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
        m_kRun.RunUntil(delegate() { return Remote().GetDirtyFlag() != nDirty; }, 2f);
    }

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
    /// What the town scene brings: the avatars' model (with its idle and run clips) and the name
    /// bars over them.
    /// </summary>
    void GiveCityAssets()
    {
        GameObject kAvatar = m_kAssets.Prefab("Char/City_Avatar1");
        if (kAvatar.GetComponent<Animation>() == null)
        {
            Animation kAnimation = kAvatar.AddComponent<Animation>();
            kAnimation.AddClip(new AnimationClip(), "idle0");
            kAnimation.AddClip(new AnimationClip(), "run");
        }
        m_kAssets.Give<UIPlayerNameBarMgr>("UI/UI_PlayerNameBar_Prefab", delegate(UIPlayerNameBarMgr kBars)
        {
            PanelAssets.Fill(kBars.m_kItem.AddComponent<UIPlayerNameBarItem>());
        });
    }

    static RemoteCityPlayer AvatarNamed(string strName)
    {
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
        StartData.Login(m_kRun);
        GiveCityAssets();
        GameObject kCity = new GameObject("City");
        kCity.AddComponent<City>();
        m_kRun.Frames(2);
        Assert.NotNull(Object.FindObjectOfType(typeof(CityPlayer)));

        // the places around the player are all taken, by robots where no one else is
        int nPlaces = Remote().GetPlayersInfo().Count;
        Comes(Player(20001, "Liu", 3, 2));
        Assert.Equal(nPlaces, Remote().GetPlayersInfo().Count);
        Assert.True(m_kRun.RunUntil(delegate() { return AvatarNamed("Liu") != null; }));

        Moves(20001, 10f, 20f, 4);
        Assert.Equal(new Vector3(10f, 0f, 20f), Remote().GetPlayersInfo()[20001].position);
        Assert.True(m_kRun.RunUntil(delegate() { return AvatarNamed("Liu").GetComponent<NavMeshAgent>().destination == new Vector3(10f, 0f, 20f); }));

        // the main screen's list of other players, and a look at Liu (behind the wait overlay)
        PrefabStandIn.AddWaitOverlay();
        m_kAssets.Give<UIPortraitById>("UI/UIPortrait_Prefab", delegate(UIPortraitById kPortrait) { PanelAssets.Fill(kPortrait.m_kUIPortrait); });
        m_kAssets.Give<UIRemotePlayers>("UI/UI_REMOTEPLAYERINFO_Prefab", delegate(UIRemotePlayers kList)
        {
            UIRemotePlayerBaseItem kRow = kList.m_kRemotePlayerBaseItem.AddComponent<UIRemotePlayerBaseItem>();
            kRow.m_kPanelBase = kList;
            PanelAssets.Fill(kRow);
        });
        UIRemotePlayers kScreen = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_REMOTE_PLAYER).GetComponent<UIRemotePlayers>();
        m_kRun.Frames(2);
        UIRemotePlayerBaseItem[] kRows = kScreen.m_kGridBase.GetComponentsInChildren<UIRemotePlayerBaseItem>();
        Assert.Single(kRows);
        Assert.Equal("Liu", kRows[0].m_kLabPlayerName.text);
        int nAsked = m_kRun.ReceivedCount(ProtocolType.CS_REQ_REMOTEPLAYER_DETAILEDINFO);
        kRows[0].SendMessage("OnClick");
        Assert.True(m_kRun.RunUntil(delegate() { return Remote().GetRemotePlayerDetailedInfo(20001) != null; }));
        Assert.Equal(new int[] { 20001 }, m_kRun.Received<GameEvent>(ProtocolType.CS_REQ_REMOTEPLAYER_DETAILEDINFO)[nAsked].intparam.ToArray());
        SYSRemotePlayerSystem.RemotePlayerDetailedInfo kLiu = Remote().GetRemotePlayerDetailedInfo(20001);
        Assert.Equal(1500, kLiu.m_iZhanValue);
        Assert.Equal(1, kLiu.m_nWarriorsOnBattle);
        Assert.Equal(2, kLiu.m_kWarriorCards[0].GetCsvId());
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_REMOTE_PLAYER);

        Leaves(20001);
        Assert.True(m_kRun.RunUntil(delegate() { return AvatarNamed("Liu") == null; }));
        Assert.Equal(nPlaces, Remote().GetPlayersInfo().Count);
        Object.Destroy(kCity);
        // what the town scene's leaving takes with it
        foreach (Component kLeft in Object.FindObjectsOfType(typeof(RemoteCityPlayer)))
        {
            m_kAssets.LeftOver(kLeft.gameObject);
        }
        m_kAssets.LeftOver(((Component)Object.FindObjectOfType(typeof(CityPlayer))).gameObject);
        m_kAssets.LeftOver(UIPlayerNameBarMgr.Instance.gameObject);
    }
}
