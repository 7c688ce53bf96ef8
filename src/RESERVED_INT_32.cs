/// <summary>
/// Indexes of the player's reserved ints (PlayerData.GetReservedInt32Value).
/// </summary>
public enum RESERVED_INT_32
{
    RD_BIGEST_POWER = 1,
}
