/// <summary>
/// Features by their system limit index (CSVSystemLimit): the magic weapons.
/// </summary>
public enum ModuleID
{
    JunQi = (int)ELimitIndex.LI_Weapon,
}
