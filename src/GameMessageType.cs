/// <summary>
/// Game events of the time system (EGameEvent numbers).
/// </summary>
public class GameMessageType
{
    public const int EGameEvent_ServerTime = (int)EGameEvent.GE_ServerTime;
}
