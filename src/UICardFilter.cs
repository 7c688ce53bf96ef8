/*
 * Turns six groups of toggle buttons (quality, MiliType, Adv, Common, country, gender) into six
 * lists of selected integer values and passes them on when the user confirms. Awake wires each
 * non-null button to its group's click handler and counts those buttons into Max_Filter_Count.
 * Each handler moves one value into or out of its list and swaps the button sprite between the
 * chosen and unchosen textures. The check-all button compares the total selection with that count
 * to decide whether to select everything or clear everything. Confirm hands the lists to a Lua
 * listener when one is set, otherwise sends them upward by message, and then hides the panel.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

public class UICardFilter : MonoBehaviour
{
    /// <summary>
    /// Number of non-null filter buttons across all six groups, summed in Awake. OnCheckAll reads a
    /// selection total equal to this number as everything selected.
    /// </summary>
    private int Max_Filter_Count;
    /// <summary>
    /// Each button list pairs by index with the sprite list that follows it. The handlers and
    /// OnCheckAll index the sprite list with the button index, so it needs at least as many entries
    /// as its button list.
    /// </summary>
    public List<GameObject> m_kQualityFilter = new List<GameObject>();
    public List<UISprite> m_kQualityFilterSprite = new List<UISprite>();
    public List<GameObject> m_kMiliTypeFilter = new List<GameObject>();
    public List<UISprite> m_kMiliTypeSprite = new List<UISprite>();
    public List<GameObject> m_kAdvFilter = new List<GameObject>();
    public List<UISprite> m_kAdvSprite = new List<UISprite>();
    public List<GameObject> m_kCommonFilter = new List<GameObject>();
    public List<UISprite> m_kCommonSprite = new List<UISprite>();
    public List<GameObject> m_kCountryFilter = new List<GameObject>();
    public List<UISprite> m_kCountrySprite = new List<UISprite>();
    public List<GameObject> m_kGenderFilter = new List<GameObject>();
    public List<UISprite> m_kGenderSprite = new List<UISprite>();

    public GameObject m_kConfirm;
    public GameObject m_kCheckAll;
    public UISprite m_kCheckAllSprite;
    public GameObject m_kClose;

    /// <summary>
    /// Selected values for each group. Quality, country and gender store the button index plus one,
    /// so button 0 gives 1. MiliType, Adv and Common store the index itself, so button 0 gives 0. A
    /// value appears at most once, because every add is guarded by Contains.
    /// </summary>
    private List<int> m_kQualityList = new List<int>();
    private List<int> m_kMiliTypeList = new List<int>();
    private List<int> m_kAdvList = new List<int>();
    private List<int> m_kCommonList = new List<int>();
    private List<int> m_kCountryList = new List<int>();
    private List<int> m_kGenderList = new List<int>();

    /// <summary>
    /// When both are set, OnConfirm calls the function with the table as its first argument,
    /// followed by the six lists. Otherwise OnConfirm falls back to SendMessageUpwards.
    /// </summary>
    public LuaTable m_listenerLuaTable;
    public LuaFunction m_listenerLuaFunction;
    
	/// <summary>
	/// Handlers are attached with +=, so they join any listeners already on the buttons. Null slots
	/// get no handler and are not counted, which makes Max_Filter_Count the number of real buttons
	/// rather than the list lengths.
	/// </summary>
	void Awake ()
    {
	    if (m_kQualityFilter != null)
	    {
	        for(int i=0;i<m_kQualityFilter.Count;++i)
	        {
	            if (m_kQualityFilter[i] != null)
	            {
	                UIEventListener.Get(m_kQualityFilter[i]).onClick += OnCheckQuality;
	                Max_Filter_Count++;
	            }
	        }
	    }

        if (m_kMiliTypeFilter != null)
        {
            for (int i = 0; i < m_kMiliTypeFilter.Count; ++i)
            {
                if (m_kMiliTypeFilter[i] != null)
                {
                    UIEventListener.Get(m_kMiliTypeFilter[i]).onClick += OnCheckMiliTypeType;
                    Max_Filter_Count++;
                }
            }
        }

        if (m_kAdvFilter != null)
        {
            for (int i = 0; i < m_kAdvFilter.Count; ++i)
            {
                if (m_kAdvFilter[i] != null)
                {
                    UIEventListener.Get(m_kAdvFilter[i]).onClick += OnCheckAdvLevel;
                    Max_Filter_Count++;
                }
            }
        }

        if (m_kCommonFilter != null)
        {
            for (int i = 0; i < m_kCommonFilter.Count; ++i)
            {
                if (m_kCommonFilter[i] != null)
                {
                    UIEventListener.Get(m_kCommonFilter[i]).onClick += OnCheckCommonLevel;
                    Max_Filter_Count++;
                }
            }
        }

        if (m_kCountryFilter != null)
        {
            for (int i = 0; i < m_kCountryFilter.Count; ++i)
            {
                if (m_kCountryFilter[i] != null)
                {
                    UIEventListener.Get(m_kCountryFilter[i]).onClick += OnCheckCountry;
                    Max_Filter_Count++;
                }
            }
        }

        if (m_kGenderFilter != null)
        {
            for (int i = 0; i < m_kGenderFilter.Count; ++i)
            {
                if (m_kGenderFilter[i] != null)
                {
                    UIEventListener.Get(m_kGenderFilter[i]).onClick += OnCheckGender;
                    Max_Filter_Count++;
                }
            }
        }

        UIEventListener.Get(m_kConfirm).onClick += OnConfirm;
        UIEventListener.Get(m_kCheckAll).onClick += OnCheckAll;
        UIEventListener.Get(m_kClose).onClick += OnClose;
	}

    /// <summary>
    /// Scans the whole list for the clicked object and toggles the value index+1. For example,
    /// clicking the third quality button (index 2) adds 3, and clicking it again removes 3.
    /// Deselecting also switches the check-all sprite off. Selecting never switches it on, even
    /// when the click completes the full set.
    /// </summary>
    void OnCheckQuality(GameObject kGo)
    {
        for (int i = 0; i < m_kQualityFilter.Count;++i )
        {
            if (kGo == m_kQualityFilter[i])
            {
                if (m_kQualityList.Contains(i + 1))
                {
                    m_kQualityList.Remove(i + 1);
                    m_kQualityFilterSprite[i].spriteName = "ButtonNot_Tex";
                    SetCheckAll(false);
                }
                else
                {
                    m_kQualityList.Add(i + 1);
                    m_kQualityFilterSprite[i].spriteName = "ButtonChoose_Tex";
                }
            }
        }
    }

    /// <summary>
    /// Same toggle as OnCheckQuality, but the stored value is the zero-based index, so the first
    /// MiliType button adds 0.
    /// </summary>
    void OnCheckMiliTypeType(GameObject kGo)
    {
        for (int i = 0; i < m_kMiliTypeFilter.Count; ++i)
        {
            if (kGo == m_kMiliTypeFilter[i])
            {
                if (m_kMiliTypeList.Contains(i))
                {
                    m_kMiliTypeList.Remove(i);
                    m_kMiliTypeSprite[i].spriteName = "ButtonNot_Tex";
                    SetCheckAll(false);
                }
                else
                {
                    m_kMiliTypeList.Add(i);
                    m_kMiliTypeSprite[i].spriteName = "ButtonChoose_Tex";
                }
            }
        }
    }

    /// <summary>
    /// Zero-based toggle like OnCheckMiliTypeType: the second Adv button stores 1.
    /// </summary>
    void OnCheckAdvLevel(GameObject kGo)
    {
        for (int i = 0; i < m_kAdvFilter.Count; ++i)
        {
            if (kGo == m_kAdvFilter[i])
            {
                if (m_kAdvList.Contains(i))
                {
                    m_kAdvList.Remove(i);
                    m_kAdvSprite[i].spriteName = "ButtonNot_Tex";
                    SetCheckAll(false);
                }
                else
                {
                    m_kAdvList.Add(i);
                    m_kAdvSprite[i].spriteName = "ButtonChoose_Tex";
                }
            }
        }
    }

    /// <summary>
    /// Zero-based toggle: Common button n stores n.
    /// </summary>
    void OnCheckCommonLevel(GameObject kGo)
    {
        for (int i = 0; i < m_kCommonFilter.Count; ++i)
        {
            if (kGo == m_kCommonFilter[i])
            {
                if (m_kCommonList.Contains(i))
                {
                    m_kCommonList.Remove(i);
                    m_kCommonSprite[i].spriteName = "ButtonNot_Tex";
                    SetCheckAll(false);
                }
                else
                {
                    m_kCommonList.Add(i);
                    m_kCommonSprite[i].spriteName = "ButtonChoose_Tex";
                }
            }
        }
    }

    /// <summary>
    /// One-based toggle like OnCheckQuality: the first country button stores 1.
    /// </summary>
    void OnCheckCountry(GameObject kGo)
    {
        for (int i = 0; i < m_kCountryFilter.Count; ++i)
        {
            if (kGo == m_kCountryFilter[i])
            {
                if (m_kCountryList.Contains(i+1))
                {
                    m_kCountryList.Remove(i+1);
                    m_kCountrySprite[i].spriteName = "ButtonNot_Tex";
                    SetCheckAll(false);
                }
                else
                {
                    m_kCountryList.Add(i+1);
                    m_kCountrySprite[i].spriteName = "ButtonChoose_Tex";
                }
            }
        }
    }

    /// <summary>
    /// One-based toggle: gender buttons store 1, 2 and so on, in list order.
    /// </summary>
    void OnCheckGender(GameObject kGo)
    {
        for (int i = 0; i < m_kGenderFilter.Count; ++i)
        {
            if (kGo == m_kGenderFilter[i])
            {
                if (m_kGenderList.Contains(i+1))
                {
                    m_kGenderList.Remove(i+1);
                    m_kGenderSprite[i].spriteName = "ButtonNot_Tex";
                    SetCheckAll(false);
                }
                else
                {
                    m_kGenderList.Add(i+1);
                    m_kGenderSprite[i].spriteName = "ButtonChoose_Tex";
                }
            }
        }
    }

    /// <summary>
    /// Changes only the check-all sprite; no selection list is touched here.
    /// </summary>
    private void SetCheckAll(bool bAll)
    {
        m_kCheckAllSprite.spriteName = bAll ? "ButtonChoose_Tex" : "ButtonNot_Tex";
    }

    /// <summary>
    /// Branches on the total number of selected values across all groups. Example: with 3 quality
    /// buttons and 2 gender buttons, Max_Filter_Count is 5. A total of 2 selects everything, a
    /// total of 5 clears everything, and a total of 0 also selects everything through the last
    /// branch.
    /// </summary>
    void OnCheckAll(GameObject kGo)
    {
        int kQualityCount = (m_kQualityList != null) ? m_kQualityList.Count : 0;
        int kMiliTypeCount = (m_kMiliTypeList != null) ? m_kMiliTypeList.Count : 0;
        int kAdvCount = (m_kAdvList != null) ? m_kAdvList.Count : 0;
        int kCommonCount = (m_kCommonList != null) ? m_kCommonList.Count : 0;
        int kCountryCount = (m_kCountryList != null) ? m_kCountryList.Count : 0;
        int kGenderCount = (m_kGenderList != null) ? m_kGenderList.Count : 0;

        int kFilterAllCount = kQualityCount + kMiliTypeCount + kAdvCount + kCommonCount + kCountryCount + kGenderCount;
        // Partial selection: every group is filled to its full set of values and check-all turns
        // on.
        if (kFilterAllCount > 0 && kFilterAllCount < Max_Filter_Count)
        {
            for (int i = 0; i < m_kQualityFilter.Count; ++i)
            {
                // An entry whose sprite is null is skipped, so its value is not added.
                if (m_kQualityFilterSprite[i] == null)
                    continue;
                m_kQualityFilterSprite[i].spriteName = "ButtonChoose_Tex";
                // The Contains check keeps values unique, since some of them are already selected.
                if (!m_kQualityList.Contains(i + 1))
                    m_kQualityList.Add(i + 1);
            }

            for (int i = 0; i < m_kMiliTypeFilter.Count; ++i)
            {
                if (m_kMiliTypeSprite[i] == null)
                    continue;
                m_kMiliTypeSprite[i].spriteName = "ButtonChoose_Tex";
                if (!m_kMiliTypeList.Contains(i))
                    m_kMiliTypeList.Add(i);
            }

            for (int i = 0; i < m_kAdvFilter.Count; ++i)
            {
                if (m_kAdvSprite[i] == null)
                    continue;
                m_kAdvSprite[i].spriteName = "ButtonChoose_Tex";
                if (!m_kAdvList.Contains(i))
                    m_kAdvList.Add(i);
            }

            for (int i = 0; i < m_kCommonFilter.Count; ++i)
            {
                if (m_kCommonSprite[i] == null)
                    continue;
                m_kCommonSprite[i].spriteName = "ButtonChoose_Tex";
                if (!m_kCommonList.Contains(i))
                    m_kCommonList.Add(i);
            }

            for (int i = 0; i < m_kCountryFilter.Count; ++i)
            {
                if (m_kCountrySprite[i] == null)
                    continue;
                m_kCountrySprite[i].spriteName = "ButtonChoose_Tex";
                if (!m_kCountryList.Contains(i+1))
                    m_kCountryList.Add(i+1);
            }

            for (int i = 0; i < m_kGenderFilter.Count; ++i)
            {
                if (m_kGenderSprite[i] == null)
                    continue;
                m_kGenderSprite[i].spriteName = "ButtonChoose_Tex";
                if (!m_kGenderList.Contains(i+1))
                    m_kGenderList.Add(i+1);
            }
            SetCheckAll(true);
        }
        else if(kFilterAllCount == Max_Filter_Count)
        {
            for (int i = 0; i < m_kQualityFilter.Count; ++i)
            {
                if (m_kQualityFilterSprite[i] == null)
                    continue;
                m_kQualityFilterSprite[i].spriteName = "ButtonNot_Tex";
                // The Clear sits inside the loop, so a group's list is emptied only when at least
                // one of its sprites is non-null.
                m_kQualityList.Clear();
            }

            for (int i = 0; i < m_kMiliTypeFilter.Count; ++i)
            {
                if (m_kMiliTypeSprite[i] == null)
                    continue;
                m_kMiliTypeSprite[i].spriteName = "ButtonNot_Tex";
                m_kMiliTypeList.Clear();
            }

            for (int i = 0; i < m_kAdvFilter.Count; ++i)
            {
                if (m_kAdvSprite[i] == null)
                    continue;
                m_kAdvSprite[i].spriteName = "ButtonNot_Tex";
                m_kAdvList.Clear();
            }

            for (int i = 0; i < m_kCommonFilter.Count; ++i)
            {
                if (m_kCommonSprite[i] == null)
                    continue;
                m_kCommonSprite[i].spriteName = "ButtonNot_Tex";
                m_kCommonList.Clear();
            }

            for (int i = 0; i < m_kCountryFilter.Count; ++i)
            {
                if (m_kCountrySprite[i] == null)
                    continue;
                m_kCountrySprite[i].spriteName = "ButtonNot_Tex";
                m_kCountryList.Clear();
            }

            for (int i = 0; i < m_kGenderFilter.Count; ++i)
            {
                if (m_kGenderSprite[i] == null)
                    continue;
                m_kGenderSprite[i].spriteName = "ButtonNot_Tex";
                m_kGenderList.Clear();
            }
            SetCheckAll(false);
        }
        else
        {
            for (int i = 0; i < m_kQualityFilter.Count; ++i)
            {
                if (m_kQualityFilterSprite[i] == null)
                    continue;
                m_kQualityFilterSprite[i].spriteName = "ButtonChoose_Tex";
                if (!m_kQualityList.Contains(i + 1))
                    m_kQualityList.Add(i + 1);
            }

            for (int i = 0; i < m_kMiliTypeFilter.Count; ++i)
            {
                if (m_kMiliTypeSprite[i] == null)
                    continue;
                m_kMiliTypeSprite[i].spriteName = "ButtonChoose_Tex";
                if (!m_kMiliTypeList.Contains(i))
                    m_kMiliTypeList.Add(i);
            }

            for (int i = 0; i < m_kAdvFilter.Count; ++i)
            {
                if (m_kAdvSprite[i] == null)
                    continue;
                m_kAdvSprite[i].spriteName = "ButtonChoose_Tex";
                if (!m_kAdvList.Contains(i))
                    m_kAdvList.Add(i);
            }

            for (int i = 0; i < m_kCommonFilter.Count; ++i)
            {
                if (m_kCommonSprite[i] == null)
                    continue;
                m_kCommonSprite[i].spriteName = "ButtonChoose_Tex";
                if (!m_kCommonList.Contains(i))
                    m_kCommonList.Add(i);
            }

            for (int i = 0; i < m_kCountryFilter.Count; ++i)
            {
                if (m_kCountrySprite[i] == null)
                    continue;
                m_kCountrySprite[i].spriteName = "ButtonChoose_Tex";
                if (!m_kCountryList.Contains(i+1))
                    m_kCountryList.Add(i+1);
            }

            for (int i = 0; i < m_kGenderFilter.Count; ++i)
            {
                if (m_kGenderSprite[i] == null)
                    continue;
                m_kGenderSprite[i].spriteName = "ButtonChoose_Tex";
                if (!m_kGenderList.Contains(i+1))
                    m_kGenderList.Add(i+1);
            }
            SetCheckAll(true);
        }
    }

    /// <summary>
    /// Only deactivates the panel. Nothing here resets the lists or sprites, so reopening the panel
    /// shows the earlier choices.
    /// </summary>
    void OnClose(GameObject kGo)
    {
        gameObject.SetActive(false);
    }

    void OnConfirm(GameObject kGo)
    {
        // Both paths end in OnClose, so the panel hides after every confirm.
        if (m_listenerLuaTable != null && m_listenerLuaFunction != null)
        {
            m_listenerLuaFunction.Call(m_listenerLuaTable, m_kQualityList, m_kMiliTypeList, m_kAdvList, m_kCommonList, m_kCountryList, m_kGenderList);
        }
        else
        {
            // SendMessageUpwards calls the named method on this object and its ancestors. Only the
            // first four lists travel this way, so country and gender choices reach only a Lua
            // listener. The list objects themselves are passed, so a receiver that keeps one sees
            // later toggles.
            SendMessageUpwards("SetQualityFilterList", m_kQualityList);
            SendMessageUpwards("SetMiliTypeFilterList", m_kMiliTypeList);
            SendMessageUpwards("SetAdvLevelFilterList", m_kAdvList);
            SendMessageUpwards("SetCommonFilterList", m_kCommonList);
        }
        OnClose(gameObject);
    }
}
