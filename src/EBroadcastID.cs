/// <summary>
/// Broadcast ids of the card system's server broadcasts (SYSBroadcastSystem).
/// </summary>
public enum EBroadcastID
{
    BI_GoldCardGet = 1,
    BI_CardAdvaced = 2,
}
