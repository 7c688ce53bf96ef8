/// <summary>
/// Indexes of the player's index limits (PlayerData.GetIndexLimitValue): 0 is the troop count.
/// </summary>
public enum EIndexLimitType
{
    ILT_BUDUI = 0,
    ILT_CardMaxLevel = 1,
}
