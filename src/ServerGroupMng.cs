/*
 * Plain data holders for server connection details. A server group owns lists of game servers and
 * CMM servers, and ConnectInfo describes one connection target. Each Clear method resets its
 * fields in place.
 */
using System;
using System.Collections.Generic;

public class CGameServerInfo
{
    public int m_iServerID;

    public void Clear()
    {
        m_iServerID = 0;
    }
};

public class CCMMServerInfo
{
    public int m_iServerID;
    public string m_strIP;
    public int m_iPort;
    public int m_iState;

    public void Clear()
    {
        m_iServerID = 0;
        m_iPort = 0;
        m_iState = 0;
        // Resets the IP to an empty string rather than null.
        m_strIP = string.Empty;
    }
};

public class ServerGroupInfo
{
    public int m_iGroupID;
    public List<CGameServerInfo> m_kGameServerInfo = new List<CGameServerInfo>();
    public List<CCMMServerInfo> m_kCMMServerInfo = new List<CCMMServerInfo>();

    /// <summary>
    /// Empties both lists but keeps the same list objects.
    /// </summary>
    public void Clear()
    {
        m_iGroupID = 0;
        m_kGameServerInfo.Clear();
        m_kCMMServerInfo.Clear();
    }
};

public class ConnectInfo
{
    public string m_strIP = String.Empty;
    public int m_iPort;
    public int m_iGameServerID;
    public int m_iState;
    public int m_iType;
    public string m_strConnectName = string.Empty;   
};
