/// <summary>
/// Game event types of the resource production screens, as the server numbers its game events
/// (the order of EGameEvent).
/// </summary>
public class MessageDef
{
    public const int ET_RES_PRODUCE_GET_GLOD = (int)EGameEvent.GE_HarvestResMsg;
    public const int ET_RES_PLUNDER = (int)EGameEvent.GE_PlunderResMsg;
    public const int ET_RES_BE_PLUNDER = (int)EGameEvent.GE_BePlunderResMsg;
    public const int ET_RES_NO_RECORD = (int)EGameEvent.GE_PLUNDER_NOT_FOUND_TARGET;
}
