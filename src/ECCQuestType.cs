/// <summary>
/// Three quest kinds are numbered 1 to 3, so the default 0 names no member.
/// </summary>
public enum ECCQuestType
{
	E_CC_Q_PVP = 1,
	E_CC_Q_TALK,
	E_CC_Q_CHOICE
}
