/// <summary>
/// Broadcast ids of the campaign level broadcasts.
/// </summary>
public enum EBroadcastCode
{
    EBC_ADVANCE_LEVEL_BAOJI = 3,
    EBC_LEVEL_BOSS_FIGHT = 4,
}
