/// <summary>
/// Buff kinds are BT_None 0, BT_Positive 1 and BT_Negative 2.
/// </summary>
public enum EBuffType
{
	BT_None,
	BT_Positive,
	BT_Negative
}
