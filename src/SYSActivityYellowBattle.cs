/*
 * Client side of a timed battle activity. InitEx loads four NPC zhanli thresholds and the notice
 * templates from CSV, then registers handlers for four server messages. While the activity UI is
 * marked open and the activity zhanli is positive, Update polls the server for player, activity,
 * notice and guild data on separate timers. Each receive handler deserializes its payload,
 * rebuilds its part of the cached state and increments m_nDirtyFlag so the UI can tell something
 * changed. UI code reads the cache through the getters and sends join, fight, buy and drop
 * requests, all of which go out as CS_ACTIVITY_EVENT with the activity ID first.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ProtoBuf;
using sanguoprotocol;
using UnityEngine;

public class SYSActivityYellowBattle : SYSAcivityBase
{
    // -- error
    public const int Max_Fatigue = 100;

    // -- csv special value
    public const int CSVSpecialLevelBase = 10000;

    /// <summary>
    /// Polling periods in seconds: player data every 5, activity and notice data every 10, and
    /// guild ranking every 30.
    /// </summary>
    private const float m_fUpdatePlayerDataPeriod = 5.0f;
    private const float m_fUpdateActivityDataPeriod = 10.0f;
    private const float m_fUpdateNoticeDataPeriod = 10.0f;
    private const float m_fUpdateGuildPeriord = 30.0f;

    private const int Special_Enemy_Count = 4;

    // -- server data
    private long m_nActivityZhanli;
    /// <summary>
    /// Current battle level and zhanli level from the last accepted YBMT_Level event;
    /// ClearBattleInfo resets both.
    /// </summary>
    private int m_nBattleLevel = 0;
    private int m_nZhanliLevel = 0;

    // -- update time
    float m_fUpdatePlayerData = m_fUpdatePlayerDataPeriod;
    /// <summary>
    /// Timers start at their full period, so the first polling frame sends every request at once.
    /// </summary>
    float m_fUpdateActivityData = m_fUpdateActivityDataPeriod;
    float m_fUpdateNoticeData = m_fUpdateNoticeDataPeriod;
    float m_fUpdateGuild = m_fUpdateGuildPeriord;

    // -- update version control
    float m_fLastTime;

    /// <summary>
    /// Last versions received, sent back with each poll; both start at -1 before any payload
    /// arrives.
    /// </summary>
    int m_nActivityDataVersion = -1;
    int m_nNoticeDataVersion = -1;
    /// <summary>
    /// Incremented by every accepted payload so UI can redraw when the value differs from its
    /// cached copy.
    /// </summary>
    int m_nDirtyFlag = -1;

    // -- csv npc zhanli
    long[] m_arrCSVNPCZhanli = new long[Special_Enemy_Count];

    // -- data control
    bool m_bUIOpen = false;

    /// <summary>
    /// Becomes true after the first activity payload, so NPCs already open at that point are not
    /// prompted.
    /// </summary>
    bool m_bInit = false;

    /// <summary>
    /// Per-NPC open flags and pending-prompt flags, indexed by NPC enum value minus one.
    /// </summary>
    bool[] m_bNpcOpen = new bool[Special_Enemy_Count];
    bool[] m_bPromptNpcOpen = new bool[Special_Enemy_Count];

    /// <summary>
    /// m_bResting follows the server's remaining rest time; m_bShowRest is raised once when a rest
    /// starts and stays up until ResetShowRest.
    /// </summary>
    bool m_bResting = false;
    bool m_bShowRest = false;

    // -- add fatigue
    int m_nGainFatigue = 0;

    // -- first enter
    bool m_bFirstEnter = true;

    // -- show ui yellowbattle
    bool m_bShowUIYellowBattle = false;

    // -- player data
    YellowBattlePlayerInfo m_PlayerInfo = new YellowBattlePlayerInfo();

    // -- rank data
    Dictionary<int, RewardPlayerInfo> m_dRewardPlayers = new Dictionary<int, RewardPlayerInfo>();
    Dictionary<int, RewardPlayerInfo> m_dRewardGuild = new Dictionary<int, RewardPlayerInfo>();

    // -- notice data
    List<string> m_lNotice = new List<string>();
    /// <summary>
    /// Notice templates keyed by the CSV nParam value, which server notices carry as nZhanli.
    /// </summary>
    Dictionary<int, string> m_dCSVNotice = new Dictionary<int, string>();

    // -- myguild data
    RewardGuildInfo m_kMyGuildInfo = new RewardGuildInfo();

    // -- server data
    SCYellowBattlePlayerInfo m_kSCYellowBattlePlayerInfo = new SCYellowBattlePlayerInfo();
    SCYellowBattleActivityInfo m_kSCYellowBattleActivityInfo = new SCYellowBattleActivityInfo();
    SCYellowBattleNotices m_kSCYellowBattleNotices = new SCYellowBattleNotices();
    SCGuildHuangjinRankingInfo m_kGuildInfo = new SCGuildHuangjinRankingInfo();

    public SYSActivityYellowBattle()
    { 
    }

    public override bool InitEx(CSVActivity.Item rItem)
    {
        if (!InitCSV())
        {
            return false;
        }

        // The four handlers fill the cache below, and they are registered only if the CSV loads.
        MessageDispatcher.GameMsgFunc pHandler = RecieveActivityData;
        MessageDispatcher.Instance().RegeditMsgFunc((int)ServerMsgType.SMT_ACTIVITY_YELLOWBATTLE_SCYELLOWBATTLEACTIVITYINFO, pHandler);

        pHandler = RecievePlayerData;
        MessageDispatcher.Instance().RegeditMsgFunc((int)ServerMsgType.SMT_ACTIVITY_YELLOWBATTLE_SCYELLOWBATTLEPLAYERINFO, pHandler);

        pHandler = RecieveNotices;
        MessageDispatcher.Instance().RegeditMsgFunc((int)ServerMsgType.SMT_ACTIVITY_YELLOWBATTLE_SCYELLOWBATTLENOTICE, pHandler);

        pHandler = RecieveGuildInfo;
        MessageDispatcher.Instance().RegeditMsgFunc((int)ServerMsgType.SMT_GUILD_HUANGJINRANKING, pHandler);

        for (int i = 0; i < Special_Enemy_Count; ++i)
        {
            m_bPromptNpcOpen[i] = false;
        }

        return true;
    }

    bool InitCSV()
    {
        long nZhanli = 0;
        // The DONGZHUO row must exist and parse, though its value is not stored.
        CSVYellowBattleNPCOpen.Item pBase = CSVYellowBattleNPCOpen.Instance().GetItem((int)EActivityYellowBattleNPC.EYBN_DONGZHUO);
        if (pBase == null)
        {
            return false;
        }

        if (!Int64.TryParse(pBase.strZhanli, out nZhanli))
        {
            return false;
        }

        // Rows LV_BU through ZHAOYUN fill thresholds at index enum value minus one, the same index
        // IsNpcOpen uses; any missing or non-numeric row fails the whole init.
        for (int i = (int)EActivityYellowBattleNPC.EYBN_LV_BU; i <= (int)EActivityYellowBattleNPC.EYBN_ZHAOYUN; ++i)
        {
            pBase = CSVYellowBattleNPCOpen.Instance().GetItem(i);
            if (pBase == null)
            {
                return false;
            }

            if (!Int64.TryParse(pBase.strZhanli, out nZhanli))
            {
                return false;
            }

            m_arrCSVNPCZhanli[i - 1] = nZhanli;
        }

        int nId = 1;
        // Notice rows are read from ID 1 upward until the first missing ID; if two rows share an
        // nParam, the first one is kept.
        while(true)
        {
            CSVYellowBattleNotice.Item pItem = CSVYellowBattleNotice.Instance().GetItem(nId);
            if (pItem == null)
            {
                break;
            }

            if (!m_dCSVNotice.ContainsKey(pItem.nParam))
            {
                m_dCSVNotice.Add(pItem.nParam, pItem.strText);
            }

            ++nId;
        }

        return true;
    }

    public override void OnAcivityEvent(GameEvent kGameEvent)
    {
        if (kGameEvent == null)
        {
            return;
        }

        if (kGameEvent.intparam.Count < 2)
        {
            Debug.LogError("Activity RichCard GameEvent param not enough. server error");
            return;
        }

        // -- YELLOW_BATTLE_STATE
        EActivityYellowBattleMsgType eMsgType = (EActivityYellowBattleMsgType)kGameEvent.intparam[1];
        switch (eMsgType)
        {
            case EActivityYellowBattleMsgType.YBMT_Level:
                {
                    // Needs at least four parameters. A -1 in slot 2 shows the not-enough notice
                    // and leaves the stored levels unchanged.
                    if (kGameEvent.intparam.Count > 3)
                    {
                        if (kGameEvent.intparam[2] == -1)
                        {
                            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.MilitaryOrdersNotEnough);
                            return;
                        }

                        m_nBattleLevel = kGameEvent.intparam[2];
                        m_nZhanliLevel = kGameEvent.intparam[3];
                    }
                    break;
                }
            case EActivityYellowBattleMsgType.YBMT_Fatigue:
                {
                    // A zero gain leaves the previous value in place until ResettGainFatigue
                    // clears it.
                    if (kGameEvent.intparam.Count > 2)
                    {
                        // 剔除掉部分客户端添加疲劳（买一送一）
                        if (kGameEvent.intparam[2] != 0)
                        {
                            m_nGainFatigue = kGameEvent.intparam[2];
                        }
                    }
                    break;
                }
            case EActivityYellowBattleMsgType.YBMT_Buy:
                {
                    if (kGameEvent.intparam.Count > 2)
                    {
                        // result = 0,购买成功;result=1，功能未开启;result=2，货币不足
                        if (kGameEvent.intparam[2] != 0)
                        {
                            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.BuyFail);
                        }
                        else
                        {
                            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.BuySuccess);
                        }
                    }
                    break;
                }
            default:
                break;
        }
    }
    
    public override bool JoinIn()
    {
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Activity_YellowBattle);

        return true;
    }

    public override void Update()
    {
        // A pending show request waits until the main UI is open, then opens the activity UI once
        // and clears itself.
        if (m_bShowUIYellowBattle && Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_MAIN))
        {
            Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Activity_YellowBattle);
            m_bShowUIYellowBattle = false;
        }

        // No polling happens while the UI is closed or before a positive activity zhanli has been
        // received.
        if (!m_bUIOpen)
        {
            return;
        }

        // -- you shall not pass
        if (m_nActivityZhanli <= 0)
        {
            return;
        }

        // -- update data
        UpdatePlayerData();
        UpdateActivityData();
        UpdateNoticeData();
        UpdateGuildInfo();

        // m_fLastTime advances only on polling frames, so the first polling frame after a pause
        // adds the whole gap to every timer and any elapsed timer fires at once.
        m_fLastTime = Time.time;
    }

    // -- message send
    void SendUpdateActivityDataReq(int nVersion)
    {
        SendActivityReq(EActivityYellowBattleMsgType.YBMT_Baseinfo, nVersion);
    }

    void SendUpdateNoticeDataReq(int nVersion)
    {
        SendActivityReq(EActivityYellowBattleMsgType.YBMT_Notice, nVersion);
    }

    public void SendUpdatePlayerDataReq()
    {
        SendActivityReq(EActivityYellowBattleMsgType.YBMT_Playerinfo);
    }

    void SendRestOverReq()
    {
        SendActivityReq(EActivityYellowBattleMsgType.YBMT_Fatigue);
    }

    // -- guild
    void SendGuildReq()
    {
        // The guild ranking request carries no int parameters, only the event type.
        GameEvent kGameEvent = new GameEvent();
        kGameEvent.eventtype = (int)ServerMsgType.SMT_ACTIVITY;
        Game.Instance().GetNetMsgSender().Send(kGameEvent, ProtocolType.CS_REQ_GUILD_HUANGJIN_RANKING);
    }

    /// <summary>
    /// Payload is [activity ID, message type, parameter]. A parameter of 0 is treated as absent and
    /// replaced by m_nBattleLevel; for example, SendJoinReq(2) sends [id, YBMT_Level, 2] and
    /// SendBuyReq sends the current battle level.
    /// </summary>
    void SendActivityReq(EActivityYellowBattleMsgType eMsg, int nParam = 0)
    {
        GameEvent kGameEvent = new GameEvent();
        kGameEvent.intparam = new List<int>();
        kGameEvent.intparam.Add(m_iAcivityID);
        kGameEvent.intparam.Add((int)eMsg);
        if (nParam != 0)
        {
            kGameEvent.intparam.Add(nParam);           
        }
        else
        {
            kGameEvent.intparam.Add(m_nBattleLevel);
        }

        Game.Instance().GetNetMsgSender().Send(kGameEvent, ProtocolType.CS_ACTIVITY_EVENT);
    }

    // -- update control
    void UpdatePlayerData()
    {
        // Time since the last polling frame is added; once 5 s is reached, the timer resets to 0
        // and one request goes out, and any time beyond the period is dropped.
        m_fUpdatePlayerData += Time.time - m_fLastTime;

        if (m_fUpdatePlayerData < m_fUpdatePlayerDataPeriod)
        {
            return;
        }

        m_fUpdatePlayerData = 0.0f;

        SendUpdatePlayerDataReq();
    }

    void UpdateActivityData()
    {
        m_fUpdateActivityData += Time.time - m_fLastTime;

        if (m_fUpdateActivityData < m_fUpdateActivityDataPeriod)
        {
            return;
        }

        m_fUpdateActivityData = 0.0f;

        SendUpdateActivityDataReq(m_nActivityDataVersion);
    }

    void UpdateNoticeData()
    {
        m_fUpdateNoticeData += Time.time - m_fLastTime;

        if (m_fUpdateNoticeData < m_fUpdateNoticeDataPeriod)
        {
            return;
        }

        m_fUpdateNoticeData = 0.0f;

        SendUpdateNoticeDataReq(m_nNoticeDataVersion);
    }

    void UpdateGuildInfo()
    {
        m_fUpdateGuild += Time.time - m_fLastTime;

        if (m_fUpdateGuild < m_fUpdateGuildPeriord)
        {
            return;
        }

        m_fUpdateGuild = 0.0f;

        SendGuildReq();
    }

    void RecieveGuildInfo(int iMsgType, MemoryStream kStream)
    {
        // The field is replaced before the null check, so a failed parse leaves it null while the
        // cached rankings stay as they were.
        m_kGuildInfo = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCGuildHuangjinRankingInfo)) as SCGuildHuangjinRankingInfo;

        if (m_kGuildInfo == null)
        {
            return;
        }

        m_nDirtyFlag += 1;

        m_dRewardGuild.Clear();

        // Rankings are keyed by rank, and for a repeated rank the first node wins.
        if (m_kGuildInfo.rankings != null)
        {
            foreach (GuildHuangjinRankingNode ranking in m_kGuildInfo.rankings)
            {
                if (!m_dRewardGuild.ContainsKey((int)ranking.ranking))
                {
                    RewardPlayerInfo info = new RewardPlayerInfo();
                    info.m_sName = ranking.name;
                    info.m_nKilledWarriors = (int)ranking.huangjin_total_killed;

                    m_dRewardGuild.Add((int)ranking.ranking, info);
                }
            }
        }

        // The player's own guild summary is copied from self_guild_info on every payload.
        m_kMyGuildInfo.rank = (int)m_kGuildInfo.self_guild_info.ranking;
        m_kMyGuildInfo.m_sName = m_kGuildInfo.self_guild_info.name;
        m_kMyGuildInfo.m_nKilledWarriors = (int)m_kGuildInfo.self_guild_info.huangjin_total_killed;
        m_kMyGuildInfo.m_nJoinCount = (int)m_kGuildInfo.self_guild_info.huangjin_member_count;
    }

    void RecieveActivityData(int iMsgType, MemoryStream kStream)
    {
        m_kSCYellowBattleActivityInfo = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCYellowBattleActivityInfo)) as SCYellowBattleActivityInfo;

        // Payloads without player records are dropped before the dirty flag moves, although the
        // raw field has already been replaced.
        if (m_kSCYellowBattleActivityInfo == null || m_kSCYellowBattleActivityInfo.playerRecord == null || m_kSCYellowBattleActivityInfo.playerRecord.Count == 0)
        {
            return;
        }

        m_nDirtyFlag += 1;

        m_dRewardPlayers.Clear();

        m_nActivityZhanli = m_kSCYellowBattleActivityInfo.nZhanli;
        m_nActivityDataVersion = m_kSCYellowBattleActivityInfo.nVersion;

        foreach (SCYellowBattlePlayerRecord playerRecord in m_kSCYellowBattleActivityInfo.playerRecord)
        {
            if (m_dRewardPlayers.ContainsKey(playerRecord.nRank))
            {
                continue;
            }
            else
            {
                RewardPlayerInfo info = new RewardPlayerInfo();
                info.m_sName = playerRecord.sName;
                info.m_nKilledWarriors = playerRecord.nKilledWarriors;

                m_dRewardPlayers.Add(playerRecord.nRank, info);
            }
        }

        // NPC i opens once its CSV zhanli exceeds the activity zhanli; for example, thresholds
        // 2000 and 1000 with activity zhanli 1500 open the first NPC but not the second. Open
        // flags are never cleared here.
        for (int i = 0; i < Special_Enemy_Count; i++)
        {
            // -- check npc
            if (m_arrCSVNPCZhanli[i] > m_nActivityZhanli)
            {
                // A prompt is raised only for an NPC that opens after the first payload.
                if (m_bInit && (!m_bNpcOpen[i]))
                {
                    m_bPromptNpcOpen[i] = true;
                }

                m_bNpcOpen[i] = true;
            }
        }

        if (!m_bInit)
        {
            m_bInit = true;
        }

        // A non-positive activity zhanli triggers an immediate guild ranking request, since Update
        // stops polling in that case.
        if (m_nActivityZhanli <= 0)
        {
            SendGuildReq();
        }
    }

    void RecievePlayerData(int iMsgType, MemoryStream kStream)
    {
        m_kSCYellowBattlePlayerInfo = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCYellowBattlePlayerInfo)) as SCYellowBattlePlayerInfo;

        if (m_kSCYellowBattlePlayerInfo == null)
        {
            return;
        }

        m_nDirtyFlag += 1;

        // 剩余休息时间
        if (m_kSCYellowBattlePlayerInfo.nLeftTime == 0)
        {
            m_bResting = false;
        }
        else if (!m_bResting)
        {
            m_bResting = true;
            m_bShowRest = true;
        }

        // 疲劳
        m_PlayerInfo.m_nFatigue = m_kSCYellowBattlePlayerInfo.nFatigue;

        // 击杀
        m_PlayerInfo.m_nKillWarriors = m_kSCYellowBattlePlayerInfo.nKilledWarriors;

        m_PlayerInfo.m_nLeftRestTime = m_kSCYellowBattlePlayerInfo.nLeftTime;
    }

    void RecieveNotices(int iMsgType, MemoryStream kStream)
    {
        m_kSCYellowBattleNotices = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCYellowBattleNotices)) as SCYellowBattleNotices;

        if (m_kSCYellowBattleNotices == null || m_kSCYellowBattleNotices.kNotice == null || m_kSCYellowBattleNotices.kNotice.Count == 0)
        {
            return;
        }

        m_nDirtyFlag += 1;

        // The notice queue is replaced, not appended to.
        m_lNotice.Clear();

        m_nNoticeDataVersion = m_kSCYellowBattleNotices.nVersion;

        for (int i = 0; i < m_kSCYellowBattleNotices.kNotice.Count; ++i)
        {
            int nZhanli = m_kSCYellowBattleNotices.kNotice[i].nZhanli;
            string sName = m_kSCYellowBattleNotices.kNotice[i].sName;

            // Each notice's nZhanli selects a template and the name fills its {0}; notices without
            // a template are skipped.
            if (m_dCSVNotice.ContainsKey(nZhanli))
            {
                string sMsg = string.Format(m_dCSVNotice[nZhanli], sName);
                m_lNotice.Add(sMsg);
            }
        }
    }

    public void SetUIOpen(bool bOpen)
    {
        if (bOpen != m_bUIOpen)
        {
            m_bUIOpen = bOpen;
        }
    }

    // -- get
    public int GetDrityFlag()
    {
        return m_nDirtyFlag;
    }

    public int GetBattleLevel()
    {
        return m_nBattleLevel;
    }

    public int GetZhanliLevel()
    {
        return m_nZhanliLevel;
    }

    public YellowBattlePlayerInfo GetPlayerInfo()
    {
        return m_PlayerInfo;
    }

    public RewardGuildInfo GetGuildInfo()
    {
        return m_kMyGuildInfo;
    }

    /// <summary>
    /// Returns the live dictionary, which the next activity payload clears and refills; compare
    /// GetDrityFlag to spot changes.
    /// </summary>
    public Dictionary<int, RewardPlayerInfo> GetRankPlayers()
    {
        return m_dRewardPlayers;
    }

    public Dictionary<int, RewardPlayerInfo> GetRankGuilds()
    {
        return m_dRewardGuild;
    }

    public long GetActivityZhanli()
    {
        return m_nActivityZhanli;
    }

    /// <summary>
    /// Returns the front of the notice queue, or empty when the queue is empty; RemoveNoticeFront
    /// pops it.
    /// </summary>
    public string GetNoticeFront()
    {
        string sMsg = string.Empty;
        if (m_lNotice.Count > 0)
        {
            sMsg = m_lNotice[0];
        }

        return sMsg;
    }

    public void RemoveNoticeFront()
    {
        if (m_lNotice.Count > 0)
        {
            m_lNotice.RemoveAt(0);
        }        
    }

    // -- send
    public void SendJoinReq(int nArea)
    {
        // Resting blocks joining and shows a notice. Only areas 1 to 3 are sent, and other values
        // are silently ignored.
        if (m_bResting)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.FatigueOut);
            return;
        }

        // -- 都不对直接退出
        if (m_nActivityZhanli <= 0)
        {
            return;
        }

        if (nArea > 0 && nArea < 4)
        {
            SendActivityReq(EActivityYellowBattleMsgType.YBMT_Level, nArea);
        }
    }

    public void SendFightReq()
    {
        // -- 都不对直接退出
        if (m_nActivityZhanli <= 0)
        {
            return;
        }

        SendActivityReq(EActivityYellowBattleMsgType.YBMT_Fight, m_nBattleLevel);
    }

    public void SendBuyReq()
    {
        if (m_nActivityZhanli <= 0)
        {
            return;
        }

        SendActivityReq(EActivityYellowBattleMsgType.YBMT_Buy);
    }

    public void SendDropReq()
    {
        if (m_nActivityZhanli <= 0)
        {
            return;
        }

        SendActivityReq(EActivityYellowBattleMsgType.YBMT_Drop);
    }

    public bool IsResting()
    {
        return m_bResting;
    }

    public bool GetShowRest()
    {
        return m_bShowRest;
    }

    public void ResetShowRest()
    {
        m_bShowRest = false;
    }

    public bool IsNpcOpen(EActivityYellowBattleNPC eNPC)
    {
        // NPC values outside the range from None (exclusive) to ZHAOYUN (inclusive) return false
        // instead of indexing the arrays.
        if (eNPC <= EActivityYellowBattleNPC.EYBN_None || eNPC > EActivityYellowBattleNPC.EYBN_ZHAOYUN)
        {
            return false;
        }

        return m_bNpcOpen[(int)eNPC - 1];
    }

    public bool IsNpcPrompt(EActivityYellowBattleNPC eNPC)
    {
        if (eNPC <= EActivityYellowBattleNPC.EYBN_None || eNPC > EActivityYellowBattleNPC.EYBN_ZHAOYUN)
        {
            return false;
        }

        return m_bPromptNpcOpen[(int)eNPC - 1];
    }

    public void SetNpcPromptOver()
    {
        // Clears every pending prompt at once.
        for (int i = 0; i < Special_Enemy_Count; ++i)
        {
            m_bPromptNpcOpen[i] = false;
        }
    }

    public void ClearBattleInfo()
    {
        m_nBattleLevel = 0;
        m_nZhanliLevel = 0;
    }

    public int GetGainFatigue()
    {
        return m_nGainFatigue;
    }

    public void ResettGainFatigue()
    {
        m_nGainFatigue = 0;
    }

    public void SetInYellowBattle(bool bIn)
    {
        // Only raises the request; Update opens the UI once the main UI is showing.
        m_bShowUIYellowBattle = bIn;
    }

    public bool GetFirstEnter()
    {
        return m_bFirstEnter;
    }

    public void SetFirstEnter(bool bFirst)
    {
        m_bFirstEnter = bFirst;
    }
}
