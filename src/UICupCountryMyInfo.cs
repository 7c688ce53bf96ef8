/*
 * UpdatePlayerData runs on each MN_CC_UpdateSelfInfo message and can also be called directly. It
 * does nothing until the system has the player's info, then shows the panel and fills it. Merit is
 * read once and used for the label, the military title and the bar, so all three agree.
 * HideMyInfoPanel hides only the container, and the next update shows it again.
 */
using UnityEngine;
using sanguoprotocol;

/// <summary>
/// The player's panel on the nation-war map: troops, merit with the military title and its
/// progress bar, and the city the player is in; it follows the player's data each time it
/// changes.
/// </summary>
public class UICupCountryMyInfo : MonoBehaviour
{
    public GameObject m_kPanel;
    public UILabel m_kLabBingli;
    public UILabel m_kLabZhangong;
    public UILabel m_kLabJunjie;
    public UILabel m_kLabCity;
    public UISlider m_kExpBar;

    void Start()
    {
        MessageHelper.AddListener(MessageName.MN_CC_UpdateSelfInfo, UpdatePlayerData);
    }

    void OnDestroy()
    {
        MessageHelper.RemoveListener(MessageName.MN_CC_UpdateSelfInfo, UpdatePlayerData);
    }

    public void UpdatePlayerData()
    {
        CCPlayer kMe = Singleton<SYSCupCountrySystem>.Instance().getMyselfInfo();
        if (kMe == null)
        {
            return;
        }
        if (m_kPanel != null)
        {
            m_kPanel.SetActive(true);
        }

        int nZhangong = Singleton<SYSCupCountrySystem>.Instance().GetMySelfZhangong();
        UT_UIHelper.SetText(m_kLabBingli, kMe.bingli.ToString());
        UT_UIHelper.SetText(m_kLabZhangong, nZhangong.ToString());
        UT_UIHelper.SetText(m_kLabJunjie, Singleton<SYSCupCountrySystem>.Instance().getJunjie(nZhangong));

        // The city name comes from the city table; it is empty when the ID is not found.
        CSVCupCountryCitys.Item kCity = CSVCupCountryCitys.Instance().GetItem(Singleton<SYSCupCountrySystem>.Instance().getMyselfCityID());
        UT_UIHelper.SetText(m_kLabCity, (kCity != null) ? kCity.strName : string.Empty);

        if (m_kExpBar != null)
        {
            int nThis;
            int nNext;
            Singleton<SYSCupCountrySystem>.Instance().getExpPercent(nZhangong, out nThis, out nNext);
            // The bar shows nThis out of nNext. For example, 30 of 120 gives 0.25; an nNext of 0
            // or less gives a full bar and avoids dividing by zero.
            m_kExpBar.sliderValue = (nNext > 0) ? (float)nThis / nNext : 1f;
        }
    }

    public void HideMyInfoPanel()
    {
        if (m_kPanel != null)
        {
            m_kPanel.SetActive(false);
        }
    }
}
