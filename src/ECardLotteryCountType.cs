/// <summary>
/// Lottery count kinds are CLCT_None 0, CLCT_Once 1, CLCT_Fifth 2 and CLCT_Tenth 3.
/// </summary>
public enum ECardLotteryCountType
{
	CLCT_None,
	CLCT_Once,
	CLCT_Fifth,
	CLCT_Tenth
}
