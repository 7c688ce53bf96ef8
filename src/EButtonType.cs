/// <summary>
/// Button kinds are numbered from EBT_None 0 up to EBT_JueXing 7.
/// </summary>
public enum EButtonType
{
	EBT_None,
	EBT_Detail,
	EBT_Upgrade,
	EBT_Advance,
	EBT_Stone,
	EBT_AdvStar,
	EBT_Warrior,
	EBT_JueXing
}
