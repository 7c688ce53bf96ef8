/// <summary>
/// Event type carried by the nation-war requests the client sends.
/// </summary>
public enum CCChangeEventType
{
    CHANGE_EVENT_REQ = 1,
}
