/*
 * Drives a market window: it shows the current market's goods in a drag panel along with a title,
 * a background, a remaining-resource label and up to two paid refresh buttons, and it passes
 * purchases and refreshes to SYSSMarket. Update polls two dirty counters, one from PlayerData for
 * market data and one from SYSCardSystem, and redraws when either changes, so new market data
 * reaches the screen without callbacks. RefreshUI first runs refreshMisc for the frame around the
 * list, then builds one MarketItemData per entry and hands the list to m_kDragPanel, whose items
 * draw themselves. m_panelType switches between the buyable normal view and a read-only catalogue
 * of goods types.
 */
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;

public class UISMarket : MonoBehaviour
{
    public UILabel m_kMarketTitle;                      // 标题
    private bool m_bBgLoaded = false;                   // 背景图片加载成功
    public UITexture m_kBackground;                     // 背景

    private List<GameObject> m_kUiSMarketItems = new List<GameObject>();     // 所有的商品

    public UIGrid m_kShowList;                 // 商品列表

    public GameObject m_kOpenGoodsAll;
    public GameObject m_kRefreshBtn;            //  刷新按钮
    public GameObject m_kRefreshBtn2;            //    刷新按钮2
    public GameObject m_kClostBtn;            // 关闭按钮
    private float m_kTipHOffset = 400f;                         // TIPS的偏移
    private float m_kTipVOffset = 30f;                          // TIPS的偏移
    public UILabel m_kLeftValue;                        // 剩余数量
    public UILabel m_klabPrivilege;                     // 购物车权限
    public UT_UIDragPanel m_kDragPanel;

    private UISMarketItem.EPanelType m_panelType;

    /// <summary>
    /// Snapshot of the market dirty counter taken when the component is created; Update redraws
    /// only when the live counter differs from it.
    /// </summary>
    int m_nSMarketFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_SMarket);

    /// <summary>
    /// Card-system dirty counter; a change forces the remaining-resource label to be rebuilt even
    /// for markets whose show class is 1.
    /// </summary>
    int m_nCardFlag = SYSCardSystem.Instance().GetDirtyFlag();

    float m_PressDate = 0f;           // 鼠标按下时间
    #region 帮助信息
    public GameObject m_kBtnHelp;
    #endregion

    void Update()
    {
        // The label is rebuilt every frame unless refreshResLeft's early return applies, so
        // displayed counts follow spending without an explicit event.
        if (m_nCardFlag != SYSCardSystem.Instance().GetDirtyFlag())
        {
            refreshResLeft();
            m_nCardFlag = SYSCardSystem.Instance().GetDirtyFlag();
        }
        else
        {
            refreshResLeft(false);
        }


        // refreshMisc hides the background and clears m_bBgLoaded before starting an asynchronous
        // load; the texture is shown and sized here once, on the first frame after it reports
        // loaded.
        if (false == m_bBgLoaded && m_kBackground.m_bLoaded)
        {
            m_kBackground.MakePixelPerfect();
            m_kBackground.gameObject.SetActive(true);
            m_bBgLoaded = true;
        }

        int nSMarketFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_SMarket);
        if (m_nSMarketFlag == nSMarketFlag)
        {
            return;
        }

        // The market id is re-read from SYSSMarket before redrawing, so a server-side change of
        // market replaces the id given to SetMarketID.
        m_iMarketCsvID = SYSSMarket.Instance().GetSMarketID();
        RefreshUI();

        m_nSMarketFlag = nSMarketFlag;
    }

    #region help
    //help
    void OnHelp(GameObject kGo)
    {
        // The help page index is derived from the market id: market 1 opens page 26, market 2
        // opens page 27.
        GameObject go = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 26 + m_iMarketCsvID - 1, -1);
        if (null != go)
            go.transform.localPosition += new Vector3(0.0f, 0.0f, -1.0f);
    }
    #endregion


    /// <summary>
    /// Returns the CSVSMarketItem ids to show, or an empty list when SYSSMarket has no current
    /// market. With canDuplicate true it returns the live market's slots in order, skipping ids
    /// with no row, so list index matches slot position. With false it scans the market row's
    /// nDropBag entries up to the first 0 and collects every bag item whose nEntry matches, keeping
    /// only the first item per item-class and resource-type pair.
    /// </summary>
    List<int> getItemList(bool canDuplicate)
    {
        List<int> retActivityItem = new List<int>();
        var kMarket = SYSSMarket.Instance().GetSMarket();
        if (null == kMarket)
        {
            return retActivityItem;
        }

        if (canDuplicate)
        {
            for (int i = 0; i < kMarket.m_iItemCount; ++i)
            {
                CSVSMarketItem.Item kItem = CSVSMarketItem.Instance().GetItem(kMarket.m_arrItems[i]);
                if (null == kItem)
                {
                    continue;
                }
                retActivityItem.Add(kItem.id);
            }
        }
        else
        {
            CSVSMarket.Item cityMarket = CSVSMarket.Instance().GetItem(kMarket.m_iCsvID);
            var uniqItems = new Dictionary<int, int>();
            for (int i = 0; i < cityMarket.nDropBag.Length; i++)
            {
                if (0 == cityMarket.nDropBag[i])
                {
                    break;
                }

                foreach (CSVSMarketBag.Item it in CSVSMarketBag.Instance().m_kItems.Values)
                {
                    if (it.nEntry == cityMarket.nDropBag[i])
                    {
                         CSVSMarketItem.Item kItem = CSVSMarketItem.Instance().GetItem(it.nItemID);
                         if (null == kItem)
                         {
                             continue;
                         }
                         ResData resData = SYSInfoSystem.Instance().FillResData(kItem.nItemType);


                         // The dedupe key packs class and resource type into one int; class 3 with
                         // type 42 gives 300042. Types of 100000 or more would collide with the
                         // next class.
                         int nItemClass = ((int)kItem.nItemClass) * 100000 + (int)resData.nType;
                         if (!uniqItems.ContainsKey(nItemClass))
                         {
                             uniqItems[nItemClass] = 1;
                             retActivityItem.Add(kItem.id);
                         }
                    }
                }
            }
        }
        return retActivityItem;
    }

    // 打开全部商品列表
    void OnOpenGoodsList(GameObject go)
    {
        // Catalogue view; RefreshUI will call getItemList without duplicates and items will show
        // requirements instead of prices.
        m_panelType = UISMarketItem.EPanelType.EPT_SHOW_LIST;
        RefreshUI();
    }


    // 刷新
    void OnRefresh(GameObject go)
    {
        // Both refresh buttons share this handler; the clicked button selects index 0 or 1 into
        // the row's attRefreshClass and attPriceCount arrays.
        int moneyIndex = 0;
        if (go == m_kRefreshBtn2)
        {
            moneyIndex = 1;
        }

        CSVSMarket.Item csvSMarket = CSVSMarket.Instance().GetItem(m_iMarketCsvID);
        if(null == csvSMarket)
        {
            
            return;
        }
        int moneyType = csvSMarket.attRefreshClass[moneyIndex];
        int moneyValue = csvSMarket.attPriceCount[moneyIndex];
        int currMoney = SYSInfoSystem.Instance().GetResourceNum((ERewardType)moneyType, 0);
        // Funds are checked before the dialog opens, so the confirmation only appears when the
        // player can pay.
        if(currMoney < moneyValue)
        {
            string msg = SYSInfoSystem.Instance().GetResourceName((ERewardType)moneyType, -1, 0) + ConstString.UI_NOT_ENOUGH + "!";
            SYSInfoSystem.Instance().AddUIMessageNotice(msg);
            return;
        }

        string message = string.Format(ConstString.UI_Smarket_Refresh_Confirm,
                                        SYSInfoSystem.Instance().GetResourceName((ERewardType)moneyType, -1, 0) + "x" + moneyValue.ToString());

        GameObject msgBox = Singleton<UIManager>.Instance().ShowConfirmAskUI(message);
        msgBox.transform.localPosition += new Vector3(0, 0, -1);
        // The refresh request is sent only on confirmation; the redraw comes later through
        // Update's dirty-flag check.
        msgBox.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += () =>
        {
            SYSSMarket.Instance().RefreshSMarket(csvSMarket.id, moneyIndex);
            return;
        };
    }

    void OnClose(GameObject go)
    {
        // In catalogue view the close button first returns to normal view; only a close from
        // normal view shuts the window.
        if (UISMarketItem.EPanelType.EPT_NORMAL == m_panelType)
        {
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_SMarket);
        }
        else
        {
            m_panelType = UISMarketItem.EPanelType.EPT_NORMAL;
            RefreshUI();
        }

    }

    /// <summary>
    /// Row id in CSVSMarket for the market on screen; set by SetMarketID and overwritten from
    /// SYSSMarket whenever the market dirty counter changes.
    /// </summary>
    int m_iMarketCsvID;       // 市场id

    Vector3 m_vInitPos;
    Vector4 m_vInitCenter;
    bool bIsTexLoad = false;

    /// <summary>
    /// Three x positions for the refresh buttons; when the goods-list button is visible they shift
    /// right by one slot, otherwise they take slots 0 and 1.
    /// </summary>
    float[] m_vBtnPos = new float[3]{-269.359f, -136.2927f,-3.428612f};

    // Use this for initialization
    void Awake()
    {
        // Every window starts in normal view; the handlers below are registered once for the
        // component's lifetime.
        m_panelType = UISMarketItem.EPanelType.EPT_NORMAL;
        m_PressDate = Time.time;
        UIEventListener.Get(m_kOpenGoodsAll).onClick += OnOpenGoodsList;
        UIEventListener.Get(m_kRefreshBtn).onClick += OnRefresh;
        UIEventListener.Get(m_kRefreshBtn2).onClick += OnRefresh;
        
        UIEventListener.Get(m_kClostBtn).onClick += OnClose;

        #region 帮助信息
        UIEventListener.Get(m_kBtnHelp).onClick += OnHelp;
        #endregion
    }

    /// <summary>
    /// Writes the resource name, the left text and the current amount of the row's
    /// nShowClass/nShowType resource into m_kLeftValue, with a colour markup tag before the amount.
    /// Does nothing if the market row is missing. When forceRefresh is false and nShowClass is 1 it
    /// also returns, leaving that case to the card dirty flag in Update.
    /// </summary>
    void refreshResLeft(bool forceRefresh = true)
    {
        CSVSMarket.Item csvSMarket = CSVSMarket.Instance().GetItem(m_iMarketCsvID);
        if (null == csvSMarket)
        {
            return;
        }

        if(false == forceRefresh && 1 == csvSMarket.nShowClass)
        {//当前类型不变更新
            return;
        }

        m_kLeftValue.text = SYSInfoSystem.Instance().GetResourceName((ERewardType)(csvSMarket.nShowClass), csvSMarket.nShowType, 0)
                                    + ConstString.UI_Left + ": [fed655]" +
                                    SYSInfoSystem.Instance().GetResourceNum((ERewardType)(csvSMarket.nShowClass), csvSMarket.nShowType);

    }

    // 刷新其他元素
    void refreshMisc()
    {
        CSVSMarket.Item csvSMarket = CSVSMarket.Instance().GetItem(m_iMarketCsvID);
        if (null == csvSMarket)
        {
            return;
        }
        m_kMarketTitle.text = csvSMarket.strName;
        refreshResLeft();
        if (!bIsTexLoad)
        {
            var kMarket = SYSSMarket.Instance().GetSMarket();
            if(null!=kMarket)
            {
                string path = csvSMarket.strBackground;
                // While the market's activity is open its activity image replaces the normal
                // background.
                if (kMarket.m_bActivityOpen)
                {
                    path = csvSMarket.strActivityIcon;
                }

                m_kBackground.gameObject.SetActive(false);
                m_bBgLoaded = false;
                // A null or empty path leaves the background hidden, since Update only reveals it
                // after a load completes.
                if (null != path && path.Length > 0)
                {
                    RenderUtility.LoadUITexture(m_kBackground, path, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                }
            }
        }

        // The goods-list button needs both normal view and a nonzero nShowItemList in the row.
        m_kOpenGoodsAll.gameObject.SetActive(UISMarketItem.EPanelType.EPT_NORMAL == m_panelType && 0 != csvSMarket.nShowItemList);
        if(m_kOpenGoodsAll.gameObject.activeSelf)
        {
            m_kOpenGoodsAll.gameObject.GetComponentInChildren<UILabel>().text = ConstString.UI_GOODS_LIST;

            m_kRefreshBtn.gameObject.transform.localPosition = new Vector3(m_vBtnPos[1], -226.7781f, 0f);
            m_kRefreshBtn2.gameObject.transform.localPosition = new Vector3(m_vBtnPos[2], -226.7781f, 0f);
        }
        else
        {
            m_kRefreshBtn.gameObject.transform.localPosition = new Vector3(m_vBtnPos[0], -226.7781f, 0f);
            m_kRefreshBtn2.gameObject.transform.localPosition = new Vector3(m_vBtnPos[1], -226.7781f, 0f);
        }
       

        if (UISMarketItem.EPanelType.EPT_NORMAL == m_panelType)
        {
            // A zero money class in either refresh slot hides that button; in catalogue view both
            // are hidden regardless.
            if(0 != csvSMarket.attRefreshClass[0])
            {
                m_kRefreshBtn.gameObject.SetActive(true);
                m_kRefreshBtn.gameObject.GetComponentInChildren<UILabel>().text = string.Format(ConstString.UI_REFRESH, SYSInfoSystem.Instance().GetResourceName((ERewardType)(csvSMarket.attRefreshClass[0]), -1, 0));
            }
            else
            {
                m_kRefreshBtn.gameObject.SetActive(false);
            }

            if (0 != csvSMarket.attRefreshClass[1])
            {
                m_kRefreshBtn2.gameObject.SetActive(true);
                m_kRefreshBtn2.gameObject.GetComponentInChildren<UILabel>().text = string.Format(ConstString.UI_REFRESH, SYSInfoSystem.Instance().GetResourceName((ERewardType)(csvSMarket.attRefreshClass[1]), -1, 0));
            }
            else
            {
                m_kRefreshBtn2.gameObject.SetActive(false);
            }
        }
        else
        {
            m_kRefreshBtn.gameObject.SetActive(false);
            m_kRefreshBtn2.gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Rebuilds the whole window; also called from SetMarketID, the close and goods-list handlers,
    /// and Update. Without a current market in SYSSMarket only refreshMisc runs.
    /// </summary>
    public void RefreshUI()
    {
        refreshMisc();
        SYSSMarket.stOneMarket kOneMarket = SYSSMarket.Instance().GetSMarket();
        if (null == kOneMarket)
        {
            return;
        }

        // Normal view uses the live slots so iPos and the buy count line up with the server's slot
        // index; catalogue view uses the deduplicated drop-bag list.
        List<int> itemList = getItemList(UISMarketItem.EPanelType.EPT_NORMAL == m_panelType);

        List<object> items = new List<object>();
        for(int i = 0; i < itemList.Count; i++)
        {
            int csvItemMarketID = itemList[i];
            CSVSMarketItem.Item csvItemMarket = CSVSMarketItem.Instance().GetItem(csvItemMarketID);
            if(null == csvItemMarket)
            {
                break;
            }

            UISMarketItem.MarketItemData itemData = new UISMarketItem.MarketItemData();
            itemData.panelType = m_panelType;
            itemData.iPos = i;
            itemData.iCsvID = csvItemMarketID;
            // Buy counts are read by list index, and a nonzero count greys the item out in normal
            // view.
            itemData.iBuyCount = kOneMarket.m_arrBuyCount[i];
            itemData.fDiscount = kOneMarket.m_fDiscount;
            itemData.iMarketID = m_iMarketCsvID;
            items.Add(itemData);
        }

        // The drag panel receives plain objects; each UISMarketItem casts its own entry back to
        // MarketItemData in RefreshData.
        m_kDragPanel.SetData(items);

        sanguoprotocol.SCGuildMemberInfo scGuildInfo = Singleton<SYSGuild>.Instance().GetMemberInfo();
        // With no guild member data the privilege label keeps whatever visibility it had.
        if (scGuildInfo == null || scGuildInfo.member_self == null)
        {
            return;
        }
        int iGuildPosition = (int)scGuildInfo.member_self.title;
        // The privilege label is shown only for market id 2 when the player's guild title is above
        // zero.
        if (iGuildPosition > 0 && m_iMarketCsvID == 2)
        {
            m_klabPrivilege.gameObject.SetActive(true);
        }
        else
        {
            m_klabPrivilege.gameObject.SetActive(false);
        }  
    
    }

    // 设置市场ID
    public void SetMarketID(int id)
    {
        // The id is stored before the query so the immediate redraw uses this market's row; data
        // returned by the query reaches the screen through Update's dirty-flag check.
        m_iMarketCsvID = id;
        SYSSMarket.Instance().QuerySMarket(id);
        refreshResLeft();
        RefreshUI();
    }
}
