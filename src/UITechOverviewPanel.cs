/*
 * Builds the branch overview by cloning one item per soldier type, placing each one from ItemPos
 * and giving it its type by index. ItemPos holds only three places.
 */
using UnityEngine;

/**
 * 科技树分支概览界面
 **/
public class UITechOverviewPanel : MonoBehaviour
{
    public GameObject m_kItem;
    private static Vector3[] ItemPos = new Vector3[]{new Vector3(248, 481, -25), new Vector3(558, 481, -25), new Vector3(868, 481, -25)};

	void Start ()
    {
        for (int i = 0; i < SoldierTechDef.SOLDIER_COUNT; ++i)
        {
            GameObject obj = NGUITools.AddChild(gameObject, m_kItem);
            obj.transform.localPosition = new Vector3(ItemPos[i].x, ItemPos[i].y, ItemPos[i].z);
            // The type is set before activation, so the item's first refresh uses it.
            obj.GetComponent<UITechOverviewItem>().SetMilitype((EMiliType)i);
            obj.SetActive(true);
        }
	}
}
