/*
 * Runs the weapon storehouse screen. It reads every owned weapon from SYSMagicWeapon, filters and
 * sorts them, fills the drag panel and shows the picked weapon in a detail panel. Filter lists
 * arrive through SetQualityFilterList and SetTypeFilterList and are applied on the next Update
 * once both have been called. Buttons open the filter selector, switch to the decompose view, or
 * open the operation screen for the weapon in the detail panel. An MN_Refresh_Weapon message
 * rebuilds the list, and OnDestroy removes that listener.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIWeaponMain : MonoBehaviour {

    public GameObject m_kAnchor;

    public UILabel m_kWeaponCount;

    public GameObject m_kBtnSelect;
    public GameObject m_kPanelSelect;

    public GameObject m_kBtnDecompose;

    public GameObject m_kBtnOperation;

    public UIWeaponDecompose m_kDecomposePanel;

    public GameObject m_kHousePanel;

    private List<int> m_kQualityList = new List<int>();
    private List<int> m_kTypeList = new List<int>();
    private UIWeaponSelectDetail m_kWeaponDetail;

    private GameObject kTitle;

    private bool bQualityFlag = false;
    private bool bTypeFlag = false;

    private List<UIMagicWeapon> m_kWeaponItemList = new List<UIMagicWeapon>();

    public UT_UIDragPanel m_kUIDragPanel;

    public SpringPanel m_kSpring;

    void Awake()
    {
        UIEventListener.Get(m_kBtnSelect).onClick += OnShowSelectList;

        UIEventListener.Get(m_kBtnDecompose).onClick += OnShowDecomposePanel;

        UIEventListener.Get(m_kBtnOperation).onClick += OnWeaponOperation;

        InitUI();
        // The message's bool is passed to RefreshUI as bToTop.
        MessageHelper.AddListener<bool>(MessageName.MN_Refresh_Weapon, RefreshUI);
    }

    void OnDestroy()
    {
        MessageHelper.RemoveListener<bool>(MessageName.MN_Refresh_Weapon, RefreshUI);
    }
    
    void Update()
    {
        // Both setters must be called, even with empty lists, before the filters take effect. The
        // flags are then cleared, so each pair is applied once.
        if (bQualityFlag && bTypeFlag)
        {
            // Only the visible view gets the new filters now. The house list picks them up on its
            // next RefreshUI, and the decompose panel gets them when it is opened.
            if (m_kHousePanel.activeSelf)
            {
                RefreshUI();
            }
            else if (m_kDecomposePanel.gameObject.activeSelf)
            {
                m_kDecomposePanel.SetFilter(m_kQualityList, m_kTypeList);
            }
            bQualityFlag = false;
            bTypeFlag = false;
        }
    }

    void OnShowSelectList(GameObject kGo)
    {
        m_kPanelSelect.SetActive(true);
    }

    void InitUI()
    {
        kTitle = UIManager.GetTitleUI();
        UIManager.AddChild(m_kAnchor, kTitle);
        kTitle.transform.localPosition = new Vector3(0.0f, 285.2761f, -11.0f);

        // The detail panel is parented under the house panel, so it is hidden along with the house
        // view; it also starts hidden.
        GameObject temp = Singleton<UIManager>.Instance().ShowWeaponTip();
        temp.transform.parent = m_kHousePanel.transform;
        temp.transform.localScale = new Vector3(1, 1, 1);
        temp.transform.localPosition = new Vector3(725.0f, 1.0f, -2.0f);
        m_kWeaponDetail = temp.GetComponent<UIWeaponSelectDetail>();
        m_kWeaponDetail.SetCollider(false);
        temp.SetActive(false);

        RefreshUI();
    }

    void OnTitleReturn()
    {
        // Return first backs out of the decompose view into the house view with a rebuilt list.
        // Only from the house view does it close the whole screen.
        if (m_kDecomposePanel.gameObject.activeSelf)
        {
            m_kDecomposePanel.gameObject.SetActive(false);
            Singleton<UIManager>.Instance().SetWeaponDecomposeUIOpen(false);
            kTitle.GetComponent<UITitle>().SetTitleType(0);
            RefreshUI();
        }
        else
        {
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Weapon);
        }
    }

    public void SetQualityFilterList(List<int> kQualityList)
    {
        m_kQualityList = kQualityList;
        bQualityFlag = true;
    }

    public void SetTypeFilterList(List<int> kTypeList)
    {
        m_kTypeList = kTypeList;
        bTypeFlag = true;
    }

    void OnEnable()
    {
        RefreshUI();
    }

    void RefreshUI(bool bToTop = true)
    {
        // Falls back to the house view when neither view is showing.
        if( !m_kHousePanel.activeSelf && !m_kDecomposePanel.gameObject.activeSelf)
        {
            m_kHousePanel.SetActive(true);
        }
        List<MagicWeapon> kWeaponList = new List<MagicWeapon>();
        kWeaponList.AddRange(Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponList().Values);

        // With no weapons owned, the screen closes instead of showing an empty list.
        if (kWeaponList.Count == 0)
        {
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Weapon);
            return;
        }

        #region Filter and sort

        // Without filters the sorter is passed false; with filters it is passed true and the
        // result is reversed, so the two cases can order weapons differently.
        if (m_kQualityList.Count == 0 && m_kTypeList.Count == 0)
        {
            MagicWeaponSort kSorter = new MagicWeaponSort();

            kSorter.Sort(kWeaponList, false);
        }
        else
        {
            MagicWeaponFilterController kFilterCtl = new MagicWeaponFilterController();

            // Each filter is copied into an array and added only when its list is non-empty, so an
            // empty list does not restrict that dimension.
            if (m_kQualityList.Count != 0)
            {
                int nlistcount = m_kQualityList.Count;
                int[] arr = new int[nlistcount];

                for (int i = 0; i < m_kQualityList.Count; ++i)
                {
                    arr[i] = m_kQualityList[i];
                }

                kFilterCtl.AddFilter(new MagicWeaponQualityFilter(arr), true);
            }

            if (m_kTypeList.Count != 0)
            {
                int ntypecount = m_kTypeList.Count;
                int[] arr = new int[ntypecount];
                for (int i = 0; i < m_kTypeList.Count; ++i)
                {
                    arr[i] = m_kTypeList[i];
                }

                kFilterCtl.AddFilter(new MagicWeaponTypeFilter(arr), true);
            }

            kFilterCtl.Run(kWeaponList);

            MagicWeaponSort kSorter = new MagicWeaponSort();

            kSorter.Sort(kWeaponList, true);
            kWeaponList.Reverse();
        }
 
        // The count shows how many weapons are left after filtering, over a fixed 100.
        m_kWeaponCount.text = kWeaponList.Count + " / " + 100;
        #endregion

        List<object> kList = new List<object>();

        if( kWeaponList.Count >= 0)
        {
            foreach (MagicWeapon kWeapon in kWeaponList)
            {
                UIMagicWeapon.UIMagicWeapnonData kData = new UIMagicWeapon.UIMagicWeapnonData();

                kData.mg = kWeapon;

                kData.csvid = kWeapon.CsvID;

                kList.Add(kData);
            }

            m_kUIDragPanel.m_kCloneItem = SYSMagicWeapon.GetUIWeapon();
            m_kUIDragPanel.SetData(kList);
            // Row 0 is selected after each rebuild, so the selection returns to the first weapon.
            m_kUIDragPanel.SetSelected(0, true);
        }

        // The spring panel's target y is reset to 0 and the spring is enabled, moving the list
        // back to its start.
        if (bToTop)
        {
            m_kSpring.target.y = 0f;
            m_kSpring.enabled = true;
        }
    }

    void OnDragItemSelect(object o)
    {
        object[] oArray = o as object[];

        if (oArray == null || oArray.Length < 2)
        {
            return;
        }

        UIMagicWeapon.UIMagicWeapnonData data = oArray[0] as UIMagicWeapon.UIMagicWeapnonData;
        SelectAction action = (SelectAction)((int)oArray[1]);

        // Only select actions that carry weapon data update the detail panel; other actions leave
        // it showing the last weapon.
        if (action == SelectAction.Select && data != null)
        {
            m_kWeaponDetail.SetData(data.mg, false);
        }
    }

    void OnShowDecomposePanel(GameObject kGo)
    {
        // Filters are handed over before activation so the panel opens already filtered.
        m_kDecomposePanel.SetFilter(m_kQualityList, m_kTypeList);
        
        m_kDecomposePanel.gameObject.SetActive(true);
        Singleton<UIManager>.Instance().SetWeaponDecomposeUIOpen(true);
        m_kHousePanel.gameObject.SetActive(false);

        kTitle.GetComponent<UITitle>().SetTitleType(2);
    }

    void OnWeaponOperation(GameObject kGo)
    {
        List<MagicWeapon> kWeaponList = new List<MagicWeapon>();
        kWeaponList.AddRange(Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponList().Values);

        if (kWeaponList.Count == 0)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Weapon_NoWeapon);
            return;
        }

        // The operation screen opens only while the detail panel is active, and it receives the
        // weapon that panel reports as selected.
        if (m_kWeaponDetail.gameObject.activeSelf)
        {
            GameObject kTemp = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Weapon_Operation, -1, -1);
            UIWeaponOperation kWeaponOper = kTemp.GetComponent<UIWeaponOperation>();

            kWeaponOper.SetWeapon(m_kWeaponDetail.GetSelectedWeapon());
        }
    }
}
