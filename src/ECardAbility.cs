/// <summary>
/// CA_None is 0, then CA_Wuli 1 through CA_JueXing 6 follow in listed order.
/// </summary>
public enum ECardAbility
{
	CA_None,
	CA_Wuli,
	CA_Zhili,
	CA_Bingli,
	CA_Zhanli,
	CA_Morale,
	CA_JueXing
}
