/*
 * One match-up entry in a round list showing two teams. Fill draws both teams and turns the guess
 * and war-situation buttons on or off. Update calls Fill again when the Winner data version
 * changes. SetIndex and SetCenter hide entries far from the centred index.
 */
using UnityEngine;

public class UITeamFightGroup : MonoBehaviour {
	public UITeamAbstract m_kTeam1;
	public UITeamAbstract m_kTeam2;
	
	public GameObject m_kGuess;
	public UILabel m_kLabelGuess;
	public GameObject m_kTexGuessEnable;
	public GameObject m_kTexGuessDisable;
	
	public GameObject m_kWarSituation;
	public UILabel m_kLabelWar;
	public GameObject m_kTexWarEnable;
	public GameObject m_kTexWarDisable;

	/// <summary>
	/// Set by Fill and reused by Refresh.
	/// </summary>
	public int m_nRound{ get;private set;}
	
	/// <summary>
	/// Winner data version seen last; taken in Awake so only later changes refresh.
	/// </summary>
	private int m_nVersion = -1;
	
	private int m_nIndex = -1;
	void Awake()
	{
		m_nVersion = Singleton<SYSTeamBattleSystem>.Instance().GetDataVersion(SYSTeamBattleSystem.DataVersion.Winner);
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (m_nVersion != Singleton<SYSTeamBattleSystem>.Instance().GetDataVersion(SYSTeamBattleSystem.DataVersion.Winner))
		{
			m_nVersion = Singleton<SYSTeamBattleSystem>.Instance().GetDataVersion(SYSTeamBattleSystem.DataVersion.Winner);
			Refresh();
		}
	}
	
	private void Refresh()
	{
		// Refresh reuses the team ids stored on the two team summaries together with the last
		// round.
		Fill(m_kTeam1.m_nTeamid, m_kTeam2.m_nTeamid, m_nRound);
	}
	
	private void SetGuess(bool bEnable)
	{
		if (bEnable)
		{

			m_kGuess.GetComponent<Collider>().enabled = true;
			m_kLabelGuess.color = Color.white;
			m_kTexGuessEnable.SetActive(true);
			m_kTexGuessDisable.SetActive(false);
		}
		else
		{
			m_kGuess.GetComponent<Collider>().enabled = false;
			m_kLabelGuess.color = Color.grey;
			m_kTexGuessEnable.SetActive(false);
			m_kTexGuessDisable.SetActive(true);
		}
	}
	
	private void SetSituation(bool bEnable)
	{
		if (bEnable)
		{
			m_kWarSituation.GetComponent<Collider>().enabled = true;
			m_kLabelWar.color = Color.white;
			m_kTexWarEnable.SetActive(true);
			m_kTexWarDisable.SetActive(false);
		}
		else
		{
			m_kWarSituation.GetComponent<Collider>().enabled = false;
			m_kLabelWar.color = Color.grey;
			m_kTexWarEnable.SetActive(false);
			m_kTexWarDisable.SetActive(true);
		}
	}
	
	public void Fill(int teamid1, int teamid2, int round)
	{
		m_kTeam1.FillTeam(round, teamid1);
		m_kTeam2.FillTeam(round, teamid2);
		m_nRound = round;
		// Both buttons are enabled only when both teams are valid; if either team is invalid, both
		// are disabled.
		if (!Singleton<SYSTeamBattleSystem>.Instance().TeamValid(teamid1) || !Singleton<SYSTeamBattleSystem>.Instance().TeamValid(teamid2))
		{
			SetSituation(false);
			SetGuess(false);
		}
		else
		{
			SetSituation(true);
			SetGuess(true);
		}
		// Guessing also needs this to be the current round and CanGuess to allow it; this step can
		// only turn guessing off, never back on.
		if (Singleton<SYSTeamBattleSystem>.Instance().GetRound() != m_nRound || !Singleton<SYSTeamBattleSystem>.Instance().CanGuess())
		{
			SetGuess(false);
		}
	}
	
	public void SetIndex(int nIndex)
	{
		m_nIndex = nIndex;
	}
	
	public void SetCenter(int center)
	{
		// The entry stays visible within two positions of the centre, e.g. centre 5 shows indices
		// 3 to 7.
		if (Mathf.Abs(center - m_nIndex) > 2)
		{
			this.gameObject.SetActive(false);
		}
		else
		{
			this.gameObject.SetActive(true);
		}
	}
}
