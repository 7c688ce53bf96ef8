using UnityEngine;

public class UIStoreDragglePanelController : MonoBehaviour
{
	public GameObject m_kGrid;
	public UIGrid m_kUIGrid;
	// Use this for initialization
	void Start ()
	{

	}

	/// <summary>
	/// Returns null when no UIGrid is set. The clone must carry UIDragPanelContents.
	/// </summary>
	public GameObject AddItemToClip(GameObject cloneItem)
	{
		if (m_kUIGrid == null)
		{
			return null;
		}

		// With a cellWidth of 100, the step is 110.
		var width = m_kUIGrid.cellWidth + 10f;

		GameObject clone_cloneItem = NGUITools.AddChild(m_kGrid, cloneItem);
		var cloneCellPos = cloneItem.transform.localPosition;
		cloneCellPos.x += width;
		cloneCellPos.y = 0;
		// This places the clone one step right of the source item and sets its y to 0.
		clone_cloneItem.transform.localPosition = cloneCellPos;
		clone_cloneItem.GetComponent<UIDragPanelContents>().draggablePanel = m_kGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel>();
		return clone_cloneItem;
	}
}
