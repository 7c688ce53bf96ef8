// Stand-in for the Unity engine (not the engine): Application, Screen, SystemInfo, Input and GUI.
// Paths, platform and isEditor come from EngineHost's settings; the machine has no touch screen,
// no keys pressed and draws no GUI.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public sealed class Application
    {
        public static int targetFrameRate = -1;

        public static string persistentDataPath { get { return EnsureFolder(EngineHost.PersistentDataPath); } }
        public static string dataPath { get { return EngineHost.DataPath; } }
        public static string streamingAssetsPath { get { return EngineHost.StreamingAssetsPath; } }
        public static string temporaryCachePath { get { return EnsureFolder(EngineHost.TemporaryCachePath); } }
        public static RuntimePlatform platform { get { return EngineHost.Platform; } }
        public static bool isEditor { get { return EngineHost.IsEditor; } }
        public static bool isPlaying { get { return true; } }
        static string s_strLoadedLevelName = "";
        /// <summary>
        /// Always 0, even after LoadLevel, whereas Unity gives the index of the loaded scene.
        /// </summary>
        public static int loadedLevel { get { return 0; } }
        public static string loadedLevelName { get { return s_strLoadedLevelName; } }
        /// <summary>
        /// Always false, because LoadLevel finishes before it returns.
        /// </summary>
        public static bool isLoadingLevel { get { return false; } }
        /// <summary>
        /// Fixed to a local network whatever the machine's real connection, whereas Unity reports
        /// the actual state.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        static string EnsureFolder(string path)
        {
            try { Directory.CreateDirectory(path); }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            return path;
        }

        // The host stops its frame loop when it sees EngineHost.QuitRequested.
        public static void Quit()
        {
            Debug.Log("Application.Quit()");
            EngineHost.QuitRequested = true;
        }

        // Scenes are engine assets and not here: loading one leaves the objects kept with
        // DontDestroyOnLoad and destroys the rest, as leaving the old scene does.
        public static void LoadLevel(string name)
        {
            foreach (GameObject go in GameObject.s_kAll.ToArray())
            {
                if (go != null && (object)go.transform.parent == null && !go.m_bDontDestroyOnLoad) Object.Destroy(go);
            }
            s_strLoadedLevelName = name;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            // The whole load happens before this returns, whereas Unity loads in the background
            // over later frames.
            LoadLevel(name);
            return new AsyncOperation();
        }

        // There is no browser: the address is logged.
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL(" + url + ")"); }

        // Nothing is drawn, so no screenshot is written.
        public static void CaptureScreenshot(string filename) { }
        public static void CaptureScreenshot(string filename, int superSize) { }

        internal static void ResetState()
        {
            targetFrameRate = -1;
            s_strLoadedLevelName = "";
        }
    }

    public sealed class Screen
    {
        static int s_nWidth = 1280;
        static int s_nHeight = 720;

        public static int width { get { return s_nWidth; } }
        public static int height { get { return s_nHeight; } }
        /// <summary>
        /// Fixed at 96 rather than the display's real density; width and height likewise start at
        /// 1280 by 720 and change only through SetResolution.
        /// </summary>
        public static float dpi { get { return 96f; } }
        public static bool fullScreen;
        public static int sleepTimeout = -1;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The new size applies at once, whereas Unity switches resolution only when the
            // current frame has finished.
            s_nWidth = width;
            s_nHeight = height;
            fullScreen = fullscreen;
        }

        /// <summary>
        /// preferredRefreshRate is ignored.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { SetResolution(width, height, fullscreen); }
    }

    public sealed class SystemInfo
    {
        static string s_strDeviceId;

        public static int processorCount { get { return Environment.ProcessorCount; } }
        /// <summary>
        /// These values are fixed whatever the hardware, unlike Unity, which reads them from the
        /// machine and graphics device; only processorCount is real here.
        /// </summary>
        public static int systemMemorySize { get { return 4096; } }
        public static int graphicsMemorySize { get { return 1024; } }
        public static int graphicsShaderLevel { get { return 30; } }
        public static int graphicsPixelFillrate { get { return -1; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static bool supportsImageEffects { get { return false; } }
        public static bool supportsRenderTextures { get { return true; } }

        // One id for this machine's run folder, kept in a file under persistentDataPath.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_strDeviceId != null) return s_strDeviceId;
                string file = Path.Combine(Application.persistentDataPath, "device-id.txt");
                try
                {
                    if (File.Exists(file)) s_strDeviceId = File.ReadAllText(file).Trim();
                    if (string.IsNullOrEmpty(s_strDeviceId))
                    {
                        s_strDeviceId = Guid.NewGuid().ToString("N");
                        File.WriteAllText(file, s_strDeviceId);
                    }
                }
                catch (IOException)
                {
                    // When the file cannot be read or written, the id is new for this run only, so
                    // a later run may get a different one.
                    if (string.IsNullOrEmpty(s_strDeviceId)) s_strDeviceId = Guid.NewGuid().ToString("N");
                }
                return s_strDeviceId;
            }
        }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Clear = 12,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
        Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127,
        KeypadEnter = 271,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }

    // No touch screen, no keys pressed, the mouse resting at the screen's corner.
    public sealed class Input
    {
        public static bool multiTouchEnabled = true;
        public static bool imeIsSelected { get { return false; } }
        public static string compositionString { get { return ""; } }
        public static Vector2 compositionCursorPos;

        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static bool anyKey { get { return false; } }
        public static bool anyKeyDown { get { return false; } }
        public static string inputString { get { return ""; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKey(string name) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyDown(string name) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetKeyUp(string name) { return false; }
        public static bool GetButton(string buttonName) { return false; }
        public static bool GetButtonDown(string buttonName) { return false; }
        public static bool GetButtonUp(string buttonName) { return false; }
        public static float GetAxis(string axisName) { return 0f; }
        public static float GetAxisRaw(string axisName) { return 0f; }
        public static void ResetInputAxes() { }
    }

    // Immediate-mode GUI: nothing is drawn and no button is ever clicked.
    public sealed class GUI
    {
        public static Color color = Color.white;
        public static Color backgroundColor = Color.white;
        public static Color contentColor = Color.white;
        public static bool enabled = true;
        public static int depth;

        public static bool Button(Rect position, string text) { return false; }
        public static bool Button(Rect position, Texture image) { return false; }
        /// <summary>
        /// Returns the text unchanged because nothing can be typed, whereas Unity returns the text
        /// as the user edited it.
        /// </summary>
        public static string TextArea(Rect position, string text) { return text; }
        public static string TextArea(Rect position, string text, int maxLength) { return text; }
    }
}

namespace UnityEngine
{
    public enum TextAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2
    }
}
