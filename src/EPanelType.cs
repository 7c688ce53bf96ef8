/// <summary>
/// Panel kinds are EPT_Failed 1 and EPT_Sucess 2, so 0 names neither.
/// </summary>
public enum EPanelType
{
	EPT_Failed = 1,
	EPT_Sucess
}
