/// <summary>
/// Broadcast ids of the soldier tech broadcasts.
/// </summary>
public enum SerailBroadcastType
{
    SERAILBROADCAST_SOLDIER_TECH = 9,
}
