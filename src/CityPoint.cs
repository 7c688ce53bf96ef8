using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One building of the guild war map: its centre and the fighting spots around it.
/// </summary>
public class CityPoint
{
    public int m_iID = 0;
    public Vector3 m_kCenterPos = Vector3.zero;

    private List<BattlePair> m_kBattleList = new List<BattlePair>();

    public void AddBattlePos(Vector3 kDefence, Vector3 kAttack)
    {
        m_kBattleList.Add(new BattlePair(kDefence, kAttack));
    }

    /// <summary>
    /// The fighting spot for one id (a player id keeps the same spot); null when there is none.
    /// </summary>
    public BattlePair GetBattlePos(int iID)
    {
        if (m_kBattleList.Count == 0)
        {
            return null;
        }
        int iIndex = iID % m_kBattleList.Count;
        if (iIndex < 0)
        {
            iIndex += m_kBattleList.Count;
        }
        return m_kBattleList[iIndex];
    }

    public BattlePair GetRandomPos()
    {
        if (m_kBattleList.Count == 0)
        {
            return null;
        }
        return m_kBattleList[Random.Range(0, m_kBattleList.Count)];
    }
}
