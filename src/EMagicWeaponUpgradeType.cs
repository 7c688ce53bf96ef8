/// <summary>
/// There are two upgrade kinds: MW_Upgrade_normal is 0 and NW_Upgrade_vip1 is 1.
/// </summary>
public enum EMagicWeaponUpgradeType
{
	MW_Upgrade_normal,
	NW_Upgrade_vip1
}
