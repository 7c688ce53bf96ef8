/*
 * Client side of the friend feature: sends friend requests and actions to the server as game
 * events, and turns the server's replies and pushes into on-screen notices. Init registers the
 * handlers with MessageDispatcher, and each handler reads its parameters by position from
 * PlayerData's current GameEvent. Incoming friend requests are queued, and Update, called every
 * frame, shows them one at a time in a confirm dialog whose answer removes the head of the queue.
 * After a battle, SetLastBattleFriendID records the partner, and UpdateSelect later offers once to
 * invite that player if they are not already a friend.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using sanguoprotocol;

public class ReqFriendNoticData
{
	public int m_iPlayerID;
	public string m_strName;
}

public class SYSFriendSystem : Singleton<SYSFriendSystem>
{
    public const int Need_Value = 150;

    /// <summary>
    /// Only returned by GetMaxSendGiftCount; nothing in this class enforces it.
    /// </summary>
    private const int MAX_SEND_GIFT_COUNT = 3;
    /// <summary>
    /// Queue of pending incoming friend requests. Index 0 is the request being shown or shown next,
    /// and both request dialog handlers remove it.
    /// </summary>
    public List<ReqFriendNoticData> m_kReqNoticeList = new List<ReqFriendNoticData>();

    /// <summary>
    /// True while the dialog for the queue head is open. It keeps Update from showing the head
    /// again and sends Update to UpdateSelect in the meantime.
    /// </summary>
    private bool    m_bShowNotice;
    /// <summary>
    /// Requester whose dialog is open, kept so the accept handler answers the right player after
    /// the dialog closes.
    /// </summary>
    private int     m_iPlayerID;

    /// <summary>
    /// Partner from the last battle. A positive value arms the one-time invite offer in
    /// UpdateSelect, which resets it to 0.
    /// </summary>
    private int     m_iLasetBattleFriendID;
    /// <summary>
    /// -1 means no card is known for the partner.
    /// </summary>
    private int     m_iLasetBattleFriendCardID = -1;
    /// <summary>
    /// Player the invite dialog was opened for; both invite dialog handlers clear it.
    /// </summary>
    private int     m_iReqBattleFriendID;
	
	public void Init()
	{
		// Must run before pushes arrive. The handlers take no arguments and read the event from
		// PlayerData.GetGameEvent.
		MessageDispatcher.Instance().RegeditEventFunc((int)sanguoprotocol.GameEventType.AddFriend_Push , new MessageDispatcher.GameEventFunc(OnEventFriendReq));
        MessageDispatcher.Instance().RegeditEventFunc((int)sanguoprotocol.GameEventType.AddFriend_Ok_Pull, new MessageDispatcher.GameEventFunc(OnEventFriendAdd));
        MessageDispatcher.Instance().RegeditEventFunc((int)sanguoprotocol.GameEventType.RemoveFriend_Rsp, new MessageDispatcher.GameEventFunc(OnEventFriendRemove));
        MessageDispatcher.Instance().RegeditEventFunc((int)sanguoprotocol.GameEventType.SendFriendGift_Rsp, new MessageDispatcher.GameEventFunc(OnEventSendGift));
        MessageDispatcher.Instance().RegeditEventFunc((int)sanguoprotocol.GameEventType.ReciveFriendGift_Push, new MessageDispatcher.GameEventFunc(OnEventReciveGift));
        

        MessageDispatcher.Instance().RegeditEventFunc((int)sanguoprotocol.GameEventType.FriendValueAdd_Push, new MessageDispatcher.GameEventFunc(OnEventFriendAddValue));

	    MessageDispatcher.Instance().RegeditEventFunc((int)GameEventType.Pub_InviteFriend_Rsp, OnRecAddFriend);
	}

	/// <summary>
	/// When requests are pending and none is shown, Update either shows the head or waits for the
	/// main screen with no dialog or confirm box open. UpdateSelect runs only when the queue is
	/// empty or a request dialog is already open.
	/// </summary>
	public void Update()
	{
		if( m_kReqNoticeList.Count > 0 && !m_bShowNotice )
		{			
			if( !Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_MAIN ))
			{
				return;
			}

			if( Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_Dialog ))
			{
				return;
			}

			// One confirm dialog at a time (as SYSInfoSystem does): a request arriving while the
			// head's dialog is open must not ask for the head again.
			if( Singleton<UIManager>.Instance().IsConfirmAskUIOpen() )
			{
				return;
			}
			
			// A null head returns without being removed, so it stays at the front of the queue.
			ReqFriendNoticData kReqData = m_kReqNoticeList[0];
			if( null == kReqData )
			{
				return;
			}			
			// The text is shown in a confirm dialog whose handlers answer the request.
			String strDesc = String.Format( ConstString.FriendAdd, kReqData.m_strName );
			Singleton<UIManager>.Instance().ShowConfirmAskUI(strDesc, OnSelectReqAddFriendOk, OnSelectReqAddFriendCancel);

			m_iPlayerID = kReqData.m_iPlayerID;
            m_bShowNotice = true;
		}
        else
        {
            UpdateSelect();
        }
	}
   
    /// <summary>
    /// Offers a friend invite to the last battle partner. It waits for the main screen, no dialog
    /// and no scene loading, then scans the stranger list stored under DTI_StrangerSkill for the
    /// partner and, if they are not yet a friend, opens a confirm dialog.
    /// </summary>
    void UpdateSelect() 
    {

        if (m_iLasetBattleFriendID <= 0)
        {
            return;
        }

        if (!Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_MAIN))
        {
            return;
        }

        if (Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_Dialog))
        {
            return;
        }

        if (Game.Instance().IsLoadingScene())
        {
            return;
        }

        FriendReqList kReqList = PlayerData.Instance().GetDataObject<FriendReqList>(DataTypeIndex.DTI_StrangerSkill);
        if (null == kReqList)
        {
            return;
        }

        if (null == kReqList.kFriendReqList)
        {
            return;
        }

        int iCount = kReqList.kFriendReqList.Count;
        for (int i = 0; i < iCount; i++)
        {
			if (null == kReqList.kFriendReqList[i])
			{
				continue;
			}

			if (kReqList.kFriendReqList[i].iPlayerID == m_iLasetBattleFriendID && !IsFriend(m_iLasetBattleFriendID))
            {

                String strDesc = String.Format( ConstString.FriendAdd, kReqList.kFriendReqList[i].strName );
                Singleton<UIManager>.Instance().ShowConfirmAskUI(strDesc, OnSelectNeedReqAddFriendOk, OnSelectNeedReqAddFriendCancel);
                m_iReqBattleFriendID = m_iLasetBattleFriendID;
            }
        }

        // Reset on every pass that gets this far, even with no match, so each
        // SetLastBattleFriendID leads to at most one offer.
        m_iLasetBattleFriendID = 0;
    }

    /// <summary>
    /// Linear scan of the friend list. Null entries are skipped, and a missing asset or list counts
    /// as not a friend.
    /// </summary>
    public bool IsFriend( int iPlayerID )
    {
        FriendAesst kFriendAsset = PlayerData.Instance().GetDataObject<FriendAesst>(DataTypeIndex.DTI_FriendAsset);
        if (null == kFriendAsset)
        {
            return false;
        }

        if (null == kFriendAsset.kFriendAesst)
        {
            return false;
        }

        int iCount = kFriendAsset.kFriendAesst.Count;
        for (int i = 0; i < iCount; i++)
		{
			if (null == kFriendAsset.kFriendAesst[i])
			{
				continue;
			}

			if (kFriendAsset.kFriendAesst[i].iPlayerID == iPlayerID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the stored entry itself, so changing it changes the friend asset, as OnEventSendGift
    /// does. Unlike IsFriend, the scan stops and returns null at the first null entry.
    /// </summary>
    public FriendData GetFriend(int iPlayerID)
    {
        FriendAesst kFriendAsset = PlayerData.Instance().GetDataObject<FriendAesst>(DataTypeIndex.DTI_FriendAsset);
        if (null == kFriendAsset)
        {
            return null;
        }

        if (null == kFriendAsset.kFriendAesst)
        {
            return null;
        }

        int iCount = kFriendAsset.kFriendAesst.Count;
        for (int i = 0; i < iCount; i++)
        {
            if (null == kFriendAsset.kFriendAesst[i])
            {
                return null;
            }

            if (kFriendAsset.kFriendAesst[i].iPlayerID == iPlayerID)
            {
                return kFriendAsset.kFriendAesst[i];
            }
        }
        return null;
    }

	public void OnFriendAessetUpdate()
	{
        
	}

    public void OnFriendReqListUpdate()
    {
      
    }

    public void    OnStrangerSkillListUpdate()
    {
       
    }

    /// <summary>
    /// The "request sent" notice is shown right away, before any server reply.
    /// </summary>
    public void ReqAddByFriendID(int iFriendID)
    {

        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)GameEventType.AddFriend_Req, iFriendID);
        SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.SendFriendReq);
	}

	public void ReqConfirmAddFriend(int iPlayerID)
	{
		Singleton<SYSEventSystem>.Instance().SendGameEvent((int)GameEventType.AddFriend_Ok_Req, iPlayerID );
	}

    /// <summary>
    /// The request dialog's cancel handler does not call this; it only drops the request locally.
    /// </summary>
    public void ReqRefuseFriend(int iPlayerID)
    {
        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)GameEventType.AddFriend_Cancel_Req, iPlayerID);
    }
	
	public void ReqDeleteFriend(int iPlayerID)
	{
		Singleton<SYSEventSystem>.Instance().SendGameEvent( (int)GameEventType.RemovedFriend_Req, iPlayerID );
	}
	
	public void ReqGiveJunLin(int iPlayerID)
	{
		Singleton<SYSEventSystem>.Instance().SendGameEvent( (int)GameEventType.DonateFriendValue_Req, iPlayerID );
	}
	
	public void ReqFriendInfo(int iPlayerID)
	{
		Singleton<SYSEventSystem>.Instance().SendGameEvent( (int)GameEventType.GetFriendInfo_Req, iPlayerID );
	}
	
	/// <summary>
	/// Push for an incoming request, with the player ID at intparam[0] and the name at strparam[0].
	/// It appends the request to the queue and clears m_bShowNotice, so Update may show the head
	/// again.
	/// </summary>
	void OnEventFriendReq()
	{
		GameEvent kEvent = PlayerData.Instance().GetGameEvent();
		int iPlayerID = kEvent.intparam[0];
		string strName = kEvent.strparam[0];

		ReqFriendNoticData kReqData = new ReqFriendNoticData();
		kReqData.m_iPlayerID = iPlayerID;
		kReqData.m_strName = strName;
		m_kReqNoticeList.Add(kReqData);
		
		m_bShowNotice = false;
	}
	
	/// <summary>
	/// Result of an accept. intparam[0] is 0 for success, with the friend's name in strparam[0], or
	/// 1 to 3 for the refusals commented below; any other code shows nothing.
	/// </summary>
	void OnEventFriendAdd()
	{
		GameEvent kEvent = PlayerData.Instance().GetGameEvent();
		if( kEvent.intparam.Count < 1 )
		{
			Debug.LogError("AddFriend GameEvent int param not enough. server error");
			return;
		}
		if( kEvent.intparam[0] == 0 )
		{
			if( kEvent.strparam.Count < 1 )
			{
				Debug.LogError("AddFriend GameEvent string param not enough. server error");
				return;
			}
			
			string strName = kEvent.strparam[0];
			string strDesc = String.Format(ConstString.FriendAddSuccess, strName);
			SYSInfoSystem.Instance().AddUIMessageNotice( strDesc );
		}
        else if (kEvent.intparam[0] == 1)   // 已经是好友
        {
            SYSInfoSystem.Instance().AddUIMessageNotice( ConstString.UI_Friend_IsFriend );
        }
        else if (kEvent.intparam[0] == 2)   // 对方好友已满
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Friend_TargetFriendFull);
        }
        else if (kEvent.intparam[0] == 3)   // 我好友已满
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_FRIEND_MyFriendFull);
        }
	}

    void OnEventFriendRemove()
    {
		SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.FriendDelete );
    }

	/// <summary>
	/// Reply to a gift send with four ints: result, own friend value after the send, friend ID, and
	/// that friend's received-gift count. Result 1 is success; 0, 2, 3 and 4 show failure notices,
	/// and any other value does nothing.
	/// </summary>
	void OnEventSendGift()
	{
		GameEvent kEvent = PlayerData.Instance().GetGameEvent();
		if( kEvent.intparam.Count < 4 )
		{
			return;
		}
		int iResult = kEvent.intparam[0];
		int iSelfFriendValue = kEvent.intparam[1];
		int iFriendID = kEvent.intparam[2];
		int iFriendReciveCount = kEvent.intparam[3];
        if (0 == iResult)
		{
			SYSInfoSystem.Instance().AddUIMessageNotice( ConstString.FriendGiftSendFail );
            return ;
		}
        else if (2 == iResult)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Friend_NotOnLine);
            return;
        }
        else if (3 == iResult)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Friend_NotFriend);
            return;
        }
        else if (4 == iResult)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Friend_NoFriendValue);
            return;
        }
        else if (1 == iResult)
        {
            // 更新自己的好友友情点
            FriendAesst kFriendAsset = PlayerData.Instance().GetDataObject<FriendAesst>(DataTypeIndex.DTI_FriendAsset);
            if (null != kFriendAsset)
            {
                kFriendAsset.iFriendValue = iSelfFriendValue;
            }

            FriendData kFriendData = GetFriend(iFriendID);
            if (null != kFriendData)
            {
                kFriendData.iReciveGiftCount = iFriendReciveCount;
            }

            // Marks the friend asset dirty after the in-place edits above.
            PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_FriendAsset);

            SYSInfoSystem.Instance().AddUIMessageNotice( ConstString.FriendGiftSendSuccess );

			OSSLog.Friends.DonateEnergy();
        }
	}

	/// <summary>
	/// Push for a received gift, with the sender's ID at intparam[0] and name at strparam[0]. Both
	/// go into the notice text, and the ID is passed to OSSLog.
	/// </summary>
	void OnEventReciveGift()
	{
		GameEvent kEvent = PlayerData.Instance().GetGameEvent();
		int iSendGiftPlayer = kEvent.intparam[0];
		string strSendGiftPlayerName = kEvent.strparam[0];
        string strDesc = String.Format(ConstString.FriendReciveGift, strSendGiftPlayerName, iSendGiftPlayer);
		SYSInfoSystem.Instance().AddUIMessageNotice( strDesc, true );
		OSSLog.Friends.GetFriendshipPoint(iSendGiftPlayer);
	}

	/// <summary>
	/// Answers the shown request and removes it. Clearing m_bShowNotice lets Update show the next
	/// request.
	/// </summary>
	void OnSelectReqAddFriendOk()
    {
		ReqConfirmAddFriend(m_iPlayerID);
		m_iPlayerID = 0 ;
        m_bShowNotice = false;
        m_kReqNoticeList.RemoveAt(0);
    }

    /// <summary>
    /// Declining only drops the request locally; no refusal event is sent.
    /// </summary>
    void OnSelectReqAddFriendCancel()
    {
        m_iPlayerID = 0;
        m_bShowNotice = false;
        m_kReqNoticeList.RemoveAt(0);

    }


    /// <summary>
    /// Sends an invite rather than an accept for the battle partner. The guard skips the send when
    /// the ID has already been cleared.
    /// </summary>
    void OnSelectNeedReqAddFriendOk()
    {
        if (m_iReqBattleFriendID > 0)
        {
            Singleton<SYSEventSystem>.Instance().SendGameEvent((int)GameEventType.InviteFriend_Req, m_iReqBattleFriendID);
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.SendFriendReq);
        }

        m_iReqBattleFriendID = 0;
    }

    void OnSelectNeedReqAddFriendCancel()
    {
        m_iReqBattleFriendID = 0;
    }

	/// <summary>
	/// intparam[0] is the amount and strparam[0] the giver; an empty name selects the message
	/// without a name. Nothing is shown if the friend asset is missing.
	/// </summary>
	void OnEventFriendAddValue()
	{
		GameEvent kEvent = PlayerData.Instance().GetGameEvent();
		int iFriendValue = kEvent.intparam[0];
		string strFriendName = kEvent.strparam[0];
		FriendAesst kFriendAsset = PlayerData.Instance().GetDataObject<FriendAesst>(DataTypeIndex.DTI_FriendAsset);
		if( null == kFriendAsset )
		{
			return;
		}
		string strDesc = string.Empty;
		if( strFriendName == string.Empty )
		{
			strDesc = String.Format( ConstString.UI_GetFriendValue, iFriendValue );
		}
		else
		{
			strDesc = String.Format( ConstString.FriendAddValue, strFriendName, iFriendValue );
		}
		SYSInfoSystem.Instance().AddUIMessageNotice( strDesc );
	}

    public void ReqFriendSkill(int iPlayerID)
    {
        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)GameEventType.PlayerSkill_Req, iPlayerID );
    }

    public int GettLastBattleFriendCardID()
    {
        return m_iLasetBattleFriendCardID;
    }

    /// <summary>
    /// Records the partner and looks up their card in the stranger list. If several entries match,
    /// the last one's card wins; the card stays -1 when none matches.
    /// </summary>
    public void SetLastBattleFriendID(int iPlayerID)
    {
        m_iLasetBattleFriendID = iPlayerID;
        // 获取好友的卡牌
        m_iLasetBattleFriendCardID = -1;
        FriendReqList kList = PlayerData.Instance().GetDataObject<FriendReqList>(DataTypeIndex.DTI_StrangerSkill);
        if (null == kList)
        {
            return ;
        }

        if (null == kList.kFriendReqList)
        {
            return ;
        }

        int iCount = kList.kFriendReqList.Count;
        for (int i = 0; i < iCount; i++)
        {
			if (null == kList.kFriendReqList[i])
			{
				continue;
			}
			
			if (kList.kFriendReqList[i].iPlayerID == m_iLasetBattleFriendID)
            {
                m_iLasetBattleFriendCardID = kList.kFriendReqList[i].iCardID;
            }
        }
    }

    public void SetLastBattleFriendCardID(int iCardID)
    {
        m_iLasetBattleFriendCardID = iCardID;
    }

    public int GetLastBattleFriendID()
    {
        return m_iLasetBattleFriendID;
    }

	/// <param name="nPlayerId">查看的玩家ID</param>
	/// <returns>返回值表示 空 可以查看  非空表示详细内容</returns>
	public string CheckFriend(int nPlayerId)
	{
		// Later checks overwrite earlier ones, so the last one that applies wins. For example, a
		// player who is already a friend while the list is at its limit gets UI_Guild_MemberMsg08,
		// not UI_Guild_MemberMsg07. The limit check runs for any ID, so a full list gives a
		// non-empty result for every player.
		string strResousu = String.Empty;

		if (nPlayerId == PlayerData.Instance().GetPlayerID())
		{
			strResousu = ConstString.UI_Guild_MemberMsg03;
		}

		FriendAesst frdAssets = PlayerData.Instance().GetDataObject<FriendAesst>(DataTypeIndex.DTI_FriendAsset);

		if (frdAssets != null && frdAssets.kFriendAesst != null)
		{

			for (int i = 0; i < frdAssets.kFriendAesst.Count; i++)
			{
				if (nPlayerId == frdAssets.kFriendAesst[i].iPlayerID)
				{
					strResousu = ConstString.UI_Guild_MemberMsg07;
				}
			}

			if (frdAssets.kFriendAesst.Count >= frdAssets.iFriendLimit)
			{
				strResousu = ConstString.UI_Guild_MemberMsg08;
			}
		}


		return strResousu;

	}

	/// <summary>
	/// Handles the invite reply. It ignores events of any other type and shows a notice only on
	/// EC_ok, so failure codes produce nothing.
	/// </summary>
	public void OnRecAddFriend()
	{
		GameEvent gameEvent = PlayerData.Instance().GetGameEvent();
		if (gameEvent.eventtype != (int)GameEventType.Pub_InviteFriend_Rsp) return;
		if (gameEvent.intparam == null || gameEvent.intparam.Count < 1)
			return;
		int code = gameEvent.intparam[0];
		if (code == (int)ErrorCode.EC_ok)
		{
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Guild_MemberMsg09);
		}
	}

    public int GetMaxSendGiftCount()
    {
        return MAX_SEND_GIFT_COUNT;
    }

}
