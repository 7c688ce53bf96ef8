/// <summary>
/// Equipment kinds run from EQUIP_COMMON 0 to EQUIP_FD_FAN 5.
/// </summary>
public enum EEquipType
{
	EQUIP_COMMON,
	EQUIP_KNIFE,
	EQUIP_SWORD,
	EQUIP_SPEAR,
	EQUIP_BOW,
	EQUIP_FD_FAN
}
