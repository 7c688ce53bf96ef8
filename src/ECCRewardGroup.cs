/// <summary>
/// Six reward groups are numbered 1000 to 1005, from E_CC_RG_TIE to E_CC_RG_BASE_BINGLI.
/// </summary>
public enum ECCRewardGroup
{
	E_CC_RG_TIE = 1000,
	E_CC_RG_MU,
	E_CC_RG_SHI,
	E_CC_RG_ATTACK_BINGLI,
	E_CC_RG_DEFENCE_BINGLI,
	E_CC_RG_BASE_BINGLI
}
