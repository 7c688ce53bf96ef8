/// <summary>
/// There are two kinds: CTT_Money is 1 and CTT_CardSoul is 2.
/// </summary>
public enum ECleanTechType
{
	CTT_Money = 1,
	CTT_CardSoul
}
