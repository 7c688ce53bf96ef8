/*
 * A standalone enemy entry view bound by index to the player's enemy list. Init sets the index.
 * Start wires the info and revenge buttons, creates five hidden portraits at fixed local
 * positions, and calls UpdateInfo. UpdateInfo fills the name, title, result, lost resources and
 * elapsed time, plus up to five warrior portraits with name labels. Revenge sends a PvP
 * find-target request for the enemy PID. Info downloads the battle record and plays it the same
 * way the defend row does.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using sanguoprotocol;

public class UIResProduceEnemyItem : MonoBehaviour
{
	private const int ms_nMaxWJCount = 5;
	public GameObject m_kBtnInfo;
	public GameObject m_kBtnRevenge;
	
	public UILabel m_kLabName;
	public UILabel m_kLabLevel;
	public UILabel m_kLabBattleInfo;
	public UILabel m_kLabBattleTime;
	public UILabel[] m_kLabWuJiang = new UILabel[ms_nMaxWJCount];
	public UISlicedSprite m_kSSprResult;
	
	public UILabel m_kLabResInfo;
	
	private UIPortraitById[] m_kWujianItems = new UIPortraitById[ms_nMaxWJCount];
	/// <summary>
	/// Stays -1 until Init runs, and UpdateInfo does nothing while it is negative. Init must run
	/// before Start for the first fill; a later Init needs an explicit call to UpdateInfo.
	/// </summary>
	private int m_nIndex = -1;
	private int m_nPID  = 0;
	private int m_nLastTime = 0;
	private string m_sBattleid;
	
	void Start()
	{
		// Uses += so these handlers are added to any existing onClick delegates instead of
		// replacing them.
		UIEventListener.Get(m_kBtnRevenge).onClick += OnBtnRevengeClick;
		UIEventListener.Get(m_kBtnInfo).onClick += OnBtnBattleInfoClick;

		// Fixed slots in two rows: three at y about 103.6 and two at y about -29.5, all at z -30.
		Vector3[] portraitPos = new Vector3[ms_nMaxWJCount];
		portraitPos[0] = new Vector3(123.52399f, 103.621f, -30f);
		portraitPos[1] = new Vector3(266.7858f, 103.6211f, -30f);
		portraitPos[2] = new Vector3(395.7216f, 103.6211f, -30f);
		portraitPos[3] = new Vector3(123.5238f, -29.465f, -30f);
		portraitPos[4] = new Vector3(267.4502f, -29.46508f, -30f);

		for(int i=0; i<ms_nMaxWJCount; ++i)
		{
			m_kWujianItems[i] = UICardFactory.GetUIPortraitById();
			UIManager.AddChild(gameObject, m_kWujianItems[i].gameObject);
			m_kWujianItems[i].gameObject.transform.localPosition = portraitPos[i];
			m_kWujianItems[i].gameObject.SetActive(false);
		}

		UpdateInfo();
	}
	
	public void Init(int iIndex)
	{
		m_nIndex = iIndex;
	}
	
	public void UpdateInfo()
	{
		EnemyAsset enemyData = PlayerData.Instance().GetDataObject<EnemyAsset>(DataTypeIndex.DTI_Enemy);
		if(enemyData == null)
		{
			return;
		}
		
		if(m_nIndex < 0)
		{
			return;
		}
		
		// Guards the index against the current list length, since the list can shrink between
		// updates.
		if(m_nIndex >= enemyData.arrEnemyItem.Count)
		{
			return;
		}
		
		EnemyItem itemInfo = enemyData.arrEnemyItem[m_nIndex];
		if(itemInfo == null)
		{
			return;
		}
		
		m_nPID					= itemInfo.iEnemyPID;
		// A PID of 0 or less hides this entry and clears the battle key, so the info button does
		// nothing.
		if(m_nPID > 0)
		{
			m_nLastTime			= System.Convert.ToInt32(itemInfo.LastTime);
			m_sBattleid			= CSVUtility.MakeBattleRecordKey(EBattleType.EBT_PVP, m_nPID, m_nLastTime);
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
			m_nLastTime			= 0;
			m_sBattleid			= string.Empty;
		}
		
		m_kLabName.text 		= itemInfo.strName;
		int iScore				= itemInfo.iMaxZhanli;
		m_kLabLevel.text 		= SYSInfoSystem.Instance().GetZhanliTitle(iScore);
		// A LostRes of 0 or less counts as a successful defence, uses sprite r1 and shows no
		// resource text. A positive value such as 120 shows the failure text and CardSoulLoss
		// followed by "120".
		if(itemInfo.LostRes <= 0)
		{
			m_kLabBattleInfo.text = ConstString.DefensiveSuccess;
			m_kSSprResult.spriteName = "r1";
			m_kLabResInfo.text = string.Empty;
		}
		else
		{
			m_kLabBattleInfo.text = ConstString.DefensiveFailure;
			m_kSSprResult.spriteName = "r2";
			m_kLabResInfo.text = ConstString.CardSoulLoss + itemInfo.LostRes.ToString();
		}
		int nTime = (int)Singleton<UT_TimeSystem>.Instance().GetServerTimeSpan((ulong)itemInfo.LastTime);
		m_kLabBattleTime.text = UTF8String.GetTimeDes(nTime);
		
		for(int i = 0; i < ms_nMaxWJCount; ++i)
		{
			// The slots stay null until Start has run, so an earlier UpdateInfo skips the
			// portraits.
			if(m_kWujianItems[i] != null)
			{
				// Portrait i and label i are shown together for an id above 0 and hidden together
				// otherwise. m_kLabWuJiang therefore needs five entries.
				int nCardId = GetEnemyWarriorCardID(itemInfo, i);
				if(nCardId > 0)
				{
					m_kWujianItems[i].SetId(nCardId);
					m_kWujianItems[i].gameObject.SetActive(true);

					m_kLabWuJiang[i].text = CSVUtility.GetWarriorName(nCardId);
					m_kLabWuJiang[i].gameObject.SetActive(true);
				}
				else
				{
					m_kWujianItems[i].gameObject.SetActive(false);
					m_kLabWuJiang[i].gameObject.SetActive(false);
				}
			}
		}
	}
	
	private int GetEnemyWarriorCardID(EnemyItem rItem, int index)
	{
		if(rItem.WarriorID == null)
		{
			return 0;
		}
		if(index < 0 || index >= rItem.WarriorID.Count)
		{
			return 0;
		}
		return rItem.WarriorID[index];
	}
	
	private void OnBtnRevengeClick(GameObject go)
	{
		// Fixed prototype and pvptype values with the enemy PID as the target, sent under
		// CS_PVP_FIND_RES_TARGET.
		CSPvPFindTarget req = new CSPvPFindTarget();
		req.prototype = 570;
		req.pvptype = 2;
		req.targetid = m_nPID;
		Game.Instance().GetNetMsgSender().Send(req, ProtocolType.CS_PVP_FIND_RES_TARGET);
	}
	
	private void OnBtnBattleInfoClick(GameObject go)
	{
		// An empty key marks an entry without a valid PID, so no download starts.
		if(m_sBattleid == string.Empty)
		{
			return;
		}

		StartCoroutine(GetBattleData());
	}

	/// <summary>
	/// Posts the method name and battle key, waits on the request, decodes the bytes as BattleData
	/// and plays the record if decoding succeeds.
	/// </summary>
	private IEnumerator GetBattleData()
	{
		float time = Time.time;
		WWWForm form = new WWWForm ();
		form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Method), CSVUtility.GetPhpMethodName(EUrlMethodType.EUMT_GETBRECORD));
		form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Battleid), m_sBattleid);
		WWW www = new WWW (Singleton<SdkInterface>.Instance().Data.BattleRecordUrl, form);
		yield return www;
		while (!www.isDone)
		{
			if (Time.time - time > 1.0f)
			{
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		MemoryStream kSteam 		= new MemoryStream(www.bytes);
		BattleData battledata 		= NetReciever.m_kSerializer.Deserialize(kSteam, null, typeof(BattleData)) as BattleData;
		if (battledata == null)
		{
			yield break;
		}
		Singleton<SYSBattleSystem>.Instance().WatchRecord(battledata);
	}

	private IEnumerator GetBattleAbstract()
	{
		float time = Time.time;
		byte[] reqData = System.Text.Encoding.UTF8.GetBytes(m_sBattleid);
		WWW www = new WWW(Singleton<SdkInterface>.Instance().Data.BattleRecordUrl, reqData);
		yield return www;
		while (!www.isDone)
		{
			if (Time.time - time > 1.0f)
			{
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		
		Hashtable abstractData = MiniJSON.jsonDecode(www.text) as Hashtable;
		if (abstractData == null)
		{//没有获取到战报数据
		}
	}
}
