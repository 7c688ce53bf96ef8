/// <summary>
/// GQ_Normal is 0, GQ_Hell is 1 and GQ_Challenge is 7, and GQ_Count is 8, one past GQ_Challenge.
/// </summary>
public enum EGuanQiaType
{
	GQ_Normal,
	GQ_Hell,
	GQ_Challenge = 7,
	GQ_Count = 8
}
