// Stand-in for the Unity engine (not the engine): Time, advanced by EngineHost.Frame().
using System.Diagnostics;

namespace UnityEngine
{
    public sealed class Time
    {
        static readonly Stopwatch s_kClock = Stopwatch.StartNew();
        // added to the clock so that realtimeSinceStartup moves on at least as fast as the frames do
        // when the host steps frames with a fixed delta faster than real time
        static double s_dRealOffset;
        internal static float s_fTime;
        internal static float s_fDeltaTime;
        internal static float s_fUnscaledTime;
        internal static float s_fUnscaledDeltaTime;
        internal static float s_fTimeScale = 1f;
        internal static int s_nFrameCount;
        static float s_fFixedDeltaTime = 0.02f;

        public static float time { get { return s_fTime; } }
        public static float deltaTime { get { return s_fDeltaTime; } }
        public static float unscaledTime { get { return s_fUnscaledTime; } }
        public static float unscaledDeltaTime { get { return s_fUnscaledDeltaTime; } }
        public static float smoothDeltaTime { get { return s_fDeltaTime; } }
        public static float timeSinceLevelLoad { get { return s_fTime; } }
        public static int frameCount { get { return s_nFrameCount; } }
        public static float fixedDeltaTime { get { return s_fFixedDeltaTime; } set { s_fFixedDeltaTime = value; } }
        public static float realtimeSinceStartup { get { return (float)RealNow(); } }
        public static float timeScale
        {
            get { return s_fTimeScale; }
            set { s_fTimeScale = value < 0f ? 0f : value; }
        }

        internal static double RealNow() { return s_kClock.Elapsed.TotalSeconds + s_dRealOffset; }

        // One frame: unscaledDelta is the frame's length in real (or host-fixed) seconds.
        internal static void Advance(float unscaledDelta)
        {
            double now = RealNow();
            s_nFrameCount++;
            s_fUnscaledDeltaTime = unscaledDelta;
            s_fUnscaledTime += unscaledDelta;
            s_fDeltaTime = unscaledDelta * s_fTimeScale;
            s_fTime += s_fDeltaTime;
            if (now < s_fUnscaledTime) s_dRealOffset += s_fUnscaledTime - now;
        }

        internal static void ResetState()
        {
            s_fTime = 0f;
            s_fDeltaTime = 0f;
            s_fUnscaledTime = 0f;
            s_fUnscaledDeltaTime = 0f;
            s_fTimeScale = 1f;
            s_nFrameCount = 0;
            s_fFixedDeltaTime = 0.02f;
            s_dRealOffset = 0.0;
            s_kClock.Restart();
        }
    }
}
