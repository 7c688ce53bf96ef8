/// <summary>
/// There are two member states: EMS_Normal is 0 and EMS_Master is 1.
/// </summary>
public enum EMemberState
{
	EMS_Normal,
	EMS_Master
}
