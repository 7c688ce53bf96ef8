/// <summary>
/// Warrior states run 0 to 4, from EGWST_Idle to EGWST_Dead.
/// </summary>
public enum EGuildWarriorStateType
{
	EGWST_Idle,
	EGWST_Move,
	EGWST_Battle_Field,
	EGWST_Battle_City,
	EGWST_Dead
}
