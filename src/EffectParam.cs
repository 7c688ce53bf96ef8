using UnityEngine;
using GCGame;

public class EffectParam
{
    public float _curveScale = 1;
    public bool _bulletFollowCamera;
}
