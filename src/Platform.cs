/*
 * Static helpers that reach Android through a fixed Java utility class, open the rating page URL
 * from SDK data when it is set, and format the local time for logs. PLATFORM_NAME always reports
 * Android.
 */
using UnityEngine;
using System;

public class Platform
{
    const string IOS_NAME = "iOS";
    const string ANDROID_NAME = "Android";

    const string WP8_NAME = "WP8";
    const string UTILS_JAVA_CLASS = "com.alveto.papasg.Utils";

    public delegate void ShowAlertDelegate(int result);

    /// <summary>
    /// Holds the callback of the latest alert; each ShowAlertBoxOkCancel call overwrites it, and
    /// nothing in this class invokes it.
    /// </summary>
    public static ShowAlertDelegate ShowAlertCallback;

    public static string PLATFORM_NAME
    {
        get
        {
            return ANDROID_NAME;
        }
    }

    public static System.Text.Encoding CurrentEncoding { get; set; }

    public static void GoToMarket()
    {
        if (!string.IsNullOrEmpty(SdkInterface.Instance().Data.ScoreWebUrl))
        {
            Application.OpenURL(SdkInterface.Instance().Data.ScoreWebUrl);
        }
    }

    public static string GetSystemTime()
    {
        return System.DateTime.Now.ToString();
    }

    /// <summary>
    /// Each call creates a new Java object of UTILS_JAVA_CLASS, calls the named method with args,
    /// and releases the object when done.
    /// </summary>
    private static void _CallSdkApi(string apiName, params object[] args)
    {
        using (AndroidJavaObject jo = new AndroidJavaObject(UTILS_JAVA_CLASS))
        {
            jo.Call(apiName, args);
        }
    }

    private static int _CallSdkApiReturnInt(string apiName, params object[] args)
    {
        int result = 0;
        using (AndroidJavaObject jo = new AndroidJavaObject(UTILS_JAVA_CLASS))
        {
            result = jo.Call<int>(apiName, args);
        }
        return result;
    }

    public static void ShowAlertBoxOkCancel(string title, string msg, string ok, string cancel, ShowAlertDelegate callback)
    {
        ShowAlertCallback = callback;
        _CallSdkApi("ShowAlertDialogOkCancel", title, msg, ok, cancel);
    }

    /// <summary>
    /// Shows a fixed network-failure message with an empty ok label and Exit as the cancel label.
    /// </summary>
    public static void ShowAlertBoxAndExit(ShowAlertDelegate callback)
    {
        ShowAlertBoxOkCancel(string.Empty, "Network failure!", string.Empty, "Exit", callback);
    }
}
