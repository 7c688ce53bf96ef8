// Stand-in for the RecNow screen-recording SDK (not the SDK): the recording toolbar that
// SdkInterfaceBase shows and hides. It keeps whether the toolbar is enabled and shown; nothing is
// drawn or recorded.
public class RecNow
{
    public static bool IsToolbarEnabled { get; private set; }

    public static bool IsToolbarShown { get; private set; }

    public static void EnableToolbar()
    {
        IsToolbarEnabled = true;
    }

    public static void DisableToolbar()
    {
        IsToolbarEnabled = false;
    }

    /// <summary>
    /// The toolbar shows only while it is enabled.
    /// </summary>
    public static void ShowToolbar()
    {
        IsToolbarShown = IsToolbarEnabled;
    }

    public static void HideToolbar()
    {
        IsToolbarShown = false;
    }
}
