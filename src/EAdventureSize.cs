/// <summary>
/// Three adventure sizes are numbered 1 to 3, so 0 names no member.
/// </summary>
public enum EAdventureSize
{
	AS_Big = 1,
	AS_Medium,
	AS_Small
}
