/*
 * Fills one row of the kill ranking with a rank badge or number, the player name and two numeric
 * values, all tinted by side. Ranks of 3 or less use a badge texture whose path appends the rank
 * to Badge_1, so rank 2 loads UI/Ranking/Badge_12. Higher ranks show the number.
 */
using UnityEngine;
using System;

public class UIGuildWarPlayerRankItem : MonoBehaviour
{
    public UILabel m_kLabRank;
    public UITexture m_kTexRank;
    public UILabel m_kLabPlayerName;
    public UILabel m_kLabGuildName;
    public UILabel m_kLabKillNum;

    public void SetData(T_PlayerScore data, bool bRedFlag)
    {
        m_kTexRank.gameObject.SetActive(false);
        m_kLabRank.gameObject.SetActive(false);
        int iRank = (int)data.rank;
        if (iRank <= 3)
        {
            m_kTexRank.gameObject.SetActive(true);
            RenderUtility.LoadUITexture(m_kTexRank, "UI/Ranking/Badge_1" + iRank, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        }
        else
        {
            m_kLabRank.gameObject.SetActive(true);
            m_kLabRank.text = Convert.ToString(iRank);
        }
        m_kLabPlayerName.text = data.player_name;
        // The guild-name label holds round_contribution, and the kill label holds round_win.
        m_kLabGuildName.text = Convert.ToString(data.round_contribution);
        m_kLabKillNum.text = Convert.ToString(data.round_win);
        
        // Each text label gets an NGUI colour tag prefix: one colour for the red side's guild and
        // another for everyone else.
        if (bRedFlag)
        {
            m_kLabPlayerName.text = "[f68357]" + m_kLabPlayerName.text;
            m_kLabGuildName.text = "[f68357]" + m_kLabGuildName.text;
            m_kLabKillNum.text = "[f68357]" + m_kLabKillNum.text;
        }
        else
        {
            m_kLabPlayerName.text = "[66c5fc]" + m_kLabPlayerName.text;
            m_kLabGuildName.text = "[66c5fc]" + m_kLabGuildName.text;
            m_kLabKillNum.text = "[66c5fc]" + m_kLabKillNum.text;
        }
        gameObject.SetActive(true);
    }
}
