/*
 * Shows the awakening talent panel for one card: UICardJueXingTalent owns three tier rows, the
 * awakening skill icon, the point label and the level notices, and rebuilds them whenever SetData
 * picks a card or an MN_JueXing_Upgrade message arrives. Each UICardJueXingTalentPassiveItem is
 * one tier row that passes the card guid, its tier index and a 1-based type to its
 * UICardJueXingTalentPassiveIcon children. Each icon decides from the card's awakening level and
 * the talent choices of its own tier and the tier above whether it is open, locked or free to
 * pick, and passes that state to the tip panel when clicked.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICardJueXingTalent : MonoBehaviour
{
    private int m_nGuid = SYSCardSystem.INVALID_GUID;
    private Card m_kCard;
    private CSVCardJuexingTalent.Item m_kJueXingItem;
    private CSVPassiveSkill.Item m_kJueXingSkillItem;

    public UICardJueXingTalentPassiveTip m_kPanelTip;

    /// <summary>
    /// Number of tier rows cloned from the template; RefreshUI gives them indices 0 to 2.
    /// </summary>
    private const int Max_PassiveItem_Count = 3;
    public UIGrid m_kGrid;
    public UICardJueXingTalentPassiveItem m_kItem;
    /// <summary>
    /// Rows cloned from m_kItem on the first refresh and reused on later ones.
    /// </summary>
    private List<UICardJueXingTalentPassiveItem> m_kList = new List<UICardJueXingTalentPassiveItem>();

    public UITexture m_kTexSkillIcon;
    public UITexture m_kTexSkillBorder;
    public GameObject m_kBtnSkill;

    public UILabel m_kLabPoint;
    private int m_nPoint;
    public GameObject m_kBtnClear;

    /// <summary>
    /// Parallel lists: entry i of m_kListSpIcon is the icon of entry i of m_kListSpSkill.
    /// </summary>
    public List<GameObject> m_kListSpSkill = new List<GameObject>();
    public List<UITexture> m_kListSpIcon = new List<UITexture>();

    public List<UILabel> m_kListNotice = new List<UILabel>();


    /// <summary>
    /// Set in Start after the listener is added, so OnDestroy removes the listener only if it was
    /// registered.
    /// </summary>
    private bool bOpened = false;

    void Start()
    {
        UIEventListener.Get(m_kBtnSkill).onClick = OnShowSkill;
        UIEventListener.Get(m_kBtnClear).onClick = OnClearTalent;

        for (int i = 0; i < m_kListSpSkill.Count; i++)
        {
            UIEventListener.Get(m_kListSpSkill[i]).onClick = OnSelectSpSkill;
        }

        // An upgrade message reruns RefreshUI for the current card, which SetData must already
        // have set.
        MessageHelper.AddListener(MessageName.MN_JueXing_Upgrade, RefreshUI);

        bOpened = true;
    }

    void RefreshNotice()
    {
        // Label 0 holds a fixed header and label i shows required level i-1; labels past the list
        // are cleared, so with four labels and levels {10, 20} label 3 is left empty.
        List<int> kList = Singleton<SYSJueXing>.Instance().GetCardTalentLevelList(m_kCard);

        m_kListNotice[0].text = ConstString.UT_GeneralSoul24;
        for (int i = 1; i < m_kListNotice.Count; i++)
        {
            if (i - 1 < kList.Count)
                m_kListNotice[i].text = string.Format(ConstString.UT_GeneralSoul23, kList[i - 1]);
            else
                m_kListNotice[i].text = string.Empty;
        }
    }

    void OnDestroy()
    {
        if (bOpened)
            MessageHelper.RemoveListener(MessageName.MN_JueXing_Upgrade, RefreshUI);
    }

    void RefreshUI()
    {
        //没有的话就生成
        if (m_kList.Count < 1)
        {
            m_kItem.gameObject.SetActive(false);
            for (int i = 0; i < Max_PassiveItem_Count; i++)
            {
                GameObject go = NGUITools.AddChild(m_kGrid.gameObject, m_kItem.gameObject);
                UICardJueXingTalentPassiveItem item = go.GetComponent<UICardJueXingTalentPassiveItem>();
                m_kList.Add(item);
            }
        }

        List<int> kTalentIDList = Singleton<SYSJueXing>.Instance().GetCardTalentIDList(m_kCard.Style());

        for (int i = 0; i < m_kList.Count; i++)
        {
            // Each row gets its tier index and the guid and looks the card up itself.
            m_kList[i].SetData(i, m_nGuid);
        }

        // Asks the NGUI grid to lay out its children again after the rows were added or changed.
        m_kGrid.repositionNow = true;


        for (int i = 0; i < m_kListSpSkill.Count; i++)
        {
            RenderUtility.LoadUITexture(m_kListSpIcon[i], "UI/PassiveSkill/icon_addition_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        }


        //以上都是战魂数据，下面是觉醒技能数据

        int jueXingLv = m_kCard.GetJueXingLevel();

        // The talent row is looked up by the card's style and current awakening level; when it or
        // its passive skill is missing the method returns early, leaving the skill icon, points
        // and notices as they were.
        m_kJueXingItem = Singleton<SYSJueXing>.Instance().GetCardJueXingTalentCSV(m_kCard.Style(),jueXingLv);
        if (m_kJueXingItem == null)
        {
            return;
        }
        int nSkillID = Singleton<SYSJueXing>.Instance().OnGetJueXingSkillId(m_kCard);
        // The icon comes from the talent row while the name and description come from the
        // passive-skill table; both rows are kept for OnShowSkill.
        string sIcon = m_kJueXingItem.nSkillIcon;
        m_kJueXingSkillItem = CSVPassiveSkill.Instance().GetItem(nSkillID);
        if (m_kJueXingSkillItem == null)
        {
            return;
        }

        RenderUtility.LoadUITexture(m_kTexSkillIcon, sIcon, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        RenderUtility.LoadUITexture(m_kTexSkillBorder, "Common/Button/icon_border01_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);

        m_nPoint = Singleton<SYSJueXing>.Instance().GetJueXingPoint(m_kCard);
        m_kLabPoint.text = string.Format(ConstString.UT_GeneralSoul13, m_nPoint);


        RefreshNotice();
    }

    public void SetData(int nGuid)
    {
        // When no card has this guid the panel is neither shown nor refreshed, although m_nGuid
        // already holds the new value.
        m_nGuid = nGuid;

        m_kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid);
        if (m_kCard == null)
        {
            return;
        }
        gameObject.SetActive(true);
        RefreshUI();
    }

    void OnShowSkill(GameObject kGo)
    {
        // Does nothing until a refresh has found both the talent row and its passive skill.
        if (m_kJueXingItem == null || m_kJueXingSkillItem == null)
        {
            return;
        }
        m_kPanelTip.SetSkillData(m_kJueXingItem.nSkillIcon, "Common/Button/icon_border01_tex", m_kJueXingSkillItem.strName, m_kJueXingSkillItem.strDesc);
    }

    void OnClearTalent(GameObject kGo)
    {
        GameObject go = Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UT_GeneralSoul19);
        // The dialog is shifted by -1 on z from the position UIManager gave it.
        go.gameObject.transform.localPosition += new Vector3(0.0f, 0.0f, -1.0f);
        go.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += DoClearTalent;
        go.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
    }

    void DoClearTalent()
    {
        Singleton<SYSJueXing>.Instance().OnReqClearTalent(m_nGuid);
    }

    void OnCloseAskUI()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }

    void OnSelectSpSkill(GameObject kGo)
    {
        string sDesc = string.Empty;

        // The clicked object is matched against the first three entries to pick a description; any
        // other object leaves it empty, so the list needs at least three entries.
        if (kGo == m_kListSpSkill[0].gameObject)
        {
            sDesc = ConstString.UT_GeneralSoul26;
        }
        else if (kGo == m_kListSpSkill[1].gameObject)
        {
            sDesc = ConstString.UT_GeneralSoul27;
        }
        else if (kGo == m_kListSpSkill[2].gameObject)
        {
            sDesc = ConstString.UT_GeneralSoul28;
        }


        m_kPanelTip.SetSkillData("UI/PassiveSkill/icon_addition_tex", string.Empty, ConstString.UT_GeneralSoul25, sDesc);
    }
}

public class UICardJueXingTalentPassiveItem : MonoBehaviour
{
    private const int Max_Skill_Each = 2;    //每个按钮下有两个技能，分类法和物理的

    private Card m_kCard;
    private int m_nIndex;
    private int m_nGuid = SYSCardSystem.INVALID_GUID;
    public List<UICardJueXingTalentPassiveIcon> m_kListIcon = new List<UICardJueXingTalentPassiveIcon>();

    public GameObject m_kObjFree;
    Color kColorOpen = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    /// <summary>
    /// Grey tint applied to the free-choice marker once the tier has a choice.
    /// </summary>
    Color kColorClose = new Color(0.6f, 0.6f, 0.6f, 1.0f);

    public UICardJueXingTalentPassiveTip m_kPanelTip;


    void Start()
    {
        
    }

    public void SetData(int nIndex, int nGuid)
    {
        m_nGuid = nGuid;
        m_nIndex = nIndex;
        m_kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
        if (m_kCard == null)
        {
            // With no card the row's icons are not updated and the row is not activated.
            return;
        }

        for (int i = 0; i < m_kListIcon.Count; i++)
        {
            // Icons receive types 1, 2, … in list order; each icon uses its type both to pick its
            // talent id and to compare against the stored choice.
            m_kListIcon[i].SetData(m_nGuid, m_nIndex, i + 1);
        }

        int nChooseType = Singleton<SYSJueXing>.Instance().GetCardTalentChoose(m_kCard, nIndex);

        // Only tiers 0 and 1 show the free marker, in full colour while the choice is still
        // ETT_Free and grey once a choice is made; deeper tiers hide it.
        if (nIndex < 2)
        {
            m_kObjFree.SetActive(true);
            Color kColor = nChooseType != (int)ETalentType.ETT_Free ? kColorClose : kColorOpen;
            UITexture[] kList = m_kObjFree.GetComponentsInChildren<UITexture>();
            for (int i = 0; i < kList.Length; i++)
            {
                kList[i].color = kColor;
            }
        }
        else
        {
            m_kObjFree.SetActive(false);
        }

        gameObject.SetActive(true);
    }
}

public class UICardJueXingTalentPassiveIcon : MonoBehaviour
{
    private Card m_kCard;
    private int m_nGuid = SYSCardSystem.INVALID_GUID;
    private ETalentButtonType m_eType;
    private CSVPassiveSkill.Item m_kItem;

    private int m_nIndex;
    private int m_nType;
    private int m_nSkillId;

    public UICardJueXingTalentPassiveTip m_kPanelTip;
    public GameObject m_kObjClose;
    public GameObject m_kObjFree;
    public GameObject m_kObjParent;

    public UITexture m_kTexBorder;
    public UITexture m_kTexIcon;
    Color kColorOpen = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    Color kColorNotOpen = new Color(0.3f, 0.3f, 0.3f, 1.0f);

    public void SetData(int nGuid, int nIndex, int nType)
    {
        m_nGuid = nGuid;
        m_nIndex = nIndex;
        m_nType = nType;
        m_kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid);
        int nSelfJueXingLevel = m_kCard.GetJueXingLevel();
        List<int> kLevelList = Singleton<SYSJueXing>.Instance().GetCardTalentLevelList(m_kCard);
        List<int> kTalentIDList = Singleton<SYSJueXing>.Instance().GetCardTalentIDList(m_kCard.Style());
        // Talent ids are stored two per tier, so tier nIndex with type nType reads index nIndex*2
        // + nType-1; for example tier 1, type 2 reads index 3. The level list is indexed by tier
        // alone.
        m_nSkillId = kTalentIDList[nIndex * 2 + (nType - 1)];
        int nNeedJueXingLevel = kLevelList[nIndex];

        int nChooseType = Singleton<SYSJueXing>.Instance().GetCardTalentChoose(m_kCard, nIndex);

        m_kObjClose.SetActive(false);
        m_kObjFree.SetActive(false);

        // The parent link is shown only for tiers 2 and up, whose state depends on the tier above.
        if (nIndex < 2)
        {
            m_kObjParent.SetActive(false);
        }
        else
        {
            m_kObjParent.SetActive(true);
        }

        // An awakening level below the tier's requirement locks the icon whatever the choices are.
        if (nSelfJueXingLevel < nNeedJueXingLevel)
        {
            m_eType = ETalentButtonType.ETBT_Close;
        }
        else
        {
            if (nIndex < 2)
            {
                // In tiers 0 and 1 an unchosen tier leaves both icons free, and after a choice
                // only the icon whose type matches is open.
                if (nChooseType == (int)ETalentType.ETT_Free)
                {
                    m_eType = ETalentButtonType.ETBT_Free;
                }
                else if (nChooseType == nType)
                {
                    m_eType = ETalentButtonType.ETBT_Open;
                }
                else
                {
                    m_eType = ETalentButtonType.ETBT_Close;
                }
            }
            else
            {
                // Deeper tiers follow the choice in tier nIndex-1: no choice there or a different
                // type locks this icon, while the matching type is free as long as this tier has
                // no choice and open once it has any.
                int nParentChooseType = Singleton<SYSJueXing>.Instance().GetCardTalentChoose(m_kCard, nIndex - 1);
                if (nParentChooseType == (int)ETalentType.ETT_Free)
                {
                    m_eType = ETalentButtonType.ETBT_Close;
                }
                else if (nParentChooseType == nType)
                {
                    if (nChooseType == (int)ETalentType.ETT_Free)
                    {
                        m_eType = ETalentButtonType.ETBT_Free;
                    }
                    else
                    {
                        m_eType = ETalentButtonType.ETBT_Open;
                    }
                }
                else
                {
                    m_eType = ETalentButtonType.ETBT_Close;
                }
            }
        }

        RefreshIcon();
    }

    void RefreshIcon()
    {
        // The border loads before the skill lookup, so it still shows when the id has no
        // passive-skill row; in that case the icon, overlays and tints keep their previous state.
        RenderUtility.LoadUITexture(m_kTexBorder, "Common/Button/icon_border01_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);

        m_kItem = CSVPassiveSkill.Instance().GetItem(m_nSkillId);
        if (m_kItem == null)
        {
            return;
        }
        RenderUtility.LoadUITexture(m_kTexIcon, m_kItem.strIconName, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);

        switch (m_eType)
        {
            // Open: no overlay and full colour.
            case ETalentButtonType.ETBT_Open:
                {
                    m_kObjClose.SetActive(false);
                    m_kObjFree.SetActive(false);

                    m_kTexBorder.color = kColorOpen;
                    m_kTexIcon.color = kColorOpen;
                }
                break;
            // Locked: close overlay and dimmed colour.
            case ETalentButtonType.ETBT_Close:
                {
                    m_kObjClose.SetActive(true);
                    m_kObjFree.SetActive(false);

                    m_kTexBorder.color = kColorNotOpen;
                    m_kTexIcon.color = kColorNotOpen;
                }
                break;
            // Free uses the same dimmed colour as locked, so only the free overlay tells the two
            // states apart.
            case ETalentButtonType.ETBT_Free:
                {
                    m_kObjClose.SetActive(false);
                    m_kObjFree.SetActive(true);

                    m_kTexBorder.color = kColorNotOpen;
                    m_kTexIcon.color = kColorNotOpen;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// NGUI sends OnClick to this component when its collider is clicked; the guid, skill id,
    /// computed state, tier and type are handed to the tip panel.
    /// </summary>
    void OnClick()
    {
        List<int> kLevelList = Singleton<SYSJueXing>.Instance().GetCardTalentLevelList(m_kCard);
        m_kPanelTip.SetData(m_nGuid, m_nSkillId, m_eType, m_nIndex, m_nType);
    }
}
