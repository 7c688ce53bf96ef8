/// <summary>
/// There are two open states: EGWOS_CLOSE is 0 and EGWOS_OPEN is 1.
/// </summary>
public enum EGuildWarOpenState
{
	EGWOS_CLOSE,
	EGWOS_OPEN
}
