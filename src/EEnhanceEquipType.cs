/// <summary>
/// There are two parts: EEET_Trigger is 0 and EEET_Effect is 1.
/// </summary>
public enum EEnhanceEquipType
{
	EEET_Trigger,
	EEET_Effect
}
