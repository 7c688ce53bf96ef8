/*
 * One numbered block in the repeat-battle results. SetData clones one UIRepeatResultGetItem per
 * reward from the hidden template and fills the cells in order: resources first, then cards, then
 * weapons. It sets the title from the 1-based index it receives and then shows the block.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRepeatResultInfo : MonoBehaviour
{
    public UIRepeatResultGetItem m_kGetItem;

    public UILabel m_kLabTitle;

    public UIGrid m_kGrid;

    private RepeatResultData m_kData;

    private List< UIRepeatResultGetItem > m_kListGetItem = new List< UIRepeatResultGetItem >();

    private int m_nId = 1;

    public void SetData( RepeatResultData data, int nId )
    {
        m_kData = data;

        // Counts one cell per reward of any kind. For example, 2 resources, 1 card and 1 weapon
        // give 4 cells.
        int nCount = m_kData.m_kListResource.Count + m_kData.m_kListCard.Count + m_kData.m_kListWeapon.Count;
        m_kGetItem.gameObject.SetActive( false );
        // If a clone lacks the cell script, the method returns before any cell is filled and the
        // block stays hidden.
        for( int i = 0; i < nCount; i++ )
        {
            var item = NGUITools.AddChild( m_kGrid.gameObject, m_kGetItem.gameObject );
            var script = item.GetComponent<UIRepeatResultGetItem>();
            if( null == script )
            {
                return;
            }
            m_kListGetItem.Add( script );
        }

        m_kGrid.repositionNow = true;

        m_nId = nId;
        m_kLabTitle.text = string.Format( ConstString.UI_TuituRepeatBattleResultItem_Index, m_nId );

        // One running index shares the cells across all three lists. In the example above, cells 0
        // and 1 take the resources, cell 2 the card and cell 3 the weapon.
        int n = 0;
        for( int i = 0; i < m_kData.m_kListResource.Count; i++ )
        {
            // Stops filling once every cell is used, so a list longer than the cells can't index
            // past them.
            if( n >= m_kListGetItem.Count )
            {
                break;
            }
            m_kListGetItem[n].SetData( m_kData.m_kListResource[i] );
            n++;
        }

        for( int j= 0; j < m_kData.m_kListCard.Count; j++ )
        {
            if( n >= m_kListGetItem.Count )
            {
                break;
            }
            m_kListGetItem[n].SetData( m_kData.m_kListCard[j] );
            n++;
        }

        for( int i = 0; i < m_kData.m_kListWeapon.Count; i++ )
        {
            if( n >= m_kListGetItem.Count )
            {
                break;
            }
            m_kListGetItem[n].SetData( m_kData.m_kListWeapon[i] );
            n++;
        }

        gameObject.SetActive( true );
    }
}
