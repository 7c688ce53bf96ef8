/// <summary>
/// The player's own state in the cross-server guild war.
/// </summary>
public enum EActionStateType
{
    EAST_None = 0,
    EAST_Stay = 1,
    EAST_Move = 2,
    EAST_Fight = 3,
    EAST_Fight_City = 4,
}
