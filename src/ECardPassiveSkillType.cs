/// <summary>
/// Kinds of follower passive skills (SYSCardSystem.GetPassiveSkillBigType).
/// </summary>
public enum ECardPassiveSkillType
{
    ECPT_None = 0,
    ECPT_Continue = 1,
}
