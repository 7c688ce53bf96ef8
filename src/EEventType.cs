/// <summary>
/// Event kinds are ET_SKILL 0, ET_DEATH 1 and ET_PK 2.
/// </summary>
public enum EEventType
{
	ET_SKILL,
	ET_DEATH,
	ET_PK
}
