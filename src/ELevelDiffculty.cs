/// <summary>
/// There are two difficulties: LD_Normal is 0 and LD_Hell is 1.
/// </summary>
public enum ELevelDiffculty
{
	LD_Normal,
	LD_Hell
}
