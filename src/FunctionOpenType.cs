/// <summary>
/// Features by their system limit index (CSVSystemLimit): the formation.
/// </summary>
public enum FunctionOpenType
{
    FOT_Arrangement = (int)ELimitIndex.LI_Troop,
}
