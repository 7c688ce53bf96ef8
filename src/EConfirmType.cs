/// <summary>
/// ECT_None is 0, ECT_OK is 1 and ECT_Cancel is 2, and ECT_Count is 3.
/// </summary>
public enum EConfirmType
{
	ECT_None,
	ECT_OK,
	ECT_Cancel,
	ECT_Count
}
