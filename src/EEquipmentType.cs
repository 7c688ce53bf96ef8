/// <summary>
/// Internal equipment kinds are numbered 1 to 3: EET_XJ, EET_JG and EET_JM.
/// </summary>
internal enum EEquipmentType
{
	EET_XJ = 1,
	EET_JG,
	EET_JM
}
