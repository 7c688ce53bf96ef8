using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The game as the host starts it (GameCreate under the engine stand-in, the platform SDK behind
/// the Android bridge, the channel's web endpoints on the game server stand-in), with the stand-in
/// running in this process on free ports. The game keeps its systems in singletons, so one run
/// serves every test of the collection: the start and the login happen once.
/// </summary>
public class GameRun : IDisposable
{
    public FrameServer Server;
    public WebServer Web;
    public Scenario Scenario;
    public GameObject Scene;

    public GameRun()
    {
        int nPort = FreePort();
        int nWebPort = FreePort();
        Dictionary<string, string> kValues = new Dictionary<string, string>();
        kValues["host"] = "127.0.0.1";
        kValues["port"] = nPort.ToString();
        kValues["webport"] = nWebPort.ToString();
        kValues["web"] = "http://127.0.0.1:" + nWebPort;
        Scenario = new Scenario(Path.Combine(AppContext.BaseDirectory, "scenarios", "start.json"), kValues);
        // Each test's own answers of the server (tests/Game.Tests/TestScenarios/*.json).
        string strTestScenarios = Path.Combine(AppContext.BaseDirectory, "TestScenarios");
        if (Directory.Exists(strTestScenarios))
        {
            foreach (string strFile in Directory.GetFiles(strTestScenarios, "*.json"))
            {
                Scenario.Add(strFile);
            }
        }
        Server = new FrameServer(Scenario, nPort);
        Web = new WebServer(Scenario, nWebPort);
        Server.Start();
        Web.Start();

        EngineHost.Reset();
        EngineHost.FixedDeltaTime = 1f / 30f;
        EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        AndroidJavaObject.Device = delegate(string strClass, string strMethod, object[] kArgs)
        {
            return strClass.EndsWith(".currentActivity") ? PlatformSdk.Call(strMethod, kArgs) : null;
        };
        PlatformSdk.SendToGame = delegate(string strMethod, string strJson)
        {
            SdkCallback kCallback = (SdkCallback)UnityEngine.Object.FindObjectOfType(typeof(SdkCallback));
            if (kCallback != null)
            {
                kCallback.gameObject.SendMessage(strMethod, strJson);
            }
        };
        SdkDataBase kData = Singleton<SdkInterface>.Instance().Data;
        kData.ServerListUrl = kValues["web"] + "/info.php";
        kData.GetCharList = kValues["web"] + "/view_server_chars/get_char_list.php";
        kData.TopTeamUrl = kValues["web"] + "/topteam";
        kData.GBattleRecordUrl = kValues["web"] + "/gbattlerecord.php";

        Scene = new GameObject("GameCreate");
        Scene.AddComponent<GameCreate>();
        Assert.True(RunUntil(delegate() { return Game.Instance() != null && Game.Instance().IsInitialized; }), "the game did not get through its start");
    }

    /// <summary>
    /// Runs frames, with the time the network needs between them, until the condition holds or
    /// the seconds are up; tells whether it held.
    /// </summary>
    public bool RunUntil(Func<bool> kCondition, float fSeconds = 20f)
    {
        System.Diagnostics.Stopwatch kClock = System.Diagnostics.Stopwatch.StartNew();
        while (kClock.Elapsed.TotalSeconds < fSeconds)
        {
            Frame();
            if (kCondition())
            {
                return true;
            }
            Thread.Sleep(2);
        }
        return false;
    }

    public void Frames(int nCount)
    {
        for (int i = 0; i < nCount; i++)
        {
            Frame();
            Thread.Sleep(2);
        }
    }

    void Frame()
    {
        EngineHost.Frame();
        PlatformSdk.DeliverReplies();
    }

    /// <summary>
    /// What the login screen's buttons do (the screen is an engine asset): the platform's
    /// sign-in, the server the list names as default, the game's login; then the start goes on to
    /// the city, and the frames run until all the player's data of the login has arrived (its
    /// answers go on arriving after the city has loaded; the friend asset comes last, and the
    /// card and troop systems copy theirs on the frame after).
    /// </summary>
    public void Login()
    {
        if (Game.Instance().GetCurScene() == ELevel.LVL_Town)
        {
            return;
        }
        Singleton<SdkInterface>.Instance().ShowLoginView();
        Assert.True(RunUntil(delegate() { return Singleton<SdkInterface>.Instance().IsLogined(); }), "the platform SDK did not sign in");
        SYSServerSystem.Instance().SetSelectConnectInfo(SYSServerSystem.Instance().DefaultServerId);
        Singleton<SYSLogin>.Instance().Login();
        Assert.True(RunUntil(delegate() { return Game.Instance().GetCurScene() == ELevel.LVL_Town && !Game.Instance().IsLoadingScene(); }), "the player did not enter the city");
        Assert.True(RunUntil(delegate()
        {
            return PlayerData.Instance().GetDataObject(DataTypeIndex.DTI_FriendAsset) != null
                && SYSCardSystem.Instance().FindOneCard(3) != null
                && SYSBuduiSystem.Instance().GetTroopData(SYSBuduiSystem.Instance().GetUsingPlan()) != null
                && PlayerData.Instance().GetDataObject(DataTypeIndex.DTI_Tech) != null
                && SYSInfoSystem.Instance().GetMoney() > 0;
        }), "the player's data of the login did not all arrive");
    }

    /// <summary>
    /// The messages of one type the server has received so far, newest last.
    /// </summary>
    public List<T> Received<T>(ProtocolType eType) where T : class
    {
        List<T> kList = new List<T>();
        foreach (KeyValuePair<int, object> kPair in Server.Received())
        {
            if (kPair.Key == (int)eType && kPair.Value is T)
            {
                kList.Add((T)kPair.Value);
            }
        }
        return kList;
    }

    public int ReceivedCount(ProtocolType eType)
    {
        int nCount = 0;
        foreach (KeyValuePair<int, object> kPair in Server.Received())
        {
            if (kPair.Key == (int)eType)
            {
                nCount++;
            }
        }
        return nCount;
    }

    static int FreePort()
    {
        TcpListener kListener = new TcpListener(IPAddress.Loopback, 0);
        kListener.Start();
        int nPort = ((IPEndPoint)kListener.LocalEndpoint).Port;
        kListener.Stop();
        return nPort;
    }

    public void Dispose()
    {
        Server.Stop();
        Web.Stop();
        if (Game.Instance() != null)
        {
            Game.Instance().Disconnect();
        }
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameRun>
{
}
