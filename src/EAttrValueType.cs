/// <summary>
/// Four attribute value kinds are numbered 1 to 4, so the default 0 names no member.
/// </summary>
public enum EAttrValueType
{
	AVT_Wuli = 1,
	AVT_Zhili,
	AVT_Bingli,
	AVT_Zhanli
}
