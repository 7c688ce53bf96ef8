/*
 * Shows the magic weapons from a battle on up to four buttons, with a tip shown on press. Update
 * polls SYSBattleSystem each frame. When weapons are present, it stores them, puts an icon prefab
 * under a button for each one and clears the battle system's list. OnPress shows a tip for the
 * pressed button while it is held and destroys the tip on release.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class UIBattleResultWeapon : MonoBehaviour
{
    private const int weaponcount = 4;
    public GameObject[] m_kBtns;
    public GameObject m_kTips;
    public Transform m_kTranTipBG;

    private List<int> m_lWeapons = new List<int>();
    private int[] m_nClickWeapon = new int[weaponcount];
    private GameObject m_kTip;

    void Awake()
    {
        // Stays hidden until a weapon button is pressed.
        m_kTips.SetActive(false);
    }

    void Start()
    {
        for (int i = 0; i < weaponcount; ++i )
        {
            // Buttons start hidden and show only when Update assigns a weapon to them; m_kBtns
            // needs at least four entries.
            UIEventListener.Get(m_kBtns[i]).onPress += OnPress;
            m_kBtns[i].SetActive(false);
        }
    }

    void Update()
    {
        List<int> ms = Singleton<SYSBattleSystem>.Instance().GetBattleWeapons();
        if (null != ms && ms.Count > 0)
        {
            int index = 0;
            m_lWeapons.AddRange(ms);
            foreach (int weaponid in m_lWeapons)
            {
                // The index is limited by the button count; weapons beyond m_kBtns are not shown.
                if (index >= m_kBtns.Length)
                {
                    break;
                }
                m_kBtns[index].SetActive(true);
                GameObject obj = ResourceMgr.LoadResources("UI/UIWeaponIconPrefab");
                if (obj == null)
                {
                    return;
                }

                UIManager.AddChild(m_kBtns[index], obj);
                obj.SetActive(true);
                obj.GetComponent<UIMagicWeapon>().SetWeapon(weaponid);
                index++;
            }
            // Clearing the source list stops the same weapons from being added again on the next
            // frame.
            Singleton<SYSBattleSystem>.Instance().ClearBattleWeapons();
        }
    }

    void OnPress(GameObject go, bool flag)
    {
        // Release removes the tip, so the tip lives only while the button is held.
        if (!flag && m_kTip != null)
        {
            UnityEngine.Object.Destroy(m_kTip);
            return;
        }

        if (m_kTip == null)
        {
            m_kTip = Singleton<UIManager>.Instance().ShowTip();
            m_kTip.transform.parent = go.transform;
            // The tip is parented to the pressed button and placed 160 units above it, at z -5.
            m_kTip.transform.localPosition = new Vector3(0f, 160f, -5f);
        }

        for (int i = 0; i < m_lWeapons.Count; i++)
        {
            // The pressed button's index picks the weapon from m_lWeapons, which stores the
            // weapons in button order.
            if (go == m_kBtns[i])
            {
                m_kTips.SetActive(true);
                MagicWeapon mag = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(m_lWeapons[i]);
                List<string> list = Singleton<SYSMagicWeapon>.Instance().GetWeaponTipDesc(mag);
                UITip tip = m_kTip.GetComponent<UITip>();
                if (tip == null)
                {
                    return;
                }
                (m_kTip.GetComponent<UITip>()).SetWeapon(mag); 
                return;
            }
        }        
    }
}
