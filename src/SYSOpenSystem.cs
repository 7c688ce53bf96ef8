/// <summary>
/// Features by their system limit index (CSVSystemLimit), as SYSInfoSystem.IsOpened takes them.
/// </summary>
public class SYSOpenSystem
{
    public class ESYS
    {
        public const int ESYS_JiangHunSkillConfig = (int)ELimitIndex.LI_Training;
    }
}
