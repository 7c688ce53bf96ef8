/*
 * Drives a screen where one main magic weapon is strengthened by consuming up to five other
 * weapons as material. SetWeapon picks the target and clears earlier selections. RefreshUI lazily
 * builds the slot icons and main view, fills the attribute rows and material slots, shows soul and
 * diamond costs, then previews the result. Materials come either from auto-select (confirm with
 * nothing chosen) or from a multi-select list (slot click). Both paths filter and sort the owned
 * weapons the same way, then merge per-attribute experience into nUpgradeExpDictionary through
 * SetExpList before refreshing. With materials chosen, confirm checks costs, asks for confirmation
 * and sends the upgrade; m_nType feeds cost, VIP bonus and preview.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 神器强化界面
/// </summary>
public class UIWeaponFuse : MonoBehaviour
{
    /// <summary>
    /// Number of material slots. InitUI reads m_kAddWeapon and RefreshUI reads m_kAddWeaponBg,
    /// m_kSkillItemList and m_kLabSkillNameList at indexes 0 to 4, so each of those inspector lists
    /// needs at least five entries; it also caps the selection list.
    /// </summary>
    private const int MAX_SELECT_WEAPON_COUNT = 5;

    public UIWeaponOperation m_kWeaponOpreation;

    public GameObject m_kBtnConfirm;
    public GameObject m_kBtnNormal;
    public GameObject m_kBtnAdvance;
    public GameObject m_kBtnHelp;

    public UISprite m_kSprNormal;
    public UISprite m_kSprAdvance;    

    public UILabel m_kLabNeedCardSoul;
    public UILabel m_kLabNeedDiamond;
    public UILabel m_kLabBtnDesc;

    /// <summary>
    /// Clickable material slots; Start wires each one to OnAddWeapon, and InitUI places icon i 10
    /// units right of slot i.
    /// </summary>
    public List<UnityEngine.GameObject> m_kAddWeapon = new List<GameObject>();

    /// <summary>
    /// Main weapon view, created on the first RefreshUI and reused afterwards.
    /// </summary>
    private UIMagicWeapon m_kUIWeapon;
    /// <summary>
    /// Weapon being strengthened, set only through SetWeapon; RefreshUI and OnSendUpgradeRequest
    /// read it without a null check, so SetWeapon must run with a real weapon before any refresh or
    /// confirm.
    /// </summary>
    private MagicWeapon m_kWeapon;

    /// <summary>
    /// Slot icons built once by InitUI; index i shows material i.
    /// </summary>
    private List<UIMagicWeapon> m_kWeaponIconList = new List<UIMagicWeapon>();
    /// <summary>
    /// Chosen materials in slot order; both auto-select and the selection list keep it at five or
    /// fewer.
    /// </summary>
    private List<MagicWeapon> m_kSelectWeaponList = new List<MagicWeapon>();
    public List<UISprite> m_kAddWeaponBg = new List<UISprite>();
    public List<UnityEngine.GameObject> m_kSkillItemList = new List<GameObject>();
    public List<UILabel> m_kLabSkillNameList = new List<UILabel>();
    /// <summary>
    /// Entries below the material count are per-slot effects restarted by PlayFx; entry 5 is the
    /// main-weapon effect played by PlayMainWeaponFx.
    /// </summary>
    public List<UnityEngine.GameObject> m_kFxUpgradeList = new List<GameObject>();
    /// <summary>
    /// Three attribute rows, indexed by attribute slot in RefreshUI and UpdateWeaponAttr.
    /// </summary>
    public List<UIWeaponUltarArrItem> m_kUltraAttrItemList = new List<UIWeaponUltarArrItem>();
    /// <summary>
    /// Maps ultra-attribute type to the experience the chosen materials add; SetUpgradeExp rebuilds
    /// it, GetUpgradeExp sums it for diamond cost, UpdateWeaponAttr reads it per attribute.
    /// </summary>
    private Dictionary<int, int> nUpgradeExpDictionary = new Dictionary<int, int>();


    /// <summary>
    /// Upgrade mode: 0 after the Normal button, 1 after the Advance button, 0 until either is
    /// pressed.
    /// </summary>
    private int m_nType;
    /// <summary>
    /// Set once InitUI has run, so the slot icons are created only on the first refresh.
    /// </summary>
    private bool bInitUi;

    /// <summary>
    /// Predicted level of a passive-skill attribute after the upgrade, written by UpdateWeaponAttr;
    /// OnAddWeapon compares it with nPassiveMaxLev to add a warning to the confirm text.
    /// </summary>
    int nNextLevel;

    private void Awake()
    {
    }
    /// <summary>
    /// 获取当前强化神器
    /// </summary>
    /// <returns></returns>
    public MagicWeapon GetWeapon()
    {
        return m_kWeapon;
    }
    /// <summary>
    /// 初始化UI
    /// </summary>
    private void InitUI()
    {
        // Icons are parented to this object and positioned from m_kAddWeapon[i], so a null icon
        // leaves the icon list shorter than five.
        for (int i = 0; i < MAX_SELECT_WEAPON_COUNT; i++)
        {
            UIMagicWeapon kWeaponIcon = SYSMagicWeapon.GetUIWeaponIcon();
            if (kWeaponIcon != null)
            {
                kWeaponIcon.transform.parent = this.gameObject.transform;
                kWeaponIcon.gameObject.transform.localScale = new Vector3(1, 1, 1);
                kWeaponIcon.gameObject.transform.localPosition = m_kAddWeapon[i].transform.localPosition + new Vector3(10, 0, 0);
                m_kWeaponIconList.Add(kWeaponIcon);
            }
        }

        bInitUi = true;

    }
    private void Start()
    {        
        // Confirm and slot clicks share OnAddWeapon, which tells them apart by comparing the
        // sender with m_kBtnConfirm.
        UIEventListener.Get(m_kBtnConfirm).onClick += OnAddWeapon;
        UIEventListener.Get(m_kBtnHelp).onClick += OnHelp;

        for (int i = 0; i < m_kAddWeapon.Count; ++i)
        {
            UIEventListener.Get(m_kAddWeapon[i]).onClick += OnAddWeapon;
        }

        UIEventListener.Get(m_kBtnNormal).onClick += OnChangeType;
        UIEventListener.Get(m_kBtnAdvance).onClick += OnChangeType;
       
    }

    void OnHelp(GameObject kGo)
    {
        // The help screen is shifted one unit along negative z after it opens.
        GameObject kHelp = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP);
       
        if (kHelp != null)
        {
            kHelp.transform.localPosition += new Vector3(0,0,-1);
        }
    }

    /// <summary>
    /// Sets the mode and swaps the two button sprites so the chosen button shows the first sprite;
    /// the refresh then recomputes cost and preview for that mode. A sender matching neither button
    /// leaves the mode unchanged but still refreshes.
    /// </summary>
    void OnChangeType(GameObject kGo)
    {
        if (kGo == m_kBtnNormal)
        {
            m_nType = 0;
            m_kSprNormal.spriteName = "ChooseButton01_Atlas";
            m_kSprAdvance.spriteName = "ChooseButton02_Atlas";            
        }
        else if (kGo == m_kBtnAdvance)
        {
            m_nType = 1;
            m_kSprNormal.spriteName = "ChooseButton02_Atlas";
            m_kSprAdvance.spriteName = "ChooseButton01_Atlas";
        }        
        RefreshUI();
    }

    
    private void Update()
    {

    }
    /// <summary>
    /// 返回当前界面
    /// </summary>
    private void OnTitleReturn()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Weapon_Operation);
    }

    /// <summary>
    /// A null weapon leaves everything as it was. Otherwise material selection, added experience
    /// and running effects are cleared so the previous weapon's materials do not carry over.
    /// </summary>
    public void SetWeapon(MagicWeapon kWeapon)
    {
        if (kWeapon == null)
            return;
        m_kWeapon = kWeapon;
        nUpgradeExpDictionary.Clear();
        m_kSelectWeaponList.Clear();
        for (int i = 0; i < m_kFxUpgradeList.Count; i++)
        {
            m_kFxUpgradeList[i].SetActive(false);
        }
        RefreshUI();
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    private void RefreshUI()
    {
        // The first refresh builds the slot icons.
        if (!bInitUi)
        {
            InitUI();
        }

        if (m_kUIWeapon == null)
        {
            m_kUIWeapon = SYSMagicWeapon.GetUIWeapon();
            m_kUIWeapon.transform.parent = this.gameObject.transform;
            m_kUIWeapon.transform.localScale = new Vector3(1, 1, 1);
            m_kUIWeapon.transform.localPosition = new Vector3(-155, 115, -2);
        }

        m_kUIWeapon.SetWeapon(m_kWeapon);
        m_kUIWeapon.gameObject.SetActive(true);

        int nSkillCount = 0;
        nSkillCount = m_kWeapon.GetPassiveSkillCount();

        int[] nAttrLevelList;

        // If attribute levels cannot be computed or the weapon has no CSV row, the refresh stops
        // here, leaving slots, costs and button label as they were.
        if (false == Singleton<SYSMagicWeapon>.Instance().CalcWeaponAttrLev(m_kWeapon, out nAttrLevelList))
            return;

        CSVMagicWeapon.Item kTempWeaponItem = CSVMagicWeapon.Instance().GetItem(m_kWeapon.CsvID);

        if (kTempWeaponItem == null)
            return;

        // 固定显示3条属性
        int iAttrIndex = 0;
        // Rows past the passive skill count get null data; a weapon with 2 passives fills rows 0
        // and 1 and blanks row 2. The -1 flag means no preview; UpdateWeaponAttr later passes 0 or
        // 1.
        for (iAttrIndex = 0; iAttrIndex < 3; iAttrIndex++)
        {
            if (iAttrIndex <= nSkillCount - 1)
            {
                m_kUltraAttrItemList[iAttrIndex].SetData(m_kWeapon, iAttrIndex, -1);
            }
            else
            {
                m_kUltraAttrItemList[iAttrIndex].SetData(null, iAttrIndex, -1);
            }
        }

    
        // Slots past the selection count show the add background. A filled slot shows its icon,
        // and shows the skill item and label only when the material's passive skill name is not
        // empty. With 2 materials, slots 0 and 1 show icons and slots 2 to 4 show the background.
        for (int i = 0; i < MAX_SELECT_WEAPON_COUNT; i++)
        {
            if (m_kSelectWeaponList == null || i > m_kSelectWeaponList.Count - 1)
            {
                m_kAddWeaponBg[i].gameObject.SetActive(true);
                m_kWeaponIconList[i].gameObject.SetActive(false);
                m_kSkillItemList[i].gameObject.SetActive(false);
                m_kLabSkillNameList[i].gameObject.SetActive(false);
            }
            else if (m_kSelectWeaponList[i] != null)
            {
                m_kWeaponIconList[i].SetWeapon(m_kSelectWeaponList[i]);
                m_kWeaponIconList[i].gameObject.SetActive(true);
                m_kAddWeaponBg[i].gameObject.SetActive(false);
                m_kLabSkillNameList[i].text = m_kSelectWeaponList[i].GetPassiveSkillName();
                if (m_kLabSkillNameList[i].text != string.Empty)
                {
                    m_kSkillItemList[i].gameObject.SetActive(true);
                    m_kLabSkillNameList[i].gameObject.SetActive(true);
                }
                else
                {
                    m_kLabSkillNameList[i].gameObject.SetActive(false);
                    m_kSkillItemList[i].gameObject.SetActive(false);
                }
            }
            else
            {
                m_kWeaponIconList[i].gameObject.SetActive(false);
                m_kAddWeaponBg[i].gameObject.SetActive(true);
                m_kSkillItemList[i].gameObject.SetActive(false);
            }            
        }

        // Soul cost comes from the material list; diamond cost comes from the mode and the summed
        // added experience. Each label turns red when its cost exceeds what the player holds.
        int iCardSoulCost = Singleton<SYSMagicWeapon>.Instance().CalcUpgradeCostSoul(m_kSelectWeaponList);
        int iMoneyCost = Singleton<SYSMagicWeapon>.Instance().CalcUpgradeCostDiamond((EMagicWeaponUpgradeType)(m_nType == 0 ? 0 : 1), GetUpgradeExp());

        m_kLabNeedCardSoul.text  = iCardSoulCost.ToString();
        m_kLabNeedDiamond.text = iMoneyCost.ToString();
        m_kLabNeedCardSoul.color = iCardSoulCost > SYSInfoSystem.Instance().GetCardSoul() ? Color.red : Color.white;
        m_kLabNeedDiamond.color = iMoneyCost > SYSInfoSystem.Instance().GetMoney() ? Color.red : Color.white;

        // The preview runs after the rows get their defaults, so with materials chosen it
        // overwrites them with predicted values.
        UpdateWeaponAttr();
        UpdateButtonState();
    }

    void UpdateButtonState()
    {
        // Label says upgrade when materials are chosen and add otherwise, matching the branch
        // OnAddWeapon takes on confirm.
        if (m_kSelectWeaponList.Count > 0)
        {
            m_kLabBtnDesc.text = ConstString.UI_Weapon_Upgrade;
        }
        else
        {
            m_kLabBtnDesc.text = ConstString.UI_Weapon_Add;
        }
    }

    /// <summary>
    /// 确认当前强化是否需要的材料是否足够
    /// </summary>
    /// <param name="iAddExp"></param>
    /// <param name="iUpgradeType"></param>
    /// <returns></returns>
    string CanUpgrade(int iAddExp, int iUpgradeType)
    {
        // Returns the first shortage message, soul checked before money, or null when both
        // suffice; the diamond cost uses m_nType for the mode.
        int iNeedCardSoul = CalcNeedCardSoul();
        int iNeedDiamond = Singleton<SYSMagicWeapon>.Instance().CalcUpgradeCostDiamond((EMagicWeaponUpgradeType)(m_nType == 1 ? 1 : 0), iAddExp);

        if (SYSInfoSystem.Instance().GetCardSoul() < iNeedCardSoul)
        {
            return ConstString.CardSoulNotEnough;
        }
        if (SYSInfoSystem.Instance().GetMoney() < iNeedDiamond)
        {
            return ConstString.MoneyNotEnough;
        }

        return null;
    }

    int CalcNeedCardSoul()
    {
        int iCardSoulCost = Singleton<SYSMagicWeapon>.Instance().CalcUpgradeCostSoul(m_kSelectWeaponList);

        return iCardSoulCost;
    }

    /// <summary>
    /// 到当前神器的总经验
    /// </summary>
    /// <returns></returns>
    public int GetUpgradeExp()
    {
        // Sums the per-attribute values; {A:100, B:40} gives 140, and an empty dictionary gives 0.
        if (nUpgradeExpDictionary == null)
        {
            return 0;
        }

        int iAllExp = 0;

        foreach (int iExp in nUpgradeExpDictionary.Values)
        {           
            iAllExp += iExp;
        }

        return iAllExp;
    }


    void OnAddWeapon(GameObject kGo)
    {
        // Confirm with materials starts the upgrade, confirm without materials auto-selects, and a
        // slot click opens the selection list.
        if (kGo == m_kBtnConfirm)
        {
            if (m_kSelectWeaponList.Count > 0)
            {
                string strError = CanUpgrade(GetUpgradeExp(), m_nType);
                if (strError != null)
                {
                    SYSInfoSystem.Instance().AddUIMessageNotice(strError);
                    return;
                }
                if (m_kSelectWeaponList.Count == 0)
                {
                    SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Weapon_Upgarde_NotSelect);
                    return;
                }

                string strDesc = ConstString.UI_Weapon_Upgrade_Confirm;

                int nCount = 0;

                // Each material is looked up again by Guid; if any has quality 4 or higher, the
                // dialog text becomes the decompose text formatted with that count.
                for (int i = 0; i < m_kSelectWeaponList.Count; ++i)
                {
                    MagicWeapon kWeapon = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(m_kSelectWeaponList[i].Guid);

                    if (kWeapon != null && kWeapon.GetQuality() >= 4)
                    {
                        ++nCount;
                    }
                }

                if (nCount > 0)
                {
                    strDesc = string.Format(ConstString.UI_Weapon_DecomposeDesc, nCount);
                }


                int nWeaponIndex = m_kWeapon.CsvID;
                CSVMagicWeapon.Item kWeaponCSVItem = CSVMagicWeapon.Instance().GetItem(nWeaponIndex);
                if (kWeaponCSVItem == null)
                    return;

                // When the predicted level reaches the passive max level, the warning text is
                // appended to the dialog text.
                int nPassiveMaxLev=kWeaponCSVItem.nPassiveMaxLev;
                if (nNextLevel >= nPassiveMaxLev)
                {
                    strDesc += ConstString.UI_Smriti_WaringNotice;
                }

                // The upgrade request is sent only from the dialog's confirm event; cancel just
                // closes the dialog.
                GameObject kAskUI = Singleton<UIManager>.Instance().ShowConfirmAskUI(strDesc);
                kAskUI.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnSendUpgradeRequest;
                kAskUI.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
            }
            else
            {
                if (m_kWeapon == null)
                    return;

                var itemTemp = CSVMagicWeapon.Instance().GetItem(m_kWeapon.CsvID);
                if (itemTemp == null)
                    return;

                // 一键添加
                MagicWeaponFilterController kFilter = new MagicWeaponFilterController();

                // Candidates go through the troop, main-weapon Guid and lock filters, then through
                // the ultra-attribute filter built from the array below.
                kFilter.AddFilter(new MagicWeaponTroopFilter(), false);
                kFilter.AddFilter(new MagicWeaponGuidFilter(m_kWeapon.Guid), false);
                // 过滤锁定神器				
                kFilter.AddFilter(new MagicWeaponLockFilter(), false);

                // Holds the main weapon's attribute types that CanLevelUp still allows, packed
                // from index 0, with the first three entries preset to the invalid type. If only
                // the attributes in slots 0 and 2 can level, the array starts [type0, type2,
                // invalid].
                int[] iMaxAttrArray = new int[MagicWeapon.MW_ATTR_MAX];

                int iInnerIndex = 0;

                iMaxAttrArray[0] = MagicWeapon.MW_INVALID_ATTR_TYPE;
                iMaxAttrArray[1] = MagicWeapon.MW_INVALID_ATTR_TYPE;
                iMaxAttrArray[2] = MagicWeapon.MW_INVALID_ATTR_TYPE;

                for (int i = 0; i < MagicWeapon.MW_ATTR_MAX; i++)
                {
                    if (Singleton<SYSMagicWeapon>.Instance().CanLevelUp(itemTemp, m_kWeapon.GetUltraAttr(i), m_kWeapon.GetUltraExp(i)))
                    {
                        iMaxAttrArray[iInnerIndex++] = m_kWeapon.GetUltraAttr(i);
                    }
                }

                kFilter.AddFilter(new MagicWeaponUltraAttrFilter(iMaxAttrArray), true);

                List<MagicWeapon> kWeaponList = new List<MagicWeapon>();
                // Copies all owned weapons so filtering and sorting work on this list in place.
                kWeaponList.AddRange(Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponList().Values);

                kFilter.Run(kWeaponList);

				MagicWeaponSort kSorter = new MagicWeaponSort();
				kSorter.Sort(kWeaponList, true);

                m_kSelectWeaponList.Clear();

                // Takes sorted candidates of quality 3 or lower in order and stops at five, so
                // auto-select never picks quality 4 or above.
                for (int iTempIndex = 0; iTempIndex < kWeaponList.Count; iTempIndex++)
                {
                    int iTempWeaponQuality = kWeaponList[iTempIndex].GetQuality();

                    if (iTempWeaponQuality <= 3)
                    {
                        m_kSelectWeaponList.Add(kWeaponList[iTempIndex]);

                        if (m_kSelectWeaponList.Count >= MAX_SELECT_WEAPON_COUNT)
                        {
                            break;
                        }
                    }
                }

                // With no eligible weapon, a notice is shown and the selection stays empty.
                if (m_kSelectWeaponList.Count == 0)
                {
                    SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Weapon_AutoSelectFail);
                    return;
                }

                // Merges each material's per-attribute experience: materials giving {A:50} and
                // {A:30, B:20} yield {A:80, B:20}.
                Dictionary<int, int> kExpDictionary = new Dictionary<int, int>();

                for (int i = 0; i < m_kSelectWeaponList.Count; i++)
                {
                    Dictionary<int, int> kTempDictionary = new Dictionary<int, int>();
                    Singleton<SYSMagicWeapon>.Instance().CalcWeaponTotalExp(m_kSelectWeaponList[i], out kTempDictionary);

                    foreach (KeyValuePair<int, int> item in kTempDictionary)
                    {                        
                        if (kExpDictionary.ContainsKey(item.Key))
                        {
                            kExpDictionary[item.Key] += item.Value;
                        }
                        else
                        {
                            kExpDictionary.Add(item.Key, item.Value);
                        }
                    }
                }

                // SetExpList keeps only the main weapon's own attribute types before the refresh
                // uses them.
                SetExpList(kExpDictionary);                    

                RefreshUI();
            }                      
        }
        else
        {
            // A slot click applies the same filtering and sorting, then opens a multi-select list
            // capped at five and seeded with the current selection; the result returns through
            // onSelectWeaponOK.
            if (m_kWeapon == null)
                return;

            var itemTemp = CSVMagicWeapon.Instance().GetItem(m_kWeapon.CsvID);
            if (itemTemp == null)
                return;

            MagicWeaponFilterController kFilter = new MagicWeaponFilterController();

            kFilter.AddFilter(new MagicWeaponTroopFilter(), false);
            kFilter.AddFilter(new MagicWeaponGuidFilter(m_kWeapon.Guid), false);
            // 过滤锁定神器				
            kFilter.AddFilter(new MagicWeaponLockFilter(), false);

            int[] iMaxAttrArray = new int[MagicWeapon.MW_ATTR_MAX];
            int iInnerIndex = 0;

            iMaxAttrArray[0] = MagicWeapon.MW_INVALID_ATTR_TYPE;
            iMaxAttrArray[1] = MagicWeapon.MW_INVALID_ATTR_TYPE;
            iMaxAttrArray[2] = MagicWeapon.MW_INVALID_ATTR_TYPE;

            for (int i = 0; i < MagicWeapon.MW_ATTR_MAX; i++)
            {
                if (Singleton<SYSMagicWeapon>.Instance().CanLevelUp(itemTemp, m_kWeapon.GetUltraAttr(i), m_kWeapon.GetUltraExp(i)))
                {
                    iMaxAttrArray[iInnerIndex++] = m_kWeapon.GetUltraAttr(i);
                }
            }

            kFilter.AddFilter(new MagicWeaponUltraAttrFilter(iMaxAttrArray), true);

            List<MagicWeapon> kWeaponList = new List<MagicWeapon>();
            kWeaponList.AddRange(Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponList().Values);

            kFilter.Run(kWeaponList);

            MagicWeaponSort kSorter = new MagicWeaponSort();
            kSorter.Sort(kWeaponList, true);

            GameObject kListGo = Singleton<UIManager>.Instance().ShowSelectWeaponUI();

            if (kListGo == null)
                return;

            UIWeaponList kList = kListGo.GetComponent<UIWeaponList>();

            kList.SetMulitySelect(true);
            kList.SetMaxSelectCount(MAX_SELECT_WEAPON_COUNT);

            kList.SetExistList(m_kSelectWeaponList);

            kList.SetWeaponList(kWeaponList);

            kList.gameObject.SetActive(true);

            kList.m_eventOnWeaponSelect += onSelectWeaponOK;
            
        }
        
    }
    /// <summary>
    /// 发送强化请求
    /// </summary>
    void OnSendUpgradeRequest()
    {
        // Material Guids are collected in slot order and sent with the main weapon's Guid and the
        // mode.
        List<int> kWeaponList = new List<int>();
        for (int i = 0; i < m_kSelectWeaponList.Count; ++i)
        {
            kWeaponList.Add(m_kSelectWeaponList[i].Guid);
        }

        Singleton<SYSMagicWeapon>.Instance().Upgrade(m_kWeapon.Guid, m_nType, kWeaponList);
    }
    /// <summary>
    /// 关闭提示对话框
    /// </summary>
    void OnCloseAskUI()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }

    void onSelectWeaponOK(List<int> nWeaponList)
    {
        // Replaces the selection with weapons looked up by id, then rebuilds the added experience
        // the same way auto-select does.
        m_kSelectWeaponList.Clear();

        for (int i = 0; i < nWeaponList.Count; ++i)
        {
            m_kSelectWeaponList.Add(Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(nWeaponList[i]));
        }

        Dictionary<int, int> kExpDictionary = new Dictionary<int,int>();

        for (int i = 0; i < m_kSelectWeaponList.Count; i++)
        {
            Dictionary<int, int> kTempDictionary = new Dictionary<int,int>();
            Singleton<SYSMagicWeapon>.Instance().CalcWeaponTotalExp(m_kSelectWeaponList[i], out kTempDictionary);

            foreach (KeyValuePair<int, int> item in kTempDictionary)
            {
                if (kExpDictionary.ContainsKey(item.Key))
                {
                    kExpDictionary[item.Key] += item.Value;
                }
                else
                {
                    kExpDictionary.Add(item.Key, item.Value);
                }
            }
        }

        SetExpList(kExpDictionary);

        RefreshUI();  

    }


    /// <summary>
    /// 更新被强化神器属性
    /// </summary>
    void UpdateWeaponAttr()
    {
        // The reset keeps a stale level from triggering the warning; with no materials the rows
        // keep RefreshUI's defaults.
        nNextLevel = 0;
        if (m_kSelectWeaponList.Count <= 0)
            return;       

        // Prediction writes into a clone so the main weapon's real experience stays untouched.
        MagicWeapon itemClone = m_kWeapon.Clone();

        int[] nAttrLevelList;
        if (false == Singleton<SYSMagicWeapon>.Instance().CalcWeaponAttrLev(itemClone, out nAttrLevelList))
            return;

        CSVMagicWeapon.Item kTempWeaponItem = CSVMagicWeapon.Instance().GetItem(itemClone.CsvID);

        if (kTempWeaponItem == null)
            return;  
        
        for (int i = 0; i < itemClone.GetPassiveSkillCount(); i++)
        {
            // A missing skill row for an attribute type and level ends the preview, leaving later
            // rows with RefreshUI's data.
            CSVPassiveSkill.Item itemPassive = Singleton<SYSMagicWeapon>.Instance().GetSkill(m_kWeapon.GetUltraAttr(i), nAttrLevelList[i]);

            if (itemPassive == null)
            {
                return;
            }

            string strAttrName = itemPassive.strName;
            int nPassiveLev = nAttrLevelList[i];

            int nMaxLev = itemPassive.nPassive != 0 ? kTempWeaponItem.nPassiveMaxLev : kTempWeaponItem.nAttrMaxLev;
            
            CSVMagicWeaponLevel.Item kTempWeaponLevelItem = CSVMagicWeaponLevel.Instance().GetItem(itemPassive.nLevel + 1);
            int nUpgradeNeedExp = m_kWeapon.GetUltraExp(i);
            int nOneLevelNeedExp =0;
            if (kTempWeaponLevelItem != null)
            {
                nOneLevelNeedExp = itemPassive.nPassive != 0 ? kTempWeaponLevelItem.nPassiveSkillExp : kTempWeaponLevelItem.nAttrExp;
            }            

            int iPassiveID = itemPassive.id;

            int nAddExp = 0;                       

            int iNewPassiveLevel = nPassiveLev;

            int iNewExp = 0;

            if (nUpgradeExpDictionary != null && nUpgradeExpDictionary.ContainsKey(m_kWeapon.m_arrUltraAttrs[i]))
            {
                nUpgradeExpDictionary.TryGetValue(m_kWeapon.m_arrUltraAttrs[i], out nAddExp);

                // VIP额外经验
                nAddExp = Singleton<SYSMagicWeapon>.Instance().CalcVipUpgradeExp(nAddExp, m_nType == 0 ? false : true);

                // Predicted total is current experience plus material experience; 120 current plus
                // 80 added gives 200.
                iNewExp = nUpgradeNeedExp + nAddExp;

                switch (itemPassive.nPassive)
                {
                    // Walks the level table in its dictionary order, adding each row's
                    // passive-skill cost until the running sum reaches the new total. With costs
                    // 100 and 150, a total of 200 stops at the second row (sum 250). The new level
                    // is id minus current level minus 1, and nNextLevel adds the current level
                    // back, giving id minus 1. If the total exceeds every row, nothing is changed.
                    case 1:
                        {
                            int iExpValueTemp = 0;

                            foreach (CSVMagicWeaponLevel.Item itemWeaponLevelItem in CSVMagicWeaponLevel.Instance().m_kItems.Values)
                            {                                
                                iExpValueTemp += itemWeaponLevelItem.nPassiveSkillExp;

                                if (iExpValueTemp >= iNewExp)
                                {
                                    nOneLevelNeedExp = itemWeaponLevelItem.nPassiveSkillExp;

                                    iNewPassiveLevel = itemWeaponLevelItem.id - nPassiveLev - 1;

                                    nNextLevel = iNewPassiveLevel + nPassiveLev;
                                    break;
                                }
                            } 
                        }
                        break;
                    // Same walk using attribute costs; nNextLevel is left unchanged here.
                    case 0:
                        {
                            int iExpValueTemp = 0;

                            foreach (CSVMagicWeaponLevel.Item itemWeaponLevelItem in CSVMagicWeaponLevel.Instance().m_kItems.Values)
                            {
                                iExpValueTemp += itemWeaponLevelItem.nAttrExp;

                                if (iExpValueTemp >= iNewExp)
                                {
                                    nOneLevelNeedExp = itemWeaponLevelItem.nAttrExp;

                                    iNewPassiveLevel = itemWeaponLevelItem.id - nPassiveLev - 1;

                                    break;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }               
            }

            // The clone's experience for attribute i becomes the predicted total, which the row
            // then displays.
            itemClone.SetUltraExp(i, iNewExp);

            // The row receives the clone with the mode as its preview flag, 0 for normal and 1 for
            // advanced.
            if (m_kSelectWeaponList.Count > 0)
            {
                if (m_nType == 0)
                {
                    m_kUltraAttrItemList[i].SetData(itemClone, i, 0);
                }
                else
                {
                    m_kUltraAttrItemList[i].SetData(itemClone, i, 1);
                }
            }
            else
            {
                m_kUltraAttrItemList[i].SetData(itemClone, i, -1);
            }
        }
    }

    /// <summary>
    /// 设置当前神器已有的经验
    /// </summary>
    /// <param name="dExpDictionary"></param>
    void SetUpgradeExp(Dictionary<int, int> dExpDictionary)
    {
        if (m_kWeapon == null)
            return;

        // Rebuilds the dictionary keyed by the main weapon's attribute types in slot order,
        // stopping at the first invalid type. Types without material experience get 0, and
        // material types the weapon lacks are dropped: types [A, B, invalid] with input {A:80,
        // C:30} give {A:80, B:0}. Null input leaves the field null, so GetUpgradeExp returns 0.
        nUpgradeExpDictionary = dExpDictionary;

        if (nUpgradeExpDictionary == null)
        {
            return;
        }

        Dictionary<int, int> newExpDictionary = new Dictionary<int, int>();
        for (int i = 0; i < MagicWeapon.MW_ATTR_MAX; ++i)
        {
            if (m_kWeapon.GetUltraAttr(i) == MagicWeapon.MW_INVALID_ATTR_TYPE) break;

            newExpDictionary[m_kWeapon.GetUltraAttr(i)] = 0;

            int nTempExp = 0;

            if(dExpDictionary.TryGetValue(m_kWeapon.GetUltraAttr(i), out nTempExp))
            {
                newExpDictionary[m_kWeapon.GetUltraAttr(i)] = dExpDictionary[m_kWeapon.GetUltraAttr(i)];
            }
        }

        nUpgradeExpDictionary = newExpDictionary;
    }

    /// <summary>
    /// 设置材料
    /// </summary>
    /// <param name="dExpList"></param>
    void SetExpList(Dictionary<int, int> dExpList)
    {
        SetUpgradeExp(dExpList);
    }

    public void PlayFx()
    {
		//特效播放调用的gameobject是inactive时播放无效 以前也出现过类似问题  再次记录这一特性
        Invoke("PlayMainWeaponFx", 0.8f);
        int iWeaponCount = m_kSelectWeaponList.Count;
        // The main effect runs 0.8 seconds later through Invoke by method name, so renaming
        // PlayMainWeaponFx stops it. Only the first effect entries, one per material, are turned
        // off and on to restart them.
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Weapon, "UIAudio/Weapon/MWStrength");
        for (int i = 0; i < m_kFxUpgradeList.Count; i++)
        {
            if (i < iWeaponCount)
            {
                m_kFxUpgradeList[i].SetActive(false);
                m_kFxUpgradeList[i].SetActive(true);
            }
        }
    }

    private void PlayMainWeaponFx()
    {
        // Needs a sixth entry for the main-weapon effect; with fewer entries, nothing plays.
        if (m_kFxUpgradeList.Count < 6)
        {
            return;
        }
        m_kFxUpgradeList[5].SetActive(true);
    }

}
