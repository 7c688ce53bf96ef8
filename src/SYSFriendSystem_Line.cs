/*
 * Caches the player's social-channel profile, the friends who already play, and the friends who
 * can be invited, all filled from JSON results. Request methods only forward a call to
 * SdkInterface. Each On* handler checks the result code, shows an error through
 * CSVUtility.DealErrorMsg on failure, and otherwise overwrites the cached objects. Changes are
 * published through counters that only grow and through lists of changed line_ids, which readers
 * fetch with the Get* accessors.
 */
using System.Collections.Generic;
using LitJson;

public class SYSFriendSystem_Line : Singleton<SYSFriendSystem_Line>
{
    public class UserInfo_Line
    {
        public string line_id;
        public string line_name;
        public string line_profile_url;
        public string popup_message;
        public bool is_popup;
    }

    /// <summary>
    /// One friend who already plays, stored in AppFriends.friends under its line_id. Both cooldowns
    /// are kept exactly as received, unlike InvitableFriend.invite_cooldown, which is converted to
    /// an end time.
    /// </summary>
    public class FriendInfo
    {
        public string seltenor_id;
        public string line_id;
        public string line_name;
        public string line_profile_url;
        public int send_cooldown;
        public int receive_cooldown;
    }

    /// <summary>
    /// Replaced as a whole by OnGetAppFriends; the three daily receive fields are also overwritten
    /// by every successful OnReceiveGift.
    /// </summary>
    public class AppFriends
    {
        public int day_received_num;
        public int day_total_receive_num;
        public string day_receive_rate_description;
        public bool has_more_data;
        public Dictionary<string, FriendInfo> friends = new Dictionary<string, FriendInfo>(); // key友人的line_id
    }

    public class InvitableFriend
    {
        public string line_id;
        public string line_name;
        public string line_profile_url;
        /// <summary>
        /// Zero or less means no cooldown. A positive value is stored as an end time: the received
        /// duration plus CSVUtility.GetTimeStamp() at the moment it arrived.
        /// </summary>
        public int invite_cooldown;
    }

    public class InvitableFriends
    {
        /// <summary>
        /// invited_num, total_invite_num and invite_rate_description are set only by
        /// OnInvtieFriend, so they keep their defaults until the first invite succeeds.
        /// </summary>
        public int invited_num;
        public int total_invite_num;
        public string invite_rate_description;
        public bool has_more_data;
        public Dictionary<string, InvitableFriend> friends = new Dictionary<string, InvitableFriend>(); // key友人的line_id
    }

    /// <summary>
    /// Change counters that are only ever incremented: the Init ones on a full list reload, the
    /// Info ones when daily or invite totals change. A reader that remembers the last value it saw
    /// can tell whether anything changed since.
    /// </summary>
    private int mFriendInitDirty = 0;
    private int mInviteInitDirty = 0;
    private int mFriendInfoDirty = 0;
    private int mInviteInfoDirty = 0;

    /// <summary>
    /// line_ids whose entries were added or updated, cleared only on a full reload. The gift and
    /// invite handlers append without checking, so the same id can appear more than once.
    /// </summary>
    private List<string> mFriendsDirty = new List<string>();
    private List<string> mInviteDirty = new List<string>();

    private UserInfo_Line mUserInfo = new UserInfo_Line();
    private AppFriends mAppFriends = new AppFriends();
    private InvitableFriends mInvitableFriends = new InvitableFriends();

    //SDK判断玩家来自line
    public bool m_bIsLine = false;
    /// <summary>
    /// Must run before any result arrives: m_bIsLine starts false, and every On* handler returns
    /// early while it is false.
    /// </summary>
    public void Init()
    {
        m_bIsLine = Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.SelteNor_LINE_GooglePlay;
    }

    public void Update()
    {

    }

    #region Login

    //登录成功后，获取用户Line信息
    public void OnLogin(int code, JsonData jsonData)
    {
        if (!m_bIsLine)
            return;

        // A non-zero code is reported with the UI_LineError_ prefix and leaves all cached data
        // untouched.
        if (code != 0)
        {
            CSVUtility.DealErrorMsg(code, "UI_LineError_");
            return;
        }

        // All five keys must be present. LitJson throws on a missing key or on a non-boolean
        // is_popup, and any fields assigned before the throw stay updated.
        mUserInfo.line_id = jsonData["line_id"].ToString();
        mUserInfo.line_name = jsonData["line_name"].ToString();
        mUserInfo.line_profile_url = jsonData["line_profile_url"].ToString();
        mUserInfo.popup_message = jsonData["popup_message"].ToString();
        mUserInfo.is_popup = (bool) jsonData["is_popup"];
    }

    #endregion

    #region Friend

    //请求已经使用本游戏的友人
    public void GetAppFriends()
    {
        Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlLineGetAppFriends);
    }

    public void OnGetAppFriends(int code, JsonData jsonData)
    {
        if (!m_bIsLine)
            return;

        if (code != 0)
        {
            CSVUtility.DealErrorMsg(code, "UI_LineError_");
            return;
        }

        // Totals and the paging flag are replaced first. The map and the changed-id list are then
        // cleared, so the result is a full replacement, not a merge.
        mAppFriends.day_receive_rate_description = (string) jsonData["day_receive_rate_description"];
        mAppFriends.day_received_num = (int) jsonData["day_received_num"];
        mAppFriends.day_total_receive_num = (int) jsonData["day_total_receive_num"];
        mAppFriends.has_more_data = (bool) jsonData["has_more_data"];
        mAppFriends.friends.Clear();
        mFriendsDirty.Clear();

        // A repeated line_id makes Dictionary.Add throw, leaving only the earlier entries in the
        // map and both counters unchanged.
        for (int i = 0; i < jsonData["app_friends"].Count; i++)
        {
            JsonData data = jsonData["app_friends"][i];

            FriendInfo newFriendInfo = new FriendInfo();
            newFriendInfo.seltenor_id = (string) data["seltenor_id"];
            newFriendInfo.line_id = (string) data["line_id"];
            newFriendInfo.line_name = (string) data["line_name"];
            newFriendInfo.line_profile_url = (string) data["line_profile_url"];
            newFriendInfo.receive_cooldown = (int) data["receive_cooldown"];
            newFriendInfo.send_cooldown = (int) data["send_cooldown"];

            mAppFriends.friends.Add(newFriendInfo.line_id, newFriendInfo);
            mFriendsDirty.Add(newFriendInfo.line_id);
        }

        // Both counters rise on a reload, and mFriendsDirty now lists every loaded id.
        mFriendInfoDirty++;
        mFriendInitDirty++;
    }

    //赠送礼物
    public void SendGift(string friendId)
    {
        Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlLineSendGift, friendId);
    }

    public void OnSendGift(int code, JsonData jsonData)
    {
        if (!m_bIsLine)
            return;

        if (code != 0)
        {
            CSVUtility.DealErrorMsg(code, "UI_LineError_");
            return;
        }

        string friendId = (string) jsonData["friendId"];
        int sendCooldown = (int) jsonData["send_cooldown"];

        // Ids missing from the cached map are skipped, but the success notice below is still
        // shown.
        if (mAppFriends.friends.ContainsKey(friendId))
        {
            mAppFriends.friends[friendId].send_cooldown = sendCooldown;
            mFriendsDirty.Add(friendId);
        }
        
        SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_KAKAOPROMPT_SENDGIFTSUCC);
    }

    //领取礼物
    public void ReceiveGift(string friendId)
    {
        // Passes the player id and the real server id, as strings, alongside the friend id.
        Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlLineReceiveGift, friendId, PlayerData.Instance().GetPlayerID().ToString(), SYSServerSystem.Instance().GetRealServerID().ToString());
    }

    public void OnReceiveGift(int code, JsonData jsonData)
    {
        if (!m_bIsLine)
            return;

        if (code != 0)
        {
            CSVUtility.DealErrorMsg(code, "UI_LineError_");
            return;
        }

        string friendId = (string) jsonData["friendId"];
        int receiveCooldown = (int) jsonData["receive_cooldown"];

        // Daily totals are applied and mFriendInfoDirty is bumped even when the friend is not in
        // the cached map.
        int dayReceivedNum = (int) jsonData["day_received_num"];
        int dayTotalReceiveNum = (int) jsonData["day_total_receive_num"];
        string dayReceiveRateDescription = (string) jsonData["day_receive_rate_description"];
        mAppFriends.day_receive_rate_description = dayReceiveRateDescription;
        mAppFriends.day_received_num = dayReceivedNum;
        mAppFriends.day_total_receive_num = dayTotalReceiveNum;

        mFriendInfoDirty++;

        if (mAppFriends.friends.ContainsKey(friendId))
        {
            mAppFriends.friends[friendId].receive_cooldown = receiveCooldown;
            mFriendsDirty.Add(friendId);
        }
        SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_KAKAOPROMPT_GETGIFTSUCC);
    }

    #endregion

    #region Invite

    //请求可比邀请的友人
    public void GetInvitableFriends()
    {
        Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlLineGetInvitableFriends);
    }

    public void OnGetInvitableFriends(int code, JsonData jsonData)
    {
        if (!m_bIsLine)
            return;

        if (code != 0)
        {
            CSVUtility.DealErrorMsg(code, "UI_LineError_");
            return;
        }

        mInvitableFriends.has_more_data = (bool)jsonData["has_more_data"];
        mInvitableFriends.friends.Clear();
        mInviteDirty.Clear();

        for (int i = 0; i < jsonData["invitable_friends"].Count; i++)
        {
            JsonData data = jsonData["invitable_friends"][i];

            InvitableFriend invitableFriend = new InvitableFriend();
            invitableFriend.line_id = (string)data["line_id"];
            invitableFriend.line_name = (string)data["line_name"];
            invitableFriend.line_profile_url = (string)data["line_profile_url"];
            invitableFriend.invite_cooldown = (int)data["invite_cooldown"];

            // Converts a relative cooldown into an end time. For example, 3600 with GetTimeStamp()
            // returning 1000000 is stored as 1003600, while zero stays zero.
            if (invitableFriend.invite_cooldown > 0)
                invitableFriend.invite_cooldown += CSVUtility.GetTimeStamp();

            // As with app friends, a duplicate line_id throws on Add. Only mInviteInitDirty rises,
            // because this payload carries no invite totals.
            mInvitableFriends.friends.Add(invitableFriend.line_id, invitableFriend);
            mInviteDirty.Add(invitableFriend.line_id);
        }

        mInviteInitDirty++;
    }

    //邀请友人添加游戏
    public void InviteFriend(string friendId)
    {
        Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlLineGetInviteFriend, friendId);
    }

    public void OnInvtieFriend(int code, JsonData jsonData)
    {
        if (!m_bIsLine)
            return;

        if (code != 0)
        {
            CSVUtility.DealErrorMsg(code, "UI_LineError_");
            return;
        }

        string friendId = (string)jsonData["friendId"];
        int inviteCooldown = (int)jsonData["invite_cooldown"];

        int invitedNum = (int)jsonData["invited_num"];
        int totalInviteNum = (int)jsonData["total_invite_num"];
        string inviteRateDescription = (string)jsonData["invite_rate_description"];
        mInvitableFriends.invited_num = invitedNum;
        mInvitableFriends.total_invite_num = totalInviteNum;
        mInvitableFriends.invite_rate_description = inviteRateDescription;

        mInviteInfoDirty++;

        if (mInvitableFriends.friends.ContainsKey(friendId))
        {
            // Uses the same duration-to-end-time conversion as OnGetInvitableFriends, so values
            // from both paths compare the same way.
            mInvitableFriends.friends[friendId].invite_cooldown = inviteCooldown;
            if (mInvitableFriends.friends[friendId].invite_cooldown > 0)
                mInvitableFriends.friends[friendId].invite_cooldown += CSVUtility.GetTimeStamp();
            mInviteDirty.Add(friendId);
        }
        SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_KAKAOPROMPT_INVITESUCC);
    }

    #endregion

    /// <summary>
    /// A failed check shows the error and then logs out through PostLogout; a successful check
    /// changes nothing.
    /// </summary>
    public void OnLoginValidityCheck(int code, JsonData jsonData)
    {
        if (!m_bIsLine)
            return;

        if (code != 0)
        {
            CSVUtility.DealErrorMsg(code, "UI_LineError_");
            Singleton<SdkInterface>.Instance().PostLogout();
            return;
        }
    }

    /// <summary>
    /// Returns the cached instance itself, so callers see later handler updates, and any change
    /// they make alters the cache.
    /// </summary>
    public AppFriends GetFriend()
    {
        return mAppFriends;
    }

    public int GetFriendInitDirty()
    {
        return mFriendInitDirty;
    }

    public int GetFriendInfoDirty()
    {
        return mFriendInfoDirty;
    }

    public List<string> GetFriendDirty()
    {
        return mFriendsDirty;
    }

    public InvitableFriends GetInvite()
    {
        return mInvitableFriends;
    }

    public int GetInviteInitDirty()
    {
        return mInviteInitDirty;
    }

    public int GetInviteInfoDirty()
    {
        return mInviteInfoDirty;
    }

    public List<string> GetInviteDirty()
    {
        return mInviteDirty;
    }
}
