/*
 * Drives the repeat-sortie panel for one level. ShowLevelInfo reads the level row from CSVLevel
 * and fills the labels, star sprites and drop-weapon icons, and sets whether the repeat button is
 * visible; it also stores the level ID and type for the button handlers. Update compares
 * PlayerData's repeat count with a cached copy and redraws when it changes, so a purchase
 * confirmed through OnAddBattleCount and OnAddOK appears without a direct refresh. OnRepeatBattle
 * and OnNormalBattle check the player's resources against the stored level, then send a battle
 * request event or open UI_BUZHEN with BT_NORMAL.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITuituRepeatBattle : MonoBehaviour
{
	// 重复出征界面
	public UILabel		m_kLevelName;
	/// <summary>
	/// Sized from ms_GlodStarCount, but ShowLevelInfo always touches indices 0 to 4, so the
	/// inspector must supply at least five sprites.
	/// </summary>
	public UISprite[]	m_kSprGlodStar = new UISprite[ms_GlodStarCount];
	public UILabel		m_kLevelZhanli;
	public UILabel		m_kNeedZhanli;
	public UILabel		m_kNeedJunlin;
	public UILabel		m_kDropWeaponInfo;
	public UILabel		m_kLeftBattleCount;

	public GameObject	m_btnClose;
	public GameObject	m_btnHelp;
	public GameObject	m_btnAddBattleCount;
	public GameObject	m_btnRepeatBattle;
	public GameObject	m_btnNormalBattle;
	
	/// <summary>
	/// One icon per drop-weapon slot. Whichever of Start and ShowLevelInfo runs first creates them,
	/// and they start hidden until a level with that drop is shown.
	/// </summary>
	private UIMagicWeapon[]			m_kWeaponIcon = new UIMagicWeapon[ms_MaxWeaponCount];

	public static int ms_GlodStarCount = 5;
	public static int ms_MaxWeaponCount = 4;

	private int						m_iLevelID;
	private int						m_iType;
	/// <summary>
	/// Cached copy of PlayerData's repeat count. It starts at 0, so the first Update redraws if the
	/// player already has a nonzero count.
	/// </summary>
	private int						m_iDirtyBattleCount;
	/// <summary>
	/// Set by OnAddBattleCount when the confirm dialog opens and read by OnAddOK, so it holds the
	/// price of the most recently offered purchase.
	/// </summary>
	private int						m_iAddNeedMoney;

	// Use this for initialization
	void Start () 
	{
		// 注册回调
		UIEventListener.Get(m_btnClose).onClick			+= OnClose;
		UIEventListener.Get(m_btnHelp).onClick			+= OnHelp;
		UIEventListener.Get(m_btnAddBattleCount).onClick+= OnAddBattleCount;
		UIEventListener.Get(m_btnRepeatBattle).onClick	+= OnRepeatBattle;
		UIEventListener.Get(m_btnNormalBattle).onClick	+= OnNormalBattle;

		// Icon x positions step by 134 from -185, giving -185, -51, 83 and 217 for the four slots.
		for (int i = 0; i < ms_MaxWeaponCount; ++i)
		{
			if (m_kWeaponIcon[i] == null)
			{
				m_kWeaponIcon[i] = SYSMagicWeapon.GetUIWeaponIcon();
				UIManager.AddChild(gameObject, m_kWeaponIcon[i].gameObject);
				m_kWeaponIcon[i].gameObject.transform.localPosition = new Vector3(-185.0f + i * 134.0f, -77.0f, -15.0f);
				m_kWeaponIcon[i].gameObject.SetActive(false);
			}
		}
	}

	void Update ()
	{
		if (m_iDirtyBattleCount != PlayerData.Instance().m_iRepeatBattleCount)
		{
			// Redraws with the stored ID. If no level has been shown yet and that ID has no
			// CSVLevel row, ShowLevelInfo returns without changing anything.
			ShowLevelInfo(m_iLevelID, m_iType);
			m_iDirtyBattleCount = PlayerData.Instance().m_iRepeatBattleCount;
		}
	}

	public void ShowLevelInfo(int iLevelID, int iType)
	{
		CSVLevel.Item rData = CSVLevel.Instance().GetItem(iLevelID);
		// An unknown ID leaves the panel and the stored level ID and type as they were.
		if (rData == null)
		{
			return;
		}

		m_iLevelID = iLevelID;
		m_iType = iType;

		m_kLevelName.text = rData.strSectionName;

		int iTotalZhanli = 0;

		CSVLevelWarriors.Item rWarrior = CSVLevelWarriors.Instance().GetItem(rData.nWarrior0);
		if (rWarrior != null)
		{
			// The cast applies before the doubling, so the sum is truncated first: 10.6 + 20.2 +
			// 30.1 = 60.9 becomes 60, then 120. Each of the five warrior slots adds this amount,
			// and slots with no CSVLevelWarriors row add nothing.
			iTotalZhanli += (int)(rWarrior.fForce + rWarrior.fIntelligence + rWarrior.fTroops) * 2;
		}

		rWarrior = CSVLevelWarriors.Instance().GetItem(rData.nWarrior1);
		if (rWarrior != null)
		{
			iTotalZhanli += (int)(rWarrior.fForce + rWarrior.fIntelligence + rWarrior.fTroops) * 2;
		}

		rWarrior = CSVLevelWarriors.Instance().GetItem(rData.nWarrior2);
		if (rWarrior != null)
		{
			iTotalZhanli += (int)(rWarrior.fForce + rWarrior.fIntelligence + rWarrior.fTroops) * 2;
		}

		rWarrior = CSVLevelWarriors.Instance().GetItem(rData.nWarrior3);
		if (rWarrior != null)
		{
			iTotalZhanli += (int)(rWarrior.fForce + rWarrior.fIntelligence + rWarrior.fTroops) * 2;
		}

		rWarrior = CSVLevelWarriors.Instance().GetItem(rData.nWarrior4);
		if (rWarrior != null)
		{
			iTotalZhanli += (int)(rWarrior.fForce + rWarrior.fIntelligence + rWarrior.fTroops) * 2;
		}       

		// Reserved int 0 is compared with nNeedZhanli both here and in OnNormalBattle. If it is
		// below the requirement, the requirement is drawn in red.
		int iCurLevelID = PlayerData.Instance().GetReservedInt32Value(0);

		m_kLevelZhanli.text = ConstString.UI_Tuitu_Zhanli + "  [FFFFFF]" + iTotalZhanli.ToString();		
		m_kNeedZhanli.text = ConstString.UI_Tuitu_NeedZhanli + "  [FFFFFF]" + rData.nNeedZhanli.ToString();
		if (iCurLevelID < rData.nNeedZhanli)
		{
			m_kNeedZhanli.text = ConstString.UI_Tuitu_NeedZhanli + "[FF0000]  " + rData.nNeedZhanli.ToString()+"[-]";
		}
		
		m_kNeedJunlin.text = rData.nNeedMilitaryOrder.ToString();

		m_kDropWeaponInfo.text = rData.strDropWeaponDesc;

		string sCount = PlayerData.Instance().m_iRepeatBattleCount.ToString();
		m_kLeftBattleCount.text = ConstString.UI_Tuitu_Count + "  [FFFFFF]" + sCount;

		int iStar = PlayerData.Instance().GetLevelStar(rData.nSectionID,iType);

		// With iStar = 3, sprites 0 to 2 are active and sprites 3 and 4 are hidden.
		for (int i = 0; i < 5; i++)
		{
			if (i < iStar)
			{
				m_kSprGlodStar[i].gameObject.SetActive(true);
			}
			else
			{
				m_kSprGlodStar[i].gameObject.SetActive(false);
			}
		}
		
		for (int i = 0; i < ms_MaxWeaponCount; ++i)
		{
			if (m_kWeaponIcon[i] == null)
			{
				m_kWeaponIcon[i] = SYSMagicWeapon.GetUIWeaponIcon();
				UIManager.AddChild(gameObject, m_kWeaponIcon[i].gameObject);
				m_kWeaponIcon[i].gameObject.transform.localPosition = new Vector3(-185.0f + i * 134.0f, -77.0f, -15.0f);
				m_kWeaponIcon[i].gameObject.SetActive(false);
			}
		}
		
		// Slot i shows nDropWeapon(i+1). An ID of 0 or below hides that slot, so a level with two
		// drops shows only the first two icons if those are the two set.
		for (int i = 0; i < ms_MaxWeaponCount; ++i)
		{
			int iWeapon = 0;
			switch (i)
			{
			case 0:
				iWeapon = rData.nDropWeapon1;
				break;
			case 1:
				iWeapon = rData.nDropWeapon2;
				break;
			case 2:
				iWeapon = rData.nDropWeapon3;
				break;
			case 3:
				iWeapon = rData.nDropWeapon4;
				break;
			default:
				break;
			}
			if (m_kWeaponIcon[i] != null)
			{
				if (iWeapon > 0)
				{
					m_kWeaponIcon[i].SetWeaponCsvID(iWeapon);
					m_kWeaponIcon[i].gameObject.SetActive(true);
				}
				else
				{
					m_kWeaponIcon[i].gameObject.SetActive(false);
				}
			}
		}

		// The repeat button is visible only when the level has all five stars.
		m_btnRepeatBattle.gameObject.SetActive(iStar == 5);
	}

	void OnClose(GameObject go)
	{
		gameObject.SetActive(false);
	}

	void OnHelp(GameObject go)
	{
		// 弹出重复出征帮助界面
		GameObject helpUI = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP,false, 20, -1);
		if (helpUI != null)
		{
			// Shifts the help window by -1 on local z after UIManager has placed it.
			helpUI.transform.localPosition += new Vector3(0f, 0f, -1f);
		}
	}

	void OnAddBattleCount(GameObject go)
	{
		// Fallbacks used when the business table is empty: price 0 and 10 runs.
		int iNeedMoney = 0;
		int iAddCount = 10;

		Dictionary<int, CSVRepeatBattleBusiness.Item> items = CSVRepeatBattleBusiness.Instance().m_kItems;
		if (items == null)
		{
			return;
		}

		// 获得最大的购买次数设定
		foreach (var rItem in items)
		{
			CSVRepeatBattleBusiness.Item rRepeatBattleBusinessItem = rItem.Value;
			if (rRepeatBattleBusinessItem.nNeedMoney > iNeedMoney)
			{
				iNeedMoney = rRepeatBattleBusinessItem.nNeedMoney;
				iAddCount = rRepeatBattleBusinessItem.nGetCount;
			}
		}

		int iRepeatBattleBuyNum = PlayerData.Instance().m_iRepeatBattleBuyNum;
		// An entry keyed by the player's current buy number overrides that default. If there is no
		// such key, the most expensive entry's price and count stand.
		CSVRepeatBattleBusiness.Item rRepeatBattleBusinessItem1 = CSVRepeatBattleBusiness.Instance().GetItem(iRepeatBattleBuyNum);
		if (rRepeatBattleBusinessItem1 != null)
		{
			iNeedMoney = rRepeatBattleBusinessItem1.nNeedMoney;
			iAddCount = rRepeatBattleBusinessItem1.nGetCount;
		}

		m_iAddNeedMoney = iNeedMoney;
		string str = string.Format(ConstString.RepeatBattleAddCount, iNeedMoney, iAddCount);

		Singleton<UIManager>.Instance().ShowConfirmAskUI(str, OnAddOK, OnAddCancel);
	}

	void OnAddCancel()
	{
	}

	void OnAddOK()
	{
		//InfoSystem中获取元宝数
		if (SYSInfoSystem.Instance().GetMoney() < m_iAddNeedMoney)
		{
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.MoneyNotEnough);
			return;
		}

		// Only sends the buy request. The new count comes back through PlayerData, and Update then
		// redraws the panel.
		Singleton<SYSEventSystem>.Instance().SendGameEvent((int)SYSEventSystem.ROLE_EVENT_ID.ROLE_EVENT_ID_BUY_REPEAT_COUNT, 0);
	}

    void OnRepeatBattle(GameObject go)
    {
		var rLevelData = CSVLevel.Instance().GetItem(m_iLevelID);
		if (rLevelData == null)
		{
			return;
		}

		// A repeat sortie needs at least five runs left, matching the five result rows.
		if (PlayerData.Instance().m_iRepeatBattleCount < 5)
		{
			string str = string.Format(ConstString.RepeatBattleCountNotEnough,5);
			SYSInfoSystem.Instance().AddUIMessageNotice(str);
			return;
		}

		// Military order must cover five times the level's cost; a cost of 6 needs 30.
		if (SYSInfoSystem.Instance().GetMilitaryOrder() < rLevelData.nNeedMilitaryOrder * 5)
		{
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.MilitaryOrdersNotEnough);
			return;
		}

		// These limits (495 cards, 80 weapons) are lower than the normal-battle limits of 500 and
		// 96.
		if (Singleton<SYSCardSystem>.Instance().GetAllCardGuid().Count >= 495)
		{
			Singleton<UIManager>.Instance().ShowMessageUI(ConstString.CardCopiesFull);
			return;
		}

		if (Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponList().Count >= 80)
		{
			string str = string.Format(ConstString.RepeatBattleWeaponFull,80);
			SYSInfoSystem.Instance().AddUIMessageNotice(str);
			return;
		}

        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)SYSEventSystem.ROLE_EVENT_ID.ROLE_EVENT_ID_BATTLE_REQUEST, m_iLevelID);

		// The panel hides only after the request event has been sent. Any failed check above
		// leaves it open.
		gameObject.SetActive(false);
	}

	void OnNormalBattle(GameObject go)
	{
		var rLevelData = CSVLevel.Instance().GetItem(m_iLevelID);
		if (rLevelData == null)
		{
			return;
		}

		int iCurLevelID = PlayerData.Instance().GetReservedInt32Value(0);
		// Uses the same reserved-value test that turns the requirement label red in ShowLevelInfo.
		if (iCurLevelID < rLevelData.nNeedZhanli)
		{
			string str = string.Format(ConstString.LevelLimit, rLevelData.nNeedZhanli);
			SYSInfoSystem.Instance().AddUIMessageNotice(str);
			return;
		}

		if (SYSInfoSystem.Instance().GetMilitaryOrder() < rLevelData.nNeedMilitaryOrder)
		{
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.MilitaryOrdersNotEnough);
			return;
		}

		if (Singleton<SYSCardSystem>.Instance().GetAllCardGuid().Count >= 500)
		{
			Singleton<UIManager>.Instance().ShowMessageUI(ConstString.CardCopiesFull);
			return;
		}

		if (Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponList().Count >= 96)
		{
			string str = string.Format(ConstString.WeaponFull, 96);
			SYSInfoSystem.Instance().AddUIMessageNotice(str);
			return;
		}

		// The selected level is stored before UI_BUZHEN opens with the same ID.
		Singleton<GameGlobalData>.Instance().SetSelectedLevel(m_iLevelID);

		Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_BUZHEN,(int)BATTLE_TYPE.BT_NORMAL,m_iLevelID);
	}
}
