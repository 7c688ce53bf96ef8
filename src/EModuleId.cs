/// <summary>
/// Features by their system limit index (CSVSystemLimit): the general soul.
/// </summary>
public enum EModuleId
{
    EMD_GeneralSoul = (int)ELimitIndex.LI_Training,
}
