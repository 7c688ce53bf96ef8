/*
 * Runs a level-info popup. SetData stores a list of LevelInfo and shows entry m_nIndex, which it
 * resets to 0. InitUI looks up that entry's CSVLevel row and fills names, enemy Zhanli, order
 * costs, reward icons and the repeat condition, and RefreshUI then redraws what depends on player
 * state. CheckCondition is the shared gate: an empty string means a fight or repeat may start, and
 * anything else is the notice to show. RefreshUI uses it for button textures, and the click
 * handlers use it to block. Update polls PlayerData's repeat battle count, and allowed clicks
 * dispatch by EBattleType and then call OnClose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Cost entry of a level. For EBT_GongFang, CheckCondition reads m_nConsumeTypeParam2 of the first
/// entry as the remaining chances, and UILevelInfo.Update decrements it.
/// </summary>
public class RepeatConsumeInfo
{
    public int m_nConsumeTypeParam1;
    public int m_nConsumeTypeParam2;
    public int m_nConsumeNum;
}

/// <summary>
/// Repeat condition of a level; only the first entry is read. m_nRepeatTypeParam1 picks the kind.
/// Kind 1 compares Zhanli against Param2. Kind 2 needs Param3 stars on level Param2 of the section.
/// Kind 3 is a challenge whose index is Param2, and Param3 is passed as the level type when
/// entering a challenge fight.
/// </summary>
public class RepeatConditionInfo
{
    public int m_nRepeatTypeParam1;
    public int m_nRepeatTypeParam2;
    public int m_nRepeatTypeParam3;
}

public class LevelInfo
{
    public int m_nLevelId;
    public string m_strLevelName = string.Empty;
    public string m_strLevelDesc = string.Empty;
    public string m_strDropDesc = string.Empty;
    public List<RepeatConsumeInfo> m_kListConsumeInfo = new List<RepeatConsumeInfo>();
    public List<RepeatConditionInfo> m_kListConditionInfo = new List<RepeatConditionInfo>();
    public List<ItemInfo> m_kListRewardItem = new List<ItemInfo>();
    /// <summary>
    /// Copied into UILevelInfo.m_nRepeatTimes, where it multiplies the order cost and the
    /// repeat-count need of a repeat.
    /// </summary>
    public int m_nRepeatMility = 1;
}
public class UILevelInfo : MonoBehaviour
{
    /// <summary>
    /// When set, OnClose does nothing, and an EBT_RichCard repeat looks up UIActivityLevelInfo on
    /// it.
    /// </summary>
    public GameObject m_kParant;

    public UILabel m_kLabLevelName;

    public UILabel m_kLabEnemyZhanli;
    public UILabel m_kLabNeedZhanli;
    public UILabel m_kLabLevelDesc;
    public UILabel m_kLabDropDesc;

    public GameObject m_kObjFightOrder;
    public GameObject m_kObjRepeatOrder;
    public UILabel m_kLabNeedOrderFight;
    public UILabel m_kLabNeedOrderRepeat;
    public UILabel m_kLabRepeatTimes;

    public UILabel m_kLabRepeatCount;
    public UILabel m_kLabRepeatCondition;

    public UIGrid m_kGrid;
    public GameObject m_kBtnClose;
    public GameObject m_kBtnBuyRepeatCount;

    public GameObject m_kBtnFight;
    public UITexture m_kTexFight;
    public GameObject m_kBtnRepeat;
    public UITexture m_kTexRepeat;

    public GameObject m_kObjStar;
    public List<UISprite> m_kListStar;

    /// <summary>
    /// Price shown by the last buy prompt; OnAddOK checks current money against it.
    /// </summary>
    private int m_iAddNeedMoney;
    private int m_nIndex;
    private int m_nRepeatTimes = 1; //扫荡的次数，默认是1
    private List<LevelInfo> m_kLevelData = new List<LevelInfo>();
    private int m_nActivityID;
    private CSVLevel.Item m_kLevelItem;
    private bool m_bCanRepeat;
    private EBattleType m_eBattleType;

    /// <summary>
    /// Pool of reward icons parented to m_kGrid. It only grows, and surplus icons are deactivated.
    /// </summary>
    private List<UIItemIcon> m_kListItemIcon = new List<UIItemIcon>();

    /// <summary>
    /// These initializers read PlayerData when the component is constructed. m_iDirtyBattleCount is
    /// the last count Update acted on. m_nBattleCount is the count at the last RefreshUI and is
    /// used to tell a decrease from an increase.
    /// </summary>
    private int m_iDirtyBattleCount = PlayerData.Instance().m_iRepeatBattleCount;
    private int m_nBattleCount = PlayerData.Instance().m_iRepeatBattleCount;

    void Start()
    {
        if (m_kBtnClose != null)
        {
            UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        }
        UIEventListener.Get(m_kBtnBuyRepeatCount).onClick += OnBuyRepeatCount;

        UIEventListener.Get(m_kBtnFight).onClick += EnterBattfield;
        UIEventListener.Get(m_kBtnRepeat).onClick += OnRepeat;
    }

    void Update()
    {
        // Polls instead of listening for an event, so any change to the repeat battle count
        // triggers exactly one refresh.
        if (m_iDirtyBattleCount != PlayerData.Instance().m_iRepeatBattleCount)
        {
            // On EBT_GongFang, a drop in the count also uses up one local chance. E.g. a count
            // going from 5 to 4 turns Param2 from 3 into 2 and rebuilds the description. This
            // needs a consume entry at index 0.
            if (m_eBattleType == EBattleType.EBT_GongFang
                && m_nBattleCount > PlayerData.Instance().m_iRepeatBattleCount)
            {
                m_kLevelData[m_nIndex].m_kListConsumeInfo[0].m_nConsumeTypeParam2 -= 1;
                m_kLevelData[m_nIndex].m_strLevelDesc = string.Format(ConstString.UI_LevelInfo_Notice06,
                        m_kLevelData[m_nIndex].m_kListConsumeInfo[0].m_nConsumeTypeParam2);
            }
            RefreshUI();
            m_iDirtyBattleCount = PlayerData.Instance().m_iRepeatBattleCount;
        }
    }

    /// <summary>
    /// Returns without changes for null or empty input. InitUI must run before RefreshUI because it
    /// sets m_kLevelItem, which both RefreshUI and CheckCondition read.
    /// </summary>
    public void SetData(List<LevelInfo> kListData, EBattleType eType, int nActivityID = 0 /* 只在发生活动关卡的时候有用 */)
    {
        if (kListData == null || kListData.Count < 1) return;
        m_kLevelData = kListData;

        m_eBattleType = eType;
        m_nActivityID = nActivityID;

        m_nIndex = 0;
        InitUI();
        RefreshUI();

        base.gameObject.SetActive(true);
    }

    private void RefreshUI()
    {
        // Does nothing until InitUI has found a CSVLevel row.
        if (null == m_kLevelData || null == m_kLevelItem) return;

        m_kLabLevelDesc.text = m_kLevelData[m_nIndex].m_strLevelDesc;
        m_kLabDropDesc.text = m_kLevelData[m_nIndex].m_strDropDesc;

        if (0 == m_kLevelItem.nNeedZhanli)
        {
            m_kLabNeedZhanli.gameObject.SetActive(false);
        }
        else
        {
            m_kLabNeedZhanli.text = ConstString.UI_Tuitu_NeedZhanli + " [FFFFFF]" + m_kLevelItem.nNeedZhanli;
            m_kLabNeedZhanli.gameObject.SetActive(true);
        }

        // Button04 marks a blocked action. When allowed, the repeat button uses Button02 and the
        // fight button uses Button03.
        if (this.CheckCondition(EFightType.EFT_Repeat) != string.Empty)
        {
            RenderUtility.LoadUITexture(m_kTexRepeat, "Common/Button/Button04_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
        }
        else
        {
            RenderUtility.LoadUITexture(m_kTexRepeat, "Common/Button/Button02_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
        }
        if (this.CheckCondition(EFightType.EFT_Fight) != string.Empty)
        {
            RenderUtility.LoadUITexture(m_kTexFight, "Common/Button/Button04_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
        }
        else
        {
            RenderUtility.LoadUITexture(m_kTexFight, "Common/Button/Button03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
        }
        m_kLabRepeatCount.text = ConstString.UI_Tuitu_Count + " [FFFFFF]" + PlayerData.Instance().m_iRepeatBattleCount.ToString() + "[-]";
        // Stored so the next Update can see whether the count went down.
        m_nBattleCount = PlayerData.Instance().m_iRepeatBattleCount;
    }

    private void InitUI()
    {
        // Keeps m_nIndex within the list size.
        if (null == m_kLevelData || m_kLevelData.Count < m_nIndex + 1) return;

        m_nRepeatTimes = m_kLevelData[m_nIndex].m_nRepeatMility;

        if (m_kLabLevelName != null)
        {
            m_kLabLevelName.text = m_kLevelData[m_nIndex].m_strLevelName;
        }

        // Enemy Zhanli is summed over the five warrior slots, skipping IDs that have no
        // CSVLevelWarriors row. Each slot adds twice its stats, with the fraction cut off the sum
        // first. E.g. 10.5 + 20.2 + 30.6 = 61.3 becomes 61 and then 122.
        int iEnemyZhanli = 0;
        m_kLevelItem = CSVLevel.Instance().GetItem(m_kLevelData[m_nIndex].m_nLevelId);
        // With no level row the rest is skipped and m_kLevelItem stays null, so RefreshUI also
        // stops early.
        if (null == m_kLevelItem) return;

        CSVLevelWarriors.Item kEnemy = CSVLevelWarriors.Instance().GetItem(m_kLevelItem.nWarrior0);
        if (null != kEnemy) iEnemyZhanli += (int)(kEnemy.fForce + kEnemy.fIntelligence + kEnemy.fTroops) * 2;

        kEnemy = CSVLevelWarriors.Instance().GetItem(m_kLevelItem.nWarrior1);
        if (null != kEnemy) iEnemyZhanli += (int)(kEnemy.fForce + kEnemy.fIntelligence + kEnemy.fTroops) * 2;

        kEnemy = CSVLevelWarriors.Instance().GetItem(m_kLevelItem.nWarrior2);
        if (null != kEnemy) iEnemyZhanli += (int)(kEnemy.fForce + kEnemy.fIntelligence + kEnemy.fTroops) * 2;

        kEnemy = CSVLevelWarriors.Instance().GetItem(m_kLevelItem.nWarrior3);
        if (null != kEnemy) iEnemyZhanli += (int)(kEnemy.fForce + kEnemy.fIntelligence + kEnemy.fTroops) * 2;

        kEnemy = CSVLevelWarriors.Instance().GetItem(m_kLevelItem.nWarrior4);
        if (null != kEnemy) iEnemyZhanli += (int)(kEnemy.fForce + kEnemy.fIntelligence + kEnemy.fTroops) * 2;

        // EBT_RichCard hides the enemy Zhanli value.
        if (m_eBattleType != EBattleType.EBT_RichCard)
        {
            m_kLabEnemyZhanli.text = ConstString.UI_Tuitu_Zhanli + " [FFFFFF]" + iEnemyZhanli;
        }
        else
        {
            m_kLabEnemyZhanli.text = ConstString.UI_Tuitu_Zhanli + " [FFFFFF]? ? ?";
        }
        
        if (0 == m_kLevelItem.nNeedZhanli)
        {
            m_kLabNeedZhanli.gameObject.SetActive(false);
        }
        else
        {
            m_kLabNeedZhanli.text = ConstString.UI_Tuitu_NeedZhanli + " [FFFFFF]" + m_kLevelItem.nNeedZhanli;
            m_kLabNeedZhanli.gameObject.SetActive(true);
        }

        m_kLabLevelDesc.text = m_kLevelData[m_nIndex].m_strLevelDesc;
        m_kLabDropDesc.text = m_kLevelData[m_nIndex].m_strDropDesc;

        // A zero order cost hides both cost tags. Otherwise the repeat tag shows the cost times
        // m_nRepeatTimes, e.g. 6 per run and 3 runs give x 18.
        int iNeedOrder = m_kLevelItem.nNeedMilitaryOrder;
        m_kLabRepeatTimes.text = string.Format(ConstString.UI_RepeatBtn_Times, m_nRepeatTimes);
        if (iNeedOrder == 0)
        {
            m_kObjFightOrder.SetActive(false);
            m_kObjRepeatOrder.SetActive(false);
        }
        else
        {
            m_kObjFightOrder.SetActive(true);
            m_kObjRepeatOrder.SetActive(true);
            m_kLabNeedOrderFight.text = "x " + m_kLevelItem.nNeedMilitaryOrder;
            m_kLabNeedOrderRepeat.text = "x " + (m_kLevelItem.nNeedMilitaryOrder * m_nRepeatTimes);
        }

        int iCount = 0;
        if (null != m_kLevelData[m_nIndex].m_kListRewardItem)
            iCount = m_kLevelData[m_nIndex].m_kListRewardItem.Count;

        // Fetches only as many new icons from SYSInfoSystem as the reward count exceeds the pool,
        // and puts them under the grid.
        if (m_kListItemIcon.Count < iCount)
        {
            int iNeedCount = iCount - m_kListItemIcon.Count;
            for (int i = 0; i < iNeedCount; i++)
            {
                UIItemIcon kIconItem = SYSInfoSystem.Instance().GetItemIcon();
                kIconItem.transform.parent = m_kGrid.transform;
                kIconItem.transform.localPosition = new Vector3(0f, 0f, -1f);
                m_kListItemIcon.Add(kIconItem);
            }
        }
        // Icons past the reward count are hidden. Icon size depends on battle type: 108x108 by
        // default, 95x88 for EBT_TuiTu, and 110x90 with counts shown for EBT_RichCard.
        for (int i = 0; i < m_kListItemIcon.Count; i++)
        {
            if (i < m_kLevelData[m_nIndex].m_kListRewardItem.Count)
            {
                float fIconWidth = 108.0f;
                float fIconHeight = 108.0f;
                bool bShowCount = false;
                if (EBattleType.EBT_TuiTu == m_eBattleType)
                {
                    fIconWidth = 95f;
                    fIconHeight = 88f;
                }
                if (EBattleType.EBT_RichCard == m_eBattleType)
                {
                    fIconWidth = 110.0f;
                    fIconHeight = 90.0f;
                    bShowCount = true;
                }
                m_kListItemIcon[i].SetData(m_kLevelData[m_nIndex].m_kListRewardItem[i], fIconWidth, fIconHeight, bShowCount);
            }
            else
            {
                m_kListItemIcon[i].gameObject.SetActive(false);
            }
        }
        m_kGrid.repositionNow = true;

        // The star row starts hidden, and only condition kind 2 shows it. With no conditions, the
        // condition label keeps its previous text.
        m_kObjStar.SetActive(false);
        if (null == m_kLevelData[m_nIndex].m_kListConditionInfo || m_kLevelData[m_nIndex].m_kListConditionInfo.Count < 1)
        {
            return;
        }
        else
        {
            int iType = m_kLevelData[m_nIndex].m_kListConditionInfo[0].m_nRepeatTypeParam1;
            switch (iType)
            {
                case 1:
                    m_kLabRepeatCondition.text = string.Format(ConstString.UI_LevelInfo_Notice02,
                       m_kLevelData[m_nIndex].m_kListConditionInfo[0].m_nRepeatTypeParam2);
                    break;
                case 2:
                    {
                        m_kLabRepeatCondition.text = string.Format(ConstString.UI_LevelInfo_Notice01, string.Empty);
                        // The label text is set first so that its size is known. The stars are
                        // offset from the label's position by its scaled width plus 30, and raised
                        // by 3.
                        float fX = m_kLabRepeatCondition.relativeSize.x * m_kLabRepeatCondition.transform.localScale.x + 30f;
                        m_kObjStar.transform.localPosition = m_kLabRepeatCondition.transform.localPosition + new Vector3(fX, 3f, 0f);
                        m_kObjStar.SetActive(true);

                        int iStarNum = PlayerData.Instance().GetLevelStar(
                            m_kLevelItem.nSectionID,
                            m_kLevelData[m_nIndex].m_kListConditionInfo[0].m_nRepeatTypeParam2);

                        // Exactly five star sprites are set, so m_kListStar needs at least five
                        // entries. One is lit for each star earned, e.g. 3 stars give three star
                        // and two star0.
                        for (int i = 0; i < 5; i++)
                        {
                            if (i < iStarNum)
                                m_kListStar[i].spriteName = "star";
                            else
                                m_kListStar[i].spriteName = "star0";
                        }
                    }
                    break;
                case 3:
                    {
                        int iIndex = Singleton<SYSChallengeSystem>.Instance().
                                GetChallengeMaxLevelIndex(m_kLevelData[m_nIndex].m_kListConditionInfo[0].m_nRepeatTypeParam2);
                        string strName = Singleton<SYSChallengeSystem>.Instance().GetMaxLevelIndexName(iIndex);
                        m_kLabRepeatCondition.text = ConstString.UI_Challenge_MaxLevelIndex + " [FFFFFF]" + strName;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// When embedded in a parent, the panel stays open; when standalone, it tells UIManager and
    /// destroys itself. The click handlers call this with null after acting.
    /// </summary>
    private void OnClose(GameObject kGo)
    {
        if (m_kParant != null)
        {
            return;
        }
        Singleton<UIManager>.Instance().CloseLevelInfo();
        UnityEngine.Object.Destroy(base.gameObject);
    }  
    
    /// <summary>
    /// The fallback price and amount come from the table row with the highest nNeedMoney, or 10
    /// runs if every price is 0 or less. The row keyed by how many times the player has already
    /// bought overrides this, so purchases past the table's end reuse the most expensive row.
    /// </summary>
    private void OnBuyRepeatCount(GameObject kGo)
    {
        int iAddNum = 0;
        int iGetNum = 10;
        Dictionary<int, CSVRepeatBattleBusiness.Item> kItems = CSVRepeatBattleBusiness.Instance().m_kItems;
        if (null == kItems) return;
        foreach(var k in kItems)
        {
            CSVRepeatBattleBusiness.Item kItem = k.Value;
            if (kItem.nNeedMoney > iAddNum)
            {
                iAddNum = kItem.nNeedMoney;
                iGetNum = kItem.nGetCount;
            }
        }

        int iConsumeMoney = iAddNum;
        int iAddCount = iGetNum;
        CSVRepeatBattleBusiness.Item kCSVItem = CSVRepeatBattleBusiness.Instance().GetItem(PlayerData.Instance().m_iRepeatBattleBuyNum);
        if (null != kCSVItem)
        {
            iConsumeMoney = kCSVItem.nNeedMoney;
            iAddCount = kCSVItem.nGetCount;
        }

        m_iAddNeedMoney = iConsumeMoney;
        string strAskUI = string.Format(ConstString.RepeatBattleAddCount, iConsumeMoney, iAddCount);
        Singleton<UIManager>.Instance().ShowConfirmAskUI(strAskUI, OnAddOK, OnAddCancel);

    }

    private void OnAddCancel()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }

    /// <summary>
    /// Uses the cost stored by OnBuyRepeatCount. With enough money, the purchase is handed to
    /// SYSEventSystem as event 106.
    /// </summary>
    private void OnAddOK()
    {
        if (SYSInfoSystem.Instance().GetMoney() < m_iAddNeedMoney)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.MoneyNotEnough);
            return;
        }
        Singleton<SYSEventSystem>.Instance().SendGameEvent(106, 0);
    }

    /// <summary>
    /// A blocked repeat only shows the notice and leaves the panel open.
    /// </summary>
    private void OnRepeat(GameObject kGo)
    {
        string strNotice = this.CheckCondition(EFightType.EFT_Repeat);
        if (strNotice != string.Empty)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(strNotice);
            return;
        }
        // EBT_PVE and EBT_Activity send nothing here but still close the panel.
        switch (m_eBattleType)
        {
            case EBattleType.EBT_PVE:
            case EBattleType.EBT_Activity:
                break;
            case EBattleType.EBT_Challenge:
                {
                    Singleton<SYSChallengeSystem>.Instance().
                        onReqRepeatChallenge(m_kLevelData[m_nIndex].m_kListConditionInfo[0].m_nRepeatTypeParam2);
                }
                break;
            case EBattleType.EBT_GongFang:
                Singleton<SYSEventSystem>.Instance().SendGameEvent(94, Singleton<SYSEquipmentSystem>.Instance().m_CurModeType, m_nActivityID);
                break;
            case EBattleType.EBT_TuiTu:
                Singleton<SYSEventSystem>.Instance().SendGameEvent(104, m_kLevelData[m_nIndex].m_nLevelId);
                break;
            // EBT_RichCard needs a parent with UIActivityLevelInfo; without one it returns before
            // OnClose. The activity found by m_nActivityID must be a SYSAcivityRichCard for the
            // cast to succeed.
            case EBattleType.EBT_RichCard:
                {
                    UIActivityLevelInfo kTuituUI = m_kParant != null ? m_kParant.GetComponent<UIActivityLevelInfo>() : null;
                    if (kTuituUI == null) return;
                    SYSAcivityRichCard kRich = (SYSAcivityRichCard)Singleton<SYSActivitySystem>.Instance().GetAcivity(m_nActivityID);
                    kRich.OnReqRepeatRichCard();
                }
                break;
        }
        OnClose(null);
    }

    /// <summary>
    /// Uses the same gate as OnRepeat, with EFT_Fight. Each type opens UI_BUZHEN with its own mode
    /// number and the level id. Then, for every type, the selected level is recorded in
    /// GameGlobalData and the panel closes.
    /// </summary>
    private void EnterBattfield(GameObject kGo)
    {
        string strNotice = this.CheckCondition(EFightType.EFT_Fight);
        if (strNotice != string.Empty)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(strNotice);
            return;
        }
        switch (m_eBattleType)
        {
            case EBattleType.EBT_PVE:
                Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_BUZHEN, 2, m_kLevelData[m_nIndex].m_nLevelId);
                break;
            case EBattleType.EBT_Challenge:
                {
                    // The level type index from Param3 is set only while it is still 0, so an
                    // existing choice is kept. The challenge index from Param2 is always set.
                    if (Singleton<SYSChallengeSystem>.Instance().
                        GetLevelTypeIndex(m_kLevelData[m_nIndex].m_kListConditionInfo[0].m_nRepeatTypeParam3) == 0)
                    {
                        Singleton<SYSChallengeSystem>.Instance().
                            SetLevelTypeIndex(m_kLevelData[m_nIndex].m_kListConditionInfo[0].m_nRepeatTypeParam3);
                    }
                    Singleton<SYSChallengeSystem>.Instance().
                        SetChallengeIndex(m_kLevelData[m_nIndex].m_kListConditionInfo[0].m_nRepeatTypeParam2);

                    Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_BUZHEN, 7, m_kLevelData[m_nIndex].m_nLevelId);
                }
                break;
            case EBattleType.EBT_Activity:
            case EBattleType.EBT_GongFang:
                {
                    GameObject obj = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_BUZHEN, 3, m_kLevelData[m_nIndex].m_nLevelId);
                }
                break;
            // EBT_RichCard also asks the lineup screen to confirm on exit, and requests the order
            // deduction through the activity.
            case EBattleType.EBT_RichCard:
                {
                    GameObject obj = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_BUZHEN, 3, m_kLevelData[m_nIndex].m_nLevelId);
                    UIBuzhenMain buzhen = obj.GetComponent<UIBuzhenMain>();
                    buzhen.SetExitConfirm(true);
                    SYSAcivityRichCard kRich = (SYSAcivityRichCard)Singleton<SYSActivitySystem>.Instance().GetAcivity(m_nActivityID);
                    kRich.OnReqDeductOrder();
                }
                break;
            case EBattleType.EBT_TuiTu:
                {
                    Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_BUZHEN, 2, m_kLevelData[m_nIndex].m_nLevelId);
                }
                break;
        }
        Singleton<GameGlobalData>.Instance().SetSelectedLevel(m_kLevelData[m_nIndex].m_nLevelId);
        OnClose(null);
    }

    /// <summary>
    /// Returns an empty string when the action is allowed. The checks run in sequence and each
    /// failure overwrites strNotice, so when several fail the last one is reported. E.g. too few
    /// orders plus full card copies on EBT_TuiTu shows CardCopiesFull.
    /// </summary>
    private string CheckCondition(EFightType eType)
    {
        string strNotice = string.Empty;
        int iNeedTimes = m_nRepeatTimes;

        // A fight is always one run, whatever the sweep multiplier is.
        if (eType == EFightType.EFT_Fight)
        {
            iNeedTimes = 1;
        }

        // Orders are needed for every run: the cost times iNeedTimes.
        if (SYSInfoSystem.Instance().GetMilitaryOrder() <
            (m_kLevelItem.nNeedMilitaryOrder * iNeedTimes))
        {
            strNotice = ConstString.MilitaryOrdersNotEnough;
        }

        // Only a repeat spends repeat battle count, one per run.
        if (eType == EFightType.EFT_Repeat)
        {
            int iCount = PlayerData.Instance().m_iRepeatBattleCount;
            if (iCount < iNeedTimes)
            {
                strNotice = string.Format(ConstString.RepeatBattleCountNotEnough, iNeedTimes);
            }
        }

        // Reserved int slot 0 of PlayerData is the Zhanli compared against the level's need and
        // against the kind-1 thresholds.
        int iZhanli = PlayerData.Instance().GetReservedInt32Value(0);

        if (eType == EFightType.EFT_Fight
            && iZhanli < m_kLevelItem.nNeedZhanli)
        {
            strNotice = ConstString.UI_EquipmentNotice09;
        }

        // On EBT_PVE and EBT_TuiTu, condition kind 2 blocks a repeat until the stars on level
        // Param2 reach Param3.
        switch (m_eBattleType)
        {
            case EBattleType.EBT_PVE:
            case EBattleType.EBT_TuiTu:
                {
                    if (eType == EFightType.EFT_Repeat
                        && m_kLevelData[m_nIndex].m_kListConditionInfo.Count > 0
                        && m_kLevelData[m_nIndex].m_kListConditionInfo[0].m_nRepeatTypeParam1 == 2)
                    {
                        int iLevelStar = PlayerData.Instance().GetLevelStar(m_kLevelItem.nSectionID,
                            m_kLevelData[m_nIndex].m_kListConditionInfo[0].m_nRepeatTypeParam2);
                        int iNeestStar = m_kLevelData[m_nIndex].m_kListConditionInfo[0].m_nRepeatTypeParam3;
                        if (iLevelStar < iNeestStar)
                        {
                            strNotice = string.Format(ConstString.UI_LevelInfo_Notice03, iNeestStar);
                        }
                    }
                    if (m_eBattleType == EBattleType.EBT_TuiTu)
                    {
                        // Headroom scales with the number of runs. Cards must stay below
                        // MAX_CARD_COUNT minus 50 minus runs, and weapons below 100 minus 4 per
                        // run, e.g. 3 runs block at 88 weapons.
                        if (Singleton<SYSCardSystem>.Instance().GetAllCardGuid().Count >= SYSCardSystem.MAX_CARD_COUNT - 50 - iNeedTimes)
                        {
                            strNotice = ConstString.CardCopiesFull;
                        }
                        if (Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponList().Count >= 100 - iNeedTimes * 4)
                        {
                            strNotice = string.Format(ConstString.RepeatBattleWeaponFull, 100 - iNeedTimes * 4);
                        }
                    }
                }
                break;
            case EBattleType.EBT_Challenge:
                {
                    // A negative level id is treated as a finished challenge.
                    if (m_kLevelData[m_nIndex].m_nLevelId < 0)
                    {
                        strNotice = ConstString.UI_Challenge_YouFinished;
                    }
                    if (Singleton<SYSChallengeSystem>.Instance().GetChallengeCount() < 1)
                    {
                        strNotice = ConstString.UI_Challenge_CountNotEnough;
                    }
                    // Challenges keep a fixed margin of 50 below MAX_CARD_COUNT, for both fight
                    // and repeat.
                    if (Singleton<SYSCardSystem>.Instance().GetAllCardGuid().Count >= SYSCardSystem.MAX_CARD_COUNT - 50)
                    {
                        strNotice = ConstString.CardCopiesFull;
                    }
                    if (eType == EFightType.EFT_Repeat
                        && m_kLevelData[m_nIndex].m_kListConditionInfo.Count > 0
                        && m_kLevelData[m_nIndex].m_kListConditionInfo[0].m_nRepeatTypeParam1 == 3)
                    {
                        // Kind 3 allows a repeat only when the recorded max index for challenge
                        // Param2 is at least the current challenge level.
                        if (Singleton<SYSChallengeSystem>.Instance().GetChallengeMaxLevelIndex(
                            m_kLevelData[m_nIndex].m_kListConditionInfo[0].m_nRepeatTypeParam2)
                            < Singleton<SYSChallengeSystem>.Instance().GetChallengeLevel(
                            m_kLevelData[m_nIndex].m_kListConditionInfo[0].m_nRepeatTypeParam2))
                        {
                            strNotice = ConstString.UI_Challenge_CannotRepeat;
                        }
                    }
                }
                break;
            case EBattleType.EBT_GongFang:
                {
                    // Remaining chances come from the first consume entry, which Update
                    // decrements. A sweep needs one chance per run.
                    int iLeftCount = m_kLevelData[m_nIndex].m_kListConsumeInfo[0].m_nConsumeTypeParam2;
                    if (iLeftCount < iNeedTimes)
                    {
                        strNotice = ConstString.UI_WarEquipment_No_Chance;
                    }
                    if (eType == EFightType.EFT_Repeat
                        && m_kLevelData[m_nIndex].m_kListConditionInfo.Count > 0
                        && m_kLevelData[m_nIndex].m_kListConditionInfo[0].m_nRepeatTypeParam1 == 1 &&
                        iZhanli < m_kLevelData[m_nIndex].m_kListConditionInfo[0].m_nRepeatTypeParam2)
                    {
                        strNotice = string.Format(ConstString.UI_LevelInfo_Notice04, m_kLevelData[m_nIndex].m_kListConditionInfo[0].m_nRepeatTypeParam2);
                    }
                }
                break;
            // EBT_RichCard checks only the kind-1 Zhanli threshold, and only for repeats.
            // EBT_Activity has no extra checks.
            case EBattleType.EBT_RichCard:
                {
                    if (eType == EFightType.EFT_Repeat
                        && m_kLevelData[m_nIndex].m_kListConditionInfo.Count > 0
                        && m_kLevelData[m_nIndex].m_kListConditionInfo[0].m_nRepeatTypeParam1 == 1 &&
                        iZhanli < m_kLevelData[m_nIndex].m_kListConditionInfo[0].m_nRepeatTypeParam2)
                    {
                        strNotice = string.Format(ConstString.UI_LevelInfo_Notice04, m_kLevelData[m_nIndex].m_kListConditionInfo[0].m_nRepeatTypeParam2);
                    }
                }
                break;
        }
        return strNotice;
    }
}
