/// <summary>
/// Lets the caller of a coroutine see that it went through to its end.
/// </summary>
public class SyncOperation
{
    public bool IsDone { get; set; }
}
