/*
 * Game state, display, login and pathfinder-limit enums, each member with a fixed integer value.
 */
using UnityEngine;

public enum ImposterGroupStateID
{
    ISG_State_Idle,
    ISG_State_Move,
    ISG_State_Attack,
    ISG_State_ClimbUp,
    ISG_State_Die
}

public enum EffectStateID
{
    ES_Idle = 0,
    ES_Move = 1,
    ES_Long_Dist_Attack = 2,
    ES_Hand_Attack = 3,
    ES_ClimbUp = 4,
    ES_ClimbDown = 5,
    ES_Die = 6,
    ES_Broken_Lv1 = 7
}

public enum EquipmentShowType
{
    EQST_None = 0,
    EQST_HideInBuzhen = 1
}

internal enum LoginType
{
    ELT_Normal = 0,
    ELT_Reconnection = 1,
    ELT_AutoReconnection = 2
}

public enum FinderLimit
{
    MAX_VERTEX_NUM = 100,
    INVALID_PATH_VALUE = 10000,
    /// <summary>
    /// 0x2710 is 10000, so this has the same value as INVALID_PATH_VALUE and the two compare equal.
    /// </summary>
    INVALID_ARCH_VALUE = 0x2710
}
