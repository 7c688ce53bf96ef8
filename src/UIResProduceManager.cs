/*
 * Shows building m_nIndex of the player's resource production data and sends its upgrade, harvest
 * and close requests. SetData picks the building and draws it at once. After that, Update redraws
 * whenever the dirty flag of the resource data changes, so a server reply to an upgrade or harvest
 * shows up without another call. Rates and costs come from the production system for the current
 * level and the next.
 */
using UnityEngine;
using sanguoprotocol;

/// <summary>
/// Manager of one production building: its level and output now and at the next level, and what
/// the next level costs in money or card soul; the two upgrade buttons (or open, for a building
/// not yet opened) pay one way or the other, the harvest button collects it, the close button
/// hides the panel. It follows the resource data as it changes.
/// </summary>
public class UIResProduceManager : MonoBehaviour
{
    public UILabel m_kLabName;
    public UILabel m_kLabLevel;
    public UILabel m_kLabRateNow;
    public UILabel m_kLabRateNext;
    public UILabel m_kLabCostMoney;
    public UILabel m_kLabCostCardSoul;
    public GameObject m_kBtnUpgradeMoney;
    public GameObject m_kBtnUpgradeCardSoul;
    public GameObject m_kBtnHarvest;
    public GameObject m_kBtnClose;
    public GameObject m_kObjMaxLevel;

    private int m_nIndex = 0;
    /// <summary>
    /// Starts at -1 so the first Update redraws, unless the data's flag is itself -1.
    /// </summary>
    private int m_nDirtyflag = -1;

    void Start()
    {
        if (m_kBtnUpgradeMoney != null) UIEventListener.Get(m_kBtnUpgradeMoney).onClick += OnUpgrade;
        if (m_kBtnUpgradeCardSoul != null) UIEventListener.Get(m_kBtnUpgradeCardSoul).onClick += OnUpgrade;
        if (m_kBtnHarvest != null) UIEventListener.Get(m_kBtnHarvest).onClick += OnHarvest;
        if (m_kBtnClose != null) UIEventListener.Get(m_kBtnClose).onClick += OnClose;
    }

    void Update()
    {
        int nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Res);
        if (nDirty != m_nDirtyflag)
        {
            m_nDirtyflag = nDirty;
            RefreshUI();
        }
    }

    public void SetData(int nIndex)
    {
        m_nIndex = nIndex;
        gameObject.SetActive(true);
        RefreshUI();
    }

    private int GetLevel()
    {
        SCResourceProduceAsset kData = PlayerData.Instance().GetDataObject<SCResourceProduceAsset>(DataTypeIndex.DTI_Res);
        if (kData == null || kData.arrUnit == null || m_nIndex < 0 || m_nIndex >= kData.arrUnit.Count)
        {
            // An index outside the unit list, or no data yet, reads as level 0.
            return 0;
        }
        return kData.arrUnit[m_nIndex].iLevel;
    }

    private void RefreshUI()
    {
        int nLevel = GetLevel();
        SysResProduce kSys = Singleton<SysResProduce>.Instance();
        UT_UIHelper.SetText(m_kLabName, kSys.GetCityName(m_nIndex));
        UT_UIHelper.SetText(m_kLabLevel, nLevel.ToString());
        // The shown rate is the system's rate times 60: a rate of 2 shows as 120.
        UT_UIHelper.SetText(m_kLabRateNow, (kSys.GetLevelResProduceRate(m_nIndex, nLevel) * 60).ToString());

        int nMoney;
        int nCardSoul;
        // Whether a next level exists comes from the pay lookup for level + 1. When there is none,
        // the next rate and costs go blank, both upgrade buttons hide and the max-level mark
        // shows.
        bool bHasNext = kSys.GetUnitUpgradePayInfo(m_nIndex, nLevel + 1, out nMoney, out nCardSoul);
        UT_UIHelper.SetText(m_kLabRateNext, bHasNext ? (kSys.GetLevelResProduceRate(m_nIndex, nLevel + 1) * 60).ToString() : string.Empty);
        UT_UIHelper.SetText(m_kLabCostMoney, bHasNext ? nMoney.ToString() : string.Empty);
        UT_UIHelper.SetText(m_kLabCostCardSoul, bHasNext ? nCardSoul.ToString() : string.Empty);
        if (m_kBtnUpgradeMoney != null) m_kBtnUpgradeMoney.SetActive(bHasNext);
        if (m_kBtnUpgradeCardSoul != null) m_kBtnUpgradeCardSoul.SetActive(bHasNext);
        if (m_kObjMaxLevel != null) m_kObjMaxLevel.SetActive(!bHasNext);
        // Harvesting is only offered at level 1 or more.
        if (m_kBtnHarvest != null) m_kBtnHarvest.SetActive(nLevel > 0);
    }

    /// <summary>
    /// Pay type 0 pays money, 1 card soul.
    /// </summary>
    private void OnUpgrade(GameObject kGo)
    {
        // Both upgrade buttons share this handler; the sender decides the pay type.
        int nType = (kGo == m_kBtnUpgradeCardSoul) ? 1 : 0;
        int nMoney;
        int nCardSoul;
        // Costs are looked up again for the level held now rather than the level last drawn.
        if (!Singleton<SysResProduce>.Instance().GetUnitUpgradePayInfo(m_nIndex, GetLevel() + 1, out nMoney, out nCardSoul))
        {
            return;
        }
        ERewardType eRes = (nType == 1) ? ERewardType.RT_CardSoul : ERewardType.RT_Money;
        int nNeed = (nType == 1) ? nCardSoul : nMoney;
        // Checked here so that no request goes out that the player can't pay for. Instead, a
        // notice names the missing resource.
        if (SYSInfoSystem.Instance().GetResourceNum(eRes, 0) < nNeed)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(string.Format(ConstString.UI_ResourceNotEnough, SYSInfoSystem.Instance().GetResourceName(eRes)));
            return;
        }
        Singleton<SysResProduce>.Instance().OnReqUpgradeCity(m_nIndex, nType);
    }

    private void OnHarvest(GameObject kGo)
    {
        Singleton<SysResProduce>.Instance().SendReqHarvest(m_nIndex);
    }

    private void OnClose(GameObject kGo)
    {
        gameObject.SetActive(false);
    }
}
