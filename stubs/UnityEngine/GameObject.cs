// Stand-in for the Unity engine (not the engine): GameObject, a node of the object tree holding
// components, with name, tag, layer and active state. Every live object is kept in a list that
// the frame loop, Find and FindObjectOfType read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_kAll = new List<GameObject>();

        internal readonly List<Component> m_kComponents = new List<Component>();
        internal Transform m_kTransform;
        internal bool m_bActiveSelf = true;
        internal bool m_bDontDestroyOnLoad;
        string m_strTag = "Untagged";
        int m_nLayer;

        public bool isStatic;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, null) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_kTransform = (Transform)AttachComponent(typeof(Transform), false);
            s_kAll.Add(this);
            if (components != null)
            {
                foreach (Type t in components) AddComponent(t);
            }
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_kTransform; } }

        public int layer
        {
            get { return m_nLayer; }
            set
            {
                if (value < 0 || value > 31) throw new ArgumentException("A game object can only be in one layer. The layer needs to be in the range [0...31]");
                m_nLayer = value;
            }
        }

        public string tag
        {
            get { return m_strTag; }
            // Any string is accepted here, and null becomes Untagged, unlike Unity, which throws
            // for a tag that is not defined in the tag manager.
            set { m_strTag = value ?? "Untagged"; }
        }

        public bool CompareTag(string tag) { return m_strTag == tag; }

        // ---- active state ----

        public bool activeSelf { get { return m_bActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                // A destroyed object reads as inactive in this stub; in Unity, reading a property
                // of a destroyed object throws MissingReferenceException.
                if (m_bDestroyed) return false;
                Transform t = m_kTransform;
                while ((object)t != null)
                {
                    if (!t.m_kGameObject.m_bActiveSelf) return false;
                    t = t.m_kParent;
                }
                return true;
            }
        }

        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            // On a destroyed object this silently does nothing in this stub, while Unity throws
            // MissingReferenceException.
            if (m_bDestroyed || m_bActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_bActiveSelf = value;
            Lifecycle.HierarchyActiveChanged(this, was);
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (Transform t in m_kTransform.SelfAndDescendants())
            {
                t.m_kGameObject.SetActive(state);
            }
        }

        // ---- components ----

        internal static Type ComponentTypeByName(string className)
        {
            return Lifecycle.FindComponentType(className);
        }

        // Creates a component on this object; runLifecycle runs Awake/OnEnable when the object is active.
        internal Component AttachComponent(Type componentType, bool runLifecycle)
        {
            if (componentType == typeof(Transform) && (object)m_kTransform != null) return m_kTransform;
            Component c = Lifecycle.CreateComponent(componentType, this);
            m_kComponents.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null)
            {
                Lifecycle.Register(mb);
                if (runLifecycle && activeInHierarchy) Lifecycle.Activate(mb);
            }
            return c;
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + (componentType == null ? "null" : componentType.FullName));
                return null;
            }
            foreach (object attr in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                RequireComponent rc = (RequireComponent)attr;
                foreach (Type r in new Type[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                {
                    if (r != null && (object)GetComponent(r) == null && !r.IsAbstract) AddComponent(r);
                }
            }
            return AttachComponent(componentType, true);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(string className)
        {
            Type t = ComponentTypeByName(className);
            if (t == null)
            {
                Debug.LogError("AddComponent asking for invalid type " + className);
                return null;
            }
            return AddComponent(t);
        }

        public Component GetComponent(Type type)
        {
            if (type == null) return null;
            foreach (Component c in m_kComponents)
            {
                if (!c.m_bDestroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_kComponents)
            {
                if (!c.m_bDestroyed && c.GetType().Name == type) return c;
            }
            return null;
        }

        // an array of the type asked, as the engine gives
        static Component[] TypedArray(Type type, List<Component> list)
        {
            Component[] result = (Component[])Array.CreateInstance(typeof(Component).IsAssignableFrom(type) ? type : typeof(Component), list.Count);
            for (int i = 0; i < list.Count; i++) result[i] = list[i];
            return result;
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in m_kComponents)
            {
                if (!c.m_bDestroyed && type.IsInstanceOfType(c)) list.Add(c);
            }
            return TypedArray(type, list);
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (Component c in m_kComponents)
            {
                if (!c.m_bDestroyed && c is T) list.Add((T)c);
            }
            return list.ToArray();
        }

        public Component GetComponentInChildren(Type type)
        {
            foreach (Transform t in m_kTransform.SelfAndDescendants())
            {
                GameObject go = t.m_kGameObject;
                if (!go.activeInHierarchy) continue;
                Component c = go.GetComponent(type);
                if ((object)c != null) return c;
            }
            return null;
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive) return GetComponentInChildren(type);
            foreach (Transform t in m_kTransform.SelfAndDescendants())
            {
                Component c = t.m_kGameObject.GetComponent(type);
                if ((object)c != null) return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return (T)GetComponentInChildren(typeof(T));
        }

        public T GetComponentInChildren<T>(bool includeInactive) where T : Component
        {
            return (T)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return GetComponentsInChildren(type, false);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            foreach (Transform t in m_kTransform.SelfAndDescendants())
            {
                GameObject go = t.m_kGameObject;
                if (!includeInactive && !go.activeInHierarchy) continue;
                foreach (Component c in go.m_kComponents)
                {
                    if (!c.m_bDestroyed && type.IsInstanceOfType(c)) list.Add(c);
                }
            }
            return TypedArray(type, list);
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            Component[] all = GetComponentsInChildren(typeof(T), includeInactive);
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
            return result;
        }

        public Component GetComponentInParent(Type type)
        {
            Transform t = m_kTransform;
            while ((object)t != null)
            {
                if (t.m_kGameObject.activeInHierarchy)
                {
                    Component c = t.m_kGameObject.GetComponent(type);
                    if ((object)c != null) return c;
                }
                t = t.m_kParent;
            }
            return null;
        }

        public T GetComponentInParent<T>() where T : Component
        {
            return (T)GetComponentInParent(typeof(T));
        }

        // ---- the old shortcut properties ----

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

        // ---- messages ----

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Lifecycle.SendToObject(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            Transform t = m_kTransform;
            while ((object)t != null)
            {
                if (Lifecycle.SendToObject(t.m_kGameObject, methodName, value)) received = true;
                t = t.m_kParent;
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = false;
            foreach (Transform t in m_kTransform.SelfAndDescendants())
            {
                if (Lifecycle.SendToObject(t.m_kGameObject, methodName, parameter)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        // ---- finding ----

        // A name finds an active object anywhere; a path with '/' is walked from a root object.
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') >= 0)
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject go in s_kAll)
                {
                    if (go.m_bDestroyed || (object)go.m_kTransform.m_kParent != null || go.name != rootName) continue;
                    if (!go.activeInHierarchy) continue;
                    if (slash < 0) return go;
                    Transform t = go.m_kTransform.Find(path.Substring(slash + 1));
                    if ((object)t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in s_kAll)
            {
                if (!go.m_bDestroyed && go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        /// <summary>
        /// A tag that was never defined simply finds nothing in this stub, unlike Unity, which
        /// throws UnityException for a tag that is not in the tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in s_kAll)
            {
                if (!go.m_bDestroyed && go.m_strTag == tag && go.activeInHierarchy) return go;
            }
            return null;
        }

        /// <summary>
        /// An undefined tag gives an empty array here, where Unity throws UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in s_kAll)
            {
                if (!go.m_bDestroyed && go.m_strTag == tag && go.activeInHierarchy) list.Add(go);
            }
            return list.ToArray();
        }

        // ---- destroy ----

        internal override void DestroyNow()
        {
            if (m_bDestroyed) return;
            bool wasActive = activeInHierarchy;
            Transform parent = m_kTransform.m_kParent;
            if ((object)parent != null) parent.m_kChildren.Remove(m_kTransform);
            m_kTransform.m_kParent = null;
            DestroyTree(this, wasActive);
        }

        static void DestroyTree(GameObject go, bool active)
        {
            if (active)
            {
                foreach (Component c in go.m_kComponents.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null) Lifecycle.Deactivate(mb);
                }
            }
            foreach (Transform child in go.m_kTransform.m_kChildren.ToArray())
            {
                DestroyTree(child.m_kGameObject, active && child.m_kGameObject.m_bActiveSelf);
            }
            foreach (Component c in go.m_kComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb != null) Lifecycle.Destroyed(mb);
                c.m_bDestroyed = true;
            }
            go.m_bDestroyed = true;
            s_kAll.Remove(go);
        }
    }
}
