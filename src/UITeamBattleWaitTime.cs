/*
 * Popup for the guild team battle that runs in one of two modes chosen by SetData. In waiting mode
 * it counts up from a given server time and offers quit-list and close buttons. In fight mode it
 * counts down and offers enter-later or enter-now buttons. Each frame Update compares PlayerData
 * dirty flags with cached copies, closes the popup when battle start, team disband or single
 * cancel is signalled, then refreshes the time label for the current mode. Closing always goes
 * through UIManager first and then destroys this game object.
 */
using UnityEngine;
using sanguoprotocol;

public class UITeamBattleWaitTime : MonoBehaviour {
	/// <summary>
	/// Seconds allowed in fight mode before OnUpdateReadyTime enters the battle by itself.
	/// </summary>
	private const int Max_Waiting_Time = 30;
	public UILabel m_kLabTime;
	public UILabel m_kLabTitle;
	public GameObject m_kBtnLeft;
	public GameObject m_kBtnRight;
	public UILabel m_kLabLeft;
	public UILabel m_kLabRight;
	/// <summary>
	/// Server-time reference from SetData: waiting mode counts up from it, fight mode counts down
	/// from it.
	/// </summary>
	private uint m_nTime;
	
	private enum ENoticeType
	{
		ENT_Waiting,
		ENT_Fight
	}
	/// <summary>
	/// Defaults to ENT_Waiting, so until SetData runs, Update treats the popup as waiting.
	/// </summary>
	private ENoticeType m_eType;

	/// <summary>
	/// Cached dirty flags, taken when the component is constructed; Update treats any later
	/// difference from the live value as the event having happened.
	/// </summary>
	private int m_nStartFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_Start);
	private int m_nCancelFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildTeamBattleCancelTeam);
	private int m_nSingleCancelFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildTeamBattleCancelTeamSingle);
	
	/// <summary>
	/// nType matches ENoticeType: 0 for waiting, 1 for fight; any other value changes nothing.
	/// </summary>
	public void SetData(uint time, int nType = 0)
	{
		switch (nType) 
		{
		case (int)ENoticeType.ENT_Waiting:
			m_nTime = time;
			m_kLabTitle.text = ConstString.UI_TeamBattle_Notice20;
			CheckIdentity();
			m_kBtnRight.SetActive(true);
			m_kLabLeft.text = ConstString.UI_TeamBattle_Notice21;
			m_kLabRight.text = ConstString.UI_TeamBattle_Notice22;
			UIEventListener.Get(m_kBtnLeft).onClick += OnQuitList;
			UIEventListener.Get(m_kBtnRight).onClick += OnClose;
			m_eType = ENoticeType.ENT_Waiting;

			// Re-read here so a start flag change between construction and SetData does not close
			// the popup at once.
			m_nStartFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_Start);
			break;
		case (int)ENoticeType.ENT_Fight:
			m_nTime = time;
			m_kLabTitle.text = ConstString.UI_TeamBattle_Notice23;
			m_kBtnLeft.SetActive(true);
			m_kLabLeft.text = ConstString.UI_TeamBattle_Notice26;
			UIEventListener.Get(m_kBtnLeft).onClick += OnEnterDelay;


			// Enter-now is offered only outside the two battlefield scenes; inside them only the
			// enter-later button is set up.
			if (Game.Instance().GetCurScene() != ELevel.LVL_BattleField_0 && Game.Instance().GetCurScene() != ELevel.LVL_BattleField_1)
			{ 
				m_kBtnRight.SetActive(true);
				m_kLabRight.text = ConstString.UI_TeamBattle_Notice25;
				UIEventListener.Get(m_kBtnRight).onClick += OnEnterImmediately;
			}
			m_eType = ENoticeType.ENT_Fight;
			
			break;
		}
	}
	
	private void CheckIdentity ()
	{
		var pkTeam = Singleton<SYSGuildTeamBattleSystem>.Instance().GetTeamInfo();
		
		if (pkTeam == null)
			return;
		
		if (pkTeam.master_id == PlayerData.Instance().GetPlayerID())
		{
			m_kBtnLeft.SetActive(true);
		}
		else
		{
			m_kBtnLeft.SetActive(false);
		}
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		//收到战斗匹配准备
		int nDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_Start);
		
		// A battle start closes the popup only in waiting mode.
		if (m_nStartFlag != nDirtyFlag && m_eType == ENoticeType.ENT_Waiting)
		{
			m_nStartFlag = nDirtyFlag;
			OnClose(null);
		}

		//队伍解散
		int nCancleFlag = PlayerData.Instance().GetDataDirtyFlag (DataTypeIndex.DTI_GuildTeamBattleCancelTeam);
		if (m_nCancelFlag != nCancleFlag)
		{
			m_nCancelFlag = nCancleFlag;

			// On team disband the team battle UI is shown again before this popup closes.
			Singleton<UIManager>.Instance().ShowTeamBattleUI();
			OnClose (null);
		}

		//单人队伍取消
		int nCancelSingle = PlayerData.Instance().GetDataDirtyFlag (DataTypeIndex.DTI_GuildTeamBattleCancelTeamSingle);
		
		if (m_nSingleCancelFlag != nCancelSingle)
		{
			m_nSingleCancelFlag = nCancelSingle;
			OnClose (null);
		}

		if (m_eType == ENoticeType.ENT_Waiting)
			OnUpdateRewardTime ();
		else if (m_eType == ENoticeType.ENT_Fight)
			OnUpdateReadyTime ();
	}
	void OnEnable ()
	{
	}
	
	void OnClose (GameObject kGo)
	{
		Singleton<UIManager>.Instance ().CloseTeamBattleWaitingUI ();
		Destroy (gameObject);
	}

	void OnQuitList(GameObject kGo)
	{
		// Leaving the list needs confirmation: confirm sends the cancel-apply request, cancel just
		// closes the ask box.
		GameObject kObject = Singleton<UIManager>.Instance().ShowConfirmAskUI (ConstString.UI_TeamBattle_Notice41);
		kObject.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnLeaveTeamConfirm;
		kObject.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
	}

	void OnLeaveTeamConfirm ()
	{
		Singleton<SYSGuildTeamBattleSystem>.Instance().OnReqCancelApply ();
	}

	void OnCloseAskUI ()
	{
		Singleton<UIManager> .Instance().OnCloseConfirmAskUI ();
	}

	void OnUpdateRewardTime()
	{
		if (m_nTime <= 0)
			return;
		
		// Elapsed seconds are server time minus m_nTime, e.g. 1000 - 940 gives 60, which is
		// formatted. A non-positive result shows a fixed notice text instead.
		long nPassedTime = (long)Singleton<UT_TimeSystem>.Instance ().GetServerTime () - m_nTime;
		if (nPassedTime > 0)
			m_kLabTime.text = UT_TimeSystem.GetFormatTime(Singleton<UT_TimeSystem>.Instance().GetServerTime() - m_nTime);
		else
		{
			m_kLabTime.text = ConstString.UI_TeamBattle_Notice18;	
		}
	}

	void OnUpdateReadyTime()
	{
		// Remaining = 30 - (now - m_nTime); e.g. 12 seconds after m_nTime shows 18. At zero or
		// below it enters once, and bEnterFlag then stops repeats and freezes the label.
		long nRestTime = Max_Waiting_Time - ((long)Singleton<UT_TimeSystem>.Instance().GetServerTime() - m_nTime);
		
		if (nRestTime <= 0 && !bEnterFlag)
		{
			OnEnterImmediately(null);
			bEnterFlag = true; 
		}

		if (bEnterFlag)
			return;

		m_kLabTime.text = string.Format(ConstString.UI_TeamBattle_Notice24, nRestTime);
	}

	/// <summary>
	/// Set when the automatic entry fires and never reset here.
	/// </summary>
	bool bEnterFlag = false;

	/// <summary>
	/// Entering later just closes the popup.
	/// </summary>
	void OnEnterDelay(GameObject kGo)
	{
		OnClose (null);
	}
	void OnEnterImmediately (GameObject kGo)
	{
		// Requests global war info with an empty event body.
		sanguoprotocol.GameEvent kEvent = new sanguoprotocol.GameEvent();
		Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REQ_GLOBAL_WAR_INFO);
		
		var pkTeam = Singleton<SYSGuildTeamBattleSystem>.Instance().GetTeamInfo();
		
		if (pkTeam == null)
			return;
	}
}
