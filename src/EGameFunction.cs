/// <summary>
/// Game functions are powers of two, from GF_BuduiSystem 1 to GF_TownFightingSystem 64.
/// </summary>
public enum EGameFunction
{
	GF_BuduiSystem = 1,
	GF_CardSystem,
	GF_TechSystem = 4,
	GF_ArenaSystem = 8,
	GF_InfoSystem = 16,
	GF_ChartSystem = 32,
	GF_TownFightingSystem = 64
}
