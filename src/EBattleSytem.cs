/// <summary>
/// Battle system values run 0 to 2: EVT_None, EVT_Guild and EVT_Global.
/// </summary>
public enum EBattleSytem
{
	EVT_None,
	EVT_Guild,
	EVT_Global
}
