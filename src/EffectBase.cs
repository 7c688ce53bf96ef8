/*
 * Lifecycle base for effects: Init reports readiness, Start and Pause toggle playing, TriggerStart
 * arms the effect, and Finish stops and rewinds so the delay applies again. Update returns true
 * only on frames where the effect is inited, playing, triggered and past its delay, calling
 * OnStarted on the first such frame.
 */
using UnityEngine;

public class EffectBase
{
    public float m_tickedTime;
    public float m_delayedTime;
    protected bool m_playing = false;
    protected bool m_inited = false;
    protected bool m_started = false;
    protected bool m_isTriggered = true;

    public EffectBase()
    {

    }

    public virtual void TriggerStart()
    {
        m_isTriggered = true;
    }

    public float Delay()
    {
        return m_delayedTime;
    }

    public virtual bool Init()
    {
        return m_inited;
    }

    public virtual void OnStarted()
    {
        m_started = true;
    }

    public virtual void Fini()
    {

    }

    public virtual void Hide(bool hideState)
    {

    }

    public virtual void AttachTo(Transform trm)
    {

    }

    public virtual void Pause()
    {
        m_playing = false;
    }

    public virtual void SetSrcDst(Transform src, Vector3 dst, Bounds bound)
    {

    }

    public virtual void Start()
    {
        m_playing = true;
    }

    public virtual void Finish()
    {
        m_playing = false;
        m_tickedTime = 0.0f;
        m_started = false;
    }

    public virtual bool Update(float dTime)
    {
        if (!m_inited)
        {
            return false;
        }
        if (!m_playing)
        {
            return false;
        }
        if (!m_isTriggered)
        {
            return false;
        }

        m_tickedTime += dTime;
        // Strictly greater, so with zero delay the first nonzero tick starts the effect.
        if (m_tickedTime > m_delayedTime)
        {
            if (!m_started)
            {
                OnStarted();
            }
        }
        else
        {
            return false;
        }
        return true;
    }
}
