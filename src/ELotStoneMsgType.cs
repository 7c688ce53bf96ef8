/// <summary>
/// Message kinds are ESMT_None 0, ESMT_Lottery 1, ESMT_Reward 2 and ESMT_Luck 3.
/// </summary>
public enum ELotStoneMsgType
{
	ESMT_None,
	ESMT_Lottery,
	ESMT_Reward,
	ESMT_Luck
}
