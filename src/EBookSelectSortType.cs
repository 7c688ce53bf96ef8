/// <summary>
/// There are two sort values: EBSS_Color is 0 and SST_None is 1.
/// </summary>
public enum EBookSelectSortType
{
	EBSS_Color,
	SST_None
}
