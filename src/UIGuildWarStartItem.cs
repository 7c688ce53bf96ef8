/*
 * Fills one guild's card in a matchup: name, server, rank, level and total power labels, plus
 * background and city textures for its camp. The win argument picks the textures: 1, or anything
 * other than 0 (including the default -1 for an undecided fight), gives the camp's red or blue
 * set, while 0 gives the dark loser set, whose city texture still differs between red and blue.
 */
using UnityEngine;

public class UIGuildWarStartItem : MonoBehaviour
{
	public enum ECamp
	{
		EC_Red,
		EC_Blue,
	}

	public UILabel m_kLabName;
	public UILabel m_kLabServer;
	public UILabel m_kLabRank;
	public UILabel m_kLabLevel;
	public UILabel m_kLabZhanli;
	public UITexture m_kTexBg;
	public UITexture m_kTexCity;
	/// <summary>
	/// Picks the red or blue texture set; no code here sets it.
	/// </summary>
	public ECamp m_eType;

	/// <summary>
	/// win is -1 when no result exists yet, which falls to the final branch and looks the same as a
	/// win.
	/// </summary>
	public void SetData(sanguoprotocol.GuildWarGuildSimpleInfo node, int win = -1)
	{
		m_kLabName.text = node.guild_name;
		// [fedc6f] and [-] are NGUI colour tags that tint only the caption before the value.
		m_kLabServer.text = "[fedc6f]" + ConstString.UI_GuildWar_Server + "[-]" + Singleton<SYSGuildBattleSystem>.Instance().GetServerName(node.server_id);
		m_kLabRank.text = "[fedc6f]" + ConstString.UI_GuildWar_Rank + "[-]" + node.rank.ToString();
		m_kLabLevel.text = "[fedc6f]" + ConstString.UI_GuildWar_Level + "[-]" + node.level;
		m_kLabZhanli.text = "[fedc6f]" + ConstString.YellowBattleTotalZhanli + "[-]" + node.total_fighting;

		if (win == 1)
		{
			if (m_eType == ECamp.EC_Red)
			{
				RenderUtility.LoadUITexture(m_kTexBg, "UI/GuildWar/bg_red_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
				RenderUtility.LoadUITexture(m_kTexCity, "UI/GuildWar/bg_redguild_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
			}
			else
			{
				RenderUtility.LoadUITexture(m_kTexBg, "UI/GuildWar/bg_blue_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
				RenderUtility.LoadUITexture(m_kTexCity, "UI/GuildWar/bg_blueguild_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
			}
		}
		else if (win == 0)
		{
			if (m_eType == ECamp.EC_Red)
			{
				RenderUtility.LoadUITexture(m_kTexBg, "UI/GuildWar/bg_black02_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
				RenderUtility.LoadUITexture(m_kTexCity, "UI/GuildWar/bg_blackguild02_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
			}
			else
			{
				RenderUtility.LoadUITexture(m_kTexBg, "UI/GuildWar/bg_black02_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
				RenderUtility.LoadUITexture(m_kTexCity, "UI/GuildWar/bg_blackguild_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
			}
		}
		else
		{
			if (m_eType == ECamp.EC_Red)
			{
				RenderUtility.LoadUITexture(m_kTexBg, "UI/GuildWar/bg_red_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
				RenderUtility.LoadUITexture(m_kTexCity, "UI/GuildWar/bg_redguild_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
			}
			else
			{
				RenderUtility.LoadUITexture(m_kTexBg, "UI/GuildWar/bg_blue_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
				RenderUtility.LoadUITexture(m_kTexCity, "UI/GuildWar/bg_blueguild_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
			}
		}
	}
}
