// Stand-in for the Unity engine (not the engine): Object, the base of every engine object.
// A destroyed object compares equal to null and converts to false, as the game's code relies on.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61
    }

    public class Object
    {
        static int s_nNextInstanceId = 1;
        int m_nInstanceId;
        string m_strName = "";
        internal bool m_bDestroyed;
        internal bool m_bDestroyQueued;

        public HideFlags hideFlags;

        public Object()
        {
            m_nInstanceId = s_nNextInstanceId++;
        }

        public virtual string name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        public int GetInstanceID() { return m_nInstanceId; }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return CompareObjects(this, (Object)other);
        }

        public override int GetHashCode() { return m_nInstanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool CompareObjects(Object lhs, Object rhs)
        {
            bool lhsNull = (object)lhs == null || lhs.m_bDestroyed;
            bool rhsNull = (object)rhs == null || rhs.m_bDestroyed;
            if (lhsNull && rhsNull) return true;
            if (lhsNull || rhsNull) return false;
            return (object)lhs == (object)rhs;
        }

        public static bool operator ==(Object x, Object y) { return CompareObjects(x, y); }
        public static bool operator !=(Object x, Object y) { return !CompareObjects(x, y); }
        public static implicit operator bool(Object exists) { return !CompareObjects(exists, null); }

        // ---- destroy ----

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if ((object)obj == null || obj.m_bDestroyed) return;
            EngineHost.QueueDestroy(obj, t);
        }

        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        /// <summary>
        /// allowDestroyingAssets is ignored and any object is destroyed; Unity refuses to destroy
        /// an asset unless this flag is true and logs an error instead.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if ((object)obj == null || obj.m_bDestroyed) return;
            obj.DestroyNow();
        }

        // Overridden by GameObject and Component; an asset just becomes destroyed.
        internal virtual void DestroyNow()
        {
            m_bDestroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null)
            {
                Component c = target as Component;
                if ((object)c != null) go = c.gameObject;
            }
            // A child object, or a component on one, marks its hierarchy's root here; Unity only
            // accepts root GameObjects and components on them, and warns otherwise.
            if ((object)go != null) go.transform.root.gameObject.m_bDontDestroyOnLoad = true;
        }

        // ---- instantiate ----

        public static Object Instantiate(Object original)
        {
            CheckOriginal(original);
            return Cloner.Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            CheckOriginal(original);
            return Cloner.Clone(original, null, true, position, rotation);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            CheckOriginal(original);
            return Cloner.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        static void CheckOriginal(Object original)
        {
            if ((object)original == null || original.m_bDestroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
        }

        // A copy of an asset (material, texture, ...); game objects and components go through Cloner.
        internal virtual Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_nInstanceId = s_nNextInstanceId++;
            copy.m_bDestroyed = false;
            copy.m_bDestroyQueued = false;
            copy.name = name + "(Clone)";
            return copy;
        }

        // ---- find ----

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in GameObject.s_kAll)
            {
                if (go.m_bDestroyed || !go.activeInHierarchy) continue;
                // When the type asked is Object, or another type GameObject derives from, only
                // game objects are gathered and their components are skipped, whereas Unity also
                // returns the components.
                if (type.IsAssignableFrom(typeof(GameObject)))
                {
                    found.Add(go);
                    continue;
                }
                foreach (Component c in go.m_kComponents)
                {
                    if (c.m_bDestroyed || !type.IsInstanceOfType(c)) continue;
                    found.Add(c);
                }
            }
            // an array of the type asked, as the engine gives (callers cast it to that type's array)
            Object[] result = (Object[])Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
            for (int i = 0; i < found.Count; i++) result[i] = found[i];
            return result;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] all = FindObjectsOfType(typeof(T));
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
            return result;
        }

        internal static void ResetIds()
        {
            s_nNextInstanceId = 1;
        }
    }

    // ---- attributes the game's scripts carry (the stand-in reads SerializeField when it clones) ----

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu name is dropped; Unity keeps it in the attribute's componentMenu property.
        /// </summary>
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;
        public Type m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
    }
}
