/*
 * Runs the card advancement panel, where a card is advanced by offering three other cards and
 * paying card soul. SetCardData loads the card, builds its skill tip lines, opens the panel and
 * calls RefreshUI, which creates the offering slots the first time it runs. The offerings come
 * from the selection dialog opened by OnAddCard, or from an automatic pick the first time Confirm
 * is pressed with no offerings. After the player confirms, the effect plays, and the request is
 * sent 1.5 seconds later from a copy of the selection. Update watches a player-data flag; when it
 * changes, AdvanceSuccess clears the selection, hides the effect and redraws the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICardAdvance : MonoBehaviour
{
    public GameObject m_FXObj;
    /// <summary>
    /// The static count is set before any instance field initializer runs, so these arrays start
    /// with three entries.
    /// </summary>
    public GameObject[] m_kAddCardBtn = new GameObject[SACR_CARD_COUNT];
    public GameObject[] m_kAddCardSpr = new GameObject[SACR_CARD_COUNT];

    private static int SACR_CARD_COUNT = 3;
    /// <summary>
    /// Filled once by InitUI; RefreshUI uses an empty list to decide whether the slots still need
    /// to be built.
    /// </summary>
    private List<UIPortraitByGuid> m_kCardPortraitList = new List<UIPortraitByGuid>();
    
    public GameObject m_kAdvanceObj;
    
    public UILabel m_kCurName;
    public UILabel m_kCurWuli;
    public UILabel m_kCurZhili;
    public UILabel m_kCurBingli;
    public UILabel m_kCurSkill;
    
    public UILabel m_kNextName;
    public UILabel m_kNextWuli;
    public UILabel m_kNextZhili;
    public UILabel m_kNextBingli;
    public UILabel m_kNextSkill;
    
    public UILabel m_kNeedCardSoul;
    public GameObject m_kBtnSkillList;

    public GameObject m_kConfirm;
    public UILabel m_kLabConfirm;


    public UILabel[] m_kAddCardLevel = new UILabel[SACR_CARD_COUNT];
    /// <summary>
    /// Guids of the chosen offering cards, in slot order. It is cleared on disable, on a new card
    /// and after a success.
    /// </summary>
    private List<int> m_kSelectCardList = new List<int>();

    private Card m_kCard;
    private int   m_nGuid;
    private List<string> m_kSkillDescList = new List<string>();
    /// <summary>
    /// A copy of the selection taken when the player confirms, so the delayed request is not
    /// affected by later changes to m_kSelectCardList.
    /// </summary>
    private List<int> m_SacrList;

    /// <summary>
    /// Read when the component is constructed, as the baseline Update compares against; any later
    /// change to the flag counts as one success.
    /// </summary>
    private int m_nSuccessFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_AdvanceSuccess);

    void Awake()
    {
    }

    /// <summary>
    /// Called only from RefreshUI, and only while the portrait list is empty, so the portraits and
    /// click handlers are added once per instance.
    /// </summary>
    void InitUI()
    {
        for (int i = 0; i < SACR_CARD_COUNT; ++i)
        {
            m_kCardPortraitList.Add(UICardFactory.GetUIPortraitByGuid());
            UIManager.AddChild(m_kAddCardBtn[i], m_kCardPortraitList[i].gameObject);
            // A local z of -1 puts each portrait on its slot button with a small offset from it.
            m_kCardPortraitList[i].gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
            m_kCardPortraitList[i].gameObject.GetComponent<UIPortrait>().SetKilled(false);
        }
        for (int i = 0; i < 3; ++i)
        {
            UIEventListener.Get(m_kAddCardBtn[i]).onClick += OnAddCard;
        }

        // Hidden at start, because OnConfirm treats an active effect as an advance still in
        // progress.
        m_FXObj.SetActive(false);
    }

    void Start()
    {
        UIEventListener.Get(m_kConfirm).onClick += OnConfirm;
        UIEventListener.Get(m_kBtnSkillList).onClick += OnShowSkillTips;
    }

    private void OnShowSkillTips(GameObject kGo)
    {
        SetTips(m_kSkillDescList);
    }

    /// <summary>
    /// The List argument is not read here; the tip is filled from m_kCard. If the tip object cannot
    /// be shown, nothing happens.
    /// </summary>
    private void SetTips(List<string> List)
    {
        GameObject obj = Singleton<UIManager>.Instance().ShowTip();
        if (obj == null)
        {
            return;
        }
        // Parents the tip under this panel and resets its scale, so it uses the panel's space and
        // not the scale it was created with.
        obj.transform.parent        = gameObject.transform;
        obj.transform.localScale    = new Vector3(1f, 1f, 1f);
        obj.transform.localPosition = new Vector3(0, 0, -15);
        UITip tips = obj.GetComponent<UITip>();
        tips.SetSkill(m_kCard);
    }

    /// <summary>
    /// Opens the multi-select dialog, limited to three cards and starting from the current
    /// selection. OK and Cancel both hand back a list that replaces the selection.
    /// </summary>
    void OnAddCard(GameObject kGo)
    {
        GameObject kObj = Singleton<UIManager>.Instance().ShowSelectCardUI();
        if (kObj == null)
        {
            return;   
        }
        
        UICardSelect ui = kObj.GetComponent<UICardSelect>();
        ui.m_eventOnCardSelect += OnCardSelectUIOK;
        ui.m_eventOnCardSelectCancel += OnCardSelectUICancel;

        // Candidates must be free, must match the target's quality and advance level, must pass
        // the common filter with value 0, and must not be locked. The guid filter is given the
        // target's own guid.
        CardFilterController filter = new CardFilterController();
        CardUsingFilter usingFilter = new CardUsingFilter(CardUsingFilter.USING_FILTER_TYPE.UFT_KEEP, false);
        CardQualityFilter qualityFilter = new CardQualityFilter(CardQualityFilter.FILTER_TYPE.FT_KEEP);
        CardAdvLevelFilter advLevelFilter = new CardAdvLevelFilter(CardAdvLevelFilter.ADV_FILTER_TYPE.AFT_KEEP);
        CardGuidFilter guidFilter = new CardGuidFilter();
        CardCommonFilter commonFilter = new CardCommonFilter(CardCommonFilter.COMMON_FILTER_TYPE.CFT_KEEP);
        commonFilter.AddCommon(0);
        
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid);
        guidFilter.AddGuid(m_nGuid);
        
        filter.AddFilter(guidFilter);
        usingFilter.AddUsingState(ECardUsingState.CUS_Free);
        qualityFilter.AddQuality(kCard.Quality());
        advLevelFilter.AddAdvLevel(kCard.GetAdvancedLevel());
        
        filter.AddFilter(usingFilter);
        filter.AddFilter(qualityFilter);
        filter.AddFilter(advLevelFilter);
        filter.AddFilter(commonFilter);
        filter.AddFilter(new CardLockedFilter(CardLockedFilter.LOCK_FILTER_TYPE.CFT_REMOVE));

        // Comparers are registered in this order: quality, level, id, then ability.
        CardSorter sorter = new CardSorter();
        CardLevelComparer levelComparer = new CardLevelComparer(CardLevelComparer.LEVEL_SORT_TYPE.LST_SML_IN_FRONT);
        CardQualityComparer qualityComparer = new CardQualityComparer(CardQualityComparer.QUALITY_SORT_TYPE.QST_SML_IN_FRONT);
        CardIdComparer idComparer = new CardIdComparer(CardIdComparer. ID_SORT_TYPE.IST_BIG_IN_FRONT);
        CardAbilityComparer zhanliComparer = new CardAbilityComparer(ECardAbility.CA_Zhanli, CardAbilityComparer.ABILITY_SORT_TYPE.ZST_SML_IN_FRONT, 0);

        sorter.AddComparer(qualityComparer);
        sorter.AddComparer(levelComparer);
        sorter.AddComparer(idComparer);
        sorter.AddComparer(zhanliComparer);

        CardListGenerator selectList = new CardListGenerator();
        selectList.SetFitlerController(filter);
        selectList.SetSorter(sorter);

        ui.SetParams(selectList, ESelectMode.SM_Multi, ESelectSortType.SST_None, SACR_CARD_COUNT, ConstString.AdvancedOfferingEnough, m_kSelectCardList, false);
        
    }

    /// <summary>
    /// A click does nothing while the effect is active, which stops a second request during the 1.5
    /// second delay.
    /// </summary>
    void OnConfirm(GameObject kGo)
    {
        if (m_FXObj.activeSelf == true)
        {
            return;
        }

        // With no offerings, Confirm fills the slots and does not advance. With candidates A, B,
        // C, D in sorter order, it picks A, B and C, refreshes, and the next click goes through
        // the checks below.
        if (m_kSelectCardList.Count == 0)
        {
            CardFilterController filter = new CardFilterController();
            CardUsingFilter usingFilter = new CardUsingFilter(CardUsingFilter.USING_FILTER_TYPE.UFT_KEEP, false);
            CardQualityFilter qualityFilter = new CardQualityFilter(CardQualityFilter.FILTER_TYPE.FT_KEEP);
            CardAdvLevelFilter advLevelFilter = new CardAdvLevelFilter(CardAdvLevelFilter.ADV_FILTER_TYPE.AFT_KEEP);
            CardGuidFilter guidFilter = new CardGuidFilter();
            CardCommonFilter commonFilter = new CardCommonFilter(CardCommonFilter.COMMON_FILTER_TYPE.CFT_KEEP);
            commonFilter.AddCommon(0);

            Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid);
            guidFilter.AddGuid(m_nGuid);
            
            for (int i = 0; i < m_kSelectCardList.Count; i++)
            {
                guidFilter.Remove(m_kSelectCardList[i]);    
            }

            filter.AddFilter(guidFilter);
            usingFilter.AddUsingState(ECardUsingState.CUS_Free);
            qualityFilter.AddQuality(kCard.Quality());
            advLevelFilter.AddAdvLevel(kCard.GetAdvancedLevel());
            
            filter.AddFilter(usingFilter);
            filter.AddFilter(qualityFilter);
            filter.AddFilter(advLevelFilter);
            filter.AddFilter(commonFilter);
            filter.AddFilter(new CardLockedFilter(CardLockedFilter.LOCK_FILTER_TYPE.CFT_REMOVE));

            CardSorter sorter = new CardSorter();
            CardLevelComparer levelComparer = new CardLevelComparer(CardLevelComparer.LEVEL_SORT_TYPE.LST_SML_IN_FRONT);
            CardQualityComparer qualityComparer = new CardQualityComparer(CardQualityComparer.QUALITY_SORT_TYPE.QST_SML_IN_FRONT);
            CardIdComparer idComparer = new CardIdComparer(CardIdComparer.ID_SORT_TYPE.IST_BIG_IN_FRONT);
            CardAbilityComparer zhanliComparer = new CardAbilityComparer(ECardAbility.CA_Zhanli, CardAbilityComparer.ABILITY_SORT_TYPE.ZST_SML_IN_FRONT, 0);

            sorter.AddComparer(qualityComparer);
            sorter.AddComparer(levelComparer);
            sorter.AddComparer(idComparer);
            sorter.AddComparer(zhanliComparer);

            CardListGenerator gen = new CardListGenerator();
            gen.SetFitlerController(filter);
            gen.SetSorter(sorter);

            List<int> kOut = new List<int>();
            gen.Gen(ref kOut);
            
            // Fewer than three matching cards means no automatic pick, and the selection stays
            // empty.
            if (kOut.Count < SACR_CARD_COUNT)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.OfferingCardIsInSufficient);
                return;
            }
            
            for (int i = 0; i < SACR_CARD_COUNT; i++)
            {
                m_kSelectCardList.Add(kOut[i]);   
            }
            RefreshUI();
            return;
        }
        
        // The checks run in order: card soul, then offering count, then level. The first one that
        // fails shows its notice and stops the advance.
        if (SYSInfoSystem.Instance().GetCardSoul() < Singleton<SYSCardSystem>.Instance().AdvancedNeedSoul(m_nGuid))
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.CardSoulNotEnough);
            return;
        }

        if (m_kSelectCardList.Count < SACR_CARD_COUNT)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.OfferingCardIsInSufficient);
            return;
        }
        // The required level is 30 times the current advance level; at advance level 2 the card
        // needs level 60. The notice is built from the level being reached, 3 in this case.
        if (m_kCard.GetLevel() < m_kCard.GetAdvancedLevel() * 30)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(UTF8String.GetAdvancedErrorDesc(m_kCard.GetAdvancedLevel() + 1));
            return;
        }

        // The advance goes ahead only if the player accepts this dialog; Cancel just closes it.
        GameObject kGo2 = Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_Card_AdvanceConfirm);
        kGo2.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm   += AdvanceDelay;
        kGo2.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel    += OnCloseAskUI;
    }

    void OnCloseAskUI()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }

    /// <summary>
    /// Turning the effect off and then on restarts it even if it was already active. Its active
    /// state also blocks OnConfirm until AdvanceSuccess hides it.
    /// </summary>
    void AdvanceDelay()
    {
        m_FXObj.SetActive(false);
        m_FXObj.SetActive(true);
        ResourceMgr.ReplayAnimation(m_FXObj);
        // Snapshot taken before the delay, for DoAdvance.
        m_SacrList = new List<int>(m_kSelectCardList);
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_UI_WIDGET, "CardAudio/CardAdvanced", false, 1f, null);
        // The request is sent by name after 1.5 seconds, so it comes after the effect has started.
        Invoke("DoAdvance", 1.5f);
    }

    void DoAdvance()
    {
        // The selection captured at confirmation is sent as the sacrifices. It is cleared only
        // after the success flag changes.
        Singleton<SYSCardSystem>.Instance().AdvancedCard(m_nGuid, m_SacrList);
    }
    
    void OnHelp(GameObject go)
    {
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 5, -1);
    }

    /// <summary>
    /// Replaces the selection rather than adding to it, because the dialog was given the current
    /// list and hands back the full result.
    /// </summary>
    void OnCardSelectUIOK(List<int> kList)
    {
        clearSacrArray();
        
        for (int i = 0; i < kList.Count; ++i )
        {
            m_kSelectCardList.Add(kList[i]);
        }
        RefreshUI();
    }
    
    void clearSacrArray()
    {
        m_kSelectCardList.Clear();
    }

    /// <summary>
    /// Same handling as OK: the list the dialog hands back on cancel still becomes the selection.
    /// </summary>
    void OnCardSelectUICancel(List<int> kList)
    {
        clearSacrArray();
        for (int i = 0; i < kList.Count; ++i )
        {
            m_kSelectCardList.Add(kList[i]);
        }
        RefreshUI();
    }

    /// <summary>
    /// Clearing on disable means the panel always reopens with empty offering slots.
    /// </summary>
    void OnDisable()
    {
        clearSacrArray();
        RefreshUI();
    }

    /// <summary>
    /// Polls the flag every frame. A change schedules AdvanceSuccess 0.8 seconds later and stores
    /// the new value, so each change triggers one success.
    /// </summary>
    void Update()
    {
        int nflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_AdvanceSuccess);
        if (m_nSuccessFlag != nflag)
        {
            base.Invoke("AdvanceSuccess", 0.8f);
            m_nSuccessFlag = nflag;
        }
    }

    /// <summary>
    /// Hiding the effect here is what lets OnConfirm accept input again.
    /// </summary>
    void AdvanceSuccess()
    {
        m_kSelectCardList.Clear();
        m_FXObj.SetActive(false);
        RefreshUI();
    }
    
    /// <summary>
    /// Each lookup that fails shows a notice and returns before the panel is activated, so the
    /// panel stays closed for a bad guid, card row or skill.
    /// </summary>
    public void SetCardData(int nGuid)
    {
        m_nGuid = nGuid;
        m_kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid);
        if (m_kCard == null)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice("Error Guid");
            return;
        }

        int csvId = m_kCard.GetCsvId();
        CSVCard.Item kItem = CSVCard.Instance().GetItem(csvId);
        if (null == kItem)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice("Error CSVID");
            return;
        }
        SYSBattleSystem.CSVSkillItem pSkillItem = Singleton<SYSBattleSystem>.Instance().GetCSVSkill(m_kCard.SkillId());
        if (pSkillItem == null)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice("error skill id");
            return;
        }
        m_kSkillDescList.Clear();
        // A quality 5 card gets one description for its current skill. Other cards get four, one
        // for each advance level from 0 to 3, each built on a clone so m_kCard is not changed.
        if (m_kCard.Quality() == 5)
        {
            m_kSkillDescList.Add(string.Format(ConstString.UI_Tips_Skill, pSkillItem.strName, pSkillItem.fNeedMorale.ToString(), Singleton<SYSCardSystem>.Instance().GetCardSkillDesc(m_kCard, false)));
        }
        else
        {
            for (int i = 0; i < 4; ++i)
            {
                Card kCard = m_kCard.Clone();
                kCard.SetAdvancedLevel(i);
                SYSBattleSystem.CSVSkillItem pSkillItem1 = Singleton<SYSBattleSystem>.Instance().GetCSVSkill(kCard.SkillId());
                if (pSkillItem1 == null)
                {
                    // A missing skill at any level returns early. The list keeps only the lines
                    // added so far, and the panel is not opened.
                    return;
                }
                m_kSkillDescList.Add(string.Format(ConstString.UI_Tips_Skill, pSkillItem1.strName, pSkillItem1.fNeedMorale.ToString(), Singleton<SYSCardSystem>.Instance().GetCardSkillDesc(kCard, false)));
            }
        }
        gameObject.SetActive(true);
        clearSacrArray();
        RefreshUI();
    }
    
    /// <summary>
    /// Fills the current stats, then a preview of the card one advance level higher, then the cost,
    /// the Confirm label and the three offering slots.
    /// </summary>
    void RefreshUI()
    {
        m_kCurName.text = m_kCard.Name();
        int nCardWuli = 0;
        int nCardZhili = 0;
        int nCardBingli = 0;
        Singleton<SYSCardSystem>.Instance().GetCardAbility(m_nGuid, m_kCard, ECardAbility.CA_Wuli, out nCardWuli, null, 0);
        Singleton<SYSCardSystem>.Instance().GetCardAbility(m_nGuid, m_kCard, ECardAbility.CA_Zhili, out nCardZhili, null, 0);
        Singleton<SYSCardSystem>.Instance().GetCardAbility(m_nGuid, m_kCard, ECardAbility.CA_Bingli, out nCardBingli, null, 0);

        m_kCurWuli.text = ConstString.BuduiUI_WuliColon + "    " + nCardWuli.ToString();
        m_kCurZhili.text = ConstString.BuduiUI_ZhiliColon + "    " + nCardZhili.ToString();
        m_kCurBingli.text = ConstString.BuduiUI_BingliColon + "    " + nCardBingli.ToString();
        SYSBattleSystem.CSVSkillItem pSkillItem = Singleton<SYSBattleSystem>.Instance().GetCSVSkill(m_kCard.SkillId());
        // Without a skill row, the refresh stops here, and the preview, cost and slots keep their
        // old contents.
        if (pSkillItem == null)
        {
            return;
        }
        m_kCurSkill.text = pSkillItem.strName;
        
        // The preview is a clone, so raising its level leaves m_kCard as it is.
        Card kNextCard = m_kCard.Clone();
        // At advance level 3 or quality 5 the advance area is hidden and the preview keeps the
        // current level. Otherwise level 1 is previewed as level 2.
        if (m_kCard.GetAdvancedLevel() >= 3 || m_kCard.Quality() == 5)
        {
            m_kAdvanceObj.SetActive(false);
        }
        else
        {
            m_kAdvanceObj.SetActive(true);
            kNextCard.SetAdvancedLevel(m_kCard.GetAdvancedLevel() + 1);
        }

        // "[fedc6f]" is a label colour tag; "[-]" below ends the colour for the rest of the text.
        m_kNextName.text = "[fedc6f]" + kNextCard.Name();
        int nNextCardWuli = 0;
        int nNextCardZhili = 0;
        int nNextCardBingli = 0;
        Singleton<SYSCardSystem>.Instance().GetCardAbility(m_nGuid, kNextCard, ECardAbility.CA_Wuli, out nNextCardWuli, null, 0);
        Singleton<SYSCardSystem>.Instance().GetCardAbility(m_nGuid, kNextCard, ECardAbility.CA_Zhili, out nNextCardZhili, null, 0);
        Singleton<SYSCardSystem>.Instance().GetCardAbility(m_nGuid, kNextCard, ECardAbility.CA_Bingli, out nNextCardBingli, null, 0);
        
        m_kNextWuli.text = "[fedc6f]" + nNextCardWuli.ToString();
        m_kNextZhili.text = "[fedc6f]" + nNextCardZhili.ToString();
        m_kNextBingli.text = "[fedc6f]" + nNextCardBingli.ToString();

        SYSBattleSystem.CSVSkillItem kNextSkillItem = Singleton<SYSBattleSystem>.Instance().GetCSVSkill(kNextCard.SkillId());
        if (kNextSkillItem == null)
        {
            return;
        }
        m_kNextSkill.text = ConstString.BuduiUI_SkillColon + "[fedc6f]" + kNextSkillItem.strName + "[-]";

        m_kNeedCardSoul.text = Singleton<SYSCardSystem>.Instance().AdvancedNeedSoul(m_nGuid).ToString();

        // An empty selection labels Confirm as an add action, matching the automatic pick in
        // OnConfirm.
        if (m_kSelectCardList.Count == 0)
        {
            m_kLabConfirm.text = ConstString.UI_Weapon_Add;
        }
        else
        {
            m_kLabConfirm.text = ConstString.BuduiUI_Advcanced;
        }
        if (m_kCardPortraitList.Count <= 0)
        {
            InitUI();
        }

        // Slots below the selection count show portraits, and the rest show the add sprite. With
        // two offerings, slots 0 and 1 show portraits and slot 2 shows the add sprite.
        for (int i = 0; i < SACR_CARD_COUNT; ++i)
        {
            if (i < m_kSelectCardList.Count)
            {
                if (m_kAddCardSpr[i].activeSelf != false)
                {
                    m_kAddCardSpr[i].SetActive(false);
                }
                if (m_kCardPortraitList[i].gameObject.activeSelf != true)
                {
                    m_kCardPortraitList[i].gameObject.SetActive(true);
                }
                m_kCardPortraitList[i].SetGuid(m_kSelectCardList[i]);
                Card cd = Singleton<SYSCardSystem>.Instance().FindOneCard(m_kSelectCardList[i]);
                // An unknown offering guid ends the refresh here, so later slots keep what they
                // showed before.
                if (cd == null)
                {
                    return;
                }
                m_kAddCardLevel[i].text = string.Format(ConstString.UI_CardAdvacne_WarriorDesc, cd.Name(), cd.GetLevel());
            }
            else
            {
                if (m_kAddCardSpr[i].activeSelf != true)
                {
                    m_kAddCardSpr[i].SetActive(true);
                }
                if (m_kCardPortraitList[i] != null && m_kCardPortraitList[i].gameObject.activeSelf != false)
                {
                    m_kCardPortraitList[i].gameObject.SetActive(false);
                }
                m_kAddCardLevel[i].text = string.Empty;
            }
        }
    }
}
