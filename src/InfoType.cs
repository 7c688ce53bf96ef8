/// <summary>
/// Features by their system limit index (CSVSystemLimit), as SYSInfoSystem.IsOpened takes them.
/// </summary>
public class InfoType
{
    public const int Common = (int)ELimitIndex.LI_Troop;
    public const int EquipmentFactory = (int)ELimitIndex.LI_Equipment;
    public const int Jianghun = (int)ELimitIndex.LI_Training;
}
