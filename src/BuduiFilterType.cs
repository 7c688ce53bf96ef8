/// <summary>
/// How SYSBuduiSystem.GetTroopWarrior filters the warrior it returns: E_NO_FILTER (the default)
/// returns it as it is, E_MORAL hides a warrior whose skill needs more morale than the filter value,
/// and E_JUEXING keeps only warriors whose awakening is active.
/// </summary>
public enum BuduiFilterType
{
	E_NO_FILTER,
	E_MORAL,
	E_JUEXING
}
