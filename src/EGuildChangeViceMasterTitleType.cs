/// <summary>
/// Internal title change kinds run 0 to 2, with CHANGE_UP_TO_VICE_MASTER first.
/// </summary>
internal enum EGuildChangeViceMasterTitleType
{
	CHANGE_UP_TO_VICE_MASTER,
	CHANGE_DOWN_FROM_VICE_MASTER,
	CHANGE_UP_FROM_VICE_MASTER
}
