/// <summary>
/// Result message kinds are ESRMT_None 0, ESRMT_Result 1 and ESRMT_Reward 2.
/// </summary>
public enum ELotStoneResMsgType
{
	ESRMT_None,
	ESRMT_Result,
	ESRMT_Reward
}
