/// <summary>
/// Find kinds are FT_Circle 0, FT_Militype 1 and FT_Line 2, and FT_Count is 3.
/// </summary>
public enum EFindType
{
	FT_Circle,
	FT_Militype,
	FT_Line,
	FT_Count
}
