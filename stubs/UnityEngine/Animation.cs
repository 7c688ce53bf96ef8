// Stand-in for the Unity engine (not the engine): legacy Animation with its states, clips, curves
// and the Animator. Nothing is animated: a playing state's time runs on with Time.time and a clip
// that does not loop stops at its length, so the game's code that waits on animations goes on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps animation as plain data timed against Time.time. An Animation owns one AnimationState
    /// per clip name. Each state works out its enabled flag and time from its start time, base time
    /// and speed whenever they are read. Play halts the other states on the same layer (or all of
    /// them) and begins the named state, at the clip's end when its speed is negative.
    /// </summary>
    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2
    }

    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;
        public int tangentMode;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
            inTangent = 0f;
            outTangent = 0f;
            tangentMode = 0;
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
            tangentMode = 0;
        }
    }

    [Serializable]
    public sealed class AnimationCurve
    {
        Keyframe[] m_kKeys;

        public WrapMode preWrapMode = WrapMode.ClampForever;
        public WrapMode postWrapMode = WrapMode.ClampForever;

        public AnimationCurve(params Keyframe[] keys)
        {
            m_kKeys = keys == null ? new Keyframe[0] : (Keyframe[])keys.Clone();
            Array.Sort(m_kKeys, CompareKeys);
        }

        public AnimationCurve() : this(new Keyframe[0]) { }

        static int CompareKeys(Keyframe a, Keyframe b) { return a.time.CompareTo(b.time); }

        public Keyframe[] keys
        {
            get { return (Keyframe[])m_kKeys.Clone(); }
            set
            {
                m_kKeys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                Array.Sort(m_kKeys, CompareKeys);
            }
        }

        public int length { get { return m_kKeys.Length; } }
        public Keyframe this[int index] { get { return m_kKeys[index]; } }

        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }

        public int AddKey(Keyframe key)
        {
            List<Keyframe> list = new List<Keyframe>(m_kKeys);
            list.Add(key);
            m_kKeys = list.ToArray();
            Array.Sort(m_kKeys, CompareKeys);
            return Array.IndexOf(m_kKeys, key);
        }

        public void RemoveKey(int index)
        {
            List<Keyframe> list = new List<Keyframe>(m_kKeys);
            list.RemoveAt(index);
            m_kKeys = list.ToArray();
        }

        static float Wrap(float t, float start, float end, WrapMode mode)
        {
            float len = end - start;
            if (len <= 0f) return start;
            if (mode == WrapMode.Loop) return start + Mathf.Repeat(t - start, len);
            if (mode == WrapMode.PingPong) return start + Mathf.PingPong(t - start, len);
            return Mathf.Clamp(t, start, end);
        }

        // Hermite interpolation between the keys around time, with the keys' tangents.
        public float Evaluate(float time)
        {
            int n = m_kKeys.Length;
            if (n == 0) return 0f;
            if (n == 1) return m_kKeys[0].value;
            float start = m_kKeys[0].time, end = m_kKeys[n - 1].time;
            if (time < start) time = Wrap(time, start, end, preWrapMode);
            else if (time > end) time = Wrap(time, start, end, postWrapMode);
            for (int i = 0; i < n - 1; i++)
            {
                Keyframe a = m_kKeys[i], b = m_kKeys[i + 1];
                if (time > b.time) continue;
                float dt = b.time - a.time;
                if (dt <= 0f) return b.value;
                if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
                float t = (time - a.time) / dt;
                float t2 = t * t, t3 = t2 * t;
                float h00 = 2f * t3 - 3f * t2 + 1f;
                float h10 = t3 - 2f * t2 + t;
                float h01 = -2f * t3 + 3f * t2;
                float h11 = t3 - t2;
                return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
            }
            return m_kKeys[n - 1].value;
        }

        /// <summary>
        /// Empty in this stub, so the keys' tangents stay as they are, unlike Unity, which smooths
        /// the tangents of the key at index.
        /// </summary>
        public void SmoothTangents(int index, float weight) { }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }
    }

    public sealed class AnimationClip : Object
    {
        float m_fLength;

        public float frameRate = 30f;
        public WrapMode wrapMode = WrapMode.Default;
        public bool legacy = true;
        public Bounds localBounds;

        public AnimationClip() { }

        public float length { get { return m_fLength; } }

        /// <summary>
        /// Only the last key's time is used here, to extend length; the curve is not stored, unlike
        /// Unity, where the clip then animates that property.
        /// </summary>
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            if (curve != null && curve.length > 0) m_fLength = Mathf.Max(m_fLength, curve[curve.length - 1].time);
        }

        public void ClearCurves() { m_fLength = 0f; }
    }

    public sealed class AnimationState
    {
        internal Animation m_kOwner;
        AnimationClip m_kClip;
        string m_strName;
        bool m_bEnabled;
        float m_fStartTime;
        float m_fBaseTime;
        float m_fSpeed = 1f;
        WrapMode m_eWrapMode;

        public float weight;
        public int layer;

        internal AnimationState(Animation owner, AnimationClip clip, string name)
        {
            m_kOwner = owner;
            m_kClip = clip;
            m_strName = name;
            m_eWrapMode = (object)clip != null ? clip.wrapMode : WrapMode.Default;
        }

        internal AnimationState CopyFor(Animation owner)
        {
            AnimationState s = new AnimationState(owner, m_kClip, m_strName);
            s.m_eWrapMode = m_eWrapMode;
            s.m_fSpeed = m_fSpeed;
            s.weight = weight;
            s.layer = layer;
            return s;
        }

        public AnimationClip clip { get { return m_kClip; } }
        public string name { get { return m_strName; } set { m_strName = value; } }
        public float length { get { return (object)m_kClip != null ? m_kClip.length : 0f; } }

        WrapMode EffectiveWrap
        {
            get
            {
                if (m_eWrapMode != WrapMode.Default) return m_eWrapMode;
                if ((object)m_kOwner != null && m_kOwner.wrapMode != WrapMode.Default) return m_kOwner.wrapMode;
                return WrapMode.Once;
            }
        }

        bool Loops { get { WrapMode w = EffectiveWrap; return w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever; } }

        // A state that does not loop stops when its time passes the clip's length.
        void CheckEnd()
        {
            if (!m_bEnabled || Loops) return;
            float t = m_fBaseTime + (Time.time - m_fStartTime) * m_fSpeed;
            if ((m_fSpeed >= 0f && t >= length) || (m_fSpeed < 0f && t <= 0f))
            {
                m_bEnabled = false;
                m_fBaseTime = 0f;
            }
        }

        internal bool IsRunning
        {
            get
            {
                CheckEnd();
                return m_bEnabled;
            }
        }

        public bool enabled
        {
            get
            {
                CheckEnd();
                return m_bEnabled;
            }
            set
            {
                if (value && !m_bEnabled) m_fStartTime = Time.time;
                else if (!value && m_bEnabled) m_fBaseTime = time;
                m_bEnabled = value;
            }
        }

        public float time
        {
            get
            {
                CheckEnd();
                if (!m_bEnabled) return m_fBaseTime;
                return m_fBaseTime + (Time.time - m_fStartTime) * m_fSpeed;
            }
            set
            {
                m_fBaseTime = value;
                m_fStartTime = Time.time;
            }
        }

        public float normalizedTime
        {
            get
            {
                float len = length;
                return len > 0f ? time / len : 0f;
            }
            set { time = value * length; }
        }

        public float speed
        {
            get { return m_fSpeed; }
            set
            {
                float t = time;
                m_fSpeed = value;
                time = t;
            }
        }

        public float normalizedSpeed
        {
            get
            {
                float len = length;
                return len > 0f ? m_fSpeed / len : 0f;
            }
            set { speed = value * length; }
        }

        public WrapMode wrapMode
        {
            get { return m_eWrapMode; }
            set { m_eWrapMode = value; }
        }

        internal void Begin()
        {
            m_bEnabled = true;
            m_fBaseTime = m_fSpeed < 0f ? length : 0f;
            m_fStartTime = Time.time;
            weight = 1f;
        }

        internal void Halt()
        {
            m_bEnabled = false;
            m_fBaseTime = 0f;
            weight = 0f;
        }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> m_kStates = new List<AnimationState>();
        AnimationClip m_kClip;
        readonly List<string> m_kQueue = new List<string>();

        public bool playAutomatically = true;
        public WrapMode wrapMode = WrapMode.Default;
        public bool animatePhysics;
        public Bounds localBounds;

        public AnimationClip clip
        {
            get { return m_kClip; }
            set
            {
                m_kClip = value;
                if ((object)value != null && FindState(value.name) == null) AddClip(value, value.name);
            }
        }

        AnimationState FindState(string name)
        {
            foreach (AnimationState s in m_kStates)
            {
                if (s.name == name) return s;
            }
            return null;
        }

        public AnimationState this[string name] { get { return FindState(name); } }

        public int GetClipCount() { return m_kStates.Count; }

        public void AddClip(AnimationClip clip, string newName)
        {
            if ((object)clip == null) return;
            AnimationState old = FindState(newName);
            if (old != null) m_kStates.Remove(old);
            m_kStates.Add(new AnimationState(this, clip, newName));
        }

        /// <summary>
        /// The frame range is ignored here and the whole clip is added under the name, unlike
        /// Unity, which plays only the frames from firstFrame to lastFrame.
        /// </summary>
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) { AddClip(clip, newName); }
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame) { AddClip(clip, newName); }

        public void RemoveClip(string clipName)
        {
            AnimationState s = FindState(clipName);
            if (s != null) m_kStates.Remove(s);
        }

        public void RemoveClip(AnimationClip clip)
        {
            m_kStates.RemoveAll(delegate (AnimationState s) { return s.clip == clip; });
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = FindState(name);
            return s == null ? null : s.clip;
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in m_kStates)
                {
                    if (s.IsRunning) return true;
                }
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = FindState(name);
            return s != null && s.IsRunning;
        }

        public bool Play() { return Play(PlayMode.StopSameLayer); }

        public bool Play(PlayMode mode)
        {
            if ((object)m_kClip == null) return false;
            if (FindState(m_kClip.name) == null) AddClip(m_kClip, m_kClip.name);
            return Play(m_kClip.name, mode);
        }

        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState state = FindState(animation);
            if (state == null) return false;
            foreach (AnimationState s in m_kStates)
            {
                if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer)) s.Halt();
            }
            state.Begin();
            return true;
        }

        /// <summary>
        /// No fade in this stub: fadeLength is ignored and the state starts at once at full weight,
        /// halting the others on its layer, unlike Unity, which fades over fadeLength.
        /// </summary>
        public bool CrossFade(string animation) { return Play(animation); }
        public bool CrossFade(string animation, float fadeLength) { return Play(animation); }
        public bool CrossFade(string animation, float fadeLength, PlayMode mode) { return Play(animation, mode); }

        public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
        public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation, queue, PlayMode.StopSameLayer); }

        // The stand-in plays a queued clip at once when nothing else plays, else after the others have
        // ended (when it is next asked).
        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
        {
            AnimationState state = FindState(animation);
            if (state == null) return null;
            // Unity queues a copy of the state to start when the others finish and returns that
            // copy; here the state plays at once, or else only its time is set to 0 and the same
            // state is returned.
            if (queue == QueueMode.PlayNow || !isPlaying) Play(animation, mode);
            else state.time = 0f;
            return state;
        }

        public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
        public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }

        /// <summary>
        /// fadeLength is ignored here: the weight jumps to targetWeight at once, unlike Unity,
        /// which moves it there over fadeLength.
        /// </summary>
        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            AnimationState s = FindState(animation);
            if (s == null) return;
            if (!s.IsRunning) s.Begin();
            s.weight = targetWeight;
        }

        public void Stop()
        {
            foreach (AnimationState s in m_kStates) s.Halt();
        }

        public void Stop(string name)
        {
            AnimationState s = FindState(name);
            if (s != null) s.Halt();
        }

        public void Rewind()
        {
            foreach (AnimationState s in m_kStates) s.time = 0f;
        }

        public void Rewind(string name)
        {
            AnimationState s = FindState(name);
            if (s != null) s.time = 0f;
        }

        // Nothing is animated in the stand-in.
        public void Sample() { }

        public IEnumerator GetEnumerator()
        {
            return m_kStates.ToArray().GetEnumerator();
        }

        internal override void AfterClone(Component source)
        {
            Animation src = (Animation)source;
            m_kStates = new List<AnimationState>();
            foreach (AnimationState s in src.m_kStates) m_kStates.Add(s.CopyFor(this));
        }
    }

    // Keeps the parameters set on it and the state it was told to play.
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, float> m_kFloats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> m_kBools = new Dictionary<string, bool>();
        readonly HashSet<string> m_kTriggers = new HashSet<string>();
        string m_strState = "";

        public float speed = 1f;
        public bool applyRootMotion;

        public string currentStateName { get { return m_strState; } }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
        /// <summary>
        /// The layer and normalizedTime are ignored and no state machine runs; only the name is
        /// kept, unlike Unity, which plays that state on the layer from the given time.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { m_strState = stateName; }
        public void CrossFade(string stateName, float transitionDuration) { m_strState = stateName; }
        /// <summary>
        /// A trigger stays set here until ResetTrigger, unlike Unity, where the transition that
        /// uses it consumes it.
        /// </summary>
        public void SetTrigger(string name) { m_kTriggers.Add(name); }
        public void ResetTrigger(string name) { m_kTriggers.Remove(name); }
        public void SetBool(string name, bool value) { m_kBools[name] = value; }
        public bool GetBool(string name) { bool v; return m_kBools.TryGetValue(name, out v) && v; }
        public void SetFloat(string name, float value) { m_kFloats[name] = value; }
        public float GetFloat(string name) { float v; return m_kFloats.TryGetValue(name, out v) ? v : 0f; }
    }
}
