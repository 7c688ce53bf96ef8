/*
 * Runs the awakening-transfer screen: the player first picks the right-hand card, then a left-hand
 * card filtered against it, and RefreshUI redraws both slots, the level preview, the reel and
 * diamond cost and the confirm button's look from the two guid fields. OnConfirm checks the
 * selection and the costs that RefreshUI last stored, asks for confirmation, and OnSmritiConfirm
 * sends the transfer request to SYSCardSystem. The result is not returned to this class directly;
 * Update polls the player-data dirty flag for smriti cards, and when it changes it clears the left
 * card, replays the success effect and sound, and refreshes after a delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICardJueXingSmriti : MonoBehaviour
{
    public GameObject m_kBtnLCard;
    public GameObject m_kObjLCardDefault;
    public GameObject m_kBtnRCard;
    public GameObject m_kObjRCardDefault;
    public UILabel m_kLabLCardDesc;
    public UILabel m_kLabRCardDesc;
    public UILabel m_kLabLCardNotice;
    public UILabel m_kLabRCardNotice;
    public UILabel m_kLabNeedSimriti;
    public UILabel m_kLabNeedDiamond;
    public GameObject m_kBtnConfirm;
    public GameObject m_kBtnHelp;
    public UITexture m_kTexConfirm;
    public GameObject m_kFxSuccess;

    private UIPortraitByGuid m_kHeadLCard;
    private UIPortraitByGuid m_kHeadRCard;
    /// <summary>
    /// Card objects resolved from the guids inside RefreshUI; they keep the previous card until the
    /// next refresh, so read them only after RefreshUI has run for a valid guid.
    /// </summary>
    private Card m_kCardL;
    private Card m_kCardR;
    /// <summary>
    /// Selected card guids, with INVALID_GUID meaning the slot is empty; every branch in RefreshUI
    /// and OnConfirm keys off these two values rather than off m_kCardL or m_kCardR.
    /// </summary>
    private int m_nGuidL = SYSCardSystem.INVALID_GUID;
    private int m_nGuidR = SYSCardSystem.INVALID_GUID;
    /// <summary>
    /// Costs computed in RefreshUI and reused by the resource checks in OnConfirm; set to zero
    /// while either slot is empty.
    /// </summary>
    private int m_nNeedSmriti;
    private int m_nNeedDiamond;
    /// <summary>
    /// Last seen value of the smriti-card dirty flag; Update compares the live flag against it to
    /// detect that the card data changed.
    /// </summary>
    private int m_nDirtyResult = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_SmritiCard);

    void Start()
    {
        // The four buttons are wired once; every later action flows from these handlers.
        UIEventListener.Get(m_kBtnLCard).onClick = OnSelectLCard;
        UIEventListener.Get(m_kBtnRCard).onClick = OnSelectRCard;
        UIEventListener.Get(m_kBtnConfirm).onClick = OnConfirm;
        UIEventListener.Get(m_kBtnHelp).onClick = OnHelp;
    }

    void OnDisable()
    {
        // Leaving the screen drops both selections, so reopening it starts with empty slots.
        m_nGuidL = SYSCardSystem.INVALID_GUID;
        m_nGuidR = SYSCardSystem.INVALID_GUID;
    }

    void OnEnable()
    {
        // Resyncing the flag on enable means a change that happened while the screen was hidden
        // does not replay the success effect on the next Update.
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_SmritiCard);
        m_nDirtyResult = nFlag;

        RefreshUI();
    }

    void Update()
    {
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_SmritiCard);
        if (nFlag != m_nDirtyResult)
        {
            // A changed flag is treated as a finished transfer: the left card is cleared while the
            // right card stays selected.
            m_nGuidL = SYSCardSystem.INVALID_GUID;
            // Turning the effect off and then on restarts it even when it was still active from an
            // earlier transfer.
            m_kFxSuccess.SetActive(false);
            m_kFxSuccess.SetActive(true);
            AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Smriti, "UIAudio/Smriti01", false, 1.0f);
            // RefreshUI is invoked by name 1.5 seconds later so the effect plays before the slots
            // redraw; the flag is stored right away so the following frames do not trigger again
            // during the delay.
            Invoke("RefreshUI", 1.5f);
            m_nDirtyResult = nFlag;
        }
    }

    void OnSelectLCard(GameObject kGo)
    {
        // The left card list is built from the right card's awakening level and guid, so the right
        // card has to be chosen first; otherwise only a notice is shown.
        if (m_nGuidR == SYSCardSystem.INVALID_GUID)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.Smriti_SelectInCardError);
            return;
        }

        CardFilterController kFilterController = new CardFilterController();

        // The controller combines four filters: quality 5, an awakening level taken from the right
        // card, the right card's guid and the free usage state.
        CardQualityFilter kCardQulityFilter = new CardQualityFilter(CardQualityFilter.FILTER_TYPE.FT_KEEP);
        CardJueXingLevelFilter kCardJueXingLevelFilter = new CardJueXingLevelFilter(CardJueXingLevelFilter.JUEXING_LEVEL_FILTER_TYPE.SFT_KEEP);
        CardUsingFilter kCardUsingFilter = new CardUsingFilter(CardUsingFilter.USING_FILTER_TYPE.UFT_KEEP, false);
        CardGuidFilter kCardGuidFilter = new CardGuidFilter();

        //添加属性筛选条件卡牌
        kCardQulityFilter.AddQuality(5);
        kCardJueXingLevelFilter.SetJueXingLevel(m_kCardR.GetJueXingLevel());
        kCardGuidFilter.AddGuid(m_nGuidR);
        kCardUsingFilter.AddUsingState(ECardUsingState.CUS_Free);

        kFilterController.AddFilter(kCardQulityFilter);
        kFilterController.AddFilter(kCardJueXingLevelFilter);
        kFilterController.AddFilter(kCardGuidFilter);
        kFilterController.AddFilter(kCardUsingFilter);


        // Candidates are ordered by combat power (CA_Zhanli) using the ZST_SML_IN_FRONT order.
        CardSorter kSorter = new CardSorter();
        CardAbilityComparer kCardAbilityComparer = new CardAbilityComparer(ECardAbility.CA_Zhanli, CardAbilityComparer.ABILITY_SORT_TYPE.ZST_SML_IN_FRONT);
        kSorter.AddComparer(kCardAbilityComparer);

        //初始化卡牌列表
        CardListGenerator kListGenerator = new CardListGenerator();
        kListGenerator.SetFitlerController(kFilterController);
        kListGenerator.SetSorter(kSorter);

        // 弹出选择卡牌界面
        GameObject kuiobj = Singleton<UIManager>.Instance().ShowSelectCardUI();
        // When the select screen cannot be shown nothing is wired and the selection stays as it
        // was.
        if (kuiobj == null)
            return;

        UICardSelect uiCardSel = kuiobj.GetComponent<UICardSelect>();
        UICardSelect.UICardData kUIdata = new UICardSelect.UICardData();
        kUIdata.commonderid = (int)ECommanderDefine.CD_Player;
        kUIdata.eType = ECardAbility.CA_JueXing;
        uiCardSel.SetCommonderId(kUIdata);
        // The select screen reports its picked guids through these events; OK stores the guid,
        // cancel does nothing.
        uiCardSel.m_eventOnCardSelect += OnSelectLCardOK;
        uiCardSel.m_eventOnCardSelectCancel += OnSelectLCardCancel;
        uiCardSel.SetParams(kListGenerator, ESelectMode.SM_Single);
    }

    void OnSelectLCardOK(List<int> kList)
    {
        // An empty pick leaves the current left card unchanged; in single mode only the first
        // entry is used.
        if (kList.Count < 1)
            return;
        m_nGuidL = kList[0];
        RefreshUI();
    }

    void OnSelectLCardCancel(List<int> kList)
    {
    }

    void OnSelectRCard(GameObject kGo)
    {
        CardFilterController kFilterController = new CardFilterController();
        CardQualityFilter kCardQulityFilter = new CardQualityFilter(CardQualityFilter.FILTER_TYPE.FT_KEEP);
        // The right slot uses CardJuexingFilter instead of the level filter and has no usage-state
        // filter, so its list does not depend on the left card.
        CardJuexingFilter kCardJueXingLevelFilter = new CardJuexingFilter(CardJuexingFilter.JUEXING_FILTER_TYPE.SFT_KEEP);
        CardGuidFilter kCardGuidFilter = new CardGuidFilter();

        //添加属性筛选条件卡牌
        kCardQulityFilter.AddQuality(5);

        // The guid filter gets the current right card only when one is already selected.
        if (m_nGuidR != SYSCardSystem.INVALID_GUID)
            kCardGuidFilter.AddGuid(m_nGuidR);

        kFilterController.AddFilter(kCardQulityFilter);
        kFilterController.AddFilter(kCardJueXingLevelFilter);
        kFilterController.AddFilter(kCardGuidFilter);

        CardSorter kSorter = new CardSorter();
        CardAbilityComparer kCardAbilityComparer = new CardAbilityComparer(ECardAbility.CA_Zhanli, CardAbilityComparer.ABILITY_SORT_TYPE.ZST_SML_IN_FRONT);
        kSorter.AddComparer(kCardAbilityComparer);

        //初始化卡牌列表
        CardListGenerator kListGenerator = new CardListGenerator();
        kListGenerator.SetFitlerController(kFilterController);
        kListGenerator.SetSorter(kSorter);

        // 弹出选择卡牌界面
        GameObject kuiobj = Singleton<UIManager>.Instance().ShowSelectCardUI();
        if (kuiobj == null)
            return;

        UICardSelect uiCardSel = kuiobj.GetComponent<UICardSelect>();
        UICardSelect.UICardData kUIdata = new UICardSelect.UICardData();
        kUIdata.commonderid = (int)ECommanderDefine.CD_Player;
        kUIdata.eType = ECardAbility.CA_JueXing;
        uiCardSel.SetCommonderId(kUIdata);
        uiCardSel.m_eventOnCardSelect += OnSelectRCardOK;
        uiCardSel.m_eventOnCardSelectCancel += OnSelectRCardCancel;
        uiCardSel.SetParams(kListGenerator, ESelectMode.SM_Single);
    }

    void OnSelectRCardOK(List<int> kList)
    {
        if (kList.Count < 1)
            return;

        m_nGuidR = kList[0];
        // A new right card clears the left one, because the left list was filtered against the
        // previous right card's level.
        m_nGuidL = SYSCardSystem.INVALID_GUID;
        RefreshUI();
    }

    void OnSelectRCardCancel(List<int> kList)
    {

    }

    void RefreshUI()
    {
        // The success effect is hidden at the start of each refresh, including the delayed one
        // that follows a transfer.
        m_kFxSuccess.SetActive(false);

        // Portraits are created on the first refresh only, parented under the slot buttons at unit
        // scale and zero offset; later refreshes reuse them.
        if (m_kHeadLCard == null)
        {
            m_kHeadLCard = UICardFactory.GetUIPortraitByGuid();
            m_kHeadLCard.transform.parent = m_kBtnLCard.transform;
            m_kHeadLCard.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_kHeadLCard.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        }
        if (m_kHeadRCard == null)
        {
            m_kHeadRCard = UICardFactory.GetUIPortraitByGuid();
            m_kHeadRCard.transform.parent = m_kBtnRCard.transform;
            m_kHeadRCard.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_kHeadRCard.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        }

        if (m_nGuidL == SYSCardSystem.INVALID_GUID)
        {
            m_kObjLCardDefault.SetActive(true);
            m_kHeadLCard.gameObject.SetActive(false);
            m_kLabLCardDesc.text = ConstString.UI_SmritiNotice01;
            m_kLabLCardNotice.text = ConstString.UI_SmritiNotice03;
        }
        else
        {
            m_kObjLCardDefault.SetActive(false);
            m_kHeadLCard.SetGuid(m_nGuidL);
            // The left card object is resolved here and then read by the level preview and cost
            // steps further down.
            m_kCardL = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuidL);

            m_kLabLCardDesc.text = string.Format(ConstString.UI_SmritiNotice05, m_kCardL.Name(), m_kCardL.GetJueXingLevel());
            m_kLabLCardNotice.text = ConstString.UI_SmritiNotice03;
        }

        if (m_nGuidR == SYSCardSystem.INVALID_GUID)
        {
            m_kObjRCardDefault.SetActive(true);
            m_kHeadRCard.gameObject.SetActive(false);
            m_kLabRCardDesc.text = ConstString.UI_SmritiNotice02;
            m_kLabRCardNotice.text = ConstString.UI_SmritiNotice04;
        }
        else
        {
            m_kObjRCardDefault.SetActive(false);
            m_kHeadRCard.SetGuid(m_nGuidR);
            m_kCardR = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuidR);
            
            m_kLabRCardDesc.text = string.Format(ConstString.UI_SmritiNotice05, m_kCardR.Name(), m_kCardR.GetJueXingLevel());
            m_kLabRCardNotice.text = ConstString.UI_SmritiNotice04;
        }

        if (m_nGuidL != SYSCardSystem.INVALID_GUID && m_nGuidR != SYSCardSystem.INVALID_GUID)
        {
            // Before takes the higher of the two levels and After the lower; for example with left
            // 3 and right 1, Before is 3 and After is 1, so the left label gets (3, 1) and the
            // right label gets (1, 3).
            int nJueXingLevelBefore = m_kCardL.GetJueXingLevel() <= m_kCardR.GetJueXingLevel() ? m_kCardR.GetJueXingLevel() : m_kCardL.GetJueXingLevel();
            int nJueXingLevelAfter = m_kCardL.GetJueXingLevel() >= m_kCardR.GetJueXingLevel() ? m_kCardR.GetJueXingLevel() : m_kCardL.GetJueXingLevel();
            m_kLabLCardNotice.text = string.Format(ConstString.UI_SmritiNotice06, m_kCardL.GetJueXingLevel(), nJueXingLevelAfter);
            m_kLabRCardNotice.text = string.Format(ConstString.UI_SmritiNotice06, m_kCardR.GetJueXingLevel(), nJueXingLevelBefore);
        }
        //需求信息
        if (m_nGuidL != SYSCardSystem.INVALID_GUID && m_nGuidR != SYSCardSystem.INVALID_GUID)
        {
            int nDiamond = 0;
            // The base diamond figure comes from the right card alone, with a count of 1 and the
            // awakening-change type; GetSmritiReelDiamond then splits it into the reel and diamond
            // amounts kept in the fields.
            SYSCardSystem.GetSmritiNeedDiamond(m_kCardR, 1, out nDiamond, ECardSmritiType.CST_JUEXING_CHANGE);

            Singleton<SYSCardSystem>.Instance().GetSmritiReelDiamond(nDiamond, out m_nNeedSmriti, out m_nNeedDiamond);
            m_kLabNeedSimriti.text = SYSInfoSystem.Instance().GetNeedResourceNumStringFromat(m_nNeedSmriti, ERewardType.RT_SmritiReel);
            m_kLabNeedDiamond.text = SYSInfoSystem.Instance().GetNeedResourceNumStringFromat(m_nNeedDiamond, ERewardType.RT_Money);
        }
        else
        {
            // With a slot empty both costs are reset to zero and the labels show the zero amounts.
            m_nNeedSmriti = 0;
            m_nNeedDiamond = 0;
            m_kLabNeedSimriti.text = SYSInfoSystem.Instance().GetNeedResourceNumStringFromat(m_nNeedSmriti, ERewardType.RT_SmritiReel);
            m_kLabNeedDiamond.text = SYSInfoSystem.Instance().GetNeedResourceNumStringFromat(m_nNeedDiamond, ERewardType.RT_Money);
        }

        // Texture index 0 is used while either slot is empty and index 1 once both are filled;
        // this only changes the button's look, because OnConfirm repeats the checks itself.
        if (m_nGuidL == SYSCardSystem.INVALID_GUID || m_nGuidR == SYSCardSystem.INVALID_GUID)
        {
            string sprites = Singleton<UIManager>.Instance().GetButtonTex(TYPE_BUTTON.DOWN_BUTTON, 0);
            RenderUtility.LoadUITexture(m_kTexConfirm, sprites, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            SYSInfoSystem.Instance().RefreshObj(m_kTexConfirm.gameObject);
        }
        else
        {
            string sprites = Singleton<UIManager>.Instance().GetButtonTex(TYPE_BUTTON.DOWN_BUTTON, 1);
            RenderUtility.LoadUITexture(m_kTexConfirm, sprites, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            SYSInfoSystem.Instance().RefreshObj(m_kTexConfirm.gameObject);
        }

    }

    void OnConfirm(GameObject kGo)
    {
        // The right card is checked before the left one, matching the order in which the slots
        // have to be filled.
        if (m_nGuidR == SYSCardSystem.INVALID_GUID)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.Smriti_SelectInCardError);
            return;
        }

        if (m_nGuidL == SYSCardSystem.INVALID_GUID)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.Smriti_SelectOutCardError);
            return;
        }

        // CheckResource returns an empty string when the amount is available and a message
        // otherwise; reels are checked before diamonds, and the first failure stops the confirm.
        string sRet = SYSInfoSystem.Instance().CheckResource(m_nNeedSmriti, ERewardType.RT_SmritiReel);
        if (sRet != string.Empty)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(sRet);
            return;
        }

        sRet = SYSInfoSystem.Instance().CheckResource(m_nNeedDiamond, ERewardType.RT_Money);
        if (sRet != string.Empty)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(sRet);
            return;
        }

        // The transfer is sent only from the dialog's confirm event; cancel just closes the
        // dialog.
        GameObject go = Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_SmritiNotice07);
        go.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnSmritiConfirm;
        go.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnSmritiCancel;
    }

    void OnSmritiConfirm()
    {
        // The right card's guid goes first and the left card's second; completion is picked up
        // later by Update through the dirty flag, not here.
        Singleton<SYSCardSystem>.Instance().SmritiCard(m_nGuidR, m_nGuidL, (int)ECommanderDefine.CD_Player, (int)(ECardSmritiType.CST_JUEXING_CHANGE));
    }

    void OnSmritiCancel()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }

    void OnHelp(GameObject kGo)
    {
        // 觉醒转换help
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false,(int)(EHelpUIId.HUI_CardJueXingChange));
    }
}
