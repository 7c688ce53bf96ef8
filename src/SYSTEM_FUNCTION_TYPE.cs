/// <summary>
/// Which system a request is for.
/// </summary>
public enum SYSTEM_FUNCTION_TYPE
{
    SOLDIER_TECH = 1,
}
