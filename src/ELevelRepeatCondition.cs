/// <summary>
/// Three repeat conditions are numbered 1 to 3: ERC_Zhanli, ERC_Star and ERC_FinishIndex.
/// </summary>
public enum ELevelRepeatCondition
{
	ERC_Zhanli = 1,
	ERC_Star,
	ERC_FinishIndex
}
