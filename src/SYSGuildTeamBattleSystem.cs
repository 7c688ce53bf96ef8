using System.Collections.Generic;
using System.IO;
using UnityEngine;
using sanguoprotocol;

/// <summary>
/// The team of the cross-server team battle (组队战): creating, joining, inviting, leaving, the
/// leader's kick and hand-over, and queuing for a match. The server answers every request with a
/// GameEvent whose first int is the result (0 success) and pushes the room (SCNotifyGlobalRoomInfo)
/// whenever it changes. The team's state is worked out from what arrived: no room, a room that is
/// preparing, a room queuing since start_match_time, a room whose war has begun (SetStage), and a
/// war that is over (ClearTeamState). Views follow the DTI_GuildTeamBattle* dirty flags.
/// </summary>
public class SYSGuildTeamBattleSystem : Singleton<SYSGuildTeamBattleSystem>
{
    private SCNotifyGlobalRoomInfo m_kTeamInfo = null;
    private SCGlobalGetAllPreparingRooms m_kTeamList = null;
    private SCGlobalGetAllInviteList m_kMyInviteList = null;
    private SCGlobalWarCanInvitedFriendList m_kFriendList = null;
    private SCGlobalWarNotifyStage m_kStage = null;
    private bool m_bFinished = false;
    private int m_nTeamId = 0;      // 当前确认框对应的队伍

    public SYSGuildTeamBattleSystem()
    {
    }

    public void Init()
    {
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_GLOBAL_GET_ALL_PREPARING_ROOMS, OnRecTeamList);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_GLOBAL_GET_ALL_INVITE_LIST, OnRecMyInviteList);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_NOTIFY_GLOBAL_ROOM_INFO, OnRecTeamInfo);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_GLOBAL_WAR_CAN_INVITED_FRIENDS, OnRecFriendList);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_GLOBAL_CREATE_ROOM, OnRecResult);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_GLOBAL_ADD_TO_ROOM, OnRecResult);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_GLOBAL_KICKOFF_FROM_ROOM, OnRecKickOff);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_GLOBAL_INVITE_TO_ROOM, OnRecInvite);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_GLOBAL_ANSWER_TO_ENTER_ROOM, OnRecResult);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_GLOBAL_QUIT_ROOM, OnRecQuit);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_GLOBAL_CHANGE_MASTER, OnRecResult);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_GLOBAL_GO_MATCHING, OnRecResult);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_GLOBAL_CANCEL_MATCHING, OnRecCancelMatching);
    }

    #region Data
    /// <summary>
    /// The player's room as last pushed; null before the first push and after leaving it.
    /// </summary>
    public SCNotifyGlobalRoomInfo GetTeamInfo()
    {
        return m_kTeamInfo;
    }

    /// <summary>
    /// The team's state as a TeamBattleState (ERoomState) number: 0 without a room, then
    /// preparing, queuing, fighting, and over once the war has ended.
    /// </summary>
    public int GetTeamInfoState()
    {
        if (null == m_kTeamInfo || m_bFinished)
        {
            return (int)TeamBattleState.TBS_Finished;
        }
        if (0 == m_kTeamInfo.room_id)
        {
            return (int)ERoomState.ERS_NoTeam;
        }
        if (null != m_kStage)
        {
            return (int)TeamBattleState.TBS_Gaming;
        }
        if (m_kTeamInfo.start_match_time > 0)
        {
            return (int)TeamBattleState.TBS_Queuing;
        }
        return (int)TeamBattleState.TBS_Preparing;
    }

    public SCGlobalGetAllPreparingRooms GetTeamList()
    {
        return m_kTeamList;
    }

    public SCGlobalGetAllInviteList GetMyInviteList()
    {
        return m_kMyInviteList;
    }

    public SCGlobalWarCanInvitedFriendList GetFriendList()
    {
        return m_kFriendList;
    }

    /// <summary>
    /// The team that the confirm box now showing asks about (a team invitation).
    /// </summary>
    public void SetTeamId(int nTeamId)
    {
        m_nTeamId = nTeamId;
    }

    /// <summary>
    /// The war of the team has moved to a new stage; the first stage means the match was found
    /// and the team is now fighting.
    /// </summary>
    public void SetStage(SCGlobalWarNotifyStage kStage)
    {
        bool bStart = (null == m_kStage);
        m_kStage = kStage;
        m_bFinished = false;
        if (bStart)
        {
            PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_Start);
        }
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_TeamInfo);
    }

    /// <summary>
    /// The war of the team is over: the team is finished until the next room push.
    /// </summary>
    public void ClearTeamState()
    {
        m_kStage = null;
        m_bFinished = true;
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_TeamInfo);
    }

    private int _GetMemberCount()
    {
        if (null == m_kTeamInfo || null == m_kTeamInfo.player_list || null == m_kTeamInfo.player_list.member_list)
        {
            return 0;
        }
        return m_kTeamInfo.player_list.member_list.Count;
    }

    private bool _IsMember(uint nPlayerId)
    {
        if (null == m_kTeamInfo || null == m_kTeamInfo.player_list || null == m_kTeamInfo.player_list.member_list)
        {
            return false;
        }
        foreach (var kMember in m_kTeamInfo.player_list.member_list)
        {
            if (null != kMember && kMember.player_id == nPlayerId)
            {
                return true;
            }
        }
        return false;
    }

    private void _LeaveTeam()
    {
        m_kTeamInfo = null;
        m_kStage = null;
        m_bFinished = false;
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_LeaveTeam);
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_TeamInfo);
    }
    #endregion

    #region Request
    /// <summary>
    /// Asks for the player's room; the answer is the room push.
    /// </summary>
    public void OnReqTeamBattleWarInfo()
    {
        GameEvent kEvent = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_GLOBAL_WAR_ROOM_INFO);
    }

    public void OnReqTeamList()
    {
        GameEvent kEvent = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_GLOBAL_GET_ALL_PREPARING_ROOMS);
    }

    public void OnReqMyInviteList()
    {
        GameEvent kEvent = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_GLOBAL_GET_ALL_INVITE_LIST);
    }

    public void OnReqCreateTeam()
    {
        GameEvent kEvent = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_GLOBAL_CREATE_ROOM);
    }

    public void OnReqJoinTeam(uint nTeamId)
    {
        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)ProtocolType.CS_REQ_GLOBAL_ADD_TO_ROOM, (int)nTeamId);
    }

    /// <summary>
    /// The leader puts a member out of the team.
    /// </summary>
    public void OnReqPickMember(int nPlayerId)
    {
        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)ProtocolType.CS_REQ_GLOBAL_KICKOFF_FROM_ROOM, nPlayerId);
    }

    /// <summary>
    /// The leader hands the lead to a member.
    /// </summary>
    public void OnReqDeliverMaster(int nPlayerId)
    {
        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)ProtocolType.CS_REQ_GLOBAL_CHANGE_MASTER, nPlayerId);
    }

    /// <summary>
    /// Invites the friends with these player ids into the team.
    /// </summary>
    public void OnReqInviteMember(List<int> kPlayerIds)
    {
        if (null == kPlayerIds || kPlayerIds.Count == 0)
        {
            return;
        }
        GameEvent kEvent = new GameEvent();
        kEvent.intparam = new List<int>(kPlayerIds);
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_GLOBAL_INVITE_TO_ROOM);
    }

    /// <summary>
    /// Answers the invitation of the team set by SetTeamId (1 join, 0 refuse).
    /// </summary>
    public void OnReqAnswerInvite(bool bAccept)
    {
        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)ProtocolType.CS_REQ_GLOBAL_ANSWER_TO_ENTER_ROOM, m_nTeamId, bAccept ? 1 : 0);
    }

    public void OnReqLeaveTeam()
    {
        GameEvent kEvent = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_GLOBAL_QUIT_ROOM);
    }

    /// <summary>
    /// The team applies for the battle: it queues for a match.
    /// </summary>
    public void OnReqApply()
    {
        GameEvent kEvent = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_GLOBAL_GO_MATCHING);
    }

    public void OnReqCancelApply()
    {
        GameEvent kEvent = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_GLOBAL_CANCEL_MATCHING);
    }

    public void OnReqFriendList()
    {
        GameEvent kEvent = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_GLOBAL_WAR_CAN_INVITED_FRIENDS);
    }
    #endregion

    #region Receive
    private void OnRecTeamList(int iMsgType, MemoryStream kStream)
    {
        SCGlobalGetAllPreparingRooms kMsg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGlobalGetAllPreparingRooms)) as SCGlobalGetAllPreparingRooms;
        if (null == kMsg)
        {
            return;
        }
        m_kTeamList = kMsg;
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_List);
    }

    private void OnRecMyInviteList(int iMsgType, MemoryStream kStream)
    {
        SCGlobalGetAllInviteList kMsg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGlobalGetAllInviteList)) as SCGlobalGetAllInviteList;
        if (null == kMsg)
        {
            return;
        }
        m_kMyInviteList = kMsg;
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_MyInviteList);
    }

    /// <summary>
    /// A room push that no longer lists the player means the player was put out of it.
    /// </summary>
    private void OnRecTeamInfo(int iMsgType, MemoryStream kStream)
    {
        SCNotifyGlobalRoomInfo kMsg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCNotifyGlobalRoomInfo)) as SCNotifyGlobalRoomInfo;
        if (null == kMsg)
        {
            return;
        }

        bool bWasInTeam = (null != m_kTeamInfo && 0 != m_kTeamInfo.room_id);
        m_kTeamInfo = kMsg;
        m_bFinished = false;
        if (0 == kMsg.room_id || (kMsg.start_match_time == 0 && null != m_kStage))
        {
            m_kStage = null;
        }

        if (0 != kMsg.room_id && !_IsMember(PlayerData.Instance().GetPlayerID()))
        {
            _LeaveTeam();
            return;
        }
        if (bWasInTeam && 0 == kMsg.room_id)
        {
            PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_LeaveTeam);
        }
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_TeamInfo);
    }

    private void OnRecFriendList(int iMsgType, MemoryStream kStream)
    {
        SCGlobalWarCanInvitedFriendList kMsg = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGlobalWarCanInvitedFriendList)) as SCGlobalWarCanInvitedFriendList;
        if (null == kMsg)
        {
            return;
        }
        m_kFriendList = kMsg;
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GuildTeamBattleInviteFriend);
    }

    /// <summary>
    /// The result of a request: the first int, 0 for success. A failure is told through the
    /// operation-error flag; success waits for the room push.
    /// </summary>
    private GameEvent _ReadResult(MemoryStream kStream, out bool bSuccess)
    {
        GameEvent kEvent = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        bSuccess = (null != kEvent && (null == kEvent.intparam || kEvent.intparam.Count == 0 || kEvent.intparam[0] == 0));
        if (!bSuccess)
        {
            PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_OpreationError);
        }
        return kEvent;
    }

    private void OnRecResult(int iMsgType, MemoryStream kStream)
    {
        bool bSuccess;
        _ReadResult(kStream, out bSuccess);
    }

    private void OnRecQuit(int iMsgType, MemoryStream kStream)
    {
        bool bSuccess;
        _ReadResult(kStream, out bSuccess);
        if (bSuccess)
        {
            _LeaveTeam();
        }
    }

    /// <summary>
    /// Sent to the leader as the result of a kick, and to the member put out (the second int is
    /// the player put out).
    /// </summary>
    private void OnRecKickOff(int iMsgType, MemoryStream kStream)
    {
        bool bSuccess;
        GameEvent kEvent = _ReadResult(kStream, out bSuccess);
        if (bSuccess && null != kEvent.intparam && kEvent.intparam.Count > 1
            && (uint)kEvent.intparam[1] == PlayerData.Instance().GetPlayerID())
        {
            _LeaveTeam();
        }
    }

    /// <summary>
    /// The leader gets the result of the invitation; an invited player gets the room id and the
    /// leader's name, and is asked whether to join.
    /// </summary>
    private void OnRecInvite(int iMsgType, MemoryStream kStream)
    {
        GameEvent kEvent = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        if (null == kEvent)
        {
            return;
        }
        if (null != kEvent.strparam && kEvent.strparam.Count > 0 && null != kEvent.intparam && kEvent.intparam.Count > 0)
        {
            ConfirmAskInfo kAsk = new ConfirmAskInfo();
            kAsk.m_nParam1 = kEvent.intparam[0];
            kAsk.m_strNotice = string.Format(ConstString.UI_TeamBattle_Notice05, kEvent.strparam[0], kEvent.intparam[0]);
            kAsk.m_fConfirm = OnInviteConfirm;
            kAsk.m_fRefuse = OnInviteRefuse;
            SYSInfoSystem.Instance().AddConfirmObj(kAsk);
            return;
        }
        if (null != kEvent.intparam && kEvent.intparam.Count > 0 && kEvent.intparam[0] != 0)
        {
            PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_OpreationError);
        }
    }

    private void OnInviteConfirm()
    {
        OnReqAnswerInvite(true);
    }

    private void OnInviteRefuse()
    {
        OnReqAnswerInvite(false);
    }

    /// <summary>
    /// Leaving the queue: a team of several goes back to preparing, a team of one is over.
    /// </summary>
    private void OnRecCancelMatching(int iMsgType, MemoryStream kStream)
    {
        bool bSuccess;
        _ReadResult(kStream, out bSuccess);
        if (!bSuccess)
        {
            return;
        }
        if (_GetMemberCount() > 1)
        {
            PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GuildTeamBattleCancelTeam);
        }
        else
        {
            PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_GuildTeamBattleCancelTeamSingle);
        }
    }
    #endregion
}
