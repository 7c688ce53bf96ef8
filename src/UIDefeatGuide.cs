/*
 * The screen has two pages on one object. The guide page is rebuilt from SYSDefeatGuideSystem's
 * open list at start, from CenterToType, and whenever Update sees the system's dirty flag differ
 * from the value stored at the last rebuild. The resource page is rebuilt only by SetResPanel.
 * Each page keeps a row list parallel to a type list, so a click goes row index to type to full
 * screen through a switch. GoTo closes the guide without restoring the screen underneath; the
 * close button restores it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Guide after a lost battle (or when a resource runs short): lists the ways to grow stronger
/// that SYSDefeatGuideSystem finds open, each with its description and a button that opens the
/// screen for it; the resource page lists where resources come from. Closing returns to the
/// screen underneath (m_kFrontUI).
/// </summary>
public class UIDefeatGuide : MonoBehaviour
{
    public GameObject m_kPanelGuide;
    public GameObject m_kPanelRes;
    public GameObject m_kGrid;
    public GameObject m_kItemTemplate;      // a "Desc" label and a "Go" button with its "Label"
    public GameObject m_kResGrid;
    public GameObject m_kResItemTemplate;   // a "Name" label and a "Go" button
    public GameObject m_kBtnClose;
    public SpringPanel m_kSpring;

    /// <summary>
    /// Set by UIManager when the guide opens: true when opening it hid the screen underneath,
    /// which closing then shows again.
    /// </summary>
    public bool m_bShowFrontUI = false;
    /// <summary>
    /// The screen under the guide, kept shown while the guide is open.
    /// </summary>
    public GameObject m_kFrontUI;

    /// <summary>
    /// Replaced at every rebuild by the system's open list; entry i is the type of row i in
    /// m_kItems.
    /// </summary>
    private List<EBattleGuideType> m_kTypes = new List<EBattleGuideType>();
    private List<GameObject> m_kItems = new List<GameObject>();
    private List<GameObject> m_kResItems = new List<GameObject>();
    private List<EResItemType> m_kResTypes = new List<EResItemType>();
    /// <summary>
    /// Holds the system's flag as it was at the last RefreshGuide.
    /// </summary>
    private int m_nShowDirtyflag = -1;

    void Start()
    {
        if (m_kBtnClose != null)
        {
            UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        }
        if (m_kItemTemplate != null)
        {
            m_kItemTemplate.SetActive(false);
        }
        if (m_kResItemTemplate != null)
        {
            m_kResItemTemplate.SetActive(false);
        }
        RefreshGuide();
    }

    void Update()
    {
        // Any difference in the flag, in either direction, rebuilds the whole guide list.
        if (m_nShowDirtyflag != Singleton<SYSDefeatGuideSystem>.Instance().GetShowDirtyflag())
        {
            RefreshGuide();
        }
    }

    /// <summary>
    /// Opens the guide page with eType's entry at the top of the list.
    /// </summary>
    public void CenterToType(EBattleGuideType eType)
    {
        ShowPage(true);
        // The list is rebuilt before the search so the index matches the rows now shown.
        RefreshGuide();
        int nIndex = m_kTypes.IndexOf(eType);
        if (nIndex < 0 || m_kSpring == null)
        {
            return;
        }
        UIGrid kGrid = (m_kGrid != null) ? m_kGrid.GetComponent<UIGrid>() : null;
        float fCell = (kGrid != null) ? kGrid.cellHeight : 0f;
        // Only y is set. For example, index 3 with a cell height of 80 gives 240, which scrolls
        // three rows up. Without a UIGrid the cell height is 0, so the target stays at the top.
        m_kSpring.target.y = nIndex * fCell;
        // Enabling the spring starts it moving the panel toward the target.
        m_kSpring.enabled = true;
    }

    /// <summary>
    /// Opens the page of the places resources come from.
    /// </summary>
    public void SetResPanel()
    {
        // The page is switched first, so the resource page still appears, empty, when its template
        // or grid is missing.
        ShowPage(false);

        foreach (GameObject kOld in m_kResItems)
        {
            Destroy(kOld);
        }
        m_kResItems.Clear();
        m_kResTypes.Clear();
        if (m_kResItemTemplate == null || m_kResGrid == null)
        {
            return;
        }

        // Walks the enum in order from RIT_ResProduce up to, but not including, RIT_None. A type
        // can only be listed if its value lies between those two.
        for (EResItemType eType = EResItemType.RIT_ResProduce; eType < EResItemType.RIT_None; ++eType)
        {
            if (!Singleton<SYSDefeatGuideSystem>.Instance().IsItemOpen(eType))
            {
                continue;
            }
            GameObject kItem = NGUITools.AddChild(m_kResGrid, m_kResItemTemplate);
            kItem.SetActive(true);
            UT_UIHelper.SetChildText(kItem, "Name", UTF8String.GetItemDesc(eType));
            Transform kGo = kItem.transform.Find("Go");
            UIEventListener.Get((kGo != null) ? kGo.gameObject : kItem).onClick += OnResGo;
            m_kResItems.Add(kItem);
            m_kResTypes.Add(eType);
        }
        Reposition(m_kResGrid);
    }

    private void ShowPage(bool bGuide)
    {
        if (m_kPanelGuide != null)
        {
            m_kPanelGuide.SetActive(bGuide);
        }
        if (m_kPanelRes != null)
        {
            m_kPanelRes.SetActive(!bGuide);
        }
    }

    private void RefreshGuide()
    {
        // The flag is stored before the list is read, so Update does nothing more until the flag
        // changes again.
        m_nShowDirtyflag = Singleton<SYSDefeatGuideSystem>.Instance().GetShowDirtyflag();
        foreach (GameObject kOld in m_kItems)
        {
            Destroy(kOld);
        }
        m_kItems.Clear();
        m_kTypes = Singleton<SYSDefeatGuideSystem>.Instance().GetDefeatGuideOpenList();
        // The types are still taken when the template or grid is missing, but no rows are made.
        if (m_kItemTemplate == null || m_kGrid == null)
        {
            return;
        }

        foreach (EBattleGuideType eType in m_kTypes)
        {
            GameObject kItem = NGUITools.AddChild(m_kGrid, m_kItemTemplate);
            kItem.SetActive(true);
            UT_UIHelper.SetChildText(kItem, "Desc", Singleton<SYSDefeatGuideSystem>.Instance().GetDesc(eType));
            // Only the first text of the button label list for the type is used.
            UT_UIHelper.SetChildText(kItem, "Go/Label", UTF8String.GetBtnLblDesc(eType)[0]);
            Transform kGo = kItem.transform.Find("Go");
            UIEventListener.Get((kGo != null) ? kGo.gameObject : kItem).onClick += OnGuideGo;
            m_kItems.Add(kItem);
        }
        Reposition(m_kGrid);
    }

    /// <summary>
    /// Both callers have already returned early if the grid object is null.
    /// </summary>
    private static void Reposition(GameObject kGridObj)
    {
        UIGrid kGrid = kGridObj.GetComponent<UIGrid>();
        if (kGrid != null)
        {
            kGrid.Reposition();
        }
    }

    private void OnGuideGo(GameObject kGo)
    {
        int nIndex = UT_UIHelper.IndexOfItem(m_kItems, kGo);
        if (nIndex < 0)
        {
            return;
        }
        FULLSCREENUI eUI = FULLSCREENUI.UI_NONE;
        // Retinue and Warrior both open the troops screen. A type not listed stays UI_NONE, and
        // GoTo then does nothing.
        switch (m_kTypes[nIndex])
        {
            case EBattleGuideType.BGT_AdvStar:
                eUI = FULLSCREENUI.UI_AdvStar;
                break;
            case EBattleGuideType.BGT_Retinue:
            case EBattleGuideType.BGT_Warrior:
                eUI = FULLSCREENUI.UI_BUDUI;
                break;
            case EBattleGuideType.BGT_TechPower:
                eUI = FULLSCREENUI.UI_TECH;
                break;
            case EBattleGuideType.BGT_CardSoul:
                eUI = FULLSCREENUI.UI_CARD_BROWSE;
                break;
            case EBattleGuideType.BGT_FreeCard:
                eUI = FULLSCREENUI.UI_LOTTERY_CARD;
                break;
            case EBattleGuideType.BGT_Strategy:
                eUI = FULLSCREENUI.UI_BUZHEN;
                break;
        }
        GoTo(eUI);
    }

    private void OnResGo(GameObject kGo)
    {
        int nIndex = UT_UIHelper.IndexOfItem(m_kResItems, kGo);
        if (nIndex < 0)
        {
            return;
        }
        FULLSCREENUI eUI = FULLSCREENUI.UI_NONE;
        // Both level entries open the same screen. A type not listed stays UI_NONE and the click
        // does nothing.
        switch (m_kResTypes[nIndex])
        {
            case EResItemType.RIT_ResProduce:
                eUI = FULLSCREENUI.UI_RES_PRODUCE;
                break;
            case EResItemType.RIT_Decompose:
                eUI = FULLSCREENUI.UI_CARD_BROWSE;
                break;
            case EResItemType.RIT_LevelByCardSoul:
            case EResItemType.RIT_LevelByWarrior:
                eUI = FULLSCREENUI.UI_TUITU;
                break;
            case EResItemType.RIT_Lottery:
                eUI = FULLSCREENUI.UI_LOTTERY_CARD;
                break;
            case EResItemType.RIT_Challenge:
                eUI = FULLSCREENUI.UI_BOSS_CHALLENGE;
                break;
            case EResItemType.RIT_Hero:
                eUI = FULLSCREENUI.UI_ARENA;
                break;
            case EResItemType.RIT_Mall:
                eUI = FULLSCREENUI.UI_SHOP;
                break;
            case EResItemType.RIT_Activity:
                eUI = FULLSCREENUI.UI_ACTIVITY_BASE;
                break;
        }
        GoTo(eUI);
    }

    private void GoTo(FULLSCREENUI eUI)
    {
        if (eUI == FULLSCREENUI.UI_NONE)
        {
            return;
        }
        // Closing with false means jumping to another screen does not show the screen underneath
        // again, unlike the close button.
        Singleton<UIManager>.Instance().CloseDefeatUI(false);
        Singleton<UIManager>.Instance().ShowUI(eUI);
    }

    private void OnClose(GameObject kGo)
    {
        // A guide that hid the screen underneath shows it again on closing.
        Singleton<UIManager>.Instance().CloseDefeatUI(m_bShowFrontUI);
        // Once set, the screen underneath is switched on whatever m_bShowFrontUI holds.
        if (m_kFrontUI != null)
        {
            m_kFrontUI.SetActive(true);
        }
    }
}
