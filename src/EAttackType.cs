/// <summary>
/// There are two attack kinds: EAT_Normal is 0 and EAT_Intensify is 1.
/// </summary>
internal enum EAttackType
{
	EAT_Normal,
	EAT_Intensify
}
