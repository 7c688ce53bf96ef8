/*
 * Describes the warriors going into a battle. Each CCWarriorDesc bundles one warrior's id,
 * military type, side, troop counts, combat power and spawn point. CCMilitaryDesc keeps them in an
 * ordered list that callers fill with AddGroupDef and read back by count and index.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 显示时创建，战斗计算描述。
/// </summary>
public class CCWarriorDesc
{
	// 武将的ID
    public int m_playerID;

    // 士兵数量
    public int m_nBingli;
    public int m_nMaxBingli;
    public int m_nZhanli;
    public Vector3 m_kSpawnPoint;

    public CCMiliType m_eMiliType;

    public ESide m_eSide;

    public CCWarriorDesc(int playerID, CCMiliType eMiliType, ESide side, int nBingli, int maxBingli, int zhanli, Vector3 kSpawPoint)
	{
        m_playerID = playerID;
        m_eMiliType = eMiliType;
        m_eSide = side;
        m_nBingli = nBingli;
        m_nMaxBingli = maxBingli;
        m_kSpawnPoint = kSpawPoint;
        m_nZhanli = zhanli;
	}
};

/// <summary>
/// 军队描述包
/// </summary>
public class CCMilitaryDesc
{
    private List<CCWarriorDesc>		m_lsGroupDefs;

	public CCMilitaryDesc()
	{
		m_lsGroupDefs = new List<CCWarriorDesc>();
	}
	
	public void AddGroupDef( CCWarriorDesc kGroupDef )
	{
		m_lsGroupDefs.Add( kGroupDef );
	}
	
	public int GetGroupDefCount()
	{
		return m_lsGroupDefs.Count;
	}
	
	public CCWarriorDesc GetGroupDefAt( int nIndex )
	{
		// The index must lie from 0 to GetGroupDefCount() minus one, otherwise List indexing
		// throws ArgumentOutOfRangeException.
		return m_lsGroupDefs[nIndex];
	}
};
