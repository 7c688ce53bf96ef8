/*
 * Hosts the upgrade, fuse and recast panels for one weapon. Three tab buttons switch among the
 * panels and also swap the tab sprites and the title type. SetWeapon must be called before use,
 * because it stores the weapon and pushes it into all three panels through RefreshUI. Update polls
 * PlayerData's dirty flag for magic weapon data. When the flag changes, Update reacts for
 * whichever panel is showing and then refreshes all panels after a delay.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIWeaponOperation : MonoBehaviour {

    public GameObject m_kAnchor;

    private GameObject kTitle;

    public GameObject m_kBtnUpgrade;
    public GameObject m_kBtnFuse;
    public GameObject m_kBtnRecast;

    public GameObject m_kPanelUpgrade;
    public GameObject m_kPanelFuse;
    public GameObject m_kPanelRecast;

    public UISprite m_kSprUpgrade;
    public UISprite m_kSprFuse;
    public UISprite m_kSprRecast;

    MagicWeapon m_kWeapon;
    string strSprChecked = "ButtonBgG3";
    string strSprNormal = "ButtonBgG2";

    /// <summary>
    /// The flag is read when the component is created, so any later change to the weapon data is
    /// seen by the first Update that runs.
    /// </summary>
    int m_nDecFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeapon);
    
    void Awake()
    {
    }

    void Update()
    {
        if (m_nDecFlag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeapon))
        {
            // Storing the new flag first keeps a single change from being handled again on every
            // frame.
            m_nDecFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeapon);

            // The fuse effect gets 1.5 seconds before the panels refresh, recast gets 0.5 seconds
            // along with its notice, and upgrade gets 0.1 seconds.
            if (m_kPanelFuse.activeSelf)
            {
                UIWeaponFuse kUIFuse = m_kPanelFuse.GetComponent<UIWeaponFuse>();
                if (kUIFuse != null)
                {
                    kUIFuse.PlayFx();
                    // Invoke finds RefreshUI by name, so renaming that method breaks these delayed
                    // refreshes.
                    Invoke("RefreshUI", 1.5f);
                }
            }
            else if (m_kPanelRecast.activeSelf)
            {
                UIWeaponRecast kUIRecast = m_kPanelRecast.GetComponent<UIWeaponRecast>();
                if (kUIRecast != null)
                {
                    Invoke("RefreshUI", 0.5f);
                    kUIRecast.ShowNotice();
                }
            }
            else if (m_kPanelUpgrade.activeSelf)
            {
                UIWeaponUpgrade kUIUpgrade = m_kPanelUpgrade.GetComponent<UIWeaponUpgrade>();
                if (kUIUpgrade != null)
                {
                    Invoke("RefreshUI", 0.1f);
                }
            }
            
        }
    }

    public void SetWeapon(MagicWeapon kWeapon)
    {
        m_kWeapon = kWeapon;
        RefreshUI();
    }

    public MagicWeapon GetWeapon()
    {
        return m_kWeapon;
    }

    void Start()
    {
        kTitle = UIManager.GetTitleUI();
        UIManager.AddChild(m_kAnchor, kTitle);
        kTitle.transform.localPosition = new Vector3(0.0f, 285.2761f, -11.0f);

        UIEventListener.Get(m_kBtnUpgrade).onClick += OnChangePanel;
        UIEventListener.Get(m_kBtnFuse).onClick += OnChangePanel;
        UIEventListener.Get(m_kBtnRecast).onClick += OnChangePanel;

        kTitle.GetComponent<UITitle>().SetTitleType(0);

        // 限制神器升级功能
        bool bOpenWeaponLevel = SYSInfoSystem.Instance().IsOpened(26);
        m_kBtnUpgrade.SetActive(bOpenWeaponLevel);

    }

    void OnTitleReturn()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Weapon_Operation);
    }

    void OnChangePanel(GameObject kGo)
    {
        // The clicked button is identified by comparing the sender with each button field.
        if (kGo == m_kBtnUpgrade)
        {
            m_kPanelUpgrade.SetActive(true);
            m_kPanelFuse.SetActive(false);
            m_kPanelRecast.SetActive(false);

            m_kSprUpgrade.spriteName = strSprChecked;
            m_kSprFuse.spriteName = strSprNormal;
            m_kSprRecast.spriteName = strSprNormal;

            // Upgrade uses title type 2; the other tabs use 0.
            kTitle.GetComponent<UITitle>().SetTitleType(2);
        }
        else if (kGo == m_kBtnFuse)
        {
            m_kPanelFuse.SetActive(true);
            m_kPanelUpgrade.SetActive(false);
            m_kPanelRecast.SetActive(false);

            m_kSprUpgrade.spriteName = strSprNormal;
            m_kSprFuse.spriteName = strSprChecked;
            m_kSprRecast.spriteName = strSprNormal;

            kTitle.GetComponent<UITitle>().SetTitleType(0);
        }
        else if (kGo == m_kBtnRecast)
        {
            List<CSVMagicWeaponFormula.Item> kFormulaList = Singleton<SYSMagicWeapon>.Instance().GetMatchFormulas(m_kWeapon.Guid);
            // Recast is refused only when the weapon has no matching formula and its quality is
            // below 4. Quality 3 without formulas shows the notice, while quality 5 without
            // formulas still opens.
            if (kFormulaList == null || kFormulaList.Count < 1)
            {
                if (m_kWeapon.GetQuality() < 4)
                {
                    SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Weapon_Cannot_Recast);
                    return;
                }
            }

            m_kPanelRecast.SetActive(true);
            m_kPanelFuse.SetActive(false);
            m_kPanelUpgrade.SetActive(false);

            m_kSprUpgrade.spriteName = strSprNormal;
            m_kSprFuse.spriteName = strSprNormal;
            m_kSprRecast.spriteName = strSprChecked;

            kTitle.GetComponent<UITitle>().SetTitleType(0);
        }
    }

    public void RefreshUI()
    {
        // Each panel object must carry its matching component.
        m_kPanelFuse.GetComponent<UIWeaponFuse>().SetWeapon(m_kWeapon);
        m_kPanelRecast.GetComponent<UIWeaponRecast>().SetWeapon(m_kWeapon);
        m_kPanelUpgrade.GetComponent<UIWeaponUpgrade>().SetWeapon(m_kWeapon);
    }
}
