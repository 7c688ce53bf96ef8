/*
 * Draws one team member's card on the match screen: name, head picture, remaining challenges,
 * three defence flags and a protection countdown. Fill reads the member and that round's challenge
 * from the team battle system and stores the values in read-only properties. SetPosition places
 * the card by side and slot and mirrors the head and flags for side 1. Update runs every frame on
 * m_nAttackTime, showing the countdown and greying the head while that time is ahead of the server
 * clock, and clearing both once it passes.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class UIPVPMemberAbstract : MonoBehaviour
{
    public UILabel m_kName;
    public UILabel m_kAttack;
    public UITexture m_kTexHead;
    public UITexture[] m_kTexFlag;
    public GameObject[] m_kTextCross;

    public GameObject m_kObjHead;
    public List<GameObject> m_kObjFlag = new List<GameObject>();
    public GameObject m_kObjProtect;
    public UILabel m_kLabProtectTime;
    public int m_nTeamID { get; private set; }
    public int m_nPlayerid { get; private set; }
    public int m_nAvatar { get; private set; }
    public int m_nLevel { get; private set; }
    public int m_nZhanli { get; private set; }
    public int m_nRound { get; private set; }
    public int m_nAttack { get; private set; }
    public int m_nDefence { get; private set; }
    public int m_nLose { get; private set; }
    /// <summary>
    /// Server time from which this member can be attacked again; 0 means no protection, and Update
    /// resets it to 0 once it has passed.
    /// </summary>
    public uint m_nAttackTime { get; private set; }

    void Awake()
    {
        m_nAttackTime = 0;
    }

    void Start()
    {

    }

    void Update()
    {
        if (m_nAttackTime != 0)
        {
            // Casting the server time to long makes the subtraction signed, so a time already past
            // gives a negative result instead of wrapping around as uint.
            long lTime = m_nAttackTime - (long)Singleton<UT_TimeSystem>.Instance().GetServerTime();
            // Only a remaining time between zero and the fixed upper bound counts as protection;
            // anything else is treated as expired.
            if (lTime > 0 && lTime < 30758400)
            {
                if (m_kObjProtect != null)
                {
                    m_kObjProtect.gameObject.SetActive(true);
                }
                if (m_kLabProtectTime != null)
                {
                    m_kLabProtectTime.text = UT_TimeSystem.GetFormatTime(m_nAttackTime - Singleton<UT_TimeSystem>.Instance().GetServerTime());
                }
                // The head is dimmed to grey while protected and restored to white in the other
                // branches.
                m_kTexHead.color = new Color(100.0f / 255.0f, 100.0f / 255.0f, 100.0f / 255.0f);
            }
            else
            {
                if (m_kObjProtect != null)
                {
                    m_kObjProtect.gameObject.SetActive(false);
                }
                m_nAttackTime = 0;
                if (m_kLabProtectTime != null)
                {
                    m_kLabProtectTime.text = string.Empty;
                }
                m_kTexHead.color = new Color(1f, 1f, 1f);
            }
        }
        else
        {
            if (m_kObjProtect != null)
            {
                m_kObjProtect.gameObject.SetActive(false);
            }
            if (m_kLabProtectTime != null)
            {
                m_kLabProtectTime.text = string.Empty;
            }
            m_kTexHead.color = new Color(1f, 1f, 1f);
        }
    }

    public void SetPosition(int nSide, int nIndex)
    {
        this.gameObject.transform.localPosition = GetObjPosition(nSide, nIndex);
        // Mirroring needs three flag objects; with fewer, the card is moved but the method returns
        // before activating it.
        if (m_kObjFlag.Count < 3)
        {
            return;
        }
        switch (nSide)
        {
            // Side 0 puts the flags to the left of the head and side 1 to the right, each as a
            // vertical arc of three with the middle flag furthest out.
            case 0:
                if (m_kObjHead != null)
                {
                    m_kObjHead.transform.localPosition = new Vector3(20,0,-1);
                    m_kObjFlag[0].transform.localPosition = new Vector3(-45,60,-1);
                    m_kObjFlag[1].transform.localPosition = new Vector3(-65,17,-1);
                    m_kObjFlag[2].transform.localPosition = new Vector3(-45,-20,-1);
                }
                break;
            case 1:
                if (m_kObjHead != null)
                {
                    m_kObjHead.transform.localPosition = new Vector3(-20,0,-1);
                    m_kObjFlag[0].transform.localPosition = new Vector3(50,60,-1);
                    m_kObjFlag[1].transform.localPosition = new Vector3(65,17,-1);
                    m_kObjFlag[2].transform.localPosition = new Vector3(50,-20,-1);
                }
                break;
        }
        this.gameObject.SetActive(true);
    }

    private Vector3 GetObjPosition(int nSide, int nIndex)
    {
        // Side 0 slots lie on the negative x half and side 1 slots mirror them on the positive
        // half, with slot 1 nearer the centre; side 0 slot 1 gives (-175, 0, -1), and an unknown
        // side or slot leaves the card at the origin.
        Vector3 kPosition = Vector3.zero;
        switch (nSide)
        {
            case 0:
                if (nIndex == 0)
                {
                    kPosition = new Vector3(-360, 100, -1);
                }
                else if (nIndex == 1)
                {
                    kPosition = new Vector3(-175, 0, -1);
                }
                else if (nIndex == 2)
                {
                    kPosition = new Vector3(-360, -125, -1);
                }
                break;
            case 1:
                if (nIndex == 0)
                {
                    kPosition = new Vector3(360, 100, -1);
                }
                else if (nIndex == 1)
                {
                    kPosition = new Vector3(200, 0, -1);
                }
                else if (nIndex == 2)
                {
                    kPosition = new Vector3(360, -125, -1);
                }
                break;
        }
        return kPosition;
    }

    public void Fill(int round, int playerid)
    {
        SYSTeamBattleSystem.Member member = Singleton<SYSTeamBattleSystem>.Instance().GetMemberInfo(playerid);
        // An unknown player leaves every stored value and widget unchanged.
        if (member == null)
        {
            return;
        }

        m_nRound = round;
        m_nPlayerid = playerid;
        m_nTeamID = member.teamid;
        m_nLevel = SYSInfoSystem.Instance().GetZhanliLevel(member.zhanli);
        m_nZhanli = member.zhanli;
        m_nAvatar = member.avatar;

        if (m_kName != null)
        {
            // The local player's own name is shown in yellow, others in white.
            if (member.playerid == (int)PlayerData.Instance().GetPlayerID())
            {
                m_kName.color = Color.yellow;
            }
            else
            {
                m_kName.color = Color.white;
            }
            m_kName.text = member.name;
        }
        // Head pictures are loaded only for avatar ids 0 to 5.
        if (m_kTexHead != null && member.avatar >= 0 && member.avatar < 6)
        {
            RenderUtility.LoadUITexture(m_kTexHead, CSVUtility.GetHeadPath(member.avatar), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, "UITexture/card_list/who");
        }

        SYSTeamBattleSystem.Challenge challenge = Singleton<SYSTeamBattleSystem>.Instance().GetChallenge(round, playerid);
        // Without a challenge entry the card keeps its previous attack counts, flags and
        // protection time.
        if (challenge == null)
        {
            return;
        }

        m_nAttack = challenge.attack;
        m_nDefence = challenge.defence;
        m_nLose = challenge.lose;
        m_nAttackTime = challenge.nextCanAttackTime;
        
        if (m_kAttack != null)
        {
            // Remaining challenges are three minus the attacks used, so 1 attack shows 2.
            m_kAttack.text = ConstString.LeftChallenge + (3 - m_nAttack).ToString();
        }

        if (m_kTexFlag != null && m_kTextCross != null && m_kTextCross.Length == 3 && m_kTexFlag.Length == 3)
        {
            // i carries on through all three loops, so each flag is set once: lost defences are
            // crossed and grey, remaining defences show plain flag 2, and the rest show flag 1.
            // With m_nLose 1 and m_nDefence 2, flag 0 is crossed, flag 1 shows plain flag 2 and
            // flag 2 shows flag 1.
            int i = 0;
            for (; i < m_nLose; i++)
            {
                m_kTextCross[i].SetActive(true);
                RenderUtility.LoadUITexture(m_kTexFlag[i], "UI/CupTeam/WarFlag_2_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                m_kTexFlag[i].color = Color.grey;
            }

            for (; i < m_nDefence; i++)
            {
                m_kTextCross[i].SetActive(false);
                RenderUtility.LoadUITexture(m_kTexFlag[i], "UI/CupTeam/WarFlag_2_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                m_kTexFlag[i].color = Color.white;
            }

            for (; i < 3; i++)
            {
                m_kTextCross[i].SetActive(false);
                RenderUtility.LoadUITexture(m_kTexFlag[i], "UI/CupTeam/WarFlag_1_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                m_kTexFlag[i].color = Color.white;
            }
        }
    }
}
