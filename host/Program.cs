// The host: does the engine's part for the game and no more. It builds the first scene's object
// (the one holding GameCreate), runs the engine stand-in's frames until it is stopped (a frame
// count, a time, Ctrl+C or the game quitting), and hands the game its settings: the web endpoint
// of the channel (the server list, which names the game server's address and port, and the others), the data folders, and the
// device's SDK (the platform SDK stand-in) behind the Android bridge.
using System;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        string strWeb = Setting(args, "--web", "GAME_WEB", "http://127.0.0.1:8081");
        string strResources = Setting(args, "--resources", "GAME_RESOURCES", null);
        string strData = Setting(args, "--data", "GAME_DATA", null);
        int nFrames = int.Parse(Setting(args, "--frames", "GAME_FRAMES", "0"));
        bool bLogin = Setting(args, "--login", "GAME_LOGIN", "1") != "0";
        float fSeconds = float.Parse(Setting(args, "--seconds", "GAME_SECONDS", "0"), System.Globalization.CultureInfo.InvariantCulture);

        if (strResources != null)
        {
            EngineHost.ResourcesPath = strResources;
        }
        if (strData != null)
        {
            EngineHost.PersistentDataPath = strData;
        }
        bool bStop = false;
        Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e) { e.Cancel = true; bStop = true; };

        // The channel's web endpoints are settings of the player build: here they point at the
        // game server stand-in's web port on this machine.
        SdkDataBase kData = Singleton<SdkInterface>.Instance().Data;
        kData.ServerListUrl = strWeb + "/info.php";
        kData.GetCharList = strWeb + "/view_server_chars/get_char_list.php";
        kData.TopTeamUrl = strWeb + "/topteam";
        kData.GBattleRecordUrl = strWeb + "/gbattlerecord.php";

        // The device: the publisher's SDK behind the Android activity, answering by messages to
        // the game's SdkCallback object once a frame.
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

        GameObject kScene = new GameObject("GameCreate");
        kScene.AddComponent<GameCreate>();

        int nRun = 0;
        System.Diagnostics.Stopwatch kClock = System.Diagnostics.Stopwatch.StartNew();
        while (!bStop && !EngineHost.QuitRequested
            && (nFrames <= 0 || nRun < nFrames)
            && (fSeconds <= 0f || kClock.Elapsed.TotalSeconds < fSeconds))
        {
            EngineHost.Run(1);
            PlatformSdk.DeliverReplies();
            if (bLogin)
            {
                bLogin = !PressLogin();
            }
            nRun++;
        }
        Debug.Log("Host stopped after " + nRun + " frames");
        return 0;
    }

    /// <summary>
    /// The login screen is an engine asset (a prefab) and can't be shown here, so the host presses
    /// its buttons as the player would once the game is ready: the platform's sign-in, then the
    /// game's login. True once the login request has gone out.
    /// </summary>
    static bool PressLogin()
    {
        Game kGame = Game.Instance();
        if (kGame == null || !kGame.IsInitialized)
        {
            return false;
        }
        if (!Singleton<SdkInterface>.Instance().IsLogined())
        {
            if (!Singleton<SdkInterface>.Instance().InSdkView)
            {
                Singleton<SdkInterface>.Instance().ShowLoginView();
            }
            return false;
        }
        // The login screen's server choice: the one the server list names as default.
        SYSServerSystem.Instance().SetSelectConnectInfo(SYSServerSystem.Instance().DefaultServerId);
        Singleton<SYSLogin>.Instance().Login();
        return true;
    }

    static string Setting(string[] args, string strName, string strEnv, string strDefault)
    {
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == strName)
            {
                return args[i + 1];
            }
        }
        string strValue = Environment.GetEnvironmentVariable(strEnv);
        return string.IsNullOrEmpty(strValue) ? strDefault : strValue;
    }
}
