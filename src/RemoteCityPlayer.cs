/*
 * Drives a player figure in the city scene. Start fills in a name and level if none were given,
 * adds a collider, a NavMeshAgent, a shadow and a name bar, then places the figure at a random
 * point from the current map's list. Each frame, robots pick a new destination after resting, and
 * every instance stops and turns to its target NPC on arrival. Players set through
 * SetPlayerInfo(level, name) are not robots, so they move only when SetDestination is called.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RemoteCityPlayer : MonoBehaviour
{
	private bool m_bInit = false;

	private float m_fArrivedTime = 0;

	private float m_fMaxStayTime = 0;

	private bool m_bMoving = false;

	private NavMeshAgent m_kNavAgent;

	private UIPlayerNameBarItem m_kUIName;

	private bool m_bRobot = false;
	
	private string m_kName;

	private int m_nZhanLvl;

	private ImposterShadow m_kShadow = null;

	private int m_iPreviousNpcId = 0;

	private int m_iTargetNpcId = 0;

	private int m_nCurMap = -1;

	private bool m_bUseImposterShadow = true;
	
    // Use this for initialization
	
	void Start () 
	{
		
		// Init runs first so the name and level exist before the name bar shows them; it does
		// nothing if SetPlayerInfo ran earlier.
		Init ();

		gameObject.layer = 15;
		CapsuleCollider kCollider = gameObject.AddComponent<CapsuleCollider>();
		kCollider.radius = 0.5f;
		kCollider.height = 1.7f;
		kCollider.center = new Vector3(0f, 0.9f, 0f);

		// The agent must exist before SetPosition and SetDestination below, which read its
		// destination.
		m_kNavAgent = gameObject.AddComponent<NavMeshAgent>();
		m_kNavAgent.angularSpeed = 360f;
		m_kNavAgent.radius = 0.01f;
		m_kNavAgent.autoRepath = true;
		m_kNavAgent.acceleration = 20f;
		m_kNavAgent.speed = 4.5f;
		m_kNavAgent.baseOffset = 0.0041f;
		
		if(m_bUseImposterShadow)
			_CreateImposterShadow();
		else
		{
			FakeShadow kFakeShadow = gameObject.AddComponent<FakeShadow>();
			kFakeShadow.m_eShadowType = ShadowPool.SHADOWTYPE.ST_ATTACH_FEET;
		}
		
		if(m_kUIName == null)
		{
			m_kUIName = UIPlayerNameBarMgr.Instance.GetFreeNameBar();
		}
		if(m_kUIName != null)
		{
			m_kUIName.SetName(m_kName,transform,m_nZhanLvl);
		}

		m_nCurMap = (int)Game.Instance().GetCurScene();
		
		CSVMovePosition.Item item = GetRandomPosItem();

		if(item == null)
		    return;

		Vector3 destination = new Vector3(item.fX, 0, item.fZ);
		// For an NPC entry, the start point becomes a random spot around the NPC whose id is in
		// fZ.
		if((int)item.fX == 1000)
			CityHelper.GetRandomPositionAroundNpc((int)item.fZ, out destination);
		SetPosition(destination);
		SetDestination(destination);
		
	}
	
    // Update is called once per frame

	void Update () 
	{

	    if(m_kUIName == null)
        {
            Debug.LogError("every remote player should have a UIName");
        }


		// Only robots pick their own destinations; arrival handling runs for every instance.
		if(m_bRobot==true)
			ProduceRandomDestination();


		UpdatePlayer();
	}
	
	void OnDestroy()
	{
		if (m_kUIName)
		{
			UIPlayerNameBarMgr.Instance.Release(m_kUIName);
		}
	}
	
	string GetFreeName(int avatar)
	{
		return SYSNameSystem.Instance().GetRandomName(avatar);
	}
	
	int GetZhanliLevel()
	{
		
		int nLevel = SYSInfoSystem.Instance().GetZhanliLevel ();
		// Levels above 20 are folded to 10 before the spread is applied.
		if (nLevel > 20)
		{
			nLevel = 10;
		}
		int iRange = 5;
		// Range(1,5) yields 1 to 4, so the spread is 1, 3, 5 or 7. With level 8 and spread 3 the
		// bounds become 5 and 11, so the result is 5 to 10. With level 0 and spread 1 it is always
		// 0.
		iRange = UnityEngine.Random.Range (1,iRange)*2-1;
		int nLow = 0;
		int nHigh = 36;
		if (nLevel > iRange)
		{
			nLow = nLevel - iRange;
		}
		if (nLevel < nHigh-iRange)
		{
			nHigh = nLevel+iRange;
		}
		nLevel = UnityEngine.Random.Range(nLow,nHigh);

		return nLevel;
	}

    public void SetPosition(Vector3 kPos)
    {
		float d = CityHelper.GetHorizontalDistance(kPos, transform.position);
		// Positions within the valid-destination distance of the current one are ignored, so small
		// corrections do not snap the figure.
		if (d > CityHelper.m_fValidDestinaionDistance)
		{
			transform.position = kPos;
		}
    }

    public void SetDestination(Vector3 dest, int npcId = 0)
    {
		float d = CityHelper.GetHorizontalDistance(dest, m_kNavAgent.destination);
		// A destination close to the agent's current one is dropped without changing the animation
		// or the target NPC. Otherwise, when no npcId is given, CityHelper.GetNearbyNPC may fill
		// one in.
		if (d > CityHelper.m_fValidDestinaionDistance)
		{
			if (npcId == 0)
			{
				CityHelper.GetNearbyNPC(dest, ref npcId);
			}
			m_kNavAgent.destination = dest;
			m_iTargetNpcId = npcId;
			m_bMoving = true;
			
			transform.animation.CrossFade("run");

			if(m_kShadow != null)
			{
				m_kShadow.PlayAnimation("run",transform.animation["run"].length);
			}
		}
    }

	void _CreateImposterShadow()
	{
		// The prefab name is the object's name without Unity's (Clone) suffix.
		string strPrefabName = (gameObject.name).Replace("(Clone)", string.Empty);
		
		GameObject kGameObject = UnityTools.AddChild(gameObject);
		kGameObject.name = "ImposterShadow";
		m_kShadow = kGameObject.AddComponent<ImposterShadow>();
		m_kShadow.SetPrefabName(strPrefabName);
		m_kShadow.SetShadowAngle(S_fShadowAngle);
		
		m_kShadow.GenerateShadowMesh(UnityTools.CalcWorldBound(this.gameObject),S_fShadowXScale , S_fShadowZScale);
		
		m_kShadow.InsertAnimation("idle0");
		m_kShadow.InsertAnimation("run");
		m_kShadow.PlayAnimation("idle0",transform.animation["idle0"].length);
	}
	
	void StopNavigation()
	{
		m_bMoving = false;
		transform.animation.CrossFade("idle0");
		if(m_kShadow != null)
		{
			m_kShadow.PlayAnimation("idle0",transform.animation["idle0"].length);
		}
		m_kNavAgent.Stop();
	}

	bool GetMoving()
	{
		return m_bMoving;
	}
	
	/// <summary>
	/// Retries until it finds a point that differs from the last one. An fX of 1000 marks an NPC
	/// entry whose fZ holds the NPC id. A single entry is returned even if it repeats. A null item
	/// ends the loop and is returned.
	/// </summary>
	CSVMovePosition.Item GetRandomPosItem()
	{
		if(CityHelper.GetMovingMap().ContainsKey(m_nCurMap) == false)
		{
			Debug.LogError(string.Format("mapId {0} is not contained in CSVMovingMap",m_nCurMap));
			return null;
		}

		int nItemIndex = 0;

		List<int> curMapPos = CityHelper.GetMovingMap()[m_nCurMap];
		float dis = 0f;
		CSVMovePosition.Item item = null;
		bool needRegen = false;

		do
		{
			needRegen = false;

			nItemIndex = UnityEngine.Random.Range(0, curMapPos.Count);

			//item的ID从move position表中查
			item = CSVMovePosition.Instance().GetItem(curMapPos[nItemIndex]);
			
			if(item == null)
			{
				Debug.LogError(string.Format("item {0} is not contained in CSVMovePosition items list",nItemIndex));
			}
			else if((int)item.fX == 1000)
			{
				if(((int)item.fZ) == m_iPreviousNpcId)
				{
					needRegen = true;
				}
				
				m_iPreviousNpcId = (int)item.fZ;
			}
			else
			{
				//在已有的目标点list里找，如果一个目标点附近有正在寻路的NPC，此NPC重新找寻路点
				dis = CityHelper.GetHorizontalDistance(new Vector3(item.fX, 0, item.fZ), m_kNavAgent.destination);
				
				// A plain point clears the remembered NPC, so the next NPC entry cannot be
				// rejected as a repeat.
				m_iPreviousNpcId = 0;
				
				if (dis < CityHelper.m_fValidDestinaionDistance)
				{
					needRegen = true;
					
				}
			}
		}while (needRegen && curMapPos.Count > 1);

		return item;
	}
	
	void ProduceRandomDestination()
	{
		if (GetMoving())
			return;

		//暂停一段时间后随机找个目标点移动
		if (Time.time - m_fArrivedTime > m_fMaxStayTime)
		{
			CSVMovePosition.Item item = GetRandomPosItem();

			if(item == null)
			{
				return;
			}
			// The arrival time is reset here, and UpdatePlayer stores the real one on arrival;
			// until then GetMoving returns early.
			m_fArrivedTime = 0;

			// The rest after arriving is fMaxTime minus up to 4 seconds; for example, an fMaxTime
			// of 10 gives 6 to 10 s.
			m_fMaxStayTime = item.fMaxTime - UnityEngine.Random.Range(0f, 4f);
			
			Vector3 dest = Vector3.zero;
			if((int)item.fX == 1000)
			{
				int npcID = (int)item.fZ;
				CityHelper.GetRandomPositionAroundNpc(npcID, out dest);
				SetDestination(dest, npcID);
			}
			else
			{
				float kRadio = 1.0f; //圆半径
				float randomAngle = UnityEngine.Random.Range(0f, 360f);
				// The point lies on a circle of radius 1 around the item's coordinates.
				dest = new Vector3(item.fX + kRadio * Mathf.Cos(randomAngle), 0, item.fZ + kRadio * Mathf.Sin(randomAngle));
				SetDestination(dest);
			}
		}
		else if((Time.time - m_fArrivedTime) < 0)
        {
            Debug.LogError("Time.time - m_fArrivedTime < 0");
        }
	}
	
	void UpdatePlayer()
	{
		if (GetMoving())
		{
			float dis = CityHelper.GetHorizontalDistance(transform.position, m_kNavAgent.destination);
			
			if(dis <CityHelper.m_fValidDestinaionDistance)
			{
				// Only robots record the arrival time that starts their rest.
				if (m_bRobot == true)
				m_fArrivedTime = Time.time;
				
				if (m_iTargetNpcId != 0)
				{
					// The figure turns toward the NPC it walked to. The id is then cleared, so the
					// turn happens once per trip.
					CityHelper.AdjustPlayerOrientationToNpc(gameObject.transform, m_iTargetNpcId);
					m_iTargetNpcId = 0;
				}
				StopNavigation();
			}
		}
	}

	//设置显示的玩家名称和战力等级（用来区分不同的玩家
	public void SetPlayerInfo(int nZhanliLevel, string strName)
	{
		m_nZhanLvl = nZhanliLevel;
		m_kName = strName;
		
		m_bRobot = false;
		m_bInit = true;
	}

	//设置显示的NPC的名称和战力等级
	public void SetPlayerInfo(int avatarID)
	{
		m_nZhanLvl = GetZhanliLevel();
		m_kName = GetFreeName(avatarID);
		m_bRobot = true;
		m_bInit = true;
	}
	
	void Init()
	{
		if(m_bInit) 
			return;
		
		m_nZhanLvl = GetZhanliLevel();
		m_kName = GetFreeName(UnityEngine.Random.Range(0, 5));
		m_bRobot = true;
		m_bInit = true;
	}

	public static float S_fShadowAngle = 40f;	// 角度初始化为40°
	public static float S_fShadowXScale = 1.0f;
	public static float S_fShadowZScale = 1.0f;
}
