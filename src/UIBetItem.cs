using UnityEngine;

/// <summary>
/// One of the player's bets in the bet history: the team, the round, the stake and what it won
/// (or that it is still open, or lost), and whether the reward was collected.
/// </summary>
public class UIBetItem : MonoBehaviour
{
    public UILabel m_kLabTeam;
    public UILabel m_kLabRound;
    public UILabel m_kLabPrice;
    public UILabel m_kLabReward;
    public GameObject m_kObjGot;

    public void Fill(SYSTeamBattleSystem.OwnBet kBet)
    {
        if (kBet == null)
        {
            return;
        }
        UT_UIHelper.SetText(m_kLabTeam, Singleton<SYSTeamBattleSystem>.Instance().GetTeamName(kBet.teamid));
        UT_UIHelper.SetText(m_kLabRound, kBet.round.ToString());
        UT_UIHelper.SetText(m_kLabPrice, (kBet.price * 10000).ToString());
        UT_UIHelper.SetText(m_kLabReward, kBet.reward.ToString());
        if (m_kObjGot != null)
        {
            m_kObjGot.SetActive(kBet.got);
        }
    }
}
