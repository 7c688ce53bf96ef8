/// <summary>
/// Guild constants: the system limit index that opens the guild.
/// </summary>
public enum GuildConstValue
{
    OPEN_GRADE = (int)ELimitIndex.LI_Guild,
}
