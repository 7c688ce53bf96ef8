/// <summary>
/// Sub-states run 0 to 2: EGWSST_Battle_City_Prepare, EGWSST_Battle_City_Find and
/// EGWSST_Battle_City_Attack.
/// </summary>
public enum EGuildWarriorSubStateType
{
	EGWSST_Battle_City_Prepare,
	EGWSST_Battle_City_Find,
	EGWSST_Battle_City_Attack
}
