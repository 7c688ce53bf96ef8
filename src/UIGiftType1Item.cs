/*
 * Fills one package row from a gift package table item and the package system's record of it, and
 * sends a buy request for that item when the buy button is clicked. OnBuy only acts on the item
 * SetData stored, so SetData must run before a click does anything. SetData can be called again to
 * reuse the row and its reward icons.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One gift package row: its title, the rewards inside, how many times it was bought out of its
/// limit (when shown); the buy button asks the server to buy it, and is off once the limit is
/// reached or the package is hidden.
/// </summary>
public class UIGiftType1Item : MonoBehaviour
{
    public UILabel m_kLabTitle;
    public UILabel m_kLabBuyCount;
    public UIGrid m_kGrid;
    public GameObject m_kBtnBuy;
    public GameObject m_kObjSoldOut;

    private CSVGiftPackage.Item m_kItem;
    private List<UIResIcon> m_kIcons = new List<UIResIcon>();

    void Start()
    {
        if (m_kBtnBuy != null)
        {
            UIEventListener.Get(m_kBtnBuy).onClick += OnBuy;
        }
    }

    public void SetData(CSVGiftPackage.Item kItem)
    {
        m_kItem = kItem;
        if (kItem == null)
        {
            gameObject.SetActive(false);
            return;
        }
        if (m_kLabTitle != null)
        {
            m_kLabTitle.text = Singleton<SYSGiftPackageSystem>.Instance().GetGiftUITitle(kItem);
        }

        // With no package record yet, the row shows 0 bought and the table's limit.
        GiftPackage kPackage = Singleton<SYSGiftPackageSystem>.Instance().GetGiftPackage(kItem.id);
        int nBought = (kPackage != null) ? kPackage.BoughtCount() : 0;
        int nLimit = (kPackage != null) ? kPackage.BuyCountLimit() : kItem.nBuyCountLimit;
        // For example, 2 bought of a limit of 3 keeps the buy button. At 3 of 3, or with a hidden
        // package, the sold-out mark shows instead.
        bool bCanBuy = nBought < nLimit && (kPackage == null || !kPackage.ShouldHide());
        if (m_kLabBuyCount != null)
        {
            m_kLabBuyCount.gameObject.SetActive(kItem.nDisplayBuyCount == 1);
            m_kLabBuyCount.text = string.Format("{0}/{1}", nBought, nLimit);
        }
        if (m_kBtnBuy != null)
        {
            m_kBtnBuy.SetActive(bCanBuy);
        }
        if (m_kObjSoldOut != null)
        {
            m_kObjSoldOut.SetActive(!bCanBuy);
        }

        List<string> kRewards = Singleton<SYSGiftPackageSystem>.Instance().GetGiftRewardList(kItem.id);
        if (m_kGrid != null)
        {
            // Icons are only ever added here, never removed. A row that once showed 4 rewards and
            // now shows 2 keeps 4 icons and hides the last 2.
            while (m_kIcons.Count < kRewards.Count)
            {
                UIResIcon kIcon = SYSInfoSystem.Instance().GetResIcon();
                UIManager.AddChild(m_kGrid.gameObject, kIcon.gameObject);
                m_kIcons.Add(kIcon);
            }
            for (int i = 0; i < m_kIcons.Count; ++i)
            {
                bool bUsed = i < kRewards.Count;
                m_kIcons[i].gameObject.SetActive(bUsed);
                if (bUsed)
                {
                    m_kIcons[i].SetResData(SYSInfoSystem.Instance().FillResData(kRewards[i]));
                }
            }
            // Flags the grid to lay out again, as the count of shown icons may have changed.
            m_kGrid.repositionNow = true;
        }
        gameObject.SetActive(true);
    }

    private void OnBuy(GameObject kGo)
    {
        if (m_kItem != null)
        {
            Singleton<SYSGiftPackageSystem>.Instance().OnReqBuyGift(m_kItem.id);
        }
    }
}
