/// <summary>
/// EBE_None is 0, and EBE_Time, EBE_Init and EBE_Result follow as 1 to 3.
/// </summary>
public enum EBattleError
{
	EBE_None,
	EBE_Time,
	EBE_Init,
	EBE_Result
}
