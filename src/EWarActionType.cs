/// <summary>
/// Actions of the cross-server guild war requests (act_type).
/// </summary>
public enum EWarActionType
{
    EWAT_KICK = 1,
    EWAT_BUILDING_PLAYERS = 2,
}
