/*
 * No-op base with virtual Init and Affect(transform, time) hooks.
 */
using UnityEngine;

public class EffectAffectorBase
{
    public EffectAffectorBase()
    {

    }
    public virtual void Init()
    {
    }
    public virtual void Affect(Transform trm, float time)
    {
    }
}
