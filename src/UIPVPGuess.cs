/*
 * Shows a guess panel for one match between two teams, where the player picks a team and a stake
 * and asks the server to record the bet. Fill draws both teams and chooses between an open betting
 * view, a read-only note about a bet on another match, or a locked view of the bet already placed
 * here. Team and stake clicks store the choice, a confirm dialog leads to OnSelectReqOk sending
 * it, and OnBetOK locks the buttons when the reply event arrives. Update polls the team-bet data
 * version and calls Refresh, which repeats Fill with the stored round and teams.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using sanguoprotocol;

public class UIPVPGuess : MonoBehaviour
{
    public UITeamAbstract m_kTeam1;
    public UITeamAbstract m_kTeam2;

    public GameObject m_kSelect1;
    public GameObject m_kSelect2;

    public GameObject m_kBG1;
    public GameObject m_kBG2;
    public UILabel m_kPrompt;
    public GameObject m_kPromptBG;
    public CP_ButtonSelect[] m_kBets;

    /// <summary>
    /// Chosen team id and 1-based stake row; -1 means nothing is chosen yet.
    /// </summary>
    private int m_nSelectTeamID = -1;
    private int m_nSelectBet = -1;

    private GameEventAttacher m_kGuessOK;

    private int m_nVersion = -1;

    private int m_nRound = -1;

    /// <summary>
    /// Set by OnBetOK once the server confirms a bet; while true, stake clicks are ignored and
    /// OnEnable keeps the current selection.
    /// </summary>
    private bool m_bBet = false;

    private int m_nMaxBets = -1;

    void Awake()
    {
        // Usable stakes are the current round plus two, capped at the button count: round 1 with
        // five buttons gives 3, while round 4 gives 6, which is capped to 5.
        if (Singleton<SYSTeamBattleSystem>.Instance().GetRound() + 2 > m_kBets.Length)
        {
            m_nMaxBets = m_kBets.Length;
        }
        else
        {
            m_nMaxBets = Singleton<SYSTeamBattleSystem>.Instance().GetRound() + 2;
        }
        if (m_kBets != null)
        {
            CSVCupTeamBet.Item kItem = null;

            for (int i = 0; i < m_kBets.Length; i++)
            {
                // Stake table rows are keyed from 1, so button i shows row i+1; the label shows
                // the stored value times 10000, as do the cost check and the prompts.
                kItem = CSVCupTeamBet.Instance().GetItem(i+1);
                if (kItem != null)
                {
                    UILabel kLabel = m_kBets[i].gameObject.GetComponentInChildren<UILabel>();
                    if (kLabel != null)
                    {
                        m_kBets[i].gameObject.GetComponentInChildren<UILabel>().text = (kItem.nBetValue*10000).ToString();
                        UIEventListener.Get(m_kBets[i].gameObject).onPress += OnBetClick;
                    }
                }
            }

            for (int i = m_nMaxBets; i < m_kBets.Length; i++ )
            {
                m_kBets[i].gameObject.SetActive(false);
            }
        }

        m_kGuessOK = new GameEventAttacher(64, OnBetOK);

        m_nVersion = Singleton<SYSTeamBattleSystem>.Instance().GetDataVersion(SYSTeamBattleSystem.DataVersion.TeamBet);
    }

    void Start()
    {
        m_kBG1.SetActive(false);
        m_kBG2.SetActive(false);
        UIEventListener.Get(m_kSelect1).onPress += OnTeam1Click;
        UIEventListener.Get(m_kSelect2).onPress += OnTeam2Click;
    }

    void Update()
    {
        // Polling the version means any change to team-bet data redraws the panel on the next
        // frame.
        if (m_nVersion != Singleton<SYSTeamBattleSystem>.Instance().GetDataVersion(SYSTeamBattleSystem.DataVersion.TeamBet))
        {
            m_nVersion = Singleton<SYSTeamBattleSystem>.Instance().GetDataVersion(SYSTeamBattleSystem.DataVersion.TeamBet);
            Refresh();
        }
    }

    void OnDestroy()
    {
        m_kGuessOK.Dispose();
        m_kGuessOK = null;
    }

    void Refresh()
    {
        Fill(m_nRound, m_kTeam1.m_nTeamid, m_kTeam2.m_nTeamid);
    }

    void OnEnable()
    {
        // After a confirmed bet the highlights are kept; otherwise reopening the panel clears both
        // choices and the team backgrounds.
        if (m_bBet)
        {
            return;
        }
        m_nSelectTeamID = -1;
        m_nSelectBet = -1;
        m_kBG1.SetActive(false);
        m_kBG2.SetActive(false);
    }

    void OnTeam1Click(GameObject go, bool bPress)
    {
        if (bPress)
            return;

        m_kBG1.SetActive(true);
        m_kBG2.SetActive(false);
        m_nSelectTeamID = m_kTeam1.m_nTeamid;
    }

    void OnTeam2Click(GameObject go, bool bPress)
    {
        if (bPress)
            return;

        m_kBG1.SetActive(false);
        m_kBG2.SetActive(true);
        m_nSelectTeamID = m_kTeam2.m_nTeamid;
    }

    void OnSelectReqOk()
    {
        // Sends the chosen team id and stake row as the two int parameters; OnBetOK reads its
        // reply in the same order.
        GameEvent kEvent = new GameEvent();
        kEvent.eventtype = 162;
        kEvent.intparam = new List<int>();
        kEvent.intparam.Add(m_nSelectTeamID);
        kEvent.intparam.Add(m_nSelectBet);
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_CUP_TEAM_GUESS);
    }

    void OnBetClick(GameObject go, bool bPress)
    {
        if (bPress)
            return;

        if (m_bBet)
        {
            return;
        }

        if (m_nSelectTeamID == -1)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.PVPGuessPrompt);
            return;
        }

        if (m_kBets != null)
        {
            // Finds which usable button was released and stores its 1-based row; if none matches,
            // the previous m_nSelectBet stays.
            for (int i = 0; i < m_nMaxBets; i++ )
            {
                if (m_kBets[i].gameObject == go)
                {
                    m_nSelectBet = i + 1;
                    break;
                }
            }

            CSVCupTeamBet.Item kItem = CSVCupTeamBet.Instance().GetItem(m_nSelectBet);
            if (kItem == null)
            {
                return;
            }

            // The stake costs nBetValue * 10000 card soul, so a value of 5 needs 50000; the
            // request itself is only sent from the confirm dialog's callback.
            if (SYSInfoSystem.Instance().GetCardSoul() < kItem.nBetValue*10000)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.CardSoulNotEnough);
                return;
            }

            Singleton<UIManager>.Instance().ShowConfirmAskUI(string.Format(ConstString.GuessQuery, Singleton<SYSTeamBattleSystem>.Instance().GetTeamName(m_nSelectTeamID), kItem.nBetValue * 10000), OnSelectReqOk);
        }
    }

    void OnBetOK()
    {
        // Expects the reply's first two int parameters to be the team id and the 1-based stake
        // row; shorter replies are ignored.
        GameEvent kEvent = PlayerData.Instance().GetGameEvent();
        if (kEvent.intparam.Count < 2)
        {
            return;
        }

        int nTeamid = kEvent.intparam[0];
        int nBit = kEvent.intparam[1];

        // Every usable stake button is disabled and darkened; only the one matching the row is
        // marked, triggers the data updates and sets m_bBet, so a row outside 1..m_nMaxBets leaves
        // m_bBet false.
        for (int i = 0; i < m_nMaxBets; i++ )
        {
            m_kBets[i].gameObject.GetComponent<Collider>().enabled = false;
            m_kBets[i].SetDark(true);

            if (i == nBit - 1)
            {
                m_kBets[i].SetSelect(true);

                Singleton<SYSTeamBattleSystem>.Instance().UpdateBetsInfo();

                Singleton<SYSTeamBattleSystem>.Instance().UpdateTeamBetInfo(m_nRound, m_kTeam1.m_nTeamid, m_kTeam2.m_nTeamid);

                m_bBet = true;
                
            }
        }
    }

    public void Fill(int round, int teamid1, int teamid2)
    {
        m_nRound = round;
        m_kTeam1.FillTeam(round, teamid1);
        m_kTeam2.FillTeam(round, teamid2);
        m_kBG1.SetActive(false);
        m_kBG2.SetActive(false);
        m_kSelect1.SetActive(false);
        m_kSelect2.SetActive(false);
        m_kPromptBG.SetActive(false);
        m_kPrompt.gameObject.SetActive(false);

        SYSTeamBattleSystem.OwnBet oOwnBet = Singleton<SYSTeamBattleSystem>.Instance().GetOwnBet();
        // No bet joined yet: the team selectors and the prompt background are shown, and every
        // stake button is reset to normal.
        if (oOwnBet == null || !oOwnBet.join)
        {
            m_kPromptBG.SetActive(true);
            m_kSelect1.SetActive(true);
            m_kSelect2.SetActive(true);
            foreach (CP_ButtonSelect con in m_kBets)
            {
                con.SetDark(false);
                con.SetSelect(false);
            }
        }
        else
        {
            m_kPrompt.text = string.Format(ConstString.TeamSupport, Singleton<SYSTeamBattleSystem>.Instance().GetTeamName(oOwnBet.teamid), oOwnBet.price*10000);
            // The player's bet is on another match: only the prompt text naming that team and
            // stake is shown, and all stake buttons are hidden.
            if (oOwnBet.teamid != teamid1 && oOwnBet.teamid != teamid2)
            {
                m_kPrompt.gameObject.SetActive(true);
                foreach (CP_ButtonSelect con in m_kBets)
                {
                    con.gameObject.SetActive(false);
                }
            }
            else
            {
                // The bet is on one of these teams: that team's background is lit and the usable
                // stake buttons are shown darkened, with the one whose value equals the bet price
                // marked selected.
                m_kPromptBG.SetActive(true);
                if (oOwnBet.teamid == m_kTeam1.m_nTeamid)
                {
                    m_kBG1.SetActive(true);
                }
                else if (oOwnBet.teamid == m_kTeam2.m_nTeamid)
                {
                    m_kBG2.SetActive(true);
                }

                for (int i = 0; i < m_nMaxBets; i++)
                {
                    CSVCupTeamBet.Item kItem = CSVCupTeamBet.Instance().GetItem(i+1);
                    if (kItem.nBetValue == oOwnBet.price)
                    {
                        m_kBets[i].SetSelect(true);
                    }
                    m_kBets[i].SetDark(true);
                    m_kBets[i].gameObject.SetActive(true);
                }
            }
        }
    }
}
