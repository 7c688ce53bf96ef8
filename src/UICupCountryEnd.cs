using UnityEngine;
using sanguoprotocol;

/// <summary>
/// Nation-war screen after the season: the winning faction and the player's results (merit, rank,
/// military title, cities); the reward button asks for the merit reward, the close button leaves
/// the nation war. The results come with the reward-info answer and refresh when it arrives.
/// </summary>
public class UICupCountryEnd : MonoBehaviour
{
    public UILabel m_kLabWinFaction;
    public UILabel m_kLabZhangong;
    public UILabel m_kLabRank;
    public UILabel m_kLabJunjie;
    public UILabel m_kLabCityCnt;
    public GameObject m_kBtnReward;
    public GameObject m_kBtnClose;

    void Start()
    {
        if (m_kBtnReward != null)
        {
            UIEventListener.Get(m_kBtnReward).onClick += OnReward;
        }
        if (m_kBtnClose != null)
        {
            UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        }
        MessageHelper.AddListener(MessageName.MN_CC_CupCountryRewardZhanGong, Refresh);
    }

    void OnDestroy()
    {
        MessageHelper.RemoveListener(MessageName.MN_CC_CupCountryRewardZhanGong, Refresh);
    }

    public void Init()
    {
        Singleton<SYSCupCountrySystem>.Instance().ReqQueryFinalRewardInfo();
        Refresh();
    }

    private void Refresh()
    {
        CSVCupCountryFaction.Item kFaction = CSVCupCountryFaction.Instance().GetItem(Singleton<SYSCupCountrySystem>.Instance().getWinFaction());
        UT_UIHelper.SetText(m_kLabWinFaction, (kFaction != null) ? kFaction.strName : string.Empty);

        CCFinalRewardInfo kInfo = Singleton<SYSCupCountrySystem>.Instance().m_rewardInfo;
        if (kInfo == null)
        {
            return;
        }
        UT_UIHelper.SetText(m_kLabZhangong, kInfo.selfZhangong.ToString());
        UT_UIHelper.SetText(m_kLabRank, kInfo.selfTopRank.ToString());
        UT_UIHelper.SetText(m_kLabJunjie, Singleton<SYSCupCountrySystem>.Instance().getJunjie(kInfo.selfZhangong));
        UT_UIHelper.SetText(m_kLabCityCnt, kInfo.selfCityCnt.ToString());
    }

    private void OnReward(GameObject kGo)
    {
        Singleton<SYSCupCountrySystem>.Instance().ReqRewardZhanGong();
    }

    private void OnClose(GameObject kGo)
    {
        Singleton<SYSCupCountrySystem>.Instance().ReqCloseUI();
    }
}
