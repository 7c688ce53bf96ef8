/// <summary>
/// Four text kinds are numbered 1 to 4, from EGWTT_Notice to EGWTT_FX.
/// </summary>
public enum EGWTextType
{
	EGWTT_Notice = 1,
	EGWTT_Title,
	EGWTT_Round,
	EGWTT_FX
}
