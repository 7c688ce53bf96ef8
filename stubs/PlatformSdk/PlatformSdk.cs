// Stand-in for the publisher's platform SDK on the device (not the SDK). The game calls it by
// method name on the Android activity (AndroidSdkInterfaceBase._CallSdkApi*: "SdkLogin",
// "SdkOrderGoods", "KlKakaoGetFriends", ...), and the SDK answers later by sending a JSON reply to
// the SdkCallback object (UnitySendMessage: method name and one string). Here Call takes the
// activity's calls, and the replies wait in a queue until DeliverReplies hands them to SendToGame,
// once a frame, as the engine delivers such messages.
//
// - Sign-in answers with a local test account: settings SDK_TEST_UID (default "localtest"),
//   SDK_TEST_SESSION (default "localsession") and SDK_TEST_NAME (default "localcode@" and the
//   uid: the inheritance code before '@'), from the environment; the address given is 127.0.0.1.
// - A purchase (SdkOrderGoods) always answers unpaid. Only a test's own call may change that, by
//   setting PurchasePaid.
// - The partner platforms (Kakao, LINE) and Google services answer unavailable.
using System;
using System.Collections.Generic;
using LitJson;

public class PlatformSdk
{
    /// <summary>
    /// Reply code of a call the SDK refused or cannot serve here.
    /// </summary>
    public const int CODE_UNAVAILABLE = -1;

    /// <summary>
    /// Where a reply goes: the SdkCallback method's name and its JSON argument.
    /// </summary>
    public static Action<string, string> SendToGame;

    /// <summary>
    /// False: every order answers unpaid. Only a test sets it.
    /// </summary>
    public static bool PurchasePaid;

    public static bool IsInited { get; private set; }

    public static bool IsLogined { get; private set; }

    private static Queue<KeyValuePair<string, string>> ms_kReplies = new Queue<KeyValuePair<string, string>>();

    private static List<string> ms_kCalls = new List<string>();

    /// <summary>
    /// The names of the calls made so far, in order.
    /// </summary>
    public static List<string> Calls
    {
        get { return ms_kCalls; }
    }

    public static int PendingReplies
    {
        get { return ms_kReplies.Count; }
    }

    public static string TestUid
    {
        get { return Setting("SDK_TEST_UID", "localtest"); }
    }

    public static string TestSession
    {
        get { return Setting("SDK_TEST_SESSION", "localsession"); }
    }

    public static string TestName
    {
        get { return Setting("SDK_TEST_NAME", "localcode@" + TestUid); }
    }

    /// <summary>
    /// One call on the activity. The answer is what the typed calls read (bool, int, string), or
    /// null for a call that answers only through a reply.
    /// </summary>
    public static object Call(string strMethod, object[] args)
    {
        ms_kCalls.Add(strMethod);
        switch (strMethod)
        {
            case "SdkInit":
                IsInited = true;
                Reply("OnSdkInitResult", 0, NewData(string.Empty));
                return null;
            case "SdkLogin":
                {
                    IsLogined = true;
                    JsonData kData = NewData(string.Empty);
                    kData["uid"] = TestUid;
                    kData["sid"] = TestSession;
                    kData["klUname"] = TestName;
                    kData["Ipv4"] = "127.0.0.1";
                    kData["isNewUser"] = "0";
                    Reply("OnSdkLoginResult", 0, kData);
                    return null;
                }
            case "SdkLogout":
                IsLogined = false;
                Reply("OnSdkLogout", 0, NewData(string.Empty));
                return null;
            case "SdkShowPlayerCenter":
                Reply("OnSdkPlayerCenterShown", 0, NewData(string.Empty));
                return null;
            case "SdkOrderGoods":
                // The first argument is the order string the game built; a paid reply hands it back.
                if (PurchasePaid)
                {
                    Reply("OnSdkOrderResult", 0, NewData(args != null && args.Length > 0 ? Convert.ToString(args[0]) : string.Empty));
                }
                else
                {
                    Reply("OnSdkOrderResult", CODE_UNAVAILABLE, NewData("unpaid"));
                }
                return null;
            case "SdkRequestRemainingBalance":
                Reply("OnSdkGetRemainingBalance", CODE_UNAVAILABLE, NewData("unavailable"));
                return 0;
            case "SdkExit":
                Reply("OnSdkExit", 0, NewData(string.Empty));
                return null;
            case "KlKakaoCheckUserState":
                Reply("OnSdkCheckUserStateResult", CODE_UNAVAILABLE, NewData("unavailable"));
                return null;
            case "KlKakaoUnRegister":
                Reply("OnSdkUnRegister", CODE_UNAVAILABLE, NewData("unavailable"));
                return null;
            case "KlKakaoRecoveryUserInfo":
                Reply("OnSdkRecoveryUserInfo", CODE_UNAVAILABLE, NewData("unavailable"));
                return null;
            case "KlKakaoGetFriends":
                Reply("OnSdkGetFriends", CODE_UNAVAILABLE, NewData("unavailable"));
                return null;
            case "KlKakaoDoGiftRequestAction":
                Reply("OnSdkDoGiftRequestAction", CODE_UNAVAILABLE, NewData("unavailable"));
                return null;
            case "KlKakaoDoGiftResponseAction":
                Reply("OnSdkDoGiftResponseAction", CODE_UNAVAILABLE, NewData("unavailable"));
                return null;
            case "KlKakaoGetGiftActions":
                Reply("OnSdkGetGiftActions", CODE_UNAVAILABLE, NewData("unavailable"));
                return null;
            case "KlKakaoInviteFriend":
                Reply("OnSdkInviteFriend", CODE_UNAVAILABLE, NewData("unavailable"));
                return null;
            case "KlKakaoGetUserInfo":
                Reply("OnSdkGetUserInfo", CODE_UNAVAILABLE, NewData("unavailable"));
                return null;
            case "KlKakaoSendMessage":
                Reply("OnSdkSendMessage", CODE_UNAVAILABLE, NewData("unavailable"));
                return null;
            // Questions the game asks: this device has no forum, player center, exit dialog or
            // Google services of its own, and uses the game's own upgrade dialog.
            case "SdkHasExit":
            case "SdkHasPlayerCenter":
            case "SdkHasLogoutInPlayerCenter":
            case "SdkHasForum":
            case "SdkGoogleServiceAvailable":
            case "SdkUnlockAchievement":
                return false;
            case "HasLogout":
            case "ShouldUseDefaultUpgradingDialog":
                return true;
            case "SdkGetChannelType":
            case "SdkGetSdkType":
                return 0;
        }
        // The rest (SdkEnterGame, SdkCreateRole, SdkResumeGame, floating icon, achievements'
        // display, ...) only tell the SDK something and get no reply.
        return null;
    }

    /// <summary>
    /// Hands the waiting replies to SendToGame in the order they were made; returns how many.
    /// Replies made while these are handled wait for the next call.
    /// </summary>
    public static int DeliverReplies()
    {
        int nCount = ms_kReplies.Count;
        for (int i = 0; i < nCount; ++i)
        {
            KeyValuePair<string, string> kReply = ms_kReplies.Dequeue();
            if (SendToGame != null)
            {
                SendToGame(kReply.Key, kReply.Value);
            }
        }
        return nCount;
    }

    /// <summary>
    /// Back to the state of a new device: not inited, not signed in, purchases unpaid, no calls or
    /// replies.
    /// </summary>
    public static void Reset()
    {
        IsInited = false;
        IsLogined = false;
        PurchasePaid = false;
        ms_kCalls.Clear();
        ms_kReplies.Clear();
    }

    private static JsonData NewData(string strMsg)
    {
        JsonData kData = new JsonData();
        kData["msg"] = strMsg;
        return kData;
    }

    /// <summary>
    /// The reply's form: an outer object with the integer "code" and "data", the inner object as a
    /// JSON string.
    /// </summary>
    private static void Reply(string strMethod, int nCode, JsonData kData)
    {
        JsonData kOuter = new JsonData();
        kOuter["code"] = nCode;
        kOuter["data"] = kData.ToJson();
        ms_kReplies.Enqueue(new KeyValuePair<string, string>(strMethod, kOuter.ToJson()));
    }

    private static string Setting(string strName, string strDefault)
    {
        string strValue = Environment.GetEnvironmentVariable(strName);
        return string.IsNullOrEmpty(strValue) ? strDefault : strValue;
    }
}
