/// <summary>
/// There are two record parts: EBRC_Abstract is 0 and EBRC_Data is 1.
/// </summary>
public enum EBattleRecordContent
{
	EBRC_Abstract,
	EBRC_Data
}
