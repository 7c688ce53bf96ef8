/// <summary>
/// Four ranking types are numbered 1000 to 1003, with TOP_T_CUPCOUNTRY first.
/// </summary>
public enum ECupCountryTopType
{
	TOP_T_CUPCOUNTRY = 1000,
	TOP_T_CC_ATTACK,
	TOP_T_CC_DEFENCE,
	TOP_T_CC_ZENGYI
}
