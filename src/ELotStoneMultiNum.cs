/// <summary>
/// The values are literal numbers: ESMN_None is 0, ESMN_OneMulti is 1 and ESMN_FiveMulti is 5.
/// </summary>
public enum ELotStoneMultiNum
{
	ESMN_None,
	ESMN_OneMulti = 1,
	ESMN_FiveMulti = 5
}
