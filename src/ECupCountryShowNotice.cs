/// <summary>
/// Notice settings run 0 to 2, and ENS_NULL shares 0 with ECCSN_Close.
/// </summary>
public enum ECupCountryShowNotice
{
	ECCSN_Close,
	ECCSN_On,
	OnlyMyCity,
	ENS_NULL = ECCSN_Close
}
