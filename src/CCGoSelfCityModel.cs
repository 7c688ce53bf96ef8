/*
 * Plain data record with public fields only: m_kMovePointList starts as an empty list of point
 * lists, and every other field keeps its default until other code sets it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CCGoSelfCityModel {
    public int                  m_kPlayerID;
    public string               m_kPlayerName;
    public List<List<Vector3>>  m_kMovePointList = new List<List<Vector3>>();
    public List<float>          m_kCityToCityDistance;
    public float                m_kAllDistance;
    public float                m_kGoSelfCityArriveUseTime;
    public float                m_kGoSelfCityGoTime;
    public float                m_kGoSelfCityArriveTime;
    public GameObject           m_kGoSelfCityModel;
}
