using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using sanguoprotocol;
using Object = UnityEngine.Object;

public class SYSCupCountrySystem : Singleton<SYSCupCountrySystem>
{
    public const int CC_PLAYER_FACTION_MAX = 100;
    public const int CC_FACTION_SHANZEI = 102;
    public const int CC_FACTION_TUZHU_BEGIN = 103;
    public const float CC_MOVE_SPEED = 20.0f;

    public bool m_initOver = false;
    public bool m_kCannotMoveOrFight = false;
    public bool m_kReEnter = false;
    public Dictionary<int, Vector3> m_kCityBuildingList = null;
    public Vector3 m_kCameraPosition;
    public bool m_kZhuChengFlag = false;
    public int m_kZhuChengCityID = 0;

    // 城池数据
    private Dictionary<int, CCCity> m_CitysDict = new Dictionary<int, CCCity>();

    // 自己数据
    private CCPlayer m_MyInfo = null;

    // GM送资源的数据
    private int m_BuyBlCostLc = 0; // 购买兵力所需立场
    private int[] m_GiftRes = null; // 赠送资源的列表
    private int[] m_BuyResCost = null; // 购买资源所需钻石数 
    private int m_CcSeasonID = 0; // 赛季ID

    // 附近移动小队信息
    public Dictionary<int, CCMoveTeam> m_MoveTeamDict = new Dictionary<int, CCMoveTeam>();
    public CCFinalRewardInfo m_rewardInfo = null;

    private int m_winFaction = 0; // 前一赛季的胜利城池
    public CCPrebattleData m_kPrebattleData = null; // 请求创建小队的时候准备布阵界面用

    // 行军动画点集
    public List<CCMoveTeamPath> m_MoveTeamPathList = new List<CCMoveTeamPath>();

    // 单次抢劫收益倍率
    public double ZG_REWARD_RETIO = 2.0;

    public int MoveRobberCost = 0;

    public float m_cameraMoveTime = 0.5f;

    // 当前战报数据
    public CCBattleData m_battleData = null;

	public SCTopList m_toplist = null;
	public int m_topDirtyFlag;

    public PathHelper m_pathHelper = new PathHelper();

    public List<CCPlaybackItem> m_lSituationChanges;

    private CSVCupCountryConf.Item m_cupcountryConf = null;

    private DateTime m_initDateTime;

    public string KillerName;

    // 关注的事件策划需要用的一些缓存和标记
    private List<int> m_focusEventInfo = new List<int>();

    private List<uint> m_nowFocusEventCityList = new List<uint>();
    // 关注事件关闭时间
    public DateTime m_kFocusEventCloseTime = new DateTime();
    // 每期赛季数据
    private CupCountryData m_countryData = new CupCountryData();

    public bool m_bEventZhangongDoubled = false;   // 本城战功是否双倍
    // 结果信息
    public bool m_bBattleWin = false;

    // 帮旗完成度
    private CCGuildFlags m_kGuildFlags;
    // 自动补兵信息
    private CCAutoBuyBingli m_kAutoBingliData;
    // 个人战报
    private CCSelfBRecordList m_kBattleRecord;

    // 骚扰战
    GameEvent kHarassingEvent = null;
    private List<CCRaoxiInfo> m_kListRaoxi = new List<CCRaoxiInfo>();

    SCPvPInfo m_kCupCountryPVPInfo = null;
    private bool m_bEnterPvP = false;
    private int _goTarSelfCity = 0;
    private int m_nHarassingCity = 0;
    /************************************************************************************/

    private int getServerToClientProtocolType(ProtocolType protocolType)
    {
        return (int)protocolType + 3;
    }

    public void Init()
    {
        // 收消息监听
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_QUERY_INFO), OnRecQueryInfo);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_GO_SELF_CITY), OnRecGoSelfCity);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_CREATE_TEAM), OnRecCreateTeam);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_JOIN_TEAM), OnRecJoinTeam);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_CREATE_QIXIE), OnRecCreateQiXie);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_BUY_RESOURCE), OnRecBuyResource);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_ZHU_CHENG), OnRecZhuCheng);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_BUY_BINGLI), OnRecBuyBingli);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_MODIFY_QIXIE), OnRecModifyQixie);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_DISBAND_TEAM), OnRecDisbandTeam);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_SYNC_CITY), OnRecSyncCity);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_JOIN_GROUP), OnRecJoinGroup);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_SYNC_PLAYER), OnRecSyncPlayer);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_PERIOD_ADD_RES), OnRecPeriodAddRes);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_BATTLE_FINISH), OnRecBattleFinish);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_UPDATE_SEASON_STATE), OnRecUpdateSeasonState);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_PERIOD_ADD_SZ), OnRecPeriodAddSZ);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_NEW_BATTLE), OnFight);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_ATTACK_SZ), OnFightRobber);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_QUERY_PLAYBACK), OnRecZhanbao);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_TOP_INFO), OnRecTop);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_QUERY_EVENT), OnRecFoucusEvent);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_EVENT_REWARD), OnRecReceiveEventReward);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_SYNC_OPEN_EVENT), OnRecSyncFocusEvent);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_QUERY_FINAL_REWARD), OnRecFinalRewardInfo);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_FACTION_OUT), OnRecFactionOut);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_KICK_TEAM_MEMBER), OnRecKickMember);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_QUERY_CITY_TEAMS), OnRecCityTeams);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_QUERY_FLAGLIST), OnRecGuildFlagList);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_QUERY_CITY_FLAG_DETAIL), OnRecCityFlag);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_SET_FLAG), OnRecGuildFlagOneCity);
        // 购买buff
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_BUY_BUFF), OnRecSelectBuff);
        // 自动补兵
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_CANCEL_AUTO_BUY_BINGLI), OnRecAutoBingliData);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_AUTO_BUY_BINGLI), OnRecBuyAutoBingli);
        // 个人战报
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_QUERY_SELF_BATTLE_RECORDS), OnRecBattleRecord);
        // 战功奖励
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_REWARD_ZHANGONG), RecRewardZhanGong);
        // 骚扰
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_RAO_XI_QUERY), OnRecHarassingQuery);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_RAO_XI_GO), OnRecNewHarassingList);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_RAO_XI_TALK), OnRecHarassingEvent);
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_RAO_XI_REWARD), OnRecCupCountryReward);
        // buff剩余时间
        MessageDispatcher.Instance().RegeditMsgFunc(getServerToClientProtocolType(ProtocolType.CC_INFO_CITY_QUERY), OnRecCityBuff);

        MessageDispatcher.Instance().RegeditMsgFunc(609, OnRecCupCountryEnterBuzhen);
        MessageDispatcher.Instance().RegeditMsgFunc(1354, OnRecCupCountryNotice);

        m_cupcountryConf = CSVCupCountryConf.Instance().GetItem(1);
        if (null == m_cupcountryConf)
        {
            Debug.LogError("CSVCupCountryConf表的resourcePeriod列为空");
            return;
        }

        m_BuyBlCostLc = m_cupcountryConf.nBuyBlCostLc;
        m_GiftRes = m_cupcountryConf.arrBuyResAdd;
        m_BuyResCost = m_cupcountryConf.arrBuyResCost;
        ZG_REWARD_RETIO = m_cupcountryConf.dZGRewardRetio;
        MoveRobberCost = m_cupcountryConf.nMoveShanzeiCost;
    }

    public void InitCupCountryDictionary()
    {
        _initPathDot();

        _initBuffDescription();
    }

    /// <summary>
    /// 获取城市间距离
    /// </summary>
    /// <param name="iFromCity"></param>
    /// <param name="iTarCity"></param>
    /// <returns></returns>
    public int GetCityDistance(int iFromCity, int iTarCity)
    {
        CSVCupCountryCitys.Item kFromCity = CSVCupCountryCitys.Instance().GetItem(iFromCity);
        CSVCupCountryCitys.Item kTarCity = CSVCupCountryCitys.Instance().GetItem(iTarCity);

        if(null == kFromCity || null == kTarCity)
        {
            // 错误ID
            return 0;
        }
        float fDistance = Vector3.Distance(findCityBuildingByCityID(iFromCity), findCityBuildingByCityID(iTarCity));

        return (int)fDistance;
    }

    private string[] m_buffDescription = new string[4];
    /// <summary>
    /// 根据某qixieID返回相应光环的描述
    /// </summary>
    /// <returns>The buff description.</returns>
    /// <param name="qixieID">相应的旗帜id</param>
    public string GetBuffDescription(int qixieID)
    {
        if(qixieID >= m_buffDescription.Length || qixieID < 0)
        {
            return string.Empty;
        }
        return m_buffDescription[qixieID];
    }

    /// <summary>
    /// 通过寻路算法提供一条路经
    /// </summary>
    /// <returns>List<当前位置到tarCity的CCCity>:从fromCity城开始起行军到tarCity的行军路线（仅返回的行军路线包含当前所在的城，其余皆为需要行军到的城，如无法行军，返回null）</returns>
    /// <param name="fromCity">起始行军城</param>
    /// <param name="tarCity">需要行军到的城</param>
    public List<int> SearchPath(int fromCity, int tarCity)
    {	
    	List<uint> path = new List<uint>();
		// 还原cccid到节点的id
    	int start = m_pathHelper.GetNodeIndex(fromCity);
    	int end = m_pathHelper.GetNodeIndex(tarCity);

        if (start < 0 || end < 0)
            return null;
    	
    	if ( m_pathHelper.m_pathFinder.Search((uint)start, (uint)end, path) )
    	{
			// 转化为cccid
			List<int> rst = new List<int>();
			
			foreach (var item in path)
			{
				rst.Add(m_pathHelper.GetIndexNode((int)item));
			}
			
			return rst;
		}
		
		return null;
    }

    public int GetMyselfSide()
    {
    	int myID = getMyselfPlayerID();
        if (myID <= 0)
        {
            return 0;
        }
        if (null == m_battleData || null == m_battleData.tarCreatures)
        {
            return 0;
        }

        if (null != m_battleData.tarCreatures)
        {
            for (int i = 0; i < m_battleData.tarCreatures.Count; i++)
            {
                if (m_battleData.tarCreatures[i].playerId == myID)
                {
                    return 1;
                }
            }
        }

		return 0;
    }

    public bool IsBattleZhangongDouble()
    {
        if (null == m_battleData)
        {
            return false;
        }

        return m_battleData.zhangongdouble;
    }

    public int GetCreatureZhanli(int side, int playerId)
    {
        List<CCBattleCreature> crelist = (side == 0) ? m_battleData.fromCreatures : m_battleData.tarCreatures;
        if (null == crelist)
        {
            return 0;
        }
        for(int i = 0; i < crelist.Count; i++)
        {
            if (crelist[i].playerId == playerId)
            {
                return crelist[i].zhanli;
            }
        }
        return 0;
    }

    public bool GetCityLastBattleInfo(List<int> lastBattleInfo, int faction, out int lbDate, out int lbChengfang, out int lbTotalBingli, out int lbCreCnt)
    {
        lbDate = 0;
        lbChengfang = 0;
        lbTotalBingli = 0;
        lbCreCnt = 0;
        if (null == lastBattleInfo)
        {
            return false;
        }

        for (int i = 0; i < lastBattleInfo.Count / 5; i++)
        {
            int f = lastBattleInfo[i * 5];
            if (f == faction)
            {
                lbDate = lastBattleInfo[i * 5 + 1];
                lbChengfang = lastBattleInfo[i * 5 + 2];
                lbTotalBingli = lastBattleInfo[i * 5 + 3];
                lbCreCnt = lastBattleInfo[i * 5 + 4];
                return true;
            }
        }

        return false;
    }

    public string GetCreatureName(int playerId, int side, int type, int index)
    {
        if (null == m_battleData)
        {
            return string.Empty;
        }

        if(type > 2)
        {
            return string.Empty;
        }

        int faction = (side == 0) ? m_battleData.fromFaction : m_battleData.tarFaction;

        if (playerId <= 0)
        {
            string name = string.Empty;
            if (faction < CC_PLAYER_FACTION_MAX)
            {
                name = ConstString.UI_CupCountry_ZhuShouJun;
            }
            else
            {
                CSVCupCountryFaction.Item kFactionItem = CSVCupCountryFaction.Instance().GetItem(faction);
                if (null == kFactionItem)
                {
                    return string.Empty;
                }
                name = kFactionItem.strName;
            }
            return name;
        }

        List<CCBattleCreature> crelist = (side == 0) ? m_battleData.fromCreatures : m_battleData.tarCreatures;
        if (null == crelist)
        {
            return string.Empty;
        }

        for (int i = 0; i < crelist.Count; i++)
        {
            if (crelist[i].playerId == playerId)
            {
                return crelist[i].playerName;
            }
        }
        return string.Empty;
    }

    /************************************************************************************/

    /// <summary>
    /// 初始化路径寻找器
    /// </summary>
    /// <param name="cityCount">路径网中的城市数量</param>
    private void _initPathFinder(int cityCount)
    {
        m_pathHelper.Clear();

        List<stEdgeNode> pathEdge = new List<stEdgeNode>();
        foreach (var item in CSVCupCountryPaths.Instance().m_kItems.Values)
        {
            if(item.nFromCity == item.nTarCity)
            {
                continue;
            }

            int edge1 = item.nFromCity;
            int edge2 = item.nTarCity;

            if(edge1 > edge2)
            {
                edge1 = item.nTarCity;
                edge2 = item.nFromCity;
            }

            if( false == m_pathHelper.m_pathDict.ContainsKey(edge1) )
            {
                List<int> edge = new List<int>();

                m_pathHelper.m_pathDict[edge1] = edge;
            }

            m_pathHelper.m_pathDict[edge1].Add(edge2);
        }

        _refreshPathFinder(cityCount);
    }

    private void _initBuffDescription()
    {
        int[] normalRate = m_cupcountryConf.arrQixieRate;
        int[] finalRate = m_cupcountryConf.arrQixieFinalRate;
        string[] qixieName = new string[3];
        for (int i = 0; i < 3; ++i)
        {
            CSVCupCountryQixie.Instance().GetName(i, out qixieName[i]);
        }
        for (int i = 0; i < 3; ++i)
        {
            string[] param = new string[]
            {
                qixieName[i],
                "" + normalRate[i]
            };
            m_buffDescription[i] = StringHelper.SafeStringFormat(m_cupcountryConf.strBuff1Description, param);
        }
        string[] converndParam = new string[]
        {
            qixieName[0], (normalRate[0] + finalRate[0]).ToString(),
            qixieName[1], (normalRate[1] + finalRate[1]).ToString(),
            qixieName[2], (normalRate[2] + finalRate[2]).ToString()
        };
        m_buffDescription[3] = StringHelper.SafeStringFormat(m_cupcountryConf.strBuff4Description, converndParam);
    }

    /// <summary>
    /// 刷新路径寻找器
    /// 在城池阵营归属发生变化的时候调用
    /// 更新路径时，仅接受阵地属于同一阵营的路径
    /// </summary>
    private void _refreshPathFinder(int cityCount)
    {
        List<stEdgeNode> pathEdge = new List<stEdgeNode>();
        foreach (var item in CSVCupCountryPaths.Instance().m_kItems.Values)
        {
            if(item.nFromCity == item.nTarCity)
            {
                continue;
            }
			
			CCCity fromCity = findCityByCityID(item.nFromCity);
			CCCity tarCity = findCityByCityID(item.nTarCity);
			
			if (fromCity == null || tarCity == null)
			{
				continue;
			}
			
			if (fromCity.faction != tarCity.faction)
            {
                // 与路径两侧的阵营不符
                continue;
            }
            
            int node1 = m_pathHelper.GetNodeIndex(item.nFromCity, true);
            int node2 = m_pathHelper.GetNodeIndex(item.nTarCity, true);
            
            stEdgeNode newEdge = new stEdgeNode(node1, node2, GetCityDistance(item.nFromCity, item.nTarCity));
            pathEdge.Add(newEdge);
        }
        
        m_pathHelper.m_pathFinder.Init();
        m_pathHelper.m_pathFinder.MakeGraph(0, cityCount-1, pathEdge);
    }
	
	/// <summary>
    /// 依战力计算出部队数量的上限(未联盟)
    /// </summary>
	public int GetMaxBingliByZhanli(int zhanli)
    {
        int level = SYSInfoSystem.Instance().GetZhanliLevel(zhanli);
        CSVZhanliLevel.Item msgContent = CSVZhanliLevel.Instance().GetItem(level);
        if (null == msgContent)
        {
            return zhanli;
        }
        return (int)(msgContent.nZl2Bl * zhanli / 10000.0f);
    }

    public List<int> getFoucusEventAffectedCitysName()
    {
        return m_focusEventInfo;
    }

    public List<string> getNowFocusEventCityIDList()
    {
        if(null == m_nowFocusEventCityList)
        {
            return null;
        }

        int n = m_nowFocusEventCityList.Count;
        
        List<string> retList = new List<string>();

        for (int i = 0; i < n; ++i)
        {          
            int cityID = (int)m_nowFocusEventCityList[i];

            string cityName;
            if (!CSVCupCountryCitys.Instance().GetName((int)cityID, out cityName))
            {
                continue;
            }

            retList.Add(cityName);
        }

        return retList;
    }

    /// <summary>
    /// 查当前势力的GDP，返回值，0-铁，1-木材，2-粮食
    /// </summary>
    /// <returns>0-铁，1-木材，2-粮食</returns>
    public int[] getGDP()
    {
        List<CCCity> myFactionCitys = findMyFactionCitys();

        if(null == myFactionCitys)
        {
            UnityEngine.Debug.Log("没有己方势力城池");
            return null;
        }

        int seconds = m_cupcountryConf.nResourcePeriod;
        float rate = 3600.0f / seconds;

        int[] ret = new int[3];

        for (int i = 0, n = myFactionCitys.Count; i < n; ++i)
        {
            CSVCupCountryCitys.Item item = CSVCupCountryCitys.Instance().GetItem(myFactionCitys[i].csvID);

            if (null == item)
            {
                UnityEngine.Debug.Log("没有ID为" + myFactionCitys[i].csvID + "的城池");
                continue;
            }

            int[] resRateCfg = item.nResRate;

            if (resRateCfg == null || resRateCfg.Length != 3)
            {
                return ret;
            }

            ret[0] += (int)(resRateCfg[0] * rate);
            ret[1] += (int)(resRateCfg[1] * rate);
            ret[2] += (int)(resRateCfg[2] * rate);
        }

        return ret;
    }

    /// <summary>
    /// 获取所有城市的数据
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, CCCity> getAllCitys()
    {
        return m_CitysDict;
    }
    /// <summary>
    /// 判断是否相邻关系
    /// </summary>
    /// <param name="cityID">城市ID</param>
    /// <param name="tarCityID">另一个城市ID</param>
    /// <returns>判断是否相邻关系</returns>
    public bool estimateAdjacentCitys(int cityID, int tarCityID)
    {
        int fromCityID = cityID;
        int targetCityID = tarCityID;
        if (cityID > tarCityID)
        {
            fromCityID = tarCityID;
            targetCityID = cityID;
        }
        return m_pathHelper.m_pathDict.ContainsKey(fromCityID) && m_pathHelper.m_pathDict[fromCityID].Contains(targetCityID);
    }

    /// <summary>
    /// 按城市ID查找城市信息
    /// </summary>
    /// <param name="cityID"></param>
    /// <returns></returns>
    public CCCity findCityByCityID(int cityID)
    {
        if (m_CitysDict.ContainsKey(cityID))
        {
            return m_CitysDict[cityID];
        }
        return null;
    }

    /// <summary>
    /// 根据城市ID查找城市所属势力ID
    /// </summary>
    /// <param name="cityID">城市ID</param>
    /// <returns>城市所属ID</returns>
    public int findCityFactionIDByCityID(int cityID)
    {
        CCCity city = findCityByCityID(cityID);
        if (null == city)
        {
            return 0;
        }
        return city.faction;
    }

    /// <summary>
    /// 找到势力在国战中占据的城市
    /// </summary>
    /// <param name="factionID"></param>
    /// <returns></returns>
    public List<CCCity> findCityByFactionID(int factionID)
    {
        List<CCCity> retList = new List<CCCity>();
        foreach(CCCity city in m_CitysDict.Values)
        {
            if (city.faction == factionID)
            {
                retList.Add(city);
            }
        }
        return retList;
    }

    /// <summary>
    /// 获取自身势力占据的城市
    /// </summary>
    /// <returns></returns>
    public List<CCCity> findMyFactionCitys()
    {
        CCPlayer myself = getMyselfInfo();
        if (null == myself)
        {
            return new List<CCCity>();
        }
        return findCityByFactionID(myself.faction);
    }

    /// <summary>
    /// 返回自己占领的城市所拥有的旗帜分类
    /// </summary>
    /// <returns>索引为0,1，2，3的数组，对应旗帜分类，为1标记自身，非1标记自己不占有该旗帜</returns>
    public int[] findMyOwnQixieBuff()
    {
        int[] qixieBuff = new int[4];
        int qixieCatlogy = 0;
        List<CCCity> myFactionCitys = findMyFactionCitys();
        for (int i = 0, n = myFactionCitys.Count; i < n; ++i)
        {
            CCCity city = myFactionCitys[i];
            int type = (int)eCCQixieType.CC_QIXIE_NULL;
            CSVCupCountryCitys.Instance().GetQixieType(city.csvID, ref type);
            if (type ==(int)eCCQixieType.CC_QIXIE_NULL)
            {
                continue;
            }
            int typeMask = (int)(1) << type;
            qixieCatlogy |= typeMask;
        }

        if (qixieCatlogy == (1 | 2 | 4))
        {
            qixieCatlogy = 15;// 标记为集齐所有旗帜
        }

        for (int i = 3; i >= 0; --i)
        {
            if ((qixieCatlogy >> i) == 1)
            {
                qixieBuff[i] = 1;
            }
            qixieCatlogy = qixieCatlogy - ((qixieCatlogy >> i) << i);
        }

        return qixieBuff;
    }

    /// <summary>
    /// 找到自己小队的队员
    /// </summary>
    /// <param name="playerID"></param>
    /// <returns></returns>
    public CCPlayer findTeammateByPlayerID(int playerID)
    {
        if (null == findSelfTeam())
        {
            return null;
        }
        return findTeammateByPlayerID(findSelfTeam(), playerID);
    }

    public CCPlayer findTeammateByPlayerID(CCMoveTeam team, int playerID)
    {
        if(team == null)
        {
            return null;
        }

        List<CCPlayer> players = team.players;
        if (null != players)
        {            
            foreach(CCPlayer player in players)
            {
                if(player.playerID == playerID)
                {
                    return player;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 根据小队ID查找小队
    /// </summary>
    /// <param name="teamID"></param>
    /// <returns></returns>
    public CCMoveTeam findMoveTeamByTeamID(int teamID)
    {
        if(m_MoveTeamDict.ContainsKey(teamID))
        {
            return m_MoveTeamDict[teamID];
        }
        return null;
    }

    public int findTeamFactionByTeamID(int teamID)
    {
        CCMoveTeam team = findMoveTeamByTeamID(teamID);
        if(null != team)
        {
            return team.faction;
        }
        return 0;
    }

    public CCPlayer getMyselfInfo()
    {
        return m_MyInfo;
    }

    public int GetMySelfZhangong()
    {
        CCPlayer info = getMyselfInfo();
        if(null == info || info.zhangong < 0)
        {
            return 0;
        }
        return info.zhangong;
    }

    public int getMyselfPlayerID()
    {
        return (int)PlayerData.Instance().GetPlayerID();
    }

    public int getMyselfCityID()
    {
        CCMoveTeam team = findSelfTeam();
        if(null != team)
        {
            return team.fromCity;
        }

        CCPlayer info = getMyselfInfo();
        if (null != info)
        {
            return info.city;
        }
        return 0;
    }

    public int getMyselfFaction()
    {
        CCPlayer info = getMyselfInfo();
        if(null == info)
        {
            return 0;
        }
        return info.faction;
    }

    /// <summary>
    /// 返回自己所拥有的旗帜分类
    /// </summary>
    /// <returns>
    /// 1：前进之心
    /// 2：诚挚之旗
    /// 3：傲慢之源
    /// </returns>
	public int myselfOwnQixie()
    {
        if (getMyselfInfo() == null)
        {
            return (int)eCCQixieType.CC_QIXIE_NULL;
        }
		List<int> myQixieArray = getMyselfInfo().qixies;
        if (null != myQixieArray)
        {
            for (int i = 0, n = myQixieArray.Count; i < n; ++i)
            {
                if (myQixieArray[i] != 0)
                {
                    return i;
                }
            }
        }
        
		return (int)eCCQixieType.CC_QIXIE_NULL;
	}

    /// <summary>
    /// GM送东西的相关测试, 购买兵力需要的立场
    /// </summary>
    /// <returns></returns>
    public int getBuyBlCostLC()
    {
        return m_BuyBlCostLc;
    }

    /// <summary>
    /// GM送东西的相关测试, 购买资源需要钻石数
    /// </summary>
    /// <returns></returns>
    public int getBuyResCost(int stall)
    {
        if (stall >= m_BuyResCost.Length)
            stall = m_BuyResCost.Length - 1;
        return m_BuyResCost[stall];
    }

    /// <summary>
    /// GM送东西的相关测试，赠送资源的数量列表
    /// </summary>
    /// <returns></returns>
    public int[] getGiftRes()
    {
        return m_GiftRes;
    }

	public Dictionary<int, CCMoveTeam> getAllMoveTeam()
	{
		if(null == m_MoveTeamDict)
		{
			return new Dictionary<int, CCMoveTeam>();	
		}
		return m_MoveTeamDict;
	}

    /// <summary>
    /// 返回自己的小队
    /// </summary>
    /// <returns></returns>
    public CCMoveTeam findSelfTeam()
    {
        if (null == getMyselfInfo())
        {
            return null; 
        }

        int playerID = getMyselfPlayerID();
        foreach(CCMoveTeam moveTeam in m_MoveTeamDict.Values)
        {
            List<CCPlayer> teamPlayers = moveTeam.players;
            if (null != teamPlayers)
            {
                foreach (CCPlayer teamPlayer in teamPlayers)
                {
                    if (teamPlayer.playerID == playerID)
                    {
                        return moveTeam;
                    }
                }
            }
        }
        return null;
    }

    public int getSeasonID()
    {
        return m_CcSeasonID;
    }

    public CCState getSeasonState()
    {
        return (CCState)m_countryData.m_kStageID;
    }

    public int getWinFaction()
    {
        return m_winFaction;
    }

    public string getJunjie(int zhangong)
    {
        CSVCupCountryJunjieConf.Item item = getJunjieItem(zhangong);
        if (null != item)
        {
            return item.strJunjie;
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// 获取当前战功自己所在的阶段的信息
    /// </summary>
    /// <param name="zhangong"></param>
    /// <returns></returns>
    public CSVCupCountryJunjieConf.Item getJunjieItem(int zhangong)
    {
        CSVCupCountryJunjieConf.Item ret = null;
        foreach (var item in CSVCupCountryJunjieConf.Instance().m_kItems.Values)
        {
            if (item.nExpValue > zhangong)
            {
                ret = item;
                break;
            }
            ret = item;
        }

        return ret;
    }

    public int getExpPercent(int zhangong, out int thisLevelExp, out int nextLevelExp)
    {
        bool topLevel = true;
        int percent = 0;

        thisLevelExp = zhangong;
        nextLevelExp = 10000000;

        CSVCupCountryJunjieConf.Item myJunJie = getJunjieItem(zhangong);
        if (null != myJunJie)
        {
            CSVCupCountryJunjieConf.Item preLevelJunjie = CSVCupCountryJunjieConf.Instance().GetItem(myJunJie.id - 1);
            int preLevelExpVal = (null == preLevelJunjie) ? 0 : preLevelJunjie.nExpValue;

            thisLevelExp = zhangong - preLevelExpVal;
            nextLevelExp = myJunJie.nExpValue - preLevelExpVal;

            // 没有下一级即为最高级
            topLevel = (null == CSVCupCountryJunjieConf.Instance().GetItem(myJunJie.id + 1));

            percent = thisLevelExp * CC_PLAYER_FACTION_MAX / nextLevelExp;
        }

        if (topLevel)
        {
            percent = CC_PLAYER_FACTION_MAX;
        }

        return percent;
    }

    public Dictionary<int, Vector3> getCityBuildingList()
    {
        return m_kCityBuildingList;
    }

    public Vector3 findCityBuildingByCityID(int cityID)
    {
        if (cityID == 0)
        {
            return Vector3.zero;
        }

        if (null == m_kCityBuildingList)
        {
            return Vector3.zero;
        }

        if (!m_kCityBuildingList.ContainsKey(cityID))
        {
            return Vector3.zero;
        }
        return m_kCityBuildingList[cityID];
    }

    /// <summary>
    /// 按行军的两个城市返回路径列表
    /// </summary>
    /// <param name="fromCityID"></param>
    /// <param name="tarCityID"></param>
    /// <returns></returns>
    public List<Vector3>[] getPathList(int fromCityID, int tarCityID, Vector3[] offset)
    {
        bool sequenceReversed = false;
        // 要求fromCityID < targetCityID
        if (fromCityID > tarCityID)
        {
            sequenceReversed = true;
            fromCityID += tarCityID;
            tarCityID = fromCityID - tarCityID;
            fromCityID -= tarCityID;
        }

        int[] key = new int[2] { fromCityID, tarCityID };

        if (null == Singleton<SYSCupCountrySystem>.Instance().m_MoveTeamPathList)
        {
            return null;
        }

        CCMoveTeamPath moveTeamPath = Singleton<SYSCupCountrySystem>.Instance().getMoveTeamPathByKey(key);

        if (null == moveTeamPath)
        {
            return null;
        }

        List<Vector3> pathList = new List<Vector3>(moveTeamPath.pathList);

        if (sequenceReversed)
        {
            pathList.Reverse();
        }

        if (null == offset)
        {
            //尚没有offset参数的地方，为了兼容目前已有的代码，直接给一个值为0的offset
            offset = new Vector3[1];
            offset[0] = Vector3.zero;
        }

        List<Vector3>[] retList = new List<Vector3>[offset.Length];

        for (int j = 0; j < offset.Length; j++)
        {
            retList[j] = new List<Vector3>(pathList);
            for (int i = 0; i < pathList.Count; i++)
            {
                retList[j][i] = retList[j][i] - offset[j];
            }
        }

        return retList;
    }

    /// <summary>
    ///以被压缩过的路线为参数，返回需要行军的路线
    /// </summary>
    public List<Vector3>[] getPathList(List<Vector3> pathList, Vector3[] offset)
    {
        if (null == offset)
        {
            //尚没有offset参数的地方，为了兼容目前已有的代码，直接给一个值为0的offset
            offset = new Vector3[1];
            offset[0] = Vector3.zero;
        }

        List<Vector3>[] retList = new List<Vector3>[offset.Length];

        for (int j = 0; j < offset.Length; j++)
        {
            retList[j] = new List<Vector3>(pathList);
            for (int i = 0; i < pathList.Count; i++)
            {
                retList[j][i] = retList[j][i] - offset[j];
            }
        }

        return retList;
    }

    /// <summary>
    /// 返回id为key的路径点数据类
    /// </summary>
    public CCMoveTeamPath getMoveTeamPathByKey(int[] key)
    {
        if (key == null || key.Length != 2)
        {
            return null;
        }

        foreach (CCMoveTeamPath moveTeamPath in Singleton<SYSCupCountrySystem>.Instance().m_MoveTeamPathList)
        {
            if (moveTeamPath.key[0] == key[0] && moveTeamPath.key[1] == key[1])
            {
                return moveTeamPath;
            }
        }
        return null;
    }

    /// <summary>
    /// 按给定的路径点集算路得距离
    /// </summary>
    /// <param name="_pathList"></param>
    /// <returns></returns>
    private float getDistanceOfPathList(List<Vector3> _pathList)
    {
        int N = _pathList.Count;
        float _distance = 0;
        if (N < 2)
            return 0;

        for (int i = 0; i < N - 1; i++)
        {
            _distance += Vector3.Distance(_pathList[i], _pathList[i + 1]);
        }
        return _distance;
    }


    /// <summary>
    /// 摄像机移到自己城市,会有摄像机移动相应的动画
    /// </summary>
    public void cameraMoveToMyCity()
    {
        if (null == getMyselfInfo() || null == m_kCityBuildingList) 
        {
            return;
        }

        if (0 == getMyselfCityID())
        {
            return;
        }

        if (!m_kCityBuildingList.ContainsKey(getMyselfCityID()))
        {
            return;
        }

        Vector3 fromPosition = m_kCityBuildingList[getMyselfCityID()];

        fromPosition.x += 23;
        fromPosition.y = 184.791f;
        fromPosition.z -= 180;

        MessageHelper.Broadcast(MessageName.MN_CC_SetCameraPosition, fromPosition);

        float delay = m_cameraMoveTime + 0.3f;
        MessageHelper.Broadcast(MessageName.MN_CC_HideAllCityPanel, delay);
    }

    /// <summary>
    /// 摄像机移到某个位置
    /// </summary>
    /// <param name="tarPosition">想要移到的地点</param>
    /// <param name="direct">是否直接定位而不有动画</param>
    public void cameraLookAtPosition(Vector3 tarPosition, bool direct = false)
    {
        tarPosition.x += 23;
        tarPosition.y = 184.791f;
        tarPosition.z -= 180;
        if (direct)
        {
            MessageHelper.Broadcast(MessageName.MN_CC_SetCameraPositionDirect, tarPosition);
        }
        else
        {
            MessageHelper.Broadcast(MessageName.MN_CC_SetCameraPosition, tarPosition);
        }
    }

    public bool goToMyFactionCity(int fromCityID, int tarCityID, out List<List<Vector3>> rstPathList)
    {
        rstPathList = new List<List<Vector3>>();
        _goTarSelfCity = tarCityID;

        List<int> cityIDList = SearchPath(fromCityID, tarCityID);
        if (null == cityIDList)
        {
            return false;
        }
        cityIDList.Insert(0, fromCityID);

        int cityCount = cityIDList.Count;
        if (cityCount < 2)
        {
            return false;
        }

        for (int i = 0; i < cityCount - 1; i++)
        {
            List<Vector3>[] pathList = getPathList(cityIDList[i], cityIDList[i + 1], null);
            if (null == pathList || pathList.Length == 0)
            {
                Debug.LogError("不存在 城市" + cityIDList[i] + " -> 城市" + cityIDList[i + 1] + "的路径信息。");
                return false;
            }
            List<Vector3> pathList1 = pathList[0];
            if (null == pathList1 || pathList1.Count == 0)
            {
                Debug.LogError("不存在 城市" + cityIDList[i] + " -> 城市" + cityIDList[i + 1] + "的路径信息。");
                return false;
            }
            rstPathList.Add(pathList1);
        }
        
        return true;
    }

    private void _reqGoSelfCity()
    {
        if (0 == _goTarSelfCity)
        {
            return;
        }
        ReqGoSelfCity(_goTarSelfCity);
    }

    /// <summary>
    /// 退出国战
    /// </summary>
    public void ReqCloseUI()
    {
        GameEvent protocol = new GameEvent();
        protocol.eventtype = (int)CCChangeEventType.CHANGE_EVENT_REQ;
        Game.Instance().GetNetMsgSender().Send(protocol, ProtocolType.CC_CLOSE_UI);
    }

    /// <summary>
    /// 查看自身势力国战界面信息
    /// </summary>
    public void ReqQueryInfo()
    {
        GameEvent protocol = new GameEvent();
        protocol.eventtype = (int)CCChangeEventType.CHANGE_EVENT_REQ;
        Game.Instance().GetNetMsgSender().Send(protocol, ProtocolType.CC_QUERY_INFO);

        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(getServerToClientProtocolType(ProtocolType.CC_QUERY_INFO), 0.1f, 5f);
    }

    /// <summary>
    /// 请求查询最终结果信息
    /// </summary>
    public void ReqQueryFinalRewardInfo()
    {
        GameEvent protocol = new GameEvent();
        protocol.eventtype = (int)CCChangeEventType.CHANGE_EVENT_REQ;
        Game.Instance().GetNetMsgSender().Send(protocol, ProtocolType.CC_QUERY_FINAL_REWARD);

        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(getServerToClientProtocolType(ProtocolType.CC_QUERY_FINAL_REWARD), 0.1f, 5f);

    }
    
    /// <summary>
    /// 请求驻城，在资源据点产出资源
    /// </summary>
    /// <param name="stall">tier</param>
    /// <param name="resourceType">铁、木材还是粮</param>
    public void ReqZhuCheng(int stall, int resourceType)
    {
        if (stall == 0)
        {
            return;
        }
        GameEvent protocol = new GameEvent();
        protocol.eventtype = (int)CCChangeEventType.CHANGE_EVENT_REQ;
        protocol.intparam = new List<int>();
        protocol.intparam.Add(stall);
        protocol.intparam.Add(resourceType);
        Game.Instance().GetNetMsgSender().Send(protocol, ProtocolType.CC_ZHU_CHENG);
    }

    /// <summary>
    /// 请求补充兵力
    /// </summary>
    public void ReqBuyBingli()
    {
        GameEvent protocol = new GameEvent();
        protocol.eventtype = (int)CCChangeEventType.CHANGE_EVENT_REQ;

        Game.Instance().GetNetMsgSender().Send(protocol, ProtocolType.CC_BUY_BINGLI);
    }

    /// <summary>
    ///请求加入移动小队
    /// </summary>
    /// <param name="nQiXieID">旗帜ID</param>
    /// <param name="nTeamId">强制指定的小队ID,0-创建队伍</param>
    public void ReqJoinTeam(int nQiXieID, int nTeamId, int nCityID)
    {
        GameEvent protocol = new GameEvent();
        protocol.eventtype = (int)CCChangeEventType.CHANGE_EVENT_REQ;
        protocol.intparam = new List<int>();
        protocol.intparam.Add(nQiXieID);
        protocol.intparam.Add(nTeamId);
        protocol.intparam.Add(nCityID);

        Game.Instance().GetNetMsgSender().Send(protocol, ProtocolType.CC_JOIN_TEAM);
    }

    /// <summary>
    /// 请求创立新的旗帜
    /// </summary>
    /// <param name="qiXieType">
    /// 1：前进之心
    /// 2：诚挚之旗
    /// 3：傲慢之源
    /// </param>
    public void ReqCreateQiXie(eCCQixieType qiXieType)
    {
        GameEvent protocol = new GameEvent();
        protocol.eventtype = (int)CCChangeEventType.CHANGE_EVENT_REQ;
        protocol.intparam = new List<int>();
        protocol.intparam.Add((int)qiXieType);

        Game.Instance().GetNetMsgSender().Send(protocol, ProtocolType.CC_CREATE_QIXIE);
    }

    /// <summary>
    /// 请求购买资源(GM送钱)
    /// </summary>
    public void ReqBuyResource()
    {
        GameEvent protocol = new GameEvent();
        protocol.eventtype = (int)CCChangeEventType.CHANGE_EVENT_REQ;

        Game.Instance().GetNetMsgSender().Send(protocol, ProtocolType.CC_BUY_RESOURCE);
    }
	
	/// <summary>
    /// 请求取消自动补兵
    /// </summary>
	public void OnReqAutoZhuJunCancel()
	{
		GameEvent protocol = new GameEvent();
		protocol.eventtype = (int)CCChangeEventType.CHANGE_EVENT_REQ;
		
		Game.Instance().GetNetMsgSender().Send(protocol, ProtocolType.CC_CANCEL_AUTO_BUY_BINGLI);
	}

	/// <summary>
    /// 关闭确认询问界面
    /// </summary>
	public void OnCloseAskUI()
	{
		Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
	}

    public void ReqGoSelfCity(int cityID)
    {
        CCPlayer info = getMyselfInfo();
        if (null == info)
        {
            Singleton<UIManager>.Instance().ShowMessageUI(ConstString.UI_CupCountry_CannotGo);
            return;
        }

        List<int> cityIDList = SearchPath(info.city, cityID);
        if (null == cityIDList || 0 == cityIDList.Count)
        {
            Singleton<UIManager>.Instance().ShowMessageUI(ConstString.UI_CupCountry_CannotGo);
            return;
        }

        GameEvent protocol = new GameEvent();
        protocol.eventtype = (int)CCChangeEventType.CHANGE_EVENT_REQ;
        protocol.intparam = cityIDList;
        Game.Instance().GetNetMsgSender().Send(protocol, ProtocolType.CC_GO_SELF_CITY);
    }

    /// <summary>
    /// 请求领取战功兑换dazun
    /// </summary>
    public void ReqRewardZhanGong()
    {
        GameEvent protocol = new GameEvent();
        protocol.eventtype = (int)CCChangeEventType.CHANGE_EVENT_REQ;

        Game.Instance().GetNetMsgSender().Send(protocol, ProtocolType.CC_REWARD_ZHANGONG);
    }

    private void RecRewardZhanGong(int iMsgType, System.IO.MemoryStream kStream)
    {
        GameEvent kMessage = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        if (null == kMessage || null == kMessage.intparam || kMessage.intparam.Count < 6)
        {
            return;
        }

        if(null != m_rewardInfo)
        {
            m_rewardInfo.selfZhangong = kMessage.intparam[2];
            m_rewardInfo.selfTopRank = kMessage.intparam[3];
            m_rewardInfo.selfJunjie = kMessage.intparam[4];
            m_rewardInfo.selfCityCnt = kMessage.intparam[5];
        }

        MessageHelper.Broadcast(MessageName.MN_CC_CupCountryRewardZhanGong);
    }

    /// <summary>
    /// 修改旗帜
    /// </summary>
    /// <param name="qixieID">1-攻速加成 2-护甲加成>3-减伤</param>
    public void ReqModifyQixie(int qixieID)
    {
        GameEvent protocol = new GameEvent();
        protocol.eventtype = (int)CCChangeEventType.CHANGE_EVENT_REQ;
        protocol.intparam = new List<int>();
        protocol.intparam.Add(qixieID);

        Game.Instance().GetNetMsgSender().Send(protocol, ProtocolType.CC_MODIFY_QIXIE);
    }

    /// <summary>
    /// 攻击路人团队，如果参数里detachTroops大于0，则打到最后一站后会分兵n个，分的兵增加驻守
    /// </summary>
    /// <param name="detachTroops"></param>
    public void ReqAttackRobber(int detachTroops)
    {
        GameEvent protocol = new GameEvent();
        protocol.eventtype = (int)CCChangeEventType.CHANGE_EVENT_REQ;
        protocol.intparam = new List<int>();
        protocol.intparam.Add(detachTroops);

        Game.Instance().GetNetMsgSender().Send(protocol, ProtocolType.CC_ATTACK_SZ);

        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(getServerToClientProtocolType(ProtocolType.CC_ATTACK_SZ), 0.5f, 3f);
    }

    /// <summary>
    /// 关注事件要求更新当前详情界面
    /// </summary>
    public void ReqFocusEventInfo()
    {
        GameEvent protocol = new GameEvent();
        protocol.eventtype = (int)CCChangeEventType.CHANGE_EVENT_REQ;

        Game.Instance().GetNetMsgSender().Send(protocol, ProtocolType.CC_QUERY_EVENT);
    }
    /// <summary>
    /// 关注事件领奖请求
    /// </summary>
    /// <param name="eventID">要领取的事件ID</param>
    public void ReqReceiveEventReward(int eventID)
    {
        GameEvent protocol = new GameEvent();
        protocol.eventtype = (int)CCChangeEventType.CHANGE_EVENT_REQ;
        protocol.intparam = new List<int>();
        protocol.intparam.Add(eventID);

        Game.Instance().GetNetMsgSender().Send(protocol, ProtocolType.CC_EVENT_REWARD);
    }
    /// <summary>
    /// 关注事件请求开启
    /// </summary>
    public void ReqOpenFocusEvent()
    {
        GameEvent protocol = new GameEvent();
        protocol.eventtype = (int)CCChangeEventType.CHANGE_EVENT_REQ;

        Game.Instance().GetNetMsgSender().Send(protocol, ProtocolType.CC_SYNC_OPEN_EVENT);
    }

    /// <summary>
    /// 初始化路径寻找器
    /// </summary>
    public void InitPathFinder()
    {
        _initPathFinder(m_CitysDict.Count);
    }


    #region 收到消息后的处理
    /// <summary>
    /// 收到查看自身势力城池情况的协议返回
    /// </summary>
    private void OnRecQueryInfo(int iMsgType, System.IO.MemoryStream kStream)
    {
        CCGroupInfo ccGroupInfo = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(CCGroupInfo)) as CCGroupInfo;

        _initCitysDict(ccGroupInfo);            // 城池及状态
        _initMyInfo(ccGroupInfo);               // 我的实力情况
        _initMoveTeamList(ccGroupInfo);         // 雷达中可见的小队列表
        _initHarassingTeamList(ccGroupInfo);    // 骚扰相关

        m_winFaction = ccGroupInfo.winFaction;
        m_rewardInfo = ccGroupInfo.rewardInfo;
        m_kAutoBingliData = ccGroupInfo.autoBuyBingli;

        EnterCupcountryScene(true);

        m_initOver = true;
    }

    /// <summary>
    /// 收到前往自家城市的协议返回
    /// </summary>
    private void OnRecGoSelfCity(int iMsgType, System.IO.MemoryStream kStream)
    {
        if (!m_initOver)
        {
            return;
        }
        GameEvent kMessage = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;

        List<int> cityIDList = kMessage.intparam;

        List<string> tempParam = kMessage.strparam;
        if (null == cityIDList || cityIDList.Count < 8)
        {
            return;
        }

        if (null == tempParam || tempParam.Count < 1)
        {
            return;
        }

        int fromCityID = cityIDList[0];
        int tarCityID = cityIDList[1];
        int tarBingli = cityIDList[2];
        int playerID = cityIDList[3];

        string playerName = tempParam[0];

        if (playerID == getMyselfPlayerID())
        {
            m_MyInfo.city = tarCityID;
        }
        else
        {
            CCGoSelfCityModel newModel = new CCGoSelfCityModel();
            newModel.m_kPlayerID = playerID;
            newModel.m_kPlayerName = playerName;

            if (false == goToMyFactionCity(fromCityID, tarCityID, out newModel.m_kMovePointList))
            {
                newModel = null;
                Debug.LogError("无法取到cityID" + (fromCityID) + "至cityID" + (tarCityID) + "的路径点");
                return;
            }

            newModel.m_kGoSelfCityGoTime = Time.time;

            // 发消息给军队
            MessageHelper.Broadcast(MessageName.MN_CC_OtherPlayerMove, newModel);
        }

        // 设置城市属性
        m_CitysDict[fromCityID].playerCnt = cityIDList[5];
        m_CitysDict[fromCityID].totalZhanli = cityIDList[4];
        m_CitysDict[tarCityID].playerCnt = cityIDList[7];
        m_CitysDict[tarCityID].totalZhanli = cityIDList[6];

        // 刷新两个城池的状态 发消息给 城池UIManager
        MessageHelper.Broadcast(MessageName.MN_CC_UpdateCity, m_CitysDict[fromCityID]);
        MessageHelper.Broadcast(MessageName.MN_CC_UpdateCity, m_CitysDict[tarCityID]);
    }

    /// <summary>
    /// 收到创建小队的返回协议（MoveTeam）
    /// </summary>
    private void OnRecCreateTeam(int iMsgType, System.IO.MemoryStream kStream)
    {
        if (!m_initOver)
        {
            return;
        }
        CCMoveTeam moveTeam = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(CCMoveTeam)) as CCMoveTeam;
        if (null == moveTeam)
        {
            return;
        }
        if (m_MoveTeamDict.ContainsKey(moveTeam.teamId))
        {
            return;
        }
        m_MoveTeamDict[moveTeam.teamId] = moveTeam;

        MessageHelper.Broadcast(MessageName.MN_CC_FightTeamNew, moveTeam);
    }

    /// <summary>
    /// 收到加入小队的返回协议
    /// </summary>
    private void OnRecJoinTeam(int iMsgType, System.IO.MemoryStream kStream)
    {
        if (!m_initOver)
        {
            return;
        }
        CCMoveTeam moveTeam = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(CCMoveTeam)) as CCMoveTeam;
        if (null == moveTeam)
        {
            return;
        }

        m_MoveTeamDict[moveTeam.teamId] = moveTeam;

        if (null == moveTeam.players || moveTeam.players.Count == 0)
        {
            return;
        }

        if (moveTeam.fromCity == moveTeam.tarCity)
        {
            // 加入/创建 本城势力组队
            MessageHelper.Broadcast(MessageName.MN_CC_FightTeamInit, moveTeam);
        }
        else
        {
            int tarCity = moveTeam.tarCity;
            int tarCityFaction = findCityFactionIDByCityID(moveTeam.tarCity);
            int[] myQixieBuff = findMyOwnQixieBuff();

            m_kPrebattleData = new CCPrebattleData(tarCity, tarCityFaction, myQixieBuff);
            MessageHelper.Broadcast(MessageName.MN_CC_FightTeamInit, moveTeam);
        }
    }

    /// <summary>
    /// 收到修改旗帜的协议返回
    /// </summary>
    private void OnRecModifyQixie(int iMsgType, System.IO.MemoryStream kStream)
    {
        if (!m_initOver)
        {
            return;
        }

        GameEvent kMessage = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;

        List<int> qixieInfo = kMessage.intparam;
        int playerID = qixieInfo[0];
        int qixieID = qixieInfo[1];

        CCPlayer player = findTeammateByPlayerID(playerID);

        if (null != player)
        {
            player.equipQixie = qixieID;

            // 发消息给小队管理器收到修改旗帜信息
            MessageHelper.Broadcast(MessageName.MN_CC_FightTeamUpdate, player);
        }
    }

    /// <summary>
    /// 收到创建新旗帜的协议返回
    /// </summary>
    private void OnRecCreateQiXie(int iMsgType, System.IO.MemoryStream kStream)
    {
        if (!m_initOver)
        {
            return;
        }

        CCPlayer newPlayerInfo = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(CCPlayer)) as CCPlayer;


        List<int> lastMyQixies = m_MyInfo.qixies;
        List<int> recQixies = newPlayerInfo.qixies;

        m_MyInfo = newPlayerInfo;
        MessageHelper.Broadcast(MessageName.MN_CC_UpdateSelfInfo);

        int length = lastMyQixies.Count;
        string qixieName = string.Empty;
        int qixieID = -1;
        for (int i = 0; i < length; ++i)
        {
            if (lastMyQixies[i] < recQixies[i])
            {
                qixieID = i;
                CSVCupCountryQixie.Instance().GetName(i, out qixieName);
                break;
            }
        }
        if (qixieID >= 0 && qixieID < (int)eCCQixieType.CC_QIXIE_MAX)
        {
            MessageHelper.Broadcast(MessageName.MN_CC_CREATEQIXIE, qixieID);
        }
    }

    /// <summary>
    /// 收到购买资源的返回协议
    /// </summary>
    private void OnRecBuyResource(int iMsgType, System.IO.MemoryStream kStream)
    {
        if (!m_initOver)
        {
            return;
        }

        CCPlayer newPlayerInfo = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(CCPlayer)) as CCPlayer;
        m_MyInfo = newPlayerInfo;

		GameObject buyTip = ResourceMgr.LoadUIResources("UI/UI_CupCountry_Tip");
		buyTip.SetActive(false);
		UICupCountryPayTip payTip = buyTip.GetComponent<UICupCountryPayTip>();
		if(payTip != null)
		{
			payTip.SetData(m_GiftRes[0], m_GiftRes[1], m_GiftRes[2]);
			buyTip.SetActive(true);
		}
		else
		{
			GameObject.Destroy(buyTip);
		}

        Singleton<UIManager>.Instance().ShowMessageUI(ConstString.BuySuccess);

        MessageHelper.Broadcast(MessageName.MN_CC_UpdateSelfInfo);
    }

    /// <summary>
    /// 收到驻城信息，需要更新选择资源界面和我的信息
    /// </summary>
    private void OnRecZhuCheng(int iMsgType, System.IO.MemoryStream kStream)
    {
        if (!m_initOver)
        {
            return;
        }

        // 注意需要通知所有客户端该城市已经被占领
        GameEvent kMessage = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        if (null == kMessage.intparam || kMessage.intparam.Count < 5)
        {
            return;
        }

        CCCity city = findCityByCityID(kMessage.intparam[0]);
        if (null == city)
        {
            return;
        }

        city.chengfang = kMessage.intparam[1];

        MessageHelper.Broadcast(MessageName.MN_CC_UpdateCity, city);

        CCPlayer player = getMyselfInfo();
        if (null == player || player.playerID != kMessage.intparam[2])
        {
            return;
        }
        
        string cityName;
        CSVCupCountryCitys.Instance().GetName(city.csvID, out cityName);
        string icon = "npc/icon/npc1";
        string npc = ConstString.UI_CupCountry_Adviser;
        string words;

        if (m_bEventZhangongDoubled)
        {
            words = StringHelper.SafeStringFormat(ConstString.UI_CupCountry_ZhuChengAccomplishDoubled, cityName
                                                                                                      , kMessage.intparam[3]
                                                                                                      , kMessage.intparam[4]);
        }
        else
        {
            words = StringHelper.SafeStringFormat(ConstString.UI_CupCountry_ZhuChengAccomplish, cityName
                                                                                              , kMessage.intparam[3]
                                                                                              , kMessage.intparam[4]);
        }
       
        SYSInfoSystem.Instance().AddGuideNotice(icon, npc, words, string.Empty);
    }

    public void SetZhanGongDoubled()
    {
        int cnt = m_focusEventInfo.Count / 3;
        int eventTypeID;
        for (int i = 0; i < cnt; ++i)
        {
            CSVCupCountryEvent.Instance().GetEventType(m_focusEventInfo[i * 3], out eventTypeID);

            if(eventTypeID == 1 && m_focusEventInfo[i * 3 + 1] == 1)
            {
                m_bEventZhangongDoubled = true;
                return;
            }
        }
        m_bEventZhangongDoubled = false;
    }

    /// <summary>
    /// 收到补充兵力的返回协议
    /// </summary>
    private void OnRecBuyBingli(int iMsgType, System.IO.MemoryStream kStream)
    {
        if (!m_initOver)
        {
            return;
        }
        GameEvent protocol = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;

        List<int> param = protocol.intparam;
        if (null == param || param.Count != 4)
        {
            return;
        }

        int playerID = param[0];
        int cityID = param[1];
        int totalZhanli = param[2];
        int playerCnt = param[3];

        if (!m_CitysDict.ContainsKey(cityID))
        {
            return;
        }

        m_CitysDict[cityID].playerCnt = playerCnt;
        m_CitysDict[cityID].totalZhanli = totalZhanli;

        MessageHelper.Broadcast(MessageName.MN_CC_UpdateCity, m_CitysDict[cityID]);

        if (playerID == getMyselfPlayerID())
        {
            string icon = "npc/icon/npc_1";
            string npc = ConstString.UI_CupCountry_Adviser;
            string words = ConstString.UI_CupCountry_BuyBingAccomplish;

            SYSInfoSystem.Instance().AddGuideNotice(icon, npc, words, string.Empty);
        }
    }

    // 发起新战斗
    private void OnFight(int iMsgType, System.IO.MemoryStream kStream)
    {
        if (Game.Instance().GetCurScene() != ELevel.LVL_CupCountry)
        {
            return;
        }

        m_battleData = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(CCBattleData)) as CCBattleData;

        if (null == m_battleData)
        {
            return;
        }

        Game.Instance().LoadCupCountryBattleScene(m_battleData);
    }

    private void OnFightRobber(int iMsgType, System.IO.MemoryStream kStream)
    {
        if (!m_initOver)
        {
            return;
        }

        GameEvent protocol = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;

        List<int> param = protocol.intparam;
        if (null == param || param.Count != 7)
        {//失败抛出的list相比胜利，长度依然是7，但各个位置的值全为0
            MessageHelper.Broadcast(MessageName.MN_CC_RobberRewards, (int[])null);
            return;
        }

        int[] rewards = new int[5];
        rewards[0] = param[2] - param[1];
        rewards[1] = param[3];
        rewards[2] = param[4];
        rewards[3] = param[5];
        rewards[4] = param[6];

        MessageHelper.Broadcast(MessageName.MN_CC_RobberRewards, rewards);
    }

    private void updateCity(CCCity city)
    {
        if (null == city)
        {
            return;
        }
        if(null == findCityByCityID(city.csvID))
        {
            return;
        }

        int lastFaction = findCityByCityID(city.csvID).faction;

        m_CitysDict[city.csvID] = city;

        MessageHelper.Broadcast(MessageName.MN_CC_UpdateCity, findCityByCityID(city.csvID));

        if (city.faction == lastFaction)
        {
            m_bBattleWin = false;
            return;
        }

        List<int> tempWar = new List<int>();
        tempWar.Add(city.csvID);
        tempWar.Add(city.faction);
        tempWar.Add(lastFaction);
        m_bBattleWin = true;
        MessageHelper.Broadcast(MessageName.MN_CC_CityFactionChangeWarning, tempWar);

        _initPathFinder(m_CitysDict.Count);
    }
    #region 血战

    /// <summary>
    /// 收到小队战斗结束的返回协议
    /// </summary>
    private void OnRecDisbandTeam(int iMsgType, System.IO.MemoryStream kStream)
    {
        if (!m_initOver)
        {
            return;
        }
        CCDisbandTeam team = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(CCDisbandTeam)) as CCDisbandTeam;
        if (team.teamId > 0)
        {
            CCMoveTeam moveTeam = findMoveTeamByTeamID(team.teamId);
            if (null != moveTeam)
            {
                if (m_MoveTeamDict.ContainsKey(moveTeam.teamId))
                {
                    m_MoveTeamDict.Remove(moveTeam.teamId);
                }
                MessageHelper.Broadcast(MessageName.MN_CC_DisbandTeam, team);
            }
        }

        updateCity(team.city);
    }

    /// <summary>
    /// 收到更新城市信息的返回协议（CCCity）
    /// </summary>
    private void OnRecSyncCity(int iMsgType, System.IO.MemoryStream kStream)
    {
        if (!m_initOver)
        {
            return;
        }
        CCCity city = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(CCCity)) as CCCity;

        updateCity(city);
    }
    #endregion

    /// <summary>
    /// 收到其它玩家加入城市小队的协议
    /// </summary>
    private void OnRecJoinGroup(int iMsgType, System.IO.MemoryStream kStream)
    {
        if (!m_initOver)
        {
            return;
        }
        if (null == m_MyInfo)
        {
            return;
        }

        GameEvent protocol = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;

        List<int> intparam = protocol.intparam;
        if (null == intparam || intparam.Count != 3)
        {
            return;
        }

        int playerID = intparam[0];
        int culture = intparam[1];
        int zhanli = intparam[2];


        if (null == getMyselfInfo())
        {
            return;
        }

        if (playerID == getMyselfPlayerID())
        {
            return;
        }

        if (zhanli <= 0)
        {
            return;
        }

        if ( !m_CitysDict.ContainsKey(culture) )
        {
            return;
        }

        if ( m_CitysDict[culture] == null )
        {
            return;
        }

        m_CitysDict[culture].playerCnt++;
        m_CitysDict[culture].totalZhanli += zhanli;

        MessageHelper.Broadcast(MessageName.MN_CC_UpdateCity, m_CitysDict[culture]);
    }

    /// <summary>
    /// 收到自身状态改变的协议
    /// </summary>
    private void OnRecSyncPlayer(int iMsgType, System.IO.MemoryStream kStream)
    {
        CCPlayer newPlayer = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(CCPlayer)) as CCPlayer;
        m_MyInfo = newPlayer;
        if (!m_initOver)
        {
            return;
        }

        MessageHelper.Broadcast(MessageName.MN_CC_UpdateSelfInfo);
    }

    /// <summary>
    /// 收到驻城产出资源的协议
    /// </summary>
    private void OnRecPeriodAddRes(int iMsgType, System.IO.MemoryStream kStream)
    {
        if (!m_initOver)
        {
            return;
        }
        if (null == m_MyInfo)
        {
            return;
        }

        GameEvent protocol = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;

        List<int> receiveResources = protocol.intparam;
        int resourceCount = receiveResources.Count / 4;

        // uintparam前三个元素是三种资源的最大储量
        if (null == protocol.uintparam || protocol.uintparam.Count < 3)
        {
            return;
        }

        int myselfPlayerID = getMyselfPlayerID();
        int myCultureID = getMyselfFaction();

        for (int i = 0; i < resourceCount; i++)
        {
            int playerID = receiveResources[i * 4];
            if (myselfPlayerID == playerID)
            {
                int tieAdd = receiveResources[i * 4 + 1];
                int muAdd = receiveResources[i * 4 + 2];
                int shiAdd = receiveResources[i * 4 + 3];

                int tieRes = m_MyInfo.resource[0] + tieAdd;
                int muRes = m_MyInfo.resource[1] + muAdd;
                int shiRes = m_MyInfo.resource[2] + shiAdd;

                if (tieRes > (int)protocol.uintparam[0])
                {
                    tieRes = (int)protocol.uintparam[0];
                }
                if (muRes > protocol.uintparam[1])
                {
                    muRes = (int)protocol.uintparam[1];
                }
                if (shiRes > protocol.uintparam[2])
                {
                    shiRes = (int)protocol.uintparam[2];
                }

                if (m_MyInfo.resource[0] < tieRes)
                {
                    m_MyInfo.resource[0] = tieRes;
                }

                if (m_MyInfo.resource[1] < muRes)
                {
                    m_MyInfo.resource[1] = muRes;
                }

                if (m_MyInfo.resource[2] < shiRes)
                {
                    m_MyInfo.resource[2] = shiRes;
                }

                //抛消息更新按钮状态
                MessageHelper.Broadcast(MessageName.MN_CC_UpdateSelfInfo);

                return;
            }
        }
    }

    /// <summary>
    /// 收到抢劫流寇返回的抢劫战绩
    /// </summary>
    private void OnRecPeriodAddSZ(int iMsgType, System.IO.MemoryStream kStream)
    {
        if (!m_initOver)
        {
            return;
        }
        if (null == m_MyInfo)
        {
            return;
        }

        GameEvent protocol = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;

        List<int> param = protocol.intparam;
        if (!m_CitysDict.ContainsKey(param[0]))
        {
            return;
        }

        m_CitysDict[param[0]].shanzei = param[1];

        MessageHelper.Broadcast(MessageName.MN_CC_UpdateCity, m_CitysDict[param[0]]);
    }

    /// <summary>
    /// 收到战斗结束的协议
    /// </summary>
    private void OnRecBattleFinish(int iMsgType, System.IO.MemoryStream kStream)
    {
        if (!m_initOver)
        {
            return;
        }
        ReqQueryFinalRewardInfo();
    }

    /// <summary>
    /// 收到阶段更换的协议
    /// </summary>
    private void OnRecUpdateSeasonState(int iMsgType, System.IO.MemoryStream kStream)
    {//这个自身城市状态改变在国战赛季的切换中会调用，比如战争阶段切换到冷却阶段

        GameEvent protocol = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;

        List<int> stageInfo = protocol.intparam;
        if (null == stageInfo || stageInfo.Count != 4)
        {
            return;
        }

        updateSeasonInfo(stageInfo[0], stageInfo[1], stageInfo[2], stageInfo[3]);

        MessageHelper.Broadcast(MessageName.MN_CC_SeasonSwitch);
    }

    /// <summary>
    /// 收到进入国战界面时候刷新关注事件标记的协议
    /// </summary>
    private void OnRecFoucusEvent(int iMsgType, System.IO.MemoryStream kStream)
    {
        GameEvent protocol = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;

        List<int> eventInfo = protocol.intparam;
        List<uint> cityList = protocol.uintparam;

        m_focusEventInfo = eventInfo;
        m_nowFocusEventCityList = cityList;

        MessageHelper.Broadcast(MessageName.MN_CC_INITFOUCUSEVENT);

        SetZhanGongDoubled();
        for (int i = 0; i < m_focusEventInfo.Count / 3; ++i)
        {
            if (m_focusEventInfo[i * 3 + 2] == 1)
            {
                // 显示可领取红点.
                MessageHelper.Broadcast(MessageName.MN_CC_FOCUSEVENTCANRECEIVE, true);
                return;
            }
        }
    }

    /// <summary>
    /// 收到领取奖励的回包
    /// </summary>
    private void OnRecReceiveEventReward(int iMsgType, System.IO.MemoryStream kStream)
    {
        if (!m_initOver)
        {
            return;
        }

        GameEvent protocol = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;

        List<int> eventInfo = protocol.intparam;

        int eventID = eventInfo[0];

        MessageHelper.Broadcast(MessageName.MN_CC_FOCUSEVENTRECEIVED, eventID);

        MessageHelper.Broadcast(MessageName.MN_CC_FOCUSEVENTCANRECEIVE, false);

        ReqOpenFocusEvent();
    }

    private void OnRecSyncFocusEvent(int iMsgType, System.IO.MemoryStream kStream)
    {
        GameEvent kMessage = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;

        if (kMessage.eventtype != 0)
        {
            List<int> eventInfo = kMessage.intparam;
            //eventinfo[0] 保存开启的事件数据 || eventInfo[1] 关闭的事件数据
            if(null != eventInfo)
            {
                m_kFocusEventCloseTime = UT_TimeSystem.CTimeToDate((ulong)eventInfo[1]);
                MessageHelper.Broadcast(MessageName.MN_CC_SYNCFOCUSEVENT, eventInfo);
            }
        }

        ReqFocusEventInfo();
    }

    private void OnRecFinalRewardInfo(int iMsgType, System.IO.MemoryStream kStream)
    {
        if (!m_initOver)
        {
            return;
        }

        m_rewardInfo = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(CCFinalRewardInfo)) as CCFinalRewardInfo;

        if (null != m_rewardInfo)
        {
            m_countryData.m_kStageID = (int)CCState.CC_STAGE_END;

            MessageHelper.Broadcast(MessageName.MN_CC_SeasonSwitch);
        }
    }

    private void OnRecFactionOut(int iMsgType, System.IO.MemoryStream kStream)
    {
        if (!m_initOver)
        {
            return;
        }

        GameEvent protocol = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;

        List<int> param = protocol.intparam;
        if (null == param || param.Count != 3)
        {
            return;
        }

        int from = param[0];
        int by = param[1];
        int turn = param[2];

        string fromFaction = string.Empty;
        string byFaction = string.Empty;

        CSVCupCountryFaction.Item fromItem = CSVCupCountryFaction.Instance().GetItem(from);
        CSVCupCountryFaction.Item byItem = CSVCupCountryFaction.Instance().GetItem(by);
        if (null == fromItem || null == byItem)
        {
            return;
        }

        fromFaction = StringHelper.GetRgbaTextStr(fromItem.strName, fromItem.nTextColor, true);
        byFaction = StringHelper.GetRgbaTextStr(byItem.strName, byItem.nTextColor, true);

        string description = string.Empty;

        // 我方出局
        if (from == getMyselfFaction())
        {
            description = StringHelper.SafeStringFormat(ConstString.UI_CupCountry_YourNationDead, byFaction);
			KillerName = byFaction;
            MessageHelper.Broadcast(MessageName.MN_CC_YOURFACTIONDEAD, description);
        }
        else
        {
            string[] _param = { fromFaction, byFaction };
            description = StringHelper.SafeStringFormat(ConstString.UI_CupCountry_DeadNation, _param);

            MessageHelper.Broadcast(MessageName.MN_CC_OTHERFACTIONDEAD, description);
        }
    }

    #endregion

    // 根据国战服务器发来的协议来初始化城池数据
    private void _initCitysDict(CCGroupInfo ccGroupInfo)
    {
        if (null == ccGroupInfo.citys || ccGroupInfo.citys.Count == 0)
        {
            return;
        }

        List<CCCity> ccCities = ccGroupInfo.citys;
        int cityNum = ccCities.Count;

        // 城池数据注册更新
        m_CitysDict.Clear();
        for(int i = 0; i < cityNum; i++)
        {
            CCCity city = ccCities[i];
            m_CitysDict.Add(city.csvID, city);
        }
    }

    // 初始化自己的数据
    private void _initMyInfo(CCGroupInfo ccGroupInfo)
    {
        if (null == ccGroupInfo.selfInfo)
        {
            return;
        }
        m_MyInfo = ccGroupInfo.selfInfo;

    }

    // 根据国战服务器发来的协议来初始化附近的队伍信息
    private void _initMoveTeamList(CCGroupInfo ccGroupInfo)
    {
        m_MoveTeamDict.Clear();
        if (ccGroupInfo.teams != null)
        {
            foreach (CCMoveTeam moveTeam in ccGroupInfo.teams)
            {
                m_MoveTeamDict.Add(moveTeam.teamId, moveTeam);
            }
        }
        
    }

    /// <summary>
    /// 非小地图行军路径压缩
    /// </summary>
    private void _initPathDot()
    {
        m_MoveTeamPathList.Clear();

        // 挖掘城市间行军分割路径点
        foreach (var item in CSVCupCountryPaths.Instance().m_kItems.Values)
        {
            bool bReverse = false;

            int beginCity = item.nFromCity;
            int endCity = item.nTarCity;

            if (item.nFromCity > item.nTarCity)
            {
                bReverse = true;
                beginCity = item.nTarCity;
                endCity = item.nFromCity;
            }

            int[] key = new int[] { beginCity, endCity };

            List<Vector3> tempPath = new List<Vector3>();

            tempPath = getPathDotList(item);
            if (bReverse == true)
            {
                tempPath.Reverse();
            }

            if (!containsInPathDotDict(key))
            {
                CCMoveTeamPath disPoint = new CCMoveTeamPath(key, tempPath);
                m_MoveTeamPathList.Add(disPoint);
            }
            else
            {
                Debug.LogError("CSVCupCountryPaths中有" + key[0] + key[1] + "相同路径，请检查.");
            }
        }
    }

    // 判断是否存在pointCitys对应的路径
    public bool containsInPathDotDict(int[] cityIDs)
    {
        foreach (CCMoveTeamPath moveTeamPath in m_MoveTeamPathList)
        {
            if (moveTeamPath.key[0] == cityIDs[0] && moveTeamPath.key[1] == cityIDs[1])
            {
                return true;
            }
        }
        return false;
    }

    // 取得城市路径点
    private List<Vector3> getPathDotList(CSVCupCountryPaths.Item _item)
    {
        List<Vector3> _pathList = new List<Vector3>();
        if (!_item.strPath1.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath1));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath2.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath2));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath3.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath3));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath4.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath4));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath5.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath5));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath6.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath6));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath7.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath7));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath8.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath8));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath9.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath9));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath10.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath10));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath11.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath11));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath12.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath12));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath13.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath13));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath14.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath14));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath15.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath15));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath16.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath16));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath17.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath17));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath18.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath18));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath19.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath19));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath20.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath20));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath21.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath21));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath22.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath22));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath23.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath23));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath24.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath24));
        }
        else
        {
            return _pathList;
        }
        if (!_item.strPath25.Equals("NULL"))
        {
            _pathList.Add(getVector3(_item.strPath25));
        }
        else
        {
            return _pathList;
        }


        return _pathList;
    }

    /// <summary>
    /// 返回Vector3坐标
    /// </summary>
    /// <returns>The vector3.</returns>
    /// <param name="strPath">String path.</param>
    public Vector3 getVector3(string strPath)
    {
        Vector3 tempVector3 = Vector3.zero;
        string[] data = strPath.Split('|');
        if (data.Length == 3)
        {
            float x, y, z;
            if (float.TryParse(data[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(data[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y) && float.TryParse(data[2], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
            {
                tempVector3 = new Vector3(x, y, z);
                return tempVector3;
            }
            else
            {
                Debug.LogError("请检查[" + strPath + "]坐标。");
                return tempVector3;
            }
        }
        else
        {
            Debug.LogError("请检查[" + strPath + "]坐标。");
        }
        return tempVector3;
    }

    private void OnRecZhanbao(int iMsgType, System.IO.MemoryStream kStream)
    {
        if (!m_initOver)
        {
            return;
        }

        CCPlayback kMessage = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(CCPlayback)) as CCPlayback;

        if (null != kMessage && null != kMessage.playback && kMessage.playback.Count != 0)
        {
            m_lSituationChanges = kMessage.playback;
        }
    }
	
	public void ReqToplist(ECupCountryTopType eType)
    {
        if (!m_initOver)
        {
            return;
        }
		
		GameEvent protocol = new GameEvent();	
		protocol.intparam = new List<int>();
		protocol.intparam.Add((int)eType);
		Game.Instance().GetNetMsgSender().Send(protocol, ProtocolType.CC_TOP_INFO);
	}
	
	/// <summary>
	/// 收到toplist排行榜信息
	/// </summary>
    private void OnRecTop(int iMsgType, System.IO.MemoryStream kStream)
    {
        if (!m_initOver)
        {
            return;
        }
		
		m_toplist = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCTopList)) as SCTopList;

		MessageHelper.Broadcast(MessageName.MN_CC_TopDataUpdate);
	}
	
	/// <summary>
	/// 取Dirty状态
	/// </summary>
    public int GetToplistDirtyFlag()
	{
		return m_topDirtyFlag;
	}
	
	/// <summary>
	/// 取当前缓存的toplist数据
	/// </summary>
    public SCTopList GetToplist()
	{
		return m_toplist;
	}

    public CCBattleData GetBattleData()
    {
        return m_battleData;
    }

    private void EnterCupcountryScene(bool needSave = false)
    {
	#if UNITY_EDITOR
        UT.Assert(PlayerData.Instance().IsSceneReady(ELevel.LVL_CupCountry) == true);
	#endif

        AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_SCENE_BGM);
		Game.Instance().LoadScene(ELevel.LVL_CupCountry, true, false, 0);
    }

    private void updateSeasonInfo(int seasonID, int stageID, int initDate, int curServerTime)
    {
        m_countryData.m_kSeasonID = seasonID;
        m_countryData.m_kStageID = stageID;
        int startDate = initDate + m_countryData.m_kSeasonID * m_cupcountryConf.nPeriodDuration * 24 * 3600;
        m_countryData.m_kWarStart = startDate + m_cupcountryConf.nPreDuration * 60;
        m_countryData.m_kWarEnd = m_countryData.m_kWarStart + m_cupcountryConf.nBattleDuration * 60;
        m_countryData.m_kSeasonEnd = startDate + m_cupcountryConf.nPeriodDuration * 24 * 3600;

        m_initDateTime = DateTime.Now;

        m_countryData.m_masterServerTimeDelta = curServerTime;
    }

    public ulong GetCCServerTime()
    {
        return Singleton<UT_TimeSystem>.Instance().GetServerTime();
    }

    /// <summary>
    /// 每赛季需要毛玻璃方式提示玩家信息
    /// </summary>
    public CupCountryData GetCupCountryData()
    {
        return m_countryData;
    }

    #region 踢人

    public void OnReqKickMember(int nPlayerID)
    {
        GameEvent kMessage = new GameEvent();
        kMessage.intparam = new List<int>();
        kMessage.intparam.Add(nPlayerID);
        Game.Instance().GetNetMsgSender().Send(kMessage, ProtocolType.CC_KICK_TEAM_MEMBER);
    }

    private void OnRecKickMember(int iMsgType, System.IO.MemoryStream kStream)
    {
        GameEvent kReceived = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        if (null == kReceived || null == kReceived.intparam || kReceived.intparam.Count < 2)
        {
            return;
        }

        int nTeamId = kReceived.intparam[0];
        int nPlayerId = kReceived.intparam[1];

        CCMoveTeam team = findMoveTeamByTeamID(nTeamId);
        if (null == team || null == team.players)
        {
            return;
        }

        CCPlayer player = findTeammateByPlayerID(team, nPlayerId);
        if(null == player)
        {
            return;
        }
        team.players.Remove(player);

        // 通知刷新
        MessageHelper.Broadcast(MessageName.MN_CC_KICKMEMBER, nTeamId, nPlayerId);
    }

    #endregion

    #region 城内队伍

    public void QuerySelfFactionTeamsFromCity(int fromCityID, int nTargetId)
    {
        GameEvent kMessage = new GameEvent();
        kMessage.eventtype = (int)CCChangeEventType.CHANGE_EVENT_REQ;
        kMessage.intparam = new List<int>();
        kMessage.intparam.Add(fromCityID);
        kMessage.intparam.Add(nTargetId);
        Game.Instance().GetNetMsgSender().Send(kMessage, ProtocolType.CC_QUERY_CITY_TEAMS);
    }

    private void OnRecCityTeams(int iMsgType, System.IO.MemoryStream kStream)
    {
        Debug.LogWarning("Get---------Fight---------Team");
        CCGroupInfo ccms = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(CCGroupInfo)) as CCGroupInfo;
        List<CCMoveTeam> teams = ccms.teams;

        if (null != teams)
        {
            foreach (CCMoveTeam tempteam in teams)
            {
                m_MoveTeamDict[tempteam.teamId] = tempteam;
            }
        }
        MessageHelper.Broadcast(MessageName.MN_CC_RefreshTeamlist);
    }

    #endregion

    #region 帮派帮旗

    public void OnReqGuildFlagList()
    {
        GameEvent kMessage = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(kMessage, ProtocolType.CC_QUERY_FLAGLIST);
    }

    private void OnRecGuildFlagList(int iMsgType, System.IO.MemoryStream kStream)
    {
        m_kGuildFlags = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(CCGuildFlags)) as CCGuildFlags;
        MessageHelper.Broadcast(MessageName.MN_CC_ShowGuildFlags);
    }

    private void OnRecGuildFlagOneCity(int iMsgType, System.IO.MemoryStream kStream)
    {
        CCGuildFlag kFlag = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(CCGuildFlag)) as CCGuildFlag;
        if (null == m_kGuildFlags || null == m_kGuildFlags.guildFlag)
        {
            m_kGuildFlags = new CCGuildFlags();
            m_kGuildFlags.guildFlag = new List<CCGuildFlag>();
            m_kGuildFlags.guildFlag.Add(kFlag);
        }
        else
        {
            // 对所有已有数据查询更新替换
            bool bUpdated = false;
            for (int i = 0; i < m_kGuildFlags.guildFlag.Count; i++)
            {
                if (m_kGuildFlags.guildFlag[i].guildId == kFlag.guildId)
                {
                    m_kGuildFlags.guildFlag.RemoveAt(i);
                    m_kGuildFlags.guildFlag.Add(kFlag);
                    bUpdated = true;
                    break;
                }
            }

            if (!bUpdated)
            {
                m_kGuildFlags.guildFlag.Add(kFlag);
            }
        }

        MessageHelper.Broadcast(MessageName.MN_CC_ShowGuildFlags);
    }

    public CCGuildFlags GetGuildFlags()
    {
        return m_kGuildFlags;
    }

    public void OnReqGetCityFlag(int nCityID)
    {
        GameEvent kMessage = new GameEvent();
        kMessage.intparam = new List<int>();
        kMessage.intparam.Add(nCityID);
        Game.Instance().GetNetMsgSender().Send(kMessage, ProtocolType.CC_QUERY_CITY_FLAG_DETAIL);
    }

    private void OnRecCityFlag(int iMsgType, System.IO.MemoryStream kStream)
    {
        CCGuildFlags kFlags = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(CCGuildFlags)) as CCGuildFlags;
        MessageHelper.Broadcast(MessageName.MN_CC_ShowCityFlag, kFlags);
    }

    public void OnReqSetGuildFlag(int nCityID, string strTime)
    {
        GameEvent kMessage = new GameEvent();
        kMessage.intparam = new List<int>();
        kMessage.intparam.Add(nCityID);
        kMessage.strparam = new List<string>();
        kMessage.strparam.Add(strTime);
        Game.Instance().GetNetMsgSender().Send(kMessage, ProtocolType.CC_SET_FLAG);
    }

    public int GetResLimit(int nIndex)
    {
        int nResLimit = 0;
        CSVCupCountryConf.Item kConf = CSVCupCountryConf.Instance().GetItem(1);
        if (null != kConf)
        {
            if (nIndex >=  kConf.arrResMax.Length || nIndex < 0)
            {
                return nResLimit;
            }
            nResLimit = kConf.arrResMax[nIndex];
        }
        return nResLimit;
    }

    public string GetCityName(int nCityId)
    {
        string name = string.Empty;
        CSVCupCountryCitys.Item kConf = CSVCupCountryCitys.Instance().GetItem(nCityId);
        if(null != kConf)
        {
            name = kConf.strName;
        }
        return name;
    }

    public string GetTeamBuffTexName(int nId)
    {
        string texName = string.Empty;
        CSVCupCountryTeamBuff.Item kConf = CSVCupCountryTeamBuff.Instance().GetItem(nId);
        if(null != kConf)
        {
            texName = kConf.strTex;
        }
        return texName;
    }

    #endregion

    #region 自动补兵

    public  void OnReqSetZhujunCount(int nCount)
    {
        GameEvent kMessage = new GameEvent();
        kMessage.intparam = new List<int>();
        kMessage.intparam.Add(nCount);
        Game.Instance().GetNetMsgSender().Send(kMessage, ProtocolType.CC_AUTO_BUY_BINGLI);
    }

    #endregion

    #region Buff

    public void OnReqSelectBuff(int nId)
    {
        GameEvent kMessage = new GameEvent();
        kMessage.intparam = new List<int>();
        kMessage.intparam.Add(nId);
        Game.Instance().GetNetMsgSender().Send(kMessage, ProtocolType.CC_BUY_BUFF);
    }

    private void OnRecSelectBuff(int iMsgType, System.IO.MemoryStream kStream)
    {
        // 返回更新
        CCMoveTeam team = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(CCMoveTeam)) as CCMoveTeam;
        if (null == team)
        {
            return;
        }

        // 获取自身数据所属队伍
        CCMoveTeam localTeam = findMoveTeamByTeamID(team.teamId);
        if (null == localTeam)
        {
            return;
        }

        localTeam.buffID = team.buffID;
        localTeam.reachTime = team.reachTime;

        int myPlayerId = (int)PlayerData.Instance().GetPlayerID();
        CCPlayer player = findTeammateByPlayerID(myPlayerId);
        if (null != player)
        {
            MessageHelper.Broadcast(MessageName.MN_CC_FightTeamUpdate, player);
        }
    }

    #endregion

    #region 自动补兵

    private void OnRecAutoBingliData(int iMsgType, System.IO.MemoryStream kStream)
    {
        m_kAutoBingliData = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(CCAutoBuyBingli)) as CCAutoBuyBingli;

        // 取消自动补兵
        if (0 == m_kAutoBingliData.autoBuyBingliInitCount)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_GuildFlag_Text14);
        }

        MessageHelper.Broadcast(MessageName.MN_CC_AutoBingli_Change);
    }

    private void OnRecBuyAutoBingli(int iMsgType, System.IO.MemoryStream kStream)
    {
        GameEvent kMessage = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        int nInitCount = kMessage.intparam[0];

        if (null == m_kAutoBingliData)
        {
            m_kAutoBingliData = new CCAutoBuyBingli();
        }
        m_kAutoBingliData.autoBuyBingliInitCount = nInitCount;
        m_kAutoBingliData.autoBuyBingliFinishCount = 0;
        SYSInfoSystem.Instance().AddUIMessageNotice(string.Format(ConstString.UI_GuildFlag_Text15, nInitCount));
        MessageHelper.Broadcast(MessageName.MN_CC_AutoBingli_Change);
    }

    public CCAutoBuyBingli GetAutoBingliData()
    {
        return m_kAutoBingliData;
    }

    /// <summary>
    /// 获取补兵次数
    /// </summary>
    /// <returns></returns>
    public int GetAutoBingliCount()
    {
        if(null == m_kAutoBingliData)
        {
            return 0;
        }
        return m_kAutoBingliData.autoBuyBingliInitCount - m_kAutoBingliData.autoBuyBingliFinishCount;
    }

    #endregion

    #region 个人战报

    public void OnReqBattleRecord()
    {
        GameEvent kMessage = new GameEvent();
        Game.Instance().GetNetMsgSender().Send(kMessage, ProtocolType.CC_QUERY_SELF_BATTLE_RECORDS);
    }

    private void OnRecBattleRecord(int iMsgType, System.IO.MemoryStream kStream)
    {
        m_kBattleRecord = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(CCSelfBRecordList)) as CCSelfBRecordList;
        if (null != m_kBattleRecord && null != m_kBattleRecord.battleList)
        {
            m_kBattleRecord.battleList.Reverse();
        }
        MessageHelper.Broadcast(MessageName.MN_CC_GetFightReport);
    }

    public CCSelfBRecordList GetBattleRecord()
    {
        return m_kBattleRecord;
    }

    public string GetServerName(int nServerId)
    {
        string name = string.Empty;
        CSVCupCountryServers.Item kConf = CSVCupCountryServers.Instance().GetItem(nServerId);
        if(null == kConf)
        {
            return name;
        }
        name = kConf.nServerName;
        return name;
    }
    #endregion

    //////////////////////////////////////////////////////////////////////////
    #region 骚扰战

    public int GetMaxBingli()
    {
        CCPlayer kSelf = getMyselfInfo();
        int bingli = GetMaxBingliByZhanli(kSelf.zhanli);
        return bingli;
    }

    /// <summary>
    /// new 骚扰战，目前需要消耗多少兵力
    /// </summary>
    public int GetHarassingResources()
    {
        int nCost = 0;
        CSVCupCountryConf.Item kItem = CSVCupCountryConf.Instance().GetItem(1);
        if(null != kItem)
        {
            nCost = kItem.nRaoxiCostBingli;
        }
        return nCost;
    }

    /// <summary>
    /// 获取当前各类资源数量
    /// </summary>
    public int GetCurResources(ECCRewardGroup eType)
    {
        int nTotal = 0;
        switch(eType)
        {
            case ECCRewardGroup.E_CC_RG_TIE :
                nTotal = m_MyInfo.resource[0];
                break;
            case ECCRewardGroup.E_CC_RG_MU:
                nTotal = m_MyInfo.resource[1];
                break;
            case ECCRewardGroup.E_CC_RG_SHI:
                nTotal = m_MyInfo.resource[2];
                break;
            default:
                nTotal = m_MyInfo.bingli;
                break;
        }
        return nTotal;
    }

    public void OnReqHarassing(int nCityID)
    {
        GameEvent kMessage = new GameEvent();
        m_nHarassingCity = nCityID;
        Game.Instance().GetNetMsgSender().Send(kMessage, ProtocolType.CC_RAO_XI_QUERY);
    }

    /// <summary>
    /// 骚扰战斗信息，先由它打开界面，界面还不显示出来，但会有个毛玻璃遮挡，等到布阵界面关掉后，再显示骚扰界面
    /// </summary>
    private void OnRecHarassingQuery(int iMsgType, System.IO.MemoryStream kStream)
    {
        GameEvent kMessage = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;

        if (null != kMessage && null != kMessage.intparam && kMessage.intparam.Count > 0)
        {
            int nFormation = kMessage.intparam[0];
            if (Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_CupCountry_Harassing))
            {
                return;
            }
            GameObject goHarasing = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_CupCountry_Harassing);
            UICupCountryHarassing scriptHarasing = goHarasing.GetComponent<UICupCountryHarassing>();
            scriptHarasing.SetData(m_nHarassingCity,nFormation);
        }
    }

    public void OnReqHarassingAttackConfirm(int nCityID, int nType)
    {
        GameEvent kMessage = new GameEvent();
        kMessage.intparam = new List<int>();
        kMessage.intparam.Add(nCityID);
        kMessage.intparam.Add(nType);
        Game.Instance().GetNetMsgSender().Send(kMessage, ProtocolType.CC_RAO_XI_GO);
    }

    public List<CCRaoxiInfo> GetAllHarassingList()
    {
        return m_kListRaoxi;
    }

    /// <summary>
    /// 骚扰战新出现，在大地图上代表兵团的按钮处，需添加该按钮（CCMoveTeam中包含类型字段，需自己判断，非骚扰的按原逻辑继续执行）
    /// </summary>
    private void OnRecNewHarassingList(int iMsgType, System.IO.MemoryStream kStream)
    {
        CCRaoxiInfo kMessage = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(CCRaoxiInfo)) as CCRaoxiInfo;
        if(null == m_kListRaoxi)
        {
            m_kListRaoxi = new List<CCRaoxiInfo>();
        }
        if (!m_kListRaoxi.Contains(kMessage))
        {
            m_kListRaoxi.Add(kMessage);
        }

        MessageHelper.Broadcast(MessageName.MN_CC_GetNewHarassingTeam, kMessage);
    }

    private void _initHarassingTeamList(CCGroupInfo ccGroupInfo)
    {
        m_kListRaoxi.Clear();
        if (ccGroupInfo.raoxiList != null)
        {
            foreach (CCRaoxiInfo raoxiInfo in ccGroupInfo.raoxiList)
            {
                m_kListRaoxi.Add(raoxiInfo);
            }
        }

    }

    /// <summary>
    /// 骚扰事件表示（已打开骚扰界面的情况下），关闭骚扰界面，根据event参数，解析事件类型，打开相应的事件处理界面，传递整个参数列表（带领取结果）
    /// 再次收到的，event为0是骚扰结束，刷新事件界面为结束，可提示领取奖励
    /// </summary>
    private void OnRecHarassingEvent(int iMsgType, System.IO.MemoryStream kStream)
    {
        kHarassingEvent = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        if (null != kHarassingEvent && null != kHarassingEvent.intparam && kHarassingEvent.intparam.Count > 0)
        {
            List<int> kListParam = new List<int>();
            for (int count = 0; count < kHarassingEvent.intparam.Count;count++ )
            {
                kListParam.Add(kHarassingEvent.intparam[count]);
            }

            // 这种情况是 正在打开事件详情界面，收到的是结束时间给也的提升，根据结果刷新
            if (Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_CupCountry_Event))
            {
                if (kListParam[0] == 0)
                {
                    Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_CupCountry_Event);
                }
                else { MessageHelper.Broadcast(MessageName.MN_CC_UpdateHarassingEvent, kListParam); }
            }
                // 正常打开事件界面，收到的是开启类似的
            else
            {
                if (kListParam[0] != 0)
                {
                    MessageHelper.Broadcast(MessageName.MN_CC_ShowHarassingEvent, kListParam);
                }
            }
        }
    }
    /// <summary>
    /// 获取事件详情
    /// </summary>
    public List<int> GetHarassingEvent()
    {
        List<int> kListRaoxi = new List<int>();

        if (null == kHarassingEvent || null == kHarassingEvent.intparam)
        {
            return kListRaoxi;
        }
       
        kListRaoxi = kHarassingEvent.intparam;
        

        return kListRaoxi;
    }
    /// <summary>
    /// 结束事件
    /// </summary>
    public void OnReqFinishEvent(int nParam)
    {
        GameEvent kMessage = new GameEvent();
        kMessage.intparam = new List<int>();
        kMessage.intparam.Add(nParam);
        Game.Instance().GetNetMsgSender().Send(kMessage, ProtocolType.CC_RAO_XI_TALK);
    }

    public string CheckCupCountryResource(int nNeedNum, int nType)
    {
        string strRet = string.Empty;
        if(nType < 1000)
        {
            strRet = SYSInfoSystem.Instance().CheckResource(nNeedNum, (ERewardType)nType, 0);
        }else if(nNeedNum > GetCupCountryResource((ECCRewardGroup)nType))
        {
            strRet = string.Format(ConstString.UI_ResourceNotEnough, GetCupCountryResourceName((ECCRewardGroup)nType));
        }
        return strRet;
    }

    public int GetCupCountryResource(ECCRewardGroup eType)
    {
        CCPlayer kSelf = getMyselfInfo();
        int nNum = 0;
        switch ((ECCRewardGroup)eType)
        {
            case ECCRewardGroup.E_CC_RG_TIE:
                nNum = kSelf.resource[0];
                break;
            case ECCRewardGroup.E_CC_RG_MU:
                nNum = kSelf.resource[1];
                break;
            case ECCRewardGroup.E_CC_RG_SHI:
                nNum = kSelf.resource[2];
                break;
            case ECCRewardGroup.E_CC_RG_BASE_BINGLI:
                nNum = kSelf.bingli;
                break;
        }
        return nNum;
    }

    public string GetCupCountryResourceName(ECCRewardGroup eType)
    {  
        string strName = string.Empty;

        if((int)eType < 1000)
        {
            strName = SYSInfoSystem.Instance().GetResourceName((ERewardType)eType);
            return strName;
        }

        switch(eType)
        {
            case ECCRewardGroup.E_CC_RG_TIE :
                strName = ConstString.UI_CupCOuntry_Resource01;
                break;
            case ECCRewardGroup.E_CC_RG_MU:
                strName = ConstString.UI_CupCOuntry_Resource02;
                break;
            case ECCRewardGroup.E_CC_RG_SHI:
                strName = ConstString.UI_CupCOuntry_Resource03;
                break;
            case ECCRewardGroup.E_CC_RG_BASE_BINGLI:
                strName = ConstString.UI_CupCOuntry_Resource04;
                break;
            case ECCRewardGroup.E_CC_RG_ATTACK_BINGLI:
                strName = ConstString.UI_CupCOuntry_Resource05;
                break;
            case ECCRewardGroup.E_CC_RG_DEFENCE_BINGLI:
                strName = ConstString.UI_CupCOuntry_Resource06;
                break;
        }
        return strName;
    }

    public string GetCupCountryResourceTexName(ECCRewardGroup eType)
    {
        string strTexName = string.Empty;
        switch(eType)
        {
            case ECCRewardGroup.E_CC_RG_TIE:
                strTexName = "Common/ResouceIcon/Small/icon_stone_tex";
                break;
            case ECCRewardGroup.E_CC_RG_MU:
                strTexName = "Common/ResouceIcon/Small/icon_wood_tex";
                break;
            case ECCRewardGroup.E_CC_RG_SHI:
                strTexName = "Common/ResouceIcon/Small/icon_grain_tex";
                break;
            case ECCRewardGroup.E_CC_RG_ATTACK_BINGLI:
                strTexName = "UI/WorldWar/CityItem/icon_attack_tex";
                break;
            case ECCRewardGroup.E_CC_RG_DEFENCE_BINGLI:
                strTexName = "UI/WorldWar/CityItem/icon_defend_tex";
                break;
            case ECCRewardGroup.E_CC_RG_BASE_BINGLI:
                strTexName = "Common/ResouceIcon/Small/icon_troops_tex";
                break;
        }
        return strTexName;
    }

    private void OnRecCupCountryReward(int iMsgType, System.IO.MemoryStream kStream)
    {
        GameEvent kMessage = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        if(null != kMessage && null != kMessage.intparam && kMessage.intparam.Count > 2)
        {
            if(0 != kMessage.intparam[0])
            {
                switch(kMessage.intparam[0])
                {
                    case 1003:
                    case 1004:
                        int nRes = kMessage.intparam[2];
                        SYSInfoSystem.Instance().AddNotice(kMessage.intparam[0],kMessage.intparam[1],(int)ERewardType.ERT_CC_HARASSING, nRes);
                        break;
                }
            }
        }
    }
    #endregion

    //////////////////////////////////////////////////////////////////////////BUFF

    // 请求buff剩余时间
    public void OnReqCityBuff(int nCityId)
    {
        GameEvent kMessage = new GameEvent();
        kMessage.intparam = new List<int>();
        kMessage.intparam.Add(nCityId);
        Game.Instance().GetNetMsgSender().Send(kMessage, ProtocolType.CC_INFO_CITY_QUERY);
    }

    private void OnRecCityBuff(int iMsgType, System.IO.MemoryStream kStream)
    {
        GameEvent kMessage = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        if(null != kMessage && null != kMessage.intparam && kMessage.intparam.Count > 1)
        {
            if(0 != kMessage.intparam[0])
            {
                MessageHelper.Broadcast(MessageName.MN_CC_CityBuff, kMessage.intparam);
            }
        }
    }

    public string GetMyJunJie()
    {
        int nJunJie = 0; 
        CCPlayer tempInfo = getMyselfInfo();
        if(null != tempInfo)
        {
            nJunJie = tempInfo.zhangong;
        }
        return getJunjie(nJunJie);
    }

    /// <summary>
    /// 获取势力信息
    /// </summary>
    public CSVCupCountryFaction.Item GetFaction(int nFaction)
    {
        CSVCupCountryFaction.Item effectConfig = CSVCupCountryFaction.Instance().GetItem(nFaction);
        if (null != effectConfig)
        {
            return effectConfig;
        }
        return null;
    }

    /// <summary>
    /// 设置是否是PVP标记
    /// </summary>
    public void SetPVPFlag(bool flag)
    {
        m_bEnterPvP = flag;
    }

    public bool GetPVPFlag()
    {
        return m_bEnterPvP;
    }

    private void OnRecCupCountryEnterBuzhen(int iMsgType, System.IO.MemoryStream kStream)
    {
        // 返回的消息处理
        m_kCupCountryPVPInfo = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCPvPInfo)) as SCPvPInfo;

        if (!Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_BUZHEN))
        {
            GameObject ui = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_BUZHEN, 14, -1);
            UIBuzhenMain scriptMain = ui.GetComponent<UIBuzhenMain>();
            scriptMain.m_bAutoFight = true;
            scriptMain.SetExitConfirm(true);

            List<int> kEnemyHead = new List<int>();
            for(int i =0; i < m_kCupCountryPVPInfo.kWarriorInfo.Count; i++)
            {
                kEnemyHead.Add(m_kCupCountryPVPInfo.kWarriorInfo[i].csvcardid);
            }
            scriptMain.SetEnemyHead(kEnemyHead, m_kCupCountryPVPInfo.strName);

            MessageHelper.Broadcast(MessageName.MN_CC_CupCountryHideUI, false);
        }
    }

    public SCPvPInfo GetPVPInfo()
    {
        return m_kCupCountryPVPInfo;
    }

    /// <summary>
    /// 发起PVP
    /// </summary>
    public void OnReqCupCountryPVPStart(int nType)
    {
        GameEvent kMessage = new GameEvent();
        kMessage.intparam = new List<int>();
        kMessage.intparam.Add(nType);
        Game.Instance().GetNetMsgSender().Send(kMessage, ProtocolType.CS_PVP_A_BUZHEN);
    }

    /// <summary>
    /// 骚扰战开启关闭通知
    /// </summary>
    private void OnRecCupCountryNotice(int iMsgType, System.IO.MemoryStream kStream)
    {
        GameEvent kMessage = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        if (null != kMessage && null != kMessage.intparam && kMessage.intparam.Count > 0)
        {
            int nID = kMessage.intparam[0];
            CSVCupCountryCitys.Item kConf = CSVCupCountryCitys.Instance().GetItem(nID);
            if(null == kConf)
            {
                return;
            }
            SYSInfoSystem.Instance().AddUIMessageNotice(string.Format(ConstString.UI_CupCountry_Harassing20,kConf.strName));
        }
    }

    public int GetZengBingLimit(ECupCountryCityBuff eType, int nCityId)
    {
        int nRet = 0;
        CSVCupCountryCitys.Item kConf = CSVCupCountryCitys.Instance().GetItem(nCityId);
        if(null == kConf)
        {
            return nRet;
        }
        if(eType == ECupCountryCityBuff.ECCCB_Attack)
        {
            nRet = kConf.nAttackZengyiMax;
        }
        else
        {
            nRet = kConf.nDefenceZengyiMax;
        }
        return nRet;
    }
}
