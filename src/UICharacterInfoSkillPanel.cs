/*
 * Shows the player's current troop commanders as portraits in a fixed row of five slots. Update
 * polls the troop dirty flag and calls RefreshTroop whenever it changes. RefreshTroop creates the
 * portraits on first use, hides every slot, then fills slots left to right with each commander it
 * can resolve. OnDefaultFight asks the server to reset each occupied troop's skill priority to its
 * position plus one.
 */
using UnityEngine ;
using sanguoprotocol ;

public class UICharacterInfoSkillPanel : MonoBehaviour 
{
	/// <summary>
	/// Sizes both the button array and the portrait array; RefreshTroop loops over a literal 5 that
	/// matches it.
	/// </summary>
	const int ms_nMaxWarrior		= 5;
	const int ms_nMaxLevelSelect	= 6;

	private UIPortraitByGuid[] 	m_kWujianItems = new UIPortraitByGuid[ms_nMaxWarrior];	      // 显示武将信息;

	public	GameObject 	m_kWgtBase ;
	public 	GameObject[]m_kBtnWujiang   = new GameObject[ms_nMaxWarrior] ;
	public  GameObject	m_kWgtAttrInfo ;

	float fStartPos = -230.0f ;		// 第一个内容的位置;
	float fOffsetPos = 115.0f ;		// 每个内容的偏移量;
	/// <summary>
	/// Starts at -1 so the first Update refreshes, unless the data store reports -1.
	/// </summary>
	int   m_iTroopsDirtyFlag = -1 ;
	
	public	GameObject	m_kWgtTechInfo ;

	public	GameObject	m_kBtnAutoFight ;
	public	GameObject	m_kBtnHelp ;

	// Use this for initialization
	void Start () 
	{
		for( int i = 0 ; i < ms_nMaxWarrior ; i ++ )		// 武将显示区域；
		{
			UIEventListener.Get(m_kBtnWujiang[i]).onClick += OnClickSelect;
		}
		UIEventListener.Get(m_kBtnHelp).onClick += OnClickHelp ;
	}

	void Update()
	{
		int iTroopsDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops);
		if( m_iTroopsDirtyFlag != iTroopsDirtyFlag )
		{
			m_iTroopsDirtyFlag = iTroopsDirtyFlag;
			RefreshTroop();
		}
	}

	void RefreshTroop()
	{
		// Portraits are created once, checked through the first slot only.
		if( m_kWujianItems[0] == null )
		{
			for( int i = 0; i < 5; ++i )
			{
				m_kWujianItems[i] = UICardFactory.GetUIPortraitByGuid();
				UIManager.AddChild(m_kWgtBase, m_kWujianItems[i].gameObject);
				// Slot x is -230 + 115 * i, giving -230, -115, 0, 115 and 230.
				m_kWujianItems[i].gameObject.transform.localPosition = new Vector3(fStartPos+fOffsetPos*i, -140.0f, -5.0f-2.0f);
				m_kWujianItems[i].gameObject.SetActive(false);
			}
		}


		for (int i = 0; i < 5; i++)
		{
			m_kWujianItems[i].gameObject.SetActive(false);
		}
		
		SCDataTroops warriorOnBattle = PlayerData.Instance().GetDataObject<sanguoprotocol.SCDataTroops>(DataTypeIndex.DTI_Troops);
		
		if( warriorOnBattle == null )
		{
			return;
		}

		// Commanders are packed to the left: troops [A, empty, B] fill slots 0 and 1.
		int index = 0 ;
		for (int i = 0; i < warriorOnBattle.troops.Count; i++)
		{
			if (warriorOnBattle.troops[i].commandercardguid == SanguoDef.INVALID_CARD_GUID)
			{
				continue;
			}
			
			Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(warriorOnBattle.troops[i].commandercardguid);
			if (card == null)
				continue;

			m_kWujianItems[index].gameObject.SetActive(true);
			m_kWujianItems[index].SetGuid(warriorOnBattle.troops[i].commandercardguid);

			index++;
		}
	}

	void OnClickHelp( GameObject go ) 	// 点击帮助界面;
	{
		Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 19);
	}

	void OnDefaultFight( GameObject go )
	{
		SCDataTroops warriorOnBattle = PlayerData.Instance().GetDataObject<sanguoprotocol.SCDataTroops>(DataTypeIndex.DTI_Troops);
		if( warriorOnBattle == null )
		{
			return ;
		}

		for (int i = 0; i < warriorOnBattle.troops.Count; i++)
		{
			if (warriorOnBattle.troops[i].commandercardguid == SanguoDef.INVALID_CARD_GUID)
			{
				continue;
			}
			
			if( i >= warriorOnBattle.troops.Count )
			{
				return;
			}
			
			int iWujiangPriority = warriorOnBattle.troops[i].SkillPriority;				// 获取其中某个武将优先级;
			// A request is sent only where the priority differs; e.g. troop 2 with priority 1
			// sends index 2 and priority 3.
			if( iWujiangPriority == i+1 )
			{
				continue;
			}

			CSTroopsSetSkillPriority kSetSkillPrioritySend = new CSTroopsSetSkillPriority() ;
			kSetSkillPrioritySend.troopindex = i ;						// 武将下标0-4;
			kSetSkillPrioritySend.Priority = i+1 ;						// 该武将优先级;
			
			Game.Instance().GetNetMsgSender().Send(kSetSkillPrioritySend, ProtocolType.CS_REQ_SET_SKILL_PRIORITY);
		}
	}

	void OnClickSelect( GameObject go )
	{
	}

	string GetSkillLevelSprText( int iLevel )			// 获取技能级别显示文本;
	{
		// Levels 0 to 5 map to "n0" to "n5"; any other level falls back to "n0".
		switch( iLevel )
		{
		case 0 :
			return "n0" ;

		case 1 :
			return "n1" ;

		case 2 :
			return "n2" ;

		case 3 :
			return "n3" ;

		case 4 :
			return "n4" ;

		case 5 :
			return "n5" ;

		default :
			return "n0" ;

		}
	}
}
