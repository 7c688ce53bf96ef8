/*
 * Team detail panel: Fill shows a team's summary, up to three members and the leave message, and
 * remembers round and team. Update then calls Fill again whenever the notice data version changes.
 */
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;

public class UITeamDetail : MonoBehaviour {
	public GameObject m_kBtnLeaveMsg;
	public UITeamAbstract m_kTeamAbstrace;
	public UIPVPMemberAbstract[] m_kMembers;
	public GameObject m_kLabelItem;
	public UILabel m_kInput;
	private Vector3 StartPoint;
	public GameObject m_kPanelWords;
	public UILabel m_kWord;

	/// <summary>
	/// -1 until Fill runs, so a refresh before that passes -1 for both.
	/// </summary>
	private int m_nTeamid = -1;
	private int m_nRound = -1;
	private int m_nVersion = -1;
	void Awake()
	{
		StartPoint = m_kLabelItem.transform.localPosition;
		// Baseline version taken in Awake so only later changes trigger a refresh.
		m_nVersion = GetDataVersion();
	}
	// Use this for initialization
	void Start () {
		m_kBtnLeaveMsg.gameObject.SetActive(false);
		m_kWord.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		if (m_nVersion != GetDataVersion())
		{
			m_nVersion = GetDataVersion();
			Refresh();
		}
	}
	private void Refresh()
	{
		Fill(m_nRound, m_nTeamid);
	}

	private int GetDataVersion()
	{
		return Singleton<SYSTeamBattleSystem>.Instance().GetDataVersion(SYSTeamBattleSystem.DataVersion.Notice);
	}
	public void AddWords(string message)
	{
		m_kWord.text = string.Format(ConstString.UI_TopTeam_DeclarationFormat, message);
	}
	public void Fill(int round, int teamid)
	{
		m_nTeamid = teamid;
		m_nRound = round;
		m_kTeamAbstrace.FillTeam(round, teamid);

		List<int> MemberList = Singleton<SYSTeamBattleSystem>.Instance().GetTeamMembers(teamid);
		if (MemberList != null)
		{
			// At most three slots are filled, also limited by the member count; slots beyond that
			// keep whatever they showed before.
			for (int i = 0; i < 3 && i < MemberList.Count; ++i)
			{
				m_kMembers[i].Fill(round, MemberList[i]);
			}
		}

		string message = Singleton<SYSTeamBattleSystem>.Instance().GetLeaveMessage();
		// A null message leaves the previous declaration text in place.
		if (message != null)
		{
			m_kWord.text = string.Format(ConstString.UI_TopTeam_DeclarationFormat, message);
		}
	}
}
