/// <summary>
/// Internal dispatch card kinds run 0 to 5, with EDCT_Start first.
/// </summary>
internal enum EDispatchCardType
{
	EDCT_Start,
	EDCT_MJ,
	EDCT_JJ,
	EDCT_ZJ,
	EDCT_CS,
	EDCT_NJ
}
