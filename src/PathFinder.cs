using System.Collections.Generic;

/// <summary>
/// One undirected edge of the path graph: two node indexes and the cost of going between them.
/// </summary>
public struct stEdgeNode
{
    public int m_iNode1;
    public int m_iNode2;
    public int m_iWeight;

    public stEdgeNode(int iNode1, int iNode2, int iWeight)
    {
        m_iNode1 = iNode1;
        m_iNode2 = iNode2;
        m_iWeight = iWeight;
    }
}

/// <summary>
/// Shortest-path search over a graph of numbered nodes (Dijkstra). MakeGraph builds the graph
/// from undirected edges; Search fills the node sequence from start to end, both included.
/// </summary>
public class PathFinder
{
    private class Link
    {
        public int m_iTo;
        public int m_iWeight;

        public Link(int iTo, int iWeight)
        {
            m_iTo = iTo;
            m_iWeight = iWeight;
        }
    }

    private int m_iMinNode = 0;
    private int m_iMaxNode = -1;
    private Dictionary<int, List<Link>> m_kLinks = new Dictionary<int, List<Link>>();

    public PathFinder()
    {
    }

    /// <summary>
    /// Forgets the graph; Search finds nothing until MakeGraph runs again.
    /// </summary>
    public void Init()
    {
        m_iMinNode = 0;
        m_iMaxNode = -1;
        m_kLinks.Clear();
    }

    /// <summary>
    /// Nodes iMinNode..iMaxNode take part; an edge naming a node outside that range widens it.
    /// Negative weights count as 0, and an edge given twice keeps its lower cost.
    /// </summary>
    public void MakeGraph(int iMinNode, int iMaxNode, List<stEdgeNode> kEdges)
    {
        m_kLinks.Clear();
        m_iMinNode = iMinNode;
        m_iMaxNode = iMaxNode;
        if (null == kEdges)
        {
            return;
        }
        for (int i = 0; i < kEdges.Count; ++i)
        {
            stEdgeNode kEdge = kEdges[i];
            if (kEdge.m_iNode1 < 0 || kEdge.m_iNode2 < 0)
            {
                continue;
            }
            int iWeight = kEdge.m_iWeight < 0 ? 0 : kEdge.m_iWeight;
            _AddLink(kEdge.m_iNode1, kEdge.m_iNode2, iWeight);
            _AddLink(kEdge.m_iNode2, kEdge.m_iNode1, iWeight);
            if (kEdge.m_iNode1 < m_iMinNode || kEdge.m_iNode2 < m_iMinNode)
            {
                m_iMinNode = System.Math.Min(kEdge.m_iNode1, kEdge.m_iNode2);
            }
            if (kEdge.m_iNode1 > m_iMaxNode || kEdge.m_iNode2 > m_iMaxNode)
            {
                m_iMaxNode = System.Math.Max(kEdge.m_iNode1, kEdge.m_iNode2);
            }
        }
    }

    private void _AddLink(int iFrom, int iTo, int iWeight)
    {
        List<Link> kList = null;
        if (!m_kLinks.TryGetValue(iFrom, out kList))
        {
            kList = new List<Link>();
            m_kLinks.Add(iFrom, kList);
        }
        for (int i = 0; i < kList.Count; ++i)
        {
            if (kList[i].m_iTo == iTo)
            {
                if (iWeight < kList[i].m_iWeight)
                {
                    kList[i].m_iWeight = iWeight;
                }
                return;
            }
        }
        kList.Add(new Link(iTo, iWeight));
    }

    /// <summary>
    /// Cheapest route from iStart to iEnd. On success kPath holds the nodes in walking order,
    /// iStart first and iEnd last, and true is returned; otherwise kPath is left empty.
    /// </summary>
    public bool Search(uint iStart, uint iEnd, List<uint> kPath)
    {
        if (null == kPath)
        {
            return false;
        }
        kPath.Clear();

        int iFrom = (int)iStart;
        int iTo = (int)iEnd;
        if (iFrom < m_iMinNode || iFrom > m_iMaxNode || iTo < m_iMinNode || iTo > m_iMaxNode)
        {
            return false;
        }
        if (iFrom == iTo)
        {
            kPath.Add(iStart);
            return true;
        }

        Dictionary<int, int> kCost = new Dictionary<int, int>();
        Dictionary<int, int> kPrev = new Dictionary<int, int>();
        HashSet<int> kDone = new HashSet<int>();
        kCost[iFrom] = 0;

        while (true)
        {
            // The open node with the lowest cost is settled next.
            int iCur = -1;
            int iCurCost = int.MaxValue;
            foreach (KeyValuePair<int, int> kPair in kCost)
            {
                if (!kDone.Contains(kPair.Key) && kPair.Value < iCurCost)
                {
                    iCur = kPair.Key;
                    iCurCost = kPair.Value;
                }
            }
            if (iCur < 0)
            {
                return false;
            }
            if (iCur == iTo)
            {
                break;
            }
            kDone.Add(iCur);

            List<Link> kList = null;
            if (!m_kLinks.TryGetValue(iCur, out kList))
            {
                continue;
            }
            for (int i = 0; i < kList.Count; ++i)
            {
                Link kLink = kList[i];
                if (kDone.Contains(kLink.m_iTo) || kLink.m_iTo < m_iMinNode || kLink.m_iTo > m_iMaxNode)
                {
                    continue;
                }
                int iNewCost = iCurCost + kLink.m_iWeight;
                int iOldCost;
                if (!kCost.TryGetValue(kLink.m_iTo, out iOldCost) || iNewCost < iOldCost)
                {
                    kCost[kLink.m_iTo] = iNewCost;
                    kPrev[kLink.m_iTo] = iCur;
                }
            }
        }

        int iNode = iTo;
        kPath.Add((uint)iNode);
        while (iNode != iFrom)
        {
            iNode = kPrev[iNode];
            kPath.Add((uint)iNode);
        }
        kPath.Reverse();
        return true;
    }
}
