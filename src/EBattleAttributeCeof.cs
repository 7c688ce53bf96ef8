/// <summary>
/// BAE_None is 0 and BAE_Fatigue is 1, and BAE_Max is 2, one past them.
/// </summary>
public enum EBattleAttributeCeof
{
	BAE_None,
	BAE_Fatigue,
	BAE_Max
}
