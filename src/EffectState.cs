/*
 * Groups effects and fans each lifecycle call out to every effect in list order, ignoring the
 * results of Init and Update. m_effects is not created here, so it must be assigned before any
 * call, and Sort does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

class EffectState
{
    public List<EffectBase> m_effects;

    public EffectState()
    {

    }

    public void AttachTo(Transform trm)
    {
        for (int i = 0; i < m_effects.Count; ++i)
        {
            m_effects[i].AttachTo(trm);
        }
    }

    public void Init()
    {
        for (int i = 0; i < m_effects.Count; ++i)
        {
            m_effects[i].Init();
        }
    }

    public void Fini()
    {
        for (int i = 0; i < m_effects.Count; ++i)
        {
            m_effects[i].Fini();
        }
    }

    public void TriggerStart()
    {
        for (int i = 0; i < m_effects.Count; ++i)
        {
            m_effects[i].TriggerStart();
        }
    }

    public void Start()
    {
        for (int i = 0; i < m_effects.Count; ++i)
        {
            m_effects[i].Start();
        }
    }

    public void Finish()
    {
        for (int i = 0; i < m_effects.Count; ++i)
        {
            m_effects[i].Finish();
        }
    }

    /// <summary>
    /// Each effect updates on its own; one returning false does not stop the others.
    /// </summary>
    public void Update(float dTime)
    {
        for (int i = 0; i < m_effects.Count; ++i)
        {
            m_effects[i].Update(dTime);
        }
    }

    /// <summary>
    /// Every effect gets the same source, destination and bounds; ArcherEffect also starts itself
    /// from this call.
    /// </summary>
    public void SetSrcDst(Transform src, Vector3 dst, Bounds dstBound)
    {
        for (int i = 0; i < m_effects.Count; ++i)
        {
            m_effects[i].SetSrcDst(src, dst, dstBound);
        }
    }

    public void Pause()
    {
        for (int i = 0; i < m_effects.Count; ++i)
        {
            m_effects[i].Pause();
        }
    }

    public void Hide(bool hideState)
    {
        for (int i = 0; i < m_effects.Count; ++i)
        {
            m_effects[i].Hide(hideState);
        }
    }

    public void Sort()
    {

    }
}
