/// <summary>
/// The ids of the system-open limits (rows of CSVSystemLimit) that are named in code;
/// SYSInfoSystem.IsOpened tells whether one is open for the player.
/// </summary>
public class SYSOpenSystem : Singleton<SYSOpenSystem>
{
    public class ESYS
    {
        public const int ESYS_JiangHunSkillConfig = 1012;   // 将魂技能配置
    }

    public SYSOpenSystem()
    {
    }
}
