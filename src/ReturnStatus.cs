/// <summary>
/// Kinds of returning players (the player return info's returnType); 0 is none.
/// </summary>
public class ReturnStatus
{
    public const int RSTATUS_NONE = 0;
}
