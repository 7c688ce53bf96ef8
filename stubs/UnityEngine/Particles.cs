// Stand-in for the Unity engine (not the engine): particle systems and the legacy emitter keep
// the values set on them and their playing state; nothing is drawn.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        bool m_bPlaying;
        bool m_bPaused;

        public float startSize = 1f;
        public float startSpeed = 5f;
        public float startLifetime = 5f;
        public float startDelay;
        public float startRotation;
        public Color startColor = Color.white;
        public float playbackSpeed = 1f;
        public float emissionRate = 10f;
        public bool loop = true;
        public bool playOnAwake = true;
        public float duration = 5f;
        public float time;
        public bool enableEmission = true;
        public float gravityModifier;
        public int maxParticles = 1000;

        public bool isPlaying { get { return m_bPlaying && !m_bPaused; } }
        public bool isPaused { get { return m_bPaused; } }
        public bool isStopped { get { return !m_bPlaying; } }
        /// <summary>
        /// Always zero here, as no particles exist, where Unity reports the live count; Emit and
        /// Clear likewise do nothing.
        /// </summary>
        public int particleCount { get { return 0; } }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            m_bPlaying = true;
            m_bPaused = false;
            if (withChildren) foreach (ParticleSystem p in ChildSystems()) p.Play(false);
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            m_bPlaying = false;
            m_bPaused = false;
            if (withChildren) foreach (ParticleSystem p in ChildSystems()) p.Stop(false);
        }

        public void Pause() { Pause(true); }

        public void Pause(bool withChildren)
        {
            m_bPaused = true;
            if (withChildren) foreach (ParticleSystem p in ChildSystems()) p.Pause(false);
        }

        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Emit(int count) { }
        /// <summary>
        /// These add t to time; Unity's Simulate defaults withChildren and restart to true, so a
        /// call without restart starts over from t there and then leaves the system paused.
        /// </summary>
        public void Simulate(float t) { time += t; }
        public void Simulate(float t, bool withChildren) { time += t; }
        public void Simulate(float t, bool withChildren, bool restart) { time = restart ? t : time + t; }
        /// <summary>
        /// Follows only the play flag and ignores withChildren; Unity stays alive while particles
        /// remain after Stop.
        /// </summary>
        public bool IsAlive() { return m_bPlaying; }
        public bool IsAlive(bool withChildren) { return m_bPlaying; }

        ParticleSystem[] ChildSystems()
        {
            ParticleSystem[] all = GetComponentsInChildren<ParticleSystem>(true);
            System.Collections.Generic.List<ParticleSystem> list = new System.Collections.Generic.List<ParticleSystem>();
            foreach (ParticleSystem p in all)
            {
                if ((object)p != (object)this) list.Add(p);
            }
            return list.ToArray();
        }
    }

    public class ParticleEmitter : Component
    {
        internal bool m_bEnabled = true;

        public bool emit = true;
        public float minSize = 0.1f;
        public float maxSize = 0.1f;
        public float minEnergy = 3f;
        public float maxEnergy = 3f;
        public float minEmission = 50f;
        public float maxEmission = 50f;
        public Vector3 worldVelocity;
        public Vector3 localVelocity;
        public bool useWorldSpace = true;

        public bool enabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }

        public int particleCount { get { return 0; } }

        public void Emit() { }
        public void Emit(int count) { }
        public void ClearParticles() { }
    }
}
