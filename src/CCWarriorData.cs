/*
 * Plain per-warrior battle record holding player id, troop counts, combat power, spawn point,
 * military type and side, with no logic.
 */
using UnityEngine;

/// <summary>
/// 战斗中武将数据
/// </summary>
public class CCWarriorData
{
	// 数据对应武将的ID
    public int m_playerId;

    // 总兵力
    public int m_nBingli;
    public int m_nBornBingli;
    public int m_nMaxBingli;

    //战力
    public int m_nZhanli;
    public Vector3 m_kSpawnPoint;

    public CCMiliType m_eMiliType;

    public ESide m_eSide;
};
