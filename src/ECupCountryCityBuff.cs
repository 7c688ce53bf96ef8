/// <summary>
/// City buff kinds are ECCCB_None 0, ECCCB_Attack 1 and ECCCB_Define 2.
/// </summary>
public enum ECupCountryCityBuff
{
	ECCCB_None,
	ECCCB_Attack,
	ECCCB_Define
}
