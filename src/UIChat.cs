//------------------------------------------------------------------------------
//功能：聊天UI
//------------------------------------------------------------------------------
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using sanguoprotocol;

public class UIChat : MonoBehaviour
{
    /// <summary>
    /// Only one mode exists; InitUI and every input change in Update set m_eChatMode to it.
    /// </summary>
    private enum EChatMode
    {
        ECM_Text,
    }

    public GameObject m_kPanelMain;
    /// <summary>
    /// This button and m_kBtnSendTextMsg are handled together: Update shows the text send button
    /// and hides this one on every input change, and the chat cooldown tints both.
    /// </summary>
    public GameObject m_kBtnSendMsg;
    public GameObject m_kBtnSendTextMsg;
    public UIInput m_kWordInput;
    public GameObject m_kBtnClose;
    public UIGrid m_kGrid;
    public GameObject m_kChannelItem;
    public UIChatFriendSelectPanel m_kFriendPanel;
    public GameObject m_kChatMsgPanel;
    public GameObject m_kBtnFace;
    public UITexture m_kTexCurFace;
    public GameObject m_kBtnWarriors;
    public GameObject m_kBtnWeapon;
    public GameObject m_kWeaponTip;
    public UILabel m_kLabCD;

    /// <summary>
    /// Pool of channel list items, built once by RefreshChannel with one more entry than the
    /// maximum channel count; items are then hidden and refilled, never destroyed.
    /// </summary>
    private List<UIChatChannelItem> m_kChannelList = new List<UIChatChannelItem>();
    /// <summary>
    /// Channel id of the selection; for world, group, team and country SetDefaultChannel stores the
    /// channel type value here, while a friend chat stores the id passed in.
    /// </summary>
    private int m_nTargetId;
    private int m_nDefaultChannel;
    /// <summary>
    /// Channel type of the current selection; it stays -1 until SelectChannel runs and is the value
    /// CheckCondition and the cooldown display test.
    /// </summary>
    private int m_nChannleType = -1;
    /// <summary>
    /// Channel name from the record last shown by RefreshChatMsg; OnSendMsg sends it as the target
    /// name with every message.
    /// </summary>
    private string m_strTargetName = string.Empty;
    /// <summary>
    /// At most one of these goes out with a message, since OnSendMsg checks the card first.
    /// </summary>
    private SingleCard m_kOneCard;
    private OneMagicWeapon m_kOneWeapon;
    /// <summary>
    /// Guids of the last chosen card and weapon; CheckText looks the weapon up again by
    /// m_nWeaponGuid.
    /// </summary>
    private int m_nCardGuid;
    private int m_nWeaponGuid;
    /// <summary>
    /// Bracketed name of the attached card or weapon as it appears in the input, e.g. "[Name]" or
    /// "[Name+3]"; empty means nothing is attached, and the select handlers use that to choose
    /// between prefixing and replacing.
    /// </summary>
    private string strItemName = string.Empty;
    /// <summary>
    /// Snapshots of PlayerData dirty flags taken when the component is created; Update compares the
    /// live flag each frame and stores the new value after reacting, so each change is handled
    /// once.
    /// </summary>
    int m_nChatMsgFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ChatMsg);
    int m_nChatChannelFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ChatNewChannel);
    int m_nDetailFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_RemotePlayerDetailedInfo);
    /// <summary>
    /// Id of the player last requested through OnReqRemotePlayerInfo; it is 0 until then, which
    /// makes Update ignore detail responses such as the one InitUI requests for the local player.
    /// </summary>
    private uint m_nRemotePlayerId;
    private EChatMode m_eChatMode;
    /// <summary>
    /// Input text seen last frame; it starts empty, so an empty input never triggers the change
    /// branch in Update.
    /// </summary>
    private string m_strCurInput = string.Empty;

    /// <summary>
    /// The handlers are attached before InitUI builds the channel list; face, card and weapon
    /// buttons share OnAddItems, which tells them apart by the sender.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(m_kBtnSendTextMsg).onClick += OnSendMsg;
        UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        UIEventListener.Get(m_kBtnFace).onClick += OnAddItems;
        UIEventListener.Get(m_kBtnWarriors).onClick += OnAddItems;
        UIEventListener.Get(m_kBtnWeapon).onClick += OnAddItems;
        InitUI();
    }

    /// <summary>
    /// The open flag on UIManager follows the GameObject's active state, so hiding the panel also
    /// clears it.
    /// </summary>
    void OnEnable()
    {
        Singleton<UIManager>.Instance().SetChatUIOpenFlag(true);
    }

    void OnDisable()
    {
        Singleton<UIManager>.Instance().SetChatUIOpenFlag(false);
    }

    /// <summary>
    /// Polls each frame instead of receiving events: new messages, new channel, input change and
    /// remote player details are checked in that order, then the cooldown display is updated.
    /// </summary>
    void Update()
    {
        int nChatMsgFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ChatMsg);
        if (nChatMsgFlag != m_nChatMsgFlag)
        {
            // Selecting the current type and id again makes SelectChannel reload the message panel
            // for it.
            SelectChannel(m_nChannleType, m_nTargetId);

            m_nChatMsgFlag = nChatMsgFlag;
        }

        int nChatChannelFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ChatNewChannel);
        if (nChatChannelFlag != m_nChatChannelFlag)
        {
            // The newest record is taken as the last one in SYSChat's list; AddChannel either
            // marks a matching stranger channel unread or adds and selects it.
            List<ChatRecords> kRecordList = Singleton<SYSChat>.Instance().GetChatRecords();
            ChatRecords kRecord = kRecordList[kRecordList.Count - 1];
            AddChannel(kRecord, true);

            m_nChatChannelFlag = nChatChannelFlag;
        }

        // Any edit to the input runs CheckText, which drops a card or weapon attachment whose
        // bracketed name was edited out of the text.
        string strCurInput = m_kWordInput.text;
        if (strCurInput != m_strCurInput)
        {
            if (strCurInput != string.Empty)
            {
                m_kBtnSendTextMsg.SetActive(true);
                m_kBtnSendMsg.SetActive(false);
                m_eChatMode = EChatMode.ECM_Text;
            }
            else
            {
                m_kBtnSendTextMsg.SetActive(true);
                m_kBtnSendMsg.SetActive(false);
                m_eChatMode = EChatMode.ECM_Text;
            }
            
            CheckText();

            m_strCurInput = strCurInput;
        }

        int nRemotePlayerDetailFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_RemotePlayerDetailedInfo);
        if (nRemotePlayerDetailFlag != m_nDetailFlag)
        {
            // The flag is stored before the checks, so a skipped response is not handled again
            // next frame.
            m_nDetailFlag = nRemotePlayerDetailFlag;
            // No character panel opens if one is already open or no remote player was requested;
            // these returns also skip the cooldown display for this frame.
            if (Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_CHAR_INFO) == true || 
                m_nRemotePlayerId == 0)
            {
                return;
            }

            GameObject kGo = Singleton<UIManager>.Instance().ShowCharInfoUI();
            UICharacterInfo kUI = kGo.GetComponent<UICharacterInfo>();
            if (kUI == null)
            {
                return;
            }

            kUI.SetData(Singleton<SYSRemotePlayerSystem>.Instance().GetRemotePlayerDetailedInfo(m_nRemotePlayerId), true);
        }

        // The cooldown display applies only to channel types 1 and 4; for any other type, or when
        // the cooldown is 0, the label is cleared and both send buttons are drawn in full white.
        int nLeftCD = Singleton<SYSChat>.Instance().GetChatCD();
        if (nLeftCD == 0 || (m_nChannleType != 1 && m_nChannleType != 4))
        {
            m_kLabCD.text = string.Empty;

            UITexture[] kTexs = m_kBtnSendMsg.GetComponentsInChildren<UITexture>();
            for (int i = 0; i < kTexs.Length; ++i)
            {
                kTexs[i].color = new Color(1.0f, 1.0f, 1.0f);
            }

            UITexture[] kTexsx = m_kBtnSendTextMsg.GetComponentsInChildren<UITexture>();
            for (int i = 0; i < kTexsx.Length; ++i)
            {
                kTexsx[i].color = new Color(1.0f, 1.0f, 1.0f);
            }
            
            return;
        }
        

        // E.g. 5 seconds left on channel type 1 shows "5s" and tints both send buttons half grey
        // (0.5, 0.5, 0.5).
        m_kLabCD.text = nLeftCD + "s";

        UITexture[] kTexsy = m_kBtnSendMsg.GetComponentsInChildren<UITexture>();
        for (int i = 0; i < kTexsy.Length; ++i)
        {
            kTexsy[i].color = new Color(0.5f, 0.5f, 0.5f);
        }

        UITexture[] kTexsxx = m_kBtnSendTextMsg.GetComponentsInChildren<UITexture>();
        for (int i = 0; i < kTexsxx.Length; ++i)
        {
            kTexsxx[i].color = new Color(0.5f, 0.5f, 0.5f);
        }

    }

    /// <summary>
    /// Rebuilds the channel list from SYSChat's records: the item pool is created on the first
    /// call, every item is hidden, then item i gets record i and the item right after the last
    /// record gets null data.
    /// </summary>
    private void RefreshChannel()
    {
        List<ChatRecords> kRecordList = Singleton<SYSChat>.Instance().GetChatRecords();
        if (kRecordList == null)
        {
            return;
        }

        // The template item stays hidden; only its clones under the grid are used.
        m_kChannelItem.SetActive(false);
        if (m_kChannelList.Count < 1)
        {
            // One item more than the maximum channel count, so the slot after the last record
            // exists even when the record count is at the maximum.
            int nCount = Singleton<SYSChat>.Instance().GetMaxChannleCount() + 1;
            for (int i = 0; i < nCount; ++i)
            {
                GameObject kGo = NGUITools.AddChild(m_kGrid.gameObject, m_kChannelItem);
                UIChatChannelItem kItem = kGo.GetComponent<UIChatChannelItem>();
                if (kItem == null)
                {
                    return;
                }

                m_kChannelList.Add(kItem);
            }
        }
        for (int i = 0; i < m_kChannelList.Count; ++i)
        {
            m_kChannelList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < m_kChannelList.Count; ++i)
        {
            if (i < kRecordList.Count)
            {
                m_kChannelList[i].SetData(kRecordList[i]);
                // State 0 marks the default channel and 2 the others; stranger channels then take
                // 1 when unread and 2 when read, so a stranger channel never keeps state 0 here.
                if (kRecordList[i].channelType == m_nDefaultChannel)
                {
                    m_kChannelList[i].SetState(0);
                }
                else
                {
                    m_kChannelList[i].SetState(2);
                }

                if (kRecordList[i].channelType == (int)EChatChannelType.CCT_STRANGER)
                {
                    if (kRecordList[i].beRead == false)
                    {
                        m_kChannelList[i].SetState(1);
                    }
                    else
                    {
                        m_kChannelList[i].SetState(2);
                    }
                }
            }
            else if (i == kRecordList.Count)
            {
                // Only the index equal to the record count is filled with null: 3 records fill
                // items 0 to 2, item 3 gets null, and later items stay hidden.
                m_kChannelList[i].SetData(null);
            }
        }

        // Makes the NGUI grid lay out its children again on its next update.
        m_kGrid.repositionNow = true;
    }

    /// <summary>
    /// Shifts the main panel by the dock offset, requests the local player's detail info, sets the
    /// default face icon, then builds the channel list and selects the channel stored by
    /// SetDefaultChannel, which is type 0 with id 0 if it was never called.
    /// </summary>
    private void InitUI()
    {
        m_kPanelMain.transform.localPosition -= new Vector3(UIUtility.GetDockOffsetX(), 0.0f, 0.0f);

        Singleton<SYSRemotePlayerSystem>.Instance().ReqRemotePlayerDetailedInfo(PlayerData.Instance().GetPlayerID());
        m_kBtnSendTextMsg.SetActive(true);

        RenderUtility.LoadUITexture(m_kTexCurFace, "UI/Chat/icon_dx_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        m_eChatMode = EChatMode.ECM_Text;

        RefreshChannel();
        SelectChannel(m_nDefaultChannel, m_nTargetId);
    }

    /// <summary>
    /// Stores the channel that InitUI selects at Start; after Start it only changes the stored
    /// values, except for the friend case, which also selects at once. For the public channels the
    /// default channel and the target id get the same value.
    /// </summary>
    public void SetDefaultChannel(EChatMsgType eType, int nParam = 0)
    {
        switch (eType)
        {
            case EChatMsgType.CMT_World:
                {
                    m_nDefaultChannel = (int)EChatChannelType.CCT_WORLD;
                    m_nTargetId = (int)EChatChannelType.CCT_WORLD;
                }
                break;
            case EChatMsgType.CMT_Group:
                {
                    m_nDefaultChannel = (int)EChatChannelType.CCT_GROUP;
                    m_nTargetId = (int)EChatChannelType.CCT_GROUP;
                }
                break;
            case EChatMsgType.CMT_Team:
                {
                    m_nDefaultChannel = (int)EChatChannelType.CCT_TEAM;
                    m_nTargetId = (int)EChatChannelType.CCT_TEAM;
                }
                break;
            case EChatMsgType.CMT_Country:
                {
                    m_nDefaultChannel = (int)EChatChannelType.CCT_COUNTRY;
                    m_nTargetId = (int)EChatChannelType.CCT_COUNTRY;
                }
                break;
            case EChatMsgType.CMT_Friend:
                {    
                    // A friend chat is selected as a stranger-type channel whose id is the friend
                    // id passed in nParam.
                    m_nDefaultChannel = (int)EChatChannelType.CCT_STRANGER;
                    m_nTargetId = nParam;
                    SelectChannel(m_nDefaultChannel, m_nTargetId);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Stores type and id as the current selection, then walks every item: the one matching both
    /// gets state 0 and its messages are shown, and all others get 1 if unread or 2 if read. If no
    /// item matches, the selection is still stored and the message panel keeps its contents.
    /// </summary>
    public void SelectChannel(int nChannelType, int nChannelId)
    {
        m_nChannleType = nChannelType;
        m_nTargetId = nChannelId;

        foreach (UIChatChannelItem kItem in m_kChannelList)
        {
            if (kItem.GetChannelType() == nChannelType && kItem.GetChannelID() == nChannelId)
            {
                kItem.SetState(0);
                RefreshChatMsg(kItem.GetChatRecord());
            }
            else
            {
                if (kItem.GetChannelReadState() == false)
                {
                    kItem.SetState(1);
                }
                else
                {
                    kItem.SetState(2);
                }
            }
        }

    }

    /// <summary>
    /// If a stranger record with the same channel id already exists, nothing is added or selected;
    /// when bNewMsg is true the matching stranger items are only marked unread with state 1.
    /// </summary>
    public void AddChannel(ChatRecords kRecord, bool bNewMsg = false)
    {
        List<ChatRecords> kRecordList = Singleton<SYSChat>.Instance().GetChatRecords();
        foreach (ChatRecords kChatRecord in kRecordList)
        {
            // Duplicates are detected only for stranger channels; other record types go on to the
            // limit check.
            if (kChatRecord.channelID == kRecord.channelID && kChatRecord.channelType == (int)EChatChannelType.CCT_STRANGER)
            {
                if (bNewMsg == true)
                {
                    for (int i = 0; i < m_kChannelList.Count; ++i)
                    {
                        if (m_kChannelList[i].GetChannelID() == kChatRecord.channelID && 
                            m_kChannelList[i].GetChannelType() == (int)EChatChannelType.CCT_STRANGER)
                        {
                            m_kChannelList[i].SetState(1);
                        }
                    } 
                }
                return;
            }
        }

        // The limit counts records already stored in SYSChat; at the maximum a notice is shown and
        // the record is not added.
        if (kRecordList.Count >= Singleton<SYSChat>.Instance().GetMaxChannleCount())
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.Chat_ChannelNumLimit);
            return;
        }

        // The record is stored first so RefreshChannel builds an item for it, and only then can
        // SelectChannel find that item.
        Singleton<SYSChat>.Instance().AddChatRecords(kRecord);
        RefreshChannel();
        SelectChannel(kRecord.channelType, kRecord.channelID);
    }

    /// <summary>
    /// Removes the record from SYSChat, selects the world channel item and then rebuilds the list,
    /// so the selection runs against the items as they were before the rebuild.
    /// </summary>
    public void DeleteChannel(ChatRecords kRecord)
    {
        Singleton<SYSChat>.Instance().DeletChatRecord(kRecord);
        foreach (UIChatChannelItem kItem in m_kChannelList)
        {
            if (kItem.GetChannelType() == (int)EChatChannelType.CCT_WORLD)
            {
                SelectChannel(kItem.GetChannelType(), kItem.GetChannelID());
                RefreshChatMsg(kItem.GetChatRecord());
            }
        }

        RefreshChannel();
    }

    /// <summary>
    /// A null message list leaves both the shown messages and m_strTargetName unchanged, so the
    /// next send still uses the previous target name.
    /// </summary>
    public void RefreshChatMsg(ChatRecords kRecord)
    {
        List<ChatMessage> kMsgList = Singleton<SYSChat>.Instance().GetMsgList(kRecord);
        if (kMsgList == null)
        {
            return;
        }

        m_strTargetName = kRecord.channelName;

        UIChatContentPanel kPanel = m_kChatMsgPanel.GetComponent<UIChatContentPanel>();
        kPanel.RefreshMsg(kMsgList);
    }

    /// <summary>
    /// Fills the friend selection panel; the clicked object is not used.
    /// </summary>
    public void OnShowFriend(GameObject kGo)
    {
        m_kFriendPanel.SetData();
    }

    /// <summary>
    /// Checks run in order: channel conditions, blank text, then length. Newlines are stripped, a
    /// card or weapon attachment is serialized, and SYSChat sends everything before the input and
    /// attachments are cleared. Any failed check leaves the input as it was.
    /// </summary>
    private void OnSendMsg(GameObject kGo)
    {
		bool bCond = CheckCondition();
		if (bCond == false)
		{
			return;
		}
		
        // The length is taken before newlines are removed, so they count toward the limit; e.g.
        // "hi\n" counts 3 and is sent as "hi".
        int nLen = m_kWordInput.text.Length;
        // Trim makes an input of only spaces or newlines count as empty.
        if (m_kWordInput.text.Trim() == string.Empty)
		{
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.Chat_EmptyInput);
            return;
        }
		
        if (nLen > Singleton<SYSChat>.Instance().GetMaxWordNum())
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.Chat_WordNumLimit);
            return;
        }

        string strContent = m_kWordInput.GetComponent<UIInput>().text.Replace("\n", string.Empty);

        List<ChatItem> kSendList = new List<ChatItem>();
        ChatItem kItem = new ChatItem();
        // The card is checked first, so if both were set only the card goes out; iType 1 marks a
        // card and 2 a weapon, each serialized with NetReciever's serializer.
        if (m_kOneCard != null)
        {
            kItem.iType = 1;
            MemoryStream stream = new MemoryStream();
            NetReciever.m_kSerializer.Serialize(stream, m_kOneCard);
            // ToArray copies only the serialized data, not the stream's whole internal array.
            kItem.item = stream.ToArray();
            kSendList.Add(kItem);
        }
        else if (m_kOneWeapon != null)
        {
            kItem.iType = 2;
            MemoryStream stream = new MemoryStream();
            NetReciever.m_kSerializer.Serialize(stream, m_kOneWeapon);
            kItem.item = stream.ToArray();
            kSendList.Add(kItem);
        }

        Singleton<SYSChat>.Instance().SendMsg(m_nChannleType, m_strTargetName,m_nTargetId, strContent, kSendList, strItemName);

        ClearInput();
    }
	
	/// <summary>
	/// Per-channel send rules; the first rule that fails returns false, with a notice for most of
	/// them, though the cooldown and missing country data fail without one. Channel types not named
	/// here pass unless the type is 0.
	/// </summary>
	private bool CheckCondition()
	{
		if (m_nChannleType == (int)EChatChannelType.CCT_WORLD)
		{
            string strLimit;
            int nZhanliLimit;
            // The threshold comes from the Chat/ZhanliLimit config key, or 4900 when the key is
            // absent; a value that is not an integer makes int.Parse throw. It is compared with
            // the player's reserved value 0.
            if (!Singleton<UT_IniConfigSystem>.Instance().Get("Chat", "ZhanliLimit", out strLimit))
            {
                nZhanliLimit = 4900;
            }
            else
            {
                nZhanliLimit = int.Parse(strLimit);
            }

            if (PlayerData.Instance().GetReservedInt32Value(0) < nZhanliLimit)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.Chat_DisableWorld);

                return false;
            }

			if (Singleton<SYSChat>.Instance().GetChatCD() > 0)
			{
				//频繁发言
				return false;
			}
		}

        // Type 0 is rejected with a notice; it is also the selection InitUI makes when
        // SetDefaultChannel was never called.
        if (m_nChannleType == 0)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_ChatNotice01);

            return false;
        }
		
		if (m_nChannleType == (int)EChatChannelType.CCT_LEAGUE)	//联盟聊天
		{
			if (!SYSInfoSystem.Instance().IsOpened((int)GuildConstValue.OPEN_GRADE))
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Guild_Limit);

                return false;
            }

			SCGuildBaseInfo kGuildInfo = Singleton<SYSGuild>.Instance().OnGetGuildBaseInfo();
			// A guild id of 0 means the player is in no guild.
			if (0 == kGuildInfo.guild_info.id)
			{
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Guild_NotJoin);

				return false;
			}
		}

        if (m_nChannleType == (int)EChatChannelType.CCT_TEAM)
        {
            SCNotifyGlobalRoomInfo kTeamInfo = Singleton<SYSGuildTeamBattleSystem>.Instance().GetTeamInfo();
            // Missing team info or a room id of 0 blocks team chat.
            if (kTeamInfo == null || kTeamInfo.room_id == 0)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_ChatNotice08);

                return false;
            }
        }

        if (m_nChannleType == (int)EChatChannelType.CCT_COUNTRY)
        {
            CupCountryData kData = Singleton<SYSCupCountrySystem>.Instance().GetCupCountryData();
            if (kData == null)
            {
                return false;
            }

            if (Singleton<SYSChat>.Instance().GetChatCD() > 0)
            {
                //频繁发言
                return false;
            }

            string strLimit;
            int nZhanliLimit;
            // Same pattern as the world check, using the CupCountry/ZhanliLimit key or 20700 when
            // it is absent; the notice shows the limit in force.
            if (!Singleton<UT_IniConfigSystem>.Instance().Get("CupCountry", "ZhanliLimit", out strLimit))
            {
                nZhanliLimit = 20700;
            }
            else
            {
                nZhanliLimit = int.Parse(strLimit);
            }

            if (PlayerData.Instance().GetReservedInt32Value(0) < nZhanliLimit)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(string.Format(ConstString.UI_ChatDisable_CupCountry, nZhanliLimit));

                return false;
            }
        }
		
		return true;
	}

    /// <summary>
    /// Resets the text and both attachments; the stored card and weapon guids keep their old
    /// values.
    /// </summary>
    private void ClearInput()
    {
        m_kWordInput.text = string.Empty;
        m_kOneCard = null;
        m_kOneWeapon = null;
        strItemName = string.Empty;
    }

    private void OnTitleReturn()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_CHAT);
    }

    private void OnClose(GameObject kGo)
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_CHAT);
    }

    /// <summary>
    /// Opens one picker, chosen by the button that raised the click; each picker is placed at this
    /// panel's position offset by -1 on z and reports back through a handler in this class.
    /// </summary>
    private void OnAddItems(GameObject kGo)
    {
        if (kGo == m_kBtnFace)
        {
            GameObject kFaceSelect = ResourceMgr.LoadUIResources("UI/UI_Face_Select_Prefab");
            if (kFaceSelect == null)
            {
                return;
            }
            kFaceSelect.gameObject.transform.localPosition = base.gameObject.transform.localPosition + new Vector3(0, 0, -1);
            UIFaceSelect kFaceScript = kFaceSelect.GetComponent<UIFaceSelect>();
            kFaceScript.m_eventOnFaceSelect += OnFaceSelectOK;
        }
        else if (kGo == m_kBtnWarriors)
        {
            // The card list uses comparers added in this order: quality descending, Zhanli ability
            // descending, level descending, id ascending.
            CardSorter kSorter = new CardSorter();
            CardQualityComparer kQualitySorter =
                new CardQualityComparer(CardQualityComparer.QUALITY_SORT_TYPE.QST_BIG_IN_FRONT);
            CardAbilityComparer kAbilitySorter =
                new CardAbilityComparer(ECardAbility.CA_Zhanli, CardAbilityComparer.ABILITY_SORT_TYPE.ZST_BIG_IN_FRONT);
            CardLevelComparer kLevelSorter =
                new CardLevelComparer(CardLevelComparer.LEVEL_SORT_TYPE.LST_BIG_IN_FRONT);
            CardIdComparer kIdSorter =
                new CardIdComparer(CardIdComparer.ID_SORT_TYPE.IST_SML_IN_FRONT);
            kSorter.AddComparer(kQualitySorter);
            kSorter.AddComparer(kAbilitySorter);
            kSorter.AddComparer(kLevelSorter);
            kSorter.AddComparer(kIdSorter);

            CardListGenerator kGen = new CardListGenerator();
            kGen.SetSorter(kSorter);

            GameObject kSelct = Singleton<UIManager>.Instance().ShowSelectCardUI();
            if (kSelct == null)
            {
                return;
            }
            kSelct.transform.localPosition = base.gameObject.transform.localPosition + new Vector3(0, 0, -1);
            UICardSelect kSelctScript = kSelct.GetComponent<UICardSelect>();
            kSelctScript.m_eventOnCardSelect += OnCardSelectUIOK;
            kSelctScript.m_eventOnCardSelectCancel += OnCardSelectUICancel;
            kSelctScript.SetParams(kGen, ESelectMode.SM_Single, ESelectSortType.SST_None, false, null);
        }
        else if (kGo == m_kBtnWeapon)
        {
            List<MagicWeapon> kWeaponList = new List<MagicWeapon>();
            kWeaponList.AddRange(Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponList().Values);

            MagicWeaponSort kSorter = new MagicWeaponSort();
            // The weapon list is sorted in place before it reaches the picker, which is set to
            // single select.
            kSorter.Sort(kWeaponList, false);

            GameObject kScript = Singleton<UIManager>.Instance().ShowSelectWeaponUI();
            if (kScript == null)
            {
                return;
            }
            kScript.transform.localPosition = base.gameObject.transform.localPosition + new Vector3(0, 0, -1);
            UIWeaponList kWeaponScript = kScript.GetComponent<UIWeaponList>();
            kWeaponScript.SetMulitySelect(false);
            kWeaponScript.SetWeaponList(kWeaponList, string.Empty);

            kWeaponScript.gameObject.SetActive(true);
            kWeaponScript.m_eventOnWeaponSelect += onSelectWeaponOK;
        }
    }

    /// <summary>
    /// Only the first chosen face is used. The input keeps at most one face token: one found by
    /// GetFaceNameInMsg is replaced, otherwise the token is appended, and the face button icon then
    /// shows the chosen face.
    /// </summary>
    private void OnFaceSelectOK(List<int> nFaceList)
    {
        if (nFaceList.Count < 1)
        {
            return;
        }
        CSVChatFace.Item kItem = CSVChatFace.Instance().GetItem(nFaceList[0]);
        if (kItem == null)
        {
            return;
        }

        string strPicSign = kItem.StrIndex;

        string strCurFaceName = Singleton<SYSChat>.Instance().GetFaceNameInMsg(m_kWordInput.text);
        if (strCurFaceName != string.Empty)
        {
            m_kWordInput.text = m_kWordInput.text.Replace(strCurFaceName, strPicSign);
        }
        else
        {
            m_kWordInput.text += strPicSign;
        }

        RenderUtility.LoadUITexture(m_kTexCurFace, kItem.strPath, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
    }

    /// <summary>
    /// Only the first chosen card is used. With nothing attached, the card is stored and its
    /// bracketed name prefixed, e.g. "hello" becomes "[Name]hello". With an attachment present, the
    /// old bracketed name is replaced only if it is still in the text, which also drops the weapon,
    /// and a notice follows either way.
    /// </summary>
    private void OnCardSelectUIOK(List<int> nCardList)
    {
        if (nCardList.Count < 1)
        {
            return;
        }
        m_nCardGuid = nCardList[0];

        if (strItemName == string.Empty)
        {
            m_kOneCard = new SingleCard();
            // SetSingleCard fills m_kOneCard through its out parameter.
            Singleton<SYSCardSystem>.Instance().SetSingleCard(m_nCardGuid, out m_kOneCard);

            Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nCardGuid);
            if (kCard == null)
            {
                return;
            }
            strItemName = "[" + kCard.Name() + "]";
            m_kWordInput.text = strItemName + m_kWordInput.text;
        }
        else
        {
            m_kOneCard = new SingleCard();
            Singleton<SYSCardSystem>.Instance().SetSingleCard(m_nCardGuid, out m_kOneCard);

            Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nCardGuid);
            if (kCard == null)
            {
                return;
            }

            string strNewItemName = "[" + kCard.Name() + "]";
            string strMsg = m_kWordInput.text;
            if (strNewItemName != string.Empty && strMsg.IndexOf(strItemName) > -1)
            {
                m_kWordInput.text = m_kWordInput.text.Replace(strItemName, strNewItemName);
                strItemName = strNewItemName;
                m_kOneWeapon = null;
            }
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_ChatNotice12);
            
        }

    }
    private void OnCardSelectUICancel(List<int> nCardList)
    { }

    /// <summary>
    /// Same flow as OnCardSelectUIOK for weapons: the first weapon is attached by prefixing its
    /// bracketed name or swapped in by replacing the current one. The proto from FillWeaponProto is
    /// what OnSendMsg serializes.
    /// </summary>
    private void onSelectWeaponOK(List<int> nWeaponList)
    {
        if (nWeaponList.Count < 1)
        {
            return;
        }

        m_nWeaponGuid = nWeaponList[0];

        if (strItemName == string.Empty)
        {
            m_kOneWeapon = new OneMagicWeapon();
            MagicWeapon weapon = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(m_nWeaponGuid);
            if (weapon == null)
            {
                return;
            }
            strItemName = GetWeaponFixName(weapon);
            m_kWordInput.text = strItemName + m_kWordInput.text;
           
            m_kOneWeapon = Singleton<SYSMagicWeapon>.Instance().FillWeaponProto(weapon);

        }
        else
        {
            string strMsg = m_kWordInput.text;
            MagicWeapon weapon = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(m_nWeaponGuid);

            if (weapon == null)
            {
                return;
            }
            string strNewItemName = GetWeaponFixName(weapon);
            if (strNewItemName != string.Empty && strMsg.IndexOf(strItemName) > -1)
            {
                m_kWordInput.text = strMsg.Replace(strItemName, strNewItemName);
                strItemName = strNewItemName;
                m_kOneCard = null;
            }
            // The weapon proto is set whether or not the name in the text was replaced.
            m_kOneWeapon = Singleton<SYSMagicWeapon>.Instance().FillWeaponProto(weapon);
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_ChatNotice12);
        }
    }

    /// <summary>
    /// Builds the bracketed name used in the input: enhance level 3 gives "[Name+3]", level 0 or
    /// less gives "[Name]", and a null weapon gives an empty string.
    /// </summary>
    private string GetWeaponFixName(MagicWeapon weapon)
    {
        if (weapon == null)
        {
            return string.Empty;
        }

        int nEnhanceLev = weapon.GetEnhanceLev();
        string strName = string.Empty;
        if (nEnhanceLev > 0)
        {
            strName = "[" + weapon.GetName() + "+" + weapon.GetEnhanceLev() + "]";
        }
        else
        {
            strName = "[" + weapon.GetName() + "]";
        }
        return strName;
    }

    /// <summary>
    /// Keeps attachments in step with the text after each edit: the face icon returns to the
    /// default when no face token remains, and a card or weapon whose name no longer appears is
    /// dropped along with strItemName.
    /// </summary>
    private void CheckText()
    {
        string strCurFaceName = Singleton<SYSChat>.Instance().GetFaceNameInMsg(m_kWordInput.text);
        if (strCurFaceName == string.Empty)
        {
            RenderUtility.LoadUITexture(m_kTexCurFace, "UI/Chat/icon_dx_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        }

        if (m_kOneCard != null)
        {
            Card kCard = new Card();
            kCard.SetCsvId(m_kOneCard.cardID);
            kCard.SetAdvancedLevel(m_kOneCard.cardAdvLevel);

            // GetWarriornameInMsg gets a temporary Card built from the attached card's id and
            // advanced level; an empty result means the name was edited away.
            string strCardName = Singleton<SYSChat>.Instance().GetWarriornameInMsg(m_kWordInput.text, kCard);
            if (strCardName == string.Empty)
            {
                m_kOneCard = null;
                strItemName = string.Empty;
                Debug.LogWarning("card = null");
            }
        }

        if (m_kOneWeapon != null)
        {
            MagicWeapon weapon = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(m_nWeaponGuid);
            if (weapon == null)
            {
                return;
            }
            // The name is rebuilt from the current weapon each time, so a changed enhance level
            // changes the name expected in the text; if the weapon is no longer found, the
            // attachment is kept.
            strItemName = GetWeaponFixName(weapon);
            if (m_kWordInput.text.Contains(strItemName) == false)
            {
                m_kOneWeapon = null;
                strItemName = string.Empty;
                Debug.LogWarning("weapon = null");
            }
        }
    }

    /// <summary>
    /// Starts the remote player detail request; Update opens the character panel once the detail
    /// flag changes, provided m_nRemotePlayerId is nonzero.
    /// </summary>
    public void OnReqRemotePlayerInfo(uint id)
    {
        m_nRemotePlayerId = id;
        Singleton<SYSRemotePlayerSystem>.Instance().ReqRemotePlayerDetailedInfo(id);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)NetworkConstValue.SC_REMOTE_PLAYER_DETAILED_INFO, 0.1f, 3.0f);
    }

    /// <summary>
    /// Opens the character panel at z -2 with the details already stored for nId; it sends no
    /// request.
    /// </summary>
    private void OnShowPlayerInfo(uint nId)
    {
        GameObject kGo = Singleton<UIManager>.Instance().ShowCharInfoUI();
        if (kGo == null)
        {
            return;
        }
        kGo.transform.localPosition = new Vector3(0, 0, -2);

        UICharacterInfo kUI = kGo.GetComponent<UICharacterInfo>();
        if (kUI == null)
        {
            return;
        }
        kUI.SetData(Singleton<SYSRemotePlayerSystem>.Instance().GetRemotePlayerDetailedInfo(nId), true);
    }
}
