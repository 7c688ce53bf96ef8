/*
 * Lists the player's magic weapons in a drag panel and lets the user pick some. It shows what
 * decomposing the picked weapons would yield, then asks for confirmation before passing their
 * Guids to SYSMagicWeapon.Decompose. RefreshUI rebuilds the panel data from the weapon list,
 * applying the quality and type lists delivered through SetQualityFilterList and
 * SetTypeFilterList. Update runs every frame: it refreshes once both filter flags are set,
 * recomputes the description and yield labels from the current selection, and rebuilds the list
 * whenever the player data dirty flag for magic weapons changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWeaponDecompose : MonoBehaviour
{
    public UILabel m_kDesc;
    public UILabel m_kGetCardSoul;
    public UILabel m_kGetBlood;
    public GameObject m_kBtnFilter;
    public GameObject m_kBtnSelectAll;
    public GameObject m_kBtnSelectCancel;
    public GameObject m_kBtnConfirm;
    public GameObject m_kBtnAll;
    public GameObject m_kBtnCancel;
    public GameObject m_kFiterPanel;
    public UT_UIDragPanel m_kUIDragPanel;

    /// <summary>
    /// Set by the filter setters and consumed together in Update; a refresh happens only after both
    /// a quality list and a type list have arrived.
    /// </summary>
    private bool bQualityFlag = false;
    private bool bTypeFlag = false;

    /// <summary>
    /// Empty lists mean no quality or type filtering in RefreshUI. The setters store the caller's
    /// list object itself, so later edits the sender makes to that list show up in the next
    /// refresh.
    /// </summary>
    private List<int> m_kQualityList = new List<int>();
    private List<int> m_kTypeList = new List<int>();

    /// <summary>
    /// Last seen dirty flag for magic weapon data; Update compares it each frame to detect changes
    /// such as a finished decomposition.
    /// </summary>
    private int m_nDecFlag;

    void Awake()
    {
        // Read here so that Update does not rebuild again for a flag that has not changed;
        // OnEnable already does the first refresh.
        m_nDecFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeapon);
        // Assigned in Awake, which Unity runs before OnEnable, so the clone item is in place
        // before the first RefreshUI.
        m_kUIDragPanel.m_kCloneItem = SYSMagicWeapon.GetUIWeapon();
        InitUI();
    }

    void InitUI()
    {
        UIEventListener.Get(m_kBtnFilter).onClick += OnShowFilter;
        UIEventListener.Get(m_kBtnConfirm).onClick += OnDecompose;
        UIEventListener.Get(m_kBtnCancel).onClick += OnClose;
        UIEventListener.Get(m_kBtnSelectAll).onClick += OnSelectAll;
        UIEventListener.Get(m_kBtnSelectCancel).onClick += OnSelectCancel;
        // Only one of the select-all and cancel buttons is visible at a time; the panel starts in
        // the select-all state.
        m_kBtnSelectAll.SetActive(true);
        m_kBtnSelectCancel.SetActive(false);
    }

    void OnEnable()
    {
        RefreshUI();
    }

    public void SetFilter(List<int> nQualityList, List<int> nTypeList)
    {
        m_kQualityList = nQualityList;
        m_kTypeList = nTypeList;
        // Setting both flags makes the next Update rebuild the list once, as if both single
        // setters had been called.
        bQualityFlag = true;
        bTypeFlag = true;
    }

    void Update()
    {
        // Both flags are required because the filter popup sends its quality and type lists as two
        // separate messages. After the rebuild, the selection buttons return to the select-all
        // state.
        if (bQualityFlag && bTypeFlag)
        {
            RefreshUI();
            bQualityFlag = false;
            bTypeFlag = false;
            m_kBtnSelectAll.SetActive(true);
            m_kBtnSelectCancel.SetActive(false);
        }

        // The labels are recomputed every frame from the current selection, so they follow each
        // tick and untick without extra events.
        m_kDesc.text = UTF8String.GetWeaponDecomposeDesc(m_kUIDragPanel.GetSelected().Count);
        m_kGetCardSoul.text = calcCardSoul().ToString();
        m_kGetBlood.text = calcBlood().ToString();
        if (m_nDecFlag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeapon))
        {
            m_nDecFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeapon);
            RefreshUI();
        }
    }

    /// <summary>
    /// Maps each selected panel entry back to its MagicWeapon through the data objects that
    /// RefreshUI built, keeping the order of GetSelected.
    /// </summary>
    List<MagicWeapon> GetSelectWeapon()
    {
        List<MagicWeapon> lists = new List<MagicWeapon>();
        UIMagicWeapon.UIMagicWeapnonData data = null;
        foreach (var it in m_kUIDragPanel.GetSelected())
        {
            data = it as UIMagicWeapon.UIMagicWeapnonData;
            lists.Add(data.mg);
        }
        return lists;
    }

    /// <summary>
    /// Sums the base experience for each selected weapon's configured quality, scales the total by
    /// the decompose rate and truncates it. For example, bases 100 and 201 with a rate of 0.5 give
    /// 301 * 0.5 = 150.5, shown as 150. A weapon without a CSV row adds nothing.
    /// </summary>
    int calcCardSoul()
    {
        int nResult = 0;
        List<MagicWeapon> lists = GetSelectWeapon();
        foreach (var it in lists)
        {
            if (it == null)
                break;
            CSVMagicWeapon.Item config = CSVMagicWeapon.Instance().GetItem(it.CsvID);
            if (config != null)
            {
                nResult = nResult + Singleton<SYSMagicWeapon>.Instance().CalcBaseExpByQuality(config.nQuality);
            }
        }
        nResult = (int)(nResult * Singleton<SYSMagicWeapon>.Instance().m_mwConfig.fDecomposeExpRate);
        return nResult;
    }

    /// <summary>
    /// For each selected weapon, adds the blood cost of every enhance row from 1 up to its enhance
    /// level, then scales by the blood rate and truncates. A weapon at level 3 adds rows 1, 2 and
    /// 3, and level 0 adds nothing. A missing row ends that weapon's sum early.
    /// </summary>
    int calcBlood()
    {
        int nResult = 0;
        List<MagicWeapon> lists = GetSelectWeapon();
        foreach (var it in lists)
        {
            if (it == null)
                break;
            int nLvl = it.GetEnhanceLev();
            for (int i = 1; i < nLvl + 1; ++i)
            {
                CSVMagicWeaponEnhance.Item config = CSVMagicWeaponEnhance.Instance().GetItem(i);
                if (null == config)
                    break;
                nResult = nResult + config.nCostBlood;
            }
        }
        nResult = (int)(nResult * Singleton<SYSMagicWeapon>.Instance().m_mwConfig.fDecompseBloodRate);
        return nResult;
    }

    /// <summary>
    /// Rebuilds the panel data from every owned magic weapon, passed through a filter chain and
    /// then sorted.
    /// </summary>
    void RefreshUI()
    {
        List<MagicWeapon> mws = new List<MagicWeapon>();
        MagicWeaponFilterController mwFilter = null;
        mws.AddRange(Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponList().Values);
        // With no quality or type chosen, only the troop and lock filters run and the sort is
        // called with true. Otherwise the lock, quality, type and troop filters run, the sort is
        // called with false, and the result is reversed.
        if (m_kQualityList.Count == 0 && m_kTypeList.Count == 0)
        {
            mwFilter = new MagicWeaponFilterController();
            mwFilter.AddFilter(new MagicWeaponTroopFilter(), false);
            mwFilter.AddFilter(new MagicWeaponLockFilter(), false);
            mwFilter.Run(mws);
            MagicWeaponSort mwSort = new MagicWeaponSort();
            mwSort.Sort(mws, true);
        }
        else
        {
            mwFilter = new MagicWeaponFilterController();
            mwFilter.AddFilter(new MagicWeaponLockFilter(), false);
            if (m_kQualityList.Count != 0)
            {
                // Copied into an array for the quality filter; the values are the button numbers
                // plus one that UIWeaponFilter collects.
                int nSize = m_kQualityList.Count;
                int[] items = new int[nSize];
                for (int i = 0; i < m_kQualityList.Count; ++i)
                {
                    items[i] = m_kQualityList[i];
                }
                mwFilter.AddFilter(new MagicWeaponQualityFilter(items), true);
            }
            if (m_kTypeList.Count != 0)
            {
                int nSize = m_kTypeList.Count;
                int[] items = new int[nSize];
                for (int i = 0; i < m_kTypeList.Count; ++i)
                {
                    items[i] = m_kTypeList[i];
                }
                mwFilter.AddFilter(new MagicWeaponTypeFilter(items), true);
            }
            mwFilter.AddFilter(new MagicWeaponTroopFilter(), false);
            mwFilter.Run(mws);
            MagicWeaponSort mwSort = new MagicWeaponSort();
            mwSort.Sort(mws, false);
            mws.Reverse(); // 逆序
        }

        // Each row carries the weapon and its CsvID; GetSelectWeapon later reads the weapon back
        // through the mg field.
        List<object> uidatas = new List<object>();
        foreach (var it in mws)
        {
            UIMagicWeapon.UIMagicWeapnonData data = new UIMagicWeapon.UIMagicWeapnonData();
            data.mg = it;
            data.csvid = it.CsvID;
            uidatas.Add(data);
        }
        m_kUIDragPanel.SetData(uidatas);
    }

    void OnShowFilter(GameObject kGo)
    {
        m_kFiterPanel.SetActive(true);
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

    void OnClose(GameObject kGo)
    {
        gameObject.SetActive(false);
        // SendMessageUpwards looks for a RefreshUI method on this object and its parents, so any
        // ancestor with such a method updates as well.
        SendMessageUpwards("RefreshUI");
    }

    void OnSelectAll(GameObject go)
    {
        // Marks every row in the panel data as selected, then swaps the select-all button for the
        // cancel button.
        for (int i = 0; i < m_kUIDragPanel.GetData().Count; ++i)
        {
            m_kUIDragPanel.SetSelected(i, true);
        }
        m_kBtnSelectAll.SetActive(false);
        m_kBtnSelectCancel.SetActive(true);
    }

    void OnSelectCancel(GameObject go)
    {
        for (int i = 0; i < m_kUIDragPanel.GetData().Count; ++i)
        {
            m_kUIDragPanel.SetSelected(i, false);
        }
        m_kBtnSelectAll.SetActive(true);
        m_kBtnSelectCancel.SetActive(false);
    }

    void OnDecompose(GameObject kGo)
    {
        // Shows a notice and stops when nothing is selected, so the confirmation dialog never
        // opens with an empty selection.
        if (m_kUIDragPanel.GetSelected().Count == 0)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Weapon_PlsSelectOneWeapon);
            return;
        }
        List<MagicWeapon> lists = GetSelectWeapon();
        int nNum = 0;
        foreach (var it in lists)
        {
            // Counts selected weapons with quality 4 or higher. When any exist, the dialog text
            // includes that count in color instead of the generic check message.
            if (it.GetQuality() >= 4)
                nNum++;
        }
        string strdesc = string.Empty;
        if (nNum == 0)
        {
            strdesc = ConstString.UI_Card_DecomposeCheck;
        }
        else
        {
            strdesc = string.Format(ConstString.UI_Weapon_DecomposeDesc, UT_UIHelper.AddColor(nNum.ToString(), "[FF0000]"));
        }
        GameObject kAskGo = Singleton<UIManager>.Instance().ShowConfirmAskUI(strdesc);
        kAskGo.transform.localPosition += new Vector3(0, 0, -1.0f);
        // The confirm and cancel handlers are attached to each new dialog, so decomposition starts
        // only through OnDecomposeConfirm.
        kAskGo.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnDecomposeConfirm;
        kAskGo.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
    }

    void OnCloseAskUI()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }

    void OnDecomposeConfirm()
    {
        // Only Guids are sent. Any list rebuild afterwards relies on Update seeing the magic
        // weapon dirty flag change, not on this method.
        List<System.Int32> guidList = new List<System.Int32>();
        foreach (var mgItem in GetSelectWeapon())
        {
            guidList.Add(mgItem.Guid);
        }
        Singleton<SYSMagicWeapon>.Instance().Decompose(guidList);
    }

}
