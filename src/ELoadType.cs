/// <summary>
/// There are two load modes: Replace is 1 and Add is 2, so 0 names neither.
/// </summary>
public enum ELoadType
{
	Replace = 1,
	Add
}
