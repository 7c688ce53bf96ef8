/// <summary>
/// Guild war soldier states beyond the run, attack and stay states of WarrirorState (0 to 2).
/// </summary>
public enum GuildWarriorState
{
	EGWS_ConqueringCity = 3,
	EGWS_Dying = 4
}
