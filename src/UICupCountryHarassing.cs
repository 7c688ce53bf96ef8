/*
 * Lets the player choose a normal or intensified attack on a city. SetData loads the target's cost
 * and rate row from CSVCupCountryZengyi. The type buttons change m_eType, with the intensified
 * type allowed only when resources suffice, and RefreshUI highlights the chosen side. The attack
 * button sends the confirm request and closes the UI. In every parallel list, index 0 is the
 * normal side and index 1 the intensified side.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICupCountryHarassing : MonoBehaviour
{
    /// <summary>
    /// SetData does not reset this, so a reused panel opens with the last chosen type.
    /// </summary>
    private EAttackType m_eType;

    public List<GameObject> m_kBtnChangeTypeList = new List<GameObject>();

    //1Normal 2Intensify
    public List<GameObject> m_kBtnAttackList = new List<GameObject>();

    public List<UITexture> m_kTexBgList = new List<UITexture>();

    public List<GameObject> m_kBroder = new List<GameObject>();

    public List<UILabel> m_kLabIntensifyList = new List<UILabel>();

    public List<UITexture> m_kTexIntensifyList = new List<UITexture>();

    public List<UILabel> m_kLabNormalList = new List<UILabel>();

    public UILabel m_kLabCost01;

    public UILabel m_kLabCost02;

    public UILabel m_kLabDesc;

    private int m_nTargetCityId;

    private int m_nCSVId;

    private int m_nNeedCost1;

    private int m_nNeedCost2;

    public Animator m_kAniSpecial;

    public GameObject m_kFx;

    public void SetData(int nCityId, int nCSVID)
    {
        m_nTargetCityId = nCityId;

        m_nCSVId = nCSVID;

        CSVCupCountryZengyi.Item kItem = CSVCupCountryZengyi.Instance().GetItem(m_nCSVId);
        if (kItem == null)
        {
            return;
        }
        m_nNeedCost1 = kItem.costTie;
        m_nNeedCost2 = kItem.costMu;

        // A nonzero bSpecial plays the special animation. Turning the effect off and on again
        // re-enables it on each SetData.
        if (kItem.bSpecial != 0)
        {
            m_kAniSpecial.enabled = true;
            m_kAniSpecial.Play("UI_CupCountry_Harassing_Btn");

            m_kFx.SetActive(false);
            m_kFx.SetActive(true);
        }
        else
        {
            m_kFx.SetActive(false);
        }

        RefreshUI();
    }

    void Start()
    {
        for (int i = 0; i < m_kBtnAttackList.Count; ++i )
        {
            UIEventListener.Get(m_kBtnAttackList[i]).onClick += OnAttack;
        }

        for (int i = 0; i < m_kBtnChangeTypeList.Count; ++i )
        {
            UIEventListener.Get(m_kBtnChangeTypeList[i]).onClick += OnChangeType;
        }

        // Shows the rate text with 100, the value RefreshUI also yields when nAddRate is below
        // 100.
        m_kLabNormalList[1].text = string.Format(ConstString.UI_CupCountry_Harassing17,100);
    }

    bool CheckResources()
    {
        // resource[0] is compared with costTie and resource[1] with costMu.
        List<int> kResourcesList = Singleton<SYSCupCountrySystem>.Instance().getMyselfInfo().resource;

        if (m_nNeedCost1 > kResourcesList[0] || m_nNeedCost2 > kResourcesList[1])
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The intensified type is checked again here because resources can change after it was picked.
    /// </summary>
    void OnAttack(GameObject kGo)
    {
        //2为紧急进攻 并且判断资源是否足够
        if (m_eType == EAttackType.EAT_Intensify && !CheckResources())
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_CupCountry_ZhuChengResourceNotEnough);
            return;
        }

        // Sends the target city and the type as an int, then closes the UI without waiting for a
        // reply.
        Singleton<SYSCupCountrySystem>.Instance().OnReqHarassingAttackConfirm(m_nTargetCityId, (int)m_eType);
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_CupCountry_Harassing);
    }

    void OnChangeType(GameObject kGo)
    {
        // Button 0 selects Normal and any other button selects Intensify. A failed resource check
        // keeps the current type and skips the refresh.
        if (kGo == m_kBtnChangeTypeList[0].gameObject)
        {
            m_eType = EAttackType.EAT_Normal;
        }
        else
        {
            //若为紧急进攻 判断是否有足够的资源
            if (!CheckResources())
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_CupCountry_ZhuChengResourceNotEnough);
                return;
            }

            m_eType = EAttackType.EAT_Intensify;
        }

        RefreshUI();
    }

    void RefreshUI()
    {
        CSVCupCountryZengyi.Item kItem = CSVCupCountryZengyi.Instance().GetItem(m_nCSVId);

        if (kItem == null)
        {
            return;
        }

        m_kLabCost01.text = kItem.costTie.ToString();
        m_kLabCost02.text = kItem.costMu.ToString();

        // nAddRate is in ten-thousandths and becomes a percentage above 100. 5000 gives
        // 5000*100/10000 + 100 = 150. Integer division drops small values, so 50 gives 100.
        int nSpeed = kItem.nAddRate *100 / 10000 + 100;

        m_kLabDesc.text = string.Format(ConstString.UI_CupCountry_Harassing17,nSpeed);

        switch (m_eType)
        {
            case EAttackType.EAT_Intensify:

                // The chosen side gets its attack button, a white background, its border and
                // opaque labels. The other side is greyed to 0.7, and its labels are drawn at half
                // alpha.
                m_kBtnAttackList[1].gameObject.SetActive(true);
                m_kBtnAttackList[0].gameObject.SetActive(false);

                m_kTexBgList[1].color = new Color(1,1,1);
                m_kTexBgList[0].color = new Color(.7f,.7f,.7f);

                m_kBroder[1].gameObject.SetActive(true);
                m_kBroder[0].gameObject.SetActive(false);

                for (int i = 0; i < m_kLabIntensifyList.Count; ++i)
                {
                    m_kLabIntensifyList[i].color = new Color(m_kLabIntensifyList[i].color.r,m_kLabIntensifyList[i].color.g,m_kLabIntensifyList[i].color.b, 1);
                }

                for (int i = 0; i < m_kLabNormalList.Count; ++i)
                {
                    m_kLabNormalList[i].color = new Color(m_kLabNormalList[i].color.r, m_kLabNormalList[i].color.g, m_kLabNormalList[i].color.b, 0.5f);
                }

                for (int i = 0; i < m_kTexIntensifyList.Count; ++i)
                {
                    m_kTexIntensifyList[i].color = new Color(m_kTexIntensifyList[i].color.r, m_kTexIntensifyList[i].color.g, m_kTexIntensifyList[i].color.b, 1);
                }
            break;

            // Mirror of the intensified case with the two sides swapped.
            case EAttackType.EAT_Normal :

                m_kBtnAttackList[1].gameObject.SetActive(false);
                m_kBtnAttackList[0].gameObject.SetActive(true);

                m_kTexBgList[1].color = new Color(.7f, .7f, .7f);
                m_kTexBgList[0].color = new Color(1, 1, 1);


                m_kBroder[1].gameObject.SetActive(false);
                m_kBroder[0].gameObject.SetActive(true);

                for (int i = 0; i < m_kLabIntensifyList.Count; ++i)
                {
                    m_kLabIntensifyList[i].color = new Color(m_kLabIntensifyList[i].color.r, m_kLabIntensifyList[i].color.g, m_kLabIntensifyList[i].color.b, 0.5f);
                }

                for (int i = 0; i < m_kLabNormalList.Count; ++i)
                {
                    m_kLabNormalList[i].color = new Color(m_kLabNormalList[i].color.r, m_kLabNormalList[i].color.g, m_kLabNormalList[i].color.b, 1);
                }

                for (int i = 0; i < m_kTexIntensifyList.Count; ++i)
                {
                    m_kTexIntensifyList[i].color = new Color(m_kTexIntensifyList[i].color.r, m_kTexIntensifyList[i].color.g, m_kTexIntensifyList[i].color.b, 0.5f);
                }
            break;
        }
    }
}
