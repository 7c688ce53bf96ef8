using UnityEngine;

/// <summary>
/// Enhance page of the weapon operation screen: shows the weapon's enhance level, the blood the
/// next level costs and the blood owned, and asks the server to enhance. While a request is out
/// (the flag) further clicks wait; when the reply changes the weapon the result notice shows the
/// level before and after, and its confirm clears the flag.
/// </summary>
public class UIWeaponUpgrade : MonoBehaviour
{
    public UIWeaponOperationNotice m_kNotice;
    public GameObject m_kBtnEnhance;
    public UILabel m_kLabName;
    public UILabel m_kLabCurLevel;
    public UILabel m_kLabNextLevel;
    public UILabel m_kLabCostBlood;
    public UILabel m_kLabOwnBlood;

    private MagicWeapon m_kWeapon;
    private bool m_bFlag = false;
    private int m_nPreLevel = 0;
    private int m_nDirtyFlag = 0;

    void Start()
    {
        if (m_kBtnEnhance != null)
        {
            UIEventListener.Get(m_kBtnEnhance).onClick += OnEnhance;
        }
        m_nDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeapon);
    }

    void Update()
    {
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeapon);
        if (nFlag == m_nDirtyFlag)
        {
            return;
        }
        m_nDirtyFlag = nFlag;

        if (m_bFlag && m_kWeapon != null && m_kNotice != null)
        {
            int nPostLevel = m_kWeapon.GetEnhanceLev();
            m_kNotice.SetData(m_kWeapon, (nPostLevel > m_nPreLevel) ? 0 : 1, m_nPreLevel, nPostLevel);
        }
    }

    /// <summary>
    /// True from an enhance request until its result notice is confirmed.
    /// </summary>
    public void SetFlag(bool bFlag)
    {
        m_bFlag = bFlag;
    }

    public void SetWeapon(MagicWeapon kWeapon)
    {
        m_kWeapon = kWeapon;
        RefreshUI();
    }

    private void RefreshUI()
    {
        if (m_kWeapon == null)
        {
            return;
        }
        int nLevel = m_kWeapon.GetEnhanceLev();
        UT_UIHelper.SetText(m_kLabName, m_kWeapon.GetName());
        UT_UIHelper.SetText(m_kLabCurLevel, nLevel.ToString());
        UT_UIHelper.SetText(m_kLabNextLevel, (nLevel + 1).ToString());

        CSVMagicWeaponEnhance.Item kNext = CSVMagicWeaponEnhance.Instance().GetItem(nLevel + 1);
        int nCost = (kNext != null) ? kNext.nCostBlood : 0;
        int nOwn = SYSInfoSystem.Instance().GetBlood();
        UT_UIHelper.SetText(m_kLabCostBlood, (nOwn < nCost) ? UT_UIHelper.AddColor(nCost.ToString(), "[FF0000]") : nCost.ToString());
        UT_UIHelper.SetText(m_kLabOwnBlood, nOwn.ToString());
    }

    private void OnEnhance(GameObject kGo)
    {
        if (m_bFlag || m_kWeapon == null)
        {
            return;
        }
        CSVMagicWeaponEnhance.Item kNext = CSVMagicWeaponEnhance.Instance().GetItem(m_kWeapon.GetEnhanceLev() + 1);
        if (kNext == null)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Weapon_Notice_Fail);
            return;
        }
        m_nPreLevel = m_kWeapon.GetEnhanceLev();
        m_bFlag = true;
        Singleton<SYSMagicWeapon>.Instance().Enhance(m_kWeapon.Guid, 0);
    }
}
