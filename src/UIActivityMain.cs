/*
 * Keeps a list of open campaign-kind activities in step with the activity system by polling its
 * dirty flag each frame. RefreshUI rebuilds the id list and the banners and keeps the selection
 * valid. ShowActivity marks the selected banner and shows its picture and time. The banners' click
 * message and the join button act on the selected id, and the close button closes the screen.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Campaign screen (the activities played as battles): one banner per open activity of the
/// campaign kind with its picture, name and time left; choosing a banner shows its description,
/// the join button joins the chosen activity, the close button closes the screen. The list
/// follows the activity system's changes.
/// </summary>
public class UIActivityMain : MonoBehaviour
{
    public UIGrid m_kGridBanner;
    public UIActivityBannerItem m_kItemBanner;
    public UITexture m_kTexDesc;
    public UILabel m_kLabTime;
    public GameObject m_kBtnJoin;
    public GameObject m_kBtnClose;
    public GameObject m_kEmpty;

    private List<UIActivityBannerItem> m_kBanners = new List<UIActivityBannerItem>();
    private List<int> m_kActivityIDs = new List<int>();
    private int m_nCurActivityID = 0;
    /// <summary>
    /// Starts at -1, so the first Update builds the list unless the system's flag is itself -1.
    /// </summary>
    private int m_nDirtyFlag = -1;

    void Start()
    {
        if (m_kItemBanner != null)
        {
            m_kItemBanner.gameObject.SetActive(false);
        }
        if (m_kBtnJoin != null)
        {
            UIEventListener.Get(m_kBtnJoin).onClick += OnJoin;
        }
        if (m_kBtnClose != null)
        {
            UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        }
        // A banner tells of its click through this message.
        MessageHelper.AddListener<int>(MessageName.MN_UI_ActivityChangeIndex, OnChangeIndex);
    }

    void OnDestroy()
    {
        // Removes the message listener added in Start, so a destroyed screen gets no more banner
        // clicks.
        MessageHelper.RemoveListener<int>(MessageName.MN_UI_ActivityChangeIndex, OnChangeIndex);
    }

    void Update()
    {
        int nDirty = Singleton<SYSActivitySystem>.Instance().GetDirtyFlag();
        if (nDirty != m_nDirtyFlag)
        {
            m_nDirtyFlag = nDirty;
            RefreshUI();
        }
    }

    private void RefreshUI()
    {
        m_kActivityIDs.Clear();
        foreach (int nID in Singleton<SYSActivitySystem>.Instance().GetOpenActivity())
        {
            CSVActivity.Item kItem = CSVActivity.Instance().GetItem(nID);
            if (kItem == null)
            {
                continue;
            }
            // Only ids whose table type the activity system sorts into the campaign show type are
            // listed; ids missing from the table are skipped.
            if (Singleton<SYSActivitySystem>.Instance().IsNormalActivity((EActivityType)kItem.nType) == EActivityShowType.EAST_ZhengTao)
            {
                m_kActivityIDs.Add(nID);
            }
        }

        if (m_kItemBanner != null && m_kGridBanner != null)
        {
            // Banners are pooled from the hidden template: they are added when the list grows and
            // hidden, not destroyed, when it shrinks.
            while (m_kBanners.Count < m_kActivityIDs.Count)
            {
                GameObject kGo = NGUITools.AddChild(m_kGridBanner.gameObject, m_kItemBanner.gameObject);
                m_kBanners.Add(kGo.GetComponent<UIActivityBannerItem>());
            }
            for (int i = 0; i < m_kBanners.Count; ++i)
            {
                bool bUsed = i < m_kActivityIDs.Count;
                m_kBanners[i].gameObject.SetActive(bUsed);
                if (bUsed)
                {
                    m_kBanners[i].SetData(m_kActivityIDs[i]);
                }
            }
            m_kGridBanner.repositionNow = true;
        }

        if (m_kEmpty != null)
        {
            m_kEmpty.SetActive(m_kActivityIDs.Count == 0);
        }
        // The selection survives a refresh only if its id is still listed; otherwise it moves to
        // the first id, or to 0 when none is open.
        if (!m_kActivityIDs.Contains(m_nCurActivityID))
        {
            m_nCurActivityID = (m_kActivityIDs.Count > 0) ? m_kActivityIDs[0] : 0;
        }
        ShowActivity();
    }

    private void ShowActivity()
    {
        // Banners and ids share the same index, so only the first as many banners as there are ids
        // get marked.
        for (int i = 0; i < m_kBanners.Count && i < m_kActivityIDs.Count; ++i)
        {
            m_kBanners[i].SetSelect(m_kActivityIDs[i] == m_nCurActivityID);
        }
        // With no selection (0) the picture and time keep what they last showed.
        if (m_nCurActivityID == 0)
        {
            return;
        }
        if (m_kTexDesc != null)
        {
            RenderUtility.LoadUITexture(m_kTexDesc, System.IO.Path.Combine("UI/Activity", Singleton<SYSActivitySystem>.Instance().GetAcivityBaseGBTexture(m_nCurActivityID)), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, RenderUtility.ACTIVITY_DESC_DEFAULT);
        }
        if (m_kLabTime != null)
        {
            m_kLabTime.text = Singleton<SYSActivitySystem>.Instance().GetActivityLastTime(m_nCurActivityID);
        }
    }

    private void OnChangeIndex(int nActivityID)
    {
        // A click for an id not in the current list is ignored.
        if (m_kActivityIDs.Contains(nActivityID))
        {
            m_nCurActivityID = nActivityID;
            ShowActivity();
        }
    }

    private void OnJoin(GameObject kGo)
    {
        // Nothing is joined while no activity is selected.
        if (m_nCurActivityID != 0)
        {
            Singleton<SYSActivitySystem>.Instance().JoinActivity(m_nCurActivityID);
        }
    }

    private void OnClose(GameObject kGo)
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_ACTIVITY_GAME);
    }
}
