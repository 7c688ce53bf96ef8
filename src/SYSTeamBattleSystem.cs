/*
 * Caches the client's state for a cross-server team tournament: team rosters, per-round winners
 * and pairings, challenge counters, one set of battle records, a notes text, the player's own bets
 * and team bet prices. Update watches the real server id, and when it changes, refreshTeamInfo
 * looks up the group id and starts _getTeamInfo. That request fills the season id, current round
 * and stage, and most of the other fetches refuse to run while the group or season id is still -1.
 * Each Update* method starts a coroutine on Game that posts a WWWForm, decodes the JSON reply with
 * MiniJSON, writes into m_kSeasons and increments one DataVersion counter, so callers can tell
 * when new data has arrived. The getters read m_kSeasons and check indices against MaxTeamID (16)
 * and MaxRound (4); Init must run first, because every counter increment and every GetDataVersion
 * call needs the keys that Init adds.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using sanguoprotocol;
using ProtoBuf;

public class SYSTeamBattleSystem : Singleton<SYSTeamBattleSystem> {

    /// <summary>
    /// One-shot flag that other code sets; Update consumes it on the first frame the main UI is
    /// open, opening the cup team UI and clearing the flag.
    /// </summary>
    public bool m_bFighting;

    /// <summary>
    /// Bounds the fixed team slot arrays and the winner bitmasks, so team ids run from 0 to 15 and
    /// mask bits from 0 to 15.
    /// </summary>
    private const int MaxTeamID = 16;
    /// <summary>
    /// Bounds the rounds array to indices 0 to 3; GetRound clamps larger server rounds to 3.
    /// </summary>
    private const int MaxRound = 4;
    private const int teamflagcount = 3;

    /// <summary>
    /// _getTeamInfo casts the server's "stageID" straight to this enum. CanBuzhen depends on the
    /// numeric order: Guess (1) and Fight (2) are below Finish, and Wait (4) is not.
    /// </summary>
    public enum Stage
    {
        Guess = 1,
        Fight = 2,
        Finish = 3,
        Wait = 4,
    }

    private GameEventAttacher m_kAttacher;
    private SeasonData m_kSeasons = new SeasonData();

    /// <summary>
    /// Init creates one counter per value, Count included, starting at 0. Each fetch coroutine
    /// increments only its own counter when it finishes.
    /// </summary>
    public enum DataVersion
    {
        Team = 0,
        Member,
        Winner,
        Challenge,
        Records,
        Notice,
        MyBet,
        TeamBet,

        Count,
    }

    /// <summary>
    /// -1 means unknown. refreshTeamInfo sets it to 0 before asking for team info, the team reply
    /// overwrites it, and a reply that does not decode sets it back to -1, which blocks the
    /// dependent fetches.
    /// </summary>
    private int m_nSeasonid = -1;
    /// <summary>
    /// Stays -1 until team info loads; HaveJoin and GetTeamAndMemberRelation treat any value
    /// outside 0 to 3 as not taking part.
    /// </summary>
    private int m_nCurRound = -1;
    private Stage m_eStage = Stage.Wait;
    private int m_nGroupID = -1;
    /// <summary>
    /// Compared by Update against the live server id, so the team info is refreshed only when that
    /// id changes.
    /// </summary>
    private int m_nServerID = -1;
    /// <summary>
    /// Cached when a team info request starts; HaveFight and _getBetsInfo use this copy rather than
    /// reading PlayerData again.
    /// </summary>
    private int m_nPlayerID = -1;

    private Dictionary<DataVersion, int> m_DataVersion = new Dictionary<DataVersion, int>();

	public SYSTeamBattleSystem (){}

    /// <summary>
    /// Clears the counters before adding them again, so calling Init a second time does not fail on
    /// duplicate keys.
    /// </summary>
    public void Init()
    {
        m_DataVersion.Clear();
        foreach(DataVersion data in System.Enum.GetValues(typeof(DataVersion)))
        {
            m_DataVersion.Add(data, 0);
        }

        m_kAttacher = null;
        // The attacher shows a "target not found" notice through OnServerGE whenever the
        // CUPTEAM_PROTECTSELFCOMPLETED game event fires.
        m_kAttacher = new GameEventAttacher((int)GameEventID.CUPTEAM_PROTECTSELFCOMPLETED, new MessageDispatcher.GameEventFunc(OnServerGE));

        // Server pushes of the be-attacked message are routed to OnRecBeAttacked.
        MessageDispatcher.Instance().RegeditMsgFunc((int)MessageCode.MCN_WORLDCUP_CUPTEAM_BEATTACKED, new MessageDispatcher.GameMsgFunc(OnRecBeAttacked));
    }

    /// <summary>
    /// Stores the server id before anything else so Update does not call this again every frame,
    /// even when the lookup below fails. With no server list entry, the group id keeps its old
    /// value and no team request is made.
    /// </summary>
    private void refreshTeamInfo()
    {
        m_nServerID = SYSServerSystem.Instance().GetRealServerID();

        // Season 0 is what the team info request sends for this server; the reply then supplies
        // the real season id.
        m_nSeasonid = 0;
        
        CSVServerList.Item Serveritem = CSVServerList.Instance().GetItem(m_nServerID);
        
        if (Serveritem == null)
        {
           return;
        }

        m_nGroupID = Serveritem.nCupTeamGroupID;

        UpdateTeamInfo();
    }

    /// <summary>
    /// Example: if the live id becomes 5 while m_nServerID is still -1, the ids differ and
    /// refreshTeamInfo runs; ids of 0 or below are ignored.
    /// </summary>
    public void Update()
    {
        int serverid = SYSServerSystem.Instance().GetRealServerID();

        if (serverid > 0 && m_nServerID != serverid)
        {
            refreshTeamInfo();
        }

        if (m_bFighting && Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_MAIN))
        {
            Singleton<UIManager>.Instance().ShowCupTeam();
            m_bFighting = false;
        }
    }

    private void OnServerGE()
    {
        SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.NotFindTarget);
    }

    public int GetGroupID()
    {
        return m_nGroupID;
    }

    public int GetSeasonid()
    {
        return m_nSeasonid;
    }

    public Stage GetStage()
    {
        return m_eStage;
    }

    /// <summary>
    /// Clamps round 4 and above to 3 so the result can index the rounds array; -1 (not loaded) is
    /// still returned as -1.
    /// </summary>
    public int GetRound()
    {
        if (m_nCurRound > 3) return 3;
        return m_nCurRound;
    }

    public bool CanFight()
    {
        return m_eStage == Stage.Fight;
    }

    public bool CanGuess()
    {
        return m_eStage == Stage.Guess;
    }

    /// <summary>
    /// True during Guess and Fight, and false for Finish and Wait.
    /// </summary>
    public bool CanBuzhen()
    {
        return m_eStage < Stage.Finish;
    }


    // Team info sync
    public class Member
    {
        public int playerid;
        public int teamid;
        public int zhanli;
        public int avatar;
        public string name;
        public List<int> csvid;

        public Member()
        {
            playerid = 0;
            teamid = -1;
            zhanli = 0;
            avatar = -1;
            name = string.Empty;
            csvid = new List<int>();
        }
    }

    /// <summary>
    /// One of the 16 team slots. teamid stays -1 when the slot is empty or its server is not in the
    /// server list, and member is keyed by player id.
    /// </summary>
    public class Team
    {
        public int teamid;
        public int serverid;
        public string servername;
        public string teamname;
        public int zhanli;

        public Dictionary<int, Member> member;

        public Team()
        {
            teamid = -1;
            serverid = 0;
            servername = string.Empty;
            teamname = string.Empty;
            zhanli = 0;

            member = new Dictionary<int, Member>();
        }
    }

    /// <summary>
    /// teams is indexed by team id. members indexes every roster entry by player id across all
    /// teams and holds the same Member objects as the per-team dictionaries.
    /// </summary>
    public class TeamInfo
    {
        public Team[] teams = new Team[MaxTeamID];
        public Dictionary<int, Member> members;

        public TeamInfo()
        {
            for (int i = 0; i < MaxTeamID; ++i)
                teams[i] = new Team();

            members = new Dictionary<int, Member>();
        }
    };

    /// <summary>
    /// Returns the live slot object, not a copy. An in-range id always yields a slot, so empty
    /// slots must be recognised by their teamid of -1.
    /// </summary>
    public Team GetTeamInfo(int teamid)
    {
        if(teamid < 0 || teamid > MaxTeamID - 1)
        {
            return null;
        }

        return m_kSeasons.team.teams[teamid];
    }

    /// <summary>
    /// Builds a new list of the team's player ids, in the dictionary's enumeration order.
    /// </summary>
    public List<int> GetTeamMembers(int teamid)
    {
        if (teamid < 0 || teamid > MaxTeamID - 1)
        {
            return null;
        }

        List<int> members = new List<int>();

        foreach (KeyValuePair<int, Member> kMember in m_kSeasons.team.teams[teamid].member)
        {
            members.Add(kMember.Key);
        }

        return members;
    }

    /// <summary>
    /// An empty slot is reported as not alive even if its winner flag is set; otherwise the result
    /// is that round's winner flag for the team.
    /// </summary>
    public bool GetTeamAlive(int round, int teamid)
    {
        if (round < 0 || round > MaxRound - 1 || teamid < 0 || teamid > MaxTeamID - 1)
        {
            return false;
        }

        Team team = m_kSeasons.team.teams[teamid];

        if (team.teamid == -1)
        {
            return false;
        }

        Round kRound = m_kSeasons.rounds[round];

        return kRound.win.winteam[teamid];
    }

    public Member GetMemberInfo(int playerid)
    {
        if(m_kSeasons.team.members.ContainsKey(playerid))
        {
            return m_kSeasons.team.members[playerid];
        }

        return null;
    }

    /// <summary>
    /// Linear scan over all 16 slots that returns the first team whose roster holds the player, or
    /// -1.
    /// </summary>
    public int GetTeamByPID(int playerid)
    {
        for (int i = 0; i < MaxTeamID; ++i)
        {
            if(m_kSeasons.team.teams[i].member.ContainsKey(playerid))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Checks the id stored in the slot rather than the index, so a slot that was never filled, or
    /// whose server lookup failed, is invalid.
    /// </summary>
    public bool TeamValid(int teamid)
    {
        if (teamid < 0 || teamid > MaxTeamID - 1)
        {
            return false;
        }

        Team team = m_kSeasons.team.teams[teamid];

        if (team.teamid < 0 || team.teamid > MaxTeamID - 1)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 0 both for out-of-range input and for prices that _getTeamPrice has not yet fetched.
    /// </summary>
    public int GetTeamPrice(int round, int teamid)
    {
        if (teamid < 0 || teamid > MaxTeamID - 1 || round<0 || round>MaxRound - 1)
        {
            return 0;
        }
        Round kRound = m_kSeasons.rounds[round];
        
        return kRound.teambet.teamPrice[teamid];
    }

    public string GetTeamName(int teamid)
    {
        if (teamid < 0 || teamid > MaxTeamID -1)
        {
            return string.Empty;
        }

        Team team = m_kSeasons.team.teams[teamid];

        return team.teamname;
    }

    /// <summary>
    /// Each roster member contributes 3 minus their losses in that round. Example: three members
    /// with 0, 1 and 3 losses give 3 + 2 + 0 = 5.
    /// </summary>
    public int GetTeamGoal(int teamid, int round)
    {
        if (teamid < 0 || teamid > MaxTeamID - 1 || round < 0 || round > MaxRound - 1)
        {
            return 0;
        }

        Team team = m_kSeasons.team.teams[teamid];

        int iGoal = 0;

        List<int> playerids = team.member.Keys.ToList();

        foreach(int playerid in playerids)
        {
            // For an in-range round, GetChallenge returns either the stored entry or a fresh one
            // with zero losses, so a member with no entry still counts 3.
            Challenge kMember = GetChallenge(round, playerid);

            if(kMember == null)
            {
                iGoal += 3;
            }
            else
            {
                iGoal += 3 - kMember.lose;
            }
        }

        return iGoal;
    }

    /// <summary>
    /// True only when the local player is in a paired team for the current round and their
    /// challenge entry for the given round lists target among the ids they have attacked.
    /// </summary>
    public bool HaveFight(int round, int target)
    {
        if (!HaveJoin())
            return false;

        Challenge chg = GetChallenge(round, m_nPlayerID);
        if (chg == null)
            return false;
        if (chg.attackhis.Contains(target))
            return true;

        return false;
    }

    // Session sync
    public class Winner
    {
        /// <summary>
        /// Stays -1 until a winners mask for that round has been applied.
        /// </summary>
        public int round;
        /// <summary>
        /// One flag per team slot, set from the bits of the server's per-round mask.
        /// </summary>
        public bool[] winteam;

        public Winner()
        {
            round = -1;
            winteam = new bool[MaxTeamID];
            for (int i = 0; i < winteam.Length; ++i)
            {
                winteam[i] = false;
            }
        }
    } 

    public class PairInfo
    {
        /// <summary>
        /// Maps the first team of each pairing to the second. A team may appear as either key or
        /// value, so lookups must check both sides.
        /// </summary>
        public Dictionary<int, int> teamids = new Dictionary<int, int>();
    }
    /// <summary>
    /// Filled from one challenge row; attackhis holds the ids from the sixth entry of the row
    /// onward.
    /// </summary>
    public class Challenge
    {
        public int playerid;
        public int attack;
        public int defence;
        public int lose;
        public uint nextCanAttackTime;
        public List<int> attackhis = new List<int>();
    }

    public class ChallengeInfo
    {
        public Dictionary<int, Challenge> member = new Dictionary<int, Challenge>();
    }

    /// <summary>
    /// Each _getTeamPrice call overwrites only the two requested entries; the rest keep earlier
    /// values or 0.
    /// </summary>
    public class TeamBetInfo
    {
        public int[] teamPrice;

        public TeamBetInfo ()
        {
            teamPrice = new int[MaxTeamID];
            for(int i = 0; i < MaxTeamID; ++i)
            {
                teamPrice[i] = 0;
            }
        }
    }
    // Bet and record sync
    public class OwnBet
    {
        public bool join;
        public int teamid;
        public int round;
        public int stage;
        public int price;
        public int reward;
        public bool got;
    }

    /// <summary>
    /// Summary of one battle as read from a records reply; win comes from a nonzero "win" value.
    /// </summary>
    public class RecordAbstract
    {
        public string battleid;
        public int attackavatar;
        public int defenceavatar;
        public string attackname;
        public string defencename;
        public bool win;
    }

    public string GetServerName(int teamid)
    {
        if (teamid < 0 || teamid > MaxTeamID - 1)
        {
            return string.Empty;
        }

        Team team = m_kSeasons.team.teams[teamid];
        if (team == null)
            return string.Empty;

        return team.servername;
    }

    /// <summary>
    /// Recomputes the total from the current member entries instead of reading the team's stored
    /// zhanli field.
    /// </summary>
    public int GetTeamZhanli(int teamid)
    {
        if (teamid < 0 || teamid > MaxTeamID - 1)
        {
            return 0;
        }

        Team team = m_kSeasons.team.teams[teamid];
        if (team == null)
            return 0;

        int iZhanli = 0;

        foreach (KeyValuePair<int, Member> member in team.member)
        {
            iZhanli += member.Value.zhanli;
        }

        return iZhanli;
    }

    /// <summary>
    /// All per-round parts are created up front, so the getters index into them without null
    /// checks.
    /// </summary>
    public class Round
    {
        public Winner win = new Winner();
        public PairInfo pair = new PairInfo();
        public TeamBetInfo teambet = new TeamBetInfo();
        public OwnBet ownbet = new OwnBet();
        public ChallengeInfo challenge = new ChallengeInfo();
    }

    /// <summary>
    /// The single cache for all fetched data. record holds just one team-and-round set of battle
    /// records at a time.
    /// </summary>
    public class SeasonData
    {
        public string chat;
        public TeamInfo team = new TeamInfo();
        public Round[] rounds = new Round[MaxRound];
        public TeamRecord record = new TeamRecord();

        public SeasonData()
        {
            for (int i = 0; i < MaxRound; ++i)
            {
                rounds[i] = new Round();
            }
        }
    }

    /// <summary>
    /// Returns the raw reply text of the last notes request, or null before one has completed.
    /// </summary>
    public string GetLeaveMessage()
    {
        return m_kSeasons.chat;
    }

    /// <summary>
    /// teamid is the fromteam of the request that filled it; the toteam is not kept.
    /// </summary>
    public class TeamRecord
    {
        public int teamid;
        public int round;
        public List<RecordAbstract> records = new List<RecordAbstract>();
    }

    /// <summary>
    /// Matches when the cached fromteam equals either argument and the round agrees. Example: after
    /// a fetch for round 1 from team 3, GetRecord(1, 7, 3) returns the list and GetRecord(2, 3, 7)
    /// returns null.
    /// </summary>
    public List<RecordAbstract> GetRecord(int round, int teamid1, int teamid2)
    {
        if (teamid1 < 0 || teamid1 > MaxTeamID - 1 || teamid2 < 0 || teamid2 > MaxTeamID - 1)
        {
            return null;
        }

        if (m_kSeasons.record.teamid == teamid1 || m_kSeasons.record.teamid == teamid2)
        {
            if(m_kSeasons.record.round == round)
            {
                return m_kSeasons.record.records;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns a new list copied from that round's pairing map.
    /// </summary>
    public List<KeyValuePair<int, int>> GetRoundTeamPairs(int round)
    {
        if(round < 0 || round > MaxRound - 1)
        {
            return null;
        }
        Round kRound = m_kSeasons.rounds[round];

        List<KeyValuePair<int, int>> pairids = new List<KeyValuePair<int, int>>();

        foreach(KeyValuePair<int, int> pairid in kRound.pair.teamids)
        {
            pairids.Add(pairid);
        }
        return pairids;
    }

    /// <summary>
    /// Returns the first pairing that holds teamid on either side, or (-1, -1) when the round is
    /// out of range or no pairing matches.
    /// </summary>
    public KeyValuePair<int, int> GetRoundTeamPair(int round, int teamid)
    {
        KeyValuePair<int, int> defpair = new KeyValuePair<int, int>(-1, -1);
        if (round < 0 || round > MaxRound - 1)
        {
            return defpair;
        }
        Round kRound = m_kSeasons.rounds[round];
        if (kRound != null)
        {
           foreach(KeyValuePair<int, int> pairid in kRound.pair.teamids)
           {
              if(pairid.Key == teamid || pairid.Value == teamid)
              {
                return pairid;
              }
           }
        }
        return defpair;
    }

    /// <summary>
    /// Collects the bets in round order 0 to 3, keeping only rounds whose join flag is set.
    /// </summary>
    public List<OwnBet> GetOwnHistoryBets()
    {
        List<OwnBet> historyBets = new List<OwnBet>();

        for(int i = 0; i < m_kSeasons.rounds.Length; ++i)
        {
            Round kRound = m_kSeasons.rounds[i];
            if(kRound.ownbet.join)
            {
                historyBets.Add(kRound.ownbet);
            }
        }
        return historyBets;
    }

    /// <summary>
    /// Uses the clamped current round and returns that round's bet only when its stored round
    /// matches; it returns null before team info has loaded.
    /// </summary>
    public OwnBet GetOwnBet()
    {
        int curRound = GetRound();
        if (curRound < 0)
        {
            return null;
        }
        Round kround = m_kSeasons.rounds[curRound];
        if(kround.ownbet.round == curRound)
        {
            return kround.ownbet;
        }
        return null;
    }

    /// <summary>
    /// A player with no stored entry gets a new zero-valued Challenge that is not added to the
    /// round, so changes made to it are lost.
    /// </summary>
    public Challenge GetChallenge(int round, int playerid)
    {
        if (round < 0 || round > MaxRound - 1)
        {
            return null;
        }

        Round kRound =  m_kSeasons.rounds[round];

        if (kRound.challenge.member.ContainsKey(playerid))
        {
            return kRound.challenge.member[playerid];
        }

        Challenge chlng = new Challenge();
        chlng.playerid = playerid;
       
        return chlng;
    }

    /// <summary>
    /// Returns the live csvid list of the roster entry, or null for an unknown player.
    /// </summary>
    public List<int> GetMemberWarriors(int playerid)
    {
        if(m_kSeasons.team.members.ContainsKey(playerid))
        {
            return m_kSeasons.team.members[playerid].csvid;
        }

        return null;
    }

    /// <summary>
    /// Reads the player id from PlayerData on each call rather than using m_nPlayerID, and looks
    /// only at the current round's pairings.
    /// </summary>
    public bool HaveJoin()// 자신이 참가자인지 체크
    {
        if (m_nCurRound < 0 || m_nCurRound > MaxRound - 1)
            return false;

        PairInfo pairs = m_kSeasons.rounds[m_nCurRound].pair;
        if (pairs == null)
            return false;
        
        int playerid = (int)PlayerData.Instance().GetPlayerID();

        foreach (KeyValuePair<int, int> teampair in pairs.teamids)
        {
            // Skips pairings whose team ids fall outside 0 to 15, so they cannot index past the
            // team array.
            if (teampair.Key < 0 || teampair.Key >= MaxTeamID || teampair.Value < 0 || teampair.Value >= MaxTeamID)
            {
                continue;
            }
            Team tm = m_kSeasons.team.teams[teampair.Key];
            if (tm.member.ContainsKey(playerid))
            {
                return true;
            }
            tm = m_kSeasons.team.teams[teampair.Value];

            if (tm.member.ContainsKey(playerid))
            {
                return true;
            }
        }

        return false;
    }

    // 0 관여X 1Team1, 2:Team2
    public int GetTeamAndMemberRelation(int teamid, int playerid)
    {
        if (m_nCurRound < 0 || m_nCurRound > MaxRound - 1)
            return 0;

        Round kRound = m_kSeasons.rounds[m_nCurRound];

        foreach (KeyValuePair<int, int> teampair in kRound.pair.teamids)
        {
            int orteam = -1;

            if (teampair.Key == teamid)
            {
                orteam = teampair.Value;
            }
            else if (teampair.Value == teamid)
            {
                orteam = teampair.Key;
            }
            else
            {
                continue;
            }

            Team team1 = m_kSeasons.team.teams[teamid];
            Team team2 = m_kSeasons.team.teams[orteam];

            if (team1 == null || team2 == null)
            {
                return 0;
            }

            if (team1.member.ContainsKey(playerid))
            {
                return 1;
            }

            if (team2.member.ContainsKey(playerid))
            {
                return 2;
            }

            return 0;
        }

        return 0;
    }


    // API
    public int GetDataVersion(DataVersion type)
    {
        return m_DataVersion[type];
    }

    /// <summary>
    /// This and the other Update* methods return at once. The cache changes later, when the
    /// coroutine finishes, which the matching DataVersion counter shows.
    /// </summary>
    public void UpdateTeamInfo()
    {
        Game.Instance().StartCoroutine(_getTeamInfo());
    }

    public void UpdateWinnerInfo()
    {
        Game.Instance().StartCoroutine(_getWinnerInfo());
    }

    public void UpdateMemberInfo(List<int> members)
    {
        Game.Instance().StartCoroutine(_getMemberInfo(members));
    }

    public void UpdateMemberInfo(int playerid)
    {
        List<int> members = new List<int>();
        members.Add(playerid);
        UpdateMemberInfo(members);
    }

    public void UpdateSelfInfo()
    {
        Game.Instance().StartCoroutine(_getSelfInfo());
    }

    /// <summary>
    /// Waits two seconds before asking for the local player's warrior list.
    /// </summary>
    IEnumerator _getSelfInfo()
    {
        yield return new WaitForSeconds(2);

        List<int> members = new List<int>();
        members.Add((int)PlayerData.Instance().GetPlayerID());
        UpdateMemberInfo(members);
    }

    public void UpdateChallengeInfo(int round)
    {
        Game.Instance().StartCoroutine(_getChallengeInfo(round));
    }

    public void UpdateRecordsInfo(int round, int fromteam, int toteam)
    {
        Game.Instance().StartCoroutine(_getRecordsInfo(round, fromteam, toteam));
    }

    public void UpdateNotesInfo(int teamid)
    {
        Game.Instance().StartCoroutine(_getNotesInfo(teamid));
    }

    public void UpdateBetsInfo()
    {
        Game.Instance().StartCoroutine(_getBetsInfo());
    }

    public void UpdateTeamBetInfo(int round, int teamid1, int teamid2)
    {
        Game.Instance().StartCoroutine(_getTeamPrice(round, teamid1, teamid2));
    }

    /// <summary>
    /// Fetches season, round, stage, winner masks and full rosters in one reply, and must succeed
    /// before most of the other fetches will run.
    /// </summary>
    IEnumerator _getTeamInfo()
    {
        // No group id means the server list gave no entry for this server, so there is nothing to
        // ask for.
        if (m_nGroupID == -1)
        {
            yield break;
        }

        m_nPlayerID = (int)PlayerData.Instance().GetPlayerID();

        // Start time for the one-second limit in the wait loop below.
        float time = Time.time;

        WWWForm form = new WWWForm();

        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Method), CSVUtility.GetPhpMethodName(EUrlMethodType.EUMT_GETTEANINFO));
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Groupid), m_nGroupID);
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Seasonid), m_nSeasonid);
        form.AddField("teamname", 1);

        WWW www = new WWW(Singleton<SdkInterface>.Instance().Data.CupTeamUrl, form);

        yield return www;

        // Abandons the reply if it is still not done over a second after the request began; a
        // timed-out run leaves the cache and the counter unchanged.
        while (!www.isDone)
        {
            if (Time.time - time > 1f)
                yield break;

            yield return null;
        }

        Hashtable data = MiniJSON.jsonDecode(www.text) as Hashtable;

        if (data == null)
        {
            // A reply that does not decode marks the season as unknown, which blocks the dependent
            // fetches until a later team request succeeds.
            m_nSeasonid = -1;
            yield break;
        }

        m_nSeasonid = System.Convert.ToInt32(data["seasonID"]);
        m_nCurRound = System.Convert.ToInt32(data["roundID"]);
        m_eStage = (Stage)System.Convert.ToInt32(data["stageID"]);

        ArrayList winners = data["winners"] as ArrayList;
        ArrayList teams = data["teams"] as ArrayList;

        if (winners != null)
        {
            // Replaces every round with a fresh one, which discards any pairings, challenges, own
            // bets and prices held so far.
            m_kSeasons.rounds = new Round[MaxRound];

            for (int i = 0; i < MaxRound; ++i)
            {
                m_kSeasons.rounds[i] = new Round();
            }

            for (int round = 0; round < winners.Count && round < MaxRound; ++round)
            {
                // Each entry is a bitmask in which bit n means team n won that round. Example: 5
                // sets bits 0 and 2, so teams 0 and 2 are marked.
                int tmp = System.Convert.ToInt32(winners[round]);

                Winner win = m_kSeasons.rounds[round].win;
                win.round = round;

                for (int teamid = 0; teamid < MaxTeamID; ++teamid)
                {
                    if ((1 << teamid & tmp) != 0)
                    {
                        win.winteam[teamid] = true;
                    }
                }
            }
        }

        if (teams != null)
        {
            // The position in the teams list is the team id. A row is [serverid, name, then groups
            // of playerid, zhanli, avatar, escaped name]. Slots past the list's length keep their
            // previous contents.
            TeamInfo teaminfo = m_kSeasons.team;

            teaminfo.members.Clear();

            // Counts how many teams each server has produced so far in this reply, so a server's
            // first team gets index 0 and its second index 1.
            Dictionary<int, int> serverindex = new Dictionary<int, int>();

            for (int teamid = 0; teamid < teams.Count && teamid < MaxTeamID; ++teamid)
            {
                Team t = teaminfo.teams[teamid];

                t.member.Clear();

                ArrayList tmp = teams[teamid] as ArrayList;

                if (tmp == null)
                {
                    continue;
                }

                t.teamid = teamid;
                t.serverid = System.Convert.ToInt32(tmp[0]);

                 
                CSVServerList.Item rItem = CSVServerList.Instance().GetItem(t.serverid);

                if ( rItem != null)
                {
                    if (serverindex.ContainsKey(t.serverid))
                    {
                        serverindex[t.serverid]++;
                    }
                    else
                    {
                        serverindex.Add(t.serverid, 0);
                    }

                    int tindex = serverindex[t.serverid];

                    t.servername = rItem.strName;

                    // The default name comes from the per-server index: the first team of a server
                    // becomes "T1" and the second "T2".
                    string initTeamName = "T" + (tindex + 1).ToString();

                    if ((tmp[1] as string).Length > 0)
                    {
                        initTeamName = WWW.UnEscapeURL(tmp[1] as string);
                    }

                    // Only the first four teams from a server get a "server-name" label; a fifth
                    // or later team shows only the server name.
                    if (tindex > -1 && tindex < 4)
                        t.teamname = rItem.strName + "-" + initTeamName;
                    else
                        t.teamname = rItem.strName;
                }
                else
                {
                    // A server missing from the list marks the slot empty, but its member groups
                    // are still read below.
                    t.servername = string.Empty;
                    t.teamname = string.Empty;
                    t.teamid = -1;
                }

                t.zhanli = 0;
                // Members start at index 2 and use four entries each. Example: a row of 10 entries
                // yields members at indices 2 and 6.
                for (int i = 2; i < tmp.Count; i += 4)
                {
                    Member tmpmember = new Member();
                    tmpmember.teamid = teamid;
                    tmpmember.playerid = System.Convert.ToInt32(tmp[i]);
                    tmpmember.zhanli = System.Convert.ToInt32(tmp[i + 1]);
                    tmpmember.avatar = System.Convert.ToInt32(tmp[i + 2]);
                    tmpmember.name = WWW.UnEscapeURL(tmp[i + 3] as string);

                    // A player listed twice in one team is kept once, so their zhanli is counted
                    // only once and the first entry wins.
                    if (!t.member.ContainsKey(tmpmember.playerid))
                    {
                        t.zhanli += tmpmember.zhanli;

                        t.member.Add(tmpmember.playerid, tmpmember);

                        // Gives the new member an empty challenge entry in every round.
                        // _getChallengeInfo later clears these maps and refills them from the
                        // server.
                        for (int round = 0; round < MaxRound; ++round)
                        {
                            ChallengeInfo chInfo = m_kSeasons.rounds[round].challenge;
                            if (!chInfo.member.ContainsKey(tmpmember.playerid))
                            {
                                chInfo.member.Add(tmpmember.playerid, new Challenge());
                            }
                        }
                    }
                    // A player who appears in several teams keeps the entry from the first team in
                    // the flat index.
                    if(!teaminfo.members.ContainsKey(tmpmember.playerid))
                    {
                         teaminfo.members.Add(tmpmember.playerid, tmpmember);
                    }
                }
            }
        }

        // The counter rises only after a reply has decoded; timeouts and undecodable replies skip
        // it.
        ++m_DataVersion[DataVersion.Team];
    }

    /// <summary>
    /// Refreshes the warrior lists of the given players. Only players already in the roster index
    /// are updated, so team info must be loaded first.
    /// </summary>
    IEnumerator _getMemberInfo(List<int> playerids)
    {
        if (m_nGroupID == -1 || playerids == null || m_nSeasonid == -1)
        {
            yield break;
        }

        float time = Time.time;

        WWWForm form = new WWWForm();

        string ids = string.Empty;

        foreach (int i in playerids)
        {
            // Joins the ids with a trailing space. Example: [5, 8] becomes "5 8 ".
            ids = ids + i.ToString() + " ";
        }

        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Method), CSVUtility.GetPhpMethodName(EUrlMethodType.EUMT_GETTROOP));
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Playerid), ids);

        // Unlike the other fetches, this one posts to BattleRecordUrl rather than CupTeamUrl.
        WWW www = new WWW(Singleton<SdkInterface>.Instance().Data.BattleRecordUrl, form);

        yield return www;

        while (!www.isDone)
        {
            if (Time.time - time > 1f)
                yield break;

            yield return null;
        }

        Debug.Log(www.text);

        // Expects an array of objects with "playerid" and a space-separated "csvids" string.
        ArrayList data = MiniJSON.jsonDecode(www.text) as ArrayList;

        if (data != null)
        {
            Dictionary<int, Member> members = m_kSeasons.team.members;

            for (int i = 0; i < data.Count; ++i )
            {
                Hashtable cell = data[i] as Hashtable;

                if (cell == null)
                {
                    continue;
                }
                int pid = System.Convert.ToInt32(cell["playerid"]);
                string strcsvids = cell["csvids"].ToString().Trim();
                // The trimmed string is split on spaces. Empty parts from an empty or
                // double-spaced list are dropped before conversion.
                string[] csvids = strcsvids.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
                if (members.ContainsKey(pid))
                {
                    // The player's list is replaced as a whole rather than merged with the old
                    // entries.
                    members[pid].csvid.Clear();
                    foreach(string s in csvids)
                        members[pid].csvid.Add(System.Convert.ToInt32(s));
                }
            }
        }
        // Increments even when the reply does not decode; only a timeout skips it.
        ++m_DataVersion[DataVersion.Member];
    }

    IEnumerator _getWinnerInfo()
    {
        if (m_nGroupID == -1 || m_nSeasonid == -1)
        {
            yield break;
        }

        float time = Time.time;

        WWWForm form = new WWWForm();

        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Method), CSVUtility.GetPhpMethodName(EUrlMethodType.EUMT_GETWINNERINFO));
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Groupid), m_nGroupID);
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Seasonid), m_nSeasonid);

        WWW www = new WWW(Singleton<SdkInterface>.Instance().Data.CupTeamUrl, form);

        yield return www;

        while (!www.isDone)
        {
            if (Time.time - time > 1f)
                yield break;

            yield return null;
        }

        Hashtable data = MiniJSON.jsonDecode(www.text) as Hashtable;

        // Both parts are optional, and a missing one leaves that part of the cache untouched.
        ArrayList mask = data != null ? data["mask"] as ArrayList : null;

        ArrayList list = data != null ? data["list"] as ArrayList : null;

        if (mask != null)
        {
            for (int round = 0; round < mask.Count && round < MaxRound; ++round)
            {           
                int tmp = System.Convert.ToInt32(mask[round]);

                Winner win = m_kSeasons.rounds[round].win;
                win.round = round;

                // A nonzero mask sets every team's flag from its bit. A zero mask for a later
                // round copies the previous round's flags, and a zero mask for round 0 leaves the
                // flags as they were.
                if(tmp != 0)
                {
                    for (int teamid = 0; teamid < MaxTeamID; ++teamid)
                    {
                        if ((1 << teamid & tmp) != 0)
                        {
                            win.winteam[teamid] = true;
                        }
                        else
                            win.winteam[teamid] = false;
                    }
                }
                else if (round > 0)
                {
                    // Example: masks [65535, 0] mark all 16 teams alive in round 0, and round 1
                    // copies that.
                    m_kSeasons.rounds[round - 1].win.winteam.CopyTo(win.winteam ,0);
                }

            }

        }

        if (list != null)
        {
            for (int round = 0; round < list.Count && round < MaxRound; ++round)
            {
                ArrayList tmpPair = list[round] as ArrayList;
                
                if (tmpPair != null)
                {
                    PairInfo pairinfo = m_kSeasons.rounds[round].pair;

                    pairinfo.teamids.Clear();

                    // Each round's list is flat pairs of team ids. Example: [1, 2, 3, 4] maps 1 to
                    // 2 and 3 to 4; an odd last id is ignored, and a repeated first id keeps its
                    // first partner.
                    for (int count = 0; count + 1 < tmpPair.Count; count += 2)
                    {
                        int t1 = System.Convert.ToInt32(tmpPair[count]);
                        int t2 = System.Convert.ToInt32(tmpPair[count + 1]);
                        if (!pairinfo.teamids.ContainsKey(t1))
                        {
                            pairinfo.teamids.Add(t1, t2);
                        }
                    }
                }
            }
        }
        // Increments whenever a reply arrives in time, whether or not it decoded.
        ++m_DataVersion[DataVersion.Winner];
    }

    /// <summary>
    /// Replaces one round's challenge counters with the server's rows.
    /// </summary>
    IEnumerator _getChallengeInfo(int round)
    {
        if (m_nGroupID == -1 || round < 0 || round > MaxRound - 1 || m_nSeasonid == -1)
        {
            yield break;
        }

        float time = Time.time;

        WWWForm form = new WWWForm();

        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Method), CSVUtility.GetPhpMethodName(EUrlMethodType.EUMT_GETCHALLTIMES));
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Groupid), m_nGroupID);
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Seasonid), m_nSeasonid);
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Roundid), round);

        WWW www = new WWW(Singleton<SdkInterface>.Instance().Data.CupTeamUrl, form);

        yield return www;

        while (!www.isDone)
        {
            if (Time.time - time > 1f)
                yield break;

            yield return null;
        }

        ArrayList list = MiniJSON.jsonDecode(www.text) as ArrayList;

        if (list != null)
        {
            ChallengeInfo info = m_kSeasons.rounds[round].challenge;

            // Clears the whole map, including the empty entries seeded by _getTeamInfo, but only
            // when the reply decoded as an array.
            info.member.Clear();

            for (int i = 0; i < list.Count; ++i)
            {
                ArrayList tmplist = list[i] as ArrayList;

                // A row is [playerid, attack, defence, lose, nextCanAttackTime, attacked ids...];
                // rows with five entries or fewer are skipped.
                if(tmplist != null && tmplist.Count > 4)
                {
                    int playerid = System.Convert.ToInt32(tmplist[0]);
                    int attack = System.Convert.ToInt32(tmplist[1]);
                    int defence = System.Convert.ToInt32(tmplist[2]);
                    int lose = System.Convert.ToInt32(tmplist[3]);
                    uint canAttackTime = System.Convert.ToUInt32(tmplist[4]);
                    
                    Challenge ch = null;
                    if(info.member.ContainsKey(playerid))
                    {
                        ch = info.member[playerid];
                    }
                    else
                    {
                        ch = new Challenge();

                        info.member.Add(playerid, ch);
                    }

                    ch.playerid = playerid;
                    ch.attack = attack;
                    ch.defence = defence;
                    ch.lose = lose;
                    ch.nextCanAttackTime = canAttackTime;
                    // The attack history is rebuilt from the row, so a repeated row for a player
                    // overwrites the earlier one.
                    ch.attackhis.Clear();
                    for (int j = 5; j < tmplist.Count;++j )
                    {
                        ch.attackhis.Add(System.Convert.ToInt32(tmplist[j]));
                    }
                }
            }
        }
        ++m_DataVersion[DataVersion.Challenge];
    }

    /// <summary>
    /// Fills the single record slot, so fetching another team or round replaces what GetRecord
    /// returned before.
    /// </summary>
    IEnumerator _getRecordsInfo(int round, int fromteam, int toteam)
    {
        if (m_nGroupID == -1 || round < 0 || round > MaxRound - 1 || m_nSeasonid == -1)
        {
            yield break;
        }

        float time = Time.time;

        WWWForm form = new WWWForm();

        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Method), CSVUtility.GetPhpMethodName(EUrlMethodType.EUMT_GETBRECORDS));
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Groupid), m_nGroupID);
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Seasonid), m_nSeasonid);
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_FromTeamid), fromteam);
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_ToTeamid), toteam);
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Roundid), round);


        WWW www = new WWW(Singleton<SdkInterface>.Instance().Data.CupTeamUrl, form);

        yield return www;

        while (!www.isDone)
        {
            if (Time.time - time > 1f)
                yield break;

            yield return null;
        }

        ArrayList list = MiniJSON.jsonDecode(www.text) as ArrayList;

        if (list != null)
        {
            TeamRecord tr = m_kSeasons.record;

            // Round and fromteam are stored only after a reply decodes, and GetRecord matches on
            // exactly these two values.
            tr.round = round;
            tr.teamid = fromteam;
            tr.records.Clear();

            for (int i = 0; i < list.Count; ++i)
            {
                Hashtable cell = list[i] as Hashtable;

                if (cell == null)
                {
                    continue;
                }

                RecordAbstract ra = new RecordAbstract();
                // Each cell must carry "id", "aname", "ahead", "dname", "dhead" and "win"; names
                // are URL-unescaped.
                ra.battleid = cell["id"].ToString();
                ra.attackname = WWW.UnEscapeURL(cell["aname"].ToString());
                ra.attackavatar = System.Convert.ToInt32(cell["ahead"]);
                ra.defencename = WWW.UnEscapeURL(cell["dname"].ToString());
                ra.defenceavatar = System.Convert.ToInt32(cell["dhead"]);
                ra.win = System.Convert.ToInt32(cell["win"]) != 0 ? true : false;

                tr.records.Add(ra);
            }
        }

        ++m_DataVersion[DataVersion.Records];
    }

        /// <summary>
        /// Stores the notes text for one team as the raw reply text, without decoding it.
        /// </summary>
        IEnumerator _getNotesInfo(int teamid)
    {
        if (m_nGroupID == -1 || teamid < 0 || teamid > MaxTeamID - 1 || m_nSeasonid == -1)
        {
            yield break;
        }

        float time = Time.time;

        WWWForm form = new WWWForm();
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Method), CSVUtility.GetPhpMethodName(EUrlMethodType.EUMT_GETNOTES));
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Groupid), m_nGroupID);
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Seasonid), m_nSeasonid);
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Teamid), teamid);

        WWW www = new WWW(Singleton<SdkInterface>.Instance().Data.CupTeamUrl, form);

        yield return www;

        while (!www.isDone)
        {
            if (Time.time - time > 1f)
                yield break;

            yield return null;
        }

        m_kSeasons.chat = www.text;
        ++m_DataVersion[DataVersion.Notice];
    }

    /// <summary>
    /// Fills own-bet entries for the rounds listed in the reply; rounds not mentioned keep their
    /// earlier values.
    /// </summary>
    IEnumerator _getBetsInfo()
    {
        if (m_nGroupID == -1 || m_nSeasonid == -1)
        {
            yield break;
        }

        float time = Time.time;

        WWWForm form = new WWWForm();
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Method), CSVUtility.GetPhpMethodName(EUrlMethodType.EUMT_GETBETHISTORY));
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Groupid), m_nGroupID);
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Seasonid), m_nSeasonid);
        // Sends the cached server, round and player ids taken from the last team info request.
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Serverid), m_nServerID);
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Roundid), m_nCurRound);
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Playerid), m_nPlayerID);

        WWW www = new WWW(Singleton<SdkInterface>.Instance().Data.CupTeamUrl, form);

        yield return www;

        while (!www.isDone)
        {
            if (Time.time - time > 1f)
                yield break;

            yield return null;
        }
        ArrayList list = MiniJSON.jsonDecode(www.text) as ArrayList;

        if (list != null)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                ArrayList tmp = list[i] as ArrayList;
                // A row is [round, teamid, price, stage, reward, got]; the price comes before the
                // stage, unlike the order of the fields. Shorter rows and rows with rounds outside
                // 0 to 3 are ignored.
                if (tmp != null && tmp.Count > 5)
                {
                    int round = System.Convert.ToInt32(tmp[0]);
                    if (round >= 0 && round < MaxRound)
                    {
                        OwnBet bet = m_kSeasons.rounds[round].ownbet;
                        bet.join = true;
                        bet.round = round;
                        bet.teamid = System.Convert.ToInt32(tmp[1]);
                        bet.price = System.Convert.ToInt32(tmp[2]);
                        bet.stage = System.Convert.ToInt32(tmp[3]);
                        bet.reward = System.Convert.ToInt32(tmp[4]);
                        bet.got = System.Convert.ToInt32(tmp[5]) != 0;
                    }
                }
            }
        }
        ++m_DataVersion[DataVersion.MyBet];
    }

    /// <summary>
    /// Fetches the bet prices of two teams for one round and writes just those two entries.
    /// </summary>
    IEnumerator _getTeamPrice(int round, int teamid1, int teamid2)
    {
        if(m_nGroupID == -1 || round < 0 || round > MaxRound- 1 || m_nSeasonid == -1)
        {
            yield break;
        }

        float time = Time.time;

        WWWForm form = new WWWForm();
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Method), CSVUtility.GetPhpMethodName(EUrlMethodType.EUMT_GETTEAMPRICE));
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Groupid), m_nGroupID);
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Seasonid), m_nSeasonid);
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_FromTeamid), teamid1);
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_ToTeamid), teamid2);
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Roundid), round);
        

        WWW www = new WWW(Singleton<SdkInterface>.Instance().Data.CupTeamUrl, form);

        yield return www;

        while (!www.isDone)
        {
            if (Time.time - time > 1f)
                yield break;

            yield return null;
        }

        Hashtable data = MiniJSON.jsonDecode(www.text) as Hashtable;

        if (data != null)
        {     
            // The reply is keyed by team id as a string, such as "3" for team 3. Convert.ToInt32
            // turns a missing key's null into 0.
            int team1price = System.Convert.ToInt32(data[teamid1.ToString()]);
            int team2price = System.Convert.ToInt32(data[teamid2.ToString()]);
            TeamBetInfo tbet = m_kSeasons.rounds[round].teambet;

            tbet.teamPrice[teamid1] = team1price;
            tbet.teamPrice[teamid2] = team2price;
        }
        ++m_DataVersion[DataVersion.TeamBet];
    }

    
    /// <summary>
    /// Handles the server push sent when the player is attacked. The event needs at least two
    /// string parameters, and they are passed to the notice text in reverse order.
    /// </summary>
    private void OnRecBeAttacked(int iMsgType, MemoryStream kStream)
    {
        GameEvent kEvent = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        if (kEvent.strparam != null && kEvent.strparam.Count >1)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(string.Format(ConstString.UI_WorldCup_ProtectTime02, kEvent.strparam[1], kEvent.strparam[0]));
            MessageHelper.Broadcast(MessageName.MN_CC_WorldCupBeAttacked);
            // Refreshes the challenge counters for the clamped current round; while the round is
            // still -1, _getChallengeInfo rejects the request.
            Singleton<SYSTeamBattleSystem>.Instance().UpdateChallengeInfo(Singleton<SYSTeamBattleSystem>.Instance().GetRound());
        }
    }
}
