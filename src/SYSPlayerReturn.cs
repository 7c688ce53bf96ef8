/*
 * Tracks returning-player status and the caller-binding flow. Message 680 replaces the stored
 * return snapshot and raises the DTI_PlayerReturn dirty flag. SendBindCaller sends the request,
 * starts a baffle waiting on 686, and sets m_setCallerExpireTime. Reply 686 either shows an error
 * or asks for confirmation, and the confirmation sends SendBindCallerConfirm; reply 683 reports a
 * successful bind. Both replies reset the expiry to 0. The quest helpers filter returnItems
 * through CSVPlayerReturnQuest by their daily flag.
 */
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using UnityEngine;
using sanguoprotocol;

/*
    玩家回归协议文档：Doc/12活动系统/老玩家回归的系统.txt
    一些古怪的点，导致回归系统中，带字符串的协议写得很旧。总共涉及到3个消息：
    消息ID 686， 683 两个消息，以及系统聊天带EncryChatData的通知，需要和服务器对齐正确格式
*/

public class SYSPlayerReturn : Singleton<SYSPlayerReturn>
{
    public SYSPlayerReturn()
    {}

    public void Init()
    {
        MessageDispatcher.Instance().RegeditMsgFunc(680, OnRecvReturnInfo);
        MessageDispatcher.Instance().RegeditMsgFunc(686, OnRecvBindInfoQuery);
        MessageDispatcher.Instance().RegeditMsgFunc(683, OnRecvBindInfo);
    }

    private PlayerReturnMsg parseResp(MemoryStream kStream)
    {
        return NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(PlayerReturnMsg)) as PlayerReturnMsg;
    }

    private void OnRecvReturnInfo(int iMsgType, MemoryStream kStream)
    {
        // The whole snapshot is replaced, and it can become null if parsing fails; the dirty flag
        // is raised either way.
        m_returnInfo = parseResp(kStream);
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_PlayerReturn);        
    }

    private void OnRecvBindInfoQuery(int iMsgType, MemoryStream kStream)
    {
        // Cleared before the reply is examined, so the pending request ends whatever the outcome.
        m_setCallerExpireTime = 0;
        GameEvent kMessage = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        // Only SetCaller_None lets the bind continue; AlreadyBind and ReachMaxCount get their own
        // texts, and any other type gets the generic caller error.
        if (kMessage.eventtype != EventType.EventType_PlayerReturn_SetCaller_None)
        {
            Debug.Log("Invalid caller query:" + kMessage.eventtype);
            if (kMessage.eventtype == EventType.EventType_PlayerReturn_SetCaller_AlreadyBind)
            {
                Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_PLAYER_RETURN_ERROR_3);
            }
            else if (kMessage.eventtype == EventType.EventType_PlayerReturn_SetCaller_ReachMaxCount)
            {
                Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_PLAYER_RETURN_ERROR_4);
            }
            else
            {
                Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_PLAYER_CALLER_ERROR);
            }
            return;
        }

        // The first string parameter is formatted into the question; OK sends the confirmation and
        // Cancel does nothing.
        Singleton<UIManager>.Instance().ShowConfirmAskUI(string.Format(ConstString.UI_PLAYER_RETURN_BIND_QUERY, kMessage.strparam[0])
            , OnConfirmBind, OnCancel);
    }

    private void OnConfirmBind()
    {
        SendBindCallerConfirm(); 
    }

    private void OnCancel()
    {

    }

    private void OnRecvBindInfo(int iMsgType, MemoryStream kStream)
    {
        m_setCallerExpireTime = 0;
        GameEvent kMessage = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        Singleton<UIManager>.Instance().ShowMessageUI(string.Format(ConstString.UI_PLAYER_RETURN_BIND_OK, kMessage.strparam[0]));
    }

    public PlayerReturnMsg GetReturnInfo()
    {
        return m_returnInfo;
    }

    public List<PlayerReturnItem> GetReturnItems(bool daily)
    {
        List<PlayerReturnItem> rlst = new List<PlayerReturnItem>();
        // Returns an empty list when there is no snapshot, when the status is RSTATUS_NONE, or
        // when there is no item list.
        if (m_returnInfo == null || m_returnInfo.returnType == ReturnStatus.RSTATUS_NONE || m_returnInfo.returnItems == null)
        {
            return rlst;
        }
        foreach(var i in m_returnInfo.returnItems)
        {
            CSVPlayerReturnQuest.Item q = CSVPlayerReturnQuest.Instance().GetItem(i.csvID);
            // A true argument keeps rows with nIsDaily equal to 1, while false keeps rows with any
            // other value. Items without a CSV row are dropped.
            if (q != null && (q.nIsDaily == 1) == daily)
            {
                rlst.Add(i);
            }
        }
        return rlst;
    }

    public int GetCallerID()
    {
        if (m_returnInfo != null)
        {
            // Returns 0 when no snapshot has arrived.
            return m_returnInfo.callerPlayerID;
        }
        return 0;
    }

    public bool IsHaveRewardToGet(bool isDaily)
    {
        var rewardItems = GetReturnItems(isDaily);
        if (rewardItems == null || rewardItems.Count == 0) return false;
        for(int i = 0; i < rewardItems.Count; ++i)
        {           
            CSVPlayerReturnQuest.Item q = CSVPlayerReturnQuest.Instance().GetItem(rewardItems[i].csvID);
            // A quest is claimable when it is not yet rewarded and its count has reached
            // nNeedCount; for example, a count of 5 against a need of 5 returns true.
            if (q != null && !rewardItems[i].rewarded && rewardItems[i].count >= q.nNeedCount)
            {
                return true;
            }
        }
        return false;
    }

    public void SendGetRewardMsg(int questID)
    {
        GameEvent req = new GameEvent();
        req.eventtype = EventType.EventType_NULL;       
        req.intparam = new List<int>();
        // The quest ID is the only int parameter.
        req.intparam.Add(questID);
        Game.Instance().GetNetMsgSender().Send(req, ProtocolType.CS_PLAYER_RETURN_GET_REWARD);
    }

    public void SendBindCaller(int friendID)
    {
        GameEvent req = new GameEvent();
        req.eventtype = EventType.EventType_NULL;
        req.intparam = new List<int>();
        req.intparam.Add(friendID);
        Game.Instance().GetNetMsgSender().Send(req, ProtocolType.CS_PLAYER_RETURN_SET_CALLER);

        // The baffle gets message 686 with an open delay of 0 and a close delay of 3.
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(686, 0f, 3f);
        // The expiry is set to server time plus 4, one more than the baffle's close delay of 3,
        // and either reply resets it to 0.
        m_setCallerExpireTime = Singleton<UT_TimeSystem>.Instance().GetServerTime() + 4;
    }

    public void SendBindCallerConfirm()
    {
        GameEvent req = new GameEvent();
        req.eventtype = EventType.EventType_NULL;
        req.intparam = new List<int>();
        // The confirmation carries an empty int list.
        Game.Instance().GetNetMsgSender().Send(req, ProtocolType.CS_PLAYER_SET_CALLER_CONFIRM);
    }

    private PlayerReturnMsg m_returnInfo;
    /// <summary>
    /// Public; 0 means no bind request is pending.
    /// </summary>
    public ulong m_setCallerExpireTime;
}
