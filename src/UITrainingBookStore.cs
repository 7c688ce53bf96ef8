/*
 * Redraws are driven by PlayerData's market dirty flag. Update compares it each frame with the
 * last value seen and calls RefreshUI when it moves; the starting value of -1 makes the first
 * frame redraw. SetMarketID stores which market this view belongs to, queries it and draws what is
 * already held. RefreshUI ignores market data that carries another id. Rows are pooled: they are
 * added as the item count grows and only hidden when it shrinks, and each row's position in
 * m_kItems is the slot index sent with buy and lock requests.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Training-book store (a store of SYSSMarket): the books on offer, each with its icon, name,
/// price and whether it is bought or locked; a book's buy button buys it, its lock button keeps
/// it through a refresh; the refresh and buy all buttons act on the whole store, the close button
/// closes it. It redraws when the store data changes.
/// </summary>
public class UITrainingBookStore : MonoBehaviour
{
    public UIGrid m_kGrid;
    public GameObject m_kItemTemplate;      // UITexture icon, "Name" and "Price" labels, "Buy" and "Lock" buttons, "Sold" and "Locked" marks
    public GameObject m_kBtnRefresh;
    public GameObject m_kBtnBuyAll;
    public GameObject m_kBtnClose;
    public UILabel m_kLabRefreshTimes;
    public UILabel m_kLabBuyTimes;

    private int m_nMarketID = 0;
    private int m_nDirtyflag = -1;
    private List<GameObject> m_kItems = new List<GameObject>();

    void Start()
    {
        if (m_kBtnRefresh != null) UIEventListener.Get(m_kBtnRefresh).onClick += OnRefresh;
        if (m_kBtnBuyAll != null) UIEventListener.Get(m_kBtnBuyAll).onClick += OnBuyAll;
        if (m_kBtnClose != null) UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        // Hidden so only its clones show as rows.
        if (m_kItemTemplate != null) m_kItemTemplate.SetActive(false);
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_UI_BGM, ResourcePaths.AudioPath.TRAININGBOOKSTORE_BGM, true);
    }

    void OnDestroy()
    {
        // Releases the background music that Start began playing.
        AudioPlayer.Instance().Release(ResourcePaths.AudioPath.TRAININGBOOKSTORE_BGM);
    }

    void Update()
    {
        int nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_SMarket);
        if (nDirty != m_nDirtyflag)
        {
            m_nDirtyflag = nDirty;
            RefreshUI();
        }
    }

    public void SetMarketID(int nMarketID)
    {
        m_nMarketID = nMarketID;
        // The RefreshUI call right after the query draws only data already held for this market.
        // Later changes are picked up through the dirty flag in Update.
        SYSSMarket.Instance().QuerySMarket(nMarketID);
        RefreshUI();
    }

    private void RefreshUI()
    {
        SYSSMarket.stOneMarket kMarket = SYSSMarket.Instance().GetSMarket();
        // Data of another market, or a missing grid or template, leaves the rows as they are.
        if (kMarket == null || kMarket.m_iCsvID != m_nMarketID || m_kGrid == null || m_kItemTemplate == null)
        {
            return;
        }
        if (m_kLabRefreshTimes != null) m_kLabRefreshTimes.text = kMarket.m_iRefreshTimes.ToString();
        if (m_kLabBuyTimes != null) m_kLabBuyTimes.text = kMarket.m_iBuyTimes.ToString();

        // Only missing rows are created. Reused rows keep their hooks, so no button gets a second
        // click handler.
        while (m_kItems.Count < kMarket.m_iItemCount)
        {
            GameObject kGo = NGUITools.AddChild(m_kGrid.gameObject, m_kItemTemplate);
            UT_UIHelper.HookChildClick(kGo, "Buy", OnBuy);
            UT_UIHelper.HookChildClick(kGo, "Lock", OnLock);
            m_kItems.Add(kGo);
        }
        for (int i = 0; i < m_kItems.Count; ++i)
        {
            GameObject kGo = m_kItems[i];
            if (i >= kMarket.m_iItemCount)
            {
                kGo.SetActive(false);
                continue;
            }
            kGo.SetActive(true);
            CSVSMarketItem.Item kItem = CSVSMarketItem.Instance().GetItem(kMarket.m_arrItems[i]);
            // An unknown item id leaves the row active with whatever it showed before.
            if (kItem == null)
            {
                continue;
            }
            ResData kRes = SYSInfoSystem.Instance().FillResData(kItem.nItemType);
            UT_UIHelper.SetChildText(kGo, "Name", SYSInfoSystem.Instance().GetResourceName((ERewardType)kItem.nItemClass, kRes.nType, kRes.nParam1) + " x" + kItem.nItemCount);
            // The price is the table price times the discount, truncated. For example, 200 at 0.75
            // shows 150, and 99 at 0.5 shows 49.
            UT_UIHelper.SetChildText(kGo, "Price", ((int)(kItem.nPriceCount * kMarket.m_fDiscount)).ToString());
            UITexture kIcon = kGo.GetComponentInChildren<UITexture>();
            if (kIcon != null)
            {
                RenderUtility.LoadUITexture(kIcon, SYSInfoSystem.Instance().GetResourceTextureName((ERewardType)kItem.nItemClass, 0, kRes.nType, kRes.nParam1), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
            }
            // An item counts as sold once its buy count is above zero, and its Buy button then
            // hides.
            bool bSold = kMarket.m_arrBuyCount[i] > 0;
            UT_UIHelper.SetChildActive(kGo, "Sold", bSold);
            UT_UIHelper.SetChildActive(kGo, "Buy", !bSold);
            // Only the Locked mark follows the lock state. The Lock button stays shown so it can
            // toggle the lock back.
            UT_UIHelper.SetChildActive(kGo, "Locked", kMarket.m_arrLock[i]);
        }
        // Layout is left to the grid's next update rather than done here.
        m_kGrid.repositionNow = true;
    }

    private void OnBuy(GameObject kGo)
    {
        int nIndex = UT_UIHelper.IndexOfItem(m_kItems, kGo);
        // A row's position in m_kItems is the market slot it stands for.
        if (nIndex >= 0)
        {
            SYSSMarket.Instance().BuyItem(m_nMarketID, nIndex);
        }
    }

    private void OnLock(GameObject kGo)
    {
        int nIndex = UT_UIHelper.IndexOfItem(m_kItems, kGo);
        SYSSMarket.stOneMarket kMarket = SYSSMarket.Instance().GetSMarket();
        if (nIndex < 0 || kMarket == null)
        {
            return;
        }
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, ResourcePaths.AudioPath.TRAININGBOOKSTORE_LOCK, false);
        // Sends the opposite of the current lock state: 0 to unlock a locked item, 1 to lock an
        // unlocked one.
        SYSSMarket.Instance().LockItem(m_nMarketID, nIndex, kMarket.m_arrLock[nIndex] ? 0 : 1);
    }

    private void OnRefresh(GameObject kGo)
    {
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, ResourcePaths.AudioPath.TRAININGBOOKSTORE_REFRESH, false);
        SYSSMarket.Instance().RefreshSMarket(m_nMarketID, 0);
    }

    private void OnBuyAll(GameObject kGo)
    {
        SYSSMarket.Instance().BuyAllItems(m_nMarketID);
    }

    private void OnClose(GameObject kGo)
    {
        // Closing goes through UIManager instead of hiding this object.
        Singleton<UIManager>.Instance().CloseBookStoreUI();
    }
}
