/// <summary>
/// There are two constants: EER_Max_Lottype is 7 and EER_Max_RewardType is 3.
/// </summary>
public enum EExtraReward
{
	EER_Max_Lottype = 7,
	EER_Max_RewardType = 3
}
