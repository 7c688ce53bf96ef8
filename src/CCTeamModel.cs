/*
 * Plain data record of public fields with no initializers, so its arrays stay null and its numbers
 * zero until other code assigns them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CCTeamModel
{
    public int m_kTeamID;  
    public int m_kTeamFaction;
    public int fromCityID;
    public int tarCityID;
    public GameObject[] m_kTeamModels;
    public List<Vector3>[] m_kPathPointList;
    public float[] m_kPathDistances;
    public float m_kPathDistance;
    public float m_kGoTime;
    public float m_kNeedTime;
    public int m_kState;
    public int m_nBuffId;
    public int m_nCreatorId;
}
