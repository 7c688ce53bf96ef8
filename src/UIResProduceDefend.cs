/*
 * A panel listing up to ten records from the player's enemy data, filtered by one of two tabs.
 * Start subscribes to the enemy-update message, wires the close and tab buttons, and fills the
 * list. An update message refreshes the list only while the panel is active. SetData builds the
 * rows once from a hidden template. It then fills or hides each row for the selected tab, restyles
 * the tab backgrounds and labels, shows the panel and resets the scroll spring.
 */
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;

public class UIResProduceDefend : MonoBehaviour 
{
	/// <summary>
	/// Fixed number of row slots. Rows are paired with enemy entries by index, so entries past
	/// index 9 are never shown.
	/// </summary>
	private const int Max_Item_Count	= 10;
	public			GameObject		m_kBtnDefend;
	public			UISprite		m_kSprDefendBg;
	public			GameObject 		m_kBtnRevenge;
	public			UISprite 		m_kSprRevengeBg;
	public			GameObject 		m_kBtnClose;
	public			UIResProduceDefendItem m_kItem;
	public			UIGrid 			m_kGrid;
	public			SpringPanel 	m_kSpring;
	public			UILabel 		m_kLabRewardCount;
	public			UILabel 		m_kLabNotice;
	private List<UIResProduceDefendItem> 			m_kRecordList	= new List<UIResProduceDefendItem>();
	/// <summary>
	/// Selected tab. EPT_Sucess shows entries whose iType is 2 plus the reward counter; EPT_Failed
	/// shows entries whose iType is 1.
	/// </summary>
	private			EPanelType						m_eType 		= EPanelType.EPT_Sucess;
	private void Start()
	{
		MessageHelper.AddListener(MessageName.MN_ResProduceEnemyUpdate, OnEnemyUpdate);
		UIEventListener.Get(m_kBtnClose).onClick = OnClose;
		UIEventListener.Get(m_kBtnRevenge).onClick = OnChangeType;
		UIEventListener.Get(m_kBtnDefend).onClick = OnChangeType;
		SetData ();
	}
	private void Destroy()
	{
		MessageHelper.RemoveListener(MessageName.MN_ResProduceEnemyUpdate, OnEnemyUpdate);
	}
	private void OnDestroy()
	{
		MessageHelper.RemoveListener(MessageName.MN_ResProduceEnemyUpdate, OnEnemyUpdate);
	}
	private void OnEnemyUpdate()
	{
		if(gameObject.activeSelf) SetData();
	}

	public void SetData()
	{
		// Rows are built only on the first call. If AddChild or GetComponent fails, the method
		// returns before any tab is applied.
		if(m_kRecordList.Count < 1)
		{
			// Hides the template. Clones copy its inactive state and become visible only through
			// the item's SetData.
			m_kItem.gameObject.SetActive(false);
			for(int i = 0; i < Max_Item_Count; ++i)
			{
				GameObject go = NGUITools.AddChild(m_kGrid.gameObject, m_kItem.gameObject);
				if(go == null) return;
				UIResProduceDefendItem defendItem = go.GetComponent<UIResProduceDefendItem>();
				if(defendItem == null) return;
				m_kRecordList.Add(defendItem);
			}
		}

		EnemyAsset kEnemyData = PlayerData.Instance().GetDataObject<EnemyAsset>(DataTypeIndex.DTI_Enemy);

		switch(m_eType)
		{
		case EPanelType.EPT_Sucess:
			for(int i = 0; i < m_kRecordList.Count; ++i)
			{
				// Row i always shows entry i and is never compacted. For example, entries [iType
				// 1, iType 2, iType 2] on this tab hide row 0 and fill rows 1 and 2.
				if(kEnemyData != null && kEnemyData.arrEnemyItem != null && i < kEnemyData.arrEnemyItem.Count && kEnemyData.arrEnemyItem[i].iType == 2)
				{
					m_kRecordList[i].SetData(kEnemyData.arrEnemyItem[i], 2);
				}
				else
				{
					m_kRecordList[i].gameObject.SetActive(false);
				}
			}
			m_kGrid.repositionNow = true;
			m_kSprDefendBg.spriteName = "ButtonBgG3";
			m_kSprRevengeBg.spriteName = "ButtonBgG";

			CSVResProductConfig.Item item = CSVResProductConfig.Instance().GetItem(0);
			// A missing config row 0 returns before the notice text, panel activation and scroll
			// reset.
			if(item == null) return;
			// Shows the player's defence reward count against the configured limit, using 0 when
			// there is no enemy data.
			m_kLabRewardCount.text = string.Format(ConstString.UT_ResProduce16, kEnemyData != null ? kEnemyData.defenceRewardCount : 0, item.nDefenceSuccessRewardCount);
			m_kLabNotice.text = string.Format(ConstString.UT_ResProduce17, 8);
			break;
		case EPanelType.EPT_Failed:
			for(int i = 0; i < m_kRecordList.Count; ++i)
			{
				if(kEnemyData != null && kEnemyData.arrEnemyItem != null && i < kEnemyData.arrEnemyItem.Count && kEnemyData.arrEnemyItem[i].iType == 1)
				{
					m_kRecordList[i].SetData(kEnemyData.arrEnemyItem[i], 1);
				}
				else
				{
					m_kRecordList[i].gameObject.SetActive(false);
				}
			}
			m_kGrid.repositionNow = true;
			m_kSprDefendBg.spriteName = "ButtonBgG";
			m_kSprRevengeBg.spriteName = "ButtonBgG3";
			m_kLabNotice.text = string.Format(ConstString.UT_ResProduce17, 6);
			m_kLabRewardCount.text = string.Empty;
			break;
		}
		gameObject.SetActive(true);
		// Sets the spring target's y to 0 and enables the spring so the list moves back to the
		// start.
		m_kSpring.target.y = 0.0f;
		m_kSpring.enabled = true;
	}

	private void OnClose(GameObject kGo)
	{
		gameObject.SetActive(false);
	}

	private void OnChangeType(GameObject kGo)
	{
		// Both tab buttons share this handler and are told apart by sender. Any other sender keeps
		// the current tab but still refreshes.
		if(kGo == m_kBtnDefend)
		{
			m_eType = EPanelType.EPT_Sucess;
		}
		else if(kGo == m_kBtnRevenge)
		{
			m_eType = EPanelType.EPT_Failed;
		}
		SetData();
	}
}
