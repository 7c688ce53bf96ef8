/// <summary>
/// Nine card bonus sources are numbered 1 to 9, from CBT_Level to CBT_Juexing, so 0 names none.
/// </summary>
public enum ECardBonusType
{
	CBT_Level = 1,
	CBT_Advanced,
	CBT_Stone,
	CBT_Tech,
	CBT_Retinue,
	CBT_Coop,
	CBT_MagicWeapon,
	CBT_Training,
	CBT_Juexing
}
