/// <summary>
/// Indexes of the player's index limits (PlayerData.GetIndexLimitValue).
/// </summary>
public enum LimitType
{
    LT_UnitIndexLimit = (int)EIndexLimitType.ILT_BUDUI,
}
