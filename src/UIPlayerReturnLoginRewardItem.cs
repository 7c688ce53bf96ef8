/*
 * Sets up one day's entry in a returning-player login reward list: day caption, a "claimed" marker
 * with its label, and an arrow that leads on to the next entry.
 */
using UnityEngine;

public class UIPlayerReturnLoginRewardItem : MonoBehaviour {
	public UILabel m_kRewardTitle;
	public GameObject m_kRewardFx;

	public GameObject m_kArrow;
	public GameObject m_kRewarded;


	private sanguoprotocol.PlayerReturnItem m_returnItem;

	public void SetData(int dayIndex,int loginDays,bool isLastReward) {
		m_kArrow.SetActive(!isLastReward);

		// dayIndex is zero-based and loginDays is a count, so a day counts as claimed once the
		// player has logged in on that many days; e.g. dayIndex 2 is claimed when loginDays is 3
		// or more.
		bool bRewarded = (loginDays >= dayIndex+1);

		m_kRewarded.SetActive(bRewarded);

		m_kRewardTitle.text = string.Format(ConstString.UI_PLAYER_RETURN_DAILY_REWARD,dayIndex+1);

		if (bRewarded) {
			m_kRewarded.GetComponentInChildren<UILabel>().text = ConstString.UI_PLAYER_RETURN_REWARD_SENT;
		}
	}

	public void SetActive( bool bActive )
	{
		this.gameObject.SetActive( bActive );
	}
}
