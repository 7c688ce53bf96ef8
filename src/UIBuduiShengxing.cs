/*
 * Runs a screen that turns an owned card into a card chosen from a list of CSV ids. SetParam
 * stores the list, selects its first id and calls InitUI, which fills the big card, detail panel,
 * requirement labels and material portrait; the left and right buttons step through the list and
 * rerun InitUI. Picking a card in the selection UI stores its guid, and refreshUI then shows
 * current against target stats and the cost. OnConfirm checks that guid, both currencies and the
 * material before asking to send the request. Update notices the success flag change and starts a
 * timed chain of effects, sounds and the result panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class UIBuduiShengxing : MonoBehaviour 
{
	public GameObject m_kAnchor;
	
	public GameObject m_kAdvPanel;
	
	// Card add.
	public GameObject m_kAddCard;

	public GameObject m_kAddCardBg;

	public GameObject m_kDetail;

	public UIAdvStarNotice m_kNoticPanel;

	UICardDetail m_kDetailPanel;
	
	public UILabel m_kLabOblation;
	
	public UILabel m_kLabAdvCondition;
	
	public UILabel m_kLabLevelCondition;
	
	// Cost.
	public UILabel m_kNeedSoul;
	
	public UILabel m_kNeedJade;
	
	public GameObject m_kBtnDetail;
	
	public GameObject m_kBtnDetailBg;

	public GameObject m_kBtnAdvStar;
	
	public GameObject m_kBtnAdvStarBg;
	
	public GameObject m_kBtnComfirm;
	
	public GameObject m_kSuccessPanel;
	
	public UILabel m_kLabSuccessText;
	
	public UILabel m_kLabCardName;
	
	// Fx.
	public GameObject m_kFxDefault;
	
	public GameObject m_kFxSuccess;

	public GameObject m_kStop;
	
	public GameObject m_kSuccessConfirm;

	public GameObject m_kHelp;

	// Attribute.
	public UILabel m_kCurName;
	
	public UILabel m_kCurWu;
	
	public UILabel m_kCurZhi;
	
	public UILabel m_kCurBing;
	
	public UILabel m_kCurZhan;

	public UILabel m_kCurLevel;
	
	public UILabel m_kTargetName;
	
	public UILabel m_kTargetWu;
	
	public UILabel m_kTargetZhi;
	
	public UILabel m_kTargetBing;
	
	public UILabel m_kTargetZhan;
	
	public UILabel m_kTargetLevel;
	
	public GameObject m_kBtnLeft;
	
	public GameObject m_kBtnRight;

    public GameObject m_kTexJueXing;

    public GameObject m_kTexDuoTian;
	
	UIPortraitByGuid m_kCardPortrait;
	
	GameObject m_kTitle;

	/// <summary>
	/// CSV ids the player can step through, set by SetParam; OnChangeCard only moves when
	/// m_nBigCardCSVID is one of these entries.
	/// </summary>
	List<int> m_kCardList = new List<int>();

	CSVCard.Item m_kBigCardItem;
	
	CSVCard.Item kParentCard;

	Card kCurCard;

	UIRemoteCard m_kBigCard;

	UIPortraitByGuid m_kMaterialPortrait;
	
	/// <summary>
	/// CSV id of the card shown as the result; InitUI, the target preview, the request and the
	/// success sounds all read it.
	/// </summary>
	int m_nBigCardCSVID;
	
	int m_nParentCSVID;
	
	/// <summary>
	/// Set only by OnCardSelectUIOK; OnConfirm stops with a notice while it equals
	/// SYSCardSystem.INVALID_GUID.
	/// </summary>
	int m_nParentGuid;
	
	int m_nMaterialId;
	
	/// <summary>
	/// Minimum level and stage of the card to consume, filled by InitUI from the big card's row and
	/// turned into filters by OnAddCard.
	/// </summary>
	int m_nLimitLevel;
	
	int m_nLimitAdvLevel;
	
	/// <summary>
	/// Costs filled by refreshUI from the matching advance row; if no row matches they keep their
	/// previous values.
	/// </summary>
	int m_nLimitCardSoul;
	
	int m_nLimitJade;
	
	/// <summary>
	/// Snapshot of the success dirty flag taken when the component is created, so only a later
	/// change triggers AdvStarSuccess.
	/// </summary>
	int m_nSuccessFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_AdvStarSuccess);

	GameObject m_kBtnKakaoFlaunt;
	UIKakaoFlaunt m_kKakaoFlaunt;

	/// <summary>
	/// When CSVUtility.IsKakao() is true, clones the success confirm button into an extra flaunt
	/// button next to it.
	/// </summary>
	void Awake()
	{
		if (CSVUtility.IsKakao())
		{
			m_kBtnKakaoFlaunt = NGUITools.AddChild(m_kSuccessConfirm.transform.parent.gameObject, m_kSuccessConfirm);
			for (int i = 0; i < m_kBtnKakaoFlaunt.transform.childCount; ++i)
			{
				Transform tChild = m_kBtnKakaoFlaunt.transform.GetChild(i);
				if (tChild.GetComponent<UILabel>() != null)
				{
					tChild.GetComponent<UILabel>().text = ConstString.UI_KAKAOFLAUNT_BUTTON;
					// The localizer component is removed so it cannot replace the text set on the
					// line above.
					Destroy(tChild.GetComponent<LabelLocalizeMgr>());
				}
			}
			// Splits the two buttons around the original spot: if the confirm button sat at x = 0,
			// the new button ends at x = 100 and the confirm button at x = -100.
			Vector3 vPosition = m_kSuccessConfirm.transform.localPosition;
			vPosition.x += 100f;
			m_kBtnKakaoFlaunt.transform.localPosition = vPosition;
			vPosition.x -= 200f;
			m_kSuccessConfirm.transform.localPosition = vPosition;

			UIEventListener.Get(m_kBtnKakaoFlaunt).onClick += OnKakaoFlaunt;
		}
	}

	void OnKakaoFlaunt(GameObject go)
	{
		// On a mobile data connection the player is asked first; otherwise the flaunt goes ahead
		// at once.
		if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
		{
			Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_KAKAO_FLAUNT_QUERY, OnSelectOK, OnCancel);
		}
		else
		{
			OnSelectOK();
		}
	}

	void OnSelectOK()
	{
		// The first call loads the panel and starts the image download; later calls only
		// reactivate the panel, so the image is fetched once per screen instance, for whatever
		// card was shown at that first call.
		if (m_kKakaoFlaunt == null)
		{
			GameObject pTransform = ResourceMgr.LoadUIResources("UI/UI_KAKAOFlaunt_Prefab");
			m_kKakaoFlaunt = pTransform.GetComponent<UIKakaoFlaunt>();
		}
		else
		{
			m_kKakaoFlaunt.gameObject.SetActive(true);
			return;
		}
		StartCoroutine(_flauntCard(m_nBigCardCSVID));
	}

	void OnCancel()
	{
	}

	/// <summary>
	/// Downloads the card image and fills the flaunt panel with it; the loop gives up if the
	/// download is still running more than one second after the start.
	/// </summary>
	IEnumerator _flauntCard(int csvid)
	{
		float time = Time.time;
		WWW www = new WWW(ConstString.UI_KAKAOFLAUNT_URL + csvid.ToString() + ".png");
		yield return www;
		while (!www.isDone)
		{
			if ((Time.time - time) > 1f)
			{
				yield break;
			}
			yield return null;
		}
		// On a download error the coroutine ends and the panel stays hidden.
		if (www.error != null && www.error.Length > 0)
		{
			yield break;
		}
		CSVCard.Item rItem = CSVCard.Instance().GetItem(csvid);
		// One of two fixed id strings is passed depending on the SDK channel type.
		if (Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.SelteNor_Kakao_Kakao)
		{
			m_kKakaoFlaunt.Fill("hero", rItem.strName, "2941", www.bytes);
		}
		else
		{
			m_kKakaoFlaunt.Fill("hero", rItem.strName, "2446", www.bytes);
		}
		m_kKakaoFlaunt.gameObject.SetActive(true);
		Debug.Log("flaunt success." + csvid);
	}

	/// <summary>
	/// Both tab buttons share ChangePanel and both arrows share OnChangeCard; each handler tells
	/// its buttons apart by the sender.
	/// </summary>
	void Start()
	{
		UIEventListener.Get(m_kAddCard).onClick += OnAddCard;

		UIEventListener.Get(m_kBtnDetail).onClick += ChangePanel;

		UIEventListener.Get(m_kBtnAdvStar).onClick += ChangePanel;

		UIEventListener.Get(m_kBtnComfirm).onClick += OnConfirm;
		
		UIEventListener.Get(m_kSuccessConfirm).onClick += OnExit;
		
		UIEventListener.Get(m_kHelp).onClick += OnHelp;
		
		UIEventListener.Get(m_kBtnLeft).onClick += OnChangeCard;
		
		UIEventListener.Get(m_kBtnRight).onClick += OnChangeCard;
	}

	void Update()
	{
		// Polled every frame; a changed flag means the server reported a successful request.
		int kFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_AdvStarSuccess);
		if (this.m_nSuccessFlag != kFlag)
		{
			AdvStarSuccess();
			this.m_nSuccessFlag = kFlag;
		}
	}

	/// <summary>
	/// The flaunt panel was loaded separately and the button cloned, so both are destroyed with
	/// this screen.
	/// </summary>
	void OnDestroy()
	{
		if (m_kKakaoFlaunt != null)
		{
			Destroy(m_kKakaoFlaunt.gameObject);
			m_kKakaoFlaunt = null;
		}
		if(m_kBtnKakaoFlaunt != null)
		{
			Destroy(m_kBtnKakaoFlaunt.gameObject);
			m_kBtnKakaoFlaunt = null;
		}
	}

	/// <summary>
	/// Switches between the detail tab and the upgrade tab; clicks from any other object are
	/// ignored.
	/// </summary>
	void ChangePanel(GameObject kGo)
	{
		if (kGo == m_kBtnDetail)
		{
			m_kBtnDetailBg.SetActive(true);
			m_kBtnAdvStarBg.SetActive(false);

			m_kDetailPanel.gameObject.SetActive(true);
			m_kAdvPanel.gameObject.SetActive(false);
		}
		else if (kGo == m_kBtnAdvStar)
		{
			m_kBtnDetailBg.SetActive(false);
			m_kBtnAdvStarBg.SetActive(true);
			
			m_kDetailPanel.gameObject.SetActive(false);
			m_kAdvPanel.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Rebuilds the screen for the current m_nBigCardCSVID. The title, detail panel, big card and
	/// portraits are created on the first call and reused afterwards. A failed table lookup returns
	/// early and leaves the remaining parts as they were. m_kDetail stays hidden until a card is
	/// chosen again.
	/// </summary>
	void InitUI()
	{
		m_kDetail.SetActive(false);

		if (m_kTitle == null)
		{
			m_kTitle = UIManager.GetTitleUI();
			UIManager.AddChild(m_kAnchor, m_kTitle);
			m_kTitle.transform.localPosition = new Vector3(0, 285.2761f, -80);
			m_kTitle.GetComponent<UITitle>().SetTitleType(1);
		}

		m_kBigCardItem = CSVCard.Instance().GetItem(m_nBigCardCSVID);
		if(m_kBigCardItem == null) 
		{ 
			return; 
		}
		
		Card kBigCard = new Card(m_nBigCardCSVID, 1);
		if (kBigCard == null)
		{
			return;
		}
		
		// Big card.
		if (m_kCardList.Count < 2)
		{
			m_kBtnLeft.SetActive(false);
			m_kBtnRight.SetActive(false);
		}
		else
		{
			if (m_kCardList == null || m_kCardList.Count < 1)
			{
				return;
			}
			if (m_nBigCardCSVID == m_kCardList[0])
			{
				m_kBtnLeft.SetActive(false);
				m_kBtnRight.SetActive(true);
			}
			else if (m_nBigCardCSVID == m_kCardList[m_kCardList.Count - 1])
			{
				m_kBtnLeft.SetActive(true);
				m_kBtnRight.SetActive(false);
			}
			else
			{
				m_kBtnLeft.SetActive(true);
				m_kBtnRight.SetActive(true);
			}
		}

        // Quality below 5 hides both badges; otherwise the material's nUncommon picks one, 2 or 3,
        // and any other value leaves the badges as they were.
        if (kBigCard.Quality() < 5)
        {
            m_kTexJueXing.SetActive(false);
            m_kTexDuoTian.SetActive(false);
        }
        else
        {
            CSVCard.Item mItem = CSVCard.Instance().GetItem(kBigCard.GetCsvId());

            if (mItem == null)
            {
                return;
            }

            int nMaterialCSVID = mItem.nMaterialID;

            CSVCard.Item mMaterial = CSVCard.Instance().GetItem(nMaterialCSVID);

            if(mMaterial.nUncommon == 2)
            {
                m_kTexJueXing.SetActive(true);
                m_kTexDuoTian.SetActive(false);
            }else if(mMaterial.nUncommon == 3)
            {
                m_kTexJueXing.SetActive(false);
                m_kTexDuoTian.SetActive(true);
            }

        }
        
		// The detail panel is fetched once, placed under the anchor and given its drag area; later
		// calls only reload its card data.
		if (m_kDetailPanel == null)
		{
			m_kDetailPanel = Singleton<UIManager>.Instance().ShowCardDetail();
			m_kDetailPanel.transform.parent = m_kAnchor.transform;
			m_kDetailPanel.transform.localPosition = new Vector3(223, 28, -1);
			Vector4 kPanelPos = new Vector4(-7.5f, -100f, 465f, 472);
			m_kDetailPanel.SetDraggabelPanel(kPanelPos);
		}

		m_kDetailPanel.SetCardData(kBigCard);

		if (m_kBigCard == null)
		{
			m_kBigCard = UICardFactory.GetUIRemoteCard();
			m_kBigCard.transform.parent = m_kAnchor.transform;
			m_kBigCard.transform.localPosition = new Vector3(-260, -5, -1);
			m_kBigCard.transform.localScale = new Vector3(0.86f, 0.86f, 1);
			m_kBigCard.gameObject.SetActive(true);
		}

		m_kBigCard.SetReomoteCard(kBigCard, null, null, EBigCardDisplayType.DT_Big);
		
		// The parent CSV id names the card that must be consumed and is later the only id kept by
		// the selection filter.
		m_nParentCSVID = m_kBigCardItem.nParentID;
		kParentCard = CSVCard.Instance().GetItem(m_nParentCSVID);
		if(kParentCard == null) 
		{ 
			return; 
		}
		m_kLabOblation.text = ConstString.UI_AdvStar_NeedCard + kParentCard.strName;
		
		CSVCardAdvanced.Item rAdvStage = CSVCardAdvanced.Instance().GetItem(m_kBigCardItem.nParentLimStage);
		if (rAdvStage == null)
		{
			return;
		}
		// These limits persist so OnAddCard can build its filters without reading the table again.
		m_nLimitLevel = m_kBigCardItem.nParentLimLevel;
		m_nLimitAdvLevel = m_kBigCardItem.nParentLimStage;
		m_kLabAdvCondition.text = string.Format(ConstString.UI_AdvStar_LevelLimit, rAdvStage.strPrefix);
		m_kLabLevelCondition.text = string.Format(ConstString.UI_AdvStar_AdvanceLimit, m_kBigCardItem.nParentLimLevel);
		// A material row is handled only when its id is not INVALID_GUID; otherwise m_nMaterialId
		// keeps its previous value.
		if (SYSCardSystem.INVALID_GUID != m_kBigCardItem.nMaterialID)
		{
			m_nMaterialId = m_kBigCardItem.nMaterialID;
			m_kNoticPanel.SetNotic(m_nMaterialId);
			
			if (m_kMaterialPortrait == null)
			{
				m_kMaterialPortrait = UICardFactory.GetUIPortraitByGuid();
				m_kMaterialPortrait.transform.parent = m_kAdvPanel.transform;
				m_kMaterialPortrait.gameObject.transform.localScale = new Vector3(1, 1, 1);
				m_kMaterialPortrait.gameObject.transform.localPosition = new Vector3(377, -107, -1);
				// The 100 by 100 collider makes the portrait clickable so OnClickMeterial can open
				// the notice panel.
				BoxCollider boxCollider = m_kMaterialPortrait.gameObject.AddComponent<BoxCollider>();
				if (boxCollider == null)
				{
					return;
				}
				boxCollider.size = new Vector3(100, 100, 1);
				UIEventListener.Get(m_kMaterialPortrait.gameObject).onClick += OnClickMeterial;
			}
			
			m_kMaterialPortrait.SetCard(m_nMaterialId);
			
			// The portrait is grayed when the player owns no card with the material's CSV id, and
			// shown in both cases.
			if (SYSCardSystem.INVALID_GUID != Singleton<SYSCardSystem>.Instance().GetCardByCSVID(m_nMaterialId))
			{
				m_kMaterialPortrait.SetGray(false);
				m_kMaterialPortrait.gameObject.SetActive(true);
			}
			else
			{
				m_kMaterialPortrait.SetGray(true);
				m_kMaterialPortrait.gameObject.SetActive(true);
			}
		}
		
		// Created here but placed and filled only in refreshUI once a card has been picked.
		if (m_kCardPortrait == null)
		{
			m_kCardPortrait = UICardFactory.GetUIPortraitByGuid();
			m_kCardPortrait.transform.parent = m_kAdvPanel.transform;
		}

		// Every rebuild returns to the detail tab.
		ChangePanel(m_kBtnDetail);
	}

	void OnClickMeterial(GameObject kGo)
	{
		m_kNoticPanel.gameObject.SetActive(true);
	}
	
	void OnTitleReturn()
	{
		Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_AdvStar);
	}
	
	/// <summary>
	/// Opens single-card selection. Levels 0 up to m_nLimitLevel - 1 are removed and stages
	/// m_nLimitAdvLevel through 3 are kept, so limits 3 and 1 drop levels 0 to 2 and keep stages 1
	/// to 3; only the parent CSV id passes. Cards are ordered by power, then stage, then level,
	/// each largest first.
	/// </summary>
	void OnAddCard(GameObject kGo)
	{
		GameObject kUI = Singleton<UIManager>.Instance().ShowSelectCardUI();
		if(kUI == null) 
		{ 
			return; 
		}
		
		UICardSelect PSC = kUI.GetComponent<UICardSelect>();
		PSC.m_eventOnCardSelect += OnCardSelectUIOK;
		PSC.m_eventOnCardSelectCancel += OnCardSelectUICancel;

		CardFilterController filterController = new CardFilterController();

		CardLevelFilter levelFilter = new CardLevelFilter(CardLevelFilter.Level_FILTER_TYPE.AFT_REMOVE);
		CardAdvLevelFilter advLevelFilter = new CardAdvLevelFilter(CardAdvLevelFilter.ADV_FILTER_TYPE.AFT_KEEP);
		CardCSVIDFilter cardCSVIDFilter = new CardCSVIDFilter(CardCSVIDFilter.CSV_ID_FILTER_TYPE.TIFT_KEEP);

		for (int i = 0; i < m_nLimitLevel; i++)
		{
			levelFilter.AddLevel(i);
		}

		for (int i = m_nLimitAdvLevel;i <= 3; i++)
		{
			advLevelFilter.AddAdvLevel(i);
		}

		cardCSVIDFilter.AddCSVID(this.m_nParentCSVID);

		filterController.AddFilter(levelFilter);
		filterController.AddFilter(advLevelFilter);
		filterController.AddFilter(cardCSVIDFilter);

		CardSorter rCardSorter = new CardSorter();
		CardAdvLevelComparer rCardAdvLevelComparer = new CardAdvLevelComparer(CardAdvLevelComparer.LEVEL_SORT_TYPE.LST_BIG_IN_FRONT);
		CardLevelComparer rCardLevelComparer = new CardLevelComparer(CardLevelComparer.LEVEL_SORT_TYPE.LST_BIG_IN_FRONT);
		CardAbilityComparer rCardPowerComparer = new CardAbilityComparer(ECardAbility.CA_Zhanli, CardAbilityComparer.ABILITY_SORT_TYPE.ZST_BIG_IN_FRONT);

		rCardSorter.AddComparer(rCardPowerComparer);
		rCardSorter.AddComparer(rCardAdvLevelComparer);
		rCardSorter.AddComparer(rCardLevelComparer);

		CardListGenerator listGenerator = new CardListGenerator();
		listGenerator.SetFitlerController(filterController);
		listGenerator.SetSorter(rCardSorter);
		
		PSC.SetParams(listGenerator, ESelectMode.SM_Single, ESelectSortType.SST_None, false);
	}
	
	/// <summary>
	/// Only the first selected guid is used; an empty list changes nothing.
	/// </summary>
	void OnCardSelectUIOK(List<int> kList)
	{
		if (kList.Count == 0) 
		{ 
			return; 
		}
		m_nParentGuid = kList[0];
		
		refreshUI();
	}
	
	void OnCardSelectUICancel(List<int> kList)
	{
		
	}

	/// <summary>
	/// Finds the first advance row whose quality, level and stage match the chosen card; it
	/// supplies the cost and the final level and stage. If none matches, the final values stay 0.
	/// </summary>
	void refreshUI()
	{
		kCurCard = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nParentGuid);

		int nAdvLevel = 0, nLevel = 0;
		
		foreach (KeyValuePair<int, CSVCardAdvanceLevel.Item> rItem in CSVCardAdvanceLevel.Instance().m_kItems)
		{
			CSVCardAdvanceLevel.Item subItem = rItem.Value;
			if(subItem.nQuality == kCurCard.Quality() && subItem.nCardLevel == kCurCard.GetLevel() && subItem.nStage == kCurCard.GetAdvancedLevel())
			{
				this.m_nLimitCardSoul = subItem.nCardSoul;
				this.m_nLimitJade = subItem.nJade;

				nLevel = subItem.nFinalLevel;
				nAdvLevel = subItem.nFinalAdvLevel;

				m_kNeedSoul.text = subItem.nCardSoul.ToString();
				m_kNeedJade.text = subItem.nJade.ToString();
				break;
			}
		}

		if (m_kCardPortrait != null)
		{
			m_kCardPortrait.transform.parent = m_kAdvPanel.transform;
			m_kCardPortrait.gameObject.transform.localPosition = new Vector3(255, -108, -1);
			m_kCardPortrait.gameObject.transform.localScale = new Vector3(1, 1, 1);
			m_kCardPortrait.SetGuid(m_nParentGuid);
			m_kCardPortrait.gameObject.SetActive(true);
			m_kAddCardBg.SetActive(false);
		}

		int nNowWuli = 0,nNowZhili = 0,nNowBingli = 0,nNowZhanli = 0;

		// One bonus dictionary is passed by reference to all four current-stat calls.
		Dictionary<ECardBonusType,int>kAllBonus = new Dictionary<ECardBonusType,int>();

		int nOldLevel = kCurCard.GetLevel();

		Singleton<SYSCardSystem>.Instance().GetCardAbility(this.m_nParentGuid,null,ECardAbility.CA_Wuli,out nNowWuli,SYSCardSystem.FullAbilityBonusType,ref kAllBonus,0);
		Singleton<SYSCardSystem>.Instance().GetCardAbility(this.m_nParentGuid,null,ECardAbility.CA_Zhili,out nNowZhili,SYSCardSystem.FullAbilityBonusType,ref kAllBonus,0);
		Singleton<SYSCardSystem>.Instance().GetCardAbility(this.m_nParentGuid,null,ECardAbility.CA_Bingli,out nNowBingli,SYSCardSystem.FullAbilityBonusType,ref kAllBonus,0);
		Singleton<SYSCardSystem>.Instance().GetCardAbility(this.m_nParentGuid,null,ECardAbility.CA_Zhanli,out nNowZhanli,SYSCardSystem.FullAbilityBonusType,ref kAllBonus,0);


		string sName = kCurCard.Name();

		m_kCurName.text = sName;
		m_kCurLevel.text = nOldLevel.ToString();
		m_kCurWu.text = nNowWuli.ToString();
		m_kCurZhi.text = nNowZhili.ToString();
		m_kCurBing.text = nNowBingli.ToString();
		m_kCurZhan.text = nNowZhanli.ToString();

		// The target preview is a clone given the result CSV id and the final level and stage, and
		// its stats are asked for by passing INVALID_GUID together with the card object.
		Card kTargetCard = kCurCard.Clone();	
		if (kTargetCard == null) 
		{ 
			return; 
		}

		kTargetCard.SetCsvId(m_nBigCardCSVID);
		
		kTargetCard.SetLevel(nLevel);
		kTargetCard.SetAdvancedLevel(nAdvLevel);
		
		int nFinalWuli = 0,nFinalZhili = 0,nFinalBingli = 0,nFinalZhanli = 0;
		Singleton<SYSCardSystem>.Instance().GetCardAbility(SYSCardSystem.INVALID_GUID,kTargetCard,ECardAbility.CA_Wuli,out nFinalWuli,null);
		Singleton<SYSCardSystem>.Instance().GetCardAbility(SYSCardSystem.INVALID_GUID,kTargetCard,ECardAbility.CA_Zhili,out nFinalZhili,null);
		Singleton<SYSCardSystem>.Instance().GetCardAbility(SYSCardSystem.INVALID_GUID,kTargetCard,ECardAbility.CA_Bingli,out nFinalBingli,null);
		Singleton<SYSCardSystem>.Instance().GetCardAbility(SYSCardSystem.INVALID_GUID,kTargetCard,ECardAbility.CA_Zhanli,out nFinalZhanli,null);

		m_kTargetName.text = kTargetCard.Name();
		m_kTargetWu.text = nFinalWuli.ToString();
		m_kTargetZhi.text = nFinalZhili.ToString();
		m_kTargetBing.text = nFinalBingli.ToString();
		m_kTargetZhan.text = nFinalZhanli.ToString();
		m_kTargetLevel.text = nLevel.ToString();
		
		// The comparison panel is shown only after both columns are filled.
		m_kDetail.SetActive(true);
	}
	
	/// <summary>
	/// Checks run in order: chosen card, soul, jade, then owned material; the first failure shows
	/// its notice and stops. Passing all opens a confirm box naming the chosen card and the new
	/// quality name joined to the big card's name.
	/// </summary>
	void OnConfirm(GameObject kGo)
	{
		if (m_nParentGuid == SYSCardSystem.INVALID_GUID)
		{
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.Smriti_SelectOutCardError);
			return;
		}
		
		if (SYSInfoSystem.Instance().GetCardSoul() < m_nLimitCardSoul)
		{
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.CardSoulNotEnough);
			return;
		}
		
		if (SYSInfoSystem.Instance().GetJade() < m_nLimitJade)
		{
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_AdvStar_NoJade);
			return;
		}
		
		if (SYSCardSystem.INVALID_GUID != m_kBigCardItem.nMaterialID)
		{
			if (SYSCardSystem.INVALID_GUID == Singleton<SYSCardSystem>.Instance().GetCardByCSVID(m_nMaterialId))
			{
				string sName = m_kBigCardItem.strName;
				SYSInfoSystem.Instance().AddUIMessageNotice(string.Format(ConstString.UI_Card_NoMaterial, sName));
				return;
			}
		}
		
		string sOldCardQualityName = Singleton<SYSCardSystem>.Instance().GetCardQualityName(kParentCard.nQuality);
		string sNewCardQualityName = Singleton<SYSCardSystem>.Instance().GetCardQualityName(m_kBigCardItem.nQuality);
		string sAskMessage = string.Format(ConstString.UI_AdvStar_AskConfirm, kCurCard.Name(), sNewCardQualityName + "·" + m_kBigCardItem.strName);
		GameObject kUI = Singleton<UIManager>.Instance().ShowConfirmAskUI(sAskMessage);		
		kUI.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnSendAdvStarRequest;
		kUI.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
	}
	
	void OnCloseAskUI()
	{
		Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
	}
	
	/// <summary>
	/// Sends the chosen guid, the guid of an owned card with the material's CSV id, and the target
	/// id; the result arrives through the dirty flag polled in Update.
	/// </summary>
	void OnSendAdvStarRequest()
	{
		Singleton<SYSCardSystem>.Instance().AdvStar(m_nParentGuid, Singleton<SYSCardSystem>.Instance().GetCardByCSVID(m_nMaterialId),m_nBigCardCSVID);
	}

	/// <summary>
	/// Timeline: effects and upgrade sound at once, the card voice 1.5 seconds later, and the
	/// result panel 3 seconds after that, 4.5 seconds in all.
	/// </summary>
	void AdvStarSuccess()
	{
		m_kStop.SetActive(true);
		m_kFxDefault.SetActive(false);
		m_kFxSuccess.SetActive(true);
		AudioPlayer.Instance().Play(AUDIO_TYPE.AT_CARD,"UIAudio/UIAdvanceStar");
		Invoke("PlayCardSound",1.5f);
	}

	/// <summary>
	/// If the card row is missing the chain stops here and the result panel never appears.
	/// </summary>
	void PlayCardSound()
	{
		CSVCard.Item mBigCardItem = CSVCard.Instance().GetItem(m_nBigCardCSVID);
		if(mBigCardItem == null)
		{
			return;
		}
		AudioPlayer.Instance().Play(AUDIO_TYPE.AT_CARD, mBigCardItem.strSkillVoice);
		Invoke("ShowResultNotice",3.0f);
	}

	void ShowResultNotice()
	{
		// Shows the new quality name and the big card's name followed by an exclamation mark.
		m_kLabSuccessText.text = string.Format(ConstString.UI_AdvStar_GetCard, Singleton<SYSCardSystem>.Instance().GetCardQualityName(m_kBigCardItem.nQuality));
		m_kLabCardName.text = m_kBigCardItem.strName + "!";
		m_kSuccessPanel.SetActive(true);
	}

	/// <summary>
	/// Closes the whole screen through the UI manager.
	/// </summary>
	void OnExit(GameObject kGo)
	{
		Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_AdvStar);
	}
	
	void OnHelp(GameObject kGo)
	{
		// Opens the help screen and moves it one unit lower on z; a null result leaves nothing to
		// move.
		GameObject kUI = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP,false,17);
		if (kUI == null)
		{
			return;
		}
		kUI.transform.localPosition += new Vector3(0, 0, -1);	
	}
	
	/// <summary>
	/// At either end of the list the id stays the same and InitUI still reruns; pressing right
	/// while showing the last of [a, b, c] tries index 3 and keeps c. An id not found in the list
	/// changes nothing.
	/// </summary>
	void OnChangeCard(GameObject kGo)
	{
		for (int i = 0; i < m_kCardList.Count; i++)
		{
			// Finds the current id in the list and moves one step left or right from it.
			if (m_kCardList[i] == m_nBigCardCSVID)
			{
				int nNext = (kGo == m_kBtnLeft) ? i - 1 : i + 1;
				if (nNext >= 0 && nNext < m_kCardList.Count)
				{
					m_nBigCardCSVID = m_kCardList[nNext];
				}
				break;
			}
		}
		InitUI();
	}
	
	/// <summary>
	/// A null or empty list closes the screen at once; otherwise the caller's list object itself is
	/// kept and its first id is shown.
	/// </summary>
	public void SetParam(List<int> list)
	{
		if (list == null || list.Count < 1)
		{
			Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_AdvStar);
		}
		else
		{
			m_kCardList = list;
			m_nBigCardCSVID = m_kCardList[0];
			if (m_kCardList.Count < 2)
			{
				m_kBtnLeft.SetActive(false);
				m_kBtnRight.SetActive(false);
			}
			InitUI();
		}
	}
}
