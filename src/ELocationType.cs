/// <summary>
/// Locations are LT_LoginScene 0, LT_CityScene 1 and LT_BattleScene 2.
/// </summary>
public enum ELocationType
{
	LT_LoginScene,
	LT_CityScene,
	LT_BattleScene
}
