/*
 * One record row, drawn in one of two layouts chosen by the type passed to SetData. Type 1 fills
 * the fail section with up to five warrior portraits and a revenge button. Any other type fills
 * the success section with one portrait of the first valid warrior and a reward button. SetData
 * also builds a battle record key from the enemy PID and LastTime. The report button asks for
 * confirmation, then a coroutine posts that key to the battle record URL, deserializes the reply
 * as BattleData and plays it. The reward and revenge buttons pass the row's RecordID to
 * SysResProduce.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using sanguoprotocol;

public class UIResProduceDefendItem : MonoBehaviour 
{
	private const int Max_Warrior_Count	= 5;
	
	public	UILabel					m_kLabSName;							
	public	UILabel					m_kLabSReward;						
	public	UILabel					m_kLabSBattleTime;				
	public	UILabel					m_kLabSServer;						
	public	GameObject 				m_kBtnReward;					
	private	UIPortraitById 			m_kSHead;							
	public	UILabel					m_kLabFName;							
	public	UILabel					m_kLabFBattleTime;				
	public	UILabel					m_kLabFReward;						
	public	GameObject 				m_kBtnRevenge;				
	public	UIGrid					m_kGrid;			
	public	GameObject				m_kBtnReport;		
	public	GameObject				m_kObjSuccess;		
	public	GameObject				m_kObjFail;			
	private	string					m_sBattleid;
	private	List<UIPortraitById> 	m_kHeadList 				= new List<UIPortraitById>();
	/// <summary>
	/// Layout selector set by SetData: 1 means the fail layout, and any other value means the
	/// success layout.
	/// </summary>
	private	int						m_nType						= 1;
	private int 					m_nPID						= 0;
	private int 					m_nLastTime					= 0;
	private EnemyItem 				m_kData						= null;

	private void Start()
	{
		UIEventListener.Get(m_kBtnReport).onClick = OnReport;
		UIEventListener.Get(m_kBtnReward).onClick = OnReward;
		UIEventListener.Get(m_kBtnRevenge).onClick = OnRevenge;
	}

	public void SetData(EnemyItem data, int nType)
	{
		m_kData					= data;
		m_nPID					= m_kData.iEnemyPID;
		m_nType					= nType;
		// A PID of 0 or less hides the row and clears the battle key, so OnReport ignores clicks.
		// The labels below are still filled from the data.
		if(m_nPID > 0)
		{
			// Convert.ToInt32 throws OverflowException if LastTime lies outside the int range.
			m_nLastTime			= Convert.ToInt32(m_kData.LastTime);
			m_sBattleid			= CSVUtility.MakeBattleRecordKey(EBattleType.EBT_PVP, m_nPID, m_nLastTime);
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
			m_nLastTime			= 0;
			m_sBattleid			= string.Empty;
		}
		
		string kName			= m_kData.strName;
		int nScore				= m_kData.iMaxZhanli;
		int nServerId			= m_kData.serverID;
		string strHonorRankName	= SYSInfoSystem.Instance().GetZhanliTitle(nScore);
		if(m_nType == 1)
		{
			m_kLabFName.text	= string.Format(ConstString.UT_ResProduce9, kName, strHonorRankName);
			m_kLabFReward.text	= m_kData.LostRes.ToString();
			// Turns the server-time span relative to LastTime into display text through
			// GetTimeDes.
			int nTime			= (int)Singleton<UT_TimeSystem>.Instance().GetServerTimeSpan((ulong)m_kData.LastTime);
			m_kLabFBattleTime.text = UTF8String.GetTimeDes(nTime);
			m_kLabFReward.text	= 	m_kData.LostRes.ToString();

			// The five fail-layout portraits are created on the first type-1 call, parented to the
			// grid at 0.55 scale, and reused afterwards.
			if(m_kHeadList.Count < 1)
			{
				for(int i = 0; i < Max_Warrior_Count; ++i)
				{
					UIPortraitById uc 		= UICardFactory.GetUIPortraitById();
					uc.gameObject.transform.parent = m_kGrid.gameObject.transform;
					uc.transform.localPosition = new Vector3(1, 1, 1);
					uc.transform.localScale 	= new Vector3(0.55f, 0.55f, 1);
					m_kHeadList.Add(uc);
				}
				m_kGrid.repositionNow = true;
			}

			for(int i = 0; i < m_kHeadList.Count; ++i)
			{
				// Slot i shows warrior i. An id of 0 or less hides that portrait; this happens
				// when the list is null, the index is out of range, or the slot is empty.
				int id	= GetEnemyWarriorCardID(i);
				if(id <= 0)
				{
					m_kHeadList[i].gameObject.SetActive(false);
				}
				else
				{
					m_kHeadList[i].SetId(id);
				}
			}
			m_kObjSuccess.SetActive(false);
			m_kObjFail.SetActive(true);
		}
		else
		{
			// The success portrait is created once, parented to the success object at local x -170
			// and 0.9 scale.
			if(m_kSHead == null)
			{
				m_kSHead			= UICardFactory.GetUIPortraitById();
				m_kSHead.gameObject.transform.parent = m_kObjSuccess.gameObject.transform;
				m_kSHead.transform.localPosition = new Vector3(-170, 0, -5);
				m_kSHead.transform.localScale = new Vector3(0.9f, 0.9f, 1);
			}
			int nTime 	= (int)Singleton<UT_TimeSystem>.Instance().GetServerTimeSpan((ulong)m_kData.LastTime);
			m_kLabSBattleTime.text = UTF8String.GetTimeDes(nTime);
			m_kLabSName.text	= kName + "(" + strHonorRankName + ")";
			m_kLabSServer.text	= ConstString.UI_GuildWar_ServerNoCoin + ": " + SYSInfoSystem.Instance().GetAllServerName(m_kData.serverID, false);
			m_kLabSReward.text	= m_kData.LostRes.ToString();
			int nCardId 		= 0;
			// Picks the first id that differs from INVALID_GUID. If there is none, nCardId stays 0
			// and SetId receives 0.
			for(int i = 0; i < m_kData.WarriorID.Count; ++i)
			{
				if(m_kData.WarriorID[i] != SYSCardSystem.INVALID_GUID)
				{
					nCardId 	= m_kData.WarriorID[i];
					break;
				}
			}

			m_kSHead.SetId(nCardId);

			m_kObjSuccess.SetActive(true);
			m_kObjFail.SetActive(false);
		}
	}

	/// <summary>
	/// Returns 0 for a null list or an out-of-range index, so callers can treat any id of 0 or less
	/// as empty.
	/// </summary>
	private int GetEnemyWarriorCardID(int index)
	{
		if(m_kData.WarriorID == null)
		{
			return 0;
		}
		if(index < 0 || index >= m_kData.WarriorID.Count)
		{
			return 0;
		}
		return m_kData.WarriorID[index];
	}


	private void OnReport(GameObject kGo)
	{
		// Rows without a valid PID carry an empty key, so no dialog opens.
		if(m_sBattleid == string.Empty)
		{
			return;
		}

		GameObject kMBC											= Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UT_ResProduce14);
		// Moves the dialog by -1 on z from the position ShowConfirmAskUI gave it.
		kMBC.gameObject.transform.localPosition					= kMBC.gameObject.transform.localPosition + new Vector3(0f, 0f, -1f);
		// Confirm starts the record download; cancel closes the dialog through UIManager.
		kMBC.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += DoShowReport;
		kMBC.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
	}
	
	private void DoShowReport()
	{
		StartCoroutine(GetBattleData());
	}
	
	private void OnCloseAskUI()
	{
		Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
	}

	private IEnumerator GetBattleData()
	{
		// Start time for the one-second limit in the wait loop below.
		float time = Time.time;
		WWWForm form = new WWWForm ();
		// The request is a POST form with the method name and this row's battle key.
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
		// Decodes the reply with the shared network serializer. A null result ends the coroutine
		// without playing anything.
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

	private void OnReward(GameObject kGo)
	{
		// Config row 0 supplies the reward limit; if that row is missing, the click is ignored.
		CSVResProductConfig.Item item 	= CSVResProductConfig.Instance().GetItem(0);
		if(item == null) return;


		EnemyAsset kEnemyData 			= PlayerData.Instance().GetDataObject<EnemyAsset>(DataTypeIndex.DTI_Enemy);

		// With a limit of 3, a claimed count of 2 sends the request, while a claimed count of 3
		// shows the notice instead.
		if(kEnemyData.defenceRewardCount < item.nDefenceSuccessRewardCount)
		{
			Singleton<SysResProduce>.Instance().OnReqGetDefendReward(m_kData.RecordID);
		}
		else
		{
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UT_ResProduce18);
		}
	}

	private void OnRevenge(GameObject kGo)
	{
		// Sends a revenge request for this row's RecordID.
		Singleton<SysResProduce>.Instance().OnReqRevange(m_kData.RecordID);
	}
}
