/*
 * Fills one row of the overall ranking in either guild mode or player mode, and toggles which
 * block of labels is visible. Both modes show ranks of 3 or less as a badge texture named by
 * appending the rank to Badge_1, so rank 1 loads UI/Ranking/Badge_11. Larger ranks show as plain
 * numbers.
 */
using UnityEngine;
using System;

public class UIGuildWarScoreRankItem : MonoBehaviour
{  
    public UITexture m_kIcon;
    public UILabel m_kLabRank;
    public UILabel m_kLabName;
    public UILabel m_kLabWinCount;
    public UILabel m_kLabScore;
    public UILabel m_kLabOpponentScore;
    public UILabel m_kLabPlayerName;
    public UILabel m_kLabPlayerServer;
    public UILabel m_kLabPlayerGuildName;
    public UILabel m_kLabPlayerWinCount;
    public GameObject m_kGuildScoreObj;
    public GameObject m_kMemberScoreObj;

    /// <summary>
    /// Guild mode shows the guild name, win count, own score and opponent score, and hides the
    /// player block.
    /// </summary>
    public void SetGuildData(sanguoprotocol.GuildWarGuildScore data)
    {
        // The badge and the number are both hidden first, so a reused row never shows both.
        m_kIcon.gameObject.SetActive(false);
        m_kLabRank.gameObject.SetActive(false);
        int iRank = (int)data.rank;
        if (iRank <= 3)
        {
            m_kIcon.gameObject.SetActive(true);
            RenderUtility.LoadUITexture(m_kIcon, "UI/Ranking/Badge_1" + iRank, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        }
        else
        {
            m_kLabRank.gameObject.SetActive(true);
            m_kLabRank.text = Convert.ToString(iRank);
        }
        m_kLabName.text = data.guild_name;
        m_kLabWinCount.text = Convert.ToString(data.win_count);
        m_kLabScore.text = Convert.ToString(data.self_score);
        m_kLabOpponentScore.text = Convert.ToString(data.opponent_score);
        m_kMemberScoreObj.SetActive(false);
        m_kGuildScoreObj.SetActive(true);
        gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Player mode shows the player name, the server name from SYSGuildBattleSystem, the guild name
    /// and total wins, and hides the guild block.
    /// </summary>
    public void SetMemberData(sanguoprotocol.GuildWarPlayerScore data)
    {
        m_kIcon.gameObject.SetActive(false);
        m_kLabRank.gameObject.SetActive(false);
        int iRank = (int)data.rank;
        if (iRank <= 3)
        {
            m_kIcon.gameObject.SetActive(true);
            RenderUtility.LoadUITexture(m_kIcon, "UI/Ranking/Badge_1" + iRank, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        }
        else
        {
            m_kLabRank.gameObject.SetActive(true);
            m_kLabRank.text = Convert.ToString(iRank);
        }
        m_kLabPlayerName.text = data.player_name;
        m_kLabPlayerServer.text = Singleton<SYSGuildBattleSystem>.Instance().GetServerName(data.server_id);
        m_kLabPlayerGuildName.text = data.guild_name;
        m_kLabPlayerWinCount.text = Convert.ToString(data.total_win);
        m_kMemberScoreObj.SetActive(true);
        m_kGuildScoreObj.SetActive(false);
        // The row is activated here because ShowRank hides all rows before refilling them.
        gameObject.SetActive(true);
    }
}
