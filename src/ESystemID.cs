/// <summary>
/// Features by their system limit index (CSVSystemLimit): the campaign level info.
/// </summary>
public enum ESystemID
{
    ESD_UI_TUITU_INFO_SINGLE = (int)ELimitIndex.LI_Troop,
}
