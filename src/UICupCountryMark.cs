/*
 * Shows the guild flags placed on one city. SetData fetches the flags and hides the panel for
 * ENS_NULL. On first use it clones the template item fifteen times, then gives each item the flag
 * at the same index if that flag is on this city, and null otherwise. Hide clears every item.
 */
using UnityEngine;
using sanguoprotocol;

public class UICupCountryMark : MonoBehaviour {

    public UICupCountryCityItem m_kMainPanel;

    public UICupCountryMarkItem m_kItem;

    private const int Max_Item_Count = 15;

    private CCGuildFlags m_kGuildFLags;

    private System.Collections.Generic.List<UICupCountryMarkItem> m_kItemList = new System.Collections.Generic.List<UICupCountryMarkItem>();

    private int m_nCityId;

    private ECupCountryShowNotice m_eFlagType;

    public void SetData(ECupCountryShowNotice eType,int nCityID)
    {
        m_kGuildFLags = Singleton<SYSCupCountrySystem>.Instance().GetGuildFlags();

        m_eFlagType = eType;

        m_nCityId = nCityID;

        //没有显示旗 直接返回
        if (m_eFlagType == ECupCountryShowNotice.ENS_NULL)
        {
            this.gameObject.SetActive(false);
            return;
        }

        if (m_kItemList.Count == 0)
        {
            m_kItem.gameObject.SetActive(false);

            for (int i = 0; i < Max_Item_Count; ++i)
            {
                GameObject temp = NGUITools.AddChild(this.gameObject, m_kItem.gameObject);

                if (temp == null)
                {
                    // A failed clone ends setup early. The items already added are reused by later
                    // calls.
                    return;
                }

                UICupCountryMarkItem temp1 = temp.GetComponent<UICupCountryMarkItem>();

                if (temp1 == null)
                {
                    return;
                }
                m_kItemList.Add(temp1);
            }
        }

        bool isMyFaction = m_kMainPanel.IsMyFaction();

        for (int i = 0; i < m_kItemList.Count; ++i)
        {
            // Item i pairs only with flag i. For example, flag 3 on another city gives item 3 null
            // even if a later flag is on this city, and flags past index 14 are never shown.
            if (m_kGuildFLags == null || m_kGuildFLags.guildFlag == null || i >= m_kGuildFLags.guildFlag.Count || m_kGuildFLags.guildFlag[i].cityId != m_nCityId)
            {
                m_kItemList[i].SetData(null, isMyFaction, i);
            }
            else
            {
                m_kItemList[i].SetData(m_kGuildFLags.guildFlag[i], isMyFaction, i);
            }
        }

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Clears the items but leaves the object active.
    /// </summary>
    public void Hide()
    {
        for (int i = 0; i < m_kItemList.Count; ++i)
        {
            m_kItemList[i].SetData(null, m_kMainPanel.IsMyFaction(), i);
        }
    }
}
