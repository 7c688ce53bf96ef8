/// <summary>
/// Magic weapon kinds (CSVMagicWeapon nType); eType_All fits every commander.
/// </summary>
public enum e_MWeaponType
{
    eType_All = 0,
    eType_Knife = 1,
    eType_Sword = 2,
    eType_Spear = 3,
    eType_Bow = 4,
    eType_Fan = 5,
}
