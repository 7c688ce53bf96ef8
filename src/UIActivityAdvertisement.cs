/*
 * Pages through a list of activity ids one at a time. SetData copies the ids and shows the first
 * page. ShowPage draws the page at m_nIndex: it switches the arrows and the page count, then sets
 * the banner picture and the title. The arrow, drag, join and close handlers wired in Start either
 * move m_nIndex and redraw, or act on the activity at it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Advertisement of running activities shown after login: one page per activity with its banner
/// picture; the arrows (or a drag) turn the pages, the join button joins the activity shown, the
/// close button closes the advertisement.
/// </summary>
public class UIActivityAdvertisement : MonoBehaviour
{
    public UITexture m_kTexBanner;
    public UILabel m_kLabTitle;
    public UILabel m_kLabPage;
    public GameObject m_kBtnPrev;
    public GameObject m_kBtnNext;
    public GameObject m_kBtnJoin;
    public GameObject m_kBtnClose;

    /// <summary>
    /// Own copy of the ids, never null; SetData replaces it, so later changes to the caller's list
    /// do not reach the pages.
    /// </summary>
    private List<int> m_kActivityIDs = new List<int>();
    private int m_nIndex = 0;

    void Start()
    {
        if (m_kBtnPrev != null)
        {
            UIEventListener.Get(m_kBtnPrev).onClick += OnPrev;
        }
        if (m_kBtnNext != null)
        {
            UIEventListener.Get(m_kBtnNext).onClick += OnNext;
        }
        if (m_kBtnJoin != null)
        {
            UIEventListener.Get(m_kBtnJoin).onClick += OnJoin;
        }
        if (m_kBtnClose != null)
        {
            UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        }
        if (m_kTexBanner != null)
        {
            UIEventListener.Get(m_kTexBanner.gameObject).onDrag += OnDragBanner;
        }
    }

    public void SetData(List<int> kActivityIDs)
    {
        m_kActivityIDs = (kActivityIDs != null) ? new List<int>(kActivityIDs) : new List<int>();
        m_nIndex = 0;
        ShowPage();
    }

    private void ShowPage()
    {
        // With no ids both arrows are hidden and the page label is cleared, while the banner and
        // title keep whatever they showed before.
        bool bAny = m_kActivityIDs.Count > 0;
        // An arrow shows only where a page lies that way: with 3 ids, index 0 shows only next and
        // index 2 shows only previous.
        if (m_kBtnPrev != null)
        {
            m_kBtnPrev.SetActive(bAny && m_nIndex > 0);
        }
        if (m_kBtnNext != null)
        {
            m_kBtnNext.SetActive(bAny && m_nIndex < m_kActivityIDs.Count - 1);
        }
        if (m_kLabPage != null)
        {
            // The page label is one-based, so index 1 of 5 ids reads "2/5".
            m_kLabPage.text = bAny ? string.Format("{0}/{1}", m_nIndex + 1, m_kActivityIDs.Count) : string.Empty;
        }
        if (!bAny)
        {
            return;
        }

        int nID = m_kActivityIDs[m_nIndex];
        if (m_kTexBanner != null)
        {
            // The picture file name comes from the activity system and is joined under
            // UI/Activity.
            RenderUtility.LoadUITexture(m_kTexBanner, System.IO.Path.Combine("UI/Activity", Singleton<SYSActivitySystem>.Instance().GetAcivityBaseGBTexture(nID)), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, RenderUtility.ACTIVITY_DESC_DEFAULT);
        }
        CSVActivity.Item kItem = CSVActivity.Instance().GetItem(nID);
        if (m_kLabTitle != null)
        {
            m_kLabTitle.text = (kItem != null) ? kItem.strDefaultTitle : string.Empty;
        }
    }

    private void OnPrev(GameObject kGo)
    {
        if (m_nIndex > 0)
        {
            --m_nIndex;
            ShowPage();
        }
    }

    private void OnNext(GameObject kGo)
    {
        if (m_nIndex < m_kActivityIDs.Count - 1)
        {
            ++m_nIndex;
            ShowPage();
        }
    }

    private void OnDragBanner(GameObject kGo, Vector2 kDelta)
    {
        // Each drag event is judged by its own horizontal delta. More than 20 to the right goes
        // back a page, more than 20 to the left goes forward, and smaller moves do nothing.
        if (kDelta.x > 20f)
        {
            OnPrev(kGo);
        }
        else if (kDelta.x < -20f)
        {
            OnNext(kGo);
        }
    }

    private void OnJoin(GameObject kGo)
    {
        // The id is read before the advertisement closes, and then the activity is joined; with no
        // ids the button does nothing.
        if (m_nIndex < m_kActivityIDs.Count)
        {
            int nID = m_kActivityIDs[m_nIndex];
            OnClose(null);
            Singleton<SYSActivitySystem>.Instance().JoinActivity(nID);
        }
    }

    private void OnClose(GameObject kGo)
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Activity_Advertisement);
    }
}
