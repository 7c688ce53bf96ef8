/*
 * Drives a store screen with six tabs. Each tab button sets a store type, and RefreshUI then shows
 * the matching tab and the redeem panel, fills a grid of UIStoreItem slots from the shop tables
 * filtered by that type, and sets a description label. Slots are cloned from a template only when
 * more are needed and are hidden, never destroyed, when fewer are needed. Update polls a
 * player-data dirty counter for shop goods and rebuilds the screen when it changes; it also
 * watches the first-recharge flag. Buy and redeem actions send network requests and start a timed
 * screen wait.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class UIStore : MonoBehaviour {
	/// <summary>
	/// Compared each frame with the player data's dirty counter for shop goods, and any difference
	/// triggers RefreshUI; starting at -1 makes the first frame refresh unless the counter itself
	/// is -1.
	/// </summary>
	private int m_nDirtyFlag = -1;
    public GameObject m_kPanelRedeemKey;
    public GameObject m_kTabDiamond;			//宝石
    public GameObject m_kTabOrder;				//令牌
    public GameObject m_kTabCardsoul;			//卡魂
    public GameObject m_kTabTechPower;			//科技
    public GameObject m_kTabRedeemKey;			//兑换
    public GameObject m_kTabGear;				//锦囊
    public GameObject m_kBtnDiamond;
    public GameObject m_kBtnOrder;
    public GameObject m_kBtnCardsoul;
    public GameObject m_kBtnTechPower;
    public GameObject m_kBtnRedeemKey;
    public GameObject m_kBtnGear;
    public GameObject m_kBtnShowBuyDiamond;
    public GameObject m_kBtnShowBuyLunaCard;
    public GameObject m_kRootPanel;
	public GameObject m_kBtnHelp;
    private List<int> m_lEnableList = new List<int>();
    private List<int> m_lDisableList = new List<int>();
    /// <summary>
    /// SDK type values for which RefreshUI may swap the diamond grid for the two buy buttons; the
    /// current SDK type must equal one entry, and the channel must also be in a fixed set.
    /// </summary>
    private int[] m_arrBuyButtonSdkType = new int[]{
        500,800,
        1575, 1576, 1577,
    };
    public UIInput m_kRedeemInputLabel;
    public GameObject m_kBtnConfirm;
	public UILabel m_kLabelDesc;
	public SpringPanel m_kSpring;
	private int m_nTechGoodsCount;
    private int m_iActivityFirstRechargeID = -1;
	private GameObject m_kActiveTab = null;
	/// <summary>
	/// Copied from the info system in InitFirstRecharge; while it is true, UpdateFirstRecharge
	/// polls the system and clears it once the system reports false.
	/// </summary>
	private bool m_bFirstRecharge = false;
	public GameObject m_kBtnFirstRecharge;
	public GameObject m_kBtnFirstRechargeBG;
	public GameObject m_kPanelFirstRecharge;
	public UITexture m_kTexFirstRechargeDetail;
	public UIPanel m_kPanelFirstRechargeClip;
    public GameObject m_kFirstRechargeGrid;
    public UITexture m_kTexFirstRecharge;
	/// <summary>
	/// Set when the first-recharge panel opens and cleared when it closes; together with
	/// m_bRepostion it limits the scroll reset to once per opening.
	/// </summary>
	private bool m_bLoadBaseGB = false;
    private bool m_bLoadButton = false;
	private bool m_bRepostion = false;
    private EStoreType m_eStoreType;
    public UIGrid m_kGrid;
    public UIStoreItem m_kItem;
    /// <summary>
    /// Pool of cloned slots; it only grows, so its count is the largest goods count shown so far.
    /// </summary>
    private List<UIStoreItem> m_kListStore = new List<UIStoreItem>();

	/// <summary>
	/// Reached only through UpdateFirstRecharge. It resets the first-recharge scroll view on the
	/// first frame after the panel opens, then sets m_bRepostion so later frames skip it until
	/// OnFirstRechargeClick clears it again.
	/// </summary>
	private void UpdateFirstRechargeClip()
	{
		if(m_bFirstRecharge)
		{
			if(m_bLoadBaseGB && m_bRepostion == false)
			{
				m_kPanelFirstRechargeClip.GetComponent<UIDraggablePanel>().ResetPosition();
				m_bRepostion = true;
			}
		}
	}

    void Start()
    {
        UIEventListener.Get(m_kBtnDiamond).onClick += ChangeTab;
        UIEventListener.Get(m_kBtnOrder).onClick += ChangeTab;
        UIEventListener.Get(m_kBtnCardsoul).onClick += ChangeTab;
        UIEventListener.Get(m_kBtnTechPower).onClick += ChangeTab;
        UIEventListener.Get(m_kBtnGear).onClick += ChangeTab;
        UIEventListener.Get(m_kBtnRedeemKey).onClick += ChangeTab;
        UIEventListener.Get(m_kBtnConfirm).onClick += OnRedeemConfirm;
        UIEventListener.Get(m_kBtnShowBuyDiamond).onClick += OnShowDiamondClip;
        UIEventListener.Get(m_kBtnShowBuyLunaCard).onClick += OnShowDiamondLunaCard;
        UIEventListener.Get(m_kBtnFirstRecharge).onClick += OnFirstRechargeClick;
        UIEventListener.Get(m_kBtnFirstRechargeBG).onClick += OnFirstRechargeBGClick;
		UIEventListener.Get(m_kBtnHelp).onClick += OnHelp;

        // The redeem tab button shows only when the info system reports the feature with this id
        // as opened.
        m_kBtnRedeemKey.SetActive(SYSInfoSystem.Instance().IsOpened(1001));

        // InitFirstRecharge runs before the first ChangeTab. Opening with the diamond button gives
        // the default tab, whose store type comes from the shop system rather than a fixed value.
        Singleton<UIManager>.Instance().AddTitleToPanel(m_kRootPanel, 0, false);
		InitFirstRecharge();
        ChangeTab(m_kBtnDiamond);
    }
	
	private void InitFirstRecharge()
	{
		// When the flag is true, the button is hidden and the method returns before either
		// activity search, so m_iActivityFirstRechargeID stays -1.
		m_bFirstRecharge = SYSInfoSystem.Instance().GetFirstRecharge();
		m_kTexFirstRechargeDetail.m_bLoaded = false;
		// 首充
		if (m_bFirstRecharge)
		{
            m_kBtnFirstRecharge.SetActive(false);
            
			return;
        }
        else
        {
            // Decides only button visibility. The first activity of first-recharge type that
            // exists in the activity system and is open shows the button; if none matches, the
            // button keeps its existing active state.
            foreach( var pair in CSVActivity.Instance().m_kItems)
            {
                CSVActivity.Item kItem = pair.Value;
                
                SYSAcivityBase kActBase = Singleton<SYSActivitySystem>.Instance().GetAcivity(kItem.id);
                if(null == kActBase)
                {
                    continue;
                }
                
                if (kItem.nType == (int)EActivityType.EAT_FirstRecharge && kActBase.IsOpen())
                {
                    m_kBtnFirstRecharge.SetActive(true);
                    break;
                }
            }
        }

        // A separate search using IsActivtiyOpen stores the first open first-recharge activity id
        // and loads that activity's texture name from the UI/Activity folder into the detail
        // texture.
        foreach (var pair in CSVActivity.Instance().m_kItems)
        {
            CSVActivity.Item kItem = pair.Value;
            if (kItem.nType == (int)EActivityType.EAT_FirstRecharge && Singleton<SYSActivitySystem>.Instance().IsActivtiyOpen(kItem.id))
            {
                m_iActivityFirstRechargeID = kItem.id;
                string imgIcon = Singleton<SYSActivitySystem>.Instance().GetAcivityBaseGBTexture(m_iActivityFirstRechargeID);
                m_kTexFirstRechargeDetail.m_bLoaded = false;
                RenderUtility.LoadUITexture(m_kTexFirstRechargeDetail, Path.Combine("UI/Activity", imgIcon));
                m_kTexFirstRechargeDetail.MakePixelPerfect();
                Debug.LogError("init load icon state:" + m_bLoadButton);
                m_kTexFirstRecharge.MakePixelPerfect();
                break;
            }
        }
	}
    /// <summary>
    /// Maps the clicked button to a store type. Any object not matched, including the redeem
    /// button, falls through to EST_RedeemKey.
    /// </summary>
    private void ChangeTab(GameObject kGo)
    {
        if (kGo == m_kBtnDiamond)
        {
            m_eStoreType = Singleton<SYSShopSystem>.Instance().GetStoreType();
        }
        else if (kGo == m_kBtnOrder)
        {
            m_eStoreType = EStoreType.EST_Order;
        }
        else if (kGo == m_kBtnCardsoul)
        {
            m_eStoreType = EStoreType.EST_Cardsoul;
        }
        else if (kGo == m_kBtnTechPower)
        {
            m_eStoreType = EStoreType.EST_TechPower;
        }
        else if (kGo == m_kBtnGear)
        {
            m_eStoreType = EStoreType.EST_Gear;
        }
        else
        {
            m_eStoreType = EStoreType.EST_RedeemKey;
        }

        
        RefreshUI();
		// Aims the spring at x = 0 and enables it, so the list scrolls back to its start after
		// each tab change.
		m_kSpring.target.x = 0;
		m_kSpring.enabled = true;
    }

    // 琳月卡.
    private bool CanBuyLunaCard()
    {
        // 必有.
        int nActivityID = Singleton<SYSActivitySystem>.Instance().GetActivityIDByType(EActivityType.EAT_LunaCard);
        // Returns true only when the activity table has this id, the player's luna card asset
        // holds data for it, server time is still before its buy end time, and it is not yet paid.
        // Any missing piece gives false.
        CSVActivity.Item kItem = CSVActivity.Instance().GetItem(nActivityID);
        if (null == kItem)
        {
            return false;
        }

        // 活动中.
        sanguoprotocol.SCLunaCardAsset kLunaAsset = PlayerData.Instance().GetDataObject<sanguoprotocol.SCLunaCardAsset>(DataTypeIndex.DTI_LunaCardAsset);
        if (null == kLunaAsset)
        {
            return false;
        }

        sanguoprotocol.SCLunaCardData kLunaCardData = null;
        foreach (sanguoprotocol.SCLunaCardData kData in kLunaAsset.kLunaCardDatas)
        {
            if (kData.iActivityID == nActivityID)
            {
                kLunaCardData = kData;
                break;
            }
        }
        if (null == kLunaCardData)
        {
            return false;
        }

        // 时间有效.
        ulong ulTick = Singleton<UT_TimeSystem>.Instance().GetServerTime();
        // The server time is cast to long for the comparison. An equal time counts as expired:
        // with tick 1000 and end 1000, the result is false.
        if ((long)ulTick >= kLunaCardData.iBuyEndTime)
        {
            return false;
        }

        // 未激活.
        if (true == kLunaCardData.bPaid)
        {
            return false;
        }

        // OK.
        return true;
    }

    private void RefreshUI()
    {
        // Only the first matching SDK entry is used, because of the break. If the SDK type is not
        // listed, or the channel is not in the set, the buy buttons and grid keep their previous
        // active states.
        for (int i = 0; i < m_arrBuyButtonSdkType.Length; ++i)
        {
            if (m_arrBuyButtonSdkType[i] == (int)Singleton<SdkInterface>.Instance().Data.SdkType)
            {
                if (
                    Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.SelteNor_HMT || 
                    Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.SelteNor_HMT_ThirdParty || 
                    Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.SelteNor_HMT_Gash  ||
                    Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.SelteNor_Thailand_ThirdParty ||
                    Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.SelteNor_Dsm_GooglePlay ||
                     Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.SelteNor_DsmNew_GooglePlay ||
					Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.SelteNor_Dsm3_GooglePlay)
                {
                    // In those channels the diamond tab hides the grid and shows the buy-diamond
                    // button, plus the luna card button when CanBuyLunaCard allows it. Every other
                    // tab restores the grid and hides both buttons.
                    if (m_eStoreType == EStoreType.EST_Diamond)
                    {
                        m_kBtnShowBuyDiamond.SetActive(true);
                        m_kBtnShowBuyLunaCard.SetActive(CanBuyLunaCard());
                        m_kGrid.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_kBtnShowBuyDiamond.SetActive(false);
                        m_kBtnShowBuyLunaCard.SetActive(false);
                        m_kGrid.gameObject.SetActive(true);
                    }
                }
                break;
            }
        }
        GameObject kActiveTab = null;
        // A store type not listed here leaves kActiveTab null, so CloseAllTap hides all six tabs.
        // The redeem panel shows only for EST_RedeemKey.
        switch (m_eStoreType)
        {
            case EStoreType.EST_Diamond:
                {
                    kActiveTab = m_kTabDiamond;
                    m_kPanelRedeemKey.SetActive(false);
                }
                break;
            case EStoreType.EST_Order:
                {
                    kActiveTab = m_kTabOrder;
                    m_kPanelRedeemKey.SetActive(false);
                }
                break;
            case EStoreType.EST_Cardsoul:
                {
                    kActiveTab = m_kTabCardsoul;
                    m_kPanelRedeemKey.SetActive(false);
                }
                break;
            case EStoreType.EST_TechPower:
                {
                    kActiveTab = m_kTabTechPower;
                    m_kPanelRedeemKey.SetActive(false);
                }
                break;
            case EStoreType.EST_Gear:
                {
                    kActiveTab = m_kTabGear;
                    m_kPanelRedeemKey.SetActive(false);
                }
                break;
            case EStoreType.EST_RedeemKey:
                {
                    kActiveTab = m_kTabRedeemKey;
                    m_kPanelRedeemKey.SetActive(true);
                }
                break;
        }
        CloseAllTap(kActiveTab);
        
        List<StoreData> kStoreDataList = GetStoreDataList();
        //创建礼包列表
       if (m_kListStore.Count < kStoreDataList.Count)
        {
            // Clones just the shortfall; for example, 3 slots and 5 goods make 2 clones. The
            // template is deactivated first so it never shows in the grid, and the clones copy
            // that state.
            int nCountDiff = kStoreDataList.Count - m_kListStore.Count;

            m_kItem.gameObject.SetActive(false);
            for (int i = 0; i < nCountDiff; ++i)
            {
                GameObject kSoltObjInst = NGUITools.AddChild(m_kGrid.gameObject, m_kItem.gameObject);
                UIStoreItem kItem = kSoltObjInst.GetComponent<UIStoreItem>();
                m_kListStore.Add(kItem);
            }
        }
        for (int i = 0; i < m_kListStore.Count; ++i)
        {
            // Extra slots are hidden rather than destroyed; for example, 5 slots and 2 goods hide
            // slots 2 to 4, and only slots 0 and 1 get data.
            if (i >= kStoreDataList.Count)
            {
                m_kListStore[i].gameObject.SetActive(false);
                
            }
            else
            {
                m_kListStore[i].SetData(kStoreDataList[i].eType, kStoreDataList[i].nGoodsCSVIndex);
            }
        }
        // Makes UIGrid lay out its children again on its next update, since slots may have been
        // added or hidden.
        m_kGrid.repositionNow = true;
        m_kLabelDesc.text = GetStoreDesc();
	}

    /// <summary>
    /// The redeem type returns an empty list, so RefreshUI hides every slot. The diamond type keeps
    /// CSVShopMoney rows whose platform type equals the SDK type; other types keep CSVShop rows
    /// whose nType equals the enum value. Order follows enumeration of each table's m_kItems.
    /// </summary>
    private List<StoreData> GetStoreDataList()
    {
        List<StoreData> kStoreDataList = new List<StoreData>();
        if (m_eStoreType == EStoreType.EST_RedeemKey)
        {
            return kStoreDataList;
        }
        if (m_eStoreType == EStoreType.EST_Diamond)
        {
            int iSDKType = (int)Singleton<SdkInterface>.Instance().Data.SdkType;
            foreach (var pair in CSVShopMoney.Instance().m_kItems)
            {
                CSVShopMoney.Item kItem = pair.Value;
                if (kItem.nPlatformType != iSDKType)
                {
                    continue;
                }
                StoreData kStoreData = new StoreData();
                kStoreData.eType = m_eStoreType;
                kStoreData.nGoodsCSVIndex = kItem.id;
                kStoreDataList.Add(kStoreData);
            }
        }
        else
        {
            foreach (var pair in CSVShop.Instance().m_kItems)
            {
                CSVShop.Item kItem = pair.Value;
                if (kItem.nType != (int)m_eStoreType)
                {
                    continue;
                }
                StoreData kStoreData = new StoreData();
                kStoreData.eType = m_eStoreType;
                kStoreData.nGoodsCSVIndex = kItem.id;
                kStoreDataList.Add(kStoreData);
            }
        }
        return kStoreDataList;
    }
  
	void OnTitleReturn()
	{
		Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_SHOP);
	}
	
	/// <summary>
	/// Activates only the tab equal to kGo; a null argument hides every tab.
	/// </summary>
	private void CloseAllTap(GameObject kGo)
	{
		m_kTabDiamond.SetActive(kGo==m_kTabDiamond);
		m_kTabCardsoul.SetActive(kGo==m_kTabCardsoul);
		m_kTabTechPower.SetActive(kGo==m_kTabTechPower);
		m_kTabOrder.SetActive(kGo==m_kTabOrder);
        m_kTabRedeemKey.SetActive(kGo == m_kTabRedeemKey);
		m_kTabGear.SetActive(kGo == m_kTabGear);
	}

    private void OnShowDiamondClip(GameObject go)
    {
        // Starts a screen wait tied to the shop-money update message, then sends a buy-money
        // request. The diamond and luna card buttons differ only in the goods id they send.
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)ProtocolType.SC_UPDATE_SHOPMONEY, 0f, 5f);

        Singleton<SYSShopSystem>.Instance().SendBuyMoneyReq(9999, 1, " ");
    }

    private void OnShowDiamondLunaCard(GameObject go)
    {
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)ProtocolType.SC_UPDATE_SHOPMONEY, 0f, 5f);

        Singleton<SYSShopSystem>.Instance().SendBuyMoneyReq(9998, 1, " ");
    }

    private void OnRedeemConfirm(GameObject go)
    {
        // Empty input sends nothing; a string of only spaces is still sent.
        if(m_kRedeemInputLabel.text == string.Empty)
        {
            return;
        }
        // The code goes as the single string parameter of a GameEvent on CS_REDEEM, and the screen
        // wait is tied to the redeem operate event rather than a protocol message.
        sanguoprotocol.GameEvent kEvent = new sanguoprotocol.GameEvent();
        kEvent.strparam = new List<string>();
        kEvent.strparam.Add(m_kRedeemInputLabel.text);
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_REDEEM);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForEvent((int)OperateEvent.OPERATE_REDEEM, 0f, 5f);
    }

	/// <summary>
	/// Clearing m_bRepostion here lets UpdateFirstRechargeClip reset the scroll view once for this
	/// opening.
	/// </summary>
	private void OnFirstRechargeClick(GameObject go)
	{
		m_bLoadBaseGB = true;
        m_bRepostion = false;
        m_kPanelFirstRecharge.SetActive(true);
	}
	
	private void OnFirstRechargeBGClick(GameObject go)
	{
		// Clearing this flag stops UpdateFirstRechargeClip from resetting the view while the panel
		// is closed.
		m_bLoadBaseGB = false;
		m_kPanelFirstRecharge.SetActive(false);
	}
    /// <summary>
    /// Store items refresh first each frame, then the first-recharge state.
    /// </summary>
    void Update()
    {
        UpdateStoreItems();
		UpdateFirstRecharge();
    }
	
	private void UpdateFirstRecharge()
	{
		if(!m_bFirstRecharge)
		{
			return;
		}
		else
		{
			// Once the system stops reporting first recharge, the local flag clears, the button
			// and panel are hidden if the button was active, and every later call returns at the
			// first check.
			if(!SYSInfoSystem.Instance().GetFirstRecharge())
			{
				m_bFirstRecharge = false;
				if(m_kBtnFirstRecharge.activeSelf)
				{
					m_kBtnFirstRecharge.SetActive(false);
					m_kPanelFirstRecharge.SetActive(false);
				}
				return;
			}
		}
        // While m_bLoadButton is false, the button texture is resized to its pixel size on every
        // frame.
        if(!m_bLoadButton)
        {
            CSVActivity.Item kItem = CSVActivity.Instance().GetItem(m_iActivityFirstRechargeID);
            m_kTexFirstRecharge.MakePixelPerfect();
        }
		UpdateFirstRechargeClip();
	}

    void UpdateStoreItems()
    {
        // Reads the dirty counter again to store it, so the refresh runs once for each change.
        if (m_nDirtyFlag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ShopGameGoods))
        {
            m_nDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ShopGameGoods);
            RefreshUI();
        }
    }
	
	private void OnHelp(GameObject kGo)
	{
		// The help screen is placed at this screen's local position, offset by -2 on z; the offset
		// is skipped if ShowUI returns null.
		GameObject kHelpGO = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 25, -1);
		if (null != kHelpGO)
		{
			kHelpGO.transform.localPosition = gameObject.transform.localPosition + new Vector3(0f, 0f, -2f);
		}
	}

    /// <summary>
    /// Maps the current store type to its description text; a type not listed here gives an empty
    /// string.
    /// </summary>
    private string GetStoreDesc()
    {
        string strDesc = string.Empty;
        switch(m_eStoreType)
        {
            case EStoreType.EST_Diamond:
                strDesc = ConstString.Store_DiamondDesc;
                break;
            case EStoreType.EST_Order:
                strDesc = ConstString.Store_MiliOrderDesc;
                break;
            case EStoreType.EST_Cardsoul:
                strDesc = ConstString.Store_CardSoulDesc;
                break;
            case EStoreType.EST_Gear:
                strDesc = ConstString.UI_Store_GearDesc;
                break;
            case EStoreType.EST_TechPower:
                strDesc = ConstString.Store_TechPowerDesc;
                break;
            case EStoreType.EST_RedeemKey:
                strDesc = ConstString.Store_EnterCode;
                break;
        }
        return strDesc;
    }
}
