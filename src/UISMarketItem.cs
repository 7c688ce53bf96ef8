/*
 * Renders one goods slot in the market list and handles buying it. The drag panel supplies a
 * MarketItemData, and RefreshData copies it into fields, builds either a card portrait or a
 * resource icon, fills the name and tip, and in normal view shows the discounted price, while in
 * catalogue view it shows the nNeedZhanli requirement instead. A click in normal view checks the
 * bought flag and canBuyItem, then asks for confirmation before calling SYSSMarket.BuyItem with
 * the market id and slot position. A long press shows the tip only while it is held. The price
 * fields written by SetPrice are what canBuyItem later compares against the player's resources.
 */
using UnityEngine;
using sanguoprotocol;

public class UISMarketItem : UIDragBaseItem
{
    public UILabel m_kItemCount;                        // 商品数量
    public UITexture m_kPriceIcon;                      // 商品价格图标
    public UILabel m_kPriceCount;                       // 商品价格数量
    public GameObject m_kNeedZhanli;
    public UILabel m_kNeedZhanliTitle;                  // 战力标题
    public UILabel m_kNeedZhanliValue;                  // 战力数量
    public UILabel m_kName;                             // 名字

    private UIResIcon m_resIcon;                        // 资源图标

    private UIPortraitById m_Portrait;                   // 角色

    /// <summary>
    /// The three price fields are written only by SetPrice, so they hold the last normal-view
    /// price, already discounted.
    /// </summary>
    public int m_iPriceClass;                           // 价格类型
    public int m_iPriceType;                            // 价格类型
    public int m_iPriceCount;                           // 价格数量
    /// <summary>
    /// Slot index from MarketItemData.iPos, sent to BuyItem to identify which slot is bought.
    /// </summary>
    public int m_iPosition;                             // 位置
    public int m_iBuyCount;                             // 购买数量
    /// <summary>
    /// Holds MarketItemData.iMarketID, the market's CSVSMarket row id, not a goods id; BuyItem
    /// receives it as the market id.
    /// </summary>
    public int m_iSMarketID;                            // 商品ID
    public int m_iItemCsvID;                            // 商品配表ID

    public UICenterItem kCenter;                        // 所有的商品显示
	public GameObject m_kTips;							// tips
	public UILabel m_kTipsName;							// 提示名称
	public UILabel m_kTipsContent;						// 提示内容
	public GameObject m_kSprBg1;						// 背景框
    public GameObject m_kSprBg2;                        // 背景框
    public UITexture m_kTipsIcon;                       // tips的图标
    public UITexture m_kTipsBorder;

    /// <summary>
    /// Time of the last long-press release; clicks within a whole second of it are ignored.
    /// </summary>
    float m_PressDate;           // 鼠标按下时间

    /// <summary>
    /// Set by the first SetTips call so the background scales captured then serve as the base
    /// height for every later rebind.
    /// </summary>
    private bool m_bBgScaleSaved;
    private Vector3 m_kBg1Scale;
    private Vector3 m_kBg2Scale;

    /// <summary>
    /// Normal view allows buying and shows prices; the show-list view is read-only and shows
    /// nNeedZhanli instead.
    /// </summary>
    public enum EPanelType
    {
        EPT_NORMAL,     //正常
        EPT_SHOW_LIST,    //展示列表
    }

    private EPanelType m_panelType;

    /// <summary>
    /// Per-slot data built by UISMarket.RefreshUI and delivered through the drag panel; a nonzero
    /// iBuyCount marks the slot as already bought.
    /// </summary>
    public class MarketItemData
    {
        public EPanelType panelType;
        public int iMarketID;
        public int iPos;
        public int iCsvID;
        public int iBuyCount;
        public double fDiscount;
    }

    // Use this for initialization
    public void Awake()
    {
        // Starting the press time at Awake also blocks clicks during the first second after the
        // item is created.
        m_PressDate = Time.time;
        m_kTips.SetActive(false);
        UIEventListener.Get(gameObject).onClick += OnItemClick;
        UIEventListener.Get(gameObject).onLongPress += OnItemLongPress;
    }

    /// <summary>
    /// Returns null when the item may be bought, otherwise the notice text to show. For item class
    /// 1 it blocks once the card count reaches MAX_CARD_COUNT minus 50; with a limit of 300 that is
    /// 250 cards. Class 31 blocks at 100 entries in the SYSMagicWeapon list. It then compares the
    /// stored price with the player's amount of that resource.
    /// </summary>
    string canBuyItem(UISMarketItem item)
    {
        if ((null == item))
        {
            return "Invalid item";
        }
        var uiMarketItem = item;
        CSVSMarketItem.Item kMarketItem = CSVSMarketItem.Instance().GetItem(uiMarketItem.m_iItemCsvID);
        if (null == kMarketItem)
        {
            return "Invalid item";
        }
        if(1 == kMarketItem.nItemClass && SYSCardSystem.Instance().GetAllCardGuid().Count >= SYSCardSystem.MAX_CARD_COUNT - 50)
        {
            return ConstString.CardCopiesFull;
        }
        if (31 == kMarketItem.nItemClass && SYSMagicWeapon.Instance().GetMagicWeaponList().Count >= 100)
        {
            return string.Format(ConstString.WeaponFull, 100);
        }
        int current = SYSInfoSystem.Instance().GetResourceNum((ERewardType)uiMarketItem.m_iPriceClass, (int)uiMarketItem.m_iPriceType);
        if (uiMarketItem.m_iPriceCount > current)
        {
            return SYSInfoSystem.Instance().GetResourceName((ERewardType)uiMarketItem.m_iPriceClass, uiMarketItem.m_iPriceType, 0) + ConstString.UI_NOT_ENOUGH + "!";
        }
        return null;
    }

    void OnItemLongPress(GameObject go, bool bPress)
    {
        // Only the release stamps the time, so the click that follows the end of a long press
        // falls inside the one-second window and is dropped.
        if(false == bPress)
        {
            m_PressDate = Time.time;
        }

        UISMarketItem kDragItem = go.GetComponent<UISMarketItem>();
        if(null == kDragItem)
        {
            return;
        }

        // The tip shown belongs to the pressed object, which may be a different instance from the
        // one that registered the handler.
        GameObject tips = kDragItem.GetTips();
        tips.SetActive(bPress);
    }

    void OnItemClick(GameObject kGo)
    {
        // Truncating to int means any gap under one second counts as zero; a release at 10.3 and a
        // click at 10.9 give 0 and are ignored, while a click at 11.4 gives 1 and proceeds.
        if ((int)(Time.time - m_PressDate) <= 0)
        {
            return;
        }

        if(UISMarketItem.EPanelType.EPT_NORMAL != m_panelType)
        {
            return;
        }

        UISMarketItem item = kGo.gameObject.GetComponent<UISMarketItem>();

        // A slot already bought is refused before any resource checks.
        if(item.m_iBuyCount > 0)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.BoughtAlready);
            return;
        }

        string message = canBuyItem(item);
        if (null != message)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(message);
            return;
        }

        CSVSMarketItem.Item csvMarketItem = CSVSMarketItem.Instance().GetItem(item.m_iItemCsvID);
        message = string.Format(ConstString.UI_Smarket_Buy_Confirm,
                                                SYSInfoSystem.Instance().GetResourceName((ERewardType)csvMarketItem.nItemClass,
                                                                        SYSInfoSystem.Instance().FillResData(csvMarketItem.nItemType).nType, 0) +
                                    "x" + csvMarketItem.nItemCount.ToString());
        GameObject msgBox = Singleton<UIManager>.Instance().ShowConfirmAskUI(message);
        msgBox.transform.localPosition += new Vector3(0, 0, -1);
        // The buy request goes out only on confirmation; the item's greyed state changes after the
        // market data is refreshed and the list rebound.
        msgBox.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += () =>
        {
            SYSSMarket.Instance().BuyItem(item.m_iSMarketID, item.m_iPosition);
            return;
        };

    }

    /// <summary>
    /// Called when the drag panel assigns data to this item, which can happen repeatedly on the
    /// same instance as the list scrolls or is rebuilt. Fields are copied first so click handling
    /// uses the new slot even if the CSV row is missing and drawing stops early.
    /// </summary>
    protected override void RefreshData()
    {
        var info = this.Data as UISMarketItem.MarketItemData;

        double fDiscount = info.fDiscount;
        m_panelType = info.panelType;
        m_iPosition = info.iPos;
        m_iItemCsvID = info.iCsvID;
        m_iBuyCount = info.iBuyCount;
        m_iSMarketID = info.iMarketID;

        CSVSMarketItem.Item csvItemMarket = CSVSMarketItem.Instance().GetItem(m_iItemCsvID);
        if(null == csvItemMarket)
        {
            return;
        }

        // Portraits are not reused; any previous one is destroyed on every rebind, including when
        // the new item is not a card.
        if (null != m_Portrait)
        {
            Destroy(m_Portrait.gameObject);
        }
        
        // Class 1 items use a card portrait positioned above the centre; the shared resource icon
        // is hidden instead of destroyed so it can be reused.
        if(1 == csvItemMarket.nItemClass)
        {
            if(null != m_resIcon)
            {
                m_resIcon.gameObject.SetActive(false);
            }
            m_Portrait = UICardFactory.GetUIPortraitById();
            m_Portrait.gameObject.transform.parent = this.gameObject.transform;
            m_Portrait.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_Portrait.gameObject.transform.localPosition = new Vector3(0.0f, 14.0f, -2.0f);
            m_Portrait.SetId(SYSInfoSystem.Instance().FillResData(csvItemMarket.nItemType).nType);           
            m_Portrait.gameObject.SetActive(true);
            SetTips(csvItemMarket);

            UIPortrait portrait = m_Portrait.GetComponent<UIPortrait>();

            // Without a UIPortrait component the name, count and price below are not updated for
            // this rebind.
            if (!portrait)
                return;

            // Bought slots are dimmed to half brightness only in normal view; catalogue view
            // always shows full colour.
            if(m_iBuyCount > 0 && UISMarketItem.EPanelType.EPT_NORMAL == m_panelType)
            {
                portrait.m_kPortrait.GetComponent<UITexture>().color = new Color(0.5f, 0.5f, 0.5f);     // 头像
                portrait.m_kOutline.GetComponent<UITexture>().color = new Color(0.5f, 0.5f, 0.5f);      // 背景框发暗
            }
            else
            {
                portrait.m_kPortrait.GetComponent<UITexture>().color = Color.white;     // 头像
                portrait.m_kOutline.GetComponent<UITexture>().color = Color.white;
            }


        }
        else
        {
            // The resource icon is created once per item and reused across rebinds, only
            // reconfigured through SetRes.
            if(null == m_resIcon)
            {
                m_resIcon = SYSInfoSystem.Instance().GetResIcon();
                UIManager.AddChild(gameObject,m_resIcon.gameObject);
                m_resIcon.transform.localPosition = new Vector3(0, 12, 0);
            }
            m_resIcon.gameObject.SetActive(true);
            m_resIcon.SetRes(csvItemMarket.nItemClass,
                SYSInfoSystem.Instance().FillResData(csvItemMarket.nItemType).nType, 0, 0);
            SetTips(csvItemMarket);

            if (m_iBuyCount > 0 && UISMarketItem.EPanelType.EPT_NORMAL == m_panelType)
            {
                m_resIcon.SetEnable(false);
            }
            else
            {
                m_resIcon.SetEnable(true);
            }
        }

        m_kName.text = SYSInfoSystem.Instance().GetResourceName((ERewardType)csvItemMarket.nItemClass,
            SYSInfoSystem.Instance().FillResData(csvItemMarket.nItemType).nType, 
            SYSInfoSystem.Instance().FillResData(csvItemMarket.nItemType).nParam1);

        if (UISMarketItem.EPanelType.EPT_NORMAL == m_panelType)
        {
            m_kItemCount.gameObject.SetActive(true);
            m_kItemCount.text = "x" + csvItemMarket.nItemCount.ToString();

            // The count label sits at x 20 beside a card portrait and at x 38 beside a resource
            // icon, keeping its current y and z.
            if (1 == csvItemMarket.nItemClass)
            {
                m_kItemCount.gameObject.transform.localPosition = new Vector3(20.0f, m_kItemCount.gameObject.transform.localPosition.y, m_kItemCount.gameObject.transform.localPosition.z);
            }
            else
            {
                m_kItemCount.gameObject.transform.localPosition = new Vector3(38.0f, m_kItemCount.gameObject.transform.localPosition.y, m_kItemCount.gameObject.transform.localPosition.z);
            }
            // The discount multiplies the base price and the result is truncated toward zero: a
            // price of 101 at 0.75 becomes 75.
            SetPrice(csvItemMarket.nPriceClass, csvItemMarket.nPriceType, (int)(((double)csvItemMarket.nPriceCount) * fDiscount));
        }
        else
        {
            // The count label is hidden in catalogue view and shown again by a normal-view rebind.
            m_kItemCount.gameObject.SetActive(false);
            SetNeedZhanli(csvItemMarket);

        }
    }

    /// <summary>
    /// Shows the price with the resource's texture when one exists, otherwise as the resource name
    /// followed by the amount. It stores class, type and amount for canBuyItem, and hides the
    /// requirement block because price and requirement are never shown together.
    /// </summary>
    void SetPrice(int moneyClass, int moneyType, int moneyValue)
    {
        m_iPriceClass = moneyClass;
        m_iPriceType = moneyType;
        m_iPriceCount = moneyValue;
        string path = SYSInfoSystem.Instance().GetResourceTextureName((ERewardType)moneyClass, 0, moneyType, 0);
        if (path != null)
        {
            m_kPriceIcon.gameObject.SetActive(true);
            RenderUtility.LoadUITexture(m_kPriceIcon, path, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            m_kPriceCount.text = "[fed655]" + moneyValue.ToString();
        }
        else
        {
            m_kPriceIcon.gameObject.SetActive(false);
            m_kPriceCount.text = SYSInfoSystem.Instance().GetResourceName((ERewardType)moneyClass, moneyType, 0) + ": [fed655]" + moneyValue.ToString();
        }
        m_kPriceCount.gameObject.SetActive(true);
        m_kNeedZhanli.gameObject.SetActive(false);
    }

    void SetNeedZhanli(CSVSMarketItem.Item csvItem)
    {
        // Reserved value 0 of PlayerData is compared with the row's requirement; a lower value
        // colours both labels red.
        int nZhanli = PlayerData.Instance().GetReservedInt32Value(0);//zhanli
        Color desColor = (nZhanli < csvItem.nNeedZhanli) ? Color.red : Color.white;
        m_kNeedZhanliTitle.color = desColor;
        m_kNeedZhanliValue.color = desColor;
        m_kNeedZhanliTitle.text = ConstString.UI_Need_zhanli;
        m_kNeedZhanliValue.text = csvItem.nNeedZhanli.ToString();
        m_kPriceIcon.gameObject.SetActive(false);
        m_kPriceCount.gameObject.SetActive(false);
        // The price is hidden and the requirement block appears only when the requirement is above
        // zero, so rows with no requirement show neither.
        m_kNeedZhanli.gameObject.SetActive(csvItem.nNeedZhanli > 0);
    }
    /// <summary>
    /// Fills the long-press tip with the resource name, the row's description, its icon and border,
    /// and stretches the tip backgrounds for long descriptions. A null row leaves the tip
    /// unchanged.
    /// </summary>
    public void SetTips(CSVSMarketItem.Item kItem)
    {
        if (null == kItem)
            return;

        ERewardType eType = (ERewardType)kItem.nItemClass;
        int nResType = SYSInfoSystem.Instance().FillResData(kItem.nItemType).nType;
        // 物品名称
        string name = SYSInfoSystem.Instance().GetResourceName(eType, nResType, 0);
        // 物品描述
        string content = kItem.strDesc;
        m_kTipsName.text = name;
        m_kTipsContent.text = content;
        // Content taller than 4 lines stretches both backgrounds. Scales are first restored to
        // their original size, so each rebind starts from the same height.
        if (!m_bBgScaleSaved)
        {
            m_kBg1Scale = m_kSprBg1.transform.localScale;
            m_kBg2Scale = m_kSprBg2.transform.localScale;
            m_bBgScaleSaved = true;
        }
        m_kSprBg1.transform.localScale = m_kBg1Scale;
        m_kSprBg2.transform.localScale = m_kBg2Scale;
        float line = m_kTipsContent.relativeSize.y;
        if (line > 4)
        {
            // Each line beyond four adds the label's y scale to both backgrounds, plus 20; six
            // lines at a scale of 22 add 2 × 22 + 20 = 64.
            float offset = (m_kTipsContent.relativeSize.y - 4) * m_kTipsContent.transform.localScale.y + 20;
            m_kSprBg1.transform.localScale = new Vector3(m_kSprBg1.transform.localScale.x,
                                                            m_kSprBg1.transform.localScale.y + offset, 1);
            m_kSprBg2.transform.localScale = new Vector3(m_kSprBg2.transform.localScale.x,
                                                           m_kSprBg2.transform.localScale.y + offset, 1);
        }
        m_kTipsIcon.gameObject.SetActive(true);
        // The icon is looked up with the item's class and resource type, so it matches the name
        // above.
        string path = SYSInfoSystem.Instance().GetResourceTextureName((ERewardType)kItem.nItemClass, 0, 
                                                        SYSInfoSystem.Instance().FillResData(kItem.nItemType).nType, 0);
        RenderUtility.LoadUITexture(m_kTipsIcon, path, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);


        string borderTexture = SYSInfoSystem.Instance().GetResourceTextureBorder(eType);
        RenderUtility.LoadUITexture(m_kTipsBorder, borderTexture, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
    }
    /// <summary>
    /// Used by OnItemLongPress, on whichever item was pressed, to reach its tip object.
    /// </summary>
    public GameObject GetTips()
    {
        return m_kTips;
    }


}
