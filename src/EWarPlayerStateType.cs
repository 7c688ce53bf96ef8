/// <summary>
/// A player's state in the cross-server guild war, as the server sends it.
/// </summary>
public enum EWarPlayerStateType
{
    EWPST_IDLE = 0,
    EWPST_MOVE = 1,
    EWPST_FIGHTING = 2,
    EWPST_FIGHTING_CITY = 3,
    EWPST_KICKED = 4,
}
