/// <summary>
/// Three smriti kinds are numbered 1 to 3, so 0 names no member.
/// </summary>
public enum ECardSmritiType
{
	CST_NORMAL = 1,
	CST_STONE_RETURN,
	CST_JUEXING_CHANGE
}
