using UnityEngine;

/// <summary>
/// Plays the music of a weather effect while the effect is shown: AudioPath is set before the
/// effect is switched on; a null path plays nothing.
/// </summary>
public class CP_WeatherAudio : MonoBehaviour
{
    private string m_strAudioPath;
    private AudioSource m_kSource;

    public string AudioPath
    {
        get { return m_strAudioPath; }
        set
        {
            m_strAudioPath = value;
            if (gameObject.activeInHierarchy)
            {
                PlayAudio();
            }
        }
    }

    void OnEnable()
    {
        PlayAudio();
    }

    void OnDisable()
    {
        if (m_kSource != null)
        {
            m_kSource.Stop();
        }
    }

    private void PlayAudio()
    {
        if (m_kSource == null)
        {
            m_kSource = GetComponent<AudioSource>();
            if (m_kSource == null)
            {
                m_kSource = gameObject.AddComponent<AudioSource>();
            }
        }
        m_kSource.Stop();

        if (string.IsNullOrEmpty(m_strAudioPath))
        {
            return;
        }

        AudioClip kClip = Resources.Load(m_strAudioPath) as AudioClip;
        if (kClip == null)
        {
            Debug.LogWarning(string.Format("weather audio {0} not found", m_strAudioPath));
            return;
        }
        m_kSource.clip = kClip;
        m_kSource.loop = true;
        m_kSource.Play();
    }
}
