/*
 * Builds one item per soldier type side by side in a drag panel, each 930 units apart. OnEnter
 * springs the panel so that the chosen type is centred, and OnReturn hands control back to the
 * parent tech screen.
 */
using UnityEngine;

public class UITechDetailPanel : MonoBehaviour
{
    public UITechNew m_kRoot;
    public GameObject m_kReturnBtn;             //返回按钮                                                    

    public GameObject m_kDragPanelObj;
    private SpringPanel m_kSp;

    public GameObject m_kGrid;
    private UIGrid m_kUIGrid;

    public GameObject m_kItemSeed;              //种子

    public UIOneSoldierItem[] m_arrOneSoldierItem = new UIOneSoldierItem[SoldierTechDef.SOLDIER_COUNT];

    //端的位置，从左到右，刚好类似Tab1,Tab2,Tab3
    static float[] ItemPosition = new float[] { -(870 + 30 + 30), 0, 870 + 30 + 30};

    void Awake()
    {
        #region 初始化UITable
        m_kItemSeed.SetActive(false);
	    // The spring used by OnEnter is added at runtime, so it exists before the panel is first
	    // entered.
	    m_kSp = m_kDragPanelObj.AddComponent<SpringPanel>();
        m_kUIGrid = m_kGrid.GetComponent<UIGrid>();

        #endregion
    }

    void Start()
    {
        #region 创造3个兵种
        // Each item gets its type from the loop index and an explicit x from ItemPosition, so the
        // order in which items are created does not affect their placement.
        for (int i = SoldierTechDef.SOLDIER_COUNT - 1; i >= 0; i--)
        {
            GameObject kGo = NGUITools.AddChild(m_kGrid, m_kItemSeed);
            kGo.SetActive(true);
            kGo.transform.localScale = new Vector3(1.22f, 1.22f, 1f);

            //修改此种子兵种类型
            if ( null != kGo.GetComponent<UIOneSoldierItem>())
            {
                kGo.GetComponent<UIOneSoldierItem>().SetMiliType((EMiliType)i);
            }

            kGo.transform.localPosition = new Vector3(ItemPosition[i], 0, -25);
        }
        m_kUIGrid.Reposition();
        #endregion

    }

	/// <summary>
	/// Moves the panel opposite to the item's offset. Type 0 at x = −930 gives a target x of 930,
	/// which brings that item to the centre.
	/// </summary>
	public void OnEnter (EMiliType eMilitype) 
	{
        //松弹刷新界面
        m_kSp.enabled = true;
        m_kSp.target.x = -ItemPosition[(int)eMilitype];
	}

    private void OnReturn(GameObject kGo)
    {
        m_kRoot.OnLeaveDetail();
    }

}
