/// <summary>
/// Six buy conditions are numbered 1 to 6, from GPBC_WITHOUT_ANY to GPBC_TIME.
/// </summary>
public enum EGPBuyCondition
{
	GPBC_WITHOUT_ANY = 1,
	GPBC_ZHANLI,
	GPBC_RECHARGE,
	GPBC_CARD,
	GPBC_LOGIN_RECORD,
	GPBC_TIME
}
