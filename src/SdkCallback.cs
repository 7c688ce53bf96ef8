/*
 * Turns result strings from an SDK layer into game-state updates, with one public method per
 * operation. Nearly every handler first runs _ParseJsonData, which reads an integer code and a
 * nested data object, and takes msg from inside that object. The handler then branches on code,
 * where 0 means success. Results go into the shared SdkInterface.Instance().Data record or the
 * ConfigSystem store, or are forwarded to the SYSFriendSystemKK and SYSFriendSystem_Line
 * singletons. Many handlers finish with DealErrorMsg(code, msg), which runs for success and
 * failure alike.
 */
using UnityEngine;
using System;
using LitJson;

/// <summary>
/// Holds no fields of its own; every handler reads and writes state only through the singletons it
/// calls.
/// </summary>
public class SdkCallback : MonoBehaviour
{
    /// <summary>
    /// Unlike the other handlers, the payload here is a bare number rather than JSON. int.Parse
    /// throws on non-numeric text, so ShowAlertCallback is reached only with a valid integer; for
    /// example "1" passes 1.
    /// </summary>
    public void OnAlertDialogReturn(string msg)
    {
        Debug.Log(string.Format("SdkCallback - OnAlertDialogReturn: msg={0}", msg));
        Platform.ShowAlertCallback(int.Parse(msg));
    }

    /// <summary>
    /// The sound switch is decided by msg alone. The value is written to config, and the stored
    /// value then drives the sprite name, label text and listener volume.
    /// </summary>
    public void OnSdkIsMusicEnabledResult(string json)
    {
        Debug.Log(string.Format("SdkCallback - OnSdkIsMusicEnabledResult: {0}", json));
        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);
        string OpenPath = "SwitchButton01_Atlas";
        string ClosePath = "SwitchButton02_Atlas";
        bool value;
        UISprite sprite_switch_sound = new UISprite();
        UILabel label_switch_sound = new UILabel();
        if (code == 0)
        {
            // Only the exact text "false" turns sound off. Any other msg turns it on, including
            // the empty string _ParseJsonData yields when the inner data is null.
            if (msg == "false")
            {
                value = false;
            }
            else
            {
                value = true;
            }
            ConfigSystem.Instance().SetBool(ConfigSystem.ConfigType.Effect_SoundSwitch, value);
            // The value is read back from config with a default of true, so the applied state is
            // whatever the config reports rather than the local variable.
            bool bisEnable = ConfigSystem.Instance().GetBool(ConfigSystem.ConfigType.Effect_SoundSwitch, true);
            sprite_switch_sound.spriteName = !bisEnable ? ClosePath : OpenPath;
            label_switch_sound.text = !bisEnable ? ConstString.Close : ConstString.Open;
            // AudioListener.volume is the global listener volume: a disabled switch silences all
            // audio with 0, and an enabled one restores full volume with 1.
            AudioListener.volume = !bisEnable ? 0 : 1;
        }
        else
        {
            // A failing code leaves the config entry and the volume unchanged.
            Debug.LogError("sdk ismusicenable failed!");
        }
    }

    /// <summary>
    /// On success this marks the SDK as initialised; for the Android_A8 source it also stores a
    /// download URL carried inside msg. This check uses Data.SdkType, while the login handler
    /// branches on Data.ChannelType.
    /// </summary>
    public void OnSdkInitResult(string json)
    {
        Debug.Log(string.Format("SdkCallback - OnSdkInitResult: {0}", json));

        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        Debug.Log(string.Format("SdkCallback - OnSdkInitResult: code={0}, msg={1}", code, msg));

        if (code == 0)
        {
            Debug.Log("Init SDK succeeded.");
            SdkInterface.Instance().Data.IsSdkInited = true;
            if (SdkInterface.Instance().Data.SdkType == SdkSource.Android_A8)
            {
                // msg is parsed a second time as JSON here, so for this source msg must itself be
                // JSON text with a string apkurl field.
                JsonData js = JsonMapper.ToObject(msg);
                string upUrl = (string)js["apkurl"];

                Debug.Log("apkurl " + upUrl);

                SdkInterface.Instance().Data.InstallationDownloadUrl = upUrl;
            }
        }
        else
        {
            Debug.LogError("Init SDK failed!");
        }

        // Runs for every code, so a failed init also reaches the friend system's error handling.
        SYSFriendSystemKK.Instance().DealErrorMsg(code, msg);

    }

    /// <summary>
    /// Has three outcomes: 0 stores the login identity and channel fields, 1 means the login UI was
    /// closed and changes no state, and any other code is a failure.
    /// </summary>
    public void OnSdkLoginResult(string json)
    {
        Debug.Log(string.Format("SdkCallback - OnSdkLoginResult: {0}", json));

        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        Debug.Log(string.Format("SdkCallback - OnSdkLoginResult: code={0}, msg={1}", code, msg));

        if (code == 0)
        {
            Debug.Log("SDK login succeded.");

            // uid and sid are read only on the success path and stored together with the
            // IsSdkLogined flag before any channel-specific fields.
            string uid = (string)data["uid"];
            string sid = (string)data["sid"];

            SdkInterface.Instance().Data.IsSdkLogined = true;
            SdkInterface.Instance().Data.SdkUId = uid;
            SdkInterface.Instance().Data.SdkSessionId = sid;
            // The stacked case labels all fall into one block. The channels listed must send
            // klUname, Ipv4 and isNewUser in data, while every other channel gets placeholder
            // values.
            switch (SdkInterface.Instance().Data.ChannelType)
            {
                case SdkSource.SelteNor_Kakao_GooglePlay:
                case SdkSource.SelteNor_Kakao_TSTORE:
                case SdkSource.SelteNor_Kakao_KT:
                case SdkSource.SelteNor_Kakao_Naver:
                case SdkSource.SelteNor_Kakao_Kakao:
                    
                case SdkSource.SelteNor_Korea_GooglePlay:
                case SdkSource.SelteNor_Korea_TSTORE:
                case SdkSource.SelteNor_Korea_KT:
                case SdkSource.SelteNor_Korea_Naver:
                    
                case SdkSource.SelteNor_Japan_GooglePlay:
                case SdkSource.SelteNor_Japan_Amazon:
                case SdkSource.SelteNor_Japan_NoGooglePlus:
                 
                case SdkSource.SelteNor_Dsm_GooglePlay:
                case SdkSource.SelteNor_DsmNew_GooglePlay:
                case SdkSource.SelteNor_Dsm3_GooglePlay:
                
                case SdkSource.SelteNor_Thailand_GooglePlay:
                case SdkSource.SelteNor_Thailand_ThirdParty:
                    
                case SdkSource.SelteNor_English_GooglePlay:
                case SdkSource.SelteNor_English_ThirdParty:
                    
                case SdkSource.SelteNor_Vietnam_GooglePlay:
                case SdkSource.SelteNor_Vietnam_GPCBT:
                    
                case SdkSource.SelteNor_HMT:
                case SdkSource.SelteNor_Korea:
                case SdkSource.SelteNor_Japan:
                case SdkSource.SelteNor_Thailand:
                case SdkSource.SelteNor_English:
                case SdkSource.SelteNor_LINE_GooglePlay:
                case SdkSource.SelteNor_Vietnam:
                    {
                        string klUname = (string)data["klUname"];
                        string ipv4 = (string)data["Ipv4"];
                        string isNewUser = (string)data["isNewUser"];

                        // An empty Ipv4 falls back to the loopback address, so after a successful
                        // login on these channels SdkIpv4 is never empty.
                        if (string.IsNullOrEmpty(ipv4))
                            ipv4 = "127.0.0.1";

                        SdkInterface.Instance().Data.SdkUname = klUname;
                        SdkInterface.Instance().Data.SdkIpv4 = ipv4;
                        SdkInterface.Instance().Data.SdkIsNewUser = isNewUser;
                    }
                    break;

                // Channels not listed above still get all three fields written, so every
                // successful login overwrites SdkUname, SdkIpv4 and SdkIsNewUser.
                default:
                    SdkInterface.Instance().Data.SdkUname = "unknown";
                    SdkInterface.Instance().Data.SdkIpv4 = "127.0.0.1";
                    SdkInterface.Instance().Data.SdkIsNewUser = "unknown";
                    break;
            }
        }
        else if (code == 1)
        {
            Debug.Log("Exit SDK login UI, back to game UI.");
        }
        else
        {
            Debug.LogError("SDK login failed!");
        }

        // These three calls run for every code, including 1 and failures, in this order. The LINE
        // system receives the parsed data object, and the character-detail pull comes last.
        SYSFriendSystemKK.Instance().DealErrorMsg(code, msg);
        SYSFriendSystem_Line.Instance().OnLogin(code, data);
        Game.Instance().OnSdkResultPullCharDetail();
    }

    public void OnSdkPlayerCenterShown(string json)
    {
        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        // Only logs the outcome; no state is changed for either code.
        Debug.Log(string.Format("SdkCallback - OnSdkPlayerCenterShown: code={0}, msg={1}", code, msg));

        if (code == 0)
        {
            Debug.Log("Show SDK player center succeeded.");
        }
        else
        {
            Debug.LogError("Show SDK player center failed!");
        }
    }

    public void OnSdkOrderResult(string json)
    {
        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        Debug.Log(string.Format("SdkCallback - OnSdkOrderResult: code={0}, msg={1}", code, msg));

        if (code == 0)
        {
            Debug.Log("SDK order succeeded.");

            // On success the msg string is passed unchanged to PostOrder; on failure nothing is
            // posted.
            SdkInterface.Instance().PostOrder(msg);
        }
        else
        {
            Debug.LogError("SDK order failed!");
        }
    }

    public void OnSdkGetRemainingBalance(string json)
    {
        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        Debug.Log(string.Format("SdkCallback - OnSdkGetRemainingBalance: code={0}, msg={1}", code, msg));

        // The balance is only logged, not stored. Any non-zero code is treated as the SDK not
        // supporting the query and is logged at normal level rather than as an error.
        if (code == 0)
        {
            float balance = (long)data["balance"];
            Debug.Log("Remaining balance is " + balance.ToString());
        }
        else
        {
            Debug.Log("SDK doesn't support remaining balance!");
        }
    }

    public void OnSdkLogout(string json)
    {
        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        Debug.Log(string.Format("SdkCallback - OnSdkLogout: code={0}, msg={1}", code, msg));

        if (code == 0)
        {
            Debug.Log("SDK logout succeded.");

            // Login identity is cleared before PostLogout runs, so it is already empty when that
            // call starts.
            SdkInterface.Instance().Data.IsSdkLogined = false;
            SdkInterface.Instance().Data.SdkUId = string.Empty;
            SdkInterface.Instance().Data.SdkSessionId = string.Empty;
            SdkInterface.Instance().PostLogout();
        }
        else
        {
            Debug.LogError("SDK logout failed!");
        }

        // Runs whether or not the logout succeeded.
        SYSFriendSystemKK.Instance().DealErrorMsg(code, msg);
    }

    public void OnSdkCheckUserStateResult(string json)
    {
        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        Debug.Log(json);
        Debug.Log(string.Format("SdkCallback - OnSdkCheckUserStateResult: code={0}, msg={1}", code, msg));

        // Stores the raw code whatever its value, so StatusCode always holds the most recent check
        // result, success or failure.
        SdkInterface.Instance().Data.StatusCode = code;

        SYSFriendSystemKK.Instance().DealErrorMsg(code, msg);
    }

    public void OnSdkUnRegister(string json)
    {
        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        Debug.Log(string.Format("SdkCallback - OnSdkUnRegister: code={0}, msg={1}", code, msg));

        // The friend system hears the result first, for success and failure alike; the stored
        // account id is cleared only afterwards and only on code 0.
        SYSFriendSystemKK.Instance().OnRespondUnregister(code, msg);

        if (code == 0)
        {
            Debug.Log("SDK unRegister succeeded.");
            // unRegister success, clear saved account Id. because that means account was changed. 
            Debug.Log("clear saved account id");
            ConfigSystem.Instance().SetString(ConfigSystem.ConfigType.Account_AccountID, string.Empty);
        }
        else
        {
            Debug.LogError("SDK unRegister failed!");
        }
    }

    public void OnSdkRecoveryUserInfo(string json)
    {
        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        Debug.Log(string.Format("SdkCallback - OnSdkRecoveryUserInfo: code={0}, msg={1}", code, msg));

        // As with unregister, the friend system is notified before the outcome is logged, for
        // every code.
        SYSFriendSystemKK.Instance().OnRespondRecovery(code, msg);

        if (code == 0)
        {
            Debug.Log("SDK recovery succeeded.");
        }
        else
        {
            Debug.LogError("SDK recovery failed!");
        }
    }

    public void OnSdkGetFriends(string json) {
        // Writes the raw payload in 200-character slices before parsing. A 450-character payload
        // logs slices starting at 0, 200 and 400, and the last slice holds 50 characters.
        for (int i = 0; i < json.Length; i += 200) {
			
			if(i + 200 < json.Length)
				Debug.Log(json.Substring(i, 200));
			else
				Debug.Log(json.Substring(i));
		}

        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        Debug.Log(string.Format("SdkCallback - OnSdkGetFriends: code={0}, msg={1}", code, msg));

        if (code == 0)
        {
            // All four sections are read from data before UpdateFriends receives them together, in
            // the order friends, appfriends, giftRankInfo, activityInfo.
            JsonData appfriends = data["appfriends"];
            JsonData friends = data["friends"];
            JsonData giftRankInfo = data["giftRankInfo"];
            JsonData activityInfo = data["activityInfo"];

            SYSFriendSystemKK.Instance().UpdateFriends(friends, appfriends, giftRankInfo, activityInfo);

            Debug.Log("SDK get friends succeded.");
        }
        else
        {
            Debug.LogError("SDK get friends failed!");
        }

        SYSFriendSystemKK.Instance().DealErrorMsg(code, msg);
    }

    public void OnSdkDoGiftRequestAction(string json)
    {
        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        Debug.Log(string.Format("SdkCallback - OnSdkDoGiftRequestAction: code={0}, msg={1}", code, msg));
        Debug.Log("OnSdkDoGiftRequestAction:" + json);

        // friendId and actionTypeCode are read before the code is checked, so the payload is
        // expected to carry them on every outcome. Code 2 is logged as a separate "ask" success
        // rather than as a failure.
        SYSFriendSystemKK.Instance().OnRespondRequestGift((string)data["friendId"], (int)data["actionTypeCode"], code, msg);

        if (code == 0)
        {
            Debug.Log("SDK request succeeded.");
        }
        else if (code == 2)
        {
            Debug.Log("SDK ask succeeded.");
        }
        else
        {
            Debug.LogError("SDK request failed!");
        }

        SYSFriendSystemKK.Instance().DealErrorMsg(code, msg);
    }

    public void OnSdkDoGiftResponseAction(string json)
    {
        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        Debug.Log(string.Format("SdkCallback - OnSdkDoGiftResponseAction: code={0}, msg={1}", code, msg));
        Debug.Log("OnSdkDoGiftResponseAction:" + json);

        // playerId arrives as a string and is converted with Convert.ToInt32; for example "1024"
        // becomes 1024. As in the request handler, the fields are read before the code is checked.
        SYSFriendSystemKK.Instance().OnRespondGetGift((string)data["itemId"], Convert.ToInt32(((string)data["playerId"])), code, msg);

        if (code == 0)
        {
            Debug.Log("SDK response succeeded.");
        }
        else
        {
            Debug.LogError("SDK response failed!");
        }

        SYSFriendSystemKK.Instance().DealErrorMsg(code, msg);
    }

    public void OnSdkGetGiftActions(string json)
    {
        // Uses the same 200-character slicing as the friends handler, so large gift lists are
        // logged in pieces.
        for (int i = 0; i < json.Length; i += 200) {
			
			if(i + 200 < json.Length)
				Debug.Log(json.Substring(i, 200));
			else
				Debug.Log(json.Substring(i));
		}

        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        Debug.Log(string.Format("SdkCallback - OnSdkGetGiftActions: code={0}, msg={1}", code, msg));

        if (code == 0)
        {
            Debug.Log("SDK get gifts succeded.");
            // Only the nested data member of the parsed object is handed to UpdateGifts.
            SYSFriendSystemKK.Instance().UpdateGifts(data["data"]);
        }
        else
        {
            Debug.LogError("SDK get gifts failed!");
        }

        SYSFriendSystemKK.Instance().DealErrorMsg(code, msg);
    }

    public void OnSdkInviteFriend(string json)
    {
        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        Debug.Log("OnSdkInviteFriend:" + json);
        Debug.Log(string.Format("SdkCallback - OnSdkInviteFriend: code={0}, msg={1}", code, msg));
        
        // friendId is read before the code check, so it is forwarded on both success and failure.
        SYSFriendSystemKK.Instance().OnRespondInviteFriend((string)data["friendId"], code, msg);

        if (code == 0)
        {
            Debug.Log("SDK invite friend succeeded.");
        }
        else
        {
            Debug.LogError("SDK invite friend failed!");
        }

        SYSFriendSystemKK.Instance().DealErrorMsg(code, msg);
    }

    public void OnSdkGetUserInfo(string json)
    {
        // Uses the same 200-character slicing as the other list handlers before parsing.
        for (int i = 0; i < json.Length; i += 200)
        {

            if (i + 200 < json.Length)
                Debug.Log(json.Substring(i, 200));
            else
                Debug.Log(json.Substring(i));
        }

        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        Debug.Log(string.Format("SdkCallback - OnSdkGetUserInfo: code={0}, msg={1}", code, msg));

        if (code == 0)
        {
            Debug.Log("SDK get userinfo succeded.");
            // As with gifts, only the nested data member is forwarded.
            SYSFriendSystemKK.Instance().UpdateUserInfo(data["data"]);
        }
        else
        {
            Debug.LogError("SDK get userinfo failed!");
        }

        SYSFriendSystemKK.Instance().DealErrorMsg(code, msg);
    }

    public void OnSdkSendMessage(string json)
    {
        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        Debug.Log(string.Format("SdkCallback - OnSdkSendMessage: code={0}, msg={1}", code, msg));
        Debug.Log("OnSdkSendMessage:" + json);

        // The friend system receives code and msg first, then the outcome is logged, then
        // DealErrorMsg runs.
        SYSFriendSystemKK.Instance().OnRespondMessage (code, msg);

        if (code == 0)
        {
            Debug.Log("SDK send message succeeded.");
        }
        else
        {
            Debug.LogError("SDK send message failed!");
        }

        SYSFriendSystemKK.Instance().DealErrorMsg(code, msg);
    }

    public void OnSdkExit(string json)
    {
        // When SdkHasExit reports true, the app quits only if the payload carries code 0;
        // otherwise the payload is never parsed and the app quits at once.
        if (SdkInterface.Instance().SdkHasExit())
        {
            int code;
            string msg;
            JsonData data;
            _ParseJsonData(json, out code, out msg, out data);

            Debug.Log(string.Format("SdkCallback - OnSdkExit: code={0}, msg={1}", code, msg));

            if (code == 0)
                Application.Quit();
        }
        else
        {
            Application.Quit();
        }
    }

    #region LineSDK Callback
    /// LINE 登录验证回调
    public void OnSdkLoginValidityCheck(string json)
    {
        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        Debug.Log(json);
        Debug.Log(string.Format("SdkCallback - OnSdkLoginValidityCheck: code={0}, msg={1}", code, msg));

        // Each LINE handler forwards code and the whole data object to SYSFriendSystem_Line before
        // logging, and none of them call DealErrorMsg.
        SYSFriendSystem_Line.Instance().OnLoginValidityCheck(code, data);

        if (code == 0)
        {
            Debug.Log("SDK login validity check succeeded.");
        }
        else
        {
            Debug.LogError("SDK login validity check failed!");
        }
    }

    /// LINE 拉应用内好友回调
    public void OnSdkGetAppFriends(string json)
    {
        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        Debug.Log(json);
        Debug.Log(string.Format("SdkCallback - OnSdkGetAppFriends: code={0}, msg={1}", code, msg));

        // The app-friend list is passed through as data; this handler does no parsing of the list
        // itself.
        SYSFriendSystem_Line.Instance().OnGetAppFriends(code, data);

        if (code == 0)
        {
            Debug.Log("SDK get LineAppFriends succeeded.");
        }
        else
        {
            Debug.LogError("SDK get LineAppFriends failed!");
        }
    }

    /// LINE 拉可邀请好友回调
    public void OnSdkGetInvitableFriends(string json)
    {
        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        Debug.Log(json);
        Debug.Log(string.Format("SdkCallback - OnSdkGetInvitableFriends: code={0}, msg={1}", code, msg));

        // Forwards the invitable-friend result unchanged, for every code.
        SYSFriendSystem_Line.Instance().OnGetInvitableFriends(code, data);

        if (code == 0)
        {
            Debug.Log("SDK get LineInvitableFriends succeeded.");
        }
        else
        {
            Debug.LogError("SDK get LineInvitableFriends failed!");
        }
    }

    /// LINE 邀请回调
    public void OnSdkGetInviteFriends(string json)
    {
        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        Debug.Log(json);
        Debug.Log(string.Format("SdkCallback - OnSdkGetInviteFriends: code={0}, msg={1}", code, msg));

        // The result goes to OnInvtieFriend on SYSFriendSystem_Line, for both success and failure.
        SYSFriendSystem_Line.Instance().OnInvtieFriend(code, data);

        if (code == 0)
        {
            Debug.Log("SDK get LineInviteFriends succeeded.");
        }
        else
        {
            Debug.LogError("SDK get LineInviteFriends failed!");
        }
    }

    /// LINE 赠礼回调
    public void OnSdkSendGift(string json)
    {
        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        Debug.Log(json);
        Debug.Log(string.Format("SdkCallback - OnSdkSendGift: code={0}, msg={1}", code, msg));

        // Gift-send results are forwarded with code and data for both outcomes; only the log level
        // depends on code.
        SYSFriendSystem_Line.Instance().OnSendGift(code, data);

        if (code == 0)
        {
            Debug.Log("LineSDK send gift succeeded.");
        }
        else
        {
            Debug.LogError("LineSDK send gift failed!");
        }
    }

    /// LINE 收礼回调
    public void OnSdkReceiveGift(string json)
    {
        int code;
        string msg;
        JsonData data;
        _ParseJsonData(json, out code, out msg, out data);

        Debug.Log(json);
        Debug.Log(string.Format("SdkCallback - OnSdkReceiveGift: code={0}, msg={1}", code, msg));

        // Gift-receive results follow the same pattern: forwarded first, then logged by code.
        SYSFriendSystem_Line.Instance().OnReceiveGift(code, data);

        if (code == 0)
        {
            Debug.Log("LineSDK receive gift succeeded.");
        }
        else
        {
            Debug.LogError("LineSDK receive gift failed!");
        }
    }
    #endregion

    /// <summary>
    /// Parsing happens in two stages. The outer JSON holds an integer code and a data field whose
    /// value is a string of JSON text, which is parsed again. For example,
    /// {"code":0,"data":"{\"msg\":\"ok\",\"uid\":\"u1\"}"} gives code 0, an inner object holding
    /// uid, and msg "ok".
    /// </summary>
    private void _ParseJsonData(string json, out int code, out string msg, out JsonData data)
    {
        JsonData jd = JsonMapper.ToObject(json);
        code = (int)jd["code"];
        data = JsonMapper.ToObject((string)jd["data"]);
        // When the inner parse gives null, msg becomes an empty string instead of being looked up
        // on a null object.
        msg = data == null ? string.Empty : (string)data["msg"];
    }
}
