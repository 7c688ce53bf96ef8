/*
 * Shows an event's title and NPC head and fills one button per choice index. SetData removes the
 * quest id from the front of the list it is given, which changes the caller's list. For [50, 1,
 * 3], the buttons get choices 1 and 3 and the rest are hidden.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class UICupCountryEventChoice : MonoBehaviour
{
    public UILabel m_kLabTitle;
    public UITexture m_kTexHead;
    public List<UICupCountryEventChoiceItem> m_kListButton = new List<UICupCountryEventChoiceItem>();

    private CSVCupCountryQuest.Item m_kItem;

    public void SetData(List<int> kList)
    {
        m_kItem = CSVCupCountryQuest.Instance().GetItem(kList[0]);
        if (m_kItem == null)
            return;

        kList.RemoveAt(0);

        m_kLabTitle.text = m_kItem.strTitle;
        RenderUtility.LoadUITexture(m_kTexHead, "npc/icon/" + m_kItem.strIcon);

        for (int i = 0; i < m_kListButton.Count; i++)
        {
            if (i < kList.Count)
            {
                m_kListButton[i].SetData(m_kItem, kList[i]);
            }
            else
            {
                m_kListButton[i].gameObject.SetActive(false);
            }
        }

        // The panel becomes visible only after the quest lookup has succeeded.
        this.gameObject.SetActive(true);
    }
}
