using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One fighting spot of the guild war map: where the defender stands and where the attacker
/// stands facing it. The level's battle markers give the first as their position and the second
/// as their scale.
/// </summary>
public class BattlePair
{
    public Vector3 defence;
    public Vector3 attack;

    public BattlePair(Vector3 kDefence, Vector3 kAttack)
    {
        defence = kDefence;
        attack = kAttack;
    }

    /// <summary>
    /// The spot of kList for one id (a player id keeps the same spot); null when there is none.
    /// </summary>
    public static BattlePair PickFor(List<BattlePair> kList, int iID)
    {
        if (kList.Count == 0)
        {
            return null;
        }
        int iIndex = iID % kList.Count;
        if (iIndex < 0)
        {
            iIndex += kList.Count;
        }
        return kList[iIndex];
    }

    /// <summary>
    /// A spot of kList taken at random; null when there is none.
    /// </summary>
    public static BattlePair PickRandom(List<BattlePair> kList)
    {
        if (kList.Count == 0)
        {
            return null;
        }
        return kList[Random.Range(0, kList.Count)];
    }
}
