/// <summary>
/// State of an activity reward: not reachable yet, can be taken, taken.
/// </summary>
public enum EActivityrRewardState
{
    EABT_Disable = 0,
    EABT_Enable = 1,
    EABT_Finish = 2,
}
