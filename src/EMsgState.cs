/// <summary>
/// Internal message states are EMS_OnSelect 0, EMS_NewMsg 1 and EMS_Nothing 2.
/// </summary>
internal enum EMsgState
{
	EMS_OnSelect,
	EMS_NewMsg,
	EMS_Nothing
}
