/*
 * Lists the guilds that have placed flags on one city, in up to 50 reusable rows. SetData stores
 * the city, creates the rows the first time, asks the cup-country system for that city's flags and
 * shows the panel. The reply comes back as a MN_CC_ShowCityFlag message to RefreshUI, which fills
 * rows in order, hides the unused ones and scrolls back to the top. Start shows the confirm button
 * only for guild co-leaders and leaders. The confirm button passes the city to the main panel's
 * flag-time setting and closes this panel.
 */
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;

public class UICupCountryNotice : MonoBehaviour
{
    /// <summary>
    /// Fixed row pool size. Flags beyond this count are not shown.
    /// </summary>
    private const int Max_Item_Count = 50;

    public UICupCountry m_kMainPanel;

    public UICupCountryNoticeItem m_kItem;
    public UIGrid m_kGrid;

    public GameObject m_kBtnConfirm;
    public GameObject m_kBtnClose;

    private List<UICupCountryNoticeItem> m_kItemList = new List<UICupCountryNoticeItem>();

    private CCGuildFlags m_kCityFlag;
    private int m_nCityID;

    public SpringPanel m_kSpring;

    void Start()
    {
        UIEventListener kBtnMark = UIEventListener.Get(m_kBtnConfirm);
        kBtnMark.onClick += OnMark;

        UIEventListener kBtnClose = UIEventListener.Get(m_kBtnClose);
        kBtnClose.onClick += OnClose;

        MessageHelper.AddListener<CCGuildFlags>(MessageName.MN_CC_ShowCityFlag, RefreshUI);
        SCGuildMemberInfo member_info = Singleton<SYSGuild>.Instance().GetMemberInfo();
        // With no guild member info the confirm button keeps its default visibility.
        if (member_info == null || member_info.member_self == null)
        {
            return;
        }


        switch ((int)member_info.member_self.title)
        {
            case (int)EMemberTitle.EMEMBER: // 军团成员
                m_kBtnConfirm.SetActive(false);
                break;

            case (int)EMemberTitle.ECOLEADER: // 副军团长
                UIEventListener kBtnMarkMGrOrVP = UIEventListener.Get(m_kBtnConfirm);
                kBtnMarkMGrOrVP.onClick += OnMark;
                m_kBtnConfirm.SetActive(true);
                break;
            case (int)EMemberTitle.EGULEADER: // 军团长
                UIEventListener kBtnMarkM = UIEventListener.Get(m_kBtnConfirm);
                kBtnMarkM.onClick += OnMark;
                m_kBtnConfirm.SetActive(true);
                break;
            default:
                break;
        }
    }

    void OnDestroy()
    {
        MessageHelper.RemoveListener<CCGuildFlags>(MessageName.MN_CC_ShowCityFlag, RefreshUI);
    }

    public void SetData(int nCityID)
    {
        m_nCityID = nCityID;

        if (m_kItemList.Count == 0)
        {
            m_kItem.gameObject.SetActive(false);
            // Rows are created only when the pool is empty, so later calls reuse them.
            for (int i = 0; i < Max_Item_Count; ++i)
            {
                GameObject go = NGUITools.AddChild(m_kGrid.gameObject, m_kItem.gameObject);
                UICupCountryNoticeItem item = go.GetComponent<UICupCountryNoticeItem>();
                if (item == null)
                {
                    // A clone without the item component stops creation, and the pool keeps the
                    // rows made so far.
                    return;
                }

                m_kItemList.Add(item);
            }
        }

        Singleton<SYSCupCountrySystem>.Instance().OnReqGetCityFlag(m_nCityID);
        gameObject.SetActive(true);
    }

    void RefreshUI(CCGuildFlags data)
    {
        m_kCityFlag = data;

        for (int i = 0; i < m_kItemList.Count; ++i)
        {
            // Rows past the flag count, or all rows when the reply or its list is null, get null
            // and hide themselves.
            if (m_kCityFlag == null || m_kCityFlag.guildFlag == null || i >= m_kCityFlag.guildFlag.Count)
            {
                m_kItemList[i].SetData(null);
            }
            else
            {
                m_kItemList[i].SetData(m_kCityFlag.guildFlag[i]);
            }
        }

        m_kGrid.repositionNow = true;
        // Sets the spring target's y to 0 and enables it, which moves the scroll view back to the
        // first row.
        m_kSpring.target.y = 0;
        m_kSpring.enabled = true;
    }

    void OnMark(GameObject kGo)
    {
        m_kMainPanel.OnShowSetFlagTime(m_nCityID);
        OnClose(null);
    }
    void OnClose(GameObject kGo)
    {
        gameObject.SetActive(false);
    }
}
