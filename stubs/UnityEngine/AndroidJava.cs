// Stand-in for the Unity engine (not the engine): the Android Java bridge. With no device behind it
// it answers as on a machine without Android: calls do nothing and getters give their type's
// default. Device (the stand-in's own hook, not the engine's) lets the host put a stand-in for the
// device's Java side behind it: (class name, method, arguments) to the result.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public static Func<string, string, object[], object> Device;

        readonly string m_strClassName;

        public AndroidJavaObject(string className, params object[] args) { m_strClassName = className; }

        public void Call(string methodName, params object[] args) { Send(methodName, args); }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return To<ReturnType>(Send(methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { Send(methodName, args); }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return To<ReturnType>(Send(methodName, args)); }
        public FieldType Get<FieldType>(string fieldName) { return GetStatic<FieldType>(fieldName); }
        public void Set<FieldType>(string fieldName, FieldType val) { }
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            // An object field (the player's current activity) is reached as an object of its own.
            if (Device != null && typeof(FieldType) == typeof(AndroidJavaObject))
                return (FieldType)(object)new AndroidJavaObject(m_strClassName + "." + fieldName);
            return default(FieldType);
        }
        public void SetStatic<FieldType>(string fieldName, FieldType val) { }
        public IntPtr GetRawObject() { return IntPtr.Zero; }
        public IntPtr GetRawClass() { return IntPtr.Zero; }
        public void Dispose() { }

        object Send(string methodName, object[] args)
        {
            Func<string, string, object[], object> device = Device;
            return device == null ? null : device(m_strClassName, methodName, args);
        }

        static T To<T>(object value)
        {
            if (value == null) return default(T);
            if (value is T) return (T)value;
            return (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
