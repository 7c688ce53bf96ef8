/// <summary>
/// ECMT_None is 0, and ECMT_Result, ECMT_Normal and ECMT_Boss follow as 1 to 3.
/// </summary>
public enum EChallengeMsgType
{
	ECMT_None,
	ECMT_Result,
	ECMT_Normal,
	ECMT_Boss
}
