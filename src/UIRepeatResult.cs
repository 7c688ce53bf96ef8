/*
 * A repeat-battle results window. SetData clones one UIRepeatResultInfo per battle result,
 * numbered from 1. ShowResult then schedules timed scroll steps that move the spring panel down
 * the list. Closing tells UIManager and destroys the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRepeatResult : MonoBehaviour
{
    public UIRepeatResultInfo m_kRepeatInfoItem;

    public GameObject m_kBtnClose;

    public UIGrid m_kGrid;

    public SpringPanel m_kSpring;

    private int m_nIndex = 0;

    private List<UIRepeatResultInfo> m_kListResultInfoItem = new List<UIRepeatResultInfo>();

    private List<RepeatResultData> m_kListResultData = new List<RepeatResultData>();

    void Start()
    {
        UIEventListener.Get( m_kBtnClose ).onClick += OnClose;
    }

    public void SetData( List< RepeatResultData > data )
    {
        gameObject.SetActive( true );
        m_kListResultData = data;

        m_kRepeatInfoItem.gameObject.SetActive( false );
        // If a clone lacks the info script, SetData returns here, so no items are filled and no
        // scroll runs.
        for( int i = 0; i < m_kListResultData.Count; i++ )
        {
            var item = NGUITools.AddChild( m_kGrid.gameObject, m_kRepeatInfoItem.gameObject );
            var script = item.GetComponent<UIRepeatResultInfo>();
            if( null == script )
            {
                return;
            }
            m_kListResultInfoItem.Add( script );
        } 
        
        // Items are only ever added to this list, so it can be longer than the data after a
        // repeated call. The extra items are hidden.
        for( int i = 0; i < m_kListResultInfoItem.Count; i++ )
        {
            if( i < m_kListResultData.Count )
            {
                m_kListResultInfoItem[i].SetData( m_kListResultData[i], i + 1 );
            }
            else
            {
                m_kListResultInfoItem[i].gameObject.SetActive( false );
            }
            
        }

        ShowResult();
    }

    private void ShowResult()
    {
        m_nIndex = 0;
        // Schedules one scroll step every 1.5 seconds for all but the last two items. For example,
        // 5 results give 3 steps at 1.5, 3.0 and 4.5 seconds, and 1 or 2 results give none.
        for( int i = 0; i < m_kListResultInfoItem.Count - 2; i++ )
        {
            Invoke( "PlayAniation", ( i + 1 ) * 1.5f );
        }
    }

    private void PlayAniation()
    {
        float fValue = 0;
        if( m_nIndex == 0 )
        {
            fValue = 200;
        }
        else
        {
            // Each step moves the target 200 further. The steps go to 200, 400 and 600. The
            // index-0 branch gives the same 200 this formula would.
            fValue = 200 + m_nIndex * 200;
        }
        
        m_kSpring.target.y = fValue;
        m_kSpring.enabled = true;

        m_nIndex++;
    }

    void OnClose( GameObject kGo )
    {
        Singleton<UIManager>.Instance().CloseRepeatResult();
        // UIManager is told first, then the window destroys itself. Any pending scroll invokes die
        // with it.
        Destroy( gameObject );
    }
}
