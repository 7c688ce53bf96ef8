/// <summary>
/// Seven attributes run 0 to 6, with EEEA_Param1 through EEEA_Param5 at 2 to 6.
/// </summary>
public enum EEnhanceEquipAttr
{
	EEEA_LifeTime,
	EEEA_EffectRange,
	EEEA_Param1,
	EEEA_Param2,
	EEEA_Param3,
	EEEA_Param4,
	EEEA_Param5
}
