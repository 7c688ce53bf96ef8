/*
 * Runs the gift shop screen: a row of category banners picks which of three bundle panels shows.
 * Start wires the close button, builds the banners from the gift system's category list and
 * selects the first one. Banners come from a pool that only grows, and spare banners are hidden.
 * Clicking a banner highlights it, takes its UI type ID and switches to the panel for that type's
 * item kind.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;
using sanguoprotocol;

public class UIGift : MonoBehaviour
{
    public UIGrid m_kGridBanner;
    public UIGiftBannerItem m_kItemBanner;
    public UIGiftType1 m_kPanelType1;
    public UIGiftType2 m_kPanelType2;
    public UIGiftType3 m_kPanelType3;
    public GameObject m_kBtnClose;

    private SCGiftPackgeAsset m_kData;
    private int m_nUIType;
    private List<UIGiftBannerItem> m_kListBanner = new List<UIGiftBannerItem>();
    private List<int> m_kListBannerType = new List<int>();

    void Start()
    {
        // Handlers are assigned with "=" rather than added, so running RefreshUI again does not
        // stack click handlers.
        UIEventListener.Get(m_kBtnClose).onClick = OnClose;

        RefreshUI();

        OnClickBanner(m_kListBanner[0].gameObject);
    }

    private void RefreshUI()
    {
        m_kData = Singleton<SYSGiftPackageSystem>.Instance().GetGiftAsset();
        m_kListBannerType = Singleton<SYSGiftPackageSystem>.Instance().GetGiftBannerTypeList();

        // The pool only grows; if there are fewer categories later, the extra banners are hidden
        // in the loop below.
        int diffCount = m_kListBannerType.Count - m_kListBanner.Count;
        if (diffCount > 0)
        {
            // The template is hidden before cloning, so new banners start inactive until their
            // SetData shows them.
            m_kItemBanner.gameObject.SetActive(false);
            for (int i = 0; i < diffCount; ++i)
            {
                GameObject go = NGUITools.AddChild(m_kGridBanner.gameObject, m_kItemBanner.gameObject);
                UIGiftBannerItem comp = go.GetComponent<UIGiftBannerItem>();
                m_kListBanner.Add(comp);
            }
            m_kGridBanner.repositionNow = true;
        }

        for (int i = 0; i < m_kListBanner.Count; ++i)
        {
            if (i < m_kListBannerType.Count)
            {
                m_kListBanner[i].SetData(m_kListBannerType[i]);
                UIEventListener.Get(m_kListBanner[i].gameObject).onClick = OnClickBanner;
            }
            else
            {
                m_kListBanner[i].gameObject.SetActive(false);
            }
        }
        m_kGridBanner.repositionNow = true;
    }

    private void OnClickBanner(GameObject kGo)
    {
        for (int i = 0; i < m_kListBanner.Count; ++i)
        {
            if (kGo == m_kListBanner[i].gameObject)
            {
                m_kListBanner[i].SetSelect(true);
                m_nUIType = m_kListBanner[i].GetGiftUIType();
                // Only the clicked banner sets the UI type and refreshes the panel; every other
                // banner is just deselected.
                RefreshPanel();
            }
            else
            {
                m_kListBanner[i].SetSelect(false);
            }
        }
    }

    private void RefreshPanel()
    {
        CSVGiftPackageUIType.Item tItem = CSVGiftPackageUIType.Instance().GetItem(m_nUIType);
        if (tItem == null)
            return;
        // Exactly one panel shows for each known kind; an unknown kind leaves the panels as they
        // were.
        switch (tItem.nItemType)
        {
            case (int)GIFTITEM_TYPE.GIFITEM_TYPE_BASIC:
                m_kPanelType1.gameObject.SetActive(true);
                m_kPanelType2.gameObject.SetActive(false);
                m_kPanelType3.gameObject.SetActive(false);
                m_kPanelType1.SetData(m_nUIType);
                break;
            case (int)GIFTITEM_TYPE.GIFTITEM_TYPE_CUM:
                m_kPanelType1.gameObject.SetActive(false);
                m_kPanelType2.gameObject.SetActive(true);
                m_kPanelType3.gameObject.SetActive(false);
                m_kPanelType2.SetData(m_nUIType);
                break;
            case (int)GIFTITEM_TYPE.GIFITEM_TYPE_EVERYDAY:
                m_kPanelType1.gameObject.SetActive(false);
                m_kPanelType2.gameObject.SetActive(false);
                m_kPanelType3.gameObject.SetActive(true);
                m_kPanelType3.SetData(m_nUIType);
                break;
            default:
                break;
        }
    }

    private void OnClose(GameObject kGo)
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_NormalGiftPackage);
    }
}
