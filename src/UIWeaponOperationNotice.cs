/*
 * Shows the result of an upgrade attempt: the weapon icon, its name, the level before and after,
 * and a success or failure line. On confirm, it clears the upgrade panel's flag, refreshes the
 * operation screen and hides itself.
 */
using UnityEngine;

public class UIWeaponOperationNotice : MonoBehaviour 
{
    public UIWeaponOperation m_kMain;
    public UIWeaponUpgrade m_kUpgrade;
    public GameObject m_kBtnConfirm;
    public UILabel m_kLabResult;
    public GameObject m_kSuccessFx;
    public UILabel m_kWeaponName;
    public UILabel m_kLabPreZhanli;
    public UILabel m_kLabPostZhanli;

    UIMagicWeapon kWeaponIcon;

    void Start()
    {
        UIEventListener.Get(m_kBtnConfirm).onClick += OnConfirm;
    }

    public void SetData(MagicWeapon kWeapon, int nType, int nPreLevel, int nPostLevel)
    {
        // The icon is created once and reused on later calls.
        if (kWeaponIcon == null)
        {
            kWeaponIcon = SYSMagicWeapon.GetUIWeaponIcon();

            kWeaponIcon.transform.parent = gameObject.transform;

            kWeaponIcon.transform.localScale = new Vector3(1, 1, 1);

            kWeaponIcon.transform.localPosition = new Vector3(0.0f, 0.0f, -2.0f);
        }

        kWeaponIcon.SetWeapon(kWeapon, false);

        m_kWeaponName.text = kWeapon.GetName();

        kWeaponIcon.gameObject.SetActive(true);

        m_kLabPostZhanli.text = nPostLevel.ToString();

        // The new level is coloured with NGUI colour tags by how it changed. Pre 5 and post 4
        // gives red, pre 4 and post 5 gives green, and equal levels stay white.
        string strColor = "[FFFFFF]";

        if (nPreLevel > nPostLevel)
        {
            strColor = "[F70909]";
        }
        else if (nPreLevel < nPostLevel)
        {
            strColor = "[09F738]";
        }

        m_kLabPreZhanli.text = "[ffd700]" + ConstString.BuduiUI_LevelColon + "[-]" + nPreLevel.ToString();

        
        // nType 0 means success and shows the effect; any other value shows the failure line.
        if (nType == 0)
        {
            m_kSuccessFx.SetActive(true);
            m_kLabResult.text = "[F7F709]" + ConstString.UI_Weapon_Notice_Success + "[-]";
            m_kLabPostZhanli.text = strColor + m_kLabPostZhanli.text + "[-]";
        }
        else
        {
            m_kSuccessFx.SetActive(false);
            m_kLabResult.text = "[CE0F0F]" + ConstString.UI_Weapon_Notice_Fail + "[-]";
            m_kLabPostZhanli.text = strColor + m_kLabPostZhanli.text + "[-]";

        }

        gameObject.SetActive(true);
    }

    void OnConfirm(GameObject kGo)
    {
        m_kUpgrade.SetFlag(false);
        m_kMain.RefreshUI();
        gameObject.SetActive(false);
    }
}
