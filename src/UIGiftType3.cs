using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Panel of the everyday gift packages (one buy a day each) of one gift type: the type's banner and one UIGiftType1Item row per
/// package; it refreshes on MN_Gift_Refresh while shown.
/// </summary>
public class UIGiftType3 : MonoBehaviour
{
    public UIGrid m_kGrid;
    public UIGiftType1Item m_kGiftItem;
    public UITexture m_kTexBanner;
    public SpringPanel m_kSpring;

    private int m_nTypeId;
    private List<UIGiftType1Item> m_kRows = new List<UIGiftType1Item>();

    void Start()
    {
        MessageHelper.AddListener(MessageName.MN_Gift_Refresh, RefreshUI);
    }

    void OnDestroy()
    {
        MessageHelper.RemoveListener(MessageName.MN_Gift_Refresh, RefreshUI);
    }

    private void RefreshUI()
    {
        if (gameObject.activeSelf)
        {
            SetData(m_nTypeId);
        }
    }

    public void SetData(int nTypeId)
    {
        m_nTypeId = nTypeId;
        CSVGiftPackageUIType.Item kType = CSVGiftPackageUIType.Instance().GetItem(nTypeId);
        if (kType != null && m_kTexBanner != null)
        {
            RenderUtility.LoadUITexture(m_kTexBanner, kType.bigImg, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
        }

        List<CSVGiftPackage.Item> kList = Singleton<SYSGiftPackageSystem>.Instance().GetGiftByType(nTypeId);
        if (m_kGiftItem == null || m_kGrid == null)
        {
            return;
        }
        m_kGiftItem.gameObject.SetActive(false);
        while (m_kRows.Count < kList.Count)
        {
            GameObject kGo = NGUITools.AddChild(m_kGrid.gameObject, m_kGiftItem.gameObject);
            m_kRows.Add(kGo.GetComponent<UIGiftType1Item>());
        }
        for (int i = 0; i < m_kRows.Count; ++i)
        {
            if (i < kList.Count)
            {
                m_kRows[i].SetData(kList[i]);
            }
            else
            {
                m_kRows[i].gameObject.SetActive(false);
            }
        }
        m_kGrid.repositionNow = true;
        if (m_kSpring != null)
        {
            m_kSpring.target.y = 0f;
            m_kSpring.enabled = true;
        }
    }
}
