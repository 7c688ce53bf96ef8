/*
 * A full-screen list of remote players. Start clones one row per non-robot player in
 * SYSRemotePlayerSystem. A row click stores that player's id and requests their detailed info.
 * Each frame, Update lays out the grid again and watches the PlayerData dirty flag for detailed
 * info. When the flag changes after a request, it opens the character info screen with that
 * player's details, unless that screen is already open. Closing plays the panel animation
 * backwards and closes the UI 0.3 seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRemotePlayers : MonoBehaviour
{
    private const int                                   m_nMaxRemotePlayers = 50;
    public GameObject                                   m_kBtnClose;
    public GameObject                                   m_kGridBase;
    public GameObject                                   m_kRemotePlayerBaseItem;
    public GameObject                                   m_kAnimationPanel;
    /// <summary>
    /// Has room for 50 rows. Start writes one slot per non-robot player with no bound check, so
    /// more than 50 would throw.
    /// </summary>
    private UIRemotePlayerBaseItem[]                    m_kRemotePlayerBaseItems = new UIRemotePlayerBaseItem[ m_nMaxRemotePlayers ];
    private uint                                        m_nPlayerId;

    /// <summary>
    /// Captured when the component is constructed, so only changes after that point trigger the
    /// info screen.
    /// </summary>
    private int                                         m_nDetailFlag = PlayerData.Instance().GetDataDirtyFlag( DataTypeIndex.DTI_RemotePlayerDetailedInfo );


    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        Dictionary< uint, SYSRemotePlayerSystem.RemotePlayer > kRemotePlayers = Singleton< SYSRemotePlayerSystem >.Instance().GetRemotePlayerInfo();

        int nItemCounter = 0;
        foreach( KeyValuePair< uint, SYSRemotePlayerSystem.RemotePlayer > kKeyValuePair in kRemotePlayers )
        {
            if( kKeyValuePair.Value.bRobot == false )
            {
                GameObject goItem = NGUITools.AddChild( m_kGridBase.gameObject, m_kRemotePlayerBaseItem );
                m_kRemotePlayerBaseItems[ nItemCounter ] = goItem.GetComponent< UIRemotePlayerBaseItem >();
                m_kRemotePlayerBaseItems[ nItemCounter ].FillRemotePlayerBaseItem( kKeyValuePair.Value );

                m_kRemotePlayerBaseItems[ nItemCounter ].gameObject.SetActive( true );
                ++nItemCounter;
            }
        }
        // The template is hidden after cloning. Each clone was activated on its own above, so the
        // clones stay visible.
        m_kRemotePlayerBaseItem.gameObject.SetActive( false );
    }

    // Update is called once per frame
    void Update()
    {
        UIGrid kGrid = m_kGridBase.GetComponent< UIGrid >();
        if( kGrid != null )
        {
            kGrid.Reposition();
        }

        // The flag change is consumed before the checks below. A change that arrives with no
        // player requested, or while the info screen is open, does not open the screen later.
        int nFlag = PlayerData.Instance().GetDataDirtyFlag( DataTypeIndex.DTI_RemotePlayerDetailedInfo );
        if( m_nDetailFlag != nFlag )
        {
            m_nDetailFlag = nFlag;
            if( false == Singleton<UIManager>.Instance().IsUIOpen( FULLSCREENUI.UI_CHAR_INFO ) )
            {
                // A player id of 0 means no row has been clicked yet.
                if( m_nPlayerId == 0 )
                {
                    return;
                }
                GameObject kObj = Singleton<UIManager>.Instance().ShowCharInfoUI();
                UICharacterInfo kCharacterInfoUI = kObj.GetComponent< UICharacterInfo >();
                if( null == kCharacterInfoUI )
                {
                    return;
                }

                kCharacterInfoUI.SetData( Singleton< SYSRemotePlayerSystem >.Instance().GetRemotePlayerDetailedInfo( m_nPlayerId ), true );
            }
        }

    }

    void OnClose(GameObject go)
    {
        // CloseUI runs 0.3 seconds later, giving the backwards animation time to start before the
        // UI is closed.
        Invoke("CloseUI", 0.3f);
        ResourceMgr.ReplayAnimatioinBackwards(m_kAnimationPanel, 1.5f, false);
    }

    void CloseUI()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_REMOTE_PLAYER);
    }

    void OnReturn()
    {
        OnClose( null );
    }

    public void OnReqRemotePlayerDetailedInfo( uint nId )
    {
        // The id is stored before the request so that Update knows whose details to show when the
        // dirty flag changes.
        m_nPlayerId = nId;
        Singleton< SYSRemotePlayerSystem >.Instance().ReqRemotePlayerDetailedInfo( nId );
        Singleton< SYSMsgWaitSystem >.Instance().DisableScreenWaitForMsg( 58, 0.1f, 3.0f ); 
    }
}
