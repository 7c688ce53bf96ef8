// Stand-in for the Unity engine (not the engine): audio sources, clips and the listener keep the
// values set on them; nothing is heard. A playing source counts as playing for its clip's length
// (always, when it loops).
namespace UnityEngine
{
    /// <summary>
    /// AudioClip reports zero length and zero samples, two channels and 44100 Hz for every clip,
    /// unlike Unity, which reads these from the clip's data.
    /// </summary>
    public sealed class AudioClip : Object
    {
        public AudioClip() { }

        public float length { get { return 0f; } }
        public int samples { get { return 0; } }
        public int channels { get { return 2; } }
        public int frequency { get { return 44100; } }
        public bool isReadyToPlay { get { return true; } }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public sealed class AudioSource : Behaviour
    {
        bool m_bPlaying;
        bool m_bPaused;
        float m_fStartTime;

        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public float minDistance = 1f;
        public float maxDistance = 500f;
        public bool playOnAwake = true;
        public int priority = 128;
        public float panLevel = 1f;
        public float pan;
        public float spread;
        public float dopplerLevel = 1f;
        public bool ignoreListenerVolume;
        public bool ignoreListenerPause;
        public bool bypassEffects;

        public bool isPlaying
        {
            get
            {
                if (!m_bPlaying || m_bPaused) return false;
                if (loop) return true;
                float len = (object)clip != null ? clip.length : 0f;
                if (Time.time - m_fStartTime >= len)
                {
                    m_bPlaying = false;
                    return false;
                }
                return true;
            }
        }

        public float time
        {
            get
            {
                if (!m_bPlaying) return 0f;
                float len = (object)clip != null ? clip.length : 0f;
                float t = Time.time - m_fStartTime;
                if (loop && len > 0f) t = Mathf.Repeat(t, len);
                return Mathf.Min(t, len);
            }
            set { m_fStartTime = Time.time - value; }
        }

        public void Play()
        {
            m_bPlaying = (object)clip != null;
            m_bPaused = false;
            m_fStartTime = Time.time;
        }

        public void Play(ulong delay) { PlayDelayed(delay / 44100f); }

        public void PlayDelayed(float delay)
        {
            m_bPlaying = (object)clip != null;
            m_bPaused = false;
            m_fStartTime = Time.time + delay;
        }

        public void Stop()
        {
            m_bPlaying = false;
            m_bPaused = false;
        }

        /// <summary>
        /// Pause leaves the start time as it is, so time keeps advancing while paused, unlike
        /// Unity, which holds the position during a pause.
        /// </summary>
        public void Pause() { m_bPaused = true; }
        public void UnPause() { m_bPaused = false; }

    }
}
