/*
 * Keeps a client-side cache of friend, gift, rank and user data for the m_bIsKakao channel. It
 * turns SDK and server responses into that cache, UI notices and follow-up requests. Init must run
 * first, because it sets m_bIsKakao and nearly every public method returns early, null or nothing
 * while it is false. UpdateFriends and UpdateUserInfo fill the cache from JSON and start
 * coroutines that post forms to FriendUrl_KK, and GetFriendData replaces friendPlayers from the
 * reply. The On* callbacks adjust cooldowns and gift state after SDK calls and bump the n*Dirty
 * counters, while Update, called per frame, offers a message after a won battle against a known
 * friend and expires the flaunt cooldown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SYSFriendSystemKK : Singleton<SYSFriendSystemKK>
{
	/// <summary>
	/// Length of the flaunt cooldown; it is added to CSVUtility.GetTimeStamp() in SetFlauntCD, so
	/// it is in that timestamp's units.
	/// </summary>
	const int                   m_cnFlauntCD = 60;
    /// <summary>
    /// Single shared cache: the Update* methods clear and refill its lists, and every lookup and
    /// callback reads or edits them in place.
    /// </summary>
    public  FriendAsset_KK      m_friendsAsset_KK = new FriendAsset_KK();
    /// <summary>
    /// Timestamp at which the flaunt cooldown ends; 0 means no cooldown is running, which
    /// SetFlauntCD tests before starting one and which Update and ClearFlauntCD restore.
    /// </summary>
    public  int                 m_nFlauntTime;
    public  bool                m_bFlauntSending = false;
    float                       m_fInitDelta;

    /// <summary>
    /// Change counters: each has a private setter and is only ever incremented, once per change of
    /// the user info, SDK friend, game friend, gift or friend-value data.
    /// </summary>
    public int nUserDirty
    {
        get;private set;
    }

    public int nSdkFriendDirty
    {
        get; private set;
    }

    public int nGameFriendDirty
    {
        get; private set;
    }

    public int nGiftDirty
    {
        get; private set;
    }

    /// <summary>
    /// Set only by Init and false until it runs, which turns the guarded methods into no-ops.
    /// </summary>
    public bool m_bIsKakao
    {
        get; private set; 
    }

    public int nFriendValueDirty
    {
        get; private set;
    }

    /// <summary>
    /// Battle time last seen by Update; the -1 start value lets the first won battle trigger the
    /// prompt, and later frames of the same battle are skipped.
    /// </summary>
    private int m_nLastTime = -1;
    /// <summary>
    /// Defender pid saved when the prompt is shown, read back by OnSelectReqOk once the player
    /// confirms.
    /// </summary>
    private int m_nPlayerID = -1;

    public void Init()
    {
        // True only when the channel type number is from 1000 to 1004 inclusive: 1000 and 1004
        // pass, 999 and 1005 do not.
        m_bIsKakao = ((int)Singleton<SdkInterface>.Instance().Data.ChannelType >= 1000) && ((int)Singleton<SdkInterface>.Instance().Data.ChannelType < 1005);
        // Registers OnUptFriendValue_KK as the handler for message id 72.
        MessageDispatcher.Instance().RegeditEventFunc(72, OnUptFriendValue_KK);
    }

    public void Update()
    {
        if (!m_bIsKakao) { return; }
        // The post-battle prompt runs in the editor or when the battle type is 10; the cooldown
        // expiry further down runs in every case.
        if(Application.isEditor || (Singleton<SYSBattleSystem>.Instance().GetBattleType() == 10))
        {
            // Offers the prompt only after a win, on the main screen, outside scene loading, with
            // no dialog already open and with battle data present.
            if(Singleton<SYSBattleSystem>.Instance().m_bWin && Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_MAIN) && !Game.Instance().IsLoadingScene() && !Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_Dialog) &&( Singleton<SYSBattleSystem>.Instance().m_kBattleData != null))
            {
                // Comparing against the stored time makes the prompt appear once per battle, even
                // though Update runs every frame while these conditions stay true.
                if(m_nLastTime != Singleton<SYSBattleSystem>.Instance().m_kSCBattleInfo.time)
                {
                    m_nLastTime = Singleton<SYSBattleSystem>.Instance().m_kSCBattleInfo.time;
                    m_nPlayerID = (int)Singleton<SYSBattleSystem>.Instance().m_kBattleData.defence.pid;
                    // The defender is resolved through friendPlayers to an SDK or game friend;
                    // when the pid is not a known friend no prompt appears, but m_nLastTime is
                    // already updated, so that battle is not checked again.
                    Friend_KK friend = GetFriendAccountByPid(m_nPlayerID);
                    if(friend != null)
                    {
                        string textAnme = friend.nickname;
                        Singleton<UIManager>.Instance().ShowConfirmAskUI(string.Format(ConstString.UI_KAKAO_FLAUNT_FIGHT, textAnme), OnSelectReqOk, OnSelectReqCancel);                       
                    }                    
                }
            }
        }

        // Expires the flaunt cooldown once the current timestamp reaches m_nFlauntTime; with
        // m_nFlauntTime 1060 it is cleared at timestamp 1060 or later.
        if(m_nFlauntTime != 0 && (CSVUtility.GetTimeStamp() - m_nFlauntTime >= 0))
        {
            m_nFlauntTime = 0;
            m_bFlauntSending = false;
        }
    }

    void OnSelectReqOk()
    {
        // Looks the friend up again from m_nPlayerID, so if the friend lists were rebuilt
        // meanwhile the current entry is used, and nothing is sent if the friend is gone.
        Friend_KK friend = GetFriendAccountByPid(m_nPlayerID);
        if (null == friend) { return; }

		// Both branches send a message to friend.user_id and differ only in the fixed third
		// argument, chosen by whether the channel is SelteNor_Kakao_Kakao.
		if(Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.SelteNor_Kakao_Kakao)
		{
			Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlKakaoSendMessage,
		                                                 friend.user_id, string.Empty, "2940", new byte[0], string.Empty, string.Empty);	
		}
		else
		{
	        Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlKakaoSendMessage, 
	                                                 friend.user_id, string.Empty, "2445", new byte[0], string.Empty, string.Empty);
        }
    }

    void OnSelectReqCancel()
    {
    }

    /// <summary>
    /// Handler for message 72: copies the first int parameter of the current game event into
    /// iFriendValue_KK of the stored friend asset; an event with no int parameters or a missing
    /// asset changes nothing and leaves nFriendValueDirty as is.
    /// </summary>
    public void OnUptFriendValue_KK()
    {
        sanguoprotocol.GameEvent ge = PlayerData.Instance().GetGameEvent();
        if (ge.intparam.Count < 1) { return; }
        sanguoprotocol.FriendAesst asset = PlayerData.Instance().GetDataObject<sanguoprotocol.FriendAesst>(DataTypeIndex.DTI_FriendAsset);
        if (asset != null)
        {
            asset.iFriendValue_KK = ge.intparam[0];
            nFriendValueDirty++;
        }
    }

    public void ReqChallFriend(int iFriendID)
    {
        if (!m_bIsKakao) { return; }
        // Only forwards the friend id as a FriendChallenge_KK game event; no local state changes.
        Singleton<SYSEventSystem>.Instance().SendGameEvent(SYSEventSystem.GameEventID.FriendChallenge_KK, iFriendID);
    }

    /// <summary>
    /// For each run of adjacent friendPlayers entries with the same accountID, keeps the entry with
    /// the highest maxZhanli (the first one on ties), then sorts the kept entries from high to low.
    /// Entries are merged only when adjacent, so [A 100, A 300, B 200, A 50] yields A 300, B 200, A
    /// 50. Returns null when m_bIsKakao is false and an empty list when friendPlayers is empty.
    /// </summary>
    public List<FriendPlayer_KK> GetFriendRanks()
    {
        if (!m_bIsKakao) { return null; }
        List<FriendPlayer_KK> friendRanks = new List<FriendPlayer_KK>();

        if (!m_bIsKakao) { return friendRanks; }

        if (m_friendsAsset_KK.friendPlayers.Count <= 0) { return friendRanks; }

        FriendPlayer_KK lastMaxFp = null;
        for (int i= 0; i< m_friendsAsset_KK.friendPlayers.Count; i++)
        {
            FriendPlayer_KK fp = m_friendsAsset_KK.friendPlayers[i];

            if(null != lastMaxFp)
            {
                // A new accountID closes the current run, so its best entry is stored before the
                // current entry starts the next run.
                if(lastMaxFp.accountID != fp.accountID)
                {
                    friendRanks.Add(lastMaxFp);
                    lastMaxFp = null;
                }
            }

            if (null == lastMaxFp || 
                fp.maxZhanli > lastMaxFp.maxZhanli)
            {
                lastMaxFp = fp;
            }
        }

        // Stores the best entry of the last run, which the loop never closes.
        if(null != lastMaxFp) { friendRanks.Add(lastMaxFp); }
        friendRanks.Sort(delegate(FriendPlayer_KK player1, FriendPlayer_KK player2)
        {
            // Descending by maxZhanli: for the pair (300, 200) this gives 200 - 300 = -100, so 300
            // comes first.
            return player2.maxZhanli - player1.maxZhanli;
        });
        return friendRanks;
    }

    /// <summary>
    /// Returns the first friendPlayers entry with this accountID that is also on the server
    /// GetRealServerID reports, so the same account on another server is not returned.
    /// </summary>
    public FriendPlayer_KK GetFriendAssetByAid(string accountID)
    {
        if (!m_bIsKakao) { return null; }

        for (int i = 0; i < m_friendsAsset_KK.friendPlayers.Count; i++)
        {
            if (m_friendsAsset_KK.friendPlayers[i].accountID == accountID && m_friendsAsset_KK.friendPlayers[i].serverID == SYSServerSystem.Instance().GetRealServerID()) { return m_friendsAsset_KK.friendPlayers[i]; }
        }

        return null;
    }

    /// <summary>
    /// Finds the first friendPlayers entry with this pid and returns whatever GetFriendAccountByAid
    /// gives for its accountID, even null; later entries with the same pid are not tried.
    /// </summary>
    public Friend_KK GetFriendAccountByPid(int playerID)
    {
        if (!m_bIsKakao) { return null; }

        for (int i = 0; i < m_friendsAsset_KK.friendPlayers.Count; i++)
        {
            if (m_friendsAsset_KK.friendPlayers[i].playerID == playerID) { return GetFriendAccountByAid(m_friendsAsset_KK.friendPlayers[i].accountID); }
        }
        return null;
    }

    /// <summary>
    /// Game friends are searched before SDK friends, so a user_id present in both lists returns the
    /// gameFriends entry.
    /// </summary>
    public Friend_KK GetFriendAccountByAid(string accountID)
    {
        if (!m_bIsKakao) { return null; }

        for (int i = 0; i < m_friendsAsset_KK.gameFriends.Count; i++)
        {
            if (m_friendsAsset_KK.gameFriends[i].user_id == accountID) { return m_friendsAsset_KK.gameFriends[i]; }
        }
        for (int i = 0; i < m_friendsAsset_KK.sdkFriends.Count; i++)
        {
            if (m_friendsAsset_KK.sdkFriends[i].user_id == accountID) { return m_friendsAsset_KK.sdkFriends[i]; }
        }
        return null;
    }

    /// <summary>
    /// The gifts the account sent; the list is empty when it sent nothing.
    /// </summary>
    public List<GiftInfo_KK> GetGiftsByAid(string accountID)
    {
        // Returns null rather than an empty list when m_bIsKakao is false.
        if (!m_bIsKakao) { return null; }

        List<GiftInfo_KK> gifts = new List<GiftInfo_KK>();
        foreach(GiftInfo_KK gift  in m_friendsAsset_KK.giftInfo)
        {
            if (gift.send_person_id == accountID)
                gifts.Add(gift);
        }
        return gifts;
    }

    /// <summary>
    /// 更新Friends数据
    /// </summary>
    public void UpdateFriends(LitJson.JsonData sdkFriends, LitJson.JsonData gameFriends, LitJson.JsonData rankInfos, LitJson.JsonData activeInfo)
    {
        if (!m_bIsKakao) { return; }

        m_friendsAsset_KK.sdkFriends.Clear();
        for(int i =0; i < sdkFriends.Count; i++)
        {
            LitJson.JsonData data = sdkFriends[i];
            Friend_KK friend = new Friend_KK();
            friend.user_id = data["user_id"].ToString();
            friend.nickname = data["nickname"].ToString();
            friend.profile_image_url = data["profile_image_url"].ToString();
            // Stores the negation of the JSON message_blocked value, as is also done for game
            // friends and for the user info.
            friend.message_blocked = !(bool)data["message_blocked"];
            friend.supported_device = (bool)data["supported_device"];
            // Cooldowns are kept as timestamps parsed by CSVUtility.GetTimeStamp, the same form
            // the response handlers later write as current time plus a duration.
            friend.invite_cooldown = CSVUtility.GetTimeStamp(data["invite_cooldown"].ToString());
            m_friendsAsset_KK.sdkFriends.Add(friend);
        }

        m_friendsAsset_KK.gameFriends.Clear();
        for(int i=0; i < gameFriends.Count; ++i)
        {
            LitJson.JsonData data = gameFriends[i];
            Friend_KK friend = new Friend_KK();
            friend.user_id = data["user_id"].ToString();
            friend.nickname = data["nickname"].ToString();
            friend.profile_image_url = data["profile_image_url"].ToString();
            friend.message_blocked = !(bool)data["message_blocked"];
            friend.send_cooldown = CSVUtility.GetTimeStamp(data["send_cooldown"].ToString());
            friend.ask_cooldown = CSVUtility.GetTimeStamp(data["ask_cooldown"].ToString());
            m_friendsAsset_KK.gameFriends.Add(friend);
        }

        m_friendsAsset_KK.activeInfo.success_invite_num = (int)activeInfo["success_invite_num"];

        m_friendsAsset_KK.rankInfos.Clear();
        for(int i =0; i < rankInfos.Count; i++)
        {
            LitJson.JsonData data = rankInfos[i];
            RankInfo_KK ri = new RankInfo_KK();
            ri.obj_id = data["obj_id"].ToString();
            ri.valid_time = CSVUtility.GetTimeStamp(data["valid_time"].ToString());
            ri.target_value = (int)data["target_value"];
            ri.gift_action_item_id = data["gift_action_item_id"].ToString();
            ri.state = (int)data["state"];
            m_friendsAsset_KK.rankInfos.Add(ri);
        }
        
        // Ascending by target_value, so targets 30, 10, 20 end up as 10, 20, 30.
        m_friendsAsset_KK.rankInfos.Sort(delegate(RankInfo_KK a1, RankInfo_KK a2)
        {
            if (a1.target_value > a2.target_value)
                return 1;
            else if (a1.target_value < a2.target_value)
                return -1;
            else
                return 0;
        });
        
        // Only nSdkFriendDirty is bumped here, although game friends and ranks changed too;
        // nGameFriendDirty is bumped by GetFriendData once friendPlayers is refreshed.
        nSdkFriendDirty++;

        // Passes the live gameFriends list; the coroutine reads its user_id values before its
        // first yield.
        Game.Instance().StartCoroutine(GetFriendData(m_friendsAsset_KK.gameFriends));
    }

    /// <summary>
    /// 更新Gift数据
    /// </summary>
    public void UpdateGifts(LitJson.JsonData gifts)
    {
        if (!m_bIsKakao) { return; }

        m_friendsAsset_KK.giftInfo.Clear();
        for(int i=0; i < gifts.Count; ++i)
        {
            LitJson.JsonData data = gifts[i];
            GiftInfo_KK gift = new GiftInfo_KK();
            gift.item_id = data["item_id"].ToString();
            gift.send_person_id = data["send_person_id"].ToString();
            m_friendsAsset_KK.giftInfo.Add(gift);
        }

        nGiftDirty++;
    }

    /// <summary>
    /// 更新个人信息
    /// </summary>
    public void UpdateUserInfo(LitJson.JsonData userInfo)
    {
        if (!m_bIsKakao) { return; }

        m_friendsAsset_KK.userInfo.kkuid = userInfo["kkuid"].ToString();
        m_friendsAsset_KK.userInfo.nickname = userInfo["nickname"].ToString();
        m_friendsAsset_KK.userInfo.profile_img = userInfo["profile_img"].ToString();
        m_friendsAsset_KK.userInfo.message_blocked = !(bool)userInfo["message_blocked"];
        m_friendsAsset_KK.userInfo.can_be_sent = (bool)userInfo["can_be_sent"];
        m_friendsAsset_KK.userInfo.can_be_asked = (bool)userInfo["can_be_asked"];
        // These three durations are added to the current timestamp by the invite, send and ask
        // response handlers; until this call sets them, those handlers add whatever the fields
        // currently hold.
        m_friendsAsset_KK.userInfo.invite_cool_down_duration = (int)userInfo["invite_cool_down_duration"];
        m_friendsAsset_KK.userInfo.ask_cool_down_duration = (int)userInfo["ask_cool_down_duration"];
        m_friendsAsset_KK.userInfo.send_cool_down_duration = (int)userInfo["send_cool_down_duration"];
        nUserDirty++;

        // The account mapping is posted only after user info arrives, because it sends kkuid.
        Game.Instance().StartCoroutine(MapPlatID2AccountID());
    }

    /// <summary>
    /// On code 0, removes the first gift whose item_id matches, marks the first rank entry with
    /// that gift_action_item_id as state 2, shows a notice and sends a reward request; any other
    /// code only shows a failure notice with the code appended. The notice, request and nGiftDirty
    /// bump happen even when no gift or rank entry matched.
    /// </summary>
    public void OnRespondGetGift(string itemid, int playerid, int code, string msg)
    {
        if (!m_bIsKakao) { return; }

        Debug.Log("OnRespondGetGift0");
        if (code == 0)
        {
            Debug.Log("OnRespondGetGift1");
            for (int i = 0; i < m_friendsAsset_KK.giftInfo.Count; i++)
            {
                GiftInfo_KK gift = m_friendsAsset_KK.giftInfo[i];
                if(gift.item_id == itemid)
                {
                    Debug.Log("OnRespondGetGift2");
                    // Breaking right after RemoveAt keeps the loop from running on shifted
                    // indexes, and at most one gift is removed.
                    m_friendsAsset_KK.giftInfo.RemoveAt(i);
                    break;
                }
            }

            for (int i=0; i < m_friendsAsset_KK.rankInfos.Count; i++)
            {
                RankInfo_KK ri = m_friendsAsset_KK.rankInfos[i];
                if(ri.gift_action_item_id == itemid)
                {
                    Debug.Log("OnRespondGetGift3");
                    ri.state = 2;
                    break;
                }
            }

            Debug.Log("OnRespondGetGift4");
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_KAKAOPROMPT_GETGIFTSUCC);
            // Sends a game event with type 475 as CS_OUTREWARD_REQ; no reply is handled here.
            sanguoprotocol.GameEvent ge = new sanguoprotocol.GameEvent();
            ge.eventtype = 475;
            Game.Instance().GetNetMsgSender().Send(ge, ProtocolType.CS_OUTREWARD_REQ);

            nGiftDirty++;
        }
        else
        {
            Debug.Log("OnRespondGetGift5");
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_KAKAOPROMPT_GETGIFTFAIL + " " + code);
            
        }
    }

    /// <summary>
    /// Action 1 is the send path and action 2 the ask path; any other action shows the
    /// request-failure notice with the code. On success, the friend's matching cooldown becomes now
    /// plus the duration from userInfo, so now 5000 and duration 3600 give 8600. An unknown kkid
    /// shows the failure notice and leaves the counters unchanged.
    /// </summary>
    public void OnRespondRequestGift(string kkid, int action, int code, string msg)
    {
        if (!m_bIsKakao) { return; }

        Debug.Log("OnRespondRequestGift0");
        if (action == 1)
        {
            Debug.Log("OnRespondRequestGift1");
            if (code != 0) 
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_KAKAOPROMPT_SENDGIFTFAIL);
            }
            else
            {
                Debug.Log("OnRespondRequestGift2");
                Friend_KK friend = GetFriendAccountByAid(kkid);

                if (friend == null)
                {
                    Debug.Log("OnRespondRequestGift3");
                    SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_KAKAOPROMPT_SENDGIFTFAIL);
                }
                else
                {
                    Debug.Log("OnRespondRequestGift4");
                    friend.send_cooldown = CSVUtility.GetTimeStamp() + m_friendsAsset_KK.userInfo.send_cool_down_duration;
                    SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_KAKAOPROMPT_SENDGIFTSUCC);
                    nSdkFriendDirty++;
                }
            }
        }
        else if (action == 2)
        {
            Debug.Log("OnRespondRequestGift5");
            if (code != 0)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_KAKAOPROMPT_REQGIFTFAIL);
            }
            else
            {
                Debug.Log("OnRespondRequestGift6");
                Friend_KK friend = GetFriendAccountByAid(kkid);

                if (friend == null)
                {
                    Debug.Log("OnRespondRequestGift7");
                    SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_KAKAOPROMPT_REQGIFTFAIL);
                }
                else
                {
                    Debug.Log("OnRespondRequestGift8");
                    // The ask path also messages the friend through the SDK; as in OnSelectReqOk,
                    // the two calls differ only in the fixed third argument picked by channel.
                    friend.ask_cooldown = CSVUtility.GetTimeStamp() + m_friendsAsset_KK.userInfo.ask_cool_down_duration;
					if(Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.SelteNor_Kakao_Kakao)
					{
						Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlKakaoSendMessage,
						                                                 kkid, string.Empty, "2939", new byte[0], string.Empty, string.Empty);
					}
					else
					{
						Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlKakaoSendMessage,
						                                                 kkid, string.Empty, "2418", new byte[0], string.Empty, string.Empty);
					}


                    nSdkFriendDirty++;
                }
            }
        }
        else
        {
            Debug.Log("OnRespondRequestGift9");
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_KAKAOPROMPT_REQGIFTFAIL + " " + code);
        }
    }

    /// <summary>
    /// Searches only sdkFriends. When kkid is found, its invite cooldown becomes now plus
    /// invite_cool_down_duration and success_invite_num rises by one. When it is not found, the
    /// success notice and nSdkFriendDirty bump still happen. Nonzero codes go to DealErrorMsg.
    /// </summary>
    public void OnRespondInviteFriend(string kkid, int code, string msg)
    {
        if (!m_bIsKakao) { return; }
        Debug.Log("OnRespondInviteFriend0");
        if (code == 0)
        {
            Debug.Log("OnRespondInviteFriend1");
            for (int i = 0; i < m_friendsAsset_KK.sdkFriends.Count; i++)
            {
                Friend_KK friend = m_friendsAsset_KK.sdkFriends[i];
                if(friend.user_id == kkid)
                {
                    Debug.Log("OnRespondInviteFriend2");
                    friend.invite_cooldown = m_friendsAsset_KK.userInfo.invite_cool_down_duration + CSVUtility.GetTimeStamp();
                    m_friendsAsset_KK.activeInfo.success_invite_num++;
                    break;
                }
            }

            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_KAKAOPROMPT_INVITESUCC);
            nSdkFriendDirty++;
            Debug.Log("OnRespondInviteFriend3");
        }
        else
        {
            Debug.Log("OnRespondInviteFriend4");
            DealErrorMsg(code, msg);
        }
    }

    /// <summary>
    /// A successful message starts the flaunt cooldown through SetFlauntCD(false); a failure clears
    /// it, so a failed send does not block the next one.
    /// </summary>
    public void OnRespondMessage(int code, string message)
    {
        if (!m_bIsKakao) { return; }

        if(code == 0)
        {
            SetFlauntCD(false);
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_KAKAOPROMPT_REQGIFTSUCC);
        }
        else
        {
            ClearFlauntCD();
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_KAKAOPROMPT_REQGIFTFAIL + " " + code);
        }
    }
    /// <summary>
    /// Only turns the result code into a success or failure notice; no cached data changes.
    /// </summary>
    public void OnRespondRecovery(int code, string message)
    {
        if (!m_bIsKakao) { return; }

        if (code == 0)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_KAKAORECOVERYSUCC);
        }
        else
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_KAKAORECOVERYFAIL + " " + code);
        }
    }
    public void OnRespondUnregister(int code, string message)
    {
        if (!m_bIsKakao) { return; }

        if (code == 0)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_KAKAOCONFIG_UNREGISTERSUCC);
        }
        else
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_KAKAOCONFIG_UNREGISTERFAIL + " " + code );
        }
    }

    /// <summary>
    /// Sends all game friend user ids to FriendUrl_KK as one "|"-joined field, so ids a, b and c
    /// become "a|b|c", then rebuilds friendPlayers from the reply. With an empty list nothing is
    /// sent and nGameFriendDirty is unchanged.
    /// </summary>
    IEnumerator GetFriendData(List<Friend_KK> gameFriends)
    {
        if (!m_bIsKakao) { yield break; }
        if(m_bIsKakao && gameFriends.Count != 0)
        {
            List<string> aids = new List<string>();
            foreach (Friend_KK f in gameFriends)
            {
                aids.Add(f.user_id.ToString());
            }

            float startTime = Time.time;

            WWWForm form = new WWWForm();
            form.AddField("m", "GETFRIENDLIST_KK");
            form.AddField("kkids", string.Join("|", aids.ToArray()));
            WWW www = new WWW(Singleton<SdkInterface>.Instance().Data.FriendUrl_KK, form);
            yield return www;
            // If the request is still not done more than one second after it started, the
            // coroutine ends without parsing or bumping nGameFriendDirty.
            while(!www.isDone)
            {
                if(Time.time - startTime > 1.0f)
                {
                    yield break;
                }

                yield return null;
            }

            // The reply is read as a JSON array of rows; friendPlayers is cleared only when it
            // decodes as an array, so a reply that does not decode as one keeps the old entries.
            ArrayList array = MiniJSON.jsonDecode(www.text) as ArrayList;
            if (array != null)
            {
                m_friendsAsset_KK.friendPlayers.Clear();

                for (int i = 0; i < array.Count; ++i)
                {
                    ArrayList vs = array[i] as ArrayList;

                    // Each row needs at least five values, in the order URL-escaped name,
                    // maxZhanli, playerID, serverID, accountID; shorter rows are skipped and extra
                    // values ignored.
                    if (vs.Count >= 5)
                    {
                        FriendPlayer_KK fp = new FriendPlayer_KK();
                        fp.name = WWW.UnEscapeURL(vs[0] as string);
                        fp.maxZhanli = Convert.ToInt32(vs[1]);
                        fp.playerID = Convert.ToInt32(vs[2]);
                        fp.serverID = Convert.ToInt32(vs[3]);
                        fp.accountID = vs[4].ToString();
                        m_friendsAsset_KK.friendPlayers.Add(fp);
                    }
                }

            }

            // Bumped whenever the request finished, including when the reply was not an array.
            nGameFriendDirty++;
        }
    }

    /// <summary>
    /// Polls once per second until the SDK user id is non-empty, then posts kkuid with an account
    /// id built from the channel number, a colon and the SDK user id, so channel 1002 and uid abc
    /// give "1002:abc". The reply is not read.
    /// </summary>
    IEnumerator MapPlatID2AccountID()
    {
        if (!m_bIsKakao) { yield break; }
        while (Singleton<SdkInterface>.Instance().Data.SdkUId == string.Empty)
        {
            yield return new WaitForSeconds(1.0f);
        }

        WWWForm form = new WWWForm();
        form.AddField("m", "MAP_ID_KK");
        form.AddField("plat_id", m_friendsAsset_KK.userInfo.kkuid);
        form.AddField("account_id", ((int)(Singleton<SdkInterface>.Instance().Data.ChannelType)).ToString() + ":" + Singleton<SdkInterface>.Instance().Data.SdkUId);
        WWW www = new WWW(Singleton<SdkInterface>.Instance().Data.FriendUrl_KK, form);
        yield return www;
    }

    /// <summary>
    /// Records whether a flaunt is being sent; when it is not and no cooldown is running, starts
    /// one of m_cnFlauntCD, so timestamp 1000 gives m_nFlauntTime 1060. A cooldown already running
    /// is not extended.
    /// </summary>
    public void SetFlauntCD(bool bSending)
    {
        if (!m_bIsKakao) { return; }
        m_bFlauntSending = bSending;
        if (!m_bFlauntSending && m_nFlauntTime == 0)
        {
            m_nFlauntTime = CSVUtility.GetTimeStamp() + m_cnFlauntCD;
        }
    }

    /// <summary>
    /// Resets both flaunt fields together, the same reset Update does when the cooldown expires.
    /// </summary>
    public void ClearFlauntCD()
    {
        if (!m_bIsKakao) { return; }

        m_nFlauntTime = 0;
        m_bFlauntSending = false;
    }

    /// <summary>
    /// Builds a string key from the code: negative codes get an N before the absolute value, so -3
    /// looks up UI_KAKAOERROR_N3 and 5 looks up UI_KAKAOERROR_5. Text containing "hide" is
    /// suppressed, non-empty text is shown, and empty text falls back to UI_KAKAO_REFUSE with the
    /// code. Code 0 shows nothing.
    /// </summary>
    public void DealErrorMsg(int code, string msg)
    {
        if (!m_bIsKakao) { return; }

        string font = string.Empty;

        if (code < 0)
        {
            font = "N";
        }
        string msgContent = ConstString.Lan("UI_KAKAOERROR_" + font + Mathf.Abs(code));

        if (msgContent.Contains("hide"))
            return;
        
        if (code != 0 && msgContent != string.Empty)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(msgContent);
        }
        else
        {
            if (code != 0)
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_KAKAO_REFUSE + " " + code);
        }
    }
}
