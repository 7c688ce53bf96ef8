/*
 * Plain settings: a curve scale defaulting to 1 and a camera-follow flag.
 */
using UnityEngine;

public class EffectParam
{
    public float _curveScale = 1;
    public bool _bulletFollowCamera;
}
