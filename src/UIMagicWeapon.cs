/*
 * Shows one magic weapon as a draggable list cell. A weapon arrives in one of four ways: a guid
 * looked up in SYSMagicWeapon, a weapon object, a bare csv id, or the base class's Data in
 * RefreshData. Each path stores the weapon and its csv id, then calls refreshUI, which redraws
 * every part of the cell from that pair. refreshUI also caches a computed value and the skill
 * label texts, which GetZhanli and GetSkillDesc return afterwards. A long press sends a lock
 * request for the weapon, asking for confirmation first when it is already locked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIMagicWeapon : UIDragBaseItem {
    /// <summary>
    /// refreshUI walks this many stars, so m_kStar must hold at least five entries.
    /// </summary>
    private const int Max_Quality_Count = 5;

    public UILabel m_kZhanli;
    public UITexture m_kIcon;
    public UITexture m_kQualityBG;
    public UILabel m_kName;
    public GameObject m_kEquipIcon;
    public UITexture m_kTypeBG;
    public GameObject m_kHighlight;
    public GameObject m_kEmptyObj;
    public GameObject m_kShowObj;
    public GameObject[] m_kStar = new GameObject[Max_Quality_Count];
    /// <summary>
    /// One label per ultra attribute slot; refreshUI indexes these in step with the lev array from
    /// CalcWeaponAttrLev.
    /// </summary>
    public UILabel[]    m_kUltraAttrs = new UILabel[3];

    public UIPrompt m_kPrompt;
    
    //特效
    public GameObject   m_kUpgradeFx1;
    public GameObject   m_kUpgradeFx2;

    public TweenScale   m_kTweenObj;

    public UITexture    m_kTexLock;

    bool    bInitFLag = true;

    /// <summary>
    /// The payload RefreshData expects in Data; a csvid of 0 makes refreshUI show the empty
    /// placeholder.
    /// </summary>
    public class UIMagicWeapnonData
    {
        public MagicWeapon mg;
        public int csvid;
    }

    private MagicWeapon m_kMagicWeapon;
    private int m_iCsvID;

    /// <summary>
    /// Holds the same total as m_fZhanli and is written only when refreshUI runs to its end.
    /// </summary>
    private float   m_fCurZhanli;
    public int m_nFormulaCsvID;
    List<string> m_kListPassiveSkillDes = new List<string>();
    /// <summary>
    /// Returned by GetZhanli; an early return in refreshUI leaves the value from the previous
    /// weapon.
    /// </summary>
    float   m_fZhanli;
    void Awake()
    {
        // Long presses on the whole cell go to OnDoPress.
        UIEventListener.Get(gameObject).onLongPress += OnDoPress;
    }

    /// <summary>
    /// If the guid is not found, the weapon becomes null but m_iCsvID keeps whatever it held
    /// before.
    /// </summary>
    public void SetWeapon(int iGuid)
    {
        m_kMagicWeapon = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(iGuid);
        if (m_kMagicWeapon != null)
        {
            m_iCsvID = m_kMagicWeapon.CsvID;
        }
        refreshUI();
    }

    public void SetWeapon(MagicWeapon weapon,bool bShowSelectTag = false)
    {
        m_kMagicWeapon = weapon;
        if(m_kMagicWeapon != null)
        {
            m_iCsvID = m_kMagicWeapon.CsvID;
        }
        refreshUI();
    }

    /// <summary>
    /// The weapon built here has guid 0, so OnDoPress ignores long presses on it and only its csv
    /// data is shown.
    /// </summary>
    public void SetWeaponCsvID(int iCsvID)
    {
        m_iCsvID = iCsvID;
        m_kMagicWeapon = new MagicWeapon(0, iCsvID, 0,false); 
        refreshUI();
    }

    public MagicWeapon GetWeapon()
    {
        return m_kMagicWeapon;
    }

    public void SetSelected(bool bValue)
    {
        OnDragSelect(bValue);
    }

    public void SetName(string name)
    {
        if (name != null)
        {
            m_kName.text = name;
        }
        else if (m_kMagicWeapon != null)
        {
            m_kName.text = m_kMagicWeapon.GetName();
        }
    }

    /// <summary>
    /// The icon comes from the formula sprite. Quality comes from the formula itself when nTarCsvID
    /// is 0, otherwise from the target weapon. A missing item returns with the quality texture
    /// unchanged.
    /// </summary>
    public void SetFormula(int formulaID)
    {
        m_nFormulaCsvID = formulaID;
        CSVMagicWeaponFormula.Item item = CSVMagicWeaponFormula.Instance().GetItem(formulaID);
        if (item == null)
            return;
        RenderUtility.LoadUITexture(m_kIcon,"UI/Weapon/"+item.strSprite,RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        if (item.nTarCsvID == 0)
            refreshQuality(item.nQuality);
        else
        {
            CSVMagicWeapon.Item weaponItem = CSVMagicWeapon.Instance().GetItem(item.nTarCsvID);
            if (weaponItem == null)
                return;
            refreshQuality(weaponItem.nQuality);
        }
    }

    private void refreshQuality(int quality)
    {
        string kName = Singleton<SYSMagicWeapon>.Instance().GetQualityIcon(quality);
        RenderUtility.LoadUITexture(m_kQualityBG, kName,RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);

        m_kIcon.MarkAsChanged();
    }
    private void refreshType(int type)
    {
        string kName = Singleton<SYSMagicWeapon>.Instance().GetTypeIcon(type);
        RenderUtility.LoadUITexture(m_kTypeBG, kName, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
    }
    private void refreshUI()
    {
        MagicWeapon mg = this.m_kMagicWeapon;


        // Enhance level 12 or more shows Fx1, 7 to 11 shows Fx2, and anything lower or no weapon
        // shows neither; for example, level 9 shows only Fx2.
        if(mg != null && mg.GetEnhanceLev() >= 12)
        {
            m_kUpgradeFx1.SetActive(true);
            m_kUpgradeFx2.SetActive(false);
        }
        else if(mg != null && mg.GetEnhanceLev() >= 7)
        {
            m_kUpgradeFx1.SetActive(false);
            m_kUpgradeFx2.SetActive(true);
        }
        else
        {
            m_kUpgradeFx1.SetActive(false);
            m_kUpgradeFx2.SetActive(false);
        }

        gameObject.SetActive(true);

        // The empty placeholder is only handled when m_kEmptyObj is assigned; without it a csv id
        // of 0 falls through to the weapon checks.
        if (m_kEmptyObj != null)
        {
            if (m_iCsvID == 0)
            {
                m_kEmptyObj.gameObject.SetActive(true);
                m_kShowObj.gameObject.SetActive(false);
                return;
            }
            else
            {
                m_kEmptyObj.gameObject.SetActive(false);
                m_kShowObj.gameObject.SetActive(true);
            }
        }

        if (mg == null)
            return;
        //是否上铜锁
        if(m_kTexLock != null)
        {
            m_kTexLock.gameObject.SetActive(mg.GetLockState());
        }
        
        CSVMagicWeapon.Item item = CSVMagicWeapon.Instance().GetItem(mg.CsvID);
        if (item == null)
            return;

        refreshQuality(item.nQuality);
        // A weapon with a formula gets its icon and quality from SetFormula, which overrides the
        // quality set just above.
        if (mg.FormulaID == 0)
        {
            RenderUtility.LoadUITexture(m_kIcon, "UI/Weapon/"+item.strSprite, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        }
        else
        {
            SetFormula(mg.FormulaID);
        }

        // Without a name label, the type icon, stars, equip marker, value and skill rows are all
        // left untouched.
        if (m_kName == null)
            return;
        int testLev = mg.GetEnhanceLev();

        // For example, level 3 gives "Name [ffd700]+ 3[-]", with the suffix in an NGUI colour tag.
        if (testLev <= 0)
            m_kName.text = mg.GetName();
        else
            m_kName.text = mg.GetName() + " [ffd700]+ " + testLev + "[-]";

        refreshType(mg.GetWeaponType());
        // Quality 3 turns on stars 0 to 2 and turns off stars 3 and 4.
        for(int i = 0;i < Max_Quality_Count;i++)
        {
            if (i < mg.GetQuality())
                m_kStar[i].gameObject.SetActive(true);
            else
                m_kStar[i].gameObject.SetActive(false);
        }

        // -1 means not equipped; the same place value, -1 included, is passed on to GetChiefGUID.
        int place = Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponPosition(mg.Guid, true);
        if (place != -1)
        {
            m_kEquipIcon.SetActive(true);
        }
        else
        {
            m_kEquipIcon.SetActive(false);
        }
        
        int chiefGUID = SYSBuduiSystem.GetChiefGUID(place, EBattleType.EBT_None, 0);
        Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(chiefGUID);

        float n22PlayerAttr = 0f;
        int baseEnhanceLv = 0;
        int advEnHancelv = 0;
        // The card csv id falls back to 0 when no chief card is found.
        Singleton<SYSMagicWeapon>.Instance().GetAddAttrsWithOutEnhance(card != null ? card.GetCsvId() : 0, mg.FormulaID, out n22PlayerAttr, out baseEnhanceLv, out advEnHancelv);
        float totalBaseAttr = 0f;
        // Each of the three base attributes adds the truncated n22PlayerAttr and the enhance bonus
        // for attribute index i+1. For example, base 10, 20 and 30 with n22PlayerAttr 1.7 and no
        // bonus gives 11+21+31 = 63, doubled to 126.
        for (int i = 0; i < 3; i++)
        {
            totalBaseAttr += (mg.GetBaseAttr(i) + (int)n22PlayerAttr + Singleton<SYSMagicWeapon>.Instance().GetEnhanceSingleAttr(mg.GetWeaponType(), i + 1, mg.GetEnhanceLev()));
        }
        float zhanli = totalBaseAttr * 2f;

        int[] lev;
        // On failure the skill rows and value label keep what the previous weapon showed.
        if (!Singleton<SYSMagicWeapon>.Instance().CalcWeaponAttrLev(mg, out lev))
            return;
        // A fresh list each time, so a list handed out earlier by GetSkillDesc is not changed.
        m_kListPassiveSkillDes = new List<string>();

        for(int i = 0;i < m_kUltraAttrs.Length;i++)
        {
            // lev must have at least as many entries as m_kUltraAttrs.
            CSVPassiveSkill.Item skill = Singleton<SYSMagicWeapon>.Instance().GetSkill(mg.GetUltraAttr(i), lev[i]);
            if (skill != null)
            {
                m_kUltraAttrs[i].text = skill.strName + "  Lv" + lev[i];
                m_kListPassiveSkillDes.Add(m_kUltraAttrs[i].text);
                m_kUltraAttrs[i].transform.parent.gameObject.SetActive(true);
            }
            else
            {
                // A slot without a skill hides its whole parent row.
                m_kUltraAttrs[i].transform.parent.gameObject.SetActive(false);
            }
                
        }


        //技能战力
        float skillZhanli = Singleton<SYSMagicWeapon>.Instance().GetWeaponSkillZhanli(mg);
        float totalZhanli = (zhanli + skillZhanli); 

        m_fZhanli = totalZhanli;
        
        // The float total is printed as is, inside a colour tag.
        m_kZhanli.text = ConstString.UI_Weapon_Zhanli + "[ffd700]" + totalZhanli + "[-]";


        m_fCurZhanli = totalZhanli;

    }

    /// <summary>
    /// Indexes 0, 1 and 2 map to three ConstString labels; any other index yields just " + ".
    /// </summary>
    string GetBaseAttrString(int nIndex)
    {
        string kStr = string.Empty;
        switch (nIndex)
        {
            case 0:
                kStr = ConstString.Force;
                break;
            case 1:
                kStr = ConstString.Intelligence;
                break;
            case 2:
                kStr = ConstString.Strength;
                break;
			default:
				break;
        }
        kStr += " + ";

        return kStr;
    }

    /// <summary>
    /// Does nothing when no prompt is assigned; otherwise it shows the prompt with the given
    /// number.
    /// </summary>
    public void SetPrompt(int num)
    {
        if(m_kPrompt != null)
        {
            m_kPrompt.gameObject.SetActive(true);
            m_kPrompt.SetData(num);
        }
    }
    public void SetPrompt(bool bFlag)
    {
        m_kPrompt.gameObject.SetActive(bFlag);
    }
    /// <summary>
    /// Data must be a UIMagicWeapnonData; both weapon and csv id are taken from it rather than
    /// derived from each other.
    /// </summary>
    protected override void RefreshData()
    {
        UIMagicWeapnonData wpData = (Data as UIMagicWeapnonData);
        m_kMagicWeapon = wpData.mg;
        m_iCsvID = wpData.csvid;
        refreshUI();
    }

    /// <summary>
    /// SetSelected also routes here, so the highlight mirrors both drag and explicit selection.
    /// </summary>
    protected override void OnDragSelect(bool bSelected)
    {
        if (m_kHighlight != null)
        {
            m_kHighlight.gameObject.SetActive(bSelected);
        }
    }

    public float GetZhanli()
    {
        return m_fZhanli;
    }

    public List<string> GetSkillDesc()
    {
        return m_kListPassiveSkillDes;
    }

    /// <summary>
    /// Releases are ignored, and so are weapons with guid 0. It acts only while UI_Weapon is open
    /// and the decompose UI is not. Both branches send the same OnReqLockWeapon request; only a
    /// locked weapon asks first.
    /// </summary>
    void OnDoPress(GameObject go,bool bPress)
    {

        if (m_kMagicWeapon == null || m_kMagicWeapon.Guid == 0)
            return ;
        if (!Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_Weapon) || Singleton<UIManager>.Instance().IsWeaponDecomposeUIOpen())
            return;
        
        if(bPress)
        {
            if(m_kMagicWeapon.GetLockState())
            {
                GameObject kObj = Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_MagicWeapoon03);
                // Handlers are attached to the box returned for this press; confirm sends the
                // request and cancel closes the box.
                kObj.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnDoLockWeapon;
                kObj.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
            }
            else
            {
                OnDoLockWeapon();
            }
           
        }

    }

    void OnCloseAskUI()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }

    void OnDoLockWeapon()
    {
        Singleton<SYSMagicWeapon>.Instance().OnReqLockWeapon(m_kMagicWeapon.Guid);
    }

}
