using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The map data of the city path finding: which city map leads to which through a portal, and
/// where that portal's entry lies on the map it leaves. Filled from the CSVAreaPath table, one row
/// a portal (iMapID the map it stands on, iTargetMapID the map it leads to, fX/fY/fZ its entry).
/// </summary>
public class UT_PathFindingMapData
{
    /// <summary>
    /// What a resource-harvest event turned out to be (the event flag that UTF8String's
    /// GetResEventInfo and GetResEventTitel read).
    /// </summary>
    public enum ResEventResult
    {
        Event_No_Info = 0,
        Event_No_Good,
        Event_No_Gain,
        Event_No_Story,
        Event_Gain_Sth,
    }

    // map id -> (target map id -> entry position on the map)
    private Dictionary<int, Dictionary<int, Vector3>> m_kLinks = new Dictionary<int, Dictionary<int, Vector3>>();

    public bool m_bLoaded = false;

    public void Clear()
    {
        m_kLinks.Clear();
        m_bLoaded = false;
    }

    /// <summary>
    /// Reads every portal of CSVAreaPath; a row leading to its own map is skipped.
    /// </summary>
    public void Load()
    {
        Clear();
        foreach (CSVAreaPath.Item kItem in CSVAreaPath.Instance().m_kItems.Values)
        {
            if (null == kItem || kItem.iMapID == kItem.iTargetMapID)
            {
                continue;
            }
            AddLink(kItem.iMapID, kItem.iTargetMapID, new Vector3(kItem.fX, kItem.fY, kItem.fZ));
        }
        m_bLoaded = true;
    }

    public void AddLink(int iMapID, int iTargetMapID, Vector3 kEnterPos)
    {
        Dictionary<int, Vector3> kTargets = null;
        if (!m_kLinks.TryGetValue(iMapID, out kTargets))
        {
            kTargets = new Dictionary<int, Vector3>();
            m_kLinks.Add(iMapID, kTargets);
        }
        kTargets[iTargetMapID] = kEnterPos;
    }

    public bool HasLink(int iMapID, int iTargetMapID)
    {
        Dictionary<int, Vector3> kTargets = null;
        return m_kLinks.TryGetValue(iMapID, out kTargets) && kTargets.ContainsKey(iTargetMapID);
    }

    /// <summary>
    /// The entry of the portal on iMapID that leads to iTargetMapID; false when there is none.
    /// </summary>
    public bool GetEnterPos(int iMapID, int iTargetMapID, out Vector3 kEnterPos)
    {
        kEnterPos = Vector3.zero;
        Dictionary<int, Vector3> kTargets = null;
        if (!m_kLinks.TryGetValue(iMapID, out kTargets))
        {
            return false;
        }
        return kTargets.TryGetValue(iTargetMapID, out kEnterPos);
    }

    /// <summary>
    /// Every map a portal stands on or leads to.
    /// </summary>
    public List<int> GetMapIDs()
    {
        List<int> kMaps = new List<int>();
        foreach (KeyValuePair<int, Dictionary<int, Vector3>> kPair in m_kLinks)
        {
            if (!kMaps.Contains(kPair.Key))
            {
                kMaps.Add(kPair.Key);
            }
            foreach (int iTarget in kPair.Value.Keys)
            {
                if (!kMaps.Contains(iTarget))
                {
                    kMaps.Add(iTarget);
                }
            }
        }
        return kMaps;
    }

    /// <summary>
    /// Every portal as (map, target map).
    /// </summary>
    public List<KeyValuePair<int, int>> GetLinks()
    {
        List<KeyValuePair<int, int>> kList = new List<KeyValuePair<int, int>>();
        foreach (KeyValuePair<int, Dictionary<int, Vector3>> kPair in m_kLinks)
        {
            foreach (int iTarget in kPair.Value.Keys)
            {
                kList.Add(new KeyValuePair<int, int>(kPair.Key, iTarget));
            }
        }
        return kList;
    }
}
