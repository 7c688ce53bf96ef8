/*
 * Drives the battle screen's player controls. It builds up to five warrior buttons from the red
 * side and tracks which warrior is selected and whether its skill can be cast. Cast requests go
 * out through MessageHelper. UIBattlefieldBtnItem instances call back into WarriorBtnClick and
 * read m_nSelectedWarrior every frame, so the selection state lives here. A separately loaded
 * encourage prefab is reparented into this UI in Awake and may later be destroyed through
 * ShowEncourageRoot. Each battle-frame message re-arms casting and, on a LAN connection, refreshes
 * the debug labels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIBattlefield : MonoBehaviour
{
	public static float Speed = 2.0f;

	/// <summary>
	/// Upper bound on warrior buttons; red-side warriors beyond this count get no button.
	/// </summary>
	private const int MAX_BUTTONS = 5;

	public GameObject m_kMoraleBarRoot;

	public GameObject m_kWarriorsBtnRoot;
	private GameObject m_kEncourageRoot;
	private UITexture m_kTextureEncourageWarrior = null;
	private UILabel m_kAddMoraleNum = null;
	public GameObject m_kSkillCastBtn;
	public GameObject m_kSkillFriendCastBtn;
	public UISprite m_kSkillCastBtnBG;
	public GameObject m_kSkillCastBtnFx;
	public GameObject m_kItem;
	public GameObject m_kFriendHeadNode;
	private UIPortraitById m_kFriendHead;
	/// <summary>
	/// Set while ShowSkillCastBtnRoot has the cast buttons hidden, so repeated hide calls keep the
	/// states saved by the first one instead of overwriting them with false.
	/// </summary>
	bool m_bRecordSkillBtnStatus = false;
	bool m_bOldSkillCastBtnStatus = false;
	bool m_bOldFriendSkillCastBtnStatus = false;
	/// <summary>
	/// Filled in iteration order by _cloneAndInitItems; slots past the red warrior count stay null.
	/// </summary>
	private UIBattlefieldBtnItem[] m_kUIBtn = new UIBattlefieldBtnItem[MAX_BUTTONS];
	private int m_nPauseFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_PauseGame);
	
	/// <summary>
	/// Global index of the selected warrior, -1 when none; every button item compares it with its
	/// own index each frame.
	/// </summary>
	public int m_nSelectedWarrior = -1;
	/// <summary>
	/// Global index of the first neutral warrior, or -1 when the neutral side has none, in which
	/// case the friend cast button is hidden.
	/// </summary>
	private int m_nFriendWarrior = -1;
	public UILabel m_kLabelDebugBuffTimes;
	public UILabel m_kLabelDebugWarriors;
	public bool bFlagFirstShowBtn = false;

	// harmonized skill unlocked
	private bool m_bHarmonized = false;

	/// <summary>
	/// Incremented each time the debug labels are opened; its parity chooses which log
	/// OnMSGBattleFrameChanged writes.
	/// </summary>
	private int m_nLogSwitch = 0;
	public GameObject m_kLogBtn;

	//Equip trigger info
	public UIEquipmentTriggerInfo m_kEquipTriggerInfo;

	public GameObject m_kAutoBtn;
	public UITexture m_kTexAutoBg;
	public GameObject m_kBtnExit;

	private bool m_auto = false;
	/// <summary>
	/// Set by either cast and cleared on every battle-frame message, so at most one cast request is
	/// sent between two frame messages.
	/// </summary>
	private bool m_bCasted = false;
	private bool m_bCanCastSkill = false;
	private bool m_bCanCastFriendSkill = false;

	/// <summary>
	/// Caches the encourage prefab's label and texture, then moves the prefab under the first
	/// UIPanel found below the first UIAnchor in this object; if either is missing the prefab stays
	/// unparented and an error is logged.
	/// </summary>
	private void SetDependenceWithUIEncourage()
	{		
		UIBattlefieldEncourage encourage = m_kEncourageRoot.GetComponent<UIBattlefieldEncourage>();
		m_kAddMoraleNum = encourage.m_kAddMoraleNum;
		m_kTextureEncourageWarrior = encourage.m_kTextureEncourageWarrior;

		bool bFind = true;

		UIAnchor anchor = this.gameObject.GetComponentInChildren<UIAnchor>();
		
		if (anchor != null) {

			UIPanel panel = anchor.gameObject.GetComponentInChildren<UIPanel>();
			if (panel != null) {

				// Local transform is reset so the prefab sits at the panel's origin with unit
				// scale, whatever transform it was loaded with.
				m_kEncourageRoot.transform.parent = panel.gameObject.transform;
				m_kEncourageRoot.transform.localRotation = Quaternion.identity;
				m_kEncourageRoot.transform.localPosition = Vector3.zero;
				m_kEncourageRoot.transform.localScale = new Vector3(1,1,1);
				bFind = false;
			}
		}
		
		if (bFind) {
			
			UnityEngine.Debug.LogError("UIEncourage doesn't find the parent");
		}
	}

	/// <summary>
	/// Runs just before the prefab is destroyed, so no cached field keeps pointing into it.
	/// </summary>
	private void ClearDependenceWithUIEncourage()
	{
		m_kAddMoraleNum = null;
		m_kTextureEncourageWarrior = null;
		
		m_kEncourageRoot.transform.parent = null;
	}

	private void Awake()
	{
		// Registered in Awake and removed in OnDestroy, so frame updates reach this UI for its
		// whole lifetime.
		MessageHelper.AddListener<int> (MessageName.MN_BattleFrameChanged, OnMSGBattleFrameChanged);
		
		m_kLogBtn.SetActive(false);
		// The prefab must exist before SetDependenceWithUIEncourage, which reads its widgets and
		// reparents it.
		m_kEncourageRoot = ResourceMgr.LoadUIResources("UI/UI_BattlefieldEncourage_Prefab");
		m_kEncourageRoot.SetActive(false);
		m_kSkillCastBtnFx.SetActive(false);

		SetDependenceWithUIEncourage();

		if (SYSServerSystem.Instance().BeConnectLan)
		{
			m_kLabelDebugBuffTimes.text = string.Empty;
			m_kLabelDebugWarriors.text = string.Empty;
			m_kLabelDebugBuffTimes.gameObject.SetActive(false);
			m_kLabelDebugWarriors.gameObject.SetActive(false);
			m_kLogBtn.SetActive(true);
			
			UIEventListener.Get(m_kLogBtn).onClick += OnDebug;
		}
		else
		{
			m_kLabelDebugBuffTimes.gameObject.SetActive(false);
			m_kLabelDebugWarriors.gameObject.SetActive(false);
			m_kLogBtn.SetActive(false);
		}

		// In replay or auto mode the player cannot cast; disabling the template item's collider
		// here, before Start clones it, leaves every cloned warrior button unclickable too.
		if (Singleton<SYSBattleSystem>.Instance().GetModeRunning(EDllRunMode.RM_REPLAY) || Singleton<SYSBattleSystem>.Instance().GetModeRunning(EDllRunMode.RM_AUTO))
		{
			m_kSkillCastBtn.SetActive(false);
			m_kSkillCastBtnBG.spriteName = "button_1";
			m_kSkillCastBtnFx.SetActive(false);

			m_kSkillCastBtn.collider.enabled = false;
			m_kItem.collider.enabled = false;
			m_kSkillFriendCastBtn.collider.enabled = false;
		}

		m_bHarmonized = SYSInfoSystem.Instance().IsOpened(1005);
		SetAutoBtnActive(Singleton<SYSBattleSystem>.Instance().GetAuto(true));
	}

	/// <summary>
	/// Shows or hides the encourage prefab with a morale gain number and a matching success
	/// texture; with bDestroy it is destroyed and unloaded instead, and every later call returns
	/// early. Demon mode always forces it hidden.
	/// </summary>
	public void ShowEncourageRoot(bool bShow, int iAddMoraleValue = 0, bool bDestroy = false)
	{
		if (Singleton<SYSBattleSystem>.Instance().m_bDemon)
			bShow = false;

		if (m_kEncourageRoot != null)
		{
			m_kEncourageRoot.SetActive(bShow);
			if (bDestroy)
			{
				ClearDependenceWithUIEncourage();
				Destroy(m_kEncourageRoot);
				m_kEncourageRoot = null;
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
			}
		}

		if (m_kEncourageRoot == null)
		{
			return ;
		}

		// The number is written even when bShow is false, so the label is already correct the next
		// time the prefab is shown.
		m_kAddMoraleNum.text = iAddMoraleValue.ToString();
		UIBattlefieldEncourage encourage = m_kEncourageRoot.GetComponent<UIBattlefieldEncourage>();
		string texturePath = null;

		// Gains of 1 and 2 pick their own textures, and 3 and 4 share the big one; any other
		// value, including 0, leaves the previous texture in place.
		switch (iAddMoraleValue)
		{
		case 1:
			texturePath = "UI/Battlefield/BattleSmallSuccess_Tex";
			break;
		case 2:
			texturePath = "UI/Battlefield/BattleSuccess_Tex";
			break;
		case 3:
		case 4:
			texturePath = "UI/Battlefield/BattleBigSuccess_Tex";
			break;
		default:
			break;
		}

		if (texturePath != null)
		{
			RenderUtility.LoadUITexture(encourage.m_kSuccess, texturePath, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT);
			encourage.m_kSuccess.gameObject.SetActive(bShow);
			encourage.m_kSuccess.MakePixelPerfect();
		}
	}

	public void ShowMoraleBar(bool bShow)
	{
		if (Singleton<SYSBattleSystem>.Instance().m_bDemon)
			bShow = false;

		m_kMoraleBarRoot.SetActive(bShow);
	}

	public void ShowWarriorsBtnRoot(bool bShow)
	{
		if (Singleton<SYSBattleSystem>.Instance().m_bDemon)
			bShow = false;

		// The first show after bFlagFirstShowBtn is set waits 0.5 seconds; stopping the coroutine
		// on every path keeps an earlier pending show from reappearing after a hide.
		if (bShow && bFlagFirstShowBtn)
		{
			this.StopCoroutine("ShowWarriorsBtn");
			this.StartCoroutine("ShowWarriorsBtn");
		}
		else
		{
			this.StopCoroutine("ShowWarriorsBtn");
			m_kWarriorsBtnRoot.SetActive(bShow);
		}
	}
	
	IEnumerator ShowWarriorsBtn()
	{
		yield return new WaitForSeconds(0.5f);
		m_kWarriorsBtnRoot.SetActive(true);
	}

	/// <summary>
	/// Hiding records both cast buttons' active states once; showing again restores exactly those
	/// states and clears the record. For example, a friend button already used stays hidden after a
	/// hide and show.
	/// </summary>
	public void ShowSkillCastBtnRoot(bool bShow)
	{
		if (Singleton<SYSBattleSystem>.Instance().m_bDemon)
			bShow = false;

		if (!bShow)
		{
			if (!m_bRecordSkillBtnStatus)
			{
				m_bOldSkillCastBtnStatus = m_kSkillCastBtn.activeSelf;
				m_bOldFriendSkillCastBtnStatus = m_kSkillFriendCastBtn.activeSelf;
				m_bRecordSkillBtnStatus = true;
			}

			if (m_kSkillCastBtn.activeSelf)
			{
				m_kSkillCastBtn.SetActive(false);
			}

			if (m_kSkillFriendCastBtn.activeSelf)
			{
				m_kSkillFriendCastBtn.SetActive(false);
			}
		}
		else
		{
			if (m_kSkillCastBtn.activeSelf != m_bOldSkillCastBtnStatus)
			{
				m_kSkillCastBtn.SetActive(m_bOldSkillCastBtnStatus);
			}
			if (m_kSkillFriendCastBtn.activeSelf != m_bOldFriendSkillCastBtnStatus)
			{
				m_kSkillFriendCastBtn.SetActive(m_bOldFriendSkillCastBtnStatus);
			}

			m_bRecordSkillBtnStatus = false;
		}
	}

	// Use this for initialization
	void Start()
	{
		_cloneAndInitItems();
		
		UIEventListener.Get(m_kSkillCastBtn).onClick += OnSkillBtnClick;
		UIEventListener.Get(m_kAutoBtn).onClick += OnAutoClick;
		UIEventListener.Get(m_kBtnExit).onClick += OnExit;
		UIEventListener.Get(m_kSkillFriendCastBtn).onClick += OnSkillFriendClick;

		Singleton<SYSBattleSystem>.Instance().m_kBattleResult = null;
		_loadEncourageWarrior();

		// Story messages are only needed while guide 0 is unfinished; OnDestroy removes the
		// listener regardless.
		if (!PlayerData.Instance().IsGuideFinish(0))
		{
			MessageHelper.AddListener<int> (MessageName.MN_StoryIDChanged, OnStroyChanged);
		}
		InitFriendSkillButton();
	}

	void OnStroyChanged(int nCurId)
	{
		if (nCurId == 11) {
			// Story id 11 schedules Guide_Cam by name after 1.5 seconds.
			this.Invoke ("Guide_Cam", 1.5f);
		}

	}

	void Guide_Cam()
	{
	}

	void OnDestroy()
	{
		MessageHelper.RemoveListener<int> (MessageName.MN_StoryIDChanged, OnStroyChanged);
		MessageHelper.RemoveListener<int> (MessageName.MN_BattleFrameChanged, OnMSGBattleFrameChanged);
	}

	/// <summary>
	/// Treats the first neutral warrior as the friend; when found, the button starts castable and
	/// its saved state is set to shown so ShowSkillCastBtnRoot restores it.
	/// </summary>
	private void InitFriendSkillButton()
	{
		WarriorList neutralWarriorList = Game.Instance().GetBattlefield().GetWarriors().GetMilitary(ESide.SIDE_Neutral) as WarriorList;
		m_nFriendWarrior = -1;
		if (neutralWarriorList != null)
		{
			Warrior neutralWarrior = neutralWarriorList.GetWarriorAt(0);
			if (neutralWarrior != null)
			{
				m_nFriendWarrior = neutralWarrior.GetGlobalIndex();
			}
		}
		
		if (m_nFriendWarrior == -1)
		{
			m_kSkillFriendCastBtn.SetActive(false);
		}
		else
		{
			m_bCanCastFriendSkill = true;
			m_bOldFriendSkillCastBtnStatus = true;
			
			m_kSkillFriendCastBtn.SetActive(true);
			m_kFriendHead = UICardFactory.GetUIPortraitById();

			UIManager.AddChild(m_kFriendHeadNode, m_kFriendHead.gameObject);
			m_kFriendHead.SetId(Singleton<SYSFriendSystem>.Instance().GettLastBattleFriendCardID());
		}
	}
	
	//UI Item clone && initialize
	private void _cloneAndInitItems()
	{
		// Clones the template item once per red warrior, up to MAX_BUTTONS, stacking them 110
		// units apart downward. For example, three warriors give offsets of 0, -110 and -220 from
		// the template's position.
		int count = Game.Instance().GetBattlefield().GetWarriors().GetMilitary(ESide.SIDE_Red).GetWarriorCount();
		count = Mathf.Min(count, MAX_BUTTONS);
		
		Vector3 beginPos = m_kItem.transform.localPosition;
		
		float offsetMid = 110f;
		int index = 0;
		foreach(Warrior warrior in Game.Instance().GetBattlefield().GetWarriors().GetMilitary(ESide.SIDE_Red).m_Warriors.Values)
		{
			GameObject go = NGUITools.AddChild(m_kItem.transform.parent.gameObject,
			                                   m_kItem);
			
			m_kUIBtn[index] = go.GetComponent<UIBattlefieldBtnItem>();
			m_kUIBtn[index].m_kUIParent = this;
																				
			m_kUIBtn[index].SetGlobalIndex(warrior.GetGlobalIndex());

			m_kUIBtn[index].transform.localPosition = beginPos + (Vector3.down * offsetMid * index);
			if (++index >= count)
			{
				break;
			}
		}
		
		// The template is destroyed after cloning, so only the clones remain under its parent.
		Destroy(m_kItem);
	}

	public void WarriorBtnClick(int nIndex, bool bCanCastSkill, int nNeedMorale)
	{
		// Clicking the selected warrior again with unchanged castability deselects it. When a
		// button item re-sends the same index with castability changed to true, the else branch
		// runs and lights the cast button instead.
		if ((m_nSelectedWarrior == nIndex) && (this.m_bCanCastSkill == bCanCastSkill))
		{
			m_nSelectedWarrior = -1;
			this.m_bCanCastSkill = false;
			m_kSkillCastBtnBG.spriteName = "button_1";
			m_kSkillCastBtnFx.SetActive(false);
			Game.Instance().GetBattlefield().m_kSkillTargetsUpdater.SetMornitorWarriorID(-1);
		}
		else
		{
			if (bCanCastSkill)
			{
				m_kSkillCastBtnBG.spriteName = "button_0";
				m_kSkillCastBtnFx.SetActive(true);
			}
			else
			{
				m_kSkillCastBtnBG.spriteName = "button_1";
				m_kSkillCastBtnFx.SetActive(false);
			}
			ShowSkillCastBtnRoot(true);
			
			m_nSelectedWarrior = nIndex;
			this.m_bCanCastSkill = bCanCastSkill;
			
			UIBattleFieldMoralBar moraleBar = m_kMoraleBarRoot.GetComponent< UIBattleFieldMoralBar>();
			if (moraleBar != null)
				moraleBar.SetConsum(bCanCastSkill ? nNeedMorale : 0);

			Game.Instance().GetBattlefield().m_kSkillTargetsUpdater.SetMornitorWarriorID(nIndex);
			if(bCanCastSkill == true)
				MessageHelper.Broadcast(MessageName.MN_SelectWarrior,true);
		}
	}

	public void OnSkillBtnClick(GameObject kGo)
	{
		// Casting is refused after the battle ends or once a cast has already been sent since the
		// last battle-frame message.
		if (LogicDllInterface.GetBattleFinished() != 0 || m_bCasted == true)
			return;

		if (m_bCanCastSkill)
		{
			MessageHelper.Broadcast(MessageName.MN_RequestSkillCast, m_nSelectedWarrior);

			m_kSkillCastBtnBG.spriteName = "button_1";
			m_kSkillCastBtnFx.SetActive(false);
			// The button slot is taken as the selected global index minus one.
			m_kUIBtn[m_nSelectedWarrior - 1].setSkillPanelIn();

			UIBattleFieldMoralBar moraleBar = m_kMoraleBarRoot.GetComponent< UIBattleFieldMoralBar>();
			if (moraleBar != null)
				moraleBar.SetConsum(0);

			Game.Instance().GetBattlefield().m_kSkillTargetsUpdater.SetMornitorWarriorID(-1);
			Game.Instance().GetBattlefield().m_kSkillTargetsUpdater.ClearAll();
			m_nSelectedWarrior = -1;
			m_bCanCastSkill = false;
			MessageHelper.Broadcast(MessageName.MN_SelectWarrior,false);

			m_bCasted = true;
		}
	}
	
	private void OnSkillFriendClick(GameObject kGo)
	{
		if (LogicDllInterface.GetBattleFinished() != 0 || m_bCasted == true)
			return;

		// The friend skill is one-shot: the flag cleared below is only set true in
		// InitFriendSkillButton.
		if(!m_bCanCastFriendSkill)
			return ;

		MessageHelper.Broadcast(MessageName.MN_RequestSkillCast, m_nFriendWarrior);
		m_kSkillFriendCastBtn.SetActive(false);
		m_bCanCastFriendSkill = false;

		m_bCasted = true;
	}

	private void _loadEncourageWarrior()
	{
		int avatarID = PlayerData.Instance().GetCharAvatarID();
		string texName = SYSInfoSystem.Instance().GetCharBigTexName(avatarID);
		RenderUtility.LoadUITexture(m_kTextureEncourageWarrior, texName, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT);
	}
	// Update is called once per frame
	void Update()
	{
		// In manual mode the auto button mirrors the morale bar's visibility; in any other mode it
		// is kept hidden.
		if (Singleton<SYSBattleSystem>.Instance().GetModeRunning(EDllRunMode.RM_MANUAL))
		{
			if (m_kAutoBtn.gameObject.activeSelf != m_kMoraleBarRoot.activeSelf)
				m_kAutoBtn.gameObject.SetActive(m_kMoraleBarRoot.activeSelf);
		}
		else
		{
			if (m_kAutoBtn.gameObject.activeSelf)
				m_kAutoBtn.gameObject.SetActive(false);
		}
	}

	private void OnMSGBattleFrameChanged(int nFrame)
	{
		// Runs before the LAN check so casting is re-armed on every frame, not only in debug
		// sessions.
		m_bCasted = false;
		if (!SYSServerSystem.Instance ().BeConnectLan)
			return;
		// Odd counts show warrior buff states and even counts show the equipment log, so each
		// reopening of the labels flips the source.
		if (m_nLogSwitch % 2 != 0)
		{
			m_kLabelDebugBuffTimes.text = Game.Instance().GetBattlefield().GetWarrirorsBuffStateDebug();
		}
		else
		{
			m_kLabelDebugBuffTimes.text = Singleton<SYSBattleSystem>.Instance().GetEquipLog();
		}

		// Built with NGUI colour tags, listing red then blue warriors and followed by the passive
		// log.
		string predix = "[FF0000]Warrios:[-]\n";

		foreach (int id in Singleton<SYSBattleSystem>.Instance().GetSideGids(ESide.SIDE_Red))
		{
			Warrior war = Game.Instance().GetBattlefield().GetWarriors().GetWarriorByGlobalID(id);
			if (war != null)
			{
				// Only dead creatures are skipped; other dead warriors are still listed.
				if (war.IsCreature() && war.m_bWarriorDead)
				{
					continue;
				}
					
				WarriorData data = war.GetData();
				predix += "ID:[00FF00]" + war.GetGlobalIndex().ToString() +
					"[-] life:[00FF00]" + data.m_nLifeRound + 
						"[-] ��:[00FF00]" + (int)data.m_fForce + 
						"[-] ��:[00FF00]" + (int)data.m_fIntel +
						"[-] \n��:[00FF00]" + (int)data.m_fHP + "[-] pos:" + war.GetPos() + "\n";
			}
		}
		
		foreach (int id in Singleton<SYSBattleSystem>.Instance().GetSideGids(ESide.SIDE_Blue))
		{
			Warrior war = Game.Instance().GetBattlefield().GetWarriors().GetWarriorByGlobalID(id);
			if (war != null)
			{
				if (war.IsCreature() && war.m_bWarriorDead)
				{
					continue;
				}

				WarriorData data = war.GetData();
				predix += "ID:[00FF00]" + war.GetGlobalIndex().ToString() +
					"[-] life:[00FF00]" + data.m_nLifeRound + 
					"[-] ��:[00FF00]" + (int)data.m_fForce + 
						"[-] ��:[00FF00]" + (int)data.m_fIntel +
						"[-] \n��:[00FF00]" + (int)data.m_fHP + "[-] pos:" + war.GetPos() + "\n";
			}
		}

		string postfix = Singleton<SYSBattleSystem>.Instance().GetPassiveLog();

		m_kLabelDebugWarriors.text = predix + postfix;
	}

	private void OnAutoClick(GameObject go)
	{
		// Auto can only be toggled in manual mode.
		if(!Singleton<SYSBattleSystem>.Instance().GetModeRunning(EDllRunMode.RM_MANUAL))
			return;

		Singleton<SYSBattleSystem>.Instance().SwitchAuto(true);
		SetAutoBtnActive(Singleton<SYSBattleSystem>.Instance().GetAuto(true));
		// After the toggle, the player's manual setting is passed as 1 when auto is now on and 0
		// otherwise.
		LogicDllInterface.SetPlayerManual(0, Singleton<SYSBattleSystem>.Instance().GetAuto(true) ? 1 : 0);
	}

	private void OnExit(GameObject kGo)
	{
	}

	/// <summary>
	/// Accumulates the first warrior button's position up to the nearest UIPanel, scaling by each
	/// parent's localScale and ignoring rotation. For example, a button at (0,-110,0) under a
	/// UIPanel parent scaled by 2 gives (0,-220,0). Returns zero when no button was created.
	/// </summary>
	public Vector3 GetSkillGuideButton1()
	{
		if(m_kUIBtn[0] == null)
			return Vector3.zero;

		Vector3 vPos = Vector3.zero;
		Transform parent = m_kUIBtn[0].transform;
		while(parent.GetComponent<UIPanel>() == null)
		{
			vPos += parent.localPosition;
			
			parent = parent.parent;
			vPos = Vector3.Scale(vPos, parent.localScale);
		}
		
		return vPos;
	}

	/// <summary>
	/// Same walk as GetSkillGuideButton1, starting from the cast button.
	/// </summary>
	public Vector3 GetSkillGuideButton2()
	{
		Vector3 vPos = Vector3.zero;
		Transform parent = this.m_kSkillCastBtn.transform;
		while(parent.GetComponent<UIPanel>() == null)
		{
			vPos += parent.localPosition;
			
			parent = parent.parent;
			vPos = Vector3.Scale(vPos, parent.localScale);
		}
		
		return vPos;
	}

	private void OnDebug(GameObject kGo)
	{
		// Each label toggles on its own; m_nLogSwitch advances only when the buff label is opened.
		if (kGo == m_kLogBtn)
		{
			if (m_kLabelDebugBuffTimes.gameObject.activeSelf)
			{
				m_kLabelDebugBuffTimes.gameObject.SetActive(false);
			}
			else
			{
				m_kLabelDebugBuffTimes.gameObject.SetActive(true);
				m_nLogSwitch++;
			}
			if (m_kLabelDebugWarriors.gameObject.activeSelf)
			{
				m_kLabelDebugWarriors.gameObject.SetActive(false);
			}
			else
			{
				m_kLabelDebugWarriors.gameObject.SetActive(true);
			}
		}
	}

	void OnCloseAskUI()
	{
		Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
	}

	void SetAutoBtnActive(bool active)
	{
		// Chooses the on or off texture from the current auto state.
		string texturePath = string.Empty;
		if (active)
		{
			texturePath = "UI/Battlefield/Btn_AutoFightOn_Tex";
		}
		else
		{
			texturePath = "UI/Battlefield/Btn_AutoFightOff_Tex";
		}

		RenderUtility.LoadUITexture(m_kTexAutoBg, texturePath, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
	}
}
