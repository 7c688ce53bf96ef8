/*
 * Runs a guild war matchup panel. SetData stores the server's pair info and takes the current
 * round as both the viewed round and the highest round that can be viewed, then RefreshUI fills
 * both guild cards, the round and state textures and the enter-battle button from the first pair
 * of the viewed round. Update redraws the countdown to the stage end every frame until that round
 * has a result. The arrow buttons step the viewed round between 1 and that maximum, and Invoke
 * delays several steps so that animations play before the UI refreshes or the battle request goes
 * out.
 */
using UnityEngine;

public class UIGuildWarStart : MonoBehaviour
{
	/// <summary>
	/// stage_idx from the server is cast straight to this enum, so because ES_Ready is 1, a
	/// stage_idx of 2 reads as ES_Fight; the chosen value also picks the state texture.
	/// </summary>
	private enum EState
	{
		ES_Ready = 1,
		ES_Fight,
		ES_End,
	}

	public GameObject m_kBtnLeft;
	public GameObject m_kBtnRight;
	public UIGuildWarPlayerRank m_kPanelRank;
	public UITexture m_kTexRound;
	public UITexture m_kTexState;
	public UILabel m_kFightTime;
	public UILabel m_kRoundTime;
	public GameObject m_kBtnEnterBattle;
	public GameObject m_kBtnBack;
	public GameObject m_kBtnRank;
	public GameObject m_kBtnClose;
	public UIGuildWarStartItem m_kItemRed;
	public UIGuildWarStartItem m_kItemBlue;
	public UIGuildWarList m_kPanelList;
	public Animation m_kAniObj;
	public GameObject m_kFxFire;

	/// <summary>
	/// pairs[round - 1] holds a round's matchups, and only its first pair, pairs[0], is ever shown
	/// or used.
	/// </summary>
	private sanguoprotocol.SCGuildWarPairInfo m_GuildWarPairNode;
	private int m_nMyGuildId;
	/// <summary>
	/// Stage end time on the server clock; 0 clears the countdown.
	/// </summary>
	private uint m_nEndTime;
	/// <summary>
	/// Round currently viewed, kept within 1..m_nMaxRoundNum by the arrow handlers.
	/// </summary>
	private int m_nRoundNum;
	private int m_nMaxRoundNum;
	/// <summary>
	/// True once the viewed round has a result, which blanks the countdown.
	/// </summary>
	private bool m_bFightEnd;

	/// <summary>
	/// Names of the first four clips on m_kAniObj, filled in Start; indexes 0 and 2 play on a round
	/// change and index 3 on entering battle.
	/// </summary>
	private string[] m_kArrAni = new string[4];
	/// <summary>
	/// Makes the opening sound play once per opening; OnDisable sets it back.
	/// </summary>
	private bool m_bFirstOpen = true;

	void Start()
	{
		UIEventListener.Get(m_kBtnEnterBattle).onClick += OnEnterBattle;
		UIEventListener.Get(m_kBtnBack).onClick += OnShowGuildList;
		UIEventListener.Get(m_kBtnRank).onClick += OnShowRank;
		UIEventListener.Get(m_kBtnLeft).onClick += OnChangeRound;
		UIEventListener.Get(m_kBtnRight).onClick += OnChangeRound;
		UIEventListener.Get(m_kBtnClose).onClick += OnClose;

		// Takes clip names in the order the Animation component enumerates them and stops at four;
		// with fewer clips, the remaining entries stay null.
		int nIndex = 0;
		foreach (AnimationState state in m_kAniObj)
		{
			m_kArrAni[nIndex++] = state.name;
			if (nIndex == m_kArrAni.Length)
				break;
		}
	}

	public void SetData(sanguoprotocol.SCGuildWarPairInfo data)
	{
		m_GuildWarPairNode = data;
		m_nMyGuildId = (int)m_GuildWarPairNode.guild_id;
		m_nRoundNum = (int)m_GuildWarPairNode.season_info.round_idx;
		m_nMaxRoundNum = m_nRoundNum;
		// A round_idx below 1 keeps the data but leaves the panel inactive and unrefreshed.
		if (m_nRoundNum < 1)
			return;

		sanguoprotocol.GuildWarPairNode node = m_GuildWarPairNode.pairs[m_nRoundNum - 1].pairs[0];
		if (node == null)
			return;

		// RefreshUI, called below, sets each arrow again from the round bounds.
		if (m_nMyGuildId != node.guild_info_a.guild_id && m_nMyGuildId != node.guild_info_b.guild_id)
		{
			m_kBtnLeft.SetActive(false);
			m_kBtnRight.SetActive(false);
		}
		else
		{
			m_kBtnLeft.SetActive(true);
			m_kBtnRight.SetActive(true);
		}

		gameObject.SetActive(true);

		RefreshUI(m_nRoundNum);
	}

	void Update()
	{
		OnUpdateFightTime();
	}

	void OnDisable()
	{
		ShowFxFire(false);
		m_bFirstOpen = true;
	}

	void RefreshUI(int nRoundId)
	{
		// nRoundId must be 1 or more and within the pairs list.
		sanguoprotocol.GuildWarPairNode node = m_GuildWarPairNode.pairs[nRoundId - 1].pairs[0];
		if (node == null)
			return;

		ShowFxFire(false);
		string strRound = Singleton<SYSGuildBattleSystem>.Instance().GetRoundTex(nRoundId);
		RenderUtility.LoadUITexture(m_kTexRound, "UI/GuildWar/" + strRound, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);

		string strText = string.Empty;
		// The round text is built from today's server date and m_nRoundNum.
		Singleton<SYSGuildBattleSystem>.Instance().GetTextInfo(EGWTextType.EGWTT_Round, UT_TimeSystem.CTimeToDate(Singleton<UT_TimeSystem>.Instance().GetServerTime()), m_nRoundNum, out strText);
		m_kRoundTime.text = strText;

		if (m_bFirstOpen)
		{
			AudioPlayer.Instance().Play(AUDIO_TYPE.AT_GuildWar, "UIAudio/GuildWar02");
			m_bFirstOpen = false; 
		}

		EState eState = EState.ES_Fight;
		// Any nonzero result marks the pair as decided; the results go to the cards as win flags
		// so each card picks its winner or loser textures.
		if (node.battle_rlt_a != 0 || node.battle_rlt_b != 0)
		{
			m_bFightEnd = true;

			m_kItemRed.SetData(node.guild_info_a, (int)node.battle_rlt_a);
			m_kItemBlue.SetData(node.guild_info_b, (int)node.battle_rlt_b);
			eState = EState.ES_End;
			ShowFxFire(false);

			m_kBtnEnterBattle.SetActive(false);
		}
		else
		{
			m_bFightEnd = false;

			m_kItemRed.SetData(node.guild_info_a);
			m_kItemBlue.SetData(node.guild_info_b);

			// For an undecided pair, the panel state comes from the season stage; Ready or Fight
			// shows the fire effect after 0.6s through the parameterless ShowFxFire.
			eState = (EState)m_GuildWarPairNode.season_info.stage_idx;
			if (eState == EState.ES_Fight || eState == EState.ES_Ready)
			{
				Invoke("ShowFxFire", 0.6f);
				m_kBtnEnterBattle.SetActive(true);
			}
			else
			{
				ShowFxFire(false);

				if (m_nMyGuildId != node.guild_info_a.guild_id && m_nMyGuildId != node.guild_info_b.guild_id)
					m_kBtnEnterBattle.SetActive(false);
				else
					m_kBtnEnterBattle.SetActive(false);
			}
		}

		RenderUtility.LoadUITexture(m_kTexState, Singleton<SYSGuildBattleSystem>.Instance().GetStateTexName((int)eState), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);

		m_nEndTime = m_GuildWarPairNode.season_info.stage_end_time;

		// With max round 3, viewing round 1 hides the left arrow only and viewing round 3 hides
		// the right arrow only.
		if (m_nRoundNum <= 1)
		{
			m_kBtnLeft.SetActive(false);
		}
		else
		{
			m_kBtnLeft.SetActive(true);
		}

		if (m_nRoundNum >= m_nMaxRoundNum)
		{
			m_kBtnRight.SetActive(false);
		}
		else
		{
			m_kBtnRight.SetActive(true);
		}
	}

	/// <summary>
	/// Invoke finds this overload by name; it also plays the fire sound.
	/// </summary>
	void ShowFxFire()
	{
		m_kFxFire.SetActive(true);
		AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, "UIAudio/GuildWar05");
	}

	void ShowFxFire(bool flag)
	{
		m_kFxFire.SetActive(flag);
	}

	void OnUpdateFightTime()
	{
		if (m_nEndTime == 0)
		{
			m_kFightTime.text = string.Empty;
			return;
		}

		if (m_bFightEnd)
		{
			m_kFightTime.text = string.Empty;
			return;
		}

		ulong ulCurTime = Singleton<UT_TimeSystem>.Instance().GetServerTime();
		// The end time is compared first because the values are unsigned; with end 1000 and now
		// 940 the label shows 60 formatted, and at or after the end it is empty.
		ulong diff = m_nEndTime > ulCurTime ? m_nEndTime - ulCurTime : 0;
		if (diff > 0)
			m_kFightTime.text = UT_TimeSystem.GetFormatTime(diff);
		else
			m_kFightTime.text = string.Empty;
	}

	void OnEnterBattle(GameObject kGO)
	{
		// Plays the clip at index 3 and hides the fire effect, then sends the battle request one
		// second later.
		m_kAniObj.Play(m_kArrAni[3]);
		m_kFxFire.SetActive(false);
		Invoke("EnterBattle", 1.0f);
	}

	void EnterBattle()
	{
		if (m_GuildWarPairNode == null)
			return;

		// The battle data is requested by the server id and guild id of side a in the viewed
		// round's first pair.
		uint uiGuildId = m_GuildWarPairNode.pairs[m_nRoundNum - 1].pairs[0].guild_info_a.guild_id;
		uint uiServerId = m_GuildWarPairNode.pairs[m_nRoundNum - 1].pairs[0].guild_info_a.server_id;
		Singleton<SYSGuildBattleSystem>.Instance().GetBattleData(uiServerId, uiGuildId);

		Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(706, 1.0f, 3f);
	}

	void OnShowGuildList(GameObject kGo)
	{
		m_kPanelList.ShowMainList();
	}

	void OnShowRank(GameObject kGo)
	{
		// Ignored while any of the four cached clips is playing.
		for (int i = 0; i < m_kArrAni.Length; ++i)
		{
			if (gameObject.animation.IsPlaying(m_kArrAni[i]))
				return;
		}
		m_kPanelRank.SetData(m_GuildWarPairNode.pairs[m_nRoundNum - 1].pairs[0].guild_info_a.guild_id, m_GuildWarPairNode.pairs[m_nRoundNum - 1].pairs[0].guild_info_b.guild_id, (uint)m_nRoundNum);
	}

	/// <summary>
	/// Plays clip 0, then clip 2 half a second later.
	/// </summary>
	void changeRoundAni()
	{
		m_kAniObj.Play(m_kArrAni[0]);
		Invoke("PlayAniDelay", 0.5f);
	}

	void PlayAniDelay()
	{
		m_kAniObj.Play(m_kArrAni[2]);
	}

	void OnChangeRound(GameObject kGo)
	{
		for (int i = 0; i < m_kArrAni.Length; ++i)
		{
			if (gameObject.animation.IsPlaying(m_kArrAni[i]))
				return;
		}
		if (kGo == m_kBtnLeft)
		{
			if (m_nRoundNum <= 1)
				return;
			m_kFxFire.SetActive(false);
			changeRoundAni();
			AudioPlayer.Instance().Play(AUDIO_TYPE.AT_GuildWar, "UIAudio/GuildWar03");
			// The round index changes at once, but the panel refreshes 0.5s later through
			// ChangeRound, alongside the transition animation.
			--m_nRoundNum;
			Invoke("ChangeRound", 0.5f);
		}
		else
		{
			if (m_nRoundNum >= m_nMaxRoundNum)
				return;
			m_kFxFire.SetActive(false);
			changeRoundAni();
			AudioPlayer.Instance().Play(AUDIO_TYPE.AT_GuildWar, "UIAudio/GuildWar03");
			++m_nRoundNum;
			Invoke("ChangeRound", 0.5f);
		}
	}

	void ChangeRound()
	{
		RefreshUI(m_nRoundNum);
	}

	void OnClose(GameObject kGo)
	{
		for (int i = 0; i < m_kArrAni.Length; ++i)
		{
			if (gameObject.animation.IsPlaying(m_kArrAni[i]))
				return;
		}
		// Like the other buttons, closing waits until no cached clip is playing.
		Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Guild_War_Compition);
	}
}
