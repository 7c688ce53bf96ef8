/*
 * SetData rebuilds the panel from scratch on every call. It destroys the earlier rows, refills
 * m_kFriends from the player's friend asset while skipping null entries, and clones one row per
 * friend under the grid. Rows and m_kFriends are filled in the same order, which lets
 * OnFriendClick map a clicked row back to its friend by index. A click builds a new read, empty
 * private-channel record for that friend, hands it to UIChat.AddChannel and then hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using sanguoprotocol;

/// <summary>
/// Friend list of the chat screen: one row (name, online or not) per friend; a click opens a
/// private chat channel with that friend and closes the list.
/// </summary>
public class UIChatFriendSelectPanel : MonoBehaviour
{
    public UIChat m_kChat;
    public UIGrid m_kGrid;
    public GameObject m_kItemTemplate;      // a "Name" and an "Online" label
    public GameObject m_kBtnClose;
    public GameObject m_kEmpty;

    private List<GameObject> m_kItems = new List<GameObject>();
    private List<FriendData> m_kFriends = new List<FriendData>();

    void Start()
    {
        if (m_kBtnClose != null)
        {
            UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        }
    }

    public void SetData()
    {
        gameObject.SetActive(true);
        if (m_kItemTemplate != null)
        {
            m_kItemTemplate.SetActive(false);
        }
        // Destroy only takes effect at the end of the frame, but the list is cleared at once, so
        // new rows start again at index 0.
        foreach (GameObject kOld in m_kItems)
        {
            Destroy(kOld);
        }
        m_kItems.Clear();
        m_kFriends.Clear();

        FriendAesst kAsset = PlayerData.Instance().GetDataObject<FriendAesst>(DataTypeIndex.DTI_FriendAsset);
        if (kAsset != null && kAsset.kFriendAesst != null)
        {
            foreach (FriendData kFriend in kAsset.kFriendAesst)
            {
                if (kFriend != null)
                {
                    m_kFriends.Add(kFriend);
                }
            }
        }

        // Without a template or grid, m_kFriends is still filled but no rows are made. The empty
        // mark still follows the number of friends.
        if (m_kItemTemplate != null && m_kGrid != null)
        {
            foreach (FriendData kFriend in m_kFriends)
            {
                GameObject kItem = NGUITools.AddChild(m_kGrid.gameObject, m_kItemTemplate);
                kItem.SetActive(true);
                UT_UIHelper.SetChildText(kItem, "Name", kFriend.strName);
                // An online friend's text is wrapped in NGUI colour tags, green from [00BB00] up
                // to [-].
                UT_UIHelper.SetChildText(kItem, "Online", (kFriend.bOnLine > 0) ? "[00BB00]" + ConstString.UI_Friend_LastLogin01 + "[-]" : ConstString.UI_Friend_NotOnLine);
                UIEventListener.Get(kItem).onClick += OnFriendClick;
                m_kItems.Add(kItem);
            }
            m_kGrid.Reposition();
        }
        if (m_kEmpty != null)
        {
            m_kEmpty.SetActive(m_kFriends.Count == 0);
        }
    }

    private void OnFriendClick(GameObject kGo)
    {
        // The row's position in m_kItems is also its friend's position in m_kFriends, because both
        // lists are appended in the same loop.
        int nIndex = m_kItems.IndexOf(kGo);
        if (nIndex < 0)
        {
            return;
        }
        FriendData kFriend = m_kFriends[nIndex];
        // The assigned m_kChat is used first; otherwise the nearest UIChat among the parents is
        // used.
        UIChat kChat = (m_kChat != null) ? m_kChat : NGUITools.FindInParents<UIChat>(gameObject);
        if (kChat != null)
        {
            ChatRecords kRecord = new ChatRecords();
            kRecord.msgList = new List<ChatMessage>();
            kRecord.beRead = true;
            // The friend's player ID becomes the channel ID of a CCT_STRANGER channel.
            kRecord.channelID = kFriend.iPlayerID;
            kRecord.channelType = (int)EChatChannelType.CCT_STRANGER;
            kRecord.channelName = kFriend.strName;
            kChat.AddChannel(kRecord);
        }
        // The panel closes even when no UIChat was found.
        OnClose(null);
    }

    private void OnClose(GameObject kGo)
    {
        gameObject.SetActive(false);
    }
}
