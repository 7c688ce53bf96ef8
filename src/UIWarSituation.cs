/*
 * Shows one round of a two-team match: team names, crest textures, goal digits, three member slots
 * per side and the current stage, with a records panel, a member detail panel and a rules button.
 * Fill stores the two team ids and the round, then repaints everything from SYSTeamBattleSystem.
 * Refresh repaints with the stored values. It runs when the challenge data version changes, which
 * Update polls, and when the been-attacked message arrives. The member slots are cloned once, by
 * InitList on the first Fill. The button handlers act on release, opening or closing the side
 * panels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using sanguoprotocol;
using ProtoBuf;


public class UIWarSituation : MonoBehaviour
{
    public GameObject m_kAnchor;

    public GameObject m_kPanelRecord;
    public GameObject m_kBtnRecord;
    public GameObject m_kGrid;
    public GameObject m_kItem;
    public UILabel m_kStageProm;

    public GameObject m_kPanelMember;
    public UIPVPMemberAbstract m_kTeamMemberItem;

    public UILabel m_kTeamName1;
    public UILabel m_kTeamName2;
    public UISprite m_kGoals1;
    public UISprite m_kGoals2;
    public UITexture m_kHead1;
    public UITexture m_kHead2;
    public UIPVPMemberInfo m_kMemberDetail;
    public GameObject m_kDetailClose;
    public UIPVPRecords m_kRecords;
    public GameObject m_kRecordClose;
    public GameObject m_kRule;
    
    /// <summary>
    /// Set once both member lists are built, so later Fill calls skip InitList's cloning.
    /// </summary>
    private bool m_bInit;
    private List<UIPVPMemberAbstract> m_kListTeamMember1 = new List<UIPVPMemberAbstract>();
    private List<UIPVPMemberAbstract> m_kListTeamMember2 = new List<UIPVPMemberAbstract>();
    /// <summary>
    /// Team ids and round from the last Fill; they stay -1 until Fill is called, and Refresh reuses
    /// them.
    /// </summary>
    private int m_nTeamid1 = -1;
    private int m_nTeamid2 = -1;
    private int m_nRound = -1;
    /// <summary>
    /// Last seen challenge data version; Update compares the current version against it to trigger
    /// a Refresh.
    /// </summary>
    private int m_nVersion = -1;


    /// <summary>
    /// Removes the listener added in Awake so the message no longer reaches this destroyed object.
    /// </summary>
    void OnDestroy()
    {
        MessageHelper.RemoveListener(MessageName.MN_CC_WorldCupBeAttacked, Refresh);
    }

    private void Awake()
    {
        // Takes the current version first so the first Update does not refresh before any Fill.
        this.m_nVersion  = this.GetDataVersion();
        Singleton<UIManager>.Instance().AddTitleToPanel(m_kAnchor, 0);


        UIEventListener.Get(m_kRecordClose).onPress += this.OnRecordClose;
        UIEventListener.Get(m_kBtnRecord).onPress += this.OnPressRecord;
        UIEventListener.Get(m_kRule).onPress += this.OnPressRule;
        UIEventListener.Get(m_kDetailClose).onPress += this.OnMemberDetailClose;

        MessageHelper.AddListener(MessageName.MN_CC_WorldCupBeAttacked, Refresh);
    }

    void Start()
    {
        // Only slots already in the lists get the tap handler here, so heads respond to taps only
        // if Fill ran before Start.
        foreach (UIPVPMemberAbstract memberUI in m_kListTeamMember1)
        {
            UIEventListener.Get(memberUI.gameObject).onPress += this.OnPressMemberHead;
        }
        foreach (UIPVPMemberAbstract memberUI in m_kListTeamMember2)
        {
            UIEventListener.Get(memberUI.gameObject).onPress += this.OnPressMemberHead;
        }
        m_kGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    void InitList()
    {
        if (m_bInit) return;
        m_kTeamMemberItem.gameObject.SetActive(false);
        // Each team gets three slots cloned from the hidden template, positioned by side (0 or 1)
        // and index 0 to 2.
        if (m_kListTeamMember1 == null || m_kListTeamMember1.Count < 1)
        {
            for (int i = 0; i < 3; i++)
            {
                GameObject go = NGUITools.AddChild(m_kPanelMember, m_kTeamMemberItem.gameObject);
                if (go == null)
                {
                    // A failed clone returns without setting m_bInit, so the next Fill tries
                    // again; the Count checks keep a list that is already filled from being filled
                    // twice.
                    return;
                }

                UIPVPMemberAbstract memberUI = go.GetComponent<UIPVPMemberAbstract>();
                if (memberUI == null)
                {
                    return;
                }
                m_kListTeamMember1.Add(memberUI);
                memberUI.SetPosition(0, i);
            }
        }

        if (m_kListTeamMember2 == null || m_kListTeamMember2.Count < 1)
        {
            for (int i = 0; i < 3; ++i)
            {
                GameObject go = NGUITools.AddChild(m_kPanelMember, m_kTeamMemberItem.gameObject);
                if (go == null)
                {
                    return;
                }

                UIPVPMemberAbstract memberUI = go.GetComponent<UIPVPMemberAbstract>();
                if (memberUI == null)
                {
                    return;
                }
                m_kListTeamMember2.Add(memberUI);
                memberUI.SetPosition(1, i);
            }
        }

        m_bInit = true;
    }

    private void Update()
    {
        // Polls the version every frame and repaints only when it has changed.
        if (m_nVersion != this.GetDataVersion())
        {
            m_nVersion = this.GetDataVersion();
            this.Refresh();
        }
    }

    void Refresh()
    {
        this.Fill(m_nTeamid1, m_nTeamid2, m_nRound);
    }

    void OnTitleReturn()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_WarSituation);
    }

    /// <summary>
    /// Closes the innermost open layer first: the records panel, then the member detail, and only
    /// then the whole screen.
    /// </summary>
    void OnReturn()
    {
        if (m_kPanelRecord.activeSelf)
        {
            m_kPanelRecord.SetActive(false);
        }
        else if (m_kMemberDetail.gameObject.activeSelf)
        {
            m_kMemberDetail.gameObject.SetActive(false);
        }
        else 
        {
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_WarSituation);
        }
    }

    void OnMemberDetailClose(GameObject go, bool bPress)
    {
        if (!bPress)
        {
            m_kMemberDetail.gameObject.SetActive(false);
        }
    }
    void OnRecordClose(GameObject go, bool bPress)
    {
        if (!bPress) 
        {
            m_kPanelRecord.SetActive(false);
        }
    }

    void OnPressRecord(GameObject go, bool bPress)
    {
        if (!bPress)
        {
            m_kPanelRecord.SetActive(true);
            // Shows the stored records first, then asks the battle system to update the records
            // for the same round and teams.
            m_kRecords.Fill(m_nRound, m_nTeamid1, m_nTeamid2);

            Singleton<SYSTeamBattleSystem>.Instance().UpdateRecordsInfo(m_nRound, m_nTeamid1, m_nTeamid2);
        }
    }

    void OnPressRule(GameObject go, bool bPress)
    {
        if(!bPress)
        {
            Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 47);
        }
    }

    void OnPressMemberHead(GameObject go, bool bPress)
    {
        if (!bPress)
        {
            UIPVPMemberAbstract memberUI = go.GetComponent<UIPVPMemberAbstract>();

            //选手查看自己禁止点击对方小人;
            int pid = (int)PlayerData.Instance().GetPlayerID();
            int teamid = Singleton<SYSTeamBattleSystem>.Instance().GetTeamByPID(pid);
            int relation = Singleton<SYSTeamBattleSystem>.Instance().GetTeamAndMemberRelation(teamid, pid);

            // A relation of 1 lets the viewer open any slot's detail. Otherwise only members whose
            // attack time is 0 can be opened, and any other tap gives the
            // ConstString.UI_WorldCup_ProtectTime01 notice.
            if(relation == 1)
            {
                m_kMemberDetail.Fill(memberUI.m_nPlayerid, memberUI.m_nRound);
                m_kMemberDetail.gameObject.SetActive(true);
            }
            else if (memberUI != null && memberUI.m_nAttackTime == 0)
            {
                m_kMemberDetail.Fill(memberUI.m_nPlayerid, memberUI.m_nRound);
                m_kMemberDetail.gameObject.SetActive(true);
            }
            else
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_WorldCup_ProtectTime01);
            }
        }
    }

    private int GetDataVersion()
    {
        return Singleton<SYSTeamBattleSystem>.Instance().GetDataVersion(SYSTeamBattleSystem.DataVersion.Challenge);
    }

    private string GetStage(SYSTeamBattleSystem.Stage stage)
    {
        // Maps the battle stage to its label text; any other stage leaves the label empty.
        switch(stage)
        {
            case SYSTeamBattleSystem.Stage.Fight:
                return ConstString.Challenging;
            case SYSTeamBattleSystem.Stage.Guess:
                return ConstString.Guessing;
            case SYSTeamBattleSystem.Stage.Wait:
                return ConstString.Resting;
            default:
                return string.Empty;
        }
    }

    public void Fill(int teamid1, int teamid2, int round)
    {
        InitList();
        m_kStageProm.text = GetStage(Singleton<SYSTeamBattleSystem>.Instance().GetStage());

        m_nTeamid1 = teamid1;
        m_nTeamid2 = teamid2;
        m_nRound = round;

        m_kTeamName1.text = Singleton<SYSTeamBattleSystem>.Instance().GetTeamName(teamid1);
        m_kTeamName2.text = Singleton<SYSTeamBattleSystem>.Instance().GetTeamName(teamid2);

        // Crest paths use the team id plus one: team 0 loads UI/CupTeam/CupTeam1_Tex.
        string headPath1 = "UI/CupTeam/CupTeam" + (teamid1 + 1).ToString() + "_Tex";
        string headPath2 = "UI/CupTeam/CupTeam" + (teamid2 + 1).ToString() + "_Tex";

        RenderUtility.LoadUITexture(m_kHead1, headPath1, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        RenderUtility.LoadUITexture(m_kHead2, headPath2, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);

        string path = "UNum";

        // Goal sprites are named UNum followed by the goal value, for example UNum2 for two goals;
        // MakePixelPerfect resizes each widget to its sprite.
        m_kGoals1.spriteName = path + Singleton<SYSTeamBattleSystem>.Instance().GetTeamGoal(teamid1, round);
        m_kGoals1.MakePixelPerfect();

        m_kGoals2.spriteName = path + Singleton<SYSTeamBattleSystem>.Instance().GetTeamGoal(teamid2, round);
        m_kGoals2.MakePixelPerfect();

        System.Collections.Generic.List<int> team1 = Singleton<SYSTeamBattleSystem>.Instance().GetTeamMembers(teamid1);
        if (team1 != null)
        {
            // Filling stops at the shorter of the member list and the three slots; slots beyond a
            // short team keep what they showed before.
            for (int i = 0; i < team1.Count && i < m_kListTeamMember1.Count; ++i)
            {
                m_kListTeamMember1[i].Fill(round, team1[i]);
            }
        }

        System.Collections.Generic.List<int> team2 = Singleton<SYSTeamBattleSystem>.Instance().GetTeamMembers(teamid2);
        if (team2 != null)
        {
            for (int i = 0; i < team2.Count && i < m_kListTeamMember2.Count; ++i)
            {
                m_kListTeamMember2[i].Fill(round, team2[i]);
            }
        }

        // All member ids of both teams, in team order, go to one UpdateMemberInfo call; a null
        // team adds nothing.
        List<int> members = new List<int>();
        if (team1 != null) members.AddRange(team1);
        if (team2 != null) members.AddRange(team2);
        Singleton<SYSTeamBattleSystem>.Instance().UpdateMemberInfo(members);
    }
}
