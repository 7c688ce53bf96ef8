/*
 * Filter popup whose quality and type toggle buttons collect the button index plus one into two
 * lists. Confirming sends both lists up the hierarchy to SetQualityFilterList and
 * SetTypeFilterList, as UIWeaponDecompose implements them, and then hides the popup. Each toggle
 * updates its list and swaps its sprite between the chosen and not-chosen textures. The check-all
 * button either marks every option chosen or, once the combined count equals Max_Filter_Count,
 * clears them all.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWeaponFilter : MonoBehaviour {

    /// <summary>
    /// Compared with the combined count of chosen qualities and types in OnCheckAll; reaching it
    /// exactly makes check-all clear everything.
    /// </summary>
    private const int Max_Filter_Count = 10;
    public GameObject m_kConfirm;
    public GameObject m_kCheckAll;
    public UISprite m_kCheckAllSprite;
    public GameObject m_kClose;
    public List<GameObject> m_kQualityFilter = new List<GameObject>();
    public List<UISprite> m_kQualityFilterSprite = new List<UISprite>();
    public List<GameObject> m_kTypeFilter = new List<GameObject>();
    public List<UISprite> m_kTypeSprite = new List<UISprite>();

    /// <summary>
    /// These hold the button index plus one for each chosen option. On confirm the list objects
    /// themselves are handed to the receiver, so toggles made afterwards also change the receiver's
    /// stored lists.
    /// </summary>
    private List<int> m_kQualityList = new List<int>();
    private List<int> m_kTypeList = new List<int>();

	void Awake ()
    {
        for (int i = 0; i < m_kQualityFilter.Count; ++i)
        {
            // All quality buttons share one handler, which finds the clicked button by comparing
            // it against this list.
            UIEventListener.Get(m_kQualityFilter[i]).onClick += OnCheckQuality;
            m_kQualityFilterSprite.Add(m_kQualityFilterSprite[i]);
        }
        for (int i = 0; i < m_kTypeFilter.Count; ++i)
        {
            UIEventListener.Get(m_kTypeFilter[i]).onClick += OnCheckType;
            m_kTypeSprite.Add(m_kTypeSprite[i]);
        }
        UIEventListener.Get(m_kConfirm).onClick += OnConfirm;
        UIEventListener.Get(m_kCheckAll).onClick += OnCheckAll;
        UIEventListener.Get(m_kClose).onClick += OnClose;
	}

    void OnCheckQuality(GameObject kGo)
    {
        for (int i = 0; i < m_kQualityFilter.Count; ++i)
        {
            if (kGo == m_kQualityFilter[i])
            {
                // Button i maps to value i + 1, so the first button toggles quality 1, and a
                // second click removes it again.
                if (m_kQualityList.Contains(i + 1))
                {
                    m_kQualityList.Remove(i + 1);
                    m_kQualityFilterSprite[i].spriteName = "ButtonNot_Tex";
                }
                else
                {
                    m_kQualityList.Add(i + 1);
                    m_kQualityFilterSprite[i].spriteName = "ButtonChoose_Tex";
                }
            }
        }
    }
    void OnCheckType(GameObject kGo)
    {
        for (int i = 0; i < m_kTypeFilter.Count; ++i)
        {
            if (kGo == m_kTypeFilter[i])
            {
                if (m_kTypeList.Contains(i + 1))
                {
                    m_kTypeList.Remove(i + 1);
                    m_kTypeSprite[i].spriteName = "ButtonNot_Tex";
                }
                else
                {
                    m_kTypeList.Add(i + 1);
                    m_kTypeSprite[i].spriteName = "ButtonChoose_Tex";
                }
            }
        }
    }
    void OnCheckAll(GameObject kGo)
    {
        // The counts of chosen qualities and chosen types are added together, and that total picks
        // the branch below.
        int nNumQ = (m_kQualityList != null) ? m_kQualityList.Count : 0;
        int nNumT = (m_kTypeList != null) ? m_kTypeList.Count : 0;
        int nNum = nNumQ + nNumT;
        // With at least one option chosen but fewer than the maximum, every button is marked
        // chosen and each missing value is added. The Contains checks keep the lists free of
        // duplicates.
        if (nNum > 0 && nNum < Max_Filter_Count)
        {
            for (int i = 0; i < m_kQualityFilter.Count; ++i)
            {
                m_kQualityFilterSprite[i].spriteName = "ButtonChoose_Tex";
                if (!m_kQualityList.Contains(i + 1))
                {
                    m_kQualityList.Add(i + 1);
                }
            }
            for (int i = 0; i < m_kTypeFilter.Count; ++i)
            {
                m_kTypeSprite[i].spriteName = "ButtonChoose_Tex";
                if (!m_kTypeList.Contains(i + 1))
                {
                    m_kTypeList.Add(i + 1);
                }
            }
            m_kCheckAllSprite.spriteName = "ButtonChoose_Tex";
        }
        else if (nNum == Max_Filter_Count)
        {
            // With exactly the maximum chosen, all buttons and the check-all sprite revert to not
            // chosen, and both lists end up empty.
            for (int i = 0; i < m_kQualityFilter.Count; ++i)
            {
                m_kQualityFilterSprite[i].spriteName = "ButtonNot_Tex";
                m_kQualityList.Clear();
            }
            for (int i = 0; i < m_kTypeFilter.Count; ++i)
            {
                m_kTypeSprite[i].spriteName = "ButtonNot_Tex";
                m_kTypeList.Clear();
            }
            m_kCheckAllSprite.spriteName = "ButtonNot_Tex";
        }
        else
        {
            // With nothing chosen, or with more than the maximum, this does the same as the first
            // branch and marks everything chosen.
            for (int i = 0; i < m_kQualityFilter.Count; ++i)
            {
                m_kQualityFilterSprite[i].spriteName = "ButtonChoose_Tex";
                if (!m_kQualityList.Contains(i + 1))
                {
                    m_kQualityList.Add(i + 1);
                }
            }
            for (int i = 0; i < m_kTypeFilter.Count; ++i)
            {
                m_kTypeSprite[i].spriteName = "ButtonChoose_Tex";
                if (!m_kTypeList.Contains(i + 1))
                {
                    m_kTypeList.Add(i + 1);
                }
            }
            m_kCheckAllSprite.spriteName = "ButtonChoose_Tex";
        }
    }

    void OnClose(GameObject kGo)
    {
        gameObject.SetActive(false);
    }

    void OnConfirm(GameObject kGo)
    {
        // Quality is sent before type; the receiver refreshes only after both have arrived.
        SendMessageUpwards("SetQualityFilterList", m_kQualityList);
        SendMessageUpwards("SetTypeFilterList", m_kTypeList);
        OnClose(gameObject);
    }
}
