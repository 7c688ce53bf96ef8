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
}
