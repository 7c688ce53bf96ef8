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
        return BattlePair.PickFor(m_kBattleList, iID);
    }

    public BattlePair GetRandomPos()
    {
        return BattlePair.PickRandom(m_kBattleList);
    }
}
