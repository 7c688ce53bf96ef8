/// <summary>
/// Result codes of the server's answers.
/// </summary>
public class ErrorCode
{
    public const int EC_ok = 0;
}
