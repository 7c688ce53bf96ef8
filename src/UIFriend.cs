/*
 * Drives the friend screen: it shows the player's own showcase card and friend ID, a pooled list
 * of friends with gift counters, and a panel of incoming friend requests. Start wires the buttons
 * and asks the friend system for data. Update then polls PlayerData dirty flags each frame and,
 * when the matching flag changes, rebuilds the friend list, the request panel or the own-card
 * area, or opens the character info view. A friend item click stores the selected player's ID and
 * name through SetSelectFriend, and the gift, delete, view and chat buttons act on that stored
 * selection. Once the list has been filled, friend data is re-requested every 60 seconds of server
 * time.
 */
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;


public class UIFriend : MonoBehaviour
{
    public GameObject m_kPanelMain;
    public GameObject m_kPanelAddFriend;
    public GameObject m_kPanelReqFriend;

    public UIGrid m_kGirdBase;
    public GameObject m_kBtnFriendItem;

    public GameObject m_kBtnAddFriend;
    public GameObject m_kBtnGift;
    public GameObject m_kBtnDeleteFriend;
    public GameObject m_kBtnViewFriend;
    public GameObject m_kBtnReqFriend;
    public GameObject m_kBtnHelp;
    public GameObject m_kBtnCore;
    public GameObject m_kBtnAddFriendConfirm;
    public GameObject m_kBtnAddFriendInput;
    public UILabel m_kLabAddFriendInput;
    public GameObject m_kBtnAddChat;

    public UILabel m_kLabSendGift;
    public UILabel m_kLabGetGift;
    public UILabel m_kLabMyFriendNum;
    public UILabel m_kLabMyFriendTroopName;
	public UILabel m_kLabFriendID;

    private UIPlayerCard m_kUIPlayerCard;
    public UIFriendSelectPanel m_kSelectPanel;

    private List<UIFriendBaseItem> m_kBaseList = new List<UIFriendBaseItem>();
	/// <summary>
	/// Size of the item pool built once in RefreshFriendList. SetSelectFriend also loops over this
	/// many entries, so it relies on the pool having been built.
	/// </summary>
	private int Max_Friend_Count = 100;

    private sanguoprotocol.FriendAesst kFriendAesst;
    /// <summary>
    /// Last seen dirty flags of the friend asset and the request list. Both start at 0, so the
    /// first Update rebuilds each view unless the store's flag is still 0.
    /// </summary>
    private int m_nDataDirtyflag;
    private int m_nReqDataDirtyflag;

    /// <summary>
    /// Server time of the last friend list rebuild or automatic request. It stays 0 until
    /// RefreshFriendList first runs, which keeps the 60 second re-request off until then.
    /// </summary>
    private ulong m_nCDTime ;
    private int m_nRefreshCD = 60; //秒

	/// <summary>
	/// Taken at construction, so a detail change from before this screen opened does not pop up the
	/// character info view.
	/// </summary>
	private int m_nDetailFlag = PlayerData.Instance ().GetDataDirtyFlag (DataTypeIndex.DTI_RemotePlayerDetailedInfo);

    private int m_nUserFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_User);


    /// <summary>
    /// ID of the friend picked in the list. 0 means none, and the action handlers reject values of
    /// 0 or below.
    /// </summary>
    private int m_iSelectPlayerID;

    /// <summary>
    /// OnReturn clears this when it only closes a sub-panel. The next OnTitleReturn then skips
    /// closing the whole screen and just sets the flag back.
    /// </summary>
    private bool m_bClose = true;

    private string m_strSelectPlayerName;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(m_kBtnAddFriend).onClick += OnBtnAddFriend;
        UIEventListener.Get(m_kBtnGift).onClick += OnBtnGift;
        UIEventListener.Get(m_kBtnDeleteFriend).onClick += OnBtnDelete;
        UIEventListener.Get(m_kBtnViewFriend).onClick += OnBtnViewTroops;
        UIEventListener.Get(m_kBtnReqFriend).onClick += OnBtnReqFriend;
        UIEventListener.Get(m_kBtnHelp).onClick += OnBtnHelp;
        UIEventListener.Get(m_kBtnAddFriendConfirm).onClick += OnBtnAddFriendConfirm;
        UIEventListener.Get(m_kBtnAddChat).onClick += OnBtnAddChat;
        // Assigned with = rather than +=, so it replaces any click handler already on this button.
        UIEventListener.Get(m_kBtnCore).onClick = OnCore;

        Singleton<UIManager>.Instance().AddTitleToPanel(m_kPanelMain.transform.parent.gameObject);
        // The select panel must be initialised before refreshReqUI, driven from Update, fills it.
        m_kSelectPanel.Init();
        RefreshBaseUI();
		// Only asks for data; the list fills later, when Update sees the friend asset flag change.
		Singleton<SYSFriendSystem>.Instance().ReqFriendInfo((int)PlayerData.Instance().GetPlayerID());
    }

    // Update is called once per frame
    void Update()
    {
        int nDataDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_FriendAsset);
        if (m_nDataDirtyflag != nDataDirtyFlag)
        {
            m_nDataDirtyflag = nDataDirtyFlag;
            RefreshFriendList();
        }

        nDataDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_FriendReqList);
        if (m_nReqDataDirtyflag != nDataDirtyFlag)
        {
            m_nReqDataDirtyflag = nDataDirtyFlag;
            refreshReqUI();
        }

        if (m_nCDTime != 0)
        {
            // Elapsed seconds since the last rebuild or request. For example, rebuilt at 1000 and
            // now 1060 gives 60, which meets m_nRefreshCD, so a new request is sent and the timer
            // restarts.
            ulong CDTime = Singleton<UT_TimeSystem>.Instance().GetServerTime() - m_nCDTime;
            if ((int)CDTime >= m_nRefreshCD)
            {
                Singleton<SYSFriendSystem>.Instance().ReqFriendInfo((int)PlayerData.Instance().GetPlayerID());
                m_nCDTime = Singleton<UT_TimeSystem>.Instance().GetServerTime();
            }
        }


		int nDetailFlag = PlayerData.Instance ().GetDataDirtyFlag (DataTypeIndex.DTI_RemotePlayerDetailedInfo);
		if (nDetailFlag != m_nDetailFlag) {
			m_nDetailFlag = nDetailFlag;
			// Detail is shown only when the view is not already open and a friend is selected, as
			// after OnBtnViewTroops. This return also skips the user flag check below for this
			// frame; that check runs on a later frame.
			if(Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_CHAR_INFO) || m_iSelectPlayerID == 0)
                return;
			GameObject rObj = Singleton<UIManager>.Instance().ShowCharInfoUI();
			UICharacterInfo rUI = rObj.GetComponent<UICharacterInfo>();
			if(rUI == null)
				return;
			rUI.SetData(Singleton<SYSRemotePlayerSystem>.Instance().GetRemotePlayerDetailedInfo((uint)m_iSelectPlayerID), true);
		} 

        // A change to the user data redraws the own-card area and the friend ID label.
        int nUserFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_User);
        if (nUserFlag != m_nUserFlag)
        {
            m_nUserFlag = nUserFlag;
            RefreshBaseUI();
            return;
        }

    }

    void RefreshBaseUI()
    {
        // The player card is created and placed under the main panel only once, then reused on
        // later refreshes.
        if (m_kUIPlayerCard == null)
        {
            m_kUIPlayerCard = UICardFactory.GetUIPlayerCard();
            UIManager.AddChild(m_kPanelMain, m_kUIPlayerCard.gameObject);
            m_kUIPlayerCard.gameObject.transform.localPosition = new Vector3(-277.29f, 37f, -2.0f);
            m_kUIPlayerCard.gameObject.transform.localScale = new Vector3(0.58f, 0.58f, 1.0f);
        }

        // 0 means no showcase card is set, so the strongest card in the troops is used instead. A
        // negative result hides the card and clears the skill text.
        int guid = PlayerData.Instance().GetShowCardID();
        if (guid == 0)
        {
            guid = SYSBuduiSystem.GetMaxZhanliGuiIDInTroops();
        }
        if (guid >= 0)
        {
            m_kUIPlayerCard.gameObject.SetActive(true);

            m_kUIPlayerCard.SetCardGuid(guid, null, EBigCardDisplayType.DT_Big);

            Card rCard = Singleton<SYSCardSystem>.Instance().FindOneCard(guid);
            SYSBattleSystem.CSVSkillItem rFriendTroop = Singleton<SYSBattleSystem>.Instance().GetCSVSkill(rCard.FriendSkillId());
            if (rFriendTroop != null)
                m_kLabMyFriendTroopName.text = "[fedc6f]" + ConstString.FriendSkill + "[-]" + rFriendTroop.strName + '\n' + rFriendTroop.strBrife;
        }
        else
        {
            m_kUIPlayerCard.gameObject.SetActive(false);
            m_kLabMyFriendTroopName.text = string.Empty;
        }

        m_kLabFriendID.text = ConstString.UI_FRIEND_YouFriendID + " " + GetMyFriendID();
    }


    void RefreshFriendList()
    {
        // The pool of Max_Friend_Count items is cloned from the template once, and the template
        // itself is hidden; later calls only rebind data.
        if (m_kBaseList.Count < 1)
        {
            m_kBtnFriendItem.SetActive(false);
            for (int i = 0; i < this.Max_Friend_Count; ++i)
            {
                GameObject BtnItem = NGUITools.AddChild(m_kGirdBase.gameObject, m_kBtnFriendItem);
                m_kBaseList.Add(BtnItem.GetComponent<UIFriendBaseItem>());
            }
        }


        FriendAesst rAst = PlayerData.Instance().GetDataObject<FriendAesst>(DataTypeIndex.DTI_FriendAsset);   // 朋友资产流水
        int nSendCount = 0;
        int nReciveCount = 0;

        if (rAst != null)
        {
            nSendCount = rAst.iSendGiftCount;
            nReciveCount = rAst.iReciveGiftCount;
        }

        // Both counters are shown against a fixed maximum of 3.
        m_kLabSendGift.text = string.Format(ConstString.UI_FriendNotice03, nSendCount, 3);
        m_kLabGetGift.text = string.Format(ConstString.UI_FriendNotice03, nReciveCount, 3);


        int nFriendNum = 0;
        if (rAst != null && rAst.kFriendAesst != null)
        {
            nFriendNum = rAst.kFriendAesst.Count;
        }
        m_kLabMyFriendNum.text = string.Format(ConstString.FriendCount, nFriendNum, rAst != null ? rAst.iFriendLimit : 0);

        // With no asset or no friend list the grid is hidden, but the counters above have already
        // been set to zero values.
        if (rAst == null || rAst.kFriendAesst == null)
        {
            m_kGirdBase.gameObject.SetActive(false);
            return;
        }
        m_kGirdBase.gameObject.SetActive(true);


        // Online friends (bOnLine 1) come first, then offline ones (bOnLine 0), each group in
        // server order. Entries with any other value are not shown.
        List<FriendData> ListData = new List<FriendData>();

        foreach (FriendData Data in rAst.kFriendAesst)
        {
            if (Data.bOnLine == 1) 
            {
                ListData.Add(Data);
            }
        }
        foreach (FriendData Data in rAst.kFriendAesst)
        {
            if (Data.bOnLine == 0) 
            {
                ListData.Add(Data);
            }
        }

        // Each pooled item up to the friend count gets its index, used for the highlight, and its
        // data; SetData activates it. The rest are hidden, so 3 friends leave 97 items inactive.
        for (int i = 0; i < m_kBaseList.Count; i++)
        {

            if (i < ListData.Count)
            {
                m_kBaseList[i].Init(this, i);
                m_kBaseList[i].SetData(ListData[i]);
            }
            else
            {
                m_kBaseList[i].gameObject.SetActive(false);
            }
        }

        m_kGirdBase.repositionNow = true;
        // Restarts the auto-refresh timer that Update checks.
        m_nCDTime = Singleton<UT_TimeSystem>.Instance().GetServerTime();
    }

    void refreshReqUI()
    {
        // The panel is cleared and rebuilt from scratch each time the request list changes.
        m_kSelectPanel.Reset();
        FriendReqList data = PlayerData.Instance().GetDataObject<FriendReqList>(DataTypeIndex.DTI_FriendReqList);
        // With no request data, the prompt on the request button is turned off.
        if (data == null || data.kFriendReqList == null)
        {
            UIPromptManager.BindPromptForButton(m_kBtnReqFriend, false, false);
            return;
        }

        int iDataCount = data.kFriendReqList.Count;
        for (int i = 0; i < iDataCount; i++)
        {
            if (data.kFriendReqList[i] == null)
                continue;

            m_kSelectPanel.AddItem(data.kFriendReqList[i]);
        }

        if (m_kSelectPanel.m_kGirdBase == null)
            return;

        UIGrid rGrid = m_kSelectPanel.m_kGirdBase.GetComponent<UIGrid>();
        if(rGrid != null)
            rGrid.repositionNow = true;
        
        // The prompt follows the raw entry count, null entries included.
        UIPromptManager.BindPromptForButton(m_kBtnReqFriend, iDataCount > 0, false);
    }

    void OnTitleReturn()
    {
        if (m_bClose)
        {
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_FRIEND);
        }

        m_bClose = true;
    }

    /// <summary>
    /// 点击添加好友按钮 弹出添加好友框
    /// </summary>
    void OnBtnAddFriend(GameObject go)
    {
        // Toggles the add-friend panel, so a second click closes it.
        m_kPanelAddFriend.SetActive(!m_kPanelAddFriend.activeSelf);
    }

    /// <summary>
    /// 删除按钮
    /// </summary>
    void OnBtnDelete(GameObject go)
    {
        if (m_iSelectPlayerID <= 0)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Friend_SelectOneFriend);
            return;
        }
        // Only the confirm callback sends the delete; cancel just closes the dialog.
        string strContent = string.Format(ConstString.UI_Friend_DelFriend);
        GameObject rUIMessage = Singleton<UIManager>.Instance().ShowConfirmAskUI(strContent);
        rUIMessage.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnSendDelFriendReq;
        rUIMessage.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
    }

    void OnSendDelFriendReq()
    {
        Singleton<SYSFriendSystem>.Instance().ReqDeleteFriend(m_iSelectPlayerID);  
        // Clears the selection so the buttons no longer act on the removed friend.
        m_iSelectPlayerID = 0;
    }

    void OnCloseAskUI()
    {        
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }

    /// <summary>
    /// 赠送按钮
    /// </summary>
    void OnBtnGift(GameObject go)
    {
        if (m_iSelectPlayerID <= 0)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Friend_SelectOneFriend);
            return;
        }

        FriendAesst data = PlayerData.Instance().GetDataObject<FriendAesst>(DataTypeIndex.DTI_FriendAsset);

        if (data == null)
        {
            return;
        }

        // Refuses once the sent gift count reaches the friend system's maximum.
        if (data.iSendGiftCount >= Singleton<SYSFriendSystem>.Instance().GetMaxSendGiftCount())
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Friend_NoFriendValue);
            return;
        }

        Singleton<SYSFriendSystem>.Instance().ReqGiveJunLin(m_iSelectPlayerID);
    }

    /// <summary>
    /// 好友勇士
    /// </summary>
    void OnBtnViewTroops(GameObject go)
    {
        if (m_iSelectPlayerID == 0)
        {
            return;
        }

        // Update opens the character info view for m_iSelectPlayerID once the remote detail dirty
        // flag changes.
        Singleton<SYSRemotePlayerSystem>.Instance().ReqRemotePlayerDetailedInfo((uint)m_iSelectPlayerID);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)eMsgOperateResult.OR_RemotePlayerDetailed, 0.1f, 3.0f);
    }

    /// <summary>
    /// 好友申请
    /// </summary>
    void OnBtnReqFriend(GameObject go)
    {
        // Clears the add-friend input text while toggling the request panel.
        m_kLabAddFriendInput.text = string.Empty;
        m_kPanelReqFriend.SetActive(!m_kPanelReqFriend.activeSelf);

    }
    /// <summary>
    /// 请求按钮
    /// </summary>
    void OnBtnAddFriendConfirm(GameObject go)
    {

        if (m_kLabAddFriendInput != null && m_kLabAddFriendInput.text != string.Empty)
        {
            // IDs of 0 or below are ignored. The add panel is toggled either way, so it closes
            // after a confirm.
            int id = System.Convert.ToInt32(m_kLabAddFriendInput.text);
            if (id > 0)
            {
                Singleton<SYSFriendSystem>.Instance().ReqAddByFriendID(id);
            }
        }
        m_kPanelAddFriend.SetActive(!m_kPanelAddFriend.activeSelf);
    }

    /// <summary>
    /// 帮助按钮 显示帮助描述
    /// </summary>
    void OnBtnHelp(GameObject go)
    {
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP);
    }

    public void SetSelectFriend(int iPlayerID, int iIndex, string strName)
    {
        // Highlights only the item at iIndex. The stored ID and name are what the gift, delete,
        // view and chat handlers use.
        for (int i = 0; i < this.Max_Friend_Count; ++i)
        {
            if (m_kBaseList[i] != null)
            {
                m_kBaseList[i].SetSelectData(iIndex == i);
            }
        }
        m_strSelectPlayerName = strName;
        m_iSelectPlayerID = iPlayerID;
    }

    void OnReturn()
    {

        // Back closes an open sub-panel first, the add panel before the request panel, and only
        // closes the screen when neither is open.
        if (m_kPanelAddFriend.activeSelf)
        {
            m_kPanelAddFriend.SetActive(false);
            m_bClose = false;
            return;
        }

        if (m_kPanelReqFriend.activeSelf)
        {
            m_kPanelReqFriend.SetActive(false);
            m_bClose = false;
            return;
        }
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_FRIEND);
		// Leaving the screen switches the scene music back to the city theme.
		AudioPlayer.Instance ().Play (AUDIO_TYPE.AT_SCENE_BGM, "cityBG/city01",true,1);	// 切回城市背景音乐
    }

    void OnBtnAddChat(GameObject kGo)
    {
        if (m_iSelectPlayerID <= 0)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Friend_SelectOneFriend);
            return;
        }

        FriendAesst data = PlayerData.Instance().GetDataObject<FriendAesst>(DataTypeIndex.DTI_FriendAsset);

        if (data == null || data.kFriendAesst == null)
        {
            return;
        }

        // Blocks chat only if the selected ID is found in the asset list as offline; an ID not in
        // the list passes.
        for (int i = 0; i < data.kFriendAesst.Count; i++)
        {
            if (data.kFriendAesst[i].iPlayerID == m_iSelectPlayerID)
            {
                if (data.kFriendAesst[i].bOnLine == 0)
                {
                    SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.Chat_FriendOffline);
                    return;
                }
            }
        }


        // A new friend-channel record with no messages, keyed by the selected player's ID and
        // named after that player.
        ChatRecords cBeginitem = new ChatRecords();	//私聊新条目
        cBeginitem.channelType = (int)EChatMsgType.CMT_Friend;
        cBeginitem.channelID = m_iSelectPlayerID;
        cBeginitem.msgList = new List<ChatMessage>();
        cBeginitem.beRead = true;
        cBeginitem.channelName = m_strSelectPlayerName;

        GameObject rObj = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_CHAT, -1, -1);
        if (rObj == null)
            return;

        UIChat rUI = rObj.GetComponent<UIChat>();
        if (rUI == null)
            return;

        // Subtracting (0,0,-1) gives the chat window a z one greater than this screen's.
        rObj.transform.localPosition = gameObject.transform.localPosition - new Vector3(0, 0, -1);       // 层级控制

        rUI.AddChannel(cBeginitem, false);
        rUI.SetDefaultChannel(EChatMsgType.CMT_Friend, m_iSelectPlayerID);


        // With m_bClose normally true, this closes the friend screen behind the chat.
        OnTitleReturn();

    }

    void OnCore(GameObject kGo)
    {
        // Builds a single-select card picker. The filter removes cards in the showcase-card using
        // state, and the sorter orders by quality, then zhanli, then level, largest first.
        CardFilterController rFilter = new CardFilterController();
        CardUsingFilter rStateFilter = new CardUsingFilter(CardUsingFilter.USING_FILTER_TYPE.UTF_REMOVE, true);
        rStateFilter.AddUsingState(ECardUsingState.CUS_ShowCard);
        rFilter.AddFilter(rStateFilter);
        
        CardSorter rSorter = new CardSorter();
        CardQualityComparer rQualityCmp = new CardQualityComparer(CardQualityComparer.QUALITY_SORT_TYPE.QST_BIG_IN_FRONT);
        CardAbilityComparer rAbilityCmp = new CardAbilityComparer(ECardAbility.CA_Zhanli, CardAbilityComparer.ABILITY_SORT_TYPE.ZST_BIG_IN_FRONT, 0);
        CardLevelComparer rLevelCmp = new CardLevelComparer(CardLevelComparer.LEVEL_SORT_TYPE.LST_BIG_IN_FRONT);
        rSorter.AddComparer(rQualityCmp);
        rSorter.AddComparer(rAbilityCmp);
        rSorter.AddComparer(rLevelCmp);

        CardListGenerator cRarityGenerator = new CardListGenerator();
        cRarityGenerator.SetFitlerController(rFilter);
        cRarityGenerator.SetSorter(rSorter);
       
        GameObject rObj = Singleton<UIManager>.Instance().ShowSelectCardUI();        
        if (rObj == null)
            return;

        UICardSelect rUI = rObj.GetComponent<UICardSelect>();
        rUI.m_eventOnCardSelect += OnCardSelectUIOK;
        rUI.m_eventOnCardSelectCancel += OnCardSelectUICancel;
        rUI.SetParams(cRarityGenerator, ESelectMode.SM_Single, ESelectSortType.SST_None);

    }

    /// <summary>
    /// The picker may return an empty list; otherwise the first card is requested as the showcase
    /// card.
    /// </summary>
    void OnCardSelectUIOK(List<int> nCardList)
    {
        if (nCardList.Count < 1)
        {
            return;
        }
        Singleton<SYSCardSystem>.Instance().OnReqSetShowCard(nCardList[0]);
    }

    void OnCardSelectUICancel(List<int> nCardList)
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }

    /// <summary>
    /// Combines avatar and player ID. For example, avatar 3 and player 4567 give 3 * 100000000 +
    /// 4567 = 300004567.
    /// </summary>
    uint GetMyFriendID()
    {
        uint playerID = PlayerData.Instance().GetPlayerID();
        uint charAvatarID = ((uint)PlayerData.Instance().GetCharAvatarID()) * 100000000;
        return playerID + charAvatarID;
    }
}
