using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 移动部队的路线
/// </summary>
public class CCMoveTeamPath
{
    /// <summary>
    /// 路线起止点
    /// </summary>
    public int[] key = new int[2];
    /// <summary>
    /// 路线
    /// </summary>
    public List<Vector3> pathList;

    public CCMoveTeamPath()
    {
    }

    /// <summary>
    /// Stores the arrays passed in by reference and does not copy them.
    /// </summary>
    public CCMoveTeamPath(int[] _key, List<Vector3> _pathList)
    {
        key = _key;
        pathList = _pathList;
    }
}

public class CCPrebattleData
{
    public int m_kCityID;
    public int m_kPreFaction;
    public int[] m_kOwnBuff;

    public CCPrebattleData(int cityID, int preFaction, int[] ownBuff)
    {
        m_kCityID = cityID;
        m_kPreFaction = preFaction;
        m_kOwnBuff = ownBuff;
    }
}

/// <summary>
/// 形式变更数据
/// </summary>
public class SituationChange
{
    /// <summary>
    /// 来源城池ID
    /// </summary>
    public int fromCityID;
    /// <summary>
    /// 变更城池的阵营(为0表示没变更)
    /// </summary>
    public int CityID;
    /// <summary>
    /// 变更前的阵营
    /// </summary>
    public int fromFaction = 0;
    /// <summary>
    /// 变更后的阵营
    /// </summary>
    public int toFaction = 0;
}

/// <summary>
/// 跨服国战赛季数据
/// </summary>
public class CupCountryData
{
    /// <summary>
    /// 赛季ID
    /// </summary>
    public int m_kSeasonID;
    /// <summary>
    /// 赛季阶段ID
    /// </summary>
    public int m_kStageID;
    /// <summary>
    /// 备战倒计时
    /// </summary>
    public int m_kWarStart;
    /// <summary>
    /// 开战倒计时
    /// </summary>
    public int m_kWarEnd;
    /// <summary>
    /// 赛季结束倒计时
    /// </summary>
    public int m_kSeasonEnd;
    /// <summary>
    /// 主控服时间偏移量
    /// </summary>
    public int m_masterServerTimeDelta;
}
