/*
 * Override is 1 and New is implicitly 2, so zero names neither member.
 */
using UnityEngine;

public enum ETransformType
{
    Override = 1,
    New
}
