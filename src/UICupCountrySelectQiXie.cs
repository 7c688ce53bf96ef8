/*
 * Shows one entry from the local player's qixies list and lets the player pick it. SetData reads
 * that list from SYSCupCountrySystem and checks the index against it. It then fills the name from
 * CSVCupCountryQixie and the description, and greys or highlights the entry depending on whether
 * the list value is zero. That choice is stored in bHasFlag, and OnClick uses it to decide whether
 * to send ReqModifyQixie and close the member panel's select UI.
 */
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;


public class UICupCountrySelectQiXie : MonoBehaviour
{
	public UICupCountryMemberList m_kPanelMember;

	public UILabel m_kLabName;

	public GameObject m_kTexIconHave;

	public GameObject m_kTexIconNotHave;

	public UILabel m_kLabDesc;

    public GameObject m_kTexCurSelected;

	int m_nIndex = 0;

	bool bHasFlag = false;

    sanguoprotocol.CCPlayer m_kPlayerInfo = null;

    /// <summary>
    /// Any early return leaves the labels, m_nIndex and bHasFlag from the previous call untouched,
    /// so a stale entry stays clickable. m_kPlayerInfo is replaced before the index checks.
    /// </summary>
    public void SetData(int nIndex, sanguoprotocol.CCPlayer playerInfo)
	{
        if (playerInfo == null)
        {
            return;
        }

        m_kPlayerInfo = playerInfo;

        List<int> qixies = Singleton<SYSCupCountrySystem>.Instance().getMyselfInfo().qixies;
        if (qixies == null || qixies.Count == 0)
        {
            return;
        }
        if (nIndex < 0 || nIndex >= qixies.Count)
        {
            return;
        }

		m_nIndex = nIndex;

        // Only indices 0 to 2 get a description, so a higher valid index keeps whatever text the
        // label already had.
        switch (nIndex)
        {
            case 0:
                m_kLabDesc.text = ConstString.UI_CupCountry_InstructionsQixie1;
			break;
            case 1:
                m_kLabDesc.text = ConstString.UI_CupCountry_InstructionsQixie2;
			break;
            case 2:
                m_kLabDesc.text = ConstString.UI_CupCountry_InstructionsQixie3;
			break;
		}
        string strName = string.Empty;
        CSVCupCountryQixie.Instance().GetName(nIndex, out strName);
		m_kLabName.text = strName;

        // A zero value means the entry is not available: it is drawn grey with the not-have icon
        // and no selection marker, and clicks are ignored.
        if (qixies[nIndex] == 0)
		{
			m_kLabName.color = new Color(0.6f, 0.6f, 0.6f);
			m_kLabDesc.color = new Color(0.6f, 0.6f, 0.6f);
			m_kTexIconHave.SetActive(false);
			m_kTexIconNotHave.SetActive(true);
            m_kTexCurSelected.SetActive(false);

			bHasFlag = false;
		}
		else
		{
			m_kLabName.color = new Color(1.0f, 1.0f, 1.0f); 
			m_kLabDesc.color = new Color(1.0f, 1.0f, 1.0f);
			m_kTexIconHave.SetActive(true);
			m_kTexIconNotHave.SetActive(false);
            m_kTexCurSelected.SetActive(true);			

			bHasFlag = true;
		}
	}

	void OnClick()
	{
		if (bHasFlag)
		{
			Singleton<SYSCupCountrySystem>.Instance().ReqModifyQixie(m_nIndex);
			m_kPanelMember.ShowSelectUI(false);
		}
	}

}
