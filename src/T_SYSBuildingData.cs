using UnityEngine;

/// <summary>
/// Client-side state of one guild war building: its owner, the two sides' slots and player
/// counts, its state, the conquest progress (the share left at m_fConquereTime, falling by
/// m_fConquerePercentSpeed a second) and the players last seen in it.
/// </summary>
public class T_SYSBuildingData
{
    public uint m_iBuildingID;
    public uint m_iOwnerID;
    public uint m_iIDRed;
    public uint m_iIDBlue;
    public int m_iGuildPlayerCountRed;
    public int m_iGuildPlayerCountBlue;
    public int m_iState;
    public float m_fConquereTime;
    public float m_fConquereLeftPercent = 1f;
    public float m_fConquerePercentSpeed;
    public T_SCViewBuilding m_kBuildPlayers = null;

    public T_SYSBuildingData(uint iBuildingID)
    {
        m_iBuildingID = iBuildingID;
    }

    /// <summary>
    /// Takes the state the server sent; the conquest share is counted from the server time it
    /// was measured at, turned into game time (from now when the server gave no time).
    /// </summary>
    public void SetBuildingStateNode(T_BuildingStateNode kNode)
    {
        if (null == kNode)
        {
            return;
        }
        m_iOwnerID = kNode.m_iOwnerID;
        m_iIDRed = kNode.m_iIDRed;
        m_iIDBlue = kNode.m_iIDBlue;
        m_iGuildPlayerCountRed = kNode.m_iPlayerCountRed;
        m_iGuildPlayerCountBlue = kNode.m_iPlayerCountBlue;
        m_iState = kNode.m_iState;
        m_fConquereLeftPercent = kNode.m_fConquereLeftPercent;
        m_fConquerePercentSpeed = kNode.m_fConquerePercentSpeed;
        m_fConquereTime = Time.time;
        if (kNode.m_iConquereTime > 0)
        {
            ulong nNow = Singleton<UT_TimeSystem>.Instance().GetServerTime();
            if (nNow > kNode.m_iConquereTime)
            {
                m_fConquereTime -= nNow - kNode.m_iConquereTime;
            }
        }
    }

    public void SetBuildPlayers(T_SCViewBuilding kPlayers)
    {
        m_kBuildPlayers = kPlayers;
    }
}
