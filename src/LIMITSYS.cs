/// <summary>
/// Features a tip can lead to, by their system limit index (CSVSystemLimit).
/// </summary>
public enum LIMITSYS
{
    GUILD = (int)ELimitIndex.LI_Guild,
}
