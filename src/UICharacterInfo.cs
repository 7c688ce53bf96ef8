/*
 * Shows a character profile panel, either for the local player through SetData() or for another
 * player through SetData(info, flag). Each overload fills the nine labels and a row of up to five
 * commander portraits. Each then records m_nPlayerId and calls SetBtnState, which uses that id to
 * choose between own-profile controls (rename, challenge toggle, resource info) and visitor
 * controls (fight, auto-fight, add friend). Update polls the user dirty flag and redraws only
 * while the local player is shown. A rename passes through input checks and a confirm dialog, and
 * then only raises a game event.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class UICharacterInfo : MonoBehaviour
{
	/// <summary>
	/// Number of portrait slots created in the grid; a remote lineup larger than this is rejected
	/// by OnSetWarrior.
	/// </summary>
	private const int MaxWarriorsOnBattle = 5;
	public  UILabel                   m_kLabDebug;
	public  UILabel                   m_kChallengeDisableLabel;
	public  GameObject                m_kChallengeDisableToggle;
	public  GameObject                m_kBtnHelp;
	public  GameObject                m_kBtnFight;
	public  GameObject                m_kBtAddFriend;
	public  GameObject                m_kBtnResInfo;
	public  UILabel                   m_kChallengeDisableToggleLabel;
	public  UISprite                  m_kChallengeDisableToggleSprite;
	public	GameObject                m_kBtnClose;
	public	GameObject                m_kBtnChangeName;
	public	GameObject                m_kBtnRandomName;
	public	GameObject			      m_kChangeNewName;
	public	UIGrid                    m_kGrid;
	public	GameObject                m_kBtnShut;
	public	GameObject                m_kConfirm;
	public	UIInput                   m_kCharName;
	public	GameObject                m_kAnimationPanel;
	public GameObject                 m_kBtnAutoFight;
	public	UISprite                  m_kChoose;
	/// <summary>
	/// Needs nine labels: 0 id, 1 name, 2 power value, 3 power title, 4 arena level, 5 card
	/// collection, 6 to 8 soldier tech levels.
	/// </summary>
	public	List<UILabel>             m_kLabContentList = new List<UILabel>();
	int                               m_nCharSelected;
	/// <summary>
	/// Nonzero blocks OnFight; the remote SetData sets it to 1 when the caller forbids fighting,
	/// otherwise copies the remote player's own setting.
	/// </summary>
	int                               m_nChallengeFlag = 0;
	/// <summary>
	/// Filled lazily by whichever OnSetWarrior overload runs first and reused afterwards, so
	/// portraits are created only once per panel.
	/// </summary>
	List<UIPortraitById>              m_kHeadList = new List<UIPortraitById>();
	public	List<UILabel>             m_kListWarriorName = new List<UILabel>();
	/// <summary>
	/// Captured when the component is constructed, so Update redraws only after user data changes
	/// from this value.
	/// </summary>
	private int                       m_iDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_User);
    /// <summary>
    /// CSV ids of the shown remote commanders in lineup order, passed with strEnemyName to the
    /// formation screen in OnFight.
    /// </summary>
    private List<int>                 m_kListEnemyHead = new List<int>();
	private string                    strEnemyName = string.Empty;
	/// <summary>
	/// Zero means no player has been shown yet; SetBtnState treats zero as not the local player.
	/// </summary>
	private uint                      m_nPlayerId = 0;
	/// <summary>
	/// Only ever set to true, by the remote SetData when the id is in the friend list; SetBtnState
	/// then keeps the add-friend button hidden.
	/// </summary>
	private bool                      bIsFriend         = false;
	private EFightType                m_eFightType;
	private bool                      m_bAuto;

	/// <summary>
	/// Values index UTF8String.m_kCharacterNameError when OnClickBtn rejects a name.
	/// </summary>
	enum NameError
	{
		NE_Short = 0,
		NE_Long,
		NE_SensitiveWord,
		NE_Count,
	}

	enum EFightType
	{
		EFT_Manually = 0,
		EFT_Auto,
	}

	const string Toggle_ON = "SwitchButton01_Atlas";
	const string Toggle_OFF = "SwitchButton02_Atlas";
	/// <summary>
	/// PlayerPrefs key for the auto-fight choice, stored as "1" for on and "0" for off.
	/// </summary>
	const string AutoFight = "CasualAutoFight";

	// Use this for initialization
	void Start()
	{
		// Any stored value other than "1", including an absent key read as the empty default,
		// starts in manual mode.
		m_bAuto = PlayerPrefs.GetString(AutoFight) == "1" ? true : false;
		m_kChoose.spriteName = m_bAuto ? "ButtonChoose_Tex" : "ButtonNot_Tex";
		m_kChangeNewName.gameObject.SetActive(false);

		// The version debug label is shown only on a LAN connection.
		if( SYSServerSystem.Instance().BeConnectLan )
		{
			m_kLabDebug.text = "DebugInfo: CRID-" + SYSInfoSystem.Instance().m_strClinetVersion 
			                 + " SRID-" + SYSInfoSystem.Instance().m_strServerCsvVersion 
			                 + " SID-" + SYSInfoSystem.Instance().m_strServerVersion;
			m_kLabDebug.gameObject.SetActive(true);
		}
		else
		{
			m_kLabDebug.gameObject.SetActive(false);
		}
		
		// Fight and add-friend clicks are not wired here; the remote SetData subscribes them, so
		// they do nothing on the local profile.
		UIEventListener.Get(m_kBtnClose).onClick += OnBtnClose;
		UIEventListener.Get(m_kBtnHelp).onClick += OnHelp;
		UIEventListener.Get(m_kBtnChangeName).onClick += OnBtnChangeName;
		UIEventListener.Get(m_kConfirm).onClick += OnClickBtn;
		UIEventListener.Get(m_kBtnShut).onClick += OnBtnShut;
		UIEventListener.Get(m_kChallengeDisableToggle).onClick += OnChanllengeToggle;
		UIEventListener.Get(m_kBtnRandomName).onClick += OnBtnRandomName;
		UIEventListener.Get(m_kBtnAutoFight).onClick += OnBtnAuto;
		UIEventListener.Get(m_kBtnResInfo).onClick += OnBtnResInfoClick;

		// Japanese and Korean regions get no random-name button; every other language shows it.
		switch (Singleton<SdkInterface>.Instance().Data.Language)
		{
		case RegionLanguage.Japanese:
		case RegionLanguage.Korean:
			m_kBtnRandomName.SetActive(false);
			break;

		default:
			m_kBtnRandomName.SetActive(true);
			break;
		}
	}

	void Update()
	{
		int iDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_User);
		// The stored flag advances even when another player is shown, so a change made during that
		// time is not redrawn later.
		if( m_iDirtyFlag != iDirtyFlag )
		{
			if( m_nPlayerId == PlayerData.Instance().GetPlayerID() ) SetData();
			m_iDirtyFlag = iDirtyFlag;
		}
	}

	public void SetData()
	{
		// With fewer than nine labels it returns before touching anything, leaving m_nPlayerId and
		// the buttons as they were.
		if( m_kLabContentList.Count < 9 ) return;
		m_kLabContentList[0].text = ConstString.UI_FRIEND_YouFriendID + SYSInfoSystem.Instance().GetMyFriendID();

		m_kLabContentList[1].text = "[fedc6f]" + ConstString.UI_CupTeam_Name + " : [-]" + PlayerData.Instance().GetPlayerName();
		m_kLabContentList[2].text = ConstString.CharInfContent15 +  PlayerData.Instance().GetReservedInt32Value(0);
        m_kLabContentList[3].text = ConstString.CharInfContent12 +  SYSInfoSystem.Instance().GetZhanliLevelTitle(SYSInfoSystem.Instance().GetZhanliLevel());
		sanguoprotocol.ArenaAesst arenaAesst = PlayerData.Instance().GetDataObject<sanguoprotocol.ArenaAesst>(DataTypeIndex.DTI_ArenaAesst);
		// Arena level falls back to 0 when the arena asset is absent, and the level name stays
		// empty when the table has no row for it.
		int iArenaLevel = 0;

		if(arenaAesst != null)
		{
		    iArenaLevel = arenaAesst.iArenaLevel;
	    }

	    string strLevelName = string.Empty;
	    CSVArenaLevel.Item arenaLevelItem = CSVArenaLevel.Instance().GetItem(iArenaLevel);
	    if( arenaLevelItem != null )
	    {
	        strLevelName = arenaLevelItem.strName;
	    }


		m_kLabContentList[4].text = ConstString.CharInfContent13 + strLevelName;
		// The collection fraction is scaled and printed with two decimals, e.g. 0.4567 becomes
		// "45.67%".
		m_kLabContentList[5].text = ConstString.CharInfContent16 + (Singleton<SYSCardSystem>.Instance().GetCardCollectPercent() * 100).ToString("f2") + "%";
		// Labels 6, 7 and 8 pair soldier names 1, 0 and 2 with tech entries of the same index; the
		// remote overload keeps the same name order.
		m_kLabContentList[6].text = "[fedc6f]" + UTF8String.ms_StrMiliName[1] + ": [-]Lv. " + PlayerData.Instance().GetDataObject<sanguoprotocol.SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[1].level.ToString();
		m_kLabContentList[7].text = "[fedc6f]" + UTF8String.ms_StrMiliName[0] + ": [-]Lv. " + PlayerData.Instance().GetDataObject<sanguoprotocol.SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[0].level.ToString();
		m_kLabContentList[8].text = "[fedc6f]" + UTF8String.ms_StrMiliName[2] + ": [-]Lv. " + PlayerData.Instance().GetDataObject<sanguoprotocol.SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[2].level.ToString();

		// Must be set before SetBtnState, which compares it with the local player id.
		m_nPlayerId = PlayerData.Instance().GetPlayerID();
		SetBtnState();
		OnSetWarrior();
	}

	/// <summary>
	/// Unlike the local overload, this does not check the label count. Passing bCanFightFlag false
	/// blocks challenges whatever the remote player's setting is.
	/// </summary>
	public void SetData(SYSRemotePlayerSystem.RemotePlayerDetailedInfo kRemotePlayerDetailedInfo, bool bCanFightFlag = true)
	{
		if( kRemotePlayerDetailedInfo == null ) return;
		m_kLabContentList[0].text = ConstString.UI_CharInfo_Notice01 + kRemotePlayerDetailedInfo.m_uiPlayerid ;
		
		m_kLabContentList[1].text = "[fedc6f]" + ConstString.UI_CupTeam_Name + " : [-]" + kRemotePlayerDetailedInfo.m_strPlayerName;
		m_kLabContentList[2].text = ConstString.CharInfContent15 +  kRemotePlayerDetailedInfo.m_iZhanValue;
        m_kLabContentList[3].text = ConstString.CharInfContent12 + SYSInfoSystem.Instance().GetZhanliTitle(kRemotePlayerDetailedInfo.m_iZhanValue);
        CSVArenaLevel.Item arenaLevelItem = CSVArenaLevel.Instance().GetItem(kRemotePlayerDetailedInfo.m_iArenaLvl);
        if( arenaLevelItem != null )
        {
            m_kLabContentList[4].text = ConstString.CharInfContent13 + arenaLevelItem.strName;
        }
        else
        {
            m_kLabContentList[4].text = ConstString.CharInfContent13 + ConstString.UI_CharInfo_Notice02;
        }

		// Label 5 is only hidden here; the local SetData does not reactivate it.
		m_kLabContentList[5].gameObject.SetActive(false);                       // 卡牌收集度不显示在此处

		m_kLabContentList[6].text = "[fedc6f]" + UTF8String.ms_StrMiliName[1] + ": [-]Lv. " + kRemotePlayerDetailedInfo.m_iTechGong;
		m_kLabContentList[7].text = "[fedc6f]" + UTF8String.ms_StrMiliName[0] + ": [-]Lv. " + kRemotePlayerDetailedInfo.m_iTechQiang;
		m_kLabContentList[8].text = "[fedc6f]" + UTF8String.ms_StrMiliName[2] + ": [-]Lv. " + kRemotePlayerDetailedInfo.m_iTechQi;
		if( !bCanFightFlag )
		{
			m_nChallengeFlag = 1;
		}
		else
		{
			m_nChallengeFlag = kRemotePlayerDetailedInfo.m_iChallengeDisable;
		}
		m_nPlayerId = kRemotePlayerDetailedInfo.m_uiPlayerid;
		// Shown first, then hidden if the id is found among friends; SetBtnState later decides its
		// final state again.
		m_kBtAddFriend.SetActive(true);
		sanguoprotocol.FriendAesst kFriendAesst = PlayerData.Instance().GetDataObject<sanguoprotocol.FriendAesst>(DataTypeIndex.DTI_FriendAsset);
		if( kFriendAesst != null && kFriendAesst.kFriendAesst != null )
		{
		    foreach( sanguoprotocol.FriendData kFriendData in kFriendAesst.kFriendAesst )
		    {
		        // Friend ids are int, so the uint id is cast before comparing.
		        if( kFriendData.iPlayerID == (int)m_nPlayerId )
		        {
		            m_kBtAddFriend.SetActive(false);
		            bIsFriend         = true;
		            break;
		        }
		    }
		}
		SetBtnState();
		OnSetWarrior(kRemotePlayerDetailedInfo);
        UIEventListener.Get(m_kBtAddFriend).onClick += OnAddFriend;
		UIEventListener.Get(m_kBtnFight).onClick += OnFight;
	}

	/// <summary>
	/// Opens the formation screen for a casual fight with the auto flag and enemy portraits, then
	/// closes this panel.
	/// </summary>
	void OnFight(GameObject kGo)
	{
		// Covers both a forbidden challenge and a remote player who turned challenges off.
		if( m_nChallengeFlag != 0 )
		{
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.ChallengeDenied);
			return;
		}

		GameObject TempObjTroop = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_BUZHEN,-1,-1);
		UIBuzhenMain kMainBuzhen = TempObjTroop.GetComponent<UIBuzhenMain>();
		kMainBuzhen.m_eBattleType = EBattleType.EBT_Casual_Fight;
        kMainBuzhen.m_bAutoFight = m_bAuto;
        kMainBuzhen.SetEnemyHead(m_kListEnemyHead, strEnemyName);
		// The target id is only set when a player has been shown.
		if( m_nPlayerId != 0 ) kMainBuzhen.m_uiTargetPlayerID = m_nPlayerId;
		CloseUI();
	}

	void OnAddFriend( GameObject kGo )
	{
		// CheckFriend returns an empty string when the request may go ahead; any other text is
		// shown as the reason.
		string strErrMessage = Singleton<SYSFriendSystem>.Instance().CheckFriend((int)m_nPlayerId );
		if( strErrMessage != string.Empty )
		{
			SYSInfoSystem.Instance().AddUIMessageNotice(strErrMessage);
			return;
		}

		Singleton<SYSFriendSystem>.Instance().ReqAddByFriendID((int)m_nPlayerId);
	}
	
	public void OnSetWarrior(SYSRemotePlayerSystem.RemotePlayerDetailedInfo kRemotePlayerDetailedInfo)
	{
		if( m_kHeadList == null || m_kHeadList.Count < 1 )
		{
			for( int i = 0; i < UICharacterInfo.MaxWarriorsOnBattle; ++i )
			{
				// Each new portrait is nudged one unit toward the camera and hidden until a card
				// is assigned; a clone without the portrait component ends setup early with fewer
				// slots.
				GameObject kRetObj = UIManager.AddChild(m_kGrid.gameObject, UICardFactory.GetUIPortraitById().gameObject);
				kRetObj.transform.localPosition += new Vector3(0.0f,0.0f,-1.0f);
				kRetObj.gameObject.SetActive(false);
				UIPortraitById kHead   = kRetObj.GetComponent<UIPortraitById>();
				if(kHead == null)
				{
					return;
				}
				m_kHeadList.Add(kHead);
			}
		}

		// Rejected before any label changes. m_kListWarriorName must also hold at least this many
		// labels, since both lists are indexed together.
		if( kRemotePlayerDetailedInfo.m_nWarriorsOnBattle > m_kHeadList.Count )
		{
			Debug.LogWarning("Warrior Num Error!");
			return;
		}

		for( int i = 0; i < m_kListWarriorName.Count; ++i )
			m_kListWarriorName[i].gameObject.SetActive(false);

        // Rebuilt on every call so OnFight sends only the current lineup.
        m_kListEnemyHead.Clear();
		for( int i = 0; i < kRemotePlayerDetailedInfo.m_nWarriorsOnBattle; ++i )
		{
				m_kListWarriorName[i].text = kRemotePlayerDetailedInfo.m_kWarriorCards[i].Name();
				m_kListWarriorName[i].gameObject.SetActive(true);
				m_kHeadList[i].SetCard(kRemotePlayerDetailedInfo.m_kWarriorCards[i]);
				m_kHeadList[i].gameObject.SetActive(true);
                m_kListEnemyHead.Add(kRemotePlayerDetailedInfo.m_kWarriorCards[i].GetCsvId());
		}
        strEnemyName = kRemotePlayerDetailedInfo.m_strPlayerName;
		// Repositions the grid after visibility changes.
		m_kGrid.repositionNow = true;
	}

	/// <summary>
	/// Local overload: portrait i shows troop i, and a troop with an invalid guid or an unknown
	/// card leaves its slot hidden.
	/// </summary>
	public void OnSetWarrior()
	{
		if( m_kHeadList == null || m_kHeadList.Count < 1 )
		{
			for( int i = 0; i < UICharacterInfo.MaxWarriorsOnBattle; ++i )
			{
				UIPortraitById obj = UICardFactory.GetUIPortraitById();
				GameObject kRetObj = UIManager.AddChild(m_kGrid.gameObject, obj.gameObject);
				kRetObj.transform.localPosition += new Vector3(0.0f,0.0f,-1.0f);
				kRetObj.gameObject.SetActive(false);
				UIPortraitById kHead = kRetObj.GetComponent<UIPortraitById>();
				if(kHead == null)
				{
					return;
				}
				m_kHeadList.Add(kHead);
			}
		}

		for( int i = 0; i < m_kListWarriorName.Count; ++i )
			m_kListWarriorName[i].gameObject.SetActive(false);
		
		sanguoprotocol.SCDataTroops warriorOnBattle = PlayerData.Instance().GetDataObject<sanguoprotocol.SCDataTroops>(DataTypeIndex.DTI_Troops);

		// Returns after the names are hidden when troop data is absent or has more entries than
		// portraits.
		if( warriorOnBattle == null || warriorOnBattle.troops.Count > m_kHeadList.Count)
		{
			return;
		}
 
		for (int i = 0; i < warriorOnBattle.troops.Count; i++)
		{
			if (warriorOnBattle.troops[i].commandercardguid == SanguoDef.INVALID_CARD_GUID)
			    continue;

			Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(warriorOnBattle.troops[i].commandercardguid);
			if (card == null)
			    continue;
			m_kHeadList[i].SetCard(card); 
			m_kHeadList[i].gameObject.SetActive(true);
			m_kListWarriorName[i].text = card.Name();
			m_kListWarriorName[i].gameObject.SetActive(true);
		}
		m_kGrid.repositionNow = true;
	}

	void SetBtnState()
	{
		// Own profile only when a player has been shown and the id matches the local player; both
		// rename and resource buttons also depend on IsOpened checks.
		if(m_nPlayerId != 0 && m_nPlayerId == PlayerData.Instance().GetPlayerID())
		{
			m_kBtnChangeName.gameObject.SetActive( SYSInfoSystem.Instance().IsOpened(1004) );
			m_kChallengeDisableToggle.gameObject.SetActive(true);
			m_kBtnResInfo.gameObject.SetActive( SYSInfoSystem.Instance().IsOpened(1011) );
			m_kBtnFight.gameObject.SetActive(false);
			m_kBtnAutoFight.gameObject.SetActive(false);
			m_kBtAddFriend.gameObject.SetActive(false);
			
			// Reserved value 4 holds the challenge-disabled state; 0 shows the toggle as on.
			UpdateToggleStatus( PlayerData.Instance().GetReservedInt32Value(4) == 0 );

		}
		else
		{
			m_kBtnChangeName.gameObject.SetActive(false);
			m_kChallengeDisableToggle.gameObject.SetActive(false);
			m_kBtnResInfo.gameObject.SetActive(false);
			m_kBtnFight.gameObject.SetActive(true);
			m_kBtnAutoFight.gameObject.SetActive(true);
			m_kBtAddFriend.gameObject.SetActive(!bIsFriend);
		}
	}

	public void ChangeNewName(string str)
	{
		// Raises the rename event only; the name labels change when user data changes and Update
		// redraws.
		Singleton<SYSEventSystem>.Instance().SendGameEvent( (int)GameEventType.CharUIChangeNewName, str );
	}

	void OnBtnClose(GameObject KGo)
	{
		// Closing waits 0.3 seconds while the panel animation plays backwards.
		Invoke("CloseUI", 0.3f);

		ResourceMgr.ReplayAnimatioinBackwards( m_kAnimationPanel, 1.5f );
	}

	void OnHelp(GameObject kGo)
	{
		GameObject TempObj = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP,false,19);
		if(TempObj!=null)
		{
			// Puts the help screen one unit in front of this panel.
			TempObj.transform.localPosition = this.gameObject.transform.localPosition - new Vector3(0.0f,0.0f,1.0f);
		}
	}

	void CloseUI()
	{
		// The UI manager is told first, then this panel object is destroyed.
		Singleton<UIManager>.Instance().CloseCharInfoUI();
		Object.Destroy(this.gameObject);
	}
	
	void OnReturn()
	{
		// Takes the same delayed close path as the close button.
		OnBtnClose(null);
	}

	void OnBtnShut(GameObject KGo)
	{
		m_kChangeNewName.gameObject.SetActive(false);
		m_kCharName.text = string.Empty;
	}
	
	void OnBtnChangeName(GameObject kGo)
	{
		m_kChangeNewName.gameObject.SetActive(true);
	}
	
	void OnBtnRandomName(GameObject KGo)
	{
		// The random name is generated for the player's current avatar id.
		m_nCharSelected = PlayerData.Instance().GetCharAvatarID();
		m_kCharName.text = SYSNameSystem.Instance().GetRandomName(m_nCharSelected);
	}

	void OnBtnAuto(GameObject go)
	{
		m_bAuto = !m_bAuto;
		PlayerPrefs.SetString(AutoFight, m_bAuto ? "1" : "0");
		m_kChoose.spriteName = m_bAuto ? "ButtonChoose_Tex" : "ButtonNot_Tex";
	}

	void OnClickBtn(GameObject kGo)
	{
		// Checks run in order: forbidden characters, minimum length, maximum length, sensitive
		// words; the first failure shows its message and stops.
		string strName = m_kCharName.text.Trim();

		// Rejects any whitespace, double quote, apostrophe, ?, |, *, /, [ or ], so "Red Fox" fails
		// on its inner space even after trimming.
		Regex reg = new Regex(@"[\s\""'?|*/\[\]]+");
		Match match = reg.Match(strName);
		if (match.Success)
		{
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.InvalidName);
			return;
		}

		// Limits come from GetNameLimit(0) and GetNameLimit(1) and are measured in string
		// characters.
		if (strName.Length< SYSInfoSystem.Instance().GetNameLimit(0))
		{
			SYSInfoSystem.Instance().AddUIMessageNotice(UTF8String.m_kCharacterNameError[(int)NameError.NE_Short]);
			return;
		}

		if (strName.Length > SYSInfoSystem.Instance().GetNameLimit(1))
		{
			SYSInfoSystem.Instance().AddUIMessageNotice(UTF8String.m_kCharacterNameError[(int)NameError.NE_Long]);
			return;
		}

		if( Singleton<SYSSensitiveWord>.Instance().CheckSensitiveWord(strName) )
		{
			SYSInfoSystem.Instance().AddUIMessageNotice(UTF8String.m_kCharacterNameError[(int)NameError.NE_SensitiveWord]);
			return;
		}

		GameObject kConfirmUI = Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.WeatherToChangeName);
		// The confirm dialog is placed one unit in front of this panel.
		kConfirmUI.transform.localPosition = new Vector3(0.0f,0.0f,this.gameObject.transform.localPosition.z-1.0f);
		kConfirmUI.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnChangeNameOk;
		kConfirmUI.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
	}

	void OnChangeNameOk()
	{
		int iMoney = SYSInfoSystem.Instance().GetMoney();
		// Requires at least 50 money before sending the rename; otherwise the input stays open
		// with its text.
		if( iMoney >= 50 )
		{
			string strName = m_kCharName.text;
			ChangeNewName(strName);
			m_kChangeNewName.gameObject.SetActive(false);
			m_kCharName.text = string.Empty;
		}
		else
		{
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.MoneyNotEnough);
		}
	}

	void OnCloseAskUI()
	{
		Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
	}

	void OnChanllengeToggle(GameObject go)
	{
		int current = PlayerData.Instance().GetReservedInt32Value(4);
		// Sends the opposite state and shows the new one: current 0 sends 1 and shows off; current
		// 1 sends 0 and shows on.
		Singleton<SYSEventSystem>.Instance().SendGameEvent( (int)GameEventType.CharUIChangeChallengeState, 1-current);
		UpdateToggleStatus(current == 1);
	}

	void UpdateToggleStatus(bool isOn)
	{
		m_kChallengeDisableToggleSprite.spriteName = isOn ? Toggle_ON : Toggle_OFF;
		m_kChallengeDisableToggleLabel.text = isOn ? ConstString.Open : ConstString.Close;
	}

	void OnBtnResInfoClick(GameObject go)
	{
		// This panel closes before the resource screen opens.
		CloseUI();
		Singleton<UIManager>.Instance().ShowUI( FULLSCREENUI.UI_PLAYER_RESOURCE, true );
	}
}
