/// <summary>
/// PVP kinds run 0 to 2, with EPVPT_RANK first, and EPVPT_MAX is 3.
/// </summary>
public enum EPVPType
{
	EPVPT_RANK,
	EPVPT_RES_PLUNDER,
	EPVPT_REVENGE_PLUNDER,
	EPVPT_MAX
}
