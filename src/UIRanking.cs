/*
 * Shows the ranking screen's title bar as a sideways carousel, with one cloned title per
 * CSVTopList row. Each frame, Refresh sizes, lifts and colours each title by its distance from the
 * centre of the drag panel, and marks the title within half a cell of the centre as the current
 * ranking type. When that type changes, Update passes it to m_kItem. Pressing a title without
 * dragging makes the SpringPanel scroll that title to the centre.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRanking : MonoBehaviour {
    private const string titleFilePath = "UI/Ranking/";
    public UIDraggablePanel m_kDragPanelTitle;
    public UIRankingItem m_kItem;

    public UIGrid m_kGrid;
    public GameObject m_kBtnClose;
    public GameObject m_kTitle;
    public SpringPanel m_kSp;

    List<CSVTopList.Item> m_CSVRankingItems = new List<CSVTopList.Item>();
    /// <summary>
    /// Maps each CSVTopList key to its title label; Refresh and OnNameClick walk this map.
    /// </summary>
    Dictionary<int, UILabel> m_TitleRank = new Dictionary<int, UILabel>();

    private int m_curRankType = -1;
	
	
    public Vector3 LableSmallSize;
    public Color LableSmallColor;
	
    public Vector3 LableNormalSize;
    public Color LableNormalColor;
	
    public float m_fTitleNormalYPos;
    public float m_fTitleSmallYPos;

    private bool m_bTypeChanged = false;
    private bool m_bDragged = false;
	
    /// <summary>
    /// The template m_kTitle is cloned once for each table row and then destroyed. Rows with ids
    /// other than 0, 1 and 100 keep the template's text.
    /// </summary>
    void Awake()
    {
        foreach (var item in CSVTopList.Instance().m_kItems)
        {
            m_CSVRankingItems.Add(item.Value);
            GameObject go = NGUITools.AddChild(m_kGrid.gameObject, m_kTitle);
            UIEventListener.Get(go).onDrag += OnNameDrag;
            UIEventListener.Get(go).onPress += OnNamePress;

            UILabel label = go.GetComponentInChildren<UILabel>();

            if (item.Value.id == 0)     // 战力榜
            {
                label.text = ConstString.UI_Rank_Title02;//战力排序
            }
            else if (item.Value.id == 1)     // 军团榜
            {
                label.text = ConstString.UI_Rank_Title03;//军团排序
            }
            else if (item.Value.id == 100)      // 精确伤害榜
            {
                label.text = ConstString.UI_Rank_Title01;//伤害排序
            }
            m_TitleRank.Add(item.Key, label);
        }
        Destroy(m_kTitle);
        m_kTitle = null;

        UIEventListener.Get(m_kBtnClose).onPress += OnClose;
		
    }

    void Start()
    {
        // Moves the grid one cell to the left, which is the same place OnNameClick uses for the
        // title at index 1.
        m_kGrid.transform.localPosition = new Vector3(-m_kGrid.cellWidth, 0, 0);
    }

    void OnReturn()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Ranking);
    }

    void OnClose(GameObject go, bool press)
    {
        if (press == false)
        {
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Ranking);
        }
    }

    void Update()
    {
        Refresh();
        if (m_bTypeChanged)
        {
            m_bTypeChanged = false;
            m_kItem.SetType(m_curRankType);
        }
    }

    /// <summary>
    /// The size factor drops in a straight line with horizontal distance from the panel centre.
    /// With cellWidth 200 and an offset of 50, fScale is 0.75, so scale and Y are 75% of the way
    /// from the small to the normal values. An offset beyond one cell gives 0. A title counts as
    /// current only within half a cell, so 50 qualifies and 120 does not. If no title qualifies,
    /// curType stays -1 and that is also reported as a change.
    /// </summary>
    void Refresh()
    {
        int curType = -1;
        foreach (var kvp in m_TitleRank)
        {
            UILabel label = kvp.Value;

            Vector3 trans_rel_pos = Utility.CalcRelationPostion(m_kDragPanelTitle.transform, label.transform.parent);
            float fScale;
            if (Mathf.Abs(trans_rel_pos.x) > m_kGrid.cellWidth)
            {
                fScale = 0f;
            }
            else
            {
                fScale = 1f - Mathf.Abs(trans_rel_pos.x) / m_kGrid.cellWidth;
            }
            Vector3 pos = Vector3.Lerp(LableSmallSize, LableNormalSize, fScale);
            float fY = m_fTitleSmallYPos + fScale * (m_fTitleNormalYPos - m_fTitleSmallYPos);
            label.transform.localScale = pos;
            label.transform.localPosition = new Vector3(label.transform.localPosition.x, fY, label.transform.localPosition.z);

            // 相对中心正负格子，此处特殊处理
            if (Mathf.Abs(trans_rel_pos.x) < m_kGrid.cellWidth * 0.5f)
            {
                curType = kvp.Key;
                label.color = LableNormalColor;
            }
            else
            {
                label.color = LableSmallColor;
            }
        }

        if (curType != m_curRankType)
        {
            m_bTypeChanged = true;
            m_curRankType = curType;
        }
    }

    void OnNameClick(GameObject go)
    {
        int index = 0;
        int curindex = -1;
        int type = -1;
        foreach (var kvp in m_TitleRank)
        {
            if (kvp.Value.transform.parent.gameObject == go)
            {
                curindex = index;
                type = kvp.Key;
                break;
            }
            ++index;
        }

        if (m_curRankType == type || type == -1)
        {
            return;
        }
        // Scrolls so the clicked title ends up centred. Index 1 gives a target of 0, which matches
        // the starting offset in Start, index 0 gives +cellWidth and index 2 gives -cellWidth.
        // Clicks on the current type, or on an object that is not found, are ignored.
        float distance = (curindex - 1) * m_kGrid.cellWidth;

        m_kSp.target.x = -distance;
        m_kSp.enabled = true;
    }

    /// <summary>
    /// The press is passed on to the drag panel so that dragging on a title scrolls the bar. On
    /// release, it only counts as a click if no drag happened since the press.
    /// </summary>
    void OnNamePress(GameObject go, bool bPress)
    {
        m_kDragPanelTitle.Press(bPress);
        if (bPress)
        {
            m_bDragged = false;
        }
        else
        {
            if (!m_bDragged)
            {
                OnNameClick(go);
            }
        }
    }

    void OnNameDrag(GameObject go, Vector2 fDelta)
    {
        m_bDragged = true;
        m_kDragPanelTitle.Drag();
    }
}
