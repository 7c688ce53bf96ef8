/// <summary>
/// State of an activity (SYSActivityExtraReward.GetLotTypeState).
/// </summary>
public enum ACTIVITY_STATE
{
    AS_STARTED = 1,
}
