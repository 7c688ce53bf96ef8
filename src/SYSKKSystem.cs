/*
 * Plain data holders with public fields and no logic, for the KK friend data. FriendAsset_KK
 * groups the others: separate lists of SDK friends and game friends, rank entries, gifts and
 * linked players, plus one user record and one activity record.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class UserInfo_KK
{
    public string kkuid;
    public string nickname;
    public string profile_img;
    public bool message_blocked;
    public bool can_be_sent;
    public bool can_be_asked;
    public int invite_cool_down_duration;
    public int ask_cool_down_duration;
    public int send_cool_down_duration;
}

/// <summary>
/// Ties a player ID to a server ID and an account ID, alongside the name and maxZhanli.
/// </summary>
public class FriendPlayer_KK
{
    public int playerID;
    public int maxZhanli;
    public int serverID;
    public string accountID;
    public string name;
}

public class Friend_KK
{
    public string user_id;
    public string nickname;
    public string profile_image_url;
    public bool message_blocked;
    public int send_cooldown;
    public int ask_cooldown;
    public bool supported_device;
    public int invite_cooldown;
}

public class ActiveInfo_KK
{
    public int success_invite_num;
}


public class RankInfo_KK
{
    public string obj_id;
    public int valid_time;
    public int target_value;
    public string gift_action_item_id;
    public int state;
}

public class GiftInfo_KK
{
    public string item_id;
    public string send_person_id;
}

public class FriendAsset_KK
{
    /// <summary>
    /// Every member is created at construction, so a new FriendAsset_KK holds empty lists and
    /// objects instead of nulls.
    /// </summary>
    public List<Friend_KK> sdkFriends = new List<Friend_KK>();
    public List<Friend_KK> gameFriends = new List<Friend_KK>();
    public List<RankInfo_KK> rankInfos = new List<RankInfo_KK>();
    public ActiveInfo_KK activeInfo = new ActiveInfo_KK();
    public List<GiftInfo_KK> giftInfo = new List<GiftInfo_KK>();
    public UserInfo_KK userInfo = new UserInfo_KK();
    public List<FriendPlayer_KK> friendPlayers = new List<FriendPlayer_KK>();
}
