/// <summary>
/// There is a single notice type, ECNT_GM, with the value 10000.
/// </summary>
public enum EChatNoticeType
{
	ECNT_GM = 10000
}
