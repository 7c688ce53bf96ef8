/// <summary>
/// State of a campaign star reward: not reached, reached and not taken, taken.
/// </summary>
public enum ELevelStatus
{
    ELS_Received_No = 0,
    ELS_Reached = 1,
    ELS_Received_Yes = 2,
}
