/*
 * Maps arbitrary node IDs to dense zero-based indices in first-seen order, and back again; Clear
 * resets the mapping, the path dictionary and the PathFinder together.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PathHelper
{
    Dictionary<int, int> m_node2Index = new Dictionary<int, int>();
    List<int> m_index2Node = new List<int>();
    public Dictionary<int,List<int>> m_pathDict = new Dictionary<int, List<int>>();
    public PathFinder m_pathFinder = new PathFinder ();

    public void Clear()
    {
        m_pathFinder.Init ();
        m_node2Index.Clear ();
        m_index2Node.Clear ();
        m_pathDict.Clear ();
    }
    
    /// <summary>
    /// IDs 57 then 12 get indices 0 and 1, and asking for 57 again returns 0. An unknown ID without
    /// create returns -1.
    /// </summary>
    public int GetNodeIndex(int nodeID, bool create = false)
    {
        if (m_node2Index.ContainsKey(nodeID))
        {
            return m_node2Index[nodeID];
        }
        if (!create)
        {
            return -1;
        }
        int index = m_node2Index.Count;
        m_node2Index[nodeID] = index;
        m_index2Node.Add(nodeID);
        return index;
    }
    /// <summary>
    /// An out-of-range index yields 0, not -1.
    /// </summary>
    public int GetIndexNode(int index)
    {
        if (index >= 0 && index < m_index2Node.Count)
        {
            return m_index2Node[index];
        }
        return 0;
    }
}
