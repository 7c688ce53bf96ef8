/*
 * Runs a two-slot card smriti panel: the right slot must be filled first, and the left slot is
 * then chosen from a list built from the right card's quality and advancement level. Each
 * selection callback, the completion path and OnDisable change the two guid fields and then call
 * RefreshUI, which redraws everything from them. While both slots are filled, a looping animation
 * makes Update call ShowDesc, which flips each side between current and predicted stats. Any
 * predicted gain sets m_bHasUpgrade, and OnConfirm requires it. Completion is detected in Update
 * through a change in the player's smriti dirty flag, not in the confirm callback.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

//卡牌传承
public class UICardSmriti : MonoBehaviour {

	public GameObject m_kBtnAddLCard;
	public GameObject m_kBtnAddLCardBg;
    public GameObject m_kBtnAddRCard;
	public GameObject m_kBtnAddRCardBg;
	public GameObject m_kBtnConfirm;
	public GameObject m_kBtnHelp;
    public GameObject m_kFxSuccess;
	public GameObject m_kObjLeftLabel;
	public GameObject m_kObjRightLabel;

	public UILabel m_kLabLCardName;
	public UILabel m_kLabRCardName;
	public UILabel m_kLabNeedSmrit;
	public UILabel m_kLabNeedDiamond;

	public UILabel m_kLabLName;
	public UILabel m_kLabLlevel;
	public UILabel[] m_kLabLStoneArr;
	public UILabel m_kLabLZhanli;

	public UILabel m_kLabRName;
	public UILabel m_kLabRlevel;
	public UILabel[] m_kLabRStoneArr;
	public UILabel m_kLabRZhanli;

	public UILabel m_kLabUsingState;

	public UIWidgetAlphaCtrl m_kWidgetL;
	public UIWidgetAlphaCtrl m_kWidgetR;

	public UILabel m_kLabStatic01;
	public UILabel m_kLabStatic02;

	public UITexture m_kTexConfrim;

	/// <summary>
	/// Created once in InitUI and reused; each one is hidden whenever its slot holds INVALID_GUID.
	/// </summary>
	UIPortraitByGuid m_kLCardPortrait = null;
	UIPortraitByGuid m_kRCardPortrait = null;

	/// <summary>
	/// Per side, Cur is the card as it is now and Next is the card the card system predicts after
	/// the transfer. NextTmp is either null or Next, and it decides which of the two ShowDesc draws
	/// next.
	/// </summary>
	private Card m_kLCurCard = new Card();
	private Card m_kLNextCard = null;
	private Card m_kLNextTmpCard = null;

	private Card m_kRCurCard = new Card();
	private Card m_kRNextCard = null;
	private Card m_kRNextTmpCard = null;

	/// <summary>
	/// Set only by GetCardDescByCard when a predicted value beats the current one, and reset when
	/// RefreshUI sees both slots filled. OnConfirm refuses to proceed while it is false.
	/// </summary>
	private bool m_bHasUpgrade;

	/// <summary>
	/// Cast to int and passed to every card-system call that takes a smriti type. No code in this
	/// class changes m_eType from EST_Advance.
	/// </summary>
	private enum ESmritType
	{
		EST_Normal = 1,
		EST_Advance = 2,
	}

	private ESmritType m_eType = ESmritType.EST_Advance;

	/// <summary>
	/// INVALID_GUID marks an empty slot; every branch in the panel tests against it.
	/// </summary>
	private int m_nLCardGuid = SYSCardSystem.INVALID_GUID;
	private int m_nRCardGuid = SYSCardSystem.INVALID_GUID;

	/// <summary>
	/// Snapshot taken when the component is constructed. Update compares the live flag with it to
	/// detect a finished smriti, and OnEnable re-reads it.
	/// </summary>
	private int m_nDirtyResult = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_SmritiCard);

	private string m_strLCardNextDesc = string.Empty;
	private string m_strRCardCurDesc = string.Empty;
	private string m_strRCardNextDesc = string.Empty;
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(m_kBtnAddLCard).onClick += SelectLCard;
        UIEventListener.Get(m_kBtnAddRCard).onClick += SelectRCard;
		UIEventListener.Get(m_kBtnHelp).onClick += OnHelp;
		UIEventListener.Get(m_kBtnConfirm).onClick += OnConfirm;

		InitUI();
	}



	/// <summary>
	/// Builds each portrait only if it is still null, parents it under its add button at z = -1 so
	/// it draws in front, and leaves it hidden until RefreshUI assigns a guid.
	/// </summary>
	private void InitUI()
	{
        m_kLabLCardName.gameObject.SetActive(true);
        m_kLabRCardName.gameObject.SetActive(true);
		m_kLabLCardName.text = ConstString.UI_CARD_SMRITI_Select;
		m_kLabRCardName.text = ConstString.UI_CARD_SMRITI_Req_Select;

		m_kLabNeedSmrit.text = "0";
		m_kLabNeedDiamond.text = "0";

		if(null == m_kLCardPortrait)
		{
			m_kLCardPortrait = UICardFactory.GetUIPortraitByGuid();
			UIManager.AddChild(m_kBtnAddLCard,m_kLCardPortrait.gameObject);
            m_kLCardPortrait.gameObject.transform.localPosition = new Vector3(0,0,-1);
            m_kLCardPortrait.gameObject.GetComponent<UIPortrait>().SetKilled(false);
			m_kLCardPortrait.gameObject.SetActive(false);
		}

		if(null == m_kRCardPortrait)
		{
			m_kRCardPortrait = UICardFactory.GetUIPortraitByGuid();
			UIManager.AddChild(m_kBtnAddRCard,m_kRCardPortrait.gameObject);
            m_kRCardPortrait.gameObject.transform.localPosition = new Vector3(0, 0, -1);
            m_kRCardPortrait.gameObject.GetComponent<UIPortrait>().SetKilled(false);
			m_kRCardPortrait.gameObject.SetActive(false);
		}

		RefreshUI();
	}

	/// <summary>
	/// Opens the picker for the left slot. The candidate list depends on the right card, so it can
	/// be opened only after that card is chosen.
	/// </summary>
	private void SelectLCard(GameObject kGo)
	{
		// Looks up the right card, not the left. If the right slot is empty or the card is gone,
		// the player only sees an error message.
		Card kCard = SYSCardSystem.Instance().FindOneCard(m_nRCardGuid);

		if (kCard == null)
		{
			UIManager.Instance().ShowMessageUI(ConstString.Smriti_SelectInCardError);
			return;
		}

		CardFilterController kFilterController = new CardFilterController();

		CardQualityFilter kQualityFilter = new CardQualityFilter(CardQualityFilter.FILTER_TYPE.FT_KEEP);
		CardAdvLevelFilter kAdvLevelFilter = new CardAdvLevelFilter(CardAdvLevelFilter.ADV_FILTER_TYPE.AFT_KEEP);
		CardGuidFilter kGuidFilter = new CardGuidFilter();
		CardUsingFilter kUsingFilter = new CardUsingFilter(CardUsingFilter.USING_FILTER_TYPE.UFT_KEEP, false);
		CardCommonFilter kCommonFilter = new CardCommonFilter(CardCommonFilter.COMMON_FILTER_TYPE.CFT_KEEP);

		// m_nLCardGuid may still be INVALID_GUID here; it is added either way, while the right
		// guid is added only when set.
		kGuidFilter.AddGuid(m_nLCardGuid);
        if (m_nRCardGuid != SYSCardSystem.INVALID_GUID)
        {
            kGuidFilter.AddGuid(m_nRCardGuid);
        }
        kUsingFilter.AddUsingState(ECardUsingState.CUS_Free);

        int nQualityType = kCard.Quality();
        kQualityFilter.AddQuality(nQualityType);
        // Quality 5 and above allows only advancement level 0. Lower qualities allow levels from
        // max(source level, 2) up to 3.
        if (nQualityType >= 5)
        {
            kAdvLevelFilter.AddAdvLevel(0);
            kCommonFilter.AddCommon(0);
        }
        else
        {
            int nAdvancedLevel = kCard.GetAdvancedLevel(); //源卡所处的进阶等级
            // Example: a source at level 1 adds levels 2 and 3, a source at level 3 adds only 3,
            // and a source at level 4 adds none.
            for (int i = 0; i <= 3; i++)
            {
                if (i >= nAdvancedLevel && i >= 2)
                {
                    kAdvLevelFilter.AddAdvLevel(i);
                }
            }
            kCommonFilter.AddCommon(0);
        }

		kFilterController.AddFilter(kAdvLevelFilter);
		kFilterController.AddFilter(kQualityFilter);
        kFilterController.AddFilter(kGuidFilter);
		kFilterController.AddFilter(kUsingFilter);
		kFilterController.AddFilter(kCommonFilter);


		// Candidates are ordered by quality, highest first, then by zhanli, highest first.
		CardSorter kSorter = new CardSorter();
		CardQualityComparer kQualityComparer = new CardQualityComparer(CardQualityComparer.QUALITY_SORT_TYPE.QST_BIG_IN_FRONT);
		CardAbilityComparer kAbilityComparer = new CardAbilityComparer(ECardAbility.CA_Zhanli, CardAbilityComparer.ABILITY_SORT_TYPE.ZST_BIG_IN_FRONT);

		kSorter.AddComparer(kQualityComparer);
		kSorter.AddComparer(kAbilityComparer);

		CardListGenerator kGenerator = new CardListGenerator();
		kGenerator.SetFitlerController(kFilterController);
		kGenerator.SetSorter(kSorter);

		GameObject kObj = UIManager.Instance().ShowSelectCardUI();
		if (kObj == null)
		{
			return;
		}
		UICardSelect kSelect = kObj.GetComponent<UICardSelect>();
		// The handlers are attached each time the picker is opened.
		kSelect.m_eventOnCardSelect += onSelectLCardOK;
		kSelect.m_eventOnCardSelectCancel += onSelectLCardCancel;

		kSelect.SetParams(
			kGenerator,
			ESelectMode.SM_Single,
			ESelectSortType.SST_None,
			false,
			string.Format(ConstString.UI_Card_Filter_Use)
		);
    }

    void onSelectLCardOK(List<int> nCardList)
    {
        // The picker is opened in SM_Single mode, so the chosen guid is read from index 0.
        m_nLCardGuid = nCardList[0];
        RefreshUI();
    }

    void onSelectLCardCancel(List<int> kList)
    {

    }

    /// <summary>
    /// Opens the picker for the right slot with a quality-then-zhanli ordering like the left
    /// picker.
    /// </summary>
    void SelectRCard(GameObject kGo)
	{
		CardFilterController kFilterController = new CardFilterController();

		CardAdvLevelFilter kAdvLevelFilter = new CardAdvLevelFilter(CardAdvLevelFilter.ADV_FILTER_TYPE.AFT_REMOVE);
        CardQualityFilter kQualityFilter = new CardQualityFilter(CardQualityFilter.FILTER_TYPE.FT_ELIMINATE);
        CardGuidFilter kGuidFilter = new CardGuidFilter();

		kFilterController.AddFilter(kAdvLevelFilter);
        kFilterController.AddFilter(kQualityFilter);

        //如果是选择原卡，去掉已经选择的材料卡
        if (m_nLCardGuid != SYSCardSystem.INVALID_GUID)
        {
            kGuidFilter.AddGuid(m_nLCardGuid);
        }



		CardSorter kSorter = new CardSorter();
		CardQualityComparer kQualityComparer = new CardQualityComparer(CardQualityComparer.QUALITY_SORT_TYPE.QST_BIG_IN_FRONT);
		CardAbilityComparer kAbilityComparer = new CardAbilityComparer(ECardAbility.CA_Zhanli, CardAbilityComparer.ABILITY_SORT_TYPE.ZST_BIG_IN_FRONT);

		kSorter.AddComparer(kQualityComparer);
		kSorter.AddComparer(kAbilityComparer);

		CardListGenerator kGenerator = new CardListGenerator();
		kGenerator.SetFitlerController(kFilterController);
		kGenerator.SetSorter(kSorter);

		GameObject kObj = UIManager.Instance().ShowSelectCardUI();
		if (kObj == null)
		{
			return;
		}
		UICardSelect kSelect = kObj.GetComponent<UICardSelect>();
        kSelect.m_eventOnCardSelect += onSelectRCardOK;
        kSelect.m_eventOnCardSelectCancel += onSelectRCardCancel;
		kSelect.SetParams(
			kGenerator,
			ESelectMode.SM_Single,
			ESelectSortType.SST_None,
			false,
			null
		);
	}

    void onSelectRCardOK(List<int> nCardList)
    {
        m_nRCardGuid = nCardList[0];
        // The left slot is cleared because its allowed cards come from the right card's quality
        // and level, so an earlier left choice may no longer fit.
        m_nLCardGuid = SYSCardSystem.INVALID_GUID;
        RefreshUI();
    }

    void onSelectRCardCancel(List<int> kList)
    {

    }

    void OnHelp(GameObject go)
    {
        UIManager.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, (int)EHelpLabel.EHL_Smiriti, -1);
    }

	/// <summary>
	/// Redraws names, stat labels, portraits, cost and the confirm texture from the two guid fields
	/// alone. It is safe to call with either slot empty.
	/// </summary>
	void RefreshUI()
	{
		// effect
        m_kFxSuccess.SetActive(false);


		// label
		string strLName = ConstString.UI_CARD_SMRITI_Select;
		string strRName = ConstString.UI_CARD_SMRITI_Req_Select;

		// Both stat panels are hidden first, and each is shown again only if its slot is filled.
		m_kObjLeftLabel.SetActive(false);
		m_kObjRightLabel.SetActive(false);

		if( m_nLCardGuid != SYSCardSystem.INVALID_GUID )
		{
			Card kCard = SYSCardSystem.Instance().FindOneCard(m_nLCardGuid);
            // The lookup result is used without a null check, so a filled slot must still name an
            // existing card.
            strLName = kCard.Name();
			GetCardDescByGuid(m_nLCardGuid, m_kLabLName, m_kLabLlevel, m_kLabLStoneArr, m_kLabLZhanli);
			m_kWidgetL.m_fAlpha = 1.0f;
			m_kLabUsingState.text = string.Empty;
			m_kObjLeftLabel.SetActive(true);
			gameObject.animation.Stop();
		}

		if( m_nRCardGuid != SYSCardSystem.INVALID_GUID )
		{
			Card kCard = SYSCardSystem.Instance().FindOneCard(m_nRCardGuid);
            strRName = kCard.Name();
			
			GetCardDescByGuid(m_nRCardGuid, m_kLabRName, m_kLabRlevel, m_kLabRStoneArr, m_kLabRZhanli);
			m_kWidgetR.m_fAlpha = 1.0f;
			m_kLabUsingState.text = string.Empty;
			m_kObjRightLabel.SetActive(true);
			gameObject.animation.Stop();
		}

		if( m_nLCardGuid != SYSCardSystem.INVALID_GUID && m_nRCardGuid != SYSCardSystem.INVALID_GUID )
		{
			// The flag is reset before ShowDesc so that only the newly selected pair can set it.
			m_bHasUpgrade = false;

			m_kObjLeftLabel.SetActive(true);
			m_kObjRightLabel.SetActive(true);

            m_kLabUsingState.gameObject.SetActive(true);
			m_kLCurCard = SYSCardSystem.Instance().FindOneCard(m_nLCardGuid);
			// The left side's prediction comes from GetAssCard and the right side's from
			// GetSmritiCard. Both take the right guid first, then the left guid.
			SYSCardSystem.GetAssCard(m_nRCardGuid, m_nLCardGuid, (int)m_eType, out m_kLNextCard);
			
			m_kRCurCard = SYSCardSystem.Instance().FindOneCard(m_nRCardGuid);
			SYSCardSystem.GetSmritiCard(m_nRCardGuid, m_nLCardGuid, (int)m_eType, out m_kRNextCard);
			
			// The labels are wiped before ShowDesc fills them from either the predicted or the
			// current card.
			ClearText();

			ShowDesc();
			// Starts the animation whose near-end point Update uses to flip the preview.
			gameObject.animation.Play();
		}
		
		m_kLabLCardName.text = strLName;
		m_kLabRCardName.text = strRName;

		// The add-button background and hint label show only while their slot is empty.
		m_kBtnAddLCardBg.SetActive( m_nLCardGuid == SYSCardSystem.INVALID_GUID );
		m_kBtnAddRCardBg.SetActive( m_nRCardGuid == SYSCardSystem.INVALID_GUID );
		m_kLabStatic01.gameObject.SetActive( m_nLCardGuid == SYSCardSystem.INVALID_GUID );
		m_kLabStatic02.gameObject.SetActive( m_nRCardGuid == SYSCardSystem.INVALID_GUID );


		// portrait
		if( m_nLCardGuid != SYSCardSystem.INVALID_GUID )
		{
			m_kLCardPortrait.SetGuid(m_nLCardGuid);
		}
		m_kLCardPortrait.gameObject.SetActive(m_nLCardGuid != SYSCardSystem.INVALID_GUID);
		if( m_nRCardGuid != SYSCardSystem.INVALID_GUID )
		{
			m_kRCardPortrait.SetGuid(m_nRCardGuid);
		}
		m_kRCardPortrait.gameObject.SetActive(m_nRCardGuid != SYSCardSystem.INVALID_GUID);

		RefreshCost();

		// One button texture is loaded while either slot is empty and another once both are
		// filled.
		if(m_nLCardGuid == SYSCardSystem.INVALID_GUID || m_nRCardGuid == SYSCardSystem.INVALID_GUID)
		{
			string strIconPath = UIManager.Instance().GetButtonTex(1, 0);
			RenderUtility.LoadUITexture(m_kTexConfrim, strIconPath);
			SYSInfoSystem.Instance().RefreshObj(m_kTexConfrim.gameObject);
		}
		else
		{
			string strIconPath = UIManager.Instance().GetButtonTex(1, 1);
			RenderUtility.LoadUITexture(m_kTexConfrim, strIconPath);
			SYSInfoSystem.Instance().RefreshObj(m_kTexConfrim.gameObject);
		}
	}

	void ClearText()
	{
		m_kLabUsingState.text = string.Empty;

		m_kLabLName.text = string.Empty;
		m_kLabLlevel.text = string.Empty;
		// Assumes each stone label array holds at least four entries, matching the four stone
		// slots read elsewhere.
		for (int i = 0; i < 4; ++i )
		{
			m_kLabLStoneArr[i].text = string.Empty;
		}
		m_kLabLZhanli.text = string.Empty;

		m_kLabRName.text = string.Empty;
		m_kLabRlevel.text = string.Empty;
		for (int i = 0; i < 4; ++i )
		{
			m_kLabRStoneArr[i].text = string.Empty;
		}
		m_kLabRZhanli.text = string.Empty;
	}

	/// <summary>
	/// Watches for a finished smriti and drives the repeating preview flip.
	/// </summary>
	void Update()
	{
		int nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_SmritiCard);
		if (nDirty != m_nDirtyResult)
		{
			// Only the left card is dropped after a smriti; the right card stays selected for the
			// next use.
			m_nLCardGuid = SYSCardSystem.INVALID_GUID;

            // Turning the effect off and on again restarts it even if it is still active from a
            // previous run.
            m_kFxSuccess.SetActive(false);
            m_kFxSuccess.SetActive(true);
            AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Smriti, "UIAudio/Smriti01", false);

            // The redraw is delayed by 1.5 seconds so the success effect can play. RefreshUI
            // switches the effect off as its first step.
            Invoke("RefreshUI",1.5f);
			m_nDirtyResult = nDirty;
		}

		if(!gameObject.animation.isPlaying)
		{
			return;
		}

		foreach(AnimationState kState in gameObject.GetComponent<Animation>())
		{
			// At 90% of the clip the animation is restarted and ShowDesc flips both sides, so the
			// view alternates once per cycle.
			if(kState.normalizedTime >= 0.90f)
			{
				gameObject.animation.Stop();
				ShowDesc();
				gameObject.animation.Play();
			}
		}		
	}

	/// <summary>
	/// Each call flips each side between the predicted card and null. With null, GetCardDescByCard
	/// falls back to the current stats. The label reads UI_Smriti_Use while the prediction is
	/// shown. If a prediction is null, that side always shows current stats while the label still
	/// alternates.
	/// </summary>
	void ShowDesc()
	{
		if( null == m_kLNextTmpCard )
		{
			m_kLabUsingState.text = ConstString.UI_Smriti_Use;
			m_kLNextTmpCard = m_kLNextCard;
		}
		else
		{
			m_kLabUsingState.text = ConstString.UI_Smriti_NotUse;
			m_kLNextTmpCard = null;
		}
		GetCardDescByCard(m_nLCardGuid, m_kLNextTmpCard, m_kLCurCard, m_kLabLName, m_kLabLlevel, m_kLabLStoneArr, m_kLabLZhanli);


		// The right side flips in step with the left but has no state label of its own.
		if( null == m_kRNextTmpCard )
		{
			m_kRNextTmpCard = m_kRNextCard;
		}
		else
		{
			m_kRNextTmpCard = null;
		}
		GetCardDescByCard(m_nRCardGuid, m_kRNextTmpCard, m_kRCurCard, m_kLabRName, m_kLabRlevel, m_kLabRStoneArr, m_kLabRZhanli);
	}

	/// <summary>
	/// The dirty flag is stored, so a change made while disabled plays no effect. Only the cost
	/// is refreshed here.
	/// </summary>
	void OnEnable()
	{
		int nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_SmritiCard);
		m_nDirtyResult = nDirty;
		RefreshCost();
	}


	/// <summary>
	/// Writes the smriti reel and diamond costs into their labels; both show 0 when the left slot
	/// is empty.
	/// </summary>
	void RefreshCost()
	{
		int nDiamond = 0;
		int nSmriti = 0;

		_needResDesc(out nDiamond, out nSmriti);
		m_kLabNeedSmrit.text = SYSInfoSystem.Instance().GetNeedResourceNumStringFromat(nSmriti, ERewardType.RT_SmritiReel, 0);
		m_kLabNeedDiamond.text = SYSInfoSystem.Instance().GetNeedResourceNumStringFromat(nDiamond, ERewardType.RT_Money, 0);


	}

	/// <summary>
	/// Asks the card system for the total diamond cost of the left card at m_eType. That total is
	/// then split into a reel count and a remaining diamond count.
	/// </summary>
	void _needResDesc(out int nDiamond, out int nSmriti)
	{
		nSmriti = 0;
		nDiamond = 0;
		if(m_nLCardGuid != SYSCardSystem.INVALID_GUID)
		{
			int nS = 0;
			int nD = 0;

			Card kCard = SYSCardSystem.Instance().FindOneCard(m_nLCardGuid);
			int nDiamondALL;
			SYSCardSystem.GetSmritiNeedDiamond(kCard, (int)m_eType, out nDiamondALL);
			SYSCardSystem.Instance().GetSmritiReelDiamond(nDiamondALL, out nS, out nD);

			nSmriti = nS;
			nDiamond = nD;
		}

	}

	/// <summary>
	/// Writes the stored card's current name, level, four stone level/star pairs and zhanli. It
	/// returns without touching the labels if the guid finds no card.
	/// </summary>
	void GetCardDescByGuid(int Guid, UILabel name, UILabel level, UILabel[] stoneArr, UILabel zhanli)
	{
		Card kCard = SYSCardSystem.Instance().FindOneCard(Guid);
		if (null == kCard)
		{
			return;
		}

		name.text = kCard.Name();
		level.text = kCard.GetLevel().ToString();
		int[] anStarArr = new int[4];
		int[] anLevelArr = new int[4];
		for (int i = 0; i < 4; ++i)
		{
			anLevelArr[i] = SYSCardSystem.Instance().GetStoneLevel(Guid, i);
			anStarArr[i] = SYSCardSystem.Instance().GetStoneStar(Guid, i);
			stoneArr[i].text = string.Format(ConstString.StoneLevel, anLevelArr[i], anStarArr[i]);
		}

        int nZhanLi = 0;
        SYSCardSystem.Instance().GetCardAbility(Guid, null, ECardAbility.CA_Zhanli, out nZhanLi);
		zhanli.text = nZhanLi.ToString();
	}

	/// <summary>
	/// Writes the predicted card's values, coloured against the current card: [FF0000] when lower,
	/// [66FF00] when higher, and no colour when equal. Any higher value sets m_bHasUpgrade.
	/// </summary>
	void GetCardDescByCard(int nGuid, Card kNextCard, Card kCurCard, UILabel name, UILabel level, UILabel[] stoneArr, UILabel zhanli)
	{
		int[] anStarArr = new int[4];
		int[] anLevelArr = new int[4];

		if(null == kNextCard)
		{
			GetCardDescByGuid(nGuid, name, level, stoneArr, zhanli);
			return;
		}

		name.text = kNextCard.Name();
        // Example: current level 30 and predicted level 32 gives a green 32 and marks an upgrade.
        if (kCurCard.GetLevel() > kNextCard.GetLevel())
        {
            level.text = "[FF0000]" + kNextCard.GetLevel() + "[-]";
        }
        else if (kCurCard.GetLevel() == kNextCard.GetLevel())
        {
			level.text = "" + kNextCard.GetLevel() + "[-]";
        }
        else
        {
            level.text = "[66FF00]" + kNextCard.GetLevel() + "[-]";
            m_bHasUpgrade = true;
        }

		for (int i = 0; i < 4; ++i )
		{
			anLevelArr[i] = kNextCard.GetStoneLevel(i);
			anStarArr[i] = kNextCard.GetStoneStar(i);

            if (kCurCard != null)
            {
                // Stone level is compared first and star only on a level tie. For example, level 3
                // star 2 now and level 3 star 4 predicted shows green.
                if (kCurCard.GetStoneLevel(i) > anLevelArr[i])
                {
                    stoneArr[i].text = "[FF0000]" + string.Format(ConstString.StoneLevel, anLevelArr[i], anStarArr[i]) + "[-]";
                }
                else if (kCurCard.GetStoneLevel(i) == anLevelArr[i])
                {
                    if (kCurCard.GetStoneStar(i) > anStarArr[i])
                    {
                        stoneArr[i].text = "[FF0000]" + string.Format(ConstString.StoneLevel, anLevelArr[i], anStarArr[i]) + "[-]";
                    }
                    else if (kCurCard.GetStoneStar(i) == anStarArr[i])
                    {
                        stoneArr[i].text = "" + string.Format(ConstString.StoneLevel, anLevelArr[i], anStarArr[i]);
                    }
                    else
                    {
                        stoneArr[i].text = "[66FF00]" + string.Format(ConstString.StoneLevel, anLevelArr[i], anStarArr[i]) + "[-]";
                        m_bHasUpgrade = true;
                    }
                }
                else 
                {
                    stoneArr[i].text = "[66FF00]" + string.Format(ConstString.StoneLevel, anLevelArr[i], anStarArr[i]) + "[-]";
                    m_bHasUpgrade = true;
                }
            }
            else
            {
                stoneArr[i].text = string.Format(ConstString.StoneLevel, anLevelArr[i], anStarArr[i]);
                m_bHasUpgrade = true;
            }

		}

		int nZhanLi = 0;
        // Zhanli is computed for the same guid twice, once with the predicted card and once with
        // the current card, and the two results are compared.
        SYSCardSystem.Instance().GetCardAbility(nGuid, kNextCard, ECardAbility.CA_Zhanli, out nZhanLi);
        int nZhanLiCur = 0;
        SYSCardSystem.Instance().GetCardAbility(nGuid, kCurCard, ECardAbility.CA_Zhanli, out nZhanLiCur);


        if (nZhanLiCur > nZhanLi)
        {
            zhanli.text = "[FF0000]" + nZhanLi.ToString() + "[-]";
        }
        else if (nZhanLiCur == nZhanLi)
        {
            zhanli.text = nZhanLi.ToString();
        }
        else
        {
            zhanli.text = "[66FF00]" + nZhanLi.ToString() + "[-]";
            m_bHasUpgrade = true;
        }

        
	}

    /// <summary>
    /// Checks run in order: both slots filled, then enough smriti reels, then enough money, then a
    /// known smriti type, then a predicted gain. Only then is the confirmation box shown.
    /// </summary>
    void OnConfirm(GameObject kGo)
    {
        if (m_nRCardGuid == SYSCardSystem.INVALID_GUID)
        {
            UIManager.Instance().ShowMessageUI(ConstString.Smriti_SelectInCardError);
            return;
        }

        if (m_nLCardGuid == SYSCardSystem.INVALID_GUID)
        {
            UIManager.Instance().ShowMessageUI(ConstString.Smriti_SelectOutCardError);
            return;
        }


		Card kCard = SYSCardSystem.Instance().FindOneCard(m_nLCardGuid);
        int nSmriti = 0;
		int nDiamond = 0;
		int nDiamondALL = 0;
		// Recomputes the cost in the same way as _needResDesc, so the checks use the same numbers
		// the labels show.
		SYSCardSystem.GetSmritiNeedDiamond(kCard, (int)m_eType, out nDiamondALL);
		SYSCardSystem.Instance().GetSmritiReelDiamond(nDiamondALL, out nSmriti, out nDiamond);

        if (SYSInfoSystem.Instance().GetSmritiReel() < nSmriti)
        {
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.Smriti_SmritiReelNotEnough);
            return;
        }
        

        if (SYSInfoSystem.Instance().GetMoney() < nDiamond)
        {
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.Smriti_DiamondNotEnough);
            return;
        }

		// confirm

		string strText = string.Empty;
		if(m_eType == ESmritType.EST_Normal)
		{
			strText = ConstString.Smriti_NormalSmritiConfirmAsk;
		}
		else if(m_eType == ESmritType.EST_Advance)
		{
			strText = ConstString.Smriti_SuperSmritiConfirmAsk;
		}
		else
			return;

		// m_bHasUpgrade becomes true only once the predicted view has been drawn. Before the first
		// flip, a pair may be refused even if a gain exists.
		if (!m_bHasUpgrade)
		{
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Smriti_NotChange);
			return;
		}

		GameObject kObj = UIManager.Instance().ShowConfirmAskUI(strText);
		kObj.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += onSmritiConfirm;
		kObj.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += onSmritiCancel;
    }

    void onSmritiConfirm()
    {
		// Sends the request with the right guid first. The visible result waits for the dirty-flag
		// change picked up in Update.
		SYSCardSystem.Instance().SmritiCard(m_nRCardGuid, m_nLCardGuid, (int)m_eType, 1);

        // Clears the left slot at once, so a second confirm fails the slot check until a new left
        // card is chosen.
        m_nLCardGuid = SYSCardSystem.INVALID_GUID;
    }

    void onSmritiCancel()
    {

    }

	/// <summary>
	/// Empties both slots and redraws, so the panel reopens blank.
	/// </summary>
	void OnDisable()
	{
		m_nRCardGuid 	= SYSCardSystem.INVALID_GUID;
		m_nLCardGuid 	= SYSCardSystem.INVALID_GUID;

		RefreshUI();
	}
}
