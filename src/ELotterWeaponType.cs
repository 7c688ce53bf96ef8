/// <summary>
/// Internal kinds are ELW_None 0, ELW_One 1 and ELW_Ten 2, and ELW_Count is 3.
/// </summary>
internal enum ELotterWeaponType
{
	ELW_None,
	ELW_One,
	ELW_Ten,
	ELW_Count
}
