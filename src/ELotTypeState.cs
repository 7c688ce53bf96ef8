/// <summary>
/// There are two states: ELTS_Close is 0 and ELTS_Open is 1.
/// </summary>
public enum ELotTypeState
{
	ELTS_Close,
	ELTS_Open
}
