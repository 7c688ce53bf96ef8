/// <summary>
/// Whose card a smriti (transfer) is for: the player's own.
/// </summary>
public enum ECommanderDefine
{
    CD_Player = 0,
}
