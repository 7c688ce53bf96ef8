/*
 * Fills one row of the guild war pair list for two opposing guilds, and lets the row expand or
 * start watching. UIGuildWarList clones each row from a template and calls SetData. Clicking the
 * row toggles its detail area and asks the parent list to shift the rows below it. The watch
 * button asks the parent to request the battle situation. m_GuildData and m_nMyGuild, both set in
 * SetData, drive the watch label and the watch check.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using sanguoprotocol;

public class UIGuildWarListItem : MonoBehaviour
{
    public UILabel m_kLabNameA;
    public UILabel m_kLabRankA;
    public UILabel m_kLabScoreA;
    public UILabel m_kLabNameB;
    public UILabel m_kLabRankB;
    public UILabel m_kLabScoreB;
	
    public UILabel m_kLabLevelA;
    public UILabel m_kLabZhanliA;
    public UILabel m_kLabMemberA;
	
    public UILabel m_kLabLevelB;
    public UILabel m_kLabZhanliB;
    public UILabel m_kLabMemberB;
	
    /// <summary>
    /// Parent list, used for row shifting and for watch requests.
    /// </summary>
    public UIGuildWarList m_kGuildWarList;

    public GameObject m_kInfo;
    public GameObject m_kBtnWatch;

    public UILabel m_kLabWatch;
    
    public GameObject m_kIcon;

    /// <summary>
    /// One result icon slot per battle. SetData shows as many slots as there are results and hides
    /// the rest.
    /// </summary>
    public List<UITexture> m_kTexRecordListA = new List<UITexture>();
    public List<UITexture> m_kTexRecordListB = new List<UITexture>();
    
    private GuildWarPairNode m_node;
    private int m_nMyGuild;
    
    private int m_nIndex;

    private GuildWarPairNode m_GuildData;

    void Start()
    {
        UIEventListener.Get(m_kBtnWatch).onClick += OnWatchFight;
    }
    
    /// <summary>
    /// Writes both guilds' stats into the labels. Side A's name reads server then guild name, and
    /// side B's reads guild name then server.
    /// </summary>
    public void SetData(GuildWarPairNode data, int nIndex, int nMyGuildID)
    {
        m_node = data;

        m_kLabNameA.text = Singleton<SYSGuildBattleSystem>.Instance().GetServerName(data.guild_info_a.server_id) + " " + data.guild_info_a.guild_name;
        m_kLabRankA.text = data.guild_info_a.rank.ToString();
		m_kLabLevelA.text = data.guild_info_a.level.ToString();
		m_kLabZhanliA.text = data.guild_info_a.total_fighting.ToString();
		m_kLabMemberA.text = data.guild_info_a.mem_count.ToString();
		
        m_kLabNameB.text = data.guild_info_b.guild_name+ " " +  Singleton<SYSGuildBattleSystem>.Instance().GetServerName(data.guild_info_b.server_id);
        m_kLabRankB.text = data.guild_info_b.rank.ToString();
		m_kLabLevelB.text = data.guild_info_b.level.ToString();
		m_kLabZhanliB.text = data.guild_info_b.total_fighting.ToString();
		m_kLabMemberB.text = data.guild_info_b.mem_count.ToString();
		
        // Both scores at zero means no score yet, so both score labels are left blank.
        if (data.battle_score_a == 0 && data.battle_score_b == 0)
        {
            m_kLabScoreA.text = string.Empty;
            m_kLabScoreB.text = string.Empty;
        }
        else
        {
            m_kLabScoreA.text = data.battle_score_a.ToString();
            m_kLabScoreB.text = data.battle_score_b.ToString();
        }
        
        m_GuildData = data;
        m_nIndex = nIndex;
        // Results are drawn only when both result lists exist; otherwise the icons keep their
        // previous state. A result of 0 shows the lose icon and any other value shows the win
        // icon. For example, results [1, 0] with four slots show win and lose, then hide slots 2
        // and 3.
        if (data.rlts_a != null && data.rlts_b != null)
        {
            for (int i = 0; i < m_kTexRecordListA.Count; i++)
            {
                if (i < data.rlts_a.Count)
                {
                    if (data.rlts_a[i] == 0)
                    {
                        RenderUtility.LoadUITexture(m_kTexRecordListA[i], "UI/GuildWar/icon_lose_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                    }
                    else
                    {
                        RenderUtility.LoadUITexture(m_kTexRecordListA[i], "UI/GuildWar/icon_win_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                    }
                    m_kTexRecordListA[i].gameObject.SetActive(true);
                }
                else
                {
                    m_kTexRecordListA[i].gameObject.SetActive(false);
                }
            }
            for (int i = 0; i < m_kTexRecordListB.Count; i++)
            {
                if (i < data.rlts_b.Count)
                {
                    if (data.rlts_b[i] == 0)
                    {
                        RenderUtility.LoadUITexture(m_kTexRecordListB[i], "UI/GuildWar/icon_lose_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                    }
                    else
                    {
                        RenderUtility.LoadUITexture(m_kTexRecordListB[i], "UI/GuildWar/icon_win_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                    }
                    m_kTexRecordListB[i].gameObject.SetActive(true);
                }
                else
                {
                    m_kTexRecordListB[i].gameObject.SetActive(false);
                }
            }
        }
        m_nMyGuild = nMyGuildID;
        // Guild ids are compared after casting to int. If the player's guild is on either side,
        // the button reads as join; otherwise it reads as watch.
        if (m_nMyGuild == (int)m_GuildData.guild_info_a.guild_id || m_nMyGuild == (int)m_GuildData.guild_info_b.guild_id)
        {
            m_kLabWatch.text = ConstString.UI_GuildWar_JoinBattle;
        }
        else
        {
            m_kLabWatch.text = ConstString.UI_GuildWar_WatchBattle;
        }
        // The row is activated last because it is cloned from a hidden template.
        gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Called by NGUI when the row's collider is clicked. Opening notifies the parent, shows the
    /// detail and rotates m_kIcon by 90 degrees; HideInfo reverses each step. The rotation and the
    /// parent's row offsets stay consistent only while opening and closing alternate.
    /// </summary>
    void OnClick()
    {
        if (m_kInfo.activeSelf)
        {
            HideInfo();
        }
        else
        {
            m_kGuildWarList.ShowDetail(m_nIndex, true);
            m_kInfo.SetActive(true);
            m_kIcon.transform.Rotate(new Vector3(0, 0, 90));
        }
    }

    public void HideInfo()
    {
        m_kGuildWarList.ShowDetail(m_nIndex, false);
        m_kIcon.transform.Rotate(new Vector3(0, 0, -90));
        m_kInfo.SetActive(false);
    }

    void OnWatchFight(GameObject kGo)
    {
        // Watching is refused with a notice only when no score exists yet and the player's guild
        // is not in this pair. The player's own pair can always be entered.
        if (m_node.battle_score_a == 0 && m_node.battle_score_b == 0
            && m_nMyGuild != (int)m_GuildData.guild_info_a.guild_id
            && m_nMyGuild != (int)m_GuildData.guild_info_b.guild_id)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_GuildWar_WatchNotStart);
            return;
        }
        // The request uses side A's server and guild id to identify the pair's battle.
        int guildId = (int)m_GuildData.guild_info_a.guild_id;
        int serverId = (int)m_GuildData.guild_info_a.server_id;
        m_kGuildWarList.WatchGame(serverId, guildId);
    }

    /// <summary>
    /// True while the detail area is open; ShowMainList uses it to collapse open rows.
    /// </summary>
    public bool GetHideInfo()
    {
        return m_kInfo.activeSelf;
    }
}
