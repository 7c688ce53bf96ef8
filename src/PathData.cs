using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One directed road of the guild war map, from one building to another (m_iID is src*100+dst).
/// Points are added by index; the reverse road (m_bBack) shares the points of the forward one and
/// walks them from the highest index down. CaculateLength orders the points into m_kPosList and
/// measures them, after which GetPos turns a progress of 0..1 into a place on the road.
/// </summary>
public class PathData
{
    public int m_iID = 0;
    public bool m_bBack = false;
    public Vector3 m_kCenterPos = Vector3.zero;
    public float m_fLength = 0f;
    public List<Vector3> m_kPosList = new List<Vector3>();

    private SortedDictionary<int, Vector3> m_kPoints = new SortedDictionary<int, Vector3>();
    private List<float> m_kDistance = new List<float>();
    private List<BattlePair> m_kBattleList = new List<BattlePair>();

    public void AddPoint(int iIndex, Vector3 kPoint)
    {
        m_kPoints[iIndex] = kPoint;
        _Order();
    }

    public void AddBattlePoint(Vector3 kDefence, Vector3 kAttack)
    {
        m_kBattleList.Add(new BattlePair(kDefence, kAttack));
    }

    private void _Order()
    {
        m_kPosList.Clear();
        foreach (KeyValuePair<int, Vector3> kPair in m_kPoints)
        {
            m_kPosList.Add(kPair.Value);
        }
        if (m_bBack)
        {
            m_kPosList.Reverse();
        }
    }

    /// <summary>
    /// Orders the points for the road's direction and sums the lengths of its segments; the
    /// distance walked to each point is kept for GetPos.
    /// </summary>
    public void CaculateLength()
    {
        _Order();
        m_kDistance.Clear();
        m_fLength = 0f;
        for (int i = 0; i < m_kPosList.Count; ++i)
        {
            if (i > 0)
            {
                m_fLength += Vector3.Distance(m_kPosList[i - 1], m_kPosList[i]);
            }
            m_kDistance.Add(m_fLength);
        }
    }

    /// <summary>
    /// kPos is the place reached after fProgress (clamped to 0..1) of the road, and kTarget the
    /// next point ahead of it, for facing. At the end of the road kTarget lies one step further in
    /// the direction of the last segment. False when the road has no point.
    /// </summary>
    public bool GetPos(float fProgress, out Vector3 kPos, out Vector3 kTarget)
    {
        kPos = m_kCenterPos;
        kTarget = m_kCenterPos;
        if (m_kPosList.Count == 0)
        {
            return false;
        }
        if (m_kDistance.Count != m_kPosList.Count)
        {
            CaculateLength();
        }

        fProgress = Mathf.Clamp01(fProgress);
        if (m_kPosList.Count == 1 || m_fLength <= 0f)
        {
            kPos = m_kPosList[0];
            kTarget = m_kPosList[m_kPosList.Count - 1];
            return true;
        }

        float fWalked = fProgress * m_fLength;
        for (int i = 1; i < m_kPosList.Count; ++i)
        {
            if (fWalked <= m_kDistance[i])
            {
                float fSegment = m_kDistance[i] - m_kDistance[i - 1];
                float fRate = fSegment > 0f ? (fWalked - m_kDistance[i - 1]) / fSegment : 1f;
                kPos = Vector3.Lerp(m_kPosList[i - 1], m_kPosList[i], fRate);
                kTarget = m_kPosList[i];
                if (kTarget == kPos)
                {
                    kTarget = kPos + (m_kPosList[i] - m_kPosList[i - 1]);
                }
                return true;
            }
        }

        int iLast = m_kPosList.Count - 1;
        kPos = m_kPosList[iLast];
        kTarget = kPos + (m_kPosList[iLast] - m_kPosList[iLast - 1]);
        return true;
    }

    /// <summary>
    /// The fighting spot for one id (a player id keeps the same spot); null when the road has none.
    /// </summary>
    public BattlePair GetBattlePos(int iID)
    {
        return BattlePair.PickFor(m_kBattleList, iID);
    }

    public BattlePair GetBattlePosRandom()
    {
        return BattlePair.PickRandom(m_kBattleList);
    }
}
