/*
 * One battle record summary that shows the attacker's and defender's names and head images side by
 * side and marks the loser. SetIndex stores the item's position. SetCenter then shows the item
 * only near the centred position, which limits how many record items are active at once.
 */
using UnityEngine;

public class UIRecordAbstract : MonoBehaviour {

    public GameObject m_kBtnWatch;
    public GameObject[] m_kTexCross = new GameObject[2];
    public UITexture[] m_kTexHead = new UITexture[2];
    public UILabel[] m_kName = new UILabel[2];

    private int m_nIndex = -1;

    public int m_nRound { get; private set; }
    public int m_nTeamid { get; private set; }
    public SYSTeamBattleSystem.RecordAbstract m_kRecord { get; private set; }

	public void SetIndex( int index )
    {
        m_nIndex = index;
    }

    public void SetCenter( int center )
    {
        // Keeps items within 2 of the centre. For example, centre 5 shows indices 3 to 7, and an
        // index left at -1 hides the item for any centre from 2 upward.
        if( Mathf.Abs( m_nIndex - center ) > 2 )
        {
            gameObject.SetActive( false );
        }
        else
        {
            gameObject.SetActive( true );
        }
    }

    public void Fill( SYSTeamBattleSystem.RecordAbstract record )
    {
        m_kRecord = record;
        m_kName[0].text = record.attackname;
        // The last argument is the fallback image path handed to the loader with the avatar path.
        RenderUtility.LoadUITexture( m_kTexHead[0], CSVUtility.GetHeadPath( record.attackavatar ), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, "UITexture/card_list/who" );
        m_kName[1].text = record.defencename;
        RenderUtility.LoadUITexture( m_kTexHead[1], CSVUtility.GetHeadPath( record.defenceavatar ), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, "UITexture/card_list/who" );
        // Slot 0 is the attacker and slot 1 the defender, so a win marks slot 0 as the winner. The
        // winner is drawn in full colour without a cross. The loser is greyed to 101/255 on each
        // channel and gets its cross.
        int Index = 0;
        if( record.win )
        {
            Index = 0;
        }
        else
        {
            Index = 1;
        }
        m_kTexHead[Index].color = Color.white;
        m_kTexCross[Index].SetActive( false );
        m_kTexHead[1 - Index].color = new Color( 101.0f / 255.0f, 101.0f / 255.0f, 101.0f / 255.0f );
        m_kTexCross[1 - Index].SetActive( true );

    }
}
