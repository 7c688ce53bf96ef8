/*
 * Fills the cup-country entry widget with the season dates and a stage-dependent message. On click
 * it requests the cup-country info once the feature is open and the season data is valid. Start
 * and OnClick read the same record from SYSCupCountrySystem. A missing record shows a system error
 * in Start and blocks the request in OnClick.
 */
using System;
using UnityEngine;

public class UICupCountryEnter : MonoBehaviour
{
    public UILabel m_kLabSeasonTime;
    public UILabel m_kRewardTime;
    public GameObject m_kFxStart;
    public UITexture m_kTexTitle;

    void Start()
    {
        m_kTexTitle.MakePixelPerfect();
        CupCountryData cupcountrydata = Singleton<SYSCupCountrySystem>.Instance().GetCupCountryData();

		if (cupcountrydata == null)
        {
            m_kFxStart.SetActive(false);
            m_kLabSeasonTime.text = String.Empty;
            m_kRewardTime.text = ConstString.UI_SystemError_02;
            return;
        }

        // A zero m_kWarStart is treated as no season, so both dates and the season label stay
        // empty.
        string strStart = cupcountrydata.m_kWarStart == 0 ? String.Empty:UT_TimeSystem.FormatTime((ulong)cupcountrydata.m_kWarStart, "yyyy/MM/dd");
        string strEnd = cupcountrydata.m_kWarStart == 0 ? String.Empty : UT_TimeSystem.FormatTime((ulong)cupcountrydata.m_kWarEnd, "yyyy/MM/dd");

        m_kLabSeasonTime.text = cupcountrydata.m_kWarStart == 0 ? String.Empty : String.Format(ConstString.UI_CardOperation_Notice7, strStart, strEnd);

        // Only the test stage shows the start effect. Stage ids not listed fall through to the
        // system error text.
        switch (cupcountrydata.m_kStageID)
        {
            //本赛季直接进入练习赛
            case (int)ECCStage.PracticeStart:
                m_kFxStart.SetActive(false);
                m_kRewardTime.text = ConstString.UI_CupCountry_Notice20;
                break;
            case (int)ECCStage.TestStart:
                m_kFxStart.SetActive(true);
                m_kRewardTime.text = ConstString.UI_CupCountry_Notice21;
                break;
            case (int)ECCStage.PlayOff:
                m_kFxStart.SetActive(false);
                // The play-off message includes the season end time formatted to the minute.
                m_kRewardTime.text = String.Format(ConstString.UI_CupCountryEnter_Msg_01, UT_TimeSystem.FormatTime((ulong)cupcountrydata.m_kSeasonEnd,"yyyy/MM/dd HH:mm"));
                break;
            default:
                m_kFxStart.SetActive(false);
                m_kRewardTime.text = ConstString.UI_SystemError_02;
                break;
        }
    }

    /// <summary>
    /// NGUI sends OnClick to this object when its collider is clicked.
    /// </summary>
    void OnClick()
    {
        // IsOpened(1007) must be true before the season data is even checked.
        if (!SYSInfoSystem.Instance().IsOpened(1007))
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_SystemError_01);
            return;
        }


        CupCountryData cupcountrydata = Singleton<SYSCupCountrySystem>.Instance().GetCupCountryData();
        // A request is sent only when the data exists and both the war start and the stage id are
        // nonzero.
        if (cupcountrydata == null || cupcountrydata.m_kWarStart == 0 || cupcountrydata.m_kStageID == 0)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_SystemError_02);
            return;
        }

        Singleton<SYSCupCountrySystem>.Instance().ReqQueryInfo();
    }
}
