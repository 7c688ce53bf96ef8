using UnityEngine;
using sanguoprotocol;

/// <summary>
/// Attack on the bandits holding the player's city: shows the bandits and the player's troops;
/// the attack button sends the attack (leaving m_nDetachTroops troops behind to guard the city
/// when above zero), the close button hides the panel.
/// </summary>
public class UICupCountryRobberFight : MonoBehaviour
{
    public UILabel m_kLabRobber;
    public UILabel m_kLabBingli;
    public GameObject m_kBtnAttack;
    public GameObject m_kBtnClose;
    public int m_nDetachTroops = 0;

    void Start()
    {
        if (m_kBtnAttack != null)
        {
            UIEventListener.Get(m_kBtnAttack).onClick += OnAttack;
        }
        if (m_kBtnClose != null)
        {
            UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        }
    }

    public void SetData()
    {
        CCCity kCity = Singleton<SYSCupCountrySystem>.Instance().findCityByCityID(Singleton<SYSCupCountrySystem>.Instance().getMyselfCityID());
        if (m_kLabRobber != null)
        {
            m_kLabRobber.text = (kCity != null) ? kCity.shanzei.ToString() : "0";
        }
        CCPlayer kMe = Singleton<SYSCupCountrySystem>.Instance().getMyselfInfo();
        if (m_kLabBingli != null)
        {
            m_kLabBingli.text = (kMe != null) ? kMe.bingli.ToString() : "0";
        }
    }

    private void OnAttack(GameObject kGo)
    {
        Singleton<SYSCupCountrySystem>.Instance().ReqAttackRobber(m_nDetachTroops);
        gameObject.SetActive(false);
    }

    private void OnClose(GameObject kGo)
    {
        gameObject.SetActive(false);
    }
}
