/*
 * Shows and upgrades one stone slot of a card. SetGuid looks up the card, then shows its stars,
 * costs and description from the stone CSV and toggles the max badge, upgrade button and effect.
 * The button leads to OnUpgradeStone, which previews the next step in a confirm dialog;
 * OnConfirmUpgrade checks card soul and sends the request to SYSCardSystem. SetGuid must run
 * first, since the handlers read m_kCard and m_nStoneType.
 */
using UnityEngine;

public class UISiShengShiItem : MonoBehaviour
{
	public UITexture[]	m_kStar = new UITexture[MAX_STONE_STAR];
	public UILabel		m_kLabStoneDesc;
	public UILabel		m_kNeedStone;
	public UILabel		m_kNeedCardSoul;
	public GameObject	m_kTexNeedStone;
	public GameObject	m_kUpgradeBtn;
	public UITexture	m_kTexMax;
	public GameObject	m_kUpgradeObj;
	public GameObject 	m_kVfx;
	public GameObject 	m_kCardFx;
	
	const int MAX_STONE_STAR	= 3;
	const int MAX_STONE_LEVEL	= 9;
	
	int	m_nGuid = SYSCardSystem.INVALID_GUID;
	int m_nStoneType;
	Card m_kCard;
	int	m_nStoneLevel;
	bool bShowNotice;
	
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(m_kUpgradeBtn).onClick += OnUpgradeStone;
	}
	
	public void SetGuid(int nGuid, int nType)
	{
		m_nStoneType = nType;
		m_nGuid = nGuid;
		m_kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid);
		if(m_kCard == null)
		{
			Debug.LogError("Error card guid");
			return;
		}
		
		int nLevel = m_kCard.GetStoneLevel(m_nStoneType);
		int star = m_kCard.GetStoneStar(m_nStoneType);
		
		// Turning the object off and on restarts whatever animation it carries, only when the
		// level differs from the last one shown. m_nStoneLevel starts at 0, so a first call at
		// level 0 does not restart it.
		if(m_nStoneLevel != nLevel)
		{
			// revert animation
			m_kTexNeedStone.SetActive(false);
			m_kTexNeedStone.SetActive(true);
			m_nStoneLevel = nLevel;
		}
		
		for(int i = 0; i < MAX_STONE_STAR; ++i)
		{
			m_kStar[i].gameObject.SetActive(i < star);
		}
		
		CSVStone.Item kItem = Singleton<SYSCardSystem>.Instance().GetStoneCSV(m_nStoneType,nLevel);
		
		if(kItem == null)
		{
			return;
		}
		
		m_kNeedStone.text = "x" + kItem.nUseStone.ToString();
		m_kNeedCardSoul.text = "x" + kItem.nNeedCardSoul.ToString();
		
		int nInventryStone = Singleton<SYSCardSystem>.Instance().GetStoneCount(m_nStoneType);
		// Level 9 with 3 stars is the ceiling; below it, a full row of stars turns on m_kVfx.
		if( nLevel == MAX_STONE_LEVEL && star == MAX_STONE_STAR)
		{
 			// all stone level reach the max level
 			m_kTexMax.gameObject.SetActive(true);
			m_kUpgradeObj.SetActive(false);
 			m_kUpgradeBtn.SetActive(false);
		}
		else
		{
			if(star == MAX_STONE_STAR)
			{
				m_kVfx.SetActive(true);
			}
			else
			{
				m_kVfx.SetActive(false);
			}
			
			// The button depends only on stone inventory; card soul is checked later, in
			// OnConfirmUpgrade.
			if( nInventryStone >= kItem.nUseStone )
			{
				m_kUpgradeBtn.SetActive(true);
			}
			else
			{
				m_kUpgradeBtn.SetActive(false);
			}
				
 			m_kTexMax.gameObject.SetActive(false);
			m_kUpgradeObj.SetActive(true);
		}
		
		m_kLabStoneDesc.text = UTF8String.GetStoneDesc(kItem.strName,nLevel,star,kItem.nWuli,kItem.nZhili,kItem.nBingli);
	}
	
	void OnUpgradeStone(GameObject kGo)
	{
 		// While the card effect is active, clicks are ignored.
 		if(m_kCardFx.activeSelf)
 			return;
 		
		int nLevel = m_kCard.GetStoneLevel(m_nStoneType);
		int star = m_kCard.GetStoneStar(m_nStoneType);
		
		if( nLevel == MAX_STONE_LEVEL && star == MAX_STONE_STAR)
		{
			return;
		}
		
		CSVStone.Item kItem = Singleton<SYSCardSystem>.Instance().GetStoneCSV(m_nStoneType,nLevel);
		
		if(kItem == null)
		{
			return;
		}
		
		// Stars run from 0 to 3 within a level, then roll over: level 4 with 3 stars previews as
		// level 5 with 0 stars. The costs shown come from the current level's CSV row.
		star ++;
		
		if( star > MAX_STONE_STAR)
		{
			nLevel++;
			star = 0;
		}
		
		// bShowNotice is set after a request is sent, so later clicks upgrade at once until
		// ResetNoticeFlag clears it.
		if(!bShowNotice)
		{			
			string str = UTF8String.GetStoneUpgradeDesc((ECardStoneType)m_nStoneType,nLevel,star,kItem.nUseStone,kItem.nNeedCardSoul);
			Singleton<UIManager>.Instance().ShowConfirmAskUI(str,OnConfirmUpgrade,OnCancel);
		}
		else
		{
			OnConfirmUpgrade();
		}

	}
	
	void OnConfirmUpgrade()
	{
		// Level and star are read again here rather than taken from the preview, so the checks use
		// the card's state at confirm time.
		int nLevel = m_kCard.GetStoneLevel(m_nStoneType);
		int star = m_kCard.GetStoneStar(m_nStoneType);
		
		if( nLevel == MAX_STONE_LEVEL && star == MAX_STONE_STAR)
		{
			return;
		}
		
		CSVStone.Item kItem = Singleton<SYSCardSystem>.Instance().GetStoneCSV(m_nStoneType,nLevel);
		
		if(kItem == null)
		{
			return;
		}

		int nCardSoul = SYSInfoSystem.Instance().GetCardSoul();
		
		if(nCardSoul<kItem.nNeedCardSoul)
		{
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.CardSoulNotEnough);
			return;
		}
 				
		Singleton<SYSCardSystem>.Instance().SendStoneUpgrade(m_nGuid,m_nStoneType);  
 		// Set right after sending, without waiting for any reply.
 		bShowNotice = true;
	}
	
	void OnCancel()
	{

	}
	
	public void ResetNoticeFlag()
	{
		bShowNotice = false;
	}
}
