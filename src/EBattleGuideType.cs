/// <summary>
/// Seven battle guide kinds are numbered 0 to 6, and BGT_Count is 7.
/// </summary>
public enum EBattleGuideType
{
	BGT_CardSoul,
	BGT_TechPower,
	BGT_FreeCard,
	BGT_Retinue,
	BGT_Warrior,
	BGT_Strategy,
	BGT_AdvStar,
	BGT_Count
}
