/*
 * Init fills the season label and draws the countdown once. After that, Update adds up frame time
 * and redraws it about once a second. Each redraw subtracts the nation-war server clock held by
 * SYSCupCountrySystem from the stored war start.
 */
using UnityEngine;

/// <summary>
/// Nation-war screen while the season is preparing: the season and the time left until the war
/// starts, counted down each second; the close button leaves the nation war.
/// </summary>
public class UICupCountryReady : MonoBehaviour
{
    public UILabel m_kLabSeason;
    public UILabel m_kLabLeftTime;
    public GameObject m_kBtnClose;

    private float m_fTick = 0f;

    void Start()
    {
        if (m_kBtnClose != null)
        {
            UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        }
    }

    public void Init()
    {
        if (m_kLabSeason != null)
        {
            m_kLabSeason.text = Singleton<SYSCupCountrySystem>.Instance().getSeasonID().ToString();
        }
        RefreshTime();
    }

    void Update()
    {
        m_fTick += Time.deltaTime;
        if (m_fTick >= 1f)
        {
            // The tick goes back to zero instead of dropping by one second, so the part of a frame
            // past the second is lost.
            m_fTick = 0f;
            RefreshTime();
        }
    }

    private void RefreshTime()
    {
        if (m_kLabLeftTime == null)
        {
            return;
        }
        CupCountryData kData = Singleton<SYSCupCountrySystem>.Instance().GetCupCountryData();
        if (kData == null || kData.m_kWarStart == 0)
        {
            m_kLabLeftTime.text = string.Empty;
            return;
        }
        long nLeft = kData.m_kWarStart - (long)Singleton<SYSCupCountrySystem>.Instance().GetCCServerTime();
        if (nLeft < 0)
        {
            nLeft = 0;
        }
        // The value is read as seconds and split into hours, minutes and seconds. For example,
        // 3725 left shows 01:02:05, and the hour field is not capped at 24.
        m_kLabLeftTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", nLeft / 3600, (nLeft / 60) % 60, nLeft % 60);
    }

    private void OnClose(GameObject kGo)
    {
        Singleton<SYSCupCountrySystem>.Instance().ReqCloseUI();
    }
}
