// Stand-in for the Unity engine (not the engine): EngineHost is the stand-in's own API, not the
// engine's. The host program and the tests use it to run frames and to give the settings that the
// engine would take from the player build (resource folder, data paths, platform).
using System;
using System.IO;
using System.Threading;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly System.Diagnostics.Stopwatch s_kFrameClock = new System.Diagnostics.Stopwatch();
        static string s_strResourcesPath;
        static string s_strPersistentDataPath;
        static string s_strDataPath;
        static string s_strStreamingAssetsPath;
        static string s_strTemporaryCachePath;

        // > 0: every frame advances Time by this many seconds; 0: by the real time since the last frame.
        public static float FixedDeltaTime = 0f;

        // Longest frame step when the real time is used.
        public static float MaximumDeltaTime = 1f / 3f;

        // Frames a second that Run paces itself to when the real time is used (Application.targetFrameRate wins when set).
        public static int FrameRate = 30;

        public static RuntimePlatform Platform = RuntimePlatform.WindowsPlayer;
        public static bool IsEditor = false;

        // Set by Application.Quit().
        public static bool QuitRequested { get; internal set; }

        // Every Debug message, after it was written to the console.
        public static event Action<LogType, string> LogReceived;

        // The folder Resources.Load reads: GAME_RESOURCES, else the first folder named Resources
        // walking up from the program's folder.
        public static string ResourcesPath
        {
            get
            {
                if (s_strResourcesPath == null) s_strResourcesPath = FindResourcesFolder();
                return s_strResourcesPath;
            }
            set { s_strResourcesPath = value; }
        }

        public static string PersistentDataPath
        {
            get { return s_strPersistentDataPath ?? (s_strPersistentDataPath = RunFolder("persistent")); }
            set { s_strPersistentDataPath = value; }
        }

        public static string DataPath
        {
            get { return s_strDataPath ?? (s_strDataPath = RunFolder("data")); }
            set { s_strDataPath = value; }
        }

        public static string StreamingAssetsPath
        {
            get { return s_strStreamingAssetsPath ?? (s_strStreamingAssetsPath = RunFolder("streaming")); }
            set { s_strStreamingAssetsPath = value; }
        }

        public static string TemporaryCachePath
        {
            get { return s_strTemporaryCachePath ?? (s_strTemporaryCachePath = RunFolder("cache")); }
            set { s_strTemporaryCachePath = value; }
        }

        static string RunFolder(string name)
        {
            return Path.Combine(Directory.GetCurrentDirectory(), "run", name).Replace('\\', '/');
        }

        static string FindResourcesFolder()
        {
            string env = Environment.GetEnvironmentVariable("GAME_RESOURCES");
            if (!string.IsNullOrEmpty(env)) return env;
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null)
            {
                string candidate = Path.Combine(dir.FullName, "Resources");
                if (Directory.Exists(candidate)) return candidate;
                dir = dir.Parent;
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
        }

        // One frame: Time moves on, then Start, Update, Invoke timers, coroutines, LateUpdate,
        // end-of-frame coroutines and the destroys asked for during the frame.
        public static void Frame()
        {
            float delta;
            if (FixedDeltaTime > 0f) delta = FixedDeltaTime;
            else
            {
                delta = s_kFrameClock.IsRunning ? (float)s_kFrameClock.Elapsed.TotalSeconds : 0f;
                if (delta > MaximumDeltaTime) delta = MaximumDeltaTime;
                s_kFrameClock.Restart();
            }
            Time.Advance(delta);
            Lifecycle.RunFrame();
        }

        // Runs up to frames frames, stopping early when the game asks to quit; gives the frames run.
        public static int Run(int frames)
        {
            int n = 0;
            while (n < frames && !QuitRequested)
            {
                RunOneFrame();
                n++;
            }
            return n;
        }

        // Runs frames until the game asks to quit or seconds of real time have passed (seconds <= 0: no limit).
        public static int RunUntilQuit(float seconds)
        {
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            int n = 0;
            while (!QuitRequested && (seconds <= 0f || clock.Elapsed.TotalSeconds < seconds))
            {
                RunOneFrame();
                n++;
            }
            return n;
        }

        static void RunOneFrame()
        {
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            Frame();
            if (FixedDeltaTime > 0f) return;
            int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : FrameRate;
            if (rate <= 0) return;
            int wait = (int)(1000.0 / rate - clock.Elapsed.TotalMilliseconds);
            if (wait > 0) Thread.Sleep(wait);
        }

        // For tests: destroys every object, resets Time, Random and the stand-in's other statics.
        public static void Reset()
        {
            Lifecycle.ResetState();
            Time.ResetState();
            Random.ResetState();
            Camera.ResetState();
            Resources.ResetState();
            PlayerPrefs.ResetState();
            Application.ResetState();
            QuitRequested = false;
            s_kFrameClock.Reset();
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            Lifecycle.QueueDestroy(obj, t);
        }

        internal static void OnLog(LogType type, string message)
        {
            Action<LogType, string> handler = LogReceived;
            if (handler != null) handler(type, message);
        }
    }
}
