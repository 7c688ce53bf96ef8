/// <summary>
/// What a client's activity event asks for (intparam[1] of CS_ACTIVITY_EVENT); the server answers
/// with the same number in its event (see SYSActivityGoldCard.OnAcivityEvent: 0 show the screen,
/// 2 enter the battle).
/// </summary>
public enum ACTIVITYEVENTTYPE
{
    EVENT_TYPE_REQUEST_SHOW_UI = 0,
    EVENT_TYPE_REQUEST_ENTER_BATTLE = 2,
}
