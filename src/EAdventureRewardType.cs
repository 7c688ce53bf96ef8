/// <summary>
/// Adventure reward kinds are numbered 1 to 4, so the default value 0 names no member.
/// </summary>
public enum EAdventureRewardType
{
	ART_Card = 1,
	ART_CardSoul,
	ART_Junling,
	ART_Star
}
