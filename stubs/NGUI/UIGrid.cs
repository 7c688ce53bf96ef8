// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// UIGrid lays its active children out in cells of cellWidth x cellHeight, left to right and top
// to bottom (or top to bottom, then left to right), starting a new line after maxPerLine cells
// when maxPerLine is above zero. Reposition lays out at once; repositionNow lays out in the next
// Update.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow = false;
    public bool sorted = false;
    public bool hideInactive = true;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        Transform myTrans = transform;
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (t == null) continue;
            if (hideInactive && !t.gameObject.activeSelf) continue;
            children.Add(t);
        }
        if (sorted)
        {
            children.Sort(delegate(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); });
        }

        int x = 0;
        int y = 0;
        for (int i = 0; i < children.Count; ++i)
        {
            Transform t = children[i];
            float z = t.localPosition.z;
            if (arrangement == Arrangement.Horizontal)
                t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, z);
            else
                t.localPosition = new Vector3(cellWidth * y, -cellHeight * x, z);

            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
