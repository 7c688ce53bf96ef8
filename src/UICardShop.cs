/*
 * Runs the card shop screen, which has three tabs: card lotteries, weapon lotteries and god-value
 * draws. Awake builds the price menus, the card list items and the tab buttons. Start then selects
 * the card tab through OnChangeType, and that path ends in RefreshUI. RefreshUI rebuilds the price
 * menus from the player's current resources, so each list item shows either owned items or money
 * as its cost. Update polls two dirty counters and refreshes when either one changes. The
 * five-draw path sends a lottery request, then waits frame by frame until the lottery system's
 * dirty counter moves away from the value captured in OnEnable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UICardShop : MonoBehaviour
{
    private const int LotteryTypeBtnCount = 3;

    private const int Milt_Card = 5;

    private const int Milt_Weapon = 10;

    private const int Max_WeaponItem_Count = 2;

    public GameObject m_kAnchor;

    public GameObject m_kCardPanel;

    public GameObject m_kWeaponPanel;

    public GameObject m_kGodValuePanel;

    public UIDragPanelContents m_kColliderDragContent;

    public GameObject m_kLotteryItem;

    public List<GameObject> m_kParents;

    public UIGrid m_kWeaponGrid;

    public Animator m_kBgShowAnima;

    public Animator m_kCardShowAnima;

    public GameObject m_kBtnItem;

    public UIGrid m_kGridLeft;

    public GameObject m_kBtnHelp;

    public GameObject m_kObjIcon1;

    public GameObject m_kObjIcon2;

    public GameObject m_kObjGodValue;

    public UITexture m_kTexIcon1;

    public UITexture m_kTexIcon2;

    public UILabel m_kLabNum1;

    public UILabel m_kLabNum2;

    public UILabel m_kLabGodCount;

    public GameObject m_kGodValueBtnBuyOne;

    public GameObject m_kGodValueBtnBuyFive;

    public GameObject m_kGodValueBtnPool;

    private int m_kGodValueLotteryCount;

    /// <summary>
    /// Field initializers capture the dirty counters once at construction, so the first refresh in
    /// Update happens only after one of them changes.
    /// </summary>
    private int m_nRefreshFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_CardShopRefreshFlag);

    private int m_nDirtyFlag = Singleton<SYSActivitySystem>.Instance().GetDirtyFlag();

    private ECardShopType m_eShopType = ECardShopType.EST_Card;

    private Dictionary<ECardShopType, UICardShopBtnTypeItem> m_dShopBtnTypeItems = new Dictionary<ECardShopType, UICardShopBtnTypeItem>();

    private Dictionary<ECardLotteryType, UICardShopListItem> m_dCardLotteryItems = new Dictionary<ECardLotteryType, UICardShopListItem>();

    private Dictionary<ECardLotteryCountType, UICardShopListItem> m_dWeaponLotteryItems = new Dictionary<ECardLotteryCountType, UICardShopListItem>();

    private Dictionary<ECardLotteryType, KeyValuePair<ERewardType, int>> m_dSingleLotteryPriceMenu = new Dictionary<ECardLotteryType, KeyValuePair<ERewardType, int>>();

    private Dictionary<ECardLotteryType, KeyValuePair<ERewardType, int>> m_dMultiLotteryPriceMenu = new Dictionary<ECardLotteryType, KeyValuePair<ERewardType, int>>();

    /// <summary>
    /// Snapshot compared in ShowFiveCardUI. OnEnable refreshes it, so waiting starts from the
    /// counter value at the moment the screen became visible.
    /// </summary>
    private int m_nDirty = Singleton<SYSLotteryCard>.Instance().GetDirty();

    private void Awake()
    {
        GameObject titleUI = UIManager.GetTitleUI();
        UIManager.AddChild(m_kAnchor, titleUI);
        titleUI.transform.localPosition = new Vector3(0f, 285.2761f, -31f);
        InitNewPriceMenu();
        // The card items must exist before the tab buttons, and the tab buttons must exist before
        // Start calls OnChangeType, which indexes m_dShopBtnTypeItems.
        InitCardLotteryItems();
        InitBtnTypeItems();
        UIEventListener.Get(m_kGodValueBtnBuyOne).onClick = OnGodValueBtnBuy;
        UIEventListener.Get(m_kGodValueBtnBuyFive).onClick = OnGodValueBtnBuy;
        UIEventListener.Get(m_kGodValueBtnPool).onClick = OnShowLotteryTips;
        UIEventListener.Get(m_kBtnHelp).onClick = OnHelp;
    }

    /// <summary>
    /// Chooses what one draw costs. If the player holds enough of the item resource for this
    /// lottery type, that item pays. Otherwise money pays at the CSV price. God draws always cost
    /// god value. For example, with nResCount 20 and a five-draw on CLT_RMB, a player with 5 or
    /// more silver coins pays 5 silver coins, while one with 3 pays 100 money. For CLT_Weapon a
    /// multi draw needs one gold key, or falls back to Convert.ToInt32(9f * 20) = 180 money.
    /// </summary>
    private void GetCostTypeAndCountForOneLottery(ECardLotteryType eType, bool isMultiLottery, out ERewardType eCostType, out int nCostCount)
    {
        eCostType = ERewardType.RT_None;
        nCostCount = 0;
        CSVLotteryType.Item item = CSVLotteryType.Instance().GetItem((int)eType);
        int nPrice = 0;
        ERewardType eRewardType = ERewardType.RT_None;
        int nRewardNum = 0;
        switch (eType)
        {
            case ECardLotteryType.CLT_Normal:
                nPrice = 0;
                break;
            case ECardLotteryType.CLT_RMB:
                eRewardType = ERewardType.RT_SilverCoin;
                nRewardNum = ((!isMultiLottery) ? 1 : 5);
                nPrice = ((!isMultiLottery) ? item.nResCount : (5 * item.nResCount));
                break;
            case ECardLotteryType.CLT_Wei:
            case ECardLotteryType.CLT_Shu:
            case ECardLotteryType.CLT_Wu:
            case ECardLotteryType.CLT_Qun:
                eRewardType = ERewardType.RT_GoldCoin;
                nRewardNum = ((!isMultiLottery) ? 1 : 5);
                nPrice = ((!isMultiLottery) ? item.nResCount : (5 * item.nResCount));
                break;
            case ECardLotteryType.CLT_Weapon:
                if (isMultiLottery)
                {
                    eRewardType = ERewardType.RT_GoldKey;
                }
                else
                {
                    eRewardType = ERewardType.RT_SilverKey;
                }
                nRewardNum = 1;
                nPrice = ((!isMultiLottery) ? item.nResCount : Convert.ToInt32(9f * item.nResCount));
                break;
            case ECardLotteryType.CLT_GOD:
                // The god case writes the outputs directly and leaves eRewardType unset. The stock
                // check below is therefore skipped, and the non-None eCostType keeps these values
                // instead of falling back to money.
                eCostType = ERewardType.RT_GodValue;
                nCostCount = ((!isMultiLottery) ? item.nResCount : (5 * item.nResCount));
                break;
        }
        bool costItemEnough = false;
        // Only a non-zero reward type is compared with the player's stock, so CLT_Normal and
        // CLT_GOD never take the item branch.
        if (eRewardType != 0)
        {
            costItemEnough = SYSInfoSystem.Instance().GetResourceNum(eRewardType) >= nRewardNum;
        }
        if (costItemEnough)
        {
            eCostType = eRewardType;
            nCostCount = nRewardNum;
        }
        else if (eCostType == ERewardType.RT_None)
        {
            eCostType = ERewardType.RT_Money;
            nCostCount = nPrice;
        }
    }

    /// <summary>
    /// Rebuilds the single-draw and multi-draw cost tables for every lottery type of shop types 1
    /// to 3. RefreshUI calls it each time, so the costs follow the player's current stock. If any
    /// type has no CSV row, the method returns right away, and that type and all later ones keep no
    /// entry in either table.
    /// </summary>
    private void InitNewPriceMenu()
    {
        m_dSingleLotteryPriceMenu.Clear();
        m_dMultiLotteryPriceMenu.Clear();
        for (int i = 1; i <= 3; i++)
        {
            List<ECardLotteryType> cardLotteryTypes = Singleton<SYSLotteryCard>.Instance().GetCardLotteryTypes((ECardShopType)i);
            foreach (ECardLotteryType item in cardLotteryTypes)
            {
                CSVLotteryType.Item item2 = CSVLotteryType.Instance().GetItem((int)item);
                if (item2 == null)
                {
                    return;
                }
                ERewardType eRewardType = ERewardType.RT_None;
                int nRewardNum = 0;
                GetCostTypeAndCountForOneLottery(item, false, out eRewardType, out nRewardNum);
                m_dSingleLotteryPriceMenu[item] = new KeyValuePair<ERewardType, int>(eRewardType, nRewardNum);
                eRewardType = ERewardType.RT_None;
                nRewardNum = 0;
                GetCostTypeAndCountForOneLottery(item, true, out eRewardType, out nRewardNum);
                m_dMultiLotteryPriceMenu[item] = new KeyValuePair<ERewardType, int>(eRewardType, nRewardNum);
            }
        }
    }

    /// <summary>
    /// Returns at most two entries: the single-draw cost first, then the multi-draw cost. A type
    /// absent from the tables gives an empty list.
    /// </summary>
    private List<KeyValuePair<ERewardType, int>> GetLotteryItemPriceMenu(ECardLotteryType eLotteryType)
    {
        List<KeyValuePair<ERewardType, int>> list = new List<KeyValuePair<ERewardType, int>>();
        if (m_dSingleLotteryPriceMenu.ContainsKey(eLotteryType))
        {
            list.Add(m_dSingleLotteryPriceMenu[eLotteryType]);
        }
        if (m_dMultiLotteryPriceMenu.ContainsKey(eLotteryType))
        {
            list.Add(m_dMultiLotteryPriceMenu[eLotteryType]);
        }
        return list;
    }

    /// <summary>
    /// Creates one tab button per shop type and reuses buttons that already exist. The weapon tab
    /// is skipped until PlayerData reports level 4 opened. A skipped type has no dictionary entry,
    /// so OnChangeType must never be called with it.
    /// </summary>
    private void InitBtnTypeItems()
    {
        m_kBtnItem.SetActive(false);
        for (int i = 1; i <= 3; i++)
        {
            ECardShopType eCardShopType = (ECardShopType)i;
            // Setting repositionNow tells the NGUI grid to lay out the new children on its next
            // update.
            bool flag = eCardShopType == ECardShopType.EST_Weapon && !PlayerData.Instance().GetLevelOpened(4);
            if (!flag)
            {
                if (!m_dShopBtnTypeItems.ContainsKey(eCardShopType))
                {
                    GameObject gameObject = NGUITools.AddChild(m_kGridLeft.gameObject, m_kBtnItem);
                    m_dShopBtnTypeItems.Add(eCardShopType, gameObject.GetComponent<UICardShopBtnTypeItem>());
                }
                m_dShopBtnTypeItems[eCardShopType].SetItemData(eCardShopType);
            }
        }
        m_kGridLeft.repositionNow = true;
    }

    /// <summary>
    /// The i-th card lottery type is parented under m_kParents[i], so m_kParents needs at least as
    /// many entries as there are card lottery types.
    /// </summary>
    private void InitCardLotteryItems()
    {
        m_kLotteryItem.SetActive(false);
        List<ECardLotteryType> cardLotteryTypes = Singleton<SYSLotteryCard>.Instance().GetCardLotteryTypes(ECardShopType.EST_Card);
        for (int i = 0; i < cardLotteryTypes.Count; i++)
        {
            ECardLotteryType key = cardLotteryTypes[i];
            if (!m_dCardLotteryItems.ContainsKey(key))
            {
                GameObject gameObject = NGUITools.AddChild(m_kParents[i], m_kLotteryItem);
                // Each item's drag is forwarded to the card panel, so dragging over an item
                // scrolls the list.
                gameObject.GetComponent<UIDragPanelContents>().draggablePanel = m_kCardPanel.GetComponent<UIDraggablePanel>();
                m_dCardLotteryItems.Add(key, gameObject.GetComponent<UICardShopListItem>());
            }
            m_dCardLotteryItems[key].SetInitData(key, ECardLotteryCountType.CLCT_None);
        }
    }

    /// <summary>
    /// Builds exactly two weapon items: index 0 becomes the single draw (CLCT_Once) and index 1 the
    /// CLCT_Tenth draw, both for CLT_Weapon. RefreshUI calls this lazily, the first time the weapon
    /// tab is shown while the dictionary is empty.
    /// </summary>
    private void InitWeaponLotteryItems()
    {
        m_kLotteryItem.SetActive(false);
        for (int i = 0; i < Max_WeaponItem_Count; i++)
        {
            GameObject gameObject = NGUITools.AddChild(m_kWeaponGrid.gameObject, m_kLotteryItem);
            gameObject.GetComponent<UIDragPanelContents>().draggablePanel = m_kWeaponPanel.GetComponent<UIDraggablePanel>();
            ECardLotteryCountType key = ECardLotteryCountType.CLCT_None;
            if (i == 0)
            {
                key = ECardLotteryCountType.CLCT_Once;
            }
            else
            {
                key = ECardLotteryCountType.CLCT_Tenth;
            }
            if (!m_dWeaponLotteryItems.ContainsKey(key))
            {
                m_dWeaponLotteryItems.Add(key, gameObject.GetComponent<UICardShopListItem>());
            }
            m_dWeaponLotteryItems[key].SetInitData(ECardLotteryType.CLT_Weapon, key);
        }
        m_kWeaponGrid.repositionNow = true;
    }

    private void Start()
    {
        OnChangeType(ECardShopType.EST_Card);
    }

    /// <summary>
    /// Compares the live counters with the stored ones each frame. The stored values are updated
    /// after RefreshUI, so one change triggers exactly one refresh.
    /// </summary>
    private void Update()
    {
        int dataDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_CardShopRefreshFlag);
        int dirtyFlag = Singleton<SYSActivitySystem>.Instance().GetDirtyFlag();
        if (dataDirtyFlag != m_nRefreshFlag || dirtyFlag != m_nDirtyFlag)
        {
            RefreshUI();
            m_nRefreshFlag = dataDirtyFlag;
            m_nDirtyFlag = dirtyFlag;
        }
    }

    private void OnEnable()
    {
        m_nDirty = Singleton<SYSLotteryCard>.Instance().GetDirty();
    }

    private void OnDisable()
    {
        StopAnimator();
    }

    private void StopAnimator()
    {
        m_kBgShowAnima.enabled = false;
        m_kCardShowAnima.enabled = false;
    }

    /// <summary>
    /// Deselects the previous tab before storing the new type, then shows only the matching panel.
    /// For the god-value tab, the shared collider keeps whichever drag panel it had before.
    /// </summary>
    public void OnChangeType(ECardShopType eShopType)
    {
        m_dShopBtnTypeItems[m_eShopType].SelectBtn(false);
        m_eShopType = eShopType;
        m_dShopBtnTypeItems[m_eShopType].SelectBtn(true);
        m_kCardPanel.SetActive(m_eShopType == ECardShopType.EST_Card);
        m_kWeaponPanel.SetActive(m_eShopType == ECardShopType.EST_Weapon);
        m_kGodValuePanel.SetActive(m_eShopType == ECardShopType.EST_GodValue);
        if (m_eShopType == ECardShopType.EST_Card)
        {
            m_kColliderDragContent.draggablePanel = m_kCardPanel.GetComponent<UIDraggablePanel>();
        }
        else if (m_eShopType == ECardShopType.EST_Weapon)
        {
            m_kColliderDragContent.draggablePanel = m_kWeaponPanel.GetComponent<UIDraggablePanel>();
        }
        RefreshUI();
    }

    private void OnTitleReturn()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_CARD_SHOP);
    }

    /// <summary>
    /// Animators are stopped only when leaving the card tab. The price tables are rebuilt before
    /// any list item reads them. The two currency slots default to silver and gold coin, and the
    /// weapon tab switches them to silver and gold keys.
    /// </summary>
    private void RefreshUI()
    {
        if (m_eShopType != ECardShopType.EST_Card)
        {
            StopAnimator();
        }
        RefreshLeftTabs();
        InitNewPriceMenu();
        ERewardType eRewardType = ERewardType.RT_SilverCoin;
        ERewardType eRewardType2 = ERewardType.RT_GoldCoin;
        switch (m_eShopType)
        {
            case ECardShopType.EST_Card:
                eRewardType = ERewardType.RT_SilverCoin;
                eRewardType2 = ERewardType.RT_GoldCoin;
                {
                    foreach (KeyValuePair<ECardLotteryType, UICardShopListItem> dCardLotteryItem in m_dCardLotteryItems)
                    {
                        dCardLotteryItem.Value.UpdateParam(GetLotteryItemPriceMenu(dCardLotteryItem.Key));
                    }
                    break;
                }
            case ECardShopType.EST_Weapon:
                {
                    eRewardType = ERewardType.RT_SilverKey;
                    eRewardType2 = ERewardType.RT_GoldKey;
                    if (m_dWeaponLotteryItems.Count == 0)
                    {
                        InitWeaponLotteryItems();
                    }
                    foreach (UICardShopListItem value in m_dWeaponLotteryItems.Values)
                    {
                        value.UpdateParam(GetLotteryItemPriceMenu(ECardLotteryType.CLT_Weapon));
                    }
                    break;
                }
        }
        m_kObjIcon1.SetActive(false);
        m_kObjIcon2.SetActive(false);
        m_kObjGodValue.SetActive(false);
        if (m_eShopType == ECardShopType.EST_GodValue)
        {
            m_kObjGodValue.SetActive(true);
            CSVLotteryType.Item item = CSVLotteryType.Instance().GetItem(3);
            // Integer division gives the number of whole draws available. For example, a god value
            // of 250 with nResCount 100 shows 2.
            m_kGodValueLotteryCount = SYSInfoSystem.Instance().GetResourceNum(ERewardType.RT_GodValue) / item.nResCount;
            m_kLabGodCount.text = String.Format(ConstString.CardLotteryGodValue, m_kGodValueLotteryCount);
        }
        else
        {
            m_kObjIcon1.SetActive(true);
            m_kObjIcon2.SetActive(true);
            RenderUtility.LoadUITexture(m_kTexIcon1, SYSInfoSystem.Instance().GetResourceTextureName(eRewardType), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            RenderUtility.LoadUITexture(m_kTexIcon2, SYSInfoSystem.Instance().GetResourceTextureName(eRewardType2), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            m_kLabNum1.text = SYSInfoSystem.Instance().GetResourceNum(eRewardType).ToString();
            m_kLabNum2.text = SYSInfoSystem.Instance().GetResourceNum(eRewardType2).ToString();
        }
    }

    private void RefreshLeftTabs()
    {
        foreach (UICardShopBtnTypeItem value in m_dShopBtnTypeItems.Values)
        {
            value.RefreshUI();
        }
    }

    private void OnHelp(GameObject go)
    {
        GameObject gameObject = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 3);
        gameObject.transform.localPosition += new Vector3(0f, 0f, -0.5f);
    }

    /// <summary>
    /// Both buy buttons share this handler and are told apart by the clicked object. The single
    /// draw opens the lottery screen directly. The five draw goes through OnConfirm and waits for
    /// the server reply.
    /// </summary>
    private void OnGodValueBtnBuy(GameObject kGo)
    {
        MessageHelper.Broadcast(MessageName.MN_LotteryTypeChange, 3);
        if (kGo == m_kGodValueBtnBuyOne)
        {
            if (!Singleton<SYSLotteryCard>.Instance().CheckCard(true))
            {
                return;
            }
            // The single draw is refused with a notice when GetGodLotteryValue is below 100.
            if (SYSInfoSystem.Instance().GetGodLotteryValue() < 100)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.GodLuckysOut);
                return;
            }
            MessageHelper.Broadcast(MessageName.MN_LotteryTimesChange, 1);
            Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_LOTTERY_CARD);
        }
        else if (kGo == m_kGodValueBtnBuyFive)
        {
            if (!Singleton<SYSLotteryCard>.Instance().CheckCard(false))
            {
                return;
            }
            OnConfirm();
        }
    }

    public void OnConfirm()
    {
        StartCoroutine(ShowFiveCardUI());
    }

    /// <summary>
    /// Announces five draws, sends the request, and yields one frame at a time until
    /// SYSLotteryCard's dirty counter differs from m_nDirty. If the request fails, the coroutine
    /// ends without opening the result screen.
    /// </summary>
    private System.Collections.IEnumerator ShowFiveCardUI()
    {
        MessageHelper.Broadcast(MessageName.MN_LotteryTimesChange, 5);
        if (!BuyOne())
        {
            yield break;
        }
        while (m_nDirty == Singleton<SYSLotteryCard>.Instance().GetDirty())
        {
            yield return null;
        }
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_FiveCards);
    }

    /// <summary>
    /// A null error string from FireSendLotteryRequest means the request went out. Any other string
    /// is shown to the player as a notice and reported as failure.
    /// </summary>
    private bool BuyOne()
    {
        string errorInfo = MessageDispatcher.Instance().FireSendLotteryRequest();
        if (errorInfo != null)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(errorInfo);
            return false;
        }
        return true;
    }

    private void OnShowLotteryTips(GameObject go)
    {
        // Does nothing when the SDK language is Japanese.
        RegionLanguage language = Singleton<SdkInterface>.Instance().Data.Language;
        if (language == RegionLanguage.Japanese)
        {
            return;
        }
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_CardPhoto, 2, 3);
    }
}
