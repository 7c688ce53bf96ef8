/*
 * Runs the Kakao friend invite screen. It lists the SDK friends as invite rows, shows invite
 * reward tiers with claim buttons, and shows the time left. Update polls the friend system's dirty
 * counters and rebuilds the ranks, or restarts the friend list coroutine, when either counter
 * changes. It then flips the scroll prompt, refreshes the countdown label and hides rows far from
 * view. Invite and reward clicks go to the SDK, invites after a confirmation, and the clicked
 * button is disabled locally.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIKakaoFriendList : MonoBehaviour {

	public UIKakaoFriendFiller m_kFriendItem = null;
    public UIGrid m_kGrid = null;
    public GameObject m_kPrompt = null;
    /// <summary>
    /// One button per reward tier, matched by index to the friend asset's rankInfos.
    /// </summary>
    public CP_ButtonControl[] m_kRewardButtons = null;
    public CP_LabelFiller m_kInviteLevel = null;
    public CP_LabelFiller m_kRewards = null;
    public UILabel m_kAccInvite = null;
    public UILabel m_kLeftTime = null;

    public GameObject m_kClose = null;

    List<UIKakaoFriendFiller> m_lFillers = new List<UIKakaoFriendFiller>();
    UIPanel m_kDragPanel;

    private int m_nLeftTime = 0;

    /// <summary>
    /// Row waiting on the invite confirmation; set in OnInviteClick and cleared by either answer.
    /// </summary>
    UIKakaoFriendFiller m_kWillInvite;

    /// <summary>
    /// Last seen values of the friend system's dirty counters; a mismatch in Update triggers a
    /// refresh.
    /// </summary>
    int m_nFriendsDirty = -1;
    int m_nSdkDirty = -1;
    int m_nRankDirty = -1;

    // Use this for initialization
    void Awake ()
    {

        // The grid's parent panel is the scroll view whose offset drives row culling and the
        // prompt flip.
        m_kDragPanel = m_kGrid.transform.parent.GetComponent<UIPanel>();

        m_kFriendItem.gameObject.SetActive(false);

        UIEventListener.Get(m_kClose).onClick += OnClose;

        for (int i = 0; i < m_kRewardButtons.Length; ++i )
        {
            UIEventListener.Get(m_kRewardButtons[i].gameObject).onClick += OnRewardClick;
            m_kRewardButtons[i].isEnabled = false;
        }

        // One empty label per reward button clears both text fillers until refreshRanks fills
        // them.
        List<string> kEmpty = new List<string>();
        for (int i = 0; i < m_kRewardButtons.Length; ++i )
        {
            kEmpty.Add(string.Empty);
        }
        m_kInviteLevel.Fill(kEmpty);
        m_kRewards.Fill(kEmpty);
	}

    void Start()
    {
        // The counters are read before the first refresh, so Update does not repeat it on the
        // first frame.
        m_nRankDirty = SYSFriendSystemKK.Instance().nGiftDirty;

        refreshRanks();

        m_nFriendsDirty = SYSFriendSystemKK.Instance().nSdkFriendDirty;

        StartCoroutine("refreshFriends");
    }

    void updatelist()
    {

        foreach (UIKakaoFriendFiller item in m_lFillers)
        {
            Vector3 pos = item.transform.localPosition;

            // A row stays active while its y plus the panel's y is within 500 of zero.
            if (Mathf.Abs(pos.y + m_kDragPanel.transform.localPosition.y) < 500f)
            {
                if (!item.gameObject.activeSelf)
                {
                    item.gameObject.SetActive(true);
                }
            }
            else
            {
                if (item.gameObject.activeSelf)
                {
                    item.gameObject.SetActive(false);
                }
            }
        }
    }

    void refreshRanks()
    {
        ActiveInfo_KK kActiveInfo = SYSFriendSystemKK.Instance().m_friendsAsset_KK.activeInfo;
        FriendAsset_KK kFriendAssets = SYSFriendSystemKK.Instance().m_friendsAsset_KK;

        List<string> kInviteLevelTexts = new List<string>();
        List<string> kRewardTexts = new List<string>();

        for (int i = 0; i < kFriendAssets.rankInfos.Count; ++i )
        {
            RankInfo_KK kRankInfo = kFriendAssets.rankInfos[i];

            CSVOutsideAward.Item rItem = CSVOutsideAward.Instance().GetItem(System.Convert.ToInt32(kRankInfo.obj_id));
            if (rItem == null)
            {
                continue;
            }

            kInviteLevelTexts.Add(kRankInfo.target_value.ToString() + ConstString.Human);
            kRewardTexts.Add(rItem.strDesc);

            // A claim button is enabled only when the accepted invite count reaches the tier's
            // target and the tier state is 1; e.g. a target of 5 with 6 successes and state 1
            // enables it.
            if (kActiveInfo.success_invite_num >= kRankInfo.target_value
                && kRankInfo.state == 1)
            {
                m_kRewardButtons[i].isEnabled = true;
            }
            else
            {
                m_kRewardButtons[i].isEnabled = false;
            }
        }

        m_kInviteLevel.Fill(kInviteLevelTexts);
        m_kRewards.Fill(kRewardTexts);
    }

    IEnumerator refreshFriends()
    {
        int i = 0;

        List<Friend_KK> rSdkFriend = SYSFriendSystemKK.Instance().m_friendsAsset_KK.sdkFriends;

        // First reuses existing rows for the leading friends, one row per frame.
        while (i < m_lFillers.Count && i < rSdkFriend.Count)
        {
            Friend_KK account = rSdkFriend[i];
            UIKakaoFriendFiller filler = m_lFillers[i];
            filler.gameObject.SetActive(true);
            filler.Fill(account.user_id, account.profile_image_url, account.nickname, account.message_blocked, account.invite_cooldown);

            yield return null;
            ++i;
        }

        // Then creates rows for the remaining friends from the hidden template, placed at
        // -cellHeight * i and hooked to OnInviteClick.
        while (i < rSdkFriend.Count)
        {
            Friend_KK account = rSdkFriend[i];
            GameObject go = NGUITools.AddChild(m_kGrid.gameObject, m_kFriendItem.gameObject);
            go.SetActive(true);
            go.transform.localPosition = new Vector3(0f, -m_kGrid.cellHeight * i, 0f);
            UIKakaoFriendFiller filler = go.GetComponent<UIKakaoFriendFiller>();
            if (filler != null)
            {
                filler.Fill(account.user_id, account.profile_image_url, account.nickname, account.supported_device, account.invite_cooldown);
                UIEventListener.Get(filler.m_kBtnInvite.gameObject).onClick += OnInviteClick;
                m_lFillers.Add(filler);
            }
            yield return null;
            ++i;
        }

        // Finally destroys rows beyond the friend count; they are nulled first and swept out by
        // RemoveAll, so indices stay valid during the loop.
        while (i < m_lFillers.Count)
        {
            Destroy(m_lFillers[i].gameObject);
            m_lFillers[i] = null;
            ++i;
        }

        m_lFillers.RemoveAll((UIKakaoFriendFiller item) => { return item == null; });

        // The grid is repositioned and the accepted invite count shown only after all rows are
        // done; a run stopped by a restart never reaches this.
        m_kGrid.repositionNow = true;

        FriendAsset_KK rFriendAsset = SYSFriendSystemKK.Instance().m_friendsAsset_KK;

        m_kAccInvite.text = string.Format(ConstString.UI_KAKAOINVITE_ACCINVITENUM, rFriendAsset.activeInfo.success_invite_num);
    }

    void OnEnable()
    {
        FriendAsset_KK friendAsset = SYSFriendSystemKK.Instance().m_friendsAsset_KK;

        if (friendAsset.rankInfos.Count > 0)
        {
            RankInfo_KK rankInfo = friendAsset.rankInfos[0];

            // The first tier's valid_time serves as the countdown's end timestamp; with no tiers
            // the previous value is kept.
            m_nLeftTime = rankInfo.valid_time;
        }
    }

    void UpdateLeftTime()
    {
        // E.g. 93784 seconds left gives 1 day, 2 hours, 3 minutes and 4 seconds; at or past the
        // end the label is cleared.
        int deltatime = m_nLeftTime - CSVUtility.GetTimeStamp();

        if (deltatime <= 0)
        {
            m_kLeftTime.text = string.Empty;
            return;
        }

        int d = deltatime / (24 * 3600);

        int h = (deltatime % (24 * 3600)) / 3600;

        int m = (deltatime % 3600) / 60;

        int s = deltatime % 60;

        m_kLeftTime.text = string.Format(ConstString.LeftTime, d, h, m, s);
    }

    void OnReturn()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_KakaoFriend);
    }

    void OnClose(GameObject go)
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_KakaoFriend);
    }

    /// <summary>
    /// Rows created by refreshFriends carry both this handler and the row's own Line invite
    /// handler, so one click runs both.
    /// </summary>
    void OnInviteClick(GameObject go)
    {
        foreach (UIKakaoFriendFiller filler in m_lFillers)
        {
            if (filler.m_kBtnInvite.gameObject == go)
            {
                Friend_KK kAccount = SYSFriendSystemKK.Instance().GetFriendAccountByAid(filler.GetAccount());
                // Friends that cannot be found or lack a supported device get an error notice and
                // no dialog.
                if (kAccount == null || !kAccount.supported_device)
                {
                    SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_KAKAOERROR_N14);
                    return;
                }

                m_kWillInvite = filler;

                Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_KAKAOINVITE_PROMPT, OnSelectOK, OnSelectCancel);

                break;
            }
        }
    }

    void OnSelectOK()
    {
        if (m_kWillInvite == null)
        {
            return;
        }

        Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlKakaoInviteFriend, m_kWillInvite.GetAccount());
        
        // The button stays disabled until the row is filled again with a zero or past cooldown.
        m_kWillInvite.m_kBtnInvite.isEnabled = false;

        m_kWillInvite = null;
    }

    void OnSelectCancel()
    {
        m_kWillInvite = null;
    }

    void OnRewardClick(GameObject go)
    {
        int index = 0;
        for (int i = 0; i < m_kRewardButtons.Length; ++i)
        {
            if (m_kRewardButtons[i].gameObject == go)
            {
                index = i;
                break;
            }
        }

        FriendAsset_KK rFriendAsset = SYSFriendSystemKK.Instance().m_friendsAsset_KK;

        // Claims go only to buttons with a matching tier; the gift action id and the player's id
        // go to the SDK, and the button stays disabled until refreshRanks runs again.
        if (index < rFriendAsset.rankInfos.Count)
        {
            RankInfo_KK rank = rFriendAsset.rankInfos[index];
            Debug.Log("OnRewardClick " + rank.gift_action_item_id);

            Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlKakaoDoGiftResponseAction, rank.gift_action_item_id, PlayerData.Instance().GetPlayerID().ToString());
            m_kRewardButtons[index].isEnabled = false;
        }
    }

    void Update()
    {
        if (m_nRankDirty != SYSFriendSystemKK.Instance().nGiftDirty)
        {
            m_nRankDirty = SYSFriendSystemKK.Instance().nGiftDirty;
            refreshRanks();
        }
        if (m_nFriendsDirty != SYSFriendSystemKK.Instance().nSdkFriendDirty)
        {
            m_nFriendsDirty = SYSFriendSystemKK.Instance().nSdkFriendDirty;

            // Stopping first keeps a single refreshFriends run editing m_lFillers at a time.
            StopCoroutine("refreshFriends");
            StartCoroutine("refreshFriends");
        }
        updatePrompt();
        UpdateLeftTime();
        updatelist();
    }

    void updatePrompt()
    {
        Vector3 dragPos = m_kDragPanel.transform.localPosition;
        Vector3 scale = m_kPrompt.transform.localScale;

        // At the bottom the prompt's y scale turns negative, and near the top it turns positive;
        // e.g. 10 rows, cellHeight 100 and clip height 400 flip it once the drag y reaches 500.
        if (dragPos.y + m_kDragPanel.clipRange.w >= (m_lFillers.Count - 1) * m_kGrid.cellHeight)
        {
            if (scale.y > 0f)
            {
                scale = Vector3.Scale(scale, new Vector3(1f, -1f, 1f));
            }
        }
        else if (dragPos.y < m_kGrid.cellHeight)
        {
            if (scale.y < 0f)
            {
                scale = Vector3.Scale(scale, new Vector3(1f, -1f, 1f));
            }
        }

        m_kPrompt.transform.localScale = scale;
    }
}
