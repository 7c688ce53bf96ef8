/// <summary>
/// Battle activity states run 0 to 2, and EBAS_Count is 3, one past the last.
/// </summary>
public enum EBattleActivityState
{
	EBAS_None,
	EBAS_Start,
	EBAS_End,
	EBAS_Count
}
