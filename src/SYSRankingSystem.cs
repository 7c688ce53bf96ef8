/*
 * Keeps a client-side cache of server leaderboards in m_TopList, keyed by rank type id, and turns
 * those and other game data into display rows, titles and reward text. Init wires OnRecieveTopList
 * to network message 871. That handler rebuilds the cached entry only when the reply is flagged as
 * changed, and after every reply it may show the combat notice and broadcasts MN_Get_RankData.
 * Update runs CheckLoginTime, which requests list 100 every 1800 units of server time once
 * SetLoginStartTime has given a nonzero start. GetRankItems builds rows from the cache for some
 * types and from arena or guild data for others.
 */
using System;
using System.Collections.Generic;
using sanguoprotocol;

/// <summary>
/// 全服排行榜系统
/// </summary>
public class SYSRankingSystem : Singleton<SYSRankingSystem>
{
    /// <summary>
    /// Caps how many leading rows ShowRankNotice writes into the scrolling notice.
    /// </summary>
    private const Int32 Max_Show_Count = 10;

    #region Ranking
    /// <summary>
    /// Top list ids as the server numbers them (the same numbers as ERankType).
    /// </summary>
    public enum TopListType
    {
        /// <summary>
        /// The same literal 100 is used by CheckLoginTime, GetRankName, GetRankTitle and
        /// GetRankByID.
        /// </summary>
        TLT_COMBAT = 100,   // 全服战力排行榜
    }

    /// <summary>
    /// One display row. What param1, param2 and param3 hold depends on the list: cached lists get
    /// the server param1 and score, arena rows get a level label and last week's rank, and guild
    /// rows get level, "members/max" and win count.
    /// </summary>
    public class TopListItem
    {
        public Int32        playerID;
        public String       playername;
        public Int32        head;
        public Int32        maxZhanli;
        public Int32        rank;
        public String       guildName;
        public Int32        serverId;
        /// <summary>
        /// param3 and serverId are not set by the constructor, so they stay null and 0 unless a
        /// builder fills them; only the guild rows set param3.
        /// </summary>
        public String       param1;
        public String       param2;
        public String       param3;
        //排行奖励数据
        public List<TopRewardData> rewardList;
        public TopListItem()
        {
            playerID = 0;
            playername = String.Empty;
            head = 0;
            maxZhanli = 0;
            rank = 0;
            guildName = String.Empty;
            param1 = String.Empty;
            param2 = String.Empty;
            rewardList = new List<TopRewardData>();
        }
    }

    /// <summary>
    /// A single reward line. nParam1 is only filled for goods type 1, where it is passed on to
    /// GetResourceName as the resource parameter.
    /// </summary>
    public class TopRewardData
    {
        //奖励类型
        public Int32 nType;
        //奖励数量
        public Int32 nCount;
        //参数
        public Int32 nParam1;

        public TopRewardData()
        {
            nType = 0;
            nCount = 0;
            nParam1 = 0;
        }
    }

    /// <summary>
    /// Cached state of one server list; updateTime is echoed back by RequestUpdate and resetTime is
    /// only stored and read back.
    /// </summary>
    public class TopListInfo
    {
        public Int32        nRankType;
        public Int32        updateTime;
        public Int32        resetTime;
        public List<TopListItem> rankItems;
        public TopListInfo()
        {
            nRankType = 0;
            updateTime = 0;
            resetTime = 0;
            // Stays null for an entry created by RequestUpdate until the first changed reply
            // arrives, which the readers treat as an empty list.
            rankItems = null;
        }
    }
    
    /// <summary>
    /// Zero means the periodic request is off; otherwise it holds the server time of the last
    /// request or of SetLoginStartTime.
    /// </summary>
    private UInt64          m_nLoginStartTime;
    /// <summary>
    /// Set by CheckLoginTime and cleared by ShowRankNotice, so the notice appears once, on the next
    /// top-list reply of any type.
    /// </summary>
    private Boolean         bWaitForMsg = false;
    /// <summary>
    /// Keyed by rank type id; entries are created on demand and never removed.
    /// </summary>
    private Dictionary<Int32, TopListInfo> m_TopList = new Dictionary<Int32, TopListInfo>();
    /// <summary>
    /// Last deserialized reply; it is overwritten by every message 871 and is only read inside
    /// OnRecieveTopList.
    /// </summary>
    private SCTopList m_kTopListData = new SCTopList();

    /// <summary>
    /// Must run before any top-list reply or broadcast 7005 can be handled, since both are only
    /// routed here after registration.
    /// </summary>
    public void Init()
    {
        MessageDispatcher.Instance().RegeditMsgFunc(871, this.OnRecieveTopList);

        Singleton<SYSBroadcastSystem>.Instance().RegisterParseFunc(7005, OnBroadcastToplistInfo);
    }

    /// <summary>
    /// Formats broadcast 7005: intParam[0] selects a CSVTopList row and strParam[0] fills its
    /// champion title. It returns false with an empty output if either list is null or empty or the
    /// row is missing.
    /// </summary>
    public bool OnBroadcastToplistInfo(int nBroadcastID, List<string> strParam, List<int> intParam, out string strOutput)
    {
        strOutput = string.Empty;

        if (null == strParam || strParam.Count < 1)
        {
            return false;
        }

        if (null == intParam || intParam.Count < 1)
        {
            return false;
        }

        CSVTopList.Item item = CSVTopList.Instance().GetItem(intParam[0]);
        if (null == item)
        {
            return false;
        }

        strOutput = string.Format(item.strChampionTitle, strParam[0]);
        return true;
    }

    /// <summary>
    /// Handles message 871. It replaces the cached list for the reply's rank type when the changed
    /// flag is set, and in every case ends by possibly showing the notice and broadcasting
    /// MN_Get_RankData with that type.
    /// </summary>
    private void OnRecieveTopList(Int32 iMsgType, System.IO.MemoryStream kStream)
    {
        // A failed cast leaves m_kTopListData null, and the method then returns without
        // broadcasting.
        m_kTopListData = ((ProtoBuf.Meta.TypeModel)NetReciever.m_kSerializer).Deserialize(kStream, null, typeof(SCTopList)) as SCTopList;
        if (null == m_kTopListData)
        {
            return;
        }
        Int32 nRankType = m_kTopListData.topCsvID;
        // An unchanged reply leaves the cache as it is, and if the type was never cached no entry
        // is created, but listeners are still notified.
        if (false == m_kTopListData.changed)
        {
            ShowRankNotice();
            MessageHelper.Broadcast(MessageName.MN_Get_RankData, nRankType);
            return;
        }
        if (false == m_TopList.ContainsKey(nRankType))
        {
            m_TopList[nRankType] = new TopListInfo();
        }

        TopListInfo info = m_TopList[nRankType];
        info.nRankType = nRankType;
        info.resetTime = m_kTopListData.nextResetDate;
        info.updateTime = m_kTopListData.updateDate;

        if (null == info.rankItems)
        {
            info.rankItems = new List<TopListItem>();
        }

        // Both branches clear the old rows, so a changed reply with no items leaves an empty list
        // rather than stale rows.
        if (null != m_kTopListData.topItems)
        {
            info.rankItems.Clear();
            for (Int32 i = 0; i < m_kTopListData.topItems.Count; i++)
            {
                TopListItem topItem = new TopListItem();
                SCTopItem kItem = m_kTopListData.topItems[i];
                topItem.rank = kItem.rank;
                topItem.playername = kItem.playername;
                topItem.maxZhanli = kItem.maxZhanli;
                topItem.head = kItem.avatarID;
                topItem.playerID = kItem.playerID;
                topItem.param1 = kItem.param1.ToString();
                topItem.param2 = kItem.score.ToString();
                topItem.guildName = kItem.guildName;
                // Rewards are looked up by position i in the reply, not by the server's rank
                // value, so position 0 gets the first reward mail.
                topItem.rewardList = GetTopRewardData(nRankType, i);
                topItem.serverId = kItem.serverID;
                info.rankItems.Add(topItem);
            }
        }
        else
        {
            info.rankItems.Clear();
        }


        // The notice runs after the cache update so it can read freshly stored rows when the
        // awaited list is the one just received.
        ShowRankNotice();   
        
        MessageHelper.Broadcast(MessageName.MN_Get_RankData, nRankType);
    }

    /// <summary>
    /// Builds one notice string from the ERT_Zhanli cache: a header, then up to Max_Show_Count rows
    /// formatted with rank, name and combat power. It does nothing unless a timed request set
    /// bWaitForMsg.
    /// </summary>
    private void ShowRankNotice()
    {
        if (bWaitForMsg)
        {
            List<TopListItem> rankItems = GetRankItems(ERankType.ERT_Zhanli);
            String shownotice = ConstString.UI_RankNotice02 + "     ";
            // For example, with 4 cached rows showCount becomes 4; with 25 rows it stays 10.
            Int32 showCount = Max_Show_Count;
            if (rankItems.Count < Max_Show_Count)
            {
                showCount = rankItems.Count;
            }

            for (Int32 i = 0; i < showCount; ++i)
            {

                shownotice += String.Format(ConstString.UI_RankNotice01, rankItems[i].rank, rankItems[i].playername, rankItems[i].maxZhanli);
                shownotice += ("        ");
            }

            Singleton<UIManager>.Instance().ShowNoticeUI(shownotice);

            // Cleared only after showing, so later replies do not repeat the notice until the next
            // timed request.
            bWaitForMsg = false;
        }
    }

    /// <summary>
    /// Returns 0 for a type with no cache entry, and also for one created by RequestUpdate that has
    /// not yet been updated.
    /// </summary>
    public Int32 GetUpdateTime(Int32 nRankType)
    {
        if (m_TopList.ContainsKey(nRankType))
        {
            return m_TopList[nRankType].updateTime;
        }
        return 0;
    }

    public Int32 GetResetTime(Int32 nRankType)
    {
        if (m_TopList.ContainsKey(nRankType))
        {
            return m_TopList[nRankType].resetTime;
        }
        return 0;
    }

    //取得排行榜的名称
    public String GetRankName(Int32 nRankType)
    {
        String strName = String.Empty;
        // Plunder, Consume, 100 and 101 take the name from CSVTopList and fall back to an empty
        // string when the row is missing; Arena and Guild use fixed strings, and any other type
        // yields an empty string.
        switch (nRankType)
        {
            case (Int32)ERankType.ERT_Plunder:
                {
                    CSVTopList.Item item = CSVTopList.Instance().GetItem(nRankType);
                    if (null == item)
                    {
                        return strName;
                    }
                    strName = item.strName;
                }
                break;
            case (Int32)ERankType.ERT_Consume:
                {
                    CSVTopList.Item item = CSVTopList.Instance().GetItem(nRankType);
                    if (null == item)
                    {
                        return strName;
                    }
                    strName = item.strName;
                }
                break;
            case 100:
                {
                    CSVTopList.Item item = CSVTopList.Instance().GetItem(nRankType);
                    if (null == item)
                    {
                        return strName;
                    }
                    strName = item.strName;
                }
                break;
            case 101:
                {
                    CSVTopList.Item item = CSVTopList.Instance().GetItem(nRankType);
                    if (null == item)
                    {
                        return strName;
                    }
                    strName = item.strName;
                }
                break;
            case (Int32)ERankType.ERT_Arena:
                strName = ConstString.UI_RankTitle05;
                break;
            case (Int32)ERankType.ERT_Guild:
                strName = ConstString.UI_RankTitle10;
                break;
            default:
                break;
        }
        return strName;
    }

    //排行榜的标题
    public List<String> GetRankTitle(Int32 nRankType)
    {
        List<String> TitleList = new List<String>();

        // Column headings for the list UI. Types 100 and 101 get four columns and the other listed
        // types five; an unknown type gets an empty list.
        switch (nRankType)
        {
            case 100:
                {
                    TitleList.Add(ConstString.UI_CupTeam_MyRank);
                    TitleList.Add(ConstString.UI_RankTitle01);
                    TitleList.Add(ConstString.UI_RankTitle02);
                    TitleList.Add(ConstString.UI_RankTitle03);
                }
                break;
            case (Int32)ERankType.ERT_Consume:
                {
                    TitleList.Add(ConstString.UI_CupTeam_MyRank);
                    TitleList.Add(ConstString.UI_RankTitle01);
                    TitleList.Add(ConstString.UI_RankTitle02);
                    TitleList.Add(ConstString.UI_RankTitle03);
                    TitleList.Add(ConstString.UI_RankTitle04);
                }
                break;
            case (Int32)ERankType.ERT_Plunder:
                {
                    TitleList.Add(ConstString.UI_CupTeam_MyRank);
                    TitleList.Add(ConstString.UI_RankTitle01);
                    TitleList.Add(ConstString.UI_RankTitle13);
                    TitleList.Add(ConstString.UI_RankTitle14);
                    TitleList.Add(ConstString.UI_RankTitle04);
                }
                break;
            case (Int32)ERankType.ERT_Arena:
                {
                    TitleList.Add(ConstString.UI_CupTeam_MyRank);
                    TitleList.Add(ConstString.UI_RankTitle01);
                    TitleList.Add(ConstString.UI_Arena_RankLevelBar);
                    TitleList.Add(ConstString.UI_RankTitle03);
                    TitleList.Add(ConstString.UI_RankTitle06);
                }
                break;
            case (Int32)ERankType.ERT_Guild:
                {
                    TitleList.Add(ConstString.UI_CupTeam_MyRank);
                    TitleList.Add(ConstString.UI_RankTitle08);
                    TitleList.Add(ConstString.UI_Guild_MemberTitle);
                    TitleList.Add(ConstString.UI_RankTitle09);
                    TitleList.Add(ConstString.UI_RankTitle11);
                }
                break;
            case 101:
                {
                    TitleList.Add(ConstString.UI_CupTeam_MyRank);
                    TitleList.Add(ConstString.UI_RankTitle01);
                    TitleList.Add(ConstString.UI_RankTitle02);
                    // 增加区服
                    TitleList.Add(ConstString.UI_GuildFlag_Text19);
                }
                break;
        }
        return TitleList;
    }

    /// <summary>
    /// Scans the cached rows for the local player's id and returns that row's rank. It returns -1
    /// when the type is not cached, rows are null, or the player is absent.
    /// </summary>
    public Int32 GetMyRank(Int32 nRankType)
    {
        if (false == m_TopList.ContainsKey(nRankType))
        {
            return -1;
        }

        TopListInfo info = m_TopList[nRankType];
        if (null != info.rankItems)
        {
            foreach (TopListItem item in info.rankItems)
            {
                // The first matching row wins; rows are checked in stored order.
                if (item.playerID == (Int64)PlayerData.Instance().GetPlayerID())
                    return item.rank;
            }
        }
        return -1;
    }
    
    //取得排行榜条目
    public List<TopListItem> GetRankItems(ERankType eRankType)
    {
        // The result is a new list. For cached types it holds the same TopListItem objects as the
        // cache, so edits to a row also change the cache.
        List<TopListItem> rankItems = new List<TopListItem>();

        switch (eRankType)
        {
            case ERankType.ERT_Plunder:
                {
                        // Cached types return null when no entry exists, while arena, guild and
                        // unknown types return an empty list. An entry created by RequestUpdate
                        // with null rows also yields an empty list.
                        if (false == m_TopList.ContainsKey((Int32)eRankType))
                        {
                            return null;
                        }
                        TopListInfo info = m_TopList[(Int32)eRankType];
                        if (null != info.rankItems)
                        {
                            foreach (TopListItem item in info.rankItems)
                            {
                                rankItems.Add(item);
                            }
                        }
                    }
                    break;
                case ERankType.ERT_Consume:
                    {
                        if (false == m_TopList.ContainsKey((Int32)eRankType))
                        {
                            return null;
                        }
                        TopListInfo info = m_TopList[(Int32)eRankType];
                        if (null != info.rankItems)
                        {
                            foreach (TopListItem item in info.rankItems)
                            {
                                rankItems.Add(item);
                            }
                        }
                    }
                    break;
                case ERankType.ERT_Zhanli:
                    {
                        if (false == m_TopList.ContainsKey((Int32)eRankType))
                        {
                            return null;
                        }
                        TopListInfo info = m_TopList[(Int32)eRankType];
                        if (null != info.rankItems)
                        {
                            foreach (TopListItem item in info.rankItems)
                            {
                                rankItems.Add(item);
                            }
                        }
                    }
                    break;
                case ERankType.ERT_WorldZhanli:
                    {
                        if (false == m_TopList.ContainsKey((Int32)eRankType))
                        {
                            return null;
                        }
                        TopListInfo info = m_TopList[(Int32)eRankType];
                        if (null != info.rankItems)
                        {
                            foreach (TopListItem item in info.rankItems)
                            {
                                rankItems.Add(item);
                            }
                        }
                    }
                    break;
                case ERankType.ERT_Arena:
                    {
                        // Arena rows are built each call from the current total ranking held in
                        // PlayerData; a row's rank is its position plus one.
                        ArenaTotalRank kArenaTotalRank = PlayerData.Instance().GetDataObject<ArenaTotalRank>(DataTypeIndex.DTI_ArenaTotalRank);

                        if (null == kArenaTotalRank)
                        {
                            return rankItems;
                        }
                        if (null == kArenaTotalRank.kTotalRank)
                        {
                            return rankItems;
                        }

                        ArenaTotalRank kLastArenaTotalRank = PlayerData.Instance().GetDataObject<ArenaTotalRank>(DataTypeIndex.DTI_ArenaLastTotalRank);

                        Int32 count = kArenaTotalRank.kTotalRank.Count;
                        for (Int32 i = 0; i < count; i++)
                        {
                            ArenaTotalRankData kRankData = kArenaTotalRank.kTotalRank[i];

                            //段位
                            String strFourthDesc = string.Empty;
                            Int32 nZhanLiLevel = SYSInfoSystem.Instance().GetZhanliLevel(kRankData.iZhanli);

                            CSVZhanliLevel.Item pDanWeitem = CSVZhanliLevel.Instance().GetItem(nZhanLiLevel);

                            if (null != pDanWeitem)
                            {
                                strFourthDesc = pDanWeitem.strTitle;
                            }

                            //积分
                            string strCurPointDesc = string.Empty;
                            // iTotalValue packs a level id above 10000000 and points below it; for
                            // example 30000450 gives nWeek 3 and nPoint 450.
                            Int32 nWeek = kRankData.iTotalValue / 10000000;
                            Int32 nPoint = kRankData.iTotalValue % 10000000;
                            CSVArenaLevel.Item pCurRankItem = CSVArenaLevel.Instance().GetItem(nWeek);
                            if (null != pCurRankItem)
                            {
                                strCurPointDesc = pCurRankItem.strName;
                            }
                            // Only levels whose nAdvNeedPoint is zero or less get the point count
                            // appended, for example "Name(450)"; a missing level leaves the label
                            // empty.
                            if (null != pCurRankItem && 0 >= pCurRankItem.nAdvNeedPoint)
                            {// 这些段位的阶数要加上积分
                                strCurPointDesc = strCurPointDesc + "(" + nPoint.ToString() + ")";
                            }

                            TopListItem topItem = new TopListItem();
                            topItem.rank = (i + 1);
                            topItem.playername = kRankData.strName;
                            topItem.maxZhanli = kRankData.iZhanli;
                            topItem.head = kRankData.avatarID;
                            topItem.playerID = kRankData.playerID;
                            topItem.guildName = kRankData.guildName;
                            topItem.param1 = strCurPointDesc;	// 周段位名
                            string param2 = ConstString.UI_RankTitle07;
                            // param2 defaults to a fixed text and becomes the player's 1-based
                            // position in last week's ranking. The loop does not stop at a match,
                            // so the last matching position wins.
                            if (null != kLastArenaTotalRank && null != kLastArenaTotalRank.kTotalRank)
                            {
                                for (Int32 t = 0; t < kLastArenaTotalRank.kTotalRank.Count; ++t)
                                {
                                    if (kLastArenaTotalRank.kTotalRank[t].playerID == topItem.playerID)
                                    {
                                        param2 = (t + 1).ToString();
                                    }
                                }
                            }
                            topItem.param2 = param2;
                            // Rewards use the 0-based index i; GetTopRewardData returns an empty
                            // list for arena.
                            topItem.rewardList = GetTopRewardData((Int32)eRankType, i);

                            rankItems.Add(topItem);
                        }
                    }
                    break;
                case ERankType.ERT_Guild:
                    {
                        // Guild rows come from SYSGuild's guild list. The server's ranking, total
                        // fighting and level are narrowed to Int32 by the casts.
                        SCGuildList kGuildList = Singleton<SYSGuild>.Instance().GetGuildList();
                        if (null == kGuildList || null == kGuildList.guild_infos)
                        {
                            return rankItems;
                        }

                        for (Int32 i = 0; i < kGuildList.guild_infos.Count; i++)
                        {
                            TopListItem topItem = new TopListItem();
                            topItem.rank = (Int32)kGuildList.guild_infos[i].ranking;
                            topItem.playername = kGuildList.guild_infos[i].name;
                            topItem.maxZhanli = (Int32)kGuildList.guild_infos[i].total_fighting;
                            Int32 level = (Int32)kGuildList.guild_infos[i].level;
                            topItem.param1 = level.ToString();
                            CSVGuildLevel.Item pItem = CSVGuildLevel.Instance().GetItem(level);
                            Int32 maxCount = 0;
                            if (null != pItem)
                            {
                                maxCount = pItem.nMemCount;
                            }
                            // Shows members against the level cap, for example "12/30"; a level
                            // missing from CSVGuildLevel shows a cap of 0.
                            topItem.param2 = kGuildList.guild_infos[i].mem_count + "/" + maxCount;
                            topItem.param3 = kGuildList.guild_infos[i].win_count.ToString();

                            TopRewardData kData = new TopRewardData();
                            // The first two labels become the reward type and count; with fewer
                            // than two labels the reward falls back to type 1, count 1.
                            if (null != kGuildList.guild_infos[i].labels && kGuildList.guild_infos[i].labels.Count >= 2)
                            {
                                kData.nType = (Int32)kGuildList.guild_infos[i].labels[0];
                                kData.nCount = (Int32)kGuildList.guild_infos[i].labels[1];
                            }
                            else
                            {
                                kData.nType = 1;
                                kData.nCount = 1;
                            }
                            topItem.rewardList.Add(kData);
                           

                            rankItems.Add(topItem);
                        }
                    }
                    break;
                default:
                    break;
            }
        return rankItems;
    }

    /// <summary>
    /// Asks the server for one list, sending the rank type and the cached updateTime. A type never
    /// received sends 0.
    /// </summary>
    public void RequestUpdate(Int32 nRankType)
    {
        Int32 nTimeStamp = 0;
        if (false == m_TopList.ContainsKey(nRankType))
        {
            // Creating the entry here means GetTopListInfo returns a non-null info with null rows
            // before any reply arrives.
            m_TopList[nRankType] = new TopListInfo();
        }
        TopListInfo info = m_TopList[nRankType];

        nTimeStamp = info.updateTime;
        
        GameEvent kGameEvent = new GameEvent();
        kGameEvent.eventtype = 0;
        kGameEvent.intparam = new List<Int32>();
        kGameEvent.intparam.Add(nRankType);
        kGameEvent.intparam.Add(nTimeStamp);

        // The reply comes back asynchronously through OnRecieveTopList as message 871.
        Game.Instance().GetNetMsgSender().Send(kGameEvent, ProtocolType.CS_TOPLIST_QUERY);
    }


    /// <summary>
    /// Returns the live cached object, not a copy, or null when the type has no entry.
    /// </summary>
    public TopListInfo GetTopListInfo(Int32 ranktype)
    {
        if (m_TopList.ContainsKey(ranktype))
        {
            return m_TopList[ranktype];
        }
        return null;
    }
    /// <summary>
    /// Setting a nonzero time starts the periodic request in CheckLoginTime; zero stops it.
    /// </summary>
    public void SetLoginStartTime(UInt64 nTime)
    {
        m_nLoginStartTime = nTime;
    }

    /// <summary>
    /// Called each Update. Once 1800 units of server time have passed since m_nLoginStartTime, it
    /// arms the notice, restarts the timer and requests list 100.
    /// </summary>
    private void CheckLoginTime()
    {
        if (m_nLoginStartTime != 0)
        {
            UInt64 nCurTime = Singleton<UT_TimeSystem>.Instance().GetServerTime();

            // For example, a start of 1000 and a current time of 2800 give 1800, which triggers;
            // 2799 does not.
            if (nCurTime - m_nLoginStartTime >= 1800)
            {
                bWaitForMsg = true;
                // The timer restarts from a fresh GetServerTime read, so the next request comes
                // about 1800 units later.
                m_nLoginStartTime = Singleton<UT_TimeSystem>.Instance().GetServerTime();
                RequestUpdate(100); //全服战力排行榜
            }
        }
    }

    /// <summary>
    /// Needs to be called regularly for the timed request to fire.
    /// </summary>
    public void Update()
    {
        CheckLoginTime();
    }

    public UInt64 GetStartTime()
    {
        return m_nLoginStartTime;
    }

    /// <summary>
    /// Looks up any player's rank. Types 0, 1, 100 and 101 scan the cache, 2 reads the local
    /// player's arena rank, and 3 the local guild's ranking; anything not found gives -1.
    /// </summary>
    public Int32 GetRankByID(Int32 nType, Int32 nPlayerID)
    {
        switch (nType)
        {
            // Cases 0 and 1 read m_TopList keys 0 and 1, which only exist if a reply or request
            // used those ids.
            case 0:
                {
                    if (false == m_TopList.ContainsKey(nType))
                    {
                        return -1;
                    }
                    TopListInfo info = m_TopList[nType];
                    if (null != info.rankItems)
                    {
                        foreach (TopListItem item in info.rankItems)
                        {
                            if (item.playerID == nPlayerID)
                                return item.rank;
                        }
                    }
                }
                break;
            case 1:
                {
                    if (false == m_TopList.ContainsKey(nType))
                    {
                        return -1;
                    }
                    TopListInfo info = m_TopList[nType];
                    if (null != info.rankItems)
                    {
                        foreach (TopListItem item in info.rankItems)
                        {
                            if (item.playerID == nPlayerID)
                                return item.rank;
                        }
                    }
                }
                break;
            case 100:
                {
                    if (false == m_TopList.ContainsKey(nType))
                    {
                        return -1;
                    }
                    TopListInfo info = m_TopList[nType];
                    if (null != info.rankItems)
                    {
                        foreach (TopListItem item in info.rankItems)
                        {
                            if (item.playerID == nPlayerID)
                                return item.rank;
                        }
                    }
                }
                break;
            case 101:
                {
                    if (false == m_TopList.ContainsKey(nType))
                    {
                        return -1;
                    }
                    TopListInfo info = m_TopList[nType];
                    if (null != info.rankItems)
                    {
                        foreach (TopListItem item in info.rankItems)
                        {
                            if (item.playerID == nPlayerID)
                                return item.rank;
                        }
                    }
                }
                break;
            case 2:
               {
                   // Returns iMyRank whatever nPlayerID is, so for type 2 the player id is not
                   // used.
                   ArenaTotalRank kArenaTotalRank = PlayerData.Instance().GetDataObject<ArenaTotalRank>(DataTypeIndex.DTI_ArenaTotalRank);
                   if (null != kArenaTotalRank)
                   {
                       return kArenaTotalRank.iMyRank;
                   }   
                }
               break;
            case 3:
                {
                    // Like type 2, this ignores nPlayerID and returns the local guild's ranking.
                    SCGuildBaseInfo kBaseInfo = Singleton<SYSGuild>.Instance().OnGetGuildBaseInfo();
                    if (null != kBaseInfo && null != kBaseInfo.guild_info)
                    {
                        return (Int32)kBaseInfo.guild_info.ranking;
                    }
                }
                break;
            default:
                break;
        }
        return -1;
    }

    /// <summary>
    /// Plunder and Consume map a 0-based rank to a reward mail in CSVTopList and expand that mail's
    /// attachment type into reward lines. Arena, Guild and other types return an empty list.
    /// </summary>
    public List<TopRewardData> GetTopRewardData(Int32 nType, Int32 nRank)
    {
        List<TopRewardData> kList = new List<TopRewardData>();
        switch (nType)
        {
            case (Int32)ERankType.ERT_Plunder:
            case (Int32)ERankType.ERT_Consume:
            {
                CSVTopList.Item kItem = CSVTopList.Instance().GetItem(nType);
                if (null == kItem)
                {
                    // Returns null, not an empty list, when config or the mail for this rank is
                    // missing, including ranks beyond arrRewardMails; GetPluralRewardDesc then
                    // gives an empty description for that null.
                    return null;
                }
                // A rank past the configured mail array returns null, the same as missing config.
                if (nRank >= kItem.arrRewardMails.Length)
                {
                    return null;
                }
                Int32 nMailID = kItem.arrRewardMails[nRank];
                CSVMail.Item pMailItem = CSVMail.Instance().GetItem(nMailID);
                if (null == pMailItem)
                {
                    return null;
                }
                Int32 nRewardType = pMailItem.nAttachmentType;
                Int32 nRewardCount = pMailItem.nAttachmentCount;
                // Every CSVMailAttachment row whose nType matches becomes one reward, in the
                // dictionary's enumeration order; if none match, the list stays empty.
                foreach (KeyValuePair<Int32, CSVMailAttachment.Item> pair in CSVMailAttachment.Instance().m_kItems)
                {
                    CSVMailAttachment.Item pItem = pair.Value;
                    if (nRewardType == pItem.nType)
                    {
                        TopRewardData kData = FillRewardInfo(pItem);
                        kList.Add(kData);
                    }
                }           
            }
                break;
            // Arena and Guild deliberately yield an empty, non-null list.
            case (Int32)ERankType.ERT_Arena:
                break;
            case (Int32)ERankType.ERT_Guild:
                break;
        }


        return kList;
    }

    /// <summary>
    /// Converts one attachment row to a reward. Goods type 1 keeps the stored count and parses the
    /// first space-separated token of sParam as a parameter; other types multiply sParam by the
    /// count.
    /// </summary>
    private TopRewardData FillRewardInfo(CSVMailAttachment.Item kItem)
    {
        TopRewardData kData = new TopRewardData();
        kData.nType = kItem.nGoodsType;
        switch (kData.nType)
        {
            case 1:
                {//(【Id 1】*0.1,【Id 2】*1)
                    kData.nCount = kItem.nGoodsCount;
                    // Split always returns at least one element, so the first token is always
                    // parsed; int.Parse throws if that token is not an integer.
                    String[] arrParam = kItem.sParam.Split(' ');
                    if (arrParam.Length > 0)
                    {
                        kData.nParam1 = int.Parse(arrParam[0]);
                    }
                }
                break;
            default:
            {
                // For example, sParam "50" with nGoodsCount 3 gives nCount 150; a non-integer
                // sParam throws.
                kData.nCount = int.Parse(kItem.sParam) * kItem.nGoodsCount;
                kData.nParam1 = 0;
            }
            
                break;
        }
        return kData;
    }

    /// <summary>
    /// Only Plunder and Consume get a formatted title combining the list name and the row's rank;
    /// other types return an empty string.
    /// </summary>
    public string GetPluralRewardName(Int32 nRankType, TopListItem data)
    {
        String strName = string.Empty;
        switch (nRankType)
        {
            case (Int32)ERankType.ERT_Plunder:
                {
                    strName = String.Format(ConstString.UI_ItemName01, GetRankName(nRankType),
                              data.rank);
                }
                break;
            case (Int32)ERankType.ERT_Consume:
                {
                    strName = String.Format(ConstString.UI_ItemName01, GetRankName(nRankType),
                              data.rank);
                }
                break;
        }
        return strName;
    }

    /// <summary>
    /// Joins each reward as "name x count" with commas, for example "A x 5,B x 2"; a null or empty
    /// reward list gives an empty string.
    /// </summary>
    public string GetPluralRewardDesc(Int32 nRankType, TopListItem data)
    {
        String strName = string.Empty;
        List<TopRewardData> rewardList = data.rewardList;
        if (null == rewardList)
        {
            return strName;
        }
        for (Int32 i = 0; i < rewardList.Count; ++i)
        {
            // For goods type 1 the resource name depends on nParam1; for other types it is 0.
            strName += (SYSInfoSystem.Instance().GetResourceName((ERewardType)rewardList[i].nType, rewardList[i].nParam1, 0) + " x "
                        + rewardList[i].nCount);
            if (i < rewardList.Count - 1)
            {
                strName += ",";
            }
        }
        return strName;
    }
    #endregion
}
