/*
 * Shows a detail panel for one team member: name, combat-power title and value, head picture and
 * warrior portraits, plus buttons to set up one's own formation or to challenge an opposing
 * member. Fill builds the view from the team battle system for a player id and a round, and Update
 * refills it whenever the member data version changes. The buttons appear only for the current
 * round, and the fight button sends a challenge request once the target's protection time has
 * passed.
 */
using System.Collections.Generic;

using UnityEngine;

public class UIPVPMemberInfo : MonoBehaviour
{
    public UILabel m_kName;
    public UILabel m_kLevel;
    public UILabel m_kZhanli;
    public UITexture m_kHead;
    public GameObject m_kFight;

    public GameObject m_kDisable;
    public GameObject m_kEnabel;

    public GameObject m_kConfig;

    public GameObject[] m_kWarriors;

    private UIPVPMemberAbstract m_MemberAbstrat;

    public int m_nRound { get; private set; }

    public int m_nTeamID { get; private set; }

    public int m_nPlayerID { get; private set; }

    /// <summary>
    /// Member data version last drawn; Update compares it every frame.
    /// </summary>
    private int m_nVersion = -1;

    private List<UIPortraitById> m_kPortraits = new List<UIPortraitById>();

    void Awake()
    {
        m_nVersion = GetDataVersion();
    }

    void Start()
    {
        UIEventListener.Get(m_kFight).onClick += OnFightClick;
        UIEventListener.Get(m_kConfig).onClick += OnConfigClick;
    }

    void Update()
    {
        if (m_nVersion != GetDataVersion())
        {
            m_nVersion = GetDataVersion();
            Refresh();
        }
    }

    void Refresh()
    {
        Fill(m_nPlayerID, m_nRound);
    }

    void OnFightClick(GameObject go)
    {
        SYSTeamBattleSystem.Challenge challenge = Singleton<SYSTeamBattleSystem>.Instance().GetChallenge(m_nRound, m_nPlayerID);
        if (challenge == null)
        {
            return;
        }
        uint time = challenge.nextCanAttackTime;
        // The challenge is sent only when the server time is strictly past nextCanAttackTime;
        // otherwise the protection notice is shown.
        if ((uint)Singleton<UT_TimeSystem>.Instance().GetServerTime() > time)
        {
            sanguoprotocol.GameEvent kEvent = new sanguoprotocol.GameEvent();
            kEvent.eventtype = 160;
            kEvent.intparam = new List<int>();
            kEvent.intparam.Add(m_nPlayerID);
            Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_CUP_TEAM_CHALL);
        }
        else
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_WorldCup_ProtectTime01);
        }
    }

    void OnConfigClick(GameObject go)
    {
        Singleton<UIManager>.Instance().ShowBuzhenSkillConfig(EBattleType.EBT_CupTeam);
    }

    int GetDataVersion()
    {
        return Singleton<SYSTeamBattleSystem>.Instance().GetDataVersion(SYSTeamBattleSystem.DataVersion.Member);
    }

    /// <summary>
    /// Takes the player id first and the round second, the reverse of the round-first order used by
    /// UIPVPMemberAbstract.Fill.
    /// </summary>
    public void Fill(int pid, int round)
    {
        m_nPlayerID = pid;
        m_nRound = round;
        SYSTeamBattleSystem.Challenge challenge = Singleton<SYSTeamBattleSystem>.Instance().GetChallenge(round, pid);
        m_nTeamID = Singleton<SYSTeamBattleSystem>.Instance().GetTeamByPID(pid);

        SYSTeamBattleSystem.Member member = Singleton<SYSTeamBattleSystem>.Instance().GetMemberInfo(m_nPlayerID);
        m_kName.text = member.name;
        m_kZhanli.text = ConstString.CharInfContent15 + member.zhanli.ToString();
        string strZhanliLevel = string.Empty;
        CSVZhanliLevel.Item kLevelItem = CSVZhanliLevel.Instance().GetItem(SYSInfoSystem.Instance().GetZhanliLevel(member.zhanli));
        if (kLevelItem != null)
        {
            strZhanliLevel = kLevelItem.strTitle;
        }
        m_kLevel.text = ConstString.UI_Arena_Adv_BattalLevel_Title + strZhanliLevel;
        // Both buttons start hidden and are shown only by the current-round checks at the end.
        m_kFight.SetActive(false);
        m_kConfig.SetActive(false);

        if (m_kHead != null)
        {
            RenderUtility.LoadUITexture(m_kHead, CSVUtility.GetHeadPath(member.avatar), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, "UITexture/card_list/who");
        }
        List<int> cardlist = Singleton<SYSTeamBattleSystem>.Instance().GetMemberWarriors(member.playerid);
        if (cardlist != null)
        {
            // Portraits are created once, one per warrior slot, and reused on later fills.
            if (m_kPortraits.Count == 0)
            {
                for (int i = 0; i < m_kWarriors.Length; i++)
                {
                    UIPortraitById kPortrait = UICardFactory.GetUIPortraitById();
                    m_kPortraits.Add(kPortrait);
                    UIManager.AddChild(m_kWarriors[i], kPortrait.gameObject);
                }
            }

            // All portraits are hidden, then the first slots are filled up to the shorter of the
            // slot count and the card list, so 5 slots with 3 cards show 3.
            foreach (UIPortraitById kPortrait in m_kPortraits)
            {
                kPortrait.gameObject.SetActive(false);
            }

            for (int i = 0; i < m_kWarriors.Length && i < cardlist.Count; i++)
            {
                m_kPortraits[i].SetId(cardlist[i]);
                m_kPortraits[i].gameObject.SetActive(true);
            }
        }

        // Past rounds are view-only, so no button is shown for them.
        if (m_nRound != Singleton<SYSTeamBattleSystem>.Instance().GetRound())
        {
            return;
        }

        int nPid = (int)PlayerData.Instance().GetPlayerID();
        int nRelation = Singleton<SYSTeamBattleSystem>.Instance().GetTeamAndMemberRelation(m_nTeamID, nPid);

        // The player's own card shows the config button when formation setup is allowed; otherwise
        // a member whose team relation to the local player is 2 gets the fight button while
        // fighting is allowed, with its collider and enabled look depending on whether this
        // round's fight already happened.
        if (nPid == m_nPlayerID && Singleton<SYSTeamBattleSystem>.Instance().CanBuzhen())
        {
            m_kConfig.SetActive(true);
        }
        else if (nRelation == 2 && Singleton<SYSTeamBattleSystem>.Instance().CanFight())
        {
            m_kFight.SetActive(true);
            if (!Singleton<SYSTeamBattleSystem>.Instance().HaveFight(m_nRound, m_nPlayerID))
            {
                m_kFight.GetComponent<Collider>().enabled = true;
                m_kEnabel.SetActive(true);
                m_kDisable.SetActive(false);
            }
            else
            {
                m_kFight.GetComponent<Collider>().enabled = false;
                m_kDisable.SetActive(true);
                m_kEnabel.SetActive(false);
            }
        }
    }
}
