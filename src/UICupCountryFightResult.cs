/*
 * Shows the player's cup-country battle records as a list of rows. SetData asks
 * SYSCupCountrySystem for the records and shows the panel. The reply arrives as the
 * MN_CC_GetFightReport message, which runs RefreshUI. The first refresh clones the template row
 * ten times into the grid. Every later refresh reuses those rows, filling one row per record and
 * hiding the rest.
 */
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using System;

public class UICupCountryFightResult : MonoBehaviour
{
    public UIGrid m_kGrid;

    public UICupCountryFightResultItem m_kItem;

    /// <summary>
    /// Fixed row count, so records past the tenth are not shown.
    /// </summary>
    private const int Max_Count = 10;

    private List<UICupCountryFightResultItem> m_kListItem = new List<UICupCountryFightResultItem>();

    private CCSelfBRecordList m_kBattleRecord;

    void Awake ()
    {
        MessageHelper.AddListener(MessageName.MN_CC_GetFightReport, RefreshUI);
    }

    void OnDestroy ()
    {
        MessageHelper.RemoveListener(MessageName.MN_CC_GetFightReport, RefreshUI);
    }

    void Start()
    {
        
    }

    public void SetData()
    {
        Singleton<SYSCupCountrySystem>.Instance().OnReqBattleRecord();
        m_kItem.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
    }

    void RefreshUI()
    {
        if (m_kListItem.Count == 0)
        {
            m_kItem.gameObject.SetActive(false);

            for (int i = 0; i < Max_Count; ++i)
            {
                GameObject temp = NGUITools.AddChild(m_kGrid.gameObject, m_kItem.gameObject);

                if (temp == null)
                {
                    // A failed clone ends this refresh. Rows already added stay in the list, and
                    // since the list is then non-empty, later refreshes use only those rows.
                    return;
                }

                UICupCountryFightResultItem temp1 = temp.GetComponent<UICupCountryFightResultItem>();

                if (temp1 == null)
                {
                    return;
                }

                m_kListItem.Add(temp1);
            }
        }

        m_kBattleRecord = Singleton<SYSCupCountrySystem>.Instance().GetBattleRecord();

        for (int i = 0; i < m_kListItem.Count; ++i )
        {
            // A null record set, a null list or an index past the list end hides the row. For
            // example, 3 records fill rows 0 to 2 and hide rows 3 to 9.
            if (m_kBattleRecord == null || m_kBattleRecord.battleList == null || i >= m_kBattleRecord.battleList.Count)
            {
                m_kListItem[i].gameObject.SetActive(false);
                continue;
            }

            m_kListItem[i].SetData(m_kBattleRecord.battleList[i]);
        }

        // Asks the grid to lay out its children again after rows were shown or hidden.
        m_kGrid.repositionNow = true;
    }
}
