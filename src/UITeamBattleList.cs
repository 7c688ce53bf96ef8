/*
 * Shows a paged list of team battle rooms, either the rooms the player was invited to or all rooms
 * still preparing, with five rooms per page. Each SetData overload stores the server reply, clones
 * the five row objects from a template on its first call, works out the page count and calls
 * RefreshUI. RefreshUI hides every row and fills only those that have data on the current page.
 * Each row shows the room id, leader, average fighting power and member count, and offers a join
 * button while the room has space. The arrow buttons step the page, and a change in the
 * operation-error dirty flag shows a notice and redraws the current page.
 */
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;

/// <summary>
/// One row of the list. SetData fills it from one room and keeps the room id for the join request.
/// </summary>
public class UITeamBattleListItem : MonoBehaviour {

    public UILabel m_kLabId;
    public UILabel m_kLabLeaderName;
    public UILabel m_kLabZhanli;
    public UILabel m_kLabMemberCount;
    public GameObject m_kBtnJoin;

    /// <summary>
    /// Set in SetData and sent by OnJoin, so a reused row always joins the room it currently
    /// displays.
    /// </summary>
    private uint m_nTeamId;

    public void SetData(GlobalWarRoomInfo data)
    {
        if(null == data)
        {
            return;
        }
        m_nTeamId = data.room_id;
        m_kLabId.text = m_nTeamId.ToString();
        m_kLabLeaderName.text = data.master_name;
        m_kLabZhanli.text = data.avg_fighting.ToString();
        // The room capacity comes from the first entry of the CSVGlobalWar table. If that entry is
        // missing, the method returns after writing the id, leader and fighting labels, without
        // touching the member count or the join button and without activating the row.
        CSVGlobalWar.Item item = CSVGlobalWar.Instance().GetItem(1);
        if(null == item)
        {
            return;
        }
        int nMaxCount = item.nPlayerCountPerRoom;
        m_kLabMemberCount.text = data.mem_count + "/" + nMaxCount;
        // For example, 3 members and a capacity of 5 gives "3/5" and a visible join button; at 5
        // members the button is hidden.
        if(data.mem_count < nMaxCount)
        {
            m_kBtnJoin.SetActive(true);
            // Removing the handler before adding it keeps exactly one OnJoin subscription when the
            // same pooled row is filled again on every refresh.
            UIEventListener.Get(m_kBtnJoin).onClick -= OnJoin;
            UIEventListener.Get(m_kBtnJoin).onClick += OnJoin;
        }
        else
        {
            m_kBtnJoin.SetActive(false);
        }
        gameObject.SetActive(true);
    }
	
    void OnJoin(GameObject kGo)
    {
        Singleton<SYSGuildTeamBattleSystem>.Instance().OnReqJoinTeam(m_nTeamId);
    }
}

public class UITeamBattleList : MonoBehaviour {

    /// <summary>
    /// Records which stored reply RefreshUI reads from. The last SetData overload called decides
    /// it.
    /// </summary>
    enum EListType
    {
        ELT_Invite = 0,
        ELT_All,
    }

    /// <summary>
    /// Rows per page and also the number of row objects cloned. RefreshUI indexes rows 0 to 4
    /// directly, so it relies on the list holding this many.
    /// </summary>
    private const int Max_ItemNum_EachPage = 5;
    private EListType eType;
    /// <summary>
    /// The current page, counted from 1. Zero means no SetData has run yet, and Update then skips
    /// the redraw because no rows exist.
    /// </summary>
    private int m_nPageNum = 0;
    private int m_nMaxPage = 0;

    public UITeamBattle m_kPanelBase;
    public UITeamBattleSearch m_kPanelSearch;
    public UILabel m_kLabTitle;
    public GameObject m_kBtnClose;
    public GameObject m_kBtnHelp;
    public GameObject m_kBtnSearch;
    public GameObject m_kBtnLArrow;
    public GameObject m_kBtnRArrow;
    public UILabel m_kLabPage;
    public UITeamBattleListItem m_kItem;
    public UIGrid m_kGrid;
    public UnityEngine.Animation m_kAni;

    private List<UITeamBattleListItem> m_kItemList = new List<UITeamBattleListItem>();
    private sanguoprotocol.SCGlobalGetAllPreparingRooms m_kTeamList = new  sanguoprotocol.SCGlobalGetAllPreparingRooms();
    private sanguoprotocol.SCGlobalGetAllInviteList m_kInviteTeamList = new sanguoprotocol.SCGlobalGetAllInviteList();

    /// <summary>
    /// The field initializer records the flag value when the component is created, so only later
    /// changes count as new errors.
    /// </summary>
    int m_nErrorFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_OpreationError);

    void Update()
    {
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_GuildTeamBattle_OpreationError);
        if(m_nErrorFlag != nFlag)
        {
            m_nErrorFlag = nFlag;
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_TeamBattle_Notice13);
            // Only redraws once a list has been shown, because before the first SetData there are
            // no rows to index.
            if(0 != m_nPageNum)
            {
                RefreshUI(m_nPageNum);
            }
        }
    }

    void Start()
    {
        UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        UIEventListener.Get(m_kBtnHelp).onClick += OnHelp;
        UIEventListener.Get(m_kBtnSearch).onClick += OnSearch;
        UIEventListener.Get(m_kBtnLArrow).onClick += OnChangePage;
        UIEventListener.Get(m_kBtnRArrow).onClick += OnChangePage;
        m_kAni.Play();
    }

    /// <summary>
    /// Handles the invite list. Rows are cloned under the grid only when none exist yet. If a clone
    /// lacks the row component, the method returns without storing the list.
    /// </summary>
    public void SetData(SCGlobalGetAllInviteList kList)
    {
        if (null == m_kItemList || 0 == m_kItemList.Count)
        {
            m_kItem.gameObject.SetActive(false);
            for (int i = 0; i < Max_ItemNum_EachPage; ++i)
            {
                GameObject kItemObj = NGUITools.AddChild(m_kGrid.gameObject, m_kItem.gameObject);
                UITeamBattleListItem kItem = kItemObj.GetComponent<UITeamBattleListItem>();
                if(null == kItem)
                {
                    return;
                }
                m_kItemList.Add(kItem);
            }
        }

        m_kInviteTeamList = kList;
        eType = EListType.ELT_Invite;
        // Only the first call starts at page 1; later calls keep the page the player is on.
        if(0 == m_nPageNum)
        {
            m_nPageNum = 1;
        }
        // With no invites the page count is 0, so the label reads "1/0" and the right arrow can
        // never advance.
        if(null == m_kInviteTeamList || null == m_kInviteTeamList.room_list || null == m_kInviteTeamList.room_list.room_list || m_kInviteTeamList.room_list.room_list.Count < 1)
        {
            //没有列表
            m_nMaxPage = 0;
            m_kBtnSearch.gameObject.SetActive(false);
            m_kLabTitle.text = ConstString.UI_TeamBattle_Notice15;
            gameObject.SetActive(true);
            RefreshUI(m_nPageNum);
        }
        else
        {
            int nCount = m_kInviteTeamList.room_list.room_list.Count;
            // This is ceiling division. For 12 rooms, 12 / 5 = 2 with remainder 2, giving 3 pages.
            // For 10 rooms the result is exactly 2.
            m_nMaxPage = nCount % Max_ItemNum_EachPage == 0 ? nCount / Max_ItemNum_EachPage : nCount / Max_ItemNum_EachPage + 1;
            // The search popup is only offered for the list of all rooms, not for invites.
            m_kBtnSearch.gameObject.SetActive(false);
            m_kLabTitle.text = ConstString.UI_TeamBattle_Notice15;
            gameObject.SetActive(true);
            RefreshUI(m_nPageNum);
        }
    }

    public void SetData(SCGlobalGetAllPreparingRooms kList)
    {
        if(null == m_kItemList || 0 == m_kItemList.Count)
        {
            m_kItem.gameObject.SetActive(false);
            for(int i = 0; i < Max_ItemNum_EachPage; ++i)
            {
                GameObject kItemObj = NGUITools.AddChild(m_kGrid.gameObject, m_kItem.gameObject);
                UITeamBattleListItem kItem = kItemObj.GetComponent<UITeamBattleListItem>();
                if(null == kItem)
                {
                    return;
                }
                m_kItemList.Add(kItem);
            }
        }

        m_kTeamList = kList;
        eType = EListType.ELT_All;
        if(0 == m_nPageNum)
        {
            m_nPageNum = 1;
        }

        // With no rooms the page count is set to 1, so the label reads "1/1".
        if (null == m_kTeamList || null == m_kTeamList.room_list || null == m_kTeamList.room_list.room_list || m_kTeamList.room_list.room_list.Count < 1)
        {
            //没有队伍了
            m_nMaxPage = 1;
            m_kBtnSearch.gameObject.SetActive(true);
            m_kLabTitle.text = ConstString.UI_TeamBattle_Notice14;
            gameObject.SetActive(true);
            RefreshUI(m_nPageNum);
        }
        else
        {
            int nCount = m_kTeamList.room_list.room_list.Count;
            m_nMaxPage = nCount % Max_ItemNum_EachPage == 0 ? nCount / Max_ItemNum_EachPage : nCount / Max_ItemNum_EachPage + 1;
            m_kBtnSearch.gameObject.SetActive(true);
            m_kLabTitle.text = ConstString.UI_TeamBattle_Notice14;
            gameObject.SetActive(true);
            RefreshUI(m_nPageNum);
        }
    }

    /// <summary>
    /// Hides all five rows, then fills them from index (page - 1) * 5 until either the rows or the
    /// rooms run out. For example, page 3 of 12 rooms starts at index 10 and fills two rows. Each
    /// filled row activates itself in its own SetData.
    /// </summary>
    void RefreshUI(int nPageNum)
    {
        switch(eType)
        {
            case EListType.ELT_Invite:
                {
                    for (int i = 0; i < Max_ItemNum_EachPage; ++i)
                    {
                        m_kItemList[i].gameObject.SetActive(false);
                    }
                    if(null == m_kInviteTeamList || null == m_kInviteTeamList.room_list || null == m_kInviteTeamList.room_list.room_list || m_kInviteTeamList.room_list.room_list.Count < 1)
                    {
                        //没有队伍了
                        m_kLabPage.text = nPageNum.ToString() + "/" + m_nMaxPage;
                        return;
                    }

                    int nStart = (nPageNum - 1) * Max_ItemNum_EachPage;
                    for (int i = 0; i < m_kItemList.Count; ++i)
                    {
                        if(i + nStart >= m_kInviteTeamList.room_list.room_list.Count)
                        {
                            break;
                        }
                        m_kItemList[i].SetData(m_kInviteTeamList.room_list.room_list[i + nStart]);
                    }
                    // Asks the NGUI grid to lay out the rows again now that their visibility has
                    // changed.
                    m_kGrid.repositionNow = true;
                
                    m_kLabPage.text = nPageNum.ToString() + "/" + m_nMaxPage;
                }
                break;
            case EListType.ELT_All:
                {
                    for (int i = 0; i < Max_ItemNum_EachPage; ++i)
                    {
                        m_kItemList[i].gameObject.SetActive(false);
                    }
                    if (null == m_kTeamList || null == m_kTeamList.room_list || null == m_kTeamList.room_list.room_list || m_kTeamList.room_list.room_list.Count < 1)
                    {
                        //没有队伍了
                        m_kLabPage.text = nPageNum.ToString() + "/" + m_nMaxPage;
                        return;
                    }

                    int nStart = (nPageNum - 1) * Max_ItemNum_EachPage;
                    for (int i = 0; i < m_kItemList.Count; ++i)
                    {
                        if(i + nStart >= m_kTeamList.room_list.room_list.Count)
                        {
                            break;
                        }
                        m_kItemList[i].SetData(m_kTeamList.room_list.room_list[i + nStart]);
                    }
                    m_kGrid.repositionNow = true;

                    m_kLabPage.text = nPageNum.ToString() + "/" + m_nMaxPage;
                }
                break;
            default:
                break;
        }
    }
    
    void OnClose(GameObject kGo)
    {
        m_kPanelBase.OnShowBasePanel();
    }

    void OnHelp(GameObject kGo)
    {
        // Opens the help screen and shifts it by -5 on its local z axis.
        GameObject kObj = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 57, -1);
        if(null == kObj)
        {
            return;
        }
        kObj.transform.localPosition += new Vector3(0f, 0f, -5f);
    }

    void OnSearch(GameObject kGo)
    {
        m_kPanelSearch.gameObject.SetActive(true);
    }
    /// <summary>
    /// Both arrows share this handler and are told apart by the sender. The left arrow stops at
    /// page 1 and the right arrow stops at m_nMaxPage; each step redraws the list.
    /// </summary>
    void OnChangePage(GameObject kGo)
    {
        if(kGo == m_kBtnLArrow)
        {
            if(1 >= m_nPageNum)
            {
                //不能再翻了
                return;
            }
            --m_nPageNum;
            RefreshUI(m_nPageNum);
        }
        else if(kGo == m_kBtnRArrow)
        {
            if(m_nMaxPage <= m_nPageNum)
            {
                //不能再翻了
                return;
            }
            ++m_nPageNum;
            RefreshUI(m_nPageNum);
        }
    }

}
