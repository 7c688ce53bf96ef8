/// <summary>
/// Card qualities run from CQ_NoDefined 0 to CQ_Diamond 5, with CQ_Orange sharing CQ_Gold's 4.
/// </summary>
public enum ECardQuality
{
	CQ_NoDefined,
	CQ_White,
	CQ_Black,
	CQ_Silver,
	CQ_Gold,
	CQ_Diamond,
	CQ_Orange = CQ_Gold
}
