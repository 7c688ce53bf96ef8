using UnityEngine;
using sanguoprotocol;

/// <summary>
/// One production building of the resource screen: its name and level, its output per hour and
/// what it holds now; the harvest button collects it, a click on the building opens its manager
/// panel. An unopened building (level 0) shows only its name.
/// </summary>
public class UIResProduceUnitItem : MonoBehaviour
{
    public UILabel m_kLabName;
    public UILabel m_kLabLevel;
    public UILabel m_kLabRate;
    public UILabel m_kLabStored;
    public GameObject m_kBtnHarvest;
    public GameObject m_kObjLocked;

    private int m_nIndex = -1;
    private SCResourceProduceAsset.ResUnit m_kUnit;
    private float m_fTick = 0f;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick += OnShowManager;
        if (m_kBtnHarvest != null)
        {
            UIEventListener.Get(m_kBtnHarvest).onClick += OnHarvest;
        }
    }

    void Update()
    {
        m_fTick += Time.deltaTime;
        if (m_fTick >= 1f)
        {
            m_fTick = 0f;
            RefreshStored();
        }
    }

    public void SetData(SCResourceProduceAsset.ResUnit kUnit, int nIndex)
    {
        m_kUnit = kUnit;
        m_nIndex = nIndex;
        bool bOpen = kUnit != null && kUnit.iLevel > 0;

        UT_UIHelper.SetText(m_kLabName, Singleton<SysResProduce>.Instance().GetCityName(nIndex));
        UT_UIHelper.SetText(m_kLabLevel, bOpen ? kUnit.iLevel.ToString() : string.Empty);
        UT_UIHelper.SetText(m_kLabRate, bOpen ? (Singleton<SysResProduce>.Instance().GetResProduceRate(nIndex, false) * 60) + ConstString.UI_RES_PRODUCE_Time : string.Empty);
        if (m_kObjLocked != null)
        {
            m_kObjLocked.SetActive(!bOpen);
        }
        if (m_kBtnHarvest != null)
        {
            m_kBtnHarvest.SetActive(bOpen);
        }
        RefreshStored();
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Output since the last harvest plus what was left, capped at eight hours of output.
    /// </summary>
    public int GetStored()
    {
        if (m_kUnit == null || m_nIndex < 0)
        {
            return 0;
        }
        int nRate = Singleton<SysResProduce>.Instance().GetResProduceRate(m_nIndex, false);
        if (nRate == 0)
        {
            return 0;
        }
        int nDelta = Singleton<UT_TimeSystem>.Instance().GetServerTimeSpan((ulong)m_kUnit.harvesttime);
        double fStored = (double)nRate * nDelta / 60 + m_kUnit.leftRes;
        double fMax = nRate * 60 * 8;
        return (int)System.Math.Min(fStored, fMax);
    }

    private void RefreshStored()
    {
        if (m_kLabStored != null && m_kUnit != null && m_kUnit.iLevel > 0)
        {
            m_kLabStored.text = GetStored().ToString();
        }
    }

    private void OnHarvest(GameObject kGo)
    {
        if (m_nIndex >= 0 && GetStored() > 0)
        {
            Singleton<SysResProduce>.Instance().SendReqHarvest(m_nIndex);
        }
    }

    private void OnShowManager(GameObject kGo)
    {
        UIResProduce kMain = NGUITools.FindInParents<UIResProduce>(gameObject);
        if (kMain != null && m_nIndex >= 0)
        {
            kMain.ShowManageUI(m_nIndex);
        }
    }
}
