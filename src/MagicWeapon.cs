using System.Collections.Generic;

/// <summary>
/// One magic weapon of the player: its guid, table row (CsvID) and forging formula, its three
/// base attributes (force, intelligence, troops), its up to three ultra attributes (passive skill
/// kinds, MW_INVALID_ATTR_TYPE for an empty slot) with the experience of each, its enhancement
/// level and lock. Name, quality and kind come from its CSVMagicWeapon row.
/// </summary>
public class MagicWeapon
{
    public const int MW_ATTR_MAX = 3;
    public const int MW_INVALID_ATTR_TYPE = 0;
    public const int MW_MATERIAL_COUNT = 16;

    public int Guid { get; set; }
    public int CsvID { get; set; }
    public int FormulaID { get; set; }

    public int[] m_arrBaseAttrs = new int[MW_ATTR_MAX];
    public int[] m_arrUltraAttrs = new int[MW_ATTR_MAX];
    public int[] m_arrUltraExps = new int[MW_ATTR_MAX];

    private int m_nEnhanceLev = 0;
    private bool m_bLocked = false;

    public MagicWeapon(int nGuid, int nCsvID, int nFormulaID, bool bLocked)
    {
        Guid = nGuid;
        CsvID = nCsvID;
        FormulaID = nFormulaID;
        m_bLocked = bLocked;
    }

    public MagicWeapon Clone()
    {
        MagicWeapon kWeapon = (MagicWeapon)MemberwiseClone();
        kWeapon.m_arrBaseAttrs = (int[])m_arrBaseAttrs.Clone();
        kWeapon.m_arrUltraAttrs = (int[])m_arrUltraAttrs.Clone();
        kWeapon.m_arrUltraExps = (int[])m_arrUltraExps.Clone();
        return kWeapon;
    }

    private CSVMagicWeapon.Item CsvItem()
    {
        return CSVMagicWeapon.Instance().GetItem(CsvID);
    }

    public int GetBaseAttr(int nIndex)
    {
        if (nIndex < 0 || nIndex >= MW_ATTR_MAX)
        {
            return 0;
        }
        return m_arrBaseAttrs[nIndex];
    }

    public int GetUltraAttr(int nIndex)
    {
        if (nIndex < 0 || nIndex >= MW_ATTR_MAX)
        {
            return MW_INVALID_ATTR_TYPE;
        }
        return m_arrUltraAttrs[nIndex];
    }

    public int GetUltraExp(int nIndex)
    {
        if (nIndex < 0 || nIndex >= MW_ATTR_MAX)
        {
            return 0;
        }
        return m_arrUltraExps[nIndex];
    }

    public void SetUltraExp(int nIndex, int nExp)
    {
        if (nIndex >= 0 && nIndex < MW_ATTR_MAX)
        {
            m_arrUltraExps[nIndex] = nExp;
        }
    }

    public int GetEnhanceLev()
    {
        return m_nEnhanceLev;
    }

    public void SetEnhanceLev(int nLev)
    {
        m_nEnhanceLev = nLev;
    }

    public bool GetLockState()
    {
        return m_bLocked;
    }

    public void SetLockState(bool bLocked)
    {
        m_bLocked = bLocked;
    }

    public string GetName()
    {
        CSVMagicWeapon.Item kItem = CsvItem();
        return (kItem != null) ? kItem.strName : string.Empty;
    }

    public int GetQuality()
    {
        CSVMagicWeapon.Item kItem = CsvItem();
        return (kItem != null) ? kItem.nQuality : 0;
    }

    /// <summary>
    /// The weapon kind (e_MWeaponType).
    /// </summary>
    public int GetWeaponType()
    {
        CSVMagicWeapon.Item kItem = CsvItem();
        return (kItem != null) ? kItem.nType : 0;
    }

    /// <summary>
    /// How many ultra attribute slots are filled (they fill from the first).
    /// </summary>
    public int GetPassiveSkillCount()
    {
        int nCount = 0;
        for (int i = 0; i < MW_ATTR_MAX; ++i)
        {
            if (m_arrUltraAttrs[i] == MW_INVALID_ATTR_TYPE)
            {
                break;
            }
            ++nCount;
        }
        return nCount;
    }

    /// <summary>
    /// The name of the weapon's first passive skill (the CSVPassiveSkill row of its kind); empty
    /// when it has none.
    /// </summary>
    public string GetPassiveSkillName()
    {
        if (GetPassiveSkillCount() == 0)
        {
            return string.Empty;
        }
        foreach (CSVPassiveSkill.Item kSkill in CSVPassiveSkill.Instance().m_kItems.Values)
        {
            if (kSkill.nType == m_arrUltraAttrs[0] && kSkill.nLevel == 1)
            {
                return kSkill.strName;
            }
        }
        return string.Empty;
    }
}
