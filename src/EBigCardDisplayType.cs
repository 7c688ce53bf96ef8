/// <summary>
/// There are three display modes: DT_Small is 0, DT_Big is 1 and DT_Simple is 2.
/// </summary>
public enum EBigCardDisplayType
{
	DT_Small,
	DT_Big,
	DT_Simple
}
