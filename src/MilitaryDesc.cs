using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// struct for Military Description
/// 
/// A array of this kind of data structer is all the Soldires and commander which will do the Battle.
/// 
/// This is input for Battle, everything depends on the data!
/// </summary>
public class MilitaryDesc
{
    #region MEMBER_VARIABLE
    /// <summary>
    /// Holds one entry for each warrior group, in the order they were added.
    /// </summary>
    private List<WarriorDesc> m_lsGroupDefs;
    #endregion

    #region INTERFACE
    public MilitaryDesc()
    {
        m_lsGroupDefs = new List<WarriorDesc>();
    }

    public void AddGroupDef(WarriorDesc kGroupDef)
    {
        m_lsGroupDefs.Add(kGroupDef);
    }

    public int GetGroupDefCount()
    {
        return m_lsGroupDefs.Count;
    }

    public WarriorDesc GetGroupDefAt(int nIndex)
    {
        return m_lsGroupDefs[nIndex];
    }
    #endregion
}
