/// <summary>
/// Answers to a dispatch (accredit) request.
/// </summary>
public enum EACCREDIT_ERRORCODE
{
    AEC_NOT_ON_TIME = 1,
}
