using System.Collections.Generic;
using UnityEngine;
using sanguoprotocol;

/// <summary>
/// List of the guilds (asked of the server when it opens): rank, name, level, members and power
/// for each. Opened for a player without a guild (SetType(true)) it tells the player to find one;
/// the close button closes it.
/// </summary>
public class UIGuildList : MonoBehaviour
{
    public UIGrid m_kGrid;
    public GameObject m_kItemTemplate;      // "Rank", "Name", "Level", "Members" and "Power" labels
    public UILabel m_kLabNotice;
    public GameObject m_kEmpty;
    public GameObject m_kBtnClose;

    private bool m_bNoGuild = false;
    private SCGuildList m_kShown;
    private List<GameObject> m_kItems = new List<GameObject>();

    void Start()
    {
        if (m_kBtnClose != null)
        {
            UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        }
        if (m_kItemTemplate != null)
        {
            m_kItemTemplate.SetActive(false);
        }
        Singleton<SYSGuild>.Instance().ReqAllGuildList();
    }

    void Update()
    {
        SCGuildList kList = Singleton<SYSGuild>.Instance().GetGuildList();
        if (kList != m_kShown)
        {
            m_kShown = kList;
            RefreshList();
        }
    }

    /// <summary>
    /// bNoGuild: the player has no guild and is looking for one.
    /// </summary>
    public void SetType(bool bNoGuild)
    {
        m_bNoGuild = bNoGuild;
        if (m_kLabNotice != null)
        {
            m_kLabNotice.gameObject.SetActive(bNoGuild);
            m_kLabNotice.text = ConstString.UI_Guild_List;
        }
    }

    public bool IsNoGuild()
    {
        return m_bNoGuild;
    }

    private void RefreshList()
    {
        foreach (GameObject kOld in m_kItems)
        {
            Destroy(kOld);
        }
        m_kItems.Clear();

        List<GuildInfo> kGuilds = (m_kShown != null && m_kShown.guild_infos != null) ? m_kShown.guild_infos : new List<GuildInfo>();
        if (m_kItemTemplate != null && m_kGrid != null)
        {
            foreach (GuildInfo kGuild in kGuilds)
            {
                if (kGuild == null)
                {
                    continue;
                }
                GameObject kItem = NGUITools.AddChild(m_kGrid.gameObject, m_kItemTemplate);
                kItem.SetActive(true);
                UT_UIHelper.SetChildText(kItem, "Rank", kGuild.ranking.ToString());
                UT_UIHelper.SetChildText(kItem, "Name", kGuild.name);
                UT_UIHelper.SetChildText(kItem, "Level", kGuild.level.ToString());
                UT_UIHelper.SetChildText(kItem, "Members", kGuild.mem_count.ToString());
                UT_UIHelper.SetChildText(kItem, "Power", kGuild.total_fighting.ToString());
                m_kItems.Add(kItem);
            }
            m_kGrid.repositionNow = true;
        }
        if (m_kEmpty != null)
        {
            m_kEmpty.SetActive(m_kItems.Count == 0);
        }
    }

    private void OnClose(GameObject kGo)
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Guild_List);
    }
}
