// Stand-in for the Unity engine (not the engine): Debug writes each message to the console with its
// level; drawing helpers keep nothing.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public sealed class Debug
    {
        static readonly object s_kLock = new object();

        /// <summary>
        /// Always true in this stub, while Unity gives false in a player built without the
        /// development option.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        /// <summary>
        /// context is ignored here, while in the Unity editor it is the object highlighted when the
        /// console message is selected.
        /// </summary>
        internal static void Write(LogType type, object message, Object context)
        {
            string text = message == null ? "Null" : message.ToString();
            string level;
            switch (type)
            {
                case LogType.Error: level = "Error"; break;
                case LogType.Assert: level = "Assert"; break;
                case LogType.Warning: level = "Warning"; break;
                case LogType.Exception: level = "Exception"; break;
                default: level = "Log"; break;
            }
            string line = "[" + level + "] " + text;
            lock (s_kLock)
            {
                if (type == LogType.Log || type == LogType.Warning) Console.Out.WriteLine(line);
                else Console.Error.WriteLine(line);
            }
            EngineHost.OnLog(type, text);
        }

        public static void Log(object message) { Write(LogType.Log, message, null); }
        public static void Log(object message, Object context) { Write(LogType.Log, message, context); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, context); }
        public static void LogError(object message) { Write(LogType.Error, message, null); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message, context); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception, null); }
        public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception, context); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args), null); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args), null); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args), null); }

        // no debugger to stop: say so in the log
        public static void Break() { Write(LogType.Log, "Debug.Break()", null); }

        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }
}
