/*
 * Shows the basic bundle panel for one gift UI type: a banner image and a pooled grid of bundle
 * items from the gift system. SetData fills the pool, which only grows, and hides unused items. It
 * then scrolls back to the top and shows the panel. A gift refresh message reloads the current
 * type while the panel is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGiftType1 : MonoBehaviour
{
    public UIGrid m_kGrid;
    public UIGiftType1Item m_kGiftItem;
    public UITexture m_kTexBanner;
    public SpringPanel m_kSpring;


    private int m_nTypeId;
    private CSVGiftPackageUIType.Item m_kItem;
    private bool bStarted = false;
    private List<UIGiftType1Item> m_kListGift = new List<UIGiftType1Item>();

    void Start()
    {
        // The listener is removed in OnDestroy only if this registration ran.
        MessageHelper.AddListener(MessageName.MN_Gift_Refresh, RefreshUI);
        bStarted = true;
    }

    void OnDestroy()
    {
        if (bStarted)
        {
            MessageHelper.RemoveListener(MessageName.MN_Gift_Refresh, RefreshUI);
        }
    }

    void RefreshUI()
    {
        // Refresh messages are ignored while the panel is hidden; the next SetData loads fresh
        // data anyway.
        if (this.gameObject.activeSelf)
        {
            SetData(m_nTypeId);
        }
    }

    public void SetData(int nId)
    {
        m_nTypeId = nId;
        m_kItem = CSVGiftPackageUIType.Instance().GetItem(m_nTypeId);

        RenderUtility.LoadUITexture(m_kTexBanner, m_kItem.bigImg);

        List<CSVGiftPackage.Item> list = Singleton<SYSGiftPackageSystem>.Instance().GetGiftByType(m_nTypeId);

        int diffCount = list.Count - m_kListGift.Count;
        if (diffCount > 0)
        {
            // The template is hidden before cloning, so new items start inactive until their
            // SetData runs.
            m_kGiftItem.gameObject.SetActive(false);
            for (int i = 0; i < diffCount; ++i)
            {
                GameObject go = NGUITools.AddChild(m_kGrid.gameObject, m_kGiftItem.gameObject);
                UIGiftType1Item comp = go.GetComponent<UIGiftType1Item>();
                m_kListGift.Add(comp);
            }
        }

        for (int i = 0; i < m_kListGift.Count; ++i)
        {
            if (i < list.Count)
            {
                m_kListGift[i].SetData(list[i]);
            }
            else
            {
                m_kListGift[i].gameObject.SetActive(false);
            }
        }
        m_kGrid.repositionNow = true;

        // Setting the spring target to 0 scrolls the list back to the top on each load.
        m_kSpring.target.y = 0f;
        m_kSpring.enabled = true;

        this.gameObject.SetActive(true);
    }
}
