/// <summary>
/// Guild war states run 0 to 4: ES_Bid, ES_Deploy, ES_Battle, ES_Idle and ES_Peace.
/// </summary>
public enum EGuildWarState
{
	ES_Bid,
	ES_Deploy,
	ES_Battle,
	ES_Idle,
	ES_Peace
}
