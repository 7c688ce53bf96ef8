/// <summary>
/// Cure kinds are CT_None 0, CT_Cure 1 and CT_HOT 2, and CT_Count is 3.
/// </summary>
public enum ECureType
{
	CT_None,
	CT_Cure,
	CT_HOT,
	CT_Count
}
