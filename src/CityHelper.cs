/*
 * Static helpers for city NPCs and their surroundings. InitialiseNpc stores every object tagged
 * NPC by object name. Lookup, placement, facing and nearby-NPC queries read from that store. A
 * map-to-position table is built from CSV rows the first time it is asked for.
 */
using UnityEngine;
using System.Collections.Generic;

public class CityHelper
{
	/// <summary>
	/// Built on the first call to GetMovingMap, then reused.
	/// </summary>
	static Dictionary<int, List<int>> m_dictCSVMap;
	
	private CityHelper()
	{}
	
	/// <summary>
	/// Keyed by GameObject name, so NPC objects need unique names, as Dictionary.Add throws on a
	/// repeated key.
	/// </summary>
	static Dictionary<string, GameObject> m_kNpcGo = new Dictionary<string, GameObject>();
	
	public static readonly float m_fValidDestinaionDistance = 0.1f;
	/// <summary>
	/// The horizontal radius GetNearbyNPC uses. It also caps the random spread in
	/// GetRandomPositionFromPoint.
	/// </summary>
	public static readonly float m_fValidNpcInteractDistance = 1.8f;
	public static readonly float m_fValidNpcInteractDistanceEx = 2.3f;
	
	static bool m_bNpcInitialized = false;
	public static void InitialiseNpc()
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag("NPC");
		
		m_kNpcGo.Clear ();
		foreach(GameObject go in gos)
		{
			m_kNpcGo.Add(go.name, go);
		}
		
		m_bNpcInitialized = true;
	}
	
	public static void DeinitialiseNpc()
	{
		// Only clears the flag. The stored objects stay in the dictionary until the next
		// InitialiseNpc clears it.
		m_bNpcInitialized = false;
	}
	
	public static bool HasInitializedNpc()
	{
		return m_bNpcInitialized;
	}

    static private Vector3 GetRandomPositionFromPoint(Vector3 pointPos, Vector3 orientation, float angle, float radius)
    {
        //range of angle : [-angle/2, angle/2], radius : [0.7, m_fValidNpcInteractDistance - 0.1]
        if (angle < 0.0f)
        {
            angle *= -1.0f;
        }

        // The radius argument is not read. The distance always comes from the fixed range set just
        // below.
        float fOffsetAngle = UnityEngine.Random.Range(-angle / 2.0f, angle / 2.0f);
        float fOffsetRadius = UnityEngine.Random.Range(0.7f, CityHelper.m_fValidNpcInteractDistance - 0.1f);

        Vector3 retPos = Vector3.zero;

        Vector2 forDir = new Vector2(orientation.x, orientation.z);
        // Vector2.Angle returns 0 to 180, so a negative z flips the result to give a full 0 to 360
        // heading measured from +x. For example, orientation (0,0,1) gives a heading of 90. With a
        // zero offset and a distance of 1, the point is pointPos plus 1 along z. The y of the
        // result stays 0.
        float fBaseAngle = Vector2.Angle(Vector2.right, forDir);
        if (forDir.y < 0.0f)
        {
            fBaseAngle = 360.0f - fBaseAngle;
        }

        float fRadius = (fBaseAngle + fOffsetAngle) * Mathf.Deg2Rad;
        retPos.x = pointPos.x + fOffsetRadius * Mathf.Cos(fRadius);
        retPos.z = pointPos.z + fOffsetRadius * Mathf.Sin(fRadius);

        return retPos;
    }
    public static void GetRandomPositionAroundNpc(int npcId, out Vector3 dest )
    {
        GameObject npcGo = CityHelper.GetNpcGo(npcId);

        // Turns the NPC's local forward into world space, so the half circle of 180 degrees faces
        // the way the NPC faces.
        Vector3 forward = npcGo.transform.localToWorldMatrix.MultiplyVector(Vector3.forward);
        dest = CityHelper.GetRandomPositionFromPoint(npcGo.transform.position, forward, 180.0f, 1.0f);

        return;
    }
	
	static public bool GetNpcPosition(int npcId, ref Vector3 pos)
	{
		GameObject npc = CityHelper.GetNpcGo(npcId);
		if (npc != null)
		{
			pos = npc.transform.position;
			return true;
		}
		return false;
	}

    static public float GetHorizontalDistance(Vector3 from, Vector3 to)
    {
        Vector3 diff = from - to;
        diff.y = 0.0f;
        return diff.magnitude;
    }

    static public GameObject GetNpcGo( int id )
	{
		GameObject npcGo = null;

        string prefabName = string.Empty;
        // Only the last digit of the id chooses the NPC. For example, ids 3 and 13 both map to
        // case 3. The chosen name is then looked up among the objects stored by InitialiseNpc.
        switch (id % 10)
		{
		case 1:
                prefabName = "hanxiandi_prefab";
			break;
		case 2:
                prefabName = "zhangrang_prefab";
			break;
		case 3:
                prefabName = "hetui_prefab";
			break;
		case 4:
                prefabName = "wangweifeng_prefab";
			break;
		case 5:
                prefabName = "wangyuyan_prefab";
			break;
        case 6:
                prefabName = "PortalFx_prefab";
			break;
        case 7:
                prefabName = "robot_prefab";
			break;
        case 8:
                prefabName = "maomei_prefab";
			break;
		default:
			Debug.LogError(string.Format("{0} absence",id) );
			break;
		}

        m_kNpcGo.TryGetValue(prefabName, out npcGo);

		return npcGo;
	}
	
	
	static public void AdjustPlayerOrientationToNpc(Transform tran, int npcId)
	{
		GameObject npcGo = GetNpcGo(npcId);
		
		if( npcGo == null )
		{
			Debug.LogError(string.Format("doesn't get npc {0}", npcId) );
			return ;
		}
		
		Vector3 diff = npcGo.transform.position - tran.position;
		Vector2 tranPos = new Vector2(diff.x, diff.z);
		
		float angle = Vector2.Angle( Vector2.up, tranPos );
		Vector2 temp = Vector2.up;
		// With temp equal to up, this test reduces to -x, so it is negative when the NPC lies
		// toward +x. Worked through: an NPC at +x gives angle 90, then 270, then 90, which is a
		// yaw facing +x. An NPC at -x gives 90, which stays 90, then 270. Only the y euler angle
		// changes.
		if( (temp.x * tranPos.y - Vector2.up.y * tranPos.x) < 0.0f )
		{
			angle = 360 - angle;
		}
		angle = 360 - angle;
		
		tran.localEulerAngles = new Vector3(tran.localEulerAngles.x, angle, tran.localEulerAngles.z);	
	}
	
	/// <summary>
	/// Leaves npcId unchanged if NPCs are not initialised, if no NPC is within range, or if the
	/// nearest match has no CP_ConversationNpc component.
	/// </summary>
	static public void GetNearbyNPC(Vector3 dest, ref int npcId)
	{
		if(!m_bNpcInitialized)
			return;
		
		foreach(KeyValuePair<string,GameObject> kvp in m_kNpcGo)
		{
			Vector3 pos = kvp.Value.transform.position;
			float distance = Vector2.Distance(new Vector2(dest.x, dest.z), new Vector2(pos.x, pos.z) );
			
			if( distance < m_fValidNpcInteractDistance )
			{
                CP_ConversationNpc convNpc = kvp.Value.GetComponent<CP_ConversationNpc>();
                if (convNpc != null)
                {
                    npcId = kvp.Value.GetComponent<CP_ConversationNpc>().m_nNpcId;
                }

                // Stops at the first NPC within range in dictionary order, not at the closest one.
                break;
			}
		}
	}
	
	static public Dictionary<int, List<int>> GetMovingMap()
	{
		if(m_dictCSVMap == null)
		{
			m_dictCSVMap = new Dictionary<int, List<int>>();
			
			// Reads rows with ids 1, 2, 3 and so on until the first id that returns no row, so any
			// row after a gap in the ids is never read. Row ids are grouped by map id, with no
			// duplicates.
			int id = 1;
			while(true)
			{
				var vInfo = CSVMovePosition.Instance().GetItem(id++);
				if(vInfo == null)
				{
					break;
				}
				
				if(!m_dictCSVMap.ContainsKey(vInfo.iMapID))
				{
					m_dictCSVMap.Add(vInfo.iMapID, new List<int>() );
				}

				if(!m_dictCSVMap[vInfo.iMapID].Contains(vInfo.id) )
				{
					m_dictCSVMap[vInfo.iMapID].Add(vInfo.id);
				}
			}
		}
		
		return m_dictCSVMap;
	}
}
