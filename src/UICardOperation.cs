/*
 * Holds a copy of the guids it was opened with and an index into them, plus the chosen page.
 * RefreshUI shows only the panel for the chosen page and passes the current guid to that panel
 * alone; it runs after every tab, page or SetData change, so a panel gets the card when its tab is
 * picked. The training and awakening buttons open their screens for the current guid.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Card training screen: the cards it was opened with (the chosen one first) can be paged through,
/// and the chosen card is shown on its upgrade, gem or advance page (the tab buttons switch
/// pages); the training and awakening buttons open those screens for the chosen card; the close
/// button closes the screen.
/// </summary>
public class UICardOperation : MonoBehaviour
{
    public UICardUpgrade m_kPanelUpgrade;
    public UICardStone m_kPanelStone;
    public UICardAdvance m_kPanelAdvance;
    public GameObject m_kBtnUpgrade;
    public GameObject m_kBtnStone;
    public GameObject m_kBtnAdvance;
    public GameObject m_kBtnWarrior;
    public GameObject m_kBtnJueXing;
    public GameObject m_kBtnPrev;
    public GameObject m_kBtnNext;
    public GameObject m_kBtnClose;
    public UILabel m_kLabPage;

    private List<int> m_kGuids = new List<int>();
    private int m_nIndex = 0;
    /// <summary>
    /// Not reset by SetData, so reopening with new cards keeps the last tab.
    /// </summary>
    private int m_nPage = 0;    // 0 upgrade, 1 gems, 2 advance

    void Start()
    {
        if (m_kBtnUpgrade != null) UIEventListener.Get(m_kBtnUpgrade).onClick += OnTab;
        if (m_kBtnStone != null) UIEventListener.Get(m_kBtnStone).onClick += OnTab;
        if (m_kBtnAdvance != null) UIEventListener.Get(m_kBtnAdvance).onClick += OnTab;
        if (m_kBtnWarrior != null) UIEventListener.Get(m_kBtnWarrior).onClick += OnWarrior;
        if (m_kBtnJueXing != null) UIEventListener.Get(m_kBtnJueXing).onClick += OnJueXing;
        if (m_kBtnPrev != null) UIEventListener.Get(m_kBtnPrev).onClick += OnPrev;
        if (m_kBtnNext != null) UIEventListener.Get(m_kBtnNext).onClick += OnNext;
        if (m_kBtnClose != null) UIEventListener.Get(m_kBtnClose).onClick += OnClose;
    }

    public void SetData(List<int> kGuids)
    {
        // Copied so later changes to the caller's list do not move the paging.
        m_kGuids = (kGuids != null) ? new List<int>(kGuids) : new List<int>();
        m_nIndex = 0;
        RefreshUI();
    }

    public int GetCurGuid()
    {
        // An empty list gives the invalid guid, and then no panel is given data.
        return (m_nIndex < m_kGuids.Count) ? m_kGuids[m_nIndex] : SYSCardSystem.INVALID_GUID;
    }

    private void RefreshUI()
    {
        int nGuid = GetCurGuid();
        SetPage(m_kPanelUpgrade, m_nPage == 0);
        SetPage(m_kPanelStone, m_nPage == 1);
        SetPage(m_kPanelAdvance, m_nPage == 2);
        if (nGuid != SYSCardSystem.INVALID_GUID)
        {
            if (m_nPage == 0 && m_kPanelUpgrade != null) m_kPanelUpgrade.SetCardData(nGuid);
            else if (m_nPage == 1 && m_kPanelStone != null) m_kPanelStone.SetCardData(nGuid);
            else if (m_nPage == 2 && m_kPanelAdvance != null) m_kPanelAdvance.SetCardData(nGuid);
        }
        if (m_kBtnPrev != null) m_kBtnPrev.SetActive(m_nIndex > 0);
        // Index 0 of an empty list hides both arrows, since 0 < -1 is false.
        if (m_kBtnNext != null) m_kBtnNext.SetActive(m_nIndex < m_kGuids.Count - 1);
        if (m_kLabPage != null)
        {
            // Shown one-based: index 1 of 5 cards reads "2/5".
            m_kLabPage.text = (m_kGuids.Count > 0) ? string.Format("{0}/{1}", m_nIndex + 1, m_kGuids.Count) : string.Empty;
        }
    }

    private static void SetPage(MonoBehaviour kPage, bool bShow)
    {
        if (kPage != null)
        {
            kPage.gameObject.SetActive(bShow);
        }
    }

    private void OnTab(GameObject kGo)
    {
        // Any other object leaves the page unchanged but still refreshes.
        if (kGo == m_kBtnUpgrade) m_nPage = 0;
        else if (kGo == m_kBtnStone) m_nPage = 1;
        else if (kGo == m_kBtnAdvance) m_nPage = 2;
        RefreshUI();
    }

    private void OnWarrior(GameObject kGo)
    {
        // The current guid may be the invalid guid when the screen was opened with no cards.
        Singleton<UIManager>.Instance().ShowCardTraining().SetData(GetCurGuid());
    }

    private void OnJueXing(GameObject kGo)
    {
        Singleton<UIManager>.Instance().ShowCardJueXing().SetData(GetCurGuid());
    }

    private void OnPrev(GameObject kGo)
    {
        if (m_nIndex > 0)
        {
            --m_nIndex;
            RefreshUI();
        }
    }

    private void OnNext(GameObject kGo)
    {
        if (m_nIndex < m_kGuids.Count - 1)
        {
            ++m_nIndex;
            RefreshUI();
        }
    }

    private void OnClose(GameObject kGo)
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Card_Operation);
    }
}
