/*
 * One selectable card in a horizontally scrolled strip. Each frame it measures how far its world x
 * is from a center x. Once within range it builds a remote card view for its CSV id, if it has not
 * already. It scales itself up as it nears the center and hides the card view when it moves out of
 * range. Clicking it opens the advancement screen with this card's id followed by the ids of its
 * siblings.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAdvSelectItem : MonoBehaviour {
	
	/// <summary>
	/// World-space distance from the center beyond which the card view is hidden and the scaling
	/// stops.
	/// </summary>
	private const float	Pos_Hide = 1.5f;
	public float	m_fCenterPosX;
	private UIRemoteCard	m_kCard;
	private float	m_kTargetPos;
	public int	m_nCsvId = SYSCardSystem.INVALID_GUID;
	private float	m_kDistance;
	private float fDefaultX;
	
    // Use this for initialization
    void Start()
    {
        
		UIEventListener.Get (this.gameObject).onClick +=  OnSelectCard;
		m_kDistance = Mathf.Abs ( this.gameObject.transform.position.x - m_fCenterPosX );
    }
    // Update is called once per frame
    void Update()
    {
		// Recomputed every frame, since nothing else updates this value when the item moves.
		m_kDistance = Mathf.Abs ( this.gameObject.transform.position.x - m_fCenterPosX );
		if ( m_kDistance < Pos_Hide ) {
			fDefaultX = this.gameObject.transform.localScale.x;
			// The card view is created only once per item, and only after SetData gave a valid id;
			// without one the item stays empty.
			if (m_kCard == null) {
				if ( m_nCsvId != SYSCardSystem.INVALID_GUID ) {
					m_kCard = UICardFactory.GetUIRemoteCard ();
					m_kCard.transform.parent = this.gameObject.transform;
					m_kCard.transform.localPosition = new Vector3 (0, 0, -1);
					m_kCard.transform.localScale = new UnityEngine.Vector3 (1,1,1);
					Card card = new Card (m_nCsvId, 1 , 0);
					m_kCard.SetReomoteCard (card, null, null, EBigCardDisplayType.DT_Big);
					m_kCard.gameObject.SetActive (true);
				}
				else {
					return;
				}
            }
			m_kCard.gameObject.SetActive (true);
			// Within 0.15 of the center the distance snaps to 0, so the centered item gets the
			// full scale and its card info is flagged hidden.
			if ( m_kDistance < 0.15f ) {
				m_kDistance = 0;
				m_kCard.SetInfoHideFlag ( true );
				
			}
			else {
				m_kCard.SetInfoHideFlag ( false );
			}
			if ( (Pos_Hide - m_kDistance ) * 0.2f + 0.4f == fDefaultX)
				return;
			
			// Scale grows linearly toward the center. Distance 0 gives 1.5*0.2/0.75+0.4 = 0.8,
			// distance 0.75 gives 0.6 and distance 1.5 gives 0.4.
			this.gameObject.transform.localScale = new Vector3 ((Pos_Hide - m_kDistance ) * 0.2f / 0.75f + 0.4f,(Pos_Hide - m_kDistance ) * 0.2f / 0.75f + 0.4f,1);
			// Z becomes minus a hundred times the scale. A centered item at scale 0.8 sits at z
			// -80, and items farther out sit at less negative z.
			this.gameObject.transform.localPosition = new Vector3 ( this.gameObject.transform.localPosition.x,this.gameObject.transform.localPosition.y,-(this.gameObject.transform.localScale.x*100));
		
		}else if ( m_kCard != null ) {
			
			m_kCard.gameObject.SetActive ( false );
		
		}
    }
	void OnSelectCard ( GameObject kgo )
	{
		GameObject goTop = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_AdvStar, -1, -1);
        UIBuduiShengxing advStar = goTop.GetComponent<UIBuduiShengxing>();

        CSVCard.Item card = CSVCard.Instance().GetItem(m_nCsvId);
        if (card == null)
        {
            return;
        }

        List<int> seletedCsvIdList = new List<int>();
        // These are the other card ids sharing this card's parent id; the clicked id goes first in
        // the list handed to the advancement screen.
        List<int> otherCsvIdList = Singleton<SYSCardSystem>.Instance().GetCardCSVIDByChild(card.nParentID, m_nCsvId);

        seletedCsvIdList.Add(m_nCsvId);
        for (int i = 0; i < otherCsvIdList.Count; ++i)
        {
            seletedCsvIdList.Add(otherCsvIdList[i]);
        }

        advStar.SetParam(seletedCsvIdList);
	}
	public void OnInitCard ( GameObject kGo ){
		
	}
	public void SetParentID ( int nId ) {

    }
	/// <summary>
	/// Changing the id after the card view exists does not rebuild it, because Update only creates
	/// the view while m_kCard is null.
	/// </summary>
	public void SetData( int nCSVID )
	{
		m_nCsvId = nCSVID;
	}
}
