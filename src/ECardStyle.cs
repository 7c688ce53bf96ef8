/// <summary>
/// Nine card styles are numbered 1 to 9: four styles, their four SP forms, then ECS_Special.
/// </summary>
public enum ECardStyle
{
	ECS_YongJiang = 1,
	ECS_JiangJun,
	ECS_ZhiJiang,
	ECS_CeShi,
	ECS_SP_YongJiang,
	ECS_SP_JiangJun,
	ECS_SP_ZhiJiang,
	ECS_SP_CeShi,
	ECS_Special
}
