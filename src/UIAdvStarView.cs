/*
 * Builds the five-star advancement picker. Each gold-quality card id gets its own clone of a
 * template item in the grid, extending left, and each diamond-quality id gets one extending right.
 * The spring panel then scrolls so the first diamond item, or the first gold item if there are no
 * diamonds, is centered. Each clone handles its own scaling and card loading from its position.
 * Close and help buttons are wired in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAdvStarView : MonoBehaviour {
    public GameObject m_kAnchor;
    public GameObject m_kGrid;
    public UIAdvSelectItem m_kItem;  
    public GameObject m_kHelpBtn;
    public GameObject m_kBtnClose;
    public GameObject m_kDraggablePanel;
    public SpringPanel m_kSpring;
	
	
	List<int>	kGoldList = new List<int>();
	List<int>	kDiamondList = new List<int>();
	int	nMinItemNum = 0;
	int	m_nType = 0;
	int	nMinType = -1;
	List<UIAdvSelectItem>	kSelectItemList = new List<UIAdvSelectItem>();
	

    // Use this for initialization
    void Start()
    {
        InitUI();
        UIEventListener.Get(m_kHelpBtn).onClick += OnHelp;
        UIEventListener.Get( m_kBtnClose).onClick += OnClose;
    }
	void InitUI() {
		kDiamondList = Singleton<SYSCardSystem>.Instance ().GetAdvStarCardListByQuality (ECardQuality.CQ_Diamond);
		kGoldList = Singleton<SYSCardSystem>.Instance ().GetAdvStarCardListByQuality (ECardQuality.CQ_Gold);

		// Gold items start at x -135 and step 175 to the left (-135, -310, ...). Diamond items
		// start at 135 and step 175 to the right (135, 310, ...).
		float fStartx = -135;
		float fStarty = 135;
		float fDistanceX = 175;
		
		List<GameObject>	kGoldObjList = new List<GameObject>();
		List<GameObject>	kStarObjList = new List<GameObject>();

        for (int i = 0; i < kGoldList.Count; ++i)
        {
			GameObject kgo = 	NGUITools.AddChild (m_kGrid.gameObject, m_kItem.gameObject);
			kgo.transform.localPosition = new Vector3 (fStartx - i*fDistanceX,0, 0);
			kgo.transform.localScale = new Vector3 (1,1,1);

			kGoldObjList.Add (kgo);
        }

        for (int i = 0; i < kDiamondList.Count; ++i)
        {
			GameObject kgo = 	NGUITools.AddChild (m_kGrid.gameObject, m_kItem.gameObject);
			kgo.transform.localPosition = new Vector3 (fStarty + i*fDistanceX,0, 0);
			kgo.transform.localScale = new Vector3 (1,1,1);

			kStarObjList.Add (kgo);
        }
        // Ids are assigned after all clones exist; index i of each object list pairs with index i
        // of its id list.
        for (int i = 0; i < kGoldObjList.Count; ++i)
        {
			kGoldObjList[i].GetComponent<UIAdvSelectItem>().SetData(kGoldList[i]);
        }
        for (int i = 0; i < kStarObjList.Count; ++i)
        {
			kStarObjList[i].GetComponent<UIAdvSelectItem>().SetData( kDiamondList[i]);
        }

        // The spring target is the negated x of the item to center. -135 brings the first diamond
        // item at 135 to the middle, and 135 does the same for the first gold item at -135.
        float fFocusposX = 0;
        if (kDiamondList.Count > 0)
        {
            fFocusposX = -fStarty;
        }
        else
        {
            fFocusposX = -fStartx;
        }
        // The template only serves as the clone source, so it is hidden once cloning is done.
        m_kItem.gameObject.SetActive(false);

        m_kSpring.target.x = fFocusposX;
        m_kSpring.enabled = true;
        

	}
    void OnClose(GameObject kGo)
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_FiveStarView);
    }

    void OnTitleReturn()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_FiveStarView);
    }

    void OnHelp(GameObject kGO)
    {
        GameObject goTop = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 16, -1);
        // Shifts the opened help UI one unit along negative local z.
        goTop.transform.localPosition += new Vector3(0.0f, 0.0f, -1.0f);
    }
}
