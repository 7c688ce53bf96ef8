/// <summary>
/// Game events of the card lottery (EGameEvent numbers).
/// </summary>
public enum EventHint
{
    EVENT_LOTTERY_UNFINISH = (int)EGameEvent.GE_LOTTERY_PROMPT,
}
