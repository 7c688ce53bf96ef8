/*
 * Adds multi-select check marks to a card widget that also carries UICard and UIPlayerCard
 * components. The selection is a static list of card guids shared by every instance, so one card's
 * click or OnSelectAll changes what all cards show. Each instance repaints its check sprite when a
 * MN_RefreshCardCheckState broadcast names its own guid. A static mode flag set through SetMilt
 * decides whether a click toggles the guid in that list or requests that the card become the show
 * card. Quality 4 and 5 cards also broadcast add or remove messages, so listeners can keep gold
 * and diamond counts in step with the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISelectItemCard : MonoBehaviour 
{
	/// <summary>
	/// Guids of the selected cards, kept static so the list is shared by all cards. GetSelectedList
	/// hands out this same list object, and OnSelectAll replaces it with the caller's list object.
	/// </summary>
	static List<int> kSelectedList = new List<int>();	

	static public List<int> GetSelectedList()
	{
		return kSelectedList;
	}

	static public void ClearSelected()
	{
		kSelectedList.Clear();
	}

	/// <summary>
	/// Selection mode shared by all instances. When true, a click toggles the guid in
	/// kSelectedList; when false, a click sends a show-card request instead.
	/// </summary>
	static bool m_bMilt = false;

	// Use this for initialization
	void Start () 
	{
		// Registered in Start and removed in OnDestroy rather than in OnEnable and OnDisable, so a
		// card whose component is disabled still repaints when its guid is broadcast.
		MessageHelper.AddListener<int>(MessageName.MN_RefreshCardCheckState, OnRefreshCardCheckState);

		UICard kCard = gameObject.GetComponent<UICard>();
		UIPlayerCard kPlayerCard = gameObject.GetComponent<UIPlayerCard>();
		if( kCard == null || kPlayerCard == null || kPlayerCard.enabled == false )
		{
			// Disabling the component runs OnDisable, which unhooks the click handler added in
			// OnEnable, so this card stops reacting to clicks.
			this.enabled = false;
		}

		kCard.m_kCheckBox.SetActive( true );

		// Paints the starting check state from the shared list, because the card's guid may
		// already be selected when the widget is created.
		updateCheckState();
	}

	void OnDestroy()
	{
		MessageHelper.RemoveListener<int>(MessageName.MN_RefreshCardCheckState, OnRefreshCardCheckState);
	}	

	void OnEnable()
	{
		UIEventListener.Get(gameObject).onClick += OnCardClick;
	}
	
	void OnDisable()
	{
		UIEventListener.Get(gameObject).onClick -= OnCardClick; 
	}

	/// <summary>
	/// Sets the check sprite to checked or unchecked depending on whether this card's guid is in
	/// kSelectedList. It returns without changing anything if either UI component or the card
	/// record is missing.
	/// </summary>
	void updateCheckState()
	{
		UICard kCard = gameObject.GetComponent<UICard>();
		if( kCard == null )		
		{
			return;
		}

		UIPlayerCard kPlayerCard = gameObject.GetComponent<UIPlayerCard>();
		if( kPlayerCard == null )
		{
			return;
		}

		int nGuid = kPlayerCard.GetGuid();
		Card kCurCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
		if( kCurCard == null )
		{
			return;
		}
	
		if( kSelectedList.Contains(nGuid) )
		{
			kCard.m_kCheckSpr.spriteName = UICard.strChecked;
		}
		else
		{
			kCard.m_kCheckSpr.spriteName = UICard.strUncheck;
		}
	}

	/// <summary>
	/// Does the same repaint as updateCheckState, but only when the broadcast guid equals this
	/// card's guid. Every card listens, so one broadcast reaches all of them and only the matching
	/// card changes.
	/// </summary>
	void OnRefreshCardCheckState(int nGuid)
	{
		UICard kCard = gameObject.GetComponent<UICard>();
		if( kCard == null )		
		{
			return;
		}
		
		UIPlayerCard kPlayerCard = gameObject.GetComponent<UIPlayerCard>();
		if( kPlayerCard == null )
		{
			return;
		}
		
		if( nGuid != kPlayerCard.GetGuid() )
		{
			return;
		}

		Card kCurCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
		if( kCurCard == null )
		{
			return;
		}
		
		if( kSelectedList.Contains(nGuid))
		{
			kCard.m_kCheckSpr.spriteName = UICard.strChecked;
		}
		else
		{
			kCard.m_kCheckSpr.spriteName = UICard.strUncheck;
		}
	}
	
	void OnCardClick(GameObject kGo)
	{
		UIPlayerCard kCard = gameObject.GetComponent<UIPlayerCard>();
		if( kCard == null )		
		{
			return;
		}
	
	
		int nGuid = kCard.GetGuid();
		Card kCurCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
		if( kCurCard == null )
		{
			return;
		}

		CSVCard.Item kCsvItem = CSVCard.Instance().GetItem(kCurCard.GetCsvId());

		if( m_bMilt == true )
		{
			// Toggle: a guid that is already present is removed, otherwise it is added. Clicking
			// twice returns to the starting state, and clicks alone never add a duplicate.
			if( kSelectedList.Contains(nGuid) )
			{
				kSelectedList.Remove(nGuid);

				//金将卡与钻石将卡 数量刷新
				if(kCsvItem.nQuality == 4)
				{
					MessageHelper.Broadcast(MessageName.MN_RemoveSelectedGoldCardNum);
				}
				if(kCsvItem.nQuality == 5)
				{
					MessageHelper.Broadcast(MessageName.MN_RemoveSelectedDiamondCardNum);
				}
			}
			else
			{
				AudioPlayer.Instance().Play(AUDIO_TYPE.AT_UI_WIDGET, "UIAudio/Select", false, 1.0f, null);

				kSelectedList.Add(nGuid);
								
				//金将卡与钻石将卡 数量刷新
				if(kCsvItem.nQuality == 4)
				{
					MessageHelper.Broadcast(MessageName.MN_AddSelectedGoldCardNum);
				}
				if(kCsvItem.nQuality == 5)
				{
					MessageHelper.Broadcast(MessageName.MN_AddSelectedDiamondCardNum);
				}
			}
		}
		else
		{
			Singleton<SYSCardSystem>.Instance().OnReqSetShowCard(nGuid);
		}

		// Sent in both modes, after the list has changed, so listeners read the updated selection.
		MessageHelper.Broadcast(MessageName.MN_CardSelectChange);
		updateCheckState();
	}

	/// <summary>
	/// Swaps in the caller's list as the selection. It then broadcasts a remove count and a refresh
	/// for each previously selected guid, followed by an add count and a refresh for each new guid.
	/// Example: old {7} at quality 4 and new {7,9} at qualities 4 and 5 produce one gold remove,
	/// then one gold add and one diamond add.
	/// </summary>
	static public void OnSelectAll( List<int> nGuids)
	{
		// The old list is kept so its guids can be unmarked after the swap. The refreshes check
		// membership in the new list, so an old card stays checked if it is also in the new set.
		List<int> kLastList = kSelectedList;	
		kSelectedList = nGuids;
	
		//前一次选择的卡   取消选中
		foreach( int one in kLastList)
		{
			Card curCard = Singleton<SYSCardSystem>.Instance().FindOneCard(one);
			if( curCard == null )
			{
				// A card that no longer exists has no quality to count, so it is skipped.
				continue;
			}
			
			CSVCard.Item csvItem = CSVCard.Instance().GetItem(curCard.GetCsvId());
			if( csvItem != null )
			{				
				//金将卡与钻石将卡 数量刷新
				if(csvItem.nQuality == 4)
				{
					MessageHelper.Broadcast(MessageName.MN_RemoveSelectedGoldCardNum);
				}
				if(csvItem.nQuality == 5)
				{
					MessageHelper.Broadcast(MessageName.MN_RemoveSelectedDiamondCardNum);
				}
			}
			
			MessageHelper.Broadcast<int>(MessageName.MN_RefreshCardCheckState, one );
		}	

		
		//所有卡选中
		foreach( int one in kSelectedList)
		{
		
			Card curCard = Singleton<SYSCardSystem>.Instance().FindOneCard(one);
			if( curCard == null )
			{
				return;
			}

			CSVCard.Item csvItem = CSVCard.Instance().GetItem(curCard.GetCsvId());

			if( csvItem != null )
			{					
				//金将卡与钻石将卡 数量刷新
				if(csvItem.nQuality == 4)
				{
					MessageHelper.Broadcast(MessageName.MN_AddSelectedGoldCardNum);
				}
				if(csvItem.nQuality == 5)
				{
					MessageHelper.Broadcast(MessageName.MN_AddSelectedDiamondCardNum);
				}
			}
				
			MessageHelper.Broadcast<int>(MessageName.MN_RefreshCardCheckState, one );
		}

		MessageHelper.Broadcast(MessageName.MN_CardSelectChange);
	}

	/// <summary>
	/// Switches click behaviour for every card at once, because the flag is static.
	/// </summary>
	static public void SetMilt(bool flag)
	{
		m_bMilt = flag;
	}

}
