/// <summary>
/// BR_None is 2, not 0, so a default-initialised result reads as a red-side win.
/// </summary>
public enum EBattleResult
{
	BR_RedSideWin,
	BR_BlueSideWin,
	BR_None,
	// the nation-war battle library's answer while a battle is still running
	BR_Invalid
}
