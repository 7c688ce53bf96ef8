/// <summary>
/// Card operations run 0 to 10, and each trailing alias reuses an earlier value, for example CO_New
/// and CO_Add are both 0.
/// </summary>
public enum ECardOperation
{
	CO_Add,
	CO_Delete,
	CO_Upgrade,
	CO_Advanced,
	CO_Collect,
	CO_StoneLevel,
	CO_StoneStar,
	CO_StoneCount,
	CO_AdvStar,
	CO_Compound,
	CO_Smriti,
	CO_New = CO_Add,
	CO_Update = CO_Upgrade,
	CO_BroachCollect = CO_Collect,
	CO_StoneLevelUpgrade = CO_StoneLevel,
	CO_StoneStarUpgrade = CO_StoneStar
}
