/// <summary>
/// Run modes are distinct powers of two, from RM_TIMELIMIT 1 up to RM_VERIFY 16.
/// </summary>
public enum EDllRunMode
{
	RM_TIMELIMIT = 1,
	RM_MANUAL = 2,
	RM_AUTO = 4,
	RM_REPLAY = 8,
	RM_VERIFY = 16
}
