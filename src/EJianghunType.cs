/// <summary>
/// Four kinds are numbered 1 to 4, and JT_Count is 5, one past the last rather than the number of
/// kinds.
/// </summary>
public enum EJianghunType
{
	JT_Jiangjun = 1,
	JT_Yongjiang,
	JT_Zhijiang,
	JT_Ceshi,
	JT_Count
}
