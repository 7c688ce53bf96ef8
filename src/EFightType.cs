/// <summary>
/// There are two internal fight kinds: EFT_Fight is 1 and EFT_Repeat is 2.
/// </summary>
internal enum EFightType
{
	EFT_Fight = 1,
	EFT_Repeat
}
