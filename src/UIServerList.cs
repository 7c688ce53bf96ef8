/*
 * Runs the login server picker. On the first SetData it builds pooled area buttons and ten server
 * rows from the server name and state tables. It then shows either the server tab, where area
 * buttons page through server ids ten at a time, or the account tab, which lists servers holding a
 * character sorted by combat power. Area and server rows call back into RefreshServerUI and
 * SelectServer. Selecting a server passes its id to the login receiver and closes the panel with a
 * backwards animation followed by a delayed CloseUI. On one platform type it also shows time zone
 * buttons, and confirming a change saves the zone to config and quits the game.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIServerList : MonoBehaviour
{
    /// <summary>
    /// Servers per area page. Both the pooled row count and the area count are derived from this
    /// value.
    /// </summary>
    private const int Max_Server_EachArea = 10;

    public UILoginReciever m_kLogin;
    public UnityEngine.GameObject m_kServerPanel;

    private Dictionary<string, int> m_dServerState;

 
    //-----
    List<UIServerListItem> m_kItemServerList = new List<UIServerListItem>();

    //ServerId, PlatServerName
    Dictionary<string, string> m_ServerList = new Dictionary<string, string>();
    string m_PlatServerName = string.Empty;

    //SDKchannel 
    int m_nSDKType;
    string m_strSDKUid;



    /// <summary>
    /// Keyed by server id. RefreshServerList only checks whether a key is present, to give that
    /// server the user flag, so the values are not read here.
    /// </summary>
    public Dictionary<string, string> m_charInfo = new Dictionary<string, string>();

    //--------------------------------------

    public GameObject m_kAreaItem;
    public UIGrid m_kAreaGrid;
    public GameObject m_kCloseCollider1;
    public GameObject m_kCloseCollider2;
    public GameObject m_kCloseCollider3;
    public GameObject m_kCloseCollider4;
    public GameObject m_kAreaBase;


    public GameObject m_kServerBase;
    public GameObject m_kServerItem;
    public GameObject m_kServerGrid;


    //最新服
    public UIServerItem m_kNewServerItem;
    public GameObject m_kObjNewServer;

    public GameObject m_kObjSelectTimeZone;
    public GameObject m_kBtnChangeZone01;
    public UISprite m_kSprZone01;
    public GameObject m_kBtnChangeZone02;
    public UISprite m_kSprZone02;
    public SpringPanel m_kSpring;




    //--------------------------------------Player

    public UIGrid m_kCharDetailGrid;
    public UIDraggablePanel m_kDragPanel;
    public GameObject m_kCharDetailSample;
    public UILabel m_kLabInitingInfo;
    public GameObject m_kRecentLoginBase;


    private List<int> kAreaList = new List<int>();
    private List<UIServerAreaItem> kAreaItemList = new List<UIServerAreaItem>();
    private List<UIServerItem> kServerList = new List<UIServerItem>();
    /// <summary>
    /// Server ids in the order the name table enumerates them. Area pages take slices of this list,
    /// and its last element is treated as the newest server.
    /// </summary>
    private List<string> kServerIdList = new List<string>();
      
    private Dictionary<string,string> m_kServerList = new Dictionary<string,string>();
	private Dictionary<string, int> m_kServerState = new Dictionary<string, int>();
    /// <summary>
    /// Read from config once, when the component is created. OnConfirmChangeZone writes a new value
    /// to config and quits rather than updating this field.
    /// </summary>
    private ETimeZone m_eZoneType = (ETimeZone)Singleton<ConfigSystem>.Instance().GetInt(ConfigSystem.ConfigType.TimeZone);

    string strChannelName = string.Empty;

    bool IsLoad = false;

    List<UIServerCharDetailListItem> m_kCharList = new List<UIServerCharDetailListItem>();

 
    public string m_nSelectServerID;


    public GameObject m_kBtnTabBase;
    public GameObject m_kBtnServer;
    public GameObject m_kBtnAccount;
    public UISprite m_kSpriteServer;
    public UISprite m_kSpriteAccount;
    private GameObject m_kSelectedBtnTab;

    private int m_nMaxAreaCount = 0;

    private CSVChannelName.Item m_kChannelItem;

    /// <summary>
    /// The current area, counted from 1. A value of 0 requests the last area and is resolved in
    /// RefreshServerUI.
    /// </summary>
    private int m_nAreaId = 0;

    /// <summary>
    /// The pending zone, chosen by OnChangeTimeZone and saved by OnConfirmChangeZone.
    /// </summary>
    private ETimeZone eNewType;


    /// <summary>
    /// Ignores a repeat click on the active tab. Otherwise it moves the previously active button
    /// back to x -428 and the new one to x -426, swaps the sprites and bases, and refreshes the
    /// matching list.
    /// </summary>
    void OnTabBtnSelect( GameObject go )
    {
        if (m_kSelectedBtnTab == go)
        {
            return;
        }

        Vector3 lastBtnLocalPos = new Vector3(0,0,0);
        if (m_kSelectedBtnTab != null)
        {
            lastBtnLocalPos = m_kSelectedBtnTab.transform.localPosition;
            m_kSelectedBtnTab.transform.localPosition = new Vector3(-428f, lastBtnLocalPos.y, lastBtnLocalPos.z);
        }

        m_kSelectedBtnTab = go;
        lastBtnLocalPos = m_kSelectedBtnTab.transform.localPosition;
        m_kSelectedBtnTab.transform.localPosition = new Vector3(-426f, lastBtnLocalPos.y, lastBtnLocalPos.z);
        

        if (go == m_kBtnServer)
        {
            m_kSpriteServer.spriteName = "BgTab_Selected";
            m_kSpriteAccount.spriteName = "BgTab_UnSelected";

            m_kRecentLoginBase.SetActive(false);
            m_kServerBase.SetActive(true);
            m_kAreaBase.SetActive(true);



            // Reuses the last viewed area. On the first call this is 0, so RefreshServerUI selects
            // the last area.
            RefreshServerUI(m_nAreaId);
        }
        else
        {
            m_kSpriteServer.spriteName = "BgTab_UnSelected";
            m_kSpriteAccount.spriteName = "BgTab_Selected";

            m_kRecentLoginBase.SetActive(true);
            m_kServerBase.SetActive(false);
            m_kAreaBase.SetActive(false);


            RefreshLoginServerUI();

        }


    }
    void OnShowServerList(GameObject go)
    {
        m_kServerPanel.SetActive(true);
        ResourceMgr.ReplayAnimatioinForwards(m_kServerPanel, 1.0f);
    }

    /// <summary>
    /// Returns 0 when no state table exists. A missing id also yields 0, because TryGetValue writes
    /// the default value to its out argument on a miss, and GetState maps 0 to good.
    /// </summary>
    private int _GetServerState(string strServerId)
    {
        if (m_kServerState == null)
        {
            return 0;
        }

        int nServerState = -1;
        m_kServerState.TryGetValue(strServerId, out nServerState);
        return nServerState;
    }

    public void InitCharInfo(Dictionary<string, string> charInfo )
    {
        m_charInfo = charInfo;
    }
    

    /// <summary>
    /// One-time setup called from SetData while no rows exist. It hooks the close and tab handlers,
    /// copies the state and name tables, clones ten server rows from the hidden template, and
    /// creates one area button per ten servers.
    /// </summary>
    private void InitUI()
    {
        UIEventListener.Get(m_kCloseCollider1).onClick += OnClose;
        UIEventListener.Get(m_kCloseCollider2).onClick += OnClose;
        UIEventListener.Get(m_kCloseCollider3).onClick += OnClose;
        UIEventListener.Get(m_kCloseCollider4).onClick += OnClose;


        UIEventListener.Get(m_kBtnServer).onClick += OnTabBtnSelect;
        UIEventListener.Get(m_kBtnAccount).onClick += OnTabBtnSelect;

       
        m_kServerState = SYSServerSystem.Instance().GetServerState();
        m_kServerList = SYSServerSystem.Instance().GetServerName();

        m_kServerItem.SetActive(false);
        // A fixed pool of ten rows is reused for every area, and RefreshServerList hides rows past
        // the end of the data.
        for( int i = 0; i < Max_Server_EachArea; i++ )
        {
            GameObject go = NGUITools.AddChild(m_kServerGrid.gameObject, m_kServerItem);
            kServerList.Add(go.GetComponent<UIServerItem>());
        }



        SdkSource eSdkType = Singleton<SdkInterface>.Instance().Data.SdkType;
        m_kChannelItem = CSVChannelName.Instance().GetItem( (int)eSdkType );
        if (m_kChannelItem != null)
        {
            strChannelName = m_kChannelItem.sName;
        }
        
        //show zone select
        if (Game.Instance().IsCAHsdktype())
        {
            m_kObjNewServer.gameObject.SetActive(true);

            m_kObjSelectTimeZone.gameObject.SetActive(true);
            m_kObjNewServer.transform.localPosition = new Vector3(195f, -200f, 0f);
            m_kObjSelectTimeZone.transform.localPosition = new Vector3(-195f, -200f, 0f);

            UIEventListener.Get(m_kBtnChangeZone01).onClick += OnChangeTimeZone;
            UIEventListener.Get(m_kBtnChangeZone02).onClick += OnChangeTimeZone;
        }
        else
        {
            m_kObjNewServer.gameObject.SetActive(true);

            m_kObjSelectTimeZone.gameObject.SetActive(false);          
            m_kObjNewServer.transform.localPosition = new Vector3(0f, -200f, 0f);
        }


        

        // Ceiling division: 25 servers give 3 areas, 30 give 3, and 0 give 0.
        m_nMaxAreaCount = 0;
        if (m_kServerList.Count % Max_Server_EachArea != 0)
        {
            m_nMaxAreaCount = m_kServerList.Count / Max_Server_EachArea + 1;
        }
        else
        {
            m_nMaxAreaCount = m_kServerList.Count / Max_Server_EachArea;
        }

        m_kAreaItem.gameObject.SetActive(false);
        for (int i = 0; i < m_nMaxAreaCount; i++)
        {
            GameObject go = NGUITools.AddChild(m_kAreaGrid.gameObject, m_kAreaItem);
            UIServerAreaItem item = go.GetComponent<UIServerAreaItem>();
            kAreaItemList.Add(item);
        }
        
        kServerIdList.Clear();

        
        foreach (KeyValuePair<string, string> kvp in m_kServerList)
        {
            if (!kServerIdList.Contains(kvp.Key))
            {
                kServerIdList.Add(kvp.Key);
            }
        }


        
        foreach (KeyValuePair<string, string> kvp in m_kServerList)
        {
            if (!kServerIdList.Contains(kvp.Key))
            {
                kServerIdList.Add(kvp.Key);
            }
        }
      
        string strValue = string.Empty;
        // The last id is shown as the newest server with flag 1. This indexing requires at least
        // one server id.
        m_kServerList.TryGetValue(kServerIdList[kServerIdList.Count - 1], out strValue);
        int ServerState = _GetServerState(kServerIdList[kServerIdList.Count - 1]);
        m_kNewServerItem.SetServerInfo(strChannelName, strValue, ServerState, kServerIdList[kServerIdList.Count - 1] ,1);
    }


    /// <summary>
    /// True when any server in the name table has character details. SetData uses this to decide
    /// whether the tab row, and with it the account tab, is shown.
    /// </summary>
    private bool HasCreChar()
    {
        List<string> kServerIdList = new List<string>();

        Dictionary<string, string> serverList = SYSServerSystem.Instance().GetServerName();
        if (kServerIdList == null)
        {
            return false;
        }

        foreach (KeyValuePair<string, string> kvp in serverList)
        {
            kServerIdList.Add(kvp.Key);
        }

        for (int i = 0; i < kServerIdList.Count; i++)
        {
            if (SYSServerSystem.Instance().GetServerCharDetailById(kServerIdList[i]) != null)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// InitUI runs only while the row pool is empty, so later calls reuse the built widgets. Each
    /// call replays the open animation and starts on the server tab.
    /// </summary>
    public void SetData()
    {


        if (kServerList == null || kServerList.Count < 1)
        {
            InitUI();
        }


        OnShowServerList(null);
        gameObject.SetActive(true);

        m_kBtnTabBase.SetActive(HasCreChar());
        OnTabBtnSelect(m_kBtnServer);


    }

    public void RefreshServerUI( int nAreaID )
    {

        // Highlights the zone button matching the stored time zone. Any other zone value leaves
        // both sprites unchanged.
        switch (m_eZoneType)
        {
            case ETimeZone.ETZ_Europe:
                m_kSprZone01.spriteName = "button_2";
                m_kSprZone02.spriteName = "button_1";
                break;
            case ETimeZone.ETZ_Unit:
                m_kSprZone01.spriteName = "button_1";
                m_kSprZone02.spriteName = "button_2";
                break;
        }


        m_nAreaId = nAreaID;

        bool isMaxAreaId = false;
        // Area 0 means the last area; with 25 servers that is area 3. Only in this case may the
        // area list scroll.
        if (m_nAreaId == 0)
        {
            m_nAreaId = kAreaItemList.Count;
            isMaxAreaId = true;

        }

        for (int i = 0; i < kAreaItemList.Count; i++)
        {
            // Every area button is refilled and recoloured on each call, and only the current one
            // is marked selected.
            kAreaItemList[i].SetData(strChannelName, i + 1, (kServerIdList.Count));

            if( i == (m_nAreaId - 1) )
            {
                kAreaItemList[i].SetSelected(true);
            }
            else
            {
                kAreaItemList[i].SetSelected(false);
            }
        }

        m_kAreaGrid.repositionNow = true;



        // With more than seven areas, the spring target scrolls by the overflow rows plus 10. For
        // 9 areas it moves by two cell heights plus 10.
        if (isMaxAreaId && kAreaItemList.Count > 7)
        {
            m_kSpring.target.y = (kAreaItemList.Count - 7) * m_kAreaGrid.cellHeight + 10;
            m_kSpring.enabled = true;
        }


        RefreshServerList(m_nAreaId);        

    }


    void OnClose(GameObject kGo)
    {
        // CloseUI runs after half a second, so the backwards animation can play before the panel
        // is deactivated.
        Invoke("CloseUI", 0.5f);
        ResourceMgr.ReplayAnimatioinBackwards(m_kServerPanel, 1.0f);
    }

    public void CloseUI()
    {
        m_kServerPanel.SetActive(false);
        m_kLogin.ShowBtnServer( true );

    }

    /// <summary>
    /// Called by server rows and character rows after they have stored the connect choice.
    /// </summary>
    public void SelectServer( string strServerID )
    {
        m_kLogin.SetSelectItem( strServerID );
        
        OnClose(null);
    }

    public void RefreshServerList( int nId )
    {
        m_kServerBase.gameObject.SetActive(true);
        m_kRecentLoginBase.gameObject.SetActive(false);

        // Area n starts at index (n-1)*10, so area 2 shows ids 10 to 19. With 15 ids, rows 5 to 9
        // of that page are hidden.
        int nBaseId = (nId - 1) * Max_Server_EachArea;
       

        for (int i = 0; i < Max_Server_EachArea; i++)
        {
            string strValue = string.Empty;
            if( nBaseId < kServerIdList.Count )
            {
				m_kServerList.TryGetValue (kServerIdList [nBaseId], out strValue);
				int ServerState = _GetServerState(kServerIdList[nBaseId]);
                // Clears any press highlight left over from an earlier page.
                kServerList[i].OnPress(false);
                // Flag choice: a server present in m_charInfo gets flag 2. Otherwise only the last
                // id in the whole list gets flag 1 as the newest server, and all others get no
                // flag.
                if (nBaseId < kServerIdList.Count - 1)
                {
                    if (m_charInfo != null && m_charInfo.ContainsKey(kServerIdList[nBaseId]))
                    {
						kServerList[i].SetServerInfo (strChannelName, strValue, ServerState, kServerIdList[nBaseId], 2);
                    }
                    else
                    {
						kServerList[i].SetServerInfo (strChannelName, strValue, ServerState, kServerIdList[nBaseId], 0);
                    }
                }
                else
                {
                    if (m_charInfo != null && m_charInfo.ContainsKey(kServerIdList[nBaseId]))
                    {
                        kServerList[i].SetServerInfo(strChannelName, strValue, ServerState, kServerIdList[nBaseId], 2);
                    }
                    else
                    {
						kServerList[i].SetServerInfo (strChannelName, strValue, ServerState, kServerIdList[nBaseId], 1);
                    }
                }

                nBaseId++;
            }
            else
            {
                kServerList[i].gameObject.SetActive(false);
            }

        }


        // Rows were shown or hidden above, so the grid is told to lay them out again.
        m_kServerGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Collects the ids of servers with character details from the name table and sorts them by
    /// ZhanLi from highest to lowest. It then grows the row pool to fit and fills the rows in that
    /// order.
    /// </summary>
    public void RefreshLoginServerUI()
    {

        m_kServerBase.gameObject.SetActive(false);
        m_kRecentLoginBase.gameObject.SetActive(true);

        m_kLabInitingInfo.gameObject.SetActive(false);

        m_kDragPanel.gameObject.SetActive(true);

        List<string> list = new List<string>();       
        foreach (KeyValuePair<string, string> kvp in SYSServerSystem.Instance().GetServerName())
        {
            if (SYSServerSystem.Instance().GetServerCharDetailById(kvp.Key) != null)
            {
                list.Add(kvp.Key);
            }
        }
        UnityEngine.Debug.LogWarning("serverIdCount = " + list.Count);

        //战力排序
        list.Sort(
                delegate(string m1, string m2)
                {
                    int power_m1 = SYSServerSystem.Instance().GetServerCharDetailById(m1).ZhanLi;
                    int power_m2 = SYSServerSystem.Instance().GetServerCharDetailById(m2).ZhanLi;
                    // Higher power sorts first, so 500 comes before 300. Equal values compare as
                    // 0, and List.Sort is not stable, so their relative order may vary.
                    if (power_m1 < power_m2)
                    {
                        return 1;
                    }
                    else if (power_m1 > power_m2)
                    {
                        return -1;
                    }

                    return 0;
                }
            );


        m_kCharDetailSample.SetActive(false);
        // The pool only grows. Rows left over from a longer earlier list stay in place and are
        // hidden below.
        if (list.Count > m_kCharList.Count)
        {
            int nNeedAdd = list.Count - m_kCharList.Count;
            for (int i = 0; i < nNeedAdd; ++i)
            {
                GameObject go = NGUITools.AddChild(m_kCharDetailGrid.gameObject, m_kCharDetailSample);
                m_kCharList.Add(go.GetComponent<UIServerCharDetailListItem>());
            }
        }

        // This loops over all pooled rows, and rows beyond the end of the list are hidden.
        for (int i = 0; i < m_kCharList.Count; ++i)
        {
            // Details are checked again here, and a row whose server has no details is hidden.
            if (i < list.Count && SYSServerSystem.Instance().GetServerCharDetailById(list[i]) != null)
            {
                m_kCharList[i].gameObject.SetActive(true);
                m_kCharList[i].SetData(list[i]);
            }
            else
            {
                m_kCharList[i].gameObject.SetActive(false);
            }
        }

        m_kCharDetailGrid.repositionNow = true;
    }


    /// <summary>
    /// Chooses the pending zone from the clicked button when it differs from the stored zone. It
    /// then opens a confirmation box whose confirm and cancel events are hooked to the handlers
    /// below.
    /// </summary>
    private void OnChangeTimeZone(GameObject kGo)
    {
        if (kGo == m_kBtnChangeZone01 && m_eZoneType != ETimeZone.ETZ_Europe)
        {
            eNewType = ETimeZone.ETZ_Europe;
        }
        else if (kGo == m_kBtnChangeZone02 && m_eZoneType != ETimeZone.ETZ_Unit)
        {
            eNewType = ETimeZone.ETZ_Unit;
        }

        GameObject go = Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_USA_Notice08);
        go.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnConfirmChangeZone;
        go.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;

    }

    /// <summary>
    /// Saves the pending zone to config and quits, so the new zone is picked up by the field
    /// initializer on the next start.
    /// </summary>
    private void OnConfirmChangeZone()
    {
        Singleton<ConfigSystem>.Instance().SetInt(ConfigSystem.ConfigType.TimeZone, (int)eNewType);
        Game.Instance().OnRequestQuitGame();
    }

    private void OnCloseAskUI()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }
}
