/*
 * Shows one formula entry in the recast scroller: its weapon icon and its name. Every frame the
 * entry compares its world y with the center marker's. Within 0.1 units it enlarges itself, shows
 * its name and animation and reports its formula to the recast panel. Within 0.6 units it shows a
 * highlight effect, but only if material stock covers the formula's need.
 */
using UnityEngine;

/// <summary>
/// 重铸滚轮子项
/// </summary>
public class UIWeaponRecastItem : MonoBehaviour 
{
    /// <summary>
    /// Created by the first SetFormulaParam, and while it is null Update never reports a selection.
    /// </summary>
    UIMagicWeapon m_kWeapon;

    CSVMagicWeaponFormula.Item m_kFormulaItem;

    public GameObject m_kCenter;

    public UIWeaponRecast m_kRecast;

    public UILabel m_kName;

    public GameObject m_kFx;

    public GameObject m_kAnimation;

    private float m_kPos;

    private float m_kCenterPos;

    private float m_kDistance;

    private bool bFlagShowFx = false;

    private bool bFlagShowFxPos = false;

    /// <summary>
    /// Center threshold in world units; the effect zone uses six times this value, 0.6.
    /// </summary>
    private float fLimitPos = 0.1f;

    void Update()
    {
        m_kPos = gameObject.transform.position.y;
        m_kCenterPos = m_kCenter.gameObject.transform.position.y;
        // Only world y is compared, so only vertical offset from the center counts.
        m_kDistance = Mathf.Abs(m_kPos - m_kCenterPos);
        if (m_kDistance < fLimitPos)
        {
            if (m_kWeapon == null)
            {
                return;
            }

            OnChangeItem();
            
            m_kName.gameObject.SetActive(true);
            gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);
            m_kAnimation.SetActive(true);
        }
        else
        {
            gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_kName.gameObject.SetActive(false);
            m_kAnimation.SetActive(false);
        }

        if (m_kDistance < fLimitPos * 6)
        {
            bFlagShowFxPos = true;
        }
        else
        {
            bFlagShowFxPos = false;
        }

        // The effect is switched only when the last material check passed, so with too little
        // stock it is never changed here.
        if (bFlagShowFx == true)
        {
            if (bFlagShowFxPos == true)
            {
                if (m_kFx.activeSelf == false)
                {
                    m_kFx.SetActive(true);
                }
            }
            else
            {
                if (m_kFx.activeSelf == true)
                {
                    m_kFx.SetActive(false);
                }
            }
        }
    }

    public void SetFormulaParam(CSVMagicWeaponFormula.Item kItem)
    {
        // The icon is built on the first call only. Later calls reuse it and show the new formula
        // on it, then update the formula data and the material check.
        if (m_kWeapon == null)
        {
            UIMagicWeapon weapon = SYSMagicWeapon.GetUIWeaponIcon();
            weapon.transform.parent = gameObject.transform;
            weapon.transform.localPosition = new Vector3(0.0f, 0.0f, -2f);
            weapon.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_kWeapon = weapon;
            weapon.SetFormula(kItem.id);
            weapon.gameObject.SetActive(true);
        }
        else
        {
            m_kWeapon.SetFormula(kItem.id);
        }

        m_kFormulaItem = kItem;
        m_kName.text = kItem.strName;
        CSVMagicWeaponMaterial.Item kmaterialItem = CSVMagicWeaponMaterial.Instance().GetItem(kItem.nMaterialType);
        if (kmaterialItem != null)
        {
            int nMetrialInventory = Singleton<SYSMagicWeapon>.Instance().GetMaterialValue(kmaterialItem.id);
            if (nMetrialInventory >= kItem.nMaterialValue)
            {
                bFlagShowFx = true;
            }
            else
            {
                bFlagShowFx = false;
            }
        }
    }

    private void OnChangeItem()
    {
        m_kRecast.SetFormulaId(m_kFormulaItem.id);
    }
}
