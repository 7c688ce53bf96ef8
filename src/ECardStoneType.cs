/// <summary>
/// Four stone kinds run 0 to 3, and CST_Max is 4, their count.
/// </summary>
public enum ECardStoneType
{
	CST_Dragon,
	CST_Tiger,
	CST_Rosefinch,
	CST_Redtortoise,
	CST_Max
}
