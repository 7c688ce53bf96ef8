// Stand-in for the game server (not the server): a console program on 127.0.0.1 for running the
// client here. It listens on two ports: the game port, where it speaks the client's frame format
// (FrameServer), and the web port, where it answers the client's web endpoints (WebServer). What it
// answers comes from a scenario file (Scenario). Settings, each an argument or an environment
// variable:
//   --port N          GAMESERVER_PORT       the game port (default 9016)
//   --web-port N      GAMESERVER_WEB_PORT   the web port (default 8081)
//   --scenario FILE   GAMESERVER_SCENARIO   the scenario (default scenarios/start.json beside the
//                                           program)
//   --seconds N       GAMESERVER_SECONDS    stop after N seconds (default: run until Ctrl+C)
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

static class Program
{
    static int Main(string[] args)
    {
        int nPort = int.Parse(Setting(args, "--port", "GAMESERVER_PORT", "9016"));
        int nWebPort = int.Parse(Setting(args, "--web-port", "GAMESERVER_WEB_PORT", "8081"));
        string strScenario = Setting(args, "--scenario", "GAMESERVER_SCENARIO",
            Path.Combine(AppContext.BaseDirectory, "scenarios", "start.json"));
        double dSeconds = double.Parse(Setting(args, "--seconds", "GAMESERVER_SECONDS", "0"), System.Globalization.CultureInfo.InvariantCulture);

        Dictionary<string, string> kValues = new Dictionary<string, string>();
        kValues["host"] = "127.0.0.1";
        kValues["port"] = nPort.ToString();
        kValues["webport"] = nWebPort.ToString();
        kValues["web"] = "http://127.0.0.1:" + nWebPort;

        Scenario kScenario = new Scenario(strScenario, kValues);
        FrameServer kGame = new FrameServer(kScenario, nPort);
        WebServer kWeb = new WebServer(kScenario, nWebPort);
        kGame.Start();
        kWeb.Start();
        Log.Write("server", "game port 127.0.0.1:" + nPort + ", web port 127.0.0.1:" + nWebPort + ", scenario " + kScenario.m_strPath);

        ManualResetEvent kStop = new ManualResetEvent(false);
        Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e) { e.Cancel = true; kStop.Set(); };
        if (dSeconds > 0)
        {
            kStop.WaitOne(TimeSpan.FromSeconds(dSeconds));
        }
        else
        {
            kStop.WaitOne();
        }
        kGame.Stop();
        kWeb.Stop();
        Log.Write("server", "stopped");
        return 0;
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

/// <summary>
/// One line a thing that happened, flushed at once so a run's log can be followed.
/// </summary>
public static class Log
{
    static object ms_kLock = new object();

    public static void Write(string strPart, string strText)
    {
        lock (ms_kLock)
        {
            Console.WriteLine("[GameServer " + DateTime.Now.ToString("HH:mm:ss.fff") + " " + strPart + "] " + strText);
            Console.Out.Flush();
        }
    }
}
