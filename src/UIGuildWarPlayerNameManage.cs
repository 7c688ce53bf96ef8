using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Name plates over the soldiers of a guild war battle: one plate per warrior added (its name in
/// its side's colour), placed each time the warrior reports its position (SetNameInfo) at that
/// point of the screen, in UI units of the root; ShowAll shows or hides every plate, UpdatePos
/// places them all again at the last positions.
/// </summary>
public class UIGuildWarPlayerNameManage : MonoBehaviour
{
    public UILabel m_kItem;
    public Color m_kRedColor = new Color(1f, 0.35f, 0.35f, 1f);
    public Color m_kBlueColor = new Color(0.4f, 0.6f, 1f, 1f);
    /// <summary>
    /// Height of a plate above its warrior, in world units.
    /// </summary>
    public float m_fHeight = 3f;

    private class NameInfo
    {
        public UILabel m_kLabel;
        public bool m_bShow;
        public Vector3 m_kWorldPos;
    }

    private Dictionary<uint, NameInfo> m_kNames = new Dictionary<uint, NameInfo>();
    private bool m_bShowAll = true;
    private UIRoot m_kRoot;

    void Awake()
    {
        if (m_kItem != null)
        {
            m_kItem.gameObject.SetActive(false);
        }
    }

    public void AddName(int nID, int nGroup, string strName)
    {
        uint uID = (uint)nID;
        NameInfo kInfo;
        if (!m_kNames.TryGetValue(uID, out kInfo))
        {
            if (m_kItem == null)
            {
                return;
            }
            GameObject kGo = NGUITools.AddChild(m_kItem.transform.parent.gameObject, m_kItem.gameObject);
            kInfo = new NameInfo();
            kInfo.m_kLabel = kGo.GetComponent<UILabel>();
            m_kNames.Add(uID, kInfo);
        }
        kInfo.m_kLabel.text = strName;
        kInfo.m_kLabel.color = (nGroup == (int)EGuildType.EGT_RED) ? m_kRedColor : m_kBlueColor;
        kInfo.m_kLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Where warrior nID is now and whether it is seen.
    /// </summary>
    public void SetNameInfo(uint nID, bool bShow, Vector3 kWorldPos)
    {
        NameInfo kInfo;
        if (!m_kNames.TryGetValue(nID, out kInfo))
        {
            return;
        }
        kInfo.m_bShow = bShow;
        kInfo.m_kWorldPos = kWorldPos;
        Place(kInfo);
    }

    public void ShowAll(bool bShow)
    {
        m_bShowAll = bShow;
        foreach (NameInfo kInfo in m_kNames.Values)
        {
            kInfo.m_kLabel.gameObject.SetActive(bShow && kInfo.m_bShow);
        }
    }

    public void UpdatePos()
    {
        foreach (NameInfo kInfo in m_kNames.Values)
        {
            Place(kInfo);
        }
    }

    private void Place(NameInfo kInfo)
    {
        bool bVisible = m_bShowAll && kInfo.m_bShow;
        kInfo.m_kLabel.gameObject.SetActive(bVisible);
        if (!bVisible)
        {
            return;
        }
        if (m_kRoot == null)
        {
            m_kRoot = NGUITools.FindInParents<UIRoot>(gameObject);
        }
        if (m_kRoot == null || Camera.main == null)
        {
            return;
        }
        kInfo.m_kLabel.transform.localPosition = m_kRoot.TransformToUIPos(Camera.main, kInfo.m_kWorldPos + Vector3.up * m_fHeight);
    }
}
