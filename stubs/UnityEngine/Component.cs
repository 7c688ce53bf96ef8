// Stand-in for the Unity engine (not the engine): Component, Behaviour and MonoBehaviour.
// MonoBehaviour's lifecycle (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy),
// coroutines, Invoke and messages are run by the stand-in's frame loop (Lifecycle, EngineHost).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_kGameObject;

        public Component()
        {
            m_kGameObject = Lifecycle.s_kPendingOwner;
        }

        public GameObject gameObject { get { return m_kGameObject; } }
        public Transform transform { get { return (object)m_kGameObject == null ? null : m_kGameObject.m_kTransform; } }

        public override string name
        {
            get { return (object)m_kGameObject == null ? base.name : m_kGameObject.name; }
            set
            {
                if ((object)m_kGameObject == null) base.name = value;
                else m_kGameObject.name = value;
            }
        }

        public string tag
        {
            get { return m_kGameObject.tag; }
            set { m_kGameObject.tag = value; }
        }

        public bool CompareTag(string tag) { return m_kGameObject.CompareTag(tag); }

        public Component GetComponent(Type type) { return m_kGameObject.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return m_kGameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return m_kGameObject.GetComponent(type); }
        public Component[] GetComponents(Type type) { return m_kGameObject.GetComponents(type); }
        public T[] GetComponents<T>() where T : Component { return m_kGameObject.GetComponents<T>(); }
        public Component GetComponentInChildren(Type t) { return m_kGameObject.GetComponentInChildren(t); }
        public T GetComponentInChildren<T>() where T : Component { return m_kGameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) where T : Component { return m_kGameObject.GetComponentInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type t) { return m_kGameObject.GetComponentsInChildren(t); }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive) { return m_kGameObject.GetComponentsInChildren(t, includeInactive); }
        public T[] GetComponentsInChildren<T>() where T : Component { return m_kGameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return m_kGameObject.GetComponentsInChildren<T>(includeInactive); }
        public Component GetComponentInParent(Type t) { return m_kGameObject.GetComponentInParent(t); }
        public T GetComponentInParent<T>() where T : Component { return m_kGameObject.GetComponentInParent<T>(); }

        public Renderer renderer { get { return m_kGameObject.renderer; } }
        public Collider collider { get { return m_kGameObject.collider; } }
        public Camera camera { get { return m_kGameObject.camera; } }
        public Animation animation { get { return m_kGameObject.animation; } }
        public AudioSource audio { get { return m_kGameObject.audio; } }
        public Rigidbody rigidbody { get { return m_kGameObject.rigidbody; } }
        public ParticleSystem particleSystem { get { return m_kGameObject.particleSystem; } }
        public ParticleEmitter particleEmitter { get { return m_kGameObject.particleEmitter; } }

        public void SendMessage(string methodName) { m_kGameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_kGameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_kGameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_kGameObject.SendMessage(methodName, value, options); }
        public void SendMessageUpwards(string methodName) { m_kGameObject.SendMessageUpwards(methodName); }
        public void SendMessageUpwards(string methodName, object value) { m_kGameObject.SendMessageUpwards(methodName, value); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { m_kGameObject.SendMessageUpwards(methodName, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { m_kGameObject.SendMessageUpwards(methodName, value, options); }
        public void BroadcastMessage(string methodName) { m_kGameObject.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { m_kGameObject.BroadcastMessage(methodName, parameter); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { m_kGameObject.BroadcastMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_kGameObject.BroadcastMessage(methodName, parameter, options); }

        // After Instantiate copied the fields from source (the stand-in's components with inner state).
        internal virtual void AfterClone(Component source)
        {
        }

        internal override void DestroyNow()
        {
            if (m_bDestroyed) return;
            if (this is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            MonoBehaviour mb = this as MonoBehaviour;
            if ((object)mb != null)
            {
                if ((object)m_kGameObject != null && m_kGameObject.activeInHierarchy) Lifecycle.Deactivate(mb);
                Lifecycle.Destroyed(mb);
            }
            if ((object)m_kGameObject != null) m_kGameObject.m_kComponents.Remove(this);
            m_bDestroyed = true;
        }
    }

    public class Behaviour : Component
    {
        internal bool m_bEnabled = true;

        public bool enabled
        {
            get { return m_bEnabled; }
            set
            {
                if (m_bEnabled == value) return;
                m_bEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if ((object)mb != null && !m_bDestroyed && (object)m_kGameObject != null && m_kGameObject.activeInHierarchy)
                {
                    if (value) Lifecycle.Activate(mb);
                    else Lifecycle.Disable(mb);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_bEnabled && !m_bDestroyed && (object)m_kGameObject != null && m_kGameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_bAwoken;
        internal bool m_bStarted;
        internal bool m_bOnEnableCalled;
        internal Lifecycle.ScriptInfo m_kInfo;

        public bool useGUILayout = true;

        public static void print(object message) { Debug.Log(message); }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Lifecycle.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Lifecycle.CallForRoutine(this, methodName, value);
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Lifecycle.StartCoroutine(this, routine, methodName);
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

        public void StopCoroutine(string methodName) { Lifecycle.StopCoroutines(this, methodName, null, null); }
        public void StopCoroutine(IEnumerator routine) { Lifecycle.StopCoroutines(this, null, routine, null); }
        public void StopCoroutine(Coroutine routine) { Lifecycle.StopCoroutines(this, null, null, routine); }
        public void StopAllCoroutines() { Lifecycle.StopAllCoroutines(this); }

        // ---- invoke ----

        public void Invoke(string methodName, float time) { Lifecycle.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Lifecycle.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Lifecycle.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Lifecycle.CancelInvoke(this, methodName); }
        public bool IsInvoking() { return Lifecycle.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return Lifecycle.IsInvoking(this, methodName); }
    }
}
