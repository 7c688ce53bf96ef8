using UnityEngine;

/// <summary>
/// One channel tab of the chat screen: the channel's name and its state (0 chosen, 1 unread,
/// 2 read). A click chooses the channel; the spare tab after the last channel (no record) opens
/// the friend list to start a private chat.
/// </summary>
public class UIChatChannelItem : MonoBehaviour
{
    public UILabel m_kLabName;
    public UISprite m_kSprBg;
    public GameObject m_kUnreadMark;
    public GameObject m_kAddMark;
    public string[] m_strStateSprites = new string[] { "ChatTabSelected", "ChatTabUnread", "ChatTabNormal" };

    private ChatRecords m_kRecord;
    private int m_nState = 2;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick += OnClickTab;
    }

    public void SetData(ChatRecords kRecord)
    {
        m_kRecord = kRecord;
        if (m_kLabName != null)
        {
            m_kLabName.text = (kRecord != null) ? kRecord.channelName : string.Empty;
        }
        if (m_kAddMark != null)
        {
            m_kAddMark.SetActive(kRecord == null);
        }
        gameObject.SetActive(true);
    }

    public void SetState(int nState)
    {
        m_nState = nState;
        if (m_kRecord != null && nState == 0)
        {
            // Opening a channel reads it.
            m_kRecord.beRead = true;
        }
        if (m_kSprBg != null && m_strStateSprites != null && nState >= 0 && nState < m_strStateSprites.Length)
        {
            m_kSprBg.spriteName = m_strStateSprites[nState];
        }
        if (m_kUnreadMark != null)
        {
            m_kUnreadMark.SetActive(nState == 1);
        }
    }

    public int GetState()
    {
        return m_nState;
    }

    public int GetChannelID()
    {
        return (m_kRecord != null) ? m_kRecord.channelID : -1;
    }

    public int GetChannelType()
    {
        return (m_kRecord != null) ? m_kRecord.channelType : -1;
    }

    public bool GetChannelReadState()
    {
        return m_kRecord == null || m_kRecord.beRead;
    }

    public ChatRecords GetChatRecord()
    {
        return m_kRecord;
    }

    private void OnClickTab(GameObject kGo)
    {
        UIChat kChat = NGUITools.FindInParents<UIChat>(gameObject);
        if (kChat == null)
        {
            return;
        }
        if (m_kRecord == null)
        {
            kChat.OnShowFriend(gameObject);
        }
        else
        {
            kChat.SelectChannel(m_kRecord.channelType, m_kRecord.channelID);
        }
    }
}
