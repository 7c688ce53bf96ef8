/// <summary>
/// Levels run from LVL_Start 0 to LVL_Disconnection 13. LVL_Count and LVL_COUNT are 14, and
/// LVL_Login equals LVL_Start.
/// </summary>
public enum ELevel
{
	LVL_Start,
	LVL_CharCreate,
	LVL_Town,
	LVL_Jinzhou,
	LVL_Junying,
	LVL_BattleField_0,
	LVL_BattleField_1,
	LVL_Guild_Day,
	LVL_Guild_Night,
	LVL_Guild_Battle,
	LVL_CupCountry,
	LVL_CupCountryBattleField,
	LVL_ScenesTransition,
	LVL_Disconnection,
	LVL_Count,
	LVL_Login = LVL_Start,
	LVL_COUNT = LVL_Count
}
