/*
 * Keeps the client's view of game servers and picks the gateway (IP and port) to connect to.
 * UpdateServerInfo splits a "||"-separated payload into LAN or WAN group lists and stores server
 * names, server states, SDK URLs and a default server ID. UpdateSelectConnectInfo and
 * GetNewConnectList then read those groups and choose, for each server, the gateway with the
 * lowest state. The selected ConnectInfo is shared by GetEntryServerID, ConnectServer and both
 * SetSelectConnectInfo overloads, and Init seeds it on first access. A coroutine posts a signed
 * request for the player's characters per server, replaces a dictionary with the result and bumps
 * a counter so callers can spot new data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using sanguoprotocol;
using System.Collections.ObjectModel;//readonlycollection
using UnityEngine;
using LitJson;
using Zenbenex.Json;

/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
// 服务器系统类
/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
public class SYSServerSystem
{
    /// <summary>
    /// Created and initialised on the first Instance() call.
    /// </summary>
    private static SYSServerSystem ms_kInstance = null;     // 单体实例

    //记得最近几个登录过的角色信息
    public class ServerCharDetail
    {
        /// <summary>
        /// Used as the key of m_dServerCharDetail. It is read from column 1 of each row returned by
        /// the character request.
        /// </summary>
        public string   ServerId;
        public string   CharName;
        /// <summary>
        /// Read from column 3 of each row. The download path drops a row when this value does not
        /// parse or is not positive.
        /// </summary>
        public int      ZhanLi;
    }


    private enum EServerState
    {
        SERVER_STATE_GOOD = 0,
        SERVER_STATE_NORMAL,
        SERVER_STATE_BAD, // 拥挤 
        SERVER_STATE_MANTAINANCE,
    }
	
    /// <summary>
    /// GetGroupInfo returns this list for type 0. UpdateServerInfo clears and refills it for a LAN
    /// payload.
    /// </summary>
    public List<ServerGroupInfo>    m_LANServerGroupInfo = new List<ServerGroupInfo>(); // 服务器列表
    public List<ServerGroupInfo>    m_WANServerGroupInfo = new List<ServerGroupInfo>();
    /// <summary>
    /// GetNewConnectList rebuilds this list on each call. Index 0 is always the WAN default and
    /// index 1 the LAN default, which is what the index overload of SetSelectConnectInfo relies on.
    /// </summary>
    public List<ConnectInfo>        m_ConnectList = new List<ConnectInfo>();    // 网关列表->当前使用的数据

    /// <summary>
    /// Changed only through SetRealServerID. It is kept apart from the entry server ID taken from
    /// the selected gateway.
    /// </summary>
    private int                     m_iRealServerID = 0;        // 真实的 ServerID, 从角色选择界面进入到游戏界面之后该数据才有效
    private ConnectInfo             m_kDefaultLANConnect = new ConnectInfo();      // 默认 LAN 网关信息
    private ConnectInfo             m_kDefaultWANConnect = new ConnectInfo();      // 默认 WAN 网关信息
    /// <summary>
    /// Starts as the gateway saved in config, or else the WAN default. UpdateSelectConnectInfo may
    /// rewrite its IP and port, or swap in a default.
    /// </summary>
    private ConnectInfo             m_kSelectConnect = new ConnectInfo();           // 玩家选择的服务器  
	/// <summary>
	/// Maps a server ID string to a display name. Entries are only added, never overwritten, until
	/// ClearServerList empties the map.
	/// </summary>
	private Dictionary<string, string>          m_dServerName = new Dictionary<string, string>();
	/// <summary>
	/// Maps a server ID string to a parsed state value, filled from segment 4 of the server list
	/// with first-seen-wins semantics.
	/// </summary>
	private Dictionary<string, int>          m_dServerState = new Dictionary<string, int>();
    /// <summary>
    /// Set to true once a LAN payload contains a server ID other than zero. Nothing in this class
    /// sets it back to false, and ClearServerList leaves it alone.
    /// </summary>
    public bool                     BeConnectLan = false;

    private Dictionary<string, ServerCharDetail>   m_dServerCharDetail = new Dictionary<string, ServerCharDetail>();
    /// <summary>
    /// Incremented after each character-detail fill completes, so a caller holding an older value
    /// knows to re-read the dictionary.
    /// </summary>
    private int                                    m_nSerCharDetListFlag = 0;//服务器推荐列表脏标记

    public SYSServerSystem()
    {         
    }
    //-------------------------------------------------------------------
    // Instance
    //------------------------------------------------------------------- 
    public  static SYSServerSystem Instance()
    {
        // Init runs inside this first call, so SdkInterface data and ConfigSystem must already be
        // usable at first access.
        if (ms_kInstance == null)
        {
            ms_kInstance = new SYSServerSystem();
            ms_kInstance.Init();
        }
        return ms_kInstance;
    }

    //-------------------------------------------------------------------
    // 得到登陆时的服务器ID
    //-------------------------------------------------------------------
    public int  GetEntryServerID()
    {
        // Follows whichever gateway is selected at the moment. It therefore changes after
        // SetSelectConnectInfo, or after UpdateSelectConnectInfo falls back to a default.
        return GetSelectConnectInfo().m_iGameServerID;
    }
	public int  GetRealServerID()
    {
        return m_iRealServerID;
    }
    public void SetRealServerID(int iServerID)
    {
        // Logs only when the value actually changes, so repeated calls with the same ID stay
        // quiet.
        if (m_iRealServerID != iServerID)
        {
            Debug.Log("Set real server ID:" + iServerID);
            m_iRealServerID = iServerID;
        }
    }

    /// <summary>
    /// Empty until a server list with at least four segments arrives. It then holds segment 3
    /// exactly as received, even when that is an empty string.
    /// </summary>
    public string DefaultServerId{private set;get;}

    //------------------------------------------------------------------
    // 初始化第一个登陆網關
    //------------------------------------------------------------------
    public void Init()
    {
        DefaultServerId = string.Empty;

        // Fixed LAN fallback gateway. Its type is 0, which matches the LAN index used by
        // GetGroupInfo.
        m_kDefaultLANConnect.m_iGameServerID    = 10000321;
        m_kDefaultLANConnect.m_strIP            = "192.168.1.46";
        m_kDefaultLANConnect.m_iPort            = 9016;
        m_kDefaultLANConnect.m_strConnectName   = "LAN321";
        m_kDefaultLANConnect.m_iType            = 0;
        

        // The WAN fallback takes its server ID, IP and port from SDK data and has type 1, the WAN
        // index used by GetGroupInfo.
        m_kDefaultWANConnect.m_iGameServerID    = Singleton<SdkInterface>.Instance().Data.WanGameServerDefaultId;
        m_kDefaultWANConnect.m_strIP            = Singleton<SdkInterface>.Instance().Data.WanGameServerDefaultIp;
        m_kDefaultWANConnect.m_iPort            = Singleton<SdkInterface>.Instance().Data.WanGameServerDefaultPort;
        m_kDefaultWANConnect.m_strConnectName   = "WAN";
        m_kDefaultWANConnect.m_iType            = 1;

        int iGameServerID = Singleton<ConfigSystem>.Instance().GetInt(ConfigSystem.ConfigType.Account_GameServerID);

        // A positive saved server ID means a previous choice was stored, so all five connect
        // fields are restored from config. Otherwise the WAN default becomes the selection.
        if (iGameServerID > 0)
        {
            m_kSelectConnect.m_iGameServerID    = iGameServerID;
            m_kSelectConnect.m_strIP            = Singleton<ConfigSystem>.Instance().GetString(ConfigSystem.ConfigType.Account_IP);
            m_kSelectConnect.m_iPort            = Singleton<ConfigSystem>.Instance().GetInt(ConfigSystem.ConfigType.Account_port);
            m_kSelectConnect.m_strConnectName   = Singleton<ConfigSystem>.Instance().GetString(ConfigSystem.ConfigType.Account_ConnectName);
            m_kSelectConnect.m_iType            = Singleton<ConfigSystem>.Instance().GetInt(ConfigSystem.ConfigType.Account_ConnectType);
        } 
        else
        {
            m_kSelectConnect = m_kDefaultWANConnect;
        }
    }


    /////////////////////////////////////////////////////////////////////////////////////////////////
    //                                  获取服务器分组列表
    /////////////////////////////////////////////////////////////////////////////////////////////////
    List<ServerGroupInfo> GetGroupInfo(int iType)
    {
        // 0 selects the LAN list and 1 the WAN list. Any other value yields null, and
        // UpdateServerInfo stops early on null.
        if (iType == 0)
        {
            return m_LANServerGroupInfo;
        }
        else if (iType == 1)
        {
            return m_WANServerGroupInfo;
        }
        return null;
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    //                                  更新服务器分组信息
    /////////////////////////////////////////////////////////////////////////////////////////////////
    public void UpdateServerInfo(string strInfo, ServerGroupType Type)
    {
        int iType = (int)Type;

        Debug.Log(string.Format("{0}, Server List Get Start XXX! ! {1}", Type, strInfo));
        List<ServerGroupInfo> serverGroupList = GetGroupInfo(iType);

        if (serverGroupList == null)
        {
            return;
        }
        // The target list is emptied before parsing. A payload that stops early therefore leaves
        // an empty list rather than the previous groups.
        serverGroupList.Clear();

        // Segment layout: 0 is the group JSON, 1 server names, 2 URL info (WAN only), 3 default
        // server ID, 4 server states, 5 to 8 extra SDK URLs. StringSplitOptions.None keeps empty
        // segments so positions stay fixed; for example "A||||7" splits into "A", "" and "7".
        string[] infos = strInfo.Split(new string[] { "||" }, StringSplitOptions.None);
        CommonJsonModel serverinfoandname = new CommonJsonModel(infos[0]);
        // If the "Array" key is missing, or the array at 170 is empty, the method returns before
        // handling segments 1 to 8. In that case names, URLs and states are not updated either.
        CommonJsonModel jsonobj = serverinfoandname.GetCollection("Array");
        
        if (jsonobj == null)
        {
            return;
        }

        List<CommonJsonModel> jsonlist = jsonobj.GetCollection();

    	int iGroupCount = jsonlist.Count;
    	if (iGroupCount <= 0)
    	{
    		return;
    	}

    	for (int i = 0; i < iGroupCount; ++i )
    	{
    		ServerGroupInfo groupInfo = new ServerGroupInfo();

            CommonJsonModel jObj      = jsonlist[i];
            string          strValue  = jObj.GetValue("GroupID");
    		// Convert.ToInt32 throws FormatException on non-numeric text, and that exception
    		// escapes UpdateServerInfo with the group list only partly filled.
    		groupInfo.m_iGroupID      = System.Convert.ToInt32(strValue);
            CommonJsonModel jGServers = jObj.GetCollection("GameServer");

            if (jGServers != null)
            {
                List<CommonJsonModel> jsonServList = jGServers.GetCollection();

                for (int j = 0; j < jsonServList.Count; ++j)
                {
                    string strSvrInfo = jsonServList[j].GetValue("ID");

                    CGameServerInfo serverInfo = new CGameServerInfo();
                    serverInfo.m_iServerID = System.Convert.ToInt32(strSvrInfo);
                    // Entries whose ID converts to 0 are left out of the group and do not set
                    // BeConnectLan.
                    if (serverInfo.m_iServerID == 0)
                    {
                        continue;
                    }
                    groupInfo.m_kGameServerInfo.Add(serverInfo);
                    if (BeConnectLan == false && (int)Type == 0)
                    {
                        BeConnectLan = true;
                    }
                }
            }

    		// Each group's gateways carry an IP, a port and a state. The selectors below prefer
    		// the gateway with the lowest state that is under 10.
    		CommonJsonModel jCcmServers = jObj.GetCollection("CMMServer");
            if (jCcmServers != null)
            {
                List<CommonJsonModel> jsonCCMList = jCcmServers.GetCollection();

                for (int j = 0; j < jsonCCMList.Count; ++j)
                {
                    string strIP    = jsonCCMList[j].GetValue("IP");
                    string strPort  = jsonCCMList[j].GetValue("Port");
                    string strState = jsonCCMList[j].GetValue("State");

                    CCMMServerInfo serverInfo   = new CCMMServerInfo();
                    serverInfo.m_strIP          = strIP;
                    serverInfo.m_iPort          = System.Convert.ToInt32(strPort);
                    serverInfo.m_iState         = System.Convert.ToInt32(strState);

                    groupInfo.m_kCMMServerInfo.Add(serverInfo);
                }
            }
    		
    		// A group is added even when it has no game servers or no gateways. Selectors skip
    		// such groups because they find no match or no gateway.
    		serverGroupList.Add(groupInfo);
    	}

        if (infos.Length > 1)
        {
            Debug.Log(string.Format("{0}, {1}", Type, infos[1]));
            _updateServerName(infos[1]);
        }

        // URL info in segment 2 is applied only for WAN payloads. A LAN payload ignores it.
        if (infos.Length > 2 && Type == ServerGroupType.SGT_WAN)
        {
            Debug.Log(string.Format("{0}, {1}", Type, infos[2]));
            Singleton<SdkInterface>.Instance().Data.ResetUrlInfo(infos[2], string.Empty);
        }

        if (infos.Length > 3)
        {
            Debug.Log(string.Format("{0}, {1}", Type, infos[3]));
            DefaultServerId = infos[3];
        }
		
		if (infos.Length > 4)
        {
            Debug.Log(string.Format("{0}, {1}", Type, infos[4]));
			_upDateServerState(infos[4]);
        }

        if (infos.Length > 5)
        {
            Debug.Log(string.Format("{0}, {1}", Type, infos[5]));
            // Segments 5 to 8 only overwrite their SDK URL when they are not empty, so an empty
            // slot keeps the URL set earlier.
            if (infos[5] != string.Empty)
            {
                Singleton<SdkInterface>.Instance().Data.BattleRecordUrl = infos[5];
            }
        }

        if (infos.Length > 6)
        {
            Debug.Log(string.Format("{0}, {1}", Type, infos[6]));
            if (infos[6] != string.Empty)
            {
                Singleton<SdkInterface>.Instance().Data.CupTeamUrl = infos[6];
            }
        }

        if (infos.Length > 7)
        {
            Debug.Log(string.Format("{0}, {1}", Type, infos[7]));
            if (infos[7] != string.Empty)
            {
                Singleton<SdkInterface>.Instance().Data.AnnouncementUrl = infos[7];
            }
        }

        if (infos.Length > 8)
        {
            Debug.Log(string.Format("{0}, {1}", Type, infos[8]));
            if (infos[8] != string.Empty)
            {
                Singleton<SdkInterface>.Instance().Data.InstallationDownloadUrl = infos[8];
            }
        }
    }
	
	private void _upDateServerState(string strServerState)
	{
		// The substring check skips JSON parsing when the "serverstate" key cannot be present.
		if (strServerState == null || !strServerState.Contains("serverstate"))
        {
            return;
        }
        CommonJsonModel serverNameCollection = new CommonJsonModel(strServerState);
        CommonJsonModel nameObject = serverNameCollection.GetModel("serverstate");
        if (nameObject == null)
        {
            return;
        }
        foreach (string serverKey in nameObject.GetKeys())
        {
			// A server ID already in the map keeps its first state, so a newer list cannot change
			// it until ClearServerList runs.
			if(!m_dServerState.ContainsKey(serverKey))
			{
				int tempState = -1;
				int.TryParse(nameObject.GetValue(serverKey), out tempState);
				m_dServerState.Add(serverKey, tempState);
			}
        }
	}
	
    private void _updateServerName(string strName)
    {
        // The substring check skips parsing when the "server" key cannot be present.
        if (strName == null || !strName.Contains("server"))
        {
            return;
        }
        CommonJsonModel serverNameCollection    = new CommonJsonModel(strName);
        CommonJsonModel nameObject              = serverNameCollection.GetModel("server");
        if(nameObject == null)
        {
            return;
        }
        foreach (string serverKey in nameObject.GetKeys())
        {
			// A name already stored for an ID is kept, so the first list to name a server wins.
			if(!m_dServerName.ContainsKey(serverKey))
			{
            	m_dServerName.Add(serverKey, nameObject.GetValue(serverKey));
			}
        }
    }

    public string GetServerNameByID(int sid)
    {
        // The int is turned into its decimal text, so ID 12 looks up key "12". An unknown ID
        // returns an empty string, not null.
        if (!m_dServerName.ContainsKey(sid.ToString()))
        {
            return string.Empty;
        }
        return m_dServerName[sid.ToString()];
    }
	
	public string GetServerNameByID(string sid)
    {
        if (!m_dServerName.ContainsKey(sid))
        {
            return string.Empty;
        }
        return m_dServerName[sid.ToString()];
    }
	
    /// <summary>
    /// Returns the live map, so any change a caller makes alters this class's state.
    /// </summary>
    public Dictionary<string, string> GetServerName()
    {
        return m_dServerName;
    }
	
	/// <summary>
	/// Resets names, states, both group lists and the connect list. BeConnectLan, DefaultServerId,
	/// the selected gateway and character details are left as they are.
	/// </summary>
	public void ClearServerList()
	{
		m_dServerName.Clear();
		m_dServerState.Clear();
        m_LANServerGroupInfo.Clear();
        m_WANServerGroupInfo.Clear();
        m_ConnectList.Clear();
	}
	
    /// <summary>
    /// Returns null rather than an empty map when no states are stored, so callers must check for
    /// null.
    /// </summary>
    public Dictionary<string, int> GetServerState()
	{	
		if(0 == m_dServerState.Count)
		{
			return null;
		}
        return m_dServerState;
	}
	
    // 更新当前连接信息
    public ConnectInfo  UpdateSelectConnectInfo()
    {
        bool bFound         = false;

        // A server ID of zero or below skips the search and goes straight to the default fallback
        // below.
        if (m_kSelectConnect.m_iGameServerID > 0)
        {
            List<ServerGroupInfo> serverGroupList = GetGroupInfo(m_kSelectConnect.m_iType);
            for (int i = 0; i < serverGroupList.Count; ++i)
            {
                // 获取服务器数组
                ServerGroupInfo groupInfo   = serverGroupList[i];
                bool bServerFound = false;

                // 检查是否存在玩家选择的服务器
                for (int k = 0; k < groupInfo.m_kGameServerInfo.Count; ++k)
                {
                    CGameServerInfo gameInfo = groupInfo.m_kGameServerInfo[k];
                    if (gameInfo.m_iServerID == m_kSelectConnect.m_iGameServerID)
                    {
                        bServerFound = true;
                        break;
                    }
                }

                // 不存在则切换到下个 server group
                if (!bServerFound)
                {
                    // A group is only considered if it lists the selected server ID.
                    continue;
                }

                // 找到能服务器组的负载均衡服务器
                int iMinState = 10;
                for (int j = 0; j < groupInfo.m_kCMMServerInfo.Count; ++j)
                {
                    CCMMServerInfo ccmInfo = groupInfo.m_kCMMServerInfo[j];
                    if (ccmInfo.m_iState < iMinState)
                    {
                        iMinState = ccmInfo.m_iState;
                        // Only IP and port are written into the selected gateway. Its server ID,
                        // name and type stay as they were.
                        m_kSelectConnect.m_strIP = ccmInfo.m_strIP;
                        m_kSelectConnect.m_iPort = ccmInfo.m_iPort;
                        bFound = true;
                    }
                }
            }
        }
        
        // 不存在的话，重置为默认设置
        if (!bFound)
        {
            // With no qualifying gateway, type 0 falls back to the LAN default and type 1 to the
            // WAN default. Any other type keeps the current selection.
            if (m_kSelectConnect.m_iType == 0)
            {
                m_kSelectConnect = m_kDefaultLANConnect;
            }
            else if (m_kSelectConnect.m_iType == 1)
            {
                m_kSelectConnect = m_kDefaultWANConnect;
            }
        }

        return m_kSelectConnect;
    }

    //------------------------------------------------------------------
    // 取得当前连接信息(以选择的服务器ID为准)
    //------------------------------------------------------------------
    public ConnectInfo GetSelectConnectInfo()
    {
        return m_kSelectConnect;
    }

    //获得新的服务器列表，并返回
    public List<ConnectInfo> GetNewConnectList()
    {
        // The two defaults always take indexes 0 and 1, followed by WAN entries and then LAN
        // entries in group order.
        m_ConnectList.Clear();
        m_ConnectList.Add(m_kDefaultWANConnect);
        m_ConnectList.Add(m_kDefaultLANConnect);

        List<ServerGroupInfo> serverGroupList = GetGroupInfo(1);//wan
        for (int i = 0; i < serverGroupList.Count; ++i)
        {
            ServerGroupInfo groupInfo = serverGroupList[i];
            for (int j = 0; j < groupInfo.m_kGameServerInfo.Count; j++)
            {
                CGameServerInfo gameInfo = groupInfo.m_kGameServerInfo[j];
                // The WAN default's ID is skipped because that server already sits at index 0.
                if (gameInfo.m_iServerID == m_kDefaultWANConnect.m_iGameServerID)
                {
                    continue;
                }

                ConnectInfo connectInfo = new ConnectInfo();
                bool bFound = false;
                // Every server in a group gets that group's lowest-state gateway. A server is left
                // out when none of its group's gateways has a state below 10.
                int iMinState = 10;

                //找到负载最小的ccm
                for (int k = 0; k < groupInfo.m_kCMMServerInfo.Count; ++k)
                {
                    CCMMServerInfo ccmInfo = groupInfo.m_kCMMServerInfo[k];
                    if (ccmInfo.m_iState < iMinState)
                    {
                        iMinState = ccmInfo.m_iState;
                        connectInfo.m_strIP = ccmInfo.m_strIP;
                        connectInfo.m_iPort = ccmInfo.m_iPort;
                        connectInfo.m_iState = ccmInfo.m_iState;
                        connectInfo.m_iType = 1;
                        // The name ends in the server ID modulo 1000. For example, ID 2015 gives
                        // "WAN15".
                        connectInfo.m_strConnectName = "WAN" + (gameInfo.m_iServerID % 1000);
                        connectInfo.m_iGameServerID = gameInfo.m_iServerID;
                        bFound = true;
                    }
                }
                if (bFound)
                {
                    m_ConnectList.Add(connectInfo);
                }
            }
        }

        serverGroupList = GetGroupInfo(0);//lan
        for (int i = 0; i < serverGroupList.Count; ++i )
        {
            ServerGroupInfo groupInfo = serverGroupList[i];
            for (int j = 0; j < groupInfo.m_kGameServerInfo.Count; j++)
            {
                CGameServerInfo gameInfo = groupInfo.m_kGameServerInfo[j];
                // The LAN default's ID is skipped because that server already sits at index 1.
                if (gameInfo.m_iServerID == m_kDefaultLANConnect.m_iGameServerID)
                {
                    continue;
                }
                ConnectInfo connectInfo = new ConnectInfo();
                bool bFound = false;
                int iMinState = 10;
                for (int k = 0; k < groupInfo.m_kCMMServerInfo.Count; ++k)
                {
                    CCMMServerInfo ccmInfo = groupInfo.m_kCMMServerInfo[k];
                    if (ccmInfo.m_iState < iMinState)
                    {
                        iMinState               = ccmInfo.m_iState;
                        connectInfo.m_strIP     = ccmInfo.m_strIP;
                        connectInfo.m_iPort     = ccmInfo.m_iPort;
                        connectInfo.m_iState    = ccmInfo.m_iState;
                        connectInfo.m_iType     = 0;
                        // The LAN name uses the same modulo-1000 rule; ID 2015 gives "LAN15".
                        connectInfo.m_strConnectName = "LAN" + (gameInfo.m_iServerID % 1000);
                        connectInfo.m_iGameServerID  = gameInfo.m_iServerID;
                        bFound = true;
                    }
                }
                if (bFound)
                {
                    m_ConnectList.Add(connectInfo);
                }
            }
        }
        return m_ConnectList;
    }

    //通过索引设定当前的网关连接
    public void SetSelectConnectInfo(int index)
    {
        // The connect list is built on demand, so an index can be used before GetNewConnectList
        // has ever been called.
        if (m_ConnectList.Count == 0)
        {
            GetNewConnectList();
        }
        // An index outside the list leaves the selection unchanged. Index 0 picks the WAN default
        // and index 1 the LAN default.
        for (int i = 0; i < m_ConnectList.Count; ++i)
        {
            if (i == index)           
            {
                m_kSelectConnect = m_ConnectList[i];
                break;
            }
        }
    }

    //通过服务器ID（连接名）设定当前的网关连接
    public void SetSelectConnectInfo(string serverID)
    {
        if (m_ConnectList.Count == 0)
        {
            GetNewConnectList();
        }

        int sid = 0;
        // A server ID that is not numeric leaves the selection unchanged.
        if (!int.TryParse(serverID, out sid))
        {
            return;
        }

        // There is no break, so the last match wins. An ID listed in both WAN and LAN resolves to
        // the LAN entry, because LAN entries come later in the list.
        foreach (ConnectInfo info in m_ConnectList)
        {
            if (info.m_iGameServerID == sid)           
            {
                m_kSelectConnect = info;
            }
        }
    }

    //--------------------------------------------------------------------
    // 连接服务器 - 重置参数
    //--------------------------------------------------------------------
    public bool ConnectServer()
    {
        // Refreshes the selected IP and port from the current group lists first. The connection
        // then uses the lowest-state gateway, or a default if the server is no longer listed.
        UpdateSelectConnectInfo();

        ConnectInfo kConnectInfo = GetSelectConnectInfo();
        NetConnector conn = Game.Instance().GetConnector();
        // Returns whatever ConnectHost reports. No selection state is rolled back on failure.
        return conn.ConnectHost(kConnectInfo.m_strIP, kConnectInfo.m_iPort);
    }

    //---------------------------------------------------------------------
    // 退出服务器
    //---------------------------------------------------------------------
    public void LoginOutServer()
    {
        // Builds the logout message with fixed field values and sends it through the game's
        // sender. No local server state is cleared here.
        CSLogout csLogout = new CSLogout();
        csLogout.prototype = 3;
        csLogout.sizetooshort = 123456789;
        Game.Instance().GetNetMsgSender().Send(csLogout, ProtocolType.CS_LOGOUT);
    }
	
    #region 获取服务器详细信息(角色信息及所在服务器信息)
    //拉取ServerinfoList 
    public void GenServerCharDetailInfo()
    {
        //DownLoadCharDetailInfo是协同过程，因为调用了www读取方法，并等待www结束
        Game.Instance().StartCoroutine(DownLoadCharDetailInfo());
    }

    //从服务器获取serverid、charname以及charinfolist
    System.Collections.IEnumerator DownLoadCharDetailInfo()
    {
        // Runs as a coroutine started on the Game instance. Channel, user ID and request URL are
        // read from SDK data each time it starts.
        int iChannelId = (int)Singleton<SdkInterface>.Instance().Data.ChannelType;
        string strSDKUid = Singleton<SdkInterface>.Instance().Data.SdkUId;
        string strSDKCharInfoUrl = Singleton<SdkInterface>.Instance().Data.GetCharList;

        //md5生成sign
        string key = "<SIGN_KEY>";
        JsonData jsonValue = new JsonData();
        jsonValue["userid"] = strSDKUid;
        jsonValue["channelid"] = iChannelId.ToString();
        // The sign is the MD5 of the user ID, then the channel ID as text, then the key. For
        // example, user "abc" on channel 5 signs "abc5" followed by the key.
        jsonValue["sign"] = Md5Sum.Calc(strSDKUid + iChannelId + key);

        Debug.Log(string.Format("pull the detail data:\nplatfromID:{0}, channelid:{1}, sign:{2}", strSDKUid, jsonValue["channelid"], jsonValue["sign"]));

        //方式一：JSon数据以字符串方式统一POST到目标页面，获取数据
        byte[] postData = Encoding.UTF8.GetBytes(jsonValue.ToJson());

        //发送post请求，mufasa端获取json内容
        WWW www = new WWW(strSDKCharInfoUrl, postData);
        // Suspends the coroutine until the POST completes, then resumes on a later frame.
        yield return www;

        string content = www.text;     //获取返回json数据
        Debug.Log("get the detail data:\n" + content);

        // An empty body ends the coroutine before the clear below, so the old details and dirty
        // flag stay as they were.
        if (content == string.Empty)
        {
            yield break;
        }

        //根据获取的数据，填充数据结构
        m_dServerCharDetail.Clear();

        // Rows are gathered in a fresh map that replaces the field at 663. The earlier map was
        // emptied just before, so references to it held elsewhere now see no entries.
        Dictionary<string, ServerCharDetail> dicCharDetail = new Dictionary<string, ServerCharDetail>();
        
        ServerCharDetail charDetail = new ServerCharDetail();
        // The body is read as a JSON array of rows: index 0 platform ID, 1 server ID, 2 character
        // name, 3 combat power. If parsing throws, the field stays emptied and the flag is not
        // bumped.
        JsonData tmpCharInfo = JsonMapper.ToObject(content);
        for (int i = 0; i < tmpCharInfo.Count; i++)
        {
            Debug.Log(String.Format("SysServerSystem.cs, char detail: serverid {0}, char name:{1}, zhanli:{2}", tmpCharInfo[i][1], tmpCharInfo[i][2], tmpCharInfo[i][3]));
            charDetail = new ServerCharDetail();
            charDetail.ServerId = tmpCharInfo[i][1].ToString();
            bool success = int.TryParse(tmpCharInfo[i][3].ToString(), out charDetail.ZhanLi);
            // A combat value like "abc" fails to parse and a value like 0 is not positive. Both
            // cases are logged and the row is dropped.
            if (!success || charDetail.ZhanLi <= 0)
            {
                Debug.LogError(String.Format("Error zhanli num. Serverid:{0}, Charname:{1}, Zhanli Num:{2}, PlatformID:{3}", tmpCharInfo[i][1], tmpCharInfo[i][2], tmpCharInfo[i][3], tmpCharInfo[i][0]));
                continue;
            }
            charDetail.CharName = tmpCharInfo[i][2].ToString();
            if (dicCharDetail.ContainsKey(charDetail.ServerId))
            {
                string oldCharName = dicCharDetail[charDetail.ServerId].CharName;
                if (!oldCharName.Equals(charDetail.CharName))
                {//已经有了serverid，但charName又不对，可能mufasa活动编写人员配错了，重发现这种情况
                    Debug.LogError("the same serverid with not equals char, please check. server id:" + charDetail.ServerId 
                        + " oldCharName:" + oldCharName + " newCharName:" + charDetail.CharName);
                }
            }
            // A later row for the same server replaces the earlier one. A differing character name
            // is only logged.
            dicCharDetail[charDetail.ServerId] = charDetail;
        }

        m_dServerCharDetail = dicCharDetail;
        // Bumped only after the new map is in place, so a caller polling the flag never sees the
        // count move ahead of the data.
        ++m_nSerCharDetListFlag;

        yield break;
    }
	
    /// <summary>
    /// Runs the same fill logic on a fixed literal without any request. Rows whose column 3
    /// compares equal to false are skipped, and a value that fails to parse is still stored instead
    /// of dropped.
    /// </summary>
    void InitServerCharDetailInfo()
    {
        string mockServerData = @"[[""304040036"",""80000388"",""测试角色甲"",10000000], [""104040067"",""80000501"",""测试角色乙"",1000]]";
        Debug.Log("get the detail data:\n" + mockServerData);

        if (mockServerData == string.Empty)
        {
            return;
        }

        //根据获取的数据，填充数据结构
        m_dServerCharDetail.Clear();

        Dictionary<string, ServerCharDetail> dicCharDetail = new Dictionary<string, ServerCharDetail>();

        ServerCharDetail charDetail = new ServerCharDetail();
        JsonData tmpCharInfo = JsonMapper.ToObject(mockServerData);
        for (int i = 0; i < tmpCharInfo.Count; i++)
        {
            Debug.Log(String.Format("SysServerSystem.cs, char detail: serverid {0}, char name:{1}, zhanli:{2}", tmpCharInfo[i][1], tmpCharInfo[i][2], tmpCharInfo[i][3]));
            charDetail = new ServerCharDetail();

            if (tmpCharInfo[i][3].Equals(false))
            {
                continue;
            }
            charDetail.ServerId = tmpCharInfo[i][1].ToString();
            bool success = int.TryParse(tmpCharInfo[i][3].ToString(), out charDetail.ZhanLi);
            if (!success)
            {
                Debug.LogError(String.Format("Error zhanli num. Serverid:{0}, Charname:{1}, Zhanli Num:{2}, PlatformID:{3}", tmpCharInfo[i][1], tmpCharInfo[i][2], tmpCharInfo[i][3], tmpCharInfo[i][0]));
            }
            charDetail.CharName = tmpCharInfo[i][2].ToString();
            if (dicCharDetail.ContainsKey(charDetail.ServerId))
            {
                string oldCharName = dicCharDetail[charDetail.ServerId].CharName;
                if (!oldCharName.Equals(charDetail.CharName))
                {//已经有了serverid，但charName又不对，可能mufasa活动编写人员配错了，重发现这种情况
                    Debug.LogError("the same serverid with not equals char, please check. server id:" + charDetail.ServerId
                        + " oldCharName:" + oldCharName + " newCharName:" + charDetail.CharName);
                }
            }
            dicCharDetail[charDetail.ServerId] = charDetail;
        }

        m_dServerCharDetail = dicCharDetail;
        ++m_nSerCharDetListFlag;

        return;
    }
	
    /// <summary>
    /// Returns the current map. Each fill empties this map and swaps in a new one, so callers
    /// should fetch again after the dirty flag changes.
    /// </summary>
    public Dictionary<string, ServerCharDetail> GetServerCharDetail()
    {
        return m_dServerCharDetail;
    }
    
    //获取脏标记
    public int GetServerCharDetailDirtyFlag()
    {
        // Compare this value with the one seen last time; a larger value means the character
        // details were refilled.
        return m_nSerCharDetListFlag;
    }

    public ServerCharDetail GetServerCharDetailById(string serverId)
    {
        // Returns null when no character row exists for that server ID.
        if (!m_dServerCharDetail.ContainsKey(serverId))
        {
            return null;
        }
        return m_dServerCharDetail[serverId];
    }

    #endregion
}
