/// <summary>
/// Guild text kinds run 0 to 4, with EGCT_Notice first and EGCT_Declaration last.
/// </summary>
public enum EGuildContentType
{
	EGCT_Notice,
	EGCT_Desc,
	EGCT_Msg,
	EGCT_Name,
	EGCT_Declaration
}
