/*
 * Stage panel for a rich-card activity. SetData stores the activity id and fills the texts and
 * reward icons from the first stage given. The fight and repeat buttons look the activity up by
 * that id, send their request through it and close the panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stage card of the rich-card activity: the stage's name, drop description and reward icons;
/// the fight button pays the orders and enters the stage, the sweep button repeats it, the close
/// button hides the card.
/// </summary>
public class UIActivityLevelInfo : MonoBehaviour
{
    public UILabel m_kLabLevelName;
    public UILabel m_kLabLevelDesc;
    public UILabel m_kLabDropDesc;
    public UIGrid m_kGrid;
    public GameObject m_kBtnFight;
    public GameObject m_kBtnRepeat;
    public GameObject m_kBtnClose;

    private int m_nActivityID = 0;
    /// <summary>
    /// Pool of reward icons, grown as needed and never shrunk; icons beyond the current reward
    /// count are hidden and reused later.
    /// </summary>
    private List<UIItemIcon> m_kIcons = new List<UIItemIcon>();

    void Start()
    {
        if (m_kBtnFight != null)
        {
            UIEventListener.Get(m_kBtnFight).onClick += OnFight;
        }
        if (m_kBtnRepeat != null)
        {
            UIEventListener.Get(m_kBtnRepeat).onClick += OnRepeat;
        }
        if (m_kBtnClose != null)
        {
            UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        }
    }

    /// <summary>
    /// Shows the first stage of kList for activity nActivityID.
    /// </summary>
    public void SetData(List<LevelInfo> kList, int nActivityID)
    {
        m_nActivityID = nActivityID;
        // An empty or null list still changes the activity id but leaves the texts and icons as
        // they were.
        if (kList == null || kList.Count == 0)
        {
            return;
        }
        LevelInfo kInfo = kList[0];
        UT_UIHelper.SetText(m_kLabLevelName, kInfo.m_strLevelName);
        UT_UIHelper.SetText(m_kLabLevelDesc, kInfo.m_strLevelDesc);
        UT_UIHelper.SetText(m_kLabDropDesc, kInfo.m_strDropDesc);

        if (m_kGrid == null)
        {
            return;
        }
        // Three rewards with five pooled icons use the first three and hide two; six rewards first
        // add one new icon to the grid.
        while (m_kIcons.Count < kInfo.m_kListRewardItem.Count)
        {
            UIItemIcon kIcon = SYSInfoSystem.Instance().GetItemIcon();
            UIManager.AddChild(m_kGrid.gameObject, kIcon.gameObject);
            m_kIcons.Add(kIcon);
        }
        for (int i = 0; i < m_kIcons.Count; ++i)
        {
            bool bUsed = i < kInfo.m_kListRewardItem.Count;
            m_kIcons[i].gameObject.SetActive(bUsed);
            if (bUsed)
            {
                m_kIcons[i].SetData(kInfo.m_kListRewardItem[i]);
            }
        }
        // The grid lays its visible children out again after the count changes.
        m_kGrid.repositionNow = true;
    }

    private SYSAcivityRichCard GetActivity()
    {
        return Singleton<SYSActivitySystem>.Instance().GetAcivity(m_nActivityID) as SYSAcivityRichCard;
    }

    private void OnFight(GameObject kGo)
    {
        SYSAcivityRichCard kActivity = GetActivity();
        if (kActivity != null)
        {
            kActivity.OnReqDeductOrder();
        }
        // The panel closes whether or not the activity was found.
        OnClose(null);
    }

    private void OnRepeat(GameObject kGo)
    {
        SYSAcivityRichCard kActivity = GetActivity();
        if (kActivity != null)
        {
            kActivity.OnReqRepeatRichCard();
        }
        OnClose(null);
    }

    private void OnClose(GameObject kGo)
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Activity_RichCardInfo);
    }
}
