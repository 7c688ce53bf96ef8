// Stand-in for the Unity engine (not the engine): the bookkeeping behind MonoBehaviour's lifecycle,
// coroutines, Invoke and SendMessage. EngineHost.Frame() drives it; nothing here is public.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Keeps shared static lists of live behaviours, coroutines, pending Invoke calls and queued
    /// destroys, and runs them in a fixed order each frame: Start for enabled behaviours not yet
    /// started, Update, the NavMeshAgent tick, due invokes, ready coroutines, LateUpdate,
    /// end-of-frame coroutines, then the destroy queue. Activation walks a GameObject's transform
    /// tree, calling Awake once per behaviour and OnEnable when it is enabled and active in the
    /// hierarchy; leaving the hierarchy calls OnDisable and stops that behaviour's coroutines.
    /// Message methods are found by reflection and cached per type, name and parameter limit,
    /// preferring the fewest-parameter overload in the most derived class that declares one.
    /// Stopping a coroutine or cancelling an invoke only marks its entry, and each pass removes
    /// marked entries after walking a snapshot of the list.
    /// </summary>
    internal static class Lifecycle
    {
        internal sealed class ScriptInfo
        {
            public MethodInfo Awake;
            public MethodInfo Start;
            public MethodInfo Update;
            public MethodInfo LateUpdate;
            public MethodInfo OnEnable;
            public MethodInfo OnDisable;
            public MethodInfo OnDestroy;
        }

        sealed class InvokeEntry
        {
            public MonoBehaviour Target;
            public string Method;
            public float Due;
            public float Repeat;
            public bool Cancelled;
        }

        sealed class DestroyEntry
        {
            public Object Target;
            public float Due;
        }

        [ThreadStatic] internal static GameObject s_kPendingOwner;

        static readonly List<MonoBehaviour> s_kBehaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_kCoroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_kInvokes = new List<InvokeEntry>();
        static readonly List<DestroyEntry> s_kDestroyQueue = new List<DestroyEntry>();
        static readonly Dictionary<Type, ScriptInfo> s_kInfos = new Dictionary<Type, ScriptInfo>();
        static readonly Dictionary<string, MethodInfo> s_kMethods = new Dictionary<string, MethodInfo>();
        static readonly Dictionary<string, Type> s_kTypesByName = new Dictionary<string, Type>();

        const BindingFlags kDeclared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // ---- reflection ----

        // The most derived method of that name declared by the script's own classes (any visibility).
        static MethodInfo FindMethod(Type type, string name, int maxParams)
        {
            string key = type.FullName + "|" + name + "|" + maxParams;
            MethodInfo found;
            if (s_kMethods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(kDeclared))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n > maxParams) continue;
                    if (found == null || n < found.GetParameters().Length) found = m;
                }
                if (found != null) break;
            }
            s_kMethods[key] = found;
            return found;
        }

        internal static ScriptInfo InfoOf(MonoBehaviour mb)
        {
            if (mb.m_kInfo != null) return mb.m_kInfo;
            Type type = mb.GetType();
            ScriptInfo info;
            if (!s_kInfos.TryGetValue(type, out info))
            {
                info = new ScriptInfo();
                info.Awake = FindMethod(type, "Awake", 0);
                info.Start = FindMethod(type, "Start", 0);
                info.Update = FindMethod(type, "Update", 0);
                info.LateUpdate = FindMethod(type, "LateUpdate", 0);
                info.OnEnable = FindMethod(type, "OnEnable", 0);
                info.OnDisable = FindMethod(type, "OnDisable", 0);
                info.OnDestroy = FindMethod(type, "OnDestroy", 0);
                s_kInfos[type] = info;
            }
            mb.m_kInfo = info;
            return info;
        }

        internal static Type FindComponentType(string className)
        {
            Type found;
            if (s_kTypesByName.TryGetValue(className, out found)) return found;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t != null && (t.Name == className || t.FullName == className) && typeof(Component).IsAssignableFrom(t))
                    {
                        found = t;
                        break;
                    }
                }
                if (found != null) break;
            }
            if (found != null) s_kTypesByName[className] = found;
            return found;
        }

        // Calls a method as the engine does: an exception is logged and the game goes on.
        static object Call(MonoBehaviour mb, MethodInfo method, object[] args)
        {
            if (method == null) return null;
            try
            {
                return method.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        static object[] ArgsFor(MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 0) return null;
            object v = value;
            Type pt = ps[0].ParameterType;
            if (v == null && pt.IsValueType) v = Activator.CreateInstance(pt);
            return new object[] { v };
        }

        // ---- components ----

        internal static Component CreateComponent(Type type, GameObject owner)
        {
            GameObject previous = s_kPendingOwner;
            s_kPendingOwner = owner;
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
                throw;
            }
            finally
            {
                s_kPendingOwner = previous;
            }
            c.m_kGameObject = owner;
            return c;
        }

        internal static void Register(MonoBehaviour mb)
        {
            s_kBehaviours.Add(mb);
        }

        // The behaviour's object is (now) active: Awake once, then OnEnable when enabled.
        internal static void Activate(MonoBehaviour mb)
        {
            if (mb.m_bDestroyed) return;
            ScriptInfo info = InfoOf(mb);
            if (!mb.m_bAwoken)
            {
                mb.m_bAwoken = true;
                Call(mb, info.Awake, null);
                if (mb.m_bDestroyed) return;
            }
            if (mb.m_bEnabled && !mb.m_bOnEnableCalled && mb.m_kGameObject.activeInHierarchy)
            {
                mb.m_bOnEnableCalled = true;
                Call(mb, info.OnEnable, null);
            }
        }

        // The behaviour was disabled: OnDisable.
        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_bOnEnableCalled) return;
            mb.m_bOnEnableCalled = false;
            Call(mb, InfoOf(mb).OnDisable, null);
        }

        // The behaviour's object left the active hierarchy: OnDisable, and its coroutines stop.
        internal static void Deactivate(MonoBehaviour mb)
        {
            Disable(mb);
            StopAllCoroutines(mb);
        }

        internal static void Destroyed(MonoBehaviour mb)
        {
            StopAllCoroutines(mb);
            CancelInvoke(mb, null);
            if (mb.m_bAwoken)
            {
                mb.m_bAwoken = false;
                Call(mb, InfoOf(mb).OnDestroy, null);
            }
        }

        // go's activeInHierarchy may have changed from wasActive: run Awake/OnEnable or OnDisable below it.
        internal static void HierarchyActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            Propagate(go.m_kTransform, now, true);
        }

        internal static void ActivateTree(GameObject go)
        {
            if (go.activeInHierarchy) Propagate(go.m_kTransform, true, true);
        }

        static void Propagate(Transform t, bool activate, bool isRoot)
        {
            GameObject g = t.m_kGameObject;
            if (g.m_bDestroyed) return;
            if (!isRoot && !g.m_bActiveSelf) return;
            foreach (Component c in g.m_kComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.m_bDestroyed) continue;
                if (activate) Activate(mb);
                else Deactivate(mb);
            }
            foreach (Transform child in t.m_kChildren.ToArray()) Propagate(child, activate, false);
        }

        // ---- messages ----

        internal static bool SendToObject(GameObject go, string methodName, object value)
        {
            if (go.m_bDestroyed || !go.activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in go.m_kComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.m_bDestroyed) continue;
                MethodInfo m = FindMethod(mb.GetType(), methodName, 1);
                if (m == null) continue;
                received = true;
                Call(mb, m, ArgsFor(m, value));
            }
            return received;
        }

        // ---- coroutines ----

        internal static IEnumerator CallForRoutine(MonoBehaviour mb, string methodName, object value)
        {
            MethodInfo m = FindMethod(mb.GetType(), methodName, 1);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) return null;
            return Call(mb, m, ArgsFor(m, value)) as IEnumerator;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (mb.m_bDestroyed || (object)mb.m_kGameObject == null || !mb.m_kGameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(mb, routine, name);
            s_kCoroutines.Add(c);
            c.m_nLastStepFrame = Time.frameCount;
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour mb, string name, IEnumerator routine, Coroutine coroutine)
        {
            foreach (Coroutine c in s_kCoroutines)
            {
                if ((object)c.m_kOwner != (object)mb || c.m_bDone) continue;
                if ((name != null && c.m_strName == name) || (routine != null && c.m_kRoutine == routine) || (coroutine != null && c == coroutine))
                {
                    c.m_bDone = true;
                }
            }
        }

        internal static void StopAllCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in s_kCoroutines)
            {
                if ((object)c.m_kOwner == (object)mb) c.m_bDone = true;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_kCoroutines.ToArray())
            {
                if (c.m_bDone || c.m_nLastStepFrame == Time.frameCount && !endOfFrame) continue;
                if (c.m_kOwner.m_bDestroyed)
                {
                    c.m_bDone = true;
                    continue;
                }
                if (!c.IsReady(endOfFrame)) continue;
                c.m_nLastStepFrame = Time.frameCount;
                c.Step();
            }
            s_kCoroutines.RemoveAll(IsDone);
        }

        static bool IsDone(Coroutine c) { return c.m_bDone; }

        // ---- invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string methodName, float time, float repeatRate)
        {
            InvokeEntry e = new InvokeEntry();
            e.Target = mb;
            e.Method = methodName;
            e.Due = Time.time + time;
            e.Repeat = repeatRate;
            s_kInvokes.Add(e);
        }

        internal static void CancelInvoke(MonoBehaviour mb, string methodName)
        {
            foreach (InvokeEntry e in s_kInvokes)
            {
                if ((object)e.Target == (object)mb && (methodName == null || e.Method == methodName)) e.Cancelled = true;
            }
        }

        internal static bool IsInvoking(MonoBehaviour mb, string methodName)
        {
            foreach (InvokeEntry e in s_kInvokes)
            {
                if (!e.Cancelled && (object)e.Target == (object)mb && (methodName == null || e.Method == methodName)) return true;
            }
            return false;
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_kInvokes.ToArray())
            {
                if (e.Cancelled || e.Due > Time.time) continue;
                if (e.Target.m_bDestroyed)
                {
                    e.Cancelled = true;
                    continue;
                }
                if (e.Repeat > 0f) e.Due += e.Repeat;
                else e.Cancelled = true;
                MethodInfo m = FindMethod(e.Target.GetType(), e.Method, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Target.GetType().Name + "." + e.Method + " couldn't be called.");
                    e.Cancelled = true;
                    continue;
                }
                Call(e.Target, m, null);
            }
            s_kInvokes.RemoveAll(IsCancelled);
        }

        static bool IsCancelled(InvokeEntry e) { return e.Cancelled; }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float t)
        {
            if (obj.m_bDestroyQueued && t > 0f) return;
            DestroyEntry e = new DestroyEntry();
            e.Target = obj;
            e.Due = Time.time + t;
            obj.m_bDestroyQueued = true;
            s_kDestroyQueue.Add(e);
        }

        static void RunDestroyQueue()
        {
            DestroyEntry[] snapshot = s_kDestroyQueue.ToArray();
            s_kDestroyQueue.Clear();
            foreach (DestroyEntry e in snapshot)
            {
                if (e.Target.m_bDestroyed) continue;
                if (e.Due > Time.time)
                {
                    s_kDestroyQueue.Add(e);
                    continue;
                }
                e.Target.DestroyNow();
            }
        }

        // ---- the frame ----

        internal static void RunFrame()
        {
            // Only Start, Update and LateUpdate are called each frame here, since ScriptInfo looks
            // up no FixedUpdate, whereas Unity also calls FixedUpdate on its fixed timestep.
            MonoBehaviour[] snapshot = s_kBehaviours.ToArray();
            foreach (MonoBehaviour mb in snapshot)
            {
                if (mb.m_bDestroyed || mb.m_bStarted || !mb.m_bOnEnableCalled) continue;
                mb.m_bStarted = true;
                ScriptInfo info = InfoOf(mb);
                if (info.Start == null) continue;
                IEnumerator routine = Call(mb, info.Start, null) as IEnumerator;
                if (routine != null && !mb.m_bDestroyed) StartCoroutine(mb, routine, "Start");
            }
            foreach (MonoBehaviour mb in snapshot)
            {
                if (mb.m_bDestroyed || !mb.m_bStarted || !mb.m_bOnEnableCalled) continue;
                Call(mb, InfoOf(mb).Update, null);
            }
            NavMeshAgent.TickAll();
            RunInvokes();
            RunCoroutines(false);
            foreach (MonoBehaviour mb in snapshot)
            {
                if (mb.m_bDestroyed || !mb.m_bStarted || !mb.m_bOnEnableCalled) continue;
                Call(mb, InfoOf(mb).LateUpdate, null);
            }
            RunCoroutines(true);
            RunDestroyQueue();
            s_kBehaviours.RemoveAll(IsDestroyed);
        }

        static bool IsDestroyed(MonoBehaviour mb) { return mb.m_bDestroyed; }

        internal static void ResetState()
        {
            foreach (GameObject go in GameObject.s_kAll.ToArray())
            {
                if (!go.m_bDestroyed && (object)go.m_kTransform.m_kParent == null) go.DestroyNow();
            }
            foreach (GameObject go in GameObject.s_kAll.ToArray()) go.DestroyNow();
            GameObject.s_kAll.Clear();
            s_kBehaviours.Clear();
            s_kCoroutines.Clear();
            s_kInvokes.Clear();
            s_kDestroyQueue.Clear();
        }
    }
}
