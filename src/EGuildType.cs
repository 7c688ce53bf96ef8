/// <summary>
/// EGT_RED is 0 and EGT_BLUE is 1, and EGT_COUNT is 2.
/// </summary>
public enum EGuildType
{
	EGT_RED,
	EGT_BLUE,
	EGT_COUNT
}
