/// <summary>
/// States of a nation-war troop as the battle library reports them in its events (CC_PopBattleEvent);
/// CC_ACT_MAX bounds the valid values.
/// </summary>
public enum CCTroopStateType
{
    CC_ACT_IDLE = 0,
    /// <summary>param1, param2: the new position, x and z in hundredths.</summary>
    CC_ACT_MOVE = 1,
    /// <summary>param1: the enemy's index, param2: the damage.</summary>
    CC_ACT_ATTACK = 2,
    CC_ACT_DEAD = 3,
    CC_ACT_CLIMB_UP = 4,
    CC_ACT_CLIMB_DOWN = 5,
    /// <summary>param1: troops, param2: max troops, param3/4: x and z, param5: player, param6: kind.</summary>
    CC_ACT_BORN = 6,
    /// <summary>param2: the fury kind.</summary>
    CC_ACT_ENERGY_ATTACK = 7,
    CC_ACT_FINISH = 8,
    CC_ACT_MAX = 9,
}
