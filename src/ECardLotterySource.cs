/// <summary>
/// CLS_None and CLS_Free share 0 and CLS_Battle is -1, and CLS_Count is 3, counting only 0 to 2.
/// </summary>
public enum ECardLotterySource
{
	CLS_None = 0,
	CLS_Battle = -1,
	CLS_Free = 0,
	CLS_God,
	CLS_Diamond,
	CLS_Count
}
