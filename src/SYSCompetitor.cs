/*
 * Tracks the player's state in a competitor mode whose messages are named WorldCup: point total,
 * current stage, the newest battle records and the team roster. Dispatcher events and server
 * messages registered in Init update the fields. UI code reads them through the getters and sends
 * requests through the Req and OnReq methods. Battle records are merged incrementally using
 * m_iMaxBattleIndex, and m_iCompetitorDirtyFlag is bumped so readers can tell the list changed.
 * Team replies replace m_kCompetitorTeamInfo as a whole, and the member, roster and own-team
 * queries are all derived from that one object.
 */
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;
using ProtoBuf;
using System.IO;
using System.Text.RegularExpressions;

public class SYSCompetitor : Singleton<SYSCompetitor>
{
    /// <summary>
    /// Set only from the first value of an MN_WorldCup_Aesset event.
    /// </summary>
    public int m_iCompetitotPoint = 0;
    /// <summary>
    /// Highest battle record id merged so far. OnBattleInfo skips anything at or below it, and
    /// ReqBattleInfo sends it with the request.
    /// </summary>
    public uint m_iMaxBattleIndex = 0;
    public int m_iSeasonID = 0;
    /// <summary>
    /// Set by the cancel event. Nothing in this class clears it, so the reader has to reset it.
    /// </summary>
    public bool m_bCancelFind = false;

    /// <summary>
    /// Counter bumped after every OnBattleInfo merge. Readers compare it with a stored copy to
    /// detect a change.
    /// </summary>
    public int m_iCompetitorDirtyFlag = 0;
    public List<CompetitorData> m_kBattleRecordList = new List<CompetitorData>();

    /// <summary>
    /// Last deserialized team reply. It becomes null if a reply fails to deserialize, and every
    /// team getter then returns an empty or null result.
    /// </summary>
    private sanguoprotocol.CompetitorTeamInfo m_kCompetitorTeamInfo = null;
    /// <summary>
    /// When set, Update opens the competitor UI on the first frame the main UI is open, then clears
    /// the flag so it opens only once.
    /// </summary>
    public bool m_bShowUI = false;
    private ECompetitorStage m_eStage = ECompetitorStage.ECOMP_STAGE_WAIT_OPEN;
    /// <summary>
    /// Must run before any competitor traffic arrives: it binds the three dispatcher events and the
    /// two server messages to this instance's handlers.
    /// </summary>
    public void Init()
    {
        MessageDispatcher.Instance().RegeditEventFunc((int)MessageName.MN_WorldCup_Aesset, OnEventCompetitorAesset);
        MessageDispatcher.Instance().RegeditEventFunc((int)MessageName.MN_WorldCup_State, OnEventCompetitorState);
        MessageDispatcher.Instance().RegeditEventFunc((int)MessageName.MN_WorldCup_Cancel, OnEventCompetitorCancel);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_COMPETITOR_TEAM_QUERY, this.OnRecCompetitorTeamInfo);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_COMPETITOR_TEAM_CREATE_ERROR, OnRecCreateTeamError);
    }

    private void OnEventCompetitorAesset()
    {
        GameEvent pkData = PlayerData.Instance().GetGameEvent();
        if (null == pkData)
        {
            return;
        }
        // The event must carry at least three ints, even though only the first is read as the
        // point total.
        if (pkData.intparam.Count >= 3)
        {
            m_iCompetitotPoint = pkData.intparam[0];
        }
    }

    public void Update()
    {
        if (m_bShowUI && Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_MAIN))
        {
            Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Competitor);
            m_bShowUI = false;
        }
    }

    private void OnEventCompetitorState()
    {
        GameEvent pkData = PlayerData.Instance().GetGameEvent();
        if (null == pkData)
        {
            return;
        }
        // The stage is the fourth int, so at least four values are required. With fewer, the
        // previous stage is kept.
        if (pkData.intparam.Count > 3)
        {
            m_eStage = (ECompetitorStage)pkData.intparam[3];
        }
    }

    public void OnRankInfo()
    {

    }

    /// <summary>
    /// Merges the battle list from player data into m_kBattleRecordList. Only ids above the current
    /// maximum are appended, and the maximum climbs as the loop goes, so entries are expected in
    /// ascending id order; a smaller id arriving after a larger one is dropped.
    /// </summary>
    public void OnBattleInfo()
    {
        CompetitorInfo pkData = PlayerData.Instance().GetDataObject<CompetitorInfo>(DataTypeIndex.DTI_CompetitorBattleInfo);
        if (null == pkData)
        {
            return;
        }
        for (int i = 0; i < pkData.kCompetitorInfo.Count; i++)
        {
            CompetitorData kData = pkData.kCompetitorInfo[i];
            if (m_iMaxBattleIndex >= kData.id)
            {
                continue;
            }
            m_iMaxBattleIndex = kData.id;

            CompetitorData record = new CompetitorData();
            record = kData;
            m_kBattleRecordList.Add(record);
        }
        // Keeps only the newest 30 records by removing from the front. For example, 35 records
        // lose indexes 0 to 4.
        if (m_kBattleRecordList.Count > 30)
        {
            m_kBattleRecordList.RemoveRange(0, m_kBattleRecordList.Count - 30);
        }

        // Bumped even when nothing new was added, so readers refresh after every call.
        ++m_iCompetitorDirtyFlag;
    }

    public void ReqBattleInfo()
    {
        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)ClientEventType.CET_CompetitorBattleRes, (int)m_iMaxBattleIndex);
    }

    public void ReqRankInfo()
    {
        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)ClientEventType.CET_CompetitorRankRes);
    }

    public void ReqDoBattle()
    {
        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)ClientEventType.CET_CompetitorBattle);
    }

    public void ReqFindTarget()
    {
        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)ClientEventType.CET_CompetitorFindTarget);
    }

    public void ReqCancelFindTarget()
    {
        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)ClientEventType.CET_CompetitorCancel);
    }

    /// <summary>
    /// Maps the stage to a notice string. ECOMP_STAGE_WAIT_OPEN and any stage not listed fall
    /// through to Notice03.
    /// </summary>
    public string GetSuperPVPString()
    {
        switch (m_eStage)
        {
            case ECompetitorStage.ECOMP_STAGE_OPENED:
                return ConstString.UI_WorldCup_Notice01;
            case ECompetitorStage.ECOMP_STAGE_CUPTEAM:
                return ConstString.UI_WorldCup_Notice02;
            case ECompetitorStage.ECOMP_STAGE_WAIT_BUILD_TEAM:
                return ConstString.UI_WorldCup_Notice04;
            case ECompetitorStage.ECOMP_STAGE_WAIT_CUPTEAM:
                return ConstString.UI_WorldCup_Notice06;
            case ECompetitorStage.ECOMP_STAGE_BUILD_TEAM:
                return ConstString.UI_WorldCup_Notice05;
            default:
                return ConstString.UI_WorldCup_Notice03;
        }
    }

    /// <summary>
    /// True only in ECOMP_STAGE_OPENED and ECOMP_STAGE_CUPTEAM. Every other stage counts as not
    /// fighting.
    /// </summary>
    public bool IsWorldCupFight()
    {
        switch (m_eStage)
        {
            case ECompetitorStage.ECOMP_STAGE_OPENED:
            case ECompetitorStage.ECOMP_STAGE_CUPTEAM:
                return true;
        }
        return false;
    }

    public ECompetitorStage GetWorldCupStage()
    {
        return m_eStage;
    }

    public void OnEventCompetitorCancel()
    {
        m_bCancelFind = true;
    }

    /// <summary>
    /// /////////////////////////////战队///////////////////////////////////////////////
    /// </summary>
    public void OnReqCompetitorTeamInfo()
    {
        // The query needs no parameters, so an empty GameEvent is sent. Create, leave and join all
        // register the same SC_COMPETITOR_TEAM_QUERY reply with the wait system, because each of
        // them is answered with a fresh team list.
        GameEvent gameEvent = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(gameEvent, ProtocolType.CS_COMPETITOR_TEAM_QUERY);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)ProtocolType.SC_COMPETITOR_TEAM_QUERY);
    }

    private void OnRecCompetitorTeamInfo(int iMsgType, MemoryStream kStream)
    {
        // The stored team info is replaced before the null check, so a failed deserialize clears
        // the previous roster.
        m_kCompetitorTeamInfo = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(sanguoprotocol.CompetitorTeamInfo)) as sanguoprotocol.CompetitorTeamInfo;
        if (null == m_kCompetitorTeamInfo)
        {
            return;
        }
        // Replies to an explicit query open the team screen. Any other reply only broadcasts
        // MN_WorldCup_TeamInfo, so screens that are already open can refresh.
        if (m_kCompetitorTeamInfo.fromQuery)
        {
            Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_WorldCup_Team);
        }
        else
        {
            MessageHelper.Broadcast(MessageName.MN_WorldCup_TeamInfo);
        }
    }

    public sanguoprotocol.CompetitorTeamInfo GetCompetitorTeamInfo()
    {
        return m_kCompetitorTeamInfo;
    }

    /// <summary>
    /// Collects player ids: team members first, then free members. Duplicates are not removed, and
    /// the result is an empty list when no team info is stored.
    /// </summary>
    public List<int> GetCompetitorMemberId()
    {
        List<int> idList = new List<int>();
        if (null != m_kCompetitorTeamInfo && null != m_kCompetitorTeamInfo.teamList)
        {
            for (int i = 0; i < m_kCompetitorTeamInfo.teamList.Count; ++i)
            {
                for (int j = 0; j < m_kCompetitorTeamInfo.teamList[i].members.Count; ++j)
                {
                    idList.Add(m_kCompetitorTeamInfo.teamList[i].members[j].playerID);
                }
            }
        }
        if (null != m_kCompetitorTeamInfo && null != m_kCompetitorTeamInfo.freeMembers)
        {
            for (int i = 0; i < m_kCompetitorTeamInfo.freeMembers.Count; ++i)
            {
                idList.Add(m_kCompetitorTeamInfo.freeMembers[i].playerID);
            }
        }
        return idList;
    }

    public List<WorldCupMember> GetCompetitorMember()
    {
        List<WorldCupMember> kList = new List<WorldCupMember>();
        if (null != m_kCompetitorTeamInfo && null != m_kCompetitorTeamInfo.teamList)
        {
            for (int i = 0; i < m_kCompetitorTeamInfo.teamList.Count; ++i)
            {
                for (int j = 0; j < m_kCompetitorTeamInfo.teamList[i].members.Count; ++j)
                {
                    WorldCupMember worldCupMember = new WorldCupMember();
                    worldCupMember.name = m_kCompetitorTeamInfo.teamList[i].members[j].playerName;
                    worldCupMember.rank = m_kCompetitorTeamInfo.teamList[i].members[j].memberRank;
                    // Team members and free members get different colour-tagged state labels. Each
                    // tag is closed by "[-]" so the colour does not spill into later text.
                    worldCupMember.state = "[73ff72]" + ConstString.UI_WorldCup_Notice24 + "[-]";
                    kList.Add(worldCupMember);
                }
            }
        }
        if (null != m_kCompetitorTeamInfo && null != m_kCompetitorTeamInfo.freeMembers)
        {
            for (int i = 0; i < m_kCompetitorTeamInfo.freeMembers.Count; ++i)
            {
                WorldCupMember worldCupMember = new WorldCupMember();
                worldCupMember.name = m_kCompetitorTeamInfo.freeMembers[i].playerName;
                worldCupMember.rank = m_kCompetitorTeamInfo.freeMembers[i].memberRank;
                worldCupMember.state = "[f64848]" + ConstString.UI_WorldCup_Notice25 + "[-]";
                kList.Add(worldCupMember);
            }
        }

        // The combined list is sorted by ascending rank, with free and team members mixed
        // together.
        SortListByRank(kList);
        return kList;
    }

    public CompetitorTeam GetMyCompetitorTeam()
    {
        CompetitorTeam myTeam = null;
        if (null == m_kCompetitorTeamInfo || null == m_kCompetitorTeamInfo.teamList)
        {
            return myTeam;
        }
        for (int i = 0; i < m_kCompetitorTeamInfo.teamList.Count; i++)
        {
            if (null == m_kCompetitorTeamInfo.teamList[i])
            {
                continue;
            }
            for (int memberIndex = 0; memberIndex < m_kCompetitorTeamInfo.teamList[i].members.Count; memberIndex++)
            {
                // The break leaves only the member loop, and the outer loop keeps going. If the
                // player appears in several teams, the last one found is returned.
                if (m_kCompetitorTeamInfo.teamList[i].members[memberIndex].playerID == PlayerData.Instance().GetPlayerID())
                {
                    myTeam = m_kCompetitorTeamInfo.teamList[i];
                    break;
                }
            }
        }
        return myTeam;
    }

    public void OnReqCompetitorCreateTeam(string strName)
    {
        GameEvent gameEvent = new GameEvent();
        gameEvent.strparam = new List<string>();
        gameEvent.strparam.Add(strName);
        Game.Instance().GetNetMsgSender().Send(gameEvent, ProtocolType.CS_COMPETITOR_TEAM_CREATE);
        // Creating a team uses the same reply id but passes extra timing arguments.
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)ProtocolType.SC_COMPETITOR_TEAM_QUERY, 0.1f, 2f);
    }

    public void OnReqCompetitorLeaveTeam()
    {
        GameEvent gameEvent = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(gameEvent, ProtocolType.CS_COMPETITOR_TEAM_LEAVE);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)ProtocolType.SC_COMPETITOR_TEAM_QUERY);
    }

    public void OnReqCompetitorJoinTeam(int nTeamId)
    {
        GameEvent gameEvent = new GameEvent();
        gameEvent.intparam = new List<int>();
        gameEvent.intparam.Add(nTeamId);
        Game.Instance().GetNetMsgSender().Send(gameEvent, ProtocolType.CS_COMPETITOR_TEAM_JOIN);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)ProtocolType.SC_COMPETITOR_TEAM_QUERY);
    }

    /// <summary>
    /// Returns an error notice for a bad name, or string.Empty when it is valid. strName must not
    /// be null, because Trim is called on it.
    /// </summary>
    public string OnCheckTeamName(string strName)
    {
        // Rejects any whitespace, quotes, ?, |, *, / or brackets inside the trimmed name.
        Regex regex = new Regex(@"[\s\""\'?|*/\[\]]+");
        Match match = regex.Match(strName.Trim());
        if (match.Success)
        {
            return ConstString.UI_WorldCup_Notice14;
        }
        int nMin, nMax;
        // The length limit depends on the client language. English, Thai and Vietnamese allow 1 to
        // 15 characters, and all others allow 1 to 8. For example, a 10-character name fails the
        // default limit but passes in English.
        switch (Singleton<SdkInterface>.Instance().Data.Language)
        {
            case RegionLanguage.English:
            case RegionLanguage.Thailand:
            case RegionLanguage.Vietnam:
                nMin = 1;
                nMax = 15;
                break;
            default:
                nMin = 1;
                nMax = 8;
                break;
        }
        // Length is measured on the untrimmed name, so leading or trailing spaces count toward the
        // limit. An empty name fails here with the min/max message.
        if (strName.Length < nMin || strName.Length > nMax)
        {
            return string.Format(ConstString.UI_WorldCup_Notice15, nMin, nMax);
        }
        if (Singleton<SYSSensitiveWord>.Instance().CheckSensitiveWord(strName))
        {
            return ConstString.UI_WorldCup_Notice14;
        }
        return string.Empty;
    }

    public void OnRecCreateTeamError(int iMsgType, MemoryStream kStream)
    {
        // The message body is not read: any create-team error shows the same notice.
        SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_WorldCup_Notice16);
    }

    public bool CheckCompetitorState(ECompetitorStage eType)
    {
        ECompetitorStage eWorld_Stage = GetWorldCupStage();
        if (eWorld_Stage != eType)
        {
            return false;
        }
        return true;
    }

    void SortListByRank(List<WorldCupMember> kList)
    {
        kList.Sort(CompareZhanliFunc);
    }

    /// <summary>
    /// Null entries are handled before ranks are read. Otherwise the rank difference gives
    /// ascending order: ranks 3 and 7 give -4, so rank 3 sorts first.
    /// </summary>
    int CompareZhanliFunc(WorldCupMember m1, WorldCupMember m2)
    {
        if (m1 == null && m2 != null)
        {
            return 0;
        }
        else if (m1 == null)
        {
            return -1;
        }
        else if (m2 == null)
        {
            return 1;
        }
        int nFirst = m1.rank;
        int nSecond = m2.rank;
        return nFirst - nSecond;
    }
}
