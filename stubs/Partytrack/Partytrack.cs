// Stand-in for the Partytrack install-tracking SDK (not the SDK): start keeps the app id and key it
// was given and marks tracking as started; no tracking request leaves the machine.
public class Partytrack
{
    public static bool IsStarted { get; private set; }

    public static int AppId { get; private set; }

    public static string AppKey { get; private set; }

    public static void start(int appId, string appKey)
    {
        AppId = appId;
        AppKey = appKey;
        IsStarted = true;
    }
}
