/*
 * Runs a ranking screen with two tabs: SDK friends ranked by power, and the server's combat top
 * list. Awake requests friends, user info, gifts and the top list. OnEnable starts the two
 * coroutines that build rows. Update polls change counters on SYSFriendSystemKK and
 * SYSRankingSystem about once a second and rebuilds a list when its data moves. Rows are pooled:
 * each rebuild refills existing rows, clones the template for extra entries and destroys any
 * surplus. Row buttons route back to this class, which finds the clicked row by comparing button
 * objects.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using sanguoprotocol;
public class UIKakaoRanking : MonoBehaviour 
{
	public CP_ButtonControl m_kTabSdkFriends;
	public CP_ButtonControl m_kTabGameFriends;
	public GameObject m_kClose;
	public GameObject m_kRedeem;
	public GameObject m_kInvite;
	public UILabel m_kLeftSend;
	public UILabel m_kMyRank;
	public UILabel m_kFriendValue;
	public UIKakaoRankingItem m_kItem;
	public UIGrid m_kGrid;
	public GameObject m_kBtnHelp;

	/// <summary>
	/// Live SDK-friend rows cloned from m_kItem. Update shows or hides each row by scroll position,
	/// so this list must hold no nulls between frames.
	/// </summary>
	List<UIKakaoRankingItem> m_kItems = new List<UIKakaoRankingItem>();
	List<UIGameRankItem> m_kGameItems = new List<UIGameRankItem>();
	/// <summary>
	/// Starts at -1, so the first setFriendsType call from Awake that passes any other value is not
	/// treated as a repeat, and the tab state is applied.
	/// </summary>
	private int m_nFriendsType = -1;
	/// <summary>
	/// Snapshots of change counters held by the systems. Update compares them once a second, and
	/// only inequality with the source counter is tested.
	/// </summary>
	private int m_nSdkFriendDirty = -1;
	private int m_nGameFriendDirty = -1;
	private int m_nGiftDirty = -1;
	/// <summary>
	/// Start does not set this field, so it stays -1 until the first poll. That poll rebuilds the
	/// top list whenever GetUpdateTime returns any other value. m_nInfoDirty works the same way and
	/// refreshes the friend value on that first poll.
	/// </summary>
	private int m_nGameRankDirty = -1;
	private int m_nInfoDirty = -1;
	public GameObject m_kGameRank;
	public GameObject m_kSdkFriends;

	public UILabel m_kMyGameZhanli;
	public UILabel m_kMyGameRank;
	public UIGrid m_kGameGrid;
	public UIGameRankItem m_kGameRankItem;
	/// <summary>
	/// Account chosen in OnFight, held until the confirm dialog's OK or Cancel clears it.
	/// </summary>
	string m_kFightAccount = string.Empty;

	/// <summary>
	/// Seconds accumulated since the last poll in Update.
	/// </summary>
	private float m_fDelta;
	/// <summary>
	/// Each load coroutine sets its flag false when it begins and true when it ends, so OnEnable
	/// restarts only a load that was cut off.
	/// </summary>
	private bool m_bLoadSdkFriendFinish;
	private bool m_bLoadGameFriendFinish;
	private void Awake()
	{
		// The SDK replies arrive later. The lists are built from whatever the systems hold when
		// OnEnable runs, then rebuilt when their counters change.
		Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlKakaoGetFriends);
		Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlKakaoGetUserInfo);
		Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlKakaoGetGiftActions);
		Singleton<SYSRankingSystem>.Instance().RequestUpdate((int)SYSRankingSystem.TopListType.TLT_COMBAT);
		
		UIEventListener.Get(m_kClose).onClick += OnClose;
		UIEventListener.Get(m_kRedeem).onClick += OnRedeem;
		UIEventListener.Get(m_kInvite).onClick += OnInvite;
		UIEventListener.Get(m_kTabSdkFriends.gameObject).onClick += OnTabClick;
		UIEventListener.Get(m_kTabGameFriends.gameObject).onClick += OnTabClick;
		UIEventListener.Get(m_kBtnHelp).onClick += OnHelp;
			setFriendsType((int)UIFriendsType.UIKK_SDKFriends);
	}

	private void setFriendsType(int type)
	{
		// A click on the tab that is already selected does nothing.
		if(type == (int)m_nFriendsType) return;
		m_nFriendsType = type;
		updateFriends();
	}
	private void updateFriends()
	{
		// The selected tab's button is enabled and its panel shown, while the other tab is
		// disabled and its panel hidden. A type matching neither branch changes no panel.
		if(m_nFriendsType == (int)UIFriendsType.UIKK_SDKFriends)
		{
			m_kTabSdkFriends.isEnabled = true;
			m_kSdkFriends.SetActive(true);
			m_kTabGameFriends.isEnabled = false;
			m_kGameRank.SetActive(false);
		}
		else if(m_nFriendsType == (int)UIFriendsType.UIKK_GameFriends)
		{
			m_kTabSdkFriends.isEnabled = false;
			m_kSdkFriends.SetActive(false);
			m_kTabGameFriends.isEnabled = true;
			m_kGameRank.SetActive(true);
		}
		// Both tab colliders are switched on after the isEnabled changes, so both tabs keep taking
		// clicks.
		m_kTabSdkFriends.GetComponent<Collider>().enabled = true;
		m_kTabGameFriends.GetComponent<Collider>().enabled = true;
	}

	/// <summary>
	/// Rebuilds the SDK-friend rows one per frame in three passes: refill existing rows, clone
	/// m_kItem for entries beyond them, then destroy rows left over. The player's own entry gives
	/// the rank and gets no row. Example: 5 rows and 3 other friends refill rows 0-2 and destroy
	/// rows 3-4, while 2 rows and 4 other friends refill 2 rows and clone 2.
	/// </summary>
	IEnumerator updateSdkFriends()
	{
		m_bLoadSdkFriendFinish = false;
		// A null list leaves every row unchanged and only sets the finished flag.
		List<FriendPlayer_KK> rFriends = Singleton<SYSFriendSystemKK>.Instance().GetFriendRanks();
		if(rFriends != null)
		{
			int i = 0;
			int j = 0;
			int iRank = -1;
			int sid = SYSServerSystem.Instance().GetRealServerID();
			string name = PlayerData.Instance().GetPlayerName();
			// The player's own entry is skipped and its index kept as the rank; rows are counted
			// separately by j, so no row is left with its old content.
			while(j < m_kItems.Count && i < rFriends.Count)
			{
				if(rFriends[i].accountID == Singleton<SYSFriendSystemKK>.Instance().m_friendsAsset_KK.userInfo.kkuid)
				{
					iRank = i;
					i++;
					continue;
				}
				// Each ranked entry is joined with its friend account to get name, picture,
				// cooldowns and the message-block flag. GetGiftsByAid supplies the count of
				// waiting gifts.
				Friend_KK rKK = Singleton<SYSFriendSystemKK>.Instance().GetFriendAccountByAid(rFriends[i].accountID);
				m_kItems[j].gameObject.SetActive(true);
				m_kItems[j].Fill(rKK.nickname, rKK.profile_image_url,
				                 rFriends[i].maxZhanli, rFriends[i].serverID == sid,
				                 rKK.send_cooldown, rKK.ask_cooldown,
				                 Singleton<SYSFriendSystemKK>.Instance().GetGiftsByAid(rKK.user_id).Count,rKK.message_blocked);
                m_kItems[j].account = rFriends[i].accountID;
				// Yielding after each row spreads the work over frames, and Update may cull rows
				// by position in between.
				yield return null;
				i++;
				j++;
			}
			while(i < rFriends.Count)
			{
				if(rFriends[i].accountID == Singleton<SYSFriendSystemKK>.Instance().m_friendsAsset_KK.userInfo.kkuid)
				{
					iRank = i;
					i++;
					continue;
				}
				// This loop is reached only once every existing row is used, so j equals
				// m_kItems.Count here.
				GameObject go = NGUITools.AddChild(m_kGrid.gameObject, m_kItem.gameObject);
				go.SetActive(true);
				// Before Add, Count is the new row's slot. With 3 rows and a cellHeight of 100,
				// the clone sits at y -300.
				go.transform.localPosition = new Vector3(0, -m_kGrid.cellHeight * m_kItems.Count, 0);
				UIKakaoRankingItem rItem = go.GetComponent<UIKakaoRankingItem>();
				Friend_KK rKK = Singleton<SYSFriendSystemKK>.Instance().GetFriendAccountByAid(rFriends[i].accountID);
				rItem.Fill(rKK.nickname,
				           rKK.profile_image_url,
				           rFriends[i].maxZhanli,
				           rFriends[i].serverID == sid,
				                 rKK.send_cooldown, rKK.ask_cooldown,
				                 Singleton<SYSFriendSystemKK>.Instance().GetGiftsByAid(rKK.user_id).Count,rKK.message_blocked);
				rItem.account = rFriends[i].accountID;
				// Only new clones get click handlers. Reused rows keep the handlers added when
				// they were created, so no handler is attached twice.
				UIEventListener.Get(rItem.m_kSend.gameObject).onClick += OnSend;
				UIEventListener.Get(rItem.m_kRequire.gameObject).onClick += OnRequire;
				UIEventListener.Get(rItem.m_kGet.gameObject).onClick += OnGet;
				UIEventListener.Get(rItem.m_kFight.gameObject).onClick += OnFight;
				m_kItems.Add(rItem);
				yield return null;
				i++;
				j++;
			}
			while(j < m_kItems.Count)
			{
				// Rows are nulled here and compacted by RemoveAll below with no yield in between,
				// so Update never iterates a null.
				Destroy(m_kItems[j].gameObject);
				m_kItems[j] = null;
				j ++;
			}
			// iRank is the player's 0-based index in the ranked list, and -1 means the player was
			// not found.
			if(iRank != -1)
			{
				m_kMyRank.text = string.Format( ConstString.UI_KAKAORANK_SDKTITLERANK, iRank.ToString() );
			}
			else
			{
				m_kMyRank.text = ConstString.OutOfRank;
			}
			m_kMyRank.gameObject.SetActive(false);

				ActiveInfo_KK rActKK = Singleton<SYSFriendSystemKK>.Instance().m_friendsAsset_KK.activeInfo;
				m_kLeftSend.text = ConstString.UI_KAKAORANK_LEFTGETTIMES;
			m_kItems.RemoveAll( (UIKakaoRankingItem item) => {return item == null;});
		}
		m_bLoadSdkFriendFinish = true;
	}

	/// <summary>
	/// Builds the combat top-list rows with the same refill, clone and destroy passes. The row
	/// whose rank equals the player's rank is highlighted. If no top-list info exists yet, the
	/// coroutine exits before touching the finished flag, which keeps its last value.
	/// </summary>
	IEnumerator updateGameRank()
	{
		SYSRankingSystem.TopListInfo topInfo = Singleton<SYSRankingSystem>.Instance().GetTopListInfo((int)SYSRankingSystem.TopListType.TLT_COMBAT);
		if(topInfo == null) yield break;
		m_bLoadGameFriendFinish = false;
		List<SYSRankingSystem.TopListItem> lItems = topInfo.rankItems;
		int i = 0;
		// A value of -1 means the player is unranked: it then matches no row, and the label shows
		// OutOfRank.
		int iRank = Singleton<SYSRankingSystem>.Instance().GetMyRank((int)SYSRankingSystem.TopListType.TLT_COMBAT);
		if(lItems != null)
		{
			while(i < lItems.Count && i < m_kGameItems.Count)
			{
				UIGameRankItem rItem = m_kGameItems[i];
				rItem.gameObject.SetActive(true);
				rItem.Fill(lItems[i].rank,
				           lItems[i].head,
				           lItems[i].playername,
				           lItems[i].maxZhanli.ToString(), iRank == lItems[i].rank);
				yield return null;
				i++;
			}
			while(i < lItems.Count)
			{
				GameObject go = NGUITools.AddChild(m_kGameGrid.gameObject, m_kGameRankItem.gameObject);
				go.SetActive(true);
				UIGameRankItem rItem = go.GetComponent<UIGameRankItem>();
				// Here i equals the row count, so entry 4 sits at y -4 * cellHeight.
				go.transform.localPosition = new Vector3(0, -m_kGameGrid.cellHeight * i, 0);
				rItem.Fill(lItems[i].rank,
				           lItems[i].head,
				           lItems[i].playername,
				           lItems[i].maxZhanli.ToString(), iRank == lItems[i].rank);
				m_kGameItems.Add(rItem);
				yield return null;
				i++;
			}
			// These rows are nulled and removed by RemoveAll below without a yield in between, as
			// in the SDK list.
			while(i < m_kGameItems.Count)
			{
				Destroy(m_kGameItems[i].gameObject);
				m_kGameItems[i] = null;
				i ++;
			}
		}
		if(iRank == -1)
		{
			m_kMyGameRank.text = ConstString.OutOfRank;
		}
		else
		{
			m_kMyGameRank.text = string.Format(ConstString.UI_KAKAORANK_GAMERANK, iRank);
		}
		// The power shown is the player's stored best power, not a value from the top list.
		int nZhanli = PlayerData.Instance().GetReservedInt32Value((int)RESERVED_INT_32.RD_BIGEST_POWER);
		m_kMyGameZhanli.text = string.Format(ConstString.UI_KAKAORANK_ZHANLI, nZhanli);
		m_kGameItems.RemoveAll( (UIGameRankItem item) => {return item == null;});
		m_bLoadGameFriendFinish = true;
	}
	
	void OnClose(GameObject go)
	{
		Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_KakaoRank);
	}
	void OnReturn()
	{
		Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_KakaoRank);
	}
	void OnRedeem(GameObject go)
	{
		Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_SMarket, 4, -1);
	}
	void OnInvite(GameObject go)
	{
		Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_KakaoFriend, -1, -1);
	}
	void OnSend(GameObject go)
	{
		// The clicked row is found by its send button, and the action is sent only if the friend
		// account still resolves.
		foreach(UIKakaoRankingItem a in m_kItems)
		{
			if(a.m_kSend.gameObject == go)
			{
				Friend_KK rFriend = Singleton<SYSFriendSystemKK>.Instance().GetFriendAccountByAid(a.account);
				if(rFriend != null)
				{
					// The same SDK action serves both sending and requesting, told apart by the
					// second argument: 1 here, 2 in OnSelectReqOK.
					Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlKakaoDoGiftRequestAction, new object[]{a.account, 1});
				}
				break;
			}
		}
	}
	/// <summary>
	/// Row whose request awaits the confirm dialog. Cancel clears it, while OK leaves it set.
	/// </summary>
	UIKakaoRankingItem m_kRequireFriend;
	void OnRequire(GameObject go)
	{
		foreach(UIKakaoRankingItem a in m_kItems)
		{
			if(a.m_kRequire.gameObject == go)
			{
				Friend_KK rFriend = Singleton<SYSFriendSystemKK>.Instance().GetFriendAccountByAid(a.account);
				if(rFriend != null)
				{
					m_kRequireFriend = a;
					Singleton<UIManager>.Instance().ShowConfirmAskUI(string.Format(ConstString.UI_KAKAO_REQUIREGIFT, rFriend.nickname),
					                                                 OnSelectReqOK, OnSelectReqCancel);
				}
				break;
			}
		}
	}
	void OnSelectReqOK()
	{
		if(m_kRequireFriend == null) return;
		Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlKakaoDoGiftRequestAction, new object[]{m_kRequireFriend.account, 2});
		// Starts a 60-second cooldown on the row: SetReqCD disables its button, and the row's
		// Update counts down to timestamp now + 60.
		m_kRequireFriend.SetReqCD(CSVUtility.GetTimeStamp() + 60);
	}
	void OnSelectReqCancel()
	{
		m_kRequireFriend = null;
	}
	void OnGet(GameObject go)
	{
		// Runs as a coroutine so each gift is answered in its own frame.
		StartCoroutine(_sendGetRespond(go));
	}
	
	
	/// <summary>
	/// Answers every gift from the clicked row's friend, one SDK call per frame, passing the gift's
	/// item_id and the player's ID.
	/// </summary>
	IEnumerator _sendGetRespond(GameObject go)
	{
		foreach(UIKakaoRankingItem item in m_kItems)
		{
			if(item.m_kGet.gameObject == go)
			{
				foreach(GiftInfo_KK itemGoods in Singleton<SYSFriendSystemKK>.Instance().GetGiftsByAid(item.account))
				{
					Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlKakaoDoGiftResponseAction, new object[]{itemGoods.item_id, PlayerData.Instance().GetPlayerID().ToString()});
					Debug.Log("Get gift:" + itemGoods.item_id);
					yield return null;
				}
				break;
			}
		}
	}
	void OnFight(GameObject go)
	{
		foreach(UIKakaoRankingItem a in m_kItems)
		{
			if(a.m_kFight.gameObject == go)
			{
				Friend_KK rFriend = Singleton<SYSFriendSystemKK>.Instance().GetFriendAccountByAid(a.account);
				if(rFriend != null)
				{
					m_kFightAccount = a.account;
					Singleton<UIManager>.Instance().ShowConfirmAskUI(string.Format(ConstString.UI_KAKAOFIGHT_PROMPT, a.m_kName.text), 
			                                                         OnSelectOK, OnSelectCancel);
				}
				break;
			}
		}
	}
	void OnSelectOK()
	{
		GameEvent ev = new GameEvent();
		ev.eventtype = (int)GameEventType.GET_HERO_NOTSENT;
		ev.intparam = new List<int>();
		// Sends a GET_HERO_NOTSENT game event carrying the chosen friend's playerID, then clears
		// the stored account.
		FriendPlayer_KK friend = Singleton<SYSFriendSystemKK>.Instance().GetFriendAssetByAid(m_kFightAccount);
		ev.intparam.Add(friend.playerID);
		Game.Instance().GetNetMsgSender().Send(ev, (int)GAMEMSG.GAMEMSG_SENDEVENT);
		m_kFightAccount = string.Empty;
	}
	void OnSelectCancel()
	{
		m_kFightAccount = string.Empty;
	}
	void OnTabClick(GameObject go)
	{
		if(go == m_kTabSdkFriends.gameObject)
		{
			setFriendsType((int)UIFriendsType.UIKK_SDKFriends);
		}
		else if(go == m_kTabGameFriends.gameObject)
		{
			setFriendsType((int)UIFriendsType.UIKK_GameFriends);
		}
	}
	void OnHelp(GameObject go)
	{
		GameObject kUI = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 50, -1);
		kUI.transform.localPosition = new Vector3(0, 0, - 2);
	}
	/// <summary>
	/// Runs after Awake and the first OnEnable. Copying the friend counters here stops the first
	/// poll from restarting the SDK rebuild that OnEnable just began.
	/// </summary>
	void Start()
	{
		m_nGiftDirty = Singleton<SYSFriendSystemKK>.Instance().nGiftDirty;
		m_nGameFriendDirty = Singleton<SYSFriendSystemKK>.Instance().nGameFriendDirty;
		m_nSdkFriendDirty = Singleton<SYSFriendSystemKK>.Instance().nSdkFriendDirty;
		updateFriendValue();
	}
	void OnEnable()
	{
		// Unity stops coroutines when the object is deactivated, so only loads cut off before
		// finishing are restarted.
		if(!m_bLoadSdkFriendFinish)
		{
			// Started by name so the StopCoroutine(string) calls in Update can stop it.
			StartCoroutine("updateSdkFriends");
		}
		if(!m_bLoadGameFriendFinish)
		{
			StartCoroutine("updateGameRank");
		}
	}
	void Update()
	{
		// Culling runs every frame, while data polling runs only after more than one second has
		// passed.
		updateSdkList();
		updateGameList();
		m_fDelta += Time.deltaTime;
		if(m_fDelta > 1)
		{
			// Reset to 0 rather than reduced by 1, so any overshoot is dropped.
			m_fDelta = 0;
				// A change in any of the three friend counters restarts the SDK rebuild from the
				// start, stopping one still running.
				if(m_nGiftDirty != Singleton<SYSFriendSystemKK>.Instance().nGiftDirty ||
				   m_nGameFriendDirty != Singleton<SYSFriendSystemKK>.Instance().nGameFriendDirty ||
				   m_nSdkFriendDirty != Singleton<SYSFriendSystemKK>.Instance().nSdkFriendDirty)
				{
					m_nGiftDirty = Singleton<SYSFriendSystemKK>.Instance().nGiftDirty;
					m_nGameFriendDirty = Singleton<SYSFriendSystemKK>.Instance().nGameFriendDirty;
					m_nSdkFriendDirty = Singleton<SYSFriendSystemKK>.Instance().nSdkFriendDirty;
					StopCoroutine("updateSdkFriends");
					StartCoroutine("updateSdkFriends");
				}
			if(m_nGameRankDirty != Singleton<SYSRankingSystem>.Instance().GetUpdateTime((int)SYSRankingSystem.TopListType.TLT_COMBAT))
			{
				m_nGameRankDirty = Singleton<SYSRankingSystem>.Instance().GetUpdateTime((int)SYSRankingSystem.TopListType.TLT_COMBAT);
				StopCoroutine("updateGameRank");
				StartCoroutine("updateGameRank");
			}
			if(m_nInfoDirty != Singleton<SYSFriendSystemKK>.Instance().nFriendValueDirty)
			{
				m_nInfoDirty = Singleton<SYSFriendSystemKK>.Instance().nFriendValueDirty;
				updateFriendValue();
			}
		}
	}
	/// <summary>
	/// Shows only game rows within 300 units of the view, measured as row y plus the grid parent's
	/// y. Example: a row at y -800 with the parent at y 600 gives 200 and is shown, while the
	/// parent at y 400 gives 400 and the row is hidden. A row is toggled only when its state
	/// differs.
	/// </summary>
	private void updateGameList()
	{
		foreach (UIGameRankItem item in m_kGameItems)
		{
			Vector3 v = item.transform.localPosition;
			if(Mathf.Abs(v.y + m_kGameGrid.transform.parent.localPosition.y) < 300)
			{
				if(!item.gameObject.activeSelf)
				{
					item.gameObject.SetActive(true);
				}
			}
			else
			{
				if(item.gameObject.activeSelf)
				{
					item.gameObject.SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// Same culling for SDK rows, with a 600-unit window.
	/// </summary>
	private void updateSdkList()
	{
		foreach (UIKakaoRankingItem item in m_kItems)
		{
			Vector3 v = item.transform.localPosition;
			if(Mathf.Abs(v.y + m_kGrid.transform.parent.localPosition.y) < 600)
			{
				if(!item.gameObject.activeSelf)
				{
					item.gameObject.SetActive(true);
				}
			}
			else
			{
				if(item.gameObject.activeSelf)
				{
					item.gameObject.SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// Reads the friend value from the FriendAesst player data. Start calls this, and so does
	/// Update when nFriendValueDirty changes.
	/// </summary>
	private void updateFriendValue()
	{
		FriendAesst data = PlayerData.Instance().GetDataObject<FriendAesst>(DataTypeIndex.DTI_FriendAsset);
		m_kFriendValue.text = string.Format( ConstString.UI_KAKAORANK_FRIENDVALUE, data.iFriendValue_KK.ToString());
	}
}
