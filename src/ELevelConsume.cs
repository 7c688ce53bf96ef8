/// <summary>
/// Three consume kinds are numbered 1 to 3: ELC_Res, ELC_ChallangeCount and ELC_GongFangCount.
/// </summary>
public enum ELevelConsume
{
	ELC_Res = 1,
	ELC_ChallangeCount,
	ELC_GongFangCount
}
