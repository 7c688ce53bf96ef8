/// <summary>
/// UNKNOWN is -1, so default(PkResult) is KILLED, not UNKNOWN.
/// </summary>
public enum PkResult
{
    UNKNOWN = -1,
    KILLED = 0,
    DAMAGED = 1
}
