/*
 * Lets the player pick weapons from a drag panel and reports the Guids of the picked weapons to
 * subscribers of m_eventOnWeaponSelect. A caller sets the weapons already chosen with SetExistList
 * and the limits with SetMaxSelectCount and SetMulitySelect. It then passes the candidates to
 * SetWeaponList, which builds the panel data and preselects matches. Selection changes arrive in
 * OnDragItemSelect, which refreshes the count prompt. Both confirm and cancel destroy the object,
 * and OnDestroy then tells UIManager that the select UI is closed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIWeaponList : MonoBehaviour {

    public delegate void OnWeaponSelected(List<MagicWeapon> weapons);

    public GameObject m_kConfirm;
    public GameObject m_kCancel;

    public UT_UIDragPanel m_kUIDragPanel;

    public UILabel m_kSelectPrompt;

    private int m_nMaxSelectCount;

    private List<MagicWeapon> m_kExistWeaponList;
    private List<MagicWeapon> m_kWeaponList;

    private bool m_bSelectMulity = false;

    public event OnListItemSelect m_eventOnWeaponSelect;
    public event OnWeaponSelected m_eventOnWeaponChanged;

    private string strDefaultNotice = string.Empty;

    void Awake()
    {
        // Buttons are wired only when both are assigned; if either is missing, neither click is
        // handled.
        if (m_kCancel != null && m_kConfirm != null)
        {
            UIEventListener.Get(m_kCancel).onClick += OnClose;
            UIEventListener.Get(m_kConfirm).onClick += OnConfirm;
        }

        // This is set in Awake so the template is in place before any SetWeaponList call fills the
        // panel.
        m_kUIDragPanel.m_kCloneItem = SYSMagicWeapon.GetUIWeapon();

        UpdatePrompt();
    }

    void UpdatePrompt()
    {
        int nSelectedCount = 0;
        int nMaxCount = 0;

        if (m_kUIDragPanel != null)
        {
            nSelectedCount = m_kUIDragPanel.GetSelected().Count;
        }

        // A zero limit falls back to the candidate count. For example, with no limit, 12 weapons
        // and 3 picked, the prompt is formatted with 3 and 12.
        if (m_nMaxSelectCount != 0)
        {
            nMaxCount = m_nMaxSelectCount;
        }
        else if (m_kWeaponList != null)
        {
            nMaxCount = m_kWeaponList.Count;
        }

        // A notice passed to SetWeaponList replaces the count prompt and leaves the label's
        // visibility as it was.
        if (strDefaultNotice != string.Empty)
        {
            m_kSelectPrompt.text = strDefaultNotice;
        }
        else
        {
            if (m_bSelectMulity)
            {
                m_kSelectPrompt.text = string.Format(ConstString.FilterDescFormat2, nSelectedCount, nMaxCount);
                m_kSelectPrompt.gameObject.SetActive(true);
            }
            else
            {
                m_kSelectPrompt.gameObject.SetActive(false);
            }
        }
    }

    public void SetExistList(List<MagicWeapon> kList)
    {
        m_kExistWeaponList = kList;
    }

    public void SetMaxSelectCount(int nNum)
    {
        m_nMaxSelectCount = nNum;
        m_kUIDragPanel.maxSelect = nNum;
        UpdatePrompt();
    }

    void OnClose(GameObject kGo)
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        Singleton<UIManager>.Instance().CloseWeaponSelectUI();
    }

    void OnConfirm(GameObject kGo)
    {
        List<int> kList = new List<int>();
        // Entries that are not weapon data are skipped, so the list is empty when nothing valid is
        // chosen.
        foreach (var kObj in m_kUIDragPanel.GetSelected())
        {
            UIMagicWeapon.UIMagicWeapnonData kData = kObj as UIMagicWeapon.UIMagicWeapnonData;

            if (kData != null)
            {
                kList.Add(kData.mg.Guid);
            }
        }

        if (m_eventOnWeaponSelect != null)
        {
            m_eventOnWeaponSelect(kList);
        }

        Destroy(gameObject);    
    }


    /// <summary>
    /// This does not refresh the prompt itself. The new mode appears on the next SetWeaponList,
    /// SetMaxSelectCount or selection change.
    /// </summary>
    public void SetMulitySelect(bool muliti)
    {
        m_bSelectMulity = muliti;
        m_kUIDragPanel.selectType = muliti ? UT_UIDragPanel.SelectType.Multi_Select : UT_UIDragPanel.SelectType.Single_Need_Select;
    }

    public void SetWeaponList(List<MagicWeapon> weaponList,string strNotice = "")
    {
        if (weaponList == null)
        {
            return;
        }

        List<object> kList = new List<object>();

        int index = 0;

        // index tracks each weapon's position in kList, so a match in the exist list marks the row
        // that SetData places at that same position.
        foreach (MagicWeapon kWeapon in weaponList)
        {
            UIMagicWeapon.UIMagicWeapnonData kData = new UIMagicWeapon.UIMagicWeapnonData();

            kData.mg = kWeapon;

            kData.csvid = kWeapon.CsvID;

            kList.Add(kData);

            if (m_kExistWeaponList != null)
            {
                for (int i = 0; i < m_kExistWeaponList.Count; i++)
                {
                    MagicWeapon item = m_kExistWeaponList[i];

                    if (item.Guid == kWeapon.Guid)
                    {
                        m_kUIDragPanel.SetSelected(index, true);
                    }
                }
            }

            index++;
        }

        m_kUIDragPanel.SetData(kList);

        m_kWeaponList = weaponList;

        // An empty notice keeps any earlier one, so a notice once set stays for later calls.
        if (strNotice != string.Empty)
        {
            strDefaultNotice = strNotice;
        }

        UpdatePrompt();
    }

    void OnDragItemSelect(object o)
    {
        object[] oArray = o as object[];

        if (oArray == null || oArray.Length < 2)
        {
            return;
        }

        // The payload is an object array whose second slot holds the select action as a boxed int.
        SelectAction action = (SelectAction)((int)oArray[1]);

        if (action == SelectAction.Select)
        {
            if (m_nMaxSelectCount > 0)
            {
                // This is checked after the select, so reaching the limit shows the notice, for
                // example on the third pick with a limit of 3.
                if (m_kUIDragPanel.GetSelected().Count == m_nMaxSelectCount)
                {
                    SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Weapon_MaxSelectOnce);
                }
            }
        }

        UpdatePrompt();
    }
    
    public void GuideSelect()
    {
        // SetWeaponList must have run first, because m_kWeaponList is only assigned there.
        if (m_kWeaponList.Count > 0)
        {
            m_kUIDragPanel.SetSelected(0, true);
        }
    }

    public void ClickGuideFirstWeapon()
    {
        // OnConfirm does not use its button argument, so null is passed.
        OnConfirm(null);
    }
}
