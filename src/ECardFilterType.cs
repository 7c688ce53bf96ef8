/// <summary>
/// Four card filter kinds are numbered 1 to 4, so 0 names no member.
/// </summary>
public enum ECardFilterType
{
	ECFT_Quailty = 1,
	ECFT_MiliType,
	ECFT_Gender,
	ECFT_Country
}
