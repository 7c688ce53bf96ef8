/*
 * Keeps a list of active buffs keyed by m_nMainIndex and m_nIndex, and spawns one icon per new key
 * by cloning a hidden template under m_kParent. Icons call RemoveBuff themselves when their team
 * object disappears. That frees the key so the same buff can be added again.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICupCountryBuffItemMrg : MonoBehaviour
{
    public UICupCountryBuffItem m_kItem;
    public GameObject m_kParent;

    private BuffItem m_kBuff;

    private List<UICupCountryBuffItem> m_kList = new List<UICupCountryBuffItem>();
    private List<BuffItem> m_kBuffItemList = new List<BuffItem>();

    void Awake()
    {
        // The template is hidden so that only its clones appear.
        m_kItem.gameObject.SetActive(false);
    }

    public void AddBuff(BuffItem buff)
    {
        bool bIsHave = false;
        // Scans every recorded buff for the same key pair; a match means this buff already has an
        // icon and is skipped.
        for (int i = 0; i < m_kBuffItemList.Count; i++)
        {
            if (m_kBuffItemList[i].m_nMainIndex == buff.m_nMainIndex
                && m_kBuffItemList[i].m_nIndex == buff.m_nIndex)
            {
                bIsHave = true;
            }
        }

        if (!bIsHave)
        {
            // The buff is recorded before the clone is made, so its key counts as present even if
            // cloning fails below.
            m_kBuffItemList.Add(buff);

            GameObject parentObj = NGUITools.AddChild(m_kParent.gameObject, m_kItem.gameObject);
            if (parentObj == null)
                return;

            UICupCountryBuffItem parent = parentObj.GetComponent<UICupCountryBuffItem>();
            if (parent == null)
                return;
            parent.SetData(buff);
        }
    }

    public void RemoveBuff(int nIndex1, int nIndex2)
    {
        for (int i = 0; i < m_kBuffItemList.Count; i++)
        {
            if (m_kBuffItemList[i].m_nMainIndex == nIndex1
                && m_kBuffItemList[i].m_nIndex == nIndex2)
            {
                m_kBuffItemList.RemoveAt(i);
            }
        }
    }
}
