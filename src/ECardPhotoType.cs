/// <summary>
/// Card photo kinds are CPT_None 0, CPT_AllCard 1 and CPT_LotteryCard 2.
/// </summary>
public enum ECardPhotoType
{
	CPT_None,
	CPT_AllCard,
	CPT_LotteryCard
}
