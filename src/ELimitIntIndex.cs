/// <summary>
/// There are two internal indices: LII_TroopCount is 0 and LII_CardUpgrade is 1.
/// </summary>
internal enum ELimitIntIndex
{
	LII_TroopCount,
	LII_CardUpgrade
}
