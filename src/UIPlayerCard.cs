/*
 * Stores one card's guid, bonus-removal list and display type, hands them to the UICard component
 * on the same object to draw, and then shows the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPlayerCard : MonoBehaviour {
    int m_nGuid = 0;
    List<ECardBonusType> m_kBonusRemoveList = new List<ECardBonusType>();
    EBigCardDisplayType m_eDisplayType = EBigCardDisplayType.DT_Big;

    public void SetCardGuid(int nGuid, List<ECardBonusType> kRemoveList = null, EBigCardDisplayType eType = EBigCardDisplayType.DT_Big)
    {
        m_nGuid = nGuid;
        // The list is stored as passed, including null.
        m_kBonusRemoveList = kRemoveList;
        m_eDisplayType = eType;

        GetComponent<UICard>().SetData(m_nGuid, null, null, m_kBonusRemoveList, m_eDisplayType);

        gameObject.SetActive(true);
    }

    public int GetGuid()
    {
        return m_nGuid;
    }
}
