/*
 * Fills an activity panel from the activity table and a reward-step list, and rebuilds whenever
 * the accumulation data's dirty flag changes, polled each frame. SetData sets the id, may spring
 * the list back to its top and rebuilds. RefreshUI draws the picture, title and time and hands
 * each step to a pooled row.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Activity panel with one reward row per step (friend invites, stepped and independent
/// accumulation): the activity's picture, title and time, and a UIActivityPanelItem1 row for each
/// reward step; it rebuilds when the accumulation data changes.
/// </summary>
public class UIActivityPanel1 : MonoBehaviour
{
    public UITexture m_kTexBg;
    public UILabel m_kLabTitle;
    public UILabel m_kLabTime;
    public UIGrid m_kGrid;
    public UIActivityPanelItem1 m_kItem;
    public SpringPanel m_kSpring;

    private int m_nActivityId = 0;
    private List<UIActivityPanelItem1> m_kRows = new List<UIActivityPanelItem1>();
    private int m_nDirtyflag = 0;

    void Awake()
    {
        if (m_kItem != null)
        {
            m_kItem.gameObject.SetActive(false);
        }
        // Taking the current flag here means Update rebuilds only on later changes; the first
        // build comes from SetData.
        m_nDirtyflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_AccumulationActivityAsset);
    }

    void Update()
    {
        int nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_AccumulationActivityAsset);
        if (nDirty != m_nDirtyflag)
        {
            m_nDirtyflag = nDirty;
            RefreshUI();
        }
    }

    /// <summary>
    /// Shows nActivityID; bResetPosition springs the list back to its top.
    /// </summary>
    public void SetData(int nActivityID, bool bResetPosition)
    {
        m_nActivityId = nActivityID;
        // The reset happens only when asked, so a rebuild without it keeps the scroll position.
        if (bResetPosition && m_kSpring != null)
        {
            m_kSpring.target.y = 0f;
            m_kSpring.enabled = true;
        }
        RefreshUI();
        gameObject.SetActive(true);
    }

    private void RefreshUI()
    {
        // An id missing from the table stops the rebuild and leaves the last shown panel
        // unchanged.
        CSVActivity.Item kItem = CSVActivity.Instance().GetItem(m_nActivityId);
        if (kItem == null)
        {
            return;
        }
        if (m_kTexBg != null)
        {
            RenderUtility.LoadUITexture(m_kTexBg, Path.Combine("UI/Activity", kItem.strGBBasePic), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
        }
        if (m_kLabTitle != null)
        {
            m_kLabTitle.text = kItem.strDefaultTitle;
        }
        if (m_kLabTime != null)
        {
            m_kLabTime.text = Singleton<SYSActivitySystem>.Instance().GetActivityLastTime(m_nActivityId);
        }

        // The step list comes from the accumulation activity when the id names one, or from the
        // invite list for a friend-invite activity; otherwise it stays empty, which hides every
        // row.
        List<ActivityData> kList = new List<ActivityData>();
        SYSActivityAccumulation kAccumulation = Singleton<SYSActivitySystem>.Instance().GetAcivity(m_nActivityId) as SYSActivityAccumulation;
        if (kAccumulation != null)
        {
            kList = kAccumulation.GetAccumulationActivityDataList(m_nActivityId);
        }
        else if (kItem.nType == (int)EActivityType.EAT_FriendInvite)
        {
            kList = Singleton<SYSActivitySystem>.Instance().GetInviteActivityDataList();
        }

        if (m_kItem == null || m_kGrid == null)
        {
            return;
        }
        // Rows are pooled from the hidden template: with 4 steps and 6 rows, rows 0 to 3 get steps
        // 0 to 3 and rows 4 and 5 are hidden.
        while (m_kRows.Count < kList.Count)
        {
            GameObject kGo = NGUITools.AddChild(m_kGrid.gameObject, m_kItem.gameObject);
            m_kRows.Add(kGo.GetComponent<UIActivityPanelItem1>());
        }
        for (int i = 0; i < m_kRows.Count; ++i)
        {
            if (i < kList.Count)
            {
                m_kRows[i].SetData(m_nActivityId, i, kList[i]);
            }
            else
            {
                m_kRows[i].gameObject.SetActive(false);
            }
        }
        m_kGrid.repositionNow = true;
    }
}
