using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Battle notices of equipment (traps and the like) being triggered: each shows the general it hit
/// (or "creature"), on which side, and the equipment's icon, for m_fShowTime seconds; at most
/// m_nMaxCount are shown at once, the newest on top.
/// </summary>
public class UIEquipmentTriggerInfo : MonoBehaviour
{
    public GameObject m_kItemTemplate;      // a "Name" label and a UITexture icon
    public int m_nMaxCount = 3;
    public float m_fShowTime = 3f;
    public float m_fLineHeight = 40f;
    public Color m_kBlueColor = new Color(0.4f, 0.6f, 1f, 1f);
    public Color m_kRedColor = new Color(1f, 0.4f, 0.4f, 1f);

    private class Entry
    {
        public GameObject m_kGo;
        public float m_fTime;
    }

    private List<Entry> m_kEntries = new List<Entry>();

    void Awake()
    {
        if (m_kItemTemplate != null)
        {
            m_kItemTemplate.SetActive(false);
        }
    }

    /// <summary>
    /// The warrior of card nCardCsvID (blue side or not, creature or general) set off the
    /// equipment whose icon is strIcon.
    /// </summary>
    public void AddInfo(int nCardCsvID, string strIcon, bool bBlueSide, bool bCreature)
    {
        if (m_kItemTemplate == null)
        {
            return;
        }
        GameObject kGo = NGUITools.AddChild(m_kItemTemplate.transform.parent.gameObject, m_kItemTemplate);
        kGo.SetActive(true);

        string strName = string.Empty;
        if (!bCreature)
        {
            CSVCard.Item kCard = CSVCard.Instance().GetItem(nCardCsvID);
            strName = (kCard != null) ? kCard.strName : string.Empty;
        }
        Transform kNameTrans = kGo.transform.Find("Name");
        UILabel kName = (kNameTrans != null) ? kNameTrans.GetComponent<UILabel>() : null;
        if (kName != null)
        {
            kName.text = strName;
            kName.color = bBlueSide ? m_kBlueColor : m_kRedColor;
        }
        UITexture kIcon = kGo.GetComponentInChildren<UITexture>();
        if (kIcon != null && !string.IsNullOrEmpty(strIcon))
        {
            RenderUtility.LoadUITexture(kIcon, strIcon, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
        }

        Entry kEntry = new Entry();
        kEntry.m_kGo = kGo;
        kEntry.m_fTime = 0f;
        m_kEntries.Insert(0, kEntry);
        while (m_kEntries.Count > m_nMaxCount)
        {
            Destroy(m_kEntries[m_kEntries.Count - 1].m_kGo);
            m_kEntries.RemoveAt(m_kEntries.Count - 1);
        }
        Layout();
    }

    void Update()
    {
        bool bChanged = false;
        for (int i = m_kEntries.Count - 1; i >= 0; --i)
        {
            m_kEntries[i].m_fTime += Time.deltaTime;
            if (m_kEntries[i].m_fTime >= m_fShowTime)
            {
                Destroy(m_kEntries[i].m_kGo);
                m_kEntries.RemoveAt(i);
                bChanged = true;
            }
        }
        if (bChanged)
        {
            Layout();
        }
    }

    private void Layout()
    {
        Vector3 kBase = m_kItemTemplate.transform.localPosition;
        for (int i = 0; i < m_kEntries.Count; ++i)
        {
            m_kEntries[i].m_kGo.transform.localPosition = kBase - new Vector3(0f, m_fLineHeight * i, 0f);
        }
    }
}
