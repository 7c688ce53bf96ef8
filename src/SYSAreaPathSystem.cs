using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds the way between city maps. A walk to an NPC on another map first goes to the portal of
/// the current map that starts the shortest run of portals to the NPC's map; the destination map
/// and NPC are kept here so that the player object of the next map carries the walk on.
/// </summary>
public class SYSAreaPathSystem : Singleton<SYSAreaPathSystem>
{
    public int m_kGotoDestMapID = 0;       // 寻路的目标地图, 0 为没有跨地图寻路
    public int m_iGotoDestNpcId = 0;       // 寻路的目标NPC

    private UT_PathFindingMapData m_kMapData = new UT_PathFindingMapData();
    private PathHelper m_kPathHelper = new PathHelper();

    public SYSAreaPathSystem()
    {
    }

    /// <summary>
    /// Reads the portals of CSVAreaPath (the tables must be loaded) and builds the map graph.
    /// </summary>
    public void Init()
    {
        m_kGotoDestMapID = 0;
        m_iGotoDestNpcId = 0;
        m_kMapData.Load();
        _MakeGraph();
    }

    private void _MakeGraph()
    {
        m_kPathHelper.Clear();
        List<int> kMaps = m_kMapData.GetMapIDs();
        for (int i = 0; i < kMaps.Count; ++i)
        {
            m_kPathHelper.GetNodeIndex(kMaps[i], true);
        }

        // Every portal is one step; the search then gives the run with the fewest portals.
        List<stEdgeNode> kEdges = new List<stEdgeNode>();
        List<KeyValuePair<int, int>> kLinks = m_kMapData.GetLinks();
        for (int i = 0; i < kLinks.Count; ++i)
        {
            int iNode1 = m_kPathHelper.GetNodeIndex(kLinks[i].Key);
            int iNode2 = m_kPathHelper.GetNodeIndex(kLinks[i].Value);
            kEdges.Add(new stEdgeNode(iNode1, iNode2, 1));
        }
        m_kPathHelper.m_pathFinder.MakeGraph(0, kMaps.Count - 1, kEdges);
    }

    /// <summary>
    /// The maps to walk through from iFromMapID to iToMapID, both included; null when no run of
    /// portals joins them.
    /// </summary>
    public List<int> SearchMapPath(int iFromMapID, int iToMapID)
    {
        if (!m_kMapData.m_bLoaded)
        {
            Init();
        }

        int iStart = m_kPathHelper.GetNodeIndex(iFromMapID);
        int iEnd = m_kPathHelper.GetNodeIndex(iToMapID);
        if (iStart < 0 || iEnd < 0)
        {
            return null;
        }

        List<uint> kPath = new List<uint>();
        if (!m_kPathHelper.m_pathFinder.Search((uint)iStart, (uint)iEnd, kPath))
        {
            return null;
        }

        List<int> kMaps = new List<int>();
        for (int i = 0; i < kPath.Count; ++i)
        {
            kMaps.Add(m_kPathHelper.GetIndexNode((int)kPath[i]));
        }
        return kMaps;
    }

    /// <summary>
    /// Where to walk on map iCurMapID to go on towards iDestMapID: the entry of the portal to the
    /// next map of the shortest run. Vector3.zero when the maps are the same or not joined.
    /// </summary>
    public Vector3 GetEnterPos(int iCurMapID, int iDestMapID)
    {
        Vector3 kPos = Vector3.zero;
        if (iCurMapID == iDestMapID)
        {
            return kPos;
        }

        List<int> kMaps = SearchMapPath(iCurMapID, iDestMapID);
        if (null == kMaps || kMaps.Count < 2)
        {
            Debug.LogError(string.Format("SYSAreaPathSystem: no way from map {0} to map {1}", iCurMapID, iDestMapID));
            return kPos;
        }

        if (!m_kMapData.GetEnterPos(iCurMapID, kMaps[1], out kPos))
        {
            Debug.LogError(string.Format("SYSAreaPathSystem: map {0} has no portal to map {1}", iCurMapID, kMaps[1]));
        }
        return kPos;
    }
}
